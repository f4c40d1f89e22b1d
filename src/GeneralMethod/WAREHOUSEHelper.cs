/*
 * Reads, writes and soft-deletes rows of SELLER_STORAGE.T_WAREHOUSE and turns them into warehouse
 * models, delivery-station results and label/value trees. Each database call is given the caller's
 * Transaction, and the helper keeps no state between calls. BindDataRowToModel is the single
 * row-to-model mapping, used by the list, by-ID and detail queries. The detail query feeds
 * GetMemberStation, and the paged list query feeds GetManagementCenter. Filtering is split between
 * SQL text sent to the database and in-memory DataView or DataTable.Select expressions, which rely
 * on the small escaping helpers for quotes, wildcards and bracketed column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static, so every result depends only on the arguments and on what the passed
    /// Transaction reads from the database.
    /// </summary>
    public class WAREHOUSEHelper
    {
        #region 查询WAREHOUSE表数据
        /// <summary>
        /// 查询WAREHOUSE表数据
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="searchModel">查询条件类</param>
        /// <returns></returns>
        public static List<WAREHOUSEModel> GetWAREHOUSEList(Transaction transaction, SearchModel<WAREHOUSEModel> searchModel)
        {
            // The overload below fills this count, but this caller discards it and keeps only the
            // page of rows.
            int count = 0;
            return GetWAREHOUSEList(transaction, ref count, searchModel);
        }
        #endregion

        #region 查询WAREHOUSE表数据
        /// <summary>
        /// 查询WAREHOUSE表数据
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询条件类</param>
        /// <returns></returns>
        public static List<WAREHOUSEModel> GetWAREHOUSEList(Transaction transaction, ref int TotalCount, SearchModel<WAREHOUSEModel> searchModel)
        {
            //定义一个实体类型的list
            List<WAREHOUSEModel> WAREHOUSEList = new List<WAREHOUSEModel>();
            // wheresql becomes the SQL WHERE clause sent to the database, while wherefilter is a
            // separate DataView RowFilter expression applied afterwards to the rows already
            // returned.
            string wheresql = "";
            string wherefilter = "";
            if (searchModel.SearchParameter != null)
            {
                // WAREHOUSE_IDS is excluded from the generic builder because it carries a list of
                // IDs rather than a single value; it is turned into its own IN clause just below.
                wheresql = OperationDataHelper<WAREHOUSEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "WAREHOUSE_IDS" });
                if (wheresql != "")
                {
                    wheresql = " WHERE " + wheresql;
                }
                if (searchModel.SearchParameter.WAREHOUSE_IDS.TryParseToString() != "")
                {
                    // Every character that is not a digit or comma is stripped before the list is
                    // spliced into SQL, so "1, 2;x3" becomes "1,23". The clause is joined with
                    // WHERE or AND depending on whether the generic builder produced anything.
                    string warehouseIds = Regex.Replace(searchModel.SearchParameter.WAREHOUSE_IDS.TryParseToString(), @"[^\d,]", "");
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "WAREHOUSE_ID IN (" + warehouseIds + ")";
                }
            }
            // The database query carries only the SQL conditions; the keyword search, the sort and
            // the paging below all run in memory on this DataTable.
            DataTable wHAREHOUSEList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSE" + wheresql);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma list of column names and Value the text to find. One LIKE is
                // built per column and they are ORed, so Key "WAREHOUSE_CODE,WAREHOUSE_NAME" with
                // Value "A1" gives "[WAREHOUSE_CODE] like '%A1%' or [WAREHOUSE_NAME] like '%A1%'",
                // and a row matching either column passes.
                string[] keys = searchModel.keyWord.Key.Split(',');
                // A null Value becomes an empty string here, so the pattern turns into '%%'.
                string likeValue = EscapeLikeValue(searchModel.keyWord.Value?.ToString());
                foreach (var item in keys)
                {
                    wherefilter += (wherefilter == "" ? "" : " or ") + FilterColumnName(item) + " like '%" + likeValue + "%'";
                }
            }
            if (wherefilter != "")
            {
                wHAREHOUSEList.DefaultView.RowFilter = wherefilter;
            }
            // SortStr is used as a DataView sort expression, e.g. "WAREHOUSE_TYPE,WAREHOUSE_ID"
            // sorts ascending by type, then by ID.
            wHAREHOUSEList.DefaultView.Sort = searchModel.SortStr;
            wHAREHOUSEList = wHAREHOUSEList.DefaultView.ToTable();
            // TotalCount is read after the filter and sort have been materialised by ToTable and
            // before paging, so it counts all matches across all pages; reading it after the
            // paging call would give only the rows of the current page.
            TotalCount = wHAREHOUSEList.Rows.Count;
            // CommonHelper cuts out the page selected by PageSize and PageIndex, and only these
            // rows are mapped to models.
            wHAREHOUSEList = CommonHelper.GetDataTableWithPageSize(wHAREHOUSEList, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drWAREHOUSE in wHAREHOUSEList.Rows)
            {
                WAREHOUSEModel warehouseModel = new WAREHOUSEModel();
                BindDataRowToModel(drWAREHOUSE, warehouseModel);
                WAREHOUSEList.Add(warehouseModel);
            }
            return WAREHOUSEList;
        }

        /// <summary>
        /// Builds a bracketed column reference for a DataView expression. The name is trimmed, and
        /// backslashes and closing brackets are escaped with a backslash, so " WAREHOUSE_NAME "
        /// becomes "[WAREHOUSE_NAME]" and "a]b" becomes "[a\]b]".
        /// </summary>
        private static string FilterColumnName(string name)
        {
            return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted filter literal: "a'b" becomes
        /// "a''b", and null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// After quote doubling, each [, ], * and % is wrapped in brackets so it matches literally
        /// inside a LIKE pattern instead of acting as a wildcard. For example, "50%" becomes
        /// "50[%]" and "[x]" becomes "[[]x[]]".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            return Regex.Replace(EscapeFilterValue(value), @"[\[\]\*%]", "[$0]");
        }

        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="warehouseIds">仓库IDS</param>
        /// <returns></returns>
        public static List<WAREHOUSEModel> GetWarehouseListByIds(Transaction transaction, string warehouseIds)
        {
            // A null or blank argument skips the query and returns an empty list.
            List<WAREHOUSEModel> WAREHOUSEList = new List<WAREHOUSEModel>();
            if (!string.IsNullOrWhiteSpace(warehouseIds))
            {
                // As in the list query, only digits and commas reach the IN clause. There is no
                // ORDER BY, so the rows come back in whatever order the database returns them.
                warehouseIds = Regex.Replace(warehouseIds, @"[^\d,]", "");
                DataTable wHAREHOUSEList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction)
                    .ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSE WHERE WAREHOUSE_ID IN(" + warehouseIds + ")");
                foreach (DataRow drWAREHOUSE in wHAREHOUSEList.Rows)
                {
                    WAREHOUSEModel warehouseModel = new WAREHOUSEModel();
                    BindDataRowToModel(drWAREHOUSE, warehouseModel);
                    WAREHOUSEList.Add(warehouseModel);
                }
            }
            return WAREHOUSEList;
        }
        #endregion

        #region 把表中的数据绑定到实体类中
        /// <summary>
        /// 把表中的数据绑定到实体类中
        /// </summary>
        /// <param name="drWAREHOUSE">datarow对象</param>
        /// <param name="warehouseModel">WAREHOUSE实体类</param>
        public static void BindDataRowToModel(DataRow drWAREHOUSE, WAREHOUSEModel warehouseModel)
        {
            // String columns are copied with ToString, so a database null becomes "". Numeric and
            // date columns are assigned only when their text is non-empty; otherwise the property
            // keeps whatever value the passed-in model already had. Every column named here must
            // exist in the row, or the DataRow indexer throws.
            if (drWAREHOUSE["WAREHOUSE_ID"].ToString() != "")
            {
                warehouseModel.WAREHOUSE_ID = drWAREHOUSE["WAREHOUSE_ID"].TryParseToInt();
            }
            warehouseModel.WAREHOUSE_CODE = drWAREHOUSE["WAREHOUSE_CODE"].ToString();
            warehouseModel.WAREHOUSE_NAME = drWAREHOUSE["WAREHOUSE_NAME"].ToString();
            warehouseModel.SERVERPART_ID = drWAREHOUSE["SERVERPART_ID"].ToString();
            warehouseModel.PROVINCE_CODE = drWAREHOUSE["PROVINCE_CODE"].ToString();
            warehouseModel.ADDRESS = drWAREHOUSE["ADDRESS"].ToString();
            if (drWAREHOUSE["WAREHOUSE_TYPE"].ToString() != "")
            {
                warehouseModel.WAREHOUSE_TYPE = drWAREHOUSE["WAREHOUSE_TYPE"].TryParseToShort();
            }
            warehouseModel.ADMINISTORAR = drWAREHOUSE["ADMINISTORAR"].ToString();
            if (drWAREHOUSE["WAREHOUSE_AREA"].ToString() != "")
            {
                warehouseModel.WAREHOUSE_AREA = drWAREHOUSE["WAREHOUSE_AREA"].TryParseToDouble();
            }
            if (drWAREHOUSE["WAREHOUSE_CLOSEDATE"].ToString() != "")
            {
                warehouseModel.WAREHOUSE_CLOSEDATE = drWAREHOUSE["WAREHOUSE_CLOSEDATE"].TryParseToDateTime();
            }
            if (drWAREHOUSE["WAREHOUSE_STATE"].ToString() != "")
            {
                warehouseModel.WAREHOUSE_STATE = drWAREHOUSE["WAREHOUSE_STATE"].TryParseToShort();
            }
            if (drWAREHOUSE["SELLER_ID"].ToString() != "")
            {
                warehouseModel.SELLER_ID = drWAREHOUSE["SELLER_ID"].TryParseToInt();
            }
            warehouseModel.WAREHOUSE_DESC = drWAREHOUSE["WAREHOUSE_DESC"].ToString();
        }
        #endregion

        #region 查询WAREHOUSE详情
        /// <summary>
        /// 查询WAREHOUSE详情
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="WAREHOUSEId">WAREHOUSEID</param>
        /// <returns></returns>
        public static WAREHOUSEModel GetWAREHOUSEDetail(Transaction transaction, int WAREHOUSEId)
        {
            // When no row matches, the freshly created model is returned with nothing bound, never
            // null. Callers therefore have to test its fields rather than compare the result with
            // null.
            WAREHOUSEModel WAREHOUSEDetail = new WAREHOUSEModel();
            string wheresql = "WHERE WAREHOUSE_ID = " + WAREHOUSEId;
            // Only the first row is bound if several match.
            DataTable WAREHOUSEList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSE " + wheresql);
            if (WAREHOUSEList.Rows.Count > 0)
            {
                BindDataRowToModel(WAREHOUSEList.Rows[0], WAREHOUSEDetail);
            }
            return WAREHOUSEDetail;
        }
        #endregion

        #region 同步WAREHOUSE表
        /// <summary>
        /// 同步WAREHOUSE表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="warehouseModel">WAREHOUSE表Model</param>
        public static bool SynchroWAREHOUSE(Transaction transaction, WAREHOUSEModel warehouseModel)
        {
            // result is never changed, so true only means the statement was issued. Any error
            // raised by ExecuteNonQuery is not caught here.
            bool result = true;
            string sql;
            //定义条件集合
            List<string> strExclude = new List<string>();
            //定义参数集合
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            string strTableName = "SELLER_STORAGE.T_WAREHOUSE";
            string strKeyName = "WAREHOUSE_ID";
            string strSEQName = "SEQ_WAREHOUSE";
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST myData = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            //不需要的字段
            strExclude.Add("WAREHOUSE_IDS");
            // A set WAREHOUSE_ID means update, and the row must already exist: otherwise false is
            // returned and nothing is written. A null ID means insert with a newly drawn key.
            if (warehouseModel.WAREHOUSE_ID != null)
            {
                string strWhere = " WHERE WAREHOUSE_ID = " + warehouseModel.WAREHOUSE_ID;
                //判断是否有该数据
                if (myData.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSE" + strWhere).Rows.Count > 0)
                {
                    //修改SQL
                    sql = OperationDataHelper<WAREHOUSEModel>.GetTableExcuteSQL(warehouseModel, 1, strTableName, strKeyName, strSEQName, parameters, strExclude, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new key is drawn from the Oracle sequence through DUAL and written back into
                // the model before the INSERT is built. The caller can therefore read the assigned
                // ID from warehouseModel after the call.
                DataTable seqTable = myData.ExecuteDataTable("SELECT " + strSEQName + ".NEXTVAL FROM DUAL");
                warehouseModel.WAREHOUSE_ID = seqTable.Rows[0][0].TryParseToInt();
                //插入SQL
                sql = OperationDataHelper<WAREHOUSEModel>.GetTableExcuteSQL(warehouseModel, 0, strTableName, strKeyName, strSEQName, parameters, strExclude, "");
            }
            myData.ExecuteNonQuery(sql);
            return result;
        }
        #endregion

        #region 逻辑删除WAREHOUSE表
        /// <summary>
        /// 逻辑删除WAREHOUSE表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="WAREHOUSEId">WAREHOUSEId</param>
        public static bool DeleteWAREHOUSE(Transaction transaction, int? WAREHOUSEId)
        {
            //执行返回值
            bool result = false;
            //判断ID是否为空
            if (WAREHOUSEId != null)
            {
                // Deletion is logical: WAREHOUSE_STATE is set to 0 and the row stays in the table.
                // The result is true only when at least one row was updated, so an unknown ID or a
                // null ID returns false.
                if (new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteNonQuery("UPDATE SELLER_STORAGE.T_WAREHOUSE SET WAREHOUSE_STATE = 0 WHERE WAREHOUSE_ID = " + WAREHOUSEId) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region 查询经营主体下仓库
        /// <summary>
        /// 查询经营主体下仓库
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="MembershipId">Membership</param>
        /// <returns></returns>
        public static List<WAREHOUSEModel> GetManagementCenter(Transaction transaction, int MembershipId)
        {
            // An empty list comes back at any failed step: no member, no owner-unit ID, the owner
            // unit not found, or no seller for the province.
            List<WAREHOUSEModel> wareList = new List<WAREHOUSEModel>();
            RedisMember member = Member.GetMemberById(transaction, MembershipId);
            if (member != null)
            {
                if (member.UserOwnerUnitId.HasValue)
                {
                    OWNERUNIT myoOwnerUnit = new OWNERUNIT(transaction);
                    myoOwnerUnit.OWNERUNIT_ID = member.UserOwnerUnitId;
                    if (myoOwnerUnit.Select())
                    {
                        // The owner unit's PROVINCE_BUSINESSCODE is preferred, and PROVINCE_CODE
                        // is used only when it has no value; the seller is then searched by that
                        // province.
                        int? myoProvince = (myoOwnerUnit.PROVINCE_BUSINESSCODE.HasValue ? myoOwnerUnit.PROVINCE_BUSINESSCODE : myoOwnerUnit.PROVINCE_CODE);
                        SuperMap.RealEstate.Seller.Storage.Business.SELLER mySeller = new SuperMap.RealEstate.Seller.Storage.Business.SELLER(transaction);
                        mySeller.AddSearchParameter("PROVINCE", myoProvince);
                        if (mySeller.Search())
                        {
                            //来自人员门户的默认仓库只有一个,直接获取
                            SearchModel<WAREHOUSEModel> searchModel = new SearchModel<WAREHOUSEModel>();
                            searchModel.PageIndex = 1;
                            // With PageSize 999, at most 999 of the seller's warehouses are
                            // fetched. They are sorted by WAREHOUSE_TYPE and then WAREHOUSE_ID,
                            // and that order carries into the result.
                            searchModel.PageSize = 999;
                            searchModel.SearchParameter = new WAREHOUSEModel() { SELLER_ID = mySeller.SELLER_ID };
                            searchModel.SortStr = "WAREHOUSE_TYPE,WAREHOUSE_ID";
                            int count = 0;
                            List<WAREHOUSEModel> warehouseList = WAREHOUSEHelper.GetWAREHOUSEList(transaction, ref count, searchModel);
                            if (warehouseList.Count > 0)
                            {
                                // The ADDRESS column of the member's address rows is compared as
                                // text with each warehouse ID. A warehouse is kept when any row
                                // matches, e.g. a row with ADDRESS "7" keeps warehouse 7.
                                DataTable dtMemberAddress = new MEMBERADDRESS(transaction).FillDataTable("WHERE MEMBERSHIP_ID = " + MembershipId.ToString());
                                foreach (WAREHOUSEModel item in warehouseList)
                                {
                                    if (dtMemberAddress.Select("ADDRESS = '" + item.WAREHOUSE_ID + "'").Length > 0)
                                    {
                                        wareList.Add(item);
                                    }
                                }
                            }
                            if (wareList.Count == 0 && !string.IsNullOrWhiteSpace(member.WeChat_MemberAddress))
                            {
                                // Fallback when nothing matched but the member has a WeChat
                                // address: only the fetched warehouse with ID 15 is returned. The
                                // list stays empty if that warehouse was not among the seller's
                                // fetched warehouses.
                                wareList = warehouseList.Where(o => o.WAREHOUSE_ID == 15).ToList();
                            }
                        }
                    }
                }
            }
            return wareList;
        }
        #endregion

        #region 查询经营主体二维码送货站
        /// <summary>
        /// 查询经营主体二维码送货站
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="MembershipId">会员Id</param>
        /// <param name="WareHouseId">仓库Id</param>
        /// <returns></returns>
        public static WareHouseDeliverModel GetMemberStation(Transaction transaction, int MembershipId, int WareHouseId)
        {
            // An empty deliverModel is returned whenever the member, the warehouse's
            // SERVERPART_ID, a delivery address or a matching shop is missing.
            WareHouseDeliverModel deliverModel = new WareHouseDeliverModel();
            RedisMember member = Member.GetMemberById(transaction, MembershipId);
            if (member != null)
            {
                WAREHOUSEModel warehouse = GetWAREHOUSEDetail(transaction, WareHouseId);
                // GetWAREHOUSEDetail never returns null, so an unknown WareHouseId is caught by
                // the empty SERVERPART_ID test instead.
                if (warehouse != null && !string.IsNullOrWhiteSpace(warehouse.SERVERPART_ID))
                {
                    // The member's WeChat address is the default delivery address. A DOORPLATE
                    // from the member's address rows whose ADDRESS equals this warehouse ID
                    // replaces it.
                    string strMemberAddress = member.WeChat_MemberAddress;
                    //仓库默认送货地址
                    DataTable dtMemberAddress = new MEMBERADDRESS(transaction).FillDataTable("WHERE MEMBERSHIP_ID = " + MembershipId.ToString() + " AND ADDRESS = '" + WareHouseId.ToString() + "'");
                    if (dtMemberAddress.Rows.Count > 0)
                    {
                        // Among those rows that have a DOORPLATE, the row with the highest
                        // ISDEFAULT comes first, and ties go to the lowest MEMBERADDRESS_ID.
                        strMemberAddress = dtMemberAddress.Select("DOORPLATE is not null", "ISDEFAULT desc,MEMBERADDRESS_ID")[0]["DOORPLATE"].ToString();
                    }
                    if (string.IsNullOrWhiteSpace(strMemberAddress))
                    {
                        return deliverModel;
                    }
                    //送货站列表
                    string whereSQL = "WHERE SERVERPART_ID IN (" + warehouse.SERVERPART_ID + ") AND ISVALID = 1";
                    // The warehouse's SERVERPART_ID is placed in an IN clause, so a comma list
                    // selects shops of several service areas; only shops with ISVALID = 1 are
                    // candidates.
                    DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable(whereSQL);
                    // The chosen address must equal a shop name exactly. Quote doubling keeps an
                    // address containing ' from breaking the filter expression.
                    if (dt.Select("SHOPNAME = '" + EscapeFilterValue(strMemberAddress) + "'").Length > 0)
                    {
                        DataRow drSelect = dt.Select("SHOPNAME = '" + EscapeFilterValue(strMemberAddress) + "'")[0];
                        deliverModel.WareHouse_ID = warehouse.WAREHOUSE_ID;
                        deliverModel.WareHouse_Name = warehouse.WAREHOUSE_NAME;
                        deliverModel.WareHouse_Type = warehouse.WAREHOUSE_TYPE;
                        deliverModel.ServerpartShop_ID = drSelect["SERVERPARTSHOP_ID"].TryParseToInt();
                        deliverModel.ServerpartShop_Name = drSelect["SHOPNAME"].ToString();
                        // The displayed address depends on the warehouse type. For type 2 it is
                        // SERVERPART_NAME followed directly by SHOPNAME, so "North" and "Gate"
                        // give "NorthGate"; for any other type it is the shop's BUSINESS_UNIT.
                        deliverModel.ServerpartShop_Address = warehouse.WAREHOUSE_TYPE.TryParseToInt() == 2 ? drSelect["SERVERPART_NAME"].ToString() + drSelect["SHOPNAME"]?.ToString() : drSelect["BUSINESS_UNIT"].ToString();
                        //送货地址列表
                        deliverModel.AddressList = new List<DeliverAddressModel>() {
                            new DeliverAddressModel(){
                                // The primary station is always the first entry of AddressList and
                                // repeats the top-level fields.
                                ServerpartShop_ID=deliverModel.ServerpartShop_ID,
                                ServerpartShop_Name=deliverModel.ServerpartShop_Name,
                                ServerpartShop_Address=deliverModel.ServerpartShop_Address
                            }
                        };
                        // The member's other address rows for this warehouse are appended after
                        // it, each only if its DOORPLATE names a valid shop; rows without a
                        // matching shop are skipped without notice.
                        foreach (DataRow item in dtMemberAddress.Select("DOORPLATE <> '" + EscapeFilterValue(strMemberAddress) + "'"))
                        {
                            if (dt.Select("SHOPNAME = '" + EscapeFilterValue(item["DOORPLATE"]?.ToString()) + "'").Length > 0)
                            {
                                drSelect = dt.Select("SHOPNAME = '" + EscapeFilterValue(item["DOORPLATE"]?.ToString()) + "'")[0];
                                deliverModel.AddressList.Add(new DeliverAddressModel()
                                {
                                    ServerpartShop_ID = drSelect["SERVERPARTSHOP_ID"].TryParseToInt(),
                                    ServerpartShop_Name = drSelect["SHOPNAME"].ToString(),
                                    ServerpartShop_Address = warehouse.WAREHOUSE_TYPE.TryParseToInt() == 2 ? drSelect["SERVERPART_NAME"].ToString() + drSelect["SHOPNAME"]?.ToString() : drSelect["BUSINESS_UNIT"].ToString()
                                });
                            }
                        }
                    }
                }
            }
            return deliverModel;
        }
        #endregion

        #region 选择经营主体后的供应单位树
        /// <summary>
        /// 选择经营主体后的供应单位树
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <returns></returns>
        public static List<NestingModel<LabelValueModel>> GetWAREHOUSETree(Transaction transaction, int wareHouseType, bool showSite, int userId)
        {
            // These two values become the value and key of the two group root nodes that are built
            // only when wareHouseType is 0.
            const int lcs = 1;//管理处
            const int lct = 2;//物流分公司

            // An invalid user ID, an unknown user and a user without linked warehouses all return
            // null rather than an empty list, so callers must handle both.
            if (userId < 1)
            {
                return null;
            }

            List<NestingModel<LabelValueModel>> warehouseTree = new List<NestingModel<LabelValueModel>>();
            USERModel userModel = USERHelper.GetUSERDetail(transaction, userId, false);
            if (userModel == null)
            {
                return null;
            }

            //取出人员关联仓库信息
            DataTable dtPassport = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($"SELECT * FROM SELLER_STORAGE.T_RTSELLERPASSPORT WHERE USER_ID = {userId} ");
            // Only the first passport row is read. Its WAREHOUSE_ID text goes directly into an IN
            // clause, so a list such as "3,8" selects both warehouses.
            if (dtPassport == null || dtPassport.Rows.Count == 0 || string.IsNullOrEmpty(dtPassport.Rows[0]["WAREHOUSE_ID"].ToString()))
            {
                return null;
            }
            string whereSql = " AND WAREHOUSE_ID IN (" + dtPassport.Rows[0]["WAREHOUSE_ID"].ToString() + ") ";
            // wareHouseType 0 means all types. Any other value restricts the rows and also removes
            // the group root nodes built below.
            if (wareHouseType != 0)
            {
                whereSql += $" AND WAREHOUSE_TYPE={wareHouseType} ";
            }

            //仓库列表
            DataTable wareHouseDt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSE WHERE 1=1 " + whereSql + "  ORDER BY WAREHOUSE_CODE ");

            //服务区列表
            DataTable severDt = null;
            // Shops are loaded only when showSite is true. Every later severDt.Select sits behind
            // the same showSite test, so severDt is never read while it is null.
            if (showSite)
            {
                string whereStrTemp = " WHERE 1=1 AND ISVALID = 1 AND BUSINESS_NATURE = 2000 ";
                string strWareHousesTemp = string.Empty;
                foreach (DataRow item in wareHouseDt.Rows)
                {
                    if (item["SERVERPART_ID"] != null && !string.IsNullOrEmpty(item["SERVERPART_ID"].ToString()))
                    {
                        // Collects the SERVERPART_IDs of the selected warehouses, e.g. "5,9,"
                        // trimmed to "5,9". If none is found, the shop query is not narrowed by
                        // service area.
                        strWareHousesTemp += $"{item["SERVERPART_ID"]},";
                    }
                }
                if (!string.IsNullOrEmpty(strWareHousesTemp))
                {
                    whereStrTemp += " AND SERVERPART_ID IN (" + strWareHousesTemp.TrimEnd(',') + ") ";
                }

                //四川管理处服务区+遗留仓 
                if (userModel.USER_PATTERN == 1000 && !string.IsNullOrEmpty(userModel.USER_DESC))
                {
                    // For users with USER_PATTERN 1000 and a USER_DESC, that comma list limits
                    // shops by name: "A,B" becomes SHOPNAME IN ('A','B'), with single quotes
                    // doubled first.
                    whereStrTemp += " AND SHOPNAME IN ('" + userModel.USER_DESC.Replace("'", "''").Replace(",", "','") + "')";
                }
                severDt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable(whereStrTemp + " ORDER BY SERVERPARTSHOP_ID ");
            }

            List<NestingModel<LabelValueModel>> wareHouseTemp = new List<NestingModel<LabelValueModel>>();

            //非物流仓位树
            DataRow[] nonLogisticsWareHouse = wareHouseDt.Select("WAREHOUSE_TYPE = '1'");
            foreach (DataRow dr in nonLogisticsWareHouse)
            {
                NestingModel<LabelValueModel> tree = new NestingModel<LabelValueModel>();
                tree.node = new LabelValueModel();
                tree.node.label = dr["WAREHOUSE_NAME"].ToString();
                // A null ID or code becomes -1; a non-null WAREHOUSE_CODE must convert to an
                // integer here.
                tree.node.value = Convert.ToDecimal(dr["WAREHOUSE_ID"] == DBNull.Value ? -1 : dr["WAREHOUSE_ID"]);
                tree.node.index = Convert.ToInt32(dr["WAREHOUSE_CODE"] == DBNull.Value ? -1 : dr["WAREHOUSE_CODE"]);
                tree.node.key = string.Format("{0}-{1}", dr["WAREHOUSE_TYPE"], dr["WAREHOUSE_ID"]);
                tree.children = new List<NestingModel<LabelValueModel>>();

                //关联服务区
                if (showSite && !string.IsNullOrEmpty(dr["SERVERPART_ID"].ToString()))
                {
                    // The shops of the warehouse's service area are attached as children, sorted
                    // by region, trade, short name and code. A child key joins the warehouse type
                    // with the shop ID, e.g. "1-305".
                    foreach (DataRow item in severDt.Select(string.Format("SERVERPART_ID = {0}", dr["SERVERPART_ID"]), "SHOPREGION,SHOPTRADE,SHOPSHORTNAME,SHOPCODE"))
                    {
                        NestingModel<LabelValueModel> tree7 = new NestingModel<LabelValueModel>();
                        tree7.node = new LabelValueModel();
                        tree7.node.label = item["SHOPNAME"].ToString();
                        tree7.node.value = Convert.ToDecimal(item["SERVERPARTSHOP_ID"] == DBNull.Value ? -1 : item["SERVERPARTSHOP_ID"]);
                        tree7.node.index = Convert.ToInt32(item["SHOPCODE"] == DBNull.Value ? -1 : item["SHOPCODE"]);
                        tree7.node.key = string.Format("{0}-{1}", dr["WAREHOUSE_TYPE"], item["SERVERPARTSHOP_ID"]);
                        tree.children.Add(tree7);
                    }
                }
                wareHouseTemp.Add(tree);
            }
            // With wareHouseType 0, the type 1 nodes go under one root whose value and key are 1,
            // and that root is added even when it has no children. Otherwise the nodes are
            // returned at top level.
            if (wareHouseType == 0)
            {
                NestingModel<LabelValueModel> tree2 = new NestingModel<LabelValueModel>();
                tree2.node = new LabelValueModel();
                tree2.node.label = "管理处";
                tree2.node.value = lcs;
                tree2.node.key = lcs.ToString();
                tree2.node.type = 1;
                tree2.node.index = 1;
                tree2.children = new List<NestingModel<LabelValueModel>>();
                foreach (NestingModel<LabelValueModel> item in wareHouseTemp)
                {
                    tree2.children.Add(item);
                }
                warehouseTree.Add(tree2);
            }
            else
            {
                foreach (NestingModel<LabelValueModel> item in wareHouseTemp)
                {
                    warehouseTree.Add(item);
                }
            }
            // The whole type 2 section runs only when at least one type 2 warehouse has a
            // PROVINCE_CODE other than the literal '安徽省'; otherwise no type 2 nodes are produced
            // at all.
            if (wareHouseDt.Select("WAREHOUSE_TYPE = '2' AND PROVINCE_CODE <> '安徽省'").Length > 0)
            {
                //大商贸循环声明省份集合,在循环中声明按省份分组的仓位集合
                var provinceWarehouses = wareHouseDt.Select("WAREHOUSE_TYPE = '2' AND PROVINCE_CODE <> '安徽省'").CopyToDataTable().Rows.Cast<DataRow>().GroupBy(dr => { return dr["PROVINCE_CODE"].ToString(); });
                List<NestingModel<LabelValueModel>> provinceTempTree = new List<NestingModel<LabelValueModel>>();
                foreach (var item in provinceWarehouses)
                {
                    NestingModel<LabelValueModel> tree5 = new NestingModel<LabelValueModel>();
                    tree5.node = new LabelValueModel();
                    tree5.children = new List<NestingModel<LabelValueModel>>();
                    tree5.node.label = item.Key; //省份节点为key的值
                    tree5.node.key = item.Key; //省份节点为key的值
                    for (int i = 0; i < item.Count(); i++)
                    {
                        NestingModel<LabelValueModel> tree6 = new NestingModel<LabelValueModel>();
                        tree6.node = new LabelValueModel();
                        tree6.children = new List<NestingModel<LabelValueModel>>();
                        tree6.node.label = item.ElementAt(i)["WAREHOUSE_NAME"].ToString();
                        tree6.node.value = Convert.ToDecimal(item.ElementAt(i)["WAREHOUSE_ID"] == DBNull.Value ? -1 : item.ElementAt(i)["WAREHOUSE_ID"]);
                        tree6.node.index = Convert.ToInt32(item.ElementAt(i)["WAREHOUSE_CODE"] == DBNull.Value ? -1 : item.ElementAt(i)["WAREHOUSE_CODE"]);
                        tree6.node.key = string.Format("{0}-{1}", item.ElementAt(i)["WAREHOUSE_TYPE"], item.ElementAt(i)["WAREHOUSE_ID"]);
                        //关联服务区
                        if (showSite && !string.IsNullOrEmpty(item.ElementAt(i)["SERVERPART_ID"].ToString()))
                        {
                            // Same shop children as for type 1, keyed by the warehouse type and
                            // shop ID, e.g. "2-305".
                            foreach (DataRow drSite in severDt.Select(string.Format("SERVERPART_ID = {0}", item.ElementAt(i)["SERVERPART_ID"]), "SHOPREGION,SHOPTRADE,SHOPSHORTNAME,SHOPCODE"))
                            {
                                NestingModel<LabelValueModel> tree7 = new NestingModel<LabelValueModel>();
                                tree7.node = new LabelValueModel();
                                tree7.node.label = drSite["SHOPNAME"].ToString();
                                tree7.node.value = Convert.ToDecimal(drSite["SERVERPARTSHOP_ID"] == DBNull.Value ? -1 : drSite["SERVERPARTSHOP_ID"]);
                                tree7.node.index = Convert.ToInt32(drSite["SHOPCODE"] == DBNull.Value ? -1 : drSite["SHOPCODE"]);
                                tree7.node.key = string.Format("{0}-{1}", item.ElementAt(i)["WAREHOUSE_TYPE"], drSite["SERVERPARTSHOP_ID"]);
                                tree6.children.Add(tree7);
                            }
                        }
                        tree5.children.Add(tree6);
                    }
                    provinceTempTree.Add(tree5); //将按省份分组的节点加入列表
                }
                //省份分组结束
                foreach (DataRow item in wareHouseDt.Select("WAREHOUSE_TYPE = '2'"))
                {
                    // This test passes only for rows whose PROVINCE_CODE is DBNull. Such
                    // warehouses are added beside the province nodes rather than under one.
                    if (item["PROVINCE_CODE"] == DBNull.Value && string.IsNullOrEmpty(item["PROVINCE_CODE"].ToString()) && item["PROVINCE_CODE"].ToString() != "安徽省")
                    {
                        NestingModel<LabelValueModel> tree3 = new NestingModel<LabelValueModel>();
                        tree3.node = new LabelValueModel();
                        tree3.node.label = item["WAREHOUSE_NAME"].ToString();
                        tree3.node.value = Convert.ToDecimal(item["WAREHOUSE_ID"] == DBNull.Value ? -1 : item["WAREHOUSE_ID"]);
                        tree3.node.index = Convert.ToInt32(item["WAREHOUSE_CODE"] == DBNull.Value ? -1 : item["WAREHOUSE_CODE"]);
                        tree3.node.key = string.Format("{0}-{1}", item["WAREHOUSE_TYPE"], item["WAREHOUSE_ID"]);
                        tree3.children = new List<NestingModel<LabelValueModel>>();
                        //关联服务区
                        if (showSite && !string.IsNullOrEmpty(item["SERVERPART_ID"].ToString()))
                        {
                            foreach (DataRow dr in severDt.Select(string.Format("SERVERPART_ID = {0}", item["SERVERPART_ID"]), "SHOPREGION,SHOPTRADE,SHOPSHORTNAME,SHOPCODE"))
                            {
                                NestingModel<LabelValueModel> tree4 = new NestingModel<LabelValueModel>();
                                tree4.node = new LabelValueModel();
                                tree4.node.label = dr["SHOPNAME"].ToString();
                                tree4.node.value = Convert.ToDecimal(dr["SERVERPARTSHOP_ID"] == DBNull.Value ? -1 : dr["SERVERPARTSHOP_ID"]);
                                tree4.node.index = Convert.ToInt32(dr["SHOPCODE"] == DBNull.Value ? -1 : dr["SHOPCODE"]);
                                tree4.node.key = string.Format("{0}-{1}", item["WAREHOUSE_TYPE"], dr["SERVERPARTSHOP_ID"]);
                                tree3.children.Add(tree4);
                            }
                        }
                        provinceTempTree.Add(tree3);
                    }
                }

                // As for type 1: with wareHouseType 0, the province nodes and the ungrouped
                // warehouses go under a root whose value and key are 2; otherwise they are
                // returned at top level.
                if (wareHouseType == 0)
                {
                    NestingModel<LabelValueModel> tree2 = new NestingModel<LabelValueModel>();
                    tree2.node = new LabelValueModel();
                    tree2.node.label = "服务区";
                    tree2.node.value = lct;
                    tree2.node.key = lct.ToString();
                    tree2.node.type = 2;
                    tree2.node.index = 2;
                    tree2.children = new List<NestingModel<LabelValueModel>>();
                    foreach (NestingModel<LabelValueModel> item in provinceTempTree)
                    {
                        tree2.children.Add(item);
                    }
                    warehouseTree.Add(tree2);
                }
                else
                {
                    foreach (NestingModel<LabelValueModel> item in provinceTempTree)
                    {
                        warehouseTree.Add(item);
                    }
                }
            }
            // With wareHouseType 0, the result has one or two roots. With any other type, it is a
            // flat list of warehouse or province nodes.
            return warehouseTree;
        }
        #endregion
    }
}
