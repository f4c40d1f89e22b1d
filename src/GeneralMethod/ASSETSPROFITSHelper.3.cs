/*
 * Builds summary rows of asset profits for a tree view and loads monthly revenue and traffic rows
 * for a set of service areas. BindToTreeNodeModel turns a list of detail rows into one
 * NestingModel node. Its identity fields get more detailed as nodeDepth grows, and its totals drop
 * repeated values before summing. GetReveueFlowList adds up daily revenue into months in SQL. It
 * then attaches traffic figures from SECTIONFLOWMONTHHelper for the same area and month, giving
 * rows of the same extended model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// Depth 4 builds a leaf whose children stay null. Shallower depths get an empty child list
        /// for the caller to fill.
        /// </summary>
        static NestingModel<ASSETSPROFITSExtendModel> BindToTreeNodeModel(List<ASSETSPROFITSExtendModel> detailList, short? Holiday_TYPE = null, int nodeDepth = 1)
        {
            NestingModel<ASSETSPROFITSExtendModel> point = new NestingModel<ASSETSPROFITSExtendModel>();
            point.node = new ASSETSPROFITSExtendModel();
            if (nodeDepth != 4)
            {
                point.children = new List<NestingModel<ASSETSPROFITSExtendModel>>();
            }
            // Returns before the Min and Max calls, which would throw on an empty sequence.
            if (detailList == null || detailList.Count == 0)
            {
                return point;
            }
            // Needs at least one row with a non-null STATISTICS_DATE, or .Value throws.
            int DayMin = detailList.Min(p => p.STATISTICS_DATE).Value;
            int DayMax = detailList.Max(p => p.STATISTICS_DATE).Value;
            // This is the raw difference of the stored date integers, for example 202301 to 202306
            // gives 5. Equal dates give 0, which is raised to 1 so the later division is valid.
            int AmountDays = (DayMax - DayMin);
            AmountDays = AmountDays <= 0 ? 1 : AmountDays;

            ASSETSPROFITSExtendModel grp = new ASSETSPROFITSExtendModel();
            // Identity fields come from the first row, so all rows are expected to share the keys
            // for this depth.
            ASSETSPROFITSExtendModel firstItem = detailList.FirstOrDefault();
            grp.SPREGIONTYPE_ID = firstItem.SPREGIONTYPE_ID;
            grp.SPREGIONTYPE_NAME = firstItem.SPREGIONTYPE_NAME;

            if (nodeDepth > 1)
            {
                grp.SERVERPART_ID = firstItem.SERVERPART_ID;
                grp.SERVERPART_CODE = firstItem.SERVERPART_CODE;
                grp.SERVERPART_NAME = firstItem.SERVERPART_NAME;
            }

            if (nodeDepth > 2)
            {
                grp.PROPERTYASSETS_REGION = firstItem.PROPERTYASSETS_REGION;
            }

            if (nodeDepth > 3)
            {
                grp.ASSETSPROFITS_ID = firstItem.ASSETSPROFITS_ID;
                grp.SERVERPARTSHOP_ID = firstItem.SERVERPARTSHOP_ID;
                grp.PROPERTYASSETS_ID = firstItem.PROPERTYASSETS_ID;
                grp.BUSINESS_TRADE = firstItem.BUSINESS_TRADE;
                grp.BUSINESS_TRADENAME = firstItem.BUSINESS_TRADENAME;
                grp.SERVERPARTSHOP_NAME = firstItem.SERVERPARTSHOP_NAME;
            }

            if (nodeDepth < 4)
            {
                // Each pair of area ID and flow counts once. For example, three shop rows of area
                // 5 that each carry flow 1000 add 1000, not 3000.
                var SERVERPART_FLOW = detailList.Select(p => new { p.SERVERPART_ID, p.SERVERPART_FLOW }).Distinct().Sum(p => p.SERVERPART_FLOW ?? 0);
                grp.SERVERPART_FLOW = SERVERPART_FLOW;
                // Takes the largest flow-day value for each area, date and holiday type, then sums
                // those values.
                var flowDayGrp = detailList.GroupBy(t => new { t.SERVERPART_ID, t.STATISTICS_DATE, t.HOLIDAY_TYPE })
                .Select(g => new
                {
                    g.Key.SERVERPART_ID,
                    g.Key.STATISTICS_DATE,
                    g.Key.HOLIDAY_TYPE,
                    SERVERPART_FLOWDAYS = g.Max(t => t.SERVERPART_FLOWDAYS)
                });
                var SERVERPART_FLOWDAYS = flowDayGrp.Sum(p => p.SERVERPART_FLOWDAYS ?? 0);
                grp.SERVERPART_FLOWDAYS = SERVERPART_FLOWDAYS;
            }

            grp.HOLIDAY_TYPE = Holiday_TYPE;

            // Counts weekend days once per distinct date and value, not once per shop row.
            var WEEKEND_DAYS = detailList.Select(p => new { p.STATISTICS_DATE, p.WEEKEND_DAYS }).Distinct().Sum(p => p.WEEKEND_DAYS ?? 0);

            var dic = detailList.GroupBy(t => new { t.STATISTICS_DATE, t.HOLIDAY_TYPE, t.MONTHDAYS })
                .Select(g => new
                {
                    g.Key.STATISTICS_DATE,
                    g.Key.HOLIDAY_TYPE,
                    g.Key.MONTHDAYS,
                    ASSETSPROFITS_DAY = g.Max(t => t.ASSETSPROFITS_DAY)
                });
            // Only month lengths of 28 or more are summed, while open days are summed over every
            // group.
            var MONTHDAYS = dic.Where(p => p.MONTHDAYS >= 28).Sum(p => p.MONTHDAYS ?? 0);
            var ASSETSPROFITS_DAY = dic.Sum(p => p.ASSETSPROFITS_DAY);
            grp.MONTHDAYS = MONTHDAYS;
            grp.ASSETSPROFITS_DAY = ASSETSPROFITS_DAY;
            // Closed days are month days minus open days, for example 31 - 25 = 6.
            grp.ASSETSPROFITS_CLOSEDAY = ASSETSPROFITS_DAY == null ? null : (MONTHDAYS - ASSETSPROFITS_DAY);

            // Counts each asset's area once, even when the asset appears on several rows.
            double? PROPERTYASSETS_AREA = Math.Round(detailList.Select(p => new { p.PROPERTYASSETS_ID, p.PROPERTYASSETS_AREA }).Distinct().Sum(p => p.PROPERTYASSETS_AREA ?? 0), 2);
            grp.PROPERTYASSETS_AREA = PROPERTYASSETS_AREA;

            grp.REVENUE_AMOUNT = Math.Round(detailList.Sum(p => p.REVENUE_AMOUNT ?? 0), 2);

            grp.WEEKDAY_AMOUNT = Math.Round(detailList.Sum(p => p.WEEKDAY_AMOUNT ?? 0), 2);
            grp.WEEKEND_DAYS = WEEKEND_DAYS;
            grp.WEEKEND_AMOUNT = Math.Round(detailList.Sum(p => p.WEEKEND_AMOUNT ?? 0), 2);

            if (grp.REVENUE_AMOUNT != null && grp.REVENUE_AMOUNT > 0 && grp.PROPERTYASSETS_AREA != null && grp.PROPERTYASSETS_AREA > 0)
            {
                // Leaves out zero or negative areas. For example, revenue 10000, area 50 and
                // AmountDays 5 give an AVG_PROFIT of 40.
                var landARea = RealEstate_Extend.Round(detailList.Where(p => p.PROPERTYASSETS_AREA > 0).Select(p => new { p.PROPERTYASSETS_ID, p.PROPERTYASSETS_AREA }).Distinct().Sum(p => p.PROPERTYASSETS_AREA ?? 0), 2);
                if (landARea > 0)
                {
                    grp.AVG_PROFIT = Math.Round((grp.REVENUE_AMOUNT.Value / landARea) / AmountDays, 2);
                }
            }

            grp.LOSS_AMOUNT = Math.Round(detailList.Sum(p => p.LOSS_AMOUNT ?? 0), 2);

            // TOTAL_AREA is set only on nodes above leaf depth.
            if (nodeDepth < 4)
            {
                grp.TOTAL_AREA = PROPERTYASSETS_AREA;
            }
            point.node = grp;
            return point;
        }



        /// <summary>
        /// sdate and edate are yyyyMM integers and must not be null, because .Value is read
        /// directly.
        /// </summary>
        public static List<ASSETSPROFITSExtendModel> GetReveueFlowList(Transaction transaction, string serverPartIds, int? sdate, int? edate)
        {
            var detailList = new List<ASSETSPROFITSExtendModel> { };

            int AmountDalline = 0;
            var month_Start = sdate.Value.ToString();
            // For example, 202301 becomes "2023-01-01".
            month_Start = month_Start.Substring(0, 4) + "-" + month_Start.Substring(4, 2) + "-01";
            // Moves to the last day of edate's month. For example, 202302 gives 20230201, then
            // plus one month and minus one day gives 2023-02-28.
            var date = DateTime.ParseExact(edate.Value.ToString() + "01", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            date = date.AddMonths(1);
            date = date.AddDays(-1);
            var month_End = date.ToString("yyyy-MM-dd");
            // A page size of 999999 loads the whole range in one page. AmountDalline only receives
            // the total count by ref.
            var FlowList = SECTIONFLOWMONTHHelper.GetSECTIONFLOWMONTHList(transaction, ref AmountDalline, new SearchModel<SECTIONFLOWMONTHModel>()
            {
                SearchParameter = new SECTIONFLOWMONTHModel
                {
                    SERVERPART_IDS = serverPartIds,
                    STATISTICS_MONTH_Start = month_Start,
                    STATISTICS_MONTH_End = month_End
                },
                PageIndex = 1,
                PageSize = 999999
            });
            // Keeps only trimmed ID entries made entirely of digits before they are joined into
            // the IN list.
            var safeServerPartIds = string.Join(",", (serverPartIds ?? string.Empty).Split(',')
                .Select(id => id.Trim()).Where(id => id.Length > 0 && id.All(char.IsDigit)));
            // The inner query sums each day per area and trade. The outer query groups by
            // FLOOR(date/100), the yyyyMM month, so COUNT gives the number of revenue days in that
            // month. The range adds "01" and "31" to the month values.
            string sql = @"SELECT STATISTICS_DATE,SERVERPART_ID,BUSINESS_TRADE,COUNT(STATISTICS_DATE) as REVENUE_DAY,sum(nvl(REVENUE_AMOUNT,0)) as REVENUE_AMOUNT,sum(nvl(REVENUE_AMOUNT_A,0)) as REVENUE_AMOUNT_A,sum(nvl(REVENUE_AMOUNT_B,0)) as REVENUE_AMOUNT_B
                                    from(
                                        SELECT FLOOR(STATISTICS_DATE/100) as STATISTICS_DATE,
                                        SERVERPART_ID,BUSINESS_TRADE,sum(nvl(REVENUE_AMOUNT,0)) as REVENUE_AMOUNT,
                                        sum(nvl(REVENUE_AMOUNT_A,0)) as REVENUE_AMOUNT_A,sum(nvl(REVENUE_AMOUNT_B,0)) as REVENUE_AMOUNT_B
                                        FROM PLATFORM_DASHBOARD.T_REVENUEDAILY t0
                                        WHERE t0.STATISTICS_DATE >= " + sdate + "01 and t0.STATISTICS_DATE <= " + edate + "31 AND t0.SERVERPART_ID in(" + safeServerPartIds + @")
                                        group by STATISTICS_DATE,SERVERPART_ID,BUSINESS_TRADE
                                    )t0
                                    group by STATISTICS_DATE,SERVERPART_ID,BUSINESS_TRADE";
            // Maps the result columns by name onto ServerpartRevenueDateModel.
            var rList = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable(sql).TableToList<ServerpartRevenueDateModel>();
            foreach (var r in rList)
            {
                ASSETSPROFITSExtendModel temp = new ASSETSPROFITSExtendModel();
                var date_ = r.STATISTICS_DATE.Value;
                temp.STATISTICS_DATE = date_;
                temp.SERVERPART_ID = r.SERVERPART_ID;
                temp.BUSINESS_TRADE = r.BUSINESS_TRADE;
                // The number of days with revenue is stored as the open-day count.
                temp.ASSETSPROFITS_DAY = r.REVENUE_DAY;
                temp.REVENUE_AMOUNT = r.REVENUE_AMOUNT;
                // Removes "/" from STATISTICS_MONTH so that a value like "2023/01" matches the
                // integer month 202301.
                var flowList = FlowList.Where(p => p.SERVERPART_ID == temp.SERVERPART_ID && p.STATISTICS_MONTH.Replace("/", "") == date_.ToString()).ToList<SECTIONFLOWMONTHModel>();
                if (flowList != null && flowList.Count > 0)
                {
                    temp.SERVERPART_FLOW = flowList.Sum(p => p.SERVERPART_FLOW ?? 0);
                    // Sums the days of each region, then keeps the largest region total. For
                    // example, regions with 31 and 28 days give 31.
                    var flowDayGrp = flowList.GroupBy(t => new { t.SERVERPART_REGION })
                    .Select(g => new
                    {
                        g.Key.SERVERPART_REGION,
                        STATISTICS_DAYS = g.Sum(t => (int?)t.STATISTICS_DAYS)
                    });
                    temp.SERVERPART_FLOWDAYS = flowDayGrp.Max(p => p.STATISTICS_DAYS ?? 0);
                }
                detailList.Add(temp);
            }

            return detailList;
        }

    }
}
