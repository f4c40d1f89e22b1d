/*
 * Builds report data for a seller storage schema. Each report method composes Oracle SQL text from
 * its filter arguments, runs it through SELLERPROINST with the caller's Transaction, and maps the
 * returned DataTable into models. Most of them sort the rows and close them with a summed 合计 row.
 * Every comma-separated numeric list argument first goes through ToIdList, so only integers reach
 * the IN lists and comparisons spliced into the SQL. The settlement print methods share one
 * pattern: they take a bill id list and a supplier id, and return an empty list or empty model
 * when the query finds nothing. The delivery, acceptance, purchase and consumption reports also
 * apply user and warehouse scoping, and the delivery report can pad its result with catalogue
 * items that had no deliveries.
 */
using AlsaRen.Common.Model.Seller;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    /// <summary>
    /// 报表统计
    /// </summary>
    public class ReportHelper
    {
        /// <summary>
        /// Sums delivered quantity and price per supplier and commodity, for one seller's
        /// deliveries whose DELIVER_STATE is at least 3000 and below 9000. Padding happens when the
        /// query finds rows and a warehouse type is combined with a supplier, service part or
        /// warehouse list; it adds listed commodities that had no delivery, with empty totals. The
        /// result is sorted by supplier name, then commodity name, and ends with a " 合 计 " row
        /// summing count and amount.
        /// </summary>
        public static List<DeliverReportModel> GetDeliverReportList(Transaction transaction = null, int sellerId = 1,
            int? serverPartId = null, int? supplierId = null, int? serverPartShopId = null, string warehouseIds = null, string warehouseType = null,
            string startTime = null, string endTime = null)
        {
            var list = new List<DeliverReportModel>();
            // Both values are normalized before being spliced into SQL. A non-integer entry throws
            // ArgumentException here, before any query runs.
            warehouseIds = ToIdList(warehouseIds);
            warehouseType = ToIdList(warehouseType);
            StringBuilder strByWhere = new StringBuilder();
            if (serverPartId != null)
            {
                strByWhere.Append(string.Format(" AND B.SERVERPART_ID = {0}", serverPartId));
            }
            // The else-if chain means a shop id suppresses the warehouse id and warehouse type
            // filters in this first query. The warehouse type still decides the padding step
            // further down.
            if (serverPartShopId != null)
            {
                strByWhere.Append(string.Format(" AND B.SERVERPARTSHOP_ID = {0}", serverPartShopId));
            }
            else if (!string.IsNullOrWhiteSpace(warehouseIds))
            {//仓库/柜组
                strByWhere.Append(" AND E.WAREHOUSE_ID IN (" + warehouseIds + ") ");
            }
            else if (!string.IsNullOrWhiteSpace(warehouseType))
            {
                strByWhere.Append(" AND E.WAREHOUSE_TYPE = " + warehouseType + " ");
            }
            // The supplier filter is on detail lines (B), so a delivery with lines from several
            // suppliers contributes only the chosen supplier's lines.
            if (supplierId != null)
            {
                strByWhere.Append(string.Format(" AND B.SUPPLIER_ID = {0} ", supplierId));
            }
            if (!string.IsNullOrWhiteSpace(startTime))
            {
                // Quotes are doubled so the text stays a single SQL literal, which TO_DATE reads
                // with a year/month/day mask.
                strByWhere.Append(" AND A.DELIVER_DATE >= TO_DATE('" + startTime.Replace("'", "''") + "','YYYY/MM/DD') ");
            }
            if (!string.IsNullOrWhiteSpace(endTime))
            {
                // Adding 1 to the parsed day turns the bound into the next midnight, exclusive.
                // Every delivery on the end day itself is counted, whatever its time.
                strByWhere.Append(" AND A.DELIVER_DATE < TO_DATE('" + endTime.Replace("'", "''") + "','YYYY/MM/DD') + 1 ");
            }
            // A holds deliver headers, B their detail lines and E the warehouse of each header.
            // {0} is the seller id and {1} the filter text built above. Grouping uses descriptive
            // columns only, so one commodity recorded under two supplier names yields two rows.
            string orderSql = string.Format(@" SELECT 
                        B.SUPPLIER_NAME,B.COMMODITY_CODE,B.COMMODITY_NAME,
	                    B.COMMODITY_UNIT,B.COMMODITY_RULE,B.COMMODITY_BARCODE,
                        SUM(B.DELIVER_TOTALCOUNT) AS ORDER_COUNT,
                        SUM(B.DELIVER_PRICE) AS ORDER_AMOUNT 
                    FROM 
	                    SELLER_STORAGE.T_GOODSDELIVER A,
	                    SELLER_STORAGE.T_GOODSDELIVERDETAIL B,
	                    SELLER_STORAGE.T_WAREHOUSE E 
                    WHERE 
	                    A.GOODSDELIVER_ID = B.GOODSDELIVER_ID 
	                    AND A.WAREHOUSE_ID = E.WAREHOUSE_ID 
	                    AND A.DELIVER_STATE >= 3000 AND A.DELIVER_STATE < 9000 AND A.SELLER_ID = {0} {1} 
                    GROUP BY 
	                    B.SUPPLIER_NAME,B.COMMODITY_CODE,B.COMMODITY_NAME,
                        B.COMMODITY_UNIT,B.COMMODITY_RULE,B.COMMODITY_BARCODE", sellerId, strByWhere);
            // The returned table's column names are those of the SELECT list; the barcode merge
            // and the model mapping below read them by name.
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            // Padding and the total row run only when at least one delivery row was found.
            // Otherwise the method returns an empty list, not a lone total.
            if (dt.Rows.Count > 0)
            {
                //扩展仓库权限过滤提取商品条件，因为订单中只记录了一个供应商
                if ((supplierId != null || serverPartId != null || !string.IsNullOrWhiteSpace(warehouseIds)) && !string.IsNullOrWhiteSpace(warehouseType))
                {
                    // The same builder is reused for the catalogue query, so it is cleared first
                    // to keep the delivery filters out of it.
                    strByWhere.Clear();
                    // Starts as an empty table, so a warehouse type other than 1 or 2, or the
                    // early break in case 2, leaves nothing to merge.
                    var dtWare = new DataTable();
                    switch (warehouseType.Trim())
                    {
                        case "1"://供应商仓库
                            {
                                // For this warehouse type the catalogue is seller commodities that
                                // have a role price row. The supplier and warehouse filters apply
                                // to that price table B.
                                if (supplierId != null)
                                {
                                    strByWhere.Append(string.Format(" AND B.SUPPLIER_ID = {0} ", supplierId));
                                }
                                if (!string.IsNullOrWhiteSpace(warehouseIds))
                                {
                                    strByWhere.Append(" AND B.WAREHOUSE_ID IN(" + warehouseIds + ") ");
                                }
                                // Lists distinct commodities whose price row has UPPER_STATE 1 and
                                // whose commodity row has COMMODITY_STATE 1, joined to T_SUPPLIER
                                // for the name. The column names match the delivery table's
                                // descriptive columns, so the merge can copy values by name.
                                orderSql = string.Format(@" SELECT 
                                    A.COMMODITY_CODE,A.COMMODITY_NAME,B.SUPPLIER_ID,C.SUPPLIER_NAME,
	                                A.COMMODITY_UNIT,A.COMMODITY_RULE,A.COMMODITY_BARCODE 
                                FROM 
                                    SELLER_STORAGE.T_SELLERCOMMODITY A,
                                    SELLER_STORAGE.T_ROLEPRICE B,
								    SELLER_STORAGE.T_SUPPLIER C
                                WHERE 
                                    A.SELLERCOMMODITY_ID = B.SELLERCOMMODITY_ID AND B.SUPPLIER_ID = C.SUPPLIER_ID AND
                                    B.UPPER_STATE = 1 AND A.COMMODITY_STATE = 1 {0}
                                GROUP BY 
                                    A.COMMODITY_CODE,A.COMMODITY_NAME,B.SUPPLIER_ID,C.SUPPLIER_NAME,
	                                A.COMMODITY_UNIT,A.COMMODITY_RULE,A.COMMODITY_BARCODE", strByWhere);
                                dtWare = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
                            }
                            break;
                        case "2"://店场仓库
                            {
                                // For this warehouse type the catalogue is raw materials, filtered
                                // by supplier and by service part.
                                if (supplierId != null)
                                {
                                    strByWhere.Append(string.Format(" AND A.SUPPLIER_ID = {0} ", supplierId));
                                }
                                if (serverPartId != null)
                                {
                                    strByWhere.Append(string.Format(" AND A.SERVERPART_ID = {0} ", serverPartId));
                                }
                                else if (!string.IsNullOrWhiteSpace(warehouseIds))
                                {
                                    // Without a service part id, the service parts of the chosen
                                    // warehouses are looked up. WM_CONCAT returns them as one
                                    // comma-joined value in a single row, and that value goes
                                    // straight into an IN list.
                                    DataTable partTable = new SELLERPROINST(transaction).ExecuteDataTable("SELECT WM_CONCAT(SERVERPART_ID) FROM SELLER_STORAGE.T_WAREHOUSE " +
                                           "WHERE WAREHOUSE_ID IN (" + warehouseIds + ")", null);
                                    // An empty aggregate means the warehouses have no service
                                    // part. The break then leaves the switch before the catalogue
                                    // query runs, so no padding happens.
                                    if (partTable.Rows.Count > 0 && partTable.Rows[0][0].ToString() != "")
                                    {
                                        strByWhere.Append(string.Format(" AND A.SERVERPART_ID IN ({0}) ", partTable.Rows[0][0]));
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Raw material columns are aliased to the commodity names the
                                // merge expects, with RAWMATERIAL_RULE becoming COMMODITY_UNIT and
                                // RAWMATERIAL_DESC becoming COMMODITY_RULE. Only rows with
                                // RAWMATERIAL_STATE 1 and DELIVER_TYPE 2000 qualify.
                                orderSql = string.Format(@" SELECT 
                                    A.RAWMATERIAL_CODE AS COMMODITY_CODE,A.RAWMATERIAL_NAME AS COMMODITY_NAME,
	                                A.RAWMATERIAL_RULE AS COMMODITY_UNIT,A.RAWMATERIAL_DESC AS COMMODITY_RULE,
                                    A.RAWMATERIAL_BARCODE AS COMMODITY_BARCODE,A.SUPPLIER_ID,B.SUPPLIER_NAME
                                FROM 
                                    SENDREC_STORAGE.T_RAWMATERIAL A,
								    SELLER_STORAGE.T_SUPPLIER B 
                                WHERE 
								    A.SUPPLIER_ID=B.SUPPLIER_ID AND A.RAWMATERIAL_STATE = 1 AND A.DELIVER_TYPE = 2000 {0}
                                GROUP BY 
                                    A.RAWMATERIAL_CODE,A.RAWMATERIAL_NAME,A.RAWMATERIAL_RULE,A.RAWMATERIAL_DESC,
                                    A.RAWMATERIAL_BARCODE,A.SUPPLIER_ID,B.SUPPLIER_NAME", strByWhere);
                                dtWare = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
                            }
                            break;
                    }
                    // Catalogue rows are matched to delivery rows by barcode alone, so an item
                    // whose barcode already appears is skipped even if its supplier differs. Added
                    // rows leave ORDER_COUNT and ORDER_AMOUNT as DBNull, which the mapping reads
                    // through TryParseToDecimal with 0 as the default.
                    foreach (DataRow dr in dtWare.Select())
                    {
                        if (dt.Select(string.Format("COMMODITY_BARCODE = '{0}'", dr["COMMODITY_BARCODE"])).Length == 0)
                        {
                            DataRow dw = dt.NewRow();
                            dw["SUPPLIER_NAME"] = dr["SUPPLIER_NAME"];
                            dw["COMMODITY_CODE"] = dr["COMMODITY_CODE"];
                            dw["COMMODITY_NAME"] = dr["COMMODITY_NAME"];
                            dw["COMMODITY_UNIT"] = dr["COMMODITY_UNIT"];
                            dw["COMMODITY_RULE"] = dr["COMMODITY_RULE"];
                            dw["COMMODITY_BARCODE"] = dr["COMMODITY_BARCODE"];
                            dt.Rows.Add(dw);
                        }
                    }
                }
                //赋值
                list = dt.AsEnumerable().Select(t => new DeliverReportModel()
                {
                    SupplierName = t["SUPPLIER_NAME"].ToString(),
                    CommodityCode = t["COMMODITY_CODE"].ToString(),
                    CommodityName = t["COMMODITY_NAME"].ToString(),
                    CommodityUnit = t["COMMODITY_UNIT"].ToString(),
                    CommodityRule = t["COMMODITY_RULE"].ToString(),
                    CommodityBarCode = t["COMMODITY_BARCODE"].ToString(),
                    OrderCount = t["ORDER_COUNT"].TryParseToDecimal(0),
                    OrderAmount = t["ORDER_AMOUNT"].TryParseToDecimal(0)
                }).OrderBy(t => t.SupplierName).ThenBy(t => t.CommodityName).ToList();
                //合计
                list.Add(new DeliverReportModel()
                {
                    SupplierName = " 合 计 ",
                    OrderCount = list.Sum(t => t.OrderCount),
                    OrderAmount = list.Sum(t => t.OrderAmount)
                });
            }
            return list;
        }
        /// <summary>
        /// Canonicalises a comma-separated list of integers for splicing into SQL: each part is
        /// trimmed, parsed as a long with invariant culture and written back. For example ' 12, 007
        /// ,3' becomes '12,7,3'. Null, empty or whitespace input is returned unchanged, so callers
        /// must still test for a blank result. An empty part, as in '1,,2' or a trailing comma,
        /// fails the parse and throws ArgumentException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }
            var values = new List<string>();
            foreach (var part in ids.Split(','))
            {
                long value;
                if (!long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    throw new ArgumentException("Invalid id list.", "ids");
                }
                // Writing back the parsed value rather than the original text is what strips
                // spaces, a leading '+' and leading zeros.
                values.Add(value.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", values);
        }
        /// <summary>
        /// 已结算账单
        /// </summary>
        public static List<AccountedBillModel> GetAccountedBillList(Transaction transaction = null, string accountedType = "1,5", int? warehouseId = null,
            int? supplierId = null, string customerUnit = null, string startMonth = null, string endMonth = null)
        {
            // Runs in two steps. First it selects the ids of T_BILL rows matching type, warehouse,
            // customer unit and period range. Then it joins those bills to the per-supplier view,
            // groups by customer unit, supplier and period, concatenates the bill ids and sums the
            // amounts. The supplier filter applies only in the second step, to the view. Rows are
            // sorted with the newest period first and end with a 合计 row.
            var list = new List<AccountedBillModel>();
            // The default '1,5' is normalized like any other list and placed in an IN clause.
            accountedType = ToIdList(accountedType);
            var strByWhere = new StringBuilder();
            strByWhere.Append(" AND ACCOUNTED_TYPE IN (" + accountedType + ") ");
            if (warehouseId != null)
            {
                strByWhere.Append(string.Format(" AND WAREHOUSE_ID = {0} ", warehouseId));
            }
            if (!string.IsNullOrWhiteSpace(customerUnit))
            {
                // customerUnit is compared with T_BILL.SUPPLIER_NAME, the same column the second
                // query returns as CUSTOMER_UNIT.
                strByWhere.Append(" AND SUPPLIER_NAME = '" + customerUnit.Replace("'", "''") + "' ");
            }
            if (!string.IsNullOrWhiteSpace(startMonth))
            {
                // SETTLEMENT_PERIOD is compared as text with inclusive bounds. The bounds work
                // only if they use the stored format, where text order and calendar order agree.
                strByWhere.Append(" AND SETTLEMENT_PERIOD >= '" + startMonth.Replace("'", "''") + "' ");
            }
            if (!string.IsNullOrWhiteSpace(endMonth))
            {
                strByWhere.Append(" AND SETTLEMENT_PERIOD <= '" + endMonth.Replace("'", "''") + "' ");
            }
            string orderSql = string.Format(" SELECT BILL_ID FROM SELLER_STORAGE.T_BILL WHERE 1 = 1 {0}", strByWhere);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            // If the first query finds no bill, the list stays empty and the second query is
            // skipped.
            if (dt.Rows.Count > 0)
            {
                List<string> billIds = dt.AsEnumerable().Select(t => t["BILL_ID"].ToString()).ToList();
                strByWhere.Clear();
                // The collected bill ids replace the whole filter. GetInString turns them into the
                // condition on A.BILL_ID.
                strByWhere.Append(" AND " + HZQR.Common.Common.Common.GetInString("A.BILL_ID", billIds));
                if (supplierId != null)
                {
                    strByWhere.Append(string.Format(" AND B.SUPPLIER_ID = {0} ", supplierId));
                }
                // Returns one row per customer unit, supplier and period. WM_CONCAT joins the
                // contributing bill ids into one comma-separated string, the same form the billIds
                // parameters below accept.
                orderSql = string.Format(@"SELECT 
                        A.SUPPLIER_NAME AS CUSTOMER_UNIT,B.SUPPLIER_ID,B.SUPPLIER_NAME,A.SETTLEMENT_PERIOD,
                        WM_CONCAT(A.BILL_ID) AS BILL_ID,SUM(B.BILL_TAXAMOUNT) AS BILL_TAXAMOUNT,
                        SUM(B.BILL_AMOUNT) AS BILL_AMOUNT,
                        SUM(B.TAX_AMOUNT) AS TAX_AMOUNT 
                    FROM 
	                    SELLER_STORAGE.T_BILL A,
                        SELLER_STORAGE.V_BILLLIST_SUPPLIER_AH B 
                    WHERE 
                        A.BILL_ID = B.BILL_ID {0} 
                    GROUP BY 
                        A.SUPPLIER_NAME,B.SUPPLIER_ID,B.SUPPLIER_NAME,A.SETTLEMENT_PERIOD", strByWhere);
                DataTable dtBill = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
                if (dtBill.Rows.Count > 0)
                {
                    // Sorting happens before the total row is added, so 合计 stays last.
                    dtBill.DefaultView.Sort = "SETTLEMENT_PERIOD desc,CUSTOMER_UNIT,SUPPLIER_NAME";
                    dtBill = dtBill.DefaultView.ToTable();
                    DataRow sumRow = dtBill.NewRow();
                    // Index 0 is CUSTOMER_UNIT, the first SELECT column, so the label appears as
                    // the customer unit.
                    sumRow[0] = "合计";
                    // Compute runs before the total row is added, so the sums cover only the
                    // grouped rows.
                    sumRow["BILL_TAXAMOUNT"] = dtBill.Compute("sum(BILL_TAXAMOUNT)", "");
                    sumRow["BILL_AMOUNT"] = dtBill.Compute("sum(BILL_AMOUNT)", "");
                    sumRow["TAX_AMOUNT"] = dtBill.Compute("sum(TAX_AMOUNT)", "");
                    dtBill.Rows.Add(sumRow);
                    // SettlementPeriod keeps the text up to the first hyphen found at index 5 or
                    // later, so a value shaped YYYY-MM-DD yields YYYY-MM. The total row has no
                    // period and maps to an empty string. A non-empty value without such a hyphen
                    // makes Substring throw.
                    list = dtBill.AsEnumerable().Select(t => new AccountedBillModel()
                    {
                        CustomerUnit = t["CUSTOMER_UNIT"].ToString(),
                        SupplierId = t["SUPPLIER_ID"].TryParseToInt(0),
                        SupplierName = t["SUPPLIER_NAME"].ToString(),
                        SettlementPeriod = !string.IsNullOrWhiteSpace(t["SETTLEMENT_PERIOD"].ToString()) ?
                        t["SETTLEMENT_PERIOD"].ToString().Substring(0, t["SETTLEMENT_PERIOD"].ToString().IndexOf('-', 5)) : "",
                        BillIds = t["BILL_ID"].ToString(),
                        BillTaxAmount = t["BILL_TAXAMOUNT"].TryParseToDecimal(0),
                        BillAmount = t["BILL_AMOUNT"].TryParseToDecimal(0),
                        TaxAmount = t["TAX_AMOUNT"].TryParseToDecimal(0)
                    }).ToList();
                }
            }
            return list;
        }
        /// <summary>
        /// 打印结算统计表-物业公司
        /// </summary>
        public static AccountedBillModel GetAccountedBillDetail(Transaction transaction, string billIds, int supplierId)
        {
            // Returns the header of one settlement for printing, using the same grouped query as
            // the list but limited to the given bills and supplier. Only the first row is read and
            // only identity fields are filled; the period text is kept in full and the amounts
            // stay at their defaults. No rows gives a new empty model, not null.
            var model = new AccountedBillModel();
            billIds = ToIdList(billIds);
            // The normalized ids fill IN ({0}). supplierId is an int, so it is formatted as a
            // plain number.
            string orderSql = string.Format(@"SELECT 
                        A.SUPPLIER_NAME AS CUSTOMER_UNIT,B.SUPPLIER_ID,B.SUPPLIER_NAME,A.SETTLEMENT_PERIOD,
                        WM_CONCAT(A.BILL_ID) AS BILL_ID,SUM(B.BILL_TAXAMOUNT) AS BILL_TAXAMOUNT,
                        SUM(B.BILL_AMOUNT) AS BILL_AMOUNT,
                        SUM(B.TAX_AMOUNT) AS TAX_AMOUNT 
                    FROM 
	                    SELLER_STORAGE.T_BILL A,
                        SELLER_STORAGE.V_BILLLIST_SUPPLIER_AH B 
                    WHERE 
                        A.BILL_ID = B.BILL_ID AND A.BILL_ID IN ({0}) AND B.SUPPLIER_ID = {1}
                    GROUP BY 
                        A.SUPPLIER_NAME,B.SUPPLIER_ID,B.SUPPLIER_NAME,A.SETTLEMENT_PERIOD", billIds, supplierId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                model = new AccountedBillModel()
                {
                    BillIds = dt.Rows[0]["BILL_ID"].ToString(),
                    CustomerUnit = dt.Rows[0]["CUSTOMER_UNIT"].ToString(),
                    SupplierId = dt.Rows[0]["SUPPLIER_ID"].TryParseToInt(0),
                    SupplierName = dt.Rows[0]["SUPPLIER_NAME"].ToString(),
                    SettlementPeriod = dt.Rows[0]["SETTLEMENT_PERIOD"].ToString(),
                };
            }
            return model;
        }
        /// <summary>
        /// 打印结算统计表-入驻供应商
        /// </summary>
        public static List<PaymentProjectModel> GetPaymentProjectList(Transaction transaction, string billIds, int supplierId)
        {
            // Summarises the given bills for one supplier by commodity type, found through the
            // supplier's SUPPLIER_TYPE, and by TAXTAIL_DIFFERENCE. It sums the storage, untaxed,
            // taxed and tax amounts. Rows keep database order, and an empty result stays empty
            // without a total row.
            var list = new List<PaymentProjectModel>();
            billIds = ToIdList(billIds);
            string orderSql = string.Format(@" SELECT 
                    C.TYPE_NAME,SUM(A.STORAGE_PRICE) AS STORAGE_AMOUNT,
                    A.TAXTAIL_DIFFERENCE,SUM(A.BILL_AMOUNT) AS BILL_AMOUNT,
                    SUM(A.BILL_TAXAMOUNT) AS BILL_TAXAMOUNT,
                    SUM(A.TAX_AMOUNT) AS TAX_AMOUNT 
                FROM 
                    SELLER_STORAGE.V_BILLLIST_SUPPLIER_AH A,
                    SELLER_STORAGE.T_SUPPLIER B,
                    SELLER_STORAGE.T_SELLERCOMMODITYTYPE C 
                WHERE 
                    A.SUPPLIER_ID = B.SUPPLIER_ID AND 
                    B.SUPPLIER_TYPE = C.SELLERCOMMODITYTYPE_ID AND A.BILL_ID IN ({0}) AND A.SUPPLIER_ID = {1}
                GROUP BY 
                    C.TYPE_NAME,A.TAXTAIL_DIFFERENCE", billIds, supplierId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                // The total row leaves TAXTAIL_DIFFERENCE empty. Compute runs before the row is
                // added, so it is not counted in its own sums.
                DataRow sumRow = dt.NewRow();
                sumRow["TYPE_NAME"] = "合计";
                sumRow["STORAGE_AMOUNT"] = dt.Compute("sum(STORAGE_AMOUNT)", "");
                sumRow["BILL_AMOUNT"] = dt.Compute("sum(BILL_AMOUNT)", "");
                sumRow["BILL_TAXAMOUNT"] = dt.Compute("sum(BILL_TAXAMOUNT)", "");
                sumRow["TAX_AMOUNT"] = dt.Compute("sum(TAX_AMOUNT)", "");
                dt.Rows.Add(sumRow);
                list = dt.AsEnumerable().Select(t => new PaymentProjectModel()
                {
                    TypeName = t["TYPE_NAME"].ToString(),
                    StorageAmount = t["STORAGE_AMOUNT"].TryParseToDecimal(0),
                    TaxTailDifference = t["TAXTAIL_DIFFERENCE"].ToString(),
                    BillAmount = t["BILL_AMOUNT"].TryParseToDecimal(0),
                    BillTaxAmount = t["BILL_TAXAMOUNT"].TryParseToDecimal(0),
                    TaxAmount = t["TAX_AMOUNT"].TryParseToDecimal(0),
                }).ToList();
            }
            return list;
        }
        /// <summary>
        /// 打印结算统计表-供应商2
        /// </summary>
        public static List<TaxStatisticsModel> GetTaxStatisticsList(Transaction transaction, string billIds, int supplierId)
        {
            // Groups the acceptance detail lines behind the given bills by tax rate, taking
            // SELLDUTY_PARAGRAPH when present and DUTY_PARAGRAPH otherwise. Acceptances are tied
            // to bills through T_TAILDIFFERENCE rows whose TABLE_NAME is 'T_ACCEPTANCE' and whose
            // TABLE_ID is the acceptance id. Only acceptances with ACCEPTANCE_STATE above 0 that
            // belong to the given supplier count.
            var list = new List<TaxStatisticsModel>();
            billIds = ToIdList(billIds);
            // Where TAIL_DIFFERENCE is 2000, the invoice amounts are used when not null, otherwise
            // the storage amounts. Tax is taxed minus untaxed, e.g. 113 and 100 give 13. The rate
            // is selected twice: as is, for grouping and sorting, and through TO_CHAR as text.
            string orderSql = string.Format(@"SELECT 
                    NVL(B.SELLDUTY_PARAGRAPH,B.DUTY_PARAGRAPH) AS DUTY_PARAGRAPH,
	                TO_CHAR(NVL(B.SELLDUTY_PARAGRAPH,B.DUTY_PARAGRAPH)) AS SELLDUTY_PARAGRAPH,
                    SUM(B.TOTAL_COUNT) AS TOTAL_COUNT,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_TAXAMOUNT,B.STORAGE_PRICE) 
                        ELSE B.STORAGE_PRICE END) AS BILL_TAXAMOUNT,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_AMOUNT,B.STORAGE_PURCHASEPRICE) 
                        ELSE B.STORAGE_PURCHASEPRICE END) AS BILL_AMOUNT,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_TAXAMOUNT,B.STORAGE_PRICE) - 
                            NVL(B.INVOICE_AMOUNT,B.STORAGE_PURCHASEPRICE) 
                        ELSE B.STORAGE_PRICE - B.STORAGE_PURCHASEPRICE END) AS TAX_AMOUNT 
                FROM 
	                SELLER_STORAGE.T_ACCEPTANCE A,
                    SELLER_STORAGE.T_ACCEPTANCEDETAIL B,
                    SELLER_STORAGE.T_TAILDIFFERENCE C 
                WHERE 
	                A.ACCEPTANCE_STATE > 0 AND A.ACCEPTANCE_ID = B.ACCEPTANCE_ID AND 
                    A.ACCEPTANCE_ID = C.TABLE_ID AND C.TABLE_NAME = 'T_ACCEPTANCE' AND C.BILL_ID IN ({0}) 
                    AND A.SUPPLIER_ID = {1} 
                GROUP BY 
	                NVL(B.SELLDUTY_PARAGRAPH,B.DUTY_PARAGRAPH)", billIds, supplierId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                // Sorted by the rate before the total row is added, so the total stays last.
                dt.DefaultView.Sort = "DUTY_PARAGRAPH";
                dt = dt.DefaultView.ToTable();
                DataRow sumRow = dt.NewRow();
                // The label goes into the text copy of the rate, leaving DUTY_PARAGRAPH empty on
                // the total row. TOTAL_COUNT is summed here but not mapped to the model.
                sumRow["SELLDUTY_PARAGRAPH"] = "合计";
                sumRow["TOTAL_COUNT"] = dt.Compute("sum(TOTAL_COUNT)", "");
                sumRow["BILL_TAXAMOUNT"] = dt.Compute("sum(BILL_TAXAMOUNT)", "");
                sumRow["BILL_AMOUNT"] = dt.Compute("sum(BILL_AMOUNT)", "");
                sumRow["TAX_AMOUNT"] = dt.Compute("sum(TAX_AMOUNT)", "");
                dt.Rows.Add(sumRow);
                list = dt.AsEnumerable().Select(t => new TaxStatisticsModel()
                {
                    SellDuty = t["SELLDUTY_PARAGRAPH"].ToString(),
                    BillAmount = t["BILL_AMOUNT"].TryParseToDecimal(0),
                    BillTaxAmount = t["BILL_TAXAMOUNT"].TryParseToDecimal(0),
                    TaxAmount = t["TAX_AMOUNT"].TryParseToDecimal(0),
                }).ToList();
            }
            return list;
        }
        /// <summary>
        /// 打印结算统计表-供应商3
        /// </summary>
        public static List<AcceptanceBillModel> GetAcceptanceBillList(Transaction transaction, string billIds, int supplierId)
        {
            // Lists every view row of the given bills and supplier without grouping, sorted by
            // TAILDIFFERENCE_ID. The 合计 label goes in GOODSDELIVER_CODE, and the total row's ids
            // go through TryParseToInt with 0 as the default.
            var list = new List<AcceptanceBillModel>();
            billIds = ToIdList(billIds);
            string orderSql = string.Format(@"SELECT TAILDIFFERENCE_ID,ACCEPTANCE_ID,GOODSDELIVER_ID,GOODSDELIVER_CODE,STORAGE_COUNT,BILL_AMOUNT,BILL_TAXAMOUNT,TAX_AMOUNT 
                    FROM SELLER_STORAGE.V_BILLLIST_SUPPLIER_AH WHERE BILL_ID IN ({0}) AND SUPPLIER_ID = {1}", billIds, supplierId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = "TAILDIFFERENCE_ID";
                dt = dt.DefaultView.ToTable();
                DataRow sumRow = dt.NewRow();
                sumRow["GOODSDELIVER_CODE"] = "合计";
                sumRow["STORAGE_COUNT"] = dt.Compute("sum(STORAGE_COUNT)", "");
                sumRow["BILL_AMOUNT"] = dt.Compute("sum(BILL_AMOUNT)", "");
                sumRow["BILL_TAXAMOUNT"] = dt.Compute("sum(BILL_TAXAMOUNT)", "");
                sumRow["TAX_AMOUNT"] = dt.Compute("sum(TAX_AMOUNT)", "");
                dt.Rows.Add(sumRow);
                list = dt.AsEnumerable().Select(t => new AcceptanceBillModel()
                {
                    AcceptanceId = t["ACCEPTANCE_ID"].TryParseToInt(0),
                    GoodsDeliverId = t["GOODSDELIVER_ID"].TryParseToInt(0),
                    GoodsDeliverCode = t["GOODSDELIVER_CODE"].ToString(),
                    StorageCount = t["STORAGE_COUNT"].TryParseToDecimal(0),
                    BillAmount = t["BILL_AMOUNT"].TryParseToDecimal(0),
                    BillTaxAmount = t["BILL_TAXAMOUNT"].TryParseToDecimal(0),
                    TaxAmount = t["TAX_AMOUNT"].TryParseToDecimal(0),
                }).ToList();
            }
            return list;
        }
        /// <summary>
        /// 打印结算统计表-供应商4
        /// </summary>
        public static List<AcceptanceGoodsModel> GetAcceptanceGoodsList(Transaction transaction, string billIds, int supplierId)
        {
            // Aggregates the acceptance detail lines of the given bills per commodity name, unit,
            // rule, barcode, average price and rate. A commodity accepted at two prices or two
            // rates therefore gives two rows. As in the tax statistics, TAIL_DIFFERENCE 2000
            // switches price, rate and amounts to the invoice figures when present.
            var list = new List<AcceptanceGoodsModel>();
            billIds = ToIdList(billIds);
            // The grouped CASE expressions must match the non-aggregated SELECT expressions. Any
            // change to one CASE has to be repeated in the GROUP BY or the query fails.
            string orderSql = string.Format(@"SELECT 
	                B.COMMODITY_NAME,B.STORAGE_UNIT,B.COMMODITY_RULE,B.COMMODITY_BARCODE,
	                CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.BILL_AVERAGETAXPRICE,B.AVERAGE_PRICE) 
                        ELSE B.AVERAGE_PRICE END AS AVERAGE_PRICE,
                    CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.SELLDUTY_PARAGRAPH,B.DUTY_PARAGRAPH) 
                        ELSE B.DUTY_PARAGRAPH END AS DUTY_PARAGRAPH,
                    SUM(B.TOTAL_COUNT) AS TOTAL_COUNT,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_TAXAMOUNT,B.STORAGE_PRICE) 
                        ELSE B.STORAGE_PRICE END) AS STORAGE_PRICE,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_AMOUNT,B.STORAGE_PURCHASEPRICE) 
                        ELSE B.STORAGE_PURCHASEPRICE END) AS STORAGE_PURCHASEPRICE,
                    SUM(CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.INVOICE_TAXAMOUNT,B.STORAGE_PRICE) - 
                            NVL(B.INVOICE_AMOUNT,B.STORAGE_PURCHASEPRICE) 
                        ELSE B.STORAGE_PRICE - B.STORAGE_PURCHASEPRICE END) AS TAX_PRICE 
                FROM 
	                SELLER_STORAGE.T_ACCEPTANCE A,
                    SELLER_STORAGE.T_ACCEPTANCEDETAIL B,
                    SELLER_STORAGE.T_TAILDIFFERENCE C 
                WHERE 
	                A.ACCEPTANCE_STATE > 0 AND A.ACCEPTANCE_ID = B.ACCEPTANCE_ID AND 
                    A.ACCEPTANCE_ID = C.TABLE_ID AND C.TABLE_NAME = 'T_ACCEPTANCE' AND C.BILL_ID IN ({0}) AND A.SUPPLIER_ID = {1}
                GROUP BY 
	                B.COMMODITY_NAME,B.STORAGE_UNIT,B.COMMODITY_RULE,B.COMMODITY_BARCODE,
                    CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.BILL_AVERAGETAXPRICE,B.AVERAGE_PRICE) ELSE B.AVERAGE_PRICE END,
                    CASE C.TAIL_DIFFERENCE WHEN 2000 THEN NVL(B.SELLDUTY_PARAGRAPH,B.DUTY_PARAGRAPH) ELSE B.DUTY_PARAGRAPH END", billIds, supplierId);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                // Sorted by commodity name, then largest taxed amount first within a name. The
                // total row is added afterwards so it stays last.
                dt.DefaultView.Sort = "COMMODITY_NAME,STORAGE_PRICE desc";
                dt = dt.DefaultView.ToTable();
                DataRow sumRow = dt.NewRow();
                sumRow["COMMODITY_NAME"] = "合计";
                sumRow["TOTAL_COUNT"] = dt.Compute("sum(TOTAL_COUNT)", "");
                sumRow["STORAGE_PRICE"] = dt.Compute("sum(STORAGE_PRICE)", "");
                sumRow["STORAGE_PURCHASEPRICE"] = dt.Compute("sum(STORAGE_PURCHASEPRICE)", "");
                sumRow["TAX_PRICE"] = dt.Compute("sum(TAX_PRICE)", "");
                dt.Rows.Add(sumRow);
                // The three amount columns are mapped as text through ToString, while the count,
                // average price and rate are parsed to decimal with 0 as the default.
                list = dt.AsEnumerable().Select(t => new AcceptanceGoodsModel()
                {
                    CommodityName = t["COMMODITY_NAME"].ToString(),
                    CommodityBarCode = t["COMMODITY_BARCODE"].ToString(),
                    StorageUnit = t["STORAGE_UNIT"].ToString(),
                    CommodityRule = t["COMMODITY_RULE"].ToString(),
                    TotalCount = t["TOTAL_COUNT"].TryParseToDecimal(0),
                    AveragePrice = t["AVERAGE_PRICE"].TryParseToDecimal(0),
                    StoragePurchasePrice = t["STORAGE_PURCHASEPRICE"].ToString(),
                    StoragePrice = t["STORAGE_PRICE"].ToString(),
                    TaxPrice = t["TAX_PRICE"].ToString(),
                    DutyParagraph = t["DUTY_PARAGRAPH"].TryParseToDecimal(0),
                }).ToList();
            }
            return list;
        }
        /// <summary>
        /// 领用统计表
        /// </summary>
        public static List<StorageDeliverBillModel> GetStorageDeliverBillList(Transaction transaction, int sellerId, int userId, int userPattern,
            int? warehouseType, string warehouseIds, string serverPartShopId, int? supplierId, string startTime, string endTime)
        {
            // Lists one seller's acceptance records within the given warehouses, further scoped by
            // the user's USER_DESC shop names, warehouse type, shops, supplier and acceptance day
            // range. Unlike the other reports, the 合计 row is appended even when no row matches.
            // Once the user and warehouse checks pass, the result always holds at least that row.
            var list = new List<StorageDeliverBillModel>();
            warehouseIds = ToIdList(warehouseIds);
            serverPartShopId = ToIdList(serverPartShopId);
            // The user record is read with the same transaction. A missing user or a blank
            // warehouse list ends the report at once with an empty list.
            var userInfo = USERHelper.GetUSERDetail(transaction, userId, false);
            if (userInfo == null || string.IsNullOrWhiteSpace(warehouseIds))
            {
                return list;
            }
            var strByWhere = new System.Text.StringBuilder(string.Format(" WHERE SELLER_ID = {0} AND WAREHOUSE_ID IN ({1})", sellerId, warehouseIds));
            if (!string.IsNullOrWhiteSpace(userInfo.USER_DESC))
            {//业态
                // Each comma becomes ',' so the names turn into separate SQL literals. For the IN
                // list to be valid, the stored USER_DESC must already carry the opening and
                // closing quote.
                strByWhere.Append(" AND SHOPNAME IN (" + userInfo.USER_DESC.Replace(",", "','") + ")");
            }
            else if (userPattern == 4000)
            {//无业态用户不作报表统计
                return list;
            }
            if (warehouseType != null)
            {
                strByWhere.Append(string.Format(" AND WAREHOUSE_TYPE = {0}", warehouseType));
            }
            if (!string.IsNullOrWhiteSpace(serverPartShopId))
            {
                strByWhere.Append(" AND SERVERPARTSHOP_ID IN (" + serverPartShopId + ")");
            }
            if (supplierId != null)
            {
                strByWhere.Append(string.Format(" AND SUPPLIER_ID = {0}", supplierId));
            }
            if (!string.IsNullOrWhiteSpace(startTime))
            {
                // ACCEPTANCE_DATE is compared unquoted as a yyyyMMddHHmmss value. The digits after
                // yyyyMMdd are not date specifiers and are copied literally, so a start day D
                // becomes D000000, the first second of that day. Value assumes the text parsed to
                // a date.
                strByWhere.Append(string.Format(" AND ACCEPTANCE_DATE >= {0:yyyyMMdd000000}", startTime.TryParseToDateTime().Value));
            }
            if (!string.IsNullOrWhiteSpace(endTime))
            {
                // The end bound is the end day followed by 240000, which is above any real time
                // such as 235959, so the whole end day is included.
                strByWhere.Append(string.Format(" AND ACCEPTANCE_DATE < {0:yyyyMMdd240000}", endTime.TryParseToDateTime().Value));
            }
            string orderSql = string.Format(@"SELECT ACCEPTANCE_ID,WAREHOUSE_NAME,GOODSDELIVER_CODE,STORAGE_COUNT,ACCOUNT_AMOUNT,ACCOUNT_TAXAMOUNT,
                    SUPPLIER_NAME,ACCEPTANCE_DATE,DELIVER_DATE FROM SELLER_STORAGE.V_ACCEPTANCELIST_AH {0}", strByWhere);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            // Newest acceptance first; ties are broken by descending acceptance id, then by
            // delivery date.
            dt.DefaultView.Sort = "ACCEPTANCE_DATE desc,ACCEPTANCE_ID desc,DELIVER_DATE";
            dt = dt.DefaultView.ToTable();
            foreach (DataRow dr in dt.Rows)
            {
                // ACCEPTANCE_ID and the two dates serve only the sort. The mapper copies just the
                // columns it knows.
                list.Add(BindDataRowToModel(dr, dt.Columns));
            }
            //添加合计
            list.Add(new StorageDeliverBillModel()
            {
                WarehouseName = "合计",
                StorageCount = list.Sum(t => t.StorageCount),
                AcountAmount = list.Sum(t => t.AcountAmount),
                AcountTaxAmount = list.Sum(t => t.AcountTaxAmount)
            });
            return list;
        }
        /// <summary>
        /// Maps one row onto a StorageDeliverBillModel, setting a property only when its source
        /// column exists in the given collection. Tables with fewer columns are accepted, and
        /// missing values keep the model's defaults. Count and amounts go through TryParseToDecimal
        /// with 0 as the default.
        /// </summary>
        public static StorageDeliverBillModel BindDataRowToModel(DataRow dr, DataColumnCollection columns)
        {
            var model = new StorageDeliverBillModel();
            if (columns.Contains("WAREHOUSE_NAME"))
            {
                model.WarehouseName = dr["WAREHOUSE_NAME"].ToString();
            }
            if (columns.Contains("GOODSDELIVER_CODE"))
            {
                model.GoodsDeliverCode = dr["GOODSDELIVER_CODE"].ToString();
            }
            if (columns.Contains("STORAGE_COUNT"))
            {
                model.StorageCount = dr["STORAGE_COUNT"].TryParseToDecimal(0);
            }
            if (columns.Contains("ACCOUNT_AMOUNT"))
            {
                model.AcountAmount = dr["ACCOUNT_AMOUNT"].TryParseToDecimal(0);
            }
            if (columns.Contains("ACCOUNT_TAXAMOUNT"))
            {
                model.AcountTaxAmount = dr["ACCOUNT_TAXAMOUNT"].TryParseToDecimal(0);
            }
            if (columns.Contains("SUPPLIER_NAME"))
            {
                model.SupplierName = dr["SUPPLIER_NAME"].ToString();
            }
            return model;
        }
        /// <summary>
        /// 进货订单报表
        /// </summary>
        public static List<PurchaseReportModel> GetPurchaseReportList(Transaction transaction, int sellerId, int userId, int userPattern,
            int? warehouseType, string warehouseIds, string shopIds, int? supplierId, string purchaseStates, DateTime? startDate, DateTime? endDate,
            string searchNameKey, string searchNameValue)
        {
            // Reads purchase orders from the purchase list view for one seller and warehouse set,
            // with the same user scoping as the acceptance report. It then optionally filters the
            // rows in memory by a text search. Rows are ordered by purchase date, newest first,
            // and no total row is added.
            var list = new List<PurchaseReportModel>();
            warehouseIds = ToIdList(warehouseIds);
            shopIds = ToIdList(shopIds);
            purchaseStates = ToIdList(purchaseStates);
            var userInfo = USERHelper.GetUSERDetail(transaction, userId, false);
            // A missing user or a blank normalized warehouse list returns an empty list before any
            // query runs.
            if (userInfo == null || string.IsNullOrWhiteSpace(warehouseIds))
            {
                return list;
            }
            var strByWhere = new System.Text.StringBuilder(string.Format(" WHERE SELLER_ID = {0} AND WAREHOUSE_ID IN ({1})", sellerId, warehouseIds));
            if (!string.IsNullOrWhiteSpace(userInfo.USER_DESC))
            {//业态
                strByWhere.Append(" AND SHOPNAME IN (" + userInfo.USER_DESC.Replace(",", "','") + ")");
            }
            else if (userPattern == 4000)
            {//无业态用户不作报表统计
                return list;
            }
            if (!string.IsNullOrWhiteSpace(shopIds))
            {
                strByWhere.Append(" AND SERVERPARTSHOP_ID IN (" + shopIds + ")");
            }
            if (!string.IsNullOrWhiteSpace(purchaseStates))
            {
                // purchaseStates has been reduced to integers; blank means no state filter.
                strByWhere.Append(" AND PURCHASE_STATE IN (" + purchaseStates + ")");
            }
            if (supplierId != null)
            {
                strByWhere.Append(string.Format(" AND SUPPLIER_ID = {0}", supplierId));
            }
            if (startDate != null)
            {
                // ToShortDateString follows the current culture's short date pattern. The bound is
                // read correctly only when that pattern matches the year/month/day mask given to
                // TO_DATE.
                strByWhere.Append(" AND PURCHASE_DATE >= TO_DATE('" + startDate.Value.ToShortDateString() + "','YYYY/MM/DD')");
            }
            if (endDate != null)
            {
                // The + 1 makes the end day inclusive, as in the delivery report.
                strByWhere.Append(" AND PURCHASE_DATE < TO_DATE('" + endDate.Value.ToShortDateString() + "','YYYY/MM/DD') + 1");
            }
            if (warehouseType != null)
            {
                // The view exposes WAREHOUSEID without an underscore, so the warehouse type is
                // checked through a correlated EXISTS on T_WAREHOUSE.
                strByWhere.Append(string.Format(@" AND EXISTS (SELECT 1 FROM SELLER_STORAGE.T_WAREHOUSE 
                    WHERE T_WAREHOUSE.WAREHOUSE_ID = V_PURCHASELIST_AH.WAREHOUSEID AND WAREHOUSE_TYPE = {0})", warehouseType));
            }
            // Columns are aliased to model-like names. These aliases are what searchNameKey must
            // name and what the mapping below reads.
            string orderSql = string.Format(@"SELECT WAREHOUSE_NAME AS WarehouseName,PURCHASE_DATE AS PurchaseDate,PROINST_ENDDATE AS ProinstEndTime,
                SHOPNAME AS ShopName,PURCHASE_DESC AS PurchaseDesc,TOTAL_TAXPRICE AS OrderAmount,BILL_SEPARATE AS SeparateBill,
                PURCHASE_STATE AS PurchaseState,PASSPORT_GUID AS PassPortGuid,PURCHASE_PERSON AS PurchasePerson,
                PURCHASE_PERSONTEL AS PurchaseTel FROM SELLER_STORAGE.V_PURCHASELIST_AH {0}", strByWhere);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            // searchNameKey is a comma list of aliases, and a row is kept when any of them
            // contains searchNameValue. For keys 'ShopName,PurchasePerson' and value X, the filter
            // reads ShopName like '%X%' or PurchasePerson like '%X%'.
            if (!string.IsNullOrWhiteSpace(searchNameKey) && !string.IsNullOrWhiteSpace(searchNameValue) && dt.Rows.Count > 0)
            {
                var searchSql = new StringBuilder();
                foreach (var searchName in searchNameKey.Split(','))
                {
                    if (!dt.Columns.Contains(searchName))
                    {
                        // A key that is not one of the aliases ends the method with an empty list
                        // instead of filtering.
                        return list;
                    }
                    searchSql.Append(searchSql.Length > 0 ? " or " + searchName + " like '%" + searchNameValue + "%'" : " " + searchName + " like '%" + searchNameValue + "%'");
                }
                dt.DefaultView.RowFilter = searchSql.ToString();
                // The filtered view is copied into a new table, so the count check below sees only
                // the remaining rows.
                dt = dt.DefaultView.ToTable();
            }
            if (dt.Rows.Count > 0)
            {
                // The typed null locals give each conditional a nullable result type, so database
                // nulls become null properties rather than 0.
                DateTime? dateTimeNull = null;
                decimal? decimalNull = null;
                int? intNull = null;
                // OrderByDescending on a nullable date puts rows without a purchase date last.
                list = dt.AsEnumerable().Select(t => new PurchaseReportModel()
                {
                    WarehouseName = t["WarehouseName"].ToString(),
                    PurchaseDate = !t.IsNull("PurchaseDate") ? t["PurchaseDate"].TryParseToDateTime() : dateTimeNull,
                    ProinstEndTime = !t.IsNull("ProinstEndTime") ? t["ProinstEndTime"].TryParseToDateTime() : dateTimeNull,
                    ShopName = t["ShopName"].ToString(),
                    PurchaseDesc = t["PurchaseDesc"].ToString(),
                    OrderAmount = !t.IsNull("OrderAmount") ? t["OrderAmount"].TryParseToDecimal(0) : decimalNull,
                    SeparateBill = t["SeparateBill"].ToString(),
                    PurchaseState = !t.IsNull("PurchaseState") ? t["PurchaseState"].TryParseToInt(0) : intNull,
                    PassPortGuid = t["PassPortGuid"].ToString(),
                    PurchasePerson = t["PurchasePerson"].ToString(),
                    PurchaseTel = t["PurchaseTel"].ToString()
                }).OrderByDescending(t => t.PurchaseDate).ToList();
            }
            return list;
        }
        /// <summary>
        /// 消耗订单报表
        /// </summary>
        public static List<ConsumptionMakeReportModel> GetConsumptionMakeReportList(Transaction transaction, int sellerId, int userId, int userPattern,
            int? warehouseType, string warehouseIds, string shopIds, int? supplierId, string deliverStates, DateTime? startDate, DateTime? endDate,
            DateTime? deliverStartDate, DateTime? deliverEndDate, string searchNameKey, string searchNameValue)
        {
            // Reads delivery orders from the goods-deliver list view with the same seller,
            // warehouse and user scoping. It adds filters on states, shops, supplier, delivery day
            // range and PROINST_ENDDATE day range, then optionally applies the text search.
            // Results are sorted by state, highest first, then by delivery time, newest first; no
            // total row is added.
            var list = new List<ConsumptionMakeReportModel>();
            warehouseIds = ToIdList(warehouseIds);
            shopIds = ToIdList(shopIds);
            deliverStates = ToIdList(deliverStates);
            var userInfo = USERHelper.GetUSERDetail(transaction, userId, false);
            if (userInfo == null || string.IsNullOrWhiteSpace(warehouseIds))
            {
                return list;
            }
            var strByWhere = new System.Text.StringBuilder(string.Format(" WHERE SELLER_ID = {0} AND WAREHOUSE_ID IN ({1})", sellerId, warehouseIds));
            if (!string.IsNullOrWhiteSpace(userInfo.USER_DESC))
            {//业态
                strByWhere.Append(" AND SHOPNAME IN (" + userInfo.USER_DESC.Replace(",", "','") + ")");
            }
            else if (userPattern == 4000)
            {//无业态用户不作报表统计
                return list;
            }
            if (warehouseType != null)
            {
                strByWhere.Append(string.Format(" AND WAREHOUSE_TYPE = {0}", warehouseType));
            }
            if (!string.IsNullOrWhiteSpace(shopIds))
            {
                strByWhere.Append(" AND SERVERPARTSHOP_ID IN (" + shopIds + ")");
            }
            if (!string.IsNullOrWhiteSpace(deliverStates))
            {
                // deliverStates has been reduced to integers; blank means no state filter.
                strByWhere.Append(" AND DELIVER_STATE IN (" + deliverStates + ")");
            }
            if (supplierId != null)
            {
                strByWhere.Append(string.Format(" AND SUPPLIER_ID = {0}", supplierId));
            }
            if (startDate != null)
            {
                strByWhere.Append(" AND DELIVER_DATE >= TO_DATE('" + startDate.Value.ToShortDateString() + "','YYYY/MM/DD')");
            }
            if (endDate != null)
            {
                strByWhere.Append(" AND DELIVER_DATE < TO_DATE('" + endDate.Value.ToShortDateString() + "','YYYY/MM/DD') + 1");
            }
            if (deliverStartDate != null)
            {
                // A second, independent day range on PROINST_ENDDATE, with both days inclusive in
                // the same way.
                strByWhere.Append(" AND PROINST_ENDDATE >= TO_DATE('" + deliverStartDate.Value.ToShortDateString() + "','YYYY/MM/DD')");
            }
            if (deliverEndDate != null)
            {
                strByWhere.Append(" AND PROINST_ENDDATE < TO_DATE('" + deliverEndDate.Value.ToShortDateString() + "','YYYY/MM/DD') + 1");
            }
            string orderSql = string.Format(@"SELECT SHOPNAME AS ShopName,GOODSDELIVER_DESC AS GoodsDeliverDesc,DELIVER_PRICE AS DeliverAmount,
                DELIVER_STATE AS DeliverState,PASSPORT_GUID AS PassPortGuid,RESERVATION_ENDDATE AS ReservationEndTime,
                DELIVER_DATE AS DeliverTime,SUPPLIER_NAME AS SupplierName FROM SELLER_STORAGE.V_GOODSDELIVERLIST_AH {0}", strByWhere);
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable(orderSql, null);
            if (dt.Rows.Count > 0)
            {
                // Unlike the purchase report, the keys are not checked against the columns.
                // DataView throws when a filter names an unknown column.
                if (!string.IsNullOrWhiteSpace(searchNameKey) && !string.IsNullOrWhiteSpace(searchNameValue))
                {//查询
                    string whereSql = string.Empty;
                    foreach (var searchName in searchNameKey.Split(','))
                    {
                        whereSql += !string.IsNullOrWhiteSpace(whereSql) ? " or " + searchName + " like '%" + searchNameValue + "%' " : " " + searchName + " like '%" + searchNameValue + "%' ";
                    }
                    dt.DefaultView.RowFilter = whereSql;
                    dt = dt.DefaultView.ToTable();
                }
                decimal? decimalNull = null;
                int? intNull = null;
                DateTime? dateTimeNull = null;
                // Descending sorts on nullable values put rows without a state last, and within a
                // state, rows without a delivery time last.
                list = dt.AsEnumerable().Select(t => new ConsumptionMakeReportModel()
                {
                    ShopName = t["ShopName"].ToString(),
                    GoodsDeliverDesc = t["GoodsDeliverDesc"].ToString(),
                    DeliverAmount = !t.IsNull("DeliverAmount") ? t["DeliverAmount"].TryParseToDecimal(0) : decimalNull,
                    DeliverState = !t.IsNull("DeliverState") ? t["DeliverState"].TryParseToInt(0) : intNull,
                    PassPortGuid = t["PassPortGuid"].ToString(),
                    ReservationEndTime = !t.IsNull("ReservationEndTime") ? t["ReservationEndTime"].TryParseToDateTime() : dateTimeNull,
                    DeliverTime = !t.IsNull("DeliverTime") ? t["DeliverTime"].TryParseToDateTime() : dateTimeNull,
                    SupplierName = t["SupplierName"].ToString(),
                }).OrderByDescending(t => t.DeliverState).ThenByDescending(t => t.DeliverTime).ToList();
            }
            return list;
        }
    }
}
