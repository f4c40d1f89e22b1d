/*
 * Builds a day-by-day cigarette revenue report for service areas and shops. Each day has a total
 * and two region buckets, split on the shop's SHOPREGION value: below 30, or 30 and above.
 * GetCigaretteReport gets region revenue rows from GetRevenueData and groups them by statistics
 * date. It then walks every calendar day from the start date to the end date and fills one
 * RevenueStatisticsModel per day. When DataSourceType is 2, it also reads split rows and adds
 * their cigarette amounts onto each day's figures.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 收入统计帮助类
    /// </summary>
    public partial class RevenueHelper
    {
        #region 获取卷烟统计报表
        /// <summary>
        /// 获取卷烟统计报表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="DataSourceType">2：单站点，3：拆分后，4：入账</param>
        /// <returns></returns>
        public static List<RevenueStatisticsModel> GetCigaretteReport(Transaction transaction, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate, int DataSourceType)
        {
            // Returned as it stands, so a caller gets an empty list, not null, when the region
            // data has no rows.
            List<RevenueStatisticsModel> revenueList = new List<RevenueStatisticsModel>();
            //取配置区收入数据
            #region 取配置区收入数据
            DataTable regionRevenueDt = GetRevenueData(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, DataSourceType, true);
            // With no rows there is no date range to infer, so the whole day loop is skipped and
            // the empty list is returned.
            if (regionRevenueDt.Rows.Count > 0)
            {
               // This query is deferred, so each Sum over groupList inside the day loop runs the
               // grouping over the whole table again. Nullable Sum ignores null cells and gives 0
               // for an empty sequence, so a day without rows reports zeros, not nulls.
               var groupList = from t in regionRevenueDt.AsEnumerable()
                            group t by new
                            {
                                // Grouping uses the full DateTime value, time of day included.
                                // Each day is later matched to its group by exact equality with
                                // the loop's date.
                                Statistics_Date = t.Field<DateTime?>("STATISTICS_DATE")
                            } into m
                            select new
                            {
                                // The A and B fields split each date's group on SHOPREGION. For
                                // example, a row with region 25 adds to the A sums and a row with
                                // region 30 adds to the B sums.
                                Statistics_Date = m.Key.Statistics_Date,
                                Revenue_Amount = m.Sum(o => o.Field<decimal?>("REVENUE_AMOUNT")),
                                Factamount_Cigarette = m.Sum(o => o.Field<decimal?>("FACTAMOUNT_CIGARETTE")),
                                CashPay_Amount = m.Sum(o => o.Field<decimal?>("CASHPAY_AMOUNT")),
                                MobilePay_Amount = m.Sum(o => o.Field<decimal?>("MOBILEPAY_AMOUNT")),
                                Different_Price_Less = m.Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_LESS")),
                                Different_Price_More = m.Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_MORE")),
                                Revenue_Amount_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("REVENUE_AMOUNT")),
                                Factamount_Cigarette_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("FACTAMOUNT_CIGARETTE")),
                                CashPay_Amount_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("CASHPAY_AMOUNT")),
                                MobilePay_Amount_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("MOBILEPAY_AMOUNT")),
                                Different_Price_Less_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_LESS")),
                                Different_Price_More_A = m.Where(o => o["SHOPREGION"].TryParseToInt(0) < 30).Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_MORE")),
                                Revenue_Amount_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("REVENUE_AMOUNT")),
                                Factamount_Cigarette_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("FACTAMOUNT_CIGARETTE")),
                                CashPay_Amount_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("CASHPAY_AMOUNT")),
                                MobilePay_Amount_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("MOBILEPAY_AMOUNT")),
                                Different_Price_Less_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_LESS")),
                                Different_Price_More_B = m.Where(o => o["SHOPREGION"].TryParseToInt(0) >= 30).Sum(o => o.Field<decimal?>("DIFFERENT_PRICE_MORE")),
                            };

                // Both bounds are inclusive. They come from the caller when given, or from the
                // data when the argument is blank.
                DateTime startTime;
                DateTime endTime;
                //如果传入起止时间,如果不传取配置区数据中最小日期和最大日期
                if (string.IsNullOrWhiteSpace(StartDate))
                {
                    // Compute returns the earliest date as an object. Its string form is parsed
                    // back into a DateTime, so an open-ended start still gives the loop a first
                    // day.
                    startTime = DateTime.Parse(regionRevenueDt.Compute("min(STATISTICS_DATE)", "").ToString());
                }
                else
                {
                    startTime = DateTime.Parse(StartDate);
                }
                if (string.IsNullOrWhiteSpace(EndDate))
                {
                    // In the same way, the latest date present in the data closes an open-ended
                    // range.
                    endTime = DateTime.Parse(regionRevenueDt.Compute("max(STATISTICS_DATE)", "").ToString());
                }
                else
                {
                    endTime = DateTime.Parse(EndDate);
                }

                #region 取区域卷烟收入
                // Stays null for every source type except 2, and a null table skips the extra
                // cigarette pass inside the loop.
                DataTable regionARevenueDt = null;

                if (DataSourceType == 2)
                {
                    StringBuilder strB = new StringBuilder();
                    // Only split rows with state 1 are read. The join to the shop table supplies
                    // SHOPREGION, so these rows can be bucketed by the same threshold as the
                    // region data.
                    strB.Append(@"SELECT A.*,B.SHOPREGION 
                        FROM PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND A.REVENUEDAILYSPLIT_STATE = 1");
                    if (!string.IsNullOrWhiteSpace(ServerpartIds))
                    {
                        // Every character other than digits and commas is removed before the list
                        // goes into the IN clause, because the values are concatenated into the
                        // SQL text.
                        strB.Append(string.Format(" AND A.SERVERPART_ID IN ({0})", Regex.Replace(ServerpartIds, @"[^\d,]", "")));
                    }
                    if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                    {
                        strB.Append(string.Format(" AND A.SERVERPARTSHOP_ID IN ({0})", Regex.Replace(ServerpartShopIds, @"[^\d,]", "")));
                    }
                    if (!string.IsNullOrWhiteSpace(StartDate))
                    {
                        // In this table STATISTICS_DATE is compared against an eight-digit
                        // yyyyMMdd number, unlike the DateTime values in the region data.
                        strB.Append(string.Format(" AND A.STATISTICS_DATE >= {0}", DateTime.Parse(StartDate).ToString("yyyyMMdd")));
                    }
                    if (!string.IsNullOrWhiteSpace(EndDate))
                    {
                        strB.Append(string.Format(" AND A.STATISTICS_DATE <= {0}", DateTime.Parse(EndDate).ToString("yyyyMMdd")));
                    }
                    // The query runs through a SERVERPARTSHOP instance created on the caller's
                    // transaction.
                    regionARevenueDt = new SERVERPARTSHOP(transaction).ExecuteDataTable(strB.ToString(), null);
                }
                #endregion

                //时间循环
                for (DateTime curDate = startTime; curDate <= endTime; curDate = curDate.AddDays(1))
                {
                    // One model is built for every day in the range, including days with no rows.
                    // If the start date falls after the end date, the loop adds nothing.
                    // Statistics_Date uses the current culture's short date pattern.
                    RevenueStatisticsModel revenueModel = new RevenueStatisticsModel
                    {
                        Statistics_Date = curDate.ToShortDateString(),
                        TotalRevenue = new RevenueDetailModel
                        {
                            Revenue_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Revenue_Amount),
                            Cigarette_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Factamount_Cigarette),
                            CashPay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.CashPay_Amount),
                            MobilePay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.MobilePay_Amount),
                            Different_Price_Less = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_Less),
                            Different_Price_More = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_More),
                        },
                        RegionARevenue = new RevenueDetailModel
                        {
                            Revenue_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Revenue_Amount_A),
                            Cigarette_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Factamount_Cigarette_A),
                            CashPay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.CashPay_Amount_A),
                            MobilePay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.MobilePay_Amount_A),
                            Different_Price_Less = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_Less_A),
                            Different_Price_More = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_More_A),
                        },
                        RegionBRevenue = new RevenueDetailModel
                        {
                            Revenue_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Revenue_Amount_B),
                            Cigarette_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Factamount_Cigarette_B),
                            CashPay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.CashPay_Amount_B),
                            MobilePay_Amount = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.MobilePay_Amount_B),
                            Different_Price_Less = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_Less_B),
                            Different_Price_More = groupList.Where(o => o.Statistics_Date == curDate).Sum(o => o.Different_Price_More_B),
                        }
                    };

                    // The loop's day is written again as yyyyMMdd to match the split table's
                    // numeric date. The filter reads as STATISTICS_DATE followed by an eight-digit
                    // number.
                    string filter = "STATISTICS_DATE = " + curDate.ToString("yyyyMMdd");

                    #region 区域卷烟收入合计
                    // Only the cigarette amount is topped up from the split rows. Revenue, payment
                    // and price-difference figures come from the region data alone.
                    if (regionARevenueDt != null)
                    {
                        // Each Select check stops Compute from running on an empty match, where
                        // sum would return no number. Matching split amounts are added onto the
                        // region figure: for example, 500 from the region data plus 120 from the
                        // split table gives 620.
                        if (regionARevenueDt.Select(filter).Length > 0)
                            revenueModel.TotalRevenue.Cigarette_Amount = revenueModel.TotalRevenue.Cigarette_Amount.GetValueOrDefault() + regionARevenueDt.Compute("sum(CIGARETTE_AMOUNT)", filter).TryParseToDecimal();
                        // The region buckets use the same SHOPREGION threshold of 30 as the
                        // grouping, so split rows land in the same A or B side as region rows for
                        // the same shop.
                        if (regionARevenueDt.Select(filter + " and SHOPREGION < 30").Length > 0)
                            revenueModel.RegionARevenue.Cigarette_Amount = revenueModel.RegionARevenue.Cigarette_Amount.GetValueOrDefault() + regionARevenueDt.Compute("sum(CIGARETTE_AMOUNT)", filter + " and SHOPREGION < 30").TryParseToDecimal();
                        if (regionARevenueDt.Select(filter + " and SHOPREGION >= 30").Length > 0)
                            revenueModel.RegionBRevenue.Cigarette_Amount = revenueModel.RegionBRevenue.Cigarette_Amount.GetValueOrDefault() + regionARevenueDt.Compute("sum(CIGARETTE_AMOUNT)", filter + " and SHOPREGION >= 30").TryParseToDecimal();
                    }
                    #endregion

                    // Days are appended in ascending order, so the returned list is already sorted
                    // by date.
                    revenueList.Add(revenueModel);
                }

            }
            #endregion
            return revenueList;
        }
        
        #endregion
    }
}
