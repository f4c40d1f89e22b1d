/*
 * Rebuilds the active monthly receivable-split rows in PLATFORM_DASHBOARD.T_BIZPSPLITMONTH for one
 * statistics month from the split rows in PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT, all within
 * the caller's transaction. SolidMonthProjectSplit reads the month's source rows and groups them
 * by project, royalty and account type. It writes one month row per group, inserting a new row or
 * updating the existing one, then sets state 0 on any active month row that no group matched. A
 * single filter clause, built once from the optional ids, is appended to every query so source and
 * target rows cover the same scope. SafeSqlIdList and SafeSqlText prepare values before they are
 * spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common.Common;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// Writes the month rows for StatisticsMonth, a yyyyMM string, and logs how many rows were
        /// affected. Only the first non-blank filter among ProjectId, CompactId and
        /// ServerpartShopId is applied. If all three are blank, every valid project is processed.
        /// </summary>
        public static void SolidMonthProjectSplit(Transaction transaction, string StatisticsMonth, string ServerpartShopId, string CompactId, string ProjectId)
        {
            // Adds up the affected-row counts from every insert, update and deactivation. The log
            // line at the end reports this total.
            int TotalCount = 0;
            string Where = "";
            // StatisticsMonth is reduced to digits and commas because it is spliced into the SQL
            // unquoted, both as a number and as a prefix of yyyyMMdd values such as {0}01.
            StatisticsMonth = SafeSqlIdList(StatisticsMonth);
            // Each branch uses alias A, which every later query also uses. The shop branch matches
            // when the shop id appears as a whole item in A's comma-separated SERVERPARTSHOP_ID
            // list. For example, ",5,12," matches shop 12 but not shop 1.
            if (!string.IsNullOrWhiteSpace(ProjectId))
                Where = " AND A.BUSINESSPROJECT_ID IN (" + SafeSqlIdList(ProjectId) + ")";
            else if (!string.IsNullOrWhiteSpace(CompactId))
                Where = " AND A.REGISTERCOMPACT_ID IN (" + SafeSqlIdList(CompactId) + ")";
            else if (!string.IsNullOrWhiteSpace(ServerpartShopId))
                Where = " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%' AND S.SERVERPARTSHOP_ID IN (" + SafeSqlIdList(ServerpartShopId) + "))";

            //查询月度应收拆分明细数据。
            string strSql = string.Format(
                @"SELECT 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,A.BUSINESSPROJECT_ID,B.MERCHANTS_ID,
                    A.SERVERPART_ID,A.SERVERPART_NAME,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
                    A.STATISTICS_DATE,A.BUSINESS_TYPE,A.ACCOUNT_TYPE,
                    NVL(TO_CHAR(C.STARTDATE,'YYYYMMDD'),A.STARTDATE) AS STARTDATE,
                    NVL(TO_CHAR(C.ENDDATE,'YYYYMMDD'),A.ENDDATE) AS ENDDATE,
                    A.REVENUEDAILY_AMOUNT AS REVENUE_AMOUNT,
                    A.REVENUEDAILY_AMOUNT AS REVENUEDAILY_AMOUNT,
                    A.DIFDAILY_REVENUE AS DIFDAILY_REVENUE,
                    A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.MOBILEPAY_AMOUNT,
                    A.DIFFERENT_AMOUNT,A.CORRECT_AMOUNT,
                    A.ROYALTYDAILY_PRICE AS ROYALTY_PRICE,
                    A.SUBROYALTYDAILY_PRICE AS SUBROYALTY_PRICE,
                    A.TICKETDAILY_FEE AS TICKET_FEE,
                    A.ROYALTYDAILY_THEORY AS ROYALTY_THEORY,
                    A.SUBROYALTYDAILY_THEORY AS SUBROYALTY_THEORY,

                    A.REVENUE_AMOUNT AS ACCREVENUE_AMOUNT,
                    A.ROYALTY_PRICE AS ACCROYALTY_PRICE,
                    A.SUBROYALTY_PRICE AS ACCSUBROYALTY_PRICE,
                    A.TICKET_FEE AS ACCTICKET_FEE,
                    A.ROYALTY_THEORY AS ACCROYALTY_THEORY,
                    A.SUBROYALTY_THEORY AS ACCSUBROYALTY_THEORY,

                    A.BUSINESSDAYS,A.MINTURNOVER,A.GUARANTEERATIO,A.SMOKERATIO,
                    A.CIGARETTEDAILY_AMOUNT AS CIGARETTE_AMOUNT,
                    A.CIGARETTE_AMOUNT AS ACCCIGARETTE_AMOUNT,

                    CASE WHEN SUBSTR(A.STATISTICS_DATE,1,6) = TO_CHAR(C.ENDDATE,'YYYYMM') 
                        THEN CASE A.DATE_TYPE WHEN 2 THEN A.BUSINESSPROJECTSPLIT_DESC END 
                        WHEN A.DATE_TYPE = 1 THEN BUSINESSPROJECTSPLIT_DESC END AS BUSINESSPROJECTSPLIT_DESC 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A 
                LEFT JOIN 
                    CONTRACT_STORAGE.T_SHOPROYALTY C 
                ON 
                    A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                    A.SHOPROYALTY_ID = C.SHOPROYALTY_ID,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B  
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                    A.ACCOUNT_TYPE = 1000 AND B.PROJECT_VALID = 1 AND 
                    A.STATISTICS_DATE >= {0}01 AND A.STATISTICS_DATE <= {0}31{1} 
                UNION ALL 
                SELECT 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,A.BUSINESSPROJECT_ID,B.MERCHANTS_ID,
                    MAX(A.SERVERPART_ID) AS SERVERPART_ID,MAX(A.SERVERPART_NAME) AS SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,NULL,A.BUSINESS_TYPE,A.ACCOUNT_TYPE,
                    NULL AS STARTDATE,NULL AS ENDDATE,NULL AS REVENUE_AMOUNT,
                    SUM(A.REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT,NULL AS DIFDAILY_REVENUE,
                    NULL,NULL,NULL,NULL,NULL,
                    SUM(A.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    NULL AS SUBROYALTY_PRICE,NULL AS TICKET_FEE,
                    SUM(-A.REVENUEDAILY_AMOUNT) AS ROYALTY_THEORY,NULL AS SUBROYALTY_THEORY,
                    NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B,
                    HIGHWAY_STORAGE.T_SHOPEXPENSE C 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.SHOPEXPENSE_ID = C.SHOPEXPENSE_ID AND 
                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                    A.ACCOUNT_TYPE <> 9000 AND B.PROJECT_VALID = 1 AND 
                    C.STATISTICS_MONTH = {0}{1} 
                GROUP BY 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,
                    A.BUSINESSPROJECT_ID,B.MERCHANTS_ID,A.BUSINESS_TYPE,A.ACCOUNT_TYPE,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME 
                UNION ALL 
                SELECT 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,A.BUSINESSPROJECT_ID,B.MERCHANTS_ID,
                    MAX(A.SERVERPART_ID) AS SERVERPART_ID,MAX(A.SERVERPART_NAME) AS SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,NULL,A.BUSINESS_TYPE,A.ACCOUNT_TYPE,
                    NULL AS STARTDATE,NULL AS ENDDATE,NULL AS REVENUE_AMOUNT,
                    SUM(A.REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT,NULL AS DIFDAILY_REVENUE,
                    NULL,NULL,NULL,NULL,NULL,
                    SUM(A.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    NULL AS SUBROYALTY_PRICE,NULL AS TICKET_FEE,
                    SUM(-A.REVENUEDAILY_AMOUNT) AS ROYALTY_THEORY,NULL AS SUBROYALTY_THEORY,
                    NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B,
                    HIGHWAY_STORAGE.T_SHOPEXPENSE C 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.SHOPEXPENSE_ID = C.SHOPEXPENSE_ID AND 
                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                    A.ACCOUNT_TYPE = 9000 AND B.PROJECT_VALID = 1 AND 
                    C.STATISTICS_MONTH >= {0}01 AND C.STATISTICS_MONTH <= {0}31{1} 
                GROUP BY 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,
                    A.BUSINESSPROJECT_ID,B.MERCHANTS_ID,A.BUSINESS_TYPE,A.ACCOUNT_TYPE,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME",
                StatisticsMonth, Where);

            // The union has three branches. The first returns the daily rows for account type 1000
            // with dates from {0}01 to {0}31, with start and end dates taken from the royalty
            // record when one exists. The second sums expense-linked rows for other account types,
            // except 9000, whose expense month equals the month. The third does the same for type
            // 9000, whose expense month is compared as a yyyyMMdd range. The expense branches
            // leave the cumulative columns and date columns NULL.
            var BusinessProjectSplitTB = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(strSql);

            // With no source rows at all, the else branch deactivates every active month row in
            // scope instead of writing any.
            if (BusinessProjectSplitTB.Rows.Count > 0)
            {
                //查询月初所需数据
                string LastDate = DateTime.Parse(CommonHelper.GetFirstDayOfMonth(StatisticsMonth)).AddDays(-1).ToString("yyyyMMdd");
                // LastDate is the day before the month's first day, for example 20240229 for
                // 202403. The split rows on that day hold the cumulative payment amounts at the
                // start of the month.
                strSql = string.Format(
                    @"SELECT 
                        A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.ACCOUNT_TYPE,
                        A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.MOBILEPAY_AMOUNT,
                        A.DIFFERENT_AMOUNT,A.CORRECT_AMOUNT 
                    FROM 
                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                        A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                        A.ACCOUNT_TYPE = 1000 AND B.PROJECT_VALID = 1 AND 
                        A.STATISTICS_DATE = {0}{1}", LastDate, Where);
                // These opening rows are looked up later with the same Filter string as the
                // month's groups, so they must carry the same three key columns.
                var BusinessProjectSplitTB_Last = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);

                // Loads the month rows that are already active. Every one of them starts as a
                // candidate for deactivation.
                strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A WHERE BIZPSPLITMONTH_STATE = 1 AND A.STATISTICS_MONTH = " + StatisticsMonth + Where;
                var BizpsplitmonthTB = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
                // DelTB lists the active month row ids. Each group that finds its existing row
                // removes that row's id, so only ids with no matching group remain after the loop.
                List<string> DelTB = CommonHelper.JoinListFromDataTable(BizpsplitmonthTB, "BIZPSPLITMONTH_ID");

                // Loads the previous month's rows, whose accumulated corrections are carried
                // forward into this month.
                strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A WHERE BIZPSPLITMONTH_STATE = 1 AND A.STATISTICS_MONTH = " + CommonHelper.GetLastMonth(StatisticsMonth, -1) + Where;
                var BizpsplitmonthTB_Last = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);

                // ToTable(true, ...) gives the distinct combinations of project, royalty and
                // account type, so each month row is written once per combination.
                foreach (DataRow ProjectDR in BusinessProjectSplitTB.DefaultView.ToTable(true, new[]
                    {"BUSINESSPROJECT_ID","SHOPROYALTY_ID","ACCOUNT_TYPE" }).Rows)
                {
                    // Filter is a DataTable expression reused for Select and Compute on every
                    // table in this loop, and also passed upper-cased into SQL for the
                    // opening-balance query.
                    string Filter = "BUSINESSPROJECT_ID = " + ProjectDR["BUSINESSPROJECT_ID"]?.ToString() + " and ACCOUNT_TYPE = " + ProjectDR["ACCOUNT_TYPE"]?.ToString() + " and SHOPROYALTY_ID ";
                    // An empty SHOPROYALTY_ID means a DB null in the row. The filter needs "is
                    // null" because "= " with no value would not match anything.
                    if (ProjectDR["SHOPROYALTY_ID"].ToString() == "")
                        Filter += "is null";
                    else
                        Filter += "= " + ProjectDR["SHOPROYALTY_ID"]?.ToString();
                    // Sorting by date, newest first, makes TBDrs[0] the latest day of the group,
                    // which holds the cumulative values at month end.
                    DataRow[] TBDrs = BusinessProjectSplitTB.Select(Filter, "STATISTICS_DATE desc");

                    // BUSINESSDAYS and NATUREDAY stay null for account types other than 1000.
                    int? BUSINESSDAYS = null;
                    int? NATUREDAY = null;
                    decimal ACCCASHPAY_CORRECT = 0, ACCMOBILEPAY_CORRECT = 0;

                    string MINTURNOVER = "", GUARANTEERATIO = "", SMOKERATIO = "";
                    // The literal "NULL" is formatted straight into the SQL, so these columns
                    // become SQL NULL unless the account type 1000 branch replaces them.
                    string ACCREVENUE_AMOUNT = "NULL", ACCROYALTY_PRICE = "NULL", ACCSUBROYALTY_PRICE = "NULL", ACCTICKET_FEE = "NULL",
                        ACCROYALTY_THEORY = "NULL", ACCSUBROYALTY_THEORY = "NULL", MOBILEPAY_AMOUNT = "NULL", CASHPAY_AMOUNT = "NULL",
                        OTHERPAY_AMOUNT = "NULL", DIFFERENT_AMOUNT = "NULL", CORRECT_AMOUNT = "NULL", CIGARETTE_AMOUNT = "", ACCCIGARETTE_AMOUNT = "";

                    // Only daily-split groups (account type 1000) get day counts, cumulative
                    // values and payment increments. The expense groups keep their sums and the
                    // NULL defaults.
                    if (ProjectDR["ACCOUNT_TYPE"].ToString() == "1000")
                    {
                        // Counts the business days in the month as the spread of the running
                        // BUSINESSDAYS counter. For example, a counter running from 40 to 70 gives
                        // 70 - 40 + 1 = 31.
                        BUSINESSDAYS = BusinessProjectSplitTB.Compute("max(BUSINESSDAYS)", Filter).TryParseToInt() - BusinessProjectSplitTB.Compute("min(BUSINESSDAYS)", Filter).TryParseToInt() + 1;

                        // Calendar days between the group's earliest and latest dates, inclusive.
                        // For example, 20240301 to 20240331 gives 30 + 1 = 31.
                        NATUREDAY = (DateTime.Parse(TBDrs[0]["STATISTICS_DATE"].ToString().TranslateDateTime())
                            - DateTime.Parse(TBDrs[TBDrs.Length - 1]["STATISTICS_DATE"].ToString().TranslateDateTime())).Days + 1;

                        // Rates, thresholds and cumulative totals are taken from the latest day's
                        // row, not summed across the month.
                        MINTURNOVER = TBDrs[0]["MINTURNOVER"].ToString();
                        GUARANTEERATIO = TBDrs[0]["GUARANTEERATIO"].ToString();
                        SMOKERATIO = TBDrs[0]["SMOKERATIO"].ToString();
                        // The ACC values are running totals, so the latest day's value already
                        // covers everything up to month end.
                        ACCREVENUE_AMOUNT = TBDrs[0]["ACCREVENUE_AMOUNT"].TryParseToDecimal().ToString();
                        ACCROYALTY_PRICE = TBDrs[0]["ACCROYALTY_PRICE"].TryParseToDecimal().ToString();
                        ACCSUBROYALTY_PRICE = TBDrs[0]["ACCSUBROYALTY_PRICE"].TryParseToDecimal().ToString();
                        ACCTICKET_FEE = TBDrs[0]["ACCTICKET_FEE"].TryParseToDecimal().ToString();
                        ACCROYALTY_THEORY = TBDrs[0]["ACCROYALTY_THEORY"].TryParseToDecimal().ToString();
                        ACCSUBROYALTY_THEORY = TBDrs[0]["ACCSUBROYALTY_THEORY"].TryParseToDecimal().ToString();
                        MOBILEPAY_AMOUNT = TBDrs[0]["MOBILEPAY_AMOUNT"].TryParseToDecimal().ToString();
                        CASHPAY_AMOUNT = TBDrs[0]["CASHPAY_AMOUNT"].TryParseToDecimal().ToString();
                        OTHERPAY_AMOUNT = TBDrs[0]["OTHERPAY_AMOUNT"].TryParseToDecimal().ToString();
                        DIFFERENT_AMOUNT = TBDrs[0]["DIFFERENT_AMOUNT"].TryParseToDecimal().ToString();
                        CORRECT_AMOUNT = TBDrs[0]["CORRECT_AMOUNT"].TryParseToDecimal().ToString();

                        CIGARETTE_AMOUNT = TBDrs[0]["CIGARETTE_AMOUNT"].TryParseToDecimal().ToString();
                        ACCCIGARETTE_AMOUNT = TBDrs[0]["ACCCIGARETTE_AMOUNT"].TryParseToDecimal().ToString();

                        // The payment columns are cumulative, so the month's amount is the latest
                        // value minus the opening value. For example, mobile pay of 5000 on the
                        // 31st and 3200 on the previous month's last day gives 1800 for the month.
                        if (BusinessProjectSplitTB_Last.Select(Filter).Length > 0)
                        {
                            DataRow LastTBDR = BusinessProjectSplitTB_Last.Select(Filter)[0];
                            MOBILEPAY_AMOUNT = (MOBILEPAY_AMOUNT.TryParseToDecimal() - LastTBDR["MOBILEPAY_AMOUNT"].TryParseToDecimal()).ToString();
                            CASHPAY_AMOUNT = (CASHPAY_AMOUNT.TryParseToDecimal() - LastTBDR["CASHPAY_AMOUNT"].TryParseToDecimal()).ToString();
                            OTHERPAY_AMOUNT = (OTHERPAY_AMOUNT.TryParseToDecimal() - LastTBDR["OTHERPAY_AMOUNT"].TryParseToDecimal()).ToString();
                            DIFFERENT_AMOUNT = (DIFFERENT_AMOUNT.TryParseToDecimal() - LastTBDR["DIFFERENT_AMOUNT"].TryParseToDecimal()).ToString();
                            CORRECT_AMOUNT = (CORRECT_AMOUNT.TryParseToDecimal() - LastTBDR["CORRECT_AMOUNT"].TryParseToDecimal()).ToString();
                        }
                        else if (TBDrs[0]["STARTDATE"].ToString().Substring(0, 6) != StatisticsMonth)
                        {
                            // Used only when there is no row for the previous month's last day and
                            // the royalty did not start this month. The opening balance then comes
                            // from the newest active row dated before the month. If the royalty
                            // started this month, the cumulative value is already the month's
                            // amount.
                            strSql = string.Format
                                (@"SELECT 
                                    A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.MOBILEPAY_AMOUNT,
                                    A.DIFFERENT_AMOUNT,A.CORRECT_AMOUNT,A.STATISTICS_DATE 
                                FROM 
                                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A   
                                WHERE 
                                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                                    A.STATISTICS_DATE < {0}01 AND {1}"
                                , StatisticsMonth, Filter.ToUpper());
                            var OldDataTable = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
                            // When no earlier row exists, the cumulative values are kept unchanged
                            // as the month's amounts.
                            if (OldDataTable.Rows.Count > 0)
                            {
                                // The newest row before the month gives the opening balance to
                                // subtract.
                                DataRow OldDr = OldDataTable.Select("", "STATISTICS_DATE desc")[0];
                                MOBILEPAY_AMOUNT = (MOBILEPAY_AMOUNT.TryParseToDecimal() - OldDr["MOBILEPAY_AMOUNT"].TryParseToDecimal()).ToString();
                                CASHPAY_AMOUNT = (CASHPAY_AMOUNT.TryParseToDecimal() - OldDr["CASHPAY_AMOUNT"].TryParseToDecimal()).ToString();
                                OTHERPAY_AMOUNT = (OTHERPAY_AMOUNT.TryParseToDecimal() - OldDr["OTHERPAY_AMOUNT"].TryParseToDecimal()).ToString();
                                DIFFERENT_AMOUNT = (DIFFERENT_AMOUNT.TryParseToDecimal() - OldDr["DIFFERENT_AMOUNT"].TryParseToDecimal()).ToString();
                                CORRECT_AMOUNT = (CORRECT_AMOUNT.TryParseToDecimal() - OldDr["CORRECT_AMOUNT"].TryParseToDecimal()).ToString();
                            }
                        }

                        // Starts the accumulated mobile and cash corrections from the previous
                        // month's totals. They stay 0 when that month has no row for the group.
                        if (BizpsplitmonthTB_Last.Select(Filter).Length > 0)
                        {
                            DataRow Lastdr = BizpsplitmonthTB_Last.Select(Filter)[0];
                            ACCMOBILEPAY_CORRECT = Lastdr["ACCMOBILEPAY_CORRECT"].TryParseToDecimal();
                            ACCCASHPAY_CORRECT = Lastdr["ACCCASHPAY_CORRECT"].TryParseToDecimal();
                        }
                    }

                    // No active month row exists for this group, so a new row is inserted with an
                    // id taken from the sequence. New rows start with the previous month's
                    // accumulated corrections only, because they have no correction of their own
                    // yet.
                    if (BizpsplitmonthTB.Select(Filter).Length == 0)
                    {
                        // The cumulative and payment values are formatted in as they are, either
                        // decimal text or the literal NULL. Text columns are quoted and escaped
                        // with SafeSqlText.
                        strSql = string.Format(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (
	                            BIZPSPLITMONTH_ID,STATISTICS_MONTH,SHOPROYALTY_ID,REGISTERCOMPACT_ID,
	                            BUSINESSPROJECT_ID,MERCHANTS_ID,SERVERPART_ID,SERVERPART_NAME,
	                            SERVERPARTSHOP_ID,SERVERPARTSHOP_NAME,BUSINESS_TYPE,STARTDATE,ENDDATE,
	                            REVENUE_AMOUNT,REVENUEDAILY_AMOUNT,DIFDAILY_REVENUE,ROYALTY_PRICE,
	                            SUBROYALTY_PRICE,TICKET_FEE,ROYALTY_THEORY,SUBROYALTY_THEORY,MINTURNOVER,
	                            GUARANTEERATIO,NATUREDAY,BUSINESSDAYS,MOBILEPAY_AMOUNT,CASHPAY_AMOUNT,
	                            OTHERPAY_AMOUNT,DIFFERENT_AMOUNT,CORRECT_AMOUNT,ACCOUNT_TYPE,
	                            BIZPSPLITMONTH_STATE,RECORD_DATE,BIZPSPLITMONTH_DESC,
                                ACCREVENUE_AMOUNT,ACCROYALTY_PRICE,ACCSUBROYALTY_PRICE,
                                ACCTICKET_FEE,ACCROYALTY_THEORY,ACCSUBROYALTY_THEORY,
                                ACCMOBILEPAY_CORRECT,ACCCASHPAY_CORRECT,SMOKERATIO,
                                CIGARETTE_AMOUNT,ACCCIGARETTE_AMOUNT) 
                            VALUES (PLATFORM_DASHBOARD.SEQ_BIZPSPLITMONTH.NEXTVAL,
                                {0},{1},{2},{3},{4},'{5}','{6}','{7}','{8}',{9},{10},{11},
                                {12},{13},{14},{15},{16},{17},{18},{19},{20},
                                {21},{22},{23},{24},{25},{26},{27},{28},{29},1,SYSDATE,'{30}',
                                {31},{32},{33},{34},{35},{36},{37},{38},{39},{40},{41})"
                       , StatisticsMonth, CommonHelper.GetNumberIntoOra(ProjectDR["SHOPROYALTY_ID"]), TBDrs[0]["REGISTERCOMPACT_ID"], ProjectDR["BUSINESSPROJECT_ID"],
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["MERCHANTS_ID"]), SafeSqlText(BusinessProjectSplitTB.Compute("max(SERVERPART_ID)", Filter)), SafeSqlText(BusinessProjectSplitTB.Compute("max(SERVERPART_NAME)", Filter)),
                            SafeSqlText(TBDrs[0]["SERVERPARTSHOP_ID"]), SafeSqlText(TBDrs[0]["SERVERPARTSHOP_NAME"]), CommonHelper.GetNumberIntoOra(TBDrs[0]["BUSINESS_TYPE"]),
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["STARTDATE"]),
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["ENDDATE"]), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(REVENUE_AMOUNT)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(REVENUEDAILY_AMOUNT)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(DIFDAILY_REVENUE)", Filter)), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(ROYALTY_PRICE)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(SUBROYALTY_PRICE)", Filter)), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(TICKET_FEE)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(ROYALTY_THEORY)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(SUBROYALTY_THEORY)", Filter)),
                            CommonHelper.GetNumberIntoOra(MINTURNOVER), CommonHelper.GetNumberIntoOra(GUARANTEERATIO), CommonHelper.GetNumberIntoOra(NATUREDAY), CommonHelper.GetNumberIntoOra(BUSINESSDAYS),
                            MOBILEPAY_AMOUNT, CASHPAY_AMOUNT, OTHERPAY_AMOUNT, DIFFERENT_AMOUNT, CORRECT_AMOUNT, ProjectDR["ACCOUNT_TYPE"], SafeSqlText(BusinessProjectSplitTB.Compute("max(BUSINESSPROJECTSPLIT_DESC)", Filter)),
                            ACCREVENUE_AMOUNT, ACCROYALTY_PRICE, ACCSUBROYALTY_PRICE, ACCTICKET_FEE, ACCROYALTY_THEORY, ACCSUBROYALTY_THEORY, ACCMOBILEPAY_CORRECT, ACCCASHPAY_CORRECT, CommonHelper.GetNumberIntoOra(SMOKERATIO),
                            CommonHelper.GetNumberIntoOra(CIGARETTE_AMOUNT), CommonHelper.GetNumberIntoOra(ACCCIGARETTE_AMOUNT));
                    }
                    else
                    {
                        // The existing row is kept. Removing its id from DelTB stops it from being
                        // deactivated after the loop.
                        DataRow Bizpsplitmonthdr = BizpsplitmonthTB.Select(Filter)[0];
                        // The correction entered on this month's row is added to the carried
                        // total. For example, a carried total of 100 plus a mobile correction of
                        // 20 gives ACCMOBILEPAY_CORRECT 120.
                        DelTB.Remove(Bizpsplitmonthdr["BIZPSPLITMONTH_ID"].ToString());

                        // An empty correction is skipped, so a null value leaves the carried total
                        // as it is.
                        if (Bizpsplitmonthdr["MOBILEPAY_CORRECT"].ToString() != "")
                            ACCMOBILEPAY_CORRECT += Bizpsplitmonthdr["MOBILEPAY_CORRECT"].TryParseToDecimal();
                        if (Bizpsplitmonthdr["CASHPAY_CORRECT"].ToString() != "")
                            ACCCASHPAY_CORRECT += Bizpsplitmonthdr["CASHPAY_CORRECT"].TryParseToDecimal();

                        // Rewrites every computed column and sets the row back to state 1.
                        // STATISTICS_MONTH, the ids used for matching and the MOBILEPAY_CORRECT
                        // and CASHPAY_CORRECT entries are left unchanged.
                        strSql = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_BIZPSPLITMONTH 
                            SET 
                                REGISTERCOMPACT_ID = {1},MERCHANTS_ID = {2},
                                SERVERPART_ID = '{3}',SERVERPART_NAME = '{4}',
                                SERVERPARTSHOP_ID = '{5}',SERVERPARTSHOP_NAME = '{6}',
                                BUSINESS_TYPE = {7},STARTDATE = {8},ENDDATE = {9},
                                REVENUE_AMOUNT = {10},REVENUEDAILY_AMOUNT = {11},DIFDAILY_REVENUE = {12},
                                ROYALTY_PRICE = {13},SUBROYALTY_PRICE = {14},TICKET_FEE = {15},
                                ROYALTY_THEORY = {16},SUBROYALTY_THEORY = {17},
                                BUSINESSDAYS = {18},BIZPSPLITMONTH_DESC = '{19}',
                                MOBILEPAY_AMOUNT = {20},CASHPAY_AMOUNT = {21},OTHERPAY_AMOUNT = {22},
                                DIFFERENT_AMOUNT = {23},CORRECT_AMOUNT = {24},
                                MINTURNOVER = {25},GUARANTEERATIO = {26},NATUREDAY = {27},
                                ACCREVENUE_AMOUNT = {28},ACCROYALTY_PRICE = {29},ACCSUBROYALTY_PRICE = {30},
                                ACCTICKET_FEE = {31},ACCROYALTY_THEORY = {32},ACCSUBROYALTY_THEORY = {33},
                                ACCMOBILEPAY_CORRECT = {34},ACCCASHPAY_CORRECT = {35},
                                SMOKERATIO = {36},CIGARETTE_AMOUNT = {37},ACCCIGARETTE_AMOUNT = {38},
                                BIZPSPLITMONTH_STATE = 1,RECORD_DATE = SYSDATE 
                            WHERE 
                                BIZPSPLITMONTH_ID = {0}"
                        , Bizpsplitmonthdr["BIZPSPLITMONTH_ID"], TBDrs[0]["REGISTERCOMPACT_ID"],
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["MERCHANTS_ID"]), SafeSqlText(BusinessProjectSplitTB.Compute("max(SERVERPART_ID)", Filter)), SafeSqlText(BusinessProjectSplitTB.Compute("max(SERVERPART_NAME)", Filter)),
                            SafeSqlText(TBDrs[0]["SERVERPARTSHOP_ID"]), SafeSqlText(TBDrs[0]["SERVERPARTSHOP_NAME"]), CommonHelper.GetNumberIntoOra(TBDrs[0]["BUSINESS_TYPE"]),
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["STARTDATE"]),
                            CommonHelper.GetNumberIntoOra(TBDrs[0]["ENDDATE"]), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(REVENUE_AMOUNT)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(REVENUEDAILY_AMOUNT)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(DIFDAILY_REVENUE)", Filter)), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(ROYALTY_PRICE)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(SUBROYALTY_PRICE)", Filter)), CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(TICKET_FEE)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(ROYALTY_THEORY)", Filter)),
                            CommonHelper.GetNumberIntoOra(BusinessProjectSplitTB.Compute("sum(SUBROYALTY_THEORY)", Filter)), CommonHelper.GetNumberIntoOra(BUSINESSDAYS), SafeSqlText(BusinessProjectSplitTB.Compute("max(BUSINESSPROJECTSPLIT_DESC)", Filter)),
                            MOBILEPAY_AMOUNT, CASHPAY_AMOUNT, OTHERPAY_AMOUNT, DIFFERENT_AMOUNT, CORRECT_AMOUNT,
                            CommonHelper.GetNumberIntoOra(MINTURNOVER), CommonHelper.GetNumberIntoOra(GUARANTEERATIO), CommonHelper.GetNumberIntoOra(NATUREDAY),
                            ACCREVENUE_AMOUNT, ACCROYALTY_PRICE, ACCSUBROYALTY_PRICE, ACCTICKET_FEE, ACCROYALTY_THEORY, ACCSUBROYALTY_THEORY, ACCMOBILEPAY_CORRECT, ACCCASHPAY_CORRECT, CommonHelper.GetNumberIntoOra(SMOKERATIO),
                            CommonHelper.GetNumberIntoOra(CIGARETTE_AMOUNT), CommonHelper.GetNumberIntoOra(ACCCIGARETTE_AMOUNT));

                    }
                    // strSql now holds either the INSERT or the UPDATE built above, and exactly
                    // one statement runs per group.
                    TotalCount += new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteNonQuery(strSql);
                }

                // Ids still in DelTB belong to active month rows that no current group matched.
                if (DelTB.Count > 0)
                {
                    // GetInString builds the condition on BIZPSPLITMONTH_ID from the leftover ids.
                    strSql = "UPDATE PLATFORM_DASHBOARD.T_BIZPSPLITMONTH SET BIZPSPLITMONTH_STATE = 0 WHERE BIZPSPLITMONTH_STATE = 1 AND "
                        + HZQR.Common.Common.Common.GetInString("BIZPSPLITMONTH_ID", DelTB);
                    TotalCount += new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteNonQuery(strSql);
                }
            }
            else
            {
                // IN is used here, so a comma-separated StatisticsMonth deactivates rows for each
                // listed month.
                strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A WHERE BIZPSPLITMONTH_STATE = 1 AND A.STATISTICS_MONTH IN (" + StatisticsMonth + ")" + Where;
                foreach (DataRow dr in new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql).Rows)
                {
                    // Rows are deactivated one at a time, and each statement's affected count is
                    // added to TotalCount.
                    strSql = "UPDATE PLATFORM_DASHBOARD.T_BIZPSPLITMONTH SET BIZPSPLITMONTH_STATE = 0 WHERE BIZPSPLITMONTH_ID = " + dr["BIZPSPLITMONTH_ID"]?.ToString();
                    TotalCount += new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteNonQuery(strSql);
                }
            }

            // The log file name carries the current day and the method name, so each day's runs
            // are written to their own log.
            LogUtil.WriteLog(null, "【固化月度应收拆分数据】" + StatisticsMonth + "：本次记录" + TotalCount.ToString() + "条", DateTime.Now.ToString("yyyyMMdd") + "_SolidMonthProjectSplit");
        }

        /// <summary>
        /// Keeps only digits and commas, for values spliced unquoted into SQL. For example, "12,
        /// 34;x" becomes "12,34". Null stays null.
        /// </summary>
        private static string SafeSqlIdList(string value)
        {
            if (value == null)
                return null;
            // The result can be empty when the input has no digits or commas.
            return new string(value.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }

        /// <summary>
        /// Prepares a value for use inside a single-quoted SQL literal. A null value yields null,
        /// which string.Format writes as empty text.
        /// </summary>
        private static string SafeSqlText(object value)
        {
            // Doubling each quote keeps the literal intact. For example, it's becomes it''s.
            return value?.ToString().Replace("'", "''");
        }
    }
}
