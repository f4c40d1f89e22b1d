/*
 * Rolls a list of asset-profit detail rows into one summary node inside a nesting model. Depending
 * on depth, it copies identifying fields from the first row, then sums flows, days, areas and
 * amounts. It also derives closed days and revenue per unit area per day. The children list is
 * created, except at depth 4, but is not filled here.
 */
using AlsaRen.Common.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod {
    public partial class ASSETSPROFITSHelper {
        /// <summary>
        /// 加工数据成类似树的节点结构
        /// </summary>
        /// <param name="detailList"></param>
        /// <param name="nodeDepth">节点深度</param>
        /// <returns></returns>
        private static NestingModel<ASSETSPROFITSExtendModel> BindToBusinessTreeNodeModel(List<ASSETSPROFITSExtendModel> detailList, Int16? Holiday_TYPE = null, int nodeDepth = 1) {
            NestingModel<ASSETSPROFITSExtendModel> model = new NestingModel<ASSETSPROFITSExtendModel>();
            // Null or empty input returns a model whose node and children are both unset.
            if (detailList == null || detailList.Count == 0) {
                return model;
            }

            // Requires at least one row with a STATISTICS_DATE, since .Value is read on the
            // minimum and maximum.
            int minStatisticsDate = detailList.Min(p => p.STATISTICS_DATE).Value;
            int maxStatisticsDate = detailList.Max(p => p.STATISTICS_DATE).Value;
            int monthDays = (maxStatisticsDate - minStatisticsDate);
            // If all rows share one date, the span is 0 and is raised to 1, so the divisor at the
            // average-profit step is never zero.
            monthDays = monthDays <= 0 ? 1 : monthDays;

            model.node = new ASSETSPROFITSExtendModel();
            if (nodeDepth != 4) {
                model.children = new List<NestingModel<ASSETSPROFITSExtendModel>>();
            }

            ASSETSPROFITSExtendModel gNode = new ASSETSPROFITSExtendModel();
            ASSETSPROFITSExtendModel child = detailList.FirstOrDefault();
            // Deeper levels copy more key fields from the first row: above 3 the region type,
            // above 4 the server part, above 5 the region, above 6 the shop and asset ids.
            if (nodeDepth > 3) {
                gNode.SPREGIONTYPE_ID = child.SPREGIONTYPE_ID;
                gNode.SPREGIONTYPE_NAME = child.SPREGIONTYPE_NAME;
            }
            if (nodeDepth > 4) {
                gNode.SERVERPART_ID = child.SERVERPART_ID;
                gNode.SERVERPART_CODE = child.SERVERPART_CODE;
                gNode.SERVERPART_NAME = child.SERVERPART_NAME;
            }
            if (nodeDepth > 5) {
                gNode.PROPERTYASSETS_REGION = child.PROPERTYASSETS_REGION;
            }
            if (nodeDepth > 6) {
                gNode.ASSETSPROFITS_ID = child.ASSETSPROFITS_ID;
                gNode.SERVERPARTSHOP_ID = child.SERVERPARTSHOP_ID;
                gNode.PROPERTYASSETS_ID = child.PROPERTYASSETS_ID;
                gNode.BUSINESS_TRADE = child.BUSINESS_TRADE;
            }
            if (nodeDepth < 4) {
                // Flow is counted once per distinct server part and flow pair, so repeated rows do
                // not inflate it.
                int nodeSumServerpartFlow = detailList.Select(p => new { p.SERVERPART_ID, p.SERVERPART_FLOW }).Distinct().Sum(p => p.SERVERPART_FLOW ?? 0);
                gNode.SERVERPART_FLOW = nodeSumServerpartFlow;
            }
            gNode.HOLIDAY_TYPE = Holiday_TYPE;
            // Weekend days are counted once per distinct statistics date.
            int sumWeekendDays = detailList.Select(p => new { p.STATISTICS_DATE, p.WEEKEND_DAYS }).Distinct().Sum(p => p.WEEKEND_DAYS ?? 0);
            // Taking the maximum per date, holiday type and month-days group keeps repeated shop
            // rows from multiplying the open days.
            var assetsprofitsList = detailList.GroupBy(t => new { t.STATISTICS_DATE, t.HOLIDAY_TYPE, t.MONTHDAYS }).Select(g => new {
                g.Key.STATISTICS_DATE,
                g.Key.HOLIDAY_TYPE,
                g.Key.MONTHDAYS,
                ASSETSPROFITS_DAY = g.Max(t => t.ASSETSPROFITS_DAY)
            });
            // Only groups with at least 28 month days add to the month total. For example, groups
            // of 30 and 31 days with 28 and 31 open days give 61, 59 and 2 closed days.
            int sumMonthDays = assetsprofitsList.Where(p => p.MONTHDAYS >= 28).Sum(p => p.MONTHDAYS ?? 0);
            int? sumAssetsprofitsdays = assetsprofitsList.Sum(p => p.ASSETSPROFITS_DAY);
            gNode.MONTHDAYS = sumMonthDays;
            gNode.ASSETSPROFITS_DAY = sumAssetsprofitsdays;

            gNode.ASSETSPROFITS_CLOSEDAY = sumMonthDays - sumAssetsprofitsdays;

            // Area is counted once per distinct asset id and area pair.
            double sumassetarea = detailList.Select(p => new { p.PROPERTYASSETS_ID, p.PROPERTYASSETS_AREA }).Distinct().Sum(p => p.PROPERTYASSETS_AREA ?? 0);
            gNode.PROPERTYASSETS_AREA = sumassetarea;
            
            gNode.REVENUE_AMOUNT = detailList.Sum(p => p.REVENUE_AMOUNT);
            gNode.WEEKDAY_AMOUNT = detailList.Sum(p => p.WEEKDAY_AMOUNT);
            gNode.WEEKEND_DAYS = sumWeekendDays;
            gNode.WEEKEND_AMOUNT = detailList.Sum(p => p.WEEKEND_AMOUNT);
            if (gNode.REVENUE_AMOUNT != null && gNode.REVENUE_AMOUNT > 0) {
                if (gNode.PROPERTYASSETS_AREA != null && gNode.PROPERTYASSETS_AREA > 0) {
                    double areaSum = detailList.Where(p => p.PROPERTYASSETS_AREA > 0).Select(p => new { p.PROPERTYASSETS_ID, p.PROPERTYASSETS_AREA }).Distinct().Sum(p => p.PROPERTYASSETS_AREA ?? 0);
                    if (areaSum > 0) {
                        // For example, revenue 6000 over area 100 and a span of 30 gives 2.00.
                        gNode.AVG_PROFIT = Math.Round(gNode.REVENUE_AMOUNT.Value / areaSum / monthDays, 2);
                    }
                }
            }
            // Null losses count as zero.
            gNode.LOSS_AMOUNT = detailList.Sum(p => p.LOSS_AMOUNT ?? 0);

            // Replaces the placeholder node created earlier.
            model.node = gNode;
            return model;
        }
    }
}
