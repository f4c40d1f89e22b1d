/*
 * Builds the figures for checking a shift bill against its mobile payments, commodity sales and
 * correction records, by running Oracle SQL through business objects bound to the caller's
 * Transaction. GetMobilePayData first writes channel results from MobilePayHelper back into
 * T_MOBILE_PAY.MOBILEPAY_DESC and then sums adjustments. Because of those writes, later reads of
 * that column, including those in GetMobilePayDataList, see the refreshed descriptions.
 * Server-part, shop and machine codes are passed through EscapeSqlText before being placed in
 * quoted literals, and comma-separated type ids are passed through JoinNumericIds. The methods
 * keep no state of their own beyond the shared transaction.
 */
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class DataVerificationHelper
    {
        /// <summary>
        /// 获取移动支付配置的账单数据信息
        /// </summary>
        public static CountAmountModel GetMobilePayData(Transaction transaction, int ReloadType, string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, string ENDACCOUNT_STARTDATE, string ENDACCOUNT_DATE, decimal? TICKET_COUNT, decimal? FACT_AMOUNT, decimal MOBILEPAYMENT)
        {
            // The result starts from the stored ticket count and fact amount. It is returned
            // unchanged when a fact amount is already stored and ReloadType is not 1.
            CountAmountModel countAmountModel = new CountAmountModel
            {
                count = TICKET_COUNT.TryParseToDecimal(),
                amount = FACT_AMOUNT.TryParseToDecimal()
            };
            // Recalculation happens only when no fact amount has been stored yet, or when the
            // caller forces it with ReloadType 1.
            if (!FACT_AMOUNT.HasValue || ReloadType == 1)
            {
                // Holds the optional date-window clause, which is reused by both the ticket query
                // and the sum query at 74 so that both cover the same window.
                string text = string.Empty;
                // Each bound is added only when supplied, so a missing start or end leaves that
                // side of the window open; values must match the YYYY-MM-DD HH24:MI:SS mask.
                if (!string.IsNullOrEmpty(ENDACCOUNT_STARTDATE))
                {
                    text = text + " AND MOBILEPAY_DATE >= TO_DATE('" + EscapeSqlText(ENDACCOUNT_STARTDATE) + "','YYYY-MM-DD HH24:MI:SS')";
                }
                if (!string.IsNullOrEmpty(ENDACCOUNT_DATE))
                {
                    text = text + " AND MOBILEPAY_DATE <= TO_DATE('" + EscapeSqlText(ENDACCOUNT_DATE) + "','YYYY-MM-DD HH24:MI:SS')";
                }
                CONFIGURATION cONFIGURATION = new CONFIGURATION(transaction);
                // Only tickets with a positive amount are listed here; negative-amount rows are
                // handled separately by the update at 71.
                string sql = string.Format("SELECT \r\n                        TICKET_CODE,MOBILEPAY_OPERATORS,MOBILEPAY_RESULT,MOBILEPAY_DESC\r\n                    FROM \r\n                        HIGHWAY_EXCHANGE.T_MOBILE_PAY \r\n                    WHERE \r\n                        TICKET_AMOUNT > 0 AND SERVERPARTCODE = '{0}' AND \r\n                        SHOPCODE = '{1}' AND MACHINECODE = '{2}'{3}", EscapeSqlText(SERVERPARTCODE), EscapeSqlText(SHOPCODE), EscapeSqlText(MACHINECODE), text);
                DataTable dataTable = cONFIGURATION.ExecuteDataTable(sql, null, 0, 0);
                // When no positive ticket exists, the count keeps its stored value and the amount
                // becomes MOBILEPAYMENT (see 83).
                if (dataTable.Rows.Count > 0)
                {
                    // The count becomes the number of positive tickets. The amount starts from
                    // MOBILEPAYMENT and is later adjusted at 78; for example, 500 plus a 20
                    // result-0 SUCCESS ticket minus a 30 result-1 FAILED ticket gives 490.
                    countAmountModel.count = (decimal)dataTable.Rows.Count;
                    countAmountModel.amount = MOBILEPAYMENT.TryParseToDecimal();
                    List<string> list = CommonHelper.JoinListFromDataTable(dataTable, "TICKET_CODE");
                    // Each returned item's out_trade_no is treated as a TICKET_CODE when building
                    // the update lists below.
                    List<MobilePayData> mobilePayResult = MobilePayHelper.GetMobilePayResult(transaction, SERVERPARTCODE, SHOPCODE, list);
                    if (mobilePayResult.Count > 0)
                    {
                        string text2 = "";
                        string text3 = "";
                        foreach (MobilePayData item in mobilePayResult)
                        {
                            // State 100 puts the code in the SUCCESS list and any other state puts
                            // it in the FAILED list; each code is quoted, escaped and
                            // comma-joined, giving a list such as 'A1','A2'.
                            if (item.state == 100)
                            {
                                text2 = text2 + (string.IsNullOrWhiteSpace(text2) ? "" : ",") + "'" + EscapeSqlText(item.out_trade_no) + "'";
                            }
                            else
                            {
                                text3 = text3 + (string.IsNullOrWhiteSpace(text3) ? "" : ",") + "'" + EscapeSqlText(item.out_trade_no) + "'";
                            }
                        }
                        // Each update runs only when its list is non-empty, since an empty IN ()
                        // list is not valid SQL.
                        if (!string.IsNullOrWhiteSpace(text2))
                        {
                            sql = $"UPDATE HIGHWAY_EXCHANGE.T_MOBILE_PAY\r\n                                SET MOBILEPAY_DESC = 'SUCCESS' \r\n                                WHERE \r\n                                    SERVERPARTCODE = '{EscapeSqlText(SERVERPARTCODE)}' AND SHOPCODE = '{EscapeSqlText(SHOPCODE)}' AND \r\n                                    MACHINECODE = '{EscapeSqlText(MACHINECODE)}' AND TICKET_CODE IN ({text2})";
                            cONFIGURATION.ExecuteNonQuery(sql, null);
                        }
                        if (!string.IsNullOrWhiteSpace(text3))
                        {
                            sql = $"UPDATE HIGHWAY_EXCHANGE.T_MOBILE_PAY \r\n                                SET MOBILEPAY_DESC = 'FAILED' \r\n                                WHERE \r\n                                    SERVERPARTCODE = '{EscapeSqlText(SERVERPARTCODE)}' AND SHOPCODE = '{EscapeSqlText(SHOPCODE)}' AND \r\n                                    MACHINECODE = '{EscapeSqlText(MACHINECODE)}' AND TICKET_CODE IN ({text3})";
                            cONFIGURATION.ExecuteNonQuery(sql, null);
                        }
                        // Negative-amount rows with a positive MOBILEPAY_RESULT and no description
                        // yet are marked SUCCESS. This update is not limited to the date window
                        // and only runs when the helper returned at least one result.
                        sql = $"UPDATE HIGHWAY_EXCHANGE.T_MOBILE_PAY \r\n                            SET MOBILEPAY_DESC = 'SUCCESS' \r\n                            WHERE \r\n                                SERVERPARTCODE = '{EscapeSqlText(SERVERPARTCODE)}' AND SHOPCODE = '{EscapeSqlText(SHOPCODE)}' AND \r\n                                MACHINECODE = '{EscapeSqlText(MACHINECODE)}' AND TICKET_AMOUNT < 0 AND \r\n                                MOBILEPAY_RESULT > 0 AND MOBILEPAY_DESC IS NULL";
                        cONFIGURATION.ExecuteNonQuery(sql, null);
                    }
                    // Runs after the updates so it reads the new descriptions. Result 0 with
                    // SUCCESS adds the amount, result 1 with FAILED subtracts it, and every other
                    // row contributes 0; rows of both signs are included.
                    sql = string.Format("SELECT \r\n                            SUM(CASE WHEN MOBILEPAY_RESULT = 0 AND MOBILEPAY_DESC = 'SUCCESS' THEN TICKET_AMOUNT \r\n                                WHEN MOBILEPAY_RESULT = 1 AND MOBILEPAY_DESC = 'FAILED' THEN -TICKET_AMOUNT ELSE 0 END) \r\n                        FROM \r\n                            HIGHWAY_EXCHANGE.T_MOBILE_PAY \r\n                        WHERE \r\n                            SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}'{3}", EscapeSqlText(SERVERPARTCODE), EscapeSqlText(SHOPCODE), EscapeSqlText(MACHINECODE), text);
                    dataTable = new CONFIGURATION(transaction).ExecuteDataTable(sql, null, 0, 0);
                    if (dataTable.Rows.Count > 0)
                    {
                        // An aggregate without GROUP BY returns one row, so this adds the net
                        // adjustment onto MOBILEPAYMENT.
                        countAmountModel.amount += dataTable.Rows[0][0].TryParseToDecimal();
                    }
                }
                else
                {
                    countAmountModel.amount = MOBILEPAYMENT.TryParseToDecimal();
                }
            }
            return countAmountModel;
        }

        /// <summary>
        /// 核查门店商品销量
        /// </summary>
        public static List<CommoditySaleModel> GetCommoditySaleList(Transaction transaction, string ServerpartCode, string ShopCode, string MachineCode, string StartDate, string EndDate, string CommodityTypeId)
        {
            // Each row returned by the query becomes one model in the same order.
            List<CommoditySaleModel> list = new List<CommoditySaleModel>();
            string text = "";
            if (!string.IsNullOrWhiteSpace(CommodityTypeId))
            {
                COMMODITYTYPE cOMMODITYTYPE = new COMMODITYTYPE(transaction);
                // Ids are sanitised before GetSubCommodityType expands them in place with their
                // subtypes. They are sanitised again afterwards because the expanded list is
                // spliced directly into the IN clause.
                CommodityTypeId = JoinNumericIds(CommodityTypeId);
                cOMMODITYTYPE.GetSubCommodityType(ref CommodityTypeId, CommodityTypeId);
                text = " AND COMMODITYTYPE_ID IN (" + JoinNumericIds(CommodityTypeId) + ")";
            }
            // The _HIS table is read when EndDate falls before the first day of the previous
            // month; run during the fourth month, the cutoff is the first day of the third month.
            // Only records lying wholly inside the window match, because ENDDATE is compared to
            // EndDate ({5}) and STARTDATE to StartDate ({6}).
            string sql = string.Format("SELECT \r\n                    CASE WHEN COMMODITYTYPE_CODE IS NOT NULL THEN '[' || COMMODITYTYPE_CODE || ']' || \r\n                        COMMODITYTYPE_NAME END AS COMMODITYTYPE_NAME,COMMODITY_NAME,COMMODITY_BARCODE,\r\n                    COMMODITY_CURRPRICE,TICKETCOUNT,TOTALCOUNT,TOTALOFFAMOUNT,TOTALSELLAMOUNT,RESERVE_SECONDCHAR \r\n                FROM \r\n                    HIGHWAY_EXCHANGE.T_COMMODITYSALE{0} A \r\n                WHERE \r\n                    A.SERVERPARTCODE = '{1}' AND A.SHOPCODE = '{2}' AND A.MACHINECODE = '{3}'{4} AND \r\n                    A.ENDDATE <= TO_DATE('{5}','YYYY-MM-DD HH24:MI:SS') AND \r\n                    A.STARTDATE >= TO_DATE('{6}','YYYY-MM-DD HH24:MI:SS')", ((EndDate.TryParseToDateTime() < DateTime.Parse(DateTime.Now.AddMonths(-1).ToString("yyyy/MM/01"))) ? "_HIS" : ""), EscapeSqlText(ServerpartCode), EscapeSqlText(ShopCode), EscapeSqlText(MachineCode), text, EscapeSqlText(EndDate), EscapeSqlText(StartDate));
            DataTable dataTable = new ENDACCOUNT(transaction).ExecuteDataTable(sql, null, 0, 0);
            foreach (DataRow row in dataTable.Rows)
            {
                // Columns are read by position in the SELECT order. Column 0 is "[code]name", or
                // null when the type code is missing.
                CommoditySaleModel item = new CommoditySaleModel
                {
                    CommodityType_Name = row[0].ToString(),
                    commodity_name = row[1].ToString(),
                    Commodity_Barcode = row[2].ToString(),
                    Commodity_RetailPrice = row[3].TryParseToDecimal(),
                    Ticket_Count = row[4].TryParseToDecimal(),
                    Total_Count = row[5].TryParseToDecimal(),
                    Total_OffAmount = row[6].TryParseToDecimal(),
                    Total_SellAmount = row[7].TryParseToDecimal(),
                    ScanSymbol = row[8].ToString()
                };
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 获取移动支付相关接口
        /// </summary>
        public static List<MobilePayDataModel> GetMobilePayDataList(Transaction transaction, int ExceptionType, string ServerpartCode, string ShopCode, string MachineCode, string StartDate, string EndDate)
        {
            string sql = "";
            string text = "";
            // ExceptionType picks the source: 9 reads sales masters, 0, 1 and 5 read T_MOBILE_PAY
            // with different filters, and any other value returns an empty list.
            CONFIGURATION cONFIGURATION = new CONFIGURATION(transaction);
            DataTable dataTable;
            if (ExceptionType == 9)
            {
                // Two unioned selects are used. The first takes payment types 1010, 1020 and 1030,
                // which the CASE turns into channel labels. The second takes type 1000 in
                // PAYMENT_GROUP 1, labelled cash. Both are reported as result 9 and SUCCESS.
                // SELLMASTER_DATE is compared as a yyyyMMddHHmmss number, so StartDate and EndDate
                // must parse with DateTime.Parse or an exception is thrown.
                sql = $"SELECT \r\n                            TO_DATE(SELLMASTER_DATE,'YYYY/MM/DD HH24:MI:SS') AS MOBILEPAY_DATE,\r\n                            SELLMASTER_CODE AS TICKET_CODE,SELLMASTER_AMOUNT AS TICKET_AMOUNT,\r\n                            'SUCCESS' AS MOBILEPAY_DESC,9 AS MOBILEPAY_RESULT,\r\n                            CASE PAYMENT_TYPE WHEN 1010 THEN '支付宝' WHEN 1020 THEN '微信' \r\n                                WHEN 1030 THEN '云闪付' END AS MOBILEPAY_TYPE,\r\n                            NULL AS MOBILEPAY_FEEDBACK,PAYMENT_GROUP,SELLMASTER_DESC \r\n                        FROM \r\n                            HIGHWAY_SELLDATA.T_YSSELLMASTER \r\n                        WHERE \r\n                            PAYMENT_TYPE IN (1010,1020,1030) AND SELLMASTER_STATE > 0 AND \r\n                            SERVERPARTCODE = '{EscapeSqlText(ServerpartCode)}' AND SHOPCODE = '{EscapeSqlText(ShopCode)}' AND MACHINECODE = '{EscapeSqlText(MachineCode)}' AND \r\n                            SELLMASTER_DATE >= {DateTime.Parse(StartDate).ToString("yyyyMMddHHmmss")} AND SELLMASTER_DATE <= {DateTime.Parse(EndDate).ToString("yyyyMMddHHmmss")} \r\n                        UNION ALL \r\n                        SELECT \r\n                            TO_DATE(SELLMASTER_DATE,'YYYY/MM/DD HH24:MI:SS') AS MOBILEPAY_DATE,\r\n                            SELLMASTER_CODE,SELLMASTER_AMOUNT AS TICKET_AMOUNT,\r\n                            'SUCCESS' AS MOBILEPAY_DESC,9 AS MOBILEPAY_RESULT,\r\n                            '现金' AS MOBILEPAY_TYPE,NULL,PAYMENT_GROUP,SELLMASTER_DESC \r\n                        FROM \r\n                            HIGHWAY_SELLDATA.T_YSSELLMASTER \r\n                        WHERE \r\n                            PAYMENT_TYPE IN (1000) AND PAYMENT_GROUP = 1 AND SELLMASTER_STATE > 0 AND \r\n                            SERVERPARTCODE = '{EscapeSqlText(ServerpartCode)}' AND SHOPCODE = '{EscapeSqlText(ShopCode)}' AND MACHINECODE = '{EscapeSqlText(MachineCode)}' AND \r\n                            SELLMASTER_DATE >= {DateTime.Parse(StartDate).ToString("yyyyMMddHHmmss")} AND SELLMASTER_DATE <= {DateTime.Parse(EndDate).ToString("yyyyMMddHHmmss")}";
                dataTable = cONFIGURATION.ExecuteDataTable(sql, null, 0, 0);
                // Group rows from both selects are re-priced from SELLMASTER_DESC, which holds
                // comma-separated KEY:amount pairs. Only ALIPAY, WECHAT and UNIONPAY parts count,
                // and the type becomes the label of the last one seen. For example,
                // "ALIPAY:12.5,CASH:7.5,WECHAT:3" gives 15.5 with the WeChat label.
                foreach (DataRow item in dataTable.Select("PAYMENT_GROUP = 1"))
                {
                    decimal num = 0m;
                    string[] array = item["SELLMASTER_DESC"].ToString().Split(',');
                    foreach (string text2 in array)
                    {
                        string[] array2 = text2.Split(':');
                        switch (array2[0])
                        {
                            case "ALIPAY":
                                item["MOBILEPAY_TYPE"] = "支付宝";
                                num += array2[1].TryParseToDecimal();
                                break;
                            case "WECHAT":
                                item["MOBILEPAY_TYPE"] = "微信";
                                num += array2[1].TryParseToDecimal();
                                break;
                            case "UNIONPAY":
                                item["MOBILEPAY_TYPE"] = "云闪付";
                                num += array2[1].TryParseToDecimal();
                                break;
                        }
                    }
                    // A group row with no mobile parts ends with amount 0 and is then dropped by
                    // the filter at 184.
                    item["TICKET_AMOUNT"] = num;
                }
            }
            else if (ExceptionType == 0 || ExceptionType == 1 || ExceptionType == 5)
            {
                // 0 selects rows whose cashier result is 0 or whose description is not SUCCESS,
                // with a null description counted as not SUCCESS through NVL. 1 selects manually
                // confirmed rows. 5 selects rows where the cashier result and the description
                // disagree.
                switch (ExceptionType)
                {
                    case 0:
                        text = " AND (MOBILEPAY_RESULT = '0' OR UPPER(NVL(MOBILEPAY_DESC,'0')) != 'SUCCESS')";
                        break;
                    case 1:
                        text = " AND MOBILEPAY_RESULT = 1";
                        break;
                    case 5:
                        text = " AND ((MOBILEPAY_RESULT = 0 AND UPPER(NVL(MOBILEPAY_DESC,'0')) = 'SUCCESS') OR (MOBILEPAY_RESULT IN (1,5,9) AND UPPER(NVL(MOBILEPAY_DESC,'0')) != 'SUCCESS'))";
                        break;
                }
                sql = $"SELECT * FROM HIGHWAY_EXCHANGE.T_MOBILE_PAY \r\n                        WHERE SERVERPARTCODE = '{EscapeSqlText(ServerpartCode)}' AND SHOPCODE = '{EscapeSqlText(ShopCode)}' AND MACHINECODE = '{EscapeSqlText(MachineCode)}' AND \r\n                            MOBILEPAY_DATE >= TO_DATE('{EscapeSqlText(StartDate)}','YYYY-MM-DD HH24:MI:SS') AND \r\n                            MOBILEPAY_DATE <= TO_DATE('{EscapeSqlText(EndDate)}','YYYY-MM-DD HH24:MI:SS'){text}";
                dataTable = cONFIGURATION.ExecuteDataTable(sql, null, 0, 0);
            }
            else
            {
                return new List<MobilePayDataModel>();
            }
            // Zero-amount rows are dropped and the rest are sorted newest first; ToTable
            // materialises that view as a new table in this order.
            dataTable.DefaultView.RowFilter = "TICKET_AMOUNT <> 0";
            dataTable.DefaultView.Sort = "MOBILEPAY_DATE desc";
            dataTable = dataTable.DefaultView.ToTable();
            List<MobilePayDataModel> list = new List<MobilePayDataModel>();
            foreach (DataRow row in dataTable.Rows)
            {
                MobilePayDataModel mobilePayDataModel = new MobilePayDataModel
                {
                    TicketCode = row["TICKET_CODE"].ToString(),
                    TicketAmount = row["TICKET_AMOUNT"].TryParseToDecimal(),
                    MobilePayDate = row["MOBILEPAY_DATE"].ToString()
                };
                // Raw channel codes from T_MOBILE_PAY are mapped to labels; labels already
                // produced by the type-9 query fall through the default branch unchanged.
                switch (row["MOBILEPAY_TYPE"].ToString())
                {
                    case "ALIPAY":
                        mobilePayDataModel.OperatorType = "支付宝";
                        break;
                    case "WECHAT":
                        mobilePayDataModel.OperatorType = "微信";
                        break;
                    case "UNIONPAY":
                        mobilePayDataModel.OperatorType = "云闪付";
                        break;
                    default:
                        mobilePayDataModel.OperatorType = row["MOBILEPAY_TYPE"].ToString();
                        break;
                }
                // Channel and fact states both come from MOBILEPAY_DESC, compared without regard
                // to case; anything other than SUCCESS, including empty, counts as failed.
                if (row["MOBILEPAY_DESC"].ToString().ToUpper() == "SUCCESS")
                {
                    mobilePayDataModel.ChannelTradeState = "交易成功";
                    mobilePayDataModel.FactTradeState = "交易成功";
                }
                else
                {
                    mobilePayDataModel.ChannelTradeState = "交易失败";
                    mobilePayDataModel.FactTradeState = "交易失败";
                }
                // The cashier state comes from MOBILEPAY_RESULT. Result 1 appends the feedback in
                // parentheses, and values other than 0, 1, 5 and 9 leave the state unset.
                switch (row["MOBILEPAY_RESULT"].ToString())
                {
                    case "0":
                        mobilePayDataModel.CashierTradeState = "交易失败";
                        break;
                    case "1":
                        mobilePayDataModel.CashierTradeState = "手工确认";
                        mobilePayDataModel.CashierTradeState = mobilePayDataModel.CashierTradeState + "(" + row["MOBILEPAY_FEEDBACK"] + ")";
                        break;
                    case "5":
                        mobilePayDataModel.CashierTradeState = "交易成功";
                        break;
                    case "9":
                        mobilePayDataModel.CashierTradeState = "交易成功";
                        break;
                }
                list.Add(mobilePayDataModel);
            }
            return list;
        }

        /// <summary>
        /// 获取账单核对页面中的账单状态
        /// </summary>
        public static SupplementModel GetEndaccountSupplement(Transaction transaction, int EndaccountId, decimal Revenue_Amount, decimal FactAmount_Mobilepayment)
        {
            // The bill is loaded by id; when Select finds nothing the method returns null at 328.
            ENDACCOUNT eNDACCOUNT = new ENDACCOUNT(transaction)
            {
                ENDACCOUNT_ID = EndaccountId
            };
            if (eNDACCOUNT.Select())
            {
                // Seeded from the stored bill. Cashier mobile payment is TICKETBILL plus OTHERPAY.
                // The fact amount prefers the stored FACT_AMOUNT over the caller's value, and
                // SaleCorrect_Amount starts as FACTAMOUNT.
                SupplementModel supplementModel = new SupplementModel
                {
                    EndaccountId_Encrypt = eNDACCOUNT.ENDACCOUNT_ID_Encrypt,
                    Revenue_Amount = Revenue_Amount,
                    TotalSell_Amount = eNDACCOUNT.TOTALSELLAMOUNT.TryParseToDecimal(),
                    Cashier_Mobilepayment = eNDACCOUNT.TICKETBILL.TryParseToDecimal() + eNDACCOUNT.OTHERPAY.TryParseToDecimal(),
                    FactAmount_Mobilepayment = (eNDACCOUNT.FACT_AMOUNT.HasValue ? eNDACCOUNT.FACT_AMOUNT.TryParseToDecimal() : FactAmount_Mobilepayment),
                    Account_Correct = eNDACCOUNT.SALE_CORRECT.TryParseToDecimal(),
                    Correct_TotalAmount = eNDACCOUNT.CORRECT_AMOUNT.TryParseToDecimal(),
                    Correct_MobilePayAmount = eNDACCOUNT.MOBILE_CORRECT.TryParseToDecimal(),
                    Correct_CashAmount = eNDACCOUNT.CASH_CORRECT.TryParseToDecimal(),
                    SaleCorrect_Amount = eNDACCOUNT.FACTAMOUNT.TryParseToDecimal(),
                    Supplement_TotalAmount = 0m,
                    Check_Replenish = 0m
                };
                // Supplement totals are keyed by server part id and the encrypted bill id used as
                // the ticket code.
                DataTable dataTable = eNDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.V_SUPPLEMENT WHERE SERVERPART_ID = " + eNDACCOUNT.SERVERPART_ID.ToString() + " AND TICKETCODE = '" + eNDACCOUNT.ENDACCOUNT_ID_Encrypt + "'", null, 0, 0);
                if (dataTable.Rows.Count > 0)
                {
                    supplementModel.Supplement_TotalAmount = dataTable.Rows[0]["SALE_SUPPLEMENT"].TryParseToDecimal();
                    supplementModel.Check_Replenish = dataTable.Rows[0]["CHECK_SUPPLEMENT"].TryParseToDecimal();
                    // The first view row replaces the stored value with sale supplement minus
                    // check supplement; for example, 100 and 30 give 70.
                    supplementModel.SaleCorrect_Amount = supplementModel.Supplement_TotalAmount - supplementModel.Check_Replenish;
                }
                SUPPLEMENT sUPPLEMENT = new SUPPLEMENT(transaction);
                // Detail correction rows use the same key as the view query.
                DataTable dataTable2 = sUPPLEMENT.FillDataTable("WHERE SERVERPART_ID = " + eNDACCOUNT.SERVERPART_ID.ToString() + " AND TICKETCODE = '" + eNDACCOUNT.ENDACCOUNT_ID_Encrypt + "'");
                if (dataTable2.Rows.Count > 0)
                {
                    supplementModel.CorrectList = new List<SUPPLEMENTDetailModel>();
                    // The template matches rows without a commodity that have a description. The
                    // mobile description prefers 移动冲正 over 到账实差, the cash description uses 现金冲正,
                    // and in each case the first matching row wins.
                    string filterExpression = "COMMODITY_ID is null and COMMODITY_DESC = '{0}' and SELLDESC is not null";
                    if (dataTable2.Select(string.Format(filterExpression, "移动冲正")).Length != 0)
                    {
                        supplementModel.MobileCorrect_Desc = dataTable2.Select(string.Format(filterExpression, "移动冲正"))[0]["SELLDESC"].ToString();
                    }
                    else if (dataTable2.Select(string.Format(filterExpression, "到账实差")).Length != 0)
                    {
                        supplementModel.MobileCorrect_Desc = dataTable2.Select(string.Format(filterExpression, "到账实差"))[0]["SELLDESC"].ToString();
                    }
                    if (dataTable2.Select(string.Format(filterExpression, "现金冲正")).Length != 0)
                    {
                        supplementModel.CashCorrect_Desc = dataTable2.Select(string.Format(filterExpression, "现金冲正"))[0]["SELLDESC"].ToString();
                    }
                    // All detail rows are added in OPERATE_DATE order. CorrectList is only created
                    // when rows exist, so with no rows it keeps the model's default.
                    DataRow[] array = dataTable2.Select("", "OPERATE_DATE");
                    foreach (DataRow dr in array)
                    {
                        SUPPLEMENTDetailModel model = new SUPPLEMENTDetailModel();
                        SUPPLEMENTHelper.BindDataRowToModel(dr, model);
                        supplementModel.CorrectList.Add(model);
                    }
                }
                // Corrections are recalculated only when the bill has no stored CORRECT_AMOUNT;
                // otherwise the stored values from 253 are kept.
                if (!eNDACCOUNT.CORRECT_AMOUNT.HasValue)
                {
                    if (dataTable2.Rows.Count > 0)
                    {
                        // The total is the FACTAMOUNT sum of mobile and cash correction rows, and
                        // each part is summed by its own description.
                        supplementModel.Correct_TotalAmount = dataTable2.Compute("sum(FACTAMOUNT)", "COMMODITY_ID is null and (COMMODITY_DESC = '移动冲正' or COMMODITY_DESC = '现金冲正')").TryParseToDecimal();
                        supplementModel.Correct_MobilePayAmount = dataTable2.Compute("sum(FACTAMOUNT)", "COMMODITY_ID is null and COMMODITY_DESC = '移动冲正'").TryParseToDecimal();
                        supplementModel.Account_Correct = dataTable2.Compute("sum(FACTAMOUNT)", "COMMODITY_ID is null and COMMODITY_DESC = '到账实差'").TryParseToDecimal();
                        supplementModel.Correct_CashAmount = dataTable2.Compute("sum(FACTAMOUNT)", "COMMODITY_ID is null and COMMODITY_DESC = '现金冲正'").TryParseToDecimal();
                    }
                    else
                    {
                        // Without detail rows the corrections are derived from the gap between the
                        // fact and cashier mobile amounts. With fact 520 and cashier 500, the
                        // mobile correction is 20, revenue rises by 20 and the notice is set. With
                        // fact 480 it is -20, with no revenue change and no notice.
                        if (supplementModel.FactAmount_Mobilepayment > supplementModel.Cashier_Mobilepayment)
                        {
                            supplementModel.Correct_MobilePayAmount = supplementModel.FactAmount_Mobilepayment - supplementModel.Cashier_Mobilepayment;
                            supplementModel.Revenue_Amount += supplementModel.Correct_MobilePayAmount;
                            supplementModel.MobileCorrect_Desc = "系统检测后台有" + supplementModel.Correct_MobilePayAmount + "元移动支付交易成功记录，已自动进行业务流水冲正，请根据实际情况调整！";
                        }
                        else if (supplementModel.FactAmount_Mobilepayment < supplementModel.Cashier_Mobilepayment)
                        {
                            supplementModel.Correct_MobilePayAmount = supplementModel.FactAmount_Mobilepayment - supplementModel.Cashier_Mobilepayment;
                        }
                        // Continuing the example: revenue 1020, total sell 990 and sale correction
                        // 10 give a total of 20, and cash is 20 - 20 = 0.
                        supplementModel.Correct_TotalAmount = supplementModel.Revenue_Amount - supplementModel.TotalSell_Amount - supplementModel.SaleCorrect_Amount;
                        supplementModel.Correct_CashAmount = supplementModel.Correct_TotalAmount - supplementModel.Correct_MobilePayAmount;
                    }
                }
                return supplementModel;
            }
            return null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so a'b
        /// becomes a''b. Null stays null, and string.Format renders it as empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only entries that parse as a long after trimming, re-rendered in canonical form; "
        /// 12, x,007" gives "12,7", and null or empty input gives an empty string.
        /// </summary>
        private static string JoinNumericIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string id in (ids ?? string.Empty).Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    list.Add(value.ToString());
                }
            }
            return string.Join(",", list);
        }
    }
}
