/*
 * Builds a three-level revenue-and-loss tree for one service area's property asset: a root total
 * for the whole period, one child per calendar month that has detail rows, and under each month a
 * child for weekdays, one for weekends and one per named holiday. Per-day detail rows from
 * GetASSETSPROFITSDateDetailList feed every level, and the shop list supplies shop names. A
 * grouped query on T_ASSETSPROFITS gives the whole service area's monthly revenue and asset area,
 * which are used only in the loss formula text. At each level revenue and loss are summed, days
 * with revenue or loss are counted, and daily averages are set only when the matching count is
 * positive.
 */
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 获取资产损益统计列表
        /// </summary>
        public static NestingModel<AssetsProfitLossModel> GetAssetsLossProfitList(Transaction transaction, int serverPartId,int propertyAssetsId,int startDate,int endDate, string shopId)
        {
            #region 数据处理

            //每月资产损益列表
            var detailList = GetASSETSPROFITSDateDetailList(transaction, serverPartId, propertyAssetsId, startDate,endDate, shopId);
            // With no detail rows there is nothing to group, so a new empty NestingModel is
            // returned before the shop lookup and the SQL query run.
            if (detailList.Count == 0)
            {
                return new NestingModel<AssetsProfitLossModel>();
            }
            // With no shop filter given, the distinct shop IDs found in the detail rows are joined
            // with commas, e.g. rows for shops 12, 12 and 15 give "12,15"; this string drives the
            // shop lookup and becomes the root node's SERVERPARTSHOP_ID.
            if (string.IsNullOrWhiteSpace(shopId))
            {
                shopId = string.Join(",", detailList.Select(x => x.SERVERPARTSHOP_ID).Distinct());
            }
            //商户列表
            var shopList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel> { SearchParameter = new SERVERPARTSHOPModel { SERVERPARTSHOP_IDS = shopId }, PageIndex = 1, PageSize = 999 });
            //服务区营业额
            var sql = string.Format(@"SELECT 
                    SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    PROPERTYASSETS_AREA,PROPERTYASSETS_ID,STATISTICS_DATE 
                FROM 
                    PLATFORM_DASHBOARD.T_ASSETSPROFITS 
                WHERE 
                    ASSETSPROFITS_DAY > 0 AND SERVERPART_ID = {0} AND 
                    STATISTICS_DATE BETWEEN {1} AND {2} 
                GROUP BY 
                    PROPERTYASSETS_AREA,PROPERTYASSETS_ID,STATISTICS_DATE", serverPartId, startDate, endDate);
            // The query sums revenue per asset area, asset ID and STATISTICS_DATE for the whole
            // service area, not just the chosen asset or shops, counting only records with
            // ASSETSPROFITS_DAY > 0; dt is later filtered per month through DataTable.Compute.
            var dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
            //返回数据
            var model = new NestingModel<AssetsProfitLossModel>()
            {
                node = new AssetsProfitLossModel()
                {
                    SERVERPARTSHOP_ID = shopId,
                    SERVERPARTSHOP_NAME = string.Join(",", shopList.Select(x => x.SHOPNAME).Distinct()),
                    REVENUE_AMOUNT = detailList.Sum(x => x.REVENUE).TryParseToDecimal(),
                    BUSINESS_DAYS = detailList.Count(x => x.REVENUE > 0),
                    LOSS_AMOUNT = detailList.Sum(x => x.LOSS).TryParseToDecimal(),
                    CLOSED_DAYS = detailList.Count(x => x.LOSS > 0)
                },
                children = new List<NestingModel<AssetsProfitLossModel>>()
            };
            //日均
            if (model.node.BUSINESS_DAYS > 0)
            {
                // BUSINESS_DAYS counts rows with REVENUE > 0 and CLOSED_DAYS counts rows with LOSS
                // > 0; each average is set only when its count is positive, which avoids dividing
                // by zero, e.g. revenue 1000 over 3 business days gives 333.33 after rounding to
                // two places.
                model.node.REVENUE_AMOUNT_AVG = Math.Round(model.node.REVENUE_AMOUNT.Value / model.node.BUSINESS_DAYS.Value, 2);
            }
            if (model.node.CLOSED_DAYS > 0)
            {
                model.node.LOSS_AMOUNT_AVG = Math.Round(model.node.LOSS_AMOUNT.Value / model.node.CLOSED_DAYS.Value, 2);
            }
            //按日期类型汇总
            var typeList = new string[] { "工作日", "周末", "节假日" };
            // Weekday and weekend rows are picked by comparing DATE with these day-name strings,
            // while holiday rows are picked by DATE equal to "节假日" together with DATE_TYPE 2.
            var weekdays = new string[] { "星期一", "星期二", "星期三", "星期四", "星期五" };
            var weekends = new string[] { "星期六", "星期天" };
            //计算每月总损益
            var curDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(startDate + "01"));
            while (curDate < DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(endDate + "01")).AddMonths(1))
            {
                // A row belongs to the month when the first four characters of DATE equal the year
                // and the next two equal the two-digit month, e.g. for curDate in month 3 the
                // characters at positions 4 and 5 must be "03".
                var monthList = detailList.FindAll(x => x.DATE.Substring(0, 4) == curDate.ToString("yyyy") && x.DATE.Substring(4, 2) == curDate.ToString("MM"));
                if (monthList.Count == 0)
                {
                    // A month without rows adds no child, but curDate must still advance here or
                    // the loop would never end.
                    curDate = curDate.AddMonths(1);
                    continue;
                }
                //当月天数
                var day = DateTime.DaysInMonth(curDate.Year, curDate.Month);
                //服务区营业额
                var shoprevenue = dt.Compute("sum(REVENUE_AMOUNT)", "STATISTICS_DATE = " + curDate.ToString("yyyyMM")).TryParseToDecimal();
                //服务区店面资产面积
                var shoparea = dt.Compute("sum(PROPERTYASSETS_AREA)", "PROPERTYASSETS_ID > 0 and STATISTICS_DATE = " + curDate.ToString("yyyyMM")).TryParseToDecimal();
                // The month node repeats the root's aggregation over this month's rows only; its
                // shop names come from shop-list entries whose ID, turned into a string, equals
                // some row's SERVERPARTSHOP_ID.
                var monthModel = new NestingModel<AssetsProfitLossModel>()
                {
                    node = new AssetsProfitLossModel()
                    {
                        STATISTICS_MONTH = curDate.ToString("yyyy/MM"),
                        SERVERPARTSHOP_ID = string.Join(",", monthList.Select(x => x.SERVERPARTSHOP_ID).Distinct()),
                        SERVERPARTSHOP_NAME = string.Join(",", shopList.Where(x => monthList.Exists(y => y.SERVERPARTSHOP_ID == x.SERVERPARTSHOP_ID.ToString())).Select(x => x.SHOPNAME).Distinct()),
                        REVENUE_AMOUNT = monthList.Sum(x => x.REVENUE).TryParseToDecimal(),
                        BUSINESS_DAYS = monthList.Count(x => x.REVENUE > 0),
                        LOSS_AMOUNT = monthList.Sum(x => x.LOSS).TryParseToDecimal(),
                        CLOSED_DAYS = monthList.Count(x => x.LOSS > 0)
                    },
                    children = new List<NestingModel<AssetsProfitLossModel>>()
                };
                var monthData = monthModel.node;
                //日均
                if (monthData.BUSINESS_DAYS > 0)
                {
                    monthData.REVENUE_AMOUNT_AVG = Math.Round(monthData.REVENUE_AMOUNT.Value / monthData.BUSINESS_DAYS.Value, 2);
                }
                if (monthData.CLOSED_DAYS > 0)
                {
                    monthData.LOSS_AMOUNT_AVG = Math.Round(monthData.LOSS_AMOUNT.Value / monthData.CLOSED_DAYS.Value, 2);
                }
                //按类型列表
                foreach (var type in typeList)
                {
                    List<ASSETSPROFITSDetailExtendModel> dateTypeList = new List<ASSETSPROFITSDetailExtendModel>();
                    // Only the weekday and weekend cases fall through to the shared type node
                    // below; the holiday case builds its own nodes and continues, and any other
                    // label is skipped.
                    switch (type)
                    {
                        case "工作日":
                            dateTypeList = monthList.FindAll(x => weekdays.Contains(x.DATE));
                            break;
                        case "周末":
                            dateTypeList = monthList.FindAll(x => weekends.Contains(x.DATE));
                            break;
                        case "节假日":
                            // Holiday rows are then split by HOLIDAY_NAME, so each holiday gets
                            // its own child under the month, with DATE_TYPE set to the holiday
                            // name rather than to the type label.
                            dateTypeList = monthList.FindAll(x => x.DATE == "节假日" && x.DATE_TYPE == 2);
                            //按节假日拆分
                            foreach (var holiday in dateTypeList.Select(x => x.HOLIDAY_NAME).Distinct())
                            {
                                var holidayList = dateTypeList.FindAll(x => x.HOLIDAY_NAME == holiday);
                                var holidayModel = new NestingModel<AssetsProfitLossModel>()
                                {
                                    node = new AssetsProfitLossModel()
                                    {
                                        SERVERPARTSHOP_ID = string.Join(",", holidayList.Select(x => x.SERVERPARTSHOP_ID).Distinct()),
                                        SERVERPARTSHOP_NAME = string.Join(",", shopList.Where(x => holidayList.Exists(y => y.SERVERPARTSHOP_ID == x.SERVERPARTSHOP_ID.ToString())).Select(x => x.SHOPNAME).Distinct()),
                                        REVENUE_AMOUNT = holidayList.Sum(x => x.REVENUE).TryParseToDecimal(),
                                        BUSINESS_DAYS = holidayList.Count(x => x.REVENUE > 0),
                                        LOSS_AMOUNT = holidayList.Sum(x => x.LOSS).TryParseToDecimal(),
                                        CLOSED_DAYS = holidayList.Count(x => x.LOSS > 0),
                                        DATE_TYPE = holiday
                                    }
                                };
                                //日均
                                if (holidayModel.node.BUSINESS_DAYS > 0)
                                {
                                    holidayModel.node.REVENUE_AMOUNT_AVG = Math.Round(holidayModel.node.REVENUE_AMOUNT.Value / holidayModel.node.BUSINESS_DAYS.Value, 2);
                                }
                                // Per-day children and a loss formula are attached only when some
                                // day had a loss; otherwise children stay unset on this holiday
                                // node.
                                if (holidayModel.node.CLOSED_DAYS > 0)
                                {
                                    holidayModel.node.LOSS_AMOUNT_AVG = Math.Round(holidayModel.node.LOSS_AMOUNT.Value / holidayModel.node.CLOSED_DAYS.Value, 2);
                                    holidayModel.children = new List<NestingModel<AssetsProfitLossModel>>();
                                    //标记节假日子列表
                                    foreach (var item in holidayList.Where(x => x.DATE == "节假日"))
                                    {
                                        // Each holiday row becomes a leaf that carries its own
                                        // DATE in STATISTICS_MONTH and its LOSS cast to decimal,
                                        // along with the parent's shop ID and name.
                                        holidayModel.children.Add(new NestingModel<AssetsProfitLossModel>()
                                        {
                                            node = new AssetsProfitLossModel()
                                            {
                                                STATISTICS_MONTH = item.DATE,
                                                SERVERPARTSHOP_ID = holidayModel.node.SERVERPARTSHOP_ID,
                                                SERVERPARTSHOP_NAME = holidayModel.node.SERVERPARTSHOP_NAME,
                                                LOSS_AMOUNT = (decimal)item.LOSS
                                            }
                                        });
                                    }
                                    //日均公式
                                    if (holidayModel.node.BUSINESS_DAYS > 0)
                                    {
                                        // With revenue days present, the formula text shows the
                                        // daily average revenue; otherwise it spells out the
                                        // area-based estimate, e.g.
                                        // 服务区营业额(300000)/服务区在营资产面积(1500)/本月天数(30)*资产面积(50), taking
                                        // the asset area from the first row of the group.
                                        holidayModel.node.LOSS_FORMULA = "日均营业额(" + holidayModel.node.REVENUE_AMOUNT_AVG + ")";
                                    }
                                    else
                                    {
                                        holidayModel.node.LOSS_FORMULA = "服务区营业额(" + shoprevenue + ")/服务区在营资产面积(" + shoparea + ")/本月天数(" + day + ")*资产面积(" + holidayList[0].PROPERTYASSETS_AREA + ")";
                                    }
                                }
                                monthModel.children.Add(holidayModel);
                            }
                            // Skips the shared type-node code below, since the holiday nodes have
                            // already been added to the month.
                            continue;
                        default : continue;

                    }
                    // A weekday or weekend group with no rows adds no node to the month.
                    if (dateTypeList.Count == 0)
                    {
                        continue;
                    }
                    // Same aggregation as the month, over the weekday or weekend rows only, with
                    // DATE_TYPE set to the type label.
                    var typeModel = new NestingModel<AssetsProfitLossModel>()
                    {
                        node = new AssetsProfitLossModel()
                        {
                            SERVERPARTSHOP_ID = string.Join(",", dateTypeList.Select(x => x.SERVERPARTSHOP_ID).Distinct()),
                            SERVERPARTSHOP_NAME = string.Join(",", shopList.Where(x => dateTypeList.Exists(y => y.SERVERPARTSHOP_ID == x.SERVERPARTSHOP_ID.ToString())).Select(x => x.SHOPNAME).Distinct()),
                            REVENUE_AMOUNT = dateTypeList.Sum(x => x.REVENUE).TryParseToDecimal(),
                            BUSINESS_DAYS = dateTypeList.Count(x => x.REVENUE > 0),
                            LOSS_AMOUNT = dateTypeList.Sum(x => x.LOSS).TryParseToDecimal(),
                            CLOSED_DAYS = dateTypeList.Count(x => x.LOSS > 0),
                            DATE_TYPE = type
                        }
                    };
                    //日均
                    if (typeModel.node.BUSINESS_DAYS > 0)
                    {
                        typeModel.node.REVENUE_AMOUNT_AVG = Math.Round(typeModel.node.REVENUE_AMOUNT.Value / typeModel.node.BUSINESS_DAYS.Value, 2);
                    }
                    if (typeModel.node.CLOSED_DAYS > 0)
                    {
                        typeModel.node.LOSS_AMOUNT_AVG = Math.Round(typeModel.node.LOSS_AMOUNT.Value / typeModel.node.CLOSED_DAYS.Value, 2);
                        typeModel.children = new List<NestingModel<AssetsProfitLossModel>>();
                        //标记节假日子列表
                        foreach (var item in dateTypeList.Where(x => x.DATE == "节假日"))
                        {
                            typeModel.children.Add(new NestingModel<AssetsProfitLossModel>()
                            {
                                node = new AssetsProfitLossModel()
                                {
                                    STATISTICS_MONTH = item.DATE,
                                    SERVERPARTSHOP_ID = typeModel.node.SERVERPARTSHOP_ID,
                                    SERVERPARTSHOP_NAME = typeModel.node.SERVERPARTSHOP_NAME,
                                    LOSS_AMOUNT = (decimal)item.LOSS
                                }
                            });
                        }
                        //日均公式
                        if (typeModel.node.BUSINESS_DAYS > 0)
                        {
                            typeModel.node.LOSS_FORMULA = "日均营业额(" + typeModel.node.REVENUE_AMOUNT_AVG + ")";
                        }
                        else
                        {
                            // As with holidays, the fallback formula shows the month's area-wide
                            // figures and the first row's asset area as text and does not compute
                            // a value.
                            typeModel.node.LOSS_FORMULA = "服务区营业额(" + shoprevenue + ")/服务区在营资产面积(" + shoparea + ")/本月天数(" + day + ")*资产面积(" + dateTypeList[0].PROPERTYASSETS_AREA + ")";
                        }
                    }
                    // Month children end up ordered weekday, weekend, then one node per holiday,
                    // following the order of typeList.
                    monthModel.children.Add(typeModel);
                }
                // Only months with rows reach this point, so the root's children come in ascending
                // month order, with empty months left out.
                model.children.Add(monthModel);
                curDate = curDate.AddMonths(1);
            }
            #endregion
            // The root's totals cover every detail row, including any whose DATE fits none of the
            // month, weekday, weekend or holiday filters.
            return model;
        }
    }
}
