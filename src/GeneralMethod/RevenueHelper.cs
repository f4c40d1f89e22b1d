/*
 * Turns raw revenue query results into report data. One path maps each row of the GetRevenueData
 * table into a flat RevenueDataModel list. The other takes the GetRevenueSolidData table and
 * builds a nested tree: a 合计 root, then region-type nodes, then serverpart nodes, then optional
 * shop-group nodes and per-date nodes, each filled by SummaryMonthData with a DataTable filter
 * expression. The table's DefaultView.RowFilter works as a shared cursor. Callers set it before
 * SetServerpartRevenueData reads distinct values from the view, and that method rewrites it for
 * each serverpart and shop group, so whatever filter it applied last is still in place when it
 * returns.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// 获取营业收入银联+商业原始数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartIds">业态ID</param>
        /// <param name="ServerpartShopIds">业态商铺ID</param>
        /// <param name="StartDate">起始日期（start<=X<end）</param>
        /// <param name="EndDate">结束日期（start<=X<end）</param>
        /// <param name="DataSourceType">数据来源类型</param>
        /// <returns></returns>
        public static List<RevenueDataModel> GetRevenueDataList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate, int DataSourceType)
        {
            List<RevenueDataModel> revenueList = new List<RevenueDataModel>();
            // Each row of the GetRevenueData result becomes one model with no grouping, so the
            // list keeps the row order of that table.
            var dtRevenueData = GetRevenueData(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, DataSourceType, false);
            foreach (DataRow dr in dtRevenueData.Rows)
            {
                RevenueDataModel rm = new RevenueDataModel();
                rm.Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(0);
                rm.Serverpart_Name = dr["SERVERPART_NAME"].ToString();
                rm.ServerpartShop_ID = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                rm.ServerpartShop_Name = dr["SHOPNAME"].ToString();
                rm.ServerpartShop_ShortName = dr["SHOPSHORTNAME"].ToString();
                rm.ServerpartShop_Region = dr["SHOPREGION"].TryParseToInt(0);
                rm.ServerpartShop_Trade = dr["SHOPTRADE"].TryParseToInt(0);
                rm.Ticket_Count = dr["TICKETCOUNT"].TryParseToInt(0);
                rm.Total_Count = dr["TOTALCOUNT"].TryParseToDecimal(0m);
                rm.Total_OffAmount = dr["TOTALOFFAMOUNT"].TryParseToDecimal(0m);
                rm.Revenue_Amount = dr["Revenue_Amount"].TryParseToDecimal(0m);
                rm.Different_Price_Less = dr["DIFFERENT_PRICE_LESS"].TryParseToDecimal(0m);
                rm.Different_Price_More = dr["DIFFERENT_PRICE_MORE"].TryParseToDecimal(0m);
                rm.CashPay_Amount = dr["CashPay_Amount"].TryParseToDecimal(0m);
                rm.MobilePay_Amount = dr["MobilePay_Amount"].TryParseToDecimal(0m);
                rm.CostBill_Amount = dr["CostBill_Amount"].TryParseToDecimal(0m);
                rm.InternalPay_Amount = dr["InternalPay_Amount"].TryParseToDecimal(0m);
                rm.YFHD_Amount = dr["YFHD_Amount"].TryParseToDecimal(0m);
                rm.Business_Type = dr["Business_Type"].TryParseToShort((short)0);
                // Enum.GetName returns null when the parsed value is not a defined member of
                // BusinessTypeEnum, so Business_Type_Text can be null.
                rm.Business_Type_Text = Enum.GetName(typeof(BusinessTypeEnum), rm.Business_Type);
                // Transfer_Type here comes from the REVENUE_INCLUDE column, while the report tree
                // reads TRANSFER_TYPE instead.
                rm.Transfer_Type = dr["REVENUE_INCLUDE"].TryParseToShort((short)0);
                revenueList.Add(rm);
            }
            return revenueList;
        }

        /// <summary>
        /// 获取营业收入银联+商业统计数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DataType">统计类型（0：统计合计；1：统计所有商铺；2：按业态统计）</param>
        /// <param name="ServerpartIds">业态ID</param>
        /// <param name="ServerpartShopIds">业态商铺ID</param>
        /// <param name="StartDate">起始日期（start<=X<end）</param>
        /// <param name="EndDate">结束日期（start<=X<end）</param>
        /// <param name="DataSourceType">数据来源类型</param>
        /// <returns></returns>
        public static List<NestingModel<RevenueStatisticsModel>> GetRevenueReport(SuperMap.RealEstate.ServiceModel.Transaction transaction, int DataType, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate, int DataSourceType, bool GroupByDaily, string shopNames = "", string shopTrade = "", string businessType = "", int? targetSystem = null, string SearchKeyName = "", string SearchKeyValue = "")
        {
            List<NestingModel<RevenueStatisticsModel>> returnRevenueList = new List<NestingModel<RevenueStatisticsModel>>();
            // This table is shared by every step below, and its DefaultView.RowFilter is rewritten
            // repeatedly while the tree is built.
            var dtRevenueData = GetRevenueSolidData(transaction, ServerpartIds, ServerpartShopIds, StartDate, EndDate, DataSourceType, GroupByDaily, shopNames, shopTrade, businessType, targetSystem, SearchKeyName, SearchKeyValue);

            // An empty result gives an empty list rather than a root node with zero totals.
            if (dtRevenueData.Rows.Count > 0)
            {
                var TotalRevenue = new NestingModel<RevenueStatisticsModel>
                {
                    node = new RevenueStatisticsModel { Serverpart_ID = 0, Serverpart_Name = "合计", Shop_Count = 0 },
                    children = new List<NestingModel<RevenueStatisticsModel>>()
                };
                // An empty filter makes the root summary cover every row in the table.
                SummaryMonthData(TotalRevenue.node, dtRevenueData, "");
                // DataType 2 puts serverpart nodes straight under the root; any other value
                // inserts a region-type level first. Whether shop groups appear is decided by
                // DataType > 0 inside SetServerpartRevenueData.
                if (DataType == 2)
                {
                    //按业态统计
                    SetServerpartRevenueData(TotalRevenue, dtRevenueData, DataType, GroupByDaily);
                }
                else
                {
                    //按区域类型统计
                    foreach (DataRow drServerpartRegionType in dtRevenueData.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                    {
                        // The distinct region rows exclude null regions and are sorted by
                        // SPREGIONTYPE_INDEX, then SPREGIONTYPE_ID. Select returns an array, so
                        // changing RowFilter inside the loop does not disturb the iteration.
                        var lcc = new NestingModel<RevenueStatisticsModel>
                        {
                            node = new RevenueStatisticsModel { Serverpart_ID = drServerpartRegionType["SPREGIONTYPE_ID"].TryParseToInt(0), Serverpart_Name = drServerpartRegionType["SPREGIONTYPE_NAME"].ToString(), TotalRevenue = new RevenueDetailModel() },
                            children = new List<NestingModel<RevenueStatisticsModel>>()
                        };
                        var fp = "SPREGIONTYPE_ID = " + drServerpartRegionType["SPREGIONTYPE_ID"];
                        SummaryMonthData(lcc.node, dtRevenueData, fp);
                        // The filter must be set before SetServerpartRevenueData, which takes its
                        // distinct serverparts from DefaultView. It is set again on every pass
                        // because that method leaves its own serverpart filter behind.
                        dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + drServerpartRegionType["SPREGIONTYPE_ID"];
                        SetServerpartRevenueData(lcc, dtRevenueData, DataType, GroupByDaily);
                        // The region count is replaced with the sum of its serverpart nodes, which
                        // equals what SetServerpartRevenueData added to it.
                        lcc.node.Shop_Count = lcc.children.Sum(o => o.node.Shop_Count);
                        TotalRevenue.children.Add(lcc);
                    }
                    //无区域
                    if (dtRevenueData.Select("SPREGIONTYPE_ID is null").Length > 0)
                    {
                        // Serverparts whose rows have no region type are attached directly under
                        // the root, beside the region nodes.
                        dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                        SetServerpartRevenueData(TotalRevenue, dtRevenueData, DataType, GroupByDaily);
                    }
                }

                // The root count is recomputed from its direct children (region nodes plus any
                // null-region serverparts), so the increments SetServerpartRevenueData made on the
                // root are replaced, not doubled.
                TotalRevenue.node.Shop_Count = TotalRevenue.children.Sum(o => o.node.Shop_Count);
                returnRevenueList.Add(TotalRevenue);
            }
            return returnRevenueList;
        }

        /// <summary>
        /// 设置业态数据
        /// </summary>
        /// <param name="TotalRevenue">总计数据节点</param>
        /// <param name="dtRevenueData">营业收入数据</param>
        /// <param name="DataType">统计类型（0：统计合计；1：统计所有商铺；2：按业态统计）</param>
        public static void SetServerpartRevenueData(NestingModel<RevenueStatisticsModel> TotalRevenue, DataTable dtRevenueData, int DataType, bool GroupByDaily)
        {
            //按业态统计
            var drServerpart = dtRevenueData.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_CODE", "SERVERPART_INDEX" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE");
            // Distinct serverparts are taken from the caller's current view and ordered by
            // SERVERPART_INDEX, then SERVERPART_CODE.
            foreach (DataRow dr in drServerpart)
            {
                var fp = "SERVERPART_ID = " + dr["SERVERPART_ID"];
                // Narrowing the view to this serverpart means the shop grouping below sees only
                // its rows. It also discards whatever filter the caller had set.
                dtRevenueData.DefaultView.RowFilter = fp;
                // DataTable.Select ignores the view and filters the whole table by fp. The shop
                // IDs are joined, split on commas and counted once each; a joined text of
                // "11,12,11" counts as 2.
                var lcc = new NestingModel<RevenueStatisticsModel>
                {
                    node = new RevenueStatisticsModel { Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(0), Serverpart_Name = dr["SERVERPART_NAME"].ToString(), Shop_Count = CommonHelper.JoinStrFromDataTable(dtRevenueData.Select(fp).CopyToDataTable(), "SERVERPARTSHOP_ID", ",", "").Split(',').ToArray().Distinct().Count() },
                    children = new List<NestingModel<RevenueStatisticsModel>>()
                };
                SummaryMonthData(lcc.node, dtRevenueData, fp);
                // DataType 0 stops at serverpart nodes; 1 and 2 add one node per shop group.
                if (DataType > 0)
                {
                    foreach (DataRow drServerpartShop in dtRevenueData.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SHOPSHORTNAME", "SHOPTRADE", "BUSINESS_TYPE", "MERCHANTS_ID", "MERCHANTS_NAME" }).Select("", "BUSINESS_TYPE,SHOPSHORTNAME"))
                    {
                        // fp is reused here. The serverpart summary above has already run, so
                        // overwriting it does not change the serverpart node. Each group is
                        // matched on serverpart and business type, plus the short name if one
                        // exists, otherwise the shop trade.
                        fp = "SERVERPART_ID = " + dr["SERVERPART_ID"] + " and BUSINESS_TYPE = " + drServerpartShop["BUSINESS_TYPE"] + " and ";
                        if (drServerpartShop["SHOPSHORTNAME"].ToString() != "")
                        {
                            // Single quotes are doubled because that is how a DataTable expression
                            // escapes a quote inside a string literal, so names containing an
                            // apostrophe still parse.
                            fp += "SHOPSHORTNAME = '" + drServerpartShop["SHOPSHORTNAME"].ToString().Replace("'", "''") + "'";
                        }
                        else if (drServerpartShop["SHOPTRADE"].ToString() == "")
                        {
                            // ToString gives an empty string for DBNull, so an empty trade is
                            // matched with "is null" instead of an equality test.
                            fp += "SHOPTRADE is null";
                        }
                        else
                        {
                            fp += "SHOPTRADE = '" + drServerpartShop["SHOPTRADE"] + "'";
                        }
                        // Transfer_Type is read from the first row matching the group filter.
                        // Field<decimal?> requires MERCHANTS_ID to be a decimal column or DBNull;
                        // any other stored type throws InvalidCastException.
                        var lcd = new NestingModel<RevenueStatisticsModel>
                        {
                            node = new RevenueStatisticsModel
                            {
                                Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(0),
                                Serverpart_Name = dr["SERVERPART_NAME"].ToString(),
                                Business_Type = drServerpartShop["BUSINESS_TYPE"].TryParseToShort((short)0),
                                Transfer_Type = dtRevenueData.Select(fp)[0]["TRANSFER_TYPE"].TryParseToShort((short)0),
                                ServerpartShop_Name = drServerpartShop["SHOPSHORTNAME"].ToString(),
                                ServerpartShop_Id = CommonHelper.JoinStrFromDataTable(dtRevenueData.Select(fp).CopyToDataTable(), "SERVERPARTSHOP_ID", ",", ""),
                                ShopTrade = drServerpartShop["SHOPTRADE"].TryParseToShort((short)0),
                                MERCHANTS_ID = drServerpartShop.Field<decimal?>("MERCHANTS_ID"),
                                MERCHANTS_NAME = drServerpartShop.Field<string>("MERCHANTS_NAME")
                            }
                        };
                        // A fresh detail object is attached before SummaryMonthData fills this
                        // group's totals.
                        lcd.node.TotalRevenue = new RevenueDetailModel();
                        SummaryMonthData(lcd.node, dtRevenueData, fp);
                        // The children list is assigned only in daily mode; otherwise the shop
                        // group is a leaf.
                        if (GroupByDaily)
                        {
                            lcd.children = new List<NestingModel<RevenueStatisticsModel>>();
                            // The view is narrowed to this shop group so the distinct dates below
                            // belong to it alone. They are sorted by STATISTICS_DATE according to
                            // that column's stored type.
                            dtRevenueData.DefaultView.RowFilter = fp;
                            foreach (DataRow drRevenueByDaily in dtRevenueData.DefaultView.ToTable(true, new string[] { "STATISTICS_DATE" }).Select("", "STATISTICS_DATE"))
                            {
                                // Each date node keeps the raw date text in Statistics_Date and
                                // shows TranslateDateTime's rendering of it in
                                // ServerpartShop_Name.
                                var lse = new NestingModel<RevenueStatisticsModel>
                                {
                                    node = new RevenueStatisticsModel
                                    {
                                        Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(0),
                                        Serverpart_Name = dr["SERVERPART_NAME"].ToString(),
                                        Statistics_Date = drRevenueByDaily["STATISTICS_DATE"].ToString(),
                                        ServerpartShop_Name = HZQR.Common.Common.Common.TranslateDateTime(drRevenueByDaily["STATISTICS_DATE"].ToString())
                                    }
                                };
                                // The date clause is appended to the group filter, so the quoted
                                // text must compare equal to the column value for any rows to be
                                // summed.
                                string currentFP = " and STATISTICS_DATE = '" + drRevenueByDaily["STATISTICS_DATE"] + "'";
                                SummaryMonthData(lse.node, dtRevenueData, fp + currentFP);
                                lcd.children.Add(lse);
                            }
                        }
                        // Once all groups are added they are reordered by ServerpartShop_Name.
                        // OrderBy is stable, so equal names keep their business-type order.
                        lcc.children.Add(lcd);
                    }
                    //排序
                    if (lcc.children.Count > 0)
                        lcc.children = lcc.children.OrderBy(o => o.node.ServerpartShop_Name).ToList();
                }
                // The parent's count accumulates across serverparts; GetRevenueReport later
                // replaces region and root counts with sums of their children.
                TotalRevenue.node.Shop_Count += lcc.node.Shop_Count;
                TotalRevenue.children.Add(lcc);
            }
        }

        /// <summary>
        /// 营业收入汇总数据
        /// </summary>
        /// <param name="revenueDetailModel"></param>
        /// <param name="dtRevenueData"></param>
        /// <param name="SelectedSQL"></param>
        public static void SummaryRevenueData(RevenueDetailModel revenueDetailModel, DataTable dtRevenueData, string SelectedSQL = "")
        {
            // Compute sums only the rows matching SelectedSQL, and an empty filter covers all
            // rows. When nothing matches, sum yields DBNull, which the TryParse helpers turn into
            // the supplied zero.
            revenueDetailModel.Ticket_Count = dtRevenueData.Compute("sum(TICKETCOUNT)", SelectedSQL).TryParseToInt(0);
            revenueDetailModel.Total_Count = dtRevenueData.Compute("sum(TOTALCOUNT)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.Total_OffAmount = dtRevenueData.Compute("sum(TOTALOFFAMOUNT)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.Revenue_Amount = dtRevenueData.Compute("sum(Revenue_Amount)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.Different_Price_Less = dtRevenueData.Compute("sum(DIFFERENT_PRICE_LESS)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.Different_Price_More = dtRevenueData.Compute("sum(DIFFERENT_PRICE_MORE)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.CashPay_Amount = dtRevenueData.Compute("sum(CashPay_Amount)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.MobilePay_Amount = dtRevenueData.Compute("sum(MobilePay_Amount)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.CostBill_Amount = dtRevenueData.Compute("sum(CostBill_Amount)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.InternalPay_Amount = dtRevenueData.Compute("sum(InternalPay_Amount)", SelectedSQL).TryParseToDecimal(0m);
            revenueDetailModel.YFHD_Amount = dtRevenueData.Compute("sum(YFHD_Amount)", SelectedSQL).TryParseToDecimal(0m);
            // The correction columns are summed only when the table has them, since Compute throws
            // on a missing column. Otherwise those properties keep whatever value they already
            // had.
            if (dtRevenueData.Columns.Contains("CORRECT_AMOUNT"))
            {
                revenueDetailModel.Correct_Amount = dtRevenueData.Compute("sum(CORRECT_AMOUNT)", SelectedSQL).TryParseToDecimal(0m);
            }
            if (dtRevenueData.Columns.Contains("MOBILE_CORRECT"))
            {
                revenueDetailModel.Mobile_Correct = dtRevenueData.Compute("sum(MOBILE_CORRECT)", SelectedSQL).TryParseToDecimal(0m);
            }
            if (dtRevenueData.Columns.Contains("CASH_CORRECT"))
            {
                revenueDetailModel.Cash_Correct = dtRevenueData.Compute("sum(CASH_CORRECT)", SelectedSQL).TryParseToDecimal(0m);
            }
        }
    }
}
