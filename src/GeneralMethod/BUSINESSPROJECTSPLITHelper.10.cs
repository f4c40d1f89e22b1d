/*
 * Computes the daily royalty split for one shop project on a statistics date and writes the
 * results onto the passed BUSINESSPROJECTSPLITModel. The method first works out the effective
 * number of days, less any decoration period, and which earlier record to compare against.
 * Settlement modes 3000 and 4000 go down a cooperative path that adds expenses and checks warning
 * records. All other modes go down an internal-sales path with cigarette ratios and tiered royalty
 * details. Both paths then derive the day's own values by subtracting the previous day's
 * cumulative ACCOUNT_TYPE 1000 record, running every query through the caller's transaction.
 */
using System;
using System.Linq;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using ProjectBLL = SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT;
using ShopRoyaltyBLL = SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using HZQR.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        #region 通用计算方法

        /// <summary>
        /// Returns false only when mode 9998 or 9999 finds no matching tier rows; fields already
        /// set on ProjectSplitModel before that return stay changed.
        /// </summary>
        public static bool CalculateCoopSplit(Transaction transaction, string ShopInfo, string BusinessState, int SettlementMode, DateTime StatisticsDate, decimal DailyAmount, DateTime? startDecorate, DateTime? endDecorate, BUSINESSPROJECTSPLITModel ProjectSplitModel)
        {
            //取营业数值到小数点后2位时，下面的 100 改为 10000，
            int xishu = 100;
            string sql;
            decimal Amount;
            DataTable dt, dt2;
            DateTime PreviousDate;//上一统计日期
            // This defaults to the day before StatisticsDate and is the date of the cumulative
            // record that the daily differences are taken against.
            PreviousDate = StatisticsDate.AddDays(-1);

            #region 自动获取扣除装修天数
            int Day;//有效天数
            DateTime StartDate;//开始时间
            // Counts both ends, so a start on day 1 and a statistics date on day 10 gives 10 days.
            Day = (StatisticsDate - DateTime.Parse(ProjectSplitModel.STARTDATE)).Days + 1;
            StartDate = DateTime.Parse(ProjectSplitModel.STARTDATE);


            // If either decoration date is null, the lifted comparison is false and no days are
            // deducted.
            if ((StatisticsDate >= startDecorate) && (endDecorate >= StartDate))
            {
                // When decoration runs through yesterday, no usable record exists for yesterday,
                // so the comparison moves to the day before decoration (or the start, whichever is
                // later) began.
                if (endDecorate >= PreviousDate)
                {
                    PreviousDate = StartDate > startDecorate ? StartDate : startDecorate.Value;
                    PreviousDate = PreviousDate.AddDays(-1);
                }
                // Subtracts the overlap of decoration with the period, both ends counted: with Day
                // 10, start on day 1 and decoration on days 3 to 5, Day becomes 10 - 2 - 1 = 7.
                Day = Day - ((StatisticsDate > endDecorate ? endDecorate.Value : StatisticsDate) - (StartDate > startDecorate ? StartDate : startDecorate.Value)).Days - 1;
            }
            #endregion
            //正常合作门店业绩信息已经录入（口碑 和 日进斗金按另外计算方法).
            if (SettlementMode == 3000 || SettlementMode == 4000)
            {
                #region 取扣除费用
                // Negated sum of every active non-1000 account amount up to the statistics date,
                // used as the expense total.
                sql = "SELECT SUM(-REVENUEDAILY_AMOUNT) FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND STATISTICS_DATE <= " + StatisticsDate.ToString("yyyyMMdd") + " AND ACCOUNT_TYPE <> 1000 AND BUSINESSPROJECTSPLIT_STATE = 1";
                dt = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                if (dt.Rows.Count > 0)
                {
                    ProjectSplitModel.ExpenseAmount = dt.Rows[0][0].TryParseToDecimal();
                }
                else
                {
                    ProjectSplitModel.ExpenseAmount = Decimal.Zero;
                }
                #endregion

                //存在预警时判断是否计算门店流水提成基准达到了预警指标值，达到指标值不再计算营业额提成指标是否达标,剩余时间为0(待结算)
                sql = "SELECT * FROM CONTRACT_STORAGE.T_PROJECTWARNING WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND SWITCH_DATE > 0 AND SWITCH_DATE <= " + StatisticsDate.ToString("yyyyMMdd") + "240000 AND PROJECTWARNING_STATE = 9000";
                // The end bound appends 240000 to the date so that any switch time within the
                // statistics day qualifies.
                if (new ProjectBLL(transaction).ExecuteDataTable(sql).Rows.Count == 0)
                {
                    //流水达到门店分配营业额提成即流水达到基准(待结算)，未达到提成指标还原营业额（正常）
                    if (ProjectSplitModel.ROYALTY_PRICE >= (ProjectSplitModel.MINTURNOVER + ProjectSplitModel.ExpenseAmount))//总部分得金额 = 门店分配的基准 + 费用
                    {
                        ProjectSplitModel.EXPIREDAYS = "0";
                        ProjectSplitModel.CompleteState = true;
                    }
                    else//流水未达到门店分配营业额提成还原营业额提成 = 营业额 - 费用（正常）
                    {
                        // For example, MINTURNOVER 1000, expense 100, ROYALTY_PRICE 500 and 10
                        // business days give ceil(600 / 50) = 12 days left; when the price does
                        // not exceed the expense, EXPIREDAYS is left as it was.
                        if ((ProjectSplitModel.ROYALTY_PRICE - ProjectSplitModel.ExpenseAmount) > 0)
                        {
                            //剩余时间 = ((门店计算基准 + 费用) - 总部分得金额(流水)) / (总部分得金额(流水) / 营业天数) ， 结果向上保留
                            ProjectSplitModel.EXPIREDAYS = ((int)(Math.Ceiling((decimal)((ProjectSplitModel.MINTURNOVER - ProjectSplitModel.ROYALTY_PRICE + ProjectSplitModel.ExpenseAmount) / ((ProjectSplitModel.ROYALTY_PRICE) / ProjectSplitModel.BUSINESSDAYS))))).ToString();
                            ProjectSplitModel.CompleteState = false;
                        }
                        else
                        {
                            ProjectSplitModel.CompleteState = false;
                        }
                    }
                }
                else
                {
                    // An active warning already switched by this date counts as complete, and
                    // EXPIREDAYS is not touched.
                    ProjectSplitModel.CompleteState = true;
                }
                if (ProjectSplitModel.DATE_TYPE == 2)//业绩类型为计数
                {
                    Amount = ProjectSplitModel.REVENUE_AMOUNT.Value;
                    //下面的2做了对百不对百的控制，个数时营业额保留两位小数
                    ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = Amount.ToString("N2") + "元";
                    ProjectSplitModel.REVENUE_AMOUNT = Amount;
                    // For count-type records the ratio share is floored at MINTURNOVER rather than
                    // at a daily minimum.
                    ProjectSplitModel.ROYALTY_THEORY = ((Math.Round(Amount * ProjectSplitModel.GUARANTEERATIO.Value / 100, 2)) >= ProjectSplitModel.MINTURNOVER ? Math.Round(Amount * ProjectSplitModel.GUARANTEERATIO.Value / 100, 2) : ProjectSplitModel.MINTURNOVER);
                }
                else
                {
                    ProjectSplitModel.ROYALTY_THEORY = Math.Round(ProjectSplitModel.REVENUE_AMOUNT.Value * ProjectSplitModel.GUARANTEERATIO.Value / xishu, 2);
                    // Revenue below Day * DailyAmount is charged the daily minimum instead: with
                    // Day 7, DailyAmount 1000, ratio 10 and revenue 5000, the result is 7 * 100 =
                    // 700, not 500.
                    ProjectSplitModel.ROYALTY_THEORY = ((ProjectSplitModel.REVENUE_AMOUNT >= Day * DailyAmount) ? ProjectSplitModel.ROYALTY_THEORY : Day * Math.Round(DailyAmount * ProjectSplitModel.GUARANTEERATIO.Value / xishu, 2));
                }
                // Expenses are carried on the headquarters side of the split.
                ProjectSplitModel.ROYALTY_THEORY = (ProjectSplitModel.ROYALTY_THEORY + ProjectSplitModel.ExpenseAmount);
                // The remainder after the royalty and the ticket fee goes to the sub side.
                ProjectSplitModel.SUBROYALTY_THEORY = (ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.ROYALTY_THEORY - ProjectSplitModel.TICKET_FEE.TryParseToDecimal());


                #region 加载续费日数值
                // Yesterday's (or the pre-decoration) active cumulative record of account type
                // 1000.
                sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND ACCOUNT_TYPE = 1000 AND STATISTICS_DATE = " + PreviousDate.ToString("yyyyMMdd") + " AND BUSINESSPROJECTSPLIT_STATE = 1";
                dt2= new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                if (dt2.Rows.Count > 0)
                {
                    // Values are cumulative, so the day's own share is today minus that record,
                    // e.g. 700 - 600 = 100; without a record the whole cumulative counts as the
                    // day's value.
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ((ProjectSplitModel.ROYALTY_THEORY - dt2.Rows[0]["ROYALTY_THEORY"].TryParseToDecimal()));
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ((ProjectSplitModel.SUBROYALTY_THEORY - dt2.Rows[0]["SUBROYALTY_THEORY"].TryParseToDecimal()));
                }
                else
                {
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.ROYALTY_THEORY;
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.SUBROYALTY_THEORY;
                }
	            #endregion
            }
            else//内销门店利润计算
            {
                // Starts as not complete; only the Amount check below can set it.
                ProjectSplitModel.CompleteState = false;
                if (ProjectSplitModel.DATE_TYPE == 2)//业绩类型为计数
                {
                    Amount = ProjectSplitModel.REVENUE_AMOUNT.Value;
                    //下面的2做了对百不对百的控制，个数时营业额保留两位小数
                    ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = Amount.ToString("N2") + "元";
                    ProjectSplitModel.REVENUE_AMOUNT = Amount;
                    if (ProjectSplitModel.SMOKERATIO != null)
                    {
                        if (ProjectSplitModel.CIGARETTE_AMOUNT != null)
                        {
                            // Cigarette sales use SMOKERATIO and the rest uses GUARANTEERATIO:
                            // revenue 10000, cigarettes 2000, ratios 5 and 10 give 100 + 800 =
                            // 900.
                            Amount = Math.Round(((ProjectSplitModel.CIGARETTE_AMOUNT * ProjectSplitModel.SMOKERATIO) / 100).Value, 2) + Math.Round(((Amount - ProjectSplitModel.CIGARETTE_AMOUNT) * ProjectSplitModel.GUARANTEERATIO / 100).Value, 2);
                        }
                        else//正常
                        {
                            Amount = Math.Round(Amount * ProjectSplitModel.GUARANTEERATIO.Value / 100, 2);
                        }
                    }
                    else
                    {
                        Amount = Math.Round(Amount * ProjectSplitModel.GUARANTEERATIO.Value / 100, 2);
                    }
                    ProjectSplitModel.ROYALTY_THEORY = (Amount >= ProjectSplitModel.MINTURNOVER ? Amount : ProjectSplitModel.MINTURNOVER);
                }
                else
                {
                    if (ProjectSplitModel.SMOKERATIO != null)
                    {
                        if (ProjectSplitModel.CIGARETTE_AMOUNT != null)
                        {
                            Amount = Math.Round(((ProjectSplitModel.CIGARETTE_AMOUNT * ProjectSplitModel.SMOKERATIO) / 100).Value, 2) + Math.Round(((ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.CIGARETTE_AMOUNT) * ProjectSplitModel.GUARANTEERATIO / 100).Value, 2);
                        }
                        else//正常
                        {
                            Amount = Math.Round(ProjectSplitModel.REVENUE_AMOUNT.Value * ProjectSplitModel.GUARANTEERATIO.Value / xishu, 2);
                        }
                    }
                    else//正常
                    {
                        Amount = Math.Round(ProjectSplitModel.REVENUE_AMOUNT.Value * ProjectSplitModel.GUARANTEERATIO.Value / xishu, 2);
                    }
                    // Same daily-minimum floor as the cooperative path, applied to the ratio
                    // Amount.
                    ProjectSplitModel.ROYALTY_THEORY = ((ProjectSplitModel.REVENUE_AMOUNT >= Day * DailyAmount) ? Amount : Day * Math.Round(DailyAmount * ProjectSplitModel.GUARANTEERATIO.Value / xishu, 2));
                }
                //达到基准就完成,是否达到基准做判断
                if (Amount >= ProjectSplitModel.MINTURNOVER)
                {
                    ProjectSplitModel.CompleteState = true;
                }
                // Completion is judged on the ratio-based Amount before the daily floor, and only
                // completed projects are re-priced by tier.
                if (ProjectSplitModel.CompleteState.Value)
                {
                    switch (SettlementMode)
	                {
		                case 9998:
                            #region 视觉类型
                            // Tier thresholds are multiplied by 10000 before comparing with
                            // revenue, and here they must be strictly below it.
                            sql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND MINTURNOVER * 10000 < " + ProjectSplitModel.REVENUE_AMOUNT + " AND SHOPROYALTYDETAIL_STATE = 1";
                            dt = new ShopRoyaltyBLL(transaction).ExecuteDataTable(sql);
                            if (dt.Rows.Count == 0)
                            {
                                // The failure message, with the shop's business date when a shop
                                // id exists, goes to a log file named by today's date.
                                ShopInfo += "拆分失败：缺失阶段提成拆分明细数据";
                                string strShopInfo = ProjectSplitModel.SERVERPARTSHOP_ID;
                                if (!string.IsNullOrWhiteSpace(strShopInfo))
                                {
                                    ShopInfo += "；" + GetShopBusinessDate(transaction, strShopInfo);
                                }
                                LogUtil.WriteLog(null, ShopInfo, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                                return false;
                            }
                            // Applies only the highest qualifying tier's ratio to the whole
                            // revenue: tiers 10 at 5% and 20 at 8% with revenue 250000 give 250000
                            // * 8% = 20000.
                            ProjectSplitModel.ROYALTY_THEORY = Math.Round(ProjectSplitModel.REVENUE_AMOUNT.Value * dt.Select("", "MINTURNOVER desc")[0]["GUARANTEERATIO"].TryParseToDecimal() / xishu, 2);
                            #endregion
                            break;
                        case 9999:
                            #region 口碑类型
                            Amount = 0;
                            // Here a threshold equal to the revenue also qualifies.
                            sql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND MINTURNOVER * 10000 <= " + ProjectSplitModel.REVENUE_AMOUNT + " AND SHOPROYALTYDETAIL_STATE = 1";
                            dt = new ShopRoyaltyBLL(transaction).ExecuteDataTable(sql);
                            if (dt.Rows.Count == 0)
	                        {
                                ShopInfo += "拆分失败：缺失阶段提成拆分明细数据";
                                string strShopInfo = ProjectSplitModel.SERVERPARTSHOP_ID;
                                if (!string.IsNullOrWhiteSpace(strShopInfo))
                                {
                                    ShopInfo += "；" + GetShopBusinessDate(transaction, strShopInfo);
                                }
                                LogUtil.WriteLog(null, ShopInfo, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                                return false;
                            }
                            foreach (DataRow drr in dt.Select("", "MINTURNOVER desc"))
                            {
                                // Each qualifying tier adds its ratio on the revenue above its own
                                // threshold: the same tiers and revenue give 50000 * 8% + 150000 *
                                // 5% = 4000 + 7500 = 11500.
                                Amount += Math.Round((ProjectSplitModel.REVENUE_AMOUNT.Value - drr["MINTURNOVER"].TryParseToDecimal() * 10000) * drr["GUARANTEERATIO"].TryParseToDecimal() / xishu, 2);
                            }
                            ProjectSplitModel.ROYALTY_THEORY = Amount;
                            #endregion
                            break;
                        // Other modes keep the ROYALTY_THEORY computed above.
                        default:
                            break;
	                }
                }
                // Recomputed after any tier pricing so the sub side matches the final royalty.
                ProjectSplitModel.SUBROYALTY_THEORY = (ProjectSplitModel.REVENUE_AMOUNT - ProjectSplitModel.ROYALTY_THEORY - ProjectSplitModel.TICKET_FEE.TryParseToDecimal());
                #region 加载续费日数值
                sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE SHOPROYALTY_ID = " + ProjectSplitModel.SHOPROYALTY_ID + " AND ACCOUNT_TYPE = 1000 AND STATISTICS_DATE = " + PreviousDate.ToString("yyyyMMdd") + " AND BUSINESSPROJECTSPLIT_STATE = 1";
                dt2 = new RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                if (dt2.Rows.Count > 0)
                {
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ((ProjectSplitModel.ROYALTY_THEORY - dt2.Rows[0]["ROYALTY_THEORY"].TryParseToDecimal()));
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ((ProjectSplitModel.SUBROYALTY_THEORY - dt2.Rows[0]["SUBROYALTY_THEORY"].TryParseToDecimal()));
                }
                else
                {
                    ProjectSplitModel.ROYALTYDAILY_THEORY = ProjectSplitModel.ROYALTY_THEORY;
                    ProjectSplitModel.SUBROYALTYDAILY_THEORY = ProjectSplitModel.SUBROYALTY_THEORY;
                }
                // Outside mode 2000 the price fields give headquarters nothing, and the full
                // revenue and daily revenue go to the sub side.
                if (SettlementMode != 2000)
	            {
                    ProjectSplitModel.ROYALTY_PRICE = Decimal.Zero;
                    ProjectSplitModel.ROYALTYDAILY_PRICE = Decimal.Zero;
                    ProjectSplitModel.SUBROYALTY_PRICE = ProjectSplitModel.REVENUE_AMOUNT;
                    ProjectSplitModel.SUBROYALTYDAILY_PRICE = ProjectSplitModel.REVENUEDAILY_AMOUNT;
	            }
                #endregion
            }
            // Both paths end here after filling the theory, daily and, where applicable, price
            // fields.
            return true;
        }

        #endregion
    }
}
