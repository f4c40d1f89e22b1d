/*
 * Rebuilds one day's per-machine daily settlement rows in HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY from
 * sales master records. The ID lists and date are checked first, then the matching shops are
 * loaded. For each shop, the existing daily rows and that day's sales records are read, and the
 * sales are summed per machine code. Each machine's totals then either update its existing daily
 * row or insert a new one. Every query and write goes through the same caller-supplied
 * transaction, and QuoteLiteral escapes the text values built into SQL and filter strings.
 */
using System;
using System.Data;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class EndaccountHelper
    {
        /// <summary>
        /// 重建日账
        /// </summary>
        public static bool RebuildDailyAccount(Transaction transaction, string ServerpartId, string ServerpartShopId, string StatisticsDate)
        {
            string sql;

            // Filter fragment appended to the shop query; shop IDs take priority over service-area
            // IDs when both are given.
            string shopwhere = "";
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                // The list is concatenated straight into IN (...), so every comma-separated item
                // must parse as a long: "12, 34" passes, while "12,a" or a trailing "12," returns
                // false before any query runs.
                if (ServerpartShopId.Split(',').Any(id => !long.TryParse(id.Trim(), out _)))
                {
                    return false;
                }
                shopwhere = " AND SERVERPARTSHOP_ID IN (" + ServerpartShopId + ")";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                if (ServerpartId.Split(',').Any(id => !long.TryParse(id.Trim(), out _)))
                {
                    return false;
                }
                // Only the service-area branch also requires ISVALID = 1; shops picked by explicit
                // ID are taken regardless of that flag.
                shopwhere = " AND SERVERPART_ID IN (" + ServerpartId + ") AND ISVALID = 1";
            }
            else
            {
                return false;
            }

            // Parsed with the current culture; an unparsable date returns false with nothing
            // written.
            if (!DateTime.TryParse(StatisticsDate, out DateTime statisticsDate))
            {
                return false;
            }

            //取得服务区门店
            var serverpartshops = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction)
                .FillCollection("WHERE SHOPCODE IS NOT NULL" + shopwhere);
            // No matching shop with a SHOPCODE falls through to return false.
            if (serverpartshops.Count > 0)
            {
                // The service area is loaded from the first shop only, and its PROVINCE_CODE is
                // written on every inserted row, even when shops from several service areas match.
                SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART serverpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                serverpart.SERVERPART_ID = serverpartshops[0].SERVERPART_ID;

                serverpart.Select();

                foreach (var item in serverpartshops)
                {
                    // Existing valid daily rows for this shop whose start date is the statistics
                    // day, later matched to machines by MACHINECODE.
                    sql = string.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                        WHERE VALID = 1 AND SERVERPART_ID = {0} AND SHOPCODE = '{1}' AND 
                            ENDACCOUNT_STARTDATE = TO_DATE('{2}','YYYY/MM/DD')",
                        item.SERVERPART_ID, QuoteLiteral(item.SHOPCODE), statisticsDate.ToString("yyyy/MM/dd"));

                    DataTable dtEndaccount = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);

                    // SELLMASTER_DATE is compared as a number of the form yyyyMMddHHmmss, so the
                    // range yyyyMMdd000000 to yyyyMMdd240000 spans the whole day; only records
                    // with SELLMASTER_STATE above zero are read.
                    sql = string.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLMASTER 
                        WHERE SELLMASTER_STATE > 0 AND SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND 
                            SELLMASTER_DATE BETWEEN {2}000000 AND {2}240000",
                        QuoteLiteral(item.SERVERPART_CODE), QuoteLiteral(item.SHOPCODE), statisticsDate.ToString("yyyyMMdd"));
                    DataTable dtSellmaster = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction).ExecuteDataTable(sql);

                    // Distinct machine codes among the day's sales; each one yields at most one
                    // daily row.
                    var machineList = dtSellmaster.DefaultView.ToTable(true, "MACHINECODE");

                    foreach (DataRow drMachine in machineList.Rows)
                    {
                        // Rows for this machine with TRANSFER_STATE null or positive are grouped
                        // on a key that is constant within the machine, so the list holds a single
                        // summary read as summary[0]. CreditCard adds PAYMENT_TYPE 1040 cash
                        // amounts to the INTERNAL_AMOUNT of COUPON_TYPE 2010. OtherPay takes
                        // INTERNAL_AMOUNT from every other coupon row, including rows whose
                        // COUPON_TYPE is null, because the lifted != yields true for null.
                        // CostBill merges types 1020 and 1030.
                        var summary = dtSellmaster.AsEnumerable()
                            .Where(t => t.Field<string>("MACHINECODE") == drMachine[0].ToString() && (t.Field<decimal?>("TRANSFER_STATE") == null || t.Field<decimal?>("TRANSFER_STATE") > 0))
                            .GroupBy(t => new
                            {
                                t0 = t.Field<string>("SERVERPARTCODE"),
                                t1 = t.Field<string>("SHOPCODE"),
                                t2 = t.Field<string>("MACHINECODE")
                            }).Select(m => new
                            {
                                m.Key.t0,
                                m.Key.t1,
                                m.Key.t2,
                                TicketCount = m.Count(),
                                TotalCount = m.Sum(o => o.Field<decimal?>("SELLMASTER_COUNT")),
                                TotalSellAmount = m.Sum(o => o.Field<decimal?>("SELLMASTER_AMOUNT")),
                                TotalOffAmount = m.Sum(o => o.Field<decimal?>("SELLMASTER_OFFPRICE")),
                                Cash = m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1000).Sum(o => o.Field<decimal?>("CASH_AMOUNT")),
                                CreditCard = m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1040).Sum(o => o.Field<decimal?>("CASH_AMOUNT")).TryParseToDecimal(0.00M)
                                            + m.Where(o => o.Field<decimal?>("COUPON_TYPE") == 2010).Sum(o => o.Field<decimal?>("INTERNAL_AMOUNT")).TryParseToDecimal(0.00M),
                                TicketBill = m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1010).Sum(o => o.Field<decimal?>("CASH_AMOUNT")).TryParseToDecimal(0.00M),
                                VIPPerson = m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1050).Sum(o => o.Field<decimal?>("CASH_AMOUNT")),
                                OtherPay = m.Where(o => o.Field<decimal?>("COUPON_TYPE") != 2010).Sum(o => o.Field<decimal?>("INTERNAL_AMOUNT")),
                                CostBill = m.Where(o => o.Field<decimal?>("PAYMENT_TYPE") == 1020 || o.Field<decimal?>("PAYMENT_TYPE") == 1030).Sum(o => o.Field<decimal?>("CASH_AMOUNT")).TryParseToDecimal()
                            }).ToList();

                        // SELLMASTER_DESC on this machine's PAYMENT_GROUP = 1 rows holds
                        // comma-separated NAME:amount pairs. For example, "wechat:12.5,ALIPAY:3"
                        // adds 12.5 to modileAmount and 3 to aliPayAmount, because tags are
                        // matched after ToUpper and UNIONPAY shares the ALIPAY bucket.
                        decimal modileAmount = 0;
                        decimal aliPayAmount = 0;
                        // DataTable.Select filter string; the machine code goes through
                        // QuoteLiteral so a quote inside it stays within the literal.
                        foreach (var sellmaster in dtSellmaster.Select("MACHINECODE = '" + QuoteLiteral(drMachine[0]) + "' and PAYMENT_GROUP = 1"))
                        {
                            if (sellmaster["SELLMASTER_DESC"].ToString() != "")
                            {
                                foreach (var item4 in sellmaster["SELLMASTER_DESC"].ToString().Split(','))
                                {
                                    switch (item4.ToUpper().Split(':')[0])
                                    {
                                        case "WECHAT":
                                            modileAmount += item4.Split(':')[1].TryParseToDecimal();
                                            break;
                                        case "ALIPAY":
                                        case "UNIONPAY":
                                            aliPayAmount += item4.Split(':')[1].TryParseToDecimal();
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }

                        // When a daily row already exists for the machine, only the first match is
                        // considered. It is rewritten only if TOTALSELLAMOUNT, TICKETBILL or
                        // OTHERPAY differ from the new summary; a change confined to other totals
                        // leaves the row as it was.
                        if (dtEndaccount.Select("MACHINECODE = '" + QuoteLiteral(drMachine[0]) + "'").Any())
                        {
                            DataRow dr = dtEndaccount.Select("MACHINECODE = '" + QuoteLiteral(drMachine[0]) + "'")[0];

                            if (dr["TOTALSELLAMOUNT"].TryParseToDecimal() != summary[0].TotalSellAmount
                                || dr["TICKETBILL"].TryParseToDecimal() != summary[0].TicketBill
                                || dr["OTHERPAY"].TryParseToDecimal() != summary[0].OtherPay)
                            {
                                // Placeholders {3} and {5} are reused, so CASHPAY gets the total
                                // sell amount and CASHPAY_DOWNLORD gets the cash sum.
                                // DESCRIPTION_DATE is stamped with the database time.
                                sql = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                                    SET TICKETCOUNT = {1},TOTALCOUNT = {2},
                                        TOTALSELLAMOUNT = {3},TOTALOFFAMOUNT = {4},
                                        CASH = {5},CREDITCARD = {6},TICKETBILL = {7},
                                        VIPPERSON = {8},COSTBILL = {9},OTHERPAY = {10},
                                        CASHPAY = {3},CASHPAY_DOWNLORD = {5},
                                        DESCRIPTION_DATE = SYSDATE 
                                    WHERE ENDACCOUNT_ID = {0}",
                                    dr["ENDACCOUNT_ID"], summary[0].TicketCount.TryParseToDecimal(), summary[0].TotalCount.TryParseToDecimal(),
                                    summary[0].TotalSellAmount.TryParseToDecimal(), summary[0].TotalOffAmount.TryParseToDecimal(), summary[0].Cash.TryParseToDecimal(),
                                    summary[0].CreditCard.TryParseToDecimal(), summary[0].TicketBill.TryParseToDecimal(), summary[0].VIPPerson.TryParseToDecimal(),
                                    summary[0].CostBill.TryParseToDecimal(), summary[0].OtherPay.TryParseToDecimal());

                                new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                            }
                        }
                        else
                        {
                            // The ID comes from SEQ_ENDACCOUNT. ENDACCOUNT_DATE and
                            // STATISTICS_DATE are both set to 23:59:59 of the day.
                            // ENDACCOUNT_STARTDATE takes the parsed date with its own time of day,
                            // which is midnight for a date-only input. TREATMENT_MARK and
                            // DIFFERENT_PRICE start at 0, VALID at 1, and CASHPAY and
                            // CASHPAY_DOWNLORD reuse the total sell amount ({11}) and cash ({13}).
                            sql = string.Format(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                                    ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						            PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,
						            SHOPCODE,SHOPNAME,MACHINECODE,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						            TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,
						            TREATMENT_MARK,DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE,DESCRIPTION_DATE) 
					            VALUES (HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL,{0},'{1}','{2}',{3},
                                    TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						            TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS'),
						            TO_DATE('{5}','YYYY/MM/DD HH24:MI:SS'),'{6}','{7}','{8}',
                                    {9},{10},{11},{12},{13},{14},{15},{16},{17},{18},0,SYSDATE,1,{11},{13},0,SYSDATE)",
                                    item.SERVERPART_ID, QuoteLiteral(item.SERVERPART_CODE), QuoteLiteral(item.SERVERPART_NAME), serverpart.PROVINCE_CODE,
                                    statisticsDate.ToString("yyyy/MM/dd") + " 23:59:59", statisticsDate.ToString("yyyy/MM/dd HH:mm:ss"),
                                    QuoteLiteral(item.SHOPCODE), QuoteLiteral(item.SHOPNAME), QuoteLiteral(drMachine[0]), summary[0].TicketCount.TryParseToDecimal(), summary[0].TotalCount.TryParseToDecimal(),
                                    summary[0].TotalSellAmount.TryParseToDecimal(), summary[0].TotalOffAmount.TryParseToDecimal(), summary[0].Cash.TryParseToDecimal(),
                                    summary[0].CreditCard.TryParseToDecimal(), summary[0].TicketBill.TryParseToDecimal(), summary[0].VIPPerson.TryParseToDecimal(),
                                    summary[0].CostBill.TryParseToDecimal(), summary[0].OtherPay.TryParseToDecimal());

                            new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteNonQuery(sql);
                        }
                    }
                }

                // True once any shop matched, whether or not any row was inserted or updated.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Doubles single quotes, so O'Brien becomes O''Brien inside a quoted SQL or filter
        /// literal. A null value returns null, which string.Format renders as an empty string.
        /// </summary>
        private static string QuoteLiteral(object value)
        {
            return value?.ToString().Replace("'", "''");
        }
    }
}
