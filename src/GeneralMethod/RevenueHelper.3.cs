/*
 * Builds a monthly revenue report as a tree from the dashboard's monthly revenue table.
 * GetMonthRevenueReport normalizes the id and code filters with ToNumberList, builds one SQL
 * query, then trims and enriches the returned rows. It nests them under one total node: regions
 * come first unless DataType is 2, then serverparts, and when DataType is above 0 each serverpart
 * gets business-type and trade nodes, optionally split by month. GetMonthServerpartData builds the
 * serverpart and lower levels, taking its scope from the revenue table's DefaultView.RowFilter, so
 * each caller must set that filter just before calling it. Amounts at every level are passed to
 * SummaryMonthData with a filter expression over the same table.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 收入相关方法
    /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 月营收数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DataType"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="GroupByMonth"></param>
        /// <param name="shopNames">店铺简称</param>
        /// <param name="shopTrade">业态</param>
        /// <param name="businessType">经营类型 1租赁 2联营</param>
        /// <param name="targetSystem">目标系统 1者无特 0其他</param>
        /// <returns></returns>
        public static List<NestingModel<RevenueStatisticsModel>> GetMonthRevenueReport(Transaction transaction, int DataType, string ServerpartIds, string ServerpartShopIds
            , string StartDate, string EndDate, bool GroupByMonth, 
            string shopNames = "",string shopTrade = "",string businessType = "",
            int? targetSystem = null,
            string SearchKeyName = "", string SearchKeyValue = "")
        {
            // The result holds at most one element, the total node; it stays empty when the query
            // returns no rows, which includes the case where neither shop ids nor serverpart ids
            // are given.
            List<NestingModel<RevenueStatisticsModel>> NestingModelList = new List<NestingModel<RevenueStatisticsModel>>();
            // Normalizing first turns an input of only commas or spaces into an empty string, so
            // ServerpartShopIds ",," falls through to the serverpart id filter below; a
            // non-numeric entry throws ArgumentException naming the parameter.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                ServerpartShopIds = ToNumberList(ServerpartShopIds, nameof(ServerpartShopIds));
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
                ServerpartIds = ToNumberList(ServerpartIds, nameof(ServerpartIds));
            if (!string.IsNullOrEmpty(shopTrade))
                shopTrade = ToNumberList(shopTrade, nameof(shopTrade));
            if (!string.IsNullOrEmpty(businessType))
                businessType = ToNumberList(businessType, nameof(businessType));
            string sql = "", sql_ms = "", sql_c = "";
            // Shop ids take precedence over serverpart ids. Shop ids are not matched against the
            // monthly table here; they go into the EXISTS subquery on shop rows, and the rows are
            // narrowed again after the query.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // sql_ms has no table alias because it is reused as the WHERE clause for the shop
                // table, which is loaded when DataType is above 0.
                sql_ms = "SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                sql_c += " AND C.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ") ";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                sql_ms = "SERVERPART_ID IN (" + ServerpartIds + ")";
                sql += " AND B." + sql_ms;
            }
            else
            {
                // With no shop or serverpart ids, this always-false condition makes the query
                // return no rows, so an empty list is returned.
                sql_ms = "1 = 2";
                sql += " AND 1 = 2";
            }
            // Dates are reduced to yyyyMM and compared with STATISTICS_MONTH, so any day in a
            // month includes that whole month at either end; an unparsable date throws from
            // DateTime.Parse.
            if (!string.IsNullOrWhiteSpace(StartDate))
                sql += " AND A.STATISTICS_MONTH >= " + DateTime.Parse(StartDate).ToString("yyyyMM");
            if (!string.IsNullOrWhiteSpace(EndDate))
                sql += " AND A.STATISTICS_MONTH <= " + DateTime.Parse(EndDate).ToString("yyyyMM");
            if(!string.IsNullOrEmpty(shopTrade))
                sql += " AND A.SHOPTRADE IN (" + shopTrade + ")";
            if (!string.IsNullOrEmpty(businessType))
                sql += " AND A.BUSINESS_TYPE IN (" + businessType + ")";

            // Only the values 1 and 0 add a condition; any other value leaves transfer type
            // unfiltered. In the 0 case, a null transfer type counts as 0.
            if (targetSystem != null)
            {
                if (targetSystem.Value == 1)
                {
                    sql_c += " AND C.TRANSFER_TYPE > 0";
                }
                else if (targetSystem.Value == 0)
                {
                    sql_c += " AND NVL(C.TRANSFER_TYPE,0) = 0";
                }
            }

            // Both the key list and the value are required. Each recognized key in the
            // comma-separated SearchKeyName adds one LIKE test on the shop table, and the tests
            // are joined with OR, so a shop matching any chosen field passes; unknown keys are
            // ignored.
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string str_sql_sp1 = "";
                // Doubling single quotes keeps the value inside the SQL string literal.
                string searchValue = SearchKeyValue.Replace("'", "''");
                foreach (string s in SearchKeyName.Split(','))
                {
                    switch (s)
                    {
                        case "MerchantName":
                            str_sql_sp1 += (str_sql_sp1 == "" ? "" : " OR ") + "C.SELLER_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Brand":
                            str_sql_sp1 += (str_sql_sp1 == "" ? "" : " OR ") + "C.BRAND_NAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Shop":
                            str_sql_sp1 += (str_sql_sp1 == "" ? "" : " OR ") + "C.SHOPNAME LIKE '%" + searchValue + "%'";
                            break;
                        case "Serverpart":
                            str_sql_sp1 += (str_sql_sp1 == "" ? "" : " OR ") + "C.SERVERPART_NAME LIKE '%" + searchValue + "%'";
                            break;
                    }
                }
                // If no key was recognized, nothing is added and the search has no effect.
                if (str_sql_sp1 != "")
                {
                    sql_c += " AND (" + str_sql_sp1 + ")";
                }
            }


            // The subquery ties a monthly row to shops only through serverpart and trade, so a
            // monthly row passes when any shop of the same serverpart and trade meets the
            // shop-level conditions.
            if (!string.IsNullOrWhiteSpace(sql_c))
            {
                sql +=
                    " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE  A.SERVERPART_ID = C.SERVERPART_ID AND A.SHOPTRADE = C.SHOPTRADE " + sql_c + ")";
            }

            // SHOPSHORTNAME and TRANSFER_TYPE are selected as empty values so the columns exist
            // for the later fill. RELATESHOP_ID wraps the row's shop id list in commas, so a
            // single id can be matched with LIKE without also matching a longer id that contains
            // it. Only rows with REVENUEMONTHLY_STATE 1 are read.
            string strSql = string.Format(@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_CODE,
                    A.SHOPTRADE,A.BUSINESS_TYPE,'' AS SHOPSHORTNAME,'' AS TRANSFER_TYPE,
                    A.STATISTICS_MONTH,A.TOTAL_COUNT,A.TICKET_COUNT,A.TOTALOFF_AMOUNT,A.REVENUEDAILY_AMOUNT,
                    A.REVENUE_AMOUNT,A.MOBILEPAY_AMOUNT,A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.DIFFERENT_AMOUNT,

                    NVL(A.DIFFERENT_AMOUNT_LESS_A,0) + NVL(A.DIFFERENT_AMOUNT_LESS_B,0) AS DIFFERENT_AMOUNT_LESS,
                    NVL(A.DIFFERENT_AMOUNT_MORE_A,0) + NVL(A.DIFFERENT_AMOUNT_MORE_B,0) AS DIFFERENT_AMOUNT_MORE,
                    NVL(A.COSTBILL_AMOUNT_A,0) + NVL(A.COSTBILL_AMOUNT_B,0) AS COSTBILL_AMOUNT,
                    NVL(A.COSTBILL_AMOUNT_A,0) + NVL(A.COSTBILL_AMOUNT_B,0) AS COSTBILL_AMOUNT,
                    NVL(A.INTERNALPAY_AMOUNT_A,0) + NVL(A.INTERNALPAY_AMOUNT_B,0) AS INTERNALPAY_AMOUNT,
                    NVL(A.YFHD_AMOUNT_A,0) + NVL(A.YFHD_AMOUNT_B,0) AS YFHD_AMOUNT,

                    A.DIFFERENT_AMOUNT_LESS_A,A.DIFFERENT_AMOUNT_LESS_B,
                    A.DIFFERENT_AMOUNT_MORE_A,A.DIFFERENT_AMOUNT_MORE_B,
                    A.REVENUE_AMOUNT_A,A.MOBILEPAY_AMOUNT_A,A.CASHPAY_AMOUNT_A,A.OTHERPAY_AMOUNT_A,A.DIFFERENT_AMOUNT_A,
                    A.REVENUE_AMOUNT_B,A.MOBILEPAY_AMOUNT_B,A.CASHPAY_AMOUNT_B,A.OTHERPAY_AMOUNT_B,A.DIFFERENT_AMOUNT_B,
                    A.COSTBILL_AMOUNT_A,A.INTERNALPAY_AMOUNT_A,A.YFHD_AMOUNT_A,
                    A.COSTBILL_AMOUNT_B,A.INTERNALPAY_AMOUNT_B,A.YFHD_AMOUNT_B,
                    ',' || A.SERVERPARTSHOP_ID || ',' AS RELATESHOP_ID,A.SERVERPARTSHOP_ID 
                FROM 
                    PLATFORM_DASHBOARD.T_REVENUEMONTHLY A,
	                HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.REVENUEMONTHLY_STATE = 1{0}", sql);

            DataTable dtRevenueData = new ENDACCOUNT(transaction).ExecuteDataTable(strSql);

            // A row is dropped when its shop id list contains none of the requested ids. For ids
            // 12,15 the expression is "RELATESHOP_ID not like '%,12,%' and RELATESHOP_ID not like
            // '%,15,%'", so a row with shop ids 12,30 (",12,30,") is kept and one with 120,30 is
            // removed.
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                string strExp = "";
                foreach (var id in ServerpartShopIds.Split(','))
                {
                    strExp += (strExp == "" ? "" : " and ") + "RELATESHOP_ID not like '%," + id + ",%'";
                }

                // Select returns an array snapshot, so removing rows while looping over it does
                // not disturb the iteration.
                foreach (DataRow dr in dtRevenueData.Select(strExp))
                {
                    dtRevenueData.Rows.Remove(dr);
                }
            }
            if (dtRevenueData.Rows.Count > 0)
            {
                // These columns are added before the DataType check; with DataType 0 they stay
                // null.
                dtRevenueData.Columns.Add("MERCHANTS_ID", typeof(decimal));
                dtRevenueData.Columns["MERCHANTS_ID"].AllowDBNull = true;
                dtRevenueData.Columns.Add("MERCHANTS_NAME", typeof(string));

                DataTable dtShop = null;
                // Shop names, merchants and the shopNames filter are only handled when DataType is
                // above 0. Otherwise dtShop stays null, and GetMonthServerpartData only reads it
                // under the same condition.
                if (DataType > 0)
                {
                    dtShop = new SERVERPARTSHOP(transaction).FillDataTable("WHERE " + sql_ms);
                    // Valid projects that have a shop id are loaded once, then matched in memory
                    // against every revenue row.
                    string sql_project = @"SELECT MERCHANTS_ID,MERCHANTS_NAME,PROJECT_STARTDATE,SERVERPARTSHOP_ID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
                    var dt_project = new ENDACCOUNT(transaction).ExecuteDataTable(sql_project).AsEnumerable().ToList();
                    foreach(var row in dtRevenueData.Rows)
                    {
                        string SERVERPARTSHOP_ID = ((DataRow)row).Field<string>("SERVERPARTSHOP_ID");
                        // Rows without shop ids keep an empty short name and null merchant values.
                        if (!string.IsNullOrWhiteSpace(SERVERPARTSHOP_ID))
                        {
                            // SHOPSHORTNAME comes back empty from the query, so it is filled here
                            // from the shop table rows whose ids appear in this row's list.
                            if (string.IsNullOrWhiteSpace(((DataRow)row).Field<string>("SHOPSHORTNAME")))
                            {
                                ((DataRow)row)["SHOPSHORTNAME"] = CommonHelper.JoinStrFromDataTable(dtShop.Select("SERVERPARTSHOP_ID in (" + SERVERPARTSHOP_ID + ")").CopyToDataTable(), "SHOPSHORTNAME", ",", "");
                            }

                            string[] SERVERPARTSHOP_IDS = System.RealEstate_Extend.Split(SERVERPARTSHOP_ID,",");
                            // Picks the project whose shop id list shares at least one id with the
                            // row, preferring the latest PROJECT_STARTDATE; rows with no match
                            // keep null merchant values.
                            var row_merchants = (dt_project.Where(s => System.RealEstate_Extend.Split(s.Field<string>("SERVERPARTSHOP_ID"), ",").Intersect(SERVERPARTSHOP_IDS).Any())
                                                               .OrderByDescending(s => s.Field<DateTime>("PROJECT_STARTDATE"))).FirstOrDefault();
                            if (row_merchants != null)
                            {
                                ((DataRow)row)["MERCHANTS_ID"] = row_merchants.Field<decimal?>("MERCHANTS_ID");
                                ((DataRow)row)["MERCHANTS_NAME"] = row_merchants.Field<string>("MERCHANTS_NAME") ?? "";
                            }
                        }
                    }

                    // Names are matched exactly, not fuzzily: shopNames is split on commas into an
                    // IN list with quotes doubled, and compared with the filled SHOPSHORTNAME.
                    if (!string.IsNullOrEmpty(shopNames))//店铺名称模糊查询
                    {
                        dtRevenueData.DefaultView.RowFilter = "SHOPSHORTNAME in ('" + shopNames.Replace("'", "''").Replace(",", "','") + "')";
                        // ToTable copies only the rows that pass the filter into a new table,
                        // which replaces the original, so later Select and DefaultView calls see
                        // the narrowed set.
                        dtRevenueData = dtRevenueData.DefaultView.ToTable();
                    }
                }

                NestingModel<RevenueStatisticsModel> TotalRevenue = new NestingModel<RevenueStatisticsModel>()
                {
                    node = new RevenueStatisticsModel() { Serverpart_ID = 0, Serverpart_Name = "合计", Shop_Count = 0 },
                    children = new List<NestingModel<RevenueStatisticsModel>>(),
                };
                // The empty filter makes the root total cover every remaining row.
                SummaryMonthData(TotalRevenue.node, dtRevenueData, "");
                // For DataType 2, serverpart nodes hang directly from the root, with no region
                // level.
                if (DataType == 2)//园区街区类型 无子节点
                {
                    GetMonthServerpartData(TotalRevenue, dtRevenueData, dtShop, DataType, GroupByMonth);
                }
                else
                {
                    // Distinct regions are ordered by SPREGIONTYPE_INDEX, then by id; rows with no
                    // region are handled separately below.
                    DataRow[] dtSpRegion = dtRevenueData.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID");
                    foreach (DataRow drSpRegion in dtSpRegion)
                    {
                        NestingModel<RevenueStatisticsModel> SpRegion = new NestingModel<RevenueStatisticsModel>()
                        {
                            node = new RevenueStatisticsModel()
                            {
                                Serverpart_ID = drSpRegion[0].TryParseToInt(),
                                Serverpart_Name = drSpRegion[1].ToString(),
                                TotalRevenue = new RevenueDetailModel()
                            },
                            children = new List<NestingModel<RevenueStatisticsModel>>(),
                        };
                        string sSplegionTypeIdSearch = "SPREGIONTYPE_ID = " + drSpRegion[0]?.ToString();
                        SummaryMonthData(SpRegion.node, dtRevenueData, sSplegionTypeIdSearch);
                        // GetMonthServerpartData reads the DefaultView, and the previous call left
                        // it filtered to a single serverpart, so the filter must be reset to this
                        // region before every call.
                        dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + drSpRegion[0]?.ToString();
                        GetMonthServerpartData(SpRegion, dtRevenueData, dtShop, DataType, GroupByMonth);
                        // Recomputed as the sum of the serverpart children's counts.
                        SpRegion.node.Shop_Count = SpRegion.children.Sum(o => o.node.Shop_Count);
                        TotalRevenue.children.Add(SpRegion);
                    }
                    // DataTable.Select ignores the DefaultView filter, so this checks the whole
                    // table for serverparts without a region; those are attached directly to the
                    // root.
                    if (dtRevenueData.Select("SPREGIONTYPE_ID is null").Length > 0)
                    {
                        dtRevenueData.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                        GetMonthServerpartData(TotalRevenue, dtRevenueData, dtShop, DataType, GroupByMonth);
                    }
                }
                // Replaces the count accumulated by GetMonthServerpartData with the sum over
                // direct children, which covers both region nodes and serverparts without a
                // region.
                TotalRevenue.node.Shop_Count = TotalRevenue.children.Sum(o => o.node.Shop_Count);
                NestingModelList.Add(TotalRevenue);
            }
            return NestingModelList;
        }



        /// <summary>
        /// Rebuilds a comma-separated list of numbers in invariant form. Entries are trimmed, empty
        /// ones are dropped, and each remaining entry is parsed as a decimal. For example, " 7, 007
        /// ,,2.50" becomes "7,7,2.50", since decimal keeps its scale. Any entry that does not parse
        /// throws ArgumentException with paramName, and an input with no entries yields an empty
        /// string.
        /// </summary>
        private static string ToNumberList(string values, string paramName)
        {
            return string.Join(",", values.Split(',').Select(v => v.Trim()).Where(v => v != "").Select(v =>
            {
                decimal number;
                if (!decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                    throw new ArgumentException("Invalid number: " + v, paramName);
                return number.ToString(CultureInfo.InvariantCulture);
            }));
        }

        /// <summary>
        /// Adds one node under TotalRevenue for each serverpart visible in
        /// dtRevenueData.DefaultView, and adds each serverpart's shop count to
        /// TotalRevenue.node.Shop_Count. It leaves the DefaultView RowFilter changed, so callers
        /// must reset the filter before relying on the view again.
        /// </summary>
        public static void GetMonthServerpartData(NestingModel<RevenueStatisticsModel> TotalRevenue, DataTable dtRevenueData, DataTable dtShop, int DataType, bool GroupByMonth)
        {
            // The serverpart list is built once before the loop, so changing RowFilter inside the
            // loop does not change which serverparts are visited. The order follows region index,
            // region id, serverpart index and code.
            foreach (DataRow dr in dtRevenueData.DefaultView.ToTable(true, new string[] {
                "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX","SERVERPART_INDEX"
                , "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_CODE"
            }).Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"))
            {
                string sServerpartIdSearch = "SERVERPART_ID = " + dr["SERVERPART_ID"]?.ToString();
                // Narrows the view to this serverpart, so the distinct business rows below come
                // only from it.
                dtRevenueData.DefaultView.RowFilter = sServerpartIdSearch;
                // Shop_Count splits the joined shop ids on commas and counts distinct values, so
                // an id that appears in several months or rows counts once.
                NestingModel<RevenueStatisticsModel> Serverpart = new NestingModel<RevenueStatisticsModel>()
                {
                    node = new RevenueStatisticsModel()
                    {
                        Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(),
                        Serverpart_Name = dr["SERVERPART_NAME"].ToString(),
                        Shop_Count = CommonHelper.JoinStrFromDataTable(dtRevenueData.Select(sServerpartIdSearch).CopyToDataTable(), "SERVERPARTSHOP_ID", ",", "").Split(',').ToArray().Distinct().Count(),
                    },
                    children = new List<NestingModel<RevenueStatisticsModel>>(),
                };
                SummaryMonthData(Serverpart.node, dtRevenueData, sServerpartIdSearch);
                if (DataType > 0)
                {
                    // Each distinct combination of trade, business type and merchant becomes a
                    // node, ordered by business type and then trade.
                    foreach (DataRow drBusiness in dtRevenueData.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SHOPTRADE", "BUSINESS_TYPE","MERCHANTS_ID", "MERCHANTS_NAME" })
                        .Select("", "BUSINESS_TYPE,SHOPTRADE"))
                    {
                        string sSearch = "SERVERPART_ID = " + dr["SERVERPART_ID"]?.ToString()
                                 + " and BUSINESS_TYPE = " + drBusiness["BUSINESS_TYPE"]?.ToString()
                                 + " and SHOPTRADE ";
                        // An empty string here means the trade value is DBNull, which is matched
                        // with "is null" rather than an equality test.
                        if (drBusiness["SHOPTRADE"].ToString() == "")
                        {
                            sSearch += "is null";
                        }
                        else
                        {
                            sSearch += "= '" + drBusiness["SHOPTRADE"]?.ToString() + "'";
                        }

                        // The shop ids of the matching rows feed the dtShop lookups below:
                        // Transfer_Type takes the smallest TRANSFER_TYPE among those shops. When
                        // no ids are found, the transfer type is 0 and the shop name is empty.
                        string spShopId = CommonHelper.JoinStrFromDataTable(dtRevenueData.Select(sSearch).CopyToDataTable(), "SERVERPARTSHOP_ID", ",", "");
                        NestingModel<RevenueStatisticsModel> Business = new NestingModel<RevenueStatisticsModel>()
                        {
                            node = new RevenueStatisticsModel()
                            {
                                Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(),
                                Serverpart_Name = dr["SERVERPART_NAME"].ToString(),
                                Business_Type = drBusiness["BUSINESS_TYPE"].TryParseToShort((short)0),
                                Transfer_Type = spShopId == "" ? (short)0 : dtShop.Compute("min(TRANSFER_TYPE)", "SERVERPARTSHOP_ID in (" + spShopId + ")").TryParseToShort(),
                                ServerpartShop_Name = spShopId == "" ? "" : CommonHelper.JoinStrFromDataTable(dtShop.Select("SERVERPARTSHOP_ID in (" + spShopId + ")").CopyToDataTable(), "SHOPSHORTNAME", ",", ""),
                                ServerpartShop_Id = spShopId,
                                ShopTrade = drBusiness["SHOPTRADE"].TryParseToDecimal(),
                                MERCHANTS_ID = drBusiness.Field<decimal?>("MERCHANTS_ID"),
                                MERCHANTS_NAME = drBusiness.Field<string>("MERCHANTS_NAME")
                            }
                        };
                        Business.node.TotalRevenue = new RevenueDetailModel();

                        SummaryMonthData(Business.node, dtRevenueData, sSearch);

                        // Without GroupByMonth, Business.children is left unset, so business nodes
                        // have no children list.
                        if (GroupByMonth)
                        {
                            Business.children = new List<NestingModel<RevenueStatisticsModel>>();
                            // Month rows come from a view narrowed to this serverpart, business
                            // type and trade, and are listed in ascending month order.
                            dtRevenueData.DefaultView.RowFilter = sSearch;
                            foreach (DataRow drMonth in dtRevenueData.DefaultView.ToTable(true, new string[] { "STATISTICS_MONTH" })
                                .Select("", "STATISTICS_MONTH"))
                            {
                                NestingModel<RevenueStatisticsModel> Month = new NestingModel<RevenueStatisticsModel>()
                                {
                                    node = new RevenueStatisticsModel()
                                    {
                                        Serverpart_ID = dr["SERVERPART_ID"].TryParseToInt(),
                                        Serverpart_Name = dr["SERVERPART_NAME"].ToString(),
                                        Statistics_Date = drMonth["STATISTICS_MONTH"].ToString(),
                                        ServerpartShop_Name = HZQR.Common.Common.Common.TranslateDateTime(drMonth["STATISTICS_MONTH"].ToString())
                                    }
                                };
                                // The month condition is appended to sSearch, so each month node
                                // covers only the rows of this business group in that month.
                                string sMSearch = " and STATISTICS_MONTH = '" + drMonth["STATISTICS_MONTH"]?.ToString() + "'";
                                SummaryMonthData(Month.node, dtRevenueData, sSearch + sMSearch);

                                Business.children.Add(Month);
                            }
                        }
                        Serverpart.children.Add(Business);
                    }
                }

                // The parent count grows with each serverpart; both callers later overwrite it
                // with the sum over children.
                TotalRevenue.node.Shop_Count += Serverpart.node.Shop_Count;
                TotalRevenue.children.Add(Serverpart);
            }
        }

    }
}
