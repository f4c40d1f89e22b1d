/*
 * Reads and writes owner-unit records through the OWNERUNIT business object and maps them to
 * BusinessManModel, either from DataTable rows or from a loaded object. The list query loads
 * matching rows, then filters by keyword, sorts and pages them in memory, while the detail query
 * adds the unit's AUTOTYPE entries with their nested server parts and shops. Saving goes through
 * SynchroBusinessMan, which inserts when the model has no OWNERUNIT_ID and otherwise updates.
 * CreateBusinessMan then brings the unit's shop links in line with the model's ShopList.
 * GetUserList builds a tree of owner units with their users and each user's shop names.
 */
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.Coop.Merchant.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using System.Web.UI.WebControls;
using SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static methods with no shared state. Every method receives the Transaction and
    /// passes it to each business object and helper it calls, so all reads and writes of one call
    /// go through that same transaction.
    /// </summary>
    public class BusinessManHelper
    {
        #region 获取业主单位列表
        /// <summary>
        /// 获取业主单位列表
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <param name="TotalCount">总条数，用于分页</param>
        /// <param name="searchModel">页面传回的搜索对象</param>
        /// <returns>返回业主单位列表</returns>
        public static List<BusinessManModel> GetBusinessManList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<BusinessManModel> searchModel)
        {
            List<BusinessManModel> Result = new List<BusinessManModel>();
            // Stays empty when SearchParameter is null, so FillDataTable is then called with an
            // empty string.
            string whereSQL = "";
            string filter = "";
            if (searchModel.SearchParameter != null)
            {
                // OperationDataHelper builds the condition text from the parameter model and
                // QueryType. WHERE is prefixed only when that text is non-empty, so an empty
                // result never produces a bare WHERE.
                whereSQL = OperationDataHelper<BusinessManModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL != "")
                    whereSQL = "WHERE " + whereSQL;
            }
            // The rows are loaded into memory first. Keyword filtering, sorting, counting and
            // paging below all work on this DataTable, not in the database.
            DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).FillDataTable(whereSQL);
            // Key is a comma-separated list of column names, and the search runs only when it has
            // non-blank text.
            if (searchModel.keyWord != null&&!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // Joins one LIKE term per column with "or". For example, Key
                    // "OWNERUNIT_NAME,OWNERUNIT_EN" with Value "ab" gives "OWNERUNIT_NAME like
                    // '%ab%' or OWNERUNIT_EN like '%ab%'". Single quotes in Value are doubled so
                    // they stay literal inside the filter expression, and a null Value yields
                    // "like '%%'".
                    filter = filter + (filter == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (filter != "")
            {
                // RowFilter takes DataColumn expression syntax, so every name in Key must be a
                // column of the loaded table or setting the filter throws.
                dt.DefaultView.RowFilter = filter;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view. TotalCount therefore counts rows
            // after the keyword filter but before paging, which is the total a pager needs.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Only the requested page of the counted rows is mapped into models below.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in dt.Rows)
            {
                BusinessManModel businessManModel = new BusinessManModel();
                BindDataRowToModel(row, businessManModel);
                Result.Add(businessManModel);
            }
            return Result;
        }
        #endregion

        #region 将dt中的值赋给model
        /// <summary>
        /// 将dt中的值赋给model
        /// </summary>
        /// <param name="drOWNERUNIT">dataProvider</param>
        /// <param name="ownerunitModel">实体model</param>
        public static void BindDataRowToModel(DataRow drOWNERUNIT, BusinessManModel ownerunitModel)
        {
            // Every numeric and date column is parsed only when its text is non-empty. A DBNull
            // cell gives "" from ToString, so the property keeps the model's default, while string
            // columns are copied directly and DBNull becomes "". The row must contain every column
            // named here, otherwise the indexer throws.
            if (drOWNERUNIT["WECHATPUBLICSIGN_ID"].ToString() != "")
            {
                ownerunitModel.WECHATPUBLICSIGN_ID = drOWNERUNIT["WECHATPUBLICSIGN_ID"].ToString().TryParseToInt();
            }
            if (drOWNERUNIT["PROVINCE_CODE"].ToString() != "")
            {
                ownerunitModel.PROVINCE_CODE = drOWNERUNIT["PROVINCE_CODE"].ToString().TryParseToInt();
            }
            if (drOWNERUNIT["PROVINCE_BUSINESSCODE"].ToString() != "")
            {
                ownerunitModel.PROVINCE_BUSINESSCODE = drOWNERUNIT["PROVINCE_BUSINESSCODE"].ToString().TryParseToInt();
            }
            ownerunitModel.OWNERUNIT_NAME = drOWNERUNIT["OWNERUNIT_NAME"].ToString();
            ownerunitModel.OWNERUNIT_EN = drOWNERUNIT["OWNERUNIT_EN"].ToString();
            if (drOWNERUNIT["OWNERUNIT_NATURE"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_NATURE = drOWNERUNIT["OWNERUNIT_NATURE"].ToString().TryParseToInt();
            }
            ownerunitModel.OWNERUNIT_GUID = drOWNERUNIT["OWNERUNIT_GUID"].ToString();
            if (drOWNERUNIT["OWNERUNIT_INDEX"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_INDEX = drOWNERUNIT["OWNERUNIT_INDEX"].ToString().TryParseToInt();
            }
            ownerunitModel.OWNERUNIT_ICO = drOWNERUNIT["OWNERUNIT_ICO"].ToString();
            if (drOWNERUNIT["OWNERUNIT_STATE"].ToString() != "")
            {
                // OWNERUNIT_STATE and, further down, ISSUPPORTPOINT are parsed as short, while the
                // other numeric columns are parsed as int.
                ownerunitModel.OWNERUNIT_STATE = drOWNERUNIT["OWNERUNIT_STATE"].ToString().TryParseToShort();
            }
            if (drOWNERUNIT["STAFF_ID"].ToString() != "")
            {
                ownerunitModel.STAFF_ID = drOWNERUNIT["STAFF_ID"].ToString().TryParseToInt();
            }
            ownerunitModel.STAFF_NAME = drOWNERUNIT["STAFF_NAME"].ToString();
            if (drOWNERUNIT["OPERATE_DATE"].ToString() != "")
            {
                ownerunitModel.OPERATE_DATE = drOWNERUNIT["OPERATE_DATE"].ToString().TryParseToDateTime();
            }
            ownerunitModel.OWNERUNIT_DESC = drOWNERUNIT["OWNERUNIT_DESC"].ToString();
            if (drOWNERUNIT["ISSUPPORTPOINT"].ToString() != "")
            {
                ownerunitModel.ISSUPPORTPOINT = drOWNERUNIT["ISSUPPORTPOINT"].ToString().TryParseToShort();
            }
            if (drOWNERUNIT["DOWNLOAD_DATE"].ToString() != "")
            {
                ownerunitModel.DOWNLOAD_DATE = drOWNERUNIT["DOWNLOAD_DATE"].ToString().TryParseToDateTime();
            }
            if (drOWNERUNIT["OWNERUNIT_ID"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_ID = drOWNERUNIT["OWNERUNIT_ID"].ToString().TryParseToInt();
            }
            if (drOWNERUNIT["OWNERUNIT_PID"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_PID = drOWNERUNIT["OWNERUNIT_PID"].ToString().TryParseToInt();
            }
        }
        #endregion

        #region 获取业主单位详情
        /// <summary>
        /// 获取业主单位详情
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <param name="BusinessManId">业主单位的主键</param>
        /// <returns>返回业主单位实体</returns>
        public static BusinessManModel GetBusinessManDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int BusinessManId)
        {
            // When Select finds no row, this blank model is returned unchanged, so callers get
            // default values rather than null.
            BusinessManModel businessManModel = new BusinessManModel();
            OWNERUNIT ownerunit = new OWNERUNIT(transaction);
            ownerunit.OWNERUNIT_ID = BusinessManId;
            // Select loads the row for the OWNERUNIT_ID set just above and returns whether a row
            // was found.
            if (ownerunit.Select())
            {
                businessManModel.WECHATPUBLICSIGN_ID = ownerunit.WECHATPUBLICSIGN_ID;
                businessManModel.PROVINCE_CODE = ownerunit.PROVINCE_CODE;
                businessManModel.PROVINCE_BUSINESSCODE = ownerunit.PROVINCE_BUSINESSCODE;
                businessManModel.OWNERUNIT_NAME = ownerunit.OWNERUNIT_NAME;
                businessManModel.OWNERUNIT_EN = ownerunit.OWNERUNIT_EN;
                businessManModel.OWNERUNIT_NATURE = ownerunit.OWNERUNIT_NATURE;
                businessManModel.OWNERUNIT_GUID = ownerunit.OWNERUNIT_GUID;
                businessManModel.OWNERUNIT_INDEX = ownerunit.OWNERUNIT_INDEX;
                businessManModel.OWNERUNIT_ICO = ownerunit.OWNERUNIT_ICO;
                businessManModel.OWNERUNIT_STATE = ownerunit.OWNERUNIT_STATE;
                businessManModel.STAFF_ID = ownerunit.STAFF_ID;
                businessManModel.STAFF_NAME = ownerunit.STAFF_NAME;
                businessManModel.OPERATE_DATE = ownerunit.OPERATE_DATE;
                businessManModel.OWNERUNIT_DESC = ownerunit.OWNERUNIT_DESC;
                businessManModel.ISSUPPORTPOINT = ownerunit.ISSUPPORTPOINT;
                businessManModel.DOWNLOAD_DATE = ownerunit.DOWNLOAD_DATE;
                businessManModel.OWNERUNIT_ID = ownerunit.OWNERUNIT_ID;
                businessManModel.OWNERUNIT_PID = ownerunit.OWNERUNIT_PID;

                // PageIndex 1 with PageSize 9999 fetches the unit's types as a single page. The
                // sort puts rows with a higher AUTOTYPE_VALID first, then orders by index and
                // code.
                List<AUTOTYPEModel> autotypeList = AUTOTYPEHelper.GetAUTOTYPEList(transaction,
                    new SearchModel<AUTOTYPEModel>
                    {
                        SearchParameter = new AUTOTYPEModel { OWNERUNIT_ID = businessManModel.OWNERUNIT_ID },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "AUTOTYPE_VALID desc,AUTOTYPE_INDEX,AUTOTYPE_CODE"
                    });

                // When the unit has no types, OrganizationList and ShopList are left unset.
                if (autotypeList.Count > 0)
                {
                    // Joins the type ids with commas, so types 5 and 8 give "5,8". Both following
                    // queries take this one string, which loads all server parts and shops in two
                    // calls instead of one call per type.
                    string autotype_ids = string.Join(",", autotypeList.Select(o => o.AUTOTYPE_ID));
                    List<OWNERSERVERPARTModel> serverpartList = OWNERSERVERPARTHelper.GetOWNERSERVERPARTList(transaction,
                        new SearchModel<OWNERSERVERPARTModel>
                        {
                            SearchParameter = new OWNERSERVERPARTModel { AUTOTYPE_IDS = autotype_ids },
                            PageIndex = 1,
                            PageSize = 9999,
                            SortStr = "PROVINCE_CODE,SERVERPART_CODE"
                        });
                    List<OWNERSERVERPARTSHOPModel> serverpartShopList = OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPList(transaction,
                        new SearchModel<OWNERSERVERPARTSHOPModel>
                        {
                            SearchParameter = new OWNERSERVERPARTSHOPModel { AUTOTYPE_IDS = autotype_ids },
                            PageIndex = 1,
                            PageSize = 9999,
                            SortStr = "PROVINCE_CODE,SERVERPART_CODE,SHOPCODE"
                        });

                    // Builds the nesting in memory. Each server part goes under the type with the
                    // same AUTOTYPE_ID, and each shop goes under the server part that matches its
                    // AUTOTYPE_ID, PROVINCE_CODE and SERVERPART_ID.
                    foreach (AUTOTYPEModel autotypeModel in autotypeList)
                    {
                        autotypeModel.ServerpartList = new List<OWNERSERVERPARTModel>();
                        foreach (OWNERSERVERPARTModel ServerpartModel in serverpartList.FindAll(o => o.AUTOTYPE_ID == autotypeModel.AUTOTYPE_ID))
                        {
                            // ShopList is reset to an empty list before filling, so a server part
                            // with no matching shops still ends up with an empty list, not null.
                            ServerpartModel.ShopList = new List<OWNERSERVERPARTSHOPModel>();
                            foreach (OWNERSERVERPARTSHOPModel shopModel in serverpartShopList.FindAll(o => o.AUTOTYPE_ID == autotypeModel.AUTOTYPE_ID
                            && o.PROVINCE_CODE == ServerpartModel.PROVINCE_CODE && o.SERVERPART_ID == ServerpartModel.SERVERPART_ID))
                            {
                                ServerpartModel.ShopList.Add(shopModel);
                            }

                            autotypeModel.ServerpartList.Add(ServerpartModel);
                        }

                    }
                    businessManModel.OrganizationList = autotypeList;
                    // ShopList is a flat list of every loaded shop across all types. The label
                    // concatenates the server part and shop names, and the key joins province and
                    // shop id with a dash, so province 33 and shop 12 give "33-12". A shop linked
                    // under two types appears twice.
                    if (serverpartShopList.Count > 0)
                    {
                        businessManModel.ShopList = new List<LabelValueModel>();
                        foreach (OWNERSERVERPARTSHOPModel shop in serverpartShopList)
                        {
                            businessManModel.ShopList.Add(new LabelValueModel
                            {
                                label = shop.SERVERPART_NAME + shop.SHOPNAME,
                                value = shop.SERVERPARTSHOP_ID,
                                key = shop.PROVINCE_CODE + "-" + shop.SERVERPARTSHOP_ID,
                                type = shop.PROVINCE_CODE
                            });
                        }
                    }
                }
            }
            

            return businessManModel;
        }
        #endregion

        #region 同步数据库
        /// <summary>
        /// 同步数据库
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <param name="ownerunitModel">需要保存的实体对象</param>
        public static bool SynchroBusinessMan(SuperMap.RealEstate.ServiceModel.Transaction transaction, BusinessManModel ownerunitModel)
        {
            // Starts true, and only an update whose id matches no stored row turns it false.
            bool Flag = true;
            OWNERUNIT ownerunit = new OWNERUNIT(transaction);
            // A null OWNERUNIT_ID means a new record and leads to Insert. A non-null id means an
            // update, and when no stored row has that id nothing is inserted and false is
            // returned.
            if (ownerunitModel.OWNERUNIT_ID != null)
            {
                ownerunit.OWNERUNIT_ID = ownerunitModel.OWNERUNIT_ID;
                if (ownerunit.Select())
                {
                    // The stored row is loaded first, then every mapped field is overwritten from
                    // the model before Update, including fields the model holds as null.
                    SynchroModelToObject(ownerunit, ownerunitModel);
                    ownerunit.Update();
                }
                else
                {
                    Flag=false;
                }
            }
            else
            {
                SynchroModelToObject(ownerunit, ownerunitModel);
                // The results of Insert and Update are not checked, so Flag stays true on both of
                // these paths.
                ownerunit.Insert();

                // Copies the object's OWNERUNIT_ID back into the model. CreateBusinessMan relies
                // on this id in its SQL after saving a new unit.
                ownerunitModel.OWNERUNIT_ID = ownerunit.OWNERUNIT_ID;
            }
            return Flag;
        }
        #endregion

        #region 给OWNERUNIT赋值
        /// <summary>
        /// 给OWNERUNIT赋值
        /// </summary>
        /// <param name="_OWNERUNIT">OWNERUNIT</param>
        /// <param name="ownerunitModel">实体model</param>
        public static void SynchroModelToObject(OWNERUNIT _OWNERUNIT, BusinessManModel ownerunitModel)
        {
            // Copies every mapped field except OWNERUNIT_ID. The key that was set for Select
            // therefore stays untouched on updates and is never taken from the model.
            _OWNERUNIT.WECHATPUBLICSIGN_ID = ownerunitModel.WECHATPUBLICSIGN_ID;
            _OWNERUNIT.PROVINCE_CODE = ownerunitModel.PROVINCE_CODE;
            _OWNERUNIT.PROVINCE_BUSINESSCODE = ownerunitModel.PROVINCE_BUSINESSCODE;
            _OWNERUNIT.OWNERUNIT_NAME = ownerunitModel.OWNERUNIT_NAME;
            _OWNERUNIT.OWNERUNIT_EN = ownerunitModel.OWNERUNIT_EN;
            _OWNERUNIT.OWNERUNIT_NATURE = ownerunitModel.OWNERUNIT_NATURE;
            _OWNERUNIT.OWNERUNIT_GUID = ownerunitModel.OWNERUNIT_GUID;
            _OWNERUNIT.OWNERUNIT_INDEX = ownerunitModel.OWNERUNIT_INDEX;
            _OWNERUNIT.OWNERUNIT_ICO = ownerunitModel.OWNERUNIT_ICO;
            _OWNERUNIT.OWNERUNIT_STATE = ownerunitModel.OWNERUNIT_STATE;
            _OWNERUNIT.STAFF_ID = ownerunitModel.STAFF_ID;
            _OWNERUNIT.STAFF_NAME = ownerunitModel.STAFF_NAME;
            _OWNERUNIT.OPERATE_DATE = ownerunitModel.OPERATE_DATE;
            _OWNERUNIT.OWNERUNIT_DESC = ownerunitModel.OWNERUNIT_DESC;
            _OWNERUNIT.ISSUPPORTPOINT = ownerunitModel.ISSUPPORTPOINT;
            _OWNERUNIT.DOWNLOAD_DATE = ownerunitModel.DOWNLOAD_DATE;
            _OWNERUNIT.OWNERUNIT_PID = ownerunitModel.OWNERUNIT_PID;
        }
        #endregion

        #region 删除业主单位
        /// <summary>
        /// 删除业主单位
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <param name="BusinessManId">业主单位的主键</param>
        /// <returns>返回一个bool值</returns>
        public static bool DeleteBusinessMan(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? BusinessManId)
        {
            // Marks the record instead of removing it: the row's OWNERUNIT_STATE is set to 0 and
            // saved. The method returns Update's result, and returns false when the id is null or
            // no row matches.
            bool Flag = false;
            if (BusinessManId != null)
            {
                OWNERUNIT ownerunit = new OWNERUNIT(transaction);
                ownerunit.OWNERUNIT_ID = BusinessManId;
                if (ownerunit.Select())
                {
                    ownerunit.OWNERUNIT_STATE = (short)0;
                    Flag = ownerunit.Update();
                }
            }
            return Flag;
        }
        #endregion

        #region 新增业主单位
        /// <summary>
        /// 新增业主单位
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <param name="businessManModel">实体对象</param>
        public static bool CreateBusinessMan(SuperMap.RealEstate.ServiceModel.Transaction transaction, AlsaRen.Common.Model.BusinessManModel businessManModel)
        {
            // Saves the unit first. When that fails because the id matches no stored row, no shop
            // links are touched and false is returned.
            if (SynchroBusinessMan(transaction, businessManModel))
            {
                // ShopList is the wanted set of shops, and each value holds a SERVERPARTSHOP_ID.
                // All reconciliation, including removal of old links, happens only when ShopList
                // has entries.
                if (businessManModel.ShopList.Count > 0)
                {
                    // Lists the unit's existing links, one row per type, server part and shop
                    // combination whose shop and server part share a SERVERPART_HOSTID. Every row
                    // starts with DELETE_STATE 1, meaning it will be removed unless the selected
                    // shops confirm it below.
                    string strSQL = @"SELECT 
                            A.AUTOTYPE_ID,A.AUTOTYPE_NAME,B.PROVINCE_CODE,B.SERVERPART_ID,B.OWNERSERVERPART_ID,
                            C.SERVERPARTSHOP_ID,C.OWNERSERVERPARTSHOP_ID,1 AS DELETE_STATE 
                        FROM 
                            MOBILESERVICE_PLATFORM.T_AUTOTYPE A,
                            MOBILESERVICE_PLATFORM.T_OWNERSERVERPART B,
                            MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP C 
                        WHERE 
                            A.AUTOTYPE_ID = B.AUTOTYPE_ID AND 
                            A.AUTOTYPE_ID = C.AUTOTYPE_ID AND 
                            B.SERVERPART_HOSTID = C.SERVERPART_HOSTID AND 
                            A.OWNERUNIT_ID = " + businessManModel.OWNERUNIT_ID;
                    DataTable AUTOTYPEList = new SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE(transaction).ExecuteDataTable(strSQL);

                    // Loads the selected shops with their server part details, restricted to the
                    // unit's PROVINCE_CODE. GetInString builds the membership condition on
                    // B.SERVERPARTSHOP_ID from the ShopList values.
                    strSQL = string.Format(@"SELECT 
                            A.PROVINCE_CODE,A.SERVERPART_HOSTID,A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                            B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME,B.SHOPTRADE,B.SHOPREGION 
                        FROM 
                            MOBILESERVICE_PLATFORM.T_SERVERPART A,
                            MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP B 
                        WHERE 
                            A.PROVINCE_CODE = B.PROVINCE_CODE AND 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.PROVINCE_CODE = {0} AND {1}", businessManModel.PROVINCE_CODE,
                            HZQR.Common.Common.Common.GetInString("B.SERVERPARTSHOP_ID", businessManModel.ShopList.Select(o => o.value.ToString()).ToList()));
                    DataTable SERVERPARTSHOPList = new SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPART(transaction).ExecuteDataTable(strSQL);
                    string typeName, filter;
                    // Takes the distinct SHOPTRADE values of the selected shops in sorted order.
                    // Each trade forms one type group, which gets its own AUTOTYPE.
                    foreach (DataRow shopTrade in SERVERPARTSHOPList.DefaultView.ToTable(true, "SHOPTRADE").Select("", "SHOPTRADE"))
                    {
                        // A non-empty trade is named through the BUSINESSTYPE dictionary, and an
                        // empty trade gets the fixed literal name instead.
                        if (shopTrade[0].ToString() != "")
                            typeName = DictionaryHelper.GetFieldEnumName("BUSINESSTYPE", shopTrade[0].ToString(), transaction);
                        else
                            typeName = "经营门店";

                        AUTOTYPEModel autotypeModel;
                        // An existing type is reused when one with the same name appears among the
                        // current link rows. Only types already joined to a server part and a shop
                        // appear there, so any other type with that name is not found and a new
                        // one is created.
                        if (AUTOTYPEList.Select("AUTOTYPE_NAME = '" + typeName + "'").Length > 0)
                        {
                            DataRow trow = AUTOTYPEList.Select("AUTOTYPE_NAME = '" + typeName + "'")[0];
                            autotypeModel = AUTOTYPEHelper.GetAUTOTYPEDetail(transaction, trow["AUTOTYPE_ID"].TryParseToInt());
                        }
                        else
                        {
                            // A new type is created as a top-level entry (AUTOTYPE_PID -1), with
                            // AUTOTYPE_CODE taken from the trade value and ownership fields copied
                            // from the unit.
                            autotypeModel = new AUTOTYPEModel
                            {
                                AUTOTYPE_PID = -1,
                                AUTOTYPE_NAME = typeName,
                                AUTOTYPE_INDEX = shopTrade[0].TryParseToInt(),
                                AUTOTYPE_CODE = shopTrade[0].ToString(),
                                AUTOTYPE_DATE = DateTime.Now,
                                AUTOTYPE_STAFF = businessManModel.STAFF_NAME,
                                AUTOTYPE_VALID = 1,
                                PROVINCE_CODE = businessManModel.PROVINCE_CODE,
                                OWNERUNIT_ID = businessManModel.OWNERUNIT_ID,
                                OWNERUNIT_NAME = businessManModel.OWNERUNIT_NAME,
                                ADDTIME = DateTime.Now,
                                STAFF_ID = businessManModel.STAFF_ID,
                                STAFF_NAME = businessManModel.STAFF_NAME,
                                OPERATE_DATE = DateTime.Now,
                                AUTOTYPE_TYPEID = 1000,
                                AUTOTYPE_TYPENAME = "业主组织架构"
                            };
                            // The AUTOTYPE_ID of this model is read below when the server part and
                            // shop links are built, so this save must fill it in.
                            AUTOTYPEHelper.SynchroAUTOTYPE(transaction, autotypeModel);
                        }
                        // Selects the shops of this trade, sorted. An empty trade text comes from
                        // a DBNull cell and is matched with "is null", while trade 3, for example,
                        // gives "SHOPTRADE = 3".
                        foreach (DataRow row in SERVERPARTSHOPList.Select("SHOPTRADE " + (shopTrade[0].ToString() == "" ? "is null" : "= " + shopTrade[0]), "SERVERPART_CODE,SHOPREGION,SHOPCODE"))
                        {
                            // Looks for any existing link row with this province and server part,
                            // whatever its type.
                            filter = "PROVINCE_CODE = " + row["PROVINCE_CODE"] + " and SERVERPART_ID = " + row["SERVERPART_ID"];
                            OWNERSERVERPARTModel serverpart;
                            // An existing server part link is loaded by its OWNERSERVERPART_ID.
                            // Otherwise a new link is created under the current type and saved.
                            if (AUTOTYPEList.Select(filter).Length > 0)
                            {
                                DataRow trow = AUTOTYPEList.Select(filter)[0];
                                serverpart = OWNERSERVERPARTHelper.GetOWNERSERVERPARTDetail(transaction, trow["OWNERSERVERPART_ID"].TryParseToInt());
                            }
                            else
                            {
                                serverpart = new OWNERSERVERPARTModel
                                {
                                    AUTOTYPE_ID = autotypeModel.AUTOTYPE_ID,
                                    AUTOTYPE_NAME = autotypeModel.AUTOTYPE_NAME,
                                    PROVINCE_CODE = businessManModel.PROVINCE_CODE,
                                    OWNERUNIT_ID = businessManModel.OWNERUNIT_ID,
                                    OWNERUNIT_NAME = businessManModel.OWNERUNIT_NAME,
                                    PROVINCE_BUSINESSCODE = businessManModel.PROVINCE_CODE,
                                    SERVERPART_HOSTID = row["SERVERPART_HOSTID"].TryParseToInt(),
                                    SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(),
                                    SERVERPART_CODE = row["SERVERPART_CODE"].ToString(),
                                    SERVERPART_NAME = row["SERVERPART_NAME"].ToString(),
                                    STAFF_ID = businessManModel.STAFF_ID,
                                    STAFF_NAME = businessManModel.STAFF_NAME,
                                    OPERATE_DATE = DateTime.Now
                                };
                                OWNERSERVERPARTHelper.SynchroOWNERSERVERPART(transaction, serverpart);
                            }

                            // A shop with no existing link row gets a new link under the current
                            // type. A shop that is already linked keeps its link.
                            filter = "PROVINCE_CODE = " + row["PROVINCE_CODE"] + " and SERVERPARTSHOP_ID = " + row["SERVERPARTSHOP_ID"];
                            if (AUTOTYPEList.Select(filter).Length == 0)
                            {
                                OWNERSERVERPARTSHOPModel shop = new OWNERSERVERPARTSHOPModel
                                {
                                    AUTOTYPE_ID = autotypeModel.AUTOTYPE_ID,
                                    AUTOTYPE_NAME = autotypeModel.AUTOTYPE_NAME,
                                    PROVINCE_CODE = businessManModel.PROVINCE_CODE,
                                    OWNERUNIT_ID = businessManModel.OWNERUNIT_ID,
                                    OWNERUNIT_NAME = businessManModel.OWNERUNIT_NAME,
                                    PROVINCE_BUSINESSCODE = businessManModel.PROVINCE_CODE,
                                    SERVERPART_HOSTID = row["SERVERPART_HOSTID"].TryParseToInt(),
                                    SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(),
                                    SERVERPART_CODE = row["SERVERPART_CODE"].ToString(),
                                    SERVERPART_NAME = row["SERVERPART_NAME"].ToString(),
                                    SERVERPARTSHOP_ID = row["SERVERPARTSHOP_ID"].TryParseToInt(),
                                    SHOPCODE = row["SHOPCODE"].ToString(),
                                    SHOPNAME = row["SHOPNAME"].ToString(),
                                    STAFF_ID = businessManModel.STAFF_ID,
                                    STAFF_NAME = businessManModel.STAFF_NAME,
                                    OPERATE_DATE = DateTime.Now
                                };
                                OWNERSERVERPARTSHOPHelper.SynchroOWNERSERVERPARTSHOP(transaction, shop);
                            }
                            else
                            {
                                // The join can return the same shop in several rows, so every
                                // matching row is set to 0 to keep all of them from deletion.
                                foreach (DataRow trow in AUTOTYPEList.Select(filter))
                                {
                                    trow["DELETE_STATE"] = 0;
                                }
                            }
                        }
                    }

                    // Every row still marked 1 is a shop link whose shop is no longer selected,
                    // and it is deleted by its OWNERSERVERPARTSHOP_ID. Type and server part
                    // records are not removed by this pass.
                    foreach (DataRow row in AUTOTYPEList.Select("DELETE_STATE = 1"))
                    {
                        OWNERSERVERPARTSHOPHelper.DeleteOWNERSERVERPARTSHOP(transaction, row["OWNERSERVERPARTSHOP_ID"].TryParseToInt());
                    }
                }
                // Returns true once the unit is saved, whatever the individual link operations
                // did.
                return true;
            }
            return false;
        }
        #endregion

        #region 获取业态人员列表
        /// <summary>
        /// 获取业态人员列表
        /// </summary>
        /// <param name="transaction">事物实例对象</param>
        /// <returns>返回按业主单位分组的业态人员列表</returns>
        public static List<NestingModel<USERModel>> GetUserList(SuperMap.RealEstate.ServiceModel.Transaction transaction,
            string BusinessManId, int? ProvinceCode, string ServerpartId, string ServerpartShopId, short? ValidState, string SearchName, string SearchValue)
        {
            // Each top-level node is an owner unit: BUSINESSMAN_ID, BUSINESSMAN_NAME and
            // USER_STATUS come from OWNERUNIT_ID, OWNERUNIT_NAME and OWNERUNIT_STATE. Its children
            // are that unit's users.
            List<NestingModel<USERModel>> Result = new List<NestingModel<USERModel>>();
            string strSQL;
            // Only units with OWNERUNIT_NATURE 2000 are considered, and further conditions are
            // added with AND.
            string whereSQL = "A.OWNERUNIT_NATURE = 2000";
            if (!string.IsNullOrWhiteSpace(BusinessManId))
            {
                // BusinessManId is a comma-separated id list. When no item parses as an integer,
                // "1 = 2" makes the query return no units.
                List<string> ownerUnitIdList = GetIdList(BusinessManId);
                if (ownerUnitIdList.Count > 0)
                    whereSQL += " AND " + HZQR.Common.Common.Common.GetInString("A.OWNERUNIT_ID", ownerUnitIdList);
                else
                    whereSQL += " AND 1 = 2";
            }
            if (ProvinceCode != null)
            {
                whereSQL += " AND A.PROVINCE_CODE = " + ProvinceCode;
            }
            // A server part or shop filter narrows the units to those owning matching shop links.
            // When no link matches, the whole condition is replaced by "1 = 2", so no units are
            // returned.
            if (!string.IsNullOrWhiteSpace(ServerpartId) || !string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                List<OWNERSERVERPARTSHOPModel> shopList = OWNERSERVERPARTSHOPHelper.GetOWNERSERVERPARTSHOPList(transaction,
                    new SearchModel<OWNERSERVERPARTSHOPModel>
                    {
                        SearchParameter = new OWNERSERVERPARTSHOPModel
                        {
                            PROVINCE_CODE = ProvinceCode,
                            SERVERPART_IDS = ServerpartId,
                            SERVERPARTSHOP_IDS = ServerpartShopId
                        },
                        PageIndex = 1,
                        PageSize = 99999
                    });
                if (shopList.Count > 0)
                {
                    // Distinct removes repeated ids, since one unit can own many matching shops.
                    whereSQL += " AND " + HZQR.Common.Common.Common.GetInString("A.OWNERUNIT_ID", shopList.Select(o => o.OWNERUNIT_ID.ToString()).Distinct().ToList<string>());
                }
                else
                    whereSQL = "1 = 2";
            }

            strSQL = "SELECT OWNERUNIT_ID,OWNERUNIT_NAME,OWNERUNIT_STATE FROM COOP_MERCHANT.T_OWNERUNIT A WHERE " + whereSQL;
            DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable(strSQL);

            // With no matching units, the empty Result is returned without loading any users.
            if (dt.Rows.Count > 0)
            {
                // Users are loaded with the same unit, province, server part, shop and state
                // filters, plus a keyword search on column SearchName for text SearchValue.
                List<USERModel> userList = USERHelper.GetUSERList(transaction,
                        new SearchModel<USERModel>
                        {
                            SearchParameter = new USERModel
                            {
                                BUSINESSMAN_IDS = BusinessManId,
                                USER_PROVINCE = ProvinceCode,
                                USER_PATTERN = 2000,
                                ServerpartIds = ServerpartId,
                                ServerpartShopList = string.IsNullOrWhiteSpace(ServerpartShopId) ? null : ServerpartShopId.Split(',').Select(o => o.TryParseToInt()).ToArray(),
                                USER_STATUS = ValidState
                            },
                            PageIndex = 1,
                            PageSize = 99999,
                            keyWord = new KeyWord { Key = SearchName, Value = SearchValue }
                        });
                // dtShop stays null when there are no users. In that case userList.Exists is false
                // for every unit, so the loop that reads dtShop is never reached.
                DataTable dtShop = null;
                if (userList.Count > 0)
                {
                    // Lists the shops each loaded user is authorised for by joining the user
                    // authority table with the shop table.
                    strSQL = string.Format(@"SELECT 
                            A.USER_ID,B.SERVERPART_ID,B.SERVERPART_CODE,B.SERVERPART_NAME,
                            B.SERVERPARTSHOP_ID,B.SHOPNAME,B.SHOPTRADE,B.SHOPSHORTNAME,B.SHOPREGION,B.SHOPCODE 
                        FROM 
                            PLATFORM_FRAMEWORK.T_USERAUTHORITY A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE 
                            A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID 
                            AND {0}", HZQR.Common.Common.Common.GetInString("A.USER_ID", userList.Select(o => o.USER_ID.ToString()).ToList<string>()));
                    dtShop = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(strSQL);
                }
                // Iterates over the units in OWNERUNIT_NAME order.
                foreach (DataRow dr in dt.Select("", "OWNERUNIT_NAME"))
                {
                    NestingModel<USERModel> BusinessManModel = new NestingModel<USERModel>()
                    {
                        node = new USERModel()
                        {
                            BUSINESSMAN_ID = dr["OWNERUNIT_ID"].TryParseToInt(),
                            BUSINESSMAN_NAME = dr["OWNERUNIT_NAME"].ToString(),
                            USER_STATUS = dr["OWNERUNIT_STATE"].TryParseToShort()
                        }
                    };
                    // children is created only for a unit with at least one user. It stays null
                    // otherwise, and the keep rules below depend on that.
                    if (userList.Exists(o => o.BUSINESSMAN_ID == BusinessManModel.node.BUSINESSMAN_ID))
                    {
                        BusinessManModel.children = new List<NestingModel<USERModel>>();
                        // Users of a unit appear newest OPERATE_DATE first.
                        foreach (USERModel user in userList.FindAll(o => o.BUSINESSMAN_ID == BusinessManModel.node.BUSINESSMAN_ID).OrderByDescending(o => o.OPERATE_DATE))
                        {
                            NestingModel<USERModel> userModel = new NestingModel<USERModel>()
                            {
                                node = user
                            };
                            user.ShopNameList = new List<string>();
                            List<string> _ServerpartNameList = new List<string>();
                            foreach (DataRow row in dtShop.Select("USER_ID = " + user.USER_ID, "SERVERPART_CODE,SHOPTRADE,SHOPSHORTNAME,SHOPREGION,SHOPCODE"))
                            {
                                // Collects the distinct server part names for this user in
                                // first-seen order.
                                if (_ServerpartNameList.Count == 0 || !_ServerpartNameList.Contains(row["SERVERPART_NAME"]?.ToString() ?? ""))
                                {
                                    _ServerpartNameList.Add(row["SERVERPART_NAME"].ToString());
                                }
                                // The shop label is the server part name with the 服务区 literal
                                // removed, followed by the shop name, so server part "North服务区"
                                // and shop "Cafe" give "NorthCafe". A repeated label is skipped.
                                if (user.ShopNameList.Count > 0 && user.ShopNameList.Contains((row["SERVERPART_NAME"]?.ToString() ?? "").Replace("服务区", "") + row["SHOPNAME"]?.ToString()))
                                    continue;
                                user.ShopNameList.Add((row["SERVERPART_NAME"]?.ToString() ?? "").Replace("服务区", "") + row["SHOPNAME"]?.ToString());
                            }
                            // ServerpartList is set only when the user has at least one shop row.
                            if (_ServerpartNameList.Count > 0)
                            {
                                user.ServerpartList = _ServerpartNameList.ToArray();
                            }
                            BusinessManModel.children.Add(userModel);
                        }
                    }
                    // A unit is kept when it has users, when no SearchValue was given, or when its
                    // own name contains SearchValue. A unit without users therefore survives a
                    // keyword search only by name.
                    if (BusinessManModel.children != null || string.IsNullOrWhiteSpace(SearchValue) || BusinessManModel.node.BUSINESSMAN_NAME.Contains(SearchValue))
                    {
                        // When a state filter is given, units with users are always kept. A unit
                        // without users is kept only if its own OWNERUNIT_STATE equals ValidState.
                        if (ValidState != null)
                        {
                            if (BusinessManModel.children != null || BusinessManModel.node.USER_STATUS == ValidState)
                            {
                                Result.Add(BusinessManModel);
                            }
                        }
                        else
                        {
                            Result.Add(BusinessManModel);
                        }
                    }
                }
                // Orders the result by unit name with LINQ after filtering.
                Result = Result.OrderBy(o => o.node.BUSINESSMAN_NAME).ToList();
            }
            return Result;
        }

        /// <summary>
        /// Splits on commas, trims each item and keeps only those that parse as int, in their
        /// normalised form, so " 007,x, 3" gives ["7","3"]. Duplicates are kept.
        /// </summary>
        private static List<string> GetIdList(string ids)
        {
            List<string> idList = new List<string>();
            int id;
            foreach (string item in ids.Split(','))
            {
                if (int.TryParse(item.Trim(), out id))
                    idList.Add(id.ToString());
            }
            return idList;
        }
        #endregion
    }
}
