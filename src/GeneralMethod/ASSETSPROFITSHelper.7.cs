/*
 * Rebuilds one month's asset profit records for a set of service areas inside the caller's
 * transaction. BatchSynchroASSETSPROFITS first loads business projects, active assets, service
 * areas, shops, toll flow, monthly shop revenue and holidays. It then builds a per-day calendar
 * that marks each day as a weekday, weekend or holiday. For each service area that has assets, it
 * works out an average daily revenue per unit of area and ties every asset to its shops and
 * revenue through MapToASSETSPROFITSModel. Shops that had revenue but no asset get placeholder
 * records. The month's old records are deleted before the collected list is inserted, so a rerun
 * replaces the data rather than adding to it.
 */
using System.Collections.Generic;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 资产收益表
    /// </summary>
    public partial class ASSETSPROFITSHelper
    {

        /// <summary>
        /// 根据月度获取销售数据并更新当月所有租金收益信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverPartIds"></param>
        /// <param name="statistics_date"></param>
        /// <param name="operateId"></param>
        /// <param name="operateName"></param>
        /// <returns></returns>
        public static JsonResult<bool> BatchSynchroASSETSPROFITS(Transaction transaction, string serverPartIds, int statistics_date, int operateId, string operateName)
        {
            // Starts as a failure, so each early return reports Success false with only a message
            // set.
            JsonResult<bool> result = new JsonResult<bool> { Success = false };
            int totalCount = 0;

            // statistics_date is expected as a six-digit yyyyMM number, because later code cuts
            // the year and month from its first four and next two digits; any value up to 200001
            // is rejected here.
            if (string.IsNullOrEmpty(serverPartIds) || statistics_date <= 200001 || operateId <= 0 || string.IsNullOrEmpty(operateName))
            {
                result.Message = "服务区内码，操作日期，操作人不能为空";
                return result;
            }

            #region 基础数据
            // Valid business projects whose closed date is no later than the last day of the
            // month, fetched as a single page of up to 9999 rows; they are used only to build the
            // closed-date map of each asset below.
            List<BUSINESSPROJECTModel> businessProjectList = BUSINESSPROJECTHelper.GetBUSINESSPROJECTList(transaction, new SearchModel<BUSINESSPROJECTModel>
            {
                SearchParameter = new BUSINESSPROJECTModel
                {
                    SERVERPART_IDS = serverPartIds,
                    CLOSED_DATE_End = CommonHelper.GetLastDayOfMonth(statistics_date.ToString()),
                    PROJECT_VALID = 1,
                },
                PageIndex = 1,
                PageSize = 9999
            });

            //资产列表
            List<PROPERTYASSETSExtendModel> assetsList = PROPERTYASSETSHelper.GetPROPERTYASSETSList(transaction, ref totalCount, new SearchModel<PROPERTYASSETSModel>
            {
                SearchParameter = new PROPERTYASSETSModel
                {
                    PROPERTYASSETS_STATE = 1,
                    PROPERTYASSETS_TYPE = 1000,
                    SERVERPART_IDS = serverPartIds
                },
                PageIndex = 1,
                PageSize = 999999
            });
            // Without any active assets of type 1000 nothing is computed, and the month's existing
            // records stay as they are, because the delete runs only at the end.
            if (assetsList == null || assetsList.Count == 0)
            {
                result.Message = "未设置资产信息";
                return result;
            }

            //服务区列表
            List<SERVERPARTModel> serverPartStateList = ServerpartHelper.GetSERVERPARTList(transaction, ref totalCount, new SearchModel<SERVERPARTModel>
            {
                SearchParameter = new SERVERPARTModel
                {
                    SERVERPART_IDS = serverPartIds
                },
                PageIndex = 1,
                PageSize = 999999
            });

            //商铺列表
            List<SERVERPARTSHOPModel> shopStateList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, ref totalCount, new SearchModel<SERVERPARTSHOPModel>
            {
                SearchParameter = new SERVERPARTSHOPModel
                {
                    SERVERPART_IDS = serverPartIds
                },
                PageIndex = 1,
                PageSize = 999999
            });

            //收费口流量
            List<SECTIONFLOWMONTHModel> incomeLine = SECTIONFLOWMONTHHelper.GetSECTIONFLOWMONTHList(transaction, ref totalCount, new SearchModel<SECTIONFLOWMONTHModel>
            {
                SearchParameter = new SECTIONFLOWMONTHModel
                {
                    SERVERPART_IDS = serverPartIds,
                    STATISTICS_MONTH = statistics_date.ToString()
                },
                PageIndex = 1,
                PageSize = 999999
            });

            //服务区内码只保留数字
            string safeServerPartIds = string.Join(",", serverPartIds.Split(',').Select(p => p.Trim()).Where(p => int.TryParse(p, out int _)));

            //商家收益（根据服务区、月份查询）
            string sqlStr = string.Format(@"SELECT 
                    STATISTICS_DATE,DATA_TYPE,SERVERPART_ID,BUSINESS_TRADE,
                    SERVERPARTSHOP_ID,COUNT(STATISTICS_DATE) AS REVENUE_DAY, 
                    SUM(NVL(REVENUE_AMOUNT,0)) AS REVENUE_AMOUNT,
                    SUM(NVL(REVENUE_AMOUNT_A,0)) AS REVENUE_AMOUNT_A,
                    SUM(NVL(REVENUE_AMOUNT_B,0)) AS REVENUE_AMOUNT_B,HOLIDAY_NAME 
                FROM 
                (
                    SELECT 
                        FLOOR(STATISTICS_DATE / 100) AS STATISTICS_DATE,
                        CASE WHEN T1.HOLIDAY_NAME IS NOT NULL THEN 2 ELSE T0.DATA_TYPE END AS DATA_TYPE,
                        SERVERPART_ID,BUSINESS_TRADE,SERVERPARTSHOP_ID,
                        SUM(NVL(REVENUE_AMOUNT,0)) AS REVENUE_AMOUNT,
                        SUM(NVL(REVENUE_AMOUNT_A,0)) AS REVENUE_AMOUNT_A,
                        SUM(NVL(REVENUE_AMOUNT_B,0)) AS REVENUE_AMOUNT_B,HOLIDAY_NAME
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY T0 
                    LEFT JOIN 
                    (
                        SELECT 
                            TO_CHAR(HOLIDAY_DATE,'YYYYMMDD') AS HOLIDAY_DATE,HOLIDAY_NAME 
                        FROM  
                            WORKFLOW_SUPPORT.T_HOLIDAY 
                    ) T1 
                    ON 
                        T0.STATISTICS_DATE = T1.HOLIDAY_DATE 
                    WHERE 
                        T0.STATISTICS_DATE >= {0}01 AND T0.STATISTICS_DATE <= {0}31 AND T0.SERVERPART_ID IN ({1})
                    GROUP BY 
                        T0.STATISTICS_DATE,T0.SERVERPART_ID,T0.BUSINESS_TRADE,
                        T0.SERVERPARTSHOP_ID,T0.DATA_TYPE,T1.HOLIDAY_NAME 
                )T0 
                GROUP BY 
                    STATISTICS_DATE,DATA_TYPE,SERVERPART_ID,BUSINESS_TRADE,SERVERPARTSHOP_ID,HOLIDAY_NAME", statistics_date, safeServerPartIds);
            // The query first sums revenue per shop and day and marks holiday days as DATA_TYPE 2.
            // It then folds the days into the month with FLOOR(STATISTICS_DATE / 100), so each row
            // holds one month, data type, service area, trade and shop, with REVENUE_DAY as its
            // number of days. The range {0}01 to {0}31 is compared as yyyyMMdd numbers, so 31
            // covers every month length. Only the numeric ids from safeServerPartIds are placed in
            // the IN list.
            List<ServerpartRevenueDateModel> shopRevenueList = DataTableHelper.TableToList<ServerpartRevenueDateModel>(new CATERINGGROSSMARGIN(transaction).ExecuteDataTable(sqlStr));

            //按服务区获取假期和平日、周末数据
            sqlStr = @"SELECT HOLIDAY_DATE AS STATISTICS_DATE,HOLIDAY_NAME 
                FROM  WORKFLOW_SUPPORT.T_HOLIDAY
                WHERE TO_CHAR(HOLIDAY_DATE,'YYYYMMDD') >= '" + statistics_date + "01' AND TO_CHAR(HOLIDAY_DATE,'YYYYMMDD') <= '" + statistics_date + "31'";
            // Holidays of the month, compared as yyyyMMdd text, used below to mark days in the
            // calendar.
            List<MonthDateTypeModel> holidayList = DataTableHelper.TableToList<MonthDateTypeModel>(new CATERINGGROSSMARGIN(transaction).ExecuteDataTable(sqlStr));


            //月度收益基础数据
            List<MonthDateTypeModel> revenueBaseList = new List<MonthDateTypeModel>();
            //月度开始日期
            DateTime startDate = Convert.ToDateTime(statistics_date.ToString().Substring(0, 4) + "-" + statistics_date.ToString().Substring(4, 2) + "-01");
            //月度结束如期
            int dayNumInMonth = statistics_date < DateTime.Now.AddDays(-1).ToString("yyyyMM").TryParseToInt() ? DateTime.DaysInMonth(startDate.Year, startDate.Month) : DateTime.Now.AddDays(-1).Day;
            // dayNumInMonth is the full month length for any month before the one containing
            // yesterday, and yesterday's day number otherwise. A month still in progress therefore
            // counts only finished days, for example 17 when yesterday was the 17th. The loop
            // builds one calendar entry per counted day.
            for (int i = 0; i < dayNumInMonth; i++)
            {
                MonthDateTypeModel item = new MonthDateTypeModel();
                var tempDate = startDate.AddDays(i);
                int weekNumber = (int)tempDate.DayOfWeek;
                // Holidays are matched on the date part only, so a time component in HOLIDAY_DATE
                // does not prevent a match.
                MonthDateTypeModel holidayItem = holidayList.FirstOrDefault(p => p.STATISTICS_DATE.Date == tempDate.Date);
                item.STATISTICS_DATE = tempDate;
                item.HOLIDAY_NAME = "";
                // Type priority is holiday (2), then weekend (1), then weekday (0); DayOfWeek
                // values 0 and 6 are Sunday and Saturday. Type 2 is the same DATA_TYPE the revenue
                // query gives to holidays.
                if (holidayItem != null)
                {
                    item.DATA_TYPE = 2;
                    item.HOLIDAY_NAME = holidayItem.HOLIDAY_NAME;
                }
                else if (weekNumber == 0 || weekNumber == 6)
                {
                    item.DATA_TYPE = 1;
                }
                else
                {
                    item.DATA_TYPE = 0;
                }
                revenueBaseList.Add(item);
            }

            //麦当劳、肯德基、星巴克不同于商户报送
            List<string> unIncludeList = new List<string> { "麦当劳", "肯德基", "星巴克" };

            // Collects every record built below; nothing is written until all service areas have
            // been processed.
            List<ASSETSPROFITSModel> assetsProfitsInfoList = new List<ASSETSPROFITSModel>();
            #endregion

            // Each distinct service area id from the service area search is handled once, with its
            // own claimed-shop lists.
            foreach (int? serverPartId in serverPartStateList.Select(p => p.SERVERPART_ID).Distinct().ToList())
            {
                //所选服务区
                SERVERPARTModel serverPartStateModel = serverPartStateList.FirstOrDefault(p => p.SERVERPART_ID == serverPartId);
                //资产
                List<PROPERTYASSETSExtendModel> assetList = assetsList.Where(p => p.SERVERPART_ID == serverPartId).ToList();
                // A service area with no active assets yields no records at all, not even
                // placeholder records for its shops' revenue.
                if (assetList != null && assetList.Count > 0)
                {
                    //收费口流量
                    List<SECTIONFLOWMONTHModel> curIncomeLine = incomeLine.Where(p => p.SERVERPART_ID == serverPartId).ToList();

                    //全部商铺收益（按日）
                    List<ShopRevevueDetailModel> shopRevenueDayList = new List<ShopRevevueDetailModel>();
                    // Per-day revenue detail for this service area and month, later narrowed to
                    // the shops of each asset.
                    if (assetList.Count > 0)
                        shopRevenueDayList = GetShopBusinessDetailList(transaction, serverPartId + "", statistics_date);

                    //计算服务区月度收益
                    double serverpartMidRent = 0;
                    // serverpartMidRent stays 0 when there are no revenue rows at all or when no
                    // matching asset area is found.
                    if (shopRevenueList != null && shopRevenueList.Count > 0)
                    {
                        //收益包含的商铺
                        List<string> tempShopIdList = shopRevenueList.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                        List<string> revenueShopIdList = new List<string>();
                        // Revenue rows may carry several shop ids joined by commas, so they are
                        // split into single ids; this list is built from the rows of every queried
                        // service area.
                        foreach (var item in tempShopIdList)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                foreach (var shopId in item.Split(','))
                                {
                                    if (!string.IsNullOrEmpty(shopId))
                                    {
                                        revenueShopIdList.Add(shopId);
                                    }
                                }
                            }
                        }

                        //根据服务区、商铺（当前商铺月度包含的商铺）过滤资产
                        double serverPartRevenueAmount = shopRevenueList.Where(p => p.SERVERPART_ID == serverPartId).Sum(p => p.REVENUE_AMOUNT.GetValueOrDefault());
                        // The area counts only this service area's assets that are tied to a shop
                        // with revenue, either through their own shop id or through any shop in
                        // ShopList.
                        double serverPartRevenueArea = assetsList.Where(p => p.SERVERPART_ID == serverPartId && (p.ShopList?.Exists(o => revenueShopIdList.Contains(o.SERVERPARTSHOP_ID + "")) == true || revenueShopIdList.Contains(p.SERVERPARTSHOP_ID + ""))).Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault());
                        if (serverPartRevenueArea > 0)
                        {
                            // Average daily revenue per unit of area, rounded to two places; for
                            // example, 300000 of revenue over an area of 1000 and 30 days gives
                            // 10.00.
                            serverpartMidRent = Math.Round(serverPartRevenueAmount / serverPartRevenueArea / dayNumInMonth, 2);
                        }
                    }

                    // Shop ids already claimed by an asset in this service area. The string list
                    // lets the history step below skip these shops, and the int list removes them
                    // from the ShopList of later assets, so each shop belongs to the first asset
                    // that reaches it.
                    List<string> finishShopIdList = new List<string>();
                    List<int> finishDateShopIdList = new List<int>();

                    //计算不同资产（铺位）月度收益
                    foreach (var assets in assetList)
                    {
                        // Assets with no linked shop get no record.
                        if (assets.ShopList != null && assets.ShopList.Count > 0)
                        {
                            #region 处理同层多铺对应同资产

                            //多商铺，按日期排序（保证日期早的排在前面）
                            List<ServerPartShopStateExtendModel> assetsShopList = assets.ShopList.Where(p => !finishDateShopIdList.Contains(p.SERVERPARTSHOP_ID.Value)).OrderBy(p => p.BUSINESS_DATE).ToList();

                            //关闭日期 
                            List<string> fee = new List<string>();
                            // fid maps the shop id string of each matching project, which may be
                            // comma-joined, to that project's closed date. fee later holds the
                            // trading dates. Both are passed on to MapToASSETSPROFITSModel.
                            Dictionary<string, string> fid = new Dictionary<string, string>();
                            if (businessProjectList.Exists(o => assetsShopList.Exists(p => o.SERVERPARTSHOP_ID.Split(',').Contains(p.SERVERPARTSHOP_ID + ""))))
                            {

                                // A project matches when any of its comma-separated shop ids is
                                // one of this asset's remaining, unclaimed shops.
                                foreach (var item in businessProjectList.FindAll(o => assetsShopList.Exists(p => o.SERVERPARTSHOP_ID.Split(',').Contains(p.SERVERPARTSHOP_ID + ""))))
                                {
                                    fid.Add(item.SERVERPARTSHOP_ID, item.CLOSED_DATE);
                                }
                            }

                            //多商铺，获取交易大于0的店铺
                            if (assetsShopList.Count > 1)
                            {
                                List<string> shopIdList = new List<string>();
                                // With several shops, the asset's SERVERPARTSHOP_ID is overwritten
                                // with all of their ids joined by commas, earliest business date
                                // first.
                                shopIdList = assetsShopList.Where(p => p.SERVERPARTSHOP_ID != null).Select(p => p.SERVERPARTSHOP_ID + "").ToList();

                                //租金处理（同一铺对应多个编码，不显示选中编码）
                                assets.SERVERPARTSHOP_ID = shopIdList.Count > 0 ? string.Join(",", shopIdList) : "";

                                if (!string.IsNullOrWhiteSpace(assets.SERVERPARTSHOP_ID))
                                {
                                    // isSure becomes true when any matching shop is transferred
                                    // (TRANSFER_TYPE 1) or is one of the listed brands. Otherwise
                                    // it is true when no matching shop counts; a shop counts if
                                    // its BUSINESS_STATE is not 1010, or in every case when the
                                    // asset has a BUSINESSPROJECT_ID. So for an asset with a
                                    // project id, isSure is true only when none of its ids is
                                    // found in the shop list.
                                    bool isSure = false;

                                    if (shopStateList.Exists(o =>
                                     (o.TRANSFER_TYPE == 1 || unIncludeList.Contains(o.SHOPSHORTNAME))
                                     && assets.SERVERPARTSHOP_ID.Split(',').Any(p => p == o.SERVERPARTSHOP_ID + "")))
                                    {
                                        isSure = true;
                                    }
                                    else if (shopStateList.Count(o => (o.BUSINESS_STATE != 1010 || assets.BUSINESSPROJECT_ID != null)
                                   && assets.SERVERPARTSHOP_ID.Split(',').Any(p => p == o.SERVERPARTSHOP_ID + "")) == 0)
                                    {
                                        isSure = true;
                                    }

                                    //处理分割编码数据
                                    foreach (string tempId in assets.SERVERPARTSHOP_ID.Split(','))
                                    {
                                        // Every id is marked as claimed even if it has no revenue,
                                        // so no later asset or placeholder record can take it.
                                        finishShopIdList.Add(tempId);
                                        finishDateShopIdList.Add(tempId.TryParseToInt());
                                    }

                                    //当前资产对应商铺日收益（两种不同铺位收益计算）

                                    List<ShopRevevueDetailModel> curRevenueList = new List<ShopRevevueDetailModel>();
                                    // Regions below 30 read REVENUE_AMOUNT_A and other regions
                                    // read REVENUE_AMOUNT_B; only days with a positive amount for
                                    // one of the shops are kept.
                                    if (assets.PROPERTYASSETS_REGION.Value < 30)
                                    {
                                        curRevenueList = shopRevenueDayList.Where(p => { return p.STATISTICS_DATE != null && p.REVENUE_AMOUNT_A > 0 && p.SERVERPARTSHOP_ID.Split(',').Any(item => shopIdList.Contains(item)); }).ToList();
                                    }
                                    else
                                    {
                                        curRevenueList = shopRevenueDayList.Where(p => { return p.STATISTICS_DATE != null && p.REVENUE_AMOUNT_B > 0 && p.SERVERPARTSHOP_ID.Split(',').Any(item => shopIdList.Contains(item)); }).ToList();
                                    }

                                    // When some shop had revenue, SERVERPARTSHOP_ID is narrowed to
                                    // the shops that did, and fee becomes their distinct trading
                                    // dates in ascending order. Otherwise the full joined list and
                                    // an empty fee are kept.
                                    if (curRevenueList.Count > 0)
                                    {
                                        //店铺Id重新过滤
                                        assets.SERVERPARTSHOP_ID = string.Join(",", shopIdList.Where(o => curRevenueList.Exists(p =>
                                     p.SERVERPARTSHOP_ID.Split(',').Contains(o))).ToList());
                                        //交易安日期
                                        fee = curRevenueList.Select(p => HZQR.Common.Common.Common.TranslateDateTime(p.STATISTICS_DATE.ToString())).Distinct().OrderBy(p => p).ToList();
                                    }
                                    // Monthly and daily revenue are selected with the full
                                    // shopIdList, not the narrowed id, so shops without a positive
                                    // amount still contribute their rows.
                                    List<ServerpartRevenueDateModel> curRevenueBaseList = shopRevenueList.Where(p => p.SERVERPART_ID == serverPartId && p.SERVERPARTSHOP_ID.Split(',').Any(item => shopIdList.Contains(item))).ToList();
                                    List<ShopRevevueDetailModel> curRevenueDayList = shopRevenueDayList.Where(p => p.SERVERPARTSHOP_ID.Split(',').Any(item => shopIdList.Contains(item))).ToList();

                                    // The record data goes to MapToASSETSPROFITSModel together
                                    // with assetsProfitsInfoList, which is the list inserted at
                                    // the end.
                                    MapToASSETSPROFITSModel(assetsProfitsInfoList, assets, statistics_date, dayNumInMonth, serverPartStateModel, revenueBaseList, curIncomeLine, curRevenueBaseList, curRevenueDayList, serverpartMidRent, operateId, operateName, fee, fid, isSure);
                                }
                            }
                            else
                            {
                                //租金处理
                                assets.SERVERPARTSHOP_ID = assetsShopList.Count > 0 ? $"{assetsShopList[0].SERVERPARTSHOP_ID}" : "";

                                //当前资产关联的商铺收益
                                List<ServerpartRevenueDateModel> curRevenueBaseList = new List<ServerpartRevenueDateModel>();
                                List<ShopRevevueDetailModel> curRevenueDayList = new List<ShopRevevueDetailModel>();
                                // With a single shop, the asset keeps that shop's id. When every
                                // ShopList shop was already claimed by an earlier asset, the id is
                                // empty and the asset is skipped.
                                if (!string.IsNullOrWhiteSpace(assets.SERVERPARTSHOP_ID))
                                {
                                    finishShopIdList.Add(assets.SERVERPARTSHOP_ID);
                                    finishDateShopIdList.Add(assets.SERVERPARTSHOP_ID.TryParseToInt());
                                    bool isSure = false;

                                    // Same isSure rule as for several shops, except that only
                                    // TRANSFER_TYPE 1 is checked here, not the brand names.
                                    if (shopStateList.Exists(o => o.TRANSFER_TYPE == 1 && assets.SERVERPARTSHOP_ID == o.SERVERPARTSHOP_ID + ""))
                                    {
                                        isSure = true;
                                    }
                                    else if (shopStateList.Count(o => assets.SERVERPARTSHOP_ID == o.SERVERPARTSHOP_ID + "" && (o.BUSINESS_STATE != 1010 || assets.BUSINESSPROJECT_ID != null)) == 0)
                                    {
                                        isSure = true;
                                    }
                                    //当前资产对应商铺日收益（两种不同铺位收益计算）
                                    List<ShopRevevueDetailModel> curRevenueList = new List<ShopRevevueDetailModel>();
                                    // Shop ids in revenue rows are split and compared exactly with
                                    // this one id, so id 12 does not match a row for shop 120.
                                    if (assets.PROPERTYASSETS_REGION.Value < 30)
                                    {
                                        curRevenueList = shopRevenueDayList.Where(p => { return p.STATISTICS_DATE != null && p.REVENUE_AMOUNT_A > 0 && p.SERVERPARTSHOP_ID.Split(',').Contains(assets.SERVERPARTSHOP_ID); }).ToList();
                                    }
                                    else
                                    {
                                        curRevenueList = shopRevenueDayList.Where(p => { return p.STATISTICS_DATE != null && p.REVENUE_AMOUNT_B > 0 && p.SERVERPARTSHOP_ID.Split(',').Contains(assets.SERVERPARTSHOP_ID); }).ToList();
                                    }
                                    if (curRevenueList.Count > 0)
                                    {
                                        //交易安日期
                                        fee = curRevenueList.Select(p => HZQR.Common.Common.Common.TranslateDateTime(p.STATISTICS_DATE.ToString())).Distinct().OrderBy(p => p).ToList();
                                    }
                                    if (!string.IsNullOrWhiteSpace(assets.SERVERPARTSHOP_ID))
                                    {
                                        finishShopIdList.Add(assets.SERVERPARTSHOP_ID);
                                        curRevenueBaseList = shopRevenueList.Where(p => p.SERVERPART_ID == serverPartId && p.SERVERPARTSHOP_ID.Split(',').Contains(assets.SERVERPARTSHOP_ID)).ToList();
                                        curRevenueDayList = shopRevenueDayList.Where(p => p.SERVERPARTSHOP_ID.Split(',').Contains(assets.SERVERPARTSHOP_ID)).ToList();
                                    }

                                    MapToASSETSPROFITSModel(assetsProfitsInfoList, assets, statistics_date, dayNumInMonth, serverPartStateModel, revenueBaseList, curIncomeLine, curRevenueBaseList, curRevenueDayList, serverpartMidRent, operateId, operateName, fee, fid, isSure);
                                }
                            }
                            #endregion
                        }
                    }

                    #region 处理历史资产信息（商家报送的信息与收益表匹配，没有与资产匹配）
                    // This service area's revenue rows whose shops no asset claimed become records
                    // with a default asset: PROPERTYASSETS_ID 0, area 1, and the shop's region, or
                    // region 0 when the shop is not in the shop list.
                    List<ServerpartRevenueDateModel> serverpartRevenueBaseList = shopRevenueList.Where(p => p.SERVERPART_ID == serverPartId).ToList();
                    foreach (var item in serverpartRevenueBaseList)
                    {
                        if (!string.IsNullOrEmpty(item.SERVERPARTSHOP_ID))
                        {
                            //历史商户（已处理绑定资产的筛选，需要创建历史商户铺位信息）
                            foreach (string tempShopId in item.SERVERPARTSHOP_ID.TrimEnd(',').Split(','))
                            {
                                // Marking the id as claimed first means a shop that appears in
                                // several revenue rows, for example under different data types,
                                // gets only one placeholder.
                                if (!finishShopIdList.Contains(tempShopId))
                                {
                                    finishShopIdList.Add(tempShopId);

                                    SERVERPARTSHOPModel shopModel = shopStateList.FirstOrDefault(p => p.SERVERPARTSHOP_ID.Value.ToString() == tempShopId);
                                    PROPERTYASSETSExtendModel assets = new PROPERTYASSETSExtendModel();

                                    #region 创建模型数据（默认铺位）
                                    assets.SERVERPART_ID = serverPartId;
                                    assets.PROPERTYASSETS_ID = 0;
                                    assets.PROPERTYASSETS_AREA = 1;
                                    assets.SERVERPARTSHOP_ID = tempShopId;
                                    assets.PROPERTYASSETS_REGION = 0;
                                    if (shopModel != null)
                                    {
                                        assets.PROPERTYASSETS_REGION = (short)shopModel.SHOPREGION.Value;
                                    }
                                    List<ServerpartRevenueDateModel> curRevenueBaseList = new List<ServerpartRevenueDateModel>();
                                    List<ShopRevevueDetailModel> curRevenueDayList = new List<ShopRevevueDetailModel>();
                                    if (!string.IsNullOrEmpty(tempShopId))
                                    {
                                        curRevenueBaseList = serverpartRevenueBaseList.Where(p => p.SERVERPART_ID == serverPartId && p.SERVERPARTSHOP_ID.Split(',').Contains(tempShopId)).ToList();
                                        curRevenueDayList = shopRevenueDayList.Where(p => p.SERVERPARTSHOP_ID.Split(',').Contains(tempShopId)).ToList();
                                    }
                                    #endregion
                                    // Placeholder records pass no dates and no closed-date map,
                                    // and isSure is always true.
                                    MapToASSETSPROFITSModel(assetsProfitsInfoList, assets, statistics_date, dayNumInMonth, serverPartStateModel, revenueBaseList, curIncomeLine, curRevenueBaseList, curRevenueDayList, serverpartMidRent, operateId, operateName, null, null, true);
                                }
                            }
                        }
                        
                    }
                    #endregion
                }
            }

            //删除原有资产历史信息，添加新的数据
            BatchDeleteASSETSPROFITS(transaction, statistics_date, serverPartIds);

            // The month's old records for the given service areas are deleted first. Success
            // follows only the insert result, and the message with the record count is set only
            // when the insert succeeds.
            bool res = BatchInsertASSETSPROFITS(transaction, assetsProfitsInfoList);
            if (res)
            {
                result.Message = "数据同步成功，记录数量：" + assetsProfitsInfoList.Count;
            }
            result.Success = res;

            return result;
        }

    }
}
