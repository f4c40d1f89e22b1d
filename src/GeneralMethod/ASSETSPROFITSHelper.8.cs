/*
 * Builds monthly asset profit-and-loss records for property assets, along with the shop revenue
 * rows that feed them, and writes the records to the database. GetShopBusinessDetailList loads
 * daily shop revenue for a month. MapToASSETSPROFITSModel takes that list plus day-type, revenue
 * and traffic-flow lists and appends one ASSETSPROFITSModel per distinct holiday name to the
 * caller's list. When a shop has no daily detail or no revenue, it falls back to
 * SetDefaultASSETSPROFITS, which charges a default loss for every day. BatchInsertASSETSPROFITS
 * then inserts the finished list inside the caller's transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 获取门店营收明细
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="serverPartIds">服务区id</param>
        /// <param name="statistics_date">统计月份</param>
        public static List<ShopRevevueDetailModel> GetShopBusinessDetailList(Transaction transaction, string serverPartIds, int statistics_date)
        {
            // An empty list is returned, and no query is run, when there are no ids or the month
            // value is not above 200001.
            List<ShopRevevueDetailModel> revevueDetailList = new List<ShopRevevueDetailModel>();
            if (string.IsNullOrEmpty(serverPartIds) || statistics_date <= 200001)
            {
                return revevueDetailList;
            }
            // Each comma-separated token is trimmed of spaces and single quotes and kept only if
            // it parses as an integer, so "'12', 7,x" becomes "12,7"; only these re-printed
            // numbers reach the SQL text.
            List<string> safeIds = new List<string>();
            foreach (string tempId in serverPartIds.Split(','))
            {
                int parsedId;
                if (int.TryParse(tempId.Trim().Trim('\''), out parsedId))
                {
                    safeIds.Add(parsedId.ToString());
                }
            }
            // If no token parsed, the method returns before building an IN clause that would be
            // empty.
            if (safeIds.Count == 0)
            {
                return revevueDetailList;
            }
            // statistics_date is a yyyyMM number, and the WHERE clause appends 01 and 31 to it, so
            // 202403 selects STATISTICS_DATE from 20240301 to 20240331; the holiday join only adds
            // HOLIDAY_NAME.
            string safeServerPartIds = string.Join(",", safeIds);
            //查询门店每日营收
            string SQL=$@" SELECT 
                    STATISTICS_DATE,SERVERPARTSHOP_ID,REVENUE_AMOUNT,REVENUE_AMOUNT_A,REVENUE_AMOUNT_B,HOLIDAY_NAME 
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
                WHERE T0.STATISTICS_DATE >= {statistics_date}01 AND T0.STATISTICS_DATE <= {statistics_date}31 AND T0.SERVERPART_ID IN({safeServerPartIds})";
            // Query columns are mapped onto ShopRevevueDetailModel by DataTableHelper.TableToList.
            revevueDetailList = DataTableHelper.TableToList<ShopRevevueDetailModel>(new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable(SQL));
            return revevueDetailList;
        }

        /// <summary>
        /// 把物业数据转为资产损益数据
        /// </summary>
        private static void MapToASSETSPROFITSModel(List<ASSETSPROFITSModel> modelList, PROPERTYASSETSExtendModel assetsModel, int statistics_date,int monthDays,SERVERPARTModel serverPartModel,List<MonthDateTypeModel> dateTypeList,List<SECTIONFLOWMONTHModel> serverFlowList,List<ServerpartRevenueDateModel> revenueList, List<ShopRevevueDetailModel> shopRevueList, double defaultAvgAmount, int operateId, string oerateName, List<string> exsitDateList,Dictionary<string,string> ClosedDate,bool noLossShop)
        {
            // Days are grouped by holiday name, with null treated as empty, so ordinary days form
            // one group under "" and each named holiday forms its own group; one record is
            // produced per group.
            IEnumerable<string> HolidayNameGroup = dateTypeList.Select(p =>  p.HOLIDAY_NAME??"" ).Distinct();
            // A non-empty exsitDateList switches on de-duplication of zero-revenue dates, and this
            // method adds to that list, so it is shared across calls.
            bool IsOnline = exsitDateList != null && exsitDateList.Count > 0;
            // The default daily loss is the asset amount spread over the month when that amount is
            // positive (3000 / 30 = 100); otherwise it is the passed rate times the area (2.5 × 40
            // = 100), rounded to 2 places.
            defaultAvgAmount = assetsModel.PROPERTYASSETS_AMOUNT > 0 ? Math.Round(assetsModel.PROPERTYASSETS_AMOUNT.GetValueOrDefault() / monthDays, 2) : Math.Round(defaultAvgAmount * assetsModel.PROPERTYASSETS_AREA.GetValueOrDefault(), 2);
            foreach (var holidayName in HolidayNameGroup)
            {
                int holidayType=0; 
                if (!string.IsNullOrEmpty(holidayName))
                {
                    // Only named groups get a holiday type; the ordinary group keeps 0.
                    holidayType= GetHOLIDAY_TYPE(holidayName);
                    var holidayCount= dateTypeList.FirstOrDefault(p => p.HOLIDAY_NAME == holidayName)?.DATA_TYPE ?? 0;
                }
                var historyTypeList= dateTypeList.Where(p => p.HOLIDAY_NAME == holidayName).ToList();
                // currTypeList starts as the same list and is only replaced when closed dates
                // apply, so historyTypeList still holds every day of the group.
                var currTypeList = historyTypeList;
                //如果有闭店日期的就不计算
                if (ClosedDate!=null)
                {
                    if (ClosedDate.Any(p=> p.Key.EndsWith(assetsModel.PROPERTYASSETS_ID.ToString())))
                    {
                        // Closed-date keys are the yyyyMMdd date followed by the asset id, and
                        // matching days are dropped from the list used for default losses.
                        currTypeList= currTypeList.Where(p => !ClosedDate.Keys.ToList().Contains(p.STATISTICS_DATE.ToString("yyyyMMdd") + assetsModel.PROPERTYASSETS_ID)).ToList();
                    }
                }
               
                // The count comes from the unfiltered group, so it includes closed dates; it is
                // used at the end to derive closed days.
                int monthTotalClosedDays = historyTypeList.Count;
                var tempModel = new ASSETSPROFITSModel()
                {
                    STATISTICS_DATE = statistics_date,
                    SPREGIONTYPE_ID = serverPartModel.SPREGIONTYPE_ID,
                    SPREGIONTYPE_NAME = serverPartModel.SPREGIONTYPE_NAME,
                    SERVERPART_ID = assetsModel.SERVERPART_ID,
                    SERVERPART_CODE = serverPartModel.SERVERPART_CODE,
                    PROPERTYASSETS_ID = assetsModel.PROPERTYASSETS_ID,
                    PROPERTYASSETS_REGION = assetsModel.PROPERTYASSETS_REGION,
                    PROPERTYASSETS_AREA = assetsModel.PROPERTYASSETS_AREA,
                    SERVERPARTSHOP_ID = assetsModel.SERVERPARTSHOP_ID ?? "",
                    MONTHDAYS = monthDays
                };
                if (!string.IsNullOrEmpty(holidayName))
                {
                    // For a holiday group, both WEEKEND_DAYS and MONTHDAYS become that holiday's
                    // day count.
                    var currHolidayCount =dateTypeList.Count(p=> p.HOLIDAY_NAME== holidayName);
                    tempModel.WEEKEND_DAYS = currHolidayCount;
                    tempModel.MONTHDAYS = currHolidayCount;
                }
                else
                {
                    // For the ordinary group, WEEKEND_DAYS counts DATA_TYPE 1 across the whole
                    // dateTypeList, not just this group.
                    tempModel.WEEKEND_DAYS = dateTypeList.Where(p => p.DATA_TYPE == 1).Count();
                }

                tempModel.HOLIDAY_TYPE = (short)holidayType;
                tempModel.ASSETSPROFITS_DESC = holidayName;
                // A region value below 30 selects the A revenue columns and the east/south traffic
                // flow; 30 and above selects the B columns and west/north.
                var regionType = assetsModel.PROPERTYASSETS_REGION ?? 0;
                //算营收
                if (revenueList != null && revenueList.Count > 0)
                {
                    
                    // Revenue rows are matched to the group by the same holiday name; DATA_TYPE 0
                    // counts as weekday and any other value as weekend.
                    var tempincreaseAmountList = revenueList.Where(p => p.HOLIDAY_NAME == holidayName).ToList();
                    if (tempincreaseAmountList != null && tempincreaseAmountList.Count > 0)
                    {
                        if (regionType < 30) {
                            tempModel.REVENUE_AMOUNT = tempincreaseAmountList.Sum(p => p.REVENUE_AMOUNT_A ?? 0);
                            tempModel.WEEKDAY_AMOUNT = tempincreaseAmountList.Where(p => p.DATA_TYPE == 0).Sum(p => p.REVENUE_AMOUNT_A ?? 0);
                            tempModel.WEEKEND_AMOUNT = tempincreaseAmountList.Where(p => p.DATA_TYPE != 0).Sum(p => p.REVENUE_AMOUNT_A ?? 0);
                        }
                        else {
                            tempModel.REVENUE_AMOUNT = tempincreaseAmountList.Sum(p => p.REVENUE_AMOUNT_B ?? 0);
                            tempModel.WEEKDAY_AMOUNT = tempincreaseAmountList.Where(p => p.DATA_TYPE == 0).Sum(p => p.REVENUE_AMOUNT_B ?? 0);
                            tempModel.WEEKEND_AMOUNT = tempincreaseAmountList.Where(p => p.DATA_TYPE != 0).Sum(p => p.REVENUE_AMOUNT_B ?? 0);
                        
                        }
                        var tempBusinessName = tempincreaseAmountList.FirstOrDefault()?.BUSINESS_TRADE;
                        tempModel.BUSINESS_TRADE = tempBusinessName;
                        tempModel.ASSETSPROFITS_DAY = tempincreaseAmountList.Sum(p => p.REVENUE_DAY ?? 0);
                        // These day counts are provisional and are replaced at the end of the
                        // detail branch whenever the shop has daily rows.
                        tempModel.ASSETSPROFITS_CLOSEDAY = monthDays - tempModel.ASSETSPROFITS_DAY;
                        // Daily rows are matched on SERVERPARTSHOP_ID, so an asset with a null
                        // shop id only matches rows whose shop id is also null.
                        var currShopRevevueList = shopRevueList.Where(p => p.SERVERPARTSHOP_ID == assetsModel.SERVERPARTSHOP_ID).OrderBy(p => p.STATISTICS_DATE).ToList();
                        int handleHasDateCount = 0;
                        int handlecloseDateCount = 0;
                        int handleHasHolidayDateCount = 0;
                        int handlecloseHolidayDateCount = 0;
                        if (currShopRevevueList != null && currShopRevevueList.Count > 0)
                        {
                            List<ASSETSPROFITSDetailModel> tempAmountList = new List<ASSETSPROFITSDetailModel>();
                            double weekDayAmount = 0;
                            double weekEndAmount = 0;
                            // Days are sorted so that the serialized DETAIL_DATA lists them in
                            // date order.
                            historyTypeList=historyTypeList.OrderBy(p => p.STATISTICS_DATE).ToList();
                            foreach (var tempDate in historyTypeList)
                            {
                                int week = (int)tempDate.STATISTICS_DATE.DayOfWeek;
                                var detailModel = new ASSETSPROFITSDetailModel();
                                detailModel.DATE = tempDate.STATISTICS_DATE.ToString("yyyy-MM-dd");
                                detailModel.WEEK = week;
                                double tempAmount =0;
                                // The shop row's numeric STATISTICS_DATE is compared as text with
                                // the day formatted as yyyyMMdd.
                                var tempSConSale = currShopRevevueList.FirstOrDefault(p => p.STATISTICS_DATE.ToString() == tempDate.STATISTICS_DATE.ToString("yyyyMMdd"));
                                if (tempSConSale != null)
                                {
                                    if (regionType < 30)
                                        tempAmount = tempSConSale.REVENUE_AMOUNT_A ?? 0;
                                    else
                                        tempAmount = tempSConSale.REVENUE_AMOUNT_B ?? 0;
                                    detailModel.AMOUNT = tempAmount;
                                    if (tempAmount > 0)
                                    {
                                        // Every day in a holiday group, and any Saturday or
                                        // Sunday, goes to the weekend bucket; other positive days
                                        // go to the weekday bucket, and each bucket counts its own
                                        // days for averaging.
                                        if(!string.IsNullOrEmpty(holidayName) || week == (int)DayOfWeek.Saturday || week == (int)DayOfWeek.Sunday)
                                        {
                                            weekEndAmount = weekEndAmount + tempAmount;
                                            handleHasHolidayDateCount = handleHasHolidayDateCount + 1;
                                        }
                                        else
                                        {
                                            weekDayAmount = weekDayAmount + tempAmount;
                                            handleHasDateCount = handleHasDateCount + 1;
                                        }
                                       
                                    }
                                    else
                                    {
                                        // Zero-revenue days are counted by the same
                                        // weekend/weekday split, but these counts do not feed into
                                        // the results below.
                                        if (week == (int)DayOfWeek.Saturday || week == (int)DayOfWeek.Sunday || !string.IsNullOrEmpty(holidayName))
                                        {
                                            handlecloseHolidayDateCount = handlecloseHolidayDateCount + 1;
                                        }
                                        else
                                        {
                                            handlecloseDateCount = handlecloseDateCount + 1;
                                        }
                                    }
                                }
                                else
                                    detailModel.AMOUNT = tempAmount;
                                    

                                // A day with no matching row also has tempAmount 0, so missing
                                // days and zero days are handled the same way.
                                if(tempAmount == 0)
                                {
                                    // No loss row is kept when the asset id does not parse to a
                                    // non-zero int, when noLossShop is set, or when this exact
                                    // date-plus-asset key is in ClosedDate.
                                    if (TypeParseExtenions.TryParseToInt(assetsModel.PROPERTYASSETS_ID, 0) == 0 || noLossShop || (ClosedDate != null && ClosedDate.Any(p => p.Key == tempDate.STATISTICS_DATE.ToString("yyyyMMdd") + assetsModel.PROPERTYASSETS_ID)))
                                    {
                                        //未签合同，未营业和已设置了闭店日期，不计算损失
                                        continue;
                                    }
                                    else  if (IsOnline)
                                    {
                                        // With de-duplication on, a zero day already in the shared
                                        // list is skipped, so it is charged only once among the
                                        // records sharing that list; otherwise it is recorded here
                                        // for later calls.
                                        if(exsitDateList.Contains(detailModel.DATE))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            exsitDateList.Add(detailModel.DATE);
                                        }
                                    }
                                }
                                // Positive days are always kept, so the detail shows their revenue
                                // while losses are assigned only to the zero days.
                                tempAmountList.Add(detailModel);
                                
                            }
                            double weekDayAvg = 0;
                            double weekendAvg = 0;
                            // Each average is only computed when the bucket has both days and
                            // money, which avoids dividing by zero; e.g. 500 over 5 weekdays gives
                            // 100.
                            if (handleHasDateCount > 0 && weekDayAmount > 0)
                            {
                                weekDayAvg = Math.Round(weekDayAmount / handleHasDateCount, 2);
                            }
                            if (handleHasHolidayDateCount > 0 && weekEndAmount > 0)
                            {
                                weekendAvg = Math.Round(weekEndAmount/ handleHasHolidayDateCount, 2);
                            }
                            tempModel.WEEKDAY_AVG = weekDayAvg;
                            tempModel.WEEKEND_AVG = weekendAvg;
                            foreach (var item in tempAmountList)
                            {
                                // Each kept zero day is charged the average of its own bucket,
                                // falling back to the default daily loss when that average is 0.
                                if (item.AMOUNT == 0)
                                {
                                    if (!string.IsNullOrEmpty(holidayName) || item.WEEK == (int)DayOfWeek.Saturday || item.WEEK == (int)DayOfWeek.Sunday)
                                        item.LOSS = weekendAvg;
                                    else
                                        item.LOSS = weekDayAvg;
                                    if (item.LOSS == 0)
                                    {
                                        item.LOSS = defaultAvgAmount;
                                    }
                                }
                            }
                            tempModel.LOSS_AMOUNT = Math.Round(tempAmountList.Sum(p=> p.LOSS), 2);
                            tempModel.DETAIL_DATA = JsonConvert.SerializeObject(tempAmountList);

                            // Open days are the days with positive revenue; closed days are the
                            // group's full day count, including closed dates, minus those open
                            // days.
                            tempModel.ASSETSPROFITS_DAY = handleHasDateCount + handleHasHolidayDateCount;
                            tempModel.ASSETSPROFITS_CLOSEDAY = monthTotalClosedDays-handleHasDateCount- handleHasHolidayDateCount;
                        }
                        else
                        {
                            // If revenue exists but the shop has no daily rows, every non-closed
                            // day is charged the default loss, as long as the asset id is positive
                            // and noLossShop is not set.
                            if (assetsModel.PROPERTYASSETS_ID > 0 && !noLossShop)
                                SetDefaultASSETSPROFITS(tempModel, currTypeList, holidayName, defaultAvgAmount);
                        }
                    }
                    else
                    {
                        if (assetsModel.PROPERTYASSETS_ID > 0 && !noLossShop)
                        {
                            SetDefaultASSETSPROFITS(tempModel, currTypeList, holidayName, defaultAvgAmount);
                            // BUSINESS_TRADE is cleared only in these two fallback branches, since
                            // no revenue row supplied it.
                            tempModel.BUSINESS_TRADE = null;
                        }
                    }
                }
                else
                {
                    // Without any revenue list the same default charge applies; if the conditions
                    // fail, the record is still added with only its base fields.
                    if (assetsModel.PROPERTYASSETS_ID > 0 && !noLossShop)
                    {
                        SetDefaultASSETSPROFITS(tempModel, currTypeList, holidayName, defaultAvgAmount);
                        tempModel.BUSINESS_TRADE = null;
                    }
                }
                //如果有客流的
                if (serverFlowList != null && serverFlowList.Count > 0)
                {
                    // Traffic flow is summed over the service area's sections whose direction
                    // matches the asset's region side.
                    List<string> positionNameList = new List<string>() { "东", "南" };
                    if (regionType >= 30)
                    {
                        positionNameList = new List<string>() { "西", "北" };
                    }
                    var currFlowList = serverFlowList.Where(p => p.SERVERPART_ID == assetsModel.SERVERPART_ID && positionNameList.Contains(p.SERVERPART_REGION)).ToList();
                    // Flow days and flow are added across all matching sections, not averaged.
                    tempModel.SERVERPART_FLOWDAYS = currFlowList.Sum(p => p.STATISTICS_DAYS ?? 0);
                    tempModel.SERVERPART_FLOW = currFlowList.Sum(p => p.SERVERPART_FLOW ?? 0);
                }
                // Every record is stamped with state 1, the operator and the current local time
                // before it is appended to the caller's list.
                tempModel.ASSETSPROFITS_STATE = 1;
                tempModel.STAFF_ID = operateId;
                tempModel.STAFF_NAME = oerateName;
                tempModel.OPRATE_DATE = DateTime.Now;
                modelList.Add(tempModel);
            }
        }

        /// <summary>
        /// 批量插入资产损益
        /// </summary>
        private static bool BatchInsertASSETSPROFITS(Transaction transaction, List<ASSETSPROFITSModel> modelList)
        {
            // flog is never set to false, so the method returns true unless one of the calls
            // throws.
            bool flog = true;
            string retSql;
            List<string> pkNameList = new List<string>();
            Dictionary<string,string> foreignKeyDic = new Dictionary<string,string>();
            string tableName = "PLATFORM_DASHBOARD.T_ASSETSPROFITS";
            string pkName = "ASSETSPROFITS_ID";
            string sequenceName = "SEQ_ASSETSPROFITS";
            var messageBusinessClient = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // These names are passed to GetTableExcuteSQL as its key-name list.
            pkNameList.Add("SPREGIONTYPE_IDS");           
            pkNameList.Add("PROPERTYASSETS_IDS");
            pkNameList.Add("SERVERPART_IDS");
            pkNameList.Add("HOLIDAY_TYPE_IDS");
            pkNameList.Add("Start_DATE");
            pkNameList.Add("End_DATE");
            pkNameList.Add("SERVERPART_NAME");
            pkNameList.Add("AVG_PROFIT");
            foreach (var item in modelList)
            {
                // Each record takes its own sequence value in a separate query, and the insert is
                // then run one row at a time.
                var tempTable = messageBusinessClient.ExecuteDataTable($"SELECT {sequenceName}.NEXTVAL FROM DUAL");
                // If the sequence value cannot be parsed, the id becomes 0.
                item.ASSETSPROFITS_ID = TypeParseExtenions.TryParseToInt(tempTable.Rows[0][0], 0);
                retSql = OperationDataHelper<ASSETSPROFITSModel>.GetTableExcuteSQL(item, 0, tableName, pkName, sequenceName, foreignKeyDic, pkNameList);
                messageBusinessClient.ExecuteNonQuery(retSql);
            }
            return flog;
        }

        /// <summary>
        /// 把物业档案的转为捞空模型
        /// </summary>
        private static void SetDefaultASSETSPROFITS(ASSETSPROFITSModel retModel, List<MonthDateTypeModel> typeDayList, string holidayName, double lossAmount)
        {
            List<ASSETSPROFITSDetailModel> tempAmountList = new List<ASSETSPROFITSDetailModel>();
            double totalLossAmount = 0;
            // Every day passed in is charged the same loss, so 8 days at 100 gives a LOSS_AMOUNT
            // of 800 with AMOUNT 0 on each day.
            foreach (var tempDate in typeDayList)
            {
                int week = (int)tempDate.STATISTICS_DATE.DayOfWeek;
                var tempModel = new ASSETSPROFITSDetailModel() { DATE = tempDate.STATISTICS_DATE.ToString("yyyy-MM-dd"), WEEK = week, AMOUNT = 0, LOSS = lossAmount };
                totalLossAmount += lossAmount;
                tempAmountList.Add(tempModel);
            }
            // Averages and revenue are zeroed, and all passed days count as closed, overwriting
            // any values the caller set earlier.
            retModel.WEEKDAY_AVG = 0;
            retModel.WEEKEND_AVG=0;
            retModel.DETAIL_DATA= JsonConvert.SerializeObject(tempAmountList);
            retModel.ASSETSPROFITS_DAY = 0;
            retModel.ASSETSPROFITS_CLOSEDAY = typeDayList.Count;
            retModel.REVENUE_AMOUNT = 0;
            retModel.WEEKDAY_AMOUNT = 0;
            retModel.WEEKEND_AMOUNT = 0;
            retModel.LOSS_AMOUNT = totalLossAmount;
        }
    }
}
