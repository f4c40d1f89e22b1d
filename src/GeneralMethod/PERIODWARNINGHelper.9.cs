/*
 * Reduces a list of period records to one summary of four metrics: profit amount, profit rate,
 * guarantee price and guarantee ratio. Each metric is given as a total, maximum, minimum and
 * average where computed, and the averages are rounded to two decimals. For the rate and the
 * ratio, the maximum, minimum and average skip rows holding zeros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        public static PeriodWarningSummaryModel CalcSummaryData(List<PERIODWARNINGModel> PeriodList)
        {
            // Multiplier applied to the guarantee total, maximum, minimum and average below.
            var i = 10000;
            var summaryModel = new PeriodWarningSummaryModel();
            // Only the average is rounded to two decimals. The sum, maximum and minimum are left
            // unrounded.
            summaryModel.ProfitAmount = new CommonCalcModel() { summaryData = (decimal?)PeriodList.Sum(o => o.PROFIT_AMOUNT), maxData = (decimal?)PeriodList.Max(o => o.PROFIT_AMOUNT), minData = (decimal?)PeriodList.Min(o => o.PROFIT_AMOUNT), avgData = (decimal?)Math.Round((decimal?)PeriodList.Average(o => o.PROFIT_AMOUNT) ?? 0, 2) };

            // The overall rate is total profit over total revenue times 100, so 50 over 200 gives
            // 25.00. It is 0 when either total is 0. The maximum, minimum and average use per-row
            // rates, taken only from rows where both profit and revenue are nonzero.
            summaryModel.ProfitRate = new CommonCalcModel() { summaryData = PeriodList.Sum(o => o.PROFIT_AMOUNT) == 0 || PeriodList.Sum(o => o.REVENUE_AMOUNT) == 0 ? 0 : Math.Round((decimal)(PeriodList.Sum(o => o.PROFIT_AMOUNT) / PeriodList.Sum(o => o.REVENUE_AMOUNT) * 100), 2), maxData = Math.Round(PeriodList.FindAll(o=>o.PROFIT_AMOUNT!=0 && o.REVENUE_AMOUNT != 0)?.Max(o => o.PROFIT_AMOUNT / o.REVENUE_AMOUNT * 100).TryParseToDecimal() ?? 0, 2), minData = Math.Round(PeriodList.FindAll(o => o.PROFIT_AMOUNT != 0 && o.REVENUE_AMOUNT != 0)?.Min(o => o.PROFIT_AMOUNT / o.REVENUE_AMOUNT * 100).TryParseToDecimal() ?? 0, 2), avgData = (decimal?)Math.Round((decimal)(PeriodList.FindAll(o => o.PROFIT_AMOUNT != 0 && o.REVENUE_AMOUNT != 0)?.Average(o => o.PROFIT_AMOUNT / o.REVENUE_AMOUNT * 100).TryParseToDecimal() ?? 0), 2) };

            // Rows with business type 2000 contribute their rent fee instead of their guarantee
            // price, and each figure is then scaled by i.
            summaryModel.GuaranteePrice = new CommonCalcModel() { summaryData = (decimal?)PeriodList.Sum(o => (o.BUSINESS_TYPE == 2000) ? o.RENTFEE : o.GUARANTEE_PRICE) * i, maxData = (decimal?)PeriodList.Max(o => (o.BUSINESS_TYPE == 2000) ? o.RENTFEE : o.GUARANTEE_PRICE)*i, minData = (decimal?)PeriodList.Min(o => (o.BUSINESS_TYPE == 2000) ? o.RENTFEE : o.GUARANTEE_PRICE) * i, avgData = (decimal?)Math.Round((decimal)((decimal?)PeriodList.Average(o => (o.BUSINESS_TYPE == 2000) ? o.RENTFEE : o.GUARANTEE_PRICE) * i ?? 0), 2) };

            // Rows with a zero ratio are left out, and no total is set for this metric.
            summaryModel.GuaranteeRatio = new CommonCalcModel() { maxData = (decimal?)PeriodList.FindAll(o => o.GUARANTEERATIO != 0)?.Max(o => o.GUARANTEERATIO), minData = (decimal?)PeriodList.FindAll(o => o.GUARANTEERATIO != 0)?.Min(o => o.GUARANTEERATIO), avgData = (decimal?)Math.Round((decimal?)PeriodList.FindAll(o => o.GUARANTEERATIO != 0)?.Average(o => o.GUARANTEERATIO) ?? 0, 2) };

            return summaryModel;

        }
    }
}
