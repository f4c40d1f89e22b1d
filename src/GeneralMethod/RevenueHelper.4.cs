/*
 * Builds end-of-day revenue figures from Oracle account tables and rolls them up into revenue
 * models. GetRevenueData builds a filtered and grouped query over one of two account tables. It
 * then adds zero-valued rows for requested shops that returned nothing, and hands back the table
 * sorted. It first reduces comma-separated id text to plain integers with GetNumericIds and
 * JoinNumericIdsForSql. SummaryMonthData sums columns of a caller's DataTable over the rows
 * matching a DataTable filter expression and fills a total model plus optional region A and region
 * B models. Neither public method calls the other, and SummaryMonthData needs the column names it
 * reads to exist in the table it is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using GARNETO.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 收款额统计帮助类
    /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 解析统计数据
        /// </summary>
        public static void SummaryMonthData(Model.RevenueStatisticsModel revenueStatisticsModel, DataTable dtRevenueData, string SelectedSQL)
        {
            // Each field is a DataTable.Compute sum over the rows matching SelectedSQL. An empty
            // filter sums every row. A sum over no matching rows or only nulls comes back as
            // DBNull, which is handed to the conversion with a default of 0.
            revenueStatisticsModel.TotalRevenue = new Model.RevenueDetailModel()
            {
                Ticket_Count = dtRevenueData.Compute("sum(TICKET_COUNT)", SelectedSQL).TryParseToInt(0),
                Total_Count = dtRevenueData.Compute("sum(TOTAL_COUNT)", SelectedSQL).TryParseToDecimal(0),
                Total_OffAmount = dtRevenueData.Compute("sum(TOTALOFF_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                Revenue_Amount = dtRevenueData.Compute("sum(REVENUE_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                Different_Price_Less = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_LESS)", SelectedSQL).TryParseToDecimal(0),
                Different_Price_More = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_MORE)", SelectedSQL).TryParseToDecimal(0),
                CashPay_Amount = dtRevenueData.Compute("sum(CASHPAY_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                MobilePay_Amount = dtRevenueData.Compute("sum(MOBILEPAY_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                CostBill_Amount = dtRevenueData.Compute("sum(COSTBILL_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                InternalPay_Amount = dtRevenueData.Compute("sum(INTERNALPAY_AMOUNT)", SelectedSQL).TryParseToDecimal(0),
                YFHD_Amount = dtRevenueData.Compute("sum(YFHD_AMOUNT)", SelectedSQL).TryParseToDecimal(0)
            };
            // Correction columns are optional, so each is summed only when the table has it.
            // Otherwise the model property keeps whatever value it was created with.
            if (dtRevenueData.Columns.Contains("CORRECT_AMOUNT"))
            {
                // The filter is joined with " and " only when SelectedSQL is non-empty, so an
                // empty filter yields just the null test. The field is set only when at least one
                // matching row has a value, which leaves all-null data distinct from a real sum of
                // 0.
                if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CORRECT_AMOUNT is not null").Length > 0)
                {
                    revenueStatisticsModel.TotalRevenue.Correct_Amount = dtRevenueData.Compute("sum(CORRECT_AMOUNT)", SelectedSQL).TryParseToDecimal(0);
                }
            }
            if (dtRevenueData.Columns.Contains("MOBILE_CORRECT"))
            {
                if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "MOBILE_CORRECT is not null").Length > 0)
                {
                    revenueStatisticsModel.TotalRevenue.Mobile_Correct = dtRevenueData.Compute("sum(MOBILE_CORRECT)", SelectedSQL).TryParseToDecimal(0);
                }
            }
            if (dtRevenueData.Columns.Contains("CASH_CORRECT"))
            {
                if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CASH_CORRECT is not null").Length > 0)
                {
                    revenueStatisticsModel.TotalRevenue.Cash_Correct = dtRevenueData.Compute("sum(CASH_CORRECT)", SelectedSQL).TryParseToDecimal(0);
                }
            }
            // Supplement_State is a flag, not a count: any matching rows whose counts add up to
            // more than 0 give 1, and a total of 0 or less gives 0.
            if (dtRevenueData.Columns.Contains("SUPPLEMENT_COUNT"))
            {
                revenueStatisticsModel.TotalRevenue.Supplement_State = dtRevenueData.Compute("sum(SUPPLEMENT_COUNT)", SelectedSQL).TryParseToInt(0) > 0 ? 1 : 0;
            }
            if (dtRevenueData.Columns.Contains("SUPPLEMENT_AMOUNT"))
            {
                // This must run after the cash and mobile corrections above, because it adds them
                // to the supplement sum. For example, a supplement sum of 100 with Cash_Correct 20
                // and Mobile_Correct -5 gives 115.
                revenueStatisticsModel.TotalRevenue.Supplement_Amount =
                    dtRevenueData.Compute("sum(SUPPLEMENT_AMOUNT)", SelectedSQL).TryParseToDecimal(0) +
                    revenueStatisticsModel.TotalRevenue.Cash_Correct.TryParseToDecimal(0) +
                    revenueStatisticsModel.TotalRevenue.Mobile_Correct.TryParseToDecimal(0);
            }

            // Region A figures are built only if some matching row has REVENUE_AMOUNT_A. Otherwise
            // RegionARevenue is not assigned here. The filter names this column directly, so the
            // table has to contain it.
            if (dtRevenueData.Select("REVENUE_AMOUNT_A is not null" + (SelectedSQL == "" ? "" : " and ") + SelectedSQL).Length > 0)
            {
                // Region A follows the same sum-and-default rules as the total, using the _A
                // column of each figure. It has no ticket, total-count or discount fields.
                revenueStatisticsModel.RegionARevenue = new Model.RevenueDetailModel()
                {                    
                    Revenue_Amount = dtRevenueData.Compute("sum(REVENUE_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0),
                    Different_Price_Less = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_LESS_A)", SelectedSQL).TryParseToDecimal(0),
                    Different_Price_More = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_MORE_A)", SelectedSQL).TryParseToDecimal(0),
                    CashPay_Amount = dtRevenueData.Compute("sum(CASHPAY_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0),
                    MobilePay_Amount = dtRevenueData.Compute("sum(MOBILEPAY_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0),
                    CostBill_Amount = dtRevenueData.Compute("sum(COSTBILL_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0),
                    InternalPay_Amount = dtRevenueData.Compute("sum(INTERNALPAY_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0),
                    YFHD_Amount = dtRevenueData.Compute("sum(YFHD_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0)
                };
                // The optional region A corrections repeat the total's pattern: present column, at
                // least one non-null matching value, then a sum.
                if (dtRevenueData.Columns.Contains("CORRECT_AMOUNT_A"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CORRECT_AMOUNT_A is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionARevenue.Correct_Amount = dtRevenueData.Compute("sum(CORRECT_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("MOBILE_CORRECT_A"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "MOBILE_CORRECT_A is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionARevenue.Mobile_Correct = dtRevenueData.Compute("sum(MOBILE_CORRECT_A)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("CASH_CORRECT_A"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CASH_CORRECT_A is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionARevenue.Cash_Correct = dtRevenueData.Compute("sum(CASH_CORRECT_A)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("SUPPLEMENT_COUNT_A"))
                {
                    revenueStatisticsModel.RegionARevenue.Supplement_State = dtRevenueData.Compute("sum(SUPPLEMENT_COUNT_A)", SelectedSQL).TryParseToInt(0) > 0 ? 1 : 0;
                }
                // As for the total, Cash_Correct and Mobile_Correct for region A are set above
                // before being added in here.
                if (dtRevenueData.Columns.Contains("SUPPLEMENT_AMOUNT_A"))
                {
                    revenueStatisticsModel.RegionARevenue.Supplement_Amount = 
                        dtRevenueData.Compute("sum(SUPPLEMENT_AMOUNT_A)", SelectedSQL).TryParseToDecimal(0) +
                        revenueStatisticsModel.RegionARevenue.Cash_Correct.TryParseToDecimal(0) +
                        revenueStatisticsModel.RegionARevenue.Mobile_Correct.TryParseToDecimal(0);
                }
            }

            // Region B mirrors region A with the _B columns and is skipped when no matching row
            // has REVENUE_AMOUNT_B.
            if (dtRevenueData.Select("REVENUE_AMOUNT_B is not null" + (SelectedSQL == "" ? "" : " and ") + SelectedSQL).Length > 0)
            {
                revenueStatisticsModel.RegionBRevenue = new Model.RevenueDetailModel()
                {
                    Revenue_Amount = dtRevenueData.Compute("sum(REVENUE_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0),
                    Different_Price_Less = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_LESS_B)", SelectedSQL).TryParseToDecimal(0),
                    Different_Price_More = dtRevenueData.Compute("sum(DIFFERENT_AMOUNT_MORE_B)", SelectedSQL).TryParseToDecimal(0),
                    CashPay_Amount = dtRevenueData.Compute("sum(CASHPAY_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0),
                    MobilePay_Amount = dtRevenueData.Compute("sum(MOBILEPAY_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0),
                    CostBill_Amount = dtRevenueData.Compute("sum(COSTBILL_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0),
                    InternalPay_Amount = dtRevenueData.Compute("sum(INTERNALPAY_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0),
                    YFHD_Amount = dtRevenueData.Compute("sum(YFHD_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0)
                };
                if (dtRevenueData.Columns.Contains("CORRECT_AMOUNT_B"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CORRECT_AMOUNT_B is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionBRevenue.Correct_Amount = dtRevenueData.Compute("sum(CORRECT_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("MOBILE_CORRECT_B"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "MOBILE_CORRECT_B is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionBRevenue.Mobile_Correct = dtRevenueData.Compute("sum(MOBILE_CORRECT_B)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("CASH_CORRECT_B"))
                {
                    if (dtRevenueData.Select(SelectedSQL + (SelectedSQL == "" ? "" : " and ") + "CASH_CORRECT_B is not null").Length > 0)
                    {
                        revenueStatisticsModel.RegionBRevenue.Cash_Correct = dtRevenueData.Compute("sum(CASH_CORRECT_B)", SelectedSQL).TryParseToDecimal(0);
                    }
                }
                if (dtRevenueData.Columns.Contains("SUPPLEMENT_COUNT_B"))
                {
                    revenueStatisticsModel.RegionBRevenue.Supplement_State = dtRevenueData.Compute("sum(SUPPLEMENT_COUNT_B)", SelectedSQL).TryParseToInt(0) > 0 ? 1 : 0;
                }
                if (dtRevenueData.Columns.Contains("SUPPLEMENT_AMOUNT_B"))
                {
                    revenueStatisticsModel.RegionBRevenue.Supplement_Amount =
                        dtRevenueData.Compute("sum(SUPPLEMENT_AMOUNT_B)", SelectedSQL).TryParseToDecimal(0) +
                        revenueStatisticsModel.RegionBRevenue.Cash_Correct.TryParseToDecimal(0) +
                        revenueStatisticsModel.RegionBRevenue.Mobile_Correct.TryParseToDecimal(0);
                }
            }
        }

        /// <summary>
        /// 获取收款统计数据
        /// </summary>
        public static DataTable GetRevenueData(Transaction transaction, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate, int DataSourceType, bool GroupByDaily = false)
        {
            string strWhere;
            // Shop ids take precedence over service-area ids; when both are given, only the shop
            // filter applies.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds)) {
                // Ids pass through JoinNumericIdsForSql, so only integers reach the IN list. Text
                // with no numeric id becomes IN (NULL), which matches no row.
                strWhere = " AND B.SERVERPARTSHOP_ID IN (" + JoinNumericIdsForSql(ServerpartShopIds) + ")";
            } else if(!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                strWhere = " AND B.SERVERPART_ID IN (" + JoinNumericIdsForSql(ServerpartIds) + ")";
            } else
            {
                // With neither id list supplied, "1 = 2" makes the main query return no rows
                // rather than every area.
                strWhere = " AND 1 = 2";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // DateTime.Parse throws on text it cannot read. The date is rendered with the
                // current culture's short date pattern and read by Oracle TO_DATE with the
                // YYYY/MM/DD mask.
                strWhere += " AND A.STATISTICS_DATE >= TO_DATE('" + DateTime.Parse(StartDate).ToShortDateString() + "','YYYY/MM/DD')";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // Comparing with "< end day + 1" keeps every timestamp on the end day itself, up
                // to midnight of the following day.
                strWhere += " AND A.STATISTICS_DATE < TO_DATE('" + DateTime.Parse(EndDate).ToShortDateString() + "','YYYY/MM/DD') + 1";
            }

            string tableName;
            // A DataSourceType of 2 reads the daily table; every other value reads T_ENDACCOUNT.
            if (DataSourceType == 2)
            {
                tableName = "T_ENDACCOUNT_DAILY";
            } else
            {
                tableName = "T_ENDACCOUNT";
            }
            // When GroupByDaily is set, TRUNC(A.STATISTICS_DATE) is added to both SELECT and GROUP
            // BY so each day becomes its own row. MOBILEPAY_AMOUNT uses FACT_AMOUNT plus
            // SALE_CORRECT (null treated as 0), and falls back to TICKETBILL + OTHERPAY only when
            // FACT_AMOUNT is null. For example, FACT_AMOUNT null with TICKETBILL 30 and OTHERPAY
            // 10 gives 40. DIFFERENT_PRICE is split by sign: rows of -3 and 5 give LESS -3 and
            // MORE 5. UPLOADCOUNT counts rows whose reason differs from the literal, and null
            // reasons count because NVL turns them into '0'.
            string sql = $@"SELECT {(GroupByDaily ? "TRUNC(A.STATISTICS_DATE) AS STATISTICS_DATE," : "")}
                    C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                    C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,B.SERVERPARTSHOP_ID,B.SHOPNAME,B.SHOPTRADE,
                    SUM(A.CASHPAY) AS REVENUE_AMOUNT,SUM(A.TICKETCOUNT) AS TICKETCOUNT,SUM(A.TOTALCOUNT) AS TOTALCOUNT,
                    SUM(A.TOTALOFFAMOUNT) AS TOTALOFFAMOUNT,SUM(A.CASH) AS CASHPAY_AMOUNT,
                    SUM(NVL(A.FACT_AMOUNT + NVL(A.SALE_CORRECT,0),A.TICKETBILL + A.OTHERPAY)) AS MOBILEPAY_AMOUNT,
                    SUM(CASE WHEN A.DIFFERENT_PRICE < 0 THEN A.DIFFERENT_PRICE ELSE 0 END) AS DIFFERENT_PRICE_LESS,
	                SUM(CASE WHEN A.DIFFERENT_PRICE > 0 THEN A.DIFFERENT_PRICE ELSE 0 END) AS DIFFERENT_PRICE_MORE,
	                SUM(A.COSTBILL) AS COSTBILL_AMOUNT,SUM(A.CREDITCARD) AS INTERNALPAY_AMOUNT,
                    SUM(A.VIPPERSON) AS YFHD_AMOUNT,SUM(A.FACTAMOUNT_CIGARETTE) AS FACTAMOUNT_CIGARETTE,
	                B.SHOPSHORTNAME,B.SHOPREGION,B.BUSINESS_TRADENAME,B.BRAND_NAME,B.REVENUE_INCLUDE,B.TRANSFER_TYPE,
                    A.BUSINESS_TYPE,CASE WHEN A.BUSINESS_TYPE = 1000 THEN '自营' ELSE '外包' END AS BUSINESS_TYPENAME,
                    COUNT(CASE WHEN NVL(A.DIFFERENCE_REASON,'0') <> '无结账信息' THEN 1 ELSE NULL END) AS UPLOADCOUNT 
                FROM 
                    HIGHWAY_SELLDATA.{tableName} A,
	                HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
	                HIGHWAY_STORAGE.T_SERVERPART C 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                    A.SERVERPART_ID = C.SERVERPART_ID AND A.VALID = 1{strWhere} 
                GROUP BY 
                    {(GroupByDaily ? "TRUNC(A.STATISTICS_DATE)," : "")}
                    C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                    C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,
                    B.SERVERPARTSHOP_ID,B.SHOPNAME,B.SHOPTRADE,B.SHOPREGION,B.SHOPSHORTNAME,
	                B.BUSINESS_TRADENAME,B.BRAND_NAME,B.REVENUE_INCLUDE,B.TRANSFER_TYPE,
	                A.BUSINESS_TYPE,CASE WHEN A.BUSINESS_TYPE = 1000 THEN '自营' ELSE '外包' END";
            // The query runs through an ENDACCOUNT object given the caller's transaction.
            DataTable dt = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);
            // When specific shops were asked for, any shop with no account rows in the range is
            // added back with zero amounts, so each requested shop shows up in the result.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                string otherSSIds = "";
                string[] ssIds = GetNumericIds(ServerpartShopIds);
                for (int i = 0; i < ssIds.Length; i++)
                {
                    // Each id came out of GetNumericIds, so it is a plain integer in this
                    // DataTable filter.
                    if (dt.Select("SERVERPARTSHOP_ID = " + ssIds[i]).Length == 0)
                    {
                        // This collects the shops that are missing from the result. For example, a
                        // request for "1,2,3" with rows only for 2 gives "1,3". A repeated missing
                        // id is listed twice, which the IN list tolerates.
                        otherSSIds += (otherSSIds == "" ? "" : ",") + ssIds[i];
                    }
                }
                if (otherSSIds != "")
                {
                    // The filler rows take names and grouping fields from the shop and area
                    // tables, zero every amount and set UPLOADCOUNT to 1. They have no
                    // STATISTICS_DATE or FACTAMOUNT_CIGARETTE column.
                    sql = $@"SELECT 
                        C.SPREGIONTYPE_ID,C.SPREGIONTYPE_NAME,C.SPREGIONTYPE_INDEX,
                        C.SERVERPART_ID,C.SERVERPART_NAME,C.SERVERPART_CODE,B.SERVERPARTSHOP_ID,B.SHOPNAME,B.SHOPTRADE,
                        0 AS REVENUE_AMOUNT,0 AS TICKETCOUNT,0 AS TOTALCOUNT,0 AS TOTALOFFAMOUNT,0 AS CASHPAY_AMOUNT,
                        0 AS MOBILEPAY_AMOUNT,0 AS DIFFERENT_PRICE_LESS,0 AS DIFFERENT_PRICE_MORE,
	                    0 AS COSTBILL_AMOUNT,0 AS INTERNALPAY_AMOUNT,0 AS YFHD_AMOUNT,
	                    B.SHOPSHORTNAME,B.SHOPREGION,B.BUSINESS_TRADENAME,B.BRAND_NAME,B.REVENUE_INCLUDE,B.TRANSFER_TYPE,
                        B.BUSINESS_TYPE,CASE WHEN BUSINESS_TYPE = 1000 THEN '自营' ELSE '外包' END AS BUSINESS_TYPENAME,
                        1 AS UPLOADCOUNT 
                    FROM 
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
	                    HIGHWAY_STORAGE.T_SERVERPART C 
                    WHERE 
                        B.SERVERPART_ID = C.SERVERPART_ID AND 
                        B.SERVERPARTSHOP_ID IN ({ otherSSIds})";
                    DataTable dt2 = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);
                    // Merge appends the filler rows. Columns the filler query lacks, such as the
                    // daily date, stay DBNull in those rows.
                    dt.Merge(dt2);
                }
            }
            // Sorting by area code, trade, short name and region goes through DefaultView. ToTable
            // returns a new table in that order, and an empty result is returned as it is.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = "SERVERPART_CODE,SHOPTRADE,SHOPSHORTNAME,SHOPREGION";
                dt = dt.DefaultView.ToTable();
            }
            return dt;
        }

        /// <summary>
        /// 取出逗号分隔的数字编号
        /// </summary>
        private static string[] GetNumericIds(string ids)
        {
            // Ids are split on commas and trimmed. Only pieces that parse as long are kept, so
            // empty and non-numeric pieces are dropped. A null string is not handled, and both
            // callers check for blank text first.
            List<string> result = new List<string>();
            foreach (string id in ids.Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    // Writing the parsed value back normalizes the text: " 007" becomes "7". This
                    // is the form used in SQL and in the DataTable filters.
                    result.Add(value.ToString());
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 生成用于IN条件的编号列表
        /// </summary>
        private static string JoinNumericIdsForSql(string ids)
        {
            string[] numericIds = GetNumericIds(ids);
            // "NULL" stands in for an empty list so the IN clause stays valid SQL while matching
            // nothing. For example, " 5, x,7" gives "5,7" and "x" gives "NULL".
            return numericIds.Length == 0 ? "NULL" : string.Join(",", numericIds);
        }
    }
}
