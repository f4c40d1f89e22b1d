/*
 * Collects mobile-payment figures for serverpart shops and builds royalty reports from them. Trade
 * statistics and order lists come from two kinds of source: channel HTTP services, which take
 * MD5-signed form or JSON bodies, and daily collect tables read through the caller's Transaction.
 * The statistics fetchers all take and return one StatisticsData, and each call extends its list,
 * so a caller can chain them across merchant rows. Royalty reports start from GetRoyaltyRecord's
 * padded table plus optional contract and revenue tables, and are then shaped by the Bind methods.
 * Those methods read rows through DataTable.DefaultView, so the caller must set RowFilter before
 * each call. SQL text is built by string concatenation, with JoinNumbers and EscapeQuote preparing
 * the values.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.GeneralMethod.MobilePay;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;



namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 交易统计
    /// </summary>
    public class MobilePayHelper
    {
        #region 交易统计
        /// <summary>
        /// 获取交易统计数据
        /// </summary>
        /// <param name="starTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static List<TradeStatisticsData> GetTradeStatistics(Transaction _Transaction, string starTime, string endTime, DataTable dtBusinessShopCode)
        {
            // Walks every merchant row of dtBusinessShopCode and calls one fetcher chosen by its
            // PAYMENT_CHANNEL value. Every fetcher receives and returns the same StatisticsData,
            // so the result mixes rows from all channels and shops in the order the rows were
            // visited. Channels other than 1005, 1007, 1009, 1011 and 1012 are passed over. An
            // empty table, or no data from any channel, yields an empty list rather than null.
            List<TradeStatisticsData> list = new List<TradeStatisticsData>();
            try
            {
                // The single accumulator shared by every iteration. Its list stays null until some
                // fetcher finds data, which is why the copy after the loop checks for null.
                StatisticsData statisticsResult = new StatisticsData();
                foreach (DataRow dr in dtBusinessShopCode.Rows)
                {
                    // These four columns must exist even for channels that don't use them. A
                    // missing column throws here, outside the inner try, and the outer catch then
                    // returns list. At that point list is still empty, because it is filled only
                    // after the loop.
                    string busi_id = dr["BUSINESS_CODE"].ToString().Trim();
                    string appkey = dr["BUSINESS_KEY"].ToString().Trim();
                    string appid = dr["BUSINESS_APPID"].ToString().Trim();
                    string Payment_Channel = dr["PAYMENT_CHANNEL"].ToString();
                    try
                    {
                        switch (Payment_Channel)
                        {
                            case "1005":
                                // A channel 1005 cell may hold several merchant numbers. The
                                // full-width comma is first turned into an ASCII comma, so "A，B"
                                // and "A,B" both split into A and B. Each number is then fetched
                                // and appended on its own.
                                if (busi_id.Replace("，", ",").Contains(","))
                                {
                                    string[] buis_ids = busi_id.Replace("，", ",").Split(',');
                                    for (int i = 0; i < buis_ids.Length; i++)
                                    {
                                        string s = buis_ids[i];
                                        statisticsResult = GetLORSALIAStatistics(starTime, endTime, s.Trim(), statisticsResult);
                                    }
                                }
                                else
                                {
                                    statisticsResult = GetLORSALIAStatistics(starTime, endTime, busi_id, statisticsResult);
                                } break;
                            case "1007":
                                statisticsResult = GetYLStatistics(statisticsResult, starTime, endTime, busi_id, appkey); break;
                            case "1009":
                                // Channels 1009 and 1011 make no HTTP call. They read daily
                                // collect tables through the caller's transaction, matched on
                                // serverpart code followed by shop code.
                                statisticsResult = GetJHStatistics(_Transaction, statisticsResult, starTime, endTime, dr["SERVERPART_CODE"].ToString(), dr["SERVERPARTSHOP_CODE"].ToString()); break;
                            case "1011":
                                statisticsResult = GetGHStatistics(_Transaction, statisticsResult, starTime, endTime, dr["SERVERPART_CODE"].ToString(), dr["SERVERPARTSHOP_CODE"].ToString()); break;

                            case "1012":
                                //华康
                                UphicooConfig payConfig = new UphicooConfig(appid, appkey, busi_id, "https://openapi.uphicoo.com", 5);
                                // The channel 1012 config is built per row from that row's appid,
                                // key and merchant number. GetHKStatistics takes PlatformAPPID and
                                // PlatformKey from it to fill and sign the request.
                                statisticsResult = GetHKStatistics(busi_id, payConfig, statisticsResult, starTime, endTime);
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one row (network error, unparsable reply, or a null result
                        // object) is logged, and the loop moves to the next row. Rows already
                        // merged into statisticsResult are kept.
                        LogUtil.WriteLog(ex);
                        continue;
                    }
                }
                // The accumulated list is copied only when some fetcher created it, so the method
                // otherwise returns the empty list created at the start.
                if (statisticsResult.list != null)
                {
                    list = statisticsResult.list;
                }

            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-row try, such as a missing column. list
                // is then still the empty list created at the start.
                LogUtil.WriteLog(ex);
            }
            return list;
        }

        /// <summary>
        /// Asks the channel 1005 service for day-level order statistics of one merchant number and
        /// merges the days with a positive amount into statisticsResult. Only the date part of
        /// starTime and endTime is sent, joined as "start,end". The request is form-encoded and
        /// signed with MD5 over the sorted parameters, and the reply is read as LorsaliaStatResult.
        /// </summary>
        public static StatisticsData GetLORSALIAStatistics(string starTime, string endTime, string busi_id, StatisticsData statisticsResult)
        {
            //订单统计
            var sDate = Convert.ToDateTime(starTime).ToString("yyyy-MM-dd");
            var eDate = Convert.ToDateTime(endTime).ToString("yyyy-MM-dd");

            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
            {
                {"openid", "LORSALIA_OPENID_PLACEHOLDER"},
                {"bind_code", busi_id },
                {"nonce_str", "0"}
            };
            // time_stamp is whole seconds since 1970-01-01, measured from DateTime.Now (the local
            // clock) and rounded by Convert.ToInt32. The SortedDictionary places it among the
            // other keys by key order, not by insertion order.
            paramDic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());
            paramDic.Add("date", sDate + "," + eDate);
            var strParam = String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                // Builds key1=value1&key2=value2 in the dictionary's sorted key order. Values go
                // in unencoded, so the signed text and the posted text are identical.
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            // The signature is the upper-case MD5 of the query string with "&key=" and the fixed
            // key appended. The key itself is not posted; only sign is appended after the
            // parameters.
            string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();
            var url = AppSettings.url_lorsalia;
            // The orderStatList endpoint is appended directly to url_lorsalia, so that setting
            // must end with the path separator.
            var inforesult = JsonConvert.DeserializeObject<LorsaliaStatResult>(HttpUtil.HttpUrlPost(postData, url + "orderStatList", "application/x-www-form-urlencoded"));
            // If the reply has no result object, inforesult.result is null and this line throws.
            // GetTradeStatistics catches that per merchant row and logs it.
            if (inforesult.result.return_code == "SUCCESS" && inforesult.list != null)
            {
                // Tags every returned day with the merchant number it came from and sets
                // account_amount to amount minus fee. For example, amount 500.00 and fee 3.00 give
                // 497.00.
                inforesult.list.ForEach(o => { o.busi_id = busi_id; o.account_amount = o.amount - o.fee; });

                // Runs backwards so that Remove doesn't shift items not yet visited. Days with a
                // zero or negative amount are dropped; for example, amounts 10, 0, −2, 5 leave 10
                // and 5.
                for (int i = inforesult.list.Count - 1; i >= 0; i--)
                {
                    TradeStatisticsData model = inforesult.list[i];
                    if (model.amount <= 0)
                    {
                        inforesult.list.Remove(model);
                    }
                }
                // The first fetch that brings data adopts its list as the accumulator. Later
                // fetches are appended with Concat into a new list, with earlier rows first.
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = inforesult.list;
                }
                else if (inforesult.list != null)
                {
                    statisticsResult.list = statisticsResult.list.Concat(inforesult.list).ToList();
                }
            }

            return statisticsResult;
        }

        /// <summary>
        /// Fetches channel 1007 statistics for one merchant number and merges one row per date into
        /// statisticsResult. Network and JSON errors are swallowed. A non-SUCCESS code or missing
        /// data leaves the accumulator unchanged.
        /// </summary>
        public static StatisticsData GetYLStatistics(StatisticsData statisticsResult, string starTime, string endTime, string busi_id, string key)
        {
            //订单统计
            var begintime = Convert.ToDateTime(starTime).ToString("yyyyMMddHHmmss");
            // The end bound is midnight after endTime, in yyyyMMddHHmmss. A range ending on day D
            // is therefore sent with D+1 at 000000, which covers the whole of day D. The start
            // keeps starTime's own clock time.
            var endtime = Convert.ToDateTime(endTime).AddDays(1).ToString("yyyyMMddHHmmss");
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>();
            paramDic.Add("busi_id", busi_id);
            paramDic.Add("beginDate", begintime);
            paramDic.Add("endDate", endtime);
            var strParam = string.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            var url = AppSettings.url_yl;
            // The MD5 input ends with the row's own BUSINESS_KEY, passed in as key, where channel
            // 1005 uses one fixed key. The upper-case digest is appended as sign.
            var mchKey = MD5Util.GetMD5(strParam + "&key=" + key).ToUpper();
            var mchRes = strParam + "&sign=" + mchKey;
            // queryStatisticsOrder is joined to url_yl with a leading slash, unlike the channel
            // 1005 endpoints.
            var _url = url + "/queryStatisticsOrder";
            StatisticsResult inforesult = new StatisticsResult();
            try
            {
                inforesult = JsonConvert.DeserializeObject<StatisticsResult>(HttpUtil.HttpUrlPost(mchRes, _url, "application/x-www-form-urlencoded"));
            }
            catch
            {
            }
            // result is checked for null first, because a failed request leaves the freshly
            // created StatisticsResult with no result set.
            if (inforesult.result != null && inforesult.result.return_code == "SUCCESS" && inforesult.data != null)
            {
                // Merges entries that share a date into one row. Each amount is divided by 100
                // before summing, while fee is subtracted as returned. For example, two entries of
                // amount 1000 and fee 0.06 give amount 20 and account_amount 2 × (10 − 0.06) =
                // 19.88. Other fields of the new row keep their defaults.
                inforesult.data = inforesult.data.GroupBy(o => new { o.date })
                        .Select(o => new TradeStatisticsData
                        {
                            date = o.Key.date,
                            amount = o.Sum(x => x.amount / 100),
                            account_amount = o.Sum(x => x.amount / 100 - x.fee)

                        }).ToList();
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = inforesult.data;
                }
                else if (inforesult.data != null)
                {
                    statisticsResult.list = statisticsResult.list.Concat(inforesult.data).ToList();
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// Reads channel 1009 daily totals from T_CCBCDAILYCOLLECT for one shop, keyed by
        /// serverpart code followed by shop code, and appends one row per table row to
        /// statisticsResult. Rows are not grouped by date, so several rows on one date stay
        /// separate.
        /// </summary>
        public static StatisticsData GetJHStatistics(Transaction _Transaction, StatisticsData statisticsResult, string starTime, string endTime, string Serverpart_Code, string ShopCode)
        {
            // starTime and endTime are converted by TO_DATE with mask YYYY/MM/DD. The upper bound
            // is the day after endTime, exclusive, so the whole end day is included. EscapeQuote
            // doubles any single quote inside the literals.
            var dt = new CCBCDAILYCOLLECT(_Transaction).ExecuteDataTable($@"
                SELECT * FROM HIGHWAY_SELLDATA.T_CCBCDAILYCOLLECT 
                WHERE SERVERPARTCODE || SHOPCODE IN ('{EscapeQuote(Serverpart_Code + ShopCode)}') AND 
                    STATISTICS_DATE >= TO_DATE('{EscapeQuote(starTime)}','YYYY/MM/DD') AND 
                    STATISTICS_DATE < TO_DATE('{EscapeQuote(endTime)}','YYYY/MM/DD') + 1");
            foreach (DataRow d in dt.Rows)
            {
                var model = new TradeStatisticsData();
                // STATISTICS_DATE must parse as a date; if TryParseToDateTime gives no value,
                // .Value throws. In GetTradeStatistics that makes the loop log and skip this
                // merchant row.
                model.date = d["STATISTICS_DATE"].TryParseToDateTime().Value.ToString("yyyy-MM-dd");
                model.amount = d["TRADEAMOUNT"].TryParseToDecimal();
                model.fee = d["SERVICECHARGE"].TryParseToDecimal();
                // account_amount is taken straight from SETTLEMENTAMOUNT, not computed as amount
                // minus fee.
                model.account_amount = d["SETTLEMENTAMOUNT"].TryParseToDecimal();
                // operators_name gets a fixed label for this source, so rows in a mixed list can
                // be told apart.
                model.operators_name = "建行";
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = new List<TradeStatisticsData>() { model };
                }
                else
                {
                    statisticsResult.list.Add(model);
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// The channel 1011 counterpart of GetJHStatistics, reading T_ICBCDAILYCOLLECT. Here
        /// STATISTICS_DATE is compared with yyyyMMdd values through BETWEEN, inclusive at both
        /// ends. The date is copied to date as stored rather than reformatted.
        /// </summary>
        public static StatisticsData GetGHStatistics(Transaction _Transaction, StatisticsData statisticsResult, string starTime, string endTime, string Serverpart_Code, string ShopCode)
        {
            // Reformatting through DateTime.Parse keeps only the date part, and the text placed in
            // the SQL is always eight digits. An unparsable string throws FormatException.
            starTime = DateTime.Parse(starTime).ToString("yyyyMMdd");
            endTime = DateTime.Parse(endTime).ToString("yyyyMMdd");
            var dt = new CONFIGURATION(_Transaction).ExecuteDataTable($@"
                SELECT * FROM HIGHWAY_SELLDATA.T_ICBCDAILYCOLLECT 
                WHERE SERVERPARTCODE || SHOPCODE IN ('{EscapeQuote(Serverpart_Code + ShopCode)}') AND 
                    STATISTICS_DATE BETWEEN {starTime} AND {endTime}");
            foreach (DataRow d in dt.Rows)
            {
                var model = new TradeStatisticsData();
                model.date = d["STATISTICS_DATE"].ToString();
                model.amount = d["TRADEAMOUNT"].TryParseToDecimal();
                model.fee = d["SERVICECHARGE"].TryParseToDecimal();
                model.account_amount = d["SETTLEMENTAMOUNT"].TryParseToDecimal();
                model.operators_name = "工行";
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = new List<TradeStatisticsData>() { model };
                }
                else
                {
                    statisticsResult.list.Add(model);
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// Fetches channel 1012 statistics as JSON, reshapes the reply into the StatisticsResult
        /// shape the other channels use, and merges one row per date. The request carries state
        /// "1", and success is code "000000". If endTime is today, endTime plus one day is past
        /// now, so end_date becomes yesterday 23:59:59. If endTime is an earlier day, end_date is
        /// that day's 23:59:59.
        /// </summary>
        public static StatisticsData GetHKStatistics(string busi_id, UphicooConfig payConfig, StatisticsData statisticsResult, string starTime, string endTime)
        {
            //订单统计
            var begintime = Convert.ToDateTime(starTime).ToString("yyyyMMddHHmmss");
            //结束时间超过当前时间则取当日零点前一秒
            var endtime = Convert.ToDateTime(endTime).AddDays(1) > DateTime.Now ? DateTime.Now.Date.AddSeconds(-1).ToString("yyyyMMddHHmmss") : Convert.ToDateTime(endTime).AddDays(1).AddSeconds(-1).ToString("yyyyMMddHHmmss");
            // A plain Dictionary is enough because ApiParamSign sorts the keys itself. sign is
            // added afterwards, so it is not part of the signed content.
            System.Collections.Generic.Dictionary<string, string> paramDic = new System.Collections.Generic.Dictionary<string, string>
            {
                {"appid", payConfig.PlatformAPPID},
                {"timestamp", CommonHelper.ConvertDataTimeLong(DateTime.Now).ToString()},
                {"merchant_num", busi_id },
                {"begin_date", begintime},
                {"end_date", endtime },
                {"state", "1" }
            };
            // The signature uses PlatformKey from payConfig and is stored under sign before the
            // dictionary is serialized.
            paramDic.Add("sign", ApiParamSign(paramDic, payConfig.PlatformKey));
            var url = AppSettings.url_hksta;
            // The whole parameter set, sign included, is posted as one JSON object. The variable
            // _url holds the raw reply body, not an address.
            var _url = HttpUtil.HttpUrlPost(JsonConvert.SerializeObject(paramDic), url, "application/json");
            //请求结果
            StatisticsResult inforesult = new StatisticsResult();
            try
            {
                // Copies the reply's code and message under result.return_code and
                // result.return_msg, and replaces data with data.list, so one StatisticsResult
                // model serves every channel. If data or its list is missing, jo["data"]["list"]
                // throws, and the catch logs the raw body.
                var jo = JObject.Parse(_url);
                var result = new JObject();
                result.Add("return_code", jo["code"]);
                result.Add("return_msg", jo["message"]);
                jo.Add("result", result);
                jo["data"] = jo["data"]["list"];
                inforesult = JsonConvert.DeserializeObject<StatisticsResult>(JsonConvert.SerializeObject(jo));
            }
            catch (Exception ex)
            {
                var postData = _url;
                // Writes the raw reply to a daily log named after this method. inforesult stays
                // empty, so the check below skips merging.
                LogUtil.WriteLog(ex, $"{postData}", $"{DateTime.Now.ToString("yyyyMMdd")}_GetHKStatistics");
            }
            // Same merge as GetYLStatistics: amounts divided by 100 per entry and fees subtracted,
            // grouped by date.
            if (inforesult.result != null && inforesult.result.return_code == "000000" && inforesult.data != null)
            {
                inforesult.data = inforesult.data.GroupBy(o => new { o.date })
                        .Select(o => new TradeStatisticsData
                        {
                            date = o.Key.date,
                            amount = o.Sum(x => x.amount / 100),
                            account_amount = o.Sum(x => x.amount / 100 - x.fee)

                        }).ToList();
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = inforesult.data;
                }
                else if (inforesult.data != null)
                {
                    statisticsResult.list = statisticsResult.list.Concat(inforesult.data).ToList();
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// 聚合签名算法
        /// </summary>
        /// <param name="signParm">签名参数</param>
        /// <param name="MD5Key">MD5密钥</param>
        /// <returns></returns>
        public static string ApiParamSign(Dictionary<string, string> signParm, string MD5Key)
        {
            //签名算法：将所有发送或者接收到的数据为集合M，将集合M内非空参数值的参数按照参数名ASCII码从小到大排序（字典序），
            //使用URL键值对的格式（即key1=value1&key2=value2…）拼接成字符串stringA，
            //在stringA最后拼接上key=API KEY 得到stringSignTemp字符串，并对stringSignTemp进行MD5运算，再将得到的字符串所有字符转换为小写，即得到sign值signValue
            //加载签名对象
            var sb = "";
            //填充待签名对象，由值构成用参数名排序的查询字符串
            foreach (var item in signParm.OrderBy(p => p.Key))
            {
                // Appends every pair of signParm in OrderBy key order, whatever its value. For
                // example, {b=2, a=1} becomes "a=1&b=2", and a pair with an empty value still
                // contributes "name=". The separator is added before every pair except the first.
                sb += (string.IsNullOrWhiteSpace(sb) ? "" : "&") + item.Key + "=" + item.Value;
            }
            //连接Key
            sb += $@"&key={MD5Key}";
            //md5
            var md5 = System.Security.Cryptography.MD5.Create();
            // Hashes the UTF-8 bytes of, for example, "a=1&b=2&key=K". BitConverter gives
            // hyphenated hex pairs, so stripping "-" and lowering the case yields a 32-character
            // lower-case hex string. The channel 1005 and 1007 signatures are upper case instead.
            var signature = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(sb))).Replace("-", "").ToLower();
            return signature;
        }
        #endregion 交易统计

        #region 交易流水
        /// <summary>
        /// 获取交易流水
        /// </summary>
        /// <param name="beginDate">交易开始时间</param>
        /// <param name="endDate">交易结束时间</param>
        /// <param name="busi_id">商户号</param>
        /// <param name="channel_type">支付方式 支持查询多种支付方式，用逗号分隔 （wx：wxpay微信js支付，wxnative：微信扫码支付，wxapp微信小程序，wxh5:微信手机浏览器 ;zfb:支付宝js支付，zfbnative支付宝扫码付，zfbapp支付宝APP,alih5支付宝移动浏览器）</param>
        /// <param name="state">支付状态 0未支付 1支付成功 2连接中 3支付失败 4未付款交易超时关闭 5转入退款 6已关闭 7已撤销</param>
        /// <param name="nPage">页数</param>
        /// <returns></returns>
        public static List<MobilePayData> GetLORSALIATradeList(string beginDate, string endDate, string busi_id, string channel_type, string state, int nPage, string orderno, ref int count, string shopId, DataTable dtServerpartShop)
        {
            // Fetches one page of channel 1005 orders and fills each one's shop names from
            // dtServerpartShop. count receives the service's own total, taken before the local
            // filters below, so it can exceed the number of rows returned. Any exception,
            // including a reply without data or result, is logged and gives an empty list with
            // count unchanged.
            try
            {
                // The page size is fixed at 50. nPage chooses which page the service returns.
                int nPageSize = 50;
                //订单统计
                System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
                {
                    {"openid", "LORSALIA_OPENID_PLACEHOLDER"},
                    {"bind_code",busi_id },
                    {"nonce_str", "0"},
                     {"time_stamp",Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString() },
                    {"date", beginDate + "," + endDate },
                    {"page",nPage.ToString() },
                    {"page_size",nPageSize.ToString() }
                };
                // channel_type is sent to the service and is also applied locally after the reply.
                if (!string.IsNullOrEmpty(channel_type))
                {
                    paramDic.Add("channel_type", channel_type);
                }

                // Only state "1" is sent to the service. State "-1" (everything not successful) is
                // filtered locally, and other values apply no state filter.
                if (state == "1")
                {
                    paramDic.Add("state", state);
                }

                var strParam = String.Empty;
                foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
                {
                    strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
                }
                // Signed the same way as GetLORSALIAStatistics: upper-case MD5 of the sorted query
                // plus the fixed key.
                string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();
                var url = AppSettings.url_lorsalia;
                var inforesult = JsonConvert.DeserializeObject<MobilePayResult>(HttpUtil.HttpUrlPost(postData, url + "orderlist", "application/x-www-form-urlencoded"));
                // With a non-SUCCESS code or a count of zero, the list is returned untouched,
                // without the cent conversion and shop lookup below.
                if (inforesult.result.return_code == "SUCCESS" && inforesult.data.count != 0)
                {
                    inforesult.data.list.ForEach(o =>
                    {
                        const int divisor = 100;
                        // Money arrives in cents, so total_fee 1250 becomes 12.50.
                        o.busi_id = busi_id;
                        o.operators = 1005;
                        // begin_time must arrive as yyyyMMddHHmmss. ParseExact throws otherwise,
                        // and the outer catch turns that into an empty result for the whole page.
                        o.begin_time = DateTime.ParseExact(o.begin_time, "yyyyMMddHHmmss", CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss");
                        o.total_fee = o.total_fee / divisor;
                        if (!string.IsNullOrWhiteSpace(o.out_trade_no))
                        {
                            // The shop is the first row whose RELATE_CODE is a prefix of
                            // out_trade_no. A match fills the serverpart and shop names and the
                            // shop id; a miss clears the shop name and id. An empty out_trade_no
                            // leaves them as returned.
                            if (dtServerpartShop.AsEnumerable().ToList().Exists(s => o.out_trade_no.StartsWith(s["RELATE_CODE"].ToString())))
                            {
                                var dr = dtServerpartShop.AsEnumerable().ToList().Find(s => o.out_trade_no.StartsWith(s["RELATE_CODE"].ToString()));
                                o.serverpart_name = dr["SERVERPART_NAME"].ToString();
                                o.serverpartshop_name = dr["SERVERPARTSHOP_NAME"].ToString();
                                o.serverpartshop_id = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                            }
                            else
                            {
                                o.serverpartshop_name = "";
                                o.serverpartshop_id = 0;
                            }
                        }

                        // Only successful orders (state 1) carry a fee. For example, total_fee
                        // 1250 and fee 8 give fee 0.08 and amount 12.42. Other states get fee 0
                        // and amount equal to total_fee.
                        if (o.state == 1)
                        {
                            o.fee = o.fee / divisor;
                            o.amount = o.total_fee - o.fee;
                        }
                        else
                        {
                            o.fee = 0;
                            o.amount = o.total_fee;
                        }
                    });
                    if (!string.IsNullOrEmpty(channel_type))
                    {
                        // This is a substring test. channel_type "wx,zfb" keeps an order whose
                        // channel_type text is "wx" or "zfb", and also any other value that
                        // appears inside that string.
                        inforesult.data.list = inforesult.data.list.FindAll(o => channel_type.Contains(o.channel_type.ToString())).ToList();
                    }
                    if (!string.IsNullOrEmpty(orderno))
                    {
                        // Containment runs the other way here: an order is kept when its number
                        // appears inside orderno, so orderno may list several numbers separated by
                        // commas.
                        inforesult.data.list = inforesult.data.list.FindAll(o => orderno.Contains(o.out_trade_no)).ToList();
                    }
                    if (state == "-1")
                    {
                        inforesult.data.list = inforesult.data.list.FindAll(o => o.state != 1);
                    }
                    else if (state == "1")
                    {
                        inforesult.data.list = inforesult.data.list.FindAll(o => o.state == 1);
                    }
                    if (!string.IsNullOrEmpty(shopId) && shopId != "0")
                    {
                        // Wrapping both sides in commas makes the test exact per id. shopId
                        // "12,345" becomes ",12,345,", which contains ",12," but not ",34,".
                        inforesult.data.list = inforesult.data.list.FindAll(o => ("," + shopId + ",").Contains("," + o.serverpartshop_id + ","));
                    }
                    // count is the service total, not the length of the filtered list.
                    count = inforesult.data.count;
                    return inforesult.data.list;
                }
                count = inforesult.data.count;
                return inforesult.data.list;
            }
            catch (Exception ex)
            {
                // The log name starts with DateTime.Now.ToString(), so its text follows the
                // current culture.
                LogUtil.WriteLog(ex, "", DateTime.Now.ToString() + "_GetLORSALIATradeList");
                return new List<MobilePayData>();
            }
        }
        /// <summary>
        /// 查询银联单日交易流水
        /// </summary>
        /// <param name="statisticsResult"></param>
        /// <param name="starTime">开始日期</param>
        /// <param name="endTime">结束日期</param>
        /// <returns></returns>
        public static StatisticsData GetYLTradeList(StatisticsData statisticsResult, string starTime, string endTime, string busi_id, string key)
        {
            // Sends the same queryStatisticsOrder request and applies the same date grouping as
            // GetYLStatistics, so the result is day totals merged into statisticsResult, not
            // individual orders.
            var begintime = Convert.ToDateTime(starTime).ToString("yyyyMMddHHmmss");
            var endtime = Convert.ToDateTime(endTime).AddDays(1).ToString("yyyyMMddHHmmss");
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>();
            paramDic.Add("busi_id", busi_id);
            paramDic.Add("beginDate", begintime);
            paramDic.Add("endDate", endtime);
            var strParam = string.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }

            var url = AppSettings.url_yl;
            var mchKey = MD5Util.GetMD5(strParam + "&key=" + key).ToUpper();
            var mchRes = strParam + "&sign=" + mchKey;
            var _url = url + "/queryStatisticsOrder";
            //请求结果
            StatisticsResult inforesult = new StatisticsResult();
            try
            {
                inforesult = JsonConvert.DeserializeObject<StatisticsResult>(HttpUtil.HttpUrlPost(mchRes, _url, "application/x-www-form-urlencoded"));
            }
            catch
            {
            }
            // Merges only on SUCCESS with data: amounts divided by 100 and fees subtracted per
            // entry, grouped by date.
            if (inforesult.result != null && inforesult.result.return_code == "SUCCESS" && inforesult.data != null)
            {
                inforesult.data = inforesult.data.GroupBy(o => new { o.date })
                        .Select(o => new TradeStatisticsData
                        {
                            date = o.Key.date,
                            amount = o.Sum(x => x.amount / 100),
                            account_amount = o.Sum(x => x.amount / 100 - x.fee)

                        }).ToList();
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = inforesult.data;
                }
                else if (inforesult.data != null)
                {
                    statisticsResult.list = statisticsResult.list.Concat(inforesult.data).ToList();
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// 查询单日交易流水
        /// </summary>
        /// <param name="statisticsResult"></param>
        /// <param name="starTime">开始日期</param>
        /// <param name="endTime">结束日期</param>
        /// <returns></returns>
        public static StatisticsData GetJHTradeList(Transaction _Transaction, StatisticsData statisticsResult, string starTime, string endTime, string Serverpart_Code, string ShopCode)
        {
            // Same query and mapping as GetJHStatistics: one TradeStatisticsData per
            // T_CCBCDAILYCOLLECT row of the shop, appended to statisticsResult.
            var dt = new CCBCDAILYCOLLECT(_Transaction).ExecuteDataTable($@"
                SELECT * FROM HIGHWAY_SELLDATA.T_CCBCDAILYCOLLECT 
                WHERE SERVERPARTCODE || SHOPCODE IN ('{EscapeQuote(Serverpart_Code + ShopCode)}') AND 
                    STATISTICS_DATE >= TO_DATE('{EscapeQuote(starTime)}','YYYY/MM/DD') AND 
                    STATISTICS_DATE < TO_DATE('{EscapeQuote(endTime)}','YYYY/MM/DD') + 1");
            foreach (DataRow d in dt.Rows)
            {
                var model = new TradeStatisticsData();
                model.date = d["STATISTICS_DATE"].TryParseToDateTime().Value.ToString("yyyy-MM-dd");
                model.amount = d["TRADEAMOUNT"].TryParseToDecimal();
                model.fee = d["SERVICECHARGE"].TryParseToDecimal();
                model.account_amount = d["SETTLEMENTAMOUNT"].TryParseToDecimal();
                model.operators_name = "建行";
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = new List<TradeStatisticsData>() { model };
                }
                else
                {
                    statisticsResult.list.Add(model);
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// 查询单日交易流水
        /// </summary>
        /// <param name="statisticsResult"></param>
        /// <param name="starTime">开始日期</param>
        /// <param name="endTime">结束日期</param>
        /// <returns></returns>
        public static StatisticsData GetGHTradeList(Transaction _Transaction, StatisticsData statisticsResult, string starTime, string endTime, string Serverpart_Code, string ShopCode)
        {
            // As in GetGHStatistics, both bounds are normalised to yyyyMMdd before going into the
            // inclusive BETWEEN clause.
            starTime = DateTime.Parse(starTime).ToString("yyyyMMdd");
            endTime = DateTime.Parse(endTime).ToString("yyyyMMdd");
            var dt = new CONFIGURATION(_Transaction).ExecuteDataTable($@"
                SELECT * FROM HIGHWAY_SELLDATA.T_ICBCDAILYCOLLECT 
                WHERE SERVERPARTCODE || SHOPCODE IN ('{EscapeQuote(Serverpart_Code + ShopCode)}') AND 
                    STATISTICS_DATE BETWEEN {starTime} AND {endTime}");
            foreach (DataRow d in dt.Rows)
            {
                var model = new TradeStatisticsData();
                model.date = d["STATISTICS_DATE"].ToString();
                model.amount = d["TRADEAMOUNT"].TryParseToDecimal();
                model.fee = d["SERVICECHARGE"].TryParseToDecimal();
                model.account_amount = d["SETTLEMENTAMOUNT"].TryParseToDecimal();
                model.operators_name = "工行";
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = new List<TradeStatisticsData>() { model };
                }
                else
                {
                    statisticsResult.list.Add(model);
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// 查询华康订单列表
        /// </summary>
        /// <param name="busi_id">进件成功的商户编号</param>
        /// <param name="payConfig">应用配置</param>
        /// <param name="statisticsResult">统计数据</param>
        /// <param name="starTime">开始时间，例如：20200422165100</param>
        /// <param name="endTime">结束时间，与begin_time或当前时间差不大于90天.例如：20200422165100</param>
        /// <returns></returns>
        public static StatisticsData GetHKTradeList(string busi_id, UphicooConfig payConfig, StatisticsData statisticsResult, string starTime, string endTime)
        {
            //订单统计
            var begintime = Convert.ToDateTime(starTime).ToString("yyyyMMddHHmmss");
            // Unlike GetHKStatistics, the end bound is not clamped to the current day. 23:59:59 of
            // endTime's date is sent even when it lies in the future.
            var endtime = Convert.ToDateTime(endTime).AddDays(1).AddSeconds(-1).ToString("yyyyMMddHHmmss");
            System.Collections.Generic.Dictionary<string, string> paramDic = new System.Collections.Generic.Dictionary<string, string>
            {
                {"appid", payConfig.PlatformAPPID},
                {"timestamp", CommonHelper.ConvertDataTimeLong(DateTime.Now).ToString()},
                {"merchant_num", busi_id },
                {"begin_date", begintime},
                {"end_date", endtime },
                {"state", "1" }
            };
            paramDic.Add("sign", ApiParamSign(paramDic, payConfig.PlatformKey));
            var url = AppSettings.url_hksta;
            var _url = HttpUtil.HttpUrlPost(JsonConvert.SerializeObject(paramDic), url, "application/json");
            // Parsing and reshaping happen outside the try, so a non-JSON body or a reply without
            // data.list throws to the caller. Only the final deserialisation is guarded.
            var jo = JObject.Parse(_url);
            var result = new JObject();
            result.Add("return_code", jo["code"]);
            result.Add("return_msg", jo["message"]);
            jo.Add("result", result);
            jo["data"] = jo["data"]["list"];
            //请求结果
            StatisticsResult inforesult = new StatisticsResult();
            try
            {
                inforesult = JsonConvert.DeserializeObject<StatisticsResult>(JsonConvert.SerializeObject(jo));
            }
            catch (Exception)
            {

            }
            // Merges only on code "000000" with data, using the same per-date grouping as
            // GetHKStatistics.
            if (inforesult.result != null && inforesult.result.return_code == "000000" && inforesult.data != null)
            {
                inforesult.data = inforesult.data.GroupBy(o => new { o.date })
                        .Select(o => new TradeStatisticsData
                        {
                            date = o.Key.date,
                            amount = o.Sum(x => x.amount / 100),
                            account_amount = o.Sum(x => x.amount / 100 - x.fee)

                        }).ToList();
                if (statisticsResult.list == null)
                {
                    statisticsResult.list = inforesult.data;
                }
                else if (inforesult.data != null)
                {
                    statisticsResult.list = statisticsResult.list.Concat(inforesult.data).ToList();
                }
            }
            return statisticsResult;
        }

        /// <summary>
        /// 获取客无忧代金券列表
        /// </summary>
        /// <param name="beginDate">日志记录开始日期</param>
        /// <param name="endDate">日志记录结束日期</param>
        /// <param name="busi_id">商户号</param>
        /// <param name="nPage">页数</param>
        /// <returns></returns>
        public static List<MobilePayData> GetLorsaliaRoyalty(string beginDate, string endDate, string busi_id, int nPage, int nPageSize, string orderno, ref int count, string shopId, DataTable dtServerpartShop)
        {
            try
            {
                //订单统计
                List<MobilePayData> list_MobilePayData = new List<MobilePayData>();
                // Fetches one page of channel 1005 royalty records through GetLorsaliaRoyaltyList
                // and turns each into a MobilePayData with shop names and split amounts. A
                // non-SUCCESS code or a count of zero gives an empty list and count 0. Any
                // exception gives an empty list with count unchanged.
                LorsaliaRoyaltyResult LorsaliaRoyaltyResult = GetLorsaliaRoyaltyList(beginDate, endDate, busi_id, nPage, nPageSize);
                // A reply without result or data throws here, and the catch below returns an empty
                // list.
                if (LorsaliaRoyaltyResult.result.return_code == "SUCCESS" && LorsaliaRoyaltyResult.data.count != 0)
                {
                    LorsaliaRoyaltyResult.data.list.ForEach(o =>
                    {
                        // total_fee starts from the record's fee string and is overwritten with
                        // price further down. decimal.Parse throws on a missing or non-numeric
                        // string, and the outer catch then drops the whole page.
                        MobilePayData model = new MobilePayData
                        {
                            busi_id = busi_id,
                            operators = 1005,
                            begin_time = o.pay_date,
                            total_fee = decimal.Parse(o.fee),
                            out_trade_no = o.out_trade_no,
                        };

                        // Only 28- and 30-character numbers are matched to a shop; other lengths
                        // keep the shop fields at their defaults. Both cases compare the first 12
                        // characters with SERVERPART_CODE + SHOPCODE, a DataTable expression that
                        // concatenates the two string columns. For example, "123456" + "000789"
                        // matches the prefix "123456000789".
                        if (o.out_trade_no.Length == 28)
                        {
                            // The same Select runs twice, and the first row found supplies the
                            // serverpart name, SHOPNAME and shop id.
                            if (dtServerpartShop.Select($"SERVERPART_CODE + SHOPCODE = '{o.out_trade_no.Substring(0, 12)}'").Length > 0)
                            {
                                var dr = dtServerpartShop.Select($"SERVERPART_CODE + SHOPCODE = '{o.out_trade_no.Substring(0, 12)}'")[0];
                                model.serverpart_name = dr["SERVERPART_NAME"].ToString();
                                model.serverpartshop_name = dr["SHOPNAME"].ToString();
                                model.serverpartshop_id = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                            }
                            else
                            {
                                model.serverpartshop_name = "";
                                model.serverpartshop_id = 0;
                            }
                        }
                        //交易单号前十二位=服务区编码+场区编码+商铺编码 取前12位
                        else if (o.out_trade_no.Length == 30)
                        {
                            if (dtServerpartShop.Select($"SERVERPART_CODE + SHOPCODE = '{o.out_trade_no.Substring(0, 12)}'").Length > 0)
                            {
                                var dr = dtServerpartShop.Select($"SERVERPART_CODE + SHOPCODE = '{o.out_trade_no.Substring(0, 12)}'")[0];
                                model.serverpart_name = dr["SERVERPART_NAME"].ToString();
                                model.serverpartshop_name = dr["SHOPNAME"].ToString();
                                model.serverpartshop_id = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                            }
                            else
                            {
                                model.serverpartshop_name = "";
                                model.serverpartshop_id = 0;
                            }
                        }
                        // amount is price minus fee; for example, price "10.00" and fee "0.06"
                        // give 9.94. All three values are parsed with decimal.Parse under the
                        // current culture.
                        model.total_fee = decimal.Parse(o.price);
                        model.fee = decimal.Parse(o.fee);
                        model.amount = decimal.Parse(o.price) - decimal.Parse(o.fee);
                        model.Mch_Royalty_Price = o.mch_get;
                        // Both rates are divided by 10000 before the cast to decimal, so the
                        // division follows the type of the source field.
                        model.Mch_Royalty_Rate = (decimal)(o.mch_royalty_rate / 10000);
                        model.Royalty_Price = decimal.Parse(o.royalty_price);
                        model.Royalty_Rate = (decimal)(o.royalty_rate / 10000);

                        list_MobilePayData.Add(model);
                    });
                }

                // count is the length of the list actually returned. This differs from
                // GetLORSALIATradeList, which reports the service total.
                if (list_MobilePayData.Count > 0)
                {
                    List<MobilePayData> outputList = list_MobilePayData;
                    if (!string.IsNullOrEmpty(orderno))
                    {
                        // Containment runs the opposite way from GetLORSALIATradeList: a record is
                        // kept when its number contains orderno.
                        outputList = list_MobilePayData.FindAll(p => p.out_trade_no.Contains(orderno));
                    }
                    if (!string.IsNullOrEmpty(shopId) && shopId != "0")
                    {
                        outputList = list_MobilePayData.FindAll(p => p.serverpartshop_id.ToString() != "0");
                    }

                    count = outputList.Count;
                    return outputList;
                }
                count = list_MobilePayData.Count;
                return list_MobilePayData;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "", DateTime.Now.ToString() + "_GetLorsaliaRoyalty");
                return new List<MobilePayData>();
            }
        }

        /// <summary>
        /// 客无忧 - 查询代金券结算详情列表
        /// </summary>
        /// <param name="beginDate">日志记录开始日期</param>
        /// <param name="endDate">日志记录结束日期</param>
        /// <param name="BusinessCode">进件成功的商户编号</param>
        /// <param name="PageIndex">当页码</param>
        /// <param name="PageSize">每页数据条数</param>
        /// <returns></returns>
        public static LorsaliaRoyaltyResult GetLorsaliaRoyaltyList(string beginDate, string endDate, string BusinessCode = "", int PageIndex = 1, int PageSize = 50)
        {
            //订单统计
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
            {
                {"openid", "LORSALIA_OPENID_PLACEHOLDER"},
                {"bind_code",BusinessCode },
                {"nonce_str", "0"}
            };
            // Uses the same openid, nonce, time_stamp and fixed-key MD5 signing as the other
            // channel 1005 calls, adding page and page_size. The dates are sent as "begin,end"
            // exactly as given, without reformatting. The reply is deserialized as is, so a null
            // or malformed reply reaches the caller as null or as an exception.
            paramDic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());
            paramDic.Add("date", beginDate + "," + endDate);
            paramDic.Add("page", PageIndex.ToString());
            paramDic.Add("page_size", PageSize.ToString());
            var strParam = String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();

            var url = AppSettings.url_lorsalia;

            return JsonConvert.DeserializeObject<LorsaliaRoyaltyResult>(HttpUtil.HttpUrlPost(postData, url + "Royalty", "application/x-www-form-urlencoded"));

        }

        /// <summary>
        /// 客无忧 - 查询代金券结算详情列表（闭包）
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="beginDate">日志记录开始日期</param>
        /// <param name="endDate">日志记录结束日期</param>
        /// <param name="ShopId">商铺ID，可用','分割</param>
        /// <param name="BusinessCode">商户号</param>
        /// <returns></returns>

        public static List<LorsaliaRoyaltyResult.PayData> GetLorsaliaRoyaltyListForAll(Transaction transaction, string beginDate, string endDate, string ShopId, string BusinessCode)
        {
            // Gathers merchant numbers from two sources: BUSINESS_CODE of active merchants bound
            // to the given shop ids, and the explicit BusinessCode. It then pages through each
            // merchant in turn and returns all records ordered by pay_date, newest first. Distinct
            // removes numbers found in both sources, so each merchant is fetched once.
            List<string> BusinessCodes = new List<string>();
            if (!string.IsNullOrWhiteSpace(ShopId))
            {
                // Rows with serverpart codes 348888 and 899999 are left out, and only merchants
                // with BUSINESSMCH_STATE 1 count. ShopId goes through JoinNumbers, so it must be a
                // comma list of integers.
                string strSQLWhere = $@"SELECT 
                        B.PROVINCE_CODE,B.SERVERPART_ID,B.SERVERPART_CODE,B.SERVERPART_NAME,
                        B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_CODE,B.SERVERPARTSHOP_NAME ,B.BUSINESS_CODE
                    FROM 
                        COOP_MERCHANT.T_BUSINESSMCH A,
                        COOP_MERCHANT.T_BUSINESSSHOPCODE B 
                    WHERE 
                        A.SUBMERCHANT_CODE = B.MERCHANT_CODE AND 
                        B.SERVERPART_CODE NOT IN ('348888','899999') AND 
                        A.BUSINESSMCH_STATE = 1 AND B.SERVERPARTSHOP_ID in ({JoinNumbers(ShopId)})";
                DataTable dtMerchant = new BUSINESSSHOPCODE(transaction).ExecuteDataTable(strSQLWhere);
                // Field<string> needs BUSINESS_CODE to be a string column; any other column type
                // throws InvalidCastException.
                BusinessCodes.AddRange(dtMerchant.AsEnumerable().Select(s => s.Field<string>("BUSINESS_CODE")).ToList());
            }
            if (!string.IsNullOrWhiteSpace(BusinessCode))
            {
                BusinessCodes.Add(BusinessCode);
            }
            // SelectMany runs each merchant's pages one after another, so the call takes at least
            // one second per page per merchant.
            return BusinessCodes.Distinct().SelectMany(s => GetLorsaliaRoyaltyListForAll(beginDate, endDate, s)).OrderByDescending(s => s.pay_date).ToList(); 
        }

        public static List<LorsaliaRoyaltyResult.PayData> GetLorsaliaRoyaltyListForAll(string beginDate, string endDate, string BusinessCode = "")
        {
            // Requests pages of 50 from page 1 upward until a page returns fewer than 50 rows. For
            // example, 120 records take pages 1, 2 and 3 (50, 50, 20); an exact multiple of 50
            // costs one extra request that returns nothing. A null reply at any level counts as an
            // empty page and ends the loop. Every request, the last one included, is followed by a
            // one-second pause on the calling thread.
            int PageIndex = 1;
            int PageSize = 50;
            List<LorsaliaRoyaltyResult.PayData> List = new List<LorsaliaRoyaltyResult.PayData>();
            List<LorsaliaRoyaltyResult.PayData> Temp;
            do
            {
                // The null-conditional chain means a failed deserialisation or a reply without
                // data ends paging instead of throwing.
                Temp = GetLorsaliaRoyaltyList(beginDate, endDate, BusinessCode, PageIndex, PageSize)?.data?.list ?? new List<LorsaliaRoyaltyResult.PayData>();
                //闭包，数据添加
                List.AddRange(Temp);
                //睡眠1s
                System.Threading.Thread.Sleep(1000);
                //计数自动增加
                PageIndex++;

                //判断当前查询数据数量是否未满分页数，满足则执行分页查询，否则直接返回
            } while (Temp.Count == PageSize);
            return List;
        }

        /// <summary>
        /// 客无忧 - 设置分账点
        /// </summary>
        /// <param name="bind_code">分账人merch_id商户号</param>
        /// <param name="mch_id">分账人商户号</param>
        /// <param name="to_mch_id">分账对象商户号 服务区商户号</param>
        /// <param name="mch_type">商户类型 0 场区 1 客户</param>
        /// <param name="royalty_rate">分账点</param>
        /// <param name="resMsg">返回信息</param>
        /// <returns></returns>
        public static bool SetLorsaliaRoyaltyRate(string bind_code, string mch_id, string to_mch_id, string mch_type, int royalty_rate, ref string resMsg)
        {
            // Sends a royalty-rate setting and reports success only when the reply body is the
            // literal text true, in any letter case. Otherwise the body is parsed as JSON and
            // result.return_msg is copied into resMsg. A body that is neither, or that lacks that
            // path, throws to the caller. royalty_rate is sent as its plain integer text.
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
            {
                {"mch_id", mch_id},
                {"to_mch_id", to_mch_id},
                {"mch_type", mch_type},
                {"royalty_rate", royalty_rate.ToString()},
                {"bind_code",bind_code },
                {"nonce_str", "0"},
                {"openid", "LORSALIA_OPENID_PLACEHOLDER"}
            };
            paramDic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());

            var strParam = String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();

            //开始请求
            var url = AppSettings.url_lorsalia;
            string Result = HttpUtil.HttpUrlPost(postData, url + "setRoyaltyRate", "application/x-www-form-urlencoded");
            // Each raw reply is written to a daily log named after the method before it is
            // interpreted.
            HZQR.Common.LogUtil.WriteLog(null, "通道返回结果：" + Result, DateTime.Now.ToString("yyyyMMdd") + "_SetLorsaliaRoyaltyRate");
            if (Result.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // Reached only when the body is not "true"; JObject.Parse throws if it is not JSON.
            JObject jo = JObject.Parse(Result);
            resMsg = jo["result"]["return_msg"].ToString();
            return false;

        }

        /// <summary>
        /// 客无忧 - 查询分账点
        /// </summary>
        /// <param name="bind_code">分账人merch_id商户号</param>
        /// <param name="mch_id">分账人商户号</param>
        /// <param name="to_mch_id">分账对象商户号 服务区商户号</param>
        /// <param name="mch_type">商户类型 0 场区 1 客户</param>
        /// <returns></returns>
        public static string GetLorsaliaRoyaltyRate(string bind_code, string mch_id, string to_mch_id, string mch_type)
        {
            // The same signed request without royalty_rate, posted to getRoyaltyRate. The raw body
            // is logged and returned as is, so parsing is left to the caller.
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
            {
                {"mch_id", mch_id},
                {"to_mch_id", to_mch_id},
                {"mch_type", mch_type},
                {"bind_code",bind_code },
                {"nonce_str", "0"},
                {"openid", "LORSALIA_OPENID_PLACEHOLDER"}
            };
            paramDic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());

            var strParam = String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();

            //开始请求
            var url = AppSettings.url_lorsalia;
            string text = HttpUtil.HttpUrlPost(postData, url + "getRoyaltyRate", "application/x-www-form-urlencoded");
            HZQR.Common.LogUtil.WriteLog(null, "通道返回结果：" + text, DateTime.Now.ToString("yyyyMMdd") + "_GetLorsaliaRoyaltyRate");
            return text;
        }

        /// <summary>
        /// 客无忧代金券 - 服务区结算
        /// </summary>
        /// <param name="bind_code">分账人merch_id商户号</param>
        /// <param name="date">结算日期</param>
        /// <param name="resMsg">返回信息</param>
        /// <returns></returns>
        public static bool RoyaltyWithdraw(string bind_code, DateTime date, ref string resMsg)
        {
            // Requests settlement for one merchant and one day. date is sent as yyyy-MM-dd, and
            // the call goes to url_lorsalia_index rather than url_lorsalia.
            System.Collections.Generic.SortedDictionary<string, string> paramDic = new System.Collections.Generic.SortedDictionary<string, string>
            {
                {"openid", "LORSALIA_OPENID_PLACEHOLDER"},
                {"date", date.ToString("yyyy-MM-dd")},
                {"bind_code",bind_code },
                {"nonce_str", "0"}
            };
            paramDic.Add("time_stamp", Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString());

            var strParam = String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> p in paramDic)
            {
                strParam += (strParam == "" ? "" : "&") + p.Key + "=" + p.Value;
            }
            string postData = strParam + "&sign=" + MD5Util.GetMD5(strParam + "&key=LORSALIA_PAY_KEY_PLACEHOLDER").ToUpper();
            //开始请求

            string Result = HttpUtil.HttpUrlPost(postData, AppSettings.url_lorsalia_index + "royaltyWithdraw", "application/x-www-form-urlencoded");

            HZQR.Common.LogUtil.WriteLog(null, "通道返回结果：" + Result, DateTime.Now.ToString("yyyyMMdd") + "_RoyaltyWithdraw");
            // The reply must be JSON; JObject.Parse throws on anything else.
            JObject jo = JObject.Parse(Result);
            // errcode "0" means success, and resMsg takes result. Any other code puts errmsg into
            // resMsg and logs a second line with the merchant and date. A body without errcode
            // makes the indexer return null, so ToString throws.
            bool result = jo["errcode"].ToString() == "0";
            resMsg = result ? jo["result"].ToString() : jo["errmsg"].ToString();
            if (!result)
            {
                HZQR.Common.LogUtil.WriteLog(null, string.Format("{0}{1}接口请求校验失败：", bind_code, date) + Result,
                    DateTime.Now.ToString("yyyyMMdd") + "_RoyaltyWithdraw");
            }
            return result;

        }

        /// <summary>
        /// 查询扫呗与微诚达的分账记录
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="DataType">资料类型：分账报表、分账账单</param>
        /// <param name="ServerpartIds">服务区ID</param>
        /// <param name="ServerpartShopIds">多个商铺ID用逗号分隔</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="GroupByDaily">是否分日分账</param>
        /// <param name="CompareSplit">配套比对</param>
        /// <param name="KeyWord">查询服务区名称</param>
        /// <returns></returns>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetMobilePayRoyaltyList(Transaction transaction, int DataType, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate, bool GroupByDaily, bool CompareSplit, string KeyWord)
        {
            // Builds the royalty tree for a period from GetRoyaltyRecord. DataType 1 gives region
            // type → serverpart → short-name group → shop, plus a day level when GroupByDaily is
            // set. Serverparts without a region type are added at the top level after the typed
            // groups. DataType 2 gives serverpart → shop → day. Any other DataType, or no rows,
            // returns an empty list.
            List<NestingModel<MobilePayRoyaltyModel>> list = new List<NestingModel<MobilePayRoyaltyModel>>();
            // ProjectNum is passed by value into BindServerpartRoyaltyList, so numbering restarts
            // at 1 in every call. Each region type therefore numbers its serverparts 1, 2, … on
            // its own.
            int ProjectNum = 1;
            string strWhere = "";
            DataTable dt = GetRoyaltyRecord(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
            DataTable dtProject = null;
            DataTable dtRevenue = null;
            if (dt.Rows.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    // dtShop is the SERVERPARTSHOP table limited to the requested serverparts. The
                    // binding code uses it to drop zero-royalty groups whose shops are not in
                    // BUSINESS_STATE 1000.
                    strWhere = "WHERE SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
                }
                DataTable dtShop = new SERVERPARTSHOP(transaction).FillDataTable(strWhere);
                switch (DataType)
                {
                    #region 分账报表
                    case 1:
                        // Contract and revenue tables are loaded only for CompareSplit. When they
                        // stay null, no contract price, contract id or mobile-pay amount is filled
                        // into the tree.
                        if (CompareSplit)
                        {
                            dtProject = GetProjectSplitData(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
                            dtRevenue = GetRevenueSplit(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
                        }
                        // Takes the distinct region types, sorted by SPREGIONTYPE_INDEX and then
                        // by id. Rows with a null type are handled after this loop.
                        foreach (DataRow drShopSelect in dt.DefaultView.ToTable(true,
                            new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                        {
                            strWhere = "SPREGIONTYPE_ID = " + drShopSelect["SPREGIONTYPE_ID"]?.ToString();
                            // Region totals come from DataTable.Compute with the region filter.
                            // Compute evaluates over the whole table regardless of DefaultView, so
                            // these totals cover every row of that type.
                            NestingModel<MobilePayRoyaltyModel> dailyType = new NestingModel<MobilePayRoyaltyModel>()
                            {
                                node = new MobilePayRoyaltyModel()
                                {
                                    SPRegionType_ID = drShopSelect["SPREGIONTYPE_ID"].TryParseToInt(0),
                                    SPRegionType_Name = drShopSelect["SPREGIONTYPE_NAME"].ToString(),
                                    Ticket_Price = dt.Compute("sum(TICKET_PRICE)", strWhere).TryParseToDecimal(0),
                                    Account_Price = dt.Compute("sum(ACCOUNT_PRICE)", strWhere).TryParseToDecimal(0),
                                    Royalty_Price = dt.Compute("sum(ROYALTY_PRICE)", strWhere).TryParseToDecimal(0),
                                    SubRoyalty_Price = dt.Compute("sum(SUBROYALTY_PRICE)", strWhere).TryParseToDecimal(0),
                                    Ticket_Fee = dt.Compute("sum(TICKET_FEE)", strWhere).TryParseToDecimal(0),
                                    Show_Warning = false
                                },
                                children = new List<NestingModel<MobilePayRoyaltyModel>>()
                            };
                            // BindServerpartRoyaltyList reads rows through dt.DefaultView, so the
                            // filter must be set before the call. The method leaves the view
                            // filtered on the last serverpart it handled.
                            dt.DefaultView.RowFilter = strWhere;
                            BindServerpartRoyaltyList(ProjectNum, DataType, dt, GroupByDaily, dailyType.children, dtProject, dtRevenue, dtShop, KeyWord);
                            // Contract counts and amounts are summed from the serverpart children,
                            // because those values exist only after binding.
                            dailyType.node.Project_Count = dailyType.children.Sum(o => o.node.Project_Count);
                            dailyType.node.RoyaltyProject_Price = dailyType.children.Sum(o => o.node.RoyaltyProject_Price);
                            dailyType.node.Royalty_DiffPrice = dailyType.children.Sum(o => o.node.Royalty_DiffPrice);
                            dailyType.node.MobilePay_Price = dailyType.children.Sum(o => o.node.MobilePay_Price);
                            list.Add(dailyType);
                        }
                        // Untyped serverparts are bound straight into list, so they appear as
                        // top-level nodes at the same depth as region types.
                        if (dt.Select("SPREGIONTYPE_ID is null").Length > 0)
                        {
                            dt.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                            BindServerpartRoyaltyList(ProjectNum, DataType, dt, GroupByDaily, list, dtProject, dtRevenue, dtShop, KeyWord);
                        }
                        break;
                    #endregion 分账报表
                    #region 分账账单
                    case 2:

                        // DataType 2 binds every serverpart directly into list, without region
                        // grouping or contract comparison.
                        BindServerpartRoyaltyList(ProjectNum, DataType, dt, GroupByDaily, list, dtProject, dtRevenue, dtShop, KeyWord);

                        break;
                        #endregion 分账账单
                }
            }
            return list;
        }

        /// <summary>
        /// Flattens the daily region-type tree (DataType 1, with GroupByDaily and CompareSplit on)
        /// into one list of nodes. It collects every node four levels down (list → child1 → child2
        /// → child3 → child4), or the third-level node itself when that node has no children.
        /// Branches shorter than three levels contribute nothing.
        /// </summary>
        public static List<MobilePayRoyaltyModel> GetMobilePayRoyaltyDateList2(Transaction transaction, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate)
        {
            List<MobilePayRoyaltyModel> MobilePayRoyaltyDateList = new List<MobilePayRoyaltyModel>();
            // The empty KeyWord keeps every group, and CompareSplit true loads the contract and
            // revenue tables.
            List<NestingModel<MobilePayRoyaltyModel>> list = GetMobilePayRoyaltyList(transaction, 1, ServerpartIds, ServerpartShopIds, StartDate, EndDate, true, true, "");
            if (list == null || list.Count == 0)
            {
                return MobilePayRoyaltyDateList;
            }
            foreach (NestingModel<MobilePayRoyaltyModel> child1 in list)
            {
                if (child1 != null && child1.children != null && child1.children.Count > 0)
                {
                    foreach (NestingModel<MobilePayRoyaltyModel> child2 in child1.children)
                    {
                        if (child2 != null && child2.children != null && child2.children.Count > 0)
                        {
                            foreach (NestingModel<MobilePayRoyaltyModel> child3 in child2.children)
                            {
                                if (child3 != null && child3.children != null && child3.children.Count > 0)
                                {
                                    foreach (NestingModel<MobilePayRoyaltyModel> child4 in child3.children)
                                    {
                                        MobilePayRoyaltyDateList.Add(child4.node);
                                    }
                                }
                                else
                                {
                                    MobilePayRoyaltyDateList.Add(child3.node);
                                }
                            }
                        }
                    }
                }
            }
            return MobilePayRoyaltyDateList;
        }

        /// <summary>
        /// Builds a flat daily reconciliation list of BANKACCOUNTVERIFYModel instead of a tree. It
        /// always groups by day with contract and revenue data loaded, and walks the region types
        /// first and then the untyped rows. Each pass goes through BindServerpartRoyaltyDateList,
        /// which appends to the same list.
        /// </summary>
        public static List<BANKACCOUNTVERIFYModel> GetMobilePayRoyaltyDateList(Transaction transaction, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate)
        {
            List<BANKACCOUNTVERIFYModel> MobilePayRoyaltyDateList = new List<BANKACCOUNTVERIFYModel>();
            bool GroupByDaily = true;
            // Padding in GetRoyaltyRecord gives every bound shop one row per day of the range,
            // even on days without royalty.
            DataTable dtDaily = GetRoyaltyRecord(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
            if (dtDaily == null || dtDaily.Rows.Count == 0)
            {
                return MobilePayRoyaltyDateList;
            }
            int ProjectNum = 1;
            DataTable dtProject = GetProjectSplitData(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
            DataTable dtRevenue = GetRevenueSplit(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strWhere = "WHERE SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
            }
            // dtShop limits the shop table to the requested serverparts and is used only in the
            // inclusion test of BindShopRoyaltyDateList.
            DataTable dtShop = new SERVERPARTSHOP(transaction).FillDataTable(strWhere);
            DataTableHelper.TableToList<SERVERPARTSHOPModel>(dtShop);
            foreach (DataRow drShopSelect in dtDaily.DefaultView.ToTable(true,
                        new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
            {
                // paramModel carries the region fields down. BindServerpartRoyaltyDateList then
                // fills the serverpart fields into this same object for each serverpart.
                MobilePayRoyaltyModel paramModel = new MobilePayRoyaltyModel();
                int SPREGIONTYPE_ID = drShopSelect["SPREGIONTYPE_ID"].TryParseToInt(0);
                string SPREGIONTYPE_NAME = drShopSelect["SPREGIONTYPE_NAME"].ToString();
                paramModel.SPRegionType_ID = SPREGIONTYPE_ID;
                paramModel.SPRegionType_Name = SPREGIONTYPE_NAME;
                // The region filter must be on dtDaily.DefaultView before the bind call, which
                // then narrows it further per serverpart.
                dtDaily.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + SPREGIONTYPE_ID.ToString();
                MobilePayRoyaltyDateList = BindServerpartRoyaltyDateList(MobilePayRoyaltyDateList, ProjectNum, 1, dtDaily, GroupByDaily, dtProject, dtRevenue, dtShop, paramModel);
            }
            if (dtDaily.Select("SPREGIONTYPE_ID is null").Length > 0)
            {
                MobilePayRoyaltyModel paramModel = new MobilePayRoyaltyModel();
                dtDaily.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                // The untyped pass uses a fresh paramModel, so its rows carry no region id or
                // name.
                MobilePayRoyaltyDateList = BindServerpartRoyaltyDateList(MobilePayRoyaltyDateList, ProjectNum, 1, dtDaily, GroupByDaily, dtProject, dtRevenue, dtShop, paramModel);
            }
            return MobilePayRoyaltyDateList;
        }

        /// <summary>
        /// Walks the distinct serverparts of the current view, sorted by index and then code. For
        /// each one it narrows the view to that serverpart and lets BindShopRoyaltyDateList append
        /// its rows. modellist is created when null and returned, so callers can assign the result.
        /// </summary>
        public static List<BANKACCOUNTVERIFYModel> BindServerpartRoyaltyDateList(List<BANKACCOUNTVERIFYModel> modellist, int ProjectNum, int DataType, DataTable dtDailyRoyalty, bool GroupByDaily,
            DataTable dtProjectSplit, DataTable dtRevenueSplit, DataTable dtShop, MobilePayRoyaltyModel paramModel)
        {
            if (modellist == null)
            {
                modellist = new List<BANKACCOUNTVERIFYModel>();
            }
            // ToTable(true, …) takes the distinct serverpart columns from the filtered view, so
            // only serverparts left by the caller's filter are visited.
            foreach (DataRow drServerpartSelect in dtDailyRoyalty.DefaultView.ToTable(true,
                        new string[] { "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_INDEX", "SERVERPART_NAME", "SPREGIONTYPE_ID" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                string strWhere = "SERVERPART_ID = " + drServerpartSelect["SERVERPART_ID"]?.ToString();
                // Each field is overwritten only when its cell has text, so an empty cell keeps
                // the value already in paramModel.
                if (drServerpartSelect["SERVERPART_ID"].ToString() != "")
                {
                    paramModel.Serverpart_ID = drServerpartSelect["SERVERPART_ID"].TryParseToInt(0);
                }
                if (drServerpartSelect["SERVERPART_CODE"].ToString() != "")
                {
                    paramModel.Serverpart_Code = drServerpartSelect["SERVERPART_CODE"].ToString();
                }
                if (drServerpartSelect["SERVERPART_NAME"].ToString() != "")
                {
                    paramModel.Serverpart_Name = drServerpartSelect["SERVERPART_NAME"].ToString();
                }
                if (drServerpartSelect["SERVERPART_INDEX"].ToString() != "")
                {
                    paramModel.index = drServerpartSelect["SERVERPART_INDEX"].ToString();
                }
                dtDailyRoyalty.DefaultView.RowFilter = strWhere;
                BindShopRoyaltyDateList(dtDailyRoyalty, dtRevenueSplit, dtProjectSplit, modellist, dtShop, paramModel);
            }
            return modellist;
        }

        /// <summary>
        /// 将商铺分账记录绑定到账务核查数据源上
        /// </summary>
        /// <param name="dtDailyRoyalty">原始分账数据</param>
        /// <param name="dtRevenueSplit">营业数据</param>
        /// <param name="dtProjectSplit">原始拆分数据</param>
        /// <param name="MobilePayRoyaltyDateList">账务核查数据</param>
        /// <param name="dtShop">商铺数据</param>
        /// <param name="paramModel">过滤数据</param>
        public static void BindShopRoyaltyDateList(DataTable dtDailyRoyalty, DataTable dtRevenueSplit, DataTable dtProjectSplit,
            List<BANKACCOUNTVERIFYModel> MobilePayRoyaltyDateList, DataTable dtShop, MobilePayRoyaltyModel paramModel)
        {
            // Produces one BANKACCOUNTVERIFYModel per daily royalty row of each shop in the
            // current view, newest PAY_DATE first. paramModel.Serverpart_ID must have a value,
            // because .Value throws otherwise.
            foreach (DataRow drShopSelect in dtDailyRoyalty.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "SERVERPARTSHOP_CODE", "SERVERPARTSHOP_NAME" }).Rows)
            {
                int rSERVERPART_ID = paramModel.Serverpart_ID.Value;
                string strShopIndex = drShopSelect["SERVERPARTSHOP_ID"].ToString();
                string strWhereShop;
                // A row without a shop id is selected with "is null"; comparing with "=" would not
                // match DBNull.
                if (string.IsNullOrEmpty(strShopIndex))
                {
                    strWhereShop = "SERVERPARTSHOP_ID is null";
                }
                else
                {
                    strWhereShop = "SERVERPARTSHOP_ID = " + strShopIndex;
                }
                //当日分账数据循环
                foreach (DataRow drDailyRoyalty in dtDailyRoyalty.Select(strWhereShop, "PAY_DATE desc"))
                {
                    string strDDShopCode;
                    // Starts from the row's own amounts. The revenue, name and contract fields are
                    // filled in below.
                    BANKACCOUNTVERIFYModel modellist = new BANKACCOUNTVERIFYModel()
                    {
                        SPREGIONTYPE_ID = paramModel.SPRegionType_ID,
                        SPREGIONTYPE_NAME = paramModel.SPRegionType_Name,
                        SERVERPART_ID = paramModel.Serverpart_ID,
                        SERVERPART_CODE = paramModel.Serverpart_Code,
                        SERVERPART_NAME = paramModel.Serverpart_Name,
                        STATISTICS_DATE = drDailyRoyalty["PAY_DATE"].ToString(),
                        SERVERPARTSHOP_ID = drDailyRoyalty["SERVERPARTSHOP_ID"].TryParseToInt(0),
                        TICKET_PRICE = drDailyRoyalty["TICKET_PRICE"].TryParseToDecimal(),
                        ACCOUNT_PRICE = drDailyRoyalty["ACCOUNT_PRICE"].TryParseToDecimal(),
                        ROYALTY_PRICE = drDailyRoyalty["ROYALTY_PRICE"].TryParseToDecimal(),
                        SUBROYALTY_PRICE = drDailyRoyalty["SUBROYALTY_PRICE"].TryParseToDecimal(),
                        TICKET_FEE = drDailyRoyalty["TICKET_FEE"].TryParseToDecimal(),
                        SHOW_WARNING = 0,
                    };
                    //服务区营业流水数据
                    if (dtRevenueSplit != null && dtRevenueSplit.Select(strWhereShop).Length > 0)
                    {
                        // Select and Compute ignore DefaultView, so this sums MOBILEPAY_AMOUNT
                        // over every revenue row of the shop in the table, across all its dates,
                        // not just this row's PAY_DATE.
                        modellist.MOBILEPAY_PRICE = dtRevenueSplit.Compute("sum(MOBILEPAY_AMOUNT)", strWhereShop).TryParseToDecimal();
                    }
                    //支付数据合并处理
                    string strWhereName = "SERVERPART_ID = " + rSERVERPART_ID.ToString() + " AND " +
                        (drDailyRoyalty["SHOPSHORTNAME"].ToString() == "" ? "SHOPSHORTNAME is null" : "SHOPSHORTNAME = '" + drDailyRoyalty["SHOPSHORTNAME"].ToString() + "'");
                    // strWhereName, built just above, selects shops of the same serverpart with
                    // the same short name, or with no short name when the row's is empty. It is
                    // used only in the inclusion test.
                    string strSHOPNAME = drDailyRoyalty["SERVERPARTSHOP_NAME"].ToString();
                    strDDShopCode = drDailyRoyalty["SERVERPARTSHOP_CODE"].ToString();
                    modellist.SERVERPARTSHOP_CODE = strDDShopCode;
                    modellist.SERVERPARTSHOP_NAME = strSHOPNAME;
                    modellist.GENERALSHOP_NAME = drDailyRoyalty["SHOPSHORTNAME"].ToString();
                    //查找合同数据,商铺当天无合同绑定本地商铺数据
                    if (dtProjectSplit != null && dtProjectSplit.Select("SERVERPARTSHOP_ID like '%," + strShopIndex + ",%'").Length > 0)
                    {
                        // Contracts store shop ids as ",id1,id2,", so LIKE '%,34,%' finds shop 34
                        // in ",12,34," but not in ",134,". Current contracts come first, then
                        // those with the latest start date.
                        DataRow[] drProjectSelect = dtProjectSplit.Select("SERVERPARTSHOP_ID like '%," + strShopIndex + ",%'", "CURPROJECT desc,PROJECT_STARTDATE desc");
                        BANKACCOUNTVERIFYModel projectModel = new BANKACCOUNTVERIFYModel()
                        {
                            SPREGIONTYPE_ID = paramModel.SPRegionType_ID,
                            SPREGIONTYPE_NAME = paramModel.SPRegionType_Name,
                            SERVERPART_ID = paramModel.Serverpart_ID,
                            SERVERPART_CODE = paramModel.Serverpart_Code,
                            SERVERPART_NAME = paramModel.Serverpart_Name,
                            STATISTICS_DATE = modellist.STATISTICS_DATE,
                            SERVERPARTSHOP_ID = modellist.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_CODE = modellist.SERVERPARTSHOP_CODE,
                            SERVERPARTSHOP_NAME = modellist.SERVERPARTSHOP_NAME,
                            GENERALSHOP_NAME = modellist.GENERALSHOP_NAME,
                            TICKET_PRICE = modellist.TICKET_PRICE,
                            ACCOUNT_PRICE = modellist.ACCOUNT_PRICE,
                            ROYALTY_PRICE = modellist.ROYALTY_PRICE,
                            SUBROYALTY_PRICE = modellist.SUBROYALTY_PRICE,
                            TICKET_FEE = modellist.TICKET_FEE,
                            MOBILEPAY_PRICE = modellist.MOBILEPAY_PRICE,
                            SHOW_WARNING = 0
                        };
                        // Each pass overwrites the project id, merchant name and price on the same
                        // projectModel. The loop stops at the first current contract, so with a
                        // current contract on top only that one is used; when none is current, the
                        // last one in order remains.
                        foreach (DataRow drProjectSplit in drProjectSelect)
                        {
                            int BusinessProject_ID = drProjectSplit["BUSINESSPROJECT_ID"].TryParseToInt(0);
                            projectModel.BUSINESSPROJECT_ID = BusinessProject_ID;
                            if (drProjectSplit["MERCHANTS_NAME"].ToString() != "")
                            {
                                projectModel.BUSINESS_UNIT = drProjectSplit["MERCHANTS_NAME"].ToString();
                            }
                            // ROYALTYPROJECT_PRICE totals every split row of the contract in
                            // dtProjectSplit, whatever serverpart or date it was loaded for.
                            projectModel.ROYALTYPROJECT_PRICE = dtProjectSplit.Compute("sum(ROYALTY_PRICE)", "BUSINESSPROJECT_ID = " + BusinessProject_ID.ToString()).TryParseToDecimal();
                            if (projectModel.ROYALTYPROJECT_PRICE != 0)
                            {
                                projectModel.SHOW_WARNING = 0;
                            }
                            if (drProjectSplit["CURPROJECT"].ToString() == "1")
                            {
                                break;
                            }
                        }
                        //有商铺金额剔除可能有瑕疵的链接，合计时平台剔除可能有瑕疵的链接
                        if (dtShop == null || dtShop.Select(strWhereName + " and BUSINESS_STATE = 1000").Length != 0 || modellist.ROYALTY_PRICE.TryParseToDecimal() != 0 || modellist.ROYALTYPROJECT_PRICE.TryParseToDecimal() != 0)
                        {
                            // A row is kept when there is no shop table, when a shop with that
                            // serverpart and short name is in BUSINESS_STATE 1000, or when the row
                            // or its contract carries a non-zero royalty.
                            MobilePayRoyaltyDateList.Add(projectModel);
                        }
                    }
                    else
                    {
                        //有商铺金额剔除可能有瑕疵的链接，合计时平台剔除可能有瑕疵的链接
                        if (dtShop == null || dtShop.Select(strWhereName + " and BUSINESS_STATE = 1000").Length != 0 || modellist.ROYALTY_PRICE.TryParseToDecimal() != 0 || modellist.ROYALTYPROJECT_PRICE.TryParseToDecimal() != 0)
                        {
                            // Without a matching contract, the row itself is added under the same
                            // inclusion rule.
                            MobilePayRoyaltyDateList.Add(modellist);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将服务区分账记录绑定到树状数据源上
        /// </summary>
        /// <param name="ProjectNum">序号索引</param>
        /// <param name="DataType">资料类型：分账报表、分账账单</param>
        /// <param name="dtDailyRoyalty">原始分账数据</param>
        /// <param name="GroupByDaily">每日数据是否分日展示</param>
        /// <param name="MobilePayRoyaltyList">分账数据</param>
        /// <param name="dtProjectSplit">原始拆分数据</param>
        /// <param name="dtRevenueSplit">营业数据</param>
        /// <param name="dtShop">商铺数据</param>
        /// <param name="KeyWord">查询服务区名称</param>
        /// <returns></returns>
        public static void BindServerpartRoyaltyList(int ProjectNum, int DataType, DataTable dtDailyRoyalty, bool GroupByDaily,
            List<NestingModel<MobilePayRoyaltyModel>> MobilePayRoyaltyList, DataTable dtProjectSplit, DataTable dtRevenueSplit, DataTable dtShop, string KeyWord)
        {
            #region 对每日服务区分账记录循环
            // Appends one node per distinct serverpart of the current view, sorted by
            // SERVERPART_INDEX and then SERVERPART_CODE, but only when the node ends up with
            // children. It changes dtDailyRoyalty.DefaultView.RowFilter as it goes and does not
            // restore it, so callers set the filter again before each call.
            foreach (DataRow drServerpartSelect in dtDailyRoyalty.DefaultView.ToTable(true,
                        new string[] { "SERVERPART_ID", "SERVERPART_CODE", "SERVERPART_INDEX", "SERVERPART_NAME", "SPREGIONTYPE_ID" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                string strWhere = "SERVERPART_ID = " + drServerpartSelect["SERVERPART_ID"]?.ToString();
                // index is the serverpart's running number within this call, and it becomes the
                // prefix of its groups' indexes.
                NestingModel<MobilePayRoyaltyModel> dailyServerpart = new NestingModel<MobilePayRoyaltyModel>()
                {
                    node = new MobilePayRoyaltyModel()
                    {
                        index = ProjectNum.ToString(),
                        Serverpart_ID = drServerpartSelect["SERVERPART_ID"].TryParseToInt(0),
                        Serverpart_Code = drServerpartSelect["SERVERPART_CODE"].ToString(),
                        Serverpart_Name = drServerpartSelect["SERVERPART_NAME"].ToString(),
                        Show_Warning = false
                    },
                    children = new List<NestingModel<MobilePayRoyaltyModel>>()
                };
                // SPRegionType_ID stays unset for untyped serverparts.
                if (drServerpartSelect["SPREGIONTYPE_ID"].ToString() != "")
                {
                    dailyServerpart.node.SPRegionType_ID = drServerpartSelect["SPREGIONTYPE_ID"].TryParseToInt(0);
                }
                dtDailyRoyalty.DefaultView.RowFilter = strWhere;
                switch (DataType)
                {
                    #region 分账报表
                    case 1:
                        #region 递归绑定节点
                        int indexShop = 1;
                        #region 服务区下的商铺
                        // Groups the serverpart's rows by SHOPSHORTNAME, sorted by name. Rows
                        // without a short name form one group, whose filter uses "is null".
                        foreach (DataRow drShopSelect in dtDailyRoyalty.DefaultView.ToTable(true,
                            new string[] { "SHOPSHORTNAME" }).Select("", "SHOPSHORTNAME"))
                        {
                            // The short name is placed inside single quotes in the expression as
                            // is.
                            strWhere = "SERVERPART_ID = " + drServerpartSelect["SERVERPART_ID"]?.ToString() + " and " +
                                (drShopSelect[0].ToString() == "" ? "SHOPSHORTNAME is null" : "SHOPSHORTNAME = '" + drShopSelect[0]?.ToString() + "'");
                            // Business_Unit starts as the largest BUSINESS_UNIT in the group and
                            // may be replaced by a contract's merchant name below. index reads,
                            // for example, "2.3" for the third kept group of serverpart 2.
                            NestingModel<MobilePayRoyaltyModel> dailyShop = new NestingModel<MobilePayRoyaltyModel>()
                            {
                                node = new MobilePayRoyaltyModel()
                                {
                                    index = ProjectNum.ToString() + "." + indexShop.ToString(),
                                    Business_Unit = dtDailyRoyalty.Compute("max(BUSINESS_UNIT)", strWhere).ToString(),
                                    SPRegionType_ID = dailyServerpart.node.SPRegionType_ID,
                                    Serverpart_ID = dailyServerpart.node.Serverpart_ID,
                                    ServerpartShop_Name = drShopSelect["SHOPSHORTNAME"].ToString()
                                },
                                children = new List<NestingModel<MobilePayRoyaltyModel>>()
                            };
                            #region 合同拆分
                            // Searches contracts for each shop id of the group, in ascending id
                            // order. The node keeps the last contract seen, and both loops stop
                            // once a current contract (CURPROJECT 1) is reached.
                            if (dtProjectSplit != null && dtProjectSplit.Rows.Count > 0)
                            {
                                bool leaveShopEach = false;
                                // Select(strWhere) works on the whole table rather than the view,
                                // so the group's shop ids come from every row matching the
                                // serverpart and short name.
                                foreach (DataRow drShopEach in dtDailyRoyalty.Select(strWhere).CopyToDataTable().DefaultView.ToTable(true,
                                     new string[] { "SERVERPARTSHOP_ID" }).Select("", "SERVERPARTSHOP_ID"))
                                {
                                    DataRow[] drProjectSelect = dtProjectSplit.Select("SERVERPARTSHOP_ID like '%," + drShopEach[0]?.ToString() + ",%'", "CURPROJECT desc,PROJECT_STARTDATE desc");
                                    for (int i = 0; i < drProjectSelect.Length; i++)
                                    {
                                        var drProject = drProjectSelect[i];
                                        dailyShop.node.BusinessProject_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(0);
                                        if (drProject["MERCHANTS_NAME"].ToString() != "")
                                        {
                                            dailyShop.node.Business_Unit = drProject["MERCHANTS_NAME"].ToString();
                                        }
                                        // If a sibling group already added under this serverpart
                                        // uses the same contract, this group's contract price is
                                        // set to 0. A contract spanning several short names is
                                        // then counted once in the serverpart total.
                                        if (dailyServerpart.children.Exists(o => o.node.BusinessProject_ID == drProject["BUSINESSPROJECT_ID"].TryParseToInt(0)))
                                        {
                                            dailyShop.node.RoyaltyProject_Price = 0;
                                            dailyShop.node.Show_Warning = false;
                                        }
                                        else
                                        {
                                            // Otherwise the contract price is the sum of
                                            // ROYALTY_PRICE over all of the contract's split rows
                                            // in dtProjectSplit.
                                            dailyShop.node.RoyaltyProject_Price = dtProjectSplit.Compute("sum(ROYALTY_PRICE)", "BUSINESSPROJECT_ID = " + dailyShop.node.BusinessProject_ID.ToString()).TryParseToDecimal();
                                            if (dailyShop.node.RoyaltyProject_Price != 0)
                                            {
                                                dailyShop.node.Show_Warning = false;
                                            }
                                        }
                                        dailyShop.node.Royalty_DiffPrice = dailyShop.node.Royalty_Price - dailyShop.node.RoyaltyProject_Price;
                                        if (drProject["CURPROJECT"].ToString() == "1")
                                        {
                                            leaveShopEach = true;
                                            break;
                                        }
                                    }
                                    if (leaveShopEach)
                                    {
                                        break;
                                    }
                                }
                            }
                            #endregion 合同拆分
                            // KeyWord filters groups by the text of Business_Unit; an empty
                            // KeyWord keeps every group.
                            if (string.IsNullOrWhiteSpace(KeyWord) || dailyShop.node.Business_Unit.Contains(KeyWord))
                            {
                                if (dailyShop.node.BusinessProject_ID == null)
                                {
                                    dailyShop.node.Royalty_DiffPrice = dailyShop.node.Royalty_Price;
                                }
                                // The view is narrowed to the group before BindShopRoyaltyList,
                                // which creates one child per distinct shop of the group.
                                dtDailyRoyalty.DefaultView.RowFilter = strWhere;
                                BindShopRoyaltyList(dtDailyRoyalty, dtRevenueSplit, GroupByDaily, dailyShop);
                                dailyShop.node.Ticket_Price = dailyShop.children.Sum(o => o.node.Ticket_Price).TryParseToDecimal(0);
                                dailyShop.node.Account_Price = dailyShop.children.Sum(o => o.node.Account_Price).TryParseToDecimal(0);
                                dailyShop.node.Royalty_Price = dailyShop.children.Sum(o => o.node.Royalty_Price).TryParseToDecimal(0);
                                dailyShop.node.SubRoyalty_Price = dailyShop.children.Sum(o => o.node.SubRoyalty_Price).TryParseToDecimal(0);
                                dailyShop.node.Ticket_Fee = dailyShop.children.Sum(o => o.node.Ticket_Fee).TryParseToDecimal(0);
                                // Group totals are summed from the shop children, and the
                                // difference is recomputed with nulls treated as 0. For example,
                                // royalty 120.50 against a contract price of 100.00 gives 20.50.
                                dailyShop.node.Royalty_DiffPrice = dailyShop.node.Royalty_Price.GetValueOrDefault() - dailyShop.node.RoyaltyProject_Price.GetValueOrDefault();
                                dailyShop.node.MobilePay_Price = dailyShop.children.Sum(o => o.node.MobilePay_Price);
                                // Empty groups are never added. A group whose shops exist in
                                // dtShop, none of them in BUSINESS_STATE 1000, is also skipped
                                // when both its royalty and contract price are 0. In that case
                                // continue moves to the next group without advancing indexShop.
                                if (dailyShop.children.Any())
                                {
                                    //商铺金额为0不汇入账务核对
                                    if (dtShop != null && dtShop.Select(strWhere).Length > 0 && dtShop.Select(strWhere + " and BUSINESS_STATE = 1000").Length == 0)
                                    {
                                        if (dailyShop.node.Royalty_Price == 0 && dailyShop.node.RoyaltyProject_Price == 0)
                                        {
                                            continue;
                                        }
                                    }
                                    dailyServerpart.children.Add(dailyShop);
                                    indexShop++;
                                }
                            }
                        }
                        #endregion 服务区下的商铺
                            #endregion 递归绑定节点
                        // Serverpart totals come from the kept groups only. Project_Count counts
                        // the groups that carry a contract id.
                        dailyServerpart.node.Ticket_Price = dailyServerpart.children.Sum(o => o.node.Ticket_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Account_Price = dailyServerpart.children.Sum(o => o.node.Account_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Royalty_Price = dailyServerpart.children.Sum(o => o.node.Royalty_Price).TryParseToDecimal(0);
                        dailyServerpart.node.SubRoyalty_Price = dailyServerpart.children.Sum(o => o.node.SubRoyalty_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Ticket_Fee = dailyServerpart.children.Sum(o => o.node.Ticket_Fee).TryParseToDecimal(0);
                        dailyServerpart.node.Project_Count = dailyServerpart.children.Count(o => o.node.BusinessProject_ID != null);
                        dailyServerpart.node.RoyaltyProject_Price = dailyServerpart.children.Sum(o => o.node.RoyaltyProject_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Royalty_DiffPrice = dailyServerpart.node.Royalty_Price - dailyServerpart.node.RoyaltyProject_Price;
                        dailyServerpart.node.MobilePay_Price = dailyServerpart.children.Sum(o => o.node.MobilePay_Price);
                        break;
                    #endregion 分账报表
                    #region 分账账单
                    case 2:

                            // DataType 2 puts shop nodes directly under the serverpart, with no
                            // short-name grouping or contract lookup. Contract figures therefore
                            // stay unset, and Project_Count is 0.
                            BindShopRoyaltyList(dtDailyRoyalty, dtRevenueSplit, GroupByDaily, dailyServerpart);
                        dailyServerpart.node.Ticket_Price = dailyServerpart.children.Sum(o => o.node.Ticket_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Account_Price = dailyServerpart.children.Sum(o => o.node.Account_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Royalty_Price = dailyServerpart.children.Sum(o => o.node.Royalty_Price).TryParseToDecimal(0);
                        dailyServerpart.node.SubRoyalty_Price = dailyServerpart.children.Sum(o => o.node.SubRoyalty_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Ticket_Fee = dailyServerpart.children.Sum(o => o.node.Ticket_Fee).TryParseToDecimal(0);
                        dailyServerpart.node.Project_Count = dailyServerpart.children.Count(o => o.node.BusinessProject_ID != null);
                        dailyServerpart.node.RoyaltyProject_Price = dailyServerpart.children.Sum(o => o.node.RoyaltyProject_Price).TryParseToDecimal(0);
                        dailyServerpart.node.Royalty_DiffPrice = dailyServerpart.node.Royalty_Price - dailyServerpart.node.RoyaltyProject_Price;
                        dailyServerpart.node.MobilePay_Price = dailyServerpart.children.Sum(o => o.node.MobilePay_Price);
                        break;
                        #endregion 分账账单
                }
                // ProjectNum grows only for serverparts that are added, so numbering has no gaps
                // within one call.
                if (dailyServerpart.children.Any())
                {
                    MobilePayRoyaltyList.Add(dailyServerpart);
                    ProjectNum++;
                }
            }
            #endregion 对每日服务区分账记录循环
        }

        /// <summary>
        /// 将商铺分账记录绑定到树状数据源上
        /// </summary>
        /// <param name="dtDailyRoyalty">原始分账数据</param>
        /// <param name="dtRevenueSplit">营业数据</param>
        /// <param name="GroupByDaily">是否分日展示</param>
        /// <param name="MobilePayRoyaltyList">分账数据</param>
        public static void BindShopRoyaltyList(DataTable dtDailyRoyalty, DataTable dtRevenueSplit, bool GroupByDaily,
            NestingModel<MobilePayRoyaltyModel> MobilePayRoyaltyList)
        {
            string strWhere;
            // Adds one child per distinct shop in the current view to MobilePayRoyaltyList. Each
            // child holds totals over that shop and, when GroupByDaily is set, one grandchild per
            // row of the shop, newest PAY_DATE first.
            foreach (DataRow drShopSelect in dtDailyRoyalty.DefaultView.ToTable(true,
                        new string[] { "SERVERPARTSHOP_ID", "SERVERPARTSHOP_CODE", "SERVERPARTSHOP_NAME" }).Rows)
            {
                //商铺分账记录
                strWhere = drShopSelect["SERVERPARTSHOP_ID"].ToString() == "" ? "SERVERPARTSHOP_ID is null" : "SERVERPARTSHOP_ID = " + drShopSelect["SERVERPARTSHOP_ID"]?.ToString();
                // The sums use DataTable.Compute, which applies strWhere to every row of the
                // table, not to the view. A null shop id uses "SERVERPARTSHOP_ID is null".
                NestingModel<MobilePayRoyaltyModel> dailyShop = new NestingModel<MobilePayRoyaltyModel>()
                {
                    node = new MobilePayRoyaltyModel()
                    {
                        ServerpartShop_ID = drShopSelect["SERVERPARTSHOP_ID"].TryParseToInt(0),
                        ServerpartShop_Code = drShopSelect["SERVERPARTSHOP_CODE"].ToString(),
                        ServerpartShop_Name = drShopSelect["SERVERPARTSHOP_NAME"].ToString(),
                        Ticket_Price = dtDailyRoyalty.Compute("sum(TICKET_PRICE)", strWhere).TryParseToDecimal(0),
                        Account_Price = dtDailyRoyalty.Compute("sum(ACCOUNT_PRICE)", strWhere).TryParseToDecimal(0),
                        Royalty_Price = dtDailyRoyalty.Compute("sum(ROYALTY_PRICE)", strWhere).TryParseToDecimal(0),
                        SubRoyalty_Price = dtDailyRoyalty.Compute("sum(SUBROYALTY_PRICE)", strWhere).TryParseToDecimal(0),
                        Ticket_Fee = dtDailyRoyalty.Compute("sum(TICKET_FEE)", strWhere).TryParseToDecimal(0),
                        Show_Warning = false
                    }
                };
                // The mobile-pay amount is summed over every revenue row of the shop in
                // dtRevenueSplit; with no such rows it stays unset.
                if (dtRevenueSplit != null && dtRevenueSplit.Select(strWhere).Length > 0)
                {
                    dailyShop.node.MobilePay_Price = dtRevenueSplit.Compute("sum(MOBILEPAY_AMOUNT)", strWhere).TryParseToDecimal(0);
                }
                // Without GroupByDaily, children stays null on shop nodes.
                if (GroupByDaily)
                {
                    dailyShop.children = new List<NestingModel<MobilePayRoyaltyModel>>();
                    foreach (DataRow drDailyRoyalty in dtDailyRoyalty.Select(strWhere, "PAY_DATE desc"))
                    {
                        NestingModel<MobilePayRoyaltyModel> dailyDaily = new NestingModel<MobilePayRoyaltyModel>()
                        {
                            node = new MobilePayRoyaltyModel()
                            {
                                Statistics_Date = HZQR.Common.Common.Common.TranslateDateTime(drDailyRoyalty["PAY_DATE"].ToString()),
                                ServerpartShop_ID = drDailyRoyalty["SERVERPARTSHOP_ID"].TryParseToInt(0),
                                Ticket_Price = drDailyRoyalty["TICKET_PRICE"].TryParseToDecimal(0),
                                Account_Price = drDailyRoyalty["ACCOUNT_PRICE"].TryParseToDecimal(0),
                                Royalty_Price = drDailyRoyalty["ROYALTY_PRICE"].TryParseToDecimal(0),
                                SubRoyalty_Price = drDailyRoyalty["SUBROYALTY_PRICE"].TryParseToDecimal(0),
                                Ticket_Fee = drDailyRoyalty["TICKET_FEE"].TryParseToDecimal(0),
                                Show_Warning = false
                            }
                        };
                        // The date is copied into ServerpartShop_Name, so a day row shows its date
                        // in the name column.
                        dailyDaily.node.ServerpartShop_Name = dailyDaily.node.Statistics_Date;
                        dailyShop.children.Add(dailyDaily);
                    }
                }
                MobilePayRoyaltyList.children.Add(dailyShop);
            }
        }

        /// <summary>
        /// Returns royalty totals from T_MOBILEPAYSHARE (state 1) per shop, and per day when
        /// GroupByDaily is set. Every merchant-bound shop without data is padded with zero rows,
        /// and serverpart, region type and shop names are added. The extra columns exist only when
        /// the table has rows, so callers check Rows.Count before reading them.
        /// </summary>
        public static DataTable GetRoyaltyRecord(Transaction transaction, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate, bool GroupByDaily)
        {
            string strSQLWhere;
            string strWhere = "";
            string strS = "";
            // strWhere filters the share table without aliases. strS carries the alias prefixes
            // used by the shop code and name queries. Both go through JoinNumbers.
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strWhere += " AND SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
                strS += " AND A.SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                strWhere += " AND SERVERPARTSHOP_ID IN (" + JoinNumbers(ServerpartShopIds) + ")";
                strS += " AND B.SERVERPARTSHOP_ID IN (" + JoinNumbers(ServerpartShopIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // STATISTICS_DATE is compared with eight-digit yyyyMMdd numbers, inclusive at both
                // ends, so only the date part of StartDate and EndDate counts.
                strWhere += $" AND STATISTICS_DATE >= {DateTime.Parse(StartDate):yyyyMMdd}";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {

                strWhere += $" AND STATISTICS_DATE <= {DateTime.Parse(EndDate):yyyyMMdd}";
            }
            //分日分账
            if (GroupByDaily)
            {
                // ACCOUNT_PRICE is derived as summed ticket price minus summed ticket fee. The
                // date is renamed PAY_DATE, which is the name every binding method filters and
                // sorts on.
                strSQLWhere = $@"SELECT 
                        PROVINCE_CODE,SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SERVERPARTSHOP_CODE,
                        STATISTICS_DATE AS PAY_DATE,SUM(TICKET_PRICE) AS TICKET_PRICE,
                        SUM(TICKET_FEE) AS TICKET_FEE,SUM(TICKET_PRICE) - SUM(TICKET_FEE) AS ACCOUNT_PRICE,
                        SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,SUM(SUBROYALTY_PRICE) AS SUBROYALTY_PRICE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE A 
                    WHERE 
                        MOBILEPAYSHARE_STATE = 1{strWhere} 
                    GROUP BY 
                        PROVINCE_CODE,SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SERVERPARTSHOP_CODE,STATISTICS_DATE";
            }
            else
            {
                strSQLWhere = $@"SELECT 
                        PROVINCE_CODE,SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SERVERPARTSHOP_CODE,
                        SUM(TICKET_PRICE) AS TICKET_PRICE,SUM(TICKET_FEE) AS TICKET_FEE,
                        SUM(TICKET_PRICE) - SUM(TICKET_FEE) AS ACCOUNT_PRICE,
                        SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,SUM(SUBROYALTY_PRICE) AS SUBROYALTY_PRICE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE A 
                    WHERE 
                        MOBILEPAYSHARE_STATE = 1{strWhere} 
                    GROUP BY 
                        PROVINCE_CODE,SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SERVERPARTSHOP_CODE";
            }

            // The non-daily query has no PAY_DATE column, so the daily padding below applies only
            // to the daily form.
            DataTable dtDaily = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);

            //服务区及商铺编码数据补全
            strSQLWhere = $@"SELECT 
                    PROVINCE_CODE,SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SERVERPARTSHOP_CODE 
                FROM 
                    COOP_MERCHANT.T_BUSINESSSHOPCODE A 
                WHERE 
                    EXISTS (SELECT 1 FROM COOP_MERCHANT.T_BUSINESSMCH B 
                        WHERE B.SUBMERCHANT_CODE = A.MERCHANT_CODE){strS.Replace("B.SERVERPARTSHOP_ID", "A.SERVERPARTSHOP_ID")}";
            // Lists merchant-bound shops that have a T_BUSINESSMCH row. The B. prefix in strS is
            // switched to A., because this query has only alias A on the shop code table.
            DataTable dt = new BUSINESSSHOPCODE(transaction).ExecuteDataTable(strSQLWhere);
            foreach (DataRow drServerpartShop in dt.Rows)
            {
                if (GroupByDaily)
                {
                    // For each bound shop and each date from StartDate to EndDate inclusive, a
                    // zero row is added when no row exists for that serverpart code, shop code and
                    // date. For example, a three-day range where a shop has data on one day gets
                    // two zero rows. Both dates must parse here, since DateTime.Parse throws on
                    // empty or null input.
                    for (DateTime date = DateTime.Parse(StartDate); date <= DateTime.Parse(EndDate); date = date.AddDays(1))
                    {
                        if (dtDaily.Select("SERVERPART_CODE = '" + drServerpartShop["SERVERPART_CODE"]?.ToString() + "' and SERVERPARTSHOP_CODE = '" + drServerpartShop["SERVERPARTSHOP_CODE"]?.ToString() + "' and PAY_DATE = " + date.ToString("yyyyMMdd")).Length == 0)
                        {
                            DataRow drEach = dtDaily.NewRow();
                            drEach["PAY_DATE"] = date.ToString("yyyyMMdd");
                            drEach["PROVINCE_CODE"] = drServerpartShop["PROVINCE_CODE"];
                            drEach["SERVERPART_ID"] = drServerpartShop["SERVERPART_ID"];
                            drEach["SERVERPART_CODE"] = drServerpartShop["SERVERPART_CODE"];
                            drEach["SERVERPARTSHOP_ID"] = drServerpartShop["SERVERPARTSHOP_ID"];
                            drEach["SERVERPARTSHOP_CODE"] = drServerpartShop["SERVERPARTSHOP_CODE"];
                            drEach["TICKET_PRICE"] = 0;
                            drEach["TICKET_FEE"] = 0;
                            drEach["ACCOUNT_PRICE"] = 0;
                            drEach["ROYALTY_PRICE"] = 0;
                            drEach["SUBROYALTY_PRICE"] = 0;
                            dtDaily.Rows.Add(drEach);
                        }
                    }
                }
                else
                {
                    // Without daily grouping, one zero row is added for each bound shop that has
                    // no row at all.
                    if (dtDaily.Select("SERVERPART_CODE = '" + drServerpartShop["SERVERPART_CODE"]?.ToString() + "' and SERVERPARTSHOP_CODE = '" + drServerpartShop["SERVERPARTSHOP_CODE"]?.ToString() + "'").Length == 0)
                    {
                        DataRow drEach = dtDaily.NewRow();
                        drEach["PROVINCE_CODE"] = drServerpartShop["PROVINCE_CODE"];
                        drEach["SERVERPART_ID"] = drServerpartShop["SERVERPART_ID"];
                        drEach["SERVERPART_CODE"] = drServerpartShop["SERVERPART_CODE"];
                        drEach["SERVERPARTSHOP_ID"] = drServerpartShop["SERVERPARTSHOP_ID"];
                        drEach["SERVERPARTSHOP_CODE"] = drServerpartShop["SERVERPARTSHOP_CODE"];
                        drEach["TICKET_PRICE"] = 0;
                        drEach["TICKET_FEE"] = 0;
                        drEach["ACCOUNT_PRICE"] = 0;
                        drEach["ROYALTY_PRICE"] = 0;
                        drEach["SUBROYALTY_PRICE"] = 0;
                        dtDaily.Rows.Add(drEach);
                    }
                }
            }
            //其他数据补全
            if (dtDaily.Rows.Count > 0)
            {
                // These columns are filled from T_SERVERPART and T_SERVERPARTSHOP below. The index
                // and region id columns are decimal, so DataTable sorting and comparison treat
                // them as numbers.
                dtDaily.Columns.Add("SERVERPART_NAME", typeof(string));
                dtDaily.Columns.Add("SERVERPART_INDEX", typeof(decimal));

                dtDaily.Columns.Add("SPREGIONTYPE_NAME", typeof(string));
                dtDaily.Columns.Add("SPREGIONTYPE_INDEX", typeof(decimal));
                dtDaily.Columns.Add("SPREGIONTYPE_ID", typeof(decimal));

                dtDaily.Columns.Add("BUSINESS_UNIT", typeof(string));
                dtDaily.Columns.Add("SERVERPARTSHOP_NAME", typeof(string));
                dtDaily.Columns.Add("SHOPTRADE", typeof(string));
                dtDaily.Columns.Add("SHOPSHORTNAME", typeof(string));
                dtDaily.Columns.Add("SHOPREGION", typeof(decimal));

                strSQLWhere = $@"SELECT 
                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_INDEX,A.SPREGIONTYPE_NAME,
                        A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_INDEX,B.SELLER_NAME,
                        B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPNAME,B.SHOPSHORTNAME,B.SHOPREGION 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID{strS}";
                // strS is used unchanged here because this join's aliases, A for serverparts and B
                // for shops, match its prefixes.
                DataTable dtServerpart = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);
                foreach (DataRow drDaily in dtDaily.Rows)
                {
                    // Rows with no shop id, or whose shop id is not in the join result, keep these
                    // columns null. A null SPREGIONTYPE_ID places the row in the untyped branch of
                    // the reports.
                    if (drDaily["SERVERPARTSHOP_ID"].ToString() != "")
                    {
                        if (dtServerpart.Select("SERVERPARTSHOP_ID = " + drDaily["SERVERPARTSHOP_ID"]?.ToString()).Length > 0)
                        {
                            DataRow drServerpartSelect = dtServerpart.Select("SERVERPARTSHOP_ID = " + drDaily["SERVERPARTSHOP_ID"]?.ToString())[0];
                            drDaily["SERVERPART_NAME"] = drServerpartSelect["SERVERPART_NAME"];
                            drDaily["SERVERPART_INDEX"] = drServerpartSelect["SERVERPART_INDEX"];
                            // Region fields are copied only when present, so the target stays
                            // DBNull rather than an empty string and the "is null" filters keep
                            // working.
                            if (drServerpartSelect["SPREGIONTYPE_ID"].ToString() != "")
                            {
                                drDaily["SPREGIONTYPE_ID"] = drServerpartSelect["SPREGIONTYPE_ID"];
                            }
                            if (drServerpartSelect["SPREGIONTYPE_INDEX"].ToString() != "")
                            {
                                drDaily["SPREGIONTYPE_INDEX"] = drServerpartSelect["SPREGIONTYPE_INDEX"];
                            }
                            if (drServerpartSelect["SPREGIONTYPE_NAME"].ToString() != "")
                            {
                                drDaily["SPREGIONTYPE_NAME"] = drServerpartSelect["SPREGIONTYPE_NAME"].ToString();
                            }
                            // BUSINESS_UNIT gets the shop's SELLER_NAME, and SERVERPARTSHOP_NAME
                            // gets SHOPNAME.
                            drDaily["BUSINESS_UNIT"] = drServerpartSelect["SELLER_NAME"];
                            drDaily["SERVERPARTSHOP_NAME"] = drServerpartSelect["SHOPNAME"];
                            drDaily["SHOPTRADE"] = drServerpartSelect["SHOPTRADE"];
                            drDaily["SHOPSHORTNAME"] = drServerpartSelect["SHOPSHORTNAME"];
                            drDaily["SHOPREGION"] = drServerpartSelect["SHOPREGION"];
                        }
                    }
                }
            }
            return dtDaily;
        }

        /// <summary>
        /// Returns contract royalty splits per serverpart and contract, plus every valid contract
        /// without qualifying split rows at zero amounts. Each row carries a CURPROJECT flag used
        /// to pick the current contract. SERVERPARTSHOP_ID is returned wrapped in commas for the
        /// LIKE lookups in the binding methods.
        /// </summary>
        public static DataTable GetProjectSplitData(Transaction transaction, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate, bool GroupByDaily)
        {
            string strWhere = "";
            string strSQLWhere;
            string strWhere1 = "";
            string strWhere2 = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strWhere += " AND A.SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += $" AND A.STATISTICS_DATE >= {DateTime.Parse(StartDate):yyyyMMdd}";
                strWhere1 = $"A.STATISTICS_DATE >= {DateTime.Parse(StartDate):yyyyMMdd}";
                // strWhere2 tests whether the contract period overlaps the range: it must end on
                // or after StartDate and start on or before EndDate. Split(' ')[0] drops any time
                // part before TO_DATE.
                strWhere2 = "B.PROJECT_ENDDATE >= TO_DATE('" + StartDate.Split(' ')[0] + "','YYYY/MM/DD')";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += $" AND A.STATISTICS_DATE <= {DateTime.Parse(EndDate):yyyyMMdd}";
                strWhere1 += strWhere1 == "" ? "" : " AND ";
                strWhere1 += $"A.STATISTICS_DATE <= {DateTime.Parse(EndDate):yyyyMMdd}";
                strWhere2 += strWhere2 == "" ? "" : " AND ";
                strWhere2 += "B.PROJECT_STARTDATE <= TO_DATE('" + EndDate.Split(' ')[0] + "','YYYY/MM/DD')";
            }
            if (strWhere1 != "")
            {
                // An aggregated row is current when any of its split dates falls inside the range.
                // A contract without split rows is current when its period overlaps the range.
                // With no dates given, every row is current.
                strWhere1 = "MAX(CASE WHEN " + strWhere1 + " THEN 1 ELSE 0 END) AS CURPROJECT";
                strWhere2 = "CASE WHEN " + strWhere2 + " THEN 1 ELSE 0 END AS CURPROJECT";
            }
            else
            {
                strWhere1 = "1 AS CURPROJECT";
                strWhere2 = "1 AS CURPROJECT";
            }

            #region 成本表
            // The second SELECT brings in contracts with no split rows matching the filter, with
            // SERVERPART_ID null and zero amounts, so shops tied to such contracts still find one.
            strSQLWhere = String.Format($@"SELECT 
                                    A.SERVERPART_ID,',' || B.SERVERPARTSHOP_ID || ',' AS SERVERPARTSHOP_ID,
                                    B.BUSINESSPROJECT_ID,B.MERCHANTS_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                                    {strWhere1},SUM(A.ROYALTYDAILY_PRICE) AS ROYALTY_PRICE,
                                    SUM(A.SUBROYALTYDAILY_PRICE) AS SUBROYALTY_PRICE 
                                FROM 
                                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                                    CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                                WHERE 
                                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND B.PROJECT_VALID = 1 AND 
                                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND A.ACCOUNT_TYPE = 1000{strWhere} 
                                GROUP BY 
                                    A.SERVERPART_ID,B.MERCHANTS_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                                    ',' || B.SERVERPARTSHOP_ID || ',',B.BUSINESSPROJECT_ID
                                UNION ALL 
                                SELECT 
                                    NULL AS SERVERPART_ID,',' || B.SERVERPARTSHOP_ID || ',' AS SERVERPARTSHOP_ID,
                                    B.BUSINESSPROJECT_ID,B.MERCHANTS_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                                    {strWhere2},0 AS ROYALTY_PRICE,0 AS SUBROYALTY_PRICE 
                                FROM 
                                    CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                                WHERE 
                                    NOT EXISTS (SELECT 1 FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A 
                                        WHERE A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                                            A.BUSINESSPROJECTSPLIT_STATE = 1 AND A.ACCOUNT_TYPE = 1000{strWhere}) AND 
                                    B.PROJECT_VALID = 1");
            // Runs through a SERVERPARTSHOP instance only to reach the caller's transaction; the
            // query spans other schemas.
            return new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);
            #endregion
        }

        /// <summary>
        /// Returns daily mobile-pay revenue per shop: TICKETBILL + OTHERPAY summed from
        /// T_ENDACCOUNT_DAILY, joined to valid shops on serverpart id and shop code. The date is
        /// returned as a YYYYMMDD string, and the end bound is exclusive after adding one day, so
        /// the whole end day counts.
        /// </summary>
        public static DataTable GetRevenueSplit(Transaction transaction, string ServerpartIds, string ServerpartShopIds,
            string StartDate, string EndDate, bool GroupByDaily)
        {
            string strSQLWhere;
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strWhere += " AND A.SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                strWhere += $" AND B.STATISTICS_DATE >= TO_DATE('{DateTime.Parse(StartDate):yyyy-MM-dd}','YYYY-MM-DD')";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += $" AND B.STATISTICS_DATE < TO_DATE('{DateTime.Parse(EndDate):yyyy-MM-dd}','YYYY-MM-DD') + 1";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                strWhere += " AND A.SERVERPARTSHOP_ID IN (" + JoinNumbers(ServerpartShopIds) + ")";
            }

            // STATISTICS_DATE comes back as text, unlike the numeric PAY_DATE of the royalty
            // table; GetRoyaltyReport's filter quotes it accordingly.
            strSQLWhere = String.Format($@"SELECT 
                    SERVERPARTSHOP_ID,TO_CHAR(STATISTICS_DATE,'YYYYMMDD') AS STATISTICS_DATE,
                    SUM(B.TICKETBILL + B.OTHERPAY) AS MOBILEPAY_AMOUNT 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                    HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY B
                WHERE 
                    A.ISVALID = 1 AND B.VALID = 1 AND 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.SHOPCODE = B.SHOPCODE {strWhere} 
                GROUP BY 
                    A.SERVERPARTSHOP_ID,TO_CHAR(STATISTICS_DATE,'YYYYMMDD')");
            return new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);
        }

        /// <summary>
        /// 查询扫呗与微诚达的分账记录
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="TotalCount">满足条件记录数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<MobilePayRoyaltyRecordModel> GetMobilePayRoyaltyRecordList(Transaction transaction, ref int TotalCount,
            SearchModel<MobilePayRoyaltyRecordModel> searchModel)
        {
            // Searches T_MOBILEPAYRECORD, then applies the keyword and sort in memory, counts the
            // matches and cuts one page. A query with none of shop ids, serverpart ids or
            // serverpart code returns an empty list and leaves TotalCount unchanged.
            List<MobilePayRoyaltyRecordModel> listResult = new List<MobilePayRoyaltyRecordModel>();
            string strWhere = "";
            string strWhereKey = "";
            if (searchModel.SearchParameter != null)
            {
                // The generic WHERE builder skips the listed fields, because they are handled by
                // hand below.
                strWhere = OperationDataHelper<MobilePayRoyaltyRecordModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[]
                    {"Serverpart_IDS", "Serverpart_Code","ServerpartShop_IDS", "Pay_Date", "Pay_Date_Start", "Pay_Date_End","Record_State"});
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                MobilePayRoyaltyRecordModel searchParamModel = searchModel.SearchParameter;
                if (searchParamModel == null || string.IsNullOrWhiteSpace(searchParamModel.Serverpart_IDS) && string.IsNullOrWhiteSpace(searchParamModel.Serverpart_Code)
                    && string.IsNullOrWhiteSpace(searchParamModel.ServerpartShop_IDS))
                {
                    return listResult;
                }

                // Only the most specific scope is applied: shop ids win over serverpart ids, which
                // win over serverpart codes. Codes are quoted and joined as 'a','b'.
                if (!string.IsNullOrEmpty(searchParamModel.ServerpartShop_IDS))
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + JoinNumbers(searchParamModel.ServerpartShop_IDS) + ")";
                }
                else if (!string.IsNullOrWhiteSpace(searchParamModel.Serverpart_IDS))
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + JoinNumbers(searchParamModel.Serverpart_IDS) + ")";
                }
                else if (!string.IsNullOrWhiteSpace(searchParamModel.Serverpart_Code))
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_CODE IN ('" + EscapeQuote(searchParamModel.Serverpart_Code).Replace(",", "','") + "')";
                }
                if (!string.IsNullOrWhiteSpace(searchParamModel.Pay_Date))//查询单日，无需传截止日期
                {
                    // Pay_Date selects one day D: D000000 ≤ PAY_DATE < D240000, so every time of
                    // day up to 235959 falls inside. The start and end fields are then ignored.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "PAY_DATE >= "
                        + DateTime.Parse(searchParamModel.Pay_Date).ToString("yyyyMMdd000000")
                        + " AND PAY_DATE < "
                        + DateTime.Parse(searchParamModel.Pay_Date).ToString("yyyyMMdd240000");
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(searchParamModel.Pay_Date_Start))
                    {
                        strWhere += (strWhere == "" ? " WHERE " : " AND ") + "PAY_DATE >= "
                            + DateTime.Parse(searchParamModel.Pay_Date_Start).ToString("yyyyMMdd000000");
                    }
                    if (!string.IsNullOrWhiteSpace(searchParamModel.Pay_Date_End))
                    {
                        strWhere += (strWhere == "" ? " WHERE " : " AND ") + "PAY_DATE < "
                            + DateTime.Parse(searchParamModel.Pay_Date_End).ToString("yyyyMMdd240000");
                    }
                }

                if (!string.IsNullOrWhiteSpace(searchParamModel.Record_State))
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "MOBILEPAYRECORD_STATE IN (" + JoinNumbers(searchParamModel.Record_State) + ")";
                }

            }
            // With no SearchParameter the SELECT runs without a WHERE clause.
            DataTable dt = new BUSINESSSHOPCODE(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_MOBILEPAYRECORD" + strWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string value in searchModel.keyWord.Key.Split(','))
                {
                    // keyWord.Key names one or more columns separated by commas. Each becomes
                    // "column like '%value%'", and they are joined with or, so a row matching any
                    // of the columns stays.
                    strWhereKey += (strWhereKey == "" ? "" : " or ") + value + " like '%" + EscapeQuote(searchModel.keyWord.Value) + "%'";
                }
            }
            if (strWhereKey != "")
            {
                dt.DefaultView.RowFilter = strWhereKey;
            }
            // The filtered, sorted view is materialised before counting, so TotalCount is the full
            // match count and the page is cut from it afterwards.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging happens in memory on the whole result, using PageSize and PageIndex.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drRecord in dt.Rows)
            {
                MobilePayRoyaltyRecordModel mobilePayRoyaltyRecord = new MobilePayRoyaltyRecordModel();
                BindDataRowToModel(drRecord, mobilePayRoyaltyRecord);
                listResult.Add(mobilePayRoyaltyRecord);
            }
            return listResult;
        }

        /// <summary>
        /// 将分账记录数据行绑定到对象上
        /// </summary>
        /// <param name="drRecord">分账记录数据行</param>
        /// <param name="mobilePayRoyaltyRecord">分账记录对象</param>
        public static void BindDataRowToModel(DataRow drRecord, MobilePayRoyaltyRecordModel mobilePayRoyaltyRecord)
        {
            // Copies one record row into the model, converting a numeric cell only when it is not
            // empty, so DBNull leaves the model's value untouched. Account_Price is derived as
            // Ticket_Price minus Ticket_Fee; for example, 10.00 and 0.06 give 9.94.
            if (drRecord["PAY_DATE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Pay_Date = HZQR.Common.Common.Common.TranslateDateTime(drRecord["PAY_DATE"].ToString());
            }
            if (drRecord["SERVERPART_ID"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Serverpart_ID = drRecord["SERVERPART_ID"].TryParseToInt(0);
            }
            mobilePayRoyaltyRecord.Serverpart_Code = drRecord["SERVERPART_CODE"].ToString();
            mobilePayRoyaltyRecord.Serverpart_Name = drRecord["SERVERPART_NAME"].ToString();
            if (drRecord["SERVERPARTSHOP_ID"].ToString() != "")
            {
                mobilePayRoyaltyRecord.ServerpartShop_ID = drRecord["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            mobilePayRoyaltyRecord.ServerpartShop_Code = drRecord["SERVERPARTSHOP_CODE"].ToString();
            mobilePayRoyaltyRecord.ServerpartShop_Name = drRecord["SERVERPARTSHOP_NAME"].ToString();
            mobilePayRoyaltyRecord.Machine_Code = drRecord["MACHINE_CODE"].ToString();
            mobilePayRoyaltyRecord.Ticket_Code = drRecord["TICKET_CODE"].ToString();
            if (drRecord["TICKET_PRICE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Ticket_Price = drRecord["TICKET_PRICE"].TryParseToDecimal(0);
            }
            if (drRecord["TICKET_FEE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Ticket_Fee = drRecord["TICKET_FEE"].TryParseToDecimal(0);
            }
            mobilePayRoyaltyRecord.Account_Price = mobilePayRoyaltyRecord.Ticket_Price - mobilePayRoyaltyRecord.Ticket_Fee;
            if (drRecord["ROYALTY_PRICE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Royalty_Price = drRecord["ROYALTY_PRICE"].TryParseToDecimal(0);
            }
            if (drRecord["SUBROYALTY_PRICE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.SubRoyalty_Price = drRecord["SUBROYALTY_PRICE"].TryParseToDecimal(0);
            }
            if (drRecord["ROYALTY_RATE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.Royalty_Rate = drRecord["ROYALTY_RATE"].TryParseToInt(0);
            }
            if (drRecord["SUBROYALTY_RATE"].ToString() != "")
            {
                mobilePayRoyaltyRecord.SubRoyalty_Rate = drRecord["SUBROYALTY_RATE"].TryParseToInt(0);
            }
            mobilePayRoyaltyRecord.Channelmch_Type = drRecord["CHANNELMCH_TYPE"].ToString();
            // The known state codes 0, 1, 2 and -1 become text labels. Any other code leaves
            // Record_State as it was.
            switch (drRecord["MOBILEPAYRECORD_STATE"].ToString())
            {
                case "0":
                    mobilePayRoyaltyRecord.Record_State = "分账初始";
                    break;
                case "1":
                    mobilePayRoyaltyRecord.Record_State = "分账成功";
                    break;
                case "2":
                    mobilePayRoyaltyRecord.Record_State = "分账撤销";
                    break;
                case "-1":
                    mobilePayRoyaltyRecord.Record_State = "分账失败";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 查询客无忧的分账记录
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="TotalCount">满足条件记录数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<MobilePayRoyaltyRecordModel> GetMobilePayRoyaltyRecordListByLorsalia(Transaction transaction, ref int TotalCount,
            SearchModel<MobilePayRoyaltyRecordModel> searchModel)
        {
            // Reads channel 1005 royalty records live for the shops in ServerpartShop_IDS on
            // Pay_Date and maps each to the same record model as the database query. All records
            // are returned, with TotalCount set to their number; no paging, sorting or keyword
            // filter is applied.
            MobilePayRoyaltyRecordModel searchParamModel = searchModel.SearchParameter;
            List<MobilePayRoyaltyRecordModel> listResult = new List<MobilePayRoyaltyRecordModel>();
            List<LorsaliaRoyaltyResult.PayData> payDataList = GetLorsaliaRoyaltyListForAll(transaction, searchParamModel.Pay_Date, searchParamModel.Pay_Date, searchParamModel.ServerpartShop_IDS, "");//客无忧接口经测试必须为商铺限定日期，单日填写两个相同日期
            if (payDataList.Any())
            {
                // The merchant table is loaded once and searched in memory for every record.
                string strSQLWhere = $@"SELECT 
                        B.PROVINCE_CODE,B.SERVERPART_ID,B.SERVERPART_CODE,B.SERVERPART_NAME,
                        B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_CODE,B.SERVERPARTSHOP_NAME ,B.BUSINESS_CODE
                    FROM 
                        COOP_MERCHANT.T_BUSINESSMCH A,
                        COOP_MERCHANT.T_BUSINESSSHOPCODE B 
                    WHERE 
                        A.SUBMERCHANT_CODE = B.MERCHANT_CODE AND 
                        B.SERVERPART_CODE NOT IN ('348888','899999') AND 
                        A.BUSINESSMCH_STATE = 1 ";
                DataTable dtMerchant = new BUSINESSSHOPCODE(transaction).ExecuteDataTable(strSQLWhere);
                foreach (var d in payDataList)
                {
                    var model = new MobilePayRoyaltyRecordModel();
                    // out_trade_no is read by position: characters 0–5 as the serverpart code and
                    // 6–11 as the shop code. The machine code starts at index 12 with length
                    // Length − 26. That is two characters for a 28-character number and four for a
                    // 30-character one, leaving the last 14 characters unused.
                    var ServerpartShopCode = d.out_trade_no.SafeSubstring(6, 6);
                    var ServerpartCode = d.out_trade_no.SafeSubstring(0, 6);
                    model.Ticket_Code = d.out_trade_no;
                    model.Machine_Code = d.out_trade_no.SafeSubstring(12, d.out_trade_no.Length - 26);
                    model.ServerpartShop_Code = ServerpartShopCode;
                    model.Serverpart_Code = ServerpartCode;
                    model.Pay_Date = d.pay_date;
                    model.Record_State = d.royalty_status;
                    // Text states from the service are mapped to the numeric codes that
                    // BindDataRowToModel labels; unknown text becomes 9.
                    switch (d.royalty_status)
                    {
                        case "分账失败": model.Record_State_Int = -1; break;
                        case "分账初始": model.Record_State_Int = 0; break;
                        case "分账成功": model.Record_State_Int = 1; break;
                        case "分账撤销": model.Record_State_Int = 2; break;
                        default: model.Record_State_Int = 9; break;
                    }
                    // Names come from an exact serverpart and shop code match or, failing that,
                    // from the first merchant row of the same serverpart, which fills the
                    // serverpart fields only. Column names here differ in case from the SQL
                    // aliases; DataTable column lookup ignores case when no two columns differ
                    // only by case.
                    if (dtMerchant.Select($"Serverpart_Code = '{ServerpartCode}' And ServerpartShop_Code = '{ServerpartShopCode}'").Length > 0)
                    {
                        var dr = dtMerchant.Select($"Serverpart_Code = '{ServerpartCode}' And ServerpartShop_Code = '{ServerpartShopCode}'").First();
                        model.Serverpart_ID = dr["Serverpart_ID"].TryParseToInt(0);
                        model.Serverpart_Name = dr["Serverpart_Name"].ToString();
                        model.ServerpartShop_ID = dr["ServerpartShop_ID"].TryParseToInt(0);
                        model.ServerpartShop_Name = dr["ServerpartShop_Name"].ToString();
                    }
                    else if (dtMerchant.Select($"Serverpart_Code = '{ServerpartCode}'").Length > 0)
                    {
                        var dr = dtMerchant.Select($"Serverpart_Code = '{ServerpartCode}'").First();
                        model.Serverpart_ID = dr["Serverpart_ID"].TryParseToInt(0);
                        model.Serverpart_Name = dr["Serverpart_Name"].ToString();
                    }
                    // Amounts and rates are converted from the reply's fields through the TryParse
                    // helpers rather than decimal.Parse.
                    model.Ticket_Price = d.price.TryParseToDecimal();
                    model.Ticket_Fee = d.fee.TryParseToDecimal();
                    model.Royalty_Price = d.mch_get.TryParseToDecimal();
                    model.SubRoyalty_Price = d.royalty_price.TryParseToDecimal();
                    model.Royalty_Rate = d.mch_royalty_rate.TryParseToInt();
                    model.SubRoyalty_Rate = d.royalty_rate.TryParseToInt();
                    model.Channelmch_Type = d.mch_type.ToString();
                    model.Account_Price = model.Ticket_Price - model.Ticket_Fee;

                    listResult.Add(model);
                }
            }
            TotalCount = listResult.Count;
            return listResult;
        }

        #region 查询电商订单结果
        /// <summary>
        /// 查询电商订单结果
        /// </summary>
        /// <param name="serverpartCode">服务区编码</param>
        /// <param name="serverpartShopCode">商铺编码</param>
        /// <param name="TicketList">交易单号集合</param>
        /// <returns></returns>
        public static List<MobilePayData> GetMobilePayResult(Transaction transaction, string serverpartCode, string serverpartShopCode, List<string> TicketList)
        {
            // For each ticket number, asks the shop's payment channels in PAYMENT_CHANNEL order
            // whether the ticket was paid and stops at the first that answers 100, recording that
            // channel in operators. If none does, state and state_name come from the last channel
            // tried. With no merchant rows at all, state stays 305 with no name.
            List<MobilePayData> list = new List<MobilePayData>();
            //商铺号集合
            DataTable dtBusinessShopCode = GetBusinessCodeList(transaction, serverpartCode, serverpartShopCode);
            foreach (var number in TicketList)
            {
                MobilePayData mobilePayData = new MobilePayData { out_trade_no = number, state = 305 };
                // Sorting by PAYMENT_CHANNEL fixes the order in which channels are asked, and so
                // which one wins when several report the same ticket.
                foreach (DataRow dr in dtBusinessShopCode.Select("", "PAYMENT_CHANNEL"))
                {
                    Result result = new Result();
                    switch (dr["PAYMENT_CHANNEL"].ToString())
                    {
                        case "1005":
                            result = MobilePay.KeWuYou.querypay(number, dr["BUSINESS_CODE"].ToString());
                            break;
                        case "1007":
                            result = MobilePay.UnionPay.querypay(number, dr["BUSINESS_CODE"].ToString(), dr["BUSINESS_KEY"].ToString());
                            break;
                        case "1012":
                            // Channel 1012 builds its config per row from that row's appid, key
                            // and merchant number, as GetTradeStatistics does.
                            UphicooConfig payConfig = new UphicooConfig(dr["BUSINESS_APPID"].ToString(), dr["BUSINESS_KEY"].ToString(), dr["BUSINESS_CODE"].ToString(), "https://openapi.uphicoo.com", 5);
                            result = MobilePay.Uphicoo.querypay(number, payConfig, dr["BUSINESS_CODE"].ToString());
                            break;
                    }
                    // Result_Code 100 is the only value that ends the search for this ticket.
                    if (result.Result_Code == 100)
                    {
                        mobilePayData.operators = dr["PAYMENT_CHANNEL"].TryParseToInt(0);
                        mobilePayData.state = result.Result_Code;
                        mobilePayData.state_name = result.Result_Desc;
                        break;
                    }
                    mobilePayData.state = result.Result_Code;
                    mobilePayData.state_name = result.Result_Desc;

                }
                list.Add(mobilePayData);
            }
            return list;
        }

        /// <summary>
        /// 获取商户号列表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="serverpartCode">服务区编码</param>
        /// <param name="serverpartShopCode">商铺编码</param>
        /// <param name="transactionTrench">渠道类型</param>
        /// <returns></returns>
        public static DataTable GetBusinessCodeList(Transaction _Transaction, string serverpartCode, string serverpartShopCode, string transactionTrench = "")
        {
            // Filters T_BUSINESSSHOPCODE by exact serverpart and shop code and, optionally, by the
            // listed payment channel numbers through JoinNumbers.
            string strWhere = $@"WHERE SERVERPART_CODE = '{EscapeQuote(serverpartCode)}' AND SERVERPARTSHOP_CODE = '{EscapeQuote(serverpartShopCode)}'";
            if (!string.IsNullOrWhiteSpace(transactionTrench))
            {
                strWhere += " AND PAYMENT_CHANNEL IN (" + JoinNumbers(transactionTrench) + ")";
            }
            return new BUSINESSSHOPCODE(_Transaction).FillDataTable(strWhere);
        }
        #endregion 查询电商订单结果
        /// <summary>
        /// 服务区商铺分账报表
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="ServerpartIds">服务区ID</param>
        /// <param name="ServerpartShopIds">商铺ID</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="CompareSplit">配套比对</param>
        /// <param name="KeyWord">查询服务区名称</param>
        /// <returns></returns>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetRoyaltyReport(Transaction transaction, string ServerpartIds,
            string ServerpartShopIds, string StartDate, string EndDate, bool CompareSplit, string KeyWord)
        {
            // Builds a per-day royalty tree over the range: day → region type → serverpart →
            // short-name group → shop, with untyped serverparts directly under the day. Each day
            // uses only that day's rows from GetRoyaltyRecord and, with CompareSplit, that day's
            // contract and revenue rows, so the per-shop sums in the binding methods stay within
            // one day. Days without royalty rows get no node.
            List<NestingModel<MobilePayRoyaltyModel>> list = new List<NestingModel<MobilePayRoyaltyModel>>();
            int ProjectNum = 1;
            string strWhere = "";
            string strWhereP = "";
            string strSQLWhere;
            bool GroupByDaily = true;
            // GroupByDaily is fixed to true so the table has PAY_DATE for the per-day split below.
            DataTable dt = GetRoyaltyRecord(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, GroupByDaily);
            if (dt.Rows.Count > 0)
            {
                DataTable dtProject = null;
                DataTable dtShop = null;
                DataTable dtDaily = null;
                DataTable dtDailyProject = null;
                DataTable dtDailyShop = null;
                if (CompareSplit)
                {
                    if (!string.IsNullOrWhiteSpace(ServerpartIds))
                    {
                        strWhere += " AND A.SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
                    }
                    if (!string.IsNullOrWhiteSpace(StartDate))
                    {
                        // This contract query differs from GetProjectSplitData in three ways. It
                        // keeps STATISTICS_DATE on each row, limits contracts to BUSINESS_TYPE up
                        // to 2000, and uses the period-overlap test as the CURPROJECT flag for
                        // both parts.
                        strWhere += $" AND A.STATISTICS_DATE >= {DateTime.Parse(StartDate):yyyyMMdd}";
                        strWhereP = "B.PROJECT_ENDDATE >= TO_DATE('" + StartDate.Split(' ')[0] + "','YYYY/MM/DD')";
                    }
                    if (!string.IsNullOrWhiteSpace(EndDate))
                    {
                        strWhere += $" AND A.STATISTICS_DATE <= {DateTime.Parse(EndDate):yyyyMMdd}";
                        strWhereP += strWhereP == "" ? "" : " AND ";
                        strWhereP += "B.PROJECT_STARTDATE <= TO_DATE('" + EndDate.Split(' ')[0] + "','YYYY/MM/DD')";
                    }
                    if (strWhereP != "")
                    {
                        strWhereP = "CASE WHEN " + strWhereP + " THEN 1 ELSE 0 END AS CURPROJECT";
                    }
                    else
                    {
                        strWhereP = "1 AS CURPROJECT";
                    }
                    #region 成本表
                    strSQLWhere = String.Format($@"SELECT 
                            A.SERVERPART_ID,',' || B.SERVERPARTSHOP_ID || ',' AS SERVERPARTSHOP_ID,
                            B.BUSINESSPROJECT_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                            A.STATISTICS_DATE,{strWhereP},SUM(A.ROYALTYDAILY_PRICE) AS ROYALTY_PRICE,
                            SUM(A.SUBROYALTYDAILY_PRICE) AS SUBROYALTY_PRICE 
                        FROM 
                            PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A,
                            CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                        WHERE 
                            A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND B.PROJECT_VALID = 1 AND 
                            A.BUSINESSPROJECTSPLIT_STATE = 1 AND A.ACCOUNT_TYPE = 1000 AND 
                            B.BUSINESS_TYPE <= 2000{strWhere} 
                        GROUP BY 
                            A.SERVERPART_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                            A.STATISTICS_DATE,',' || B.SERVERPARTSHOP_ID || ',',B.BUSINESSPROJECT_ID
                        UNION ALL 
                        SELECT 
                            NULL AS SERVERPART_ID,',' || B.SERVERPARTSHOP_ID || ',' AS SERVERPARTSHOP_ID,
                            B.BUSINESSPROJECT_ID,B.MERCHANTS_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                            0 AS STATISTICS_DATE,{strWhereP},0 AS ROYALTY_PRICE,0 AS SUBROYALTY_PRICE 
                        FROM 
                            CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                        WHERE 
                            NOT EXISTS (SELECT 1 FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT A 
                                WHERE A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                                    A.BUSINESSPROJECTSPLIT_STATE = 1 AND A.ACCOUNT_TYPE = 1000{strWhere}) AND 
                            B.PROJECT_VALID = 1 AND B.BUSINESS_TYPE <= 2000");
                    // Contracts without split rows get STATISTICS_DATE 0, so the daily filter
                    // below, STATISTICS_DATE in (day, 0), hands them to every day.
                    dtProject = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);
                    #endregion
                    #region 营业额
                    // strWhere is reset and rebuilt with the revenue table's aliases.
                    strWhere = "";
                    if (!string.IsNullOrWhiteSpace(ServerpartIds))
                    {
                        strWhere += " AND A.SERVERPART_ID IN (" + JoinNumbers(ServerpartIds) + ")";
                    }
                    if (!string.IsNullOrWhiteSpace(StartDate))
                    {
                        strWhere += $" AND B.STATISTICS_DATE >= TO_DATE('{DateTime.Parse(StartDate):yyyy-MM-dd}','YYYY-MM-DD')";
                    }
                    if (!string.IsNullOrWhiteSpace(EndDate))
                    {
                        strWhere += $" AND B.STATISTICS_DATE < TO_DATE('{DateTime.Parse(EndDate):yyyy-MM-dd}','YYYY-MM-DD')+1";
                    }
                    if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                    {
                        strWhere += " AND A.SERVERPARTSHOP_ID IN (" + JoinNumbers(ServerpartShopIds) + ")";
                    }
                    strSQLWhere = String.Format($@"SELECT 
                            SERVERPARTSHOP_ID,TO_CHAR(STATISTICS_DATE,'YYYYMMDD') AS STATISTICS_DATE,
                            SUM(B.TICKETBILL + B.OTHERPAY) AS MOBILEPAY_AMOUNT 
                        FROM 
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY B
                        WHERE 
                            B.VALID = 1 AND A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE {strWhere} 
                        GROUP BY 
                            A.SERVERPARTSHOP_ID,TO_CHAR(STATISTICS_DATE,'YYYYMMDD')");
                    // The revenue table is kept in dtShop and passed on as dtRevenueSplit. The
                    // shop-state argument of the bind call is null, so no group is dropped for
                    // being inactive.
                    dtShop = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSQLWhere);
                    #endregion
                }
                // StartDate and EndDate must parse here; the loop visits each date of the range
                // inclusive.
                for (DateTime date = DateTime.Parse(StartDate); date <= DateTime.Parse(EndDate); date = date.AddDays(1))
                {
                    strWhere = "PAY_DATE = " + date.ToString("yyyyMMdd");
                    if (dt.Select(strWhere).Length > 0)
                    {
                        // CopyToDataTable gives each day its own table, so Compute and Select in
                        // the binding methods see only that day's rows.
                        dtDaily = dt.Select(strWhere).CopyToDataTable();
                        if (dtShop != null && dtShop.Rows.Count > 0)
                        {
                            strWhere = $"STATISTICS_DATE = '{date.ToString("yyyyMMdd")}'";
                            // dtDailyShop and dtDailyProject are reassigned only when their source
                            // tables have rows. They fall back to an empty clone when the day has
                            // none, so an earlier day's rows never carry over.
                            dtDailyShop = dtShop.Select(strWhere).Length > 0 ? dtShop.Select(strWhere).CopyToDataTable() : dtShop.Clone();
                        }
                        if (dtProject != null && dtProject.Rows.Count > 0)
                        {
                            // The filter takes the day's split rows together with the zero-dated
                            // rows of contracts that have no splits.
                            strWhere = $"STATISTICS_DATE in ({date.ToString("yyyyMMdd")},0)";
                            dtDailyProject = dtProject.Select(strWhere).Length > 0 ? dtProject.Select(strWhere).CopyToDataTable() : dtProject.Clone();
                        }
                        // The day node's label is date.ToShortDateString(), which follows the
                        // current culture.
                        NestingModel<MobilePayRoyaltyModel> dailyParent = new NestingModel<MobilePayRoyaltyModel>()
                        {
                            node = new MobilePayRoyaltyModel()
                            {
                                Statistics_Date = date.ToShortDateString(),
                                Show_Warning = false
                            },
                            children = new List<NestingModel<MobilePayRoyaltyModel>>()
                        };
                        foreach (DataRow drShopSelect in dtDaily.DefaultView.ToTable(true,
                            new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" })
                                .Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                        {
                            strWhere = "SPREGIONTYPE_ID = " + drShopSelect["SPREGIONTYPE_ID"]?.ToString();
                            NestingModel<MobilePayRoyaltyModel> dailyType = new NestingModel<MobilePayRoyaltyModel>()
                            {
                                node = new MobilePayRoyaltyModel()
                                {
                                    SPRegionType_ID = drShopSelect["SPREGIONTYPE_ID"].TryParseToInt(0),
                                    SPRegionType_Name = drShopSelect["SPREGIONTYPE_NAME"].ToString(),
                                    Show_Warning = false
                                },
                                children = new List<NestingModel<MobilePayRoyaltyModel>>()
                            };
                            dtDaily.DefaultView.RowFilter = strWhere;
                            // GroupByDaily is false because the day is already the top level. The
                            // view must be filtered to the region first.
                            BindServerpartRoyaltyList(ProjectNum, 1, dtDaily, false, dailyType.children, dtDailyProject, dtDailyShop, null, KeyWord);
                            dailyType.node.Ticket_Price = dailyType.children.Sum(o => o.node.Ticket_Price);
                            dailyType.node.Account_Price = dailyType.children.Sum(o => o.node.Account_Price);
                            dailyType.node.Royalty_Price = dailyType.children.Sum(o => o.node.Royalty_Price);
                            dailyType.node.SubRoyalty_Price = dailyType.children.Sum(o => o.node.SubRoyalty_Price);
                            dailyType.node.Ticket_Fee = dailyType.children.Sum(o => o.node.Ticket_Fee);
                            dailyType.node.Project_Count = dailyType.children.Sum(o => o.node.Project_Count);
                            dailyType.node.RoyaltyProject_Price = dailyType.children.Sum(o => o.node.RoyaltyProject_Price);
                            dailyType.node.Royalty_DiffPrice = dailyType.children.Sum(o => o.node.Royalty_DiffPrice);
                            dailyType.node.MobilePay_Price = dailyType.children.Sum(o => o.node.MobilePay_Price);
                            // A region node is added only when it has children.
                            if (dailyType.children.Any())
                            {
                                dailyParent.children.Add(dailyType);
                            }
                        }
                        //未分配的数据单独处理
                        if (dtDaily.Select("SPREGIONTYPE_ID is null").Length > 0)
                        {
                            dtDaily.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                            // Untyped serverparts are bound straight under the day node, beside
                            // the region nodes.
                            BindServerpartRoyaltyList(ProjectNum, 1, dtDaily, false, dailyParent.children, dtDailyProject, dtDailyShop, null, KeyWord);
                        }
                        // Day totals are sums over the region nodes and untyped serverpart nodes
                        // alike.
                        dailyParent.node.Ticket_Price = dailyParent.children.Sum(o => o.node.Ticket_Price);
                        dailyParent.node.Account_Price = dailyParent.children.Sum(o => o.node.Account_Price);
                        dailyParent.node.Royalty_Price = dailyParent.children.Sum(o => o.node.Royalty_Price);
                        dailyParent.node.SubRoyalty_Price = dailyParent.children.Sum(o => o.node.SubRoyalty_Price);
                        dailyParent.node.Ticket_Fee = dailyParent.children.Sum(o => o.node.Ticket_Fee);
                        dailyParent.node.Project_Count = dailyParent.children.Sum(o => o.node.Project_Count);
                        dailyParent.node.RoyaltyProject_Price = dailyParent.children.Sum(o => o.node.RoyaltyProject_Price);
                        dailyParent.node.Royalty_DiffPrice = dailyParent.children.Sum(o => o.node.Royalty_DiffPrice);
                        dailyParent.node.MobilePay_Price = dailyParent.children.Sum(o => o.node.MobilePay_Price);
                        list.Add(dailyParent);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 修正结算单状态，提示重新去回流数据
        /// </summary>
        /// <param name="transaction">底层链接</param>
        /// <param name="SellMasterList">结算单集合</param>
        public static void CorrectSellMasterState(Transaction transaction, List<CommonModel> SellMasterList)
        {
            // For each sell master code with value "0", resets TRANSFER_STATE to 0 when a row of
            // that code has SELLMASTER_STATE above 0 and TRANSFER_STATE empty or above 0. With
            // value "9", sets both SELLMASTER_STATE and TRANSFER_STATE to 9 when no row of the
            // code has SELLMASTER_STATE above 0, which includes codes with no row. Other values
            // are ignored. All decisions use one snapshot read before any update.
            var ABNORMALITY = new ABNORMALITY(transaction);
            List<string> SellMasterCodes = SellMasterList.Select(o => o.label).ToList();
            // One query loads the rows of every listed code; GetInString builds the IN condition
            // on SELLMASTER_CODE.
            string strSQLWhere = "SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLMASTER WHERE " + HZQR.Common.Common.Common.GetInString("SELLMASTER_CODE", SellMasterCodes);
            DataTable dtYSSELLMASTER = ABNORMALITY.ExecuteDataTable(strSQLWhere);
            foreach (CommonModel s in SellMasterList)
            {
                strSQLWhere = "SELLMASTER_CODE = '" + EscapeQuote(s.label) + "'";
                switch (s.value)
                {
                    case "0":
                        foreach (DataRow drS in dtYSSELLMASTER.Select(strSQLWhere, "SELLMASTER_STATE desc"))
                        {
                            if (drS["SELLMASTER_STATE"].TryParseToInt(0) > 0)
                            {
                                if (drS["TRANSFER_STATE"].ToString() == "" || drS["TRANSFER_STATE"].TryParseToInt(0) > 0)
                                {
                                    // The UPDATE targets every row of the code, and it runs once
                                    // per qualifying row.
                                    ABNORMALITY.ExecuteNonQuery($@"UPDATE HIGHWAY_SELLDATA.T_YSSELLMASTER SET TRANSFER_STATE = 0 WHERE " + strSQLWhere);
                                }
                            }
                        }
                        break;
                    case "9":
                        // The test reads the snapshot, so updates made earlier in this loop don't
                        // affect it.
                        if (dtYSSELLMASTER.Select(strSQLWhere + " AND SELLMASTER_STATE > 0").Length == 0)
                        {
                            ABNORMALITY.ExecuteNonQuery($@"UPDATE HIGHWAY_SELLDATA.T_YSSELLMASTER SET SELLMASTER_STATE = 9,TRANSFER_STATE = 9 WHERE " + strSQLWhere);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Normalises a comma list of integers for SQL IN clauses: entries are trimmed, empty ones
        /// dropped, and each is parsed as long and printed back. For example, " 12, ,007" becomes
        /// "12,7". A non-numeric entry throws FormatException, an entry too large throws
        /// OverflowException, and null input throws, so callers check for blank input first.
        /// </summary>
        private static string JoinNumbers(string values)
        {
            return string.Join(",", values.Split(',')
                .Select(v => v.Trim())
                .Where(v => v != "")
                .Select(v => long.Parse(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside an SQL string literal; for example, a'b
        /// becomes a''b. null stays null.
        /// </summary>
        private static string EscapeQuote(string value)
        {
            return value?.Replace("'", "''");
        }
        #endregion 交易流水
    }
}
