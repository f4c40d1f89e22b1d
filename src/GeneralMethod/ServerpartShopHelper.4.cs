/*
 * Builds nested tree models for tree pickers, with group nodes over service-area nodes (type 1)
 * over shop leaves (type 2). Each public tree method builds a SQL filter from its optional inputs
 * and loads a flat DataTable of service-area and shop rows through the given transaction. It then
 * groups those rows with DefaultView.ToTable(distinct) and DataTable.Select. GetUserShopTree,
 * GetSPRegionShopTree and GetServerpartShopTree pass the service-area and shop levels to
 * BingServerpartShopTree. GetMerchantShopTree builds its own levels. Comma-separated numeric
 * inputs go through SafeNumberList before they are concatenated into SQL.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork;
using System.Data;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 服务区取数脚本
    /// </summary>
    public partial class ServerpartShopHelper
    {
        #region 商户地铺树

        /// <summary>
        /// 查询指定商户下建设单位商铺树
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BusinessManId"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetMerchantShopTree(Transaction transaction, int BusinessManId, int? ProvinceCode, Boolean ShowShop,String ServerpartShopId)
        {
            // Top level is one node per province found in the owner's shops. A province with no
            // matching dictionary entry is skipped, so the result can be empty.
            List<NestingModel<CommonTypeTreeModel>> merchantList = new List<NestingModel<CommonTypeTreeModel>>();
            // The DIVISION_CODE field explanation's ID limits the enum query below to that
            // dictionary field.
            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldExplain p_fExplain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", transaction);
            // Keeps only active top-level entries (PID -1). These rows are matched against
            // PROVINCE_BUSINESSCODE by FIELDENUM_VALUE below.
            string strWhere = "WHERE FIELDENUM_STATUS = 1 AND FIELDENUM_PID = -1 AND FIELDEXPLAIN_ID = " + p_fExplain.FieldExplain_ID;
            DataTable dt_province = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction).FillDataTable(strWhere, null, 0, 0);
            // Always filters by owner unit. The province filter is added only when ProvinceCode
            // has a value, and the int is concatenated directly.
            strWhere = "WHERE OWNERUNIT_ID = " + BusinessManId.ToString() + (ProvinceCode != null ? " AND PROVINCE_BUSINESSCODE = " + ProvinceCode : "");
            // SafeNumberList trims items and drops non-numeric ones, so "12, 7,x" becomes "12,7".
            if (!string.IsNullOrWhiteSpace(ServerpartShopId)) strWhere += " AND SERVERPARTSHOP_ID IN (" + SafeNumberList(ServerpartShopId) + ")";
            DataTable serverpartShopSource = new SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPARTSHOP(transaction).FillDataTable(strWhere, null, 0, 0);
            // Distinct (business code, province code) pairs, sorted, each become a candidate
            // top-level node.
            foreach (DataRow drProvince in serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_BUSINESSCODE", "PROVINCE_CODE").Select("", "PROVINCE_BUSINESSCODE,PROVINCE_CODE"))
            {
                // A province is kept only when a dictionary entry's FIELDENUM_VALUE equals its
                // business code. Otherwise the province and all its shops are left out of the
                // tree.
                if (dt_province.Select("FIELDENUM_VALUE = '" + drProvince["PROVINCE_BUSINESSCODE"] + "'").Length > 0)
                {
                    // Takes the first matching entry. Its FIELDENUM_ID becomes the node value, and
                    // the business code (not a type-value string) becomes the key.
                    DataRow dr = dt_province.Select("FIELDENUM_VALUE = '" + drProvince["PROVINCE_BUSINESSCODE"] + "'")[0];
                    NestingModel<CommonTypeTreeModel> nestMerchant = new NestingModel<CommonTypeTreeModel>();
                    CommonTypeTreeModel parentMerchant = new CommonTypeTreeModel();
                    parentMerchant.value = dr["FIELDENUM_ID"].TryParseToInt(0);
                    parentMerchant.label = dr["FIELDENUM_NAME"].ToString();
                    parentMerchant.type = 1;
                    parentMerchant.key = drProvince["PROVINCE_BUSINESSCODE"].ToString();
                    nestMerchant.node = parentMerchant;
                    List<NestingModel<CommonTypeTreeModel>> childrenMerchant = new List<NestingModel<CommonTypeTreeModel>>();
                    // Distinct service areas of this province, ordered by SERVERPART_CODE. For
                    // example, three shops in two service areas give two service-area nodes.
                    foreach (DataRow drServerpart in serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_BUSINESSCODE", "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_NAME").Select("PROVINCE_BUSINESSCODE = " + drProvince["PROVINCE_BUSINESSCODE"], "SERVERPART_CODE"))
                    {
                        NestingModel<CommonTypeTreeModel> nestServerpart = new NestingModel<CommonTypeTreeModel>();
                        CommonTypeTreeModel parentServerpart = new CommonTypeTreeModel();
                        parentServerpart.value = drServerpart["SERVERPART_ID"].TryParseToInt(0);
                        parentServerpart.label = drServerpart["SERVERPART_NAME"].ToString();
                        parentServerpart.type = 1;
                        // Key is type plus id, so service area 25 gets "1-25".
                        parentServerpart.key = parentServerpart.type + "-" + parentServerpart.value;
                        // When ShowShop is false, children is not assigned here and the
                        // service-area node carries no shop list.
                        if (ShowShop)
                        {
                            parentServerpart.children = new List<CommonTypeModel>();
                            // The distinct shop table is rebuilt for every service area. Shops are
                            // then filtered by province and service area and sorted by SHOPNAME.
                            DataTable dtTwoNest = serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_BUSINESSCODE", "SERVERPART_ID", "SERVERPARTSHOP_ID", "SHOPCODE", "SHOPNAME");
                            foreach (DataRow drServerpartShop in dtTwoNest.Select("PROVINCE_BUSINESSCODE = " + drProvince["PROVINCE_BUSINESSCODE"] + " and SERVERPART_ID = " + parentServerpart.value, "SHOPNAME"))
                            {
                                CommonTypeModel children = new CommonTypeModel();
                                children.value = drServerpartShop["SERVERPARTSHOP_ID"].TryParseToInt(0);
                                children.label = drServerpartShop["SHOPNAME"].ToString();
                                children.type = 2;
                                children.key = children.type + "-" + children.value;
                                parentServerpart.children.Add(children);
                            }
                        }
                        nestServerpart.node = parentServerpart;
                        childrenMerchant.Add(nestServerpart);
                    }
                    nestMerchant.children = childrenMerchant;
                    merchantList.Add(nestMerchant);
                }
            }
            // Frees the two loaded tables once the tree holds copies of the needed values.
            dt_province.Clear(); dt_province.Dispose();
            serverpartShopSource.Clear(); serverpartShopSource.Dispose();
            return merchantList;
        }

        /// <summary>
        /// 查询指定用户下商铺树
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserId"></param>
        /// <param name="ShowShop"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetUserShopTree(Transaction transaction, int UserId, Boolean ShowShop)
        {
            // Stays empty when the user row cannot be loaded.
            List<NestingModel<CommonTypeTreeModel>> merchantList = new List<NestingModel<CommonTypeTreeModel>>();
            USER user = new USER(transaction);
            user.USER_ID = UserId;
            // Select loads the user by USER_ID. On false, the empty list is returned without
            // further queries.
            if (user.Select())
            {
                // WM_CONCAT folds all of the user's authorized shop ids into one comma-separated
                // value in row 0, column 0. That value is inserted as the IN list of the next
                // query.
                DataTable dtShopID = new USERAUTHORITY(transaction).ExecuteDataTable("SELECT WM_CONCAT(SERVERPARTSHOP_ID) FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY WHERE USER_ID = " + UserId);
                string serverpartShopSql = @"SELECT A.PROVINCE_CODE,A.SERVERPART_ID,
                        A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                        B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPNAME,B.SHOPSHORTNAME,
                        B.SHOPREGION,B.SHOPCODE,B.BUSINESS_STATE,B.BUSINESS_TYPE 
                    FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SERVERPARTSHOP_ID IN (" + dtShopID.Rows[0][0] + ")";
                DataTable serverpartShopSource = new SERVERPARTSHOP(transaction).ExecuteDataTable(serverpartShopSql);
                // Distinct service areas become dtServerpart for BingServerpartShopTree. The full
                // shop rows are passed as dtServerpartShop.
                DataTable dtProvince = serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_CODE", "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_NAME", "SERVERPART_INDEX");
                // Each distinct PROVINCE_CODE becomes a top node. The code is used as a dictionary
                // FieldEnum_ID just below.
                foreach (DataRow drProvince in serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_CODE").Select("", "PROVINCE_CODE"))
                {
                    NestingModel<CommonTypeTreeModel> nestMerchant = new NestingModel<CommonTypeTreeModel>();
                    CommonTypeTreeModel parentMerchant = new CommonTypeTreeModel();
                    parentMerchant.value = drProvince["PROVINCE_CODE"].TryParseToInt(0);
                    FieldEnum p_fEnum = new FieldEnum(transaction);
                    p_fEnum.FieldEnum_ID = parentMerchant.value;
                    // Label and key come from the dictionary entry. If the entry is not found,
                    // they stay unset, but the node is still built.
                    if (p_fEnum.Select())
                    {
                        parentMerchant.label = p_fEnum.FieldEnum_Name;
                        parentMerchant.key = p_fEnum.FieldEnum_Value;
                    }
                    parentMerchant.type = 1;
                    nestMerchant.node = parentMerchant;
                    // The entry's KeyID is the PROVINCE_CODE filter inside BingServerpartShopTree.
                    // ShowState is false, so shop labels get no state suffix.
                    List<NestingModel<CommonTypeTreeModel>> childrenMerchant = BingServerpartShopTree(p_fEnum.KeyID, dtProvince, serverpartShopSource, ShowShop, false);
                    // A province whose subtree is empty is dropped. With ShowShop true, service
                    // areas without shops have already been dropped one level down.
                    if (childrenMerchant.Count > 0)
                    {
                        nestMerchant.children = childrenMerchant;
                        merchantList.Add(nestMerchant);
                    }
                }
                dtShopID.Clear(); dtShopID.Dispose();
                serverpartShopSource.Clear(); serverpartShopSource.Dispose();
            }
            return merchantList;
        }

        /// <summary>
        /// 根据省市做筛选条件绑定商铺树
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartCodes"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetSPRegionShopTree(Transaction transaction, int? ProvinceCode, string ServerpartId, string ServerpartCodes, string ServerpartShopId, string BusinessState, string BusinessType, Boolean ShowState, Boolean ShowShortName, string SortStr, Boolean ShowRoyalty, Boolean ShowUnpaidExpense)
        {
            // Top nodes are region types (type 0). Service areas without a region type follow as
            // top-level type 1 nodes after all region nodes.
            List<NestingModel<CommonTypeTreeModel>> merchantList = new List<NestingModel<CommonTypeTreeModel>>();
            string strWhere = "";
            // Every fragment starts with " AND" because it is appended after the fixed "B.ISVALID
            // = 1" condition.
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                strWhere += " AND B.SERVERPARTSHOP_ID IN (" + SafeNumberList(ServerpartShopId) + ")";
            }
            // Service-area scope has a precedence: ServerpartId, else ServerpartCodes, else
            // ProvinceCode, so only one of them applies. Codes are quoted with single quotes
            // doubled, so "A01,B'2" becomes IN ('A01','B''2').
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strWhere += " AND A.SERVERPART_ID IN (" + SafeNumberList(ServerpartId) + ")";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCodes))
                strWhere += " AND A.SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            else if (ProvinceCode != null)
            {
                //省份
                FieldEnum p_feProvince = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
                // The province code is looked up in the DIVISION_CODE dictionary and compared
                // through the entry's KeyID. Only this branch also requires STATISTICS_TYPE =
                // 1000.
                strWhere += " AND A.PROVINCE_CODE = " + p_feProvince.KeyID + " AND A.STATISTICS_TYPE = 1000";
            }
            // BusinessState and BusinessType are numeric lists and combine with the scope filter
            // using AND.
            if (!string.IsNullOrWhiteSpace(BusinessState))
            {
                strWhere += " AND B.BUSINESS_STATE IN (" + SafeNumberList(BusinessState) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                strWhere += " AND B.BUSINESS_TYPE IN (" + SafeNumberList(BusinessType) + ")";
            }
            // Keeps only shops that have a royalty rate set.
            if (ShowRoyalty)
            {
                strWhere += " AND B.ROYALTYRATE IS NOT NULL";
            }

            string serverpartShopSql;
            // The short-name query groups shops by service area, trade, short name and business
            // type, so shops sharing a short name collapse into one leaf. That leaf uses the
            // smallest shop id, state and index in the group.
            if (ShowShortName)
            {
                // strWhere goes in through {0} inside WHERE, before GROUP BY, so filters act on
                // individual shops before grouping.
                serverpartShopSql = string.Format(@"SELECT 
                        A.PROVINCE_CODE,A.SERVERPART_ID,
                        A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,
                        MIN(B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,B.SHOPTRADE,
                        B.SHOPSHORTNAME,B.SHOPSHORTNAME AS SHOPNAME,B.BUSINESS_TYPE,
                        MIN(B.BUSINESS_STATE) AS BUSINESS_STATE,
                        MIN(B.SERVERPARTSHOP_INDEX) AS SERVERPARTSHOP_INDEX 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1{0} 
                    GROUP BY 
                        A.PROVINCE_CODE,A.SERVERPART_ID,
                        A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,
                        B.SHOPTRADE,B.SHOPSHORTNAME,B.BUSINESS_TYPE", strWhere);

            }
            else
            {
                // Returns one row per valid shop, with its full name as SHOPNAME.
                serverpartShopSql = @"SELECT A.PROVINCE_CODE,A.SERVERPART_ID,
                        A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,
                        B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPNAME,B.SHOPSHORTNAME,
                        B.SHOPREGION,B.SHOPCODE,B.BUSINESS_STATE,B.BUSINESS_TYPE 
                    FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1" + strWhere;
            }

            DataTable serverpartShopSource = new SERVERPARTSHOP(transaction).ExecuteDataTable(serverpartShopSql);
            DataTable dtUnpaidExpense = null;
            // Unpaid expenses are loaded for the same filtered shops. The EXISTS subquery reuses
            // strWhere because it uses the same A and B aliases. The month cutoff is "yyyyMM" of
            // one month before now, so a January run includes December of the prior year and
            // earlier.
            if (ShowUnpaidExpense)
            {
                serverpartShopSql = string.Format(@"SELECT * FROM HIGHWAY_STORAGE.T_SHOPEXPENSE C 
                    WHERE EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID{0}) AND 
                        C.SHOPEXPENSE_STATE = 1 AND C.PAY_STATUS = 2 AND C.SHOPEXPENSE_TYPE NOT IN (9000) AND 
                        C.STATISTICS_MONTH <= {1}", strWhere, DateTime.Now.AddMonths(-1).ToString("yyyyMM"));
                dtUnpaidExpense = new SERVERPARTSHOP(transaction).ExecuteDataTable(serverpartShopSql);
            }



            // With no rows, nothing is built and an empty list is returned.
            if (serverpartShopSource.Rows.Count > 0)
            {

                // Distinct non-null region types, ordered by index then id. Column 0 is the id and
                // column 1 the name, giving value id, label name and key "0-id".
                foreach (DataRow drRegion in serverpartShopSource.DefaultView.ToTable(true, "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX").Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                {
                    NestingModel<CommonTypeTreeModel> nestMerchant = new NestingModel<CommonTypeTreeModel>()
                    {
                        node = new CommonTypeTreeModel()
                        {
                            label = drRegion[1].ToString(),
                            value = drRegion[0].TryParseToInt(0),
                            type = 0,
                            key = "0-" + drRegion[0]
                        }
                    };
                    // The RowFilter on the shared DefaultView narrows the next ToTable to this
                    // region. The filter persists on the view until it is replaced, here and after
                    // the loop.
                    serverpartShopSource.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + drRegion[0];
                    DataTable dtProvince = serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_CODE", "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_NAME", "SERVERPART_INDEX");
                    // The first row's province is passed as the filter, so under each region only
                    // service areas in that province are listed.
                    string val = dtProvince.Rows[0]["PROVINCE_CODE"].ToString();
                    // ShowShop is forced true, so service areas with no shops do not appear. The
                    // unfiltered shop table is passed because DataTable.Select ignores the view's
                    // RowFilter and shops are matched by SERVERPART_ID.
                    nestMerchant.children = BingServerpartShopTree(val, dtProvince, serverpartShopSource, true, ShowState, ShowUnpaidExpense, dtUnpaidExpense: dtUnpaidExpense, SortStr: SortStr);
                    // The region's desc is a sum over its service areas. It adds shop counts (for
                    // example 3 and 4 give "7"), or unpaid-expense counts when ShowUnpaidExpense
                    // is set.
                    foreach (NestingModel<CommonTypeTreeModel> nestChildren in nestMerchant.children)
                    {
                        if (ShowUnpaidExpense)
                        {
                            nestMerchant.node.desc = (nestMerchant.node.desc.TryParseToInt(0) + nestChildren.node.desc.TryParseToInt(0)).ToString();
                        }
                        else
                        {
                            nestMerchant.node.desc = (nestMerchant.node.desc.TryParseToInt(0) + nestChildren.node.children.Count).ToString();
                        }
                    }
                    merchantList.Add(nestMerchant);
                    dtProvince.Clear(); dtProvince.Dispose();
                }
                // Service areas with no region type are appended directly as top-level nodes after
                // the region nodes.
                serverpartShopSource.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                DataTable dtProvince1 = serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_CODE", "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_NAME", "SERVERPART_INDEX");
                // The first row's province again limits which of these service areas are listed.
                if (dtProvince1.Rows.Count > 0)
                    merchantList.AddRange(BingServerpartShopTree(dtProvince1.Rows[0]["PROVINCE_CODE"].ToString(), dtProvince1, serverpartShopSource, true, ShowState, ShowUnpaidExpense, dtUnpaidExpense: dtUnpaidExpense, SortStr: SortStr));
                dtProvince1.Clear(); dtProvince1.Dispose();
            }
            // Frees the shop table after every subtree has copied what it needs.
            serverpartShopSource.Clear(); serverpartShopSource.Dispose();
            return merchantList;
        }

        /// <summary>
        /// 根据省市做筛选条件绑定商铺树，机构、服务区都可选
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartCodes"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetServerpartShopTree(Transaction transaction, int? ProvinceCode, string ServerpartId, string ServerpartCodes, string ServerpartShopId, string BusinessState, string BusinessType, Boolean ShowState)
        {
            // Returns a flat list of service-area nodes with shop leaves, with no province or
            // region level above them.
            List<NestingModel<CommonTypeTreeModel>> merchantList = new List<NestingModel<CommonTypeTreeModel>>();
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                strWhere += " AND B.SERVERPARTSHOP_ID IN (" + SafeNumberList(ServerpartShopId) + ")";
            }
            // Same precedence as GetSPRegionShopTree, but the province branch has no
            // STATISTICS_TYPE condition.
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strWhere += " AND A.SERVERPART_ID IN (" + SafeNumberList(ServerpartId) + ")";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCodes))
                strWhere += " AND A.SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            else if (ProvinceCode != null)
            {
                //省份
                FieldEnum p_feProvince = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
                strWhere += " AND A.PROVINCE_CODE = " + p_feProvince.KeyID;
            }
            if (!string.IsNullOrWhiteSpace(BusinessState))
            {
                strWhere += " AND B.BUSINESS_STATE IN (" + SafeNumberList(BusinessState) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                strWhere += " AND B.BUSINESS_TYPE IN (" + SafeNumberList(BusinessType) + ")";
            }
            // One row per valid shop that matches the filter, joined to its service area.
            string serverpartShopSql = @"SELECT A.PROVINCE_CODE,A.SERVERPART_ID,
                    A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                    B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPNAME,B.SHOPSHORTNAME,
                    B.SHOPREGION,B.SHOPCODE,B.BUSINESS_STATE,B.BUSINESS_TYPE 
                FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1" + strWhere;
            DataTable serverpartShopSource = new SERVERPARTSHOP(transaction).ExecuteDataTable(serverpartShopSql);
            if (serverpartShopSource.Rows.Count > 0)
            {
                DataTable dtProvince = serverpartShopSource.DefaultView.ToTable(true, "PROVINCE_CODE", "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_NAME", "SERVERPART_INDEX");
                // Only service areas in the first row's province are returned. ShowShop is true,
                // so service areas without shops are omitted.
                merchantList = BingServerpartShopTree(dtProvince.Rows[0]["PROVINCE_CODE"].ToString(), dtProvince, serverpartShopSource, true, ShowState);
                serverpartShopSource.Clear(); serverpartShopSource.Dispose();
                dtProvince.Clear(); dtProvince.Dispose();
            }
            // Empty when the query returned no rows.
            return merchantList;
        }

        /// <summary>
        /// 商铺树-服务区-商户-统一绑
        /// </summary>
        /// <param name="ProvinceID"></param>
        /// <param name="dtServerpart"></param>
        /// <param name="dtServerpartShop"></param>
        /// <param name="ShowShop"></param>
        /// <param name="ShowState"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> BingServerpartShopTree(string ProvinceID, DataTable dtServerpart, DataTable dtServerpartShop, Boolean ShowShop, Boolean ShowState, Boolean ShowUnpaidExpense = false, DataTable dtUnpaidExpense = null, string SortStr = "")
        {
            // Each service area of ProvinceID becomes a type 1 node keyed "1-id", ordered by
            // SERVERPART_INDEX then SERVERPART_CODE, with type 2 shop leaves keyed "2-id".
            List<NestingModel<CommonTypeTreeModel>> childrenMerchant = new List<NestingModel<CommonTypeTreeModel>>();
            // ProvinceID is put unquoted into a DataTable filter expression, so it is compared as
            // numeric text.
            foreach (DataRow drServerpart in dtServerpart.Select("PROVINCE_CODE = " + ProvinceID, "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                NestingModel<CommonTypeTreeModel> nestServerpart = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel parentServerpart = new CommonTypeTreeModel()
                {
                    value = drServerpart["SERVERPART_ID"].TryParseToInt(0),
                    label = drServerpart["SERVERPART_NAME"].ToString(),
                    type = 1,
                    key = "1-" + drServerpart["SERVERPART_ID"],
                    children = new List<CommonTypeModel>()
                };
                if (ShowShop)
                {
                    // An empty SortStr is replaced by the default order. The reassigned parameter
                    // is then reused for every later service area in this call.
                    if (string.IsNullOrWhiteSpace(SortStr)) SortStr = "SHOPREGION,SHOPTRADE,SHOPNAME";
                    // Shops are matched by SERVERPART_ID over all rows of dtServerpartShop,
                    // whatever the DefaultView filter is.
                    foreach (DataRow drServerpartShop in dtServerpartShop.Select("SERVERPART_ID = " + parentServerpart.value, SortStr))
                    {
                        CommonTypeModel children = new CommonTypeModel()
                        {
                            value = drServerpartShop["SERVERPARTSHOP_ID"].TryParseToInt(0),
                            label = drServerpartShop["SHOPNAME"].ToString(),
                            type = 2,
                            key = "2-" + drServerpartShop["SERVERPARTSHOP_ID"]
                        };

                        // With ShowState, shops whose state is not 1000 get a bracketed suffix for
                        // 1010, 2000 or 3000. Any other state code leaves the label unchanged.
                        if (ShowState && drServerpartShop["BUSINESS_STATE"].ToString() != "1000")
                        {
                            switch (drServerpartShop["BUSINESS_STATE"].ToString())
                            {
                                case "1010":
                                    children.label += "【待运营】";
                                    break;
                                case "2000":
                                    children.label += "【暂停中】";
                                    break;
                                case "3000":
                                    children.label += "【已停业】";
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Counts this shop's unpaid expense rows and stores the count as the
                        // shop's desc. It also adds the count to the service area's desc, so shops
                        // with 2 and 0 rows give "2".
                        if (ShowUnpaidExpense && dtUnpaidExpense != null)
                        {
                            int expenseCount = dtUnpaidExpense.Select("SERVERPARTSHOP_ID = " + children.value + " and PAY_STATUS <> 1").Length;
                            children.desc = expenseCount.ToString();
                            parentServerpart.desc = (parentServerpart.desc.TryParseToInt(0) + expenseCount).ToString();
                        }
                        parentServerpart.children.Add(children);

                    }
                    // Without unpaid expenses, the service area's desc is its shop count, such as
                    // "5" for five shops.
                    if (!ShowUnpaidExpense) parentServerpart.desc = parentServerpart.children.Count.ToString();
                }
                // With ShowShop, service areas that have no matching shops are left out. Without
                // ShowShop, every service area is kept with an empty children list and no desc.
                if (!ShowShop || parentServerpart.children.Count > 0)
                {
                    nestServerpart.node = parentServerpart;
                    childrenMerchant.Add(nestServerpart);
                }
            }
            return childrenMerchant;
        }

        /// <summary>
        /// 只保留逗号分隔列表中的数字项
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string SafeNumberList(string values)
        {
            // Keeps only items that parse as long after trimming, written back in canonical form.
            // For example, " 5, 007,abc,-3" becomes "5,7,-3", and an empty string yields an empty
            // result.
            List<string> items = new List<string>();
            foreach (string item in values.Split(','))
            {
                long number;
                if (long.TryParse(item.Trim(), out number)) items.Add(number.ToString());
            }
            return string.Join(",", items);
        }


        #endregion
    }
}
