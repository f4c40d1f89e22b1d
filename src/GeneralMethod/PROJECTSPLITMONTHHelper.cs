/*
 * Reads, saves and soft-deletes monthly project split rows in
 * PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH, and builds summary rows by joining them with server part
 * and business project tables. The list query filters in SQL, then applies the keyword filter,
 * sorting and paging in memory through a DataTable view, and binds each row with
 * BindDataRowToModel. StorageMonthProjectAccount flattens a nested revenue recognition tree and
 * loads the rows already stored for its latest month through that list query. It copies each node
 * of that month onto a matching stored model or a new one with BindRecognitionToMonthModel, then
 * saves it through SynchroPROJECTSPLITMONTH, which updates by id or inserts with the next sequence
 * value. Every database call runs on the Transaction passed in by the caller, and months are
 * written as yyyyMM numbers and other dates as yyyyMMdd.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method takes the caller's Transaction, so commit and rollback
    /// stay with the caller.
    /// </summary>
    public class PROJECTSPLITMONTHHelper
    {
        /// <summary>
        /// Convenience overload for callers that do not need the total: it passes a throwaway
        /// counter to the full overload and returns the same page of models.
        /// </summary>
        public static List<PROJECTSPLITMONTHModel> GetPROJECTSPLITMONTHList(Transaction transaction, SearchModel<PROJECTSPLITMONTHModel> searchModel)
        {
            int TotalCount = 0;
            return GetPROJECTSPLITMONTHList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// Builds the result in three stages. SQL conditions come from the search parameter,
        /// keyword matching is a DataView RowFilter, and sorting and paging run in memory.
        /// TotalCount receives the row count after the keyword filter but before paging, so a pager
        /// can show the full match count while the list holds only one page.
        /// </summary>
        public static List<PROJECTSPLITMONTHModel> GetPROJECTSPLITMONTHList(Transaction transaction, ref int TotalCount, SearchModel<PROJECTSPLITMONTHModel> searchModel)
        {
            List<PROJECTSPLITMONTHModel> model = new List<PROJECTSPLITMONTHModel>();
            string strWhere = "";
            string strWhere1 = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL builds conditions from the other model properties; the listed names
                // are range and id-list fields that are not table columns and are turned into SQL
                // by hand below.
                strWhere = OperationDataHelper<PROJECTSPLITMONTHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End",
                    "SHOPROYALTY_IDS","REGISTERCOMPACT_IDS","BUSINESSPROJECT_IDS","MERCHANTS_IDS","SERVERPART_IDS"});
                // WHERE is added only when conditions exist, so each later clause can test for an
                // empty string to choose between WHERE and AND.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // The start value is parsed as a date and reduced to a yyyyMM number, so the
                    // compare is numeric on year*100+month; a month ending in 03 sorts between 02
                    // and 04 of the same year. DateTime.Parse throws on text it cannot read.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    // Same conversion as the start bound; both bounds are inclusive, so equal
                    // start and end values select a single month.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString() != "")
                {
                    // The id text is reduced to digits, commas and spaces before it is placed in
                    // the IN list, so an input of "3,7" yields SHOPROYALTY_ID IN (3,7).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SHOPROYALTY_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.REGISTERCOMPACT_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "REGISTERCOMPACT_ID IN (" + GetSafeIdList(searchModel.SearchParameter.REGISTERCOMPACT_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESSPROJECT_ID IN (" + GetSafeIdList(searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "MERCHANTS_ID IN (" + GetSafeIdList(searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
            }
            // The whole SQL-filtered table is loaded at once, because keyword matching, sorting
            // and paging below work on this in-memory DataTable.
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH" + strWhere);
            // keyWord.Key is a comma-separated list of column names that are OR-ed together, each
            // tested with LIKE against the same value. A Key of "A,B" with Value "x" gives "A like
            // '%x%' or B like '%x%'", and single quotes in the value are doubled for the filter
            // expression syntax.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string dataName in searchModel.keyWord.Key.Split(','))
                {
                    strWhere1 += (strWhere1 == "" ? "" : " or ") + dataName + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (strWhere1 != "")
            {
                dt.DefaultView.RowFilter = strWhere1;
            }
            // SortStr is used as a DataView sort expression; ToTable then materialises the
            // filtered and sorted view so that the count and the paging act on the same rows.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Counted before paging, so it reflects all matches rather than the page size.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                PROJECTSPLITMONTHModel PROJECTSPLITMONTHModel = new PROJECTSPLITMONTHModel();
                BindDataRowToModel(dr, PROJECTSPLITMONTHModel);
                model.Add(PROJECTSPLITMONTHModel);
            }
            return model;
        }

        /// <summary>
        /// Keeps only the digits, commas and spaces of the input, in their order; "12, 34;x"
        /// becomes "12, 34". Throws on null input because Where runs on the string itself.
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',' || c == ' ').ToArray());
        }

        /// <summary>
        /// Keeps only the digits, so a year/month string with a slash becomes a plain yyyyMM number
        /// for SQL; null becomes an empty string.
        /// </summary>
        private static string GetMonthNumber(string month)
        {
            return new string((month ?? "").Where(c => c >= '0' && c <= '9').ToArray());
        }

        /// <summary>
        /// 绑定一行数据到实体类
        /// </summary>
        /// <param name="drPROJECTSPLITMONTH">行数据</param>
        /// <param name="projectsplitmonthModel">实体类</param>
        public static void BindDataRowToModel(DataRow drPROJECTSPLITMONTH, PROJECTSPLITMONTHModel projectsplitmonthModel)
        {
            // Numeric columns are assigned only when their text is non-empty (DBNull prints as
            // ""), so a NULL in the database leaves the model property at its default instead of a
            // parsed zero. Every column read in this method must exist in the row's table, or the
            // DataRow indexer throws.
            if (drPROJECTSPLITMONTH["PROJECTSPLITMONTH_ID"].ToString() != "")
            {
                projectsplitmonthModel.PROJECTSPLITMONTH_ID = drPROJECTSPLITMONTH["PROJECTSPLITMONTH_ID"].TryParseToInt();
            }
            // STATISTICS_MONTH is stored as a yyyyMM number; TranslateDateTime turns that text
            // into the date string the model carries.
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["STATISTICS_MONTH"].ToString()))
            {
                projectsplitmonthModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["STATISTICS_MONTH"].ToString());
            }
            if (drPROJECTSPLITMONTH["SHOPROYALTY_ID"].ToString() != "")
            {
                projectsplitmonthModel.SHOPROYALTY_ID = drPROJECTSPLITMONTH["SHOPROYALTY_ID"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["REGISTERCOMPACT_ID"].ToString() != "")
            {
                projectsplitmonthModel.REGISTERCOMPACT_ID = drPROJECTSPLITMONTH["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["BUSINESSPROJECT_ID"].ToString() != "")
            {
                projectsplitmonthModel.BUSINESSPROJECT_ID = drPROJECTSPLITMONTH["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["MERCHANTS_ID"].ToString() != "")
            {
                projectsplitmonthModel.MERCHANTS_ID = drPROJECTSPLITMONTH["MERCHANTS_ID"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["SERVERPART_ID"].ToString() != "")
            {
                projectsplitmonthModel.SERVERPART_ID = drPROJECTSPLITMONTH["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied without a check, so a NULL becomes an empty string rather
            // than null.
            projectsplitmonthModel.SERVERPART_NAME = drPROJECTSPLITMONTH["SERVERPART_NAME"].ToString();
            projectsplitmonthModel.SERVERPARTSHOP_ID = drPROJECTSPLITMONTH["SERVERPARTSHOP_ID"].ToString();
            projectsplitmonthModel.SERVERPARTSHOP_NAME = drPROJECTSPLITMONTH["SERVERPARTSHOP_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["COMPACT_STARTDATE"].ToString()))
            {
                projectsplitmonthModel.COMPACT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["COMPACT_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["COMPACT_ENDDATE"].ToString()))
            {
                projectsplitmonthModel.COMPACT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["COMPACT_ENDDATE"].ToString());
            }
            if (drPROJECTSPLITMONTH["BUSINESS_TYPE"].ToString() != "")
            {
                projectsplitmonthModel.BUSINESS_TYPE = drPROJECTSPLITMONTH["BUSINESS_TYPE"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["SETTLEMENT_MODES"].ToString() != "")
            {
                projectsplitmonthModel.SETTLEMENT_MODES = drPROJECTSPLITMONTH["SETTLEMENT_MODES"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["SWITCH_DATE"].ToString()))
            {
                projectsplitmonthModel.SWITCH_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["SWITCH_DATE"].ToString());
            }
            if (drPROJECTSPLITMONTH["PERIOD_INDEX"].ToString() != "")
            {
                // PERIOD_INDEX is parsed to a short, matching the short? cast that
                // BindRecognitionToMonthModel uses when filling it.
                projectsplitmonthModel.PERIOD_INDEX = drPROJECTSPLITMONTH["PERIOD_INDEX"].TryParseToShort();
            }
            if (drPROJECTSPLITMONTH["SECURITYDEPOSIT"].ToString() != "")
            {
                projectsplitmonthModel.SECURITYDEPOSIT = drPROJECTSPLITMONTH["SECURITYDEPOSIT"].TryParseToDouble();
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["STARTDATE"].ToString()))
            {
                projectsplitmonthModel.STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["ENDDATE"].ToString()))
            {
                projectsplitmonthModel.ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["ENDDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["DECORATE_STARTDATE"].ToString()))
            {
                projectsplitmonthModel.DECORATE_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["DECORATE_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPROJECTSPLITMONTH["DECORATE_ENDDATE"].ToString()))
            {
                projectsplitmonthModel.DECORATE_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROJECTSPLITMONTH["DECORATE_ENDDATE"].ToString());
            }
            if (drPROJECTSPLITMONTH["MINTURNOVER"].ToString() != "")
            {
                projectsplitmonthModel.MINTURNOVER = drPROJECTSPLITMONTH["MINTURNOVER"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["GUARANTEERATIO"].ToString() != "")
            {
                projectsplitmonthModel.GUARANTEERATIO = drPROJECTSPLITMONTH["GUARANTEERATIO"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["NATUREDAY"].ToString() != "")
            {
                projectsplitmonthModel.NATUREDAY = drPROJECTSPLITMONTH["NATUREDAY"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["BUSINESSDAYS"].ToString() != "")
            {
                projectsplitmonthModel.BUSINESSDAYS = drPROJECTSPLITMONTH["BUSINESSDAYS"].TryParseToInt();
            }
            if (drPROJECTSPLITMONTH["REVENUE_AMOUNT"].ToString() != "")
            {
                projectsplitmonthModel.REVENUE_AMOUNT = drPROJECTSPLITMONTH["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MOBILEPAY_AMOUNT"].ToString() != "")
            {
                projectsplitmonthModel.MOBILEPAY_AMOUNT = drPROJECTSPLITMONTH["MOBILEPAY_AMOUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CASHPAY_AMOUNT"].ToString() != "")
            {
                projectsplitmonthModel.CASHPAY_AMOUNT = drPROJECTSPLITMONTH["CASHPAY_AMOUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MOBILEPAY_CORRECT"].ToString() != "")
            {
                projectsplitmonthModel.MOBILEPAY_CORRECT = drPROJECTSPLITMONTH["MOBILEPAY_CORRECT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CASHPAY_CORRECT"].ToString() != "")
            {
                projectsplitmonthModel.CASHPAY_CORRECT = drPROJECTSPLITMONTH["CASHPAY_CORRECT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["ROYALTY_PRICE"].ToString() != "")
            {
                projectsplitmonthModel.ROYALTY_PRICE = drPROJECTSPLITMONTH["ROYALTY_PRICE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["SUBROYALTY_PRICE"].ToString() != "")
            {
                projectsplitmonthModel.SUBROYALTY_PRICE = drPROJECTSPLITMONTH["SUBROYALTY_PRICE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["TICKET_FEE"].ToString() != "")
            {
                projectsplitmonthModel.TICKET_FEE = drPROJECTSPLITMONTH["TICKET_FEE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["REVENUE_TOTALAMOUNT"].ToString() != "")
            {
                projectsplitmonthModel.REVENUE_TOTALAMOUNT = drPROJECTSPLITMONTH["REVENUE_TOTALAMOUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["ROYALTY_TOTALAMOUNT"].ToString() != "")
            {
                projectsplitmonthModel.ROYALTY_TOTALAMOUNT = drPROJECTSPLITMONTH["ROYALTY_TOTALAMOUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["WATER_EXPENSE"].ToString() != "")
            {
                projectsplitmonthModel.WATER_EXPENSE = drPROJECTSPLITMONTH["WATER_EXPENSE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["ELECTRIC_EXPENSE"].ToString() != "")
            {
                projectsplitmonthModel.ELECTRIC_EXPENSE = drPROJECTSPLITMONTH["ELECTRIC_EXPENSE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["PROPERTY_FEE"].ToString() != "")
            {
                projectsplitmonthModel.PROPERTY_FEE = drPROJECTSPLITMONTH["PROPERTY_FEE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["HOUSE_RENT"].ToString() != "")
            {
                projectsplitmonthModel.HOUSE_RENT = drPROJECTSPLITMONTH["HOUSE_RENT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["BREACH_PENALTY"].ToString() != "")
            {
                projectsplitmonthModel.BREACH_PENALTY = drPROJECTSPLITMONTH["BREACH_PENALTY"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["OTHER_EXPENSE"].ToString() != "")
            {
                projectsplitmonthModel.OTHER_EXPENSE = drPROJECTSPLITMONTH["OTHER_EXPENSE"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["DUTY_PARAGRAPH"].ToString() != "")
            {
                projectsplitmonthModel.DUTY_PARAGRAPH = drPROJECTSPLITMONTH["DUTY_PARAGRAPH"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MONTHLY_TAXINCOME"].ToString() != "")
            {
                projectsplitmonthModel.MONTHLY_TAXINCOME = drPROJECTSPLITMONTH["MONTHLY_TAXINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MONTHLY_INCOME"].ToString() != "")
            {
                projectsplitmonthModel.MONTHLY_INCOME = drPROJECTSPLITMONTH["MONTHLY_INCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MONTHLY_COUNT"].ToString() != "")
            {
                projectsplitmonthModel.MONTHLY_COUNT = drPROJECTSPLITMONTH["MONTHLY_COUNT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MONTHLY_TOTALTAXINCOME"].ToString() != "")
            {
                projectsplitmonthModel.MONTHLY_TOTALTAXINCOME = drPROJECTSPLITMONTH["MONTHLY_TOTALTAXINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["MONTHLY_TOTALINCOME"].ToString() != "")
            {
                projectsplitmonthModel.MONTHLY_TOTALINCOME = drPROJECTSPLITMONTH["MONTHLY_TOTALINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CONFIRM_TAXCOMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.CONFIRM_TAXCOMINCOME = drPROJECTSPLITMONTH["CONFIRM_TAXCOMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CONFIRM_COMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.CONFIRM_COMINCOME = drPROJECTSPLITMONTH["CONFIRM_COMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CONFIRM_TAXINCOME"].ToString() != "")
            {
                projectsplitmonthModel.CONFIRM_TAXINCOME = drPROJECTSPLITMONTH["CONFIRM_TAXINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CONFIRM_INCOME"].ToString() != "")
            {
                projectsplitmonthModel.CONFIRM_INCOME = drPROJECTSPLITMONTH["CONFIRM_INCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["LMONTH_TAXCOMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.LMONTH_TAXCOMINCOME = drPROJECTSPLITMONTH["LMONTH_TAXCOMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["LMONTH_COMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.LMONTH_COMINCOME = drPROJECTSPLITMONTH["LMONTH_COMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CMONTH_TAXCOMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.CMONTH_TAXCOMINCOME = drPROJECTSPLITMONTH["CMONTH_TAXCOMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["CMONTH_COMINCOME"].ToString() != "")
            {
                projectsplitmonthModel.CMONTH_COMINCOME = drPROJECTSPLITMONTH["CMONTH_COMINCOME"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["REFUND_SUPPLEMENT"].ToString() != "")
            {
                projectsplitmonthModel.REFUND_SUPPLEMENT = drPROJECTSPLITMONTH["REFUND_SUPPLEMENT"].TryParseToDouble();
            }
            if (drPROJECTSPLITMONTH["SETTLEMENT_TYPE"].ToString() != "")
            {
                projectsplitmonthModel.SETTLEMENT_TYPE = drPROJECTSPLITMONTH["SETTLEMENT_TYPE"].TryParseToShort();
            }
            if (drPROJECTSPLITMONTH["PROJECTSPLITMONTH_STATE"].ToString() != "")
            {
                projectsplitmonthModel.PROJECTSPLITMONTH_STATE = drPROJECTSPLITMONTH["PROJECTSPLITMONTH_STATE"].TryParseToShort();
            }
            if (drPROJECTSPLITMONTH["STAFF_ID"].ToString() != "")
            {
                projectsplitmonthModel.STAFF_ID = drPROJECTSPLITMONTH["STAFF_ID"].TryParseToInt();
            }
            projectsplitmonthModel.STAFF_NAME = drPROJECTSPLITMONTH["STAFF_NAME"].ToString();
            if (drPROJECTSPLITMONTH["RECORD_DATE"].ToString() != "")
            {
                // RECORD_DATE is parsed straight from the cell object rather than going through
                // TranslateDateTime, because the model keeps it as a DateTime value.
                projectsplitmonthModel.RECORD_DATE = TypeParseExtenions.TryParseToDateTime(drPROJECTSPLITMONTH["RECORD_DATE"]);
            }
            projectsplitmonthModel.PROJECTSPLITMONTH_DESC = drPROJECTSPLITMONTH["PROJECTSPLITMONTH_DESC"].ToString();
        }
        /// <summary>
        /// 根据PROJECTSPLITMONTHModel获得PROJECTSPLITMONTH实体
        /// </summary>
        /// <param name="PROJECTSPLITMONTHId">PROJECTSPLITMONTHModel</param>
        /// <returns>PROJECTSPLITMONTHModel实体</returns>
        public static PROJECTSPLITMONTHModel GetPROJECTSPLITMONTHDetail(Transaction transaction, int PROJECTSPLITMONTHId)
        {
            // A fresh model is returned even when no row matches, so callers receive an unbound
            // object rather than null.
            PROJECTSPLITMONTHModel PROJECTSPLITMONTHModel = new PROJECTSPLITMONTHModel();
            // The id is an int, so the concatenated condition holds only a number.
            string strWhere = "WHERE PROJECTSPLITMONTH_ID = " + PROJECTSPLITMONTHId;
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH " + strWhere);
            // Only the first row is bound; the id is the key column used by every update and
            // delete in this class.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], PROJECTSPLITMONTHModel);
            }
            return PROJECTSPLITMONTHModel;
        }
        #region  方法扩展
        /// <summary>
        /// 根据参数列表将PROJECTSPLITMONTH保存数据库
        /// </summary>
        /// <param name="projectsplitmonthModel">PROJECTSPLITMONTHModel参数列表</param>
        /// <returns>处理结果，是否成功</returns>
        public static bool SynchroPROJECTSPLITMONTH(Transaction transaction, PROJECTSPLITMONTHModel projectsplitmonthModel)
        {
            // Decides between update and insert from PROJECTSPLITMONTH_ID. A set id whose row does
            // not exist returns false and writes nothing. A null id takes the next value from
            // SEQ_PROJECTSPLITMONTH and inserts. The method returns true once the statement has
            // run, whatever the affected row count.
            bool bResult = true;
            string strSql;
            List<string> ExceptField = new List<string>();
            Dictionary<string, string> replaceField = new Dictionary<string, string>();
            string TableName = "PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH";
            string KeyField = "PROJECTSPLITMONTH_ID";
            string seqName = "SEQ_PROJECTSPLITMONTH";
            CATERINGGROSSMARGIN busi = new CATERINGGROSSMARGIN(transaction);
            // These query-only properties are not table columns; listing them keeps them out of
            // the generated INSERT or UPDATE.
            ExceptField.Add("STATISTICS_MONTH_Start");
            ExceptField.Add("STATISTICS_MONTH_End");
            ExceptField.Add("SHOPROYALTY_IDS");
            ExceptField.Add("REGISTERCOMPACT_IDS");
            ExceptField.Add("BUSINESSPROJECT_IDS");
            ExceptField.Add("MERCHANTS_IDS");
            ExceptField.Add("SERVERPART_IDS");
            //处理日期字段
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.STATISTICS_MONTH))
            {
                // replaceField supplies the SQL text used for each date column in place of the raw
                // model value: STATISTICS_MONTH as a yyyyMM number, the other dates as yyyyMMdd,
                // and the literal NULL when the model value is blank. DateTime.Parse throws on
                // unreadable text, which ends the call before any statement runs.
                replaceField.Add("STATISTICS_MONTH", DateTime.Parse(projectsplitmonthModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                replaceField.Add("STATISTICS_MONTH", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.COMPACT_STARTDATE))
            {
                // Same pattern for every remaining date column, each reduced to a yyyyMMdd number.
                replaceField.Add("COMPACT_STARTDATE", DateTime.Parse(projectsplitmonthModel.COMPACT_STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("COMPACT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.COMPACT_ENDDATE))
            {
                replaceField.Add("COMPACT_ENDDATE", DateTime.Parse(projectsplitmonthModel.COMPACT_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("COMPACT_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.SWITCH_DATE))
            {
                replaceField.Add("SWITCH_DATE", DateTime.Parse(projectsplitmonthModel.SWITCH_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("SWITCH_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.STARTDATE))
            {
                replaceField.Add("STARTDATE", DateTime.Parse(projectsplitmonthModel.STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.ENDDATE))
            {
                replaceField.Add("ENDDATE", DateTime.Parse(projectsplitmonthModel.ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.DECORATE_STARTDATE))
            {
                replaceField.Add("DECORATE_STARTDATE", DateTime.Parse(projectsplitmonthModel.DECORATE_STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("DECORATE_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(projectsplitmonthModel.DECORATE_ENDDATE))
            {
                replaceField.Add("DECORATE_ENDDATE", DateTime.Parse(projectsplitmonthModel.DECORATE_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                replaceField.Add("DECORATE_ENDDATE", "NULL");
            }
            // A set id selects the update path, but only after the row is confirmed to exist.
            if (projectsplitmonthModel.PROJECTSPLITMONTH_ID != null)
            {
                string strWhere = " WHERE PROJECTSPLITMONTH_ID = " + projectsplitmonthModel.PROJECTSPLITMONTH_ID;
                DataTable dt = busi.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH" + strWhere);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 is passed on this branch, where the row already exists, together with
                    // the same WHERE condition, so the generated statement is limited to this id.
                    strSql = OperationDataHelper<PROJECTSPLITMONTHModel>.GetTableExcuteSQL(projectsplitmonthModel, 1, TableName, KeyField, seqName, replaceField, ExceptField, strWhere);
                }
                else
                {
                    // Returning false here makes StorageMonthProjectAccount stop at this record.
                    return false;
                }
            }
            else
            {
                // The Oracle sequence is read from DUAL, and the new id is written back onto the
                // caller's model before the insert SQL is built, so after the call the model
                // carries the key it was stored under.
                DataTable dtMAX = busi.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                projectsplitmonthModel.PROJECTSPLITMONTH_ID = dtMAX.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty condition is used for the new-row branch.
                strSql = OperationDataHelper<PROJECTSPLITMONTHModel>.GetTableExcuteSQL(projectsplitmonthModel, 0, TableName, KeyField, seqName, replaceField, ExceptField, "");
            }
            // The affected row count is not examined, so a statement that changes nothing still
            // yields true.
            busi.ExecuteNonQuery(strSql);
            return bResult;
        }
        /// <summary>
        /// 根据PROJECTSPLITMONTHModel删除PROJECTSPLITMONTH
        /// </summary>
        /// <param name="PROJECTSPLITMONTHId">PROJECTSPLITMONTHModel</param>
        /// <returns>是否成功</returns>
        public static bool DeletePROJECTSPLITMONTH(Transaction transaction, int?  PROJECTSPLITMONTHId)
        {
            // Soft delete: the row stays in the table and its state is set to 0, which
            // GetSummaryList filters out because it reads state 1 only.
            bool bResult = false;
            // A null id returns false without touching the database.
            if (PROJECTSPLITMONTHId != null)
            {
                string sql = "UPDATE PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH SET PROJECTSPLITMONTH_STATE = 0 WHERE " +
                                              "PROJECTSPLITMONTH_ID = " + PROJECTSPLITMONTHId;
                // True only when at least one row was updated, so an id with no row returns false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql) > 0)
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Builds summary rows for one month, or for a month range when StatisticsStartMonth is
        /// given. Stored rows are joined to T_SERVERPART (B) and T_BUSINESSPROJECT (C), and only
        /// state-1 rows are read. Rows are sorted in memory, and untaxed amounts, monthly income
        /// and accumulated income are derived for each one.
        /// </summary>
        public static List<ProjectMonthSummaryModel> GetSummaryList(Transaction transaction
            , string SPRegionTypeId
            , string ServerpartId
            , string ServerpartShopId
            , string MerchantId
            , string StatisticsStartMonth
            , string StatisticsMonth)
        {
            List<ProjectMonthSummaryModel> resultModel = new List<ProjectMonthSummaryModel>();
            string strWhere = "";
            // Each optional filter is appended as an AND clause after the fixed join conditions in
            // the SQL below; id lists are reduced to digits, commas and spaces.
            if (!string.IsNullOrWhiteSpace(SPRegionTypeId))
            {
                strWhere += " AND B.SPREGIONTYPE_ID IN (" + GetSafeIdList(SPRegionTypeId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strWhere += " AND B.SERVERPART_ID IN (" + GetSafeIdList(ServerpartId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                // SERVERPARTSHOP_ID is compared as text against a single value, with single quotes
                // doubled inside the literal.
                strWhere += " AND A.SERVERPARTSHOP_ID = '" + ServerpartShopId.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(MerchantId))
            {
                strWhere += " AND A.MERCHANTS_ID IN (" + GetSafeIdList(MerchantId) + ")";
            }
            #region json数据处理
            string strSql;

            // A non-blank start month selects the inclusive range query; otherwise only rows of
            // StatisticsMonth are read.
            if (!string.IsNullOrWhiteSpace(StatisticsStartMonth))
            {
                // Joins are written as WHERE conditions, so a split row without a matching server
                // part or business project is dropped. The month bounds are bare yyyyMM numbers
                // taken from GetMonthNumber.
                strSql = string.Format(@"SELECT 
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                        B.SERVERPART_CODE,B.SERVERPART_INDEX,
                        C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                        A.*,C.BUSINESSPROJECT_NAME,C.MERCHANTS_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH A,
                        HIGHWAY_STORAGE.T_SERVERPART B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        A.PROJECTSPLITMONTH_STATE = 1 AND 
                        A.STATISTICS_MONTH >= {0} AND 
                        A.STATISTICS_MONTH <= {1}{2}", GetMonthNumber(StatisticsStartMonth), GetMonthNumber(StatisticsMonth), strWhere);
            }
            else
            {
                strSql = string.Format(@"SELECT 
                        B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                        B.SERVERPART_CODE,B.SERVERPART_INDEX,
                        C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                        A.*,C.BUSINESSPROJECT_NAME,C.MERCHANTS_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH A,
                        HIGHWAY_STORAGE.T_SERVERPART B,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        A.PROJECTSPLITMONTH_STATE = 1 AND 
                        A.STATISTICS_MONTH = {0}{1}", GetMonthNumber(StatisticsMonth), strWhere);
            }

            // The query runs through a RAWMATERIALRANK instance bound to the same transaction.
            DataTable dtJSON = new RAWMATERIALRANK(transaction).ExecuteDataTable(strSql);
            // Select with an empty filter returns every row in the given order. In range mode
            // STATISTICS_MONTH is added before the shop name, so each server part lists its rows
            // month by month before shop order.
            DataRow[] drArray = dtJSON.Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_ID" + (string.IsNullOrWhiteSpace(StatisticsStartMonth) ? "" : ",STATISTICS_MONTH") + ",SERVERPARTSHOP_NAME");
            foreach (DataRow dr in drArray)
            {
                // SERVERPART_NAME comes from the A.* columns of the split table. The project dates
                // come from C and are parsed outside the try block below, so an unreadable project
                // date propagates out of the method.
                ProjectMonthSummaryModel projectMonthSummaryModel = new ProjectMonthSummaryModel()
                {
                    SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString(),
                    SERVERPART_NAME = dr["SERVERPART_NAME"].ToString(),
                    SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString(),
                    SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString(),
                    BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString(),
                    MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                    STARTDATE = DateTime.Parse(dr["PROJECT_STARTDATE"].ToString()).ToString("yyyy/MM/dd"),
                    ENDDATE = DateTime.Parse(dr["PROJECT_ENDDATE"].ToString()).ToString("yyyy/MM/dd"),
                    REVENUE_TOTALAMOUNT = dr["REVENUE_TOTALAMOUNT"].TryParseToDecimal(),
                    ROYALTY_TOTALAMOUNT = dr["ROYALTY_TOTALAMOUNT"].TryParseToDecimal(),
                    CONFIRM_TAXCOMINCOME = dr["CONFIRM_TAXCOMINCOME"].TryParseToDecimal(),
                    CONFIRM_COMINCOME = dr["CONFIRM_COMINCOME"].TryParseToDecimal(),
                    LMONTH_TAXCOMINCOME = dr["LMONTH_TAXCOMINCOME"].TryParseToDecimal(),
                    LMONTH_COMINCOME = dr["LMONTH_COMINCOME"].TryParseToDecimal(),
                    CMONTH_TAXCOMINCOME = dr["CMONTH_TAXCOMINCOME"].TryParseToDecimal(),
                    CMONTH_COMINCOME = dr["CMONTH_COMINCOME"].TryParseToDecimal(),
                    CONFIRM_INCOME = dr["CONFIRM_INCOME"].TryParseToDecimal(),
                };
                if (dr["SPREGIONTYPE_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.SPREGIONTYPE_ID = dr["SPREGIONTYPE_ID"].TryParseToInt();
                }
                if (dr["SPREGIONTYPE_INDEX"].ToString() != "")
                {
                    projectMonthSummaryModel.SPREGIONTYPE_INDEX= dr["SPREGIONTYPE_INDEX"].TryParseToInt();
                }
                if (dr["SERVERPART_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt();
                }
                if (dr["SERVERPART_INDEX"].ToString() != "")
                {
                    projectMonthSummaryModel.SERVERPART_INDEX = dr["SERVERPART_INDEX"].TryParseToInt();
                }
                if (dr["PROJECTSPLITMONTH_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.PROJECTSPLITMONTH_ID = dr["PROJECTSPLITMONTH_ID"].TryParseToInt();
                }
                if (!string.IsNullOrWhiteSpace(dr["STATISTICS_MONTH"].ToString()))
                {
                    projectMonthSummaryModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(dr["STATISTICS_MONTH"].ToString());
                }
                if (dr["SHOPROYALTY_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.SHOPROYALTY_ID = dr["SHOPROYALTY_ID"].TryParseToInt();
                }
                if (dr["REGISTERCOMPACT_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt();
                }
                if (dr["BUSINESSPROJECT_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt();
                }
                if (dr["MERCHANTS_ID"].ToString() != "")
                {
                    projectMonthSummaryModel.MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt();
                }
                if (dr["BUSINESS_TYPE"].ToString() != "")
                {
                    projectMonthSummaryModel.BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToInt();
                }
                if (dr["MINTURNOVER"].ToString() != "")
                {
                    projectMonthSummaryModel.MINTURNOVER = dr["MINTURNOVER"].TryParseToDecimal();
                }
                if (dr["GUARANTEERATIO"].ToString() != "")
                {
                    projectMonthSummaryModel.GUARANTEERATIO = dr["GUARANTEERATIO"].TryParseToDecimal();
                }
                if (dr["DUTY_PARAGRAPH"].ToString() != "")
                {
                    projectMonthSummaryModel.DUTY_PARAGRAPH = dr["DUTY_PARAGRAPH"].TryParseToDecimal();
                }
                // The untaxed commission is the taxed amount divided by 1 + rate/100 and rounded
                // to 2 places; 1130 with a DUTY_PARAGRAPH of 13 gives 1130 / 1.13 = 1000.00.
                if (dr["COMMISSION_INCOME"].ToString() != "")
                {
                    projectMonthSummaryModel.COMMISSION_INCOME = dr["COMMISSION_INCOME"].TryParseToDecimal();
                    projectMonthSummaryModel.COMMISSION_INCOME_NoTax = Math.Round(projectMonthSummaryModel.COMMISSION_INCOME.Value / (1+ (projectMonthSummaryModel.DUTY_PARAGRAPH.TryParseToDecimal() / 100)), 2);
                }
                // YEAR_INCOME is the untaxed MINTURNOVER worked out the same way; 113000 with a
                // rate of 13 gives 100000.00.
                projectMonthSummaryModel.YEAR_INCOME = Math.Round(projectMonthSummaryModel.MINTURNOVER.TryParseToDecimal() / (1 + projectMonthSummaryModel.DUTY_PARAGRAPH.TryParseToDecimal() / 100), 2);
                // Any failure in this block, such as an unreadable date or a zero period, leaves
                // MONTH_INCOME, ACCUMULATED_PERIOD and ACCUMULATED_INCOME unset, and the row is
                // still added.
                try
                {
                    DateTime canAssess = DateTime.Parse(projectMonthSummaryModel.STATISTICS_MONTH);
                    DateTime startDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(dr["STARTDATE"].ToString()));
                    DateTime endDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(dr["ENDDATE"].ToString()));
                    // Counts whole calendar months from the row's STARTDATE to ENDDATE. Only when
                    // both fall in the same year, one month is added if the end day exceeds the
                    // start day by more than 20. Day 1 of month 1 to day 31 of month 12 gives 11 +
                    // 1 = 12; across years no day adjustment is made.
                    int accumulatedPeriod = (endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month;
                    if (endDate.Year == startDate.Year)
                    {
                        if ((endDate.Day - startDate.Day) > 20)
                        {
                            accumulatedPeriod++;
                        }
                    }
                    // Spreads YEAR_INCOME evenly over the period: 100000 / 12 = 8333.33. A period
                    // of 0 throws a decimal DivideByZeroException, which the catch absorbs.
                    projectMonthSummaryModel.MONTH_INCOME = Math.Round(((decimal)projectMonthSummaryModel.YEAR_INCOME) / accumulatedPeriod, 2);
                    // Months from the start month to the statistics month. The start month then
                    // counts as a full month when the start day is 10 or earlier, as half when the
                    // day is 11 to 19, and not at all from day 20 on. A start on day 5 of month 1
                    // with statistics month 4 gives 3 + 1 = 4.
                    projectMonthSummaryModel.ACCUMULATED_PERIOD = (canAssess.Year - startDate.Year) * 12 + canAssess.Month - startDate.Month;
                    if (startDate.Day <= 10)
                    {
                        projectMonthSummaryModel.ACCUMULATED_PERIOD++;
                    }
                    else if (startDate.Day > 10 && startDate.Day < 20)
                    {
                        projectMonthSummaryModel.ACCUMULATED_PERIOD += 0.5m;
                    }
                    // Accumulated income is the monthly share times the counted months; 8333.33 *
                    // 4 = 33333.32.
                    projectMonthSummaryModel.ACCUMULATED_INCOME = Math.Round((decimal)projectMonthSummaryModel.MONTH_INCOME * (decimal)projectMonthSummaryModel.ACCUMULATED_PERIOD, 2);
                }
                catch
                {
                }
                // Untaxed royalty uses the same divide-by-(1 + rate/100) rule, rounded to 2
                // places.
                projectMonthSummaryModel.ROYALTY_TOTALAMOUNT_NoTax = Math.Round(projectMonthSummaryModel.ROYALTY_TOTALAMOUNT.Value / (1 + projectMonthSummaryModel.DUTY_PARAGRAPH.TryParseToDecimal() / 100), 2);
                resultModel.Add(projectMonthSummaryModel);
            }
            #endregion
            return resultModel;
        }

        /// <summary>
        /// Stores the latest month found in a nested revenue recognition tree. It returns false
        /// without writing when any node is in one of two blocked months, and stops at the first
        /// record that fails to save. Only nodes whose STATISTICS_MONTH equals that latest month
        /// are written; nodes of other months are skipped.
        /// </summary>
        public static bool StorageMonthProjectAccount(Transaction transaction, int? UserId, List<NestingModel<RevenueRecognitionModel>> ProjectSplitList)
        {
            //唯一获取到所有分账数据的月份
            List<RevenueRecognitionModel> AllProjectSplit = new List<RevenueRecognitionModel>();
            // GetNestingData fills AllProjectSplit from the tree, so the month checks below see
            // nodes at every level.
            CommonHelper.GetNestingData(ProjectSplitList, AllProjectSplit);
            //限制某些月份不能保存
            if (AllProjectSplit.Exists(o => o.STATISTICS_MONTH == "2024/05" || o.STATISTICS_MONTH == "2024/06"))
            {
                return false;
            }
            // The month is chosen by string comparison, which orders same-format year/month
            // strings chronologically; all later saving is limited to this month.
            string monthStr = AllProjectSplit.Max(o => o.STATISTICS_MONTH);
            // Distinct top-level server part names, used only in the log line.
            string spStr = string.Join(",", ProjectSplitList.Select(o => o.node.SERVERPART_NAME).Distinct());
            USERModel curUser= null;
            if (UserId != null)
            {
                // A null UserId leaves curUser null; then the staff fields keep whatever the
                // stored or new model already has.
                curUser = USERHelper.GetUSERDetail(transaction, UserId.Value, false);
            }
            string userName = "";
            if (curUser != null)
            {
                userName = curUser.USER_NAME;
            }
            // The log entry is written before any save and goes to a file named by the current day
            // with a _StorageMonthProjectAccount suffix.
            HZQR.Common.LogUtil.WriteLog(null, userName + "【" + DateTime.Now.ToString() + "】执行以下服务区【" + monthStr + "】分账收银收入固化：" + spStr, DateTime.Now.ToString("yyyyMMdd") + "_StorageMonthProjectAccount");
            // Loads the stored rows of the chosen month as one page of up to 99999 rows, so the
            // matching below can look up records in memory rather than query once per node.
            SearchModel<PROJECTSPLITMONTHModel> searchModel =
            new SearchModel<PROJECTSPLITMONTHModel>
            {
                SearchParameter = new PROJECTSPLITMONTHModel
                {
                    STATISTICS_MONTH_Start = monthStr,
                    STATISTICS_MONTH_End = monthStr,
                },
                PageIndex = 1,
                PageSize = 99999

            };
            List<PROJECTSPLITMONTHModel> CurMonthProjectSplit = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(transaction, searchModel);
            // The tree has two shapes. A child carrying BUSINESSPROJECT_ID is itself a project
            // record; a child without one is a grouping row whose own children are the project
            // records.
            foreach (var mainModel in ProjectSplitList)
            {
                foreach (var childModel in mainModel.children)
                {
                    if (childModel.node.BUSINESSPROJECT_ID != null)
                    {
                        // Nodes of other months are skipped so that only the chosen month is
                        // written.
                        if (childModel.node.STATISTICS_MONTH != monthStr)
                        {
                            continue;
                        }
                        PROJECTSPLITMONTHModel projectsplitmonthModel;
                        // A record matches on business project, shop royalty id and month. Reusing
                        // a match keeps its PROJECTSPLITMONTH_ID so SynchroPROJECTSPLITMONTH
                        // updates it; a new model has no id and is inserted.
                        if (CurMonthProjectSplit.Exists(o => (o.BUSINESSPROJECT_ID == childModel.node.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == childModel.node.ShopRoyaltyId && o.STATISTICS_MONTH == childModel.node.STATISTICS_MONTH)))
                        {
                            projectsplitmonthModel = CurMonthProjectSplit.Find(o => (o.BUSINESSPROJECT_ID == childModel.node.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == childModel.node.ShopRoyaltyId && o.STATISTICS_MONTH == childModel.node.STATISTICS_MONTH));
                        }
                        else
                        {
                            projectsplitmonthModel = new PROJECTSPLITMONTHModel();
                        }
                        // Overwrites the mapped fields on the reused or new model; the id and
                        // staff fields are left as they are.
                        BindRecognitionToMonthModel(childModel.node, projectsplitmonthModel);
                        if (curUser != null)
                        {
                            // The saving user replaces the stored staff only when the user was
                            // found.
                            projectsplitmonthModel.STAFF_ID = curUser.USER_ID;
                            projectsplitmonthModel.STAFF_NAME = curUser.USER_NAME;
                        }
                        // The first failed save ends the method with false; rows already saved
                        // remain in the caller's transaction, and committing or rolling back is
                        // left to the caller.
                        if (!PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(transaction, projectsplitmonthModel))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        //分账数据是同一个月的（服务区排序列表只展示当月）,且不是服务区行数据
                        foreach (var ProjectModel in childModel.children)
                        {
                            if (ProjectModel.node.STATISTICS_MONTH != monthStr)
                            {
                                continue;
                            }
                            PROJECTSPLITMONTHModel projectsplitmonthModel;
                            // Same three-key match as for direct project rows, so reuse and insert
                            // behave identically at this level.
                            if (CurMonthProjectSplit.Exists(o => (o.BUSINESSPROJECT_ID == ProjectModel.node.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == ProjectModel.node.ShopRoyaltyId && o.STATISTICS_MONTH == ProjectModel.node.STATISTICS_MONTH)))
                            {
                                projectsplitmonthModel = CurMonthProjectSplit.Find(o => (o.BUSINESSPROJECT_ID == ProjectModel.node.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == ProjectModel.node.ShopRoyaltyId && o.STATISTICS_MONTH == ProjectModel.node.STATISTICS_MONTH));
                            }
                            else
                            {
                                projectsplitmonthModel = new PROJECTSPLITMONTHModel();
                            }
                            BindRecognitionToMonthModel(ProjectModel.node, projectsplitmonthModel);
                            if (curUser != null)
                            {
                                projectsplitmonthModel.STAFF_ID = curUser.USER_ID;
                                projectsplitmonthModel.STAFF_NAME = curUser.USER_NAME;
                            }
                            // Same stop-on-first-failure rule as for direct project rows.
                            if (!PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(transaction, projectsplitmonthModel))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Copies a recognition node onto a split model and marks it as an active record:
        /// SETTLEMENT_TYPE 2, state 1 (the state GetSummaryList reads) and the current time as
        /// RECORD_DATE. PROJECTSPLITMONTH_ID, staff fields, LMONTH_TAXCOMINCOME,
        /// CMONTH_TAXCOMINCOME and CONFIRM_TAXINCOME are not assigned, so a reused model keeps its
        /// loaded values for them.
        /// </summary>
        public static void BindRecognitionToMonthModel(RevenueRecognitionModel revenueRecognitionModel, PROJECTSPLITMONTHModel projectsplitmonthModel)
        {
            // The month string is copied as is; SynchroPROJECTSPLITMONTH later parses it and
            // writes it as yyyyMM.
            projectsplitmonthModel.STATISTICS_MONTH = revenueRecognitionModel.STATISTICS_MONTH;
            projectsplitmonthModel.SHOPROYALTY_ID = revenueRecognitionModel.ShopRoyaltyId;
            projectsplitmonthModel.REGISTERCOMPACT_ID = revenueRecognitionModel.REGISTERCOMPACT_ID;
            projectsplitmonthModel.BUSINESSPROJECT_ID = revenueRecognitionModel.BUSINESSPROJECT_ID;
            projectsplitmonthModel.MERCHANTS_ID = revenueRecognitionModel.MERCHANTS_ID;
            projectsplitmonthModel.SERVERPART_ID = revenueRecognitionModel.SERVERPART_ID;
            projectsplitmonthModel.SERVERPART_NAME = revenueRecognitionModel.SERVERPART_NAME;
            projectsplitmonthModel.SERVERPARTSHOP_ID = revenueRecognitionModel.SERVERPARTSHOP_ID;
            projectsplitmonthModel.SERVERPARTSHOP_NAME = revenueRecognitionModel.SERVERPARTSHOP_NAME;
            projectsplitmonthModel.COMPACT_STARTDATE = revenueRecognitionModel.COMPACT_STARTDATE;
            projectsplitmonthModel.COMPACT_ENDDATE = revenueRecognitionModel.COMPACT_ENDDATE;
            // Decimal and enum-like source values are cast to the nullable int, short and double
            // types the model uses.
            projectsplitmonthModel.BUSINESS_TYPE = (int?)revenueRecognitionModel.BusinessType;
            projectsplitmonthModel.SETTLEMENT_MODES = revenueRecognitionModel.SettlementModes;
            projectsplitmonthModel.SWITCH_DATE = revenueRecognitionModel.SwitchDate;
            projectsplitmonthModel.PERIOD_INDEX = (short?)revenueRecognitionModel.Index;
            projectsplitmonthModel.SECURITYDEPOSIT = (double?)revenueRecognitionModel.SECURITYDEPOSIT;
            // IndexDesc must contain a '-': text before the first '-' becomes STARTDATE and text
            // between the first and second becomes ENDDATE. A value with no '-' throws
            // IndexOutOfRangeException, and both parts must later pass DateTime.Parse in
            // SynchroPROJECTSPLITMONTH.
            projectsplitmonthModel.STARTDATE = revenueRecognitionModel.IndexDesc.Split('-')[0];
            projectsplitmonthModel.ENDDATE = revenueRecognitionModel.IndexDesc.Split('-')[1];
            projectsplitmonthModel.DECORATE_STARTDATE = revenueRecognitionModel.DecorateStartDate;
            projectsplitmonthModel.DECORATE_ENDDATE = revenueRecognitionModel.DecorateEndDate;
            projectsplitmonthModel.MINTURNOVER = (double?)revenueRecognitionModel.MINTURNOVER;
            projectsplitmonthModel.GUARANTEERATIO = (double?)revenueRecognitionModel.GUARANTEERATIO;
            projectsplitmonthModel.REVENUE_AMOUNT = (double?)revenueRecognitionModel.CurMonthRevenue;
            projectsplitmonthModel.MOBILEPAY_AMOUNT = (double?)revenueRecognitionModel.MOBILEPAY_AMOUNT;
            projectsplitmonthModel.CASHPAY_AMOUNT = (double?)revenueRecognitionModel.CASHPAY_AMOUNT;
            projectsplitmonthModel.MOBILEPAY_CORRECT = (double?)revenueRecognitionModel.MOBILEPAY_CORRECT;
            projectsplitmonthModel.CASHPAY_CORRECT = (double?)revenueRecognitionModel.CASHPAY_CORRECT;
            projectsplitmonthModel.REVENUE_TOTALAMOUNT = (double?)revenueRecognitionModel.REVENUEDAILY_AMOUNTTotal;
            projectsplitmonthModel.DUTY_PARAGRAPH = (double?)revenueRecognitionModel.TaxRate;
            projectsplitmonthModel.MONTHLY_INCOME = (double?)revenueRecognitionModel.MonthlyIncome;
            projectsplitmonthModel.MONTHLY_COUNT = (double?)revenueRecognitionModel.MonthlyCount;
            projectsplitmonthModel.MONTHLY_TOTALINCOME = (double?)revenueRecognitionModel.MonthlyTotalIncome;
            // The source names differ from the column names here: the guarantee ratio amount and
            // income feed the confirmed income columns, and the ROYALTYTHEORY values feed
            // CONFIRM_INCOME, LMONTH_COMINCOME and CMONTH_COMINCOME.
            projectsplitmonthModel.CONFIRM_TAXCOMINCOME = (double?)revenueRecognitionModel.GUARANTEERATIOAMOUNT;
            projectsplitmonthModel.CONFIRM_COMINCOME = (double?)revenueRecognitionModel.GUARANTEERATIOINCOME;
            projectsplitmonthModel.CONFIRM_INCOME = (double?)revenueRecognitionModel.ROYALTYTHEORYMUST;
            projectsplitmonthModel.LMONTH_COMINCOME = (double?)revenueRecognitionModel.ROYALTYTHEORYOK;
            projectsplitmonthModel.CMONTH_COMINCOME = (double?)revenueRecognitionModel.ROYALTYTHEORYMONTHLYMUST;
            projectsplitmonthModel.SETTLEMENT_TYPE = 2;
            // State 1 makes the saved row visible to GetSummaryList; DeletePROJECTSPLITMONTH sets
            // it to 0.
            projectsplitmonthModel.PROJECTSPLITMONTH_STATE = 1;
            projectsplitmonthModel.RECORD_DATE = DateTime.Now;
            projectsplitmonthModel.PROJECTSPLITMONTH_DESC = revenueRecognitionModel.Remark;
        }
        #endregion
    }
}
