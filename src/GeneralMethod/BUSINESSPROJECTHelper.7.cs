/*
 * Builds the account-warning report for business projects. The first GetAccountWarningList turns
 * optional filter strings into SQL conditions and joins service-area rows with account-warning
 * rows. It sorts the result by region type and service area, then fills each row's brand icon from
 * the shop and brand tables. For rows whose BUSINESS_STATE is at least 2000, it also fills
 * business start and end dates from business-analysis rows. The list-taking overload groups that
 * flat, sorted list into a three-level tree of region type, service area and project, while
 * GetNumericInList cleans numeric id lists before they are spliced into IN clauses.
 */
using GARNETO.Common.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using GARNETO.Common;
using Model = SuperMap.RealEstate.HighWay.Storage.Model;
using BusinessModel = SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.Contract.Storage.Business;
using AlsaRen.Common.GeneralMethod;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 获取预警数据
        /// </summary>
        /// <param name="transaction">外部事物</param>
        /// <param name="ServerpartId">分区编号</param>
        /// <param name="Business_Type">合作商模式</param>
        /// <param name="SettlementMode">结算方式</param>
        /// <param name="BusinessState">合作状态</param>
        /// <param name="WarningType">警示类型</param>
        /// <param name="ShowNormal">是否显示无警示</param>
        /// <param name="ShowMulti">是否显示多合作关系商家</param>
        /// <param name="BusinessTrade">行业类型</param>
        /// <param name="BusinessBrand">品牌编号</param>
        /// <param name="MerchantName">商家名称</param>
        /// <param name="ShopName">店铺名称</param>
        public static List<AlsaRen.Common.Model.AccountWarningModel> GetAccountWarningList(SuperMap.RealEstate.ServiceModel.Transaction transaction,
            string ServerpartId, string Business_Type, string SettlementMode, string BusinessState, string WarningType,string ProjectId,
            bool ShowNormal, bool ShowMulti, string BusinessTrade, string BusinessBrand, string MerchantName, string ShopName)
        {
            // Holds the rows returned to the caller; when ShowMulti is false it is also searched
            // to skip a BUSINESSPROJECT_ID already added.
            List<AlsaRen.Common.Model.AccountWarningModel> AccountWarningList = new List<AlsaRen.Common.Model.AccountWarningModel>();
            string vSqlString;
            // Conditions on A (service areas) and B (warning rows) each begin with " AND " so they
            // append directly after the join condition; conditions on shop table S are gathered
            // separately and later wrapped in one EXISTS.
            string vExtWhereClause = "";
            string vExtShopWhereClause = "";
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // The id list is passed through GetNumericInList, so "12, 15" is kept as is while
                // "12;15" becomes "1215".
                vExtWhereClause += " AND A.SERVERPART_ID IN (" + GetNumericInList(ServerpartId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(Business_Type))
            {
                vExtWhereClause += " AND B.BUSINESS_TYPE IN (" + GetNumericInList(Business_Type) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SettlementMode))
            {
                vExtWhereClause += " AND B.SETTLEMENT_MODES IN (" + GetNumericInList(SettlementMode) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BusinessState))
            {
                vExtWhereClause += " AND B.BUSINESS_STATE IN (" + GetNumericInList(BusinessState) + ")";
            }
            // An explicit WarningType list takes precedence over ShowNormal; only when no list is
            // given and ShowNormal is false are rows whose WARNING_TYPE is not above zero
            // excluded.
            if (!string.IsNullOrWhiteSpace(WarningType))
            {
                vExtWhereClause += " AND B.WARNING_TYPE IN (" + GetNumericInList(WarningType) + ")";
            }
            else if (!ShowNormal)
            {
                vExtWhereClause += " AND B.WARNING_TYPE > 0";
            }
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                vExtWhereClause += " AND B.BUSINESSPROJECT_ID IN (" + GetNumericInList(ProjectId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BusinessBrand))
            {
                // The brand, seller and short-name filters are joined with OR, so a shop matches
                // if any one of them matches; each comma-separated value becomes its own quoted
                // literal with single quotes doubled, e.g. "A,B" gives S.BRAND_NAME IN ('A','B').
                vExtShopWhereClause += (vExtShopWhereClause == "" ? "" : " OR ") + "S.BRAND_NAME IN ('" + BusinessBrand.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(MerchantName))
            {
                vExtShopWhereClause += (vExtShopWhereClause == "" ? "" : " OR ") + "S.SELLER_NAME IN ('" + MerchantName.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(ShopName))
            {
                vExtShopWhereClause += (vExtShopWhereClause == "" ? "" : " OR ") + "S.SHOPSHORTNAME IN ('" + ShopName.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(BusinessTrade))
            {
                // vSql starts as the raw trade list and is passed by reference to GetSubType,
                // whose resulting text is what goes into the trade IN clause; the trade condition
                // is ANDed onto the parenthesised OR group when name filters exist.
                String vSql = BusinessTrade;
                new AUTOSTATISTICS(transaction).GetSubType(ref vSql, BusinessTrade);
                vExtShopWhereClause = (vExtShopWhereClause == "" ? "" : "(" + vExtShopWhereClause + ")")
                    + " AND S.BUSINESS_TRADE IN (" + vSql + ")";
            }
            if (vExtShopWhereClause != "")
            {
                // B.SERVERPARTSHOP_ID can hold several comma-separated shop ids; padding both
                // sides with commas makes LIKE match whole ids only, e.g. ",3,45," contains ",45,"
                // but not ",4,".
                vExtWhereClause += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S WHERE ("
                    + vExtShopWhereClause + ") AND ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%')";
            }
            // B.* supplies every warning column read in the loop below, and A adds the region-type
            // and service-area columns used for sorting and grouping.
            vSqlString = string.Format(@"SELECT 
                    A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,
                    A.SERVERPART_CODE,A.SERVERPART_INDEX,B.* 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPART A,
                    PLATFORM_DASHBOARD.T_ACCOUNTWARNING B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID
                    {0}", vExtWhereClause);
            // Runs the assembled SQL on the caller's transaction through SHOPROYALTY's
            // ExecuteDataTable.
            DataTable dt_AccountWarningResult = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).ExecuteDataTable(vSqlString);

            // 通过排序实现分类分组
            dt_AccountWarningResult.DefaultView.Sort = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE";
            // ToTable materialises the sorted view so Rows is walked in region and service-area
            // order; the tree overload groups by first appearance, so this order also decides the
            // tree order.
            dt_AccountWarningResult = dt_AccountWarningResult.DefaultView.ToTable();

            // Stays null when no row has BUSINESS_STATE of 2000 or more; the lookup in the loop
            // checks for null before use.
            DataTable dt_BusinessAnalysis = null;
            if (dt_AccountWarningResult.Select("BUSINESS_STATE >= 2000").Length > 0)
            {
                // The Length check above guarantees CopyToDataTable gets at least one row; only
                // the service areas of these rows are queried for business analysis.
                List<string> vProvinceIDList = dt_AccountWarningResult.Select("BUSINESS_STATE >= 2000").CopyToDataTable().JoinListFromDataTable("SERVERPART_ID", "");
                vSqlString = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS WHERE " + GARNETO.Common.Common.Common.GetInString("SERVERPART_ID", vProvinceIDList);
                dt_BusinessAnalysis = new SERVERPART(transaction).ExecuteDataTable(vSqlString);
            }

            // Each row's shop id field may be a comma list, so values are split and de-duplicated,
            // e.g. rows "3,45" and "45" give ids 3 and 45.
            List<string> vShopIDList = dt_AccountWarningResult.JoinListFromDataTable("SERVERPARTSHOP_ID", "").SelectMany(s => s.Split(",")).Distinct().ToList();
            SERVERPARTSHOP vBusinessShop = new SERVERPARTSHOP(transaction);
            // Shops without a BUSINESS_BRAND are excluded, so only shops that can lead to a brand
            // icon are loaded.
            vSqlString = "WHERE BUSINESS_BRAND IS NOT NULL AND " + GARNETO.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", vShopIDList);
            DataTable dt_ShopResult = vBusinessShop.FillDataTable(vSqlString);
            // BUSINESS_BRAND values are split on commas and de-duplicated the same way as the shop
            // ids.
            List<string> vBrandIDList = dt_ShopResult.JoinListFromDataTable("BUSINESS_BRAND", "").SelectMany(s => s.Split(",")).Distinct().ToList();
            DataTable dt_BrandResult = new DataTable();
            // The brand query runs only when there are brand ids; otherwise dt_BrandResult stays a
            // new, empty table.
            if (vBrandIDList.Any())
            {
                dt_BrandResult = new BRAND(transaction).FillDataTable("WHERE " + GARNETO.Common.Common.Common.GetInString("BRAND_ID", vBrandIDList));
            }

            foreach (DataRow drAccount in dt_AccountWarningResult.Rows)
            {
                // With ShowMulti false, only the first row per BUSINESSPROJECT_ID in sorted order
                // is kept and later rows for the same project are dropped; each check scans the
                // list built so far.
                if (ShowMulti || !AccountWarningList.Exists(o => o.BUSINESSPROJECT_ID == drAccount["BUSINESSPROJECT_ID"].TryParseToInt(0)))
                {
                    // Unparsable numbers fall back to the defaults given (0 for most ids and
                    // amounts, 1000 for SETTLEMENT_MODES), and the encrypted merchant id is
                    // derived from the parsed MERCHANTS_ID.
                    AlsaRen.Common.Model.AccountWarningModel AccountWarningModel = new AlsaRen.Common.Model.AccountWarningModel()
                    {
                        BUSINESSPROJECT_ID = drAccount["BUSINESSPROJECT_ID"].TryParseToInt(0),
                        BUSINESSPROJECT_NAME = drAccount["BUSINESSPROJECT_NAME"].ToString(),
                        PROJECT_STARTDATE = drAccount["PROJECT_STARTDATE"].ToString().TranslateDateTime(),
                        PROJECT_ENDDATE = drAccount["PROJECT_ENDDATE"].ToString().TranslateDateTime(),
                        GUARANTEE_PRICE = drAccount["GUARANTEE_PRICE"].TryParseToDecimal(0),
                        SETTLEMENT_MODES = drAccount["SETTLEMENT_MODES"].TryParseToInt(1000),
                        MERCHANTS_ID = drAccount["MERCHANTS_ID"].TryParseToInt(0),
                        MERCHANTS_NAME = drAccount["MERCHANTS_NAME"].ToString(),
                        MERCHANTS_ID_Encrypted = drAccount["MERCHANTS_ID"].TryParseToInt(0).ToEncrypt(),
                        BUSINESS_PERIOD = drAccount["BUSINESS_PERIOD"].ToString(),
                        PERIOD_INDEX = drAccount["PERIOD_INDEX"].TryParseToShort(),
                        STARTDATE = drAccount["STARTDATE"].ToString().TranslateDateTime(),
                        ENDDATE = drAccount["ENDDATE"].ToString().TranslateDateTime(),
                        SPREGIONTYPE_NAME = drAccount["SPREGIONTYPE_NAME"].ToString(),
                        SERVERPART_ID = drAccount["SERVERPART_ID"].TryParseToInt(0),
                        SERVERPART_NAME = drAccount["SERVERPART_NAME"].ToString(),
                        SERVERPARTSHOP_ID = drAccount["SERVERPARTSHOP_ID"].ToString(),
                        SERVERPARTSHOP_NAME = drAccount["SERVERPARTSHOP_NAME"].ToString(),
                        BUSINESS_STATE = drAccount["BUSINESS_STATE"].TryParseToInt(),
                        REVENUE_AMOUNT = drAccount["REVENUE_AMOUNT"].TryParseToDecimal(0),
                        WARNING_TYPE = drAccount["WARNING_TYPE"].TryParseToInt(),
                        WARNING_CONTENT = drAccount["WARNING_CONTENT"].ToString()
                    };
                    DataRow drShop, drBrand;
                    // The icon comes from the first shop row matching the row's shop id list and
                    // then the first brand row for that shop's BUSINESS_BRAND; if no shop or brand
                    // matches, Brand_ICO stays unset.
                    if (drAccount["SERVERPARTSHOP_ID"].ToString() != "")
                    {
                        if (dt_ShopResult.Select("SERVERPARTSHOP_ID in (" + drAccount["SERVERPARTSHOP_ID"].ToString() + ")").Length > 0)
                        {
                            drShop = dt_ShopResult.Select("SERVERPARTSHOP_ID in (" + drAccount["SERVERPARTSHOP_ID"].ToString() + ")")[0];
                            if (dt_BrandResult.Select("BRAND_ID = " + drShop["BUSINESS_BRAND"].ToString()).Length > 0)
                            {
                                drBrand = dt_BrandResult.Select("BRAND_ID = " + drShop["BUSINESS_BRAND"].ToString())[0];
                                AccountWarningModel.Brand_ICO = drBrand["BRAND_INTRO"].ToString();
                                // Paths beginning with "/" are made absolute by prefixing
                                // AppSettings.CoopMerchantUrls, e.g. "/img/a.png" becomes that
                                // base followed by "/img/a.png"; other values are kept as stored.
                                if (drBrand["BRAND_INTRO"].ToString().StartsWith("/"))
                                {
                                    AccountWarningModel.Brand_ICO = AppSettings.CoopMerchantUrls + AccountWarningModel.Brand_ICO;
                                }
                            }
                        }
                    }
                    // Each optional column is assigned only when non-empty; DBNull.ToString
                    // returns "", so null database values leave the model's default in place
                    // instead of being parsed.
                    if (drAccount["SPREGIONTYPE_ID"].ToString() != "")
                    {
                        AccountWarningModel.SPREGIONTYPE_ID = drAccount["SPREGIONTYPE_ID"].TryParseToInt(0);
                    }
                    if (drAccount["BUSINESS_TYPE"].ToString() != "")
                    {
                        AccountWarningModel.BUSINESS_TYPE = drAccount["BUSINESS_TYPE"].TryParseToInt(0);
                    }
                    if (drAccount["RENTFEE"].ToString() != "")
                    {
                        AccountWarningModel.RENTFEE = drAccount["RENTFEE"].TryParseToDecimal(0);
                    }
                    if (drAccount["MINTURNOVER"].ToString() != "")
                    {
                        AccountWarningModel.MINTURNOVER = drAccount["MINTURNOVER"].TryParseToDecimal(0);
                    }
                    if (drAccount["ACTUAL_RATIO"].ToString() != "")
                    {
                        AccountWarningModel.ACTUAL_RATIO = drAccount["ACTUAL_RATIO"].TryParseToDecimal(0);
                    }
                    if (drAccount["COMMISSION_RATIO"].ToString() != "")
                    {
                        AccountWarningModel.COMMISSION_RATIO = drAccount["COMMISSION_RATIO"].TryParseToDecimal(0);
                    }
                    if (drAccount["ROYALTY_THEORY"].ToString() != "")
                    {
                        AccountWarningModel.ROYALTY_THEORY = drAccount["ROYALTY_THEORY"].TryParseToDecimal(0);
                    }
                    if (drAccount["PROFIT_AMOUNT"].ToString() != "")
                    {
                        AccountWarningModel.PROFIT_AMOUNT = drAccount["PROFIT_AMOUNT"].TryParseToDecimal(0);
                    }
                    if (drAccount["MONTH_COUNT"].ToString() != "")
                    {
                        AccountWarningModel.MONTH_COUNT = drAccount["MONTH_COUNT"].TryParseToDecimal(0);
                    }
                    if (drAccount["COST_AMOUNT"].ToString() != "")
                    {
                        AccountWarningModel.COST_AMOUNT = drAccount["COST_AMOUNT"].TryParseToDecimal(0);
                    }
                    if (drAccount["COST_RATE"].ToString() != "")
                    {
                        AccountWarningModel.COST_RATE = drAccount["COST_RATE"].TryParseToDecimal(0);
                    }
                    if (drAccount["LABOURS_COUNT"].ToString() != "")
                    {
                        AccountWarningModel.LABOURS_COUNT = drAccount["LABOURS_COUNT"].TryParseToDecimal(0);
                    }
                    if (drAccount["LABOURS_WAGE"].ToString() != "")
                    {
                        AccountWarningModel.LABOURS_WAGE = drAccount["LABOURS_WAGE"].TryParseToDecimal(0);
                    }
                    if (drAccount["DEPRECIATION_YEAR"].ToString() != "")
                    {
                        AccountWarningModel.DEPRECIATION_YEAR = drAccount["DEPRECIATION_YEAR"].TryParseToInt(0);
                    }
                    if (drAccount["DEPRECIATION_EXPENSE"].ToString() != "")
                    {
                        AccountWarningModel.DEPRECIATION_EXPENSE = drAccount["DEPRECIATION_EXPENSE"].TryParseToDecimal(0);
                    }
                    if (drAccount["OTHER_EXPENSE"].ToString() != "")
                    {
                        AccountWarningModel.OTHER_EXPENSE = drAccount["OTHER_EXPENSE"].TryParseToDecimal(0);
                    }
                    // The filter matches business-analysis rows by service area and shop short
                    // name, doubling single quotes because the name is embedded in a DataTable
                    // expression literal.
                    vSqlString = "SERVERPART_ID = " + drAccount["SERVERPART_ID"].ToString() + " and SHOPSHORTNAME = '" + drAccount["SERVERPARTSHOP_NAME"].ToString().Replace("'", "''") + "'";
                    // Only rows with BUSINESS_STATE of 2000 or more get dates, matching the
                    // service areas loaded earlier; the earliest start and latest end among
                    // matching rows are taken, so two periods are reported as one span from the
                    // first start to the last end.
                    if (AccountWarningModel.BUSINESS_STATE >= 2000)
                    {
                        if (dt_BusinessAnalysis != null && dt_BusinessAnalysis.Select(vSqlString).Length > 0)
                        {
                            AccountWarningModel.BUSINESS_STARTDATE = dt_BusinessAnalysis.Compute("min(BUSINESS_STARTDATE)", vSqlString).ToString().TranslateDateTime();
                            AccountWarningModel.BUSINESS_ENDDATE = dt_BusinessAnalysis.Compute("max(BUSINESS_ENDDATE)", vSqlString).ToString().TranslateDateTime();
                        }
                    }
                    AccountWarningList.Add(AccountWarningModel);
                }
            }
            // Rows keep the region and service-area sort order from the sorted table.
            return AccountWarningList;
        }

        /// <summary>
        /// 仅保留数字、负号、逗号和空格，用于拼接 IN 条件
        /// </summary>
        private static string GetNumericInList(string value)
        {
            // Keeps digits, commas, minus signs and spaces in input order, e.g. "1, 2;x3" gives
            // "1, 23"; callers check for null or blank first, since empty output would leave an
            // empty IN list.
            return new string(value.Where(c => char.IsDigit(c) || c == ',' || c == '-' || c == ' ').ToArray());
        }

        /// <summary>
        /// 建立树形结构
        /// </summary>
        public static List<NestingModel<AlsaRen.Common.Model.AccountWarningModel>> GetAccountWarningList(List<AlsaRen.Common.Model.AccountWarningModel> AccountWarningList)
        {

            // Builds region-type nodes, each holding service-area nodes, each holding the original
            // models as leaves; an empty input gives an empty list.
            List<NestingModel<AlsaRen.Common.Model.AccountWarningModel>> ResultList = new List<NestingModel<AlsaRen.Common.Model.AccountWarningModel>>();
            // Region groups are keyed by id and name, and each group's service areas are taken
            // from every row with that region id, keyed by service-area id and name; GroupBy keeps
            // first-appearance order, so the input order sets node order.
            foreach (var spregiontype in AccountWarningList.AsEnumerable()
                .GroupBy(o => new { o.SPREGIONTYPE_ID, o.SPREGIONTYPE_NAME }, (key, o) => new
                {
                    key.SPREGIONTYPE_ID,
                    key.SPREGIONTYPE_NAME,
                    ServerpartList = AccountWarningList.FindAll(s => s.SPREGIONTYPE_ID == key.SPREGIONTYPE_ID)
                        .GroupBy(s => new { s.SERVERPART_ID, s.SERVERPART_NAME }, (serverpartKey, list) => serverpartKey)
                }))
            {
                // A region node's model carries only the region id and name, with every other
                // field left at its default.
                NestingModel<AlsaRen.Common.Model.AccountWarningModel> regiontype = new NestingModel<AlsaRen.Common.Model.AccountWarningModel>()
                {
                    node = new AlsaRen.Common.Model.AccountWarningModel()
                    {
                        SPREGIONTYPE_ID = spregiontype.SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = spregiontype.SPREGIONTYPE_NAME
                    },
                    children = new List<NestingModel<AlsaRen.Common.Model.AccountWarningModel>>()
                };
                foreach (var serverpart in spregiontype.ServerpartList)
                {
                    // A service-area node repeats the region id and name so it can be identified
                    // without its parent.
                    NestingModel<AlsaRen.Common.Model.AccountWarningModel> part = new NestingModel<AlsaRen.Common.Model.AccountWarningModel>()
                    {
                        node = new AlsaRen.Common.Model.AccountWarningModel()
                        {
                            SPREGIONTYPE_ID = spregiontype.SPREGIONTYPE_ID,
                            SPREGIONTYPE_NAME = spregiontype.SPREGIONTYPE_NAME,
                            SERVERPART_ID = serverpart.SERVERPART_ID,
                            SERVERPART_NAME = serverpart.SERVERPART_NAME
                        },
                        children = new List<NestingModel<AlsaRen.Common.Model.AccountWarningModel>>()
                    };
                    // Leaves are the rows with both the same service-area id and region id, so a
                    // service area shared across region types is split by region.
                    var businessprojectlist = AccountWarningList.FindAll(o => o.SERVERPART_ID == serverpart.SERVERPART_ID
                            && o.SPREGIONTYPE_ID == spregiontype.SPREGIONTYPE_ID);
                    foreach (var businessproject in businessprojectlist)
                    {
                        // Leaf nodes reuse the input model objects and leave children unset.
                        NestingModel<AlsaRen.Common.Model.AccountWarningModel> project = new NestingModel<AlsaRen.Common.Model.AccountWarningModel>()
                        {
                            node = businessproject
                        };
                        part.children.Add(project);
                    }
                    regiontype.children.Add(part);
                }
                ResultList.Add(regiontype);
            }
            return ResultList;
        }
    }
}
