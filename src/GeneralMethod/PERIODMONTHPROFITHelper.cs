/*
 * Reads, writes and aggregates monthly per-project profit records in
 * PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT, with every database call running through the caller's
 * Transaction. The list query builds a SQL WHERE clause from a search model, loads the matching
 * rows, then filters by keyword, sorts and pages them in memory before mapping each row through
 * BindDataRowToModel. SolidProfitAnalysis reads several source tables for one month and computes
 * one record per project and royalty period. It writes each record through
 * SynchroPERIODMONTHPROFIT, which picks update or insert by id, then writes the project's last
 * record a second time with a profit spread and mean. GetPeriodMonthlyList reads the current and
 * previous month back and builds a SPREGIONTYPE, SERVERPART, project-or-shop tree of
 * month-over-month figures. The private helpers cut id lists down to numeric items and escape text
 * for DataView filter expressions.
 */
using AlsaRen.Common.Model;
using HighService = SuperMap.RealEstate.HighWay.Storage;
using ContractService = SuperMap.RealEstate.Contract.Storage;
using PlatFormService = SuperMap.RealEstate.PlatForm.Dashboard;
using CoopService = SuperMap.RealEstate.Coop.Merchant;
using HZQR.Common;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using System.Diagnostics.Contracts;

namespace AlsaRen.Common.GeneralMethod
{
    public class PERIODMONTHPROFITHelper
    {
        /// <summary>
        /// Overload for callers that do not need the unpaged row count; it forwards to the ref
        /// overload and discards the count.
        /// </summary>
        public static List<PERIODMONTHPROFITModel> GetPERIODMONTHPROFITList(Transaction transaction, SearchModel<PERIODMONTHPROFITModel> searchModel)
        {
            // Receives the count only because the ref parameter needs a variable; the value is
            // dropped.
            int TotalCount = 0;
            return GetPERIODMONTHPROFITList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取全部信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <returns></returns>
        public static List<PERIODMONTHPROFITModel> GetPERIODMONTHPROFITList(Transaction transaction, ref int TotalCount, SearchModel<PERIODMONTHPROFITModel> searchModel)
        {
            // Stays empty and is returned as-is when no row matches or the requested page is past
            // the end.
            List<PERIODMONTHPROFITModel> PERIODMONTHPROFITList = new List<PERIODMONTHPROFITModel>();

            // SQL_WHERE holds the database-side conditions and SQL_KeySearch holds the in-memory
            // DataView filter; the two are built separately and applied at different stages.
            string SQL_WHERE = "";
            string SQL_KeySearch = "";
            if (searchModel.SearchParameter != null)
            {
                // The parameter names passed here are the same range and list parameters that the
                // blocks below turn into conditions by hand.
                SQL_WHERE = OperationDataHelper<PERIODMONTHPROFITModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End", "BUSINESSPROJECT_IDS", "SERVERPART_IDS", "BUSINESS_STATES", "SHOPROYALTY_IDS", "SETTLEMENT_MODESS", "BUSINESS_TYPES", "WARNING_TYPES");
                // The WHERE keyword is added only when GetWhereSQL returned something, so every
                // later block can test for an empty string to choose between " WHERE " and " AND
                // ".
                if (SQL_WHERE != "")
                {
                    SQL_WHERE = " WHERE " + SQL_WHERE;
                }
                // Months are stored as six-digit numbers, so the start date is parsed and
                // formatted yyyyMM before the numeric comparison; for example, any day in month 3
                // of year Y becomes Y followed by 03. A non-empty text that DateTime.Parse cannot
                // read throws.
                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + System.DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                // Same yyyyMM conversion as the start bound; the end bound is inclusive, so every
                // record of that month is kept.
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + System.DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
                // Project ids go through GetInString on the comma-split list, unlike the other id
                // lists below, which go through GetSafeNumberList.
                if (searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", searchModel.SearchParameter.BUSINESSPROJECT_IDS.Split(',').ToList());
                }
                // GetSafeNumberList keeps only the comma-separated items that parse as numbers, so
                // "5, 8,x" becomes "SERVERPART_ID IN (5,8)".
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                // Same numeric-list condition on BUSINESS_STATE; each list filter is ANDed with
                // the others.
                if (searchModel.SearchParameter.BUSINESS_STATES.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "BUSINESS_STATE IN (" + GetSafeNumberList(searchModel.SearchParameter.BUSINESS_STATES) + ")";
                }
                // Same numeric-list condition on SHOPROYALTY_ID.
                if (searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "SHOPROYALTY_ID IN (" + GetSafeNumberList(searchModel.SearchParameter.SHOPROYALTY_IDS) + ")";
                }
                // The search property is SETTLEMENT_MODESS with a doubled S, while the column it
                // filters is SETTLEMENT_MODES.
                if (searchModel.SearchParameter.SETTLEMENT_MODESS.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "SETTLEMENT_MODES IN (" + GetSafeNumberList(searchModel.SearchParameter.SETTLEMENT_MODESS) + ")";
                }
                // Same numeric-list condition on BUSINESS_TYPE.
                if (searchModel.SearchParameter.BUSINESS_TYPES.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "BUSINESS_TYPE IN (" + GetSafeNumberList(searchModel.SearchParameter.BUSINESS_TYPES) + ")";
                }
                // Same numeric-list condition on WARNING_TYPE.
                if (searchModel.SearchParameter.WARNING_TYPES.TryParseToString() != "")
                {
                    SQL_WHERE += (SQL_WHERE == "" ? " WHERE " : " AND ") + "WARNING_TYPE IN (" + GetSafeNumberList(searchModel.SearchParameter.WARNING_TYPES) + ")";
                }
            }
            // Loads every row that matches the WHERE clause; the CATERINGGROSSMARGIN object serves
            // here only to run SQL in the transaction. Paging happens in memory later, so the full
            // match set is read each time.
            DataTable dt = new PlatFormService.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT" + SQL_WHERE);

            // Key is a comma-separated list of column names and Value is a single search text;
            // each column gets its own LIKE and the terms are ORed. For example, Key "A,B" with
            // Value "x" gives "[A] like '%x%' or [B] like '%x%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    // Column names are bracket-quoted and the value's wildcard and quote
                    // characters are escaped, so the text is matched literally inside the
                    // surrounding % wildcards.
                    SQL_KeySearch += (SQL_KeySearch == "" ? "" : " or ") + QuoteFilterColumn(key) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            // The keyword filter is applied to the DataView, not to the SQL, so it only narrows
            // rows already loaded.
            if (SQL_KeySearch != "")
            {
                dt.DefaultView.RowFilter = SQL_KeySearch;
            }
            // SortStr goes straight to the DataView, so it must use the DataView sort syntax
            // ("COL1 DESC,COL2") and name columns of the table.
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered and sorted rows, so the count on the next line
            // reflects the keyword filter.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so callers get the full number of matches for
            // their pager.
            TotalCount = dt.Rows.Count;

            // The page slice is cut from the already filtered and sorted table, so page boundaries
            // follow SortStr.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            // Each row becomes a new model; the list keeps the table's row order.
            foreach (DataRow drPERIODMONTHPROFIT in dt.Rows)
            {
                PERIODMONTHPROFITModel periodmonthprofitModel = new PERIODMONTHPROFITModel();
                BindDataRowToModel(drPERIODMONTHPROFIT, periodmonthprofitModel);
                PERIODMONTHPROFITList.Add(periodmonthprofitModel);
            }
            return PERIODMONTHPROFITList;
        }

        /// <summary>
        /// Copies one T_PERIODMONTHPROFIT row into an existing model. Every column is read by name,
        /// so a row missing any of these columns makes the indexer throw. Numeric and date columns
        /// are set only when their text is non-empty, which leaves the model's prior value
        /// (normally the default) for database NULLs. Text columns are always assigned, and a NULL
        /// becomes "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drPERIODMONTHPROFIT, PERIODMONTHPROFITModel periodmonthprofitModel)
        {
            if (drPERIODMONTHPROFIT["PERIODMONTHPROFIT_ID"].ToString() != "")
            {
                periodmonthprofitModel.PERIODMONTHPROFIT_ID = drPERIODMONTHPROFIT["PERIODMONTHPROFIT_ID"].TryParseToInt();
            }
            // Only this column uses a whitespace check instead of an empty check. The stored month
            // goes through TranslateDateTime, the same routine SolidProfitAnalysis applies to its
            // month argument, so read and written months have the same form.
            if (!string.IsNullOrWhiteSpace(drPERIODMONTHPROFIT["STATISTICS_MONTH"].ToString()))
            {
                periodmonthprofitModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drPERIODMONTHPROFIT["STATISTICS_MONTH"].ToString());
            }
            if (drPERIODMONTHPROFIT["BUSINESSPROJECT_ID"].ToString() != "")
            {
                periodmonthprofitModel.BUSINESSPROJECT_ID = drPERIODMONTHPROFIT["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            periodmonthprofitModel.BUSINESSPROJECT_NAME = drPERIODMONTHPROFIT["BUSINESSPROJECT_NAME"].ToString();
            if (drPERIODMONTHPROFIT["SERVERPART_ID"].ToString() != "")
            {
                periodmonthprofitModel.SERVERPART_ID = drPERIODMONTHPROFIT["SERVERPART_ID"].TryParseToInt();
            }
            periodmonthprofitModel.SERVERPART_NAME = drPERIODMONTHPROFIT["SERVERPART_NAME"].ToString();
            // The shop id stays a string because it can hold a comma-separated list of shop ids;
            // GetPeriodMonthlyList splits it on commas.
            periodmonthprofitModel.SERVERPARTSHOP_ID = drPERIODMONTHPROFIT["SERVERPARTSHOP_ID"].ToString();
            periodmonthprofitModel.SERVERPARTSHOP_NAME = drPERIODMONTHPROFIT["SERVERPARTSHOP_NAME"].ToString();
            if (drPERIODMONTHPROFIT["BUSINESS_STATE"].ToString() != "")
            {
                periodmonthprofitModel.BUSINESS_STATE = drPERIODMONTHPROFIT["BUSINESS_STATE"].TryParseToInt();
            }
            if (drPERIODMONTHPROFIT["BUSINESS_TRADE"].ToString() != "")
            {
                periodmonthprofitModel.BUSINESS_TRADE = drPERIODMONTHPROFIT["BUSINESS_TRADE"].TryParseToInt();
            }
            if (drPERIODMONTHPROFIT["MERCHANTS_ID"].ToString() != "")
            {
                periodmonthprofitModel.MERCHANTS_ID = drPERIODMONTHPROFIT["MERCHANTS_ID"].TryParseToInt();
            }
            periodmonthprofitModel.MERCHANTS_NAME = drPERIODMONTHPROFIT["MERCHANTS_NAME"].ToString();
            if (drPERIODMONTHPROFIT["PROJECT_STARTDATE"].ToString() != "")
            {
                periodmonthprofitModel.PROJECT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPERIODMONTHPROFIT["PROJECT_STARTDATE"].ToString());
            }
            if (drPERIODMONTHPROFIT["PROJECT_ENDDATE"].ToString() != "")
            {
                periodmonthprofitModel.PROJECT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPERIODMONTHPROFIT["PROJECT_ENDDATE"].ToString());
            }
            if (drPERIODMONTHPROFIT["GUARANTEE_PRICE"].ToString() != "")
            {
                periodmonthprofitModel.GUARANTEE_PRICE = drPERIODMONTHPROFIT["GUARANTEE_PRICE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["SHOPROYALTY_ID"].ToString() != "")
            {
                periodmonthprofitModel.SHOPROYALTY_ID = drPERIODMONTHPROFIT["SHOPROYALTY_ID"].TryParseToInt();
            }
            periodmonthprofitModel.BUSINESS_PERIOD = drPERIODMONTHPROFIT["BUSINESS_PERIOD"].ToString();
            if (drPERIODMONTHPROFIT["PERIOD_INDEX"].ToString() != "")
            {
                // PERIOD_INDEX, DEPRECIATION_YEAR and WARNING_TYPE are read as short, matching
                // their model types; the other counters are int or double.
                periodmonthprofitModel.PERIOD_INDEX = drPERIODMONTHPROFIT["PERIOD_INDEX"].TryParseToShort();
            }
            if (drPERIODMONTHPROFIT["STARTDATE"].ToString() != "")
            {
                periodmonthprofitModel.STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPERIODMONTHPROFIT["STARTDATE"].ToString());
            }
            if (drPERIODMONTHPROFIT["ENDDATE"].ToString() != "")
            {
                periodmonthprofitModel.ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPERIODMONTHPROFIT["ENDDATE"].ToString());
            }
            if (drPERIODMONTHPROFIT["SETTLEMENT_MODES"].ToString() != "")
            {
                periodmonthprofitModel.SETTLEMENT_MODES = drPERIODMONTHPROFIT["SETTLEMENT_MODES"].TryParseToInt();
            }
            if (drPERIODMONTHPROFIT["BUSINESS_TYPE"].ToString() != "")
            {
                periodmonthprofitModel.BUSINESS_TYPE = drPERIODMONTHPROFIT["BUSINESS_TYPE"].TryParseToInt();
            }
            if (drPERIODMONTHPROFIT["RENTFEE"].ToString() != "")
            {
                periodmonthprofitModel.RENTFEE = drPERIODMONTHPROFIT["RENTFEE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["MINTURNOVER"].ToString() != "")
            {
                periodmonthprofitModel.MINTURNOVER = drPERIODMONTHPROFIT["MINTURNOVER"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["ACTUAL_RATIO"].ToString() != "")
            {
                periodmonthprofitModel.ACTUAL_RATIO = drPERIODMONTHPROFIT["ACTUAL_RATIO"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["COMMISSION_RATIO"].ToString() != "")
            {
                periodmonthprofitModel.COMMISSION_RATIO = drPERIODMONTHPROFIT["COMMISSION_RATIO"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["REVENUE_AMOUNT"].ToString() != "")
            {
                periodmonthprofitModel.REVENUE_AMOUNT = drPERIODMONTHPROFIT["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["TICKET_COUNT"].ToString() != "")
            {
                periodmonthprofitModel.TICKET_COUNT = drPERIODMONTHPROFIT["TICKET_COUNT"].TryParseToInt();
            }
            if (drPERIODMONTHPROFIT["ROYALTY_PRICE"].ToString() != "")
            {
                periodmonthprofitModel.ROYALTY_PRICE = drPERIODMONTHPROFIT["ROYALTY_PRICE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["ROYALTY_THEORY"].ToString() != "")
            {
                periodmonthprofitModel.ROYALTY_THEORY = drPERIODMONTHPROFIT["ROYALTY_THEORY"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["SUBROYALTY_THEORY"].ToString() != "")
            {
                periodmonthprofitModel.SUBROYALTY_THEORY = drPERIODMONTHPROFIT["SUBROYALTY_THEORY"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["PROFIT_AMOUNT"].ToString() != "")
            {
                periodmonthprofitModel.PROFIT_AMOUNT = drPERIODMONTHPROFIT["PROFIT_AMOUNT"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["PROFIT_SD"].ToString() != "")
            {
                periodmonthprofitModel.PROFIT_SD = drPERIODMONTHPROFIT["PROFIT_SD"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["PROFIT_AVG"].ToString() != "")
            {
                periodmonthprofitModel.PROFIT_AVG = drPERIODMONTHPROFIT["PROFIT_AVG"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["COST_AMOUNT"].ToString() != "")
            {
                periodmonthprofitModel.COST_AMOUNT = drPERIODMONTHPROFIT["COST_AMOUNT"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["COST_RATE"].ToString() != "")
            {
                periodmonthprofitModel.COST_RATE = drPERIODMONTHPROFIT["COST_RATE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["CA_COST"].ToString() != "")
            {
                periodmonthprofitModel.CA_COST = drPERIODMONTHPROFIT["CA_COST"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["LABOURS_COUNT"].ToString() != "")
            {
                // LABOURS_COUNT and MONTH_COUNT are read as doubles, not ints, so fractional
                // values in the table come through.
                periodmonthprofitModel.LABOURS_COUNT = drPERIODMONTHPROFIT["LABOURS_COUNT"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["LABOURS_WAGE"].ToString() != "")
            {
                periodmonthprofitModel.LABOURS_WAGE = drPERIODMONTHPROFIT["LABOURS_WAGE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["DEPRECIATION_EXPENSE"].ToString() != "")
            {
                periodmonthprofitModel.DEPRECIATION_EXPENSE = drPERIODMONTHPROFIT["DEPRECIATION_EXPENSE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["OTHER_EXPENSE"].ToString() != "")
            {
                periodmonthprofitModel.OTHER_EXPENSE = drPERIODMONTHPROFIT["OTHER_EXPENSE"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["DEPRECIATION_YEAR"].ToString() != "")
            {
                periodmonthprofitModel.DEPRECIATION_YEAR = drPERIODMONTHPROFIT["DEPRECIATION_YEAR"].TryParseToShort();
            }
            if (drPERIODMONTHPROFIT["MONTH_COUNT"].ToString() != "")
            {
                periodmonthprofitModel.MONTH_COUNT = drPERIODMONTHPROFIT["MONTH_COUNT"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["GUARANTEERATIO"].ToString() != "")
            {
                periodmonthprofitModel.GUARANTEERATIO = drPERIODMONTHPROFIT["GUARANTEERATIO"].TryParseToDouble();
            }
            if (drPERIODMONTHPROFIT["WARNING_TYPE"].ToString() != "")
            {
                periodmonthprofitModel.WARNING_TYPE = drPERIODMONTHPROFIT["WARNING_TYPE"].TryParseToShort();
            }
            periodmonthprofitModel.WARNING_CONTENT = drPERIODMONTHPROFIT["WARNING_CONTENT"].ToString();
            if (drPERIODMONTHPROFIT["STAFF_ID"].ToString() != "")
            {
                periodmonthprofitModel.STAFF_ID = drPERIODMONTHPROFIT["STAFF_ID"].TryParseToInt();
            }
            periodmonthprofitModel.STAFF_NAME = drPERIODMONTHPROFIT["STAFF_NAME"].ToString();
            if (drPERIODMONTHPROFIT["RECORD_DATE"].ToString() != "")
            {
                // RECORD_DATE uses TryParseToDateTime, not TranslateDateTime like the other date
                // columns.
                periodmonthprofitModel.RECORD_DATE = drPERIODMONTHPROFIT["RECORD_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// 获得数据详情
        /// </summary>
        /// <param name="PERIODMONTHPROFITId"></param>
        /// <returns></returns>
        public static PERIODMONTHPROFITModel GetPERIODMONTHPROFITDetail(Transaction transaction, int PERIODMONTHPROFITId)
        {
            // Returns an empty model, not null, when no row has this id; callers must check
            // PERIODMONTHPROFIT_ID to tell the two apart.
            PERIODMONTHPROFITModel periodmonthprofitModel = new PERIODMONTHPROFITModel();
            // The id is an int, so the concatenated text holds only digits and an optional sign.
            string SQLWhere = "WHERE PERIODMONTHPROFIT_ID = " + PERIODMONTHPROFITId;
            DataTable dt = new PlatFormService.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT " + SQLWhere);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is bound; the id column is expected to be unique.
                BindDataRowToModel(dt.Rows[0], periodmonthprofitModel);
            }
            return periodmonthprofitModel;
        }

        /// <summary>
        /// 同步月经营分析信息
        /// </summary>
        /// <param name="periodmonthprofitModel"></param>
        /// <returns></returns>
        public static bool SynchroPERIODMONTHPROFIT(Transaction transaction, PERIODMONTHPROFITModel periodmonthprofitModel)
        {
            // Stays true on both the update and insert paths; false is returned early only when an
            // update targets a missing row. Database errors from ExecuteNonQuery propagate rather
            // than turning into false.
            bool result = true;
            string strSQL;
            // Lists the search-only model properties (range bounds and id lists) that
            // GetTableExcuteSQL receives with the model; the names match the ones the list query
            // handles by hand.
            List<string> columnList = new List<string>();
            // Maps a column to the literal SQL text to write for it; each date string is
            // reformatted into the numeric form the table stores, or into the literal NULL when
            // empty.
            Dictionary<string, string> convertColumnDic = new Dictionary<string, string>();
            string tableName = "PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT";
            string IDName = "PERIODMONTHPROFIT_ID";
            string sequenceName = "SEQ_PERIODMONTHPROFIT";
            PlatFormService.Business.CATERINGGROSSMARGIN cateringgrossmarginBIZ = new PlatFormService.Business.CATERINGGROSSMARGIN(transaction);

            columnList.Add("STATISTICS_MONTH_Start");
            columnList.Add("STATISTICS_MONTH_End");
            columnList.Add("BUSINESSPROJECT_IDS");
            columnList.Add("SERVERPART_IDS");
            columnList.Add("BUSINESS_STATES");
            columnList.Add("SHOPROYALTY_IDS");
            columnList.Add("SETTLEMENT_MODESS");
            columnList.Add("BUSINESS_TYPES");
            columnList.Add("WARNING_TYPES");

            // STATISTICS_MONTH is written as yyyyMM, the same form the list query compares
            // against.
            if (!string.IsNullOrWhiteSpace(periodmonthprofitModel.STATISTICS_MONTH))
            {
                convertColumnDic.Add("STATISTICS_MONTH", DateTime.Parse(periodmonthprofitModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                convertColumnDic.Add("STATISTICS_MONTH", "NULL");
            }

            // Project and period dates are written as eight-digit yyyyMMdd numbers. An unparsable
            // non-empty date makes DateTime.Parse throw before any SQL runs.
            if (!string.IsNullOrWhiteSpace(periodmonthprofitModel.PROJECT_STARTDATE))
            {
                convertColumnDic.Add("PROJECT_STARTDATE", DateTime.Parse(periodmonthprofitModel.PROJECT_STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                convertColumnDic.Add("PROJECT_STARTDATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(periodmonthprofitModel.PROJECT_ENDDATE))
            {
                convertColumnDic.Add("PROJECT_ENDDATE", DateTime.Parse(periodmonthprofitModel.PROJECT_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                convertColumnDic.Add("PROJECT_ENDDATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(periodmonthprofitModel.STARTDATE))
            {
                convertColumnDic.Add("STARTDATE", DateTime.Parse(periodmonthprofitModel.STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                convertColumnDic.Add("STARTDATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(periodmonthprofitModel.ENDDATE))
            {
                convertColumnDic.Add("ENDDATE", DateTime.Parse(periodmonthprofitModel.ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                convertColumnDic.Add("ENDDATE", "NULL");
            }

            // A set id means update. The row must already exist, because the method reports false
            // instead of inserting under a caller-chosen id.
            if (periodmonthprofitModel.PERIODMONTHPROFIT_ID != null)
            {
                string SQLWhere = " WHERE PERIODMONTHPROFIT_ID = " + periodmonthprofitModel.PERIODMONTHPROFIT_ID.ToString();

                if (cateringgrossmarginBIZ.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT" + SQLWhere).Rows.Count > 0)
                {
                    // Flag 1 together with the id WHERE clause builds the update statement.
                    strSQL = OperationDataHelper<PERIODMONTHPROFITModel>.GetTableExcuteSQL(periodmonthprofitModel, 1, tableName, IDName, sequenceName, convertColumnDic, columnList, SQLWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Insert path: the next value of the sequence is read through DUAL before the
                // statement is built, so the new id is known in advance.
                DataTable idDt = cateringgrossmarginBIZ.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL");
                // The new id is written back into the caller's model. SolidProfitAnalysis relies
                // on this: when it writes the same model a second time, that call takes the update
                // path instead of inserting a duplicate.
                periodmonthprofitModel.PERIODMONTHPROFIT_ID = idDt.Rows[0][0].TryParseToInt();

                // Flag 0 without a WHERE clause builds the insert statement, which includes the id
                // assigned above.
                strSQL = OperationDataHelper<PERIODMONTHPROFITModel>.GetTableExcuteSQL(periodmonthprofitModel, 0, tableName, IDName, sequenceName, convertColumnDic, columnList);
            }
            // Runs inside the caller's transaction; committing or rolling back is left to the
            // caller.
            cateringgrossmarginBIZ.ExecuteNonQuery(strSQL);
            return result;
        }

        /// <summary>
        /// 删除月经营分析信息
        /// </summary>
        /// <param name="PERIODMONTHPROFITId"></param>
        /// <returns></returns>
        public static bool DeletePERIODMONTHPROFIT(Transaction transaction, int? PERIODMONTHPROFITId)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// 月经营分析处理
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="ProjectId"></param>
        /// <param name="StatisticsMonth">YYYYMM</param>
        public static void SolidProfitAnalysis(Transaction transaction,int? UserId, string ProjectId, string StatisticsMonth)
        {
            // Reused for several different DataTable.Select filters throughout the project loop.
            string selectString;
            USERModel userModel = null;
            // The month is reduced to its numeric parts because it is pasted directly into several
            // SQL texts below; it is expected as YYYYMM.
            StatisticsMonth = GetSafeNumberList(StatisticsMonth);

            // With no user id, STAFF_ID and STAFF_NAME on the written records stay null.
            if (UserId != null)
            {
                userModel = USERHelper.GetUSERDetail(transaction,UserId.Value);
            }
            // The service areas that receive records are limited by a fixed PROVINCE_CODE filter;
            // their ids are joined into the IN list of the revenue query.
            DataTable areaDT = new HighService.Business.SERVERPART(transaction).FillDataTable("WHERE PROVINCE_CODE = 3544");
            string areaIdStr = areaDT.JoinStrFromDataTable("SERVERPART_ID");
            // Shops are limited by a SERVERPART_CODE prefix; project shop ids are looked up in
            // this table to find each project's service area, states, names and brand.
            DataTable serverpartshopDT = new HighService.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE SERVERPART_CODE LIKE '34%'");

            // Only valid projects that are linked to shops are considered; a project whose shops
            // are all outside serverpartshopDT is skipped in the loop.
            string languageExpression = @"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT 
                WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";

            DataTable businessprojectDT = new PlatFormService.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(languageExpression);

            // Brands supply BUSINESS_TRADE (from BRAND_INDUSTRY) and the commission ratio text.
            languageExpression = @"SELECT * FROM COOP_MERCHANT.T_BRAND WHERE PROVINCE_CODE = 340000";

            DataTable brandDT = new CoopService.Business.BRAND(transaction).ExecuteDataTable(languageExpression);

            // One row per project and royalty period for the month, taken from T_BIZPSPLITMONTH.
            // The left join adds rent and minimum turnover from T_SHOPROYALTY when a contract row
            // exists, and NVL prefers the contract's guarantee ratio, falling back to the
            // month-split ratio. Only rows with SHOPROYALTY_ID above 0, state 1 and ACCOUNT_TYPE
            // 1000 are kept.
            languageExpression = string.Format(@"SELECT 
                    B.BUSINESSPROJECT_ID,B.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    NVL(A.GUARANTEERATIO,B.GUARANTEERATIO) AS GUARANTEERATIO,
                    B.STARTDATE,B.ENDDATE,B.NATUREDAY,B.SERVERPARTSHOP_ID,B.REVENUE_AMOUNT,
                    B.ROYALTY_PRICE,B.ROYALTY_THEORY,B.SUBROYALTY_THEORY,
                    B.ACCREVENUE_AMOUNT,B.ACCROYALTY_PRICE,B.ACCROYALTY_THEORY,B.ACCSUBROYALTY_THEORY 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                LEFT JOIN 
                    CONTRACT_STORAGE.T_SHOPROYALTY A 
                ON 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.SHOPROYALTY_ID = B.SHOPROYALTY_ID 
                WHERE 
                    B.STATISTICS_MONTH = {0} AND B.SHOPROYALTY_ID > 0 AND 
                    B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000", StatisticsMonth);
            DataTable shoproyaltyDT = new ContractService.Business.SHOPROYALTY(transaction).ExecuteDataTable(languageExpression);

            // Monthly revenue and ticket rows for the selected service areas. A revenue row's
            // SERVERPARTSHOP_ID can be a comma list, so both sides are wrapped in commas for the
            // LIKE match: shop 12 matches ",5,12,7," but not ",112,". WM_CONCAT merges the
            // distinct short names of all matched shops.
            languageExpression = string.Format(@"SELECT 
                    A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,
                    A.SERVERPARTSHOP_ID,WM_CONCAT(DISTINCT B.SHOPSHORTNAME) AS SHOPSHORTNAME,
                    A.TICKET_COUNT,B.BUSINESS_TYPE,B.BUSINESSAREA,B.SELLER_ID,B.SELLER_NAME 
                FROM 
                    PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND 
                    A.NATURALREVENUEMONTHLY_STATE = 1 AND A.SERVERPART_ID IN ({0}) AND STATISTICS_MONTH = {1} 
                GROUP BY 
                    A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,A.SERVERPARTSHOP_ID,
                    A.TICKET_COUNT,B.BUSINESS_TYPE,B.BUSINESSAREA,B.SELLER_ID,B.SELLER_NAME", areaIdStr, StatisticsMonth);
            DataTable naturalrevenuemonthlyDT = new HighService.Business.SERVERPART(transaction).ExecuteDataTable(languageExpression);

            // Existing rows for the month provide the warning configuration JSON, the ids to
            // update, and a fallback BUSINESS_TRADE.
            languageExpression = "SELECT * FROM PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT WHERE STATISTICS_MONTH = " + StatisticsMonth;
            DataTable warningDT = new PlatFormService.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(languageExpression);

            // Summed profit per project, service area, shop name and month for the months from the
            // one GetLastMonth gives six back up to, but not including, StatisticsMonth; this
            // history feeds the spread calculation.
            languageExpression = string.Format(@"SELECT 
                    BUSINESSPROJECT_ID,SERVERPART_ID,SERVERPARTSHOP_NAME,
                    STATISTICS_MONTH,SUM(PROFIT_AMOUNT) AS PROFIT_AMOUNT 
                FROM 
                    PLATFORM_DASHBOARD.T_PERIODMONTHPROFIT 
                WHERE 
                    STATISTICS_MONTH >= {0} AND STATISTICS_MONTH < {1} 
                GROUP BY 
                    STATISTICS_MONTH,BUSINESSPROJECT_ID,SERVERPART_ID,SERVERPARTSHOP_NAME", CommonHelper.GetLastMonth(StatisticsMonth, -6), StatisticsMonth);

            DataTable profitDT = new PlatFormService.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(languageExpression);

            // With ProjectId given, only those ids are processed (non-numeric items are dropped);
            // an empty ProjectId gives an empty filter, which selects every project. Projects are
            // taken in PROJECT_ENDDATE then id order, and this order matters because revenue rows
            // are consumed by the first project that claims them.
            foreach (DataRow projectRow in businessprojectDT.Select(string.IsNullOrWhiteSpace(ProjectId) ? "" : "BUSINESSPROJECT_ID in (" + GetSafeNumberList(ProjectId) + ")","PROJECT_ENDDATE,BUSINESSPROJECT_ID"))
            {
                // The project's shop id field may be a comma list and is placed straight into an
                // IN filter.
                selectString = "SERVERPARTSHOP_ID in (" + projectRow["SERVERPARTSHOP_ID"] + ")";
                if (serverpartshopDT.Select(selectString).Length > 0)
                {
                    // The service area comes from the first matching shop. Its SERVERPART_ID must
                    // also appear in areaDT, since element [0] is taken without a length check.
                    DataRow areaRow = areaDT.Select("SERVERPART_ID = " + serverpartshopDT.Select(selectString)[0]["SERVERPART_ID"].ToString())[0];

                    var shopId = projectRow["SERVERPARTSHOP_ID"].ToString();
                    // Takes the first state found among the project's shops in the order 1000,
                    // 2000, 3000, and falls back to 1010. For example, shops in states 3000 and
                    // 2000 give 2000.
                    int businessState = 1010;
                    if (serverpartshopDT.Select(selectString + " and BUSINESS_STATE = 1000").Length > 0)
                    {
                        businessState = 1000;
                    }
                    else if (serverpartshopDT.Select(selectString + " and BUSINESS_STATE = 2000").Length > 0)
                    {
                        businessState = 2000;
                    }
                    else if (serverpartshopDT.Select(selectString + " and BUSINESS_STATE = 3000").Length > 0)
                    {
                        businessState = 3000;
                    }
                    // Short names of all the project's shops, joined into one display name.
                    var shopNames = serverpartshopDT.Select(selectString).CopyToDataTable().JoinStrFromDataTable("SHOPSHORTNAME");

                    int? businessTrade = null;
                    decimal? commissionRatio = null;
                    // Only the first shop with a brand counts; its brand row supplies trade and
                    // commission ratio, and both stay null when no brand matches.
                    if (serverpartshopDT.Select(selectString + " and BUSINESS_BRAND is not null").Length > 0)
                    {
                        DataRow serverpartshopRow = serverpartshopDT.Select(selectString + " and BUSINESS_BRAND is not null")[0];
                        if (brandDT.Select("BRAND_ID = " + serverpartshopRow["BUSINESS_BRAND"].ToString()).Length > 0)
                        {
                            DataRow brandRow = brandDT.Select("BRAND_ID = " + serverpartshopRow["BUSINESS_BRAND"].ToString())[0];

                            businessTrade = brandRow["BRAND_INDUSTRY"].TryParseToInt();
                            // The ratio text is read as a range and its upper bound is kept:
                            // "5%-15%" splits on '-' into "5%" and "15%", and the part before '%'
                            // gives 15. A text with '%' but no '-' makes the [1] index throw.
                            if (brandRow["COMMISSION_RATIO"].ToString().Contains("%"))
                            {
                                commissionRatio = brandRow["COMMISSION_RATIO"].ToString().Split('-')[1].Split('%')[0].TryParseToDecimal();
                            }
                        }
                    }

                    // The warning configuration comes from this project's stored row for the month
                    // if one has content, else from any stored row of the month, else it is empty
                    // and the defaults below apply.
                    string warningStr;
                    if (warningDT.Select("WARNING_CONTENT is not null and BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString()).Length > 0)
                    {
                        warningStr = warningDT.Select("WARNING_CONTENT is not null and BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString())[0]["WARNING_CONTENT"].ToString();
                    }
                    else if (warningDT.Select("WARNING_CONTENT is not null").Length > 0)
                    {
                        warningStr = warningDT.Select("WARNING_CONTENT is not null")[0]["WARNING_CONTENT"].ToString();
                    }
                    else
                    {
                        warningStr = "";
                    }
                    int closeDays;
                    decimal overRatio, minCostAmount, minProfitAmount, profitWarning, closeWaring, royaltyWaring, costRate, laboursCount, laboursWage, depreciationExpense, otherExpense;
                    int depreciationYear;
                    if (!string.IsNullOrWhiteSpace(warningStr))
                    {
                        // The stored JSON holds thresholds and cost parameters under fixed keys;
                        // only the cost parameters (CostRate onward) are used in the calculation
                        // below.
                        JObject jrng = JObject.Parse(warningStr);

                        closeDays = jrng["CloseDays"].TryParseToInt();
                        overRatio = jrng["OverRatio"].TryParseToDecimal();
                        minCostAmount = jrng["MinCostAmount"].TryParseToDecimal();
                        minProfitAmount = jrng["MinProfitAmount"].TryParseToDecimal();
                        profitWarning = jrng["ProfitWarning"].TryParseToDecimal();
                        closeWaring = jrng["CloseWaring"].TryParseToDecimal();
                        royaltyWaring = jrng["RoyaltyWaring"].TryParseToDecimal();
                        costRate = jrng["CostRate"].TryParseToDecimal();
                        laboursCount = jrng["LaboursCount"].TryParseToDecimal();
                        laboursWage = jrng["LaboursWage"].TryParseToDecimal();
                        depreciationExpense = jrng["DepreciationExpense"].TryParseToDecimal();
                        depreciationYear = jrng["DepreciationYear"].TryParseToInt();
                        otherExpense = jrng["OtherExpense"].TryParseToDecimal();
                    }
                    else
                    {
                        // Defaults: cost rate 20 percent of revenue, 4 workers at 6000 each per
                        // month, depreciation 10 and other expense 2 (both multiplied by 10000
                        // later) with depreciation spread over 3 years.
                        costRate = 20;
                        laboursCount = 4;
                        laboursWage = 6000;
                        depreciationExpense = 10;
                        depreciationYear = 3;
                        otherExpense = 2;
                    }

                    // Keeps the last period model written for this project, so the spread and mean
                    // can be added to that record after the loop.
                    PERIODMONTHPROFITModel profitModel = null;

                    // Sum of PROFIT_AMOUNT over the project's periods that had revenue this month;
                    // zero skips the spread step.
                    decimal profitAmount = 0;

                    // Periods are visited in ENDDATE order, which the break on the closed date
                    // below depends on.
                    foreach (DataRow shoproyaltyRow in shoproyaltyDT.Select("BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString(), "ENDDATE"))
                    {
                        bool closeInClude = false;
                        // CLOSED_DATE and the period dates are compared as integers, so they must
                        // be numeric dates in the same form.
                        if (projectRow["CLOSED_DATE"].ToString() != "")
                        {
                            // A project closed before this period started gets no record for it,
                            // and since periods are ordered by end date the loop stops for all
                            // later periods too.
                            if (projectRow["CLOSED_DATE"].TryParseToInt() < shoproyaltyRow["STARTDATE"].TryParseToInt())
                            {
                                break;
                            }
                            else if (projectRow["CLOSED_DATE"].TryParseToInt() > shoproyaltyRow["STARTDATE"].TryParseToInt() && projectRow["CLOSED_DATE"].TryParseToInt() <= shoproyaltyRow["ENDDATE"].TryParseToInt())
                            {
                                closeInClude = true;
                            }
                        }

                        // Matches an existing stored row for this project and royalty period; the
                        // period id is compared as quoted text.
                        selectString = "BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString() + " and SHOPROYALTY_ID = '" + shoproyaltyRow["SHOPROYALTY_ID"].ToString() + "'";

                        // Revenue and royalty figures come from the ACC-prefixed columns, not the
                        // plain ones. MONTH_COUNT starts at 12 and RECORD_DATE is the time of this
                        // run.
                        var periodmonthprofitModel = new PERIODMONTHPROFITModel
                        {
                            STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(StatisticsMonth),
                            BUSINESSPROJECT_ID = projectRow["BUSINESSPROJECT_ID"].TryParseToInt(),
                            BUSINESSPROJECT_NAME = projectRow["BUSINESSPROJECT_NAME"].ToString(),
                            PROJECT_STARTDATE = projectRow["PROJECT_STARTDATE"].ToString().Split(' ')[0],
                            PROJECT_ENDDATE = projectRow["PROJECT_ENDDATE"].ToString().Split(' ')[0],
                            GUARANTEE_PRICE = (double)projectRow["GUARANTEE_PRICE"].TryParseToDecimal(),
                            BUSINESS_TYPE = projectRow["BUSINESS_TYPE"].TryParseToInt(),
                            SETTLEMENT_MODES = projectRow["SETTLEMENT_MODES"].TryParseToInt(1000),
                            MERCHANTS_ID = projectRow["MERCHANTS_ID"].TryParseToInt(),
                            MERCHANTS_NAME = projectRow["MERCHANTS_NAME"].ToString(),
                            SHOPROYALTY_ID = shoproyaltyRow["SHOPROYALTY_ID"].TryParseToInt(),
                            STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(shoproyaltyRow["STARTDATE"].ToString()),
                            ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(closeInClude ? projectRow["CLOSED_DATE"].ToString() : shoproyaltyRow["ENDDATE"].ToString()),
                            SERVERPART_ID = areaRow["SERVERPART_ID"].TryParseToInt(),
                            SERVERPART_NAME = areaRow["SERVERPART_NAME"].ToString(),
                            SERVERPARTSHOP_ID = shopId,
                            SERVERPARTSHOP_NAME = shopNames,
                            BUSINESS_STATE = businessState,
                            BUSINESS_TRADE = businessTrade,
                            COMMISSION_RATIO = (double?)commissionRatio,
                            REVENUE_AMOUNT = (double)shoproyaltyRow["ACCREVENUE_AMOUNT"].TryParseToDecimal(),
                            ROYALTY_PRICE = (double)shoproyaltyRow["ACCROYALTY_PRICE"].TryParseToDecimal(),
                            ROYALTY_THEORY = (double)shoproyaltyRow["ACCROYALTY_THEORY"].TryParseToDecimal(),
                            SUBROYALTY_THEORY = (double)shoproyaltyRow["ACCSUBROYALTY_THEORY"].TryParseToDecimal(),
                            COST_RATE = (double)costRate,
                            LABOURS_COUNT = (double)laboursCount,
                            LABOURS_WAGE = (double)laboursWage,
                            DEPRECIATION_EXPENSE = (double)depreciationExpense,
                            DEPRECIATION_YEAR = (short)depreciationYear,
                            OTHER_EXPENSE = (double)otherExpense,
                            MONTH_COUNT = 12,
                            WARNING_CONTENT = warningStr,
                            STAFF_ID = UserId,
                            STAFF_NAME = userModel?.STAFF_NAME,
                            RECORD_DATE = DateTime.Now,
                        };

                        // Reusing the stored row's id makes SynchroPERIODMONTHPROFIT update that
                        // row, so running the analysis twice for a month does not duplicate
                        // records.
                        if (warningDT.Select(selectString).Length > 0)
                        {
                            var warningRow = warningDT.Select(selectString)[0];

                            periodmonthprofitModel.PERIODMONTHPROFIT_ID = warningRow["PERIODMONTHPROFIT_ID"].TryParseToInt();

                            // A BUSINESS_TRADE entered on the stored row survives only when the
                            // brand lookup found none; a brand value always wins.
                            if (businessTrade == null)
                            {
                                if (warningRow["BUSINESS_TRADE"].ToString() != "")
                                {
                                    periodmonthprofitModel.BUSINESS_TRADE = warningRow["BUSINESS_TRADE"].TryParseToInt();
                                }
                            }
                        }


                        // Type 2000 projects record a rent fee, other types a minimum turnover and
                        // guarantee ratio; both amounts are multiplied by 10000, so 1.5 becomes
                        // 15000.
                        if (projectRow["BUSINESS_TYPE"].ToString() == "2000")
                        {
                            periodmonthprofitModel.RENTFEE = (double)(shoproyaltyRow["RENTFEE"].TryParseToDecimal() * 10000);
                        }
                        else
                        {
                            periodmonthprofitModel.MINTURNOVER = (double)(shoproyaltyRow["MINTURNOVER"].TryParseToDecimal() * 10000);
                            periodmonthprofitModel.GUARANTEERATIO = (double)shoproyaltyRow["GUARANTEERATIO"].TryParseToDecimal();
                        }

                        selectString = "BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString();
                        // Ratio, cost and profit are computed only for periods with positive
                        // revenue; other periods are still written with those fields empty.
                        if (periodmonthprofitModel.REVENUE_AMOUNT > 0)
                        {
                            // Royalty share of revenue in percent, rounded to two places: 30000
                            // royalty on 200000 revenue gives 15.
                            periodmonthprofitModel.ACTUAL_RATIO = Math.Round((periodmonthprofitModel.ROYALTY_THEORY.Value / periodmonthprofitModel.REVENUE_AMOUNT.Value * 100), 2);

                            bool calFlag = false;

                            DateTime startDate = Convert.ToDateTime(periodmonthprofitModel.STARTDATE);
                            DateTime endDate = Convert.ToDateTime(periodmonthprofitModel.ENDDATE);

                            // A period cut by the closed date keeps calFlag false, so its month
                            // count stays 12.
                            if (closeInClude)
                            {
                                endDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(projectRow["CLOSED_DATE"].ToString()));
                            }
                            else if (endDate >= DateTime.Parse(CommonHelper.GetLastDayOfMonth(StatisticsMonth, true)))
                            {
                                endDate = DateTime.Parse(CommonHelper.GetLastDayOfMonth(StatisticsMonth, true));
                                calFlag = true;
                                if (businessState >= 2000)
                                {
                                    endDate = DateTime.Parse(RevenueHelper.GetBusinessStartDate(transaction, "", projectRow["SERVERPARTSHOP_ID"].ToString()).value);
                                }
                            }
                            // Elapsed months are counted only for clamped periods; periods that
                            // end within or before the month use a full 12.
                            var monthCount = calFlag ? startDate.calcMonthCount(endDate) : 12;
                            periodmonthprofitModel.MONTH_COUNT = (double)monthCount;

                            decimal costAmount;
                            // A period id of 0 gets neither the revenue-based cost nor
                            // depreciation and other expense, though labour cost below still
                            // applies.
                            if (shoproyaltyRow["SHOPROYALTY_ID"].ToString() == "0")
                            {
                                costAmount = 0;
                            }
                            else
                            {
                                // Cost is revenue times cost rate, plus depreciation*10000 spread
                                // over depreciationYear years of 12 months, plus other
                                // expense*10000 spread over 12 months, plus labour. With the
                                // defaults, revenue 100000 and 12 months: 20000 + 33333.33 + 20000
                                // + 288000 = 361333.33. A depreciationYear of 0 from the JSON
                                // makes the decimal division throw.
                                costAmount = Math.Round(periodmonthprofitModel.REVENUE_AMOUNT.TryParseToDecimal() * costRate / 100, 2);
                                costAmount = costAmount + Math.Round(depreciationExpense * 10000 / depreciationYear / 12 * monthCount, 2) + Math.Round((otherExpense / 12 * monthCount) * 10000, 2);
                            }
                            // Labour adds workers times wage per counted month; the check just
                            // skips the term when either factor is zero.
                            if (laboursCount * laboursWage != 0)
                            {
                                costAmount = costAmount + laboursCount * laboursWage * monthCount;
                            }
                            periodmonthprofitModel.COST_AMOUNT = (double)costAmount;

                            // Profit is SUBROYALTY_THEORY minus total cost, so it can be negative.
                            var profitAmountCal = periodmonthprofitModel.SUBROYALTY_THEORY.TryParseToDecimal() - costAmount;
                            periodmonthprofitModel.PROFIT_AMOUNT = (double)profitAmountCal;

                            profitAmount = profitAmount + (decimal)periodmonthprofitModel.PROFIT_AMOUNT.Value;
                        }
                        // Ticket count is the sum over revenue rows whose shop list shares any id
                        // with the project's list: row "3,4" and project "4,9" overlap on 4. This
                        // runs even for periods without revenue.
                        if (naturalrevenuemonthlyDT.AsEnumerable().ToList().Exists(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => shopId.Split(',').Contains(s))))
                        {
                            periodmonthprofitModel.TICKET_COUNT = naturalrevenuemonthlyDT.AsEnumerable().ToList().Where(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => shopId.Split(',').Contains(s))).Sum(o => o["TICKET_COUNT"].TryParseToInt());
                            // Matched revenue rows are removed so that later periods and later
                            // projects sharing a shop do not count the same tickets again; only
                            // the first claimant in loop order gets them.
                            foreach (var drnatural in naturalrevenuemonthlyDT.AsEnumerable().ToList().FindAll(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => shopId.Split(',').Contains(s))))
                            {
                                naturalrevenuemonthlyDT.Rows.Remove(naturalrevenuemonthlyDT.Select("NATURALREVENUEMONTHLY_ID = " + drnatural["NATURALREVENUEMONTHLY_ID"].ToString())[0]);
                            }
                        }

                        // Each period is written as soon as it is computed; an insert assigns the
                        // new id to the model.
                        SynchroPERIODMONTHPROFIT(transaction, periodmonthprofitModel);
                        profitModel = periodmonthprofitModel;
                    }
                    if (profitAmount != 0)
                    {
                        // The spread is computed only when the six-month history has non-zero
                        // profit for this project.
                        if (profitDT.Select("BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString() + " and PROFIT_AMOUNT <> 0").Length > 0)
                        {
                            List<decimal> profitAmountList = new List<decimal>();
                            // Each list entry is a month's stored profit total minus the previous
                            // month's, and the first entry is this run's total minus last month's.
                            // For example, 50000 now and 30000 last month gives 20000.
                            profitAmountList.Add(profitAmount - profitDT.Compute("sum(PROFIT_AMOUNT)", "BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString() + " and STATISTICS_MONTH = " + CommonHelper.GetLastMonth(StatisticsMonth, -1)).TryParseToDecimal());

                            // History months after the sixth month back each add their difference
                            // to the month before; that earliest month only serves as the previous
                            // value for the next one.
                            foreach (var dr in profitDT.Select("BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString() + " and STATISTICS_MONTH > " + CommonHelper.GetLastMonth(StatisticsMonth, -6)))
                            {
                                profitAmountList.Add(dr["PROFIT_AMOUNT"].TryParseToDecimal() - profitDT.Compute("sum(PROFIT_AMOUNT)", "BUSINESSPROJECT_ID = " + projectRow["BUSINESSPROJECT_ID"].ToString() + " and STATISTICS_MONTH = " + CommonHelper.GetLastMonth(dr["STATISTICS_MONTH"].ToString(), -1)).TryParseToDecimal());
                            }
                            // Only the spread is taken from CalcStandardDeviation; the mean is
                            // computed directly from the same list, and both are rounded to two
                            // places.
                            CommonHelper.CalcStandardDeviation(profitAmountList, out _, out var sd);
                            profitModel.PROFIT_SD = sd.Round(2);
                            profitModel.PROFIT_AVG = ((double)profitAmountList.Average()).Round(2);
                            // The model now carries the id set by the earlier write, so this
                            // second call updates that record with PROFIT_SD and PROFIT_AVG.
                            SynchroPERIODMONTHPROFIT(transaction, profitModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a three-level tree for one month: SPREGIONTYPE group nodes, SERVERPART nodes, and
        /// project or shop leaves, with every amount total rolled up from the children. Project
        /// amounts are the current month's stored totals minus the previous month's.
        /// </summary>
        public static List<NestingModel<AccountWarningModel>> GetPeriodMonthlyList(Transaction transaction,string StatisticsMonth, string ServerpartId, string ServerpartShopId, string ProjectId, string Business_Type, string SettlementMode, string BusinessState, bool ShowSelf)
        {
            List<NestingModel<AccountWarningModel>> resultV = new List<NestingModel<AccountWarningModel>>();
            // Both months are turned into the same form BindDataRowToModel gives STATISTICS_MONTH,
            // so equality tests against the loaded records line up.
            string curMonth = HZQR.Common.Common.Common.TranslateDateTime(StatisticsMonth);
            string lastMonth = HZQR.Common.Common.Common.TranslateDateTime(CommonHelper.GetLastMonth(StatisticsMonth, -1));
            // Loads both months in one query, with a page size large enough to take every record
            // as a single page.
            List<PERIODMONTHPROFITModel> profitList = GetPERIODMONTHPROFITList(transaction,
                new SearchModel<PERIODMONTHPROFITModel>()
                {
                    SearchParameter = new PERIODMONTHPROFITModel()
                    {
                        STATISTICS_MONTH_Start = lastMonth,
                        STATISTICS_MONTH_End = curMonth,
                        SERVERPART_IDS = ServerpartId,
                        SERVERPARTSHOP_ID = ServerpartShopId,
                        BUSINESSPROJECT_IDS = ProjectId,
                        BUSINESS_TYPES = Business_Type,
                        SETTLEMENT_MODESS = SettlementMode,
                        BUSINESS_STATES = BusinessState,
                    },
                    PageIndex = 1,
                    PageSize = 9999,
                });
            // With ShowSelf the caller's ids decide which service areas appear; otherwise they are
            // the distinct ids that have records in the current month.
            string finalServerpartIds = ShowSelf ? ServerpartId : string.Join(",", profitList.Where(o => o.STATISTICS_MONTH == HZQR.Common.Common.Common.TranslateDateTime(StatisticsMonth)).Select(o => o.SERVERPART_ID).Distinct()) ;
            // Service areas are fetched in region and area order; that order carries into the
            // tree, because grouping keeps first-seen order.
            List<SERVERPARTModel> ServerpartList = ServerpartHelper.GetSERVERPARTList(transaction,
                new SearchModel<SERVERPARTModel>()
                {
                    SearchParameter = new SERVERPARTModel() { SERVERPART_IDS = finalServerpartIds },
                    PageIndex = 1,
                    PageSize = 999,
                    SortStr = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"
                });
            // Groups service areas by region; the inner filter compares null region ids
            // explicitly, and the second GroupBy removes duplicate id-name pairs.
            var serverpartlist = ServerpartList.AsEnumerable().GroupBy(rg => new { rg.SPREGIONTYPE_ID, rg.SPREGIONTYPE_NAME }).Select(m => new
            {
                m.Key.SPREGIONTYPE_ID,
                m.Key.SPREGIONTYPE_NAME,
                ServerpartList = ServerpartList.AsEnumerable().Where(sp => m.Key.SPREGIONTYPE_ID == null ? sp.SPREGIONTYPE_ID == null : sp.SPREGIONTYPE_ID == m.Key.SPREGIONTYPE_ID).Select(sp => new { sp.SERVERPART_ID, sp.SERVERPART_NAME }).GroupBy(n => new { n.SERVERPART_ID, n.SERVERPART_NAME }).Select(n => new { n.Key.SERVERPART_ID, n.Key.SERVERPART_NAME })
            });
            // Revenue rows are loaded only for ShowSelf with a non-empty id list; they add shop
            // leaves for revenue that no project has claimed.
            DataTable revenueDT = null;
            if (ShowSelf && !string.IsNullOrWhiteSpace(finalServerpartIds))
            {
                // Same comma-wrapped shop match as in SolidProfitAnalysis, with SHOPTRADE added
                // for the ticket adjustment below.
                string languageExpression = string.Format(@"SELECT 
                        A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,A.TICKET_COUNT,
                        A.SERVERPARTSHOP_ID,A.SHOPTRADE,WM_CONCAT(DISTINCT B.SHOPSHORTNAME) AS SHOPSHORTNAME,
                        B.BUSINESS_TYPE,B.SELLER_ID,B.SELLER_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND 
                        A.NATURALREVENUEMONTHLY_STATE = 1 AND A.SERVERPART_ID IN ({0}) AND STATISTICS_MONTH = {1} 
                    GROUP BY 
                        A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,A.TICKET_COUNT,
                        A.SERVERPARTSHOP_ID,A.SHOPTRADE,B.BUSINESS_TYPE,B.SELLER_ID,B.SELLER_NAME", GetSafeNumberList(finalServerpartIds), GetSafeNumberList(StatisticsMonth));
                revenueDT = new HighService.Business.SERVERPART(transaction).ExecuteDataTable(languageExpression);
            }
            foreach (var m in serverpartlist)
            {
                NestingModel<AccountWarningModel> areaModel = new NestingModel<AccountWarningModel>()
                {
                    node = new AccountWarningModel()
                    {
                        SPREGIONTYPE_ID = m.SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = m.SPREGIONTYPE_NAME
                        
                    },
                    children = new List<NestingModel<AccountWarningModel>>()
                };
                foreach (var serverpart in m.ServerpartList)
                {
                    NestingModel<AccountWarningModel> serverpartModel = new NestingModel<AccountWarningModel>()
                    {
                        node = new AccountWarningModel()
                        {
                            SPREGIONTYPE_ID = m.SPREGIONTYPE_ID,
                            SPREGIONTYPE_NAME = m.SPREGIONTYPE_NAME,
                            SERVERPART_ID = serverpart.SERVERPART_ID,
                            SERVERPART_NAME = serverpart.SERVERPART_NAME

                        },
                        children = new List<NestingModel<AccountWarningModel>>()
                    };
                    // One leaf per distinct project and shop-name pair in the current month,
                    // ordered by shop name.
                    foreach (var projectIdObj in profitList.FindAll(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && o.STATISTICS_MONTH == curMonth).Select(o => new { o.BUSINESSPROJECT_ID, o.SERVERPARTSHOP_NAME }).Distinct().OrderBy(o => o.SERVERPARTSHOP_NAME).AsEnumerable())
                    {
                        // Descriptive fields come from the first current-month record of the
                        // project; the amount fields are summed over all its records.
                        var temp = profitList.Find(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth);

                        NestingModel<AccountWarningModel> projectModel = new NestingModel<AccountWarningModel>()
                        {
                            node = new AccountWarningModel()
                            {
                                SPREGIONTYPE_ID = m.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = m.SPREGIONTYPE_NAME,
                                SERVERPART_ID = serverpart.SERVERPART_ID,
                                SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                BUSINESSPROJECT_ID = temp.BUSINESSPROJECT_ID,
                                BUSINESSPROJECT_NAME = temp.BUSINESSPROJECT_NAME,
                                SERVERPARTSHOP_ID = temp.SERVERPARTSHOP_ID,
                                SERVERPARTSHOP_NAME = projectIdObj.SERVERPARTSHOP_NAME,
                                MERCHANTS_ID = temp.MERCHANTS_ID,
                                MERCHANTS_NAME = temp.MERCHANTS_NAME,
                                PROJECT_STARTDATE = temp.PROJECT_STARTDATE,
                                PROJECT_ENDDATE = temp.PROJECT_ENDDATE,
                                GUARANTEE_PRICE = (decimal?)temp.GUARANTEE_PRICE,
                                BUSINESS_STATE = temp.BUSINESS_STATE,
                                BUSINESS_TRADE = temp.BUSINESS_TRADE,
                                SETTLEMENT_MODES = temp.SETTLEMENT_MODES,
                                BUSINESS_TYPE = temp.BUSINESS_TYPE,
                                REVENUE_AMOUNT = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.REVENUE_AMOUNT).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.REVENUE_AMOUNT).TryParseToDecimal(),
                                ROYALTY_PRICE = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.ROYALTY_PRICE).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.ROYALTY_PRICE).TryParseToDecimal(),
                                ROYALTY_THEORY = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.ROYALTY_THEORY).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.ROYALTY_THEORY).TryParseToDecimal(),
                                SUBROYALTY_THEORY = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.SUBROYALTY_THEORY).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.SUBROYALTY_THEORY).TryParseToDecimal(),
                                COST_AMOUNT = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.COST_AMOUNT).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.COST_AMOUNT).TryParseToDecimal(),
                                PROFIT_AMOUNT = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.PROFIT_AMOUNT).TryParseToDecimal() - profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == lastMonth).Sum(o => o.PROFIT_AMOUNT).TryParseToDecimal(),
                                TICKET_COUNT = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.TICKET_COUNT).TryParseToInt(),
                                PROFIT_SD = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.PROFIT_SD).TryParseToInt(),
                                PROFIT_AVG = profitList.Where(o => o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID && o.STATISTICS_MONTH == curMonth).Sum(o => o.PROFIT_AVG).TryParseToInt()
                            },
                            children = new List<NestingModel<AccountWarningModel>>()
                        };

                        // Ratio is computed only when both values are non-zero; otherwise it is
                        // left unset.
                        if (projectModel.node.REVENUE_AMOUNT != 0 && projectModel.node.ROYALTY_THEORY != 0)
                        {
                            projectModel.node.ACTUAL_RATIO = Math.Round((projectModel.node.ROYALTY_THEORY / projectModel.node.REVENUE_AMOUNT).Value * 100, 2);
                        }

                        if (projectModel.node.TICKET_COUNT > 0)
                        {
                            // CA_COST is cost per ticket, rounded to two places.
                            projectModel.node.CA_COST = Math.Round(projectModel.node.COST_AMOUNT.GetValueOrDefault() / projectModel.node.TICKET_COUNT.Value, 2);
                        }

                        serverpartModel.children.Add(projectModel);

                        // Revenue rows sharing any shop id with this project are removed so they
                        // do not appear again as separate shop leaves below.
                        if (!string.IsNullOrWhiteSpace(projectModel.node.SERVERPARTSHOP_ID) && revenueDT != null 
                            && revenueDT.AsEnumerable().ToList().Exists(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => projectModel.node.SERVERPARTSHOP_ID.Split(',').Contains(s))))
                        {
                            foreach (var shopDR in revenueDT.AsEnumerable().ToList().FindAll(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => projectModel.node.SERVERPARTSHOP_ID.Split(',').Contains(s))))
                            {
                                revenueDT.Rows.Remove(revenueDT.Select("NATURALREVENUEMONTHLY_ID = " + shopDR["NATURALREVENUEMONTHLY_ID"].ToString())[0]);
                            }

                        }
                    }
                    // Revenue left after the project leaves became one leaf per distinct short
                    // name in this service area.
                    if (revenueDT != null && revenueDT.Select("SERVERPART_ID = " + serverpart.SERVERPART_ID.ToString()).Length > 0)
                    {
                        revenueDT.DefaultView.RowFilter = "SERVERPART_ID = " + serverpart.SERVERPART_ID.ToString();

                        // ToTable with distinct true yields each SHOPSHORTNAME once, so shops
                        // sharing a name merge into one leaf.
                        var numDT = revenueDT.DefaultView.ToTable(true, "SHOPSHORTNAME");

                        foreach (var num in numDT.Select("", "SHOPSHORTNAME"))
                        {
                            // Single quotes in the name are doubled so the name can sit inside a
                            // quoted filter literal.
                            DataTable shopDT = revenueDT.Select("SERVERPART_ID = " + serverpart.SERVERPART_ID.ToString() + " and SHOPSHORTNAME = '" + num[0].ToString().Replace("'", "''") + "'").CopyToDataTable();
                            // Seller, trade and type come from the first row of the name group.
                            DataRow shopDR = shopDT.Rows[0];

                            var shopId = shopDT.JoinStrFromDataTable("SERVERPARTSHOP_ID");
                            var revenueAmount = shopDT.Compute("sum(REVENUE_AMOUNT)", "").TryParseToDecimal();

                            NestingModel<AccountWarningModel> shopModel = new NestingModel<AccountWarningModel>()
                            {
                                node = new AccountWarningModel()
                                {
                                    SPREGIONTYPE_ID = m.SPREGIONTYPE_ID,
                                    SPREGIONTYPE_NAME = m.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = serverpart.SERVERPART_ID,
                                    SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                    SERVERPARTSHOP_NAME = num[0].ToString(),
                                    REVENUE_AMOUNT = revenueAmount,
                                    TICKET_COUNT = shopDT.Compute("sum(TICKET_COUNT)", "").TryParseToInt()
                                },
                                children = new List<NestingModel<AccountWarningModel>>()
                            };
                            if (shopDR["SELLER_ID"].ToString() != "")
                            {
                                shopModel.node.MERCHANTS_ID = shopDR["SELLER_ID"].TryParseToInt();
                            }
                            if (shopDR["SHOPTRADE"].ToString() == "1000" || shopDR["SHOPTRADE"].ToString() == "1040")
                            {
                                //虚拟店铺无效客流
                                shopModel.node.TICKET_COUNT = shopModel.node.TICKET_COUNT / 3;
                            }
                            // Revenue type 1000 becomes leaf type 4000 and counts the whole
                            // revenue as royalty and profit with no cost; every other type becomes
                            // leaf type 1000 with zero royalty and profit.
                            switch (shopDR["BUSINESS_TYPE"].TryParseToInt())
                            {
                                case 1000:
                                    shopModel.node.BUSINESS_TYPE = 4000;
                                    shopModel.node.ROYALTY_PRICE = revenueAmount;
                                    shopModel.node.ROYALTY_THEORY = revenueAmount;
                                    shopModel.node.COST_AMOUNT = 0;
                                    shopModel.node.PROFIT_AMOUNT = revenueAmount;
                                    break;
                                case 2000:
                                default:
                                    shopModel.node.BUSINESS_TYPE = 1000;
                                    shopModel.node.ROYALTY_PRICE = 0;
                                    shopModel.node.ROYALTY_THEORY = 0;
                                    shopModel.node.COST_AMOUNT = 0;
                                    shopModel.node.PROFIT_AMOUNT = 0;
                                    break;
                            }
                            serverpartModel.children.Add(shopModel);
                        }

                    }
                    // A service area with no leaves is left out of its group.
                    if (serverpartModel.children.Count != 0)
                    {
                        // Totals are sums of the leaves; ratio and cost per ticket are recomputed
                        // from these totals, not averaged from the leaves.
                        serverpartModel.node.MINTURNOVER = serverpartModel.children.Sum(o => o.node.MINTURNOVER);
                        serverpartModel.node.REVENUE_AMOUNT = serverpartModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                        serverpartModel.node.ROYALTY_PRICE = serverpartModel.children.Sum(o => o.node.ROYALTY_PRICE);
                        serverpartModel.node.ROYALTY_THEORY = serverpartModel.children.Sum(o => o.node.ROYALTY_THEORY);
                        serverpartModel.node.SUBROYALTY_THEORY = serverpartModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        serverpartModel.node.COST_AMOUNT = serverpartModel.children.Sum(o => o.node.COST_AMOUNT);
                        serverpartModel.node.TICKET_COUNT = serverpartModel.children.Sum(o => o.node.TICKET_COUNT);
                        serverpartModel.node.PROFIT_AMOUNT = serverpartModel.children.Sum(o => o.node.PROFIT_AMOUNT);

                        if (serverpartModel.node.REVENUE_AMOUNT != 0 && serverpartModel.node.ROYALTY_THEORY != 0)
                        {
                            serverpartModel.node.ACTUAL_RATIO = Math.Round((serverpartModel.node.ROYALTY_THEORY / serverpartModel.node.REVENUE_AMOUNT).Value * 100, 2);
                        }

                        if (serverpartModel.node.TICKET_COUNT > 0)
                        {
                            serverpartModel.node.CA_COST = Math.Round(serverpartModel.node.COST_AMOUNT.GetValueOrDefault() / serverpartModel.node.TICKET_COUNT.Value, 2);
                        }


                        areaModel.children.Add(serverpartModel);
                    }
                }
                // A group with no service area nodes is left out of the result.
                if (areaModel.children.Count > 0)
                {
                    // Group totals roll up from the service area nodes the same way.
                    areaModel.node.MINTURNOVER = areaModel.children.Sum(o => o.node.MINTURNOVER);
                    areaModel.node.REVENUE_AMOUNT = areaModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                    areaModel.node.ROYALTY_PRICE = areaModel.children.Sum(o => o.node.ROYALTY_PRICE);
                    areaModel.node.ROYALTY_THEORY = areaModel.children.Sum(o => o.node.ROYALTY_THEORY);
                    areaModel.node.SUBROYALTY_THEORY = areaModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                    areaModel.node.COST_AMOUNT = areaModel.children.Sum(o => o.node.COST_AMOUNT);
                    areaModel.node.TICKET_COUNT = areaModel.children.Sum(o => o.node.TICKET_COUNT);
                    areaModel.node.PROFIT_AMOUNT = areaModel.children.Sum(o => o.node.PROFIT_AMOUNT);

                    if (areaModel.node.REVENUE_AMOUNT != 0 && areaModel.node.ROYALTY_THEORY != 0)
                    {
                        areaModel.node.ACTUAL_RATIO = Math.Round((areaModel.node.ROYALTY_THEORY / areaModel.node.REVENUE_AMOUNT).Value * 100, 2);
                    }

                    if (areaModel.node.TICKET_COUNT > 0)
                    {
                        areaModel.node.CA_COST = Math.Round(areaModel.node.COST_AMOUNT.GetValueOrDefault() / areaModel.node.TICKET_COUNT.Value, 2);
                    }

                    resultV.Add(areaModel);
                }
            }
            return resultV;
        }

        /// <summary>
        /// 过滤逗号分隔的数值列表，仅保留数字项
        /// </summary>
        /// <param name="numberList"></param>
        /// <returns></returns>
        private static string GetSafeNumberList(string numberList)
        {
            // Null or whitespace input is returned unchanged, so callers see null or blank rather
            // than an empty list.
            if (string.IsNullOrWhiteSpace(numberList))
            {
                return numberList;
            }
            // Items are trimmed and kept only if decimal.TryParse accepts them: "12, 7,abc,3.5"
            // becomes "12,7,3.5". If no item passes, the result is an empty string.
            return string.Join(",", numberList.Split(',').Select(s => s.Trim()).Where(s => decimal.TryParse(s, out _)));
        }

        private static string QuoteFilterColumn(string columnName)
        {
            // Wraps a column name in brackets for a DataView filter, escaping backslash and ']'
            // with a backslash; "A]B" becomes "[A\]B]". A null name becomes "[]".
            return "[" + (columnName ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string EscapeFilterLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Wraps the DataView LIKE wildcards '*' and '%' and the bracket characters in brackets
            // so they match literally, and doubles single quotes: "5%'s" becomes "5[%]''s". Null
            // or empty is returned unchanged.
            return string.Concat(value.Select(c => c == '*' || c == '%' || c == '[' || c == ']' ? "[" + c + "]" : (c == '\'' ? "''" : c.ToString())));
        }
    }
}
