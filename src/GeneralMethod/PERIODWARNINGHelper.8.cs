/*
 * Recomputes cost, profit and warning state for period-warning rows, and estimates area
 * consumption ability with a least-squares fit. ReconfigureProfit picks T_PERIODWARNING rows by
 * project, business trade or merchant ids, optionally narrowed by service area. For each row with
 * positive revenue it derives cost from the supplied parameters, then profit, ratio, warning type
 * and CA_COST, and writes the row back. It then logs the parameter set once per chosen id.
 * CalculateConsumptionAbility fits regression coefficients that ReCalcCACost labels per area, and
 * CalculateTotalRevenue scales per-area figures by population, cost and store count.
 */
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        public static void ReconfigureProfit(Transaction transaction, string ProjectId, string BusinessTrade, string MerchantId, string ServerpartId, string HisProjectStartDate, string CurProjectStartDate, int? CloseDays, decimal? OverRatio,
            decimal? MinCostAmount, decimal? MinProfitAmount, decimal? ProfitWarning, decimal? CloseWaring, decimal? RoyaltyWaring, decimal? CostRate, decimal? LaboursCount, decimal? LaboursWage, decimal? DepreciationExpense, int? DepreciationYear, decimal? OtherExpense, int? UserId)
        {
            // Every configured amount (minimum cost, depreciation, other expense and the profit
            // thresholds) is multiplied by this factor before use, e.g. MinCostAmount 2 becomes a
            // floor of 20000. Labour cost and CostRate are not scaled.
            int enlarga = 10000;
            RAWMATERIALRANK bll = new RAWMATERIALRANK(transaction);

            // A null UserId is looked up as 0; the returned USER_ID and USER_NAME stamp every
            // updated row and every log entry.
            Model.USERModel useInfo = USERHelper.GetUSERDetail(transaction, (UserId ?? 0), false);

            // One snapshot of the parameters is stored as WARNING_CONTENT on each updated row and
            // passed as content to each business log.
            JObject jsonObj = new JObject
            {
                { "HisProjectStartDate", HisProjectStartDate },
                { "CurProjectStartDate", CurProjectStartDate },
                { "CloseDays", CloseDays },
                { "OverRatio", OverRatio },
                { "MinCostAmount", MinCostAmount},
                { "MinProfitAmount", MinProfitAmount},
                { "ProfitWarning",ProfitWarning},
                { "CloseWaring",CloseWaring},
                { "RoyaltyWaring",RoyaltyWaring},
                { "CostRate",CostRate},
                { "LaboursCount",LaboursCount},
                { "LaboursWage",LaboursWage},
                { "DepreciationExpense",DepreciationExpense},
                { "DepreciationYear",DepreciationYear},
                { "OtherExpense",OtherExpense}
            };

            // Only one filter is used, in priority order project, then trade, then merchant; with
            // none of them the method returns before touching any row or writing any log.
            string condition = string.Empty;
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                condition = HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", ProjectId.Split(',').ToList());
            }
            else if (!string.IsNullOrWhiteSpace(BusinessTrade))
            {
                // GetSubType receives BusinessTrade by ref and may replace it. The rewritten list
                // drives both the IN filter and the later per-trade log loop.
                new AUTOSTATISTICS(transaction).GetSubType(ref BusinessTrade, BusinessTrade, "", true, "2000", "", "", null);
                condition = "BUSINESS_TRADE IN (" + string.Join(",", BusinessTrade.Split(',').Select(id => id.Trim().TryParseToInt())) + ")";
            }
            else if (!string.IsNullOrWhiteSpace(MerchantId))
            {
                condition = HZQR.Common.Common.Common.GetInString("MERCHANTS_ID", MerchantId.Split(',').ToList());
            }
            else
                return;

            // ServerpartId only narrows whichever primary filter was chosen and never selects rows
            // on its own.
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                condition += " AND SERVERPART_ID IN (" + string.Join(",", ServerpartId.Split(',').Select(id => id.Trim().TryParseToInt())) + ")";
            }
            string sql = "SELECT * FROM PLATFORM_DASHBOARD.T_PERIODWARNING WHERE " + condition;
            DataTable dt = bll.ExecuteDataTable(sql);
            foreach (DataRow dr in dt.Rows)
            {
                // Rows with zero or negative revenue are skipped entirely, so they are neither
                // recalculated nor updated, and the ratio division never sees a zero.
                if (dr["REVENUE_AMOUNT"].TryParseToDecimal() > 0)
                {
                    dr["ACTUAL_RATIO"] = Math.Round(
                    dr["ROYALTY_THEORY"].TryParseToDecimal() / dr["REVENUE_AMOUNT"].TryParseToDecimal() * 100, 2);
                    bool isNowPeriod = false;
                    int endDate = dr["ENDDATE"].TryParseToInt();
                    // ENDDATE is compared as a yyyyMMdd integer with today, so a period ending
                    // today or later counts as current. That flag disables the minimum-cost floor
                    // and selects the current-period warning rules.
                    if (endDate >= DateTime.Now.ToString("yyyyMMdd").TryParseToInt())
                    {
                        isNowPeriod = true;
                    }

                    decimal costAmount;
                    // Rows whose SHOPROYALTY_ID is "0" carry no revenue-based, depreciation or
                    // other cost and keep their warning type untouched below. They can still
                    // receive labour cost.
                    if (dr["SHOPROYALTY_ID"].ToString() == "0")
                    {
                        costAmount = 0;
                    }
                    else
                    {
                        // For these rows CostRate, DepreciationExpense, DepreciationYear and
                        // OtherExpense must have values, because .Value is read. Example: revenue
                        // 200000 at CostRate 5 gives 10000. In a past period with MinCostAmount 2
                        // it is raised to 20000. Depreciation 12 over 2 years for 3 months adds
                        // 12*10000/2/12*3 = 15000, and OtherExpense 1 adds 10000, giving 45000.
                        costAmount = Math.Round(dr["REVENUE_AMOUNT"].TryParseToDecimal() * CostRate.Value / 100, 2);
                        if (!isNowPeriod)
                        {
                            // If MinCostAmount is null the lifted comparison is false and no floor
                            // applies.
                            if (costAmount < MinCostAmount * enlarga)
                            {
                                costAmount = MinCostAmount.Value * enlarga;
                            }
                        }
                        costAmount = costAmount + Math.Round((DepreciationExpense * enlarga / DepreciationYear).Value / 12 * dr["MONTH_COUNT"].TryParseToDecimal(), 2) + (OtherExpense.Value * enlarga);
                    }
                    if ((LaboursCount * LaboursWage) != 0)
                    {
                        // Labour is monthly headcount times wage times MONTH_COUNT, without the
                        // scaling factor, e.g. 2 * 3000 * 3 months = 18000.
                        costAmount = costAmount + (LaboursCount * LaboursWage).Value * dr["MONTH_COUNT"].TryParseToDecimal();
                    }

                    dr["COST_AMOUNT"] = costAmount;
                    // Profit is measured against SUBROYALTY_THEORY, not REVENUE_AMOUNT.
                    dr["PROFIT_AMOUNT"] = dr["SUBROYALTY_THEORY"].TryParseToDecimal() - costAmount;

                    if (dr["SHOPROYALTY_ID"].ToString() != "0")
                    {
                        // The original warning type is read once, so the past-period checks for 7
                        // and 2 both test the value stored before this recalculation.
                        int warningType = dr["WARNING_TYPE"].TryParseToInt();
                        decimal profitAmount = dr["PROFIT_AMOUNT"].TryParseToDecimal();
                        // Profit above the royalty threshold sets type 6 regardless of period. A
                        // null RoyaltyWaring makes this comparison false, so the period rules
                        // apply instead.
                        if (profitAmount > RoyaltyWaring * enlarga)
                        {
                            dr["WARNING_TYPE"] = 6;
                        }
                        else
                        {
                            // In a current period only types 5 and 4 are re-evaluated. Type 5
                            // becomes 0 or 4 depending on whether profit reaches
                            // ProfitWarning*10000, type 4 can only be cleared to 0, and any other
                            // type is left as stored.
                            if (isNowPeriod)
                            {
                                if (warningType == 5)
                                {
                                    decimal profitAmount1 = dr["PROFIT_AMOUNT"].TryParseToDecimal();
                                    if (profitAmount1 >= ProfitWarning * enlarga)
                                    {
                                        dr["WARNING_TYPE"] = 0;
                                    }
                                    else
                                    {
                                        decimal profitAmount2 = dr["PROFIT_AMOUNT"].TryParseToDecimal();
                                        if (profitAmount2 < ProfitWarning * enlarga)
                                        {
                                            dr["WARNING_TYPE"] = 4;
                                        }
                                    }
                                }
                                else if (warningType == 4)
                                {
                                    decimal profitAmount1 = dr["PROFIT_AMOUNT"].TryParseToDecimal();
                                    if (profitAmount1 >= ProfitWarning * enlarga)
                                    {
                                        dr["WARNING_TYPE"] = 0;
                                    }
                                }
                            }
                            else
                            {
                                // In a past period type 7 clears when the actual ratio exceeds
                                // COMMISSION_RATIO by no more than OverRatio, and type 2 clears
                                // when profit reaches MinProfitAmount*10000.
                                if (warningType == 7)
                                {
                                    decimal range = dr["ACTUAL_RATIO"].TryParseToDecimal() - dr["COMMISSION_RATIO"].TryParseToDecimal();
                                    if (range <= OverRatio)
                                    {
                                        dr["WARNING_TYPE"] = 0;
                                    }
                                }
                                if (warningType == 2)
                                {
                                    decimal profitAmount1 = dr["PROFIT_AMOUNT"].TryParseToDecimal();
                                    if (profitAmount1 >= MinProfitAmount * enlarga)
                                    {
                                        dr["WARNING_TYPE"] = 0;
                                    }
                                }
                            }
                        }
                    }
                    // Without tickets CA_COST keeps the value read from the table, and that value
                    // is written back unchanged.
                    if (dr["TICKET_COUNT"].TryParseToDecimal() > 0)
                    {
                        dr["CA_COST"] = Math.Round(dr["COST_AMOUNT"].TryParseToDecimal() / dr["TICKET_COUNT"].TryParseToDecimal(), 2);
                    }
                    // Besides the recalculated fields, the parameters themselves are stored on the
                    // row. Single quotes in the JSON and user name are doubled so the text stays
                    // inside the SQL string literals.
                    sql = $@"UPDATE PLATFORM_DASHBOARD.T_PERIODWARNING 
                        SET COST_AMOUNT = {CommonHelper.GetNumberIntoOra(dr["COST_AMOUNT"])},COST_RATE = {CommonHelper.GetNumberIntoOra(CostRate)},LABOURS_COUNT = {CommonHelper.GetNumberIntoOra(LaboursCount)},LABOURS_WAGE = {CommonHelper.GetNumberIntoOra(LaboursWage)},
                            DEPRECIATION_EXPENSE = {CommonHelper.GetNumberIntoOra(DepreciationExpense)},DEPRECIATION_YEAR = {CommonHelper.GetNumberIntoOra(DepreciationYear)},OTHER_EXPENSE = {CommonHelper.GetNumberIntoOra(OtherExpense)},
                            CA_COST = {CommonHelper.GetNumberIntoOra(dr["CA_COST"])},PROFIT_AMOUNT = {CommonHelper.GetNumberIntoOra(dr["PROFIT_AMOUNT"])},WARNING_TYPE = {CommonHelper.GetNumberIntoOra(dr["WARNING_TYPE"])},WARNING_CONTENT = '{jsonObj.ToString().Replace("'", "''")}',
                            STAFF_ID = {CommonHelper.GetNumberIntoOra(useInfo.USER_ID)},STAFF_NAME = '{(useInfo.USER_NAME ?? string.Empty).Replace("'", "''")}',RECORD_DATE = SYSDATE 
                        WHERE PERIODWARNING_ID = {dr["PERIODWARNING_ID"]}";

                    bll.ExecuteNonQuery(sql);
                }
            }
            // Logs are written once per id of the same filter that selected the rows. Each piece
            // is parsed with int.Parse, including a trade list produced by GetSubType.
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                foreach (string str in ProjectId.Split(','))
                {
                    BusinessLogHelper.RecordBusinessLog(transaction, (int)BusinessLogTypeEnum.经营预警参数配置, int.Parse(str), "T_BUSINESSPROJECT", "CONTRACT_STORAGE", jsonObj.ToString(), (int)OperationEnvType.PC, 0,
                useInfo.USER_ID, useInfo.USER_NAME);
                }
            }
            else if (!string.IsNullOrWhiteSpace(BusinessTrade))
            {
                foreach (string str in BusinessTrade.Split(','))
                {
                    BusinessLogHelper.RecordBusinessLog(transaction, (int)BusinessLogTypeEnum.经营预警参数配置, int.Parse(str), "T_BUSINESSTRADE", "COOP_MERCHANT", jsonObj.ToString(), (int)OperationEnvType.PC, 0,
                useInfo.USER_ID, useInfo.USER_NAME);
                }
            }
            else if (!string.IsNullOrWhiteSpace(MerchantId))
            {
                foreach (string str in MerchantId.Split(','))
                {
                    BusinessLogHelper.RecordBusinessLog(transaction, (int)BusinessLogTypeEnum.经营预警参数配置, int.Parse(str), "T_COOPMERCHANTS", "COOP_MERCHANT", jsonObj.ToString(), (int)OperationEnvType.PC, 0,
                    useInfo.USER_ID, useInfo.USER_NAME);
                }
            }
        }
        /// <summary>
        /// 计算商户CA-COST
        /// </summary>
        public static List<AlsaRen.Common.Model.LabelValueModel> ReCalcCACost(Transaction transaction)
        {
            // Fits a fixed five-area sample and returns one labelled value per fitted coefficient.
            // With three columns in the matrix that gives three entries, 地区1 to 地区3.
            List<AlsaRen.Common.Model.LabelValueModel> list = new List<Model.LabelValueModel>();
            double[] population = new double[] { 10000, 15000, 20000, 12000, 17000 };

            // The population array is passed as the target vector of the regression, and the 5x3
            // array as its design matrix.
            double[] consumptionAbility = CalculateConsumptionAbility(new double[,] { { 50, 30, 20 }, { 60, 25, 15 }, { 70, 20, 10 }, { 40, 30, 40 }, { 50, 50, 10 } }, population);
            for (int i = 0; i < consumptionAbility.Length; i++)
            {
                AlsaRen.Common.Model.LabelValueModel item = new AlsaRen.Common.Model.LabelValueModel()
                {
                    label = $"地区{i + 1}消费能力",
                    value = (decimal)consumptionAbility[i].Round(2)
                };
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 预计年收入计算
        /// </summary>
        /// <param name="consumptionAbility"></param>
        /// <param name="population"></param>
        /// <param name="acquisitionCosts">采购费用</param>
        /// <param name="numberOfStores">建议核算门店数量</param>
        /// <returns></returns>
        public static decimal CalculateTotalRevenue(double[] consumptionAbility, int[] population, double[] acquisitionCosts, int numberOfStores)
        {
            // Each area contributes ability * population / cost, rounded to two places. Costs are
            // reused cyclically through the modulo, and an empty cost array makes that modulo
            // divide by zero. Example: ability 2, population 100, cost 4 gives 50.00, and with 3
            // stores the total is 150.00. population must be at least as long as
            // consumptionAbility.
            decimal totalRevenue = 0;

            // 计算每个区域的预计收入
            for (int i = 0; i < consumptionAbility.Length; i++)
            {
                totalRevenue += (decimal)((consumptionAbility[i] * population[i] * (1.0 / acquisitionCosts[i % acquisitionCosts.Length])).Round(2));
            }

            // 考虑建议的门店数量
            totalRevenue *= numberOfStores;
            return totalRevenue;
        }
        public static double[] CalculateConsumptionAbility(double[,] visitors, double[] revenues)
        {
            // Each row of visitors is one observation and each column one predictor; revenues must
            // have one entry per row. No intercept column is added.
            MathNet.Numerics.LinearAlgebra.Matrix<double> X = Matrix<double>.Build.DenseOfArray(visitors);
            MathNet.Numerics.LinearAlgebra.Vector<double> y = Vector<double>.Build.Dense(revenues);

            // 使用最小二乘法拟合
            MathNet.Numerics.LinearAlgebra.Vector<double> coefficients = MathNet.Numerics.LinearRegression.MultipleRegression.NormalEquations(X, y);

            // NormalEquations solves (XᵀX)β = Xᵀy, so the result has one coefficient per column of
            // visitors, not one per row.
            return coefficients.ToArray();
        }

    }
}
