/*
 * Computes one day's split of a self-operated counter's revenue into the royalty kept and the
 * amount passed down, and writes every result into the BUSINESSPROJECTSPLITModel it is given. The
 * natural day count is first trimmed by any decoration period. The active royalty detail row then
 * supplies the guarantee ratio and minimum turnover. Per-visit projects (DATE_TYPE 2) and period
 * projects use different formulas, and each gets its daily figures by subtracting earlier stored
 * splits read through the same transaction. The settlement mode then decides whether price fields
 * are filled, and completion is flagged against the minimum turnover.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using System;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// 计算自营专柜项目拆分
        /// </summary>
        /// <param name="StatisticsDate">统计日期</param>
        /// <param name="ShopInfo">商铺编号及名称</param>
        /// <param name="BusinessState">营业状态</param>
        /// <param name="SettlementMode">结算方式</param>
        /// <param name="startDecorate">装修期（起始）</param>
        /// <param name="endDecorate">装修期（截至）</param>
        /// <param name="ProjectSplitModel">项目拆分数据</param>
        /// <returns>是否计算成功</returns>
        public static bool calculateSelfSplit(SuperMap.RealEstate.ServiceModel.Transaction transaction, DateTime StatisticsDate, string ShopInfo, string BusinessState, Int32 SettlementMode, DateTime? startDecorate, DateTime? endDecorate, BUSINESSPROJECTSPLITModel ProjectSplitModel)
        {
            // Divisor that turns the percentage ratio into a fraction when the theoretical royalty
            // is computed.
            int ChangeAmount = 100;
            int Days; //天数
            DateTime StartTime, EndTime; //统计时间范围
            string sql;
            DataTable dt_temp;
            DataRow inDataRow;

            #region 计算自然天数（天数、开始时间、结束时间）
            // Counts both ends, so a STARTDATE of Jan 1 and a StatisticsDate of Jan 10 give 10
            // days.
            Days = (StatisticsDate - DateTime.Parse(ProjectSplitModel.STARTDATE)).Days + 1;//计算天数
            StartTime = DateTime.Parse(ProjectSplitModel.STARTDATE);
            // The day before StatisticsDate; it later selects the stored split whose cumulative
            // royalty is subtracted.
            EndTime = StatisticsDate.AddDays(-1);


            // Lifted comparisons on the nullable decoration dates are false when either date is
            // null, so without a decoration period the day count stays unchanged.
            if (StatisticsDate >= startDecorate && StartTime <= endDecorate)//装修结束当天不含当天
            {
                // When the decoration period reaches EndTime, EndTime moves to the day before
                // decoration began, or before STARTDATE if that is later, so the previous-record
                // lookup uses the last day before decoration.
                if (EndTime <= endDecorate)
                    EndTime = (StartTime > startDecorate ? StartTime : startDecorate.Value).AddDays(-1);

                // Removes the overlap days: with 10 days from Jan 1, a Jan 3 to Jan 5 decoration
                // gives 5 - 3 + 1 = 3, leaving 7.
                Days = Days - (((StatisticsDate < endDecorate ? StatisticsDate : endDecorate.Value) - (StartTime > startDecorate ? StartTime : startDecorate.Value)).Days + 1);
            }
            #endregion

            //取查询扣率
            sql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND SHOPROYALTYDETAIL_STATE = 1";
            dt_temp = new SHOPROYALTY(transaction).ExecuteDataTable(sql);

            // Without an active royalty detail row nothing can be computed, so the failure goes to
            // a daily log file and the caller gets false with the model untouched.
            if (dt_temp.Rows.Count == 0)
            {
                //error
                string LogMsg = ShopInfo + "拆分失败：缺失阶段提成拆分明细数据";

                if (!string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_ID))
                {
                    LogMsg += "；" + GetShopBusinessDate(transaction, ProjectSplitModel.SERVERPARTSHOP_ID);
                }
                HZQR.Common.LogUtil.WriteLog(null, LogMsg, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                return false;
            }

            // Only the first active detail row is used.
            inDataRow = dt_temp.Rows[0];
            // Stores the complement of the detail ratio, so a detail ratio of 20 gives 80.
            ProjectSplitModel.GUARANTEERATIO = 100 - inDataRow["GUARANTEERATIO"].TryParseToDecimal();
            // Detail MINTURNOVER 5 with ratio 20 gives 5 × 80 × 100 = 40000, which is 80% of the
            // 50000 threshold (5 × 10000) used below.
            ProjectSplitModel.MINTURNOVER = (inDataRow["MINTURNOVER"].TryParseToDecimal() * ProjectSplitModel.GUARANTEERATIO.Value) * 100;

            // The per-visit branch requires REVENUE_AMOUNT to have a value.
            if (ProjectSplitModel.DATE_TYPE == 2)//每人次
            {
                //费项数据直接生成
                decimal revenue_amount = ProjectSplitModel.REVENUE_AMOUNT.Value;
                ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = revenue_amount.ToString("N2") + "元";
                ProjectSplitModel.REVENUE_AMOUNT = revenue_amount;

                // Expenses are the summed daily revenue of this royalty's account types other than
                // 1000, and they are deducted from the pass-down amount.
                sql = "SELECT SUM(REVENUEDAILY_AMOUNT) FROM T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND ACCOUNT_TYPE <> 1000 AND BUSINESSPROJECTSPLIT_STATE = 1";
                var dtExpense = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);

                if (dtExpense.Rows.Count > 0)
                    ProjectSplitModel.ExpenseAmount = dtExpense.Rows[0][0].TryParseToDecimal();
                else
                    ProjectSplitModel.ExpenseAmount = 0m;

                //按照人次
                if (ProjectSplitModel.REVENUE_AMOUNT >= (inDataRow["MINTURNOVER"].TryParseToDecimal() * 10000))
                {
                    // At or above the threshold the pass-down is the detail-ratio share, so
                    // revenue 60000 at ratio 20 gives 12000 minus expenses.
                    ProjectSplitModel.SUBROYALTY_THEORY = Math.Round(ProjectSplitModel.REVENUE_AMOUNT.Value * inDataRow["GUARANTEERATIO"].TryParseToDecimal() / 100, 2) - ProjectSplitModel.ExpenseAmount;
                }
                else
                {
                    // Below the threshold the complement of the minimum is kept first, so revenue
                    // 40000 against a 50000 threshold at ratio 20 gives 40000 - 40000 - expenses.
                    ProjectSplitModel.SUBROYALTY_THEORY = ProjectSplitModel.REVENUE_AMOUNT - Math.Round((inDataRow["MINTURNOVER"].TryParseToDecimal() * 10000) * (1 - (inDataRow["GUARANTEERATIO"].TryParseToDecimal() / 100)), 2) - ProjectSplitModel.ExpenseAmount;
                }

                ProjectSplitModel.ROYALTY_THEORY = ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.SUBROYALTY_THEORY;

                //按照下推金额
                sql = "SELECT SUM(SUBROYALTYDAILY_THEORY) FROM T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID +
                      " AND STATISTICS_DATE < " + StatisticsDate.ToString("yyyyMMdd") + " AND ACCOUNT_TYPE = 1000 AND BUSINESSPROJECTSPLIT_STATE = 1";

                // Sums the pass-down amounts already stored for earlier days of this royalty, so
                // today's daily amount is the cumulative figure minus that sum.
                var dtSubroyalty = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);

                // SUM over no rows yields a database null whose string is empty, and in that case
                // the cumulative value is used whole.
                if (dtSubroyalty.Rows.Count > 0 && dtSubroyalty.Rows[0][0].ToString() != "")
                {
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.SUBROYALTY_THEORY - dtSubroyalty.Rows[0][0].TryParseToDecimal();
                }
                else
                {
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.SUBROYALTY_THEORY;
                }

                // The daily royalty is whatever daily revenue is not passed down.
                ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.REVENUEDAILY_AMOUNT - ProjectSplitModel.SUBROYALTYDAILY_THEORY;

            }
            else
            {
                #region 计算理论提成
                // Compares revenue with the threshold prorated over the counted days: a 50000
                // threshold, NATUREDAY 30 and 7 days give about 11666.67.
                if (ProjectSplitModel.REVENUE_AMOUNT > ((inDataRow["MINTURNOVER"].TryParseToDecimal() * 10000) / ProjectSplitModel.NATUREDAY) * Days)
                {
                    // Above the prorated minimum, the royalty is revenue times the complement
                    // ratio taken as a percentage.
                    ProjectSplitModel.ROYALTY_THEORY = Math.Round((decimal)(ProjectSplitModel.REVENUE_AMOUNT * ((decimal)ProjectSplitModel.GUARANTEERATIO)) / ChangeAmount, 2);
                }
                else
                {
                    // Otherwise the guaranteed minimum is charged per day: 40000 / 30 rounds to
                    // 1333.33, and times 7 gives 9333.31.
                    ProjectSplitModel.ROYALTY_THEORY = (Math.Round((decimal)(ProjectSplitModel.MINTURNOVER / ((decimal)ProjectSplitModel.NATUREDAY)), 2)) * Days;
                }
                #endregion


                #region score
                // The pass-down is whatever remains after the royalty and the ticket fee.
                ProjectSplitModel.SUBROYALTY_THEORY = ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.ROYALTY_THEORY - ProjectSplitModel.TICKET_FEE.TryParseToDecimal();
                #endregion

                // Reads the stored type-1000 split for EndTime, whose cumulative ROYALTY_THEORY is
                // subtracted to give this day's royalty; without one, the whole cumulative royalty
                // counts as daily.
                sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND ACCOUNT_TYPE = 1000 AND STATISTICS_DATE = " + EndTime.ToString("yyyyMMdd") + " AND BUSINESSPROJECTSPLIT_STATE = 1";
                dt_temp = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);

                if (dt_temp.Rows.Count > 0)
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.ROYALTY_THEORY - dt_temp.Rows[0]["ROYALTY_THEORY"].TryParseToDecimal();
                else
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.ROYALTY_THEORY;


                // The daily pass-down is the daily revenue left after the daily royalty and the
                // daily ticket fee.
                ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.REVENUEDAILY_AMOUNT - ProjectSplitModel.ROYALTYDAILY_THEORY - ProjectSplitModel.TICKETDAILY_FEE.TryParseToDecimal();
            }

            switch (SettlementMode)
            {
                #region 租赁款，营销费、代收款结算
                // Modes 3000 and 4000 leave the price fields as they are.
                case 3000:
                    //所有费项数据已生成
                    break;
                #endregion
                case 4000:
                    #region 抽成分成
                    break;
                #endregion
                // Any other mode books the whole revenue as royalty price and passes nothing down.
                default:
                    #region 补齐保底
                    //直接结算提成、下推金额
                    ProjectSplitModel.ROYALTY_PRICE = ProjectSplitModel.REVENUE_AMOUNT;
                    ProjectSplitModel.ROYALTYDAILY_PRICE = ProjectSplitModel.REVENUEDAILY_AMOUNT;
                    ProjectSplitModel.SUBROYALTY_PRICE = 0;
                    ProjectSplitModel.SUBROYALTYDAILY_PRICE = 0;

                    break;
                #endregion
            }

            // Completion uses the full threshold (detail MINTURNOVER × 10000), not the prorated
            // one; a REVENUE_AMOUNT without a value compares false and is marked incomplete.
            if ((ProjectSplitModel.REVENUE_AMOUNT >= (inDataRow["MINTURNOVER"].TryParseToDecimal() * 10000)))
            {
                ProjectSplitModel.CompleteState = true;
            }
            else
            {
                ProjectSplitModel.CompleteState = false;
            }

            // True means the model was filled; it does not mean the minimum was met.
            return true;
        }
    }
}
