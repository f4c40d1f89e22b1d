/*
 * Builds SQL text over revenue tables and filters it by comma-separated service-area and shop ID
 * lists, which both public methods pass through SanitizeIdList before joining them into the query.
 * GetCurShopRevenueData returns one row per shop with today's summed sales amount, item count and
 * ticket count. GetBusinessStartDate finds the earliest and latest settled statistics dates per
 * shop ID group. It then narrows those rows in memory with a DataTable filter built from the same
 * shop IDs and returns the two dates in a CommonModel as label and value.
 */
using AlsaRen.Common.Model;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// 获取当前服务区或服务区档口的营收信息
        /// </summary>
        /// <param name="ServerpartIds">服务区ID</param>
        /// <param name="ServerpartShopIds">档口ID</param>
        public static DataTable GetCurShopRevenueData(Transaction transaction, string ServerpartIds = "", string ServerpartShopIds = "")
        {
            // Each non-empty list adds one AND clause; with both lists empty, the query covers
            // every shop that has feedback rows today.
            string andSql = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                andSql += " AND B.SERVERPART_ID IN (" + SanitizeIdList(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                andSql += " AND B.SERVERPARTSHOP_ID IN (" + SanitizeIdList(ServerpartShopIds) + ")";
            }
            // The date range runs from midnight today up to but not including midnight tomorrow,
            // and NVL turns null amounts into 0 before summing.
            var sql = string.Format(@"SELECT 
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SHOPNAME,
                    B.SERVERPART_CODE || B.SHOPCODE  AS SERVERPARTSHOPCODE,
			        SUM(NVL(A.CURRENT_SELLAMOUNT,0)) AS TOTALPRICE,
                    SUM(NVL(A.CURRENT_SELLCOUNT,0)) AS SELLCOUNT,
                    SUM(NVL(A.CURRENT_TICKETCOUNT,0)) AS TICKETCOUNT 
                FROM 
                    HIGHWAY_STORAGE.T_STATEFEEDBACK A,
		            HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    A.SERVERPARTCODE = B.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                    A.CONNECT_DATE >= TRUNC(SYSDATE) AND A.CONNECT_DATE < TRUNC(SYSDATE) + 1 {0}
		        GROUP BY 
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SHOPNAME,B.SERVERPART_CODE || B.SHOPCODE", andSql);
            return new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取营业的起始日期和结束日期
        /// </summary>
        /// <param name="ServerpartIds">服务区ID</param>
        /// <param name="ServerpartShopIds">档口ID</param>
        public static CommonModel GetBusinessStartDate(Transaction transaction, string ServerpartIds, string ServerpartShopIds)
        {
            var m = new CommonModel();
            string sql;
            //REVENUEDAILY_STATE = 1 表示当天日结结束
            string andSql = "", serverpartShopId = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                andSql += " AND A.SERVERPART_ID IN (" + SanitizeIdList(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // For shop IDs "12,34", the EXISTS clause keeps daily rows whose service area and
                // SHOPTRADE match either shop.
                string shopIds = SanitizeIdList(ServerpartShopIds);
                andSql += string.Format(@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                        B.SERVERPARTSHOP_ID IN ({0}))", shopIds);
                foreach (var serverpartShopId1 in shopIds.Split(','))
                {
                    // Builds a DataTable row filter: "12,34" becomes "SERVERPARTSHOP_ID like
                    // '%,12,%' or SERVERPARTSHOP_ID like '%,34,%'", and the query wraps
                    // SERVERPARTSHOP_ID in commas so that only whole IDs match.
                    serverpartShopId = serverpartShopId + (serverpartShopId == "" ? "" : " or ") + "SERVERPARTSHOP_ID like '%," + serverpartShopId1 + ",%'";
                }
            }
            // Today's date goes into the query unquoted as an eight-digit yyyyMMdd number.
            sql = string.Format(@"SELECT 
                    MIN(STATISTICS_DATE) AS START_DATE,
                    MAX(STATISTICS_DATE) AS END_DATE,
                    ',' || A.SERVERPARTSHOP_ID || ',' AS SERVERPARTSHOP_ID 
                FROM 
                    PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                WHERE 
                    REVENUEDAILY_STATE = 1 AND STATISTICS_DATE <= {1}{0} 
                GROUP BY 
                    A.SERVERPARTSHOP_ID", andSql, DateTime.Now.ToString("yyyyMMdd"));
            DataTable dt = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);
            // With no shop IDs the filter is an empty string, so Select returns every row and
            // Compute spans the whole table; if nothing matches, m comes back with label and value
            // unset.
            if (dt.Rows.Count == 0 || dt.Select(serverpartShopId).Length == 0)
            {
                return m;
            }
            // Only the text before the first space of the translated value is kept.
            m.label = HZQR.Common.Common.Common.TranslateDateTime(dt.Compute("min(START_DATE)", serverpartShopId).ToString()).Split(' ')[0];
            m.value = HZQR.Common.Common.Common.TranslateDateTime(dt.Compute("max(END_DATE)", serverpartShopId).ToString()).Split(' ')[0];
            return m;
        }

        /// <summary>
        /// 只保留数字ID，防止拼接SQL时被注入
        /// </summary>
        private static string SanitizeIdList(string ids)
        {
            // Each item is trimmed, and any item that does not parse as a long is dropped, so " 5,
            // x,7" becomes "5,7".
            return string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id =>
            {
                long parsed;
                return long.TryParse(id, out parsed);
            }));
        }
    }
}
