/*
 * Builds and runs report queries over daily bayonet vehicle counts, grouped either per day or per
 * month, and maps each result row to A2305052305180725Model. Both query methods build two WHERE
 * fragments from the same arguments: subWhere for the T_BAYONETDAILY_AH branch of a UNION ALL, and
 * subWhereS for the T_SECTIONFLOW branch, which takes no INOUT_TYPE or VEHICLE_TYPE filter. The
 * SQL runs through a BAYONET object on the caller's transaction. The result is sorted in memory by
 * SortStr, counted into TotalCount and optionally paged, then passed row by row to
 * BindDataRowToModel. That method divides each vehicle sum by DATE_COUNT, so the figures are
 * per-day averages.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no state: every member is static, and data passes only through parameters and the
    /// supplied transaction.
    /// </summary>
    public class A2305052305180725Helper
    {
        /// <summary>
        /// 查询A2305052305180725分析报表（按日）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="SortStr"></param>
        /// <param name="SERVERPART_ID"></param>
        /// <param name="SERVERPART_REGION"></param>
        /// <param name="INOUT_TYPE"></param>
        /// <param name="VEHICLE_TYPE"></param>
        /// <param name="STATISTICS_DATE_Start"></param>
        /// <param name="STATISTICS_DATE_End"></param>
        /// <returns></returns>
        public static List<A2305052305180725Model> GetDailyBayonetAnalysis(Transaction transaction, ref int TotalCount, int? PageIndex, int? PageSize,
            string SortStr, string SERVERPART_ID, string SERVERPART_REGION, string INOUT_TYPE,
            string VEHICLE_TYPE, string STATISTICS_DATE_Start, string STATISTICS_DATE_End)
        {
            List<A2305052305180725Model> rtnList = new List<A2305052305180725Model>();
            // Two fragments are needed because the section-flow branch of the union accepts only
            // the ID, region and date conditions.
            string subWhere = "";
            string subWhereS = "";
            if (!string.IsNullOrWhiteSpace(SERVERPART_ID))
            {
                // GetSafeIdList keeps only digits and commas, so "12, 3a" becomes 12,3 inside the
                // IN list.
                subWhere += " AND A.SERVERPART_ID IN (" + GetSafeIdList(SERVERPART_ID) + ")";
                subWhereS += " AND A.SERVERPART_ID IN (" + GetSafeIdList(SERVERPART_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SERVERPART_REGION))
            {
                // Quotes are doubled and each comma becomes a quoted separator, so "East,West"
                // yields IN ('East', 'West'); a space after a comma stays inside the next value.
                subWhere += " AND A.SERVERPART_REGION IN ('" + SERVERPART_REGION.Replace("'", "''").Replace(",", "', '") + "')";
                subWhereS += " AND A.SERVERPART_REGION IN ('" + SERVERPART_REGION.Replace("'", "''").Replace(",", "', '") + "')";
            }
            // Applied only to the bayonet branch, since T_SECTIONFLOW rows are filtered by ID,
            // region and date alone.
            if (!string.IsNullOrWhiteSpace(INOUT_TYPE))
            {
                subWhere += " AND A.INOUT_TYPE IN (" + GetSafeIdList(INOUT_TYPE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(VEHICLE_TYPE))
            {
                subWhere += " AND A.VEHICLE_TYPE IN ('" + VEHICLE_TYPE.Replace("'", "''").Replace(",", "', '") + "')";
            }
            if (!string.IsNullOrWhiteSpace(STATISTICS_DATE_Start))
            {
                // DateTime.Parse throws on text it cannot read; the date is compared as an
                // eight-digit number, so 2023-05-01 becomes 20230501.
                subWhere += " AND STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMMdd");
                subWhereS += " AND STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMMdd");
            }
            if (!string.IsNullOrWhiteSpace(STATISTICS_DATE_End))
            {
                subWhere += " AND STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMMdd");
                subWhereS += " AND STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMMdd");
            }
            // The inner union gives one row per name, region and day. Bayonet rows are summed, and
            // each per-type sum stays NULL when no row of that type matches. Section-flow days
            // with no bayonet record for the same day, part ID and region add zero counts. NOT
            // EXISTS checks all bayonet rows, not only those passing subWhere. DATE_COUNT is fixed
            // at 1, so the division in BindDataRowToModel leaves daily totals unchanged.
            string strSQL = string.Format(@"SELECT 
                    SERVERPART_NAME,SERVERPART_REGION,STATISTICS_DATE,
                    1 AS DATE_COUNT,SUM(VEHICLE_COUNT) AS VEHICLE_COUNT,
                    SUM(VEHICLE_COUNT_DXC) AS VEHICLE_COUNT_DXC,
                    SUM(VEHICLE_COUNT_ZXC) AS VEHICLE_COUNT_ZXC,
                    SUM(VEHICLE_COUNT_XXC) AS VEHICLE_COUNT_XXC 
                FROM 
                (
                    SELECT 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,SUM(A.VEHICLE_COUNT) AS VEHICLE_COUNT,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '大型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_DXC,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '中型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_ZXC,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '小型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_XXC,
                        A.STATISTICS_DATE 
                    FROM 
                        HIGHWAY_SELLDATA.T_BAYONETDAILY_AH A 
                    WHERE 
                        1 = 1{0} 
                    GROUP BY 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,A.STATISTICS_DATE 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,0,0,0,0,A.STATISTICS_DATE 
                    FROM 
                        HIGHWAY_SELLDATA.T_SECTIONFLOW A 
                    WHERE 
                        NOT EXISTS (SELECT 1 FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH B 
                        WHERE A.STATISTICS_DATE = B.STATISTICS_DATE AND 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.SERVERPART_REGION = B.SERVERPART_REGION){1} 
                    GROUP BY 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,A.STATISTICS_DATE 
                ) 
                GROUP BY 
                    SERVERPART_NAME,SERVERPART_REGION,STATISTICS_DATE", subWhere, subWhereS);
            BAYONET baBusiness = new BAYONET(transaction);
            DataTable dt = baBusiness.ExecuteDataTable(strSQL);
            // Sorting happens on the DataView after the query, and ToTable fixes that order so
            // paging takes rows from the sorted sequence.
            dt.DefaultView.Sort = SortStr;
            dt = dt.DefaultView.ToTable();
            // Counted before paging, so TotalCount reports every matching row rather than the size
            // of one page.
            TotalCount = dt.Rows.Count;
            //根据Index,Size读取数据
            if (PageSize != null && PageIndex != null)
            {
                // Paging applies only when both PageSize and PageIndex are given; otherwise all
                // rows are returned.
                dt = CommonHelper.GetDataTableWithPageSize(dt, (int)PageSize, (int)PageIndex);
            }
            foreach (DataRow row in dt.Rows)
            {
                //将datarow 转换成model
                A2305052305180725Model a2305052305180725Model = new A2305052305180725Model();
                BindDataRowToModel(row, a2305052305180725Model);
                // BindDataRowToModel writes a yyyy-MM month; this overwrites it with the full
                // yyyy-MM-dd day the daily report needs.
                a2305052305180725Model.STATISTICS_DATE = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(row["STATISTICS_DATE"].ToString())).ToString("yyyy-MM-dd");
                rtnList.Add(a2305052305180725Model);
            }
            return rtnList;
        }
        /// <summary>
        /// 查询A2305052305180725分析报表（按月）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="SortStr"></param>
        /// <param name="SERVERPART_ID"></param>
        /// <param name="SERVERPART_REGION"></param>
        /// <param name="INOUT_TYPE"></param>
        /// <param name="VEHICLE_TYPE"></param>
        /// <param name="STATISTICS_DATE_Start"></param>
        /// <param name="STATISTICS_DATE_End"></param>
        /// <returns></returns>
        public static List<A2305052305180725Model> A2305052305180725(Transaction transaction, ref int TotalCount, int? PageIndex, int? PageSize,
            string SortStr, string SERVERPART_ID, string SERVERPART_REGION, string INOUT_TYPE,
            string VEHICLE_TYPE, string STATISTICS_DATE_Start, string STATISTICS_DATE_End)
        {
            List<A2305052305180725Model> rtnList = new List<A2305052305180725Model>();
            string subWhere = "";
            string subWhereS = "";
            if (!string.IsNullOrWhiteSpace(SERVERPART_ID))
            {
                subWhere += " AND A.SERVERPART_ID IN (" + GetSafeIdList(SERVERPART_ID) + ")";
                subWhereS += " AND A.SERVERPART_ID IN (" + GetSafeIdList(SERVERPART_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SERVERPART_REGION))
            {
                subWhere += " AND A.SERVERPART_REGION IN ('" + SERVERPART_REGION.Replace("'", "''").Replace(",", "', '") + "')";
                subWhereS += " AND A.SERVERPART_REGION IN ('" + SERVERPART_REGION.Replace("'", "''").Replace(",", "', '") + "')";
            }
            if (!string.IsNullOrWhiteSpace(INOUT_TYPE))
            {
                subWhere += " AND A.INOUT_TYPE IN (" + GetSafeIdList(INOUT_TYPE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(VEHICLE_TYPE))
            {
                subWhere += " AND A.VEHICLE_TYPE IN ('" + VEHICLE_TYPE.Replace("'", "''").Replace(",", "', '") + "')";
            }
            if (!string.IsNullOrWhiteSpace(STATISTICS_DATE_Start))
            {
                subWhere += " AND STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMMdd");
                subWhereS += " AND STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMMdd");
            }
            if (!string.IsNullOrWhiteSpace(STATISTICS_DATE_End))
            {
                subWhere += " AND STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMMdd");
                subWhereS += " AND STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMMdd");
            }
            // SUBSTR(...,1,6) cuts the yyyyMMdd value to yyyyMM, so rows group by month.
            // DATE_COUNT counts the distinct bayonet days in each month, and section-flow filler
            // rows add 0. A month with only section-flow rows therefore keeps DATE_COUNT 0, and
            // BindDataRowToModel leaves its counts unset.
            string strSQL = string.Format(@"SELECT 
                    SERVERPART_NAME,SERVERPART_REGION,STATISTICS_DATE,
                    SUM(DATE_COUNT) AS DATE_COUNT,SUM(VEHICLE_COUNT) AS VEHICLE_COUNT,
                    SUM(VEHICLE_COUNT_DXC) AS VEHICLE_COUNT_DXC,
                    SUM(VEHICLE_COUNT_ZXC) AS VEHICLE_COUNT_ZXC,
                    SUM(VEHICLE_COUNT_XXC) AS VEHICLE_COUNT_XXC 
                FROM 
                (
                    SELECT 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,SUM(A.VEHICLE_COUNT) AS VEHICLE_COUNT,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '大型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_DXC,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '中型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_ZXC,
                        SUM(CASE WHEN A.VEHICLE_TYPE = '小型车' THEN A.VEHICLE_COUNT END) AS VEHICLE_COUNT_XXC,
                        SUBSTR(A.STATISTICS_DATE,1,6) AS STATISTICS_DATE,
                        COUNT(DISTINCT A.STATISTICS_DATE) AS DATE_COUNT 
                    FROM 
                        HIGHWAY_SELLDATA.T_BAYONETDAILY_AH A 
                    WHERE 
                        1 = 1{0} 
                    GROUP BY 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,SUBSTR(A.STATISTICS_DATE,1,6) 
                    UNION ALL 
                    SELECT 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,0,0,0,0,
                        SUBSTR(A.STATISTICS_DATE,1,6) AS STATISTICS_DATE,0 
                    FROM 
                        HIGHWAY_SELLDATA.T_SECTIONFLOW A 
                    WHERE 
                        NOT EXISTS (SELECT 1 FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH B 
                        WHERE A.STATISTICS_DATE = B.STATISTICS_DATE AND 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.SERVERPART_REGION = B.SERVERPART_REGION){1} 
                    GROUP BY 
                        A.SERVERPART_NAME,A.SERVERPART_REGION,SUBSTR(A.STATISTICS_DATE,1,6) 
                ) 
                GROUP BY 
                    SERVERPART_NAME,SERVERPART_REGION,STATISTICS_DATE", subWhere, subWhereS);
            BAYONET baBusiness = new BAYONET(transaction);
            DataTable dt = baBusiness.ExecuteDataTable(strSQL);
            dt.DefaultView.Sort = SortStr;
            dt = dt.DefaultView.ToTable();
            // Taken before paging, like the daily report, so it counts every month row that
            // matches.
            TotalCount = dt.Rows.Count;
            //根据Index,Size读取数据
            if (PageSize != null && PageIndex != null)
            {
                dt = CommonHelper.GetDataTableWithPageSize(dt, (int)PageSize, (int)PageIndex);
            }
            foreach (DataRow row in dt.Rows)
            {
                //将datarow 转换成model
                A2305052305180725Model a2305052305180725Model = new A2305052305180725Model();
                // STATISTICS_DATE is yyyyMM text here, and the yyyy-MM value written by
                // BindDataRowToModel is kept.
                BindDataRowToModel(row, a2305052305180725Model);
                rtnList.Add(a2305052305180725Model);
            }
            return rtnList;
        }
        /// <summary>
        /// 将datarow 转换成model
        /// </summary>
        /// <param name="drA2305052305180725"></param>
        /// <param name="a2305052305180725Model"></param>
        public static void BindDataRowToModel(DataRow drA2305052305180725, A2305052305180725Model a2305052305180725Model)
        {
            // DATE_COUNT is read with a default of 0. Each count below is set only when its column
            // is non-empty and the day count is positive; otherwise the model field keeps its
            // default.
            int intDateCount = TypeParseExtenions.TryParseToInt(drA2305052305180725["DATE_COUNT"],0);
            a2305052305180725Model.SERVERPART_NAME = drA2305052305180725["SERVERPART_NAME"].ToString();
            a2305052305180725Model.SERVERPART_REGION = drA2305052305180725["SERVERPART_REGION"].ToString();
            if (drA2305052305180725["VEHICLE_COUNT"].ToString() != "" && intDateCount > 0)
            {
                // The division is done on integers before the cast, so the fraction is dropped:
                // 100 vehicles over 3 days gives 33.
                a2305052305180725Model.VEHICLE_COUNT = (decimal)(TypeParseExtenions.TryParseToInt(drA2305052305180725["VEHICLE_COUNT"],0) / intDateCount);
            }
            if (drA2305052305180725["VEHICLE_COUNT_DXC"].ToString() != "" && intDateCount > 0)
            {
                a2305052305180725Model.VEHICLE_COUNT_DXC = (decimal)(TypeParseExtenions.TryParseToInt(drA2305052305180725["VEHICLE_COUNT_DXC"],0) / intDateCount);
            }
            if (drA2305052305180725["VEHICLE_COUNT_ZXC"].ToString() != "" && intDateCount > 0)
            {
                a2305052305180725Model.VEHICLE_COUNT_ZXC = (decimal)(TypeParseExtenions.TryParseToInt(drA2305052305180725["VEHICLE_COUNT_ZXC"],0) / intDateCount);
            }
            if (drA2305052305180725["VEHICLE_COUNT_XXC"].ToString() != "" && intDateCount > 0)
            {
                a2305052305180725Model.VEHICLE_COUNT_XXC = (decimal)(TypeParseExtenions.TryParseToInt(drA2305052305180725["VEHICLE_COUNT_XXC"],0) / intDateCount);
            }
            // Formats the period as yyyy-MM; GetDailyBayonetAnalysis replaces this with a full
            // date after the call.
            a2305052305180725Model.STATISTICS_DATE = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(drA2305052305180725["STATISTICS_DATE"].ToString())).ToString("yyyy-MM");
        }

        /// <summary>
        /// 只保留数字和逗号，防止拼接SQL时注入
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string idList)
        {
            // Every other character, spaces and minus signs included, is removed; input without
            // digits or commas yields an empty string.
            return new string(idList.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }
    }
}
