/*
 * Builds a single brand-analysis record for one shop at a service area, for the dashboard. It
 * loads the whole brand-analysis table into memory and picks the first row for the given service
 * areas whose shop list overlaps the requested shops. It then joins in project revenue and
 * merchant data, the signing state and brand icon from the shop and brand tables, and trade-level
 * counts taken from that same in-memory table. GetSafeIdList filters comma-separated IDs before
 * they are put into SQL IN clauses.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 收益相关业务逻辑
    /// </summary>
    public partial class RevenueHelper
    {
        /// <summary>
        /// 获取品牌数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId">别查询的服务区ID</param>
        /// <param name="ServerpartShopId">查询时间段内还存在租赁关系的商铺ID</param>
        public static List<BrandAnalysisModel> GetBrandAnalysis(Transaction transaction, string ServerpartId,
            string ServerpartShopId)
        {
            List<BrandAnalysisModel> List = new List<BrandAnalysisModel>();
            string strWhere = String.Format("SERVERPART_ID IN ({0})", ServerpartId);
            ENDACCOUNT ba = new ENDACCOUNT(transaction);
            // The full table is read once and filtered in memory; the same DataTable is reused
            // further down to count rows per trade.
            string strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BRANDANALYSIS A WHERE 1 = 1";
            DataTable dt = ba.ExecuteDataTable(strSql);
            if (dt.Select(strWhere).Length == 0)
            {
                // The result holds no item when no brand row exists for the service areas, and at
                // most one item otherwise.
                return List;
            }

            // Shop IDs are split on commas without trimming, so entries must match the stored ones
            // exactly.
            List<string> ServerpartShopIds = ServerpartShopId.Split(",").ToList();
            // Takes the first row whose comma-separated SERVERPARTSHOP_ID shares any ID with the
            // request. For example, a row with "101,102" matches a request of "102,205" through
            // the shared 102.
            DataRow dtr = dt.Select(strWhere).AsEnumerable().FirstOrDefault(s =>
                     s.Field<string>("SERVERPARTSHOP_ID").Split(",")
                     .Intersect(ServerpartShopIds).Any());

            if (dtr == null)
            {
                return List;
            }

            // The whole matched SERVERPARTSHOP_ID string is compared for equality, with single
            // quotes doubled. Only rows with HOLIDAY_TYPE 0 are read.
            strSql =
                $@"SELECT 
                    A.BUSINESSPROJECT_ID,A.ACCOUNT_AMOUNT,A.PROJECT_REVENUE,B.MERCHANTS_ID,
                    A.STATISTICS_STARTDATE,A.STATISTICS_ENDDATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSANALYSIS A,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B
                WHERE
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND
                    A.HOLIDAY_TYPE = 0 AND A.SERVERPART_ID IN ({GetSafeIdList(ServerpartId)}) AND 
                    A.SERVERPARTSHOP_ID = '{(dtr.Field<string>("SERVERPARTSHOP_ID") ?? "").Replace("'", "''")}'";

            // Only the first project row is used. When there is none, the project revenue,
            // theoretical royalty, merchant and date fields stay null.
            var pb_dtr = ba.ExecuteDataTable(strSql).AsEnumerable().FirstOrDefault();
            decimal? merchants_id = pb_dtr?.Field<decimal>("MERCHANTS_ID");
            BrandAnalysisModel item = new BrandAnalysisModel()
            {
                SERVERPART_ID = dtr.Field<decimal?>("SERVERPART_ID"),
                SERVERPART_NAME = dtr.Field<string>("SERVERPART_NAME"),
                SERVERPART_TYPE = dtr.Field<decimal?>("SERVERPART_TYPE"),
                SERVERPARTSHOP_ID = dtr.Field<string>("SERVERPARTSHOP_ID"),
                SHOPSHORTNAME = dtr.Field<string>("SHOPSHORTNAME"),
                BUSINESS_BRAND = dtr.Field<string>("SHOPSHORTNAME"),
                BUSINESS_UNIT = dtr.Field<string>("BUSINESS_UNIT"),
                BUSINESS_TRADE = (int?)dtr.Field<decimal?>("BUSINESS_TRADE"),
                BUSINESS_TRADECOUNT = dtr.Field<decimal?>("BUSINESS_TRADECOUNT"),
                REVENUE_RANK = dtr.Field<decimal?>("REVENUE_RANK"),

                ACCOUNT_RANK = dtr.Field<decimal?>("ACCOUNT_RANK"),
                TRADEREVENUE_RANK_TYPE = dtr.Field<decimal?>("TRADEREVENUE_RANK_TYPE"),
                TRADEREVENUE_RANK = dtr.Field<decimal?>("TRADEREVENUE_RANK"),
                TRADEACCOUNT_RANK_TYPE = dtr.Field<decimal?>("TRADEACCOUNT_RANK_TYPE"),
                TRADEACCOUNT_RANK = dtr.Field<decimal?>("TRADEACCOUNT_RANK"),

                ACCOUNT_RATE = dtr.Field<decimal?>("ACCOUNT_RATE"),
                REVENUE_AMOUNT = dtr.Field<decimal?>("REVENUE_AMOUNT"),
                PROJECT_REVENUE = pb_dtr?.Field<decimal?>("PROJECT_REVENUE"),
                ROYALTY_THEORY = pb_dtr?.Field<decimal?>("ACCOUNT_AMOUNT"),
                SUBROYALTY_AMOUNT = dtr.Field<decimal?>("SUBROYALTY_AMOUNT"),

                CostRate = dtr.Field<decimal?>("COST_RATE"),
                Profit = dtr.Field<decimal?>("PROFIT_AMOUNT"),
                REVENUE_MONTHLY = dtr.Field<decimal?>("REVENUE_MONTHLY"),
                SERVERPART_REVENUE = dtr.Field<decimal?>("SERVERPART_REVENUE"),
                MINIMART_REVENUE = dtr.Field<decimal?>("MINIMART_REVENUE"),

                VEHICLE_COUNT = dtr.Field<decimal?>("VEHICLE_COUNT"),
                ACCOUNT_TOTALAMOUNT = dtr.Field<decimal?>("ACCOUNT_TOTALAMOUNT"),

                Merchants_Id = merchants_id,
                Merchants_Id_Encrypted = merchants_id.HasValue ? merchants_id.Value.ToEncrypt() : null,
            };

            if (pb_dtr != null)
            {
                item.STATISTICS_STARTDATE = GARNETO.Common.Common.Common.TranslateDateTime(pb_dtr["STATISTICS_STARTDATE"].ToString());
                item.STATISTICS_ENDDATE = GARNETO.Common.Common.Common.TranslateDateTime(pb_dtr["STATISTICS_ENDDATE"].ToString());
            }

            // Cost is estimated as 40% of revenue, rounded to two places. For example, 1234.567
            // gives 493.8268, which becomes 493.83.
            item.COST_AMOUNT = Math.Round(item.REVENUE_AMOUNT.TryParseToDecimal() * 0.4M, 2);

            SERVERPARTSHOP shop = new SERVERPARTSHOP(transaction);
            // Only shops with a brand set are read, and the shop ID list is first passed through
            // GetSafeIdList.
            strWhere = String.Format("WHERE BUSINESS_BRAND IS NOT NULL AND SERVERPARTSHOP_ID IN ({0})", GetSafeIdList(ServerpartShopId));
            DataTable ShopTab = shop.FillDataTable(strWhere);
            if (ShopTab.Rows.Count > 0)
            {
                // When several states occur, the order of preference is 1000, then 2000, then
                // 3000. If none of these is present, 1010 is used.
                if (item.BUSINESS_STATE == null)
                {
                    //当已经签约和预签约和待合作都存在时，优先按照签约状态（其他状态不会出现在同一方案中）
                    if (ShopTab.Select("BUSINESS_STATE = 1000").Length > 0)
                    {
                        item.BUSINESS_STATE = 1000;
                    }
                    else if (ShopTab.Select("BUSINESS_STATE = 2000").Length > 0)
                    {
                        item.BUSINESS_STATE = 2000;
                    }
                    else if (ShopTab.Select("BUSINESS_STATE = 3000").Length > 0)
                    {
                        item.BUSINESS_STATE = 3000;
                    }
                    else
                    {
                        item.BUSINESS_STATE = 1010;
                    }
                }
                // The brand of the first returned shop stands for the whole record.
                var firstRow = ShopTab.AsEnumerable().First();
                BRAND brand = new BRAND(transaction);
                brand.BRAND_ID = firstRow.Field<decimal>("BUSINESS_BRAND").TryParseToInt();
                if (brand.Select())
                {
                    item.BUSINESS_BRAND_ICO = brand.BRAND_INTRO;
                    // A relative path (starting with "/") is turned into an absolute one by
                    // prefixing the configured merchant URL.
                    if (!string.IsNullOrWhiteSpace(brand.BRAND_INTRO) && brand.BRAND_INTRO.StartsWith("/"))
                    {
                        item.BUSINESS_BRAND_ICO = AppSettings.CoopMerchantUrls + brand.BRAND_INTRO;
                    }
                }
            }

            if (item.BUSINESS_TRADE != null)
            {
                AUTOSTATISTICS trade = new AUTOSTATISTICS(transaction);
                trade.AUTOSTATISTICS_ID = item.BUSINESS_TRADE;
                if (trade.Select())
                {
                    item.BUSINESS_PTRADE = trade.AUTOSTATISTICS_PID;
                }

                // A null service-area type needs its own "is null" filter, because there is no
                // value to put into an equality test.
                if (item.SERVERPART_TYPE == null)
                {
                    // Counts the rows of the same trade and service-area type that have non-zero
                    // revenue.
                    item.TRADE_COUNT_TYPE = dt.Select($"REVENUE_AMOUNT <> 0 and BUSINESS_TRADE = {item.BUSINESS_TRADE}" +
                        $" and SERVERPART_TYPE is null").Length;
                }
                else
                {
                    item.TRADE_COUNT_TYPE = dt.Select($"REVENUE_AMOUNT <> 0 and BUSINESS_TRADE = {item.BUSINESS_TRADE}" +
                        $" and SERVERPART_TYPE = {item.SERVERPART_TYPE}").Length;
                }

                // Counts the same trade across every service-area type, again only where revenue
                // is non-zero.
                item.TRADE_COUNT = dt.Select($"BUSINESS_TRADE = {item.BUSINESS_TRADE}" +
                    $" and REVENUE_AMOUNT <> 0").Length;
            }
            else
            {
                // When no trade is set, both counts are zero rather than left null.
                item.TRADE_COUNT_TYPE = 0;
                item.TRADE_COUNT = 0;
            }

            List.Add(item);
            return List;
        }

        /// <summary>
        /// 只保留数字形式的ID，用于拼接IN条件
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        private static string GetSafeIdList(string ids)
        {
            // Blank input is returned unchanged.
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }

            decimal value;
            // Each piece is trimmed and kept only if it parses as a decimal. For example, "12,
            // 7,abc" becomes "12,7".
            return string.Join(",", ids.Split(',').Select(s => s.Trim())
                .Where(s => decimal.TryParse(s, out value)));
        }
    }
}
