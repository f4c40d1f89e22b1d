/*
 * Builds the project settlement reconciliation list. It first loads monthly split rows for valid
 * projects, grouped by project, month and royalty period, then filters and sorts them in memory.
 * When no settlement mode is given and state 0 is requested, it also loads the shops that have no
 * valid project. Each split row then yields a period-settlement entry, a shop-settlement entry, or
 * both. Their settlement state and pending state come from the revenue-confirmation and
 * split-month approval tables, the user's id and the approval routes. The method then filters by
 * state, optionally puts the user's to-do items first, appends the unmatched shops, sets
 * TotalCount and returns the requested page.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    using Common = HZQR.Common.Common.Common;

    /// <summary>
    /// 项目对账 简化
    /// </summary>
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 项目对账 简化
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartShopId"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="SettlementMode"></param>
        /// <param name="SettlementType"></param>
        /// <param name="SettlementState"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="SortStr"></param>
        /// <param name="SearchKeyName"></param>
        /// <param name="SearchKeyValue"></param>
        /// <returns></returns>
        public static List<ProjectAccountModel> GetProjectAccountList(Transaction transaction, ref int TotalCount
            , string ServerpartId, string ServerpartShopId, string StartDate, string EndDate, string SettlementMode
            , int? SettlementType, string SettlementState, int? PageIndex, int? PageSize, string SortStr
            , string SearchKeyName, string SearchKeyValue, int? UserId, int? UserPattern, bool ToDoFirst
            )
        {
            // Accumulates every entry in the order it is built; the state filter, the to-do
            // reordering and paging all work on this list afterwards.
            List<ProjectAccountModel> mList = new List<ProjectAccountModel>();
            // Cleared when a SettlementMode filter is given, which skips loading the unmatched
            // shops.
            bool isAccount = true;
            string strSql;
            // Scratch SQL fragment reused four times: the condition suffix for the split-row
            // query, the suffix for the shop query, an IN condition over the found project ids,
            // and the suffix for the shop expense query.
            string ServerpartPermission = "";
            // Normalized here because the state filter and the shop step below test it with
            // equality and Contains.
            SettlementState = SettlementState.TryParseToString();

            // The id lists are placed straight into IN clauses, so only digits, whitespace, commas
            // and single quotes are accepted here; any other character throws ArgumentException,
            // while an empty or whitespace value adds no condition at all.
            if (!string.IsNullOrWhiteSpace(ServerpartId) && !Regex.IsMatch(ServerpartId, @"^[\d\s,']*$"))
                throw new ArgumentException("Invalid id list.", "ServerpartId");
            if (!string.IsNullOrWhiteSpace(ServerpartShopId) && !Regex.IsMatch(ServerpartShopId, @"^[\d\s,']*$"))
                throw new ArgumentException("Invalid id list.", "ServerpartShopId");
            // A six-character StartDate that is not six digits is parsed as a date and rewritten
            // as yyyyMM, while a value such as 202403 is kept as it is; other lengths are
            // converted where the month bound is built.
            if (!string.IsNullOrWhiteSpace(StartDate) && StartDate.Length == 6 && !Regex.IsMatch(StartDate, @"^\d{6}$"))
                StartDate = DateTime.Parse(StartDate).ToString("yyyyMM");
            // Same rule as for StartDate, applied to the upper month bound.
            if (!string.IsNullOrWhiteSpace(EndDate) && EndDate.Length == 6 && !Regex.IsMatch(EndDate, @"^\d{6}$"))
                EndDate = DateTime.Parse(EndDate).ToString("yyyyMM");

            // Each condition begins with " AND " because the whole string is dropped into the {0}
            // slot after "B.SHOPROYALTY_ID > 0" in the query below.
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                ServerpartPermission += " AND C.SERVERPART_ID IN (" + ServerpartId + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                // A project matches when its comma-separated SERVERPARTSHOP_ID list contains any
                // requested shop; wrapping both sides in commas makes shop 12 match ",5,12," but
                // not ",112,".
                ServerpartPermission += string.Format(" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S \r\n                    WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%' AND \r\n                        S.SERVERPARTSHOP_ID IN ({0}))", ServerpartShopId);
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // A non-six-character date such as "2024-03-15" becomes 202403 and is compared
                // unquoted with STATISTICS_MONTH, so both month bounds are inclusive.
                ServerpartPermission += " AND B.STATISTICS_MONTH >= " + (StartDate.Length != 6 ? DateTime.Parse(StartDate).ToString("yyyyMM") : StartDate);
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                ServerpartPermission += " AND B.STATISTICS_MONTH <= " + (EndDate.Length != 6 ? DateTime.Parse(EndDate).ToString("yyyyMM") : EndDate);
            }

            //1.获取租赁台账信息
            strSql = string.Format("SELECT \r\n                    WM_CONCAT(DISTINCT C.SPREGIONTYPE_ID) AS SPREGIONTYPE_ID,\r\n                    WM_CONCAT(DISTINCT C.SPREGIONTYPE_NAME) AS SPREGIONTYPE_NAME,\r\n                    TO_NUMBER(MIN(C.SPREGIONTYPE_INDEX)) AS SPREGIONTYPE_INDEX,\r\n                    WM_CONCAT(DISTINCT C.SERVERPART_ID) AS SERVERPART_ID,\r\n                    WM_CONCAT(DISTINCT C.SERVERPART_NAME) AS SERVERPART_NAME,\r\n                    TO_NUMBER(MIN(C.SERVERPART_INDEX)) AS SERVERPART_INDEX,\r\n                    MIN(C.SERVERPART_CODE) AS SERVERPART_CODE,A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,\r\n                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,\r\n                    A.MERCHANTS_ID,A.MERCHANTS_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,\r\n                    A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,A.SWITCH_DATE,A.SWITCH_MODES,\r\n                    B.STATISTICS_MONTH,B.SHOPROYALTY_ID,SUM(ACCREVENUE_AMOUNT) AS ACCREVENUE_AMOUNT,\r\n                    SUM(ACCMOBILEPAY_CORRECT) AS ACCMOBILEPAY_CORRECT,\r\n                    SUM(ACCCASHPAY_CORRECT) AS ACCCASHPAY_CORRECT,\r\n                    SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,\r\n                    SUM(MOBILEPAY_CORRECT) AS MOBILEPAY_CORRECT,\r\n                    SUM(CASHPAY_CORRECT) AS CASHPAY_CORRECT,\r\n                    MIN(B.STARTDATE) AS STARTDATE,MAX(B.ENDDATE) AS ENDDATE,\r\n                    CASE WHEN SUBSTR(B.ENDDATE,1,6) = B.STATISTICS_MONTH OR \r\n                        SUBSTR(A.CLOSED_DATE,1,6) = B.STATISTICS_MONTH THEN 2 ELSE 1 END AS DATA_TYPE \r\n                FROM \r\n                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,\r\n                    CONTRACT_STORAGE.T_REGISTERCOMPACT D,\r\n                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B,\r\n                    HIGHWAY_STORAGE.T_SERVERPART C \r\n                WHERE \r\n                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND A.PROJECT_VALID = 1 AND \r\n                    EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT T \r\n                        WHERE A.REGISTERCOMPACT_ID = T.REGISTERCOMPACT_ID AND \r\n                            D.REGISTERCOMPACT_ID = T.REGISTERCOMPACT_ID AND \r\n                            C.SERVERPART_ID = T.SERVERPART_ID) AND \r\n                    B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000 AND \r\n                    D.COMPACT_TYPE IN (340001,510001,520001) AND B.SHOPROYALTY_ID > 0{0} \r\n                GROUP BY \r\n                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,\r\n                    A.MERCHANTS_ID,A.MERCHANTS_NAME,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,\r\n                    A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,A.SWITCH_DATE,A.SWITCH_MODES,\r\n                    CASE WHEN SUBSTR(B.ENDDATE,1,6) = B.STATISTICS_MONTH OR \r\n                        SUBSTR(A.CLOSED_DATE,1,6) = B.STATISTICS_MONTH THEN 2 ELSE 1 END,\r\n                    A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,B.STATISTICS_MONTH,B.SHOPROYALTY_ID", ServerpartPermission);
            // The query returns one row per project, statistics month, royalty period and
            // DATA_TYPE. DATA_TYPE is 2 when the split row's end date or the project's closed date
            // falls in that month, and 1 otherwise. Service-area ids and names are comma-joined
            // across the areas linked through T_RTREGISTERCOMPACT, index columns take their
            // minimum, and the amount columns are summed.
            DataTable serverpartRentaccountList = new BUSINESSPROJECT(transaction).ExecuteDataTable(strSql);
            // A DataView RowFilter expression; it stays empty, meaning no filtering, when neither
            // a mode nor a search is given.
            string dWhere = "";
            if (!string.IsNullOrWhiteSpace(SettlementMode))
            {
                isAccount = false;
                // SettlementMode is a comma list tested against both mode columns; for example
                // "1,2" gives "(SETTLEMENT_MODES in (1,2) or SWITCH_MODES in (1,2))".
                dWhere += (dWhere == "" ? "" : " and ") + string.Format("(SETTLEMENT_MODES in ({0}) or SWITCH_MODES in ({0}))", SettlementMode);
            }
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string strKeyName = "";
                // Every column named in SearchKeyName is OR-ed with a LIKE on the value. For
                // example, "BUSINESSPROJECT_NAME,MERCHANTS_NAME" with "abc" gives
                // "BUSINESSPROJECT_NAME like '%abc%' or MERCHANTS_NAME like '%abc%'", and the
                // group is AND-ed with the mode filter.
                foreach (string item in SearchKeyName.Split(new char[] { ',' }))
                    strKeyName += (strKeyName == "" ? "" : " or ") + item + " like '%" + SearchKeyValue + "%'";
                dWhere += (dWhere == "" ? "" : " and ") + "(" + strKeyName + ")";
            }
            // Column names in SearchKeyName must exist in the step-one result, or the DataView
            // rejects the filter expression.
            serverpartRentaccountList.DefaultView.RowFilter = dWhere;
            // SortStr is used as the DataView sort expression as given. Because entries are
            // appended in table order, this sort decides their order within each settlement type
            // unless the to-do reordering applies.
            if (!string.IsNullOrWhiteSpace(SortStr))
                serverpartRentaccountList.DefaultView.Sort = SortStr;
            else
                serverpartRentaccountList.DefaultView.Sort = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE,BUSINESSPROJECT_NAME,ENDDATE,STATISTICS_MONTH";
            // ToTable materializes the filtered, sorted view, so the loops and Select calls below
            // only see the matching rows, in the sorted order.
            serverpartRentaccountList = serverpartRentaccountList.DefaultView.ToTable();

            //2.获取合作店铺信息
            DataTable serverpartShopList = null;
            // Unmatched shops are always added with SETTLEMENT_STATE 0, so they are loaded only
            // when state 0 is requested and no settlement mode filter was given.
            if (isAccount && SettlementState.Contains("0"))
            {
                // Rebuilt for the shop query, where A is the service area and B the shop, so the
                // shop filter is a plain IN.
                ServerpartPermission = "";
                if (!string.IsNullOrWhiteSpace(ServerpartId))
                {
                    ServerpartPermission += " AND A.SERVERPART_ID IN (" + ServerpartId + ")";
                }
                if (!string.IsNullOrWhiteSpace(ServerpartShopId))
                {
                    ServerpartPermission += " AND B.SERVERPARTSHOP_ID IN (" + ServerpartShopId + ")";
                }
                // Picks shops with BUSINESS_STATE 1000 and either a COMMISSION_TYPE or a
                // BUSINESS_TYPE other than 1000, whose id appears in no valid project's shop list.
                // Shops in one service area that share a short name are grouped into one row.
                // RELATE_ID wraps the joined ids in commas so that later LIKE '%,id,%' tests match
                // whole ids only.
                strSql = string.Format("SELECT \r\n                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,\r\n                        A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_INDEX,A.SERVERPART_CODE,\r\n                        ',' || WM_CONCAT(B.SERVERPARTSHOP_ID) || ',' AS RELATE_ID,\r\n                        WM_CONCAT(B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,\r\n                        MAX(B.SELLER_NAME) AS SELLER_NAME,B.SHOPSHORTNAME \r\n                    FROM \r\n                        HIGHWAY_STORAGE.T_SERVERPART A,\r\n                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B \r\n                    WHERE \r\n                        A.SERVERPART_ID = B.SERVERPART_ID AND B.BUSINESS_STATE = 1000 AND \r\n                        (COMMISSION_TYPE IS NOT NULL OR BUSINESS_TYPE <> 1000) AND \r\n                        NOT EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT C \r\n                            WHERE ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND \r\n\t\t                        C.PROJECT_VALID = 1){0} \r\n                    GROUP BY \r\n                        A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,A.SERVERPART_CODE,\r\n                        A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_INDEX,B.SHOPSHORTNAME", ServerpartPermission);
                // This table is trimmed while projects are processed and what remains is appended
                // at the end of the list.
                serverpartShopList = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql);
                // The project-style search keys are mapped onto the shop columns: a project name
                // search looks in the service-area name or short name, a merchant search in
                // SELLER_NAME, and a shop-name search in the short name; other key names are
                // ignored.
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    string strKeyName = "";
                    foreach (string item in SearchKeyName.Split(new char[] { ',' }))
                    {
                        switch (item)
                        {
                            case "BUSINESSPROJECT_NAME":
                                strKeyName += (strKeyName == "" ? "" : " or ") + "SERVERPART_NAME like '%" + SearchKeyValue + "%' or SHOPSHORTNAME like '%" + SearchKeyValue + "%'";
                                break;
                            case "MERCHANTS_NAME":
                                strKeyName += (strKeyName == "" ? "" : " or ") + "SELLER_NAME like '%" + SearchKeyValue + "%'";
                                break;
                            case "SERVERPARTSHOP_NAME":
                                strKeyName += (strKeyName == "" ? "" : " or ") + "SHOPSHORTNAME like '%" + SearchKeyValue + "%'";
                                break;
                        }
                    }
                    // If none of the key names map, strKeyName stays empty and the filter keeps
                    // every shop row.
                    serverpartShopList.DefaultView.RowFilter = strKeyName;
                    serverpartShopList = serverpartShopList.DefaultView.ToTable();
                }
            }

            //3.获取租赁审批流程
            List<APPROVALROUTEModel> approvalrouteList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction
                , new SearchModel<APPROVALROUTEModel>
                {
                    SearchParameter = new APPROVALROUTEModel
                    {
                        OPERATION_TYPES = "11,12",
                        APPROVALROUTE_STATE = 1000,
                        APPROVALROUTE_VALID = 1
                    },
                    PageIndex = 1,
                    PageSize = 99
                });

            // All settlement entries are built only when step one found rows. Otherwise mList
            // stays empty and the state filter is never applied, so only the unmatched shops can
            // reach the result.
            if (serverpartRentaccountList.Rows.Count > 0)
            {
                // The found project ids are turned by Common.GetInString into an IN condition on
                // BUSINESSPROJECT_ID. It is used as is for the royalty periods, and the Replace
                // calls below prefix the column with A. for the joined queries.
                List<string> idList = CommonHelper.JoinListFromDataTable(serverpartRentaccountList, "BUSINESSPROJECT_ID");
                ServerpartPermission = Common.GetInString("BUSINESSPROJECT_ID", idList);
                //获取所有店铺时期信息
                DataTable shoproyaltyRentaccountTable = new SHOPROYALTY(transaction).FillDataTable("WHERE " + ServerpartPermission);
                //获取所有已提交租赁收入确认信息
                strSql = @"SELECT 
                        A.*,B.BUSINESSAPPROVAL_STATE,B.APPOVED_IDS,B.APPOVED_NAME 
                    FROM 
                        CONTRACT_STORAGE.T_REVENUECONFIRM A,
                        PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROCESS_ID AND 
                        A.BUSINESSAPPROVAL_ID = B.BUSINESSAPPROVAL_ID AND 
                        B.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999) AND " + ServerpartPermission.Replace("BUSINESSPROJECT_ID", "A.BUSINESSPROJECT_ID");
                // Holds revenue confirmations joined to their approval record by project id and
                // approval id, leaving out approval states 0, 3000 and 9999; these rows decide the
                // state of period-settlement entries.
                DataTable revenueConfirmTable = new REVENUECONFIRM(transaction).ExecuteDataTable(strSql);
                //获取所有已提交租赁分期结算信息
                strSql = @"SELECT 
	                    A.BIZPSPLITMONTH_ID,A.STATISTICS_MONTH,A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,
	                    A.BUSINESSPROJECT_ID,A.MERCHANTS_ID,A.SERVERPART_ID,A.SERVERPART_NAME,
	                    A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,A.BUSINESS_TYPE,A.STARTDATE,A.ENDDATE,
	                    A.REVENUE_AMOUNT,A.REVENUEDAILY_AMOUNT,A.DIFDAILY_REVENUE,A.ROYALTY_PRICE,
	                    A.SUBROYALTY_PRICE,A.TICKET_FEE,A.ROYALTY_THEORY,A.SUBROYALTY_THEORY,
	                    A.MINTURNOVER,A.GUARANTEERATIO,A.NATUREDAY,A.BUSINESSDAYS,A.MOBILEPAY_AMOUNT,
	                    A.CASHPAY_AMOUNT,A.OTHERPAY_AMOUNT,A.DIFFERENT_AMOUNT,A.CORRECT_AMOUNT,
	                    A.ACCOUNT_TYPE,A.BIZPSPLITMONTH_STATE,A.RECORD_DATE,A.BIZPSPLITMONTH_DESC,
	                    A.ACCREVENUE_AMOUNT,A.ACCROYALTY_PRICE,A.ACCSUBROYALTY_PRICE,A.ACCTICKET_FEE,
	                    A.ACCROYALTY_THEORY,A.ACCSUBROYALTY_THEORY,A.MOBILEPAY_CORRECT,A.CASHPAY_CORRECT,
	                    A.ACCMOBILEPAY_CORRECT,A.ACCCASHPAY_CORRECT,B.BUSINESSAPPROVAL_ID,
                        B.BUSINESSAPPROVAL_STATE,B.APPOVED_IDS,B.APPOVED_NAME 
                    FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND A.BIZPSPLITMONTH_STATE = 2 AND 
                        BUSINESSAPPROVAL_STATE NOT IN (0,3000) AND " + ServerpartPermission.Replace("BUSINESSPROJECT_ID", "A.BUSINESSPROJECT_ID");
                // Holds split-month rows in state 2 with an approval of operation type 12 not in
                // state 0 or 3000; these rows decide the state of shop-settlement entries.
                DataTable bizpsplitmonthTable = new BUSINESSPROJECT(transaction).ExecuteDataTable(strSql);
                //获取所有结算的商铺流水抽成信息
                if (SettlementType == 2)
                {
                    // Rebuilt with A. as T_SHOPEXPENSE. The LEFT JOIN keeps expenses that have no
                    // active split row, whose B columns are then null.
                    ServerpartPermission = "";
                    if (!string.IsNullOrWhiteSpace(ServerpartId))
                    {
                        ServerpartPermission += " AND A.SERVERPART_ID IN (" + ServerpartId + ")";
                    }
                    if (!string.IsNullOrWhiteSpace(ServerpartShopId))
                    {
                        ServerpartPermission += " AND A.SERVERPARTSHOP_ID IN (" + ServerpartShopId + ")";
                    }
                    if (!string.IsNullOrWhiteSpace(StartDate))
                    {
                        ServerpartPermission += " AND A.STATISTICS_MONTH >= " + (StartDate.Length != 6 ? DateTime.Parse(StartDate).ToString("yyyyMM") : StartDate);
                    }
                    if (!string.IsNullOrWhiteSpace(EndDate))
                    {
                        ServerpartPermission += " AND A.STATISTICS_MONTH <= " + (EndDate.Length != 6 ? DateTime.Parse(EndDate).ToString("yyyyMM") : EndDate);
                    }
                    strSql = @"SELECT 
	                        B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,B.REVENUEDAILY_AMOUNT,B.STATISTICS_DATE,
	                        A.SERVERPARTSHOP_ID,A.SHOPEXPENSE_TYPE,A.STATISTICS_MONTH,A.SHOPEXPENSE_AMOUNT 
                        FROM  
	                        HIGHWAY_STORAGE.T_SHOPEXPENSE A 
                        LEFT JOIN 
	                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B
                        ON 
	                        B.BUSINESSPROJECTSPLIT_STATE = 1 AND
	                        A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID 
                        WHERE 
	                        A.SHOPEXPENSE_STATE = 1" + ServerpartPermission;
                }
                else
                {
                    // For any type other than 2, the "1 = 2" condition gives a table with the
                    // right columns but no rows, so the expense sums below run against an empty
                    // table.
                    strSql = @"SELECT 
	                        B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,B.REVENUEDAILY_AMOUNT,B.STATISTICS_DATE,
	                        A.SERVERPARTSHOP_ID,A.SHOPEXPENSE_TYPE,A.STATISTICS_MONTH,A.SHOPEXPENSE_AMOUNT 
                        FROM  
	                        HIGHWAY_STORAGE.T_SHOPEXPENSE A,
	                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                        WHERE 
	                        B.BUSINESSPROJECTSPLIT_STATE = 1 AND
	                        A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID AND 
	                        A.SHOPEXPENSE_STATE = 1 AND 1 = 2";
                }
                // Expenses are summed per shop and month for the base amount, and per project,
                // month and period once a split approval has state 9000.
                DataTable shopexpenseTable = new SHOPEXPENSE(transaction).ExecuteDataTable(strSql);

                // Period-settlement entries are made only for DATA_TYPE 2 rows, where a period
                // ends or the project closes in that month, and only when SettlementType is null
                // or 1.
                if (SettlementType == null || SettlementType == 1)
                {
                    //添加未结算信息-租赁分期结算
                    foreach (DataRow dr in serverpartRentaccountList.Select("DATA_TYPE = 2"))
                    {
                        // Matches confirmations by project and royalty period, with an empty
                        // period giving "is null"; for project 15 and period 88 it reads
                        // "BUSINESSPROJECT_ID = 15 and SHOPROYALTY_ID = 88".
                        strSql = "BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"] + " and SHOPROYALTY_ID " + (dr["SHOPROYALTY_ID"].ToString() == "" ? "is null" : "= " + dr["SHOPROYALTY_ID"]);
                        // SETTLEMENT_STATE is 0 with no matching confirmation, 1 when any match
                        // has REVENUE_VALID = 1, and 2 otherwise. REVENUE_AMOUNT takes the
                        // accumulated revenue, and the settlement date is the period's end date.
                        var m = new ProjectAccountModel
                        {
                            BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt(),
                            BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString(),
                            REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt(),
                            COMPACT_NAME = dr["COMPACT_NAME"].ToString(),
                            MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(),
                            MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                            SPREGIONTYPE_ID = dr["SPREGIONTYPE_ID"].ToString(),
                            SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                            SERVERPART_ID = dr["SERVERPART_ID"].ToString(),
                            SERVERPART_NAME = dr["SERVERPART_NAME"].ToString(),
                            SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString(),
                            SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString(),
                            STARTDATE = Common.TranslateDateTime(dr["STARTDATE"].ToString()),
                            ENDDATE = Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                            PROJECT_STARTDATE = dr["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                            PROJECT_ENDDATE = dr["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                            REVENUE_AMOUNT = dr["ACCREVENUE_AMOUNT"].TryParseToDecimal(),
                            SETTLEMENT_DATE = Common.TranslateDateTime(dr["ENDDATE"].ToString()),
                            SETTLEMENT_STATE = (revenueConfirmTable.Select(strSql).Length == 0 ? 0 : (revenueConfirmTable.Select(strSql + " and REVENUE_VALID = 1").Length != 0 ? 1 : 2)),
                            SETTLEMENT_TYPE = 1,
                            PERIOD_STATE = 1
                        };
                        // When several confirmations match, the first row in table order supplies
                        // the approval id, approvers and process flag.
                        var m0 = revenueConfirmTable.Select(strSql).Length > 0 ? revenueConfirmTable.Select(strSql)[0] : null;
                        if (m0 != null)
                        {
                            m.BUSINESSAPPROVAL_ID = m0["BUSINESSAPPROVAL_ID"].TryParseToInt();
                            m.APPLY_PROCCESS = (m0["BUSINESSAPPROVAL_STATE"].ToString() == "1000");
                            m.APPOVED_IDS = m0["APPOVED_IDS"].ToString();
                            m.APPOVED_NAME = m0["APPOVED_NAME"].ToString();
                            // PEND_STATE is 1 for approval state 9000, 0 when UserId is in the
                            // comma list APPOVED_IDS, and -1 otherwise. Wrapping both sides in
                            // commas keeps user 7 from matching 17.
                            if (m0["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                                m.PEND_STATE = 1;
                            else if (("," + m0["APPOVED_IDS"] + ",").Contains("," + UserId + ","))
                                m.PEND_STATE = 0;
                            else
                                m.PEND_STATE = -1;
                        }
                        else
                        {
                            // With no confirmation, the entry is pending for this user only if
                            // UserPattern is not 2000 and the user is listed in APPROVALSTAFF_ID
                            // of the operation-type-11 route. The routes come from the list loaded
                            // with types 11 and 12, state 1000 and valid flag 1, at most 99 of
                            // them.
                            m.APPLY_PROCCESS = false;
                            m.SETTLEMENT_STATE = 0;
                            if (UserPattern != 2000)//管理系统按超级用户计算
                            {
                                var approvalrouteModel = approvalrouteList.Find(o => o.OPERATION_TYPE == 11);
                                if (("," + approvalrouteModel?.APPROVALSTAFF_ID + ",").Contains("," + UserId + ","))
                                    m.PEND_STATE = 0;
                                else
                                    m.PEND_STATE = -1;
                            }
                            else m.PEND_STATE = -1;
                        }
                        // Natural days count both ends; start 2024/03/01 and end 2024/03/31 give
                        // 30 + 1 = 31. The two dates must be parseable by DateTime.Parse.
                        m.NATUREDAY = (DateTime.Parse(m.ENDDATE) - DateTime.Parse(m.STARTDATE)).Days + 1;

                        // An empty period id leaves SHOPROYALTY_ID null, so no period label is
                        // set.
                        if (dr["SHOPROYALTY_ID"].ToString() != "")
                        {
                            m.SHOPROYALTY_ID = dr["SHOPROYALTY_ID"].TryParseToInt();

                        }
                        if (m.SHOPROYALTY_ID.HasValue)
                        {
                            // The values 0, -1 and -2 have fixed labels. Any other id is numbered
                            // by its 1-based position among the project's royalty periods sorted
                            // by STARTDATE: with periods starting in January, April and July, the
                            // April one gives iNo 2 and "第2期". An id not in the table gets the
                            // period count plus one.
                            switch (m.SHOPROYALTY_ID)
                            {
                                case 0:
                                    m.CURRENT_PERIOD = "装修期";
                                    break;
                                case -1:
                                    m.CURRENT_PERIOD = "项目开始前";
                                    break;
                                case -2:
                                    m.CURRENT_PERIOD = "项目结束后";
                                    break;
                                default:
                                    int iNo = 1;
                                    foreach (DataRow i in shoproyaltyRentaccountTable.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"], "STARTDATE"))
                                    {
                                        if (i["SHOPROYALTY_ID"].TryParseToInt() == m.SHOPROYALTY_ID)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            iNo++;
                                        }
                                    }
                                    m.CURRENT_PERIOD = string.Format("第{0}期", iNo);
                                    break;
                            }
                        }
                        // These optional fields are only assigned when the column is non-empty, so
                        // they stay unset otherwise.
                        if (dr["BUSINESS_TYPE"].ToString() != "")
                        {
                            m.BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToShort();
                        }
                        if (dr["SETTLEMENT_MODES"].ToString() != "")
                        {
                            m.SETTLEMENT_MODES = dr["SETTLEMENT_MODES"].TryParseToInt();
                        }
                        if (dr["CLOSED_DATE"].ToString() != "")
                        {
                            m.CLOSED_DATE = Common.TranslateDateTime(dr["CLOSED_DATE"].ToString());
                        }
                        if (dr["SWITCH_DATE"].ToString() != "")
                        {
                            m.SWITCH_DATE = Common.TranslateDateTime(dr["SWITCH_DATE"].ToString());
                        }
                        if (dr["SWITCH_MODES"].ToString() != "")
                        {
                            m.SWITCH_MODES = dr["SWITCH_MODES"].TryParseToInt();
                        }
                        mList.Add(m);

                        // Drops every unmatched-shop group whose RELATE_ID holds any of this
                        // project's shops, so a shop is listed either under a project or as an
                        // unmatched shop. For shops "5,12" the filter is "RELATE_ID like '%,5,%'
                        // or RELATE_ID like '%,12,%'". Select returns an array, so removing rows
                        // does not disturb the loop.
                        if (serverpartShopList != null && serverpartShopList.Rows.Count > 0 && dr["SERVERPARTSHOP_ID"].ToString() != "")
                        {
                            strSql = "";
                            foreach (string item in dr["SERVERPARTSHOP_ID"].ToString().Split(new char[] { ',' }))
                                strSql += (strSql == "" ? "" : " or ") + "RELATE_ID like '%," + item + ",%'";
                            foreach (DataRow d in serverpartShopList.Select(strSql))
                                serverpartShopList.Rows.Remove(d);
                        }
                    }
                }

                // Shop-settlement entries are built for every row of either DATA_TYPE. When
                // SettlementType is null, a DATA_TYPE 2 row therefore yields both a period entry
                // and a shop entry.
                if (SettlementType == null || SettlementType == 2)
                {
                    //添加未结算信息-商铺结算
                    foreach (DataRow dr in serverpartRentaccountList.Rows)
                    {
                        // The statistics month is part of the match because split-month approvals
                        // are recorded per month.
                        strSql = "BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"]
                            + " and STATISTICS_MONTH  = " + dr["STATISTICS_MONTH"]
                            + " and SHOPROYALTY_ID " + (dr["SHOPROYALTY_ID"].ToString() == "" ? "is null" : "= " + dr["SHOPROYALTY_ID"]);
                        // ENDDATE is the real end date for DATA_TYPE 2 rows, and otherwise the
                        // last day of the statistics month from CommonHelper.GetLastDayOfMonth
                        // with '-' changed to '/'. Both revenue figures add the mobile and cash
                        // corrections, accumulated for REVENUE_AMOUNT and current for
                        // CURREVENUE_AMOUNT. The expense is summed over the project's shops for
                        // that month. SETTLEMENT_STATE is 0 with no approval, 1 when any match has
                        // state 9000, and 2 otherwise.
                        var m = new ProjectAccountModel
                        {
                            BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt(),
                            BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString(),
                            REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt(),
                            COMPACT_NAME = dr["COMPACT_NAME"].ToString(),
                            MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(),
                            MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                            SPREGIONTYPE_ID = dr["SPREGIONTYPE_ID"].ToString(),
                            SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                            SERVERPART_ID = dr["SERVERPART_ID"].ToString(),
                            SERVERPART_NAME = dr["SERVERPART_NAME"].ToString(),
                            SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString(),
                            SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString(),
                            STARTDATE = Common.TranslateDateTime(dr["STARTDATE"].ToString()),
                            ENDDATE = dr["DATA_TYPE"].ToString() == "2" ? Common.TranslateDateTime(dr["ENDDATE"].ToString()) : CommonHelper.GetLastDayOfMonth(dr["STATISTICS_MONTH"].ToString(), true).Replace("-", "/"),
                            PROJECT_STARTDATE = dr["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                            PROJECT_ENDDATE = dr["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                            REVENUE_AMOUNT = (dr["ACCREVENUE_AMOUNT"].TryParseToDecimal() + dr["ACCMOBILEPAY_CORRECT"].TryParseToDecimal() + dr["ACCCASHPAY_CORRECT"].TryParseToDecimal()),
                            CURREVENUE_AMOUNT = (dr["REVENUE_AMOUNT"].TryParseToDecimal() + dr["MOBILEPAY_CORRECT"].TryParseToDecimal() + dr["CASHPAY_CORRECT"].TryParseToDecimal()),
                            SHOPEXPENSE_AMOUNT = dr["SERVERPARTSHOP_ID"].ToString() == "" ? 0 : shopexpenseTable.Compute("sum(SHOPEXPENSE_AMOUNT)", "SERVERPARTSHOP_ID in (" + dr["SERVERPARTSHOP_ID"] + ") and STATISTICS_MONTH = " + dr["STATISTICS_MONTH"]).TryParseToDecimal(),
                            SETTLEMENT_DATE = Common.TranslateDateTime(dr["STATISTICS_MONTH"].ToString()),
                            SETTLEMENT_STATE = (bizpsplitmonthTable.Select(strSql).Length == 0 ? 0 : (bizpsplitmonthTable.Select(strSql + " and BUSINESSAPPROVAL_STATE = 9000").Length != 0 ? 1 : 2)),
                            SETTLEMENT_TYPE = 2,
                            PERIOD_STATE = dr["DATA_TYPE"].ToString() == "2" ? 1 : 0
                        };
                        // The first matching split approval supplies the approval fields, as in
                        // the period branch.
                        var m1 = bizpsplitmonthTable.Select(strSql).Length > 0 ? bizpsplitmonthTable.Select(strSql)[0] : null;
                        if (m1 != null)
                        {
                            m.BUSINESSAPPROVAL_ID = m1["BUSINESSAPPROVAL_ID"].TryParseToInt();
                            m.APPLY_PROCCESS = (m1["BUSINESSAPPROVAL_STATE"].ToString() == "1000");
                            m.APPOVED_IDS = m1["APPOVED_IDS"].ToString();
                            m.APPOVED_NAME = m1["APPOVED_NAME"].ToString();
                            // Once approved, the expense amount is replaced by the sum over the
                            // expense rows tied to this exact project, month and period through
                            // the split table.
                            if (m1["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                            {
                                m.PEND_STATE = 1;
                                m.SHOPEXPENSE_AMOUNT = shopexpenseTable.Compute("sum(SHOPEXPENSE_AMOUNT)", strSql).TryParseToDecimal();
                            }
                            else if (("," + m1["APPOVED_IDS"] + ",").Contains("," + UserId + ","))
                                m.PEND_STATE = 0;
                            else
                                m.PEND_STATE = -1;
                        }
                        else
                        {
                            m.APPLY_PROCCESS = false;
                            m.SETTLEMENT_STATE = 0;
                            // Same approver rule as the period branch, but against the
                            // operation-type-12 route.
                            if (UserPattern != 2000)//管理系统按超级用户计算
                            {
                                var approvalrouteModel = approvalrouteList.Find(o => o.OPERATION_TYPE == 12);
                                if (("," + approvalrouteModel?.APPROVALSTAFF_ID + ",").Contains("," + UserId + ","))
                                    m.PEND_STATE = 0;
                                else
                                    m.PEND_STATE = -1;
                            }
                            else m.PEND_STATE = -1;
                        }
                        // For a month that does not close the period, this runs from the group's
                        // earliest STARTDATE to the month's last day.
                        m.NATUREDAY = (DateTime.Parse(m.ENDDATE) - DateTime.Parse(m.STARTDATE)).Days + 1;

                        // Period labelling below follows the same rules as for period-settlement
                        // entries.
                        if (dr["SHOPROYALTY_ID"].ToString() != "")
                        {
                            m.SHOPROYALTY_ID = dr["SHOPROYALTY_ID"].TryParseToInt();
                        }
                        if (m.SHOPROYALTY_ID.HasValue)
                        {
                            switch (m.SHOPROYALTY_ID)
                            {
                                case 0:
                                    m.CURRENT_PERIOD = "装修期";
                                    break;
                                case -1:
                                    m.CURRENT_PERIOD = "项目开始前";
                                    break;
                                case -2:
                                    m.CURRENT_PERIOD = "项目结束后";
                                    break;
                                default:
                                    int iNo = 1;
                                    foreach (DataRow i in shoproyaltyRentaccountTable.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"], "STARTDATE"))
                                    {
                                        if (i["SHOPROYALTY_ID"].TryParseToInt() == m.SHOPROYALTY_ID)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            iNo++;
                                        }
                                    }
                                    m.CURRENT_PERIOD = string.Format("第{0}期", iNo);
                                    break;
                            }
                        }

                        // Optional fields are copied only when present, as in the period branch.
                        if (dr["BUSINESS_TYPE"].ToString() != "")
                        {
                            m.BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToShort();
                        }
                        if (dr["SETTLEMENT_MODES"].ToString() != "")
                        {
                            m.SETTLEMENT_MODES = dr["SETTLEMENT_MODES"].TryParseToInt();
                        }
                        if (dr["CLOSED_DATE"].ToString() != "")
                        {
                            m.CLOSED_DATE = Common.TranslateDateTime(dr["CLOSED_DATE"].ToString());
                        }
                        if (dr["SWITCH_DATE"].ToString() != "")
                        {
                            m.SWITCH_DATE = Common.TranslateDateTime(dr["SWITCH_DATE"].ToString());
                        }
                        if (dr["SWITCH_MODES"].ToString() != "")
                        {
                            m.SWITCH_MODES = dr["SWITCH_MODES"].TryParseToInt();
                        }
                        mList.Add(m);

                        // The unmatched shops are trimmed here too, covering DATA_TYPE 1 rows and
                        // the SettlementType 2 case, where the period loop does not run.
                        if (serverpartShopList != null && serverpartShopList.Rows.Count > 0 && dr["SERVERPARTSHOP_ID"].ToString() != "")
                        {
                            strSql = "";
                            foreach (string item in dr["SERVERPARTSHOP_ID"].ToString().Split(new char[] { ',' }))
                                strSql += (strSql == "" ? "" : " or ") + "RELATE_ID like '%," + item + ",%'";
                            foreach (DataRow d in serverpartShopList.Select(strSql))
                                serverpartShopList.Rows.Remove(d);
                        }
                    }
                }

                // A single state keeps only that state. A two-state combination, tested with
                // Contains, keeps those two states. Any other value, including all three states or
                // an empty string, leaves the list unfiltered; for example "0,2" keeps states 0
                // and 2.
                if (SettlementState == "0" || SettlementState == "1" || SettlementState == "2")
                {
                    mList = mList.Where(o => o.SETTLEMENT_STATE == SettlementState.TryParseToInt()).ToList();
                }
                else if (SettlementState.Contains("0") && SettlementState.Contains("1") && !SettlementState.Contains("2"))
                {
                    mList = mList.Where(o => o.SETTLEMENT_STATE == 0 || o.SETTLEMENT_STATE == 1).ToList();
                }
                else if (SettlementState.Contains("0") && !SettlementState.Contains("1") && SettlementState.Contains("2"))
                {
                    mList = mList.Where(o => o.SETTLEMENT_STATE == 0 || o.SETTLEMENT_STATE == 2).ToList();
                }
                else if (!SettlementState.Contains("0") && SettlementState.Contains("1") && SettlementState.Contains("2"))
                {
                    mList = mList.Where(o => o.SETTLEMENT_STATE == 1 || o.SETTLEMENT_STATE == 2).ToList();
                }
            }

            // Each OrderByDescending call re-sorts the whole sequence, and LINQ sorting is stable.
            // The last key applied, SETTLEMENT_STATE, becomes the primary key, with
            // SETTLEMENT_DATE and then SETTLEMENT_TYPE as descending tie-breaks. Entries pending
            // on this user (PEND_STATE 0) come first and the rest follow in the same order.
            if (ToDoFirst)
            {
                List<ProjectAccountModel> mList1 = mList.FindAll(o => o.PEND_STATE == 0).OrderByDescending(o => o.SETTLEMENT_TYPE)
                    .OrderByDescending(o => o.SETTLEMENT_DATE).OrderByDescending(o => o.SETTLEMENT_STATE).ToList();
                // When no entry is pending on this user, the final OrderBy makes PEND_STATE the
                // primary ascending key, so -1 entries precede 1 entries.
                if (mList1.Count > 0)
                    mList = mList1.Concat(mList.FindAll(o => o.PEND_STATE != 0)
                        .OrderByDescending(o => o.SETTLEMENT_TYPE)
                        .OrderByDescending(o => o.SETTLEMENT_DATE).OrderByDescending(o => o.SETTLEMENT_STATE)).ToList();
                else
                    mList = mList.OrderByDescending(o => o.SETTLEMENT_TYPE).OrderByDescending(o => o.SETTLEMENT_DATE)
                        .OrderByDescending(o => o.SETTLEMENT_STATE).OrderBy(o => o.PEND_STATE).ToList();
            }

            // Unmatched shops are appended after the state filter and the to-do ordering, so
            // neither applies to them, and they count toward TotalCount.
            if (serverpartShopList != null && serverpartShopList.Rows.Count > 0)
            {
                // Sorted by area type and service area only, since these rows have no project name
                // or dates.
                foreach (DataRow dr in serverpartShopList.Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"))
                {
                    // Shop entries have no project id. The name joins the service-area name and
                    // the short name, and the type is the requested SettlementType, or 2 when none
                    // was given.
                    var m = new ProjectAccountModel
                    {
                        BUSINESSPROJECT_NAME = dr["SERVERPART_NAME"] + "" + dr["SHOPSHORTNAME"],
                        MERCHANTS_NAME = dr["SELLER_NAME"].ToString(),
                        SPREGIONTYPE_ID = dr["SPREGIONTYPE_ID"].ToString(),
                        SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                        SERVERPART_ID = dr["SERVERPART_ID"].ToString(),
                        SERVERPART_NAME = dr["SERVERPART_NAME"].ToString(),
                        SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString(),
                        SERVERPARTSHOP_NAME = dr["SHOPSHORTNAME"].ToString(),
                        SETTLEMENT_STATE = 0,
                        SETTLEMENT_TYPE = SettlementType == null ? 2 : SettlementType.Value
                    };
                    mList.Add(m);
                }
            }

            //4.获取分页列表
            TotalCount = mList.Count;
            // Pages are 1-based. With 45 entries and a page size of 20, page 3 starts at 40 and
            // takes the remaining 5, while page 4 starts at 60 > 45 and returns an empty list.
            // With 40 entries, page 3 starts exactly at the end and returns zero items.
            if (PageIndex != null && PageSize != null)
            {
                if ((PageIndex - 1) * PageSize > mList.Count)
                {
                    return new List<ProjectAccountModel>();
                }
                else if (PageIndex * PageSize > mList.Count)
                {
                    mList = mList.GetRange((PageIndex.Value - 1) * PageSize.Value, mList.Count - (PageIndex.Value - 1) * PageSize.Value);
                }
                else
                {
                    mList = mList.GetRange((PageIndex.Value - 1) * PageSize.Value, PageSize.Value);
                }
            }

            // When PageIndex or PageSize is null, the whole list is returned; TotalCount holds the
            // full count either way.
            return mList;
        }
    }
}
