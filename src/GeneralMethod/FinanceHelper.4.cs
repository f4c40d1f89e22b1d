/*
 * Reads shop-expense split records for business projects within a month range and returns them as
 * a DataTable. The service-area, project and month filters are written into the SQL text. The
 * keyword and settlement-mode filters are applied afterwards to the loaded rows through a DataView
 * row filter. Every text argument is reduced to a restricted character set before it is spliced
 * into either filter.
 */
using Newtonsoft.Json;
using SuperMap.RealEstate.Contract.Storage.Interface;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.Contract.Storage.References;
using SuperMap.RealEstate.Finance.Running.Interface;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.Finance.Running.References;
using SuperMap.RealEstate.Finance.Storage.Interface;
using SuperMap.RealEstate.Finance.Storage.Model;
using SuperMap.RealEstate.Finance.Storage.References;
using SuperMap.RealEstate.HighWay.Running.Interface;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Running.References;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// Empty or null filters are skipped, and a null BUSINESSPROJECT_ID adds no project
        /// condition; the result holds one row per grouped project split.
        /// </summary>
        private static DataTable GetShopExpenseByDate(Transaction transaction, string ServerpartIds = "", string SETTLEMENT_MODES = "", string startDate = "", string endDate = "", string keyword = "", decimal? BUSINESSPROJECT_ID = null)
        {
            // Keeps only digits and commas, so " 12, 34;x" becomes "12,34" and can be placed
            // directly inside an IN list.
            ServerpartIds = new string((ServerpartIds ?? "").Where(c => char.IsDigit(c) || c == ',').ToArray());
            SETTLEMENT_MODES = new string((SETTLEMENT_MODES ?? "").Where(c => char.IsDigit(c) || c == ',').ToArray());
            // Dates keep only digits, so a "yyyy-MM" input becomes "yyyyMM" and is compared as a
            // number with STATISTICS_MONTH.
            startDate = new string((startDate ?? "").Where(char.IsDigit).ToArray());
            endDate = new string((endDate ?? "").Where(char.IsDigit).ToArray());
            string conditionExp = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                conditionExp += " AND E.SERVERPART_ID IN (" + ServerpartIds + ")";
            }
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                conditionExp += " AND A.STATISTICS_MONTH >= " + startDate + " ";
            }
            if (!string.IsNullOrWhiteSpace(endDate))
            {
                conditionExp += " AND A.STATISTICS_MONTH <= " + endDate + " ";
            }
            if (BUSINESSPROJECT_ID != null)
            {
                // The decimal is formatted straight into the SQL as a numeric literal.
                conditionExp += string.Format(" AND C.BUSINESSPROJECT_ID ={0}", BUSINESSPROJECT_ID);
            }
            // The LIKE clause wraps both sides in commas, so shop 17 matches the project list
            // "5,17" (",5,17," LIKE "%,17,%") but not "5,170". WM_CONCAT joins the distinct shop
            // names and ids that fall into each group into one value.
            string SQL = string.Format(@"
                SELECT  E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,E.SERVERPART_ID,
                        E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,
                        C.MERCHANTS_NAME ,C.MERCHANTS_ID,C.BUSINESS_TYPE,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES, 
 			            B.STARTDATE,B.ENDDATE,B.REGISTERCOMPACT_ID,B.STATISTICS_DATE,B.REVENUEDAILY_AMOUNT,
                        A.SHOPEXPENSE_TYPE,
                        WM_CONCAT(DISTINCT F.SHOPSHORTNAME) AS SERVERPARTSHOP_NAME,WM_CONCAT(DISTINCT F.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID
                FROM 
			            HIGHWAY_STORAGE.T_SHOPEXPENSE A, 
                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B, 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C, 
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP F,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G                     
                WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID 
                        AND E.SERVERPART_ID = F.SERVERPART_ID
                        AND ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || F.SERVERPARTSHOP_ID || ',%'
                        AND C.PROJECT_VALID = 1 
			            AND B.BUSINESSPROJECTSPLIT_STATE = 1  
                    	AND A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID
                        AND C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID
                        AND G.COMPACT_TYPE IN (340001,510001,520001) 
                        {0}
		        GROUP BY         
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE, E.SPREGIONTYPE_NAME,
                        E.SERVERPART_NAME,E.SERVERPART_ID,
                        C.MERCHANTS_NAME,C.MERCHANTS_ID,C.BUSINESS_TYPE,C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,
                        C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,  
 			            B.STARTDATE,B.ENDDATE,B.STATISTICS_DATE,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
                        B.REGISTERCOMPACT_ID,B.REVENUEDAILY_AMOUNT,
                        A.SHOPEXPENSE_TYPE
                        ", conditionExp);
            // The query runs on the given transaction through the SERVERPARTSHOP business object.
            DataTable dtResult = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(SQL);
            //根据条件过滤
            conditionExp = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // Single quotes are doubled so the keyword stays inside the row filter's string
                // literal.
                conditionExp += " AND MERCHANTS_NAME LIKE '%" + keyword.Replace("'", "''") + "%'";
            }
            // The settlement-mode filter applies only when the mode list and both month bounds are
            // present, since the switch-date test needs the bounds.
            if ((!string.IsNullOrWhiteSpace(SETTLEMENT_MODES) && !string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate)))
            {
                // A row passes if its settlement mode is listed. It also passes if its switch mode
                // is listed and SWITCH_DATE falls in the range. The range is yyyyMMddHHmmss values
                // built from the start month with day 01 and the end month with day 31, both at
                // midnight.
                conditionExp += " AND ((SETTLEMENT_MODES in(" + SETTLEMENT_MODES + ")) OR (SWITCH_MODES in(" + SETTLEMENT_MODES + ") AND SWITCH_DATE >= " + startDate + "01000000 AND SWITCH_DATE <= " + endDate + "31000000))";
            }
            if (!string.IsNullOrWhiteSpace(conditionExp))
            {
                // ToTable copies only the rows that pass the filter into a new table, which
                // replaces the unfiltered result.
                dtResult.DefaultView.RowFilter = conditionExp;
                dtResult = dtResult.DefaultView.ToTable();
            }
            return dtResult;
        }
    }
}
