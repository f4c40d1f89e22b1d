/*
 * Builds monthly revenue summary records for business projects by reading contract, shop and daily
 * settlement tables, and writes one record per project period through StorageProjectRevenue.
 * SolidProjectRevenue first loads every project period that touches the statistics month, along
 * with the shops that describe them, the month's existing summary rows and the previous month's
 * rows. It then walks the periods in project-name and start-date order. For each period it can
 * build two records, each summed from daily takings clipped to the month: a decoration record
 * keyed by royalty id 0, and a normal-operation record keyed by its royalty id. KeepIdChars
 * reduces id lists before they are spliced into SQL text.
 */
using System;
using System.Data;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 固化经营项目月度营收数据
        /// </summary>
        /// <param name="StatisticsMonth">统计月份</param>
        /// <param name="ServerpartId">服务区Id</param>
        /// <param name="ProjectId">项目id</param>
        public static void SolidProjectRevenue(Transaction transaction, string StatisticsMonth, string ServerpartId, string ProjectId)
        {
            // This SERVERPART object is built on the caller's transaction. It runs every query
            // below except the project query, and it runs all the writes.
            SERVERPART rdSERVERPART = new SERVERPART(transaction);
            // Both id lists are reduced to digits, commas and hyphens before they go inside IN
            // (...). A null or blank list stays as it is, so the matching filter below is skipped.
            // A list with no usable character becomes NULL, which matches no row.
            ServerpartId = KeepIdChars(ServerpartId);
            ProjectId = KeepIdChars(ProjectId);
            // sql first collects the optional filter text, which is spliced into both halves of
            // the project query as {2}.
            string sql = "";
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // A project's SERVERPARTSHOP_ID can hold several comma-separated shop ids.
                // Wrapping both sides in commas makes LIKE match whole ids only, so shop 12
                // matches ',5,12,' but not ',112,'.
                sql += @" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S 
                    WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%' AND 
                        S.SERVERPART_ID IN (" + ServerpartId + "))";
            }
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                // The project filter is appended to both union halves, and projectWhere below
                // repeats it for the summary tables.
                sql += @" AND A.BUSINESSPROJECT_ID IN (" + ProjectId + ")";
            }
            // Dtime holds the date condition used by the normal-operation queries; each branch
            // further down assigns it before use.
            string Dtime;
            // The window starts on the month's first day. For the current month, detected by
            // comparing with today's yyyyMM, it ends yesterday instead of on the month's last day.
            string firstDayOfMonth = CommonHelper.GetFirstDayOfMonth(StatisticsMonth);
            string lastDayOfMonth = (StatisticsMonth == DateTime.Now.ToString("yyyyMM")) ? DateTime.Now.AddDays(-1).ToShortDateString() : CommonHelper.GetLastDayOfMonth(StatisticsMonth, true);
            //查询经营项目的经营期间在统计月份内的日志记录
            sql = string.Format(@"SELECT 
                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                    B.SHOPROYALTY_ID,B.STARTDATE,B.ENDDATE,C.DECORATE_STARTDATE,C.DECORATE_ENDDATE 
                FROM 
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                    CONTRACT_STORAGE.T_SHOPROYALTY B,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    B.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                    A.SERVERPARTSHOP_ID IS NOT NULL AND A.PROJECT_VALID = 1 AND 
                    B.STARTDATE <= TO_DATE('{0}','YYYY/MM/DD') AND 
                    B.ENDDATE >= TO_DATE('{1}','YYYY/MM/DD'){2} 
                UNION ALL 
                SELECT 
                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                    NULL,NULL,NULL,C.DECORATE_STARTDATE,C.DECORATE_ENDDATE 
                FROM 
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                WHERE 
                    A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                    A.SERVERPARTSHOP_ID IS NOT NULL AND A.PROJECT_VALID = 1 AND 
                    A.PROJECT_STARTDATE > TO_DATE('{0}','YYYY/MM/DD') AND 
                    C.DECORATE_STARTDATE <= TO_DATE('{0}','YYYY/MM/DD'){2}", lastDayOfMonth, firstDayOfMonth, sql);
            // The first union half returns one row per royalty period that overlaps the window
            // (starting on or before the last day, ending on or after the first day), together
            // with its contract's decoration dates. The second half returns valid projects whose
            // PROJECT_STARTDATE lies after the window but whose decoration has already begun, with
            // the royalty columns null, so only a decoration record can be built for them.
            DataTable dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(sql);

            //查询门店信息
            sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE " + (string.IsNullOrWhiteSpace(ServerpartId) ? "ISVALID = 1" : "SERVERPART_ID IN (" + ServerpartId + ")");
            // These are the shops of the chosen service areas, or every valid shop when no area is
            // given. They are used only to find each project's SERVERPART_ID and to build a name
            // for the log lines.
            DataTable dtserverpartshop = rdSERVERPART.ExecuteDataTable(sql);

            //查询已使用的营收数据
            string projectWhere;
            // The same project restriction is reused for both summary-table queries below.
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                projectWhere = " AND BUSINESSPROJECT_ID IN (" + ProjectId + ")";
            }
            else
            {
                projectWhere = "";
            }
            // STATISTICS_MONTH is compared as a bare number, so the month also passes through
            // KeepIdChars. Of the rows loaded, state 1 rows are updated in place and state 2 rows
            // are fed into the record through AccumulateLastMonth.
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTREVENUE WHERE STATISTICS_MONTH = " + KeepIdChars(StatisticsMonth) + projectWhere + " AND PROJECTREVENUE_STATE IN (1,2)";
            DataTable dtsummary = rdSERVERPART.ExecuteDataTable(sql);

            //查询上月数据
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTREVENUE WHERE STATISTICS_MONTH = " + CommonHelper.GetLastMonth(StatisticsMonth, -1) + " AND PROJECTREVENUE_STATE = 1" + projectWhere;
            // These are the state 1 rows of the month given by
            // CommonHelper.GetLastMonth(StatisticsMonth, -1), under the same project filter. Each
            // record looks up its own key among them.
            DataTable dtLastMonth = rdSERVERPART.ExecuteDataTable(sql);

            // j totals the affected-row counts of every write and is reported in the final log
            // line.
            int j = 0;
            // Sorting by project name and then royalty start date processes each project's periods
            // in time order.
            foreach (DataRow dr in dt.Select("", "BUSINESSPROJECT_NAME,STARTDATE"))
            {
                string shopName = "";
                int? SERVERPART_ID = null;
                DateTime? decorate_startdate = null, decorate_enddate = null;
                // Decoration dates stay null when the column is empty. The lifted comparisons
                // below are then false, so such a project gets no decoration record and its normal
                // record uses the whole clipped royalty period.
                if (dr["DECORATE_STARTDATE"].ToString() != "")
                {
                    decorate_startdate = Convert.ToDateTime(dr["DECORATE_STARTDATE"]);
                }
                if (dr["DECORATE_ENDDATE"].ToString() != "")
                {
                    decorate_enddate = Convert.ToDateTime(dr["DECORATE_ENDDATE"]);
                }
                // The project's shop id list becomes a DataTable filter. The first matching shop
                // supplies SERVERPART_ID and the service area name, and the short names of all
                // matching shops are joined after that name for the log messages.
                sql = "SERVERPARTSHOP_ID IN (" + dr["SERVERPARTSHOP_ID"] + ")";
                if (dtserverpartshop.Select(sql).Length > 0)
                {
                    DataRow drserverpartshop = dtserverpartshop.Select(sql)[0];
                    SERVERPART_ID = TypeParseExtenions.TryParseToInt(drserverpartshop["SERVERPART_ID"], 0);
                    dtserverpartshop.DefaultView.RowFilter = sql;
                    shopName = drserverpartshop["SERVERPART_NAME"] + CommonHelper.JoinStrFromDataTable(dtserverpartshop.DefaultView.ToTable(), "SHOPSHORTNAME", ",", "");
                }
                else
                {
                    // With no matching shop the log name is empty, and SERVERPART_ID stays null on
                    // the written record.
                    shopName = "";
                }
                // A decoration record is built only when the decoration period overlaps the
                // window: it starts on or before the last day and ends on or after the first day.
                if (decorate_startdate <= Convert.ToDateTime(lastDayOfMonth))
                {
                    if (decorate_enddate >= Convert.ToDateTime(firstDayOfMonth))
                    {
                        //查询【装修期】经营日志记录
                        LogUtil.WriteLog(null, "开始生成" + shopName + StatisticsMonth + "装修期记录", DateTime.Now.ToString("yyyyMMdd") + "_SolidProjectRevenue");
                        // Decoration records are keyed by the project with SHOPROYALTY_ID 0, which
                        // keeps them apart from the normal-operation records keyed by a real
                        // royalty id.
                        sql = "BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"] + " and SHOPROYALTY_ID = 0";
                        DataRow outrow;
                        // An existing state 1 row is reused, so columns not set below keep their
                        // stored values. Otherwise a new row with the same schema is filled; this
                        // method does not add it to dtsummary and only hands it to
                        // StorageProjectRevenue.
                        if (dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 1").Length > 0)
                        {
                            outrow = dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 1")[0];
                        }
                        else
                        {
                            outrow = dtsummary.NewRow();
                        }
                        // These are the month's state 2 row and the previous month's row for the
                        // same key; either may be null.
                        DataRow dtSummaryMobile = dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 2").FirstOrDefault();
                        DataRow dtLastMonthRow = dtLastMonth.Select(sql).FirstOrDefault();
                        // This query sums the daily settlements of the project's shops and splits
                        // each total into an A part (SHOPREGION below 30) and a B part (30 and
                        // above). REVENUE_AMOUNT is CASHPAY, MOBILEPAY_AMOUNT is TICKETBILL plus
                        // OTHERPAY, and CASHPAY_AMOUNT is CASH. Having no GROUP BY, it returns one
                        // row even when nothing matches, with every value null.
                        sql = @"SELECT 
                            MAX(A.PROVINCE_CODE) AS PROVINCE_ID,
                            MAX(B.SERVERPART_ID) AS SERVERPART_ID,
                            WM_CONCAT(DISTINCT B.SHOPTRADE) AS SHOPTRADE,
                            WM_CONCAT(DISTINCT B.SHOPSHORTNAME) AS SHOPSHORTNAME,

                            SUM(A.CASHPAY) AS REVENUE_AMOUNT,
                            SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_A,
                            SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_B,
                            
                            SUM(A.TICKETBILL + A.OTHERPAY) AS MOBILEPAY_AMOUNT,
                            SUM(CASE WHEN B.SHOPREGION < 30 THEN A.TICKETBILL + A.OTHERPAY END) AS MOBILEPAY_AMOUNT_A,
                            SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.TICKETBILL + A.OTHERPAY END) AS MOBILEPAY_AMOUNT_B,
                            
                            SUM(A.CASH) AS CASHPAY_AMOUNT,
                            SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH END) AS CASHPAY_AMOUNT_A,
                            SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH END) AS CASHPAY_AMOUNT_B,
                            
                            SUM(A.CASH_CORRECT) AS CASH_CORRECT,
                            SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_A,
                            SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_B,
                            
                            SUM(A.MOBILE_CORRECT) AS MOBILE_CORRECT,
                            SUM(CASE WHEN B.SHOPREGION < 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_A,
                            SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_B 
                        FROM 
                            HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.SHOPCODE = B.SHOPCODE AND A.VALID = 1 AND 
                            A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND 
                            A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD') + 1 AND 
                            B.SERVERPARTSHOP_ID IN ({2})";
                        // The range is the decoration period clipped to the window: the later of
                        // decoration start and first day, up to the earlier of decoration end and
                        // last day. The upper bound is end plus one day, exclusive, so the whole
                        // end day counts. For example, decoration from the 20th of this month to
                        // the 10th of the next sums the 20th through the window's last day.
                        sql = string.Format(sql, Convert.ToDateTime(dr["DECORATE_STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : decorate_startdate.Value.ToShortDateString(), (decorate_enddate > DateTime.Parse(lastDayOfMonth) ? lastDayOfMonth : Convert.ToDateTime(dr["DECORATE_ENDDATE"]).ToShortDateString()), dr["SERVERPARTSHOP_ID"]);
                        // The key columns are set on every record, and BUSINESSTRADE_TYPE is
                        // always 3 for records built here.
                        DataTable dtref = rdSERVERPART.ExecuteDataTable(sql);
                        outrow["BUSINESSPROJECT_ID"] = dr["BUSINESSPROJECT_ID"];
                        outrow["SERVERPARTSHOP_ID"] = dr["SERVERPARTSHOP_ID"];
                        outrow["SHOPROYALTY_ID"] = 0;
                        outrow["BUSINESSTRADE_TYPE"] = 3;
                        outrow["STATISTICS_MONTH"] = StatisticsMonth;
                        outrow["SERVERPART_ID"] = SERVERPART_ID;
                        // Column 0 is MAX(PROVINCE_CODE), which is empty only when no daily row
                        // matched. A record is written when there is daily data, a previous-month
                        // row or a state 2 row; otherwise nothing is written for it.
                        if (dtref.Rows[0][0].ToString() != "" || dtLastMonthRow != null || dtSummaryMobile != null)
                        {
                            if (dtref.Rows[0][0].ToString() != "")
                            {
                                DataRow threfrow = dtref.Rows[0];
                                // Correction amounts are read from T_ENDACCOUNT only when the
                                // decoration ends inside the window. Otherwise the CORRECT_AMOUNT
                                // columns keep whatever outrow already held, which is nothing for
                                // a new row.
                                if (decorate_enddate <= Convert.ToDateTime(lastDayOfMonth))
                                {
                                    sql = @"SELECT 
                                        SUM(A.CORRECT_AMOUNT) AS CORRECT_AMOUNT,
                                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_A,
                                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_B 
                                    FROM 
                                        HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                    WHERE 
                                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                                        A.SHOPCODE = B.SHOPCODE AND A.VALID = 1 AND 
                                        A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND 
                                        A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD') + 1 AND 
                                        B.SERVERPARTSHOP_ID IN ({2})";
                                    // This uses the same clipped decoration range as the daily
                                    // query above.
                                    sql = string.Format(sql, Convert.ToDateTime(dr["DECORATE_STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : decorate_startdate.Value.ToShortDateString(), (decorate_enddate > DateTime.Parse(lastDayOfMonth) ? lastDayOfMonth : decorate_enddate.Value.ToShortDateString()), dr["SERVERPARTSHOP_ID"]);
                                    DataTable dtrefcorrect = rdSERVERPART.ExecuteDataTable(sql);
                                    // The aggregate has no GROUP BY, so it returns exactly one row
                                    // and this check holds whenever the query returns.
                                    if (dtrefcorrect.Rows.Count > 0)
                                    {
                                        outrow["CORRECT_AMOUNT"] = dtrefcorrect.Rows[0][0];
                                        outrow["CORRECT_AMOUNT_A"] = dtrefcorrect.Rows[0][1];
                                        outrow["CORRECT_AMOUNT_B"] = dtrefcorrect.Rows[0][2];
                                    }
                                }                            
                                // Every total and its A and B split are copied from the daily
                                // aggregate. An A or B sum is null when no shop of that region had
                                // data.
                                outrow["PROVINCE_ID"] = threfrow["PROVINCE_ID"];
                                outrow["SHOPTRADE"] = threfrow["SHOPTRADE"];
                                outrow["REVENUE_AMOUNT"] = threfrow["REVENUE_AMOUNT"];
                                outrow["MOBILEPAY_AMOUNT"] = threfrow["MOBILEPAY_AMOUNT"];
                                outrow["CASHPAY_AMOUNT"] = threfrow["CASHPAY_AMOUNT"];
                                outrow["CASH_CORRECT"] = threfrow["CASH_CORRECT"];
                                outrow["MOBILE_CORRECT"] = threfrow["MOBILE_CORRECT"];
                                outrow["REVENUE_AMOUNT_A"] = threfrow["REVENUE_AMOUNT_A"];
                                outrow["REVENUE_AMOUNT_B"] = threfrow["REVENUE_AMOUNT_B"];
                                outrow["MOBILEPAY_AMOUNT_A"] = threfrow["MOBILEPAY_AMOUNT_A"];
                                outrow["MOBILEPAY_AMOUNT_B"] = threfrow["MOBILEPAY_AMOUNT_B"];
                                outrow["CASHPAY_AMOUNT_A"] = threfrow["CASHPAY_AMOUNT_A"];
                                outrow["CASHPAY_AMOUNT_B"] = threfrow["CASHPAY_AMOUNT_B"];
                                outrow["CASH_CORRECT_A"] = threfrow["CASH_CORRECT_A"];
                                outrow["CASH_CORRECT_B"] = threfrow["CASH_CORRECT_B"];
                                outrow["MOBILE_CORRECT_A"] = threfrow["MOBILE_CORRECT_A"];
                                outrow["MOBILE_CORRECT_B"] = threfrow["MOBILE_CORRECT_B"];
                            }
                            else
                            {
                                // Without daily data the amounts become zero, while PROVINCE_ID
                                // and SHOPTRADE keep their previous values, which are empty on a
                                // new row.
                                outrow["REVENUE_AMOUNT"] = 0;
                                outrow["MOBILEPAY_AMOUNT"] = 0;
                                outrow["CASHPAY_AMOUNT"] = 0;
                                outrow["CASH_CORRECT"] = 0;
                                outrow["MOBILE_CORRECT"] = 0;
                                outrow["REVENUE_AMOUNT_A"] = 0;
                                outrow["REVENUE_AMOUNT_B"] = 0;
                                outrow["MOBILEPAY_AMOUNT_A"] = 0;
                                outrow["MOBILEPAY_AMOUNT_B"] = 0;
                                outrow["CASHPAY_AMOUNT_A"] = 0;
                                outrow["CASHPAY_AMOUNT_B"] = 0;
                                outrow["CASH_CORRECT_A"] = 0;
                                outrow["CASH_CORRECT_B"] = 0;
                                outrow["MOBILE_CORRECT_A"] = 0;
                                outrow["MOBILE_CORRECT_B"] = 0;
                            }
                            // When PROVINCE_ID is still empty, the province and trade come from
                            // the previous month's row. outrow and that row then go to
                            // AccumulateLastMonth.
                            if (dtLastMonthRow != null)
                            {
                                if (outrow["PROVINCE_ID"].ToString() == "")
                                {
                                    outrow["PROVINCE_ID"] = dtLastMonthRow["PROVINCE_ID"];
                                    outrow["SHOPTRADE"] = dtLastMonthRow["SHOPTRADE"];
                                }
                                AccumulateLastMonth(outrow, dtLastMonthRow);
                            }
                            // The state 2 row is handled after the previous month's row in the
                            // same way, filling the province and trade only if they are still
                            // empty.
                            if (dtSummaryMobile != null)
                            {
                                if (outrow["PROVINCE_ID"].ToString() == "")
                                {
                                    outrow["PROVINCE_ID"] = dtSummaryMobile["PROVINCE_ID"];
                                    outrow["SHOPTRADE"] = dtSummaryMobile["SHOPTRADE"];
                                }
                                AccumulateLastMonth(outrow, dtSummaryMobile);
                            }
                            // StorageProjectRevenue turns the filled row into a SQL statement, and
                            // the affected row count is added to j.
                            sql = StorageProjectRevenue(outrow);
                            j += rdSERVERPART.ExecuteNonQuery(sql);
                        }
                    }
                }
                //查询【正常经营期】经营日志记录
                if (dr["SHOPROYALTY_ID"].ToString() != "")
                {
                    // Only rows from the first union half carry a royalty id, so projects that
                    // have not started get no normal-operation record.
                    LogUtil.WriteLog(null, "开始生成" + shopName + StatisticsMonth + "正常经营期记录", DateTime.Now.ToString("yyyyMMdd") + "_SolidProjectRevenue");
                    // Normal-operation records are keyed by project and royalty id, so each
                    // royalty period overlapping the month gets its own record.
                    sql = "BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"] + " and SHOPROYALTY_ID = " + dr["SHOPROYALTY_ID"];
                    DataRow outrow;
                    if (dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 1").Length > 0)
                    {
                        outrow = dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 1")[0];
                    }
                    else
                    {
                        // As for decoration records, an existing state 1 row is reused and
                        // otherwise a new row is filled, without being added to dtsummary here.
                        outrow = dtsummary.NewRow();
                    }
                    DataRow dtSummaryMobile = dtsummary.Select(sql + " AND PROJECTREVENUE_STATE = 2").FirstOrDefault();
                    DataRow dtLastMonthRow = dtLastMonth.Select(sql).FirstOrDefault();
                    // Dtime restricts A.STATISTICS_DATE to the royalty period clipped to the
                    // window, with decoration days cut out when the decoration overlaps it.
                    if (decorate_startdate <= Convert.ToDateTime(lastDayOfMonth))
                    {
                        if (decorate_enddate >= Convert.ToDateTime(firstDayOfMonth))
                        {
                            if (decorate_enddate <= Convert.ToDateTime(lastDayOfMonth))
                            {
                                // When the decoration overlaps the window and ends inside it, the
                                // filter keeps royalty days before the decoration start plus days
                                // after the decoration end up to the clipped royalty end. For
                                // example, a royalty covering the whole month with decoration on
                                // the 10th to the 15th keeps the 1st to the 9th and the 16th to
                                // the end. If the decoration began before the window, the first
                                // range is empty.
                                Dtime = " AND ((A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND " +
                                        "A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD')) OR " +
                                        "(A.STATISTICS_DATE < TO_DATE('{2}','YYYY/MM/DD') + 1 AND " +
                                        "A.STATISTICS_DATE >= TO_DATE('{3}', 'YYYY/MM/DD') + 1))";
                                // Royalty dates are written as the date part of the column's text,
                                // and decoration dates through ToShortDateString. Start and end
                                // are clipped to the window as in the decoration query.
                                Dtime = string.Format(Dtime, Convert.ToDateTime(dr["STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : dr["STARTDATE"].ToString().Split(' ')[0], Convert.ToDateTime(dr["DECORATE_STARTDATE"]).ToShortDateString(), (Convert.ToDateTime(dr["ENDDATE"]) > DateTime.Parse(lastDayOfMonth) ? lastDayOfMonth : dr["ENDDATE"].ToString().Split(' ')[0]), Convert.ToDateTime(dr["DECORATE_ENDDATE"]).ToShortDateString());
                            }
                            else
                            {
                                // When the decoration overlaps the window and runs past its last
                                // day, only royalty days before the decoration start are kept; the
                                // upper bound excludes the decoration start day itself.
                                Dtime = " AND A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND " +
                                        "A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD')";
                                Dtime = string.Format(Dtime, Convert.ToDateTime(dr["STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : dr["STARTDATE"].ToString().Split(' ')[0], Convert.ToDateTime(dr["DECORATE_STARTDATE"]).ToShortDateString());
                            }
                        }
                        else
                        {
                            // When the decoration ended before the window or has no end date, the
                            // whole clipped royalty period counts, with its end day included
                            // through the plus-one bound.
                            Dtime = string.Format(" AND A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND " +
                                        "A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD') + 1", Convert.ToDateTime(dr["STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : dr["STARTDATE"].ToString().Split(' ')[0], (Convert.ToDateTime(dr["ENDDATE"]) > DateTime.Parse(lastDayOfMonth) ? lastDayOfMonth : dr["ENDDATE"].ToString().Split(' ')[0]));
                        }
                    }
                    else
                    {
                        // When the decoration starts after the window or has no start date, the
                        // whole clipped royalty period counts as well.
                        Dtime = string.Format(" AND A.STATISTICS_DATE >= TO_DATE('{0}','YYYY/MM/DD') AND " +
                                        "A.STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD') + 1", Convert.ToDateTime(dr["STARTDATE"]) < DateTime.Parse(firstDayOfMonth) ? firstDayOfMonth : dr["STARTDATE"].ToString().Split(' ')[0], (Convert.ToDateTime(dr["ENDDATE"]) > DateTime.Parse(lastDayOfMonth) ? lastDayOfMonth : dr["ENDDATE"].ToString().Split(' ')[0]));
                    }
                    // This is the same daily aggregate and A/B split as for the decoration record,
                    // but restricted by Dtime instead of one fixed range.
                    sql = string.Format(@"SELECT 
                        MAX(A.PROVINCE_CODE) AS PROVINCE_ID,
                        MAX(B.SERVERPART_ID) AS SERVERPART_ID,
                        WM_CONCAT(DISTINCT B.SHOPTRADE) AS SHOPTRADE,
                        WM_CONCAT(DISTINCT B.SHOPSHORTNAME) AS SHOPSHORTNAME,

                        SUM(A.CASHPAY) AS REVENUE_AMOUNT,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASHPAY END) AS REVENUE_AMOUNT_B,
                            
                        SUM(A.TICKETBILL + A.OTHERPAY) AS MOBILEPAY_AMOUNT,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.TICKETBILL + A.OTHERPAY END) AS MOBILEPAY_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.TICKETBILL + A.OTHERPAY END) AS MOBILEPAY_AMOUNT_B,
                            
                        SUM(A.CASH) AS CASHPAY_AMOUNT,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH END) AS CASHPAY_AMOUNT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH END) AS CASHPAY_AMOUNT_B,
                            
                        SUM(A.CASH_CORRECT) AS CASH_CORRECT,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CASH_CORRECT END) AS CASH_CORRECT_B,
                            
                        SUM(A.MOBILE_CORRECT) AS MOBILE_CORRECT,
                        SUM(CASE WHEN B.SHOPREGION < 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_A,
                        SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.MOBILE_CORRECT END) AS MOBILE_CORRECT_B 
                    FROM 
                        HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SHOPCODE = B.SHOPCODE AND A.VALID = 1 AND 
                        B.SERVERPARTSHOP_ID IN ({0}){1}", dr["SERVERPARTSHOP_ID"], Dtime);
                    DataTable dtref = rdSERVERPART.ExecuteDataTable(sql);
                    // The record keeps the royalty id from the project row, so it does not collide
                    // with the decoration record of the same project.
                    outrow["BUSINESSPROJECT_ID"] = dr["BUSINESSPROJECT_ID"];
                    outrow["SERVERPARTSHOP_ID"] = dr["SERVERPARTSHOP_ID"];
                    outrow["SHOPROYALTY_ID"] = dr["SHOPROYALTY_ID"];
                    outrow["BUSINESSTRADE_TYPE"] = 3;
                    outrow["STATISTICS_MONTH"] = StatisticsMonth;
                    outrow["SERVERPART_ID"] = SERVERPART_ID;
                    // As before, a record is written only when there is daily data, a
                    // previous-month row or a state 2 row.
                    if (dtref.Rows[0][0].ToString() != "" || dtLastMonthRow != null || dtSummaryMobile != null)
                    {
                        if (dtref.Rows[0][0].ToString() != "")
                        {
                            DataRow threfrow = dtref.Rows[0];
                            // Corrections are read only when the decoration end is known and lies
                            // inside the window. They use the same Dtime filter on T_ENDACCOUNT,
                            // so decoration days are excluded from them too.
                            if (decorate_enddate <= Convert.ToDateTime(lastDayOfMonth))
                            {
                                sql = @"SELECT 
                                    SUM(A.CORRECT_AMOUNT) AS CORRECT_AMOUNT,
                                    SUM(CASE WHEN B.SHOPREGION < 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_A,
                                    SUM(CASE WHEN B.SHOPREGION >= 30 THEN A.CORRECT_AMOUNT END) AS CORRECT_AMOUNT_B 
                                FROM 
                                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                WHERE 
                                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                                    A.SHOPCODE = B.SHOPCODE AND A.VALID = 1 AND 
                                    B.SERVERPARTSHOP_ID IN ({0}){1}";
                                sql = string.Format(sql, dr["SERVERPARTSHOP_ID"], Dtime);
                                DataTable dtrefcorrect = rdSERVERPART.ExecuteDataTable(sql);
                                if (dtrefcorrect.Rows.Count > 0)
                                {
                                    outrow["CORRECT_AMOUNT"] = dtrefcorrect.Rows[0][0];
                                    outrow["CORRECT_AMOUNT_A"] = dtrefcorrect.Rows[0][1];
                                    outrow["CORRECT_AMOUNT_B"] = dtrefcorrect.Rows[0][2];
                                }
                            }                                                    
                            // Daily totals and their A and B splits replace any values the reused
                            // row held.
                            outrow["PROVINCE_ID"] = threfrow["PROVINCE_ID"];
                            outrow["SHOPTRADE"] = threfrow["SHOPTRADE"];
                            outrow["REVENUE_AMOUNT"] = threfrow["REVENUE_AMOUNT"];
                            outrow["MOBILEPAY_AMOUNT"] = threfrow["MOBILEPAY_AMOUNT"];
                            outrow["CASHPAY_AMOUNT"] = threfrow["CASHPAY_AMOUNT"];
                            outrow["CASH_CORRECT"] = threfrow["CASH_CORRECT"];
                            outrow["MOBILE_CORRECT"] = threfrow["MOBILE_CORRECT"];
                            outrow["REVENUE_AMOUNT_A"] = threfrow["REVENUE_AMOUNT_A"];
                            outrow["REVENUE_AMOUNT_B"] = threfrow["REVENUE_AMOUNT_B"];
                            outrow["MOBILEPAY_AMOUNT_A"] = threfrow["MOBILEPAY_AMOUNT_A"];
                            outrow["MOBILEPAY_AMOUNT_B"] = threfrow["MOBILEPAY_AMOUNT_B"];
                            outrow["CASHPAY_AMOUNT_A"] = threfrow["CASHPAY_AMOUNT_A"];
                            outrow["CASHPAY_AMOUNT_B"] = threfrow["CASHPAY_AMOUNT_B"];
                            outrow["CASH_CORRECT_A"] = threfrow["CASH_CORRECT_A"];
                            outrow["CASH_CORRECT_B"] = threfrow["CASH_CORRECT_B"];
                            outrow["MOBILE_CORRECT_A"] = threfrow["MOBILE_CORRECT_A"];
                            outrow["MOBILE_CORRECT_B"] = threfrow["MOBILE_CORRECT_B"];
                        }
                        else
                        {
                            // Without daily data the amounts are zeroed, and the province and
                            // trade are left as they were.
                            outrow["REVENUE_AMOUNT"] = 0;
                            outrow["MOBILEPAY_AMOUNT"] = 0;
                            outrow["CASHPAY_AMOUNT"] = 0;
                            outrow["CASH_CORRECT"] = 0;
                            outrow["MOBILE_CORRECT"] = 0;
                            outrow["REVENUE_AMOUNT_A"] = 0;
                            outrow["REVENUE_AMOUNT_B"] = 0;
                            outrow["MOBILEPAY_AMOUNT_A"] = 0;
                            outrow["MOBILEPAY_AMOUNT_B"] = 0;
                            outrow["CASHPAY_AMOUNT_A"] = 0;
                            outrow["CASHPAY_AMOUNT_B"] = 0;
                            outrow["CASH_CORRECT_A"] = 0;
                            outrow["CASH_CORRECT_B"] = 0;
                            outrow["MOBILE_CORRECT_A"] = 0;
                            outrow["MOBILE_CORRECT_B"] = 0;
                        }
                        // The previous month's row first, then the month's state 2 row, supply the
                        // province and trade when these are still empty, and each goes to
                        // AccumulateLastMonth with outrow.
                        if (dtLastMonthRow != null)
                        {
                            if (outrow["PROVINCE_ID"].ToString() == "")
                            {
                                outrow["PROVINCE_ID"] = dtLastMonthRow["PROVINCE_ID"];
                                outrow["SHOPTRADE"] = dtLastMonthRow["SHOPTRADE"];
                            }
                            AccumulateLastMonth(outrow, dtLastMonthRow);
                        }
                        if (dtSummaryMobile != null)
                        {
                            if (outrow["PROVINCE_ID"].ToString() == "")
                            {
                                outrow["PROVINCE_ID"] = dtSummaryMobile["PROVINCE_ID"];
                                outrow["SHOPTRADE"] = dtSummaryMobile["SHOPTRADE"];
                            }
                            AccumulateLastMonth(outrow, dtSummaryMobile);
                        }
                        // The statement from StorageProjectRevenue is executed on the shared
                        // SERVERPART object, and its affected row count is added to j.
                        sql = StorageProjectRevenue(outrow);
                        j += rdSERVERPART.ExecuteNonQuery(sql);
                    }
                }
            }
            // The closing log line reports the month and the total affected-row count across both
            // record kinds.
            LogUtil.WriteLog(null, "【固化经营项目月度营收数据】" + StatisticsMonth + "本次记录日志" + j.ToString() + "条", DateTime.Now.ToString("yyyyMMdd") + "_SolidProjectRevenue");
        }

        /// <summary>
        /// Keeps only digits, commas and hyphens, so "12, 34;x" becomes "12,34". Null or blank
        /// input comes back unchanged, which lets callers skip their filter. Input with nothing
        /// left becomes the literal NULL, so IN (NULL) selects no row instead of producing an empty
        /// list.
        /// </summary>
        private static string KeepIdChars(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }
            string result = new string(value.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-').ToArray());
            return result == "" ? "NULL" : result;
        }
    }
}
