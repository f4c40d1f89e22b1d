/*
 * Builds a list of account warnings for business projects. It loads contract, shop, royalty,
 * revenue and brand data into in-memory DataTables and judges each project against the caller's
 * cost and profit thresholds. SolidAccountWarningList first cleans its ID and date arguments with
 * ToSafeIdList and ToSafeDate, then runs all bulk queries once. It walks current projects, then
 * projects whose term has ended, adding AccountWarningModel rows tagged by WARNING_TYPE. Every
 * query, the UPDATE, the DELETE and the StorageData call share the transaction passed in. Stored
 * warnings for the filtered scope are replaced only when at least one row was built, and the list
 * is returned either way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using BRAND = SuperMap.RealEstate.Coop.Merchant.Business.BRAND;
using AUTOSTATISTICS = SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS;
using BUSINESSPROJECT = SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT;
using SHOPROYALTY = SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;
using SHOPCOUNT = SuperMap.RealEstate.HighWay.Storage.Business.SHOPCOUNT;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// Returns every warning built in this run, and one project can raise several types in a
        /// single pass. MinCostAmount, MinProfitAmount, ProfitWarning, CloseWaring, RoyaltyWaring,
        /// DepreciationExpense and OtherExpense are multiplied by 10000 before use. CostRate and
        /// OverRatio act as percentages, and LaboursWage is used unscaled. CloseDays sets the
        /// length of the recent revenue window. Side effects: it may write BUSINESS_ENDDATE into
        /// T_BUSINESSANALYSIS, and when the list is non-empty it deletes and re-stores
        /// T_ACCOUNTWARNING rows.
        /// </summary>
        public static List<AccountWarningModel> SolidAccountWarningList(Transaction transaction, string ServerpartId,
            string ProjectId, string HisProjectStartDate, string CurProjectStartDate, int CloseDays,
            decimal OverRatio, decimal MinCostAmount, decimal MinProfitAmount, decimal ProfitWarning,
            decimal CloseWaring, decimal RoyaltyWaring, decimal CostRate, decimal LaboursCount, decimal LaboursWage,
            decimal DepreciationExpense, int DepreciationYear, decimal OtherExpense)
        {
            // Both ID arguments are spliced into SQL IN clauses and DataTable filters below, so
            // they are reduced to comma-joined integers first. For example, " 12, x ,7" becomes
            // "12,7", and a list with no numeric entry becomes "-1". Null or blank input stays as
            // it is, and the later IsNullOrWhiteSpace checks read that as "no filter".
            ServerpartId = ToSafeIdList(ServerpartId);
            ProjectId = ToSafeIdList(ProjectId);
            // The start dates keep only digits, slashes, hyphens and spaces. Every use below takes
            // the text before the first space and hands it to the database's TO_DATE with the
            // YYYY/MM/DD mask, so any time part is dropped.
            HisProjectStartDate = ToSafeDate(HisProjectStartDate);
            CurProjectStartDate = ToSafeDate(CurProjectStartDate);
            // This fixed twelve-month span is reported as MONTH_COUNT on rows whose cost is
            // estimated for a whole year (labour times 12, a full year of depreciation and other
            // expense). Rows from the period-based profit check report monthCount2 instead.
            int monthCount = 12;
            var _Data = new List<AccountWarningModel>();
            // This is the shared server-part filter: empty means all parts, otherwise it is an IN
            // clause on SERVERPART_ID. It is appended to the part query, the shop query and the
            // final DELETE, so the DELETE is narrowed by the same server parts as the shops
            // examined.
            string strWhere_SERVERPART = "";
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strWhere_SERVERPART += " AND SERVERPART_ID IN (" + ServerpartId + ")";
            }
            //委托接口参数序列化
            string strParam = (new JObject
            {
                ["HisProjectStartDate"] = HisProjectStartDate,
                ["CurProjectStartDate"] = CurProjectStartDate,
                ["CloseDays"] = CloseDays,
                ["OverRatio"] = OverRatio,
                ["MinCostAmount"] = MinCostAmount,
                ["MinProfitAmount"] = MinProfitAmount,
                ["ProfitWarning"] = ProfitWarning,
                ["CloseWaring"] = CloseWaring,
                ["RoyaltyWaring"] = RoyaltyWaring,
                ["CostRate"] = CostRate,
                ["LaboursCount"] = LaboursCount,
                ["LaboursWage"] = LaboursWage,
                ["DepreciationExpense"] = DepreciationExpense,
                ["DepreciationYear"] = DepreciationYear,
                ["OtherExpense"] = OtherExpense
            }).ToString();
            // Server parts and shops are each read once. Every per-project lookup later runs
            // DataTable.Select on these in-memory tables, so a project whose shop falls outside
            // these filters is skipped rather than queried again.
            DataTable dtPART = new SERVERPART(transaction)
                .FillDataTable($"WHERE PROVINCE_CODE = 3544{strWhere_SERVERPART}");
            // Shops are limited by a SERVERPART_CODE prefix plus the same server-part filter.
            // dtSHOP decides whether a project is examined at all, and it supplies BUSINESS_STATE,
            // BUSINESS_BRAND, SHOPTRADE and BUSINESS_TRADE.
            DataTable dtSHOP = new SERVERPARTSHOP(transaction)
                .FillDataTable($"WHERE SERVERPART_CODE LIKE '34%'{strWhere_SERVERPART}");
            string strSqlWhere;
            // Current projects are those whose PROJECT_ENDDATE is on or after CurProjectStartDate.
            // Without an ID list the query also requires PROJECT_VALID = 1, a non-null
            // SERVERPARTSHOP_ID and a linked T_REGISTERCOMPACT row of COMPACT_TYPE 340001.
            if (string.IsNullOrWhiteSpace(ProjectId))
            {
                strSqlWhere = $@"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                    WHERE PROJECT_ENDDATE >= TO_DATE('{CurProjectStartDate.Split(' ')[0]}','YYYY/MM/DD') AND PROJECT_VALID = 1 AND 
                        SERVERPARTSHOP_ID IS NOT NULL AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_REGISTERCOMPACT B 
                            WHERE A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND B.COMPACT_TYPE = 340001)";
            }
            else
            {
                // With an explicit ID list, only the end-date bound and the IDs apply; the
                // validity, shop and compact conditions above are not part of this query.
                strSqlWhere = $@"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT 
                    WHERE PROJECT_ENDDATE >= TO_DATE('{CurProjectStartDate.Split(' ')[0]}','YYYY/MM/DD') AND BUSINESSPROJECT_ID IN ({ProjectId})";
            }
            // ExecuteDataTable is given the full SELECT text, while FillDataTable above is given
            // only a WHERE clause.
            DataTable dtPROJECT = new BUSINESSPROJECT(transaction)
                .ExecuteDataTable(strSqlWhere);
            // Ended projects feed the second loop: PROJECT_ENDDATE runs from the start date up to
            // yesterday (TRUNC(SYSDATE) - 1), with both bounds inclusive under BETWEEN.
            if (string.IsNullOrWhiteSpace(ProjectId))
            {
                strSqlWhere = $@"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                    WHERE PROJECT_ENDDATE BETWEEN TO_DATE('{HisProjectStartDate.Split(' ')[0]}','YYYY/MM/DD') AND TRUNC(SYSDATE) - 1 AND PROJECT_VALID = 1 AND 
                        SERVERPARTSHOP_ID IS NOT NULL AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_REGISTERCOMPACT B 
                            WHERE A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND B.COMPACT_TYPE = 340001)";
            }
            else
            {
                // In the ID-list form the lower bound is taken from CurProjectStartDate, and the
                // validity and compact conditions are not applied.
                strSqlWhere = $@"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT 
                    WHERE PROJECT_ENDDATE BETWEEN TO_DATE('{CurProjectStartDate.Split(' ')[0]}','YYYY/MM/DD') AND TRUNC(SYSDATE) - 1 AND 
                        BUSINESSPROJECT_ID IN ({ProjectId})";
            }
            DataTable dtPROJECTHIS = new BUSINESSPROJECT(transaction)
                .ExecuteDataTable(strSqlWhere);
            // All brands of the province code are loaded so that COMMISSION_RATIO can be read per
            // project without further queries.
            strSqlWhere = @"SELECT * FROM COOP_MERCHANT.T_BRAND WHERE PROVINCE_CODE = 340000";
            DataTable dtBRAND = new BRAND(transaction)
                .ExecuteDataTable(strSqlWhere);
            // This query returns one row per project and royalty period, summing the month-split
            // revenue, theoretical royalty and sub-royalty of state-1 rows. ENDDATE is turned into
            // a yyyymmdd string so later filters can compare it with values formatted the same way
            // and sort it with "ENDDATE desc".
            strSqlWhere = $@"SELECT 
                    B.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD') AS ENDDATE,A.NATUREDAY,
                    SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(ROYALTY_THEORY) AS ROYALTY_THEORY,
                    SUM(SUBROYALTY_THEORY) AS SUBROYALTY_THEORY 
                FROM 
                    CONTRACT_STORAGE.T_SHOPROYALTY A,
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.SHOPROYALTY_ID = B.SHOPROYALTY_ID AND 
                    B.BIZPSPLITMONTH_STATE = 1{(string.IsNullOrWhiteSpace(ProjectId) ? "" : " AND A.BUSINESSPROJECT_ID IN (" + ProjectId + ")")} 
                GROUP BY 
                    B.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD'),A.NATUREDAY";
            // dtROYALTY is consulted per project in several ways: whether any period exists, the
            // total revenue, the latest period, the latest period already ended, and the count
            // that becomes PERIOD_INDEX.
            DataTable dtROYALTY = new SHOPROYALTY(transaction)
                .ExecuteDataTable(strSqlWhere);
            // Recent takings per project are the summed daily revenue of state-1, ACCOUNT_TYPE
            // 1000 rows between today minus (1 + CloseDays) and yesterday. With CloseDays = 7 that
            // is eight calendar days ending yesterday. A project missing here, or summing to zero,
            // counts as having no recent revenue.
            strSqlWhere = $@"SELECT 
                    BUSINESSPROJECT_ID,SUM(REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                WHERE 
                    BUSINESSPROJECTSPLIT_STATE = 1 AND ACCOUNT_TYPE = 1000 AND 
                    STATISTICS_DATE BETWEEN {DateTime.Now.AddDays(-1 - CloseDays).ToString("yyyyMMdd")} AND {DateTime.Now.AddDays(-1).ToString("yyyyMMdd")}{(string.IsNullOrWhiteSpace(ProjectId) ? "" : " AND BUSINESSPROJECT_ID IN (" + ProjectId + ")")} 
                GROUP BY 
                    BUSINESSPROJECT_ID";
            DataTable dtSPLIT = new BUSINESSPROJECT(transaction)
                .ExecuteDataTable(strSqlWhere);
            // These are rows of T_BUSINESSANALYSIS with HOLIDAY_TYPE 0 whose BUSINESS_ENDDATE is
            // before STATISTICS_ENDDATE. They are the first source of a project's BUSINESS_ENDDATE
            // below.
            strSqlWhere = @"SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS WHERE HOLIDAY_TYPE = 0 AND BUSINESS_ENDDATE < STATISTICS_ENDDATE";
            DataTable dtHOLIDAY = new SERVERPART(transaction)
                .ExecuteDataTable(strSqlWhere);
            // This is the first pass over current projects. A project with no revenue in any
            // period gets a type 1 row. A project that looks idle takes the idle path (types 3, 8,
            // or a default 0). Otherwise the latest period gets the profit checks (types 5, 4, 6).
            // If those raise nothing, the last ended period is checked (types 2, 6, 7, or a
            // default 0), or a default row is built from the latest period.
            foreach (DataRow drProject in dtPROJECT.Rows)
            {
                // SERVERPARTSHOP_ID may hold several comma-separated shop IDs, so it is used
                // inside an IN filter. strSqlWhere is reused, with extra conditions added, for
                // every shop lookup of this project.
                strSqlWhere = "SERVERPARTSHOP_ID in (" + drProject["SERVERPARTSHOP_ID"] + ")";
                // Projects with none of their shops in dtSHOP are skipped entirely.
                if (dtSHOP.Select(strSqlWhere).Length > 0)
                {
                    // The server part is taken from the first matching shop. It supplies the
                    // region and server-part fields and the SERVERPART_ID used for shop counts.
                    DataRow dr0 = dtPART.Select("SERVERPART_ID = " + dtSHOP.Select(strSqlWhere)[0]["SERVERPART_ID"])[0];
                    // Without a royalty period in dtROYALTY, nothing is recorded for the project.
                    if (dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length > 0)
                    {
                        // BUSINESS_STATE summarises all the project's shops: 1000 if any shop has
                        // it, else 2000, else 3000, else the default 1010. A project with shops in
                        // both 2000 and 3000 gets 2000, because 2000 is tested first.
                        int businessState = 1010;
                        if (dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 1000").Length > 0)
                        {
                            businessState = 1000;
                        }
                        else if (dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 2000").Length > 0)
                        {
                            businessState = 2000;
                        }
                        else if (dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 3000").Length > 0)
                        {
                            businessState = 3000;
                        }
                        // The short names of all the project's shops are comma-joined and shown on
                        // every row built for this project.
                        string SERVERPARTSHOP_NAME = CommonHelper.JoinStrFromDataTable(dtSHOP.Select(strSqlWhere).CopyToDataTable(),
                            "SHOPSHORTNAME", ",");
                        // dr is the period with the greatest ENDDATE, including one that has not
                        // ended yet; most checks below work on it.
                        DataRow dr = dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"],
                            "ENDDATE desc")[0];
                        // When revenue summed over all periods of the project is zero, a single
                        // type 1 row is built and the whole analysis in the else branch is
                        // skipped.
                        if (dtROYALTY.Compute("sum(REVENUE_AMOUNT)", "BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).TryParseToDecimal() == 0)
                        {
                            // Type 1 carries the latest period's dates and revenue but no cost,
                            // profit or ratio fields. PERIOD_INDEX counts this project's periods
                            // whose ENDDATE is not after dr's, which is dr's position; with four
                            // periods it is 4.
                            AccountWarningModel accountWarningModel = new AccountWarningModel
                            {
                                BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + dr["ENDDATE"]).Length,
                                STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                BUSINESS_STATE = businessState,
                                REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                WARNING_TYPE = 1
                            };
                            // SPREGIONTYPE_ID is set only when the server part has a non-empty
                            // value and is left unset otherwise. The same pattern recurs on every
                            // row below.
                            if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                            {
                                accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                            }
                            // Projects with BUSINESS_TYPE 2000 report the period's RENTFEE; all
                            // others report MINTURNOVER, so only one of the two is filled here.
                            if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                            {
                                accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                            }
                            else
                            {
                                accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                            }
                            _Data.Add(accountWarningModel);
                        }
                        else
                        {
                            // blnNew stays true until some warning row is added for this project.
                            // Later blocks use it to decide whether to go on to further checks or
                            // to a default row.
                            bool blnNew = true;
                            // The commission ratio comes from the brand of the first shop that has
                            // BUSINESS_BRAND set. It stays null when there is no such shop, no
                            // matching brand, or no '%' in the brand's text.
                            decimal? COMMISSION_RATIO = null;
                            if (dtSHOP.Select(strSqlWhere + " and BUSINESS_BRAND is not null").Length > 0)
                            {
                                DataRow drSHOP = dtSHOP.Select(strSqlWhere + " and BUSINESS_BRAND is not null")[0];
                                if (dtBRAND.Select("BRAND_ID = " + drSHOP["BUSINESS_BRAND"]).Length > 0)
                                {
                                    DataRow drBRAND = dtBRAND.Select("BRAND_ID = " + drSHOP["BUSINESS_BRAND"])[0];
                                    if (drBRAND["COMMISSION_RATIO"].ToString().Contains("%"))
                                    {
                                        // The value is the text between the first '-' and the
                                        // following '%': a ratio written as "10-15%" yields 15.
                                        COMMISSION_RATIO = drBRAND["COMMISSION_RATIO"].ToString().Split('-')[1].Split('%')[0].TryParseToDecimal();
                                    }
                                }
                            }
                            // The idle check applies only to projects without a CLOSED_DATE and
                            // with no shop in BUSINESS_STATE 1000. Other projects go straight to
                            // the profit analysis.
                            if (drProject["CLOSED_DATE"].ToString() == "" &&
                                dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 1000").Length == 0)
                            {
                                // No recent revenue means either no row in dtSPLIT for the project
                                // or a zero sum over the CloseDays window. If recent revenue
                                // exists, this block is skipped and control continues to the
                                // profit analysis.
                                if (dtSPLIT.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length == 0 || dtSPLIT.Select("REVENUEDAILY_AMOUNT = 0 and BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length > 0)
                                {
                                    // Type 3 is raised only while the project's term has not
                                    // ended, that is, when PROJECT_ENDDATE is today or later. It
                                    // carries the latest period's dates and revenue with no cost
                                    // fields.
                                    if (drProject["PROJECT_ENDDATE"].TryParseToDateTime() >= DateTime.Now.Date)
                                    {
                                        AccountWarningModel accountWarningModel = new AccountWarningModel
                                        {
                                            BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                            BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                            PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                            PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                            GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                            BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                            SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                            MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                            MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                            PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + dr["ENDDATE"]).Length,
                                            STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                            ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                            SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                            SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                            SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                            SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                            SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                            BUSINESS_STATE = businessState,
                                            REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                            WARNING_TYPE = 3
                                        };
                                        if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                        {
                                            accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                        }
                                        if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                        {
                                            accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                        }
                                        else
                                        {
                                            accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                        }
                                        _Data.Add(accountWarningModel);
                                        blnNew = false;
                                    }
                                    // This shop-count check looks for a drop in the number of
                                    // shops at the server part, and it needs a BUSINESS_ENDDATE
                                    // for the project.
                                    if (dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 1000 and SHOPTRADE in (3901,3902)").Length == 0)
                                    {
                                        DateTime? BUSINESS_ENDDATE = null;
                                        // A date already stored in dtHOLIDAY is preferred; the
                                        // first matching row is used.
                                        if (dtHOLIDAY.Select(
                                            "BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length > 0)
                                        {
                                            BUSINESS_ENDDATE = dtHOLIDAY.Select(
                                                "BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"])[0][
                                                "BUSINESS_ENDDATE"].TryParseToDateTime();
                                        }
                                        else
                                        {
                                            // Otherwise the date comes from
                                            // RevenueHelper.GetBusinessStartDate for the project's
                                            // shops. When that returns a value, the date is
                                            // written back to T_BUSINESSANALYSIS as yyyyMMdd for
                                            // this project, within the same transaction. When the
                                            // value is null or empty, BUSINESS_ENDDATE stays null
                                            // and the count check is skipped.
                                            CommonModel common = RevenueHelper.GetBusinessStartDate(transaction, "", drProject["SERVERPARTSHOP_ID"].ToString());
                                            if (!string.IsNullOrEmpty(common.value))
                                            {
                                                BUSINESS_ENDDATE = DateTime.Parse(common.value);
                                                var strSql = string.Format("UPDATE PLATFORM_DASHBOARD.T_BUSINESSANALYSIS SET BUSINESS_ENDDATE = {0} WHERE BUSINESSPROJECT_ID = {1}", BUSINESS_ENDDATE.Value.ToString("yyyyMMdd"), drProject["BUSINESSPROJECT_ID"]);
                                                new BUSINESSPROJECT(transaction).ExecuteNonQuery(strSql);
                                            }
                                        }
                                        if (BUSINESS_ENDDATE != null)
                                        {
                                            // count_start sums SHOP_BUSINESSCOUNT at the server
                                            // part on BUSINESS_ENDDATE, and count_end sums it one
                                            // calendar month later. For example, 12 on the date
                                            // and 10 a month later gives 12 > 10, which raises
                                            // type 8.
                                            int count_start = new SHOPCOUNT(transaction).FillDataTable("WHERE SERVERPART_ID = " + dr0["SERVERPART_ID"] + " AND OPERATE_DATE = " + BUSINESS_ENDDATE.Value.ToString("yyyyMMdd")).Compute("sum(SHOP_BUSINESSCOUNT)", "").TryParseToInt();
                                            int count_end = new SHOPCOUNT(transaction).FillDataTable("WHERE SERVERPART_ID = " + dr0["SERVERPART_ID"] + " AND OPERATE_DATE = " + BUSINESS_ENDDATE.Value.AddMonths(1).ToString("yyyyMMdd")).Compute("sum(SHOP_BUSINESSCOUNT)", "").TryParseToInt();
                                            if (count_start > count_end)
                                            {
                                                // Type 8 rows force BUSINESS_STATE to 3000, use the
                                                // project's own end date as ENDDATE, and carry no
                                                // period, revenue or cost data.
                                                AccountWarningModel accountWarningModel = new AccountWarningModel
                                                {
                                                    BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                                    BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                                    PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                                    PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                                    ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                                    GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                                    BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                                    SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                                    MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                                    MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                                    SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                                    SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                                    SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                                    SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                                    SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                                    BUSINESS_STATE = 3000,
                                                    WARNING_TYPE = 8
                                                };
                                                if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                                {
                                                    accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                                }
                                                _Data.Add(accountWarningModel);
                                                blnNew = false;
                                            }
                                        }
                                    }
                                    // If type 3 or type 8 was added, the project is done.
                                    // Otherwise one default type 0 row is stored and the loop also
                                    // moves on, so idle projects never reach the profit checks
                                    // below.
                                    if (!blnNew) continue;
                                    // This default row for an idle project carries the latest
                                    // period's revenue, royalty and commission ratio, with
                                    // MONTH_COUNT 12.
                                    AccountWarningModel defaultWarningModel = new AccountWarningModel
                                    {
                                        BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                        BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                        PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                        PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                        GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                        BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                        SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                        MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                        MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                        PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + dr["ENDDATE"]).Length,
                                        STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                        ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                        SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                        SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                        SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                        SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                        SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                        BUSINESS_STATE = businessState,
                                        COMMISSION_RATIO = COMMISSION_RATIO,
                                        REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                        ROYALTY_THEORY = dr["ROYALTY_THEORY"].TryParseToDecimal(),
                                        MONTH_COUNT = monthCount,
                                        WARNING_TYPE = 0
                                    };
                                    if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                    {
                                        defaultWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                    }
                                    if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                    {
                                        defaultWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                    }
                                    else
                                    {
                                        defaultWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                    }
                                    // The default row's cost is a whole-year estimate: revenue
                                    // times CostRate percent, raised to at least MinCostAmount *
                                    // 10000, plus labour, depreciation and other expense. Example:
                                    // revenue 500000, CostRate 10 and MinCostAmount 6 give
                                    // max(50000, 60000) = 60000. Adding labour 2 * 3000 * 12 =
                                    // 72000, depreciation 20 * 10000 / 5 = 40000 and other 1 *
                                    // 10000 gives 182000. PROFIT_AMOUNT is SUBROYALTY_THEORY minus
                                    // that. With zero revenue, the ratio, cost and profit stay
                                    // unset.
                                    if (dr["REVENUE_AMOUNT"].TryParseToDecimal() > 0)
                                    {
                                        defaultWarningModel.ACTUAL_RATIO = Math.Round(
                                            dr["ROYALTY_THEORY"].TryParseToDecimal() /
                                            dr["REVENUE_AMOUNT"].TryParseToDecimal() * 100, 2);
                                        decimal costAmount = Math.Round(
                                            dr["REVENUE_AMOUNT"].TryParseToDecimal() * CostRate / 100, 2);
                                        if (costAmount < MinCostAmount * 10000)
                                        {
                                            costAmount = MinCostAmount * 10000;
                                        }
                                        // The labour term is added only when the product of count
                                        // and wage is non-zero.
                                        if (LaboursCount * LaboursWage != 0)
                                        {
                                            costAmount += LaboursCount * LaboursWage * 12;
                                        }
                                        costAmount += Math.Round(DepreciationExpense * 10000 / DepreciationYear, 2) +
                                                      OtherExpense * 10000;
                                        defaultWarningModel.COST_AMOUNT = costAmount;
                                        defaultWarningModel.PROFIT_AMOUNT = dr["SUBROYALTY_THEORY"].TryParseToDecimal() - costAmount;
                                    }
                                    _Data.Add(defaultWarningModel);
                                    continue;
                                }
                            }
                            // This profit analysis runs on the latest period dr. It is reached by
                            // closed projects, by projects with an open shop, and by idle-check
                            // projects that still had recent revenue. A period with no revenue
                            // skips straight to the blnNew fallback.
                            if (dr["REVENUE_AMOUNT"].TryParseToDecimal() > 0)
                            {
                                // ACTUAL_RATIO is the royalty as a percentage of revenue, rounded
                                // to two places: royalty 15000 on revenue 120000 gives 12.50.
                                decimal ACTUAL_RATIO = Math.Round(
                                    dr["ROYALTY_THEORY"].TryParseToDecimal() /
                                    dr["REVENUE_AMOUNT"].TryParseToDecimal() * 100, 2);
                                DateTime STARTDATE = Convert.ToDateTime(dr["STARTDATE"]);
                                // The period's end is cut back to yesterday when it has not passed
                                // yet, and to CLOSED_DATE when the project closed earlier. Costs
                                // are therefore counted only for the elapsed part of the period.
                                DateTime ENDDATE = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()));
                                if (ENDDATE >= DateTime.Now.Date)
                                {
                                    ENDDATE = DateTime.Now.Date.AddDays(-1);
                                }
                                if (drProject["CLOSED_DATE"].ToString() != "" &&
                                    DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(drProject["CLOSED_DATE"].ToString())) < ENDDATE)
                                {
                                    ENDDATE = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(drProject["CLOSED_DATE"].ToString()));
                                }
                                // Cost starts as CostRate percent of revenue, with MinCostAmount *
                                // 10000 as a floor. For BUSINESS_STATE 2000 or 3000 the floor is
                                // prorated by elapsed days over NATUREDAY: a floor of 60000 with
                                // 91 of 365 days gives 60000 * 91 / 365 = 14958.90. States 1000
                                // and 1010 get the full floor.
                                decimal COST_AMOUNT = Math.Round(
                                    dr["REVENUE_AMOUNT"].TryParseToDecimal() * CostRate / 100, 2);
                                if (COST_AMOUNT < MinCostAmount * 10000)
                                {
                                    if (businessState >= 2000)
                                    {
                                        COST_AMOUNT = Math.Round(MinCostAmount * 10000 *
                                                                 (decimal)(ENDDATE - STARTDATE).Days /
                                                                 dr["NATUREDAY"].TryParseToDecimal(), 2);
                                    }
                                    else
                                    {
                                        COST_AMOUNT = MinCostAmount * 10000;
                                    }
                                }
                                //相差月数
                                decimal monthCount2 = CommonHelper.calcMonthCount(STARTDATE, ENDDATE);
                                // Labour, depreciation and other expense are charged for
                                // monthCount2 months, the span CommonHelper.calcMonthCount returns
                                // between STARTDATE and the clipped ENDDATE. With monthCount2 = 6,
                                // labour 2 * 3000 gives 36000, and depreciation 20 over 5 years
                                // gives 200000 / 5 / 12 * 6 = 20000.
                                if (LaboursCount * LaboursWage != 0)
                                {
                                    COST_AMOUNT += LaboursCount * LaboursWage * monthCount2;
                                }
                                COST_AMOUNT = COST_AMOUNT + Math.Round(DepreciationExpense * 10000 / DepreciationYear / (decimal)12 * monthCount2, 2) +
                                              Math.Round(OtherExpense * 10000 / (decimal)12 * monthCount2, 2);
                                // Profit is the period's SUBROYALTY_THEORY minus this prorated
                                // cost.
                                decimal PROFIT_AMOUNT = dr["SUBROYALTY_THEORY"].TryParseToDecimal() - COST_AMOUNT;
                                // The elapsed-time gates use integer division of NATUREDAY: for
                                // 365 days, three quarters is 1095 / 4 = 273 days and half is 182.
                                // Past the three-quarter mark only the CloseWaring test applies;
                                // the ProfitWarning test in the else branch is reached only before
                                // that mark.
                                if (STARTDATE.AddDays(dr["NATUREDAY"].TryParseToInt() * 3 / 4) <= ENDDATE)
                                {
                                    // Type 5 is raised when profit is below CloseWaring * 10000.
                                    // Like type 4, its PERIOD_INDEX counts all of the project's
                                    // periods rather than only those up to dr.
                                    if (PROFIT_AMOUNT < CloseWaring * 10000)
                                    {
                                        AccountWarningModel accountWarningModel = new AccountWarningModel
                                        {
                                            BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                            BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                            PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                            PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                            GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                            BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                            SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                            MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                            MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                            PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length,
                                            STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                            ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                            SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                            SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                            SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                            SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                            SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                            BUSINESS_STATE = businessState,
                                            REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                            ROYALTY_THEORY = dr["ROYALTY_THEORY"].TryParseToDecimal(),
                                            MONTH_COUNT = monthCount2,
                                            COST_AMOUNT = COST_AMOUNT,
                                            PROFIT_AMOUNT = PROFIT_AMOUNT,
                                            ACTUAL_RATIO = ACTUAL_RATIO,
                                            COMMISSION_RATIO = COMMISSION_RATIO,
                                            WARNING_TYPE = 5
                                        };
                                        if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                        {
                                            accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                        }
                                        if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                        {
                                            accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                        }
                                        else
                                        {
                                            accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                        }
                                        _Data.Add(accountWarningModel);
                                        blnNew = false;
                                    }
                                }
                                else if (STARTDATE.AddDays(dr["NATUREDAY"].TryParseToInt() / 2) <= ENDDATE && PROFIT_AMOUNT < ProfitWarning * 10000)
                                {
                                    // Type 4 is raised when at least half the period has elapsed,
                                    // three quarters has not, and profit is below ProfitWarning *
                                    // 10000.
                                    AccountWarningModel accountWarningModel = new AccountWarningModel
                                    {
                                        BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                        BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                        PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                        PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                        GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                        BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                        SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                        MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                        MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                        PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]).Length,
                                        STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                        ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                        SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                        SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                        SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                        SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                        SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                        BUSINESS_STATE = businessState,
                                        REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                        ROYALTY_THEORY = dr["ROYALTY_THEORY"].TryParseToDecimal(),
                                        MONTH_COUNT = monthCount2,
                                        COST_AMOUNT = COST_AMOUNT,
                                        PROFIT_AMOUNT = PROFIT_AMOUNT,
                                        ACTUAL_RATIO = ACTUAL_RATIO,
                                        COMMISSION_RATIO = COMMISSION_RATIO,
                                        WARNING_TYPE = 4
                                    };
                                    if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                    {
                                        accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                    }
                                    if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                    {
                                        accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                    }
                                    else
                                    {
                                        accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                    }
                                    _Data.Add(accountWarningModel);
                                    blnNew = false;
                                }
                                // Type 6 is checked regardless of elapsed time. It can accompany
                                // type 5 or 4 when RoyaltyWaring is set below the threshold that
                                // raised them.
                                if (PROFIT_AMOUNT >= RoyaltyWaring * 10000)
                                {
                                    AccountWarningModel accountWarningModel = new AccountWarningModel
                                    {
                                        BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                        BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                        PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                        PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                        GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                        BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                        SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                        MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                        MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                        PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + dr["ENDDATE"]).Length,
                                        STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                        ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                        SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                        SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                        SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                        SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                        SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                        BUSINESS_STATE = businessState,
                                        REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                        ROYALTY_THEORY = dr["ROYALTY_THEORY"].TryParseToDecimal(),
                                        MONTH_COUNT = monthCount2,
                                        COST_AMOUNT = COST_AMOUNT,
                                        PROFIT_AMOUNT = PROFIT_AMOUNT,
                                        ACTUAL_RATIO = ACTUAL_RATIO,
                                        COMMISSION_RATIO = COMMISSION_RATIO,
                                        WARNING_TYPE = 6
                                    };
                                    if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                    {
                                        accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                    }
                                    if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                    {
                                        accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                    }
                                    else
                                    {
                                        accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                    }
                                    _Data.Add(accountWarningModel);
                                    blnNew = false;
                                }
                            }
                            // This fallback runs when the latest-period checks raised nothing,
                            // including when that period had no revenue.
                            if (blnNew)
                            {
                                // This looks for the most recent period whose ENDDATE is before
                                // today. If one exists, the project is settled here, and the loop
                                // continues whether or not a row was added.
                                if (dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE < " + DateTime.Now.ToString("yyyyMMdd")).Length > 0)
                                {
                                    // drLastRoyalty can be the same row as dr when the latest
                                    // period has already ended.
                                    DataRow drLastRoyalty = dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE < " + DateTime.Now.ToString("yyyyMMdd"), "ENDDATE desc")[0];
                                    // A last ended period with zero revenue adds nothing for the
                                    // project.
                                    if (drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal() > 0)
                                    {
                                        decimal ACTUAL_RATIO = Math.Round(
                                            drLastRoyalty["ROYALTY_THEORY"].TryParseToDecimal() / drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal() * 100, 2);
                                        // This uses the same whole-year cost estimate as the
                                        // default row, applied to the ended period: the CostRate
                                        // share of revenue floored at MinCostAmount * 10000, plus
                                        // 12 months of labour, one year of depreciation and
                                        // OtherExpense * 10000.
                                        decimal COST_AMOUNT = Math.Round(
                                            drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal() * CostRate / 100, 2);
                                        if (COST_AMOUNT < MinCostAmount * 10000)
                                        {
                                            COST_AMOUNT = MinCostAmount * 10000;
                                        }
                                        if (LaboursCount * LaboursWage != 0)
                                        {
                                            COST_AMOUNT += LaboursCount * LaboursWage * 12;
                                        }
                                        COST_AMOUNT = COST_AMOUNT + Math.Round(DepreciationExpense * 10000 / DepreciationYear, 2) +
                                                      OtherExpense * 10000;
                                        decimal PROFIT_AMOUNT = drLastRoyalty["SUBROYALTY_THEORY"].TryParseToDecimal() -
                                                                COST_AMOUNT;
                                        // Type 2 is raised when that annual profit is below
                                        // MinProfitAmount * 10000.
                                        if (PROFIT_AMOUNT < MinProfitAmount * 10000)
                                        {
                                            AccountWarningModel accountWarningModel = new AccountWarningModel
                                            {
                                                BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                                BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                                PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                                PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                                GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                                BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                                SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                                MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                                MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                                PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + drLastRoyalty["ENDDATE"]).Length,
                                                STARTDATE = drLastRoyalty["STARTDATE"].ToString().Split(' ')[0],
                                                ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drLastRoyalty["ENDDATE"].ToString()),
                                                SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                                SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                                SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                                SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                                SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                                BUSINESS_STATE = businessState,
                                                REVENUE_AMOUNT = drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal(),
                                                ROYALTY_THEORY = drLastRoyalty["ROYALTY_THEORY"].TryParseToDecimal(),
                                                MONTH_COUNT = monthCount,
                                                COST_AMOUNT = COST_AMOUNT,
                                                PROFIT_AMOUNT = PROFIT_AMOUNT,
                                                ACTUAL_RATIO = ACTUAL_RATIO,
                                                COMMISSION_RATIO = COMMISSION_RATIO,
                                                WARNING_TYPE = 2
                                            };
                                            if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                            {
                                                accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                            }
                                            if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                            {
                                                accountWarningModel.RENTFEE = drLastRoyalty["RENTFEE"].TryParseToDecimal();
                                            }
                                            else
                                            {
                                                accountWarningModel.MINTURNOVER = drLastRoyalty["MINTURNOVER"].TryParseToDecimal();
                                            }
                                            _Data.Add(accountWarningModel);
                                            blnNew = false;
                                        }
                                        // Type 6 is raised when the profit reaches RoyaltyWaring *
                                        // 10000; with a low RoyaltyWaring it can appear together
                                        // with type 2.
                                        if (PROFIT_AMOUNT >= RoyaltyWaring * 10000)
                                        {
                                            AccountWarningModel accountWarningModel = new AccountWarningModel
                                            {
                                                BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                                BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                                PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                                PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                                GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                                BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                                SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                                MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                                MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                                PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + drLastRoyalty["ENDDATE"]).Length,
                                                STARTDATE = drLastRoyalty["STARTDATE"].ToString().Split(' ')[0],
                                                ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drLastRoyalty["ENDDATE"].ToString()),
                                                SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                                SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                                SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                                SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                                SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                                BUSINESS_STATE = businessState,
                                                REVENUE_AMOUNT = drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal(),
                                                ROYALTY_THEORY = drLastRoyalty["ROYALTY_THEORY"].TryParseToDecimal(),
                                                MONTH_COUNT = monthCount,
                                                COST_AMOUNT = COST_AMOUNT,
                                                PROFIT_AMOUNT = PROFIT_AMOUNT,
                                                ACTUAL_RATIO = ACTUAL_RATIO,
                                                COMMISSION_RATIO = COMMISSION_RATIO,
                                                WARNING_TYPE = 6
                                            };
                                            if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                            {
                                                accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                            }
                                            if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                            {
                                                accountWarningModel.RENTFEE = drLastRoyalty["RENTFEE"].TryParseToDecimal();
                                            }
                                            else
                                            {
                                                accountWarningModel.MINTURNOVER = drLastRoyalty["MINTURNOVER"].TryParseToDecimal();
                                            }
                                            _Data.Add(accountWarningModel);
                                            blnNew = false;
                                        }
                                        // Type 7 compares the achieved ratio with the brand's
                                        // commission ratio in percentage points. ACTUAL_RATIO 18.5
                                        // against COMMISSION_RATIO 15 gives 3.5, which warns when
                                        // OverRatio is 3. Projects without a parsed commission
                                        // ratio skip this check.
                                        if (ACTUAL_RATIO > 0 && COMMISSION_RATIO.HasValue)
                                        {
                                            decimal? tmp = ACTUAL_RATIO - COMMISSION_RATIO;
                                            if (tmp > OverRatio)
                                            {
                                                AccountWarningModel accountWarningModel = new AccountWarningModel
                                                {
                                                    BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                                    BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                                    PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                                    PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                                    GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                                    BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                                    SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                                    MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                                    MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                                    PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + drLastRoyalty["ENDDATE"]).Length,
                                                    STARTDATE = drLastRoyalty["STARTDATE"].ToString().Split(' ')[0],
                                                    ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drLastRoyalty["ENDDATE"].ToString()),
                                                    SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                                    SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                                    SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                                    SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                                    SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                                    BUSINESS_STATE = businessState,
                                                    ACTUAL_RATIO = ACTUAL_RATIO,
                                                    COMMISSION_RATIO = COMMISSION_RATIO,
                                                    REVENUE_AMOUNT = drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal(),
                                                    ROYALTY_THEORY = drLastRoyalty["ROYALTY_THEORY"].TryParseToDecimal(),
                                                    MONTH_COUNT = monthCount,
                                                    COST_AMOUNT = COST_AMOUNT,
                                                    PROFIT_AMOUNT = PROFIT_AMOUNT,
                                                    WARNING_TYPE = 7
                                                };
                                                if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                                {
                                                    accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                                }
                                                if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                                {
                                                    accountWarningModel.RENTFEE = drLastRoyalty["RENTFEE"].TryParseToDecimal();
                                                }
                                                else
                                                {
                                                    accountWarningModel.MINTURNOVER = drLastRoyalty["MINTURNOVER"].TryParseToDecimal();
                                                }
                                                _Data.Add(accountWarningModel);
                                                blnNew = false;
                                            }
                                        }
                                        // When none of types 2, 6 and 7 applied, one type 0 row
                                        // with the computed cost, profit and ratios is added. Its
                                        // inline conditionals follow the same SPREGIONTYPE_ID and
                                        // RENTFEE/MINTURNOVER rules used elsewhere, leaving the
                                        // other fee null.
                                        if (!blnNew) continue;
                                        _Data.Add(new AccountWarningModel
                                        {
                                            BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                            BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                            PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                            PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                            GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                            BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                            SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                            MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                            MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                            PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + drLastRoyalty["ENDDATE"]).Length,
                                            STARTDATE = drLastRoyalty["STARTDATE"].ToString().Split(' ')[0],
                                            ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drLastRoyalty["ENDDATE"].ToString()),
                                            SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                            SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                            SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                            SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                            SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                            BUSINESS_STATE = businessState,
                                            ACTUAL_RATIO = ACTUAL_RATIO,
                                            COMMISSION_RATIO = COMMISSION_RATIO,
                                            REVENUE_AMOUNT = drLastRoyalty["REVENUE_AMOUNT"].TryParseToDecimal(),
                                            ROYALTY_THEORY = drLastRoyalty["ROYALTY_THEORY"].TryParseToDecimal(),
                                            MONTH_COUNT = monthCount,
                                            COST_AMOUNT = COST_AMOUNT,
                                            PROFIT_AMOUNT = PROFIT_AMOUNT,
                                            WARNING_TYPE = 0,
                                            SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].ToString() != "" ? dr0["SPREGIONTYPE_ID"].TryParseToInt() : (int?)null,
                                            RENTFEE = drProject["BUSINESS_TYPE"].ToString() == "2000" ? drLastRoyalty["RENTFEE"].TryParseToDecimal() : (decimal?)null,
                                            MINTURNOVER = drProject["BUSINESS_TYPE"].ToString() != "2000" ? drLastRoyalty["MINTURNOVER"].TryParseToDecimal() : (decimal?)null
                                        });
                                        continue;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // No period of the project has ended before today, so a default
                                // type 0 row is built from the latest period dr, with MONTH_COUNT
                                // 12.
                                if (blnNew)
                                {
                                    AccountWarningModel accountWarningModel = new AccountWarningModel
                                    {
                                        BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                        BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                        PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                        PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                        GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                        BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                        SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                        MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                        MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                        PERIOD_INDEX = (short)dtROYALTY.Select("BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"] + " and ENDDATE <= " + dr["ENDDATE"]).Length,
                                        STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                                        ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                                        SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                        SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                        SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                        SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                        SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                        BUSINESS_STATE = businessState,
                                        COMMISSION_RATIO = COMMISSION_RATIO,
                                        REVENUE_AMOUNT = dr["REVENUE_AMOUNT"].TryParseToDecimal(),
                                        ROYALTY_THEORY = dr["ROYALTY_THEORY"].TryParseToDecimal(),
                                        MONTH_COUNT = monthCount,
                                        WARNING_TYPE = 0
                                    };
                                    if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                    {
                                        accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                    }
                                    if (drProject["BUSINESS_TYPE"].ToString() == "2000")
                                    {
                                        accountWarningModel.RENTFEE = dr["RENTFEE"].TryParseToDecimal();
                                    }
                                    else
                                    {
                                        accountWarningModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                                    }
                                    // When dr has revenue, the same whole-year cost and profit
                                    // estimate used for the idle-project default row is filled in;
                                    // otherwise the ratio, cost and profit stay unset.
                                    if (dr["REVENUE_AMOUNT"].TryParseToDecimal() > 0)
                                    {
                                        accountWarningModel.ACTUAL_RATIO = Math.Round(
                                            dr["ROYALTY_THEORY"].TryParseToDecimal() /
                                            dr["REVENUE_AMOUNT"].TryParseToDecimal() * 100, 2);
                                        decimal costAmount = Math.Round(
                                            dr["REVENUE_AMOUNT"].TryParseToDecimal() * CostRate / 100, 2);
                                        if (costAmount < MinCostAmount * 10000)
                                        {
                                            costAmount = MinCostAmount * 10000;
                                        }
                                        if (LaboursCount * LaboursWage != 0)
                                        {
                                            costAmount += LaboursCount * LaboursWage * 12;
                                        }
                                        costAmount += Math.Round(DepreciationExpense * 10000 / DepreciationYear, 2) +
                                                      OtherExpense * 10000;
                                        accountWarningModel.COST_AMOUNT = costAmount;
                                        accountWarningModel.PROFIT_AMOUNT = dr["SUBROYALTY_THEORY"].TryParseToDecimal() - costAmount;
                                    }
                                    _Data.Add(accountWarningModel);
                                }
                            }
                        }
                    }
                }
            }
            // These are the trade categories of AUTOSTATISTICS_TYPE 2000 for the province code,
            // used to widen a shop's BUSINESS_TRADE into related categories.
            DataTable dtWARING = new AUTOSTATISTICS(transaction)
                .FillDataTable("WHERE AUTOSTATISTICS_TYPE = 2000 AND PROVINCE_CODE = 340000");
            // This second pass covers projects whose term ended within the range. It flags type 8
            // when the trade they covered is no longer served at the server part, or when the shop
            // count fell. It runs after the first pass so it can see the type 8 rows already
            // added.
            foreach (DataRow drProject in dtPROJECTHIS.Rows)
            {
                // A project already flagged type 8 in the first pass gets no second type 8 row.
                if (!_Data.Exists(o => o.WARNING_TYPE == 8 && o.BUSINESSPROJECT_ID == drProject["BUSINESSPROJECT_ID"].TryParseToInt()))
                {
                    strSqlWhere = "SERVERPARTSHOP_ID in (" + drProject["SERVERPARTSHOP_ID"] + ")";
                    // Only projects with no shop in state 1000 and at least one shop in state 2000
                    // or above are examined.
                    if (dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE = 1000").Length == 0 && dtSHOP.Select(strSqlWhere + " and BUSINESS_STATE >= 2000").Length > 0)
                    {
                        // As in the first pass, the server part comes from the first matching
                        // shop.
                        DataRow dr0 = dtPART.Select("SERVERPART_ID = " + dtSHOP.Select(strSqlWhere)[0]["SERVERPART_ID"])[0];
                        string SERVERPARTSHOP_NAME = CommonHelper.JoinStrFromDataTable(dtSHOP.Select(strSqlWhere).CopyToDataTable(),
                            "SHOPSHORTNAME", ",");
                        // BUSINESS_TRADE starts as the comma-joined trade IDs of the project's
                        // shops. An empty list, or one with no match in dtWARING, ends the check
                        // for this project.
                        string BUSINESS_TRADE = CommonHelper.JoinStrFromDataTable(dtSHOP.Select(strSqlWhere).CopyToDataTable(),
                            "BUSINESS_TRADE", ",");
                        if (BUSINESS_TRADE != "" && dtWARING.Select("AUTOSTATISTICS_ID in (" + BUSINESS_TRADE + ")").Length > 0)
                        {
                            // The matched categories are replaced by their AUTOSTATISTICS_PID
                            // parents. GetSubType then writes its result back into BUSINESS_TRADE
                            // through the ref argument, and that result becomes the trade list
                            // tested below.
                            BUSINESS_TRADE = CommonHelper.JoinStrFromDataTable(dtWARING.Select("AUTOSTATISTICS_ID in (" + BUSINESS_TRADE + ")").CopyToDataTable(),
                                "AUTOSTATISTICS_PID", ",");
                            new AUTOSTATISTICS(transaction).GetSubType(ref BUSINESS_TRADE, BUSINESS_TRADE, "", false, "2000");
                            // These are the shop counts at the server part on PROJECT_ENDDATE and
                            // one calendar month later, compared as in the first pass.
                            DateTime end_day = Convert.ToDateTime(drProject["PROJECT_ENDDATE"]);
                            int count_start = new SHOPCOUNT(transaction).FillDataTable("WHERE SERVERPART_ID = " + dr0["SERVERPART_ID"] + " AND OPERATE_DATE = " + end_day.ToString("yyyyMMdd")).Compute("sum(SHOP_BUSINESSCOUNT)", "").TryParseToInt();
                            int count_end = new SHOPCOUNT(transaction).FillDataTable("WHERE SERVERPART_ID = " + dr0["SERVERPART_ID"] + " AND OPERATE_DATE = " + end_day.AddMonths(1).ToString("yyyyMMdd")).Compute("sum(SHOP_BUSINESSCOUNT)", "").TryParseToInt();
                            // Type 8 is raised when no shop at the same server part is in state
                            // 1000 with a trade in that list, or when the shop count dropped over
                            // the month.
                            if (dtSHOP.Select("BUSINESS_STATE = 1000 and SERVERPART_ID = " + dr0["SERVERPART_ID"] + " and BUSINESS_TRADE in (" + BUSINESS_TRADE + ")").Length == 0 || count_start > count_end)
                            {
                                // As in the first pass, type 8 rows carry BUSINESS_STATE 3000, the
                                // project end date as ENDDATE, and no period or money fields.
                                AccountWarningModel accountWarningModel = new AccountWarningModel
                                {
                                    BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
                                    BUSINESSPROJECT_NAME = drProject["BUSINESSPROJECT_NAME"].ToString(),
                                    PROJECT_STARTDATE = drProject["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                                    PROJECT_ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                    ENDDATE = drProject["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                                    GUARANTEE_PRICE = drProject["GUARANTEE_PRICE"].TryParseToDecimal(),
                                    BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(),
                                    SETTLEMENT_MODES = drProject["SETTLEMENT_MODES"].TryParseToInt(1000),
                                    MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
                                    MERCHANTS_NAME = drProject["MERCHANTS_NAME"].ToString(),
                                    SPREGIONTYPE_NAME = dr0["SPREGIONTYPE_NAME"].ToString(),
                                    SERVERPART_ID = dr0["SERVERPART_ID"].TryParseToInt(),
                                    SERVERPART_NAME = dr0["SERVERPART_NAME"].ToString(),
                                    SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                                    SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
                                    BUSINESS_STATE = 3000,
                                    WARNING_TYPE = 8
                                };
                                if (dr0["SPREGIONTYPE_ID"].ToString() != "")
                                {
                                    accountWarningModel.SPREGIONTYPE_ID = dr0["SPREGIONTYPE_ID"].TryParseToInt();
                                }
                                _Data.Add(accountWarningModel);
                            }
                        }
                    }
                }
            }
            // Stored warnings are replaced only when this run built at least one row; an empty
            // result leaves T_ACCOUNTWARNING unchanged.
            if (_Data.Count > 0)
            {
                // The DELETE uses the same server-part and project filters as the input. With
                // neither given, it clears every row of the table before the new rows are stored.
                strSqlWhere = @"DELETE FROM PLATFORM_DASHBOARD.T_ACCOUNTWARNING WHERE 1 = 1" + strWhere_SERVERPART + (string.IsNullOrWhiteSpace(ProjectId) ? "" : " AND BUSINESSPROJECT_ID IN (" + ProjectId + ")");
                new BUSINESSPROJECT(transaction).ExecuteNonQuery(strSqlWhere);
                // StorageData receives the rows, the serialized parameter JSON in strParam and the
                // cost inputs, and it runs in the same transaction after the DELETE.
                StorageData(transaction, _Data, strParam, 
                    CostRate, LaboursCount, LaboursWage, DepreciationExpense, DepreciationYear, OtherExpense);
            }
            // The list is returned whether or not anything was stored.
            return _Data;
        }

        /// <summary>
        /// Turns a comma-separated ID list into one that holds only entries parsing as long.
        /// Entries are trimmed first, so "5, 8,abc, " yields "5,8". A non-blank list with no valid
        /// entry returns "-1", so callers still build a non-empty IN list. Null or blank input is
        /// returned unchanged and is read by the caller as no filter.
        /// </summary>
        private static string ToSafeIdList(string idList)
        {
            if (string.IsNullOrWhiteSpace(idList))
            {
                return idList;
            }
            var ids = idList.Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out long _)).ToList();
            return ids.Count > 0 ? string.Join(",", ids) : "-1";
        }

        /// <summary>
        /// Keeps only digits, '/', '-' and spaces, in their original order; letters, quotes and
        /// colons are dropped. The date part before the first space therefore stays intact, while
        /// any time part loses its colons. Null returns null.
        /// </summary>
        private static string ToSafeDate(string date)
        {
            return date == null ? null :
                new string(date.Where(c => char.IsDigit(c) || c == '/' || c == '-' || c == ' ').ToArray());
        }
    }
}
