/*
 * Computes the theoretical rent split for one shop royalty record on a statistics date, writing
 * results into the passed BUSINESSPROJECTSPLITModel in place rather than returning them.
 * calculateRentSplit first counts the days from the record's start date, minus any overlap with
 * the decoration period. It then branches on the settlement mode. Modes 3000 and 4000 fold in an
 * expense amount read from non-1000 account rows of T_BUSINESSPROJECTSPLIT and decide completion
 * from a switch-warning lookup. Other modes compare revenue with the minimum turnover instead.
 * Every query runs through the caller's transaction.
 */
using HZQR.Common;
using System;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Interface;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.Contract.Storage.Model;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Finance.Running.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {

        /// <summary>
        /// 计算分成信息（租金分成）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SettlementMode">结算方式（1000.TV结算 2000.平底 3000.平性 4000.抽成）</param>
        /// <param name="StatisticsDate">统计日期</param>
        /// <param name="DailyAmount">掐头去尾两月日常有金额</param>
        /// <param name="startDecorate">装修起始日</param>
        /// <param name="endDecorate">装修结束日</param>
        /// <param name="ProjectSplitModel"></param>
        public static void calculateRentSplit(Transaction transaction, int SettlementMode, DateTime StatisticsDate, decimal DailyAmount,
            DateTime? startDecorate, DateTime? endDecorate, BUSINESSPROJECTSPLITModel ProjectSplitModel)
        {
            string strSql;
            

            //初始化装修起始天数
            TimeSpan ts1;
            // STARTDATE is held as a string and must be parseable by DateTime.Parse, which throws
            // otherwise.
            DateTime startDay = DateTime.Parse(ProjectSplitModel.STARTDATE);
            //起始时间和当前时间相差的天数
            ts1 = StatisticsDate - DateTime.Parse(ProjectSplitModel.STARTDATE);
            // The count includes both ends, so a statistics date equal to the start date gives 1
            // day.
            int days = ts1.Days + 1;
            //获取起始时间和装修时间的关系
            if (StatisticsDate >= startDecorate)
            {
                // The decoration days are deducted only when the decoration period has begun by
                // the statistics date and has not ended before the start date. If either
                // decoration date is null, the lifted comparisons are false and nothing is
                // deducted.
                if (endDecorate >= startDay)
                {
                    //获取时间差
                    ts1 = ((StatisticsDate > endDecorate ? endDecorate.Value : StatisticsDate) - (startDay > startDecorate.Value ? startDay : startDecorate.Value));
                    // The overlap runs from the later of the start and decoration start to the
                    // earlier of the statistics date and decoration end. With start on day 1,
                    // statistics on day 10 and decoration on days 3 to 5, days becomes 10 - 3 = 7.
                    days = days - (ts1.Days + 1);
                }

            }

            // Holds only the statistics day's expense; it is later added to the daily theory in
            // the non-DATE_TYPE-2 path.
            decimal unsolvedUnrecovered = 0;

            //平性和抽成（计算费用金额，计算参与辞旧和未参与的统计金额）
            if (SettlementMode == 3000 || SettlementMode == 4000)
            {

                //当前账户（当前-日常金额 ，费用）
                strSql = string.Format(@"SELECT SUM(-REVENUEDAILY_AMOUNT),
                            SUM(CASE WHEN STATISTICS_DATE = {1} THEN -REVENUEDAILY_AMOUNT END) 
                        FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                        WHERE SHOPROYALTY_ID = {0} AND STATISTICS_DATE <= {1} AND ACCOUNT_TYPE <> 1000 AND 
                            BUSINESSPROJECTSPLIT_STATE = 1", ProjectSplitModel.SHOPROYALTY_ID, StatisticsDate.ToString("yyyyMMdd"));
                // Column 0 is the expense accumulated up to and including the statistics date, and
                // column 1 is that day alone. Both negate REVENUEDAILY_AMOUNT across every account
                // type other than 1000.
                DataTable boNew = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
                if (boNew.Rows.Count > 0)
                {
                    ProjectSplitModel.ExpenseAmount = boNew.Rows[0][0].TryParseToDecimal();
                    unsolvedUnrecovered = boNew.Rows[0][1].TryParseToDecimal();
                }
                else
                {
                    ProjectSplitModel.ExpenseAmount = decimal.Zero;
                }

                //处理是否存在换表硬干预
                strSql = "SELECT * FROM CONTRACT_STORAGE.T_PROJECTWARNING WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID +
                        " AND SWITCH_DATE > 0 AND SWITCH_DATE <= " + StatisticsDate.ToString("yyyyMMdd") + "240000 AND PROJECTWARNING_STATE = 9000";
                // A matching state-9000 warning switched by the end of the statistics day, the
                // yyyyMMdd date followed by 240000, marks the record complete without computing
                // EXPIREDAYS.
                if (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(strSql).Rows.Count == 0)
                {

                    //计算偏移天数
                    if (ProjectSplitModel.ROYALTY_PRICE >= ProjectSplitModel.MINTURNOVER + ProjectSplitModel.ExpenseAmount)
                    {
                        ProjectSplitModel.EXPIREDAYS = "0";
                        ProjectSplitModel.CompleteState = true;
                    }
                    else
                    {
                        if ((ProjectSplitModel.ROYALTY_PRICE + ProjectSplitModel.ExpenseAmount) > 0)
                        {
                            // Remaining shortfall divided by average daily royalty, rounded up.
                            // With MINTURNOVER 10000, ROYALTY_PRICE 6000, ExpenseAmount 0 and
                            // BUSINESSDAYS 30, the daily rate is 200 and EXPIREDAYS is 4000 / 200
                            // = 20.
                            ProjectSplitModel.EXPIREDAYS = ((int)Math.Ceiling((ProjectSplitModel.MINTURNOVER - ProjectSplitModel.ROYALTY_PRICE + ProjectSplitModel.ExpenseAmount).Value /
                                (ProjectSplitModel.ROYALTY_PRICE / ProjectSplitModel.BUSINESSDAYS).Value)).ToString();
                            ProjectSplitModel.CompleteState = false;
                        }
                        else
                        {
                            // EXPIREDAYS keeps whatever value the model already had.
                            ProjectSplitModel.CompleteState = false;
                        }
                    }
                }
                else
                {
                    ProjectSplitModel.CompleteState = true;
                }

                // DATE_TYPE 2 settles the whole minimum turnover at once instead of accruing day
                // by day.
                if (ProjectSplitModel.DATE_TYPE == 2)
                {
                    decimal revenue = ProjectSplitModel.REVENUE_AMOUNT.Value;
                    ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = revenue.ToString("N2") + "元";
                    ProjectSplitModel.REVENUE_AMOUNT = revenue;

                    ProjectSplitModel.ROYALTY_THEORY = ProjectSplitModel.MINTURNOVER;

                    strSql = string.Format(@"SELECT SUM(ROYALTYDAILY_THEORY) 
                            FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                            WHERE SHOPROYALTY_ID = {0} AND STATISTICS_DATE < {1} AND 
                                ACCOUNT_TYPE = 1000 AND BUSINESSPROJECTSPLIT_STATE = 1", ProjectSplitModel.SHOPROYALTY_ID, StatisticsDate.ToString("yyyyMMdd"));
                    DataTable dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
                    if (dt.Rows.Count > 0)
                    {
                        // The day's theory is what remains of the minimum after earlier
                        // 1000-account days, plus expenses, so the daily rows sum to the minimum.
                        ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.MINTURNOVER - dt.Rows[0][0].TryParseToDecimal() + ProjectSplitModel.ExpenseAmount;
                    }
                    else
                    {
                        ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.MINTURNOVER + ProjectSplitModel.ExpenseAmount;
                    }
                }
                else
                {
                    // Accrues the daily amount over the counted days, which already exclude
                    // decoration days.
                    ProjectSplitModel.ROYALTY_THEORY = days * DailyAmount;
                    // Adds the statistics day's own expense on top of the daily amount.
                    ProjectSplitModel.ROYALTYDAILY_THEORY = DailyAmount + unsolvedUnrecovered;
                }

                // Applies the expense to both branches above, after the minimum or accrual is set.
                ProjectSplitModel.ROYALTY_THEORY = ProjectSplitModel.ROYALTY_THEORY + ProjectSplitModel.ExpenseAmount;

                // The sub-royalty is the part of revenue left after the royalty theory and the
                // ticket fee.
                ProjectSplitModel.SUBROYALTY_THEORY = ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.ROYALTY_THEORY - ProjectSplitModel.TICKET_FEE.TryParseToDecimal();

                ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.REVENUEDAILY_AMOUNT - ProjectSplitModel.ROYALTYDAILY_THEORY - ProjectSplitModel.TICKETDAILY_FEE.TryParseToDecimal();


                // Returning here keeps the completion state decided above and skips the price
                // reset and the revenue check below.
                return;
            }

            if (ProjectSplitModel.DATE_TYPE == 2)
            {
                decimal revenue = ProjectSplitModel.REVENUE_AMOUNT.Value;
                ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = revenue.ToString("N2") + "元";
                ProjectSplitModel.REVENUE_AMOUNT = revenue;

                ProjectSplitModel.ROYALTY_THEORY = ProjectSplitModel.MINTURNOVER;

                strSql = string.Format(@"SELECT SUM(ROYALTYDAILY_THEORY),SUM(SUBROYALTY_THEORY) 
                            FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                            WHERE SHOPROYALTY_ID = {0} AND STATISTICS_DATE < {1} AND 
                                ACCOUNT_TYPE = 1000 AND BUSINESSPROJECTSPLIT_STATE = 1", ProjectSplitModel.SHOPROYALTY_ID, StatisticsDate.ToString("yyyyMMdd"));
                DataTable dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
                if (dt.Rows.Count > 0)
                {
                    // Same remainder rule as the expense path, but without any expense added.
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.MINTURNOVER - dt.Rows[0][0].TryParseToDecimal();
                }
                else
                {
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.MINTURNOVER;
                }
            }
            else
            {
                ProjectSplitModel.ROYALTY_THEORY = days * DailyAmount;
                ProjectSplitModel.ROYALTYDAILY_THEORY = DailyAmount;
            }
            ProjectSplitModel.SUBROYALTY_THEORY = ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.ROYALTY_THEORY - ProjectSplitModel.TICKET_FEE.TryParseToDecimal();

            ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.REVENUEDAILY_AMOUNT - ProjectSplitModel.ROYALTYDAILY_THEORY - ProjectSplitModel.TICKETDAILY_FEE.TryParseToDecimal();

            // Every mode except 2000 assigns no royalty price and passes the full revenue to the
            // sub-royalty price fields.
            if (SettlementMode != 2000)
            {
                ProjectSplitModel.ROYALTY_PRICE = 0;
                ProjectSplitModel.ROYALTYDAILY_PRICE = 0;
                ProjectSplitModel.SUBROYALTY_PRICE = ProjectSplitModel.REVENUE_AMOUNT;
                ProjectSplitModel.SUBROYALTYDAILY_PRICE = ProjectSplitModel.REVENUEDAILY_AMOUNT;
            }

            // If REVENUE_AMOUNT or MINTURNOVER is null, the lifted comparison is false and the
            // record is marked incomplete.
            if (ProjectSplitModel.REVENUE_AMOUNT >= ProjectSplitModel.MINTURNOVER)
            {
                ProjectSplitModel.CompleteState = true;
            }
            else
            {
                ProjectSplitModel.CompleteState = false;
            }


        }

    }
}
