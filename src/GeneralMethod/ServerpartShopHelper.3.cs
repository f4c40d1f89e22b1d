/*
 * Static helpers read and write shop records through business objects that all use the caller's
 * transaction and share no state. One group lists, fetches and upserts shop-change records in the
 * running-side shop table, keyed by shop id plus apply id, and removes them from the storage-side
 * table. A second group builds SQL filters by hand, which feed short-name lists and shop
 * dropdowns; ToSqlInList quotes the comma-separated inputs. The last method loads the valid shops
 * and the province's units and hangs them under one province root node.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Running.Business;
using StorageShopBusiness = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.SellData.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.CoreFrameWork.Enums;
using ServerpartBusiness = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using ShopBusiness = SuperMap.RealEstate.HighWay.Running.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ServerpartShopHelper
    {
        #region 自营店付费项目同步记录
        /// <summary>
        /// 获取自营店付费项目同步记录列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns>自营店付费项目同步记录列表</returns>
        public static List<ShopModifyModel> GetShopModifyList(Transaction transaction, ref int TotalCount, SearchModel<ShopModifyModel> searchModel)
        {
            List<ShopModifyModel> list = new List<ShopModifyModel>();
            //1.拼接SQL语句
            //查询条件
            string whereSQL = "";
            // Holds the OR-joined keyword condition, applied in memory after the database query
            // rather than in whereSQL.
            string keyWorkWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The search model's own filter goes to the database; a null SearchParameter loads
                // the table without a WHERE clause.
                whereSQL = OperationDataHelper<ShopModifyModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL != "") whereSQL = "WHERE " + whereSQL;
            }

            DataTable dt = new ShopBusiness(transaction).FillDataTable(whereSQL);

            //根据关键词筛选出列表
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in keys)
                {
                    // Key is a comma-separated list of column names, each matched against the same
                    // Value. For example, Key "SHOPNAME,BRAND_NAME" with Value "面" gives "SHOPNAME
                    // like '%面%' or BRAND_NAME like '%面%'".
                    keyWorkWhere += (keyWorkWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            //赋值给dt
            if (keyWorkWhere != "")
            {
                dt.DefaultView.RowFilter = keyWorkWhere;
            }
            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view, so TotalCount below counts every
            // matching row before paging cuts it down.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging runs on the already sorted table, so page N is taken from the SortStr order.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);//分页
            foreach (DataRow dr in dt.Rows)
            {
                ShopModifyModel shopModifyModel = new ShopModifyModel();
                BindDataRowToModel(dr, shopModifyModel);
                list.Add(shopModifyModel);
            }
            return list;
        }

        /// <summary>
        /// Copies one row into the model. Every column read here must exist in the row's table, or
        /// the DataRow indexer throws. A null column turns into "" through ToString, so the
        /// matching model property keeps its default. A value that fails to parse becomes 0 for int
        /// and short fields.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSERVERPARTSHOP, ShopModifyModel shopModifyModel)
        {
            if (drSERVERPARTSHOP["SERVERPARTSHOP_ID"].ToString() != "")
            {
                shopModifyModel.SERVERPARTSHOP_ID = drSERVERPARTSHOP["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            if (drSERVERPARTSHOP["PERMISSIONAPPLY_ID"].ToString() != "")
            {
                shopModifyModel.PERMISSIONAPPLY_ID = drSERVERPARTSHOP["PERMISSIONAPPLY_ID"].TryParseToInt(0);
            }
            // Text columns are copied with no emptiness check, so a null value arrives as ""
            // rather than null.
            shopModifyModel.SHOPNAME = drSERVERPARTSHOP["SHOPNAME"].ToString();
            if (drSERVERPARTSHOP["SERVERPART_ID"].ToString() != "")
            {
                shopModifyModel.SERVERPART_ID = drSERVERPARTSHOP["SERVERPART_ID"].TryParseToInt(0);
            }
            if (drSERVERPARTSHOP["BUSINESS_DATE"].ToString() != "")
            {
                shopModifyModel.BUSINESS_DATE = drSERVERPARTSHOP["BUSINESS_DATE"].TryParseToDateTime();
            }
            if (drSERVERPARTSHOP["BUSINESS_ENDDATE"].ToString() != "")
            {
                shopModifyModel.BUSINESS_ENDDATE = drSERVERPARTSHOP["BUSINESS_ENDDATE"].TryParseToDateTime();
            }
            if (drSERVERPARTSHOP["BUSINESS_STATE"].ToString() != "")
            {
                shopModifyModel.BUSINESS_STATE = drSERVERPARTSHOP["BUSINESS_STATE"].TryParseToShort(0);
            }
            if (drSERVERPARTSHOP["BUSINESS_ORISTATE"].ToString() != "")
            {
                shopModifyModel.BUSINESS_ORISTATE = drSERVERPARTSHOP["BUSINESS_ORISTATE"].TryParseToShort(0);
            }
            shopModifyModel.BUSINESS_TRADE = drSERVERPARTSHOP["BUSINESS_TRADE"].ToString();
            shopModifyModel.BUSINESS_TRADENAME = drSERVERPARTSHOP["BUSINESS_TRADENAME"].ToString();
            if (drSERVERPARTSHOP["BUSINESS_BRAND"].ToString() != "")
            {
                shopModifyModel.BUSINESS_BRAND = drSERVERPARTSHOP["BUSINESS_BRAND"].TryParseToInt(0);
            }
            shopModifyModel.BRAND_NAME = drSERVERPARTSHOP["BRAND_NAME"].ToString();
        }

        /// <summary>
        /// 获取自营店付费项目同步记录列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="ServerpartShopId">自营店ID</param>
        /// <param name="PermissionApplyId">申请ID</param>
        /// <returns>自营店付费项目同步记录列表</returns>
        public static ShopModifyModel GetShopModifyDetail(Transaction transaction, int ServerpartShopId, int PermissionApplyId)
        {
            // A new model is returned even when the search finds nothing, so callers get an empty
            // model rather than null.
            ShopModifyModel shopModifyModel = new ShopModifyModel();
            ShopBusiness _SERVERPARTSHOP = new ShopBusiness(transaction);
            // Both ids are search criteria, so a record is identified by the shop id and apply id
            // together.
            _SERVERPARTSHOP.AddSearchParameter("SERVERPARTSHOP_ID", ServerpartShopId);
            _SERVERPARTSHOP.AddSearchParameter("PERMISSIONAPPLY_ID", PermissionApplyId);
            if (_SERVERPARTSHOP.Search())
            {
                shopModifyModel.SERVERPARTSHOP_ID = _SERVERPARTSHOP.SERVERPARTSHOP_ID;
                shopModifyModel.PERMISSIONAPPLY_ID = _SERVERPARTSHOP.PERMISSIONAPPLY_ID;
                shopModifyModel.SHOPNAME = _SERVERPARTSHOP.SHOPNAME;
                shopModifyModel.SERVERPART_ID = _SERVERPARTSHOP.SERVERPART_ID;
                shopModifyModel.BUSINESS_DATE = _SERVERPARTSHOP.BUSINESS_DATE;
                shopModifyModel.BUSINESS_ENDDATE = _SERVERPARTSHOP.BUSINESS_ENDDATE;
                shopModifyModel.BUSINESS_STATE = _SERVERPARTSHOP.BUSINESS_STATE;
                shopModifyModel.BUSINESS_ORISTATE = _SERVERPARTSHOP.BUSINESS_ORISTATE;
                shopModifyModel.BUSINESS_TRADE = _SERVERPARTSHOP.BUSINESS_TRADE;
                shopModifyModel.BUSINESS_TRADENAME = _SERVERPARTSHOP.BUSINESS_TRADENAME;
                shopModifyModel.BUSINESS_BRAND = _SERVERPARTSHOP.BUSINESS_BRAND;
                shopModifyModel.BRAND_NAME = _SERVERPARTSHOP.BRAND_NAME;
            }
            return shopModifyModel;
        }

        /// <summary>
        /// 新增自营店付费项目
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="serverpartshopModel">付费项目信息</param>
        /// <returns></returns>
        public static bool SynchroShopModify(Transaction transaction, ShopModifyModel serverpartshopModel)
        {
            // The result stays true on every path; a failure can only surface as an exception from
            // Search, Update or Insert.
            bool flag = true;
            ShopBusiness _SERVERPARTSHOP = new ShopBusiness(transaction);
            // The existing-record lookup needs both keys. If either is null, the else branch
            // inserts without searching.
            if (serverpartshopModel.PERMISSIONAPPLY_ID != null && serverpartshopModel.SERVERPARTSHOP_ID != null)
            {
                _SERVERPARTSHOP.AddSearchParameter("PERMISSIONAPPLY_ID", serverpartshopModel.PERMISSIONAPPLY_ID);
                _SERVERPARTSHOP.AddSearchParameter("SERVERPARTSHOP_ID", serverpartshopModel.SERVERPARTSHOP_ID);
                if (_SERVERPARTSHOP.Search())
                {
                    // The mapping leaves SERVERPARTSHOP_ID untouched, so the update keeps the key
                    // the search matched.
                    SynchroModelToObject(_SERVERPARTSHOP, serverpartshopModel);
                    _SERVERPARTSHOP.Update();
                }
                else
                {
                    // ResetProperty is called before any field is set, so the insert starts from
                    // the object's reset state and not from what the failed search left behind.
                    _SERVERPARTSHOP.ResetProperty();
                    // SERVERPARTSHOP_ID is assigned here because SynchroModelToObject does not
                    // copy it; without this line the new row would lack the shop id.
                    _SERVERPARTSHOP.SERVERPARTSHOP_ID = serverpartshopModel.SERVERPARTSHOP_ID;
                    SynchroModelToObject(_SERVERPARTSHOP, serverpartshopModel);
                    _SERVERPARTSHOP.Insert();
                }
            }
            else
            {
                _SERVERPARTSHOP.SERVERPARTSHOP_ID = serverpartshopModel.SERVERPARTSHOP_ID;
                SynchroModelToObject(_SERVERPARTSHOP, serverpartshopModel);
                _SERVERPARTSHOP.Insert();
            }
            return flag;
        }

        /// <summary>
        /// 付费项目的对象和模型之间的转化
        /// </summary>
        /// <param name="_SERVERPARTSHOP">付费项目对象</param>
        /// <param name="serverpartshopModel">付费项目模型</param>
        public static void SynchroModelToObject(ShopBusiness _SERVERPARTSHOP, ShopModifyModel serverpartshopModel)
        {
            // Copies every model field except SERVERPARTSHOP_ID; the callers set or keep that key
            // themselves.
            _SERVERPARTSHOP.PERMISSIONAPPLY_ID = serverpartshopModel.PERMISSIONAPPLY_ID;
            _SERVERPARTSHOP.SHOPNAME = serverpartshopModel.SHOPNAME;
            _SERVERPARTSHOP.SERVERPART_ID = serverpartshopModel.SERVERPART_ID;
            _SERVERPARTSHOP.BUSINESS_DATE = serverpartshopModel.BUSINESS_DATE;
            _SERVERPARTSHOP.BUSINESS_ENDDATE = serverpartshopModel.BUSINESS_ENDDATE;
            _SERVERPARTSHOP.BUSINESS_STATE = serverpartshopModel.BUSINESS_STATE;
            _SERVERPARTSHOP.BUSINESS_ORISTATE = serverpartshopModel.BUSINESS_ORISTATE;
            _SERVERPARTSHOP.BUSINESS_TRADE = serverpartshopModel.BUSINESS_TRADE;
            _SERVERPARTSHOP.BUSINESS_TRADENAME = serverpartshopModel.BUSINESS_TRADENAME;
            _SERVERPARTSHOP.BUSINESS_BRAND = serverpartshopModel.BUSINESS_BRAND;
            _SERVERPARTSHOP.BRAND_NAME = serverpartshopModel.BRAND_NAME;
        }



        /// <summary>
        /// 删除一条付费项目同步记录
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="ServerpartShopId">自营店ID</param>
        /// <param name="PermissionApplyId">申请ID</param>
        /// <returns></returns>
        private static bool DeleteShopModify(Transaction transaction, int? ServerpartShopId, int? PermissionApplyId)
        {
            // Returns true whether or not a row was deleted; null ids skip the lookup entirely.
            bool flag = true;
            if (ServerpartShopId != null && PermissionApplyId != null)
            {
                // Unlike the methods above, which use the running-side business class, this one
                // searches and deletes through the storage-side shop class.
                StorageShopBusiness _SERVERPARTSHOP = new StorageShopBusiness(transaction);
                _SERVERPARTSHOP.AddSearchParameter("SERVERPARTSHOP_ID", ServerpartShopId);
                _SERVERPARTSHOP.AddSearchParameter("PERMISSIONAPPLY_ID", PermissionApplyId);
                if (_SERVERPARTSHOP.Search())
                {
                    _SERVERPARTSHOP.Delete();
                }
            }
            return flag;
        }
        #endregion
        #region 获取自营店列表
        /// <summary>
        /// 获取自营店案子简称列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="ServerpartId">案子ids</param>
        /// <param name="ShopTrade">特定经营类型</param>
        /// <param name="BusinessType">经营类型</param>
        /// <param name="BusinessState">经营状态</param>
        /// <param name="ShopValid">是否有效</param>
        /// <param name="ExcludeStaffMeal">是否【排除】员工自助餐</param>
        /// <param name="ShowFinance">是否【仅】显示财务计代汇总店铺</param>
        /// <returns>自营店案子简称列表</returns>
        public static List<string> GetShopShortNames(Transaction transaction, string ServerpartId, string ShopTrade, string BusinessType, string BusinessState, int? ShopValid, bool ExcludeStaffMeal, bool ShowFinance)
        {
            // An empty ServerpartId returns an empty list without querying, so callers cannot list
            // short names across all units.
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                string whereSql = "";
                if (!string.IsNullOrWhiteSpace(ServerpartId))
                {
                    whereSql += " AND A.SERVERPART_ID IN (" + ToSqlInList(ServerpartId) + ")";
                }
                // A ShopTrade list takes precedence over ExcludeStaffMeal, so the staff-meal
                // exclusion only applies when no trade filter is given.
                if (!string.IsNullOrWhiteSpace(ShopTrade))
                {
                    whereSql += " AND A.SHOPTRADE IN (" + ToSqlInList(ShopTrade) + ")";
                }
                else if (ExcludeStaffMeal)
                {
                    whereSql += " AND A.SHOPTRADE <> 3999";//【排除】员工自助餐
                }
                if (ShowFinance)
                {
                    // This range is added on top of any ShopTrade filter above, so both conditions
                    // must hold.
                    whereSql += " AND A.SHOPTRADE >= '2000' AND A.SHOPTRADE < '9050'";//【仅】显示财务计代汇总店铺
                    // Only when ShowFinance is set does BusinessType "2000" also restrict short
                    // names to those containing 提成. The BusinessType IN filter below is still
                    // applied as well.
                    if (BusinessType == "2000")//保证金
                    {
                        whereSql += " AND A.SHOPSHORTNAME LIKE '%提成%'";
                    }
                }
                if (!string.IsNullOrWhiteSpace(BusinessType))
                {
                    whereSql += " AND A.BUSINESS_TYPE IN (" + ToSqlInList(BusinessType) + ")";
                }
                if (!string.IsNullOrWhiteSpace(BusinessState))
                {
                    whereSql += " AND A.BUSINESS_STATE IN (" + ToSqlInList(BusinessState) + ")";
                }
                if (ShopValid != null)
                {
                    // ShopValid is an int?, so its value is concatenated as a number and needs no
                    // quoting.
                    whereSql += " AND A.ISVALID = " + ShopValid;
                }


                // The unit must have STATISTICS_TYPE = 1000 in T_SERVERPART. The conditions
                // gathered in whereSql each begin with " AND " and are appended after the EXISTS
                // clause.
                string strSQL = @"SELECT SHOPSHORTNAME FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP A 
                    WHERE A.SHOPSHORTNAME IS NOT NULL AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.STATISTICS_TYPE = 1000)" + whereSql;
                DataTable dt = new StorageShopBusiness(transaction).ExecuteDataTable(strSQL);
                // The SHOPSHORTNAME column of the result becomes the returned list.
                return CommonHelper.JoinListFromDataTable(dt, "SHOPSHORTNAME", "SHOPSHORTNAME");
            }
            return new List<string>();
        }

        /// <summary>
        /// 获取自营店名称
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="ProvinceCode">省份代码</param>
        /// <param name="ServerpartId">案子ids</param>
        /// <param name="ServerpartCodes">案子guids</param>
        /// <returns>自营店名称</returns>
        public static List<CommonModel> GetServerpartShopDDL(Transaction transaction, int? ProvinceCode, string ServerpartId = "", string ServerpartCodes = "")
        {
            List<CommonModel> list = new List<CommonModel>();
            // Only valid shops are returned. The three filters below are exclusive: codes win over
            // ids, and ids win over the province.
            string strSQL = "WHERE ISVALID = 1";
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                // Codes are quoted as strings after doubling single quotes; "A01,B02" becomes IN
                // ('A01','B02'). Unlike ToSqlInList, the values are not trimmed.
                strSQL += " AND SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strSQL += " AND SERVERPART_ID IN (" + ToSqlInList(ServerpartId) + ")";
            }
            else if (ProvinceCode != null)
            {
                // The province code is looked up in the DIVISION_CODE dictionary, and its KeyID is
                // what T_SERVERPART.PROVINCE_CODE is compared with.
                FieldEnum DIVISION_CODE = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
                strSQL += (strSQL == "" ? "WHERE " : " AND ") + "EXISTS (SELECT 1 FROM T_SERVERPART WHERE T_SERVERPART.SERVERPART_ID = T_SERVERPARTSHOP.SERVERPART_ID AND PROVINCE_CODE = " + DIVISION_CODE.KeyID + ")";
            }
            StorageShopBusiness shop = new StorageShopBusiness(transaction);
            DataTable dt = shop.FillDataTable(strSQL);
            // Select with an empty filter returns every row, sorted by unit name, trade, short
            // name, region and shop code. The filled table must contain all five columns.
            foreach (DataRow dr in dt.Select("", "SERVERPART_NAME,SHOPTRADE,SHOPSHORTNAME,SHOPREGION,SHOPCODE"))
            {
                CommonModel common = new CommonModel();
                // The label is the full SHOPNAME and the value is the shop id as a string.
                common.label = dr["SHOPNAME"].ToString();
                common.value = dr["SERVERPARTSHOP_ID"].ToString();
                list.Add(common);
            }
            return list;
        }

        /// <summary>
        /// 将逗号分隔的值转换为SQL IN列表（数字原样输出，其他值按字符串字面量转义）
        /// </summary>
        private static string ToSqlInList(string values)
        {
            // Each item is trimmed and empty items are dropped. Whole numbers are printed bare;
            // anything else is quoted with its single quotes doubled. For example, "12, abc,,O'K"
            // gives 12,'abc','O''K', and "007" becomes 7.
            return string.Join(",", values.Split(',')
                .Select(v => v.Trim())
                .Where(v => v != "")
                .Select(v => long.TryParse(v, out long n) ? n.ToString() : "'" + v.Replace("'", "''") + "'"));
        }
        #endregion

        #region 获取业主单位及自营店树
        /// <summary>
        /// Builds a list with at most one root node, the province, whose children come from
        /// BingServerpartShopTree. An unknown or inactive province gives an empty list.
        /// </summary>
        public static List<NestingModel<CommonTypeTreeModel>> GetOwnerUnitShopTree(Transaction transaction, int? ProvinceCode, bool ShowShop, bool ShowState)
        {
            List<NestingModel<CommonTypeTreeModel>> nestingList = new List<NestingModel<CommonTypeTreeModel>>();
            FieldEnum provinceEnum = null;
            // A failed dictionary lookup, including one with a null ProvinceCode that becomes "",
            // is swallowed. provinceEnum then stays null and the method returns the empty list.
            try
            {
                //获取省份名称
                provinceEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
            }
            catch
            {

            }
            // The province must be both found and marked 有效 before anything is loaded.
            if (provinceEnum != null && provinceEnum.FieldEnum_Status == FieldEnumStatus.有效)
            {
                //获取自营店列表
                string whereStr = "WHERE ISVALID = 1 AND SHOPTRADE NOT IN ('9032','9999')";
                // Shops are filtered only by validity and trade, not by province. Matching them to
                // this province's units is left to BingServerpartShopTree through dtServerpart.
                DataTable dtShop = new StorageShopBusiness(transaction).FillDataTable(whereStr);

                //获取业主单位列表
                whereStr = "WHERE STATISTICS_TYPE = 1000 AND STATISTIC_TYPE = 1000 AND PROVINCE_CODE = " + provinceEnum.KeyID;
                // The units are restricted to this province through the dictionary KeyID, with
                // both statistics type columns equal to 1000.
                DataTable dtServerpart = new ServerpartBusiness(transaction).FillDataTable(whereStr);

                NestingModel<CommonTypeTreeModel> nestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel common = new CommonTypeTreeModel();
                // The root node's value is the dictionary entry id, its type is 1, and its key is
                // the raw ProvinceCode text.
                common.value = provinceEnum.FieldEnum_ID.Value;
                common.label = provinceEnum.FieldEnum_Name;
                common.type = 1;
                common.key = ProvinceCode.ToString();
                nestingModel.node = common;

                // ShowShop and ShowState are passed through unchanged; this method does not read
                // them.
                List<NestingModel<CommonTypeTreeModel>> childrenShopList = BingServerpartShopTree(provinceEnum.KeyID, dtServerpart, dtShop, ShowShop, ShowState);
                nestingModel.children = childrenShopList;
                nestingList.Add(nestingModel);
                // The tables are cleared and disposed only after the children are built, since
                // BingServerpartShopTree reads them.
                dtServerpart.Clear();
                dtServerpart.Dispose();
                dtShop.Clear();
                dtShop.Dispose();
            }
            return nestingList;
        }
        #endregion
    }
}
