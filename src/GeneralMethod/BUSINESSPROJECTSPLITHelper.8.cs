/*
 * Fills a settlement project model with a shop's revenue, payment and royalty totals for a
 * reconciliation period by running aggregate queries and copying the first result row into the
 * model's fields. GetShopRevenue first turns the model's comma-separated shop IDs into a numeric
 * IN list through FormatShopIdList and builds an optional filter that drops the decoration period.
 * It then picks a data source from the settlement mode and business type. Projects on the split
 * logic read the daily split table, compare the day's figure with the older daily table, and may
 * add the previous day's project split record. The other projects read the older daily table or
 * the end-of-day account table. All queries run on the caller's transaction, and results go only
 * into the passed model.
 */
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using SuperMap.RealEstate.PlatForm.Highway.Storage.Business;
using SuperMap.RealEstate.PlatForm.Highway.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// 获取铺位营业额信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SettlementMode">结算模式</param>
        /// <param name="StatisticsDate">对账日期</param>
        /// <param name="SwitchDate">切换日期</param>
        /// <param name="ShopInfo">管理平台返回的铺位信息</param>
        /// <param name="ProjectSplitModel">项目结算信息</param>
        /// <param name="BusinessState">营业状态</param>
        /// <param name="startDecorate"></param>
        /// <param name="endDecorate"></param>
        public static void GetShopRevenue(Transaction transaction, int SettlementMode, DateTime StatisticsDate,
            string SwitchDate, string ShopInfo, string BusinessState, int TransferType,
            AlsaRen.Common.Model.BUSINESSPROJECTSPLITModel ProjectSplitModel,
            int DataSourceType, DateTime? startDecorate = null, DateTime? endDecorate = null)
        {
            DataTable dtShop = new DataTable();
            string sql = "";
            string where = "";
            bool isNewData = false;

            //获取营业额
            ProjectSplitModel.REVENUE_AMOUNT = 0;
            // The revenue fields are zeroed before the early return below, so a project with no
            // shop IDs leaves with zero revenue rather than with the values it came in with.
            ProjectSplitModel.REVENUEDAILY_AMOUNT = 0;
            ProjectSplitModel.DIFDAILY_REVENUE = 0;

            //管理平台返回的铺位服务编号
            if (string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_ID))
            {
                //如果管理平台返回的铺位信息没有该结算项目，则不计算销售额
                return;
            }
            // Every ID is re-parsed as a long, so only integers enter the IN clause built into the
            // SQL below. A non-numeric ID throws before any query runs.
            string shopIds = FormatShopIdList(ProjectSplitModel.SERVERPARTSHOP_ID);

            //根据铺位装修日期加上对账时间间隔组合查询条件
            where = "";
            // The decoration window is removed only when both bounds are given. STATISTICS_DATE is
            // compared as a yyyyMMdd integer here, so with bounds on the 10th and 20th of a month,
            // the 10th through the 20th are excluded.
            if (startDecorate != null && endDecorate != null)
            {
                where = " AND (STATISTICS_DATE < " + Convert.ToDateTime(startDecorate).ToString("yyyyMMdd") + " OR STATISTICS_DATE > " + Convert.ToDateTime(endDecorate).ToString("yyyyMMdd") + ")";
            }

            //查询标识，用于区分是新数据还是旧数据，true：新数据，false：旧数据
            isNewData = SettlementMode == 3000 || SettlementMode == 4000;

            // Settlement modes 3000 and 4000 always use the split table. Mode 2000 uses it only
            // when BUSINESS_TYPE is below 3000. Every other combination falls to the older sources
            // in the else branch.
            if(ProjectSplitModel.BUSINESS_TYPE < 3000 && SettlementMode == 2000)
            {
                isNewData = true;
            }

            //根据铺位ID获取租金及营业额
            ProjectSplitModel.BUSINESSDAYS = 0;
            // These amounts are zeroed so that any field the chosen branch does not set reads 0.
            // The cigarette fields are not in this list and keep their incoming values unless a
            // query below sets them.
            ProjectSplitModel.MOBILEPAY_AMOUNT = 0;
            ProjectSplitModel.CASHPAY_AMOUNT = 0;
            ProjectSplitModel.OTHERPAY_AMOUNT = 0;
            ProjectSplitModel.DIFFERENT_AMOUNT = 0;
            ProjectSplitModel.CORRECT_AMOUNT = 0;
            ProjectSplitModel.ROYALTY_PRICE = 0;
            ProjectSplitModel.SUBROYALTY_PRICE = 0;
            ProjectSplitModel.TICKET_FEE = 0;
            ProjectSplitModel.ROYALTYDAILY_PRICE = 0;
            ProjectSplitModel.SUBROYALTYDAILY_PRICE = 0;
            ProjectSplitModel.TICKETDAILY_FEE = 0;

            if (isNewData)
            {
                // The split range starts at the project start date, moved forward to SwitchDate
                // when the start is earlier. Both are compared as yyyyMMdd integers, so a January
                // start against a March switch in the same year yields SwitchDate. A blank
                // SwitchDate leaves the start date.
                string date = DateTime.Parse(ProjectSplitModel.STARTDATE).ToString("yyyyMMdd");
                if (!string.IsNullOrWhiteSpace(SwitchDate) && date.TryParseToInt() < SwitchDate.TryParseToInt())
                {
                    date = SwitchDate;
                }

                //查询新切换逻辑的铺位营业数据
                sql = $@"SELECT 
                            COUNT(DISTINCT STATISTICS_DATE) AS DATE_COUNT,
                            SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                            SUM(MOBILEPAY_AMOUNT) AS MOBILEPAY_AMOUNT,
                            SUM(CASHPAY_AMOUNT) AS CASHPAY_AMOUNT,
                            SUM(OTHERPAY_AMOUNT) AS OTHERPAY_AMOUNT,
                            SUM(DIFFERENT_AMOUNT) AS DIFFERENT_AMOUNT,
                            SUM(CORRECT_AMOUNT) AS CORRECT_AMOUNT,
                            SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,
                            SUM(SUBROYALTY_PRICE) AS SUBROYALTY_PRICE,
                            SUM(TICKET_FEE) AS TICKET_FEE,
                            SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN REVENUE_AMOUNT ELSE 0 END) AS REVENUEDAILY_AMOUNT,
                            SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN ROYALTY_PRICE ELSE 0 END) AS ROYALTYDAILY_PRICE,
                            SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN SUBROYALTY_PRICE + 
                                CASHPAY_AMOUNT + OTHERPAY_AMOUNT ELSE 0 END) AS SUBROYALTYDAILY_PRICE,
                            SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN TICKET_FEE ELSE 0 END) AS TICKETDAILY_FEE,
                            SUM(CIGARETTE_AMOUNT) AS CIGARETTE_AMOUNT,
                            SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN CIGARETTE_AMOUNT ELSE 0 END) AS CIGARETTEDAILY_AMOUNT 
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT 
                        WHERE 
                            STATISTICS_DATE >= {date.TryParseToInt()} AND STATISTICS_DATE <= {StatisticsDate.ToString("yyyyMMdd")} AND 
                            SERVERPARTSHOP_ID IN ({shopIds}) AND REVENUEDAILYSPLIT_STATE = 1{where}";
                // The query returns one aggregate row for the whole range, plus CASE sums for
                // StatisticsDate alone. The daily sub-royalty already includes cash and other pay
                // in SQL.
                dtShop = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                // COUNT gives 0 when no split rows match, while the SUMs give NULL, so the day
                // count is the test for data.
                if (dtShop.Rows.Count > 0 && dtShop.Rows[0][0].TryParseToInt() > 0)
                {
                    //存在铺位营业时间数据，则表示有进行过账单切分，直接取切分表中的数据即可
                    ProjectSplitModel.BUSINESSDAYS = dtShop.Rows[0][0].TryParseToInt();
                    // Columns are read by position, so these indexes must match the SELECT order
                    // exactly. Adding or moving a column shifts every index after it.
                    ProjectSplitModel.REVENUE_AMOUNT = dtShop.Rows[0][1].TryParseToDecimal();
                    ProjectSplitModel.MOBILEPAY_AMOUNT = dtShop.Rows[0][2].TryParseToDecimal();
                    ProjectSplitModel.CASHPAY_AMOUNT = dtShop.Rows[0][3].TryParseToDecimal();
                    ProjectSplitModel.OTHERPAY_AMOUNT = dtShop.Rows[0][4].TryParseToDecimal();
                    ProjectSplitModel.DIFFERENT_AMOUNT = dtShop.Rows[0][5].TryParseToDecimal();
                    ProjectSplitModel.CORRECT_AMOUNT = dtShop.Rows[0][6].TryParseToDecimal();
                    ProjectSplitModel.ROYALTY_PRICE = dtShop.Rows[0][7].TryParseToDecimal();
                    // The range sub-royalty is summed in SQL without cash and other pay, so they
                    // are added here to match the composition of SUBROYALTYDAILY_PRICE.
                    ProjectSplitModel.SUBROYALTY_PRICE = dtShop.Rows[0][8].TryParseToDecimal() + ProjectSplitModel.CASHPAY_AMOUNT + ProjectSplitModel.OTHERPAY_AMOUNT;
                    ProjectSplitModel.TICKET_FEE = dtShop.Rows[0][9].TryParseToDecimal();
                    ProjectSplitModel.REVENUEDAILY_AMOUNT = dtShop.Rows[0][10].TryParseToDecimal();
                    ProjectSplitModel.ROYALTYDAILY_PRICE = dtShop.Rows[0][11].TryParseToDecimal();
                    ProjectSplitModel.SUBROYALTYDAILY_PRICE = dtShop.Rows[0][12].TryParseToDecimal();
                    ProjectSplitModel.TICKETDAILY_FEE = dtShop.Rows[0][13].TryParseToDecimal();
                    ProjectSplitModel.CIGARETTE_AMOUNT = dtShop.Rows[0][14].TryParseToDecimal();
                    ProjectSplitModel.CIGARETTEDAILY_AMOUNT = dtShop.Rows[0][15].TryParseToDecimal();
                }
                else
                {
                    if (ProjectSplitModel.DATE_TYPE > 2)
                    {
                        //处理重新结算的抽成结算数据
                        ProjectSplitModel.REVENUE_AMOUNT = null;
                    }
                }

                //老铺位对账数据
                sql = $@"SELECT 
                            SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                            SUM(MOBILEPAY_AMOUNT) AS MOBILEPAY_AMOUNT,
                            SUM(CASHPAY_AMOUNT) AS CASHPAY_AMOUNT,
                            SUM(OTHERPAY_AMOUNT) AS OTHERPAY_AMOUNT,
                            SUM(DIFFERENT_AMOUNT) AS DIFFERENT_AMOUNT 
                        FROM 
                            PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                        WHERE 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                            WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                                B.SERVERPARTSHOP_ID IN ({shopIds})) AND 
                            REVENUEDAILY_STATE = 1 AND STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd") + where}";
                // This reads the older daily table for StatisticsDate only. Shops are matched by
                // service area and trade through the shop table, not by shop ID, and the
                // decoration filter is appended to the same integer date test.
                dtShop = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                // The aggregate always returns one row. With no matches its SUM is DBNull, whose
                // string is empty, so DIFDAILY_REVENUE stays 0. Example: a split daily revenue of
                // 1200 and an older daily figure of 1000 give 200.
                if (dtShop.Rows.Count > 0 && dtShop.Rows[0][0].ToString() != "")
                {
                    //差异金额 = 新铺位当日营业额 - 老铺位当日营业额
                    ProjectSplitModel.DIFDAILY_REVENUE = ProjectSplitModel.REVENUEDAILY_AMOUNT - dtShop.Rows[0][0].TryParseToDecimal();
                }

                // date equals SwitchDate when the project started on or before the switch, so the
                // split query began at the switch day. The project record stored for the day
                // before the switch, if any, is then added on top of the split totals.
                if(date == SwitchDate)
                {
                    //解决当天结算后还在继续的营业数据无法更新营业额问题
                    sql = string.Format(@"SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND ACCOUNT_TYPE = 1000 AND SHOPROYALTY_ID = {0} AND BUSINESSPROJECT_ID = {1} AND STATISTICS_DATE = {2}", ProjectSplitModel.SHOPROYALTY_ID, ProjectSplitModel.BUSINESSPROJECT_ID, DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(date)).AddDays(-1).ToString("yyyyMMdd"));

                    // Only the first row is used if several records match.
                    DataTable dt = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                    if(dt.Rows.Count > 0)
                    {
                        ProjectSplitModel.BUSINESSDAYS = ProjectSplitModel.BUSINESSDAYS + dt.Rows[0]["BUSINESSDAYS"].TryParseToInt();
                        // If REVENUE_AMOUNT was set to null above, lifted nullable addition keeps
                        // it null here.
                        ProjectSplitModel.REVENUE_AMOUNT = ProjectSplitModel.REVENUE_AMOUNT + dt.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.MOBILEPAY_AMOUNT = ProjectSplitModel.MOBILEPAY_AMOUNT + dt.Rows[0]["MOBILEPAY_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.CASHPAY_AMOUNT = ProjectSplitModel.CASHPAY_AMOUNT + dt.Rows[0]["CASHPAY_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.OTHERPAY_AMOUNT = ProjectSplitModel.OTHERPAY_AMOUNT + dt.Rows[0]["OTHERPAY_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.DIFFERENT_AMOUNT = ProjectSplitModel.DIFFERENT_AMOUNT + dt.Rows[0]["DIFFERENT_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.CORRECT_AMOUNT =  ProjectSplitModel.CORRECT_AMOUNT + dt.Rows[0]["CORRECT_AMOUNT"].TryParseToDecimal();
                        ProjectSplitModel.ROYALTY_PRICE = ProjectSplitModel.ROYALTY_PRICE + dt.Rows[0]["ROYALTY_PRICE"].TryParseToDecimal();
                        ProjectSplitModel.SUBROYALTY_PRICE = ProjectSplitModel.SUBROYALTY_PRICE + dt.Rows[0]["SUBROYALTY_PRICE"].TryParseToDecimal();
                        // CIGARETTE_AMOUNT is not zeroed at the top and is set only when split
                        // rows exist, so it may be null here. Adding to null would stay null, so
                        // in that case the record's value is assigned directly.
                        if(ProjectSplitModel.CIGARETTE_AMOUNT == null)
                        {
                            ProjectSplitModel.CIGARETTE_AMOUNT = dt.Rows[0]["CIGARETTE_AMOUNT"].TryParseToDecimal();
                        }
                        else
                        {
                            ProjectSplitModel.CIGARETTE_AMOUNT = ProjectSplitModel.CIGARETTE_AMOUNT + dt.Rows[0]["CIGARETTE_AMOUNT"].TryParseToDecimal();
                        }
                    }
                }
            }
            else
            {
                // This range starts at STARTDATE itself, with no SwitchDate adjustment. The daily
                // revenue CASE has no ELSE, so it is NULL when StatisticsDate has no row.
                if (DataSourceType == 1)
                {
                    //查询老铺位对账营业记录
                    sql = $@"SELECT 
                                    COUNT(DISTINCT STATISTICS_DATE) AS DATE_COUNT,
                                    SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                                    SUM(MOBILEPAY_AMOUNT) AS MOBILEPAY_AMOUNT,
                                    SUM(CASHPAY_AMOUNT) AS CASHPAY_AMOUNT,
                                    SUM(OTHERPAY_AMOUNT) AS OTHERPAY_AMOUNT,
                                    SUM(DIFFERENT_AMOUNT) AS DIFFERENT_AMOUNT,
                                    SUM(CASE WHEN STATISTICS_DATE = {StatisticsDate.ToString("yyyyMMdd")} THEN REVENUE_AMOUNT END) AS REVENUEDAILY_AMOUNT 
                                FROM 
                                    PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                                WHERE 
                                    EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                                        B.SERVERPARTSHOP_ID IN ({shopIds})) AND A.REVENUEDAILY_STATE = 1 AND 
                                    A.STATISTICS_DATE >= { DateTime.Parse(ProjectSplitModel.STARTDATE).ToString("yyyyMMdd")} AND A.STATISTICS_DATE <= {StatisticsDate.ToString("yyyyMMdd")}{where}";
                }
                else
                {
                    // The end-of-day table stores STATISTICS_DATE as a date, so the decoration
                    // filter is rebuilt with TO_DATE. Adding 1 to the end date also excludes any
                    // time during the last decoration day, matching the inclusive integer filter
                    // above.
                    if (startDecorate != null && endDecorate != null)
                    {
                        where = " AND (STATISTICS_DATE < TO_DATE('" + Convert.ToDateTime(startDecorate).ToShortDateString() + "','YYYY/MM/DD') OR STATISTICS_DATE >= TO_DATE('" + Convert.ToDateTime(endDecorate).ToShortDateString() + "','YYYY/MM/DD') + 1)";
                    }

                    //查询日结营业记录
                    sql = $@"SELECT 
                                    COUNT(DISTINCT TRUNC(A.STATISTICS_DATE)) AS DATE_COUNT,
                                    SUM(A.CASHPAY) AS REVENUE_AMOUNT,
                                    SUM(A.TICKETBILL + A.OTHERPAY + NVL(A.MOBILE_CORRECT,0)) AS MOBILEPAY_AMOUNT,
                                    SUM(A.CASH + NVL(A.CASH_CORRECT,0)) AS CASHPAY_AMOUNT,
                                    SUM(A.CREDITCARD + A.VIPPERSON + A.COSTBILL) AS OTHERPAY_AMOUNT,
                                    SUM(A.DIFFERENT_PRICE) AS DIFFERENT_AMOUNT,
                                    SUM(CASE WHEN TRUNC(STATISTICS_DATE) = TO_DATE('{StatisticsDate.ToString("yyyyMMdd")}','YYYY/MM/DD') 
                                        THEN A.CASHPAY END) AS REVENUEDAILY_AMOUNT 
                                FROM 
                                    HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY A,
                                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                WHERE 
                                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                                    A.VALID = 1 AND B.SERVERPARTSHOP_ID IN ({shopIds}) AND 
                                    A.STATISTICS_DATE >= TO_DATE('{DateTime.Parse(ProjectSplitModel.STARTDATE).ToString("yyyyMMdd")}','YYYY/MM/DD') AND 
                                    A.STATISTICS_DATE < TO_DATE('{StatisticsDate.ToString("yyyyMMdd")}','YYYY/MM/DD') + 1{where}";
                }
                // Either query returns one aggregate row with the same seven columns in the same
                // order, which lets one positional mapping serve both. In the end-of-day query,
                // TRUNC counts several entries on one calendar day as one business day. NVL turns
                // missing corrections into 0 so one null does not null the whole sum.
                dtShop = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                if (dtShop.Rows.Count > 0 && dtShop.Rows[0][0].TryParseToInt() > 0)
                {
                    //存在铺位营业数据，则直接取对账记录中的数据
                    ProjectSplitModel.BUSINESSDAYS = dtShop.Rows[0][0].TryParseToInt();
                    ProjectSplitModel.REVENUE_AMOUNT = dtShop.Rows[0][1].TryParseToDecimal();
                    ProjectSplitModel.MOBILEPAY_AMOUNT = dtShop.Rows[0][2].TryParseToDecimal();
                    ProjectSplitModel.CASHPAY_AMOUNT = dtShop.Rows[0][3].TryParseToDecimal();
                    ProjectSplitModel.OTHERPAY_AMOUNT = dtShop.Rows[0][4].TryParseToDecimal();
                    ProjectSplitModel.DIFFERENT_AMOUNT = dtShop.Rows[0][5].TryParseToDecimal();
                    // Neither older source supplies royalty, ticket or cigarette figures or
                    // DIFDAILY_REVENUE. So royalty, ticket and DIFDAILY_REVENUE keep the zero set
                    // at the top, and the cigarette fields keep their incoming values.
                    ProjectSplitModel.REVENUEDAILY_AMOUNT = dtShop.Rows[0][6].TryParseToDecimal();
                }
                else
                {
                    // This is the same rule as the split branch: with no rows and DATE_TYPE above
                    // 2, revenue becomes null; otherwise it stays 0.
                    if (ProjectSplitModel.DATE_TYPE > 2)
                    {
                        //处理重新结算的抽成结算数据
                        ProjectSplitModel.REVENUE_AMOUNT = null;
                    }
                }
            }
        }

        /// <summary>
        /// Normalises a comma-separated ID list for use in an SQL IN clause. For example, " 12,
        /// ,007" splits into " 12", " " and "007", and becomes "12,7".
        /// </summary>
        private static string FormatShopIdList(string ids)
        {
            List<string> list = new List<string>();
            foreach (string id in ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // RemoveEmptyEntries drops only zero-length pieces, so whitespace-only pieces such
                // as a lone space between two commas are skipped here.
                if (string.IsNullOrWhiteSpace(id))
                {
                    continue;
                }
                // long.Parse throws FormatException for non-numeric text and OverflowException
                // beyond the long range. Reprinting the number drops leading zeros and surrounding
                // spaces.
                list.Add(long.Parse(id.Trim()).ToString());
            }
            return string.Join(",", list);
        }
    }
}
