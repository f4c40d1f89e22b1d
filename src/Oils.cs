/*
 * Reports revenue from daily gas sales rows, grouped by sub-periods of a chosen year or month.
 * With DataType "Year" the date is given as YYYY and rows are grouped by month; with "Month" it is
 * given as YYYY/MM and rows are grouped by day. One method splits revenue into a column per fixed
 * fuel name. The other returns total revenue for the chosen period and for the same period one
 * year earlier.
 */
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using HZQR.Common;

namespace AlsaRen.Common
{
    public class Oils
    {
        /// <summary>
        /// 油品类型统计查询
        /// </summary>
        /// <param name="transaction">事务处理</param>
        /// <param name="DataType">日期（年/月）</param>
        /// <param name="StaticticsDate">统计日期</param>
        public static DataTable GetOilsTypeRevenue(Transaction transaction, string DataType, string StaticticsDate)
        {
            string TypeSql = "";
            string ExecuteSql = "";
            // Matching is exact and case-sensitive. TypeSql sets the grouping unit, and ExecuteSql
            // sets the format that StaticticsDate must equal after TO_CHAR.
            switch (DataType)
            {
                case "Year":
                    TypeSql = "MM";
                    ExecuteSql = "YYYY";
                    break;
                case "Month":
                    TypeSql = "DD";
                    ExecuteSql = "YYYY/MM";
                    break;
            }
            // Each SUM adds only the rows of one fuel name and counts 0 for the rest, so each
            // month or day gives one row with six amount columns plus TYPENAME. Names outside
            // these six land in no column. The codes are zero-padded, so sorting TYPENAME as a
            // string also sorts it by time.
            string strSql = @"
                SELECT
                    SUM(CASE WHEN GASTYPEANDNAME = '-20#柴油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT,
			        SUM(CASE WHEN GASTYPEANDNAME = '-10#柴油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT1,
			        SUM(CASE WHEN GASTYPEANDNAME = '0#柴油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT2,
			        SUM(CASE WHEN GASTYPEANDNAME = '92#汽油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT3,
			        SUM(CASE WHEN GASTYPEANDNAME = '95#汽油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT4,
			        SUM(CASE WHEN GASTYPEANDNAME = '98#汽油' THEN A.ACTUALLYINCOMEAMOUNT ELSE 0 END) AS ACTUALLYINCOMEAMOUNT5,
                    TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"') AS TYPENAME
                FROM
                    HIGHWAY_SELLDATA.T_GASDAILYSALES A
                WHERE
                    TO_CHAR(DAILYSETTLEDATE,'" + ExecuteSql + @"') = '" + StaticticsDate?.Replace("'", "''") + @"'
                GROUP BY
                    TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"')
                ORDER BY
                    TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"')";
            // GASDAILYSALES is used only to run the query on the transaction.
            return new GASDAILYSALES(transaction).ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 查询油品年对比情况
        /// </summary>
        /// <param name="transaction">事务处理</param>
        /// <param name="DataType">日期（年/月）</param>
        /// <param name="StaticticsDate">统计日期</param>
        public static DataTable GetOilsYearRevenue(Transaction transaction, string DataType, string StaticticsDate)
        {
            string TypeSql = "";
            string ExecuteSql = "";
            string OldYear = "";
            switch (DataType)
            {
                case "Year":
                    TypeSql = "MM";
                    ExecuteSql = "YYYY";
                    // The year before is the parsed year minus one.
                    OldYear = (StaticticsDate.TryParseToInt() - 1).ToString();
                    break;
                case "Month":
                    TypeSql = "DD";
                    ExecuteSql = "YYYY/MM";
                    // The year part goes down by one and the month part is kept as written, giving
                    // the same month a year earlier. A value without '/' makes Split(...)[1] throw
                    // IndexOutOfRangeException.
                    OldYear = (StaticticsDate.Split('/')[0].TryParseToInt() - 1).ToString() + "/" + StaticticsDate.Split('/')[1];
                    break;
            }
            // UNION ALL stacks both periods, and TYPES marks each row NOWYEAR or OLDYEAR. Sorting
            // by TYPENAME alone puts the same month or day of both years next to each other, with
            // no fixed order between the pair.
            string strSql = @"
                SELECT
                    ACTUALLYINCOMEAMOUNT,TYPENAME,TYPES
                FROM
                    (
                        SELECT
                            SUM(ACTUALLYINCOMEAMOUNT) AS ACTUALLYINCOMEAMOUNT,
                            TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"') AS TYPENAME,'NOWYEAR' AS TYPES
                        FROM
                            HIGHWAY_SELLDATA.T_GASDAILYSALES
                        WHERE
                            TO_CHAR(DAILYSETTLEDATE,'" + ExecuteSql + @"') = '" + StaticticsDate?.Replace("'", "''") + @"'
                        GROUP BY
                            TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"')
                    UNION ALL
                         SELECT
                            SUM(ACTUALLYINCOMEAMOUNT) AS ACTUALLYINCOMEAMOUNT,
                            TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"') AS TYPENAME,'OLDYEAR' AS TYPES
                        FROM
                            HIGHWAY_SELLDATA.T_GASDAILYSALES
                        WHERE
                            TO_CHAR(DAILYSETTLEDATE,'" + ExecuteSql + @"') = '" + OldYear.Replace("'", "''") + @"'
                        GROUP BY
                            TO_CHAR(DAILYSETTLEDATE,'" + TypeSql + @"')
                    )
                ORDER BY
                    TYPENAME";
            return new GASDAILYSALES(transaction).ExecuteDataTable(strSql);
        }
    }
}
