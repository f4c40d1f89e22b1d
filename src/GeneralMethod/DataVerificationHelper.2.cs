/*
 * Builds the figures used to check store daily-close records against sales data.
 * GetShopEndaccountSum loads the shops of one dealer and their daily-close records, then totals
 * revenue, splits it by SHOPREGION, counts handled records for the caller's role and sorts records
 * into pending and handled lists. GetEndAccountData loads one close record and, by data type,
 * hands its dealer, shop, machine and time window to the goods-sale, cigarette or mobile-pay
 * query. The goods and cigarette queries build Oracle SQL text, doubling single quotes through
 * EscapeSqlLiteral, and read HIGHWAY_EXCHANGE tables. All database access goes through the
 * caller's Transaction.
 */
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using GARNETO.Common;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 数据核对辅助类
    /// </summary>
    public partial class DataVerificationHelper
    {
        /// <summary>
        /// 获取门店日结数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RoleType">角色类型</param>  
        /// <param name="ServerpartId">经销商标识</param>  
        /// <param name="ServerpartShopCode">专卖店编码，逗号隔开</param>  
        /// <param name="StartDate">起始日期，为空时不限制</param>   
        /// <param name="EndDate">结束日期，为空时不限制</param>  
        /// <returns></returns>
        public static ShopEndaccountSumModel GetShopEndaccountSum(Transaction transaction,
            int RoleType, int ServerpartId, string ServerpartShopCode, string StartDate, string EndDate)
        {
            // ServerpartId is an int, so it is placed in the filter unquoted.
            string whereText = string.Format("WHERE SERVERPART_ID = {0}", ServerpartId);
            // When no shop codes are given, every shop of the dealer is loaded.
            if (!string.IsNullOrWhiteSpace(ServerpartShopCode))
                whereText += " AND SHOPCODE IN ('" + ServerpartShopCode.Replace("'", "''").Replace(",", "','") + "')";
            // The shop list supplies names for the result and the SHOPREGION values used to split
            // revenue below.
            List<SERVERPARTSHOP> SERVERPARTSHOPList = new SERVERPARTSHOP(transaction)
                .FillCollection(whereText, null);
            // No matching shop means null is returned before any close records are queried, so
            // callers must handle null.
            if (SERVERPARTSHOPList.Count == 0)
                return null;

            //分页必须赋值，否则报错
            int totalCount = 0;
            // The sums and counts below use the whole list returned here for the dealer, shop
            // codes and date range.
            List<EndaccountModel> EndaccountList = EndaccountHelper.GetEndaccountList(transaction,
                ref totalCount, false, ServerpartId.ToString(), "", ServerpartShopCode,
                StartDate, EndDate, null, 1, null, 10, "");
            // Maps the role to the state value that counts as pending for that role: RoleType 2
            // gives 1, RoleType 1 gives 0, and any other role gives 3. Deal_Count then counts
            // records above that value or exactly 2; for RoleType 1, states 0, 1 and 2 count as 0,
            // 1 and 1, so Deal_Count is 2.
            int Treatment_MarkState = RoleType == 2 ? 1 : (RoleType == 1) ? 0 : 3;

            //经销商数据
            ShopEndaccountSumModel model = new ShopEndaccountSumModel
            {
                Serverpart_ID = ServerpartId,    //SERVERPART_ID 
                Serverpart_Name = SERVERPARTSHOPList[0].SERVERPART_NAME,
                ServerpartShop_Code = ServerpartShopCode,
                ServerpartShop_Name = SERVERPARTSHOPList[0].SHOPSHORTNAME,

                Revenue_Amount = EndaccountList.Sum(o => o.Revenue_Amount),

                Revenue_Amount_A = EndaccountList.
                Where(o => SERVERPARTSHOPList.Exists(p => p.SHOPCODE == o.ServerpartShop_Code && p.SHOPREGION < 30)).Sum(o => o.Revenue_Amount),

                Revenue_Amount_B = EndaccountList.
                Where(o => SERVERPARTSHOPList.Exists(p => p.SHOPCODE == o.ServerpartShop_Code && p.SHOPREGION >= 30)).Sum(o => o.Revenue_Amount),

                Deal_Count = EndaccountList.
                Where(o => o.Treatment_MarkState > Treatment_MarkState || o.Treatment_MarkState == 2).Count(),

                Total_Count = EndaccountList.Count(),
                VerifyList = new List<LabelValueModel>(),
                VerifiedList = new List<LabelValueModel>()
            };

            // Only the region of the first shop in list order that has a region below 30 and at
            // least one close record is named, even if several such shops have different regions.
            if (SERVERPARTSHOPList.Exists(o => o.SHOPREGION < 30 &&
                EndaccountList.Exists(p => p.ServerpartShop_Code == o.SHOPCODE)))
            {
                // Find repeats the Exists condition, so it cannot return null here.
                model.ShopRegion_Name_A = DictionaryHelper.GetFieldEnumName("SHOPREGION",
                     SERVERPARTSHOPList.Find(o => o.SHOPREGION < 30 &&
                     EndaccountList.Exists(p => p.ServerpartShop_Code == o.SHOPCODE)).SHOPREGION.ToString(), transaction);
            }
            // Same lookup for shops with region 30 or above, filling ShopRegion_Name_B.
            if (SERVERPARTSHOPList.Exists(o => o.SHOPREGION >= 30 &&
                EndaccountList.Exists(p => p.ServerpartShop_Code == o.SHOPCODE)))
            {
                // The region code is converted to text and resolved through the SHOPREGION
                // dictionary field.
                model.ShopRegion_Name_B = DictionaryHelper.GetFieldEnumName("SHOPREGION",
                     SERVERPARTSHOPList.Find(o => o.SHOPREGION >= 30 &&
                     EndaccountList.Exists(p => p.ServerpartShop_Code == o.SHOPCODE)).SHOPREGION.ToString(), transaction);
            }

            //待处理的
            foreach (EndaccountModel endaccount in EndaccountList
                .FindAll(o => o.Treatment_MarkState == Treatment_MarkState).OrderByDescending(o => o.Endaccount_EndDate))
            {
                // Each pending record (state equal to the role value) becomes one entry, in
                // descending order of Endaccount_EndDate.
                LabelValueModel LabelValue = new LabelValueModel
                {
                    label = endaccount.Endaccount_EndDate,
                    value = endaccount.Endaccount_Id,
                    key = endaccount.ServerpartShop_Name,
                    type = endaccount.Upload_State
                };
                // A record lands in VerifyList or VerifiedList, never both, since the two filters
                // are exact opposites.
                model.VerifyList.Add(LabelValue);
            }
            //已处理的
            foreach (EndaccountModel endaccount in EndaccountList
                .FindAll(o => o.Treatment_MarkState != Treatment_MarkState).OrderByDescending(o => o.Endaccount_EndDate))
            {
                // Handled records are every record whose state differs from the role value,
                // including states below it.
                LabelValueModel LabelValue = new LabelValueModel
                {
                    label = endaccount.Endaccount_EndDate,
                    value = endaccount.Endaccount_Id,
                    key = endaccount.ServerpartShop_Name,
                    type = endaccount.Upload_State
                };
                // VerifiedList uses the same entry shape as VerifyList, so a client can render
                // both the same way.
                model.VerifiedList.Add(LabelValue);
            }

            //如果日结都未处理，且存在日结
            if (model.Deal_Count == 0 && model.Total_Count > 0)
            {
                // State 1 means records exist but none is handled yet for this role.
                model.Treatment_MarkState = 1;
            }
            else if (EndaccountList.Count(o => o.Upload_State > 0) == 0)
            {
                // State -1 is reached when no record has Upload_State above 0; an empty list also
                // lands here, because an empty list gives Total_Count 0 and skips the first
                // branch.
                model.Treatment_MarkState = -1;
            }
            else
                model.Treatment_MarkState = 0;
            // In every other case the summary state is 0.
            return model;
        }

        #region 门店日结核查数据

        /// <summary>
        /// 打印核查  日结数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="Data_Type">数据类型，1-商品 2-烟牌 3移动支付</param>
        /// <param name="Endaccount_ID">日结ID</param>
        /// <param name="CigaretteType">烟牌类型，逗号隔开</param>
        /// <param name="ReloadType">客户端换充方式：0不换充，1换卡，2换机</param>
        /// <returns></returns>
        public static CountAmountModel GetEndAccountData(Transaction transaction, int Data_Type,
             int Endaccount_ID, string CigaretteType, int? ReloadType)
        {
            // The record is looked up by its key; Select reports whether a row was found.
            ENDACCOUNT endaccountModel = new ENDACCOUNT(transaction);
            endaccountModel.ENDACCOUNT_ID = Endaccount_ID;
            // A missing record, or a Data_Type other than 1, 2 or 3, falls through to return null.
            if (endaccountModel.Select())
            {
                // Each case passes the record's dealer code, shop code, machine code and start and
                // end times as strings.
                switch (Data_Type)
                {
                    //商品数据
                    case 1:
                        // Goods data totals every commodity sale row in the record's time window.
                        return GetGoodsSaleData(transaction,
                            endaccountModel.SERVERPARTCODE, endaccountModel.SHOPCODE, endaccountModel.MACHINECODE,
                        endaccountModel.ENDACCOUNT_STARTDATE.TryParseToString(), endaccountModel.ENDACCOUNT_DATE.TryParseToString());
                    //烟牌商品数据
                    case 2:
                        // Cigarette data also needs the record id and province, because cigarette
                        // types are resolved per province and supplement rows are keyed by the
                        // record id.
                        return GetCigaretteData(transaction, Endaccount_ID, endaccountModel.PROVINCE_CODE.Value, CigaretteType,
                            endaccountModel.SERVERPARTCODE, endaccountModel.SHOPCODE, endaccountModel.MACHINECODE,
                            endaccountModel.ENDACCOUNT_STARTDATE.TryParseToString(), endaccountModel.ENDACCOUNT_DATE.TryParseToString());
                    //移动支付数据
                    case 3:
                        // A null ReloadType is passed as 0; the record's ticket count and fact
                        // amount, plus TICKETBILL and OTHERPAY summed together, go along with it.
                        return GetMobilePayData(transaction, ReloadType.TryParseToInt(0), endaccountModel.SERVERPARTCODE, endaccountModel.SHOPCODE,
                            endaccountModel.MACHINECODE, endaccountModel.ENDACCOUNT_STARTDATE.TryParseToString(),
                            endaccountModel.ENDACCOUNT_DATE.TryParseToString(), (decimal?)endaccountModel.TICKET_COUNT, (decimal?)endaccountModel.FACT_AMOUNT,
                            endaccountModel.TICKETBILL.TryParseToDecimal() + endaccountModel.OTHERPAY.TryParseToDecimal());
                    // Unknown data types leave the switch and reach the null return.
                    default:
                        break;
                }
            }
            // Null covers both a missing record and an unknown data type.
            return null;
        }

        /// <summary>
        /// 获取出货数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SERVERPARTCODE">经销商编码</param>
        /// <param name="SHOPCODE">门店编码</param>
        /// <param name="MACHINECODE">设备编码</param>
        /// <param name="ENDACCOUNT_STARTDATE">销售起始时间</param>
        /// <param name="ENDACCOUNT_DATE">销售终止时间</param>
        /// <returns></returns>
        public static CountAmountModel GetGoodsSaleData(Transaction transaction, string SERVERPARTCODE, string SHOPCODE,
             string MACHINECODE, string ENDACCOUNT_STARTDATE, string ENDACCOUNT_DATE)
        {
            // Placeholder {3} receives the end time and {4} the start time, so only rows lying
            // wholly inside the close window are summed.
            string sqlText = @"
                    SELECT
                        NVL(SUM(TICKETCOUNT),0),NVL(SUM(TOTALCOUNT),0),NVL(SUM(TOTALSELLAMOUNT),0) 
                    FROM 
                        HIGHWAY_EXCHANGE.T_COMMODITYSALE{5} A 
                    WHERE 
                        A.SERVERPARTCODE = '{0}' AND A.SHOPCODE = '{1}' AND A.MACHINECODE = '{2}' AND 
                        A.ENDDATE <= TO_DATE('{3}','YYYY-MM-DD HH24:MI:SS') AND 
                        A.STARTDATE >= TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS')";
            // The table suffix is chosen by comparing the close end with the first day of last
            // month: if today is in month M, a close ending in month M-2 or earlier reads
            // T_COMMODITYSALE_HIS, while one ending in M-1 or M reads the current table.
            sqlText = string.Format(sqlText, EscapeSqlLiteral(SERVERPARTCODE), EscapeSqlLiteral(SHOPCODE), EscapeSqlLiteral(MACHINECODE),
                                EscapeSqlLiteral(ENDACCOUNT_DATE), EscapeSqlLiteral(ENDACCOUNT_STARTDATE),
                                DateTime.Parse(ENDACCOUNT_DATE) < DateTime.Parse(DateTime.Now.AddMonths(-1).ToString("yyyy/MM/01")) ? "_HIS" : "");

            // NVL turns empty sums into 0, so an aggregate with no matching rows still returns one
            // row of zeros.
            System.Data.DataTable tb = new ABNORMALAUDIT(transaction).ExecuteDataTable(sqlText);
            // The values pass through strings and are parsed back to decimals when the model is
            // built.
            string count;
            string amount;
            // Column 0 holds the ticket sum; only the item count (column 1) and sales amount
            // (column 2) are taken.
            if (tb.Rows.Count > 0)
            {
                count = decimal.Parse(tb.Rows[0][1].ToString()).ToString();
                amount = decimal.Parse(tb.Rows[0][2].ToString()).ToString();
            }
            else
            {
                // Zero is used if the query returns no row at all.
                count = "0";
                amount = "0";
            }
            // The returned model carries only count and amount.
            return new CountAmountModel
            {
                count = count.TryParseToDecimal(),
                amount = amount.TryParseToDecimal()
            };
        }

        /// <summary>
        /// 获取补货数据  商品数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="Endaccount_ID"></param>
        /// <param name="ProvinceId">省属局</param>
        /// <param name="CigaretteType">烟牌类型，逗号隔开</param>
        /// <param name="SERVERPARTCODE">经销商编码</param>
        /// <param name="SHOPCODE">门店编码</param>
        /// <param name="MACHINECODE">设备编码</param>
        /// <param name="ENDACCOUNT_STARTDATE">销售起始时间</param>
        /// <param name="ENDACCOUNT_DATE">销售终止时间</param>
        /// <returns></returns>
        public static CountAmountModel GetCigaretteData(Transaction transaction, int Endaccount_ID, int ProvinceId,
            string CigaretteType, string SERVERPARTCODE, string SHOPCODE, string MACHINECODE,
            string ENDACCOUNT_STARTDATE, string ENDACCOUNT_DATE)
        {
            // Collects the matching type names as a quoted, comma-separated list for the IN clause
            // below.
            string COMMODITYTYPE_NAME = "";
            // Starting at zero means that with no cigarette types, or none found for the province,
            // zeros are returned.
            CountAmountModel model = new CountAmountModel { count = decimal.Zero, amount = decimal.Zero };
            //获取存入库表的烟牌类型
            if (!string.IsNullOrWhiteSpace(CigaretteType))
            {
                // Type codes are matched only within the given province, so codes from other
                // provinces add nothing.
                foreach (COMMODITYTYPE obj in new COMMODITYTYPE(transaction).FillCollection(
                    "WHERE COMMODITYTYPE_CODE IN ('" + CigaretteType.Replace("'", "''").Replace(",", "','") + "') AND PROVINCE_ID = " + ProvinceId, null))
                {
                    // Names are escaped before quoting because they go straight into the next SQL
                    // text.
                    COMMODITYTYPE_NAME += (COMMODITYTYPE_NAME == "" ? "" : ",") + "'" + EscapeSqlLiteral(obj.COMMODITYTYPE_NAME) + "'";
                }
                // Without at least one resolved name the IN list would be empty, so both queries
                // are skipped.
                if (!string.IsNullOrEmpty(COMMODITYTYPE_NAME))
                {
                    //从原始日结表获取烟牌商品数据
                    ABNORMALAUDIT abnormalAudit = new ABNORMALAUDIT(transaction);
                    // Same window rule as the goods query, restricted to the resolved commodity
                    // type names.
                    string sqlText = @"
                        SELECT 
                            NVL(SUM(TICKETCOUNT),0),NVL(SUM(TOTALCOUNT),0),NVL(SUM(TOTALSELLAMOUNT),0) 
                        FROM HIGHWAY_EXCHANGE.T_COMMODITYSALE{0} A 
                        WHERE 
                            A.SERVERPARTCODE = '{1}' AND A.SHOPCODE = '{2}' AND 
                            A.MACHINECODE = '{3}' AND A.COMMODITY_TYPE IN ({4}) AND 
                            A.ENDDATE <= TO_DATE('{5}','YYYY-MM-DD HH24:MI:SS') AND 
                            A.STARTDATE >= TO_DATE('{6}','YYYY-MM-DD HH24:MI:SS')";
                    // The _HIS suffix rule here matches the one in GetGoodsSaleData.
                    System.Data.DataTable tb = abnormalAudit.ExecuteDataTable(string.Format(sqlText,
                        DateTime.Parse(ENDACCOUNT_DATE) < DateTime.Parse(DateTime.Now.AddMonths(-1).ToString("yyyy/MM/01")) ? "_HIS" : "",
                        EscapeSqlLiteral(SERVERPARTCODE), EscapeSqlLiteral(SHOPCODE), EscapeSqlLiteral(MACHINECODE), COMMODITYTYPE_NAME,
                        EscapeSqlLiteral(ENDACCOUNT_DATE), EscapeSqlLiteral(ENDACCOUNT_STARTDATE)));

                    // Row 0 exists because the NVL aggregate always returns a row.
                    model.count = decimal.Parse(tb.Rows[0][1].ToString());
                    model.amount = decimal.Parse(tb.Rows[0][2].ToString());

                    // Supplement rows are matched on the encrypted record id, not the plain id.
                    System.Data.DataTable supplementTb = new ABNORMALAUDIT(transaction).ExecuteDataTable(
                        "SELECT * FROM HIGHWAY_SELLDATA.V_SUPPLEMENT WHERE TICKETCODE = '" + Endaccount_ID.ToEncrypt() + "'");
                    // Only the first supplement row is added, on top of the sale totals.
                    if (supplementTb.Rows.Count > 0)
                    {
                        // Supplement sell count adds to count, supplement amount adds to amount.
                        model.count = model.count + supplementTb.Rows[0]["CIGARETTE_SELLCOUNT"].TryParseToDecimal();
                        model.amount = model.amount + supplementTb.Rows[0]["CIGARETTE_SUPPLEMENT"].TryParseToDecimal();
                    }
                }
            }
            // Totals are sales within the window plus any supplement.
            return model;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal; null stays
        /// null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

    }
}
