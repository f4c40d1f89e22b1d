/*
 * Builds a nested audit report of check accounts for a list of service areas over a date range,
 * returned as a single grand-total node whose children are region nodes, whose children are
 * service-area nodes and, when ShowShop is set, shop nodes below those. GetCheckAccountReport runs
 * an aggregate SQL query per service area, chosen by checkType, and fills in exception and
 * feedback counts from a second query. It then sorts the table and groups it into the tree with
 * LINQ. Rates and totals at each level are recomputed in C# from the children's summed counts.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class AuditHelper
    {
        /// <param name="startDate">Format eg. 2019-07-01</param>
        /// <param name="endDate">Format eg. 2019-07-28</param>
        /// <param name="checkType">1:现场稽查;2:区域稽查 3:公司稽查 4:智能稽查</param>
        public static List<NestingModel<CheckAccountReportModel>> GetCheckAccountReport(Transaction transaction, string ServerpartIds, string startDate, string endDate, string checkType, bool ShowShop = false)
        {
            // Multiplier that turns the exception and feedback ratios into percentages, e.g. 3
            // exceptions out of 60 checks gives 3 / 60 * 100 = 5.
            const int line = 100;
            // Per-mille multiplier for the price-difference percent at region and total level,
            // e.g. (500 - 200) / 100000 * 1000 = 3.
            const int line2 = 1000;

            // Only receives TryParse's output; its value is never read.
            decimal parsedId;
            // Normalises the id list before it is pasted into SQL: split on commas, trim spaces
            // and single quotes, keep only entries that parse as decimal. For example " '12', 13
            // ,abc" becomes "12,13", and a null input becomes an empty string.
            ServerpartIds = string.Join(",", (ServerpartIds ?? "").Split(',')
                .Select(s => s.Trim().Trim('\''))
                .Where(s => decimal.TryParse(s, out parsedId)));

            // Filter on CHECK_ENDDATE for the exception-count query; adding 1 to the end date with
            // a strict less-than makes endDate inclusive, so 2019-07-28 keeps rows up to the end
            // of that day.
            string whereSql = "SERVERPART_ID IN (" + ServerpartIds + ") "
                                + "AND CHECK_ENDDATE >= TO_DATE('" + startDate + "','YYYY-MM-DD') "
                                + "AND CHECK_ENDDATE < TO_DATE('" + endDate + "','YYYY-MM-DD') + 1";
            // Filter on B.CHECK_DATE that is spliced into the LEFT JOIN's ON clause rather than
            // WHERE, so service areas with no checks in range still appear with zero counts
            // instead of being dropped.
            string dateWhereSql = " AND B.CHECK_DATE >= TO_DATE('" + startDate + "','YYYY/MM/DD') "
                                + "AND B.CHECK_DATE < TO_DATE('" + endDate + "','YYYY/MM/DD') + 1";

            // Every query in this method runs through this business object on the caller's
            // transaction.
            SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT bll = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction);

            // sql and checktypesql are only filled when checkType is "1" to "4"; any other value
            // leaves both empty.
            string sql = "";
            string checktypesql = "";

            
            //The time between startTime and endTime
            TimeSpan ts = DateTime.Parse(endDate) - DateTime.Parse(startDate).AddDays(-1);

            //Checktype:1是现场稽查
            if (checkType == "1")
            {
                // For checkType 1, aggregates the FCHECK_* columns per service area. NVL sends
                // service areas without an index to 999999 so they sort last, and ORDERBY is a
                // constant sort key. EXAUDITCOUNT and FEEDBACKCOUNT are 0 placeholders filled in
                // later. DAYS_CPERCENT divides distinct check days by the inclusive day count,
                // e.g. 7 days over 28 gives 25. PRICE_PERCENT is (more - less) / cash for checked
                // days, rounded to 5 places then times 1000, and is 0 when that cash is 0. Only
                // this branch also returns EXMORECOUNT.
                sql = string.Format(@"SELECT 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                                NVL(A.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,
                                NVL(A.SPREGIONTYPE_INDEX,999999) AS SPREGIONTYPE_INDEX,2 AS ORDERBY,
	                            NVL(SUM(B.FCHECK_TYPE),0) AS TYPE_COUNT,
                                COUNT(DISTINCT B.SERVERPARTSHOP_ID) AS TYPE_POINT ,
			                    COUNT(DISTINCT B.FCHECK_DAY) AS TYPE_DAYS,
                                ROUND((COUNT(DISTINCT B.FCHECK_DAY)/{0}*100),4) AS DAYS_CPERCENT,
                                0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
                                SUM(CASE WHEN NVL(B.FDIFFERENT_PRICE_MORE,0) > 0 THEN 1 ELSE 0 END) AS EXMORECOUNT,
			                    NVL(SUM(B.FDIFFERENT_PRICE_MORE),0) AS PRICE_MORE,
			                    NVL(SUM(B.FDIFFERENT_PRICE_LESS),0) AS PRICE_LESS,
                                NVL(SUM(CASE WHEN B.FCHECK_DAY IS NOT NULL THEN B.TOTALSELLAMOUNT END),0) AS TOTALSELLAMOUNT,
			                    CASE WHEN NVL(SUM(CASE WHEN B.FCHECK_DAY IS NOT NULL THEN B.CASH END),0) = 0 THEN 0 
                                    ELSE ROUND((NVL(SUM(B.FDIFFERENT_PRICE_MORE),0) - NVL(SUM(B.FDIFFERENT_PRICE_LESS),0)) / 
                                    NVL(SUM(CASE WHEN B.FCHECK_DAY IS NOT NULL THEN B.CASH END),0),5) * 1000 END AS PRICE_PERCENT
			                FROM 
	                            HIGHWAY_STORAGE.T_SERVERPART A 
                            LEFT JOIN 
                                HIGHWAY_SELLDATA.V_CHECKACCOUNT B 
                            ON 
                                A.SERVERPART_ID = B.SERVERPART_ID{1} 
                            WHERE 
                                A.SERVERPART_CODE NOT IN ('888888'){2} 
			                GROUP BY 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX", ts.TotalDays, dateWhereSql, " AND A.SERVERPART_ID IN (" + ServerpartIds + ")");
                // Exception counts for checkType 1 cover three check-type names, one of which is
                // also the only name used by checkType 4.
                checktypesql = "'现场稽查','系统自查','智能稽查'";
            }
            //Checktype:2是区域稽查
            if (checkType == "2")
            {
                // Same query shape as checkType 1 but over the ACHECK_* and ADIFFERENT_* columns,
                // without EXMORECOUNT.
                sql = string.Format(@"SELECT 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                                NVL(A.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,
                                NVL(A.SPREGIONTYPE_INDEX,999999) AS SPREGIONTYPE_INDEX,2 AS ORDERBY,
	                            NVL(SUM(B.ACHECK_TYPE),0) AS TYPE_COUNT,
                                COUNT(DISTINCT B.SERVERPARTSHOP_ID) AS TYPE_POINT ,
			                    COUNT(DISTINCT B.ACHECK_DAY) AS TYPE_DAYS,
                                ROUND((COUNT(DISTINCT B.ACHECK_DAY)/{0}*100),4) AS DAYS_CPERCENT,
                                0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
			                    NVL(SUM(B.ADIFFERENT_PRICE_MORE),0) AS PRICE_MORE,
			                    NVL(SUM(B.ADIFFERENT_PRICE_LESS),0) AS PRICE_LESS,
                                NVL(SUM(CASE WHEN B.ACHECK_DAY IS NOT NULL THEN B.TOTALSELLAMOUNT END),0) AS TOTALSELLAMOUNT,
			                    CASE WHEN NVL(SUM(CASE WHEN B.ACHECK_DAY IS NOT NULL THEN B.CASH END),0) = 0 THEN 0 
                                    ELSE ROUND((NVL(SUM(B.ADIFFERENT_PRICE_MORE),0) - NVL(SUM(B.ADIFFERENT_PRICE_LESS),0)) / 
                                    NVL(SUM(CASE WHEN B.ACHECK_DAY IS NOT NULL THEN B.CASH END),0),5) * 1000 END AS PRICE_PERCENT
			                FROM 
	                            HIGHWAY_STORAGE.T_SERVERPART A 
                            LEFT JOIN 
                                HIGHWAY_SELLDATA.V_CHECKACCOUNT B 
                            ON 
                                A.SERVERPART_ID = B.SERVERPART_ID{1} 
                            WHERE 
                                A.SERVERPART_CODE NOT IN ('888888'){2} 
			                GROUP BY 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX", ts.TotalDays, dateWhereSql, " AND A.SERVERPART_ID IN (" + ServerpartIds + ")");
                // Used as the CHECK_TYPE IN list in the exception-count query.
                checktypesql = "'区域稽查'";
            }
            //Checktype:3是公司稽查
            if (checkType == "3")
            {
                // Same query shape as checkType 2 but over the SCHECK_* and SDIFFERENT_* columns.
                sql = string.Format(@"SELECT 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                                NVL(A.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,
                                NVL(A.SPREGIONTYPE_INDEX,999999) AS SPREGIONTYPE_INDEX,2 AS ORDERBY,
	                            NVL(SUM(B.SCHECK_TYPE),0) AS TYPE_COUNT,
                                COUNT(DISTINCT B.SERVERPARTSHOP_ID) AS TYPE_POINT ,
			                    COUNT(DISTINCT B.SCHECK_DAY) AS TYPE_DAYS,
                                ROUND((COUNT(DISTINCT B.SCHECK_DAY)/{0}*100),4) AS DAYS_CPERCENT,
                                0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
			                    NVL(SUM(B.SDIFFERENT_PRICE_MORE),0) AS PRICE_MORE,
			                    NVL(SUM(B.SDIFFERENT_PRICE_LESS),0) AS PRICE_LESS,
                                NVL(SUM(CASE WHEN B.SCHECK_DAY IS NOT NULL THEN B.TOTALSELLAMOUNT END),0) AS TOTALSELLAMOUNT,
			                    CASE WHEN NVL(SUM(CASE WHEN B.SCHECK_DAY IS NOT NULL THEN B.CASH END),0) = 0 THEN 0 
                                    ELSE ROUND((NVL(SUM(B.SDIFFERENT_PRICE_MORE),0) - NVL(SUM(B.SDIFFERENT_PRICE_LESS),0)) / 
                                    NVL(SUM(CASE WHEN B.SCHECK_DAY IS NOT NULL THEN B.CASH END),0),5) * 1000 END AS PRICE_PERCENT
			                FROM 
	                            HIGHWAY_STORAGE.T_SERVERPART A 
                            LEFT JOIN 
                                HIGHWAY_SELLDATA.V_CHECKACCOUNT B 
                            ON 
                                A.SERVERPART_ID = B.SERVERPART_ID{1} 
                            WHERE 
                                A.SERVERPART_CODE NOT IN ('888888'){2} 
			                GROUP BY 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX", ts.TotalDays, dateWhereSql, " AND A.SERVERPART_ID IN (" + ServerpartIds + ")");
                checktypesql = "'公司稽查'";
            }
            //Checktype:4是智能稽查
            if (checkType == "4")
            {
                // Same query shape as checkType 2 but over the ZCHECK_* and ZDIFFERENT_* columns.
                sql = string.Format(@"SELECT 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,
                                NVL(A.SERVERPART_INDEX,999999) AS SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,
                                NVL(A.SPREGIONTYPE_INDEX,999999) AS SPREGIONTYPE_INDEX,2 AS ORDERBY,
	                            NVL(SUM(B.ZCHECK_TYPE),0) AS TYPE_COUNT,
                                COUNT(DISTINCT B.SERVERPARTSHOP_ID) AS TYPE_POINT ,
			                    COUNT(DISTINCT B.ZCHECK_DAY) AS TYPE_DAYS,
                                ROUND((COUNT(DISTINCT B.ZCHECK_DAY)/{0}*100),4) AS DAYS_CPERCENT,
                                0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
			                    NVL(SUM(B.ZDIFFERENT_PRICE_MORE),0) AS PRICE_MORE,
			                    NVL(SUM(B.ZDIFFERENT_PRICE_LESS),0) AS PRICE_LESS,
                                NVL(SUM(CASE WHEN B.ZCHECK_DAY IS NOT NULL THEN B.TOTALSELLAMOUNT END),0) AS TOTALSELLAMOUNT,
			                    CASE WHEN NVL(SUM(CASE WHEN B.ZCHECK_DAY IS NOT NULL THEN B.CASH END),0) = 0 THEN 0 
                                    ELSE ROUND((NVL(SUM(B.ZDIFFERENT_PRICE_MORE),0) - NVL(SUM(B.ZDIFFERENT_PRICE_LESS),0)) / 
                                    NVL(SUM(CASE WHEN B.ZCHECK_DAY IS NOT NULL THEN B.CASH END),0),5) * 1000 END AS PRICE_PERCENT
			                FROM 
	                            HIGHWAY_STORAGE.T_SERVERPART A 
                            LEFT JOIN 
                                HIGHWAY_SELLDATA.V_CHECKACCOUNT B 
                            ON 
                                A.SERVERPART_ID = B.SERVERPART_ID{1} 
                            WHERE 
                                A.SERVERPART_CODE NOT IN ('888888'){2} 
			                GROUP BY 
                                A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                                A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX", ts.TotalDays, dateWhereSql, " AND A.SERVERPART_ID IN (" + ServerpartIds + ")");
                checktypesql = "'智能稽查'";
            }

            //Get checkaccount chechltype1的问题单和整改单信息
            DataTable checkealDT = bll.ExecuteDataTable(string.Format(
                @"SELECT SERVERPART_ID,COUNT(CHECKACCOUNT_ID) AS EXAUDITCOUNT,
                    COUNT(CASE WHEN CHECKACCOUNT_DESC IS NOT NULL THEN CHECKACCOUNT_ID ELSE NULL END) AS FEEDBACKCOUNT
                FROM HIGHWAY_SELLDATA.V_CHECKACCOUNTLIST_VALID 
                WHERE ERRORRATE > 0.2 AND CHECK_TYPE IN ({0}) AND {1} 
                GROUP BY SERVERPART_ID", checktypesql, whereSql), null, 0, 0);//条件筛选有数据的服务区

            //Get checkaccount
            DataTable checkDT = bll.ExecuteDataTable(sql, null, 0, 0);

            // checkealDT holds one row per service area: rows with ERRORRATE above 0.2 of the
            // selected check types count as EXAUDITCOUNT, and those that also have a
            // CHECKACCOUNT_DESC count as FEEDBACKCOUNT. Each aggregate row takes these values;
            // service areas with no match keep the 0 placeholders.
            foreach (DataRow dr in checkDT.Rows)
            {
                // The query groups by SERVERPART_ID, so there is at most one match and the first
                // row is used.
                DataRow[] checkealDR = checkealDT.Select("SERVERPART_ID = '" + dr["SERVERPART_ID"]?.ToString() + "'");
                if (checkealDR.Length > 0)
                {
                    dr["EXAUDITCOUNT"] = checkealDR[0]["EXAUDITCOUNT"];
                    dr["FEEDBACKCOUNT"] = checkealDR[0]["FEEDBACKCOUNT"];
                }
            }

            // Sorts by region index, the constant ORDERBY, service-area index and code. ToTable
            // materialises the sorted copy, so the LINQ grouping below walks rows in this order.
            checkDT.DefaultView.Sort = "SPREGIONTYPE_INDEX,ORDERBY,SERVERPART_INDEX,SERVERPART_CODE";
            checkDT = checkDT.DefaultView.ToTable();



            //Totle
            DataTable spjDT = null;
            //供应商信息
            if (ShowShop)
            {
                // Starts without AND because it opens the shop query's WHERE clause; it is also
                // reused with CHECK_ENDDATE for the NOT EXISTS subquery.
                string checkDateWhere = " A.CHECK_DATE >= TO_DATE('" + startDate + "','YYYY/MM/DD') "
                                        + "AND A.CHECK_DATE < TO_DATE('" + endDate + "','YYYY/MM/DD') + 1";
                // Shop-level rows come from two UNION ALL parts. The first part aggregates
                // FCHECK_* columns per short name and service area for shops with check rows in
                // range; its price percent divides only by cash from rows with a non-zero price
                // difference. The second part lists currently operating shops (valid, in business
                // today, untransferred, excluded trade codes left out) with no valid check ending
                // in range, with zero counts and null percentages. WM_CONCAT joins the shop ids
                // that share a short name.
                sql = string.Format(@"SELECT 
                        B.SERVERPART_ID,
                        WM_CONCAT(DISTINCT B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,B.SHOPSHORTNAME, 
                        SUM(NVL(FCHECK_TYPE,0)) AS FCHECK_TYPE_COUNT,
                        NVL(SUM(CASE WHEN FCHECK_DAY IS NOT NULL THEN TOTALSELLAMOUNT END),0) AS TOTALSELLAMOUNT,
	                    COUNT(DISTINCT FCHECK_DAY) AS FCHECK_TYPE_DAYS,
                        ROUND((COUNT(DISTINCT FCHECK_DAY)/{0}*100),4) AS DAYS_CPERCENT,
                        0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
	                    SUM(NVL(FDIFFERENT_PRICE_MORE,0)) AS FDIFFERENT_PRICE_MORE,
	                    SUM(NVL(FDIFFERENT_PRICE_LESS,0)) AS FDIFFERENT_PRICE_LESS,
	                    CASE WHEN NVL(SUM(CASE WHEN (FCHECK_DAY IS NOT NULL AND (NVL(FDIFFERENT_PRICE_MORE,0) <> 0 
                            OR NVL(FDIFFERENT_PRICE_LESS,0) <> 0)) THEN CASH END),0) = 0 THEN 0 
	                    ELSE ROUND((NVL(SUM(FDIFFERENT_PRICE_MORE),0) - NVL(SUM(FDIFFERENT_PRICE_LESS),0)) / 
	                        NVL(SUM(CASE WHEN (FCHECK_DAY IS NOT NULL AND (NVL(FDIFFERENT_PRICE_MORE,0) <> 0 
                            OR NVL(FDIFFERENT_PRICE_LESS,0) <> 0)) THEN CASH END),0),5) * 1000 END AS FDIFFERENT_PRICE_PERCENT
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B, 
                        HIGHWAY_SELLDATA.V_CHECKACCOUNT A 
                    WHERE 
                        {1} AND A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID{2} 
                    GROUP BY B.SHOPSHORTNAME,B.SERVERPART_ID 
                    UNION ALL 
                    SELECT 
                        B.SERVERPART_ID,
                        WM_CONCAT(DISTINCT B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,B.SHOPSHORTNAME, 
                        0 AS FCHECK_TYPE_COUNT,0 AS TOTALSELLAMOUNT,0 AS FCHECK_TYPE_DAYS,
                        NULL AS DAYS_CPERCENT,0 AS EXAUDITCOUNT,0 AS FEEDBACKCOUNT,
	                    NULL AS FDIFFERENT_PRICE_MORE,NULL AS FDIFFERENT_PRICE_LESS,
	                    NULL AS FDIFFERENT_PRICE_PERCENT
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        NOT EXISTS (SELECT 1 FROM HIGHWAY_SELLDATA.T_CHECKACCOUNT A 
                            WHERE {3} AND A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND A.VALID = 1) AND 
			            NVL(B.BUSINESS_STATE,1000) = 1000 AND NVL(B.STATISTIC_TYPE,1000) = 1000 AND 
                        B.ISVALID = 1 AND NVL(B.BUSINESS_ENDDATE,SYSDATE) >= TRUNC(SYSDATE) AND 
			            NVL(B.BUSINESS_DATE,TRUNC(SYSDATE)) <= TRUNC(SYSDATE) AND 
			            NVL(B.TRANSFER_TYPE,0) = 0 AND B.SHOPTRADE NOT IN ('9032','9999') {2} 
                    GROUP BY B.SHOPSHORTNAME,B.SERVERPART_ID ", ts.TotalDays, checkDateWhere, " AND B.SERVERPART_ID IN (" + ServerpartIds + ") ", checkDateWhere.Replace("CHECK_DATE", "CHECK_ENDDATE"));

                // spjDT is only built when ShowShop is true, and the shop loop further down reads
                // it under the same condition.
                spjDT = bll.ExecuteDataTable(sql, null, 0, 0);

                // The same date range as whereSql, but on A.CHECK_ENDDATE and prefixed with AND
                // for appending.
                string datewhere = " AND A.CHECK_ENDDATE >= TO_DATE('" + startDate + "','YYYY/MM/DD') "
                                        + "AND A.CHECK_ENDDATE < TO_DATE('" + endDate + "','YYYY/MM/DD') + 1";

                // Exception and feedback counts per shop short name use the fixed three check-type
                // names regardless of checkType. They group by short name only, so one name across
                // several selected service areas gets their combined counts.
                sql = @"SELECT 
                    B.SHOPSHORTNAME,SUM(CASE WHEN ERRORRATE > 0.2 THEN 1 ELSE 0 END) AS EXAUDITCOUNT,
                    SUM(CASE WHEN (ERRORRATE > 0.2 AND CHECKACCOUNT_DESC IS NOT NULL) THEN 1 ELSE 0 END) AS FEEDBACKCOUNT
                FROM 
                    HIGHWAY_SELLDATA.V_CHECKACCOUNTLIST A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    A.CHECK_TYPE IN ('现场稽查','系统自查','智能稽查') AND 
                    A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID " + " AND B.SERVERPART_ID IN (" + ServerpartIds + ") " + datewhere + @"
                GROUP BY 
                    B.SHOPSHORTNAME";

                // Each shop row takes the counts for its short name; unmatched rows keep the 0
                // placeholders.
                DataTable checkealspDT = bll.ExecuteDataTable(sql, null, 0, 0);
                foreach (DataRow dr in spjDT.Rows)
                {
                    // Single quotes are doubled because the name is embedded in a DataTable filter
                    // literal.
                    DataRow[] checkealDR = checkealspDT.Select("SHOPSHORTNAME = '" + dr["SHOPSHORTNAME"]?.ToString().Replace("'", "''") + "'");
                    if (checkealDR.Length > 0)
                    {
                        dr["EXAUDITCOUNT"] = checkealDR[0]["EXAUDITCOUNT"];
                        dr["FEEDBACKCOUNT"] = checkealDR[0]["FEEDBACKCOUNT"];
                    }
                }
            }

            //Groupby SPREGIONTYPE_NAME
            //Init Model
            List<NestingModel<CheckAccountReportModel>> auditListModel_all = new List<NestingModel<CheckAccountReportModel>>();

            // Distinct (region id, region name) pairs in region-index order become the top-level
            // nodes. Field<decimal> on SPREGIONTYPE_INDEX does not meet nulls because the SQL
            // replaced them with 999999.
            foreach (var SPREGIONTYPEKv in (from s in checkDT.AsEnumerable()
                                            orderby s.Field<decimal>("SPREGIONTYPE_INDEX") ascending
                                            select new KeyValuePair<decimal?, string>(s.Field<decimal?>("SPREGIONTYPE_ID"), s.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList())
            {
                decimal? SPREGIONTYPE_ID = SPREGIONTYPEKv.Key;
                string SPREGIONTYPE_NAME = SPREGIONTYPEKv.Value;
                // Region node: only id and name are set here; the counts and rates are filled from
                // its children after the inner loop.
                NestingModel<CheckAccountReportModel> Xauditprogress = new NestingModel<CheckAccountReportModel>()
                {
                    node = new CheckAccountReportModel()
                    {
                        Id = SPREGIONTYPE_ID?.ToString() ?? "",
                        Name = SPREGIONTYPE_NAME
                    },
                    children = new List<NestingModel<CheckAccountReportModel>> { },
                };

                //SERVERPART_NAME
                foreach (var SERVERPARTKv in (from s in checkDT.AsEnumerable()
                                              where s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME
                                              orderby s.Field<decimal>("SERVERPART_INDEX") ascending
                                              select new KeyValuePair<decimal, string>(s.Field<decimal>("SERVERPART_ID"), s.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    // Service areas are matched to their region by region name, not id, in both
                    // the grouping and the row lookup below.
                    decimal SERVERPART_ID = SERVERPARTKv.Key;
                    string SERVERPART_NAME = SERVERPARTKv.Value;
                    // The SQL groups by service-area columns, so each service area has one row and
                    // First picks it.
                    DataRow checkDR = checkDT.AsEnumerable().First(s => s.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME
                        && s.Field<decimal>("SERVERPART_ID") == SERVERPARTKv.Key);
                    // DaysCpercent is rounded to 2 places here. ExauditRate is exceptions per 100
                    // checks, and FeedbackRate is feedback per 100 exceptions.
                    NestingModel<CheckAccountReportModel> Xauditprogress2 = new NestingModel<CheckAccountReportModel>()
                    {
                        node = new CheckAccountReportModel()
                        {
                            Id = SERVERPART_ID.ToString(),
                            Name = SERVERPART_NAME,
                            ServerpartId = SERVERPART_ID,
                            ServerpartName = SERVERPART_NAME,
                            SpregiontypeName = SPREGIONTYPE_NAME,
                            DaysCpercent = checkDR.Field<decimal?>("DAYS_CPERCENT") == null ? (decimal?)null : Math.Round((decimal)checkDR.Field<decimal?>("DAYS_CPERCENT"), 2),
                            TypePoint = checkDR.Field<decimal?>("TYPE_POINT"),
                            TypeCount = checkDR.Field<decimal?>("TYPE_COUNT"),
                            TypeDays = checkDR.Field<decimal?>("TYPE_DAYS"),
                            ExauditCount = checkDR.Field<decimal?>("EXAUDITCOUNT"),
                            FeedbackCount = checkDR.Field<decimal?>("FEEDBACKCOUNT"),
                            PriceMore = checkDR.Field<decimal?>("PRICE_MORE"),
                            PriceLess = checkDR.Field<decimal?>("PRICE_LESS"),
                            PricePercent = checkDR.Field<decimal?>("PRICE_PERCENT"),
                        },
                        children = new List<NestingModel<CheckAccountReportModel>>(),
                    };
                    // Rates are null when the denominator is 0, e.g. TypeCount 0 gives no
                    // ExauditRate, and otherwise rounded to 2 places.
                    Xauditprogress2.node.ExauditRate = Xauditprogress2.node.TypeCount == 0 ? (decimal?)null : Math.Round((decimal)(Xauditprogress2.node.ExauditCount / Xauditprogress2.node.TypeCount * line), 2);
                    Xauditprogress2.node.FeedbackRate = Xauditprogress2.node.ExauditCount == 0 ? (decimal?)null : Math.Round((decimal)(Xauditprogress2.node.FeedbackCount / Xauditprogress2.node.ExauditCount * line), 2);

                    // Shop children are only added when ShowShop is true, so without it
                    // service-area nodes have empty child lists.
                    if (ShowShop)
                    {
                        //SHOPSHORTNAME
                        foreach (var SHOPNAMEKv in (from s in spjDT.AsEnumerable()
                                                    where s.Field<decimal>("SERVERPART_ID") == SERVERPART_ID
                                                    select new KeyValuePair<string, string>(s.Field<string>("SHOPSHORTNAME").ToString(), s.Field<string>("SHOPSHORTNAME"))).Distinct().ToList())
                        {
                            // When the union returns more than one row for a name in this service
                            // area, the first one in table order is used.
                            DataRow spjDR = spjDT.AsEnumerable().Where(s => s.Field<decimal>("SERVERPART_ID") == SERVERPART_ID
                                && s.Field<string>("SHOPSHORTNAME").ToString() == SHOPNAMEKv.Key).OrderBy(s => s.Field<string>("SHOPSHORTNAME")).First();

                            // Shop nodes carry their parent's region and service-area names and
                            // have no children list of their own. TypePoint is not set at this
                            // level.
                            var shopitem = new NestingModel<CheckAccountReportModel>()
                            {
                                node = new CheckAccountReportModel()
                                {
                                    Id = SHOPNAMEKv.Key,
                                    Name = SHOPNAMEKv.Value,
                                    SpregiontypeName = SPREGIONTYPE_NAME,
                                    ServerpartId = SERVERPART_ID,
                                    ServerpartName = SERVERPART_NAME,
                                    DaysCpercent = spjDR.Field<decimal?>("DAYS_CPERCENT") == null ? (decimal?)null : Math.Round((decimal)spjDR.Field<decimal?>("DAYS_CPERCENT"), 2),
                                    TypeCount = spjDR.Field<decimal?>("FCHECK_TYPE_COUNT"),
                                    TypeDays = spjDR.Field<decimal?>("FCHECK_TYPE_DAYS"),
                                    ExauditCount = spjDR.Field<decimal?>("EXAUDITCOUNT"),
                                    FeedbackCount = spjDR.Field<decimal?>("FEEDBACKCOUNT"),
                                    PriceMore = spjDR.Field<decimal?>("FDIFFERENT_PRICE_MORE"),
                                    PriceLess = spjDR.Field<decimal?>("FDIFFERENT_PRICE_LESS"),
                                    PricePercent = spjDR.Field<decimal?>("FDIFFERENT_PRICE_PERCENT"),
                                    TotalSellAmount = spjDR.Field<decimal?>("TOTALSELLAMOUNT")
                                },
                            };
                            // Shops from the no-check part of the union have TypeCount 0, so their
                            // ExauditRate is null.
                            shopitem.node.ExauditRate = shopitem.node.TypeCount == 0 ? (decimal?)null : Math.Round((decimal)(shopitem.node.ExauditCount / shopitem.node.TypeCount * line), 2);
                            shopitem.node.FeedbackRate = shopitem.node.ExauditCount == 0 ? (decimal?)null : Math.Round((decimal)(shopitem.node.FeedbackCount / shopitem.node.ExauditCount * line), 2);
                            Xauditprogress2.children.Add(shopitem);
                        }

                        // Orders shops by price percent descending, with null values placed after
                        // all numbers, then by check days descending, then by name.
                        Xauditprogress2.children = Xauditprogress2.children.OrderByDescending(s => s.node.PricePercent).ThenByDescending(s => s.node.TypeDays).ThenBy(s => s.node.Name).ToList();
                    }

                    // Added in the order given by the grouping loop, i.e. service-area index order
                    // within the region.
                    Xauditprogress.children.Add(Xauditprogress2);
                }

                // Region counts are sums over service-area children; Sum over nullable decimals
                // skips nulls and returns 0 when all are null.
                Xauditprogress.node.TypePoint = Xauditprogress.children.Sum(s => s.node.TypePoint);
                Xauditprogress.node.ExauditCount = Xauditprogress.children.Sum(s => s.node.ExauditCount);
                Xauditprogress.node.FeedbackCount = Xauditprogress.children.Sum(s => s.node.FeedbackCount);
                Xauditprogress.node.TypeCount = Xauditprogress.children.Sum(s => s.node.TypeCount);
                Xauditprogress.node.PriceMore = Xauditprogress.children.Sum(s => s.node.PriceMore);
                Xauditprogress.node.PriceLess = Xauditprogress.children.Sum(s => s.node.PriceLess);
                Xauditprogress.node.TotalSellAmount = Xauditprogress.children.Sum(s => s.node.TotalSellAmount);
                // Region rates are recomputed from the summed counts rather than averaged, e.g.
                // children with 2/10 and 4/30 give 6 / 40 * 100 = 15.
                Xauditprogress.node.ExauditRate = Xauditprogress.node.TypeCount == 0 ? (decimal?)null : Math.Round((decimal)(Xauditprogress.node.ExauditCount / Xauditprogress.node.TypeCount * line), 2);
                Xauditprogress.node.FeedbackRate = Xauditprogress.node.ExauditCount == 0 ? (decimal?)null : Math.Round((decimal)(Xauditprogress.node.FeedbackCount / Xauditprogress.node.ExauditCount * line), 2);
                // Region price percent is (PriceMore - PriceLess) / TotalSellAmount * 1000, null
                // when that amount is 0, rounded to 2 places.
                Xauditprogress.node.PricePercent = Xauditprogress.node.TotalSellAmount == 0 ? (decimal?)null : Math.Round((decimal)((Xauditprogress.node.PriceMore - Xauditprogress.node.PriceLess) / Xauditprogress.node.TotalSellAmount * line2), 2);

                // Regions are appended in region-index order from the outer query.
                auditListModel_all.Add(Xauditprogress);
            }

            // The returned list always holds exactly one node.
            List<NestingModel<CheckAccountReportModel>> auditListModel_alltwo = new List<NestingModel<CheckAccountReportModel>>();
            // Grand-total node labelled 合计, whose counts are sums over all region nodes.
            NestingModel<CheckAccountReportModel> auditHJ = new NestingModel<CheckAccountReportModel>()
            {
                node = new CheckAccountReportModel()
                {
                    Name = "合计",
                    TypePoint = auditListModel_all.Sum(s => s.node.TypePoint),
                    ExauditCount = auditListModel_all.Sum(s => s.node.ExauditCount),
                    FeedbackCount = auditListModel_all.Sum(s => s.node.FeedbackCount),
                    TypeCount = auditListModel_all.Sum(s => s.node.TypeCount),
                    PriceMore = auditListModel_all.Sum(s => s.node.PriceMore),
                    PriceLess = auditListModel_all.Sum(s => s.node.PriceLess),
                    TotalSellAmount = auditListModel_all.Sum(s => s.node.TotalSellAmount),
                },
                children = new List<NestingModel<CheckAccountReportModel>>(),
            };
            // Same rate rules as the region level: null on a zero denominator, otherwise rounded
            // to 2 places.
            auditHJ.node.ExauditRate = auditHJ.node.TypeCount == 0 ? (decimal?)null : Math.Round((decimal)(auditHJ.node.ExauditCount / auditHJ.node.TypeCount * line), 2);
            auditHJ.node.FeedbackRate = auditHJ.node.ExauditCount == 0 ? (decimal?)null : Math.Round((decimal)(auditHJ.node.FeedbackCount / auditHJ.node.ExauditCount * line), 2);
            // Total price percent uses the per-mille multiplier on the summed totals, e.g. (500 -
            // 200) / 100000 * 1000 = 3.
            auditHJ.node.PricePercent = auditHJ.node.TotalSellAmount == 0 ? (decimal?)null : Math.Round((decimal)((auditHJ.node.PriceMore - auditHJ.node.PriceLess) / auditHJ.node.TotalSellAmount * line2), 2);
            // The region nodes become the total node's children, giving total, region, service
            // area and optionally shop levels.
            auditHJ.children.AddRange(auditListModel_all);
            auditListModel_alltwo.Add(auditHJ);
            return auditListModel_alltwo;
        }
    }
}
