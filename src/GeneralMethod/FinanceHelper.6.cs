/*
 * Works out how a row's fit-out period, from DECORATE_STARTDATE to DECORATE_ENDDATE, spreads over
 * billing months from the current receivable period onward. It formats both dates and builds a
 * dotted range description, then caps the end at compareDate. It then walks month by month from
 * the later of the fit-out start and startPeriod, scoring each month as 0, 0.5 or 1 by day
 * thresholds of 1–10, 11–20 and 21 or more. The first month goes to startCount or DecorateMonths
 * depending on the branch, and later months add into DecorateMonths.
 */
using System;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// 计算合同/租期/装修期所在出账月份金额以及装修月份
        /// </summary>
        /// <param name="drCompactSub">租期</param>
        /// <param name="compareDate">比较日期</param>
        /// <param name="startPeriod">当前应收账期</param>
        /// <param name="ShowDecorate">是否要出账装修期</param>
        /// <param name="DecorateStartDate">装修期开始日期</param>
        /// <param name="DecorateEndDate">装修期结束日期</param>
        /// <param name="DecorateDesc">应收账期装修期描述</param>
        /// <param name="startCount">当月可以出账装修期月数</param>
        /// <param name="DecorateMonths">当月装修期月数</param>
        public static void calcDecorateMonth(DataRow drCompactSub, DateTime compareDate, DateTime startPeriod, bool ShowDecorate, ref string DecorateStartDate, ref string DecorateEndDate, ref string DecorateDesc, ref decimal startCount, ref decimal DecorateMonths)
        {
            // With no row, every ref output keeps the value the caller passed in.
            if (drCompactSub != null)
            {
                // Both fit-out dates must be present; if either column is null, nothing is
                // computed or written.
                if (drCompactSub.Field<DateTime?>("DECORATE_STARTDATE") != null && drCompactSub.Field<DateTime?>("DECORATE_ENDDATE") != null)
                {
                    var dtmDecorate_Start = drCompactSub.Field<DateTime?>("DECORATE_STARTDATE").Value;
                    var dtmDecorate_End = drCompactSub.Field<DateTime?>("DECORATE_ENDDATE").Value;
                    //装修期开始日期、结束日期
                    DecorateStartDate = dtmDecorate_Start.ToString("yyyy-MM-dd") ?? "";
                    DecorateEndDate = dtmDecorate_End.ToString("yyyy-MM-dd") ?? "";
                    // Builds a range of the form yyyy.MM.dd-yyyy.MM.dd from the two formatted
                    // dates.
                    DecorateDesc = DecorateStartDate.Replace("-", ".") + "-" + DecorateEndDate.Replace("-", ".");
                    // Capping the end here means months after compareDate are never counted, while
                    // the description above still shows the full range.
                    if (compareDate <= dtmDecorate_End)
                    {
                        dtmDecorate_End = compareDate;
                    }
                    // If the receivable period starts after the capped end, no months are scored.
                    // If it starts exactly on the end, the loops below run no iteration because
                    // they test p < end.
                    if (startPeriod <= dtmDecorate_End)
                    {
                        //满足出账装修期的时候开始计算
                        ShowDecorate = true;
                        if (dtmDecorate_Start >= startPeriod)
                        {
                            if (dtmDecorate_Start.ToString("yyyyMM") == startPeriod.ToString("yyyyMM"))
                            {
                                //装修期开始日期和出账月是同一个月份
                                for (DateTime p = dtmDecorate_Start; p < dtmDecorate_End; p = p.AddDays(p == dtmDecorate_Start ? 1 - p.Day : 0).AddMonths(1))
                                {
                                    // The loop step moves the first p to the 1st of the next
                                    // month, then advances whole months. An end that falls on the
                                    // 1st therefore never visits its own month.
                                    if (p == dtmDecorate_Start)
                                    {
                                        int startDay = startPeriod.Day;
                                        if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                        {
                                            // Adds the day span of a fit-out that starts and ends
                                            // in this one month.
                                            startDay += (dtmDecorate_End - dtmDecorate_Start).Days + 1;
                                        }
                                        else
                                        {
                                            // Adds the days from the start to the 1st of the next
                                            // month. For a period day of 1 and a start on 1 March:
                                            // 1 + 31 + 1 = 33.
                                            startDay += (p.AddDays(1 - p.Day).AddMonths(1) - dtmDecorate_Start).Days + 1;
                                        }
                                        // A summed value of 1–10 gives 1, 11–20 gives 0.5, and 21
                                        // or more gives 0, so the example above yields 0.
                                        startCount = startDay < 11 ? 1 : (startDay < 21 ? (decimal)0.5 : 0);
                                    }
                                    else if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                    {
                                        // The final month scores by its end day: 1–10 adds 0,
                                        // 11–20 adds 0.5, 21 or more adds 1. Because of +=, this
                                        // adds onto the caller's incoming DecorateMonths.
                                        DecorateMonths += dtmDecorate_End.Day < 11 ? 0 : (dtmDecorate_End.Day < 21 ? (decimal)0.5 : 1);
                                    }
                                    else
                                    {
                                        // Each full month between the first and last counts as
                                        // one.
                                        DecorateMonths += 1;
                                    }
                                }
                            }
                            else
                            {
                                //装修期开始日期和出账月不是同一个月份，需要从开始日期开始算起
                                for (DateTime p = dtmDecorate_Start; p < dtmDecorate_End; p = p.AddDays(p == dtmDecorate_Start ? 1 - p.Day : 0).AddMonths(1))
                                {
                                    if (p == dtmDecorate_Start)
                                    {
                                        int decorateDays = dtmDecorate_Start.Day;
                                        if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                        {
                                            decorateDays = (dtmDecorate_End - dtmDecorate_Start).Days + 1;
                                            // For a start and end in the same month, the span
                                            // length is scored. For example, the 5th to the 20th
                                            // is 16 days, which gives 0.5.
                                            DecorateMonths = decorateDays < 11 ? 0 : (decorateDays < 21 ? (decimal)0.5 : 1);
                                        }
                                        else
                                        {
                                            // A start on day 1–10 counts a full month, 11–20 a
                                            // half, and 21 or more none. This assignment
                                            // overwrites the incoming DecorateMonths, and
                                            // startCount is left untouched. For example, 15 April
                                            // to 25 July gives 0.5 + 1 + 1 + 1 = 3.5.
                                            DecorateMonths = decorateDays < 11 ? 1 : (decorateDays < 21 ? (decimal)0.5 : 0);
                                        }
                                    }
                                    else if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                    {
                                        DecorateMonths += dtmDecorate_End.Day < 11 ? 0 : (dtmDecorate_End.Day < 21 ? (decimal)0.5 : 1);
                                    }
                                    else
                                    {
                                        DecorateMonths += 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //装修期开始日期在应收账期之前，从应收账期开始计算
                            for (DateTime p = startPeriod; p < dtmDecorate_End; p = p.AddDays(p == startPeriod ? 1 - p.Day : 0).AddMonths(1))
                            {
                                // The fit-out began before the receivable period, so the first
                                // month scored is the billing month itself.
                                if (p == startPeriod)
                                {
                                    if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                    {
                                        // Only when the fit-out ends within the billing month is
                                        // startCount scored by end day: 1–10 gives 1, 11–20 gives
                                        // 0.5, and 21 or more gives 0.
                                        startCount = dtmDecorate_End.Day < 11 ? 1 : (dtmDecorate_End.Day < 21 ? (decimal)0.5 : 0);
                                    }
                                    else
                                    {
                                        startCount = 0;
                                    }
                                }
                                else if (p.ToString("yyyyMM") == dtmDecorate_End.ToString("yyyyMM"))
                                {
                                    // The end month scores with the same end-day thresholds as in
                                    // the other branches.
                                    DecorateMonths += dtmDecorate_End.Day < 11 ? 0 : (dtmDecorate_End.Day < 21 ? (decimal)0.5 : 1);
                                }
                                else
                                {
                                    DecorateMonths += 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
