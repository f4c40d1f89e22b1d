/*
 * Builds dashboard statistics for leasing contracts, payment records and shop revenue by running
 * Oracle SQL through the storage business classes and then aggregating the returned DataTables in
 * memory with Compute, Select and DefaultView filters. Each public method stands alone: it cleans
 * any comma-separated ID list with GetSafeIdList, optionally builds an EXISTS subquery that ties
 * rows to the given shops, runs one or more queries on the caller's transaction, and fills a
 * result model. GetProjectShopIncome calls GetByDate twice, once for the statistics date and once
 * for the comparison date, and merges both tables into a three-level tree of region type, service
 * area and shop. Amounts read from the payment table are divided by 10000 in SQL before any
 * further arithmetic, so every sum, difference and percentage below works on those scaled values.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 项目统计分析
    /// </summary>
    public class ProjectSummaryHelper
    {
        /// <summary>
        /// 项目情况统计
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopIds">服务区商铺ID集合（为空时查询全部）</param>
        /// <param name="ProvinceCode">省份编码</param>
        /// <returns></returns>
        public static ProjectSummaryModel GetProjectSummaryInfo(Transaction transaction, string ServerpartShopIds, int? ProvinceCode)
        {
            // The cleaned list is spliced straight into the SQL text below, so it must hold only
            // digits and commas; null or blank input stays as it is and means no shop filter at
            // all.
            ServerpartShopIds = GetSafeIdList(ServerpartShopIds);
            ProjectSummaryModel result = new ProjectSummaryModel();
            // Filter holds the SQL fragment appended to each query; when no shop IDs are given it
            // is never reassigned, so the later queries carry whatever this step leaves in it,
            // including the compact-type condition.
            string Filter = "";
            // A null compact type leaves the contract query unfiltered by type; an empty string
            // means no type is allowed; any other value is placed inside IN (...) exactly as
            // returned.
            string COMPACT_TYPE = REGISTERCOMPACTHelper.GetCompactType(transaction, ProvinceCode);
            if (COMPACT_TYPE != null)
            {
                if (COMPACT_TYPE != "")
                {
                    Filter = " AND COMPACT_TYPE IN (" + COMPACT_TYPE + ")";
                }
                else
                {
                    // The always-false condition makes the contract query return no rows, so every
                    // contract count and amount computed from dt1 comes out zero or empty.
                    Filter = " AND 1 = 2";
                }
            }

            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // When shop IDs are given this assignment replaces the compact-type condition set
                // above rather than adding to it. Wrapping both sides in commas makes the LIKE
                // match whole IDs only, e.g. shop 12 matches ',3,12,' but not ',112,'.
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT C,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND C.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // The {0}000 placeholder with argument 1 renders as COMPACT_STATE = 1000. Each result
            // row is one contract joined with one of its sub records, and OPERATE_DATE is the
            // four-digit start year as text, used below to pick this year's contracts.
            string strSql = string.Format(@"SELECT 
                    A.COMPACT_AMOUNT,A.REGISTERCOMPACT_ID,A.SECONDPART_ID,
                    B.BUSINESS_TYPE,TO_CHAR(A.COMPACT_STARTDATE,'YYYY') AS OPERATE_DATE 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB B 
                WHERE 
                    A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND A.COMPACT_STATE = {0}000{1}", 1, Filter);
            DataTable dt1 = new REGISTERCOMPACT(transaction).ExecuteDataTable(strSql);
            // Totals and the row count run over every joined row of dt1 and are taken before any
            // view filter is set.
            result.Contract_Amount = dt1.Compute("sum(COMPACT_AMOUNT)", "").TryParseToDecimal();
            result.Contract_SignCount = dt1.Rows.Count;
            // This view filter stays on dt1 until it is reassigned before the per-business-type
            // counts; ToTable(true, ...) then keeps one row per distinct non-null SECONDPART_ID,
            // giving the number of distinct signing parties.
            dt1.DefaultView.RowFilter = "SECONDPART_ID is not null";
            result.Contractor_Count = dt1.DefaultView.ToTable(true, new string[] { "SECONDPART_ID" }).Rows.Count;   //签约客户数量
            // The year is quoted because OPERATE_DATE is a text column; only contracts whose start
            // year equals the current year are counted and summed here.
            result.NewlyContract_Count = dt1.Select("OPERATE_DATE = '" + DateTime.Now.Year + "'").Length;//年度新增合同数量
            result.NewlyContract_Amount = dt1.Compute("sum(COMPACT_AMOUNT)", "OPERATE_DATE = '" + DateTime.Now.Year + "'").TryParseToDecimal();  //年度新增合同金额

            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // In the next query B is the contract-project link table, so this condition
                // requires the linked project to be valid and to list one of the given shops.
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE D.PROJECT_VALID > 0 AND B.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // Sums this year's expected fee for contracts started this year whose royalty periods
            // end within the current calendar year; NVL takes RENTFEE when set, otherwise the
            // guarantee, e.g. MINTURNOVER 500000 with GUARANTEERATIO 10 gives 50000.
            strSql = string.Format(@"SELECT 
                    SUM(NVL(C.RENTFEE,C.MINTURNOVER * C.GUARANTEERATIO / 100)) AS EXPENSE_AMOUNT 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                    CONTRACT_STORAGE.T_RTBUSINESSPROJECT B,
                    CONTRACT_STORAGE.T_SHOPROYALTY C 
                WHERE 
                    A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                    A.COMPACT_STARTDATE >= TRUNC(SYSDATE,'YYYY') AND 
                    C.ENDDATE >= TRUNC(SYSDATE,'YYYY') AND 
                    C.ENDDATE < TRUNC(ADD_MONTHS(SYSDATE,12),'YYYY') AND 
                    A.COMPACT_STATE = {0}000{1}", 1, Filter);
            DataTable dt2 = new PAYMENTCONFIRM(transaction).ExecuteDataTable(strSql);
            // An aggregate query without GROUP BY returns exactly one row, so Rows[0] exists even
            // when nothing matches; the single value is then NULL and is passed to
            // TryParseToDecimal.
            result.NewlyAccount_Amount = dt2.Rows[0][0].TryParseToDecimal();  //年度新增入账金额

            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // In the arrears query B is the business project itself, so the shop list is
                // matched directly against its own SERVERPARTSHOP_ID column.
                Filter = @" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // Returns one row per merchant, project and business type with a nonzero balance dated
            // up to today; ACCOUNT_DATE is compared as an unquoted yyyyMMdd number, and MIN keeps
            // the oldest open date, which decides the age bucket further down.
            strSql = string.Format(@"SELECT 
                    MIN(A.ACCOUNT_DATE) AS ACCOUNT_DATE,
                    SUM(A.CURRENTBALANCE / 10000) AS CURRENTBALANCE,
                    A.MERCHANTS_ID,A.BUSINESSPROJECT_ID,B.BUSINESS_TYPE 
                FROM 
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM A,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND A.MERCHANTS_ID IS NOT NULL AND 
                    A.PAYMENTCONFIRM_VALID = 1 AND A.CURRENTBALANCE <> 0 AND 
                    A.ACCOUNT_TYPE <> 9000 AND B.PROJECT_VALID > 0 AND A.ACCOUNT_DATE <= {0}{1} 
                GROUP BY 
                    A.MERCHANTS_ID,A.BUSINESSPROJECT_ID,B.BUSINESS_TYPE", DateTime.Now.ToString("yyyyMMdd"), Filter);
            DataTable dt = new PAYMENTCONFIRM(transaction).ExecuteDataTable(strSql);
            // No RowFilter has been set on dt yet, so these distinct counts and the sum cover all
            // arrears rows.
            result.ArrearageMerchant_Count = dt.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            result.ArrearageContract_Count = dt.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            result.Arrearage_Amount = dt.Compute("sum(CURRENTBALANCE)", "").TryParseToDecimal();   //欠费总金额

            // The two business-type summaries repeat identical steps with only the type code
            // changed; rows of any other business type count toward the overall totals above but
            // toward neither summary.
            result.BusinessTypeSummaryList = new List<BusinessTypeSummaryModel>();
            BusinessTypeSummaryModel bModel1 = new BusinessTypeSummaryModel();
            bModel1.BusinessType = 1000;   //经营模式为业主自营
            bModel1.Contract_Amount = dt1.Compute("sum(COMPACT_AMOUNT)", "BUSINESS_TYPE = 1000").TryParseToDecimal();   //合同金额
            bModel1.Contract_SignCount = dt1.Select("BUSINESS_TYPE = 1000").Length;   //合同数量
            // Reassigning RowFilter replaces the earlier non-null SECONDPART_ID condition, so
            // within type 1000 a null SECONDPART_ID forms its own distinct row in the count.
            dt1.DefaultView.RowFilter = "BUSINESS_TYPE = 1000";
            bModel1.Contractor_Count = dt1.DefaultView.ToTable(true, new string[] { "SECONDPART_ID" }).Rows.Count; //签约客户数量
            // Compute uses its own filter argument and ignores the view, so this RowFilter affects
            // only the two distinct counts that follow.
            dt.DefaultView.RowFilter = "BUSINESS_TYPE = 1000";
            bModel1.ArrearageMerchant_Count = dt.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            bModel1.ArrearageContract_Count = dt.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            bModel1.Arrearage_Amount = dt.Compute("sum(CURRENTBALANCE)", "BUSINESS_TYPE = 1000").TryParseToDecimal();   //欠费金额
            result.BusinessTypeSummaryList.Add(bModel1);

            // Same steps as the type 1000 summary, with every filter switched to type 2000.
            BusinessTypeSummaryModel bModel2 = new BusinessTypeSummaryModel();
            bModel2.BusinessType = 2000;   //经营模式为合作分成
            bModel2.Contract_Amount = dt1.Compute("sum(COMPACT_AMOUNT)", "BUSINESS_TYPE = 2000").TryParseToDecimal();   //合同金额
            bModel2.Contract_SignCount = dt1.Select("BUSINESS_TYPE = 2000").Length;   //合同数量
            // As with type 1000, no non-null condition is applied to SECONDPART_ID here.
            dt1.DefaultView.RowFilter = "BUSINESS_TYPE = 2000";
            bModel2.Contractor_Count = dt1.DefaultView.ToTable(true, new string[] { "SECONDPART_ID" }).Rows.Count; //签约客户数量
            dt.DefaultView.RowFilter = "BUSINESS_TYPE = 2000";
            bModel2.ArrearageMerchant_Count = dt.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            bModel2.ArrearageContract_Count = dt.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            bModel2.Arrearage_Amount = dt.Compute("sum(CURRENTBALANCE)", "BUSINESS_TYPE = 2000").TryParseToDecimal();   //欠费金额
            result.BusinessTypeSummaryList.Add(bModel2);

            // Aging buckets are taken from the whole arrears table: each RowFilter assignment
            // discards the business-type filter left over from the summaries.
            result.ArrearageList = new List<ProjectArrearageModel>();
            ProjectArrearageModel pdModel = new ProjectArrearageModel();
            // Rows whose oldest open date is on or after the date three months back, rendered as
            // yyyyMMdd and compared numerically, fall in the first bucket.
            dt.DefaultView.RowFilter = "ACCOUNT_DATE >= " + DateTime.Now.AddMonths(-3).ToString("yyyyMMdd");    //欠费不足3个月
            // ToTable copies only the visible rows into a new table whose own view is unfiltered,
            // so the distinct counts and the sum on dtTemp cover exactly this bucket.
            DataTable dtTemp = dt.DefaultView.ToTable();
            pdModel.Overdue_Situation = "3个月内";   //欠费情形
            pdModel.ArrearageMerchant_Count = dtTemp.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            pdModel.ArrearageContract_Count = dtTemp.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            pdModel.Arrearage_Amount = dtTemp.Compute("sum(CURRENTBALANCE)", "").TryParseToDecimal();   //欠费金额
            result.ArrearageList.Add(pdModel);

            pdModel = new ProjectArrearageModel();
            // The middle bucket takes oldest open dates strictly after six months back and
            // strictly before three months back, both rendered as yyyyMMdd.
            dt.DefaultView.RowFilter = "ACCOUNT_DATE > " + DateTime.Now.AddMonths(-6).ToString("yyyyMMdd") + " and ACCOUNT_DATE < " + DateTime.Now.AddMonths(-3).ToString("yyyyMMdd");    //欠费3-6个月
            dtTemp = dt.DefaultView.ToTable();
            pdModel.Overdue_Situation = "3-6个月";   //欠费情形
            pdModel.ArrearageMerchant_Count = dtTemp.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            pdModel.ArrearageContract_Count = dtTemp.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            pdModel.Arrearage_Amount = dtTemp.Compute("sum(CURRENTBALANCE)", "").TryParseToDecimal();   //欠费金额
            result.ArrearageList.Add(pdModel);

            pdModel = new ProjectArrearageModel();
            // Oldest open dates on or before the six-months-back date land in the last bucket.
            dt.DefaultView.RowFilter = "ACCOUNT_DATE <= " + DateTime.Now.AddMonths(-6).ToString("yyyyMMdd");    //欠费超过6个月
            dtTemp = dt.DefaultView.ToTable();
            pdModel.Overdue_Situation = "≥6个月";   //欠费情形
            pdModel.ArrearageMerchant_Count = dtTemp.DefaultView.ToTable(true, "MERCHANTS_ID").Rows.Count;   //欠费商户数量
            pdModel.ArrearageContract_Count = dtTemp.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows.Count; //欠费合同数量
            pdModel.Arrearage_Amount = dtTemp.Compute("sum(CURRENTBALANCE)", "").TryParseToDecimal();   //欠费金额
            result.ArrearageList.Add(pdModel);

            // The result always holds two business-type entries and three aging entries in fixed
            // order, even when their counts are zero.
            return result;
        }

        /// <summary>
        /// 获取合同到期情况
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopIds">服务区商铺ID集合（为空时查询全部）</param>
        /// <returns></returns>
        public static ContractExpiredModel GetContractExpiredInfo(Transaction transaction, string ServerpartShopIds)
        {
            // Shop IDs are cleaned the same way as in the summary method before being spliced into
            // SQL.
            ServerpartShopIds = GetSafeIdList(ServerpartShopIds);
            // Multiplier that turns a paid-to-due ratio into a percentage.
            int TrueValue = 100;

            ContractExpiredModel result = new ContractExpiredModel();
            // Starting the amounts at zero keeps the total defined when the query returns only one
            // of the two date groups, or none.
            result.Expired_Amount = 0;  //到期金额
            result.UnExpired_Amount = 0;    //未到期金额
            result.Expired_HalfYearCount = 0;   //半年内到期合同数量
            string Filter = "";
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // Here A is the payment table, so its project must be valid and must list one of
                // the given shops.
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE D.PROJECT_VALID > 0 AND A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // Group 0 holds charges dated up to today and group 1 those after today up to the last
            // day of the current year; that bound is built as the year followed by 12 and 31,
            // giving yyyy1231, and compared as a number.
            string strSql = string.Format(@"SELECT 
                    CASE WHEN ACCOUNT_DATE <= {0} THEN 0 ELSE 1 END,
                    SUM(ACCOUNT_AMOUNT / 10000) AS ACCOUNT_AMOUNT,
                    SUM(A.ACTUAL_PAYMENT / 10000) AS ACTUAL_PAYMENT 
                FROM 
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                WHERE 
                    A.ACCOUNT_TYPE NOT IN (9000) AND MERCHANTS_ID IS NOT NULL AND 
                    A.PAYMENTCONFIRM_VALID = {2} AND A.ACCOUNT_DATE <= {1}{3} 
                GROUP BY 
                    CASE WHEN ACCOUNT_DATE <= {0} THEN 0 ELSE 1 END", DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.Year + "" + 12 + "" + 31, 1, Filter);
            // At most two rows come back, one per CASE value; the text of the first column decides
            // which fields a row fills.
            foreach (DataRow row in new REGISTERCOMPACT(transaction).ExecuteDataTable(strSql).Rows)
            {
                if (row[0].ToString() == "0")
                {
                    result.Expired_Amount = row[1].TryParseToDecimal(); //到期金额
                    result.Paid_Amount = row[2].TryParseToDecimal();    //已缴费金额
                    // UnPaid_Amount is computed only when the due group is present; otherwise it
                    // keeps its default value.
                    result.UnPaid_Amount = result.Expired_Amount - result.Paid_Amount;  //未缴费金额
                }
                else
                {
                    result.UnExpired_Amount = row[1].TryParseToDecimal();
                }
            }

            // Total covers everything charged up to the end of the current year, due or not.
            result.Total_Amount = result.Expired_Amount + result.UnExpired_Amount;  //截至当前年度应收金额
            // Paid_Amount is set only from the due group, so when only future charges exist the
            // percentage is skipped. Example: 150 paid of 200 due gives 75.
            if (result.Total_Amount != 0 && result.Paid_Amount != null)
            {
                result.Complete_Degree = ((double)((result.Paid_Amount / result.Expired_Amount) * TrueValue).Value).Round(2); //收缴完成度
            }

            result.ContractHalfYearListExpired = new List<ContractHalfYearExpiredModel>();
            // For the expiry count the shop filter reaches shops through the contract-project link
            // table and also requires a valid project.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT C,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND C.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        D.PROJECT_VALID > 0 AND E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // Only contracts with COMPACT_STATE 1000 ending after today and within six months are
            // counted; bucket 1 ends before one month from today, bucket 2 after one month and by
            // three months, and every other end date in range falls into bucket 3.
            strSql = string.Format(@"SELECT 
                    CASE WHEN COMPACT_ENDDATE < ADD_MONTHS(TRUNC(SYSDATE),1) THEN 1 
                        WHEN COMPACT_ENDDATE > ADD_MONTHS(TRUNC(SYSDATE),1) AND 
                            COMPACT_ENDDATE <= ADD_MONTHS(TRUNC(SYSDATE),3) THEN 2 
                        ELSE 3 END AS EXPIRED_SITUATION,
                    COUNT(REGISTERCOMPACT_ID) 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A 
                WHERE 
                    COMPACT_STATE = {0}000 AND COMPACT_ENDDATE > TRUNC(SYSDATE) AND 
                    COMPACT_ENDDATE <= ADD_MONTHS(TRUNC(SYSDATE),6){1} 
                GROUP BY 
                    CASE WHEN COMPACT_ENDDATE < ADD_MONTHS(TRUNC(SYSDATE),1) THEN 1 
                        WHEN COMPACT_ENDDATE > ADD_MONTHS(TRUNC(SYSDATE),1) AND 
                            COMPACT_ENDDATE <= ADD_MONTHS(TRUNC(SYSDATE),3) THEN 2 ELSE 3 END", 1, Filter);
            // Sorting by EXPIRED_SITUATION lists the buckets in order 1, 2, 3; a bucket with no
            // contracts is absent from the list rather than shown with zero.
            foreach (DataRow row in new REGISTERCOMPACT(transaction).ExecuteDataTable(strSql).Select("", "EXPIRED_SITUATION"))
            {
                ContractHalfYearExpiredModel cModel = new ContractHalfYearExpiredModel();
                switch (row["EXPIRED_SITUATION"].ToString())
                {
                    case "1":
                        cModel.Expired_Situation = "1个月内到期";
                        break;
                    case "2":
                        cModel.Expired_Situation = "1-3个月内到期";
                        break;
                    case "3":
                        cModel.Expired_Situation = "3-6个月内到期";
                        break;
                }
                // Each bucket count is added to the six-month total, so that total equals the sum
                // of the listed buckets.
                cModel.Expired_Count = row[1].TryParseToInt();
                result.Expired_HalfYearCount += cModel.Expired_Count;
                result.ContractHalfYearListExpired.Add(cModel);
            }

            return result;
        }

        /// <summary>
        /// 年度合同额收缴情况与未缴费情况
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopIds">服务区商铺ID集合（为空时查询全部）</param>
        /// <returns></returns>
        public static ProjectCompleteModel GetProjectYearlyArrearageList(Transaction transaction, string ServerpartShopIds)
        {
            // Shop IDs are cleaned before being spliced into SQL, as in the other methods.
            ServerpartShopIds = GetSafeIdList(ServerpartShopIds);
            int TrueValue = 100;

            ProjectCompleteModel result = new ProjectCompleteModel();
            result.ProjectMonthlyCompleteList = new List<ProjectMonthlyCompleteModel>();
            result.ProjectCompleteDetailList = new List<ProjectCompleteDetailModel>();
            // Dictionary entries for ACCOUNT_TYPE supply each type's code in value and its display
            // name in label; both loops below walk this list in its given order.
            List<CommonModel> AccountTypeList = CoreDictionaryHelper.GetFieldEnumByField(transaction, "ACCOUNT_TYPE", "", "", 340000);
            string Filter = "";
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // A is the payment table, so the filter requires its project to be valid and to
                // list one of the shops.
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE D.PROJECT_VALID > 0 AND A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // One row per year, account type and account name for years up to the current one;
            // EXPIRED_AMOUNT sums charges dated up to today and UNEXPIRED_AMOUNT those after, so a
            // group with no charges on one side gets NULL there.
            string strSql = string.Format(@"SELECT 
                    SUBSTR(MANAGEMONTH,1,4) AS MANAGEYEAR,ACCOUNT_TYPE,ACCOUNT_NAME,
                    SUM(CASE WHEN ACCOUNT_DATE <= TO_CHAR(SYSDATE,'YYYYMMDD') THEN ACCOUNT_AMOUNT / 10000 END) AS EXPIRED_AMOUNT,
                    SUM(CASE WHEN ACCOUNT_DATE > TO_CHAR(SYSDATE,'YYYYMMDD') THEN ACCOUNT_AMOUNT / 10000 END) AS UNEXPIRED_AMOUNT,
                    SUM(ACCOUNT_AMOUNT / 10000) AS ACCOUNT_AMOUNT,
                    SUM(ACTUAL_PAYMENT / 10000) AS ACTUAL_PAYMENT 
                FROM 
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                WHERE 
                    PAYMENTCONFIRM_VALID = 1 AND ACCOUNT_TYPE <> 9000 AND 
                    MERCHANTS_ID IS NOT NULL AND SUBSTR(MANAGEMONTH,1,4) <= {0}{1} 
                GROUP BY 
                    SUBSTR(MANAGEMONTH,1,4),ACCOUNT_TYPE,ACCOUNT_NAME",DateTime.Now.Year,Filter);
            DataTable dt = new PAYMENTCONFIRM(transaction).ExecuteDataTable(strSql);
            // Distinct years are walked newest first; MANAGEYEAR is a four-character string, so
            // text order matches numeric order.
            foreach (DataRow yearRow in dt.DefaultView.ToTable(true,"MANAGEYEAR").Select("","MANAGEYEAR desc"))
            {
                ProjectMonthlyCompleteModel pmcModel = new ProjectMonthlyCompleteModel();
                pmcModel.Business_Year = yearRow["MANAGEYEAR"].TryParseToInt();
                pmcModel.Account_Amount = 0;
                pmcModel.Payment_Amount = 0;
                pmcModel.ProjectCompleteDetailList = new List<ProjectCompleteDetailModel>();
                foreach (CommonModel item in AccountTypeList)
                {
                    string val = item.value;
                    if (val == "1100" || val == "1200" || val == "1300" || val == "8000" || val == "9000") //只展示自营及分成类数据
                    {
                        continue;
                    }
                    ProjectCompleteDetailModel pcModel = new ProjectCompleteDetailModel();
                    pcModel.Account_Type = item.value.TryParseToInt(0);
                    pcModel.Account_Name = item.label;
                    // Rows are grouped by name as well as type, so if one type code appears under
                    // two names only the first matching row is used for that year.
                    if (dt.Select("MANAGEYEAR = " + yearRow[0] + " and ACCOUNT_TYPE = " + item.value).Length > 0)
                    {
                        DataRow accountRow = dt.Select("MANAGEYEAR = " + yearRow[0] + " and ACCOUNT_TYPE = " + item.value)[0];
                        pcModel.Account_Amount = accountRow["ACCOUNT_AMOUNT"].TryParseToDecimal();
                        pcModel.Payment_Amount = accountRow["ACTUAL_PAYMENT"].TryParseToDecimal();
                        // Example: 30 paid of 40 charged gives 75.00; a zero charged amount, like
                        // a type with no row this year, is reported as 100.
                        if (pcModel.Account_Amount != 0)
                        {
                            pcModel.Complete_Degree = ((double)((pcModel.Payment_Amount / pcModel.Account_Amount) * TrueValue).Value).Round(2); //收缴完成度
                        }
                        else
                        {
                            pcModel.Complete_Degree = TrueValue;
                        }
                        // Only types with a row add to the year totals, and skipped type codes
                        // never contribute.
                        pmcModel.Account_Amount += pcModel.Account_Amount;
                        pmcModel.Payment_Amount += pcModel.Payment_Amount;
                    }
                    else
                    {
                        pcModel.Complete_Degree = TrueValue;
                    }
                    pmcModel.ProjectCompleteDetailList.Add(pcModel);
                }

                // Example: 40 charged and 30 paid leave 10 unpaid for the year.
                pmcModel.Unpaid_Amount = pmcModel.Account_Amount - pmcModel.Payment_Amount; //增加总额的未缴费金额
                if (pmcModel.Account_Amount != 0)
                {
                    pmcModel.Complete_Degree = ((double)((pmcModel.Payment_Amount / pmcModel.Account_Amount) * TrueValue).Value).Round(2); //增加总额的收缴完成度
                }
                else
                {
                    pmcModel.Complete_Degree = TrueValue;
                }
                result.ProjectMonthlyCompleteList.Add(pmcModel);
            }
            // Both properties refer to the same list object, so a change made through one is
            // visible through the other.
            result.ProjectMonthlyUnpaidList = result.ProjectMonthlyCompleteList;

            // The second list totals each account type across all returned years, applying the
            // same skip list and zero-amount rule as the yearly loop.
            foreach (CommonModel item in AccountTypeList)
            {
                string val = item.value;
                if (val == "1100" || val == "1200" || val == "1300" || val == "8000" || val == "9000") //只展示自营及分成类数据
                {
                    continue;
                }
                ProjectCompleteDetailModel pcModel = new ProjectCompleteDetailModel();
                pcModel.Account_Type = item.value.TryParseToInt(0);
                // The yearly detail above uses the dictionary label, while this list looks the
                // name up again by type code.
                pcModel.Account_Name = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", item.value, transaction, ',');
                pcModel.Account_Amount = dt.Compute("sum(ACCOUNT_AMOUNT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                pcModel.Payment_Amount = dt.Compute("sum(ACTUAL_PAYMENT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                if (pcModel.Account_Amount != 0)
                {
                    pcModel.Complete_Degree = ((double)((pcModel.Payment_Amount / pcModel.Account_Amount) * TrueValue).Value).Round(2); //收缴完成度
                }
                else
                {
                    pcModel.Complete_Degree = TrueValue;
                }
                // The due and not-yet-due parts split the same charges by ACCOUNT_DATE relative to
                // today.
                pcModel.Expired_Amount = dt.Compute("sum(EXPIRED_AMOUNT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                pcModel.UnExpired_Amount = dt.Compute("sum(UNEXPIRED_AMOUNT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                result.ProjectCompleteDetailList.Add(pcModel);
            }
            return result;
        }

        /// <summary>
        /// 年度合同额收缴情况与未缴费情况
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopIds">服务区商铺ID集合（为空时查询全部）</param>
        /// <returns></returns>
        public static ProjectCompleteModel GetProjectMonthlyArrearageList(Transaction transaction, int? StatisticsYear, string ServerpartShopIds)
        {
            // Follows the same flow as the yearly method, but over the months of a single year.
            ServerpartShopIds = GetSafeIdList(ServerpartShopIds);
            int TrueValue = 100;

            ProjectCompleteModel result = new ProjectCompleteModel();
            result.ProjectMonthlyCompleteList = new List<ProjectMonthlyCompleteModel>();
            result.ProjectCompleteDetailList = new List<ProjectCompleteDetailModel>();
            // A missing year defaults to the current calendar year.
            if (!StatisticsYear.HasValue)
            {
                StatisticsYear = DateTime.Now.Year;
            }
            List<CommonModel> AccountTypeList = CoreDictionaryHelper.GetFieldEnumByField(transaction, "ACCOUNT_TYPE", "", "", 340000);
            string Filter = "";
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                Filter = @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT D,HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE D.PROJECT_VALID > 0 AND A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        ',' || D.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                        E.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + "))";
            }

            // One row per month, account type and account name in the chosen year; MANAGEMONTH
            // starts with the four-digit year, which is what SUBSTR(...,1,4) compares.
            string strSql = string.Format(@"SELECT 
                    MANAGEMONTH,ACCOUNT_TYPE,ACCOUNT_NAME,
                    SUM(ACCOUNT_AMOUNT / 10000) AS ACCOUNT_AMOUNT,
                    SUM(ACTUAL_PAYMENT / 10000) AS ACTUAL_PAYMENT 
                FROM 
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                WHERE 
                    PAYMENTCONFIRM_VALID = 1 AND ACCOUNT_TYPE <> 9000 AND 
                    MERCHANTS_ID IS NOT NULL AND SUBSTR(MANAGEMONTH,1,4) = {0}{1} 
                GROUP BY 
                    MANAGEMONTH,ACCOUNT_TYPE,ACCOUNT_NAME", StatisticsYear,Filter);
            DataTable dt = new PAYMENTCONFIRM(transaction).ExecuteDataTable(strSql);
            // Distinct months are walked in ascending text order, which is calendar order for
            // values of equal length.
            foreach (DataRow monthRow in dt.DefaultView.ToTable(true, "MANAGEMONTH").Select("", "MANAGEMONTH"))
            {
                ProjectMonthlyCompleteModel pmcModel = new ProjectMonthlyCompleteModel();
                // The month text is stored as an integer in Business_Month.
                pmcModel.Business_Month = monthRow["MANAGEMONTH"].TryParseToInt();
                pmcModel.Account_Amount = 0;
                pmcModel.Payment_Amount = 0;
                pmcModel.ProjectCompleteDetailList = new List<ProjectCompleteDetailModel>();
                foreach (CommonModel item in AccountTypeList)
                {
                    string val = item.value;
                    if (val == "1100" || val == "1200" || val == "1300" || val == "8000" || val == "9000") //只展示自营及分成类数据
                    {
                        continue;
                    }
                    ProjectCompleteDetailModel pcModel = new ProjectCompleteDetailModel();
                    pcModel.Account_Type = item.value.TryParseToInt(0);
                    pcModel.Account_Name = item.label;
                    // Same first-row rule as the yearly loop; a type with no row in this month
                    // keeps empty amounts and gets 100.
                    if (dt.Select("MANAGEMONTH = " + monthRow[0] + " and ACCOUNT_TYPE = " + item.value).Length > 0)
                    {
                        DataRow accountRow = dt.Select("MANAGEMONTH = " + monthRow[0] + " and ACCOUNT_TYPE = " + item.value)[0];
                        pcModel.Account_Amount = accountRow["ACCOUNT_AMOUNT"].TryParseToDecimal();
                        pcModel.Payment_Amount = accountRow["ACTUAL_PAYMENT"].TryParseToDecimal();
                        if (pcModel.Account_Amount != 0)
                        {
                            pcModel.Complete_Degree = ((double)((pcModel.Payment_Amount / pcModel.Account_Amount) * TrueValue).Value).Round(2); //收缴完成度
                        }
                        else
                        {
                            pcModel.Complete_Degree = TrueValue;
                        }
                        pmcModel.Account_Amount += pcModel.Account_Amount;
                        pmcModel.Payment_Amount += pcModel.Payment_Amount;
                    }
                    else
                    {
                        pcModel.Complete_Degree = TrueValue;
                    }
                    pmcModel.ProjectCompleteDetailList.Add(pcModel);
                }

                // Unpaid and completion for the month follow the same arithmetic as for a year,
                // e.g. 40 charged and 30 paid give 10 unpaid and 75.00.
                pmcModel.Unpaid_Amount = pmcModel.Account_Amount - pmcModel.Payment_Amount; //增加总额的未缴费金额
                if (pmcModel.Account_Amount != 0)
                {
                    pmcModel.Complete_Degree = ((double)((pmcModel.Payment_Amount / pmcModel.Account_Amount) * TrueValue).Value).Round(2); //增加总额的收缴完成度
                }
                else
                {
                    pmcModel.Complete_Degree = TrueValue;
                }
                result.ProjectMonthlyCompleteList.Add(pmcModel);
            }
            // Shares the same list object as ProjectMonthlyCompleteList.
            result.ProjectMonthlyUnpaidList = result.ProjectMonthlyCompleteList;

            // Per-type totals for the whole chosen year; unlike the yearly method no due and
            // not-yet-due split is computed.
            foreach (CommonModel item in AccountTypeList)
            {
                string val = item.value;
                if (val == "1100" || val == "1200" || val == "1300" || val == "8000" || val == "9000") //只展示自营及分成类数据
                {
                    continue;
                }
                ProjectCompleteDetailModel pcModel = new ProjectCompleteDetailModel();
                pcModel.Account_Type = item.value.TryParseToInt(0);
                pcModel.Account_Name = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", item.value, transaction, ',');
                pcModel.Account_Amount = dt.Compute("sum(ACCOUNT_AMOUNT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                pcModel.Payment_Amount = dt.Compute("sum(ACTUAL_PAYMENT)", "ACCOUNT_TYPE = " + item.value).TryParseToDecimal();
                if (pcModel.Account_Amount != 0)
                {
                    pcModel.Complete_Degree = ((double)((pcModel.Payment_Amount / pcModel.Account_Amount) * TrueValue).Value).Round(2); //收缴完成度
                }
                else
                {
                    pcModel.Complete_Degree = TrueValue;
                }
                result.ProjectCompleteDetailList.Add(pcModel);
            }
            return result;
        }

        /// <summary>
        /// 获取合同年度列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SortStr"></param>
        /// <returns></returns>
        public static List<CommonModel> GetContractYearList(Transaction transaction,string SortStr = "")
        {
            List<CommonModel> result = new List<CommonModel>();

            // Collects every business year that has valid payment records up to the current month;
            // the yyyyMM bound leaves out months later than today's month.
            string strSql = string.Format(@"SELECT 
                    SUBSTR(MANAGEMONTH,1,4) AS YEAR 
                FROM 
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM 
                WHERE 
                    MERCHANTS_ID IS NOT NULL AND PAYMENTCONFIRM_VALID = 1 AND ACCOUNT_TYPE <> 9000 AND MANAGEMONTH <= {0} 
                GROUP BY 
                    SUBSTR(MANAGEMONTH,1,4)",DateTime.Now.ToString("yyyyMM"));
            // SortStr is passed straight to DataTable.Select as a sort expression, e.g. "YEAR
            // desc"; the empty default keeps the order the database returned.
            foreach (DataRow row in new PAYMENTCONFIRM(transaction).ExecuteDataTable(strSql).Select("", SortStr))
            {
                CommonModel model = new CommonModel();
                // The year text serves as both value and label.
                model.value = row[0].ToString();
                model.label = row[0].ToString();
                result.Add(model);
            }
            return result;
        }
        /// <summary>
        /// 服务区商铺业态类型统计（按照合作形式进行统计）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">省份编码</param>
        /// <returns></returns>
        public static List<CommonModel> GetShopBusinessTypeRatio(Transaction transaction, int? ProvinceCode)
        {
            List<CommonModel> result = new List<CommonModel>();
            // The province code is looked up in the DIVISION_CODE dictionary, and the entry's
            // KeyID, not the code itself, is compared with PROVINCE_CODE.
            FieldEnum province = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
            // Only valid shops with BUSINESS_STATE 1000 in service areas of that province are
            // read; GROUP BY merges shops that share trade, short name, business type and service
            // area into one row.
            string strSql = string.Format(@"SELECT 
                    SHOPTRADE,SHOPSHORTNAME,BUSINESS_TYPE,SERVERPART_ID 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP A 
                WHERE 
                    A.ISVALID = 1 AND BUSINESS_STATE = 1000 AND EXISTS (
                    SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.PROVINCE_CODE = {0}) 
                GROUP BY 
                    SHOPTRADE,SHOPSHORTNAME,BUSINESS_TYPE,SERVERPART_ID",province.KeyID);
            DataTable dt = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql);
            // One entry per distinct business type in ascending order; value is the number of
            // grouped rows of that type, written as text.
            foreach (DataRow row in dt.DefaultView.ToTable(true, "BUSINESS_TYPE").Select("", "BUSINESS_TYPE"))
            {
                CommonModel model = new CommonModel();
                // Only four codes get a label; any other business type is still added with its
                // count and an unset label.
                switch (row[0].ToString()) 
                {
                    case "1000":
                        model.label = "业主自营";
                        break;
                    case "2000":
                        model.label = "合作分成";
                        break;
                    case "3000":
                        model.label = "固定租金";
                        break;
                    case "4000":
                        model.label = "临时业态";
                        break;
                }
                model.value = dt.Select("BUSINESS_TYPE = " + row[0]).Length + "";
                result.Add(model);
            }
            return result;
        }

        /// <summary>
        /// 服务区商铺营收查询
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<ProjectShopIncomeModelContainer>> GetProjectShopIncome(Transaction transaction, string StatisticsDate, string ContrastDate, string ServerpartIds = "")
        {
            // Current and comparison data come from the same query run for two dates, so both
            // tables share column names and types.
            DataTable dtC = GetByDate(transaction, StatisticsDate, ServerpartIds);
            DataTable dtB = GetByDate(transaction, ContrastDate, ServerpartIds);
            List<NestingModel<ProjectShopIncomeModelContainer>> container = new List<NestingModel<ProjectShopIncomeModelContainer>>();
            // Region types are collected as (ID, name) pairs from both dates so that a region
            // present on only one date still appears; Union already drops duplicate pairs.
            foreach (var spRegionType in dtC.AsEnumerable().Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SPREGIONTYPE_ID"), s.Field<string>("SPREGIONTYPE_NAME")))
                                            .Union(dtB.AsEnumerable().Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SPREGIONTYPE_ID"), s.Field<string>("SPREGIONTYPE_NAME")))).Distinct().ToList())
            {
                var spRegionTypeName = spRegionType.Value;
                var spRegionTypeMoudle = new NestingModel<ProjectShopIncomeModelContainer>()
                {
                    node = new ProjectShopIncomeModelContainer()
                    {
                        Id = spRegionType.Key.ToString(),
                        Name = spRegionTypeName,
                    },
                    children = new List<NestingModel<ProjectShopIncomeModelContainer>>()
                };

                // Service areas are matched to their region by region name only; each area node's
                // Id is its decimal SERVERPART_ID as text.
                foreach (var item in dtC.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == spRegionTypeName)
                                            .Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME")))
                                            .Union(dtB.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == spRegionTypeName)
                                            .Select(s => new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME")))).Distinct().ToList())
                {
                    var serverpartName = item.Value;
                    var serverpartMoudle = new NestingModel<ProjectShopIncomeModelContainer>()
                    {
                        node = new ProjectShopIncomeModelContainer()
                        {
                            Id = item.Key.ToString(),
                            Name = serverpartName,
                        },
                        children = new List<NestingModel<ProjectShopIncomeModelContainer>>()
                    };

                    // Shops are (short name, concatenated shop IDs) pairs from both tables, so the
                    // same short name with different ID strings gives two shop nodes.
                    foreach (var shopItem in dtC.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == spRegionTypeName && s.Field<string>("SERVERPART_NAME") == serverpartName).Select(s => new KeyValuePair<string, string>(s.Field<string>("SHOPSHORTNAME"), s.Field<string>("SERVERPARTSHOP_ID")))
                                                .Union(dtB.AsEnumerable().Where(s => s.Field<string>("SPREGIONTYPE_NAME") == spRegionTypeName && s.Field<string>("SERVERPART_NAME") == serverpartName).Select(s => new KeyValuePair<string, string>(s.Field<string>("SHOPSHORTNAME"), s.Field<string>("SERVERPARTSHOP_ID")))).Distinct().ToList())
                    {
                        var shopName = shopItem.Key;
                        // Rows for a shop are selected by service area name and shop short name,
                        // without the region type.
                        var curData = dtC.AsEnumerable().Where(s => s.Field<string>("SERVERPART_NAME") == serverpartName && s.Field<string>("SHOPSHORTNAME") == shopName).ToList();
                        // No rows give null; otherwise Sum skips null values, so rows whose column
                        // is null throughout give 0 rather than null.
                        var curRevenueDailyAmount = curData.Any() ? curData.Sum(s => s.Field<decimal?>("REVENUEDAILY_AMOUNT")) : null;
                        var curRoyaltyDailyTheory = curData.Any() ? curData.Sum(s => s.Field<decimal?>("ROYALTYDAILY_THEORY")) : null;
                        var curRoyaltyDailyPrice = curData.Any() ? curData.Sum(s => s.Field<decimal?>("ROYALTYDAILY_PRICE")) : null;
                        // The business type comes from the first matching row only; with no rows
                        // it is null.
                        var curBusinessType = curData.FirstOrDefault()?.Field<decimal?>("BUSINESS_TYPE").TryParseToInt();
                        string curGuaranteeRatio = "";
                        if (curBusinessType == 2000)    //经营方式为分成扣点时取营收的百分之多少
                        {
                            // For type 2000 the ratio text is the plain sum of MINTURNOVER over
                            // the rows, with no percent sign.
                            curGuaranteeRatio = curData.Sum(s => s.Field<decimal?>("MINTURNOVER").GetValueOrDefault()).ToString();
                        }
                        else
                        {
                            // A null GUARANTEERATIO concatenates to an empty string, so no percent
                            // sign is added and the ratio stays empty.
                            string temp = curData.FirstOrDefault()?.Field<decimal?>("GUARANTEERATIO") + "";
                            if (!string.IsNullOrWhiteSpace(temp))
                            {
                                curGuaranteeRatio = temp + "%";
                            }
                        }
                        // The theory amount is divided by 1.09 for business types below 3000 and
                        // by 1.06 otherwise, rounded to two places, e.g. 218 gives 200.00 under
                        // type 1000 and 212 gives 200.00 under type 3000; a null type compares
                        // false and takes the 1.06 branch.
                        var curRoyaltyDailyTheoryTax = curRoyaltyDailyTheory.HasValue ? (curBusinessType < 3000 ? Math.Round(curRoyaltyDailyTheory.Value / 1.09m, 2) : Math.Round(curRoyaltyDailyTheory.Value / 1.06m, 2)) : (decimal?)null;

                        // Comparison-date figures repeat the same steps against dtB, matched by
                        // the same service area and shop names.
                        var cyData = dtB.AsEnumerable().Where(s => s.Field<string>("SERVERPART_NAME") == serverpartName && s.Field<string>("SHOPSHORTNAME") == shopName).ToList();
                        var cyRevenueDailyAmount = cyData.Any() ? cyData.Sum(s => s.Field<decimal?>("REVENUEDAILY_AMOUNT")) : null;
                        var cyRoyaltyDailyTheory = cyData.Any() ? cyData.Sum(s => s.Field<decimal?>("ROYALTYDAILY_THEORY")) : null;
                        var cyRoyaltyDailyPrice = cyData.Any() ? cyData.Sum(s => s.Field<decimal?>("ROYALTYDAILY_PRICE")) : null;
                        var cyBusinessType = cyData.FirstOrDefault()?.Field<decimal?>("BUSINESS_TYPE").TryParseToInt();
                        string cyGuaranteeRatio = "";
                        if (cyBusinessType == 2000) //经营方式为分成扣点时取营收的百分之多少
                        {
                            cyGuaranteeRatio = cyData.Sum(s => s.Field<decimal?>("MINTURNOVER").GetValueOrDefault()).ToString();
                        }
                        else
                        {
                            string temp = cyData.FirstOrDefault()?.Field<decimal?>("GUARANTEERATIO") + "";
                            if (!string.IsNullOrWhiteSpace(temp))
                            {
                                cyGuaranteeRatio = temp + "%";
                            }
                        }
                        var cyRoyaltyDailyTheoryTax = cyRoyaltyDailyTheory.HasValue ? (cyBusinessType < 3000 ? Math.Round(cyRoyaltyDailyTheory.Value / 1.09m, 2) : Math.Round(cyRoyaltyDailyTheory.Value / 1.06m, 2)) : (decimal?)null;

                        var shopMoudle = new NestingModel<ProjectShopIncomeModelContainer>()
                        {
                            node = new ProjectShopIncomeModelContainer()
                            {
                                Id = shopItem.Value,
                                Name = shopName,
                                CurBusinessType = curBusinessType,
                                CurGuaranteeRatio = curGuaranteeRatio,
                                CurRevenueDailyAmount = curRevenueDailyAmount,
                                CurRoyaltyDailyPrice = curRoyaltyDailyPrice,
                                CurRoyaltyDailyTheory = curRoyaltyDailyTheory,
                                CurRoyaltyDailyTheoryTax = curRoyaltyDailyTheoryTax,

                                CyBusinessType = cyBusinessType,
                                CyGuaranteeRatio = cyGuaranteeRatio,
                                CyRevenueDailyAmount = cyRevenueDailyAmount,
                                CyRoyaltyDailyPrice = cyRoyaltyDailyPrice,
                                CyRoyaltyDailyTheory = cyRoyaltyDailyTheory,
                                CyRoyaltyDailyTheoryTax = cyRoyaltyDailyTheoryTax,
                            }
                        };
                        serverpartMoudle.children.Add(shopMoudle);
                    }
                    // Aggregate nodes carry no ratio; their amounts are sums over shop children,
                    // where Sum of nullable decimals skips nulls and returns 0 when every child is
                    // null.
                    serverpartMoudle.node.CurGuaranteeRatio = "";
                    serverpartMoudle.node.CurRevenueDailyAmount = serverpartMoudle.children.Sum(s => s.node.CurRevenueDailyAmount);
                    serverpartMoudle.node.CurRoyaltyDailyPrice = serverpartMoudle.children.Sum(s => s.node.CurRoyaltyDailyPrice);
                    serverpartMoudle.node.CurRoyaltyDailyTheory = serverpartMoudle.children.Sum(s => s.node.CurRoyaltyDailyTheory);
                    serverpartMoudle.node.CurRoyaltyDailyTheoryTax = serverpartMoudle.children.Sum(s => s.node.CurRoyaltyDailyTheoryTax);
                    serverpartMoudle.node.CyGuaranteeRatio = "";
                    serverpartMoudle.node.CyRevenueDailyAmount = serverpartMoudle.children.Sum(s => s.node.CyRevenueDailyAmount);
                    serverpartMoudle.node.CyRoyaltyDailyPrice = serverpartMoudle.children.Sum(s => s.node.CyRoyaltyDailyPrice);
                    serverpartMoudle.node.CyRoyaltyDailyTheory = serverpartMoudle.children.Sum(s => s.node.CyRoyaltyDailyTheory);
                    serverpartMoudle.node.CyRoyaltyDailyTheoryTax = serverpartMoudle.children.Sum(s => s.node.CyRoyaltyDailyTheoryTax);
                    spRegionTypeMoudle.children.Add(serverpartMoudle);
                }
                // Region totals sum the service area nodes, which already hold their shop sums.
                spRegionTypeMoudle.node.CurGuaranteeRatio = "";
                spRegionTypeMoudle.node.CurRevenueDailyAmount = spRegionTypeMoudle.children.Sum(s => s.node.CurRevenueDailyAmount);
                spRegionTypeMoudle.node.CurRoyaltyDailyPrice = spRegionTypeMoudle.children.Sum(s => s.node.CurRoyaltyDailyPrice);
                spRegionTypeMoudle.node.CurRoyaltyDailyTheory = spRegionTypeMoudle.children.Sum(s => s.node.CurRoyaltyDailyTheory);
                spRegionTypeMoudle.node.CurRoyaltyDailyTheoryTax = spRegionTypeMoudle.children.Sum(s => s.node.CurRoyaltyDailyTheoryTax);
                spRegionTypeMoudle.node.CyGuaranteeRatio = "";
                spRegionTypeMoudle.node.CyRevenueDailyAmount = spRegionTypeMoudle.children.Sum(s => s.node.CyRevenueDailyAmount);
                spRegionTypeMoudle.node.CyRoyaltyDailyPrice = spRegionTypeMoudle.children.Sum(s => s.node.CyRoyaltyDailyPrice);
                spRegionTypeMoudle.node.CyRoyaltyDailyTheory = spRegionTypeMoudle.children.Sum(s => s.node.CyRoyaltyDailyTheory);
                spRegionTypeMoudle.node.CyRoyaltyDailyTheoryTax = spRegionTypeMoudle.children.Sum(s => s.node.CyRoyaltyDailyTheoryTax);
                container.Add(spRegionTypeMoudle);
            }
            return container;
        }

        /// <summary>
        /// 根据日期取数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="StatisticsDate"></param>
        /// <param name="ServerpartIds"></param>
        /// <returns></returns>
        public static DataTable GetByDate(Transaction transaction, string StatisticsDate, string ServerpartIds = "")
        {
            // Service area IDs are cleaned so that only numbers reach the IN list; a list with no
            // valid number becomes NULL, which matches no rows.
            ServerpartIds = GetSafeIdList(ServerpartIds);
            string strFilter = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strFilter = " AND B.SERVERPART_ID IN (" + ServerpartIds + ")";
            }
            // StatisticsDate goes through DateTime.Parse, so unparsable text throws before any
            // query runs, and {0:yyyyMMdd} renders it as eight digits. Rows are daily split
            // records with ACCOUNT_TYPE 1000 for valid projects and contracts in state 1000 of the
            // three listed compact types, linked to shops by the comma-wrapped LIKE match;
            // WM_CONCAT joins the shop IDs of each group into one string.
            string strSql = string.Format(@"
                SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,B.SERVERPART_CODE,B.SERVERPART_ID,
                    B.SPREGIONTYPE_NAME,B.SERVERPART_NAME,E.SHOPSHORTNAME,
                    A.BUSINESSPROJECTSPLIT_ID,A.STATISTICS_DATE,A.BUSINESS_TYPE,A.REVENUEDAILY_AMOUNT,
                    A.GUARANTEERATIO,A.MINTURNOVER,A.ROYALTYDAILY_PRICE,A.ROYALTYDAILY_THEORY,
                    WM_CONCAT(E.SERVERPARTSHOP_ID) as SERVERPARTSHOP_ID
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                    CONTRACT_STORAGE.T_REGISTERCOMPACT D,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                WHERE 
                    B.SERVERPART_ID = E.SERVERPART_ID AND 
                    A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                    A.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID AND 
                    ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND 
                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                    C.PROJECT_VALID = 1 AND A.ACCOUNT_TYPE = 1000 AND 
                    A.STATISTICS_DATE = {0:yyyyMMdd}  AND 
                    D.COMPACT_STATE = 1000 AND D.COMPACT_TYPE IN (340001,510001,520001) 
                    {1}
                GROUP BY 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    B.SPREGIONTYPE_NAME,B.SERVERPART_NAME,E.SHOPTRADE,E.SHOPSHORTNAME,B.SERVERPART_ID,
                    A.BUSINESSPROJECTSPLIT_ID,A.STATISTICS_DATE,A.BUSINESS_TYPE,A.REVENUEDAILY_AMOUNT,
                    A.GUARANTEERATIO,A.MINTURNOVER,A.ROYALTYDAILY_PRICE,A.ROYALTYDAILY_THEORY
                ", DateTime.Parse(StatisticsDate), strFilter);
            // GetProjectShopIncome reads SPREGIONTYPE_ID and SERVERPART_ID from this table as
            // decimal and the names, short name and shop IDs as strings.
            return new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 只保留数字ID，防止拼接SQL时注入
        /// </summary>
        /// <param name="ids">逗号分隔的ID集合</param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Null, empty or blank input is returned unchanged so that the callers'
            // IsNullOrWhiteSpace checks still skip the filter.
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }
            List<string> idList = new List<string>();
            // Each piece is trimmed and kept only if it parses as a long, e.g. ' 12, ab,7' becomes
            // '12,7'.
            foreach (string id in ids.Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    // Writing back the parsed value normalises forms such as '007' or '+7' to '7'.
                    idList.Add(value.ToString());
                }
            }
            // If nothing parses, the text NULL is returned so that IN (NULL) matches no rows
            // instead of the filter being dropped.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
    }
}
