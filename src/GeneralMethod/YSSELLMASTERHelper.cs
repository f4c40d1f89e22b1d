/*
 * Reads sales master rows from the HIGHWAY_SELLDATA.T_YSSELLMASTER table and turns them into
 * YSSELLMASTERModel lists, either through a filtered, sorted and paged search or through a plain
 * code-and-date lookup. The paged search can also fill a totals model from the loaded page.
 * GetSellMasterCompareList runs that search for a set of shop IDs and a date range and keeps only
 * mobile-payment amounts. It fetches third-party royalty records for the same shops through
 * MobilePayHelper and returns the trades missing on either side or differing in amount, caching
 * the list in HttpRuntime.Cache. ToSafeIdList reduces comma-separated ID strings to numeric
 * entries before they are placed in SQL IN lists.
 */
using AlsaRen.Common.Model;
using HZQR.Common.Common;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; the class holds no state of its own, and the only shared state is the
    /// HttpRuntime.Cache entry that GetSellMasterCompareList reads and writes.
    /// </summary>
    public class YSSELLMASTERHelper
    {
        /// <summary>
        /// Builds a WHERE clause from searchModel.SearchParameter, loads every matching row, then
        /// filters, sorts and pages in memory. TotalCount is the filtered count before paging.
        /// Early returns of an empty list leave TotalCount untouched. When otherModel is given, it
        /// receives sums taken over the current page only.
        /// </summary>
        public static List<YSSELLMASTERModel> GetYSSELLMASTERList(Transaction transaction, ref int TotalCount, SearchModel<YSSELLMASTERModel> searchModel, YSSELLMASTERTotalModel otherModel = null)
        {

            // Threshold used below when deriving INTERNAL_AMOUNT: rows whose COUPON_TYPE is 2000
            // or more count as coupon sales.
            int COUPON_TYPE = 2000;

            List<YSSELLMASTERModel> result = new List<YSSELLMASTERModel>();

            string whereSql = "";
            string keyWordSql = "";

            if (searchModel.SearchParameter != null)
            {
                #region 参数条件过滤
                // The listed fields are not left to the generic builder; each gets a hand-built
                // clause further down.
                whereSql = OperationDataHelper<YSSELLMASTERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] {"SERVERPART_ID","SERVERPARTSHOP_ID","SELLMASTER_DATE","SELLMASTER_DATE_Start"
                ,"SELLMASTER_DATE_End","INTERNAL_AMOUNT","COUPON_TYPE"});

                if (whereSql != "")
                {
                    // The base query already has a WHERE condition, so any generic clause is
                    // joined with AND.
                    whereSql = " AND " + whereSql;
                }

                var model = searchModel.SearchParameter;

                // A search must name a service area or at least one shop; without either, the
                // method returns an empty list instead of querying the whole table.
                if (model == null || (model.SERVERPART_ID == null && string.IsNullOrWhiteSpace(model.SERVERPARTSHOP_ID)))
                    return result;

                if (!string.IsNullOrEmpty(model.SERVERPARTSHOP_ID))
                {
                    // Shop IDs are turned into one comma-joined string of SERVERPART_CODE ||
                    // SHOPCODE values, because the sales table is keyed by those codes and not by
                    // shop ID.
                    string shopSql = "SELECT WM_CONCAT(SERVERPART_CODE || SHOPCODE) FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID IN (" + ToSafeIdList(model.SERVERPARTSHOP_ID) + ")";

                    var shopTable = new SERVERPARTSHOP(transaction).ExecuteDataTable(shopSql);
                    if (shopTable.Rows.Count > 0 && shopTable.Rows[0][0].ToString() != "")
                    {
                        // Replacing each comma with ',' turns the joined codes into a quoted IN
                        // list, e.g. AB,CD becomes IN ('AB','CD'). No matching shop means an empty
                        // result.
                        whereSql = whereSql + " AND SERVERPARTCODE || SHOPCODE IN ('" + shopTable.Rows[0][0].ToString().Replace(",", "','") + "')";
                    }
                    else
                    {
                        return result;
                    }
                    
                }
                else if (model.SERVERPART_ID != null)
                {
                    // Shop IDs take priority; only without them is the service area loaded by ID
                    // and its SERVERPART_CODE used as the filter. An unknown ID yields an empty
                    // list.
                    SERVERPART businessSERVERPART = new SERVERPART(transaction);

                    businessSERVERPART.SERVERPART_ID = model.SERVERPART_ID;

                    if (businessSERVERPART.Select())
                    {
                        whereSql = whereSql + " AND SERVERPARTCODE = '" + businessSERVERPART.SERVERPART_CODE + "'";
                    }
                    else
                    {
                        return result;
                    }
                }

                // SELLMASTER_DATE is compared as a yyyyMMddHHmmss number. A single day D becomes
                // D000000 <= date < D240000, which covers every time of that day because 240000
                // exceeds any real HHmmss.
                if (!string.IsNullOrWhiteSpace(model.SELLMASTER_DATE))
                {
                    whereSql = whereSql + " AND SELLMASTER_DATE >= " + DateTime.Parse(model.SELLMASTER_DATE).ToString("yyyyMMdd") + "000000"
                        + " AND SELLMASTER_DATE < " + DateTime.Parse(model.SELLMASTER_DATE).ToString("yyyyMMdd") + "240000";
                }
                else
                {
                    // The start and end bounds are used only when no single date is given, and
                    // each may be set alone.
                    if (!string.IsNullOrWhiteSpace(model.SELLMASTER_DATE_Start))
                    {
                        whereSql = whereSql + " AND SELLMASTER_DATE >= " + DateTime.Parse(model.SELLMASTER_DATE_Start).ToString("yyyyMMdd") + "000000";
                    }

                    if (!string.IsNullOrWhiteSpace(model.SELLMASTER_DATE_End))
                    {
                        // Adding 240000 to the end day makes the range include the whole end date.
                        whereSql = whereSql + " AND SELLMASTER_DATE < " + DateTime.Parse(model.SELLMASTER_DATE_End).ToString("yyyyMMdd") + "240000";
                    }
                }

                // COUPON_TYPE is inserted with ToString(), so it is compared as a number.
                if (model.COUPON_TYPE != null)
                {
                    whereSql = whereSql + " AND COUPON_TYPE = " + model.COUPON_TYPE.ToString();
                }
                #endregion
            }

            // Rows with SELLMASTER_STATE 0 are always excluded, whatever the search parameters.
            string sql = "SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLMASTER WHERE SELLMASTER_STATE NOT IN (0) " + whereSql;
            DataTable table = new SELLDATA(transaction).ExecuteDataTable(sql);

            #region 关键字过滤

            // keyWord.Key may list several column names separated by commas. Each becomes a LIKE
            // test on the same value, joined with OR, e.g. keys A,B with value x give A like '%x%'
            // or B like '%x%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach (string Key in Keys)
                {
                    // Single quotes in the value are doubled so the DataView filter expression
                    // stays well formed. The column names go in as given.
                    keyWordSql = keyWordSql + (keyWordSql == "" ? "" : " or ") + Key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (keyWordSql != "")
            {
                // Keyword filtering runs on the DataView in memory, after the SQL query has
                // already loaded all rows.
                table.DefaultView.RowFilter = keyWordSql;
            }
            #endregion

            // The sort is applied on the view, and ToTable then materialises the filtered, sorted
            // rows, so TotalCount counts them before paging.
            table.DefaultView.Sort = searchModel.SortStr;
            table = table.DefaultView.ToTable();
            TotalCount = table.Rows.Count;

            // From here on, table holds only the requested page, so the added columns and every
            // otherModel sum below cover that page alone.
            table = CommonHelper.GetDataTableWithPageSize(table, searchModel.PageSize, searchModel.PageIndex);

            // These three columns are filled from SELLMASTER_DESC in the loop below and exist only
            // so the Compute calls can sum them.
            table.Columns.Add("TICKETBILL", typeof(decimal));
            table.Columns.Add("OTHERPAY", typeof(decimal));
            table.Columns.Add("YUNSHANFU", typeof(decimal));

            foreach (DataRow row in table.Rows)
            {
                YSSELLMASTERModel item = new YSSELLMASTERModel();

                item.SELLMASTER_CODE = row["SELLMASTER_CODE"].ToString();
                item.SERVERPARTCODE = row["SERVERPARTCODE"].ToString();
                item.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                item.SHOPCODE = row["SHOPCODE"].ToString();
                item.SHOPNAME = row["SHOPNAME"].ToString();
                item.MACHINECODE = row["MACHINECODE"].ToString();
                item.SELLWORKER_CODE = row["SELLWORKER_CODE"].ToString();
                item.SELLWORKER_NAME = row["SELLWORKER_NAME"].ToString();

                // Type texts come from the enum; a value with no enum member gives a null text.
                if (row["SELLMASTER_TYPE"].ToString() != "")
                {
                    item.SELLMASTER_TYPE = row["SELLMASTER_TYPE"].TryParseToShort();
                    item.SELLMASTER_TYPE_TEXT = Enum.GetName(typeof(SellMasterTypeEnum), item.SELLMASTER_TYPE);
                }

                item.SELLMASTER_DATE = HZQR.Common.Common.Common.TranslateDateTime(row["SELLMASTER_DATE"].ToString());
                item.TICKET_CODE = row["TICKET_CODE"].ToString();
                item.SELLMASTER_COUNT = row["SELLMASTER_COUNT"].TryParseToDouble();
                item.SELLMASTER_OFFPRICE = row["SELLMASTER_OFFPRICE"].TryParseToDouble();
                item.SELLMASTER_AMOUNT = row["SELLMASTER_AMOUNT"].TryParseToDouble();

                if (row["PAYMENT_TYPE"].ToString() != "")
                {
                    item.PAYMENT_TYPE = row["PAYMENT_TYPE"].TryParseToShort();
                    item.PAYMENT_TYPE_TEXT = Enum.GetName(typeof(PaymentTypeEnum), item.PAYMENT_TYPE);
                }
                else if (row["COUPON_TYPE"].ToString() != "")
                {
                    // Rows with no PAYMENT_TYPE fall back to COUPON_TYPE, so coupon sales still
                    // get a payment type and a text from PaymentTypeEnum.
                    item.PAYMENT_TYPE = row["COUPON_TYPE"].TryParseToShort();
                    item.PAYMENT_TYPE_TEXT = Enum.GetName(typeof(PaymentTypeEnum), item.PAYMENT_TYPE);
                }

                item.PAYMENT_GROUP = row["PAYMENT_GROUP"].TryParseToShort();
                item.MERCHANT_ORDER = row["MERCHANT_ORDER"].ToString();
                item.REFUND_ORDER = row["REFUND_ORDER"].ToString();
                item.SELLMASTER_DESC = row["SELLMASTER_DESC"].ToString();
                item.SELLMASTER_STATE = row["SELLMASTER_STATE"].TryParseToShort();

                // A coupon sale that records no cash and no internal amount reports its full sale
                // amount as internal. E.g. CASH_AMOUNT 0, INTERNAL_AMOUNT 0, COUPON_TYPE 2010,
                // SELLMASTER_AMOUNT 50 gives 50. A null in any tested field makes the test false,
                // and the stored INTERNAL_AMOUNT is used.
                item.INTERNAL_AMOUNT = row.Field<decimal?>("CASH_AMOUNT") == 0 && row.Field<decimal?>("INTERNAL_AMOUNT") == 0 && row.Field<decimal?>("COUPON_TYPE") >= COUPON_TYPE ? row.Field<decimal?>("SELLMASTER_AMOUNT") : row.Field<decimal?>("INTERNAL_AMOUNT");
                item.COUPON_TYPE = row["COUPON_TYPE"].TryParseToDecimal();
                result.Add(item);

                // The item is already added; the parsing below writes only into the DataRow's
                // added columns, not into the model.
                var zfbwx = row.Field<string>("SELLMASTER_DESC");

                if (!string.IsNullOrWhiteSpace(zfbwx))
                {
                    foreach (var item1 in zfbwx.Split(','))
                    {
                        // SELLMASTER_DESC is read as comma-separated TYPE:amount pairs. ALIPAY
                        // goes to OTHERPAY, WECHAT to TICKETBILL and UNIONPAY to YUNSHANFU. If a
                        // type repeats, the last pair wins, and other types are ignored.
                        var type = item1.Split(':')[0];
                        switch (type)
                        {
                            case "ALIPAY":
                                row["OTHERPAY"] = item1.Split(':')[1];
                                break;
                            case "WECHAT":
                                row["TICKETBILL"] = item1.Split(':')[1];
                                break;
                            case "UNIONPAY":
                                row["YUNSHANFU"] = item1.Split(':')[1];
                                break;
                            default:
                                break;
                        }

                    }
                }

            }


            // Totals are computed only when the caller passes a model to receive them.
            if (otherModel != null)
            {
                // Payment codes 1000 to 1040 each sum CASH_AMOUNT for one PAYMENT_TYPE.
                otherModel.CASH = table.Compute("sum(CASH_AMOUNT)", "PAYMENT_TYPE = 1000").TryParseToDecimal();

                // TICKETBILL, OTHERPAY and YUNSHANFU also add the matching parts of combined
                // payments parsed from SELLMASTER_DESC above.
                otherModel.TICKETBILL = table.Compute("sum(CASH_AMOUNT)", "PAYMENT_TYPE = 1010").TryParseToDecimal()
                    + table.Compute("sum(TICKETBILL)", "").TryParseToDecimal();

                otherModel.OTHERPAY = table.Compute("sum(CASH_AMOUNT)", "PAYMENT_TYPE = 1020").TryParseToDecimal()
                    + table.Compute("sum(OTHERPAY)", "").TryParseToDecimal();

                otherModel.CREDITCARD = table.Compute("sum(CASH_AMOUNT)", "PAYMENT_TYPE = 1030").TryParseToDecimal();

                otherModel.YUNSHANFU = table.Compute("sum(CASH_AMOUNT)", "PAYMENT_TYPE = 1040").TryParseToDecimal()
                    + table.Compute("sum(YUNSHANFU)", "").TryParseToDecimal();

                // Coupon totals sum INTERNAL_AMOUNT as stored in the table, not the derived value
                // placed on the models.
                otherModel.COUPONTYPE_2010 = table.Compute("sum(INTERNAL_AMOUNT)", "COUPON_TYPE = 2010").TryParseToDecimal();
                otherModel.COUPONTYPE_2020 = table.Compute("sum(INTERNAL_AMOUNT)", "COUPON_TYPE = 2020").TryParseToDecimal();
                otherModel.COUPONTYPE_2030 = table.Compute("sum(INTERNAL_AMOUNT)", "COUPON_TYPE = 2030").TryParseToDecimal();
                otherModel.COUPONTYPE_2040 = table.Compute("sum(INTERNAL_AMOUNT)", "COUPON_TYPE = 2040").TryParseToDecimal();

                // Sale-type totals sum SELLMASTER_AMOUNT per SELLMASTER_TYPE.
                otherModel.SELLMASTERTYPE_1010 = table.Compute("sum(SELLMASTER_AMOUNT)", "SELLMASTER_TYPE = 1010").TryParseToDecimal();
                otherModel.SELLMASTERTYPE_1020 = table.Compute("sum(SELLMASTER_AMOUNT)", "SELLMASTER_TYPE = 1020").TryParseToDecimal();
                otherModel.SELLMASTERTYPE_1030 = table.Compute("sum(SELLMASTER_AMOUNT)", "SELLMASTER_TYPE = 1030").TryParseToDecimal();
                otherModel.SELLMASTERTYPE_1040 = table.Compute("sum(SELLMASTER_AMOUNT)", "SELLMASTER_TYPE = 1040").TryParseToDecimal();
            }

            return result;
        }

        /// <summary>
        /// Compares mobile-payment sales with third-party royalty records for the given shops and
        /// dates. It returns trades found on only one side, plus trades on both sides whose amounts
        /// differ, newest PayDateStr first. With isNew true, the cached list is ignored and then
        /// replaced.
        /// </summary>
        public static List<SellMasterCompareRes> GetSellMasterCompareList(Transaction transaction, string serverpartShopIds, string startDate, string endDate,bool isNew=false)
        {

            var result = new List<SellMasterCompareRes>();

            // The key joins the three strings with no separator, so the same characters split
            // differently between the arguments map to one entry.
            var cacheKey = serverpartShopIds + startDate + endDate;
            // A cache hit returns the stored list object itself, not a copy.
            if (!isNew && HttpRuntime.Cache[cacheKey] != null)
            {
                result = (List<SellMasterCompareRes>)HttpRuntime.Cache[cacheKey];
                return result;
            }

            //交易汇总记录
            var selectModel = new SearchModel<YSSELLMASTERModel>()
            {
                SearchParameter = new YSSELLMASTERModel() { SELLMASTER_DATE_Start = startDate, SELLMASTER_DATE_End = endDate, SERVERPARTSHOP_ID = serverpartShopIds },
                PageIndex = 1,
                PageSize = 999999
            };

            int total = 0;

            // PageSize 999999 on page 1 loads effectively all matching rows in one page. The
            // search is driven only by SERVERPARTSHOP_ID, so empty shop IDs yield no mobile
            // trades.
            var mobileList = YSSELLMASTERHelper.GetYSSELLMASTERList(transaction, ref total, selectModel);

            var mobileTradeModel = new List<TransactionsModel>();
            foreach (var item in mobileList)
            {
                // Each sale becomes a TransactionsModel keyed by SELLMASTER_CODE. State 1 is
                // labelled as manually confirmed, 0 as failed, and any other value as successful.
                var mobileItem = new TransactionsModel
                {
                    TradeNo = item.SELLMASTER_CODE,
                    Amount = (decimal)item.SELLMASTER_AMOUNT.GetValueOrDefault(),
                    PayDate = item.SELLMASTER_DATE,
                    ServerpartCode = item.SERVERPARTCODE,
                    ServerpartShopName = item.SHOPNAME,
                    ServerpartName = item.SERVERPART_NAME,
                    ServerpartShopCode = item.SHOPCODE,
                    ServerpartID = item.SERVERPART_ID,
                    ServerpartShopID = item.SERVERPARTSHOP_ID,
                    MachineCode = item.MACHINECODE,
                    PaymentType = ((PaymentTypeEnum)item.PAYMENT_TYPE).ToString(),
                    MobileRecordState = item.SELLMASTER_STATE == 1 ? "人工确认" : (item.SELLMASTER_STATE == 0 ? "交易失败" : "交易成功")
                };

                //组合
                if (item.PAYMENT_GROUP == 1)
                {
                    // For a combined payment, only the ALIPAY, WECHAT and UNIONPAY parts count.
                    // E.g. ALIPAY:10,CASH:5,WECHAT:2.5 gives 12.5.
                    if (!string.IsNullOrWhiteSpace(item.SELLMASTER_DESC))
                    {
                        decimal amount = 0;
                        foreach (var descItem in item.SELLMASTER_DESC.Split(','))
                        {
                            var type = descItem.Split(':')[0];
                            if (type == "ALIPAY" || type == "WECHAT" || type == "UNIONPAY")
                            {
                                amount = amount + descItem.Split(':')[1].TryParseToDecimal();
                            }
                        }

                        mobileItem.Amount = amount;
                    }
                    else
                    {
                        // A combined payment with no description cannot be split and is left out
                        // of the comparison.
                        mobileItem.Amount = 0;
                        continue;
                    }
                }
                else
                {
                    //现金支付
                    if (item.PAYMENT_TYPE == 1000)
                    {
                        // Pure cash sales have no third-party counterpart, so they are skipped.
                        continue;
                    }

                    //券
                    if (item.PAYMENT_TYPE > 2000)
                    {
                        // Coupon payment types above 2000 are skipped for the same reason.
                        continue;
                    }
                }

                mobileTradeModel.Add(mobileItem);
            }


            #region 第三方交易记录
            // Loads the business codes of the requested shops from active merchants (state 1),
            // leaving out two fixed service area codes. The IDs pass through ToSafeIdList first.
            string sql = @"SELECT 
                    B.PROVINCE_CODE,B.SERVERPART_ID,B.SERVERPART_CODE,B.SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_CODE,B.SERVERPARTSHOP_NAME ,B.BUSINESS_CODE
                FROM 
                    COOP_MERCHANT.T_BUSINESSMCH A,
                    COOP_MERCHANT.T_BUSINESSSHOPCODE B 
                WHERE 
                    A.SUBMERCHANT_CODE = B.MERCHANT_CODE AND 
                    B.SERVERPART_CODE NOT IN ('348888','899999') AND 
                    A.BUSINESSMCH_STATE = 1 AND B.SERVERPARTSHOP_ID in (" + ToSafeIdList(selectModel.SearchParameter.SERVERPARTSHOP_ID) + ")";


            var dtShop = new BUSINESSSHOPCODE(transaction).ExecuteDataTable(sql);
            // The royalty list is fetched once per BUSINESS_CODE. Each record is stamped with the
            // code it came from, so it can be matched back to its shop row.
            var lorsaliaTradeModel = dtShop.AsEnumerable().Select(s => s.Field<string>("BUSINESS_CODE")).ToList()
                .SelectMany(s =>
                {
                    var list = MobilePayHelper.GetLorsaliaRoyaltyListForAll(startDate, endDate, s);
                    list.ForEach(x => { x.BUSINESS_CODE = s; });
                    return list;
                }).ToList()
                .Select(lorsaliaResult =>
                {
                    // The machine code is taken from characters 12 to 15 of out_trade_no, and the
                    // date has its dashes turned into slashes.
                    var tradeModel = new TransactionsModel
                    {
                        TradeNo = lorsaliaResult.out_trade_no,
                        Amount = lorsaliaResult.price.TryParseToDecimal(),
                        PayDate = lorsaliaResult.pay_date.Replace("-", "/"),
                        MachineCode = lorsaliaResult.out_trade_no.Substring(12, 4),
                        LorsaliaRecordState = lorsaliaResult.royalty_status.Replace("分账", "交易")
                    };

                    // Shop details come from the first shop row with the same BUSINESS_CODE.
                    // Without a match, those fields stay unset.
                    var sqlInfo = dtShop.AsEnumerable().FirstOrDefault(x => x.Field<string>("BUSINESS_CODE") == lorsaliaResult.BUSINESS_CODE);

                    if (sqlInfo != null)
                    {
                        tradeModel.ServerpartCode = sqlInfo["SERVERPART_CODE"].ToString();
                        tradeModel.ServerpartName = sqlInfo["SERVERPART_NAME"].ToString();
                        tradeModel.ServerpartShopName = sqlInfo["SERVERPARTSHOP_NAME"].ToString();
                        tradeModel.ServerpartShopCode = sqlInfo["SERVERPARTSHOP_CODE"].ToString();
                        tradeModel.ServerpartID = sqlInfo["SERVERPART_ID"].ToString().TryParseToInt();
                        tradeModel.ServerpartShopID = sqlInfo["SERVERPARTSHOP_ID"].ToString();
                        tradeModel.PaymentType = "";
                    }

                    return tradeModel;
                }).ToList();
            #endregion

            // Both set operations below use EntiyComparer to decide when a mobile trade and a
            // third-party trade count as the same.
            var comparer = new EntiyComparer();


            // Except gives the trades present on one side only. Intersect yields the matched
            // trades as taken from the mobile list.
            var mobilelFind = mobileTradeModel.Except(lorsaliaTradeModel, comparer).ToList();
            var lorsaliaFind = lorsaliaTradeModel.Except(mobileTradeModel, comparer).ToList();
            var rowFind = mobileTradeModel.Intersect(lorsaliaTradeModel, comparer).ToList();

            foreach (var item in mobilelFind)
            {
                var model = new SellMasterCompareRes
                {
                    TradeNo = item.TradeNo,
                    MobilePayAmount = item.Amount,
                    MobileRecordState = item.MobileRecordState,
                    LorsaliaAmount = null,
                    LorsaliaRecordState = "订单不存在",
                    PayDateStr = item.PayDate,
                    ServerpartCode = item.ServerpartCode,
                    ServerpartShopName = item.ServerpartShopName,
                    ServerpartName = item.ServerpartName,
                    ServerpartShopCode = item.ServerpartShopCode,
                    ServerpartID = item.ServerpartID,
                    ServerpartShopID = item.ServerpartShopID,
                    MachineCode = item.MachineCode,
                    PaymentType = item.PaymentType
                };

                result.Add(model);
                
            }


            foreach (var item in lorsaliaFind)
            {
                var model = new SellMasterCompareRes
                {
                    TradeNo = item.TradeNo,
                    MobilePayAmount = null,
                    MobileRecordState = "订单不存在",
                    LorsaliaAmount = item.Amount,
                    LorsaliaRecordState = item.LorsaliaRecordState,
                    PayDateStr = item.PayDate,
                    ServerpartCode = item.ServerpartCode,
                    ServerpartShopName = item.ServerpartShopName,
                    ServerpartName = item.ServerpartName,
                    ServerpartShopCode = item.ServerpartShopCode,
                    ServerpartID = item.ServerpartID,
                    ServerpartShopID = item.ServerpartShopID,
                    MachineCode = item.MachineCode,
                    PaymentType = item.PaymentType
                };

                result.Add(model);
               
            }

            foreach (var item in rowFind)
            {
                // Both rows are looked up by TradeNo in their own lists, so the two amounts can be
                // compared.
                var lorsaliaRow = lorsaliaTradeModel.First(s => s.TradeNo == item.TradeNo);
                var mobileRow = mobileTradeModel.First(s => s.TradeNo == item.TradeNo);

                // Matched trades with equal amounts are not reported; only differing amounts
                // produce a row.
                if (lorsaliaRow.Amount != mobileRow.Amount)
                {
                    var model = new SellMasterCompareRes
                    {
                        TradeNo = item.TradeNo,
                        MobilePayAmount = mobileRow.Amount,
                        LorsaliaAmount = lorsaliaRow.Amount,
                        LorsaliaRecordState = lorsaliaRow.LorsaliaRecordState,
                        MobileRecordState = mobileRow.MobileRecordState,
                        PayDateStr = item.PayDate,
                        ServerpartCode = item.ServerpartCode,
                        ServerpartShopName = item.ServerpartShopName,
                        ServerpartName = item.ServerpartName,
                        ServerpartShopCode = item.ServerpartShopCode,
                        ServerpartID = item.ServerpartID,
                        ServerpartShopID = item.ServerpartShopID,
                        MachineCode = item.MachineCode,
                        PaymentType = item.PaymentType
                    };

                    result.Add(model);
                }
            }

            // PayDateStr is a string, so the ordering is by its text.
            var kk = result.OrderByDescending(s => s.PayDateStr).ToList();
            // Inserted with no absolute expiry and no sliding expiry, so the entry stays until
            // removed, evicted or replaced by a later call with isNew.
            System.Web.HttpRuntime.Cache.Insert(cacheKey, kk,null,DateTime.MaxValue,TimeSpan.Zero);
            return kk;

        }


        /// <summary>
        /// Loads unpaged sales rows by service area codes, shop codes and a date range, all
        /// optional. It maps fewer fields than the paged search, plus HOFTORDERCODE and
        /// HOFTMERCHANTCODE.
        /// </summary>
        public static List<YSSELLMASTERModel> GetYSSELLMASTERList(Transaction transaction, string ServerpartCode, string ShopCode, string TicketCode,string StartDate,string EndDate)
        {

            List<YSSELLMASTERModel> result = new List<YSSELLMASTERModel>();

            string whereSql = "";
            string keyWordSql = "";

            // Each code argument may be a comma list. Quotes are doubled before commas become
            // separators, e.g. A,B gives IN ('A','B').
            if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                whereSql = whereSql + " AND SERVERPARTCODE IN ('" + ServerpartCode.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(ShopCode))
            {
                whereSql = whereSql + " AND SHOPCODE IN ('" + ShopCode.Replace("'", "''").Replace(",", "','") + "')";
            }
            // Only the digits of the date string are kept and 000000 is appended, so the input
            // must reduce to yyyyMMdd to line up with the stored yyyyMMddHHmmss values.
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                whereSql = whereSql + " AND SELLMASTER_DATE >= " + new string(StartDate.Where(char.IsDigit).ToArray()) + "000000";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // The end bound is strict at the start of EndDate's day, so sales on that day
                // itself are excluded, unlike the paged search, which appends 240000.
                whereSql = whereSql + " AND SELLMASTER_DATE < " + new string(EndDate.Where(char.IsDigit).ToArray()) + "000000";
            }

            // As in the paged search, rows with SELLMASTER_STATE 0 are never returned.
            string sql = "SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLMASTER WHERE SELLMASTER_STATE NOT IN (0)" + whereSql;
            DataTable table = new SELLDATA(transaction).ExecuteDataTable(sql);

            #region 关键字过滤

            if (keyWordSql != "")
            {
                table.DefaultView.RowFilter = keyWordSql;
            }
            #endregion

            // Rows are read from table.Rows in query order; no sorting or paging is applied here.
            foreach (DataRow row in table.Rows)
            {
                YSSELLMASTERModel item = new YSSELLMASTERModel();

                item.SELLMASTER_CODE = row["SELLMASTER_CODE"].ToString();
                item.SERVERPARTCODE = row["SERVERPARTCODE"].ToString();
                item.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                item.SHOPCODE = row["SHOPCODE"].ToString();
                item.SHOPNAME = row["SHOPNAME"].ToString();
                item.MACHINECODE = row["MACHINECODE"].ToString();
                item.SELLWORKER_CODE = row["SELLWORKER_CODE"].ToString();
                item.SELLWORKER_NAME = row["SELLWORKER_NAME"].ToString();

                if (row["SELLMASTER_TYPE"].ToString() != "")
                {
                    item.SELLMASTER_TYPE = row["SELLMASTER_TYPE"].TryParseToShort();
                    item.SELLMASTER_TYPE_TEXT = Enum.GetName(typeof(SellMasterTypeEnum), item.SELLMASTER_TYPE);
                }

                item.SELLMASTER_DATE = HZQR.Common.Common.Common.TranslateDateTime(row["SELLMASTER_DATE"].ToString());
                item.TICKET_CODE = row["TICKET_CODE"].ToString();
                item.SELLMASTER_COUNT = row["SELLMASTER_COUNT"].TryParseToDouble();
                item.SELLMASTER_OFFPRICE = row["SELLMASTER_OFFPRICE"].TryParseToDouble();
                item.SELLMASTER_AMOUNT = row["SELLMASTER_AMOUNT"].TryParseToDouble();

                if (row["PAYMENT_TYPE"].ToString() != "")
                {
                    item.PAYMENT_TYPE = row["PAYMENT_TYPE"].TryParseToShort();
                    item.PAYMENT_TYPE_TEXT = Enum.GetName(typeof(PaymentTypeEnum), item.PAYMENT_TYPE);
                }
                else if (row["COUPON_TYPE"].ToString() != "")
                {
                    item.PAYMENT_TYPE = row["COUPON_TYPE"].TryParseToShort();
                    item.PAYMENT_TYPE_TEXT = Enum.GetName(typeof(PaymentTypeEnum), item.PAYMENT_TYPE);
                }

                item.PAYMENT_GROUP = row["PAYMENT_GROUP"].TryParseToShort();
                item.MERCHANT_ORDER = row["MERCHANT_ORDER"].ToString();
                item.REFUND_ORDER = row["REFUND_ORDER"].ToString();
                // These two order fields are mapped only by this overload.
                item.HOFTORDERCODE = row["HOFTORDERCODE"].ToString();
                item.HOFTMERCHANTCODE = row["HOFTMERCHANTCODE"].ToString();
                item.SELLMASTER_DESC = row["SELLMASTER_DESC"].ToString();

                result.Add(item);

            }

           


            return result;
        }

        /// <summary>
        /// Reduces a comma-separated ID string to the entries that parse as long, so only numbers
        /// reach the IN lists built with it.
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
                return "";

            // Entries are trimmed and non-numeric ones dropped, e.g. " 12, x,34" gives "12,34".
            // Null, empty or all-invalid input yields an empty string.
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => { long id; return long.TryParse(s, out id); }));
        }
    }
}
