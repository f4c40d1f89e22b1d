/*
 * Keeps sales and terminal-status data in Redis hashes and reads it back for dashboard charts, and
 * also writes terminal status to Oracle tables and loads bayonet vehicle statistics. Revenue
 * records go into one hash per calendar day, "RevenueTrend:" plus yyyyMMdd, which expires at the
 * next midnight; both revenue readers load that whole hash into memory and filter it by
 * service-area codes and HHmm trade times. Terminal status goes into a single "StateFeedBack" hash
 * with no date in its key, and two readers filter it by codes or by connect time.
 * ModifyStateFeedBack mirrors one status into two table objects on the caller's transaction by
 * trying an UPDATE and falling back to an INSERT. GetBayonetVehicleAnalysis reads two dashboard
 * tables once and joins them in memory per service area.
 */
using HZQR.Common;
using Newtonsoft.Json;
using RedisHelp;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;

namespace AlsaRen.Common
{
    /// <summary>
    /// All members are static and get their Redis helper or database transaction from the caller,
    /// so the class holds no state between calls.
    /// </summary>
    public class BigDataHelper
    {

        /// <summary>
        /// 获取客流走势图
        /// </summary>
        /// <param name="ServerpartCodes"></param>
        /// <param name="redisHelper"></param>
        /// <returns></returns>
        public static List<RevenueTrendChartModel> GetRevenueTrendChart(List<string> ServerpartCodes, RedisHelper redisHelper)
        {

            // Writers and readers must build the same key, prefix plus today's local date, or the
            // readers see an empty day.
            string key = "RevenueTrend:";
            string resultKey;
            resultKey = key + DateTime.Now.ToString("yyyyMMdd");
            List<RevenueTrendChartModel> results = new List<RevenueTrendChartModel>();
            //先将所有列数据全部放入到内存进行处理
            var allRevenueList = redisHelper.HashGetList<RevenueTrendModel>(resultKey).ToList();
            // LastTime is the exclusive lower edge of the current half-hour slot; it starts at
            // midnight.
            string LastTime = "0000";
            string NowTime = "";
            // Walks half-hour steps up to the current time of day, so at 10:15 (10.25 hours) the
            // last slot ends at 1000 and the half hour in progress gets no slot yet.
            for (double i = 0.5; i <= DateTime.Now.TimeOfDay.TotalHours; i += 0.5)
            {
                RevenueTrendChartModel result = new RevenueTrendChartModel();
                if (NowTime != "")
                {
                    LastTime = NowTime;
                }

                // Turns the step into an HHmm slot end: i = 1.5 gives Floor "01" and (90 % 60)
                // "30", so "0130"; i = 2.0 gives "0200".
                NowTime = string.Format("{0:00}", Math.Floor(i))
                  + string.Format("{0:00}", ((i * 60) % 60));

                result.TradeDate = NowTime;
                result.TotalAmount = 0;
                result.TicketCount = 0;
                result.TotalCount = 0;

                // Each record whose TradeDate, read as a number, lies in (LastTime, NowTime] is
                // added to this slot, e.g. "0915" = 915 falls in the slot ending "0930". Slots
                // with no matching record stay at zero instead of being skipped.
                foreach (var revenueTrendModel in
                   allRevenueList.FindAll(p => ServerpartCodes.Contains(p.ServerpartCode) &&
                      p.TradeDate.TryParseToDecimal(0) > LastTime.TryParseToDecimal(0) &&
                      p.TradeDate.TryParseToDecimal(0) <= NowTime.TryParseToDecimal(0))
                )
                {
                    result.TotalAmount += revenueTrendModel.TotalAmount;
                    result.TicketCount += revenueTrendModel.TicketCount;
                    result.TotalCount += revenueTrendModel.TotalCount;
                }
                results.Add(result);

            }
            return results;
        }

        /// <summary>
        /// 获取当前半小时的路段排名
        /// </summary>
        /// <param name="ServerpartCodes"></param>
        /// <param name="redisHelper"></param>
        /// <returns></returns>
        public static List<RevenueTrendModel> GetCurBusyRank(List<string> ServerpartCodes, RedisHelper redisHelper)
        {
            //先将所有列数据全部放入到内存进行处理
            List<RevenueTrendModel> results = new List<RevenueTrendModel>();

            // Same daily key as the trend chart and the writers, so this only sees records stored
            // today.
            string key = "RevenueTrend:";
            string resultKey;
            resultKey = key + DateTime.Now.ToString("yyyyMMdd");
            var allList = redisHelper.HashGetList<RevenueTrendModel>(resultKey).ToList();
            // Window runs from one hour ago to thirty minutes ahead, both as HHmm numbers: at
            // 14:20 it covers trade times above 1320 up to 1450.
            var LastTime = DateTime.Now.AddHours(-1).ToString("HHmm");
            var NowTime = DateTime.Now.AddMinutes(30).ToString("HHmm");
            // Newest records come first, so the first one met for each terminal is its latest slot
            // in the window.
            foreach (var revenueTrendModel in allList.FindAll(p => ServerpartCodes.Contains(p.ServerpartCode) && p.TradeDate.TryParseToDecimal(0) > LastTime.TryParseToDecimal(0) && p.TradeDate.TryParseToDecimal(0) <= NowTime.TryParseToDecimal(0))
               .OrderByDescending(o => o.TradeDate)
            )
            {
                // A record is kept only if no earlier-kept record has the same service-area, shop
                // and machine codes, leaving one latest record per terminal.
                if (results.Count == 0 || !results.Exists(o => o.ServerpartCode == revenueTrendModel.ServerpartCode && o.ServerpartShopCode == revenueTrendModel.ServerpartShopCode && o.MachineCode == revenueTrendModel.MachineCode))
                {
                    results.Add(revenueTrendModel);
                }
            }
            return results;
        }

        /// <summary>
        /// 保存redis数据
        /// </summary>
        /// <param name="ServerpartCode"></param>
        /// <param name="ServerpartShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="TotalAmount"></param>
        /// <param name="TicketCount"></param>
        /// <param name="TotalCount"></param>
        /// <param name="TradeDate"></param>
        /// <param name="redisHelper"></param>
        public static bool StoreRenevueDataToRedis(string ServerpartCode, string ServerpartShopCode, string MachineCode, decimal TotalAmount, decimal TicketCount, decimal TotalCount,
            string TradeDate, RedisHelper redisHelper)
        {
            // Copies the loose values into a model and hands it to the model overload, which sets
            // the key and expiry.
            RevenueTrendModel revenueTrendModel = new RevenueTrendModel();
            revenueTrendModel.ServerpartCode = ServerpartCode;
            revenueTrendModel.ServerpartShopCode = ServerpartShopCode;
            revenueTrendModel.MachineCode = MachineCode;
            revenueTrendModel.TotalAmount = TotalAmount;
            revenueTrendModel.TicketCount = TicketCount;
            revenueTrendModel.TotalCount = TotalCount;
            revenueTrendModel.TradeDate = TradeDate;
            return StoreRenevueDataToRedis(revenueTrendModel, redisHelper);
        }
        public static bool StoreRenevueDataToRedis(string jsonString, RedisHelper redisHelper)
        {
            // The JSON must map onto RevenueTrendModel's properties; the result goes straight to
            // the model overload.
            RevenueTrendModel revenueTrendModel = JsonConvert.DeserializeObject<RevenueTrendModel>(jsonString);
            return StoreRenevueDataToRedis(revenueTrendModel, redisHelper);
        }

        public static bool StoreRenevueDataToRedis(RevenueTrendModel revenueTrendModel
                  , RedisHelper redisHelper)
        {
            // The day part comes from the clock at write time, not from TradeDate, so a record is
            // filed under the day it is stored.
            string key = "RevenueTrend:";
            string resultKey;
            //写入redis 
            resultKey = key +
                DateTime.Now.ToString("yyyyMMdd");

            // Joins the codes and the trade time with no separator, e.g. "S01"+"02"+"M3"+"0930"
            // gives "S0102M30930"; the same terminal and slot always yield the same code.
            revenueTrendModel.UniqueCode = revenueTrendModel.ServerpartCode + revenueTrendModel.ServerpartShopCode + revenueTrendModel.MachineCode + revenueTrendModel.TradeDate;
            // Passes the property name "UniqueCode" to DataHelper.RecordToRedis along with the
            // model and the daily key.
            var flag = DataHelper.RecordToRedis(revenueTrendModel, resultKey, "UniqueCode", redisHelper);
            string logInfo;
            if (flag)
            {
                //设置过期时间为次日零点
                TimeSpan keyExpireSpan = DateTime.Now.Date.AddDays(1) - DateTime.Now;

                // Expiry is reset after each successful write; at 23:00 the span is one hour, so
                // the daily hash disappears at midnight.
                redisHelper.KeyExpire(resultKey, keyExpireSpan);
                logInfo = "redis数据库记录成功！记录的内容：" + JsonConvert.SerializeObject(revenueTrendModel);
            }
            else
                logInfo = "redis数据库记录失败！记录的内容：" + JsonConvert.SerializeObject(revenueTrendModel);
            // Both outcomes are logged with the full record as JSON.
            LogUtil.WriteLog(logInfo);
            return flag;
        }




        /// <summary>
        /// 获取对应区域的在线状态
        /// </summary>
        /// <param name="redisHelper"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <returns></returns>
        public static List<StateFeedBackModel> GetMachineStateFeedBack(RedisHelper redisHelper, string ServerpartCode, string ShopCode, string MachineCode)
        {
            // Status lives in one hash with no date part, unlike the daily revenue hashes.
            string key = "StateFeedBack";
            List<StateFeedBackModel> results = new List<StateFeedBackModel>();
            //获取所有数据

            var lis2 = redisHelper.HashGetList<StateFeedBackModel>(key).ToList();
            //过滤服务区
            var lis = lis2.FindAll(p => p.Serverpart_Code == ServerpartCode && p.ServerpartShop_Code == ShopCode);
            //过滤机器
            foreach (var stateFeedBackModel in lis)
            {
                //如果机器编码为空或者不为空且相等才
                if (string.IsNullOrWhiteSpace(MachineCode) || stateFeedBackModel.MachineCode == MachineCode)
                {
                    // A blank MachineCode acts as a wildcard and returns every terminal of the
                    // shop; otherwise only exact matches are returned.
                    results.Add(stateFeedBackModel);
                }
            }
            return results;
        }



        /// <summary>
        /// 获取路段在线状态
        /// </summary>
        /// <param name="redisHelper"></param>
        /// <param name="ServerpartCodes"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static List<StateFeedBackModel> GetStateFeedBackList(RedisHelper redisHelper, List<string> ServerpartCodes
            , DateTime? StartDate = null, DateTime? EndDate = null)
        {
            // Reads the same status hash that StoreStateFeedBackToRedis writes.
            string key = "StateFeedBack";
            List<StateFeedBackModel> results = new List<StateFeedBackModel>();
            var lis = redisHelper.HashGetList<StateFeedBackModel>(key).ToList();
            var nLis = lis.FindAll(p => ServerpartCodes.Contains(p.Serverpart_Code));

            foreach (var stateFeedBackModel in nLis)
            {
                // The connect-time filter is half-open, [StartDate, EndDate); a null bound leaves
                // that side unlimited.
                if (StartDate != null && stateFeedBackModel.Connect_Date < StartDate)
                {
                    continue;
                }

                if (EndDate != null && stateFeedBackModel.Connect_Date >= EndDate)
                {
                    continue;
                }
                results.Add(stateFeedBackModel);
            }
            return results;
        }
        /// <summary>
        /// 将客户端在线状态数据存储最新数据到Redis
        /// </summary>
        /// <param name="stateFeedBackModel"></param>
        /// <param name="redisHelper"></param>
        /// <returns></returns>
        public static bool StoreStateFeedBackToRedis(StateFeedBackModel stateFeedBackModel, RedisHelper redisHelper)
        {
            // Must match the key used by both status readers.
            string key = "StateFeedBack";
            // Unlike the revenue code, this one has no time part, so it names a terminal rather
            // than a time slot.
            stateFeedBackModel.UniqueCode = stateFeedBackModel.Serverpart_Code +
                stateFeedBackModel.ServerpartShop_Code + stateFeedBackModel.MachineCode;
            // Passes an extra true to RecordToRedis, which the revenue writer does not; no expiry
            // is set on this hash.
            var flag = DataHelper.RecordToRedis(stateFeedBackModel, key, "UniqueCode", redisHelper,true);
            if (!flag)
            {
                // Only failures are logged here, unlike the revenue writer, which logs both
                // outcomes.
                LogUtil.WriteLog("redis数据库记录失败！记录的内容：" + JsonConvert.SerializeObject(stateFeedBackModel));
            }
            return flag;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Doubles each single quote so a value like a'b becomes a''b inside a quoted SQL
            // literal; a null value gives null, which string.Format prints as empty text.
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Runs an UPDATE and then, only if no row changed, an INSERT, first through CONFIGURATION
        /// and then through AUTOSTATISTICS, all on the caller's transaction.
        /// </summary>
        public static void ModifyStateFeedBack(Transaction transaction, StateFeedBackModel stateFeedBackModel)
        {

            // Rows are matched on service-area code, shop code, machine code and MAC address;
            // numeric counters and amounts go in unquoted, and text fields go in quoted after
            // SqlText.
            string sql =
                string.Format(@"UPDATE HIGHWAY_EXCHANGE.T_STATEFEEDBACK 
                SET CONNECT_DATE = TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
                    CONNECT_IP = '{1}',
                    CURRENT_SELLAMOUNT = {2},
                    CURRENT_SELLCOUNT = {3},
                    CURRENT_TICKETCOUNT = {4},
                    CURRENT_GOODSCOUNT = {5},
                    CURRENT_PERSON = '{6}',
                    SELL_CONTENT = '{7}',
                    VERSION_NUM = '{8}',
                    CURRENT_CASHPAY = {9},
                    CURRENT_MOBILEPAY = {10} 
                WHERE 
                    SERVERPARTCODE = '{11}' AND SHOPCODE = '{12}' AND 
                    MACHINECODE = '{13}' AND MACHINE_MACADDRESS = '{14}'",
                    stateFeedBackModel.Connect_Date,
                    SqlText(stateFeedBackModel.Connect_IP),
                    stateFeedBackModel.Current_SellAmount,
                    stateFeedBackModel.Current_SellCount,
                    stateFeedBackModel.Current_TicketCount,
                    stateFeedBackModel.Current_GoodsCount,
                    SqlText(stateFeedBackModel.Current_Person),
                    SqlText(stateFeedBackModel.Sell_Content),
                    SqlText(stateFeedBackModel.Version_Num),
                    stateFeedBackModel.Current_Cash,
                    stateFeedBackModel.Current_MobilePayment,
                    SqlText(stateFeedBackModel.Serverpart_Code),
                    SqlText(stateFeedBackModel.ServerpartShop_Code),
                    SqlText(stateFeedBackModel.MachineCode),
                    SqlText(stateFeedBackModel.Machine_MacAddress));

            // The row count tells whether a row for this terminal already exists.
            var result_Upate = new CONFIGURATION(transaction).ExecuteNonQuery(sql);
            if (result_Upate == 0)
            {
                // The INSERT repeats the matching columns so a later UPDATE with the same values
                // finds the row, and it sets STATEFEEDBACK_ID to the constant 1.
                string insertSql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_STATEFEEDBACK (
                        CONNECT_DATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,MACHINE_MACADDRESS,CONNECT_IP,
                        CURRENT_SELLAMOUNT,CURRENT_SELLCOUNT,CURRENT_TICKETCOUNT,CURRENT_GOODSCOUNT,
                        CURRENT_PERSON,SELL_CONTENT,VERSION_NUM,CURRENT_CASHPAY,CURRENT_MOBILEPAY,STATEFEEDBACK_ID)
                    VALUES (
                        TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),'{1}','{2}','{3}','{4}','{5}',
                        {6},{7},{8},{9},'{10}','{11}','{12}',{13},{14},1)",
                        stateFeedBackModel.Connect_Date,
                        SqlText(stateFeedBackModel.Serverpart_Code),
                        SqlText(stateFeedBackModel.ServerpartShop_Code),
                        SqlText(stateFeedBackModel.MachineCode),
                        SqlText(stateFeedBackModel.Machine_MacAddress),
                        SqlText(stateFeedBackModel.Connect_IP),
                        stateFeedBackModel.Current_SellAmount,
                        stateFeedBackModel.Current_SellCount,
                        stateFeedBackModel.Current_TicketCount,
                        stateFeedBackModel.Current_GoodsCount,
                        SqlText(stateFeedBackModel.Current_Person),
                        SqlText(stateFeedBackModel.Sell_Content),
                        SqlText(stateFeedBackModel.Version_Num),
                        stateFeedBackModel.Current_Cash,
                        stateFeedBackModel.Current_MobilePayment
                        );
                // Runs only when the UPDATE above changed no row.
                new CONFIGURATION(transaction).ExecuteNonQuery(insertSql);
            }


            //添加到集团Oracle数据库，如果不存在则新增
            var result_AUTOSTATISTICS = new AUTOSTATISTICS(transaction).ExecuteNonQuery(sql);
            if (result_AUTOSTATISTICS == 0)
            {
                // Same statement as the first fallback INSERT, sent through AUTOSTATISTICS.
                string insertSql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_STATEFEEDBACK (
                        CONNECT_DATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,MACHINE_MACADDRESS,CONNECT_IP,
                        CURRENT_SELLAMOUNT,CURRENT_SELLCOUNT,CURRENT_TICKETCOUNT,CURRENT_GOODSCOUNT,
                        CURRENT_PERSON,SELL_CONTENT,VERSION_NUM,CURRENT_CASHPAY,CURRENT_MOBILEPAY,STATEFEEDBACK_ID)
                    VALUES (
                        TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),'{1}','{2}','{3}','{4}','{5}',
                        {6},{7},{8},{9},'{10}','{11}','{12}',{13},{14},1)",
                        stateFeedBackModel.Connect_Date,
                        SqlText(stateFeedBackModel.Serverpart_Code),
                        SqlText(stateFeedBackModel.ServerpartShop_Code),
                        SqlText(stateFeedBackModel.MachineCode),
                        SqlText(stateFeedBackModel.Machine_MacAddress),
                        SqlText(stateFeedBackModel.Connect_IP),
                        stateFeedBackModel.Current_SellAmount,
                        stateFeedBackModel.Current_SellCount,
                        stateFeedBackModel.Current_TicketCount,
                        stateFeedBackModel.Current_GoodsCount,
                        SqlText(stateFeedBackModel.Current_Person),
                        SqlText(stateFeedBackModel.Sell_Content),
                        SqlText(stateFeedBackModel.Version_Num),
                        stateFeedBackModel.Current_Cash,
                        stateFeedBackModel.Current_MobilePayment
                        );
                // Runs only when the AUTOSTATISTICS UPDATE above changed no row.
                new AUTOSTATISTICS(transaction).ExecuteNonQuery(insertSql);
            }


        }


        /// <summary>
        /// These three values are matched against DATA_TYPE rows in T_BAYONETOAANALYSIS to choose
        /// each ranking list.
        /// </summary>
        private const int VEHICLE_REGION = 0;   //省内外统计
        private const int VEHICLE_CITY = 1;   //主要城市车辆排行
        private const int VEHICLE_INCREASE = 2;  //增长车辆排行
        /// <summary>
        /// 获取卡口车辆分析
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="RankNum"></param>
        /// <returns></returns>
        public static List<BayonetVehicleAnalysisModel> GetBayonetVehicleAnalysis(Transaction transaction, string ServerpartId, int RankNum)
        {
            // Keeps only comma-separated tokens made wholly of digits, e.g. " 12, 3a,45" becomes
            // "12,45", before the list is put into the IN clause.
            string safeServerpartId = string.Join(",", (ServerpartId ?? "").Split(',')
                .Select(s => s.Trim()).Where(s => s.Length > 0 && s.All(char.IsDigit)));
            string strWhere = "A.SERVERPART_ID in (" + safeServerpartId + ")";

            // Both tables are read once with the same service-area filter; the detail rows are
            // then matched per area in memory.
            DataTable dtBase = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETANALYSIS A WHERE " + strWhere, null);
            DataTable dt = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS A WHERE " + strWhere, null); ;
            List<BayonetVehicleAnalysisModel> collection = new List<BayonetVehicleAnalysisModel>();
            // With no base rows there is nothing to attach details to, so the detail table is not
            // used.
            if (dtBase.Rows.Count == 0)
            {
                return collection;
            }

            foreach (DataRow dr in dtBase.Rows)
            {
                BayonetVehicleAnalysisModel model =
                    new BayonetVehicleAnalysisModel()
                    {
                        SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt(0),
                        SERVERPART_NAME = dr["SERVERPART_NAME"].ToString(),
                        SECTIONFLOW_NUM = dr["SECTIONFLOW_NUM"].TryParseToInt(0),
                        SERVERPART_FLOW = dr["SERVERPART_FLOW"].TryParseToInt(0),
                        MINVEHICLE_COUNT = dr["MINVEHICLE_COUNT"].TryParseToInt(0),
                        SERVERPART_TYPERANK = dr["SERVERPART_TYPERANK"].TryParseToInt(0),
                        MINVEHICLE_TYPERANK = dr["MINVEHICLE_TYPERANK"].TryParseToInt(0),
                        SERVERPART_RANK = dr["SERVERPART_RANK"].TryParseToInt(0),
                        MINVEHICLE_RANK = dr["MINVEHICLE_RANK"].TryParseToInt(0),
                        HOLIDAY_FLOWRATE = dr["HOLIDAY_FLOWRATE"].TryParseToDecimal(0),
                        HOLIDAY_RANK = dr["HOLIDAY_RANK"].TryParseToInt(0),
                        HOLIDAY_TOTALFLOW = dr["HOLIDAY_TOTALFLOW"].TryParseToInt(0),
                        SERVERPART_TOTALFLOW = dr["SERVERPART_TOTALFLOW"].TryParseToInt(0),
                        HOLIDAY_INCREASE = dr["HOLIDAY_INCREASE"].TryParseToInt(0),
                        ProvinceVehicle = new List<CommonModel>(),
                        MainCityMinVehicle = new List<CommonModel>(),
                        IncreaseVehicle = new List<CommonModel>()
                    };

                // A database null converts to an empty string, so SERVERPART_TYPE is set only when
                // the column has a value and otherwise keeps the model's default.
                if (dr["SERVERPART_TYPE"].ToString() != "")
                {
                    model.SERVERPART_TYPE = dr["SERVERPART_TYPE"].TryParseToInt(0);
                }
                // The rate is computed only when the flow is nonzero, which avoids dividing by
                // zero; otherwise the model keeps its default rate.
                if (model.SERVERPART_FLOW != 0) model.MINVEHICLE_Rate = Math.Round((model.MINVEHICLE_COUNT / model.SERVERPART_FLOW).Value * 100, 2);
                // strWhere is reused here as a DataTable.Select filter holding the area id and the
                // rank limit, left open at DATA_TYPE so each loop below adds its own type.
                strWhere = "SERVERPART_ID = " + dr["SERVERPART_ID"]?.ToString() + " and RANK_NUM <= " + RankNum + " and DATA_TYPE = ";
                //获取省域车辆统计
                foreach (DataRow drOne in dt.Select(strWhere + VEHICLE_REGION, "RANK_NUM"))
                {
                    // Province rows fill the list in RANK_NUM order, from top rank down to
                    // RankNum.
                    CommonModel one = new CommonModel()
                    {
                        label = drOne["PROVINCE_NAME"].ToString(),
                        value = drOne["VEHICLE_COUNT"].ToString()
                    };
                    model.ProvinceVehicle.Add(one);
                }
                //获取主要城市或者重点城市车辆统计
                foreach (DataRow drOne in dt.Select(strWhere + VEHICLE_CITY, "RANK_NUM"))
                {
                    // City rows label each entry with the LICENSE_PLATE column rather than a
                    // province name.
                    CommonModel one = new CommonModel()
                    {
                        label = drOne["LICENSE_PLATE"].ToString(),
                        value = drOne["VEHICLE_COUNT"].ToString()
                    };
                    model.MainCityMinVehicle.Add(one);
                }
                //获取增长车辆排行
                foreach (DataRow drOne in dt.Select(strWhere + VEHICLE_INCREASE + " and VEHICLE_COUNT > 0", "RANK_NUM"))
                {
                    // The increase list also drops rows whose VEHICLE_COUNT is not above zero.
                    CommonModel one = new CommonModel()
                    {
                        label = drOne["PROVINCE_NAME"].ToString(),
                        value = drOne["VEHICLE_COUNT"].ToString()
                    };
                    model.IncreaseVehicle.Add(one);
                }
                // Every base row becomes one model, even when all three of its lists are empty.
                collection.Add(model);
            }
            return collection;


        }


    }
}
