/*
 * Reads, saves and reports business-analysis rows held in PLATFORM_DASHBOARD.T_BUSINESSANALYSIS.
 * Every query is sent as SQL text through the ExecuteDataTable and ExecuteNonQuery methods of the
 * CATERINGGROSSMARGIN, RAWMATERIALRANK and BAYONET objects built on the caller's transaction.
 * BindDataRowToModel is the one place that turns a result row into a BUSINESSANALYSISModel, and
 * the paged list, the detail lookup and the report all rely on it. The report also joins each
 * business row with traffic totals and period-warning profit, then filters in memory. Two private
 * helpers, GetNumberList and EscapeLikeValue, clean numeric lists and LIKE values before they are
 * pasted into SQL text or DataView filter expressions.
 */
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using HZQR.Common.Common;
using AlsaRen.Common.Model;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless holder of static methods; each call creates its own data-access objects from the
    /// transaction it is given, so nothing is shared between calls.
    /// </summary>
    public class BUSINESSANALYSISHelper
    {
        /// <summary>
        /// 获取BUSINESSANALYSIS列表
        /// </summary>
        /// <returns></returns>
        public static List<BUSINESSANALYSISModel> GetBUSINESSANALYSISList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<BUSINESSANALYSISModel> searchModel)
        {
            // Filled only with the rows of the requested page, while TotalCount reports the count
            // before paging.
            List<BUSINESSANALYSISModel> returnList = new List<BUSINESSANALYSISModel>();
            //查询Sql
            string WhereSql = "";
            // OR-joined DataView filter built from the keyword columns; it stays empty when no
            // usable column name is given.
            string KeyWordSql = "";
            // With no SearchParameter the query has no WHERE clause and every table row is loaded
            // before the keyword filter, sorting and paging run in memory.
            if (searchModel.SearchParameter != null)
            {
                // The listed property names are left out of the generic WHERE builder because each
                // is either turned into SQL by the hand-written clauses below or is not a plain
                // column match.
                WhereSql = OperationDataHelper<BUSINESSANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[]
                {
                    "SERVERPART_IDS",
                    "SERVERPART_TYPES",
                    "BUSINESS_TRADES",
                    "BUSINESS_PTRADES",
                    "ACCOUNT_AMOUNT_OT",
                    "PROFIT_AMOUNT",
                    "BUSINESS_STARTDATE_Start",
                    "BUSINESS_STARTDATE_End",
                    "BUSINESS_ENDDATE_Start",
                    "BUSINESS_ENDDATE_End",
                    "PROJECT_STARTDATE_Start",
                    "PROJECT_STARTDATE_End",
                    "PROJECT_ENDDATE_Start",
                    "PROJECT_ENDDATE_End",

            });
                // The generic builder returns a bare condition, so the keyword is added here once;
                // each later clause then picks WHERE or AND depending on whether anything came
                // before it.
                if (WhereSql != "")
                {
                    WhereSql = " WHERE " + WhereSql;
                }
                // Each id or type list goes through GetNumberList, so only integer tokens reach
                // the IN list; for example " 5, a,7" becomes "5,7".
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_TYPES) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SERVERPART_TYPE IN (" + GetNumberList(searchModel.SearchParameter.SERVERPART_TYPES) + ")";
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_TRADES) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "BUSINESS_TRADE IN (" + GetNumberList(searchModel.SearchParameter.BUSINESS_TRADES) + ")";
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_PTRADES) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "BUSINESS_PTRADE IN (" + GetNumberList(searchModel.SearchParameter.BUSINESS_PTRADES) + ")";
                }
                // The date columns are compared by their first eight characters, which assumes
                // they hold text that starts with a yyyyMMdd value.
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_STARTDATE_Start) != "")
                {
                    // DateTime.Parse throws on a value it cannot read, so a malformed range bound
                    // fails the whole call rather than being ignored.
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_STARTDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_STARTDATE_Start).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_STARTDATE_End) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_STARTDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_STARTDATE_End).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_ENDDATE_Start) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_ENDDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_ENDDATE_End) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_ENDDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_ENDDATE_End).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.PROJECT_STARTDATE_Start) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PROJECT_STARTDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_STARTDATE_Start).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.PROJECT_STARTDATE_End) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PROJECT_STARTDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_STARTDATE_End).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.PROJECT_ENDDATE_Start) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PROJECT_ENDDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.PROJECT_ENDDATE_End) != "")
                {
                    WhereSql += (WhereSql == "" ? " WHERE " : " AND ") + "SUBSTR(PROJECT_ENDDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_ENDDATE_End).ToString("yyyyMMdd");
                }
            }
            //调用数据访问层获取DataTable
            DataTable returnDT = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS" + WhereSql);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and one search value is matched
                // against all of them.
                string[] paras = searchModel.keyWord.Key.Split(',');
                // The value is escaped once, outside the loop, because the same text goes into
                // every column's LIKE term.
                string keyValue = EscapeLikeValue(searchModel.keyWord.Value);
                foreach (string st in paras)
                {
                    string columnName = st.Trim();
                    // Blank entries and names that are not columns of the loaded table are
                    // skipped, so a bad name narrows nothing instead of making the filter
                    // expression invalid.
                    if (columnName == "" || !returnDT.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The column name is taken from the table and wrapped in brackets with
                    // backslash and closing bracket escaped; the terms are OR-ed, so a row is kept
                    // when any chosen column contains the value.
                    KeyWordSql += (KeyWordSql == "" ? "" : " or ") + "[" + returnDT.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + keyValue + "%'";
                }
                //过滤
                if (KeyWordSql != "")
                {
                    // A filter is set only when at least one term was built, so a key made up only
                    // of unknown columns leaves every row visible.
                    returnDT.DefaultView.RowFilter = KeyWordSql;
                }
            }
            //排序
            returnDT.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the view with both the keyword filter and the sort applied, so
            // the later count and paging see the filtered, ordered rows.
            returnDT = returnDT.DefaultView.ToTable();
            // Counted before paging, so the caller gets the full match count for its pager.
            TotalCount = returnDT.Rows.Count;
            // Cuts the sorted rows down to the requested PageSize and PageIndex through
            // CommonHelper.
            returnDT = CommonHelper.GetDataTableWithPageSize(returnDT, searchModel.PageSize, searchModel.PageIndex);
            // Each remaining row becomes a new model through the same binding the detail and
            // report methods use.
            foreach (DataRow dr in returnDT.Rows)
            {
                BUSINESSANALYSISModel BUSINESSANALYSISModel = new BUSINESSANALYSISModel();
                BindDataRowToModel(dr, BUSINESSANALYSISModel);
                returnList.Add(BUSINESSANALYSISModel);
            }
            return returnList;
        }

        /// <summary>
        /// Copies one row into an existing model. The row must contain every column read here,
        /// because DataRow's string indexer throws for a missing column. Database nulls arrive as
        /// DBNull, whose ToString is empty, so the guarded assignments skip them and the model
        /// keeps whatever value it already had.
        /// </summary>
        public static void BindDataRowToModel(DataRow drBUSINESSANALYSIS, BUSINESSANALYSISModel businessanalysisModel)
        {

            // The empty-string test is what filters out DBNull; the numeric text is then converted
            // with the TryParseToInt extension.
            if (drBUSINESSANALYSIS["BUSINESSANALYSIS_ID"].ToString() != "" && drBUSINESSANALYSIS["BUSINESSANALYSIS_ID"] != null)
            {
                businessanalysisModel.BUSINESSANALYSIS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["BUSINESSANALYSIS_ID"]);
            }
            if (drBUSINESSANALYSIS["SERVERPART_ID"].ToString() != "" && drBUSINESSANALYSIS["SERVERPART_ID"] != null)
            {
                businessanalysisModel.SERVERPART_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["SERVERPART_ID"]);
            }
            // Text columns are copied without a guard, so a database null becomes an empty string
            // rather than null.
            businessanalysisModel.SERVERPART_NAME = drBUSINESSANALYSIS["SERVERPART_NAME"].ToString();
            if (drBUSINESSANALYSIS["SERVERPART_TYPE"].ToString() != "" && drBUSINESSANALYSIS["SERVERPART_TYPE"] != null)
            {
                businessanalysisModel.SERVERPART_TYPE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["SERVERPART_TYPE"]);
            }
            businessanalysisModel.EXPRESSWAY_NAME = drBUSINESSANALYSIS["EXPRESSWAY_NAME"].ToString();
            if (drBUSINESSANALYSIS["BUSINESS_TRADE"].ToString() != "" && drBUSINESSANALYSIS["BUSINESS_TRADE"] != null)
            {
                businessanalysisModel.BUSINESS_TRADE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["BUSINESS_TRADE"]);
            }
            if (drBUSINESSANALYSIS["BUSINESS_PTRADE"].ToString() != "" && drBUSINESSANALYSIS["BUSINESS_PTRADE"] != null)
            {
                businessanalysisModel.BUSINESS_PTRADE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["BUSINESS_PTRADE"]);
            }
            if (drBUSINESSANALYSIS["BUSINESS_SHOPCOUNT"].ToString() != "" && drBUSINESSANALYSIS["BUSINESS_SHOPCOUNT"] != null)
            {
                businessanalysisModel.BUSINESS_SHOPCOUNT = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["BUSINESS_SHOPCOUNT"]);
            }
            businessanalysisModel.SHOPSHORTNAME = drBUSINESSANALYSIS["SHOPSHORTNAME"].ToString();
            businessanalysisModel.BUSINESS_UNIT = drBUSINESSANALYSIS["BUSINESS_UNIT"].ToString();
            if (drBUSINESSANALYSIS["REVENUE_AMOUNT"].ToString() != "" && drBUSINESSANALYSIS["REVENUE_AMOUNT"] != null)
            {
                businessanalysisModel.REVENUE_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["REVENUE_AMOUNT"]);
            }
            if (drBUSINESSANALYSIS["TICKET_AMOUNT"].ToString() != "" && drBUSINESSANALYSIS["TICKET_AMOUNT"] != null)
            {
                businessanalysisModel.TICKET_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["TICKET_AMOUNT"]);
            }
            if (drBUSINESSANALYSIS["SERVERPART_REVENUE"].ToString() != "" && drBUSINESSANALYSIS["SERVERPART_REVENUE"] != null)
            {
                businessanalysisModel.SERVERPART_REVENUE = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["SERVERPART_REVENUE"]);
            }
            if (drBUSINESSANALYSIS["MINIMART_REVENUE"].ToString() != "" && drBUSINESSANALYSIS["MINIMART_REVENUE"] != null)
            {
                businessanalysisModel.MINIMART_REVENUE = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["MINIMART_REVENUE"]);
            }
            if (drBUSINESSANALYSIS["MINTURNOVER"].ToString() != "" && drBUSINESSANALYSIS["MINTURNOVER"] != null)
            {
                businessanalysisModel.MINTURNOVER = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["MINTURNOVER"]);
            }
            if (drBUSINESSANALYSIS["GUARANTEERATIO"].ToString() != "" && drBUSINESSANALYSIS["GUARANTEERATIO"] != null)
            {
                businessanalysisModel.GUARANTEERATIO = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["GUARANTEERATIO"]);
            }
            if (drBUSINESSANALYSIS["SERVERPART_AVGAMOUNT"].ToString() != "" && drBUSINESSANALYSIS["SERVERPART_AVGAMOUNT"] != null)
            {
                businessanalysisModel.SERVERPART_AVGAMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["SERVERPART_AVGAMOUNT"]);
            }
            if (drBUSINESSANALYSIS["MINIMART_AVGAMOUNT"].ToString() != "" && drBUSINESSANALYSIS["MINIMART_AVGAMOUNT"] != null)
            {
                businessanalysisModel.MINIMART_AVGAMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["MINIMART_AVGAMOUNT"]);
            }
            if (drBUSINESSANALYSIS["STATISTICS_DAYS"].ToString() != "" && drBUSINESSANALYSIS["STATISTICS_DAYS"] != null)
            {
                businessanalysisModel.STATISTICS_DAYS = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["STATISTICS_DAYS"]);
            }

            // The date columns go through TranslateDateTime, which receives the raw column text
            // and returns the string stored on the model.
            if (!string.IsNullOrWhiteSpace(drBUSINESSANALYSIS["BUSINESS_STARTDATE"]?.ToString()))
            {
                businessanalysisModel.BUSINESS_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["BUSINESS_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBUSINESSANALYSIS["BUSINESS_ENDDATE"]?.ToString()))
            {
                businessanalysisModel.BUSINESS_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["BUSINESS_ENDDATE"].ToString());
            }
            if (drBUSINESSANALYSIS["BUSINESSPROJECT_ID"].ToString() != "" && drBUSINESSANALYSIS["BUSINESSPROJECT_ID"] != null)
            {
                businessanalysisModel.BUSINESSPROJECT_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["BUSINESSPROJECT_ID"]);
            }
            if (drBUSINESSANALYSIS["PROJECT_STARTDATE"].ToString() != "" && drBUSINESSANALYSIS["PROJECT_STARTDATE"] != null)
            {
                businessanalysisModel.PROJECT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["PROJECT_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBUSINESSANALYSIS["PROJECT_ENDDATE"]?.ToString()))
            {
                businessanalysisModel.PROJECT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["PROJECT_ENDDATE"].ToString());
            }
            // SERVERPARTSHOP_ID is kept as text because the report may overwrite it with a
            // comma-joined list of several shop ids.
            businessanalysisModel.SERVERPARTSHOP_ID = drBUSINESSANALYSIS["SERVERPARTSHOP_ID"].ToString();
            if (drBUSINESSANALYSIS["STATISTICS_STARTDATE"].ToString() != "" && drBUSINESSANALYSIS["STATISTICS_STARTDATE"] != null)
            {
                businessanalysisModel.STATISTICS_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["STATISTICS_STARTDATE"].ToString());
            }
            if (drBUSINESSANALYSIS["STATISTICS_ENDDATE"].ToString() != "" && drBUSINESSANALYSIS["STATISTICS_ENDDATE"] != null)
            {
                businessanalysisModel.STATISTICS_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSANALYSIS["STATISTICS_ENDDATE"].ToString());
            }
            if (drBUSINESSANALYSIS["ACCOUNT_AMOUNT"].ToString() != "" && drBUSINESSANALYSIS["ACCOUNT_AMOUNT"] != null)
            {
                businessanalysisModel.ACCOUNT_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drBUSINESSANALYSIS["ACCOUNT_AMOUNT"]);
            }
            if (drBUSINESSANALYSIS["ACCOUNT_AMOUNTNOTAX"].ToString() != "" && drBUSINESSANALYSIS["ACCOUNT_AMOUNTNOTAX"] != null)
            {
                businessanalysisModel.ACCOUNT_AMOUNTNOTAX = HZQR.Common.TypeParseExtenions.TryParseToDouble(drBUSINESSANALYSIS["ACCOUNT_AMOUNTNOTAX"]);
            }
            if (drBUSINESSANALYSIS["ACCOUNT_DAYS"].ToString() != "" && drBUSINESSANALYSIS["ACCOUNT_DAYS"] != null)
            {
                businessanalysisModel.ACCOUNT_DAYS = HZQR.Common.TypeParseExtenions.TryParseToInt(drBUSINESSANALYSIS["ACCOUNT_DAYS"]);
            }
            if (drBUSINESSANALYSIS["TRANSFER_TYPE"].ToString() != "" && drBUSINESSANALYSIS["TRANSFER_TYPE"] != null)
            {
                businessanalysisModel.TRANSFER_TYPE = HZQR.Common.TypeParseExtenions.TryParseToShort(drBUSINESSANALYSIS["TRANSFER_TYPE"]);
            }
            // RECORD_DATE is copied as the raw string; in the report query it is already formatted
            // as YYYYMMDD, one day before the stored record date.
            if (drBUSINESSANALYSIS["RECORD_DATE"].ToString() != "" && drBUSINESSANALYSIS["RECORD_DATE"] != null)
            {
                businessanalysisModel.RECORD_DATE = drBUSINESSANALYSIS["RECORD_DATE"].ToString();
            }
            // ACCOUNT_AMOUNT_OT is read here, so a row passed in must carry it, whether it comes
            // from the table or is computed as in the report query.
            if (drBUSINESSANALYSIS["ACCOUNT_AMOUNT_OT"].ToString() != "" && drBUSINESSANALYSIS["ACCOUNT_AMOUNT_OT"] != null)
            {
                businessanalysisModel.ACCOUNT_AMOUNT_OT = TypeParseExtenions.TryParseToDecimal(drBUSINESSANALYSIS["ACCOUNT_AMOUNT_OT"]);
            }
        }

        /// <summary>
        /// 获取BUSINESSANALYSIS详细
        /// </summary>
        /// <returns></returns>
        public static BUSINESSANALYSISModel GetBUSINESSANALYSISDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int BUSINESSANALYSISId)
        {
            // A new, empty model is returned when no row matches, so callers get an object with
            // unset fields rather than null.
            BUSINESSANALYSISModel returnModel = new BUSINESSANALYSISModel();
            // The integer id is concatenated straight into the condition, which is possible
            // because the parameter is an int.
            string strWhere = "WHERE BUSINESSANALYSIS_ID = " + BUSINESSANALYSISId;
            DataTable dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS " + strWhere);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is bound; the id is expected to identify a single row.
                BindDataRowToModel(dt.Rows[0], returnModel);
            }
            // The returned model is a fresh instance built for this call.
            return returnModel;
        }

        /// <summary>
        /// 同步BUSINESSANALYSIS
        /// </summary>
        /// <returns></returns>
        public static bool SynchroBUSINESSANALYSIS(SuperMap.RealEstate.ServiceModel.Transaction transaction, BUSINESSANALYSISModel businessanalysisModel)
        {
            // Stays true on both successful paths; the only false result comes from the early
            // return for an unknown id.
            bool bl = true;
            string TableExcuteSQL;
            // Names of model properties that the SQL generator must not write, such as search-only
            // range fields and report-only computed values.
            List<string> FilterList = new List<string>();//过滤字段
            // Date fields are handed to the generator already formatted as yyyyMMddHHmmss, or as
            // the literal NULL when the model field is blank, which clears the column.
            Dictionary<string, string> DateAndPointList = new Dictionary<string, string>();
            string TableName = "PLATFORM_DASHBOARD.T_BUSINESSANALYSIS";//表名
            string KeyID = "BUSINESSANALYSIS_ID";//表的ID
            string SeqName = "SEQ_BUSINESSANALYSIS";//表的ID的Seq
            // One data-access object serves the existence check, the sequence read and the final
            // statement, all on the same transaction.
            CATERINGGROSSMARGIN CATERINGGROSSMARGIN = new CATERINGGROSSMARGIN(transaction);
            FilterList.Add("SERVERPART_IDS");
            FilterList.Add("SERVERPART_TYPES");
            FilterList.Add("BUSINESS_TRADES");
            FilterList.Add("BUSINESS_PTRADES");
            FilterList.Add("BUSINESS_STARTDATE_Start");
            FilterList.Add("BUSINESS_STARTDATE_End");
            FilterList.Add("BUSINESS_ENDDATE_Start");
            FilterList.Add("BUSINESS_ENDDATE_End");
            FilterList.Add("PROJECT_STARTDATE_Start");
            FilterList.Add("PROJECT_STARTDATE_End");
            FilterList.Add("PROJECT_ENDDATE_Start");
            FilterList.Add("PROJECT_ENDDATE_End");
            FilterList.Add("BUSINESS_TRADETYPE");
            FilterList.Add("BUSINESS_TRADECOUNT");
            FilterList.Add("SPREGIONTYPE_ID");
            FilterList.Add("SPREGIONTYPE_NAME");
            FilterList.Add("SPREGIONTYPE_INDEX");
            FilterList.Add("VEHICLE_DAYS");
            FilterList.Add("SECTIONFLOW_NUM");
            FilterList.Add("SERVERPART_FLOW");
            FilterList.Add("SECTIONFLOW_AVGNUM");
            FilterList.Add("SERVERPART_AVGFLOW");
            FilterList.Add("MINVEHICLE_COUNT");
            FilterList.Add("MINVEHICLE_AVGCOUNT");
            FilterList.Add("PROFIT_AMOUNT");
            // DateTime.Parse throws on an unreadable date string, so a bad value stops the save
            // before any SQL runs.
            if (!string.IsNullOrWhiteSpace(businessanalysisModel.BUSINESS_STARTDATE))
            {
                DateAndPointList.Add("BUSINESS_STARTDATE", DateTime.Parse(businessanalysisModel.BUSINESS_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                DateAndPointList.Add("BUSINESS_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(businessanalysisModel.BUSINESS_ENDDATE))
            {
                DateAndPointList.Add("BUSINESS_ENDDATE", DateTime.Parse(businessanalysisModel.BUSINESS_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                DateAndPointList.Add("BUSINESS_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(businessanalysisModel.PROJECT_STARTDATE))
            {
                DateAndPointList.Add("PROJECT_STARTDATE", DateTime.Parse(businessanalysisModel.PROJECT_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                DateAndPointList.Add("PROJECT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(businessanalysisModel.PROJECT_ENDDATE))
            {
                DateAndPointList.Add("PROJECT_ENDDATE", DateTime.Parse(businessanalysisModel.PROJECT_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                DateAndPointList.Add("PROJECT_ENDDATE", "NULL");
            }
            // A model that carries an id is treated as an update of an existing row.
            if (businessanalysisModel.BUSINESSANALYSIS_ID != null)
            {
                string strWhere = " WHERE BUSINESSANALYSIS_ID = " + businessanalysisModel.BUSINESSANALYSIS_ID;
                // The existence check runs first, so an id that is not in the table cannot produce
                // an insert under a caller-chosen key.
                if (CATERINGGROSSMARGIN.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS" + strWhere).Rows.Count > 0)
                {
                    // Mode 1 together with the key filter builds the statement for the existing
                    // row.
                    TableExcuteSQL = OperationDataHelper<BUSINESSANALYSISModel>.GetTableExcuteSQL(businessanalysisModel, 1, TableName, KeyID, SeqName, DateAndPointList, FilterList, strWhere);//获取执行语句
                }
                else
                {
                    // Nothing is written when the id is missing from the table.
                    return false;
                }
            }
            else
            {
                //调用序列
                DataTable seqDT = CATERINGGROSSMARGIN.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                // The next sequence value is written back onto the passed model, so after the call
                // the caller can read the id of the new row.
                businessanalysisModel.BUSINESSANALYSIS_ID = TypeParseExtenions.TryParseToInt(seqDT.Rows[0][0]);
                // Mode 0 with no filter builds the statement for a new row carrying the id just
                // drawn.
                TableExcuteSQL = OperationDataHelper<BUSINESSANALYSISModel>.GetTableExcuteSQL(businessanalysisModel, 0, TableName, KeyID, SeqName, DateAndPointList, FilterList, "");//获取执行语句
            }
            // Any database error surfaces as an exception from here rather than as a false result.
            CATERINGGROSSMARGIN.ExecuteNonQuery(TableExcuteSQL);
            return bl;
        }
        /// <summary>
        /// 删除BUSINESSANALYSIS
        /// </summary>
        /// <returns></returns>
        public static bool DeleteBUSINESSANALYSIS(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? BUSINESSANALYSISId)
        {
            bool Result = false;
            return Result;
        }
        #region 业态分析报表
        /// <summary>
        /// Builds the report: loads business rows joined with service-area data, merges the rows of
        /// two fixed service areas, loads traffic totals, then for each business row adds profit,
        /// trade count, traffic sums and averages and a trade status, and finally keeps only rows
        /// that pass the status filter and the indicator ranges in SearchKeyName/SearchKeyValue.
        /// </summary>
        public static List<BUSINESSANALYSISModel> GetBusinessAnalysisReport(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartId, string ServerpartType, string BusinessTrade, string BusinessTradeType, string StartMonth, string EndMonth, string DueStartDate, string DueEndDate, string SearchKeyName, string SearchKeyValue, int ContainHoliday)
        {
            // Multiplier used to scale the daily revenue (REVENUE_AMOUNT / STATISTICS_DAYS) to a
            // thirty-day figure when the REVENUE_AMOUNT indicator is checked.
            var SalesThreshold = 30;
            // The holiday filter is always applied to the business rows, matching HOLIDAY_TYPE
            // exactly to the ContainHoliday value.
            var _whr = " AND A.HOLIDAY_TYPE = " + ContainHoliday;
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                _whr += " AND A.SERVERPART_ID IN (" + GetNumberList(ServerpartId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartType))
            {
                _whr += " AND B.SERVERPART_TYPE IN (" + GetNumberList(ServerpartType) + ")";
            }
            // Built as a DataTable.Select expression, not SQL, and applied to the loaded rows in
            // the final loop.
            var TypeWhere = "";
            if (!string.IsNullOrWhiteSpace(BusinessTrade))
            {
                AUTOSTATISTICS AUTOSTATISTICS = new AUTOSTATISTICS(transaction);
                // BusinessTrade is passed by ref and rewritten by AUTOSTATISTICS.GetSubType before
                // it goes into the IN list, so the in-memory filter uses the returned list rather
                // than the caller's text.
                AUTOSTATISTICS.GetSubType(ref BusinessTrade, BusinessTrade, "", false, "2000", "", "", null);
                TypeWhere += (TypeWhere == "" ? "" : " and ") + "BUSINESS_TRADE in (" + BusinessTrade + ")";
            }
            if (!string.IsNullOrWhiteSpace(DueStartDate))
            {
                // The due-date bounds compare PROJECT_ENDDATE with a yyyyMMdd number inside the
                // in-memory filter; DateTime.Parse throws on unreadable input.
                TypeWhere += (TypeWhere == "" ? "" : " and ") + "PROJECT_ENDDATE >= " + DateTime.Parse(DueStartDate).ToString("yyyyMMdd");
            }
            if (!string.IsNullOrWhiteSpace(DueEndDate))
            {
                TypeWhere += (TypeWhere == "" ? "" : " and ") + "PROJECT_ENDDATE <= " + DateTime.Parse(DueEndDate).ToString("yyyyMMdd");
            }
            //总业态数据
            var _sql = string.Format(@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    B.SERVERPART_TYPE,B.EXPRESSWAY_NAME,A.BUSINESS_TRADE,A.BUSINESS_PTRADE,
                    A.BUSINESS_SHOPCOUNT,A.SHOPSHORTNAME,A.BUSINESS_UNIT,A.SERVERPARTSHOP_ID,
                    A.STATISTICS_DAYS,A.REVENUE_AMOUNT,A.TICKET_AMOUNT,A.MINIMART_REVENUE,
                    A.SERVERPART_AVGAMOUNT,A.MINIMART_AVGAMOUNT,A.BUSINESSPROJECT_ID,
                    A.MINTURNOVER,A.GUARANTEERATIO,A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,
                    A.BUSINESS_STARTDATE,A.BUSINESS_ENDDATE,A.TRANSFER_TYPE,
                    A.SERVERPART_REVENUE,A.ACCOUNT_AMOUNT,A.ACCOUNT_AMOUNTNOTAX,A.ACCOUNT_DAYS,
                    A.STATISTICS_STARTDATE,A.STATISTICS_ENDDATE,A.BUSINESSANALYSIS_ID,
                    CASE WHEN A.BUSINESSPROJECT_ID IS NULL AND A.REVENUE_AMOUNT = A.ACCOUNT_AMOUNT 
                        THEN CASE WHEN A.SHOPSHORTNAME IN ('自营超市','加油站便利店') 
                            THEN ROUND(A.ACCOUNT_AMOUNTNOTAX * 0.25,2) ELSE ROUND(A.ACCOUNT_AMOUNTNOTAX * 0.2,2) END 
                        ELSE A.ACCOUNT_AMOUNTNOTAX END AS ACCOUNT_AMOUNT_OT,
                    TO_CHAR(A.RECORD_DATE - 1,'YYYYMMDD') AS RECORD_DATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSANALYSIS A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID{0}", _whr);
            // ACCOUNT_AMOUNT_OT is computed in SQL: when a row has no project and its revenue
            // equals its account amount, it is ACCOUNT_AMOUNTNOTAX rounded to two places times
            // 0.25 for the two listed shop names and 0.2 otherwise, so 1000 gives 250 or 200; in
            // every other case it is ACCOUNT_AMOUNTNOTAX itself.
            DataTable AnalysisDT = new RAWMATERIALRANK(transaction).ExecuteDataTable(_sql);
            //特殊服务区/外包门店处理
            if (AnalysisDT.Select("SERVERPART_ID in (420,421)").Length > 0)
            {
                // Only rows of these two service areas that carry a project id are rewritten;
                // their rows without a project are dropped after the loop.
                foreach (DataRow _row in AnalysisDT.Select("SERVERPART_ID in (420,421) and BUSINESSPROJECT_ID is not null"))
                {
                    // For area 421 each project row takes over the whole area: the shop ids of
                    // every 421 row are joined with commas, and the revenue becomes the sum over
                    // all of them.
                    if (_row["SERVERPART_ID"].ToString() == "421")
                    {
                        AnalysisDT.DefaultView.RowFilter = "SERVERPART_ID = 421";
                        // The view filter is set only so that ToTable returns the rows to join;
                        // Compute on the next line applies its own filter to the table and ignores
                        // the view.
                        _row["SERVERPARTSHOP_ID"] = CommonHelper.JoinStrFromDataTable(AnalysisDT.DefaultView.ToTable(), "SERVERPARTSHOP_ID", ",", "");
                        _row["REVENUE_AMOUNT"] = AnalysisDT.Compute("sum(REVENUE_AMOUNT)", "SERVERPART_ID = 421");
                        // Days are counted inclusively from the translated statistics dates, so a
                        // start and end on the same day give 1.
                        _row["STATISTICS_DAYS"] = (DateTime.Parse(_row["STATISTICS_ENDDATE"]?.ToString().TranslateDateTime()) - DateTime.Parse(_row["STATISTICS_STARTDATE"]?.ToString().TranslateDateTime())).Days + 1;
                        _row["SHOPSHORTNAME"] = "整体外包";
                    }
                    else if (_row["SHOPSHORTNAME"].ToString() != "麦当劳")
                    {
                        // For area 420 the merge covers every row except the one shop name that is
                        // excluded here, and that shop's own row is left unchanged.
                        AnalysisDT.DefaultView.RowFilter = "SERVERPART_ID = 420 and SHOPSHORTNAME <> '麦当劳'";
                        _row["SERVERPARTSHOP_ID"] = CommonHelper.JoinStrFromDataTable(AnalysisDT.DefaultView.ToTable(), "SERVERPARTSHOP_ID", ",", "");
                        _row["REVENUE_AMOUNT"] = AnalysisDT.Compute("sum(REVENUE_AMOUNT)", "SERVERPART_ID = 420 and SHOPSHORTNAME <> '麦当劳'");
                        _row["STATISTICS_DAYS"] = (DateTime.Parse(_row["STATISTICS_ENDDATE"]?.ToString().TranslateDateTime()) - DateTime.Parse(_row["STATISTICS_STARTDATE"]?.ToString().TranslateDateTime())).Days + 1;
                        _row["SHOPSHORTNAME"] = "外包门店";
                    }
                }
                // Replaces the filter left by the loop and drops the now-merged rows without a
                // project, keeping every row from other areas.
                AnalysisDT.DefaultView.RowFilter = "SERVERPART_ID not in (420,421) or BUSINESSPROJECT_ID is not null";
                AnalysisDT = AnalysisDT.DefaultView.ToTable();
            }
            //车流量数据(默认时间范围取服务区30号快照数据，若筛选加班及节假日则取车流量月报统计数据)
            var _isEndPeriod = false;
            // Without a holiday choice of 1 or 2 and without a month range, traffic comes from the
            // T_BAYONETANALYSIS snapshot; otherwise the monthly traffic table is summed.
            if (ContainHoliday != 1 && ContainHoliday != 2 && string.IsNullOrWhiteSpace(StartMonth) && string.IsNullOrWhiteSpace(EndMonth))
            {
                _whr = "1 = 1";
                if (!string.IsNullOrWhiteSpace(ServerpartId))
                {
                    _whr = "A.SERVERPART_ID IN (" + GetNumberList(ServerpartId) + ")";
                }
                // The snapshot stores daily averages, so totals are rebuilt as average times days,
                // and the averages are returned as they are.
                _sql = string.Format(@"SELECT
		                                A.SERVERPART_ID,
		                                A.SECTIONFLOW_NUM * A.SECTIONFLOW_DAYS AS SECTIONFLOW_NUM,
		                                A.SERVERPART_TOTALFLOW AS SERVERPART_FLOW,A.STATISTICS_DAYS,
		                                A.MINVEHICLE_COUNT * A.STATISTICS_DAYS AS MINVEHICLE_COUNT,
		                                A.SECTIONFLOW_NUM AS SECTIONFLOW_AVGNUM,
		                                A.SERVERPART_FLOW AS SERVERPART_AVGFLOW,
		                                A.MINVEHICLE_COUNT AS MINVEHICLE_AVGCOUNT 
	                                FROM 
		                                PLATFORM_DASHBOARD.T_BAYONETANALYSIS A 
	                                WHERE 
		                                {0}", _whr);
                // Tells the per-row code that averages can be summed directly instead of being
                // derived from totals.
                _isEndPeriod = true;
            }
            else
            {
                _whr = "";
                // Values 1 and 2 select either the listed HOLIDAY_TYPE values or all others; any
                // other value applies no holiday filter to the monthly rows.
                if (ContainHoliday == 1)
                {
                    _whr = " AND HOLIDAY_TYPE IN (2,4,6,8)";
                }
                if (ContainHoliday == 2)
                {
                    _whr = " AND HOLIDAY_TYPE NOT IN (2,4,6,8)";
                }
                if (!string.IsNullOrWhiteSpace(ServerpartId))
                {
                    _whr += " AND A.SERVERPART_ID IN (" + GetNumberList(ServerpartId) + ")";
                }
                if (!string.IsNullOrWhiteSpace(StartMonth))
                {
                    // The month bounds go through GetNumberList, so only a plain integer survives;
                    // other text leaves nothing after the comparison sign.
                    _whr += " AND STATISTICS_MONTH >= " + GetNumberList(StartMonth);
                }
                if (!string.IsNullOrWhiteSpace(EndMonth))
                {
                    _whr += " AND STATISTICS_MONTH <= " + GetNumberList(EndMonth);
                }
                _sql = string.Format(@"SELECT
		                                A.SERVERPART_ID,A.SERVERPART_REGION,
		                                SUM(A.SECTIONFLOW_NUM) AS SECTIONFLOW_NUM,
		                                SUM(A.SERVERPART_FLOW) AS SERVERPART_FLOW,
		                                SUM(A.STATISTICS_DAYS) AS STATISTICS_DAYS,
		                                SUM(A.MINVEHICLE_COUNT) AS MINVEHICLE_COUNT 
	                                FROM 
		                                HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH A 
	                                WHERE 
		                                A.SECTIONFLOWMONTH_STATE = 1{0} 
	                                GROUP BY 
		                                A.SERVERPART_ID,A.SERVERPART_REGION", _whr);
            }
            // One row per service area and region comes back, so a service area can have several
            // traffic rows.
            DataTable SectionflowDT = new BAYONET(transaction).ExecuteDataTable(_sql);
            var _ReturnList = new List<BUSINESSANALYSISModel>();
            // The traffic query has already run by this point, but an empty business set ends the
            // report with an empty list.
            if (AnalysisDT.Rows.Count == 0)
            {
                return _ReturnList;
            }
            //取里程碑预警数据
            if (string.IsNullOrWhiteSpace(ServerpartId))
            {
                // When no service area was given, the warning query covers every service area
                // present in the loaded business rows.
                ServerpartId = CommonHelper.JoinStrFromDataTable(AnalysisDT, "SERVERPART_ID", ",", "");
            }
            // Warnings are loaded once for all service areas and then searched in memory for each
            // business row.
            _sql = "SELECT * FROM PLATFORM_DASHBOARD.T_PERIODWARNING WHERE SERVERPART_ID IN (" + GetNumberList(ServerpartId) + ")";
            DataTable PeriodDT = new RAWMATERIALRANK(transaction).ExecuteDataTable(_sql);
            //循环业态数据
            foreach (DataRow _dr in AnalysisDT.Select(TypeWhere, "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE,SHOPSHORTNAME"))
            {
                // The traffic filter keeps only rows with positive STATISTICS_DAYS, which also
                // keeps the divisions further down from dividing by zero.
                _whr = "SERVERPART_ID = " + _dr["SERVERPART_ID"]?.ToString() + " and STATISTICS_DAYS > 0";
                var _model = new BUSINESSANALYSISModel();
                BindDataRowToModel(_dr, _model);
                // When several warnings exist for the project, the one with the latest ENDDATE
                // supplies PROFIT_AMOUNT.
                if (_model.BUSINESSPROJECT_ID != null && PeriodDT.Select("BUSINESSPROJECT_ID = " + _model.BUSINESSPROJECT_ID).Length > 0)
                {
                    _model.PROFIT_AMOUNT = TypeParseExtenions.TryParseToDecimal(PeriodDT.Select("BUSINESSPROJECT_ID = " + _model.BUSINESSPROJECT_ID, "ENDDATE desc")[0]["PROFIT_AMOUNT"]);
                }
                _model.SPREGIONTYPE_NAME = _dr["SPREGIONTYPE_NAME"].ToString();
                if (_dr["SPREGIONTYPE_ID"].ToString() != "")
                {
                    _model.SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(_dr["SPREGIONTYPE_ID"]);
                }
                if (_dr["SPREGIONTYPE_INDEX"].ToString() != "")
                {
                    _model.SPREGIONTYPE_INDEX = TypeParseExtenions.TryParseToInt(_dr["SPREGIONTYPE_INDEX"]);
                }
                // Counts the business rows of the same service area whose BUSINESS_ENDDATE is not
                // before RECORD_DATE; the comparison is between two columns of the same row.
                _model.BUSINESS_TRADECOUNT = AnalysisDT.Select("SERVERPART_ID = " + _dr["SERVERPART_ID"]?.ToString() + " and BUSINESS_ENDDATE >= RECORD_DATE").Length;
                // Rows without matching traffic keep null traffic fields, which later makes any
                // traffic indicator in SearchKeyName exclude them.
                if (SectionflowDT.Select(_whr).Length > 0)
                {
                    // Traffic days take the maximum across region rows, while the counts are added
                    // across them.
                    _model.VEHICLE_DAYS = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("max(STATISTICS_DAYS)", _whr));
                    _model.SECTIONFLOW_NUM = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(SECTIONFLOW_NUM)", _whr));
                    _model.SERVERPART_FLOW = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(SERVERPART_FLOW)", _whr));
                    _model.MINVEHICLE_COUNT = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(MINVEHICLE_COUNT)", _whr));
                    // In snapshot mode the stored averages of the regions are summed.
                    if (_isEndPeriod)
                    {
                        _model.SECTIONFLOW_AVGNUM = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(SECTIONFLOW_AVGNUM)", _whr));
                        _model.SERVERPART_AVGFLOW = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(SERVERPART_AVGFLOW)", _whr));
                        _model.MINVEHICLE_AVGCOUNT = TypeParseExtenions.TryParseToInt(SectionflowDT.Compute("sum(MINVEHICLE_AVGCOUNT)", _whr));
                    }
                    else
                    {
                        // In monthly mode each region's average is its total divided by its days
                        // using integer division, and the results are added; for example 3000 over
                        // 30 days and 3100 over 31 days give 100 + 100 = 200.
                        foreach (DataRow _sdr in SectionflowDT.Select(_whr))
                        {
                            if (_model.SECTIONFLOW_AVGNUM == null)
                            {
                                // The first region sets the value because adding to null would
                                // leave it null.
                                _model.SECTIONFLOW_AVGNUM = TypeParseExtenions.TryParseToInt(_sdr["SECTIONFLOW_NUM"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                            else
                            {
                                _model.SECTIONFLOW_AVGNUM += TypeParseExtenions.TryParseToInt(_sdr["SECTIONFLOW_NUM"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                            if (_model.SERVERPART_AVGFLOW == null)
                            {
                                _model.SERVERPART_AVGFLOW = TypeParseExtenions.TryParseToInt(_sdr["SERVERPART_FLOW"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                            else
                            {
                                _model.SERVERPART_AVGFLOW += TypeParseExtenions.TryParseToInt(_sdr["SERVERPART_FLOW"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                            if (_model.MINVEHICLE_AVGCOUNT == null)
                            {
                                _model.MINVEHICLE_AVGCOUNT = TypeParseExtenions.TryParseToInt(_sdr["MINVEHICLE_COUNT"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                            else
                            {
                                _model.MINVEHICLE_AVGCOUNT += TypeParseExtenions.TryParseToInt(_sdr["MINVEHICLE_COUNT"]) / TypeParseExtenions.TryParseToInt(_sdr["STATISTICS_DAYS"]);
                            }
                        }
                    }
                }
                //计算业态状态
                if (string.IsNullOrWhiteSpace(_model.PROJECT_ENDDATE))
                {
                    // With no project end date, BUSINESS_PTRADE 222 gives status 1 and anything
                    // else, including null, gives 2; any row with a project end date gets status
                    // 3.
                    if (_model.BUSINESS_PTRADE != null && _model.BUSINESS_PTRADE == 222)
                    {
                        _model.BUSINESS_TRADETYPE = 1;
                    }
                    else
                    {
                        _model.BUSINESS_TRADETYPE = 2;
                    }
                }
                else
                {
                    _model.BUSINESS_TRADETYPE = 3;
                }
                // The status filter is a substring test on the caller's text, so "1,3" keeps
                // statuses 1 and 3 and drops 2.
                if (!string.IsNullOrWhiteSpace(BusinessTradeType))
                {
                    if (!BusinessTradeType.Contains(_model.BUSINESS_TRADETYPE.ToString()))
                    {
                        continue;
                    }
                }
                // Stays true unless an indicator range rejects the row; it decides whether the
                // model is added.
                var _switch = true;
                {
                    //根据选择指标做 门店分析 查询
                    if (!string.IsNullOrWhiteSpace(SearchKeyName))
                    {
                        //日销售额
                        decimal _day_rev_sum = 0;
                        // With null or zero days the daily revenue stays 0 rather than dividing by
                        // zero.
                        if (_model.STATISTICS_DAYS > 0)
                        {
                            // For example a revenue of 6000 over 20 days gives 300 per day, times
                            // 30 gives 9000.00.
                            _day_rev_sum = Math.Round((decimal)(_model.REVENUE_AMOUNT / _model.STATISTICS_DAYS * SalesThreshold), 2);
                        }
                        // SearchKeyName and SearchKeyValue are parallel comma lists: the i-th
                        // value gives the range for the i-th indicator name.
                        for (int i = 0; i < SearchKeyName.Split(',').Length; i++)
                        {
                            int _order_ = 0;
                            decimal? _fieldValue_ = null;
                            // Only the REVENUE_AMOUNT indicator uses the scaled daily figure; the
                            // others are read from the model unchanged.
                            switch (SearchKeyName.Split(',')[i])
                            {
                                case "REVENUE_AMOUNT":
                                    _fieldValue_ = _day_rev_sum;
                                    break;
                                case "MINIMART_REVENUE":
                                    _fieldValue_ = _model.MINIMART_REVENUE;
                                    break;
                                case "SERVERPART_REVENUE":
                                    _fieldValue_ = _model.SERVERPART_REVENUE;
                                    break;
                                case "MINTURNOVER":
                                    _fieldValue_ = _model.MINTURNOVER;
                                    break;
                                case "GUARANTEERATIO":
                                    _fieldValue_ = _model.GUARANTEERATIO;
                                    break;
                                case "SECTIONFLOW_AVGNUM":
                                    _fieldValue_ = _model.SECTIONFLOW_AVGNUM;
                                    break;
                                case "SERVERPART_AVGFLOW":
                                    _fieldValue_ = _model.SERVERPART_AVGFLOW;
                                    break;
                                case "MINVEHICLE_AVGCOUNT":
                                    _fieldValue_ = _model.MINVEHICLE_AVGCOUNT;
                                    break;
                            }
                            // An indicator name not listed above, or a model value that is null,
                            // leaves the value null and excludes the row.
                            if (_fieldValue_ != null)
                            {
                                // Each range is split on '|': the first part is the lower bound
                                // and any later part is an upper bound, and a blank part leaves
                                // that side open; for example "100|500" keeps 300 and rejects 80
                                // and 600.
                                for (int j = 0; j < SearchKeyValue.Split(',')[i].Split('|').Length; _order_++, j++)
                                {
                                    var _val = SearchKeyValue.Split(',')[i].Split('|')[j];
                                    if (_order_ == 0)
                                    {
                                        // Bounds are inclusive, because only values strictly
                                        // outside them reject the row.
                                        if (!string.IsNullOrWhiteSpace(_val) && _fieldValue_ < _val.TryParseToDecimal())
                                        {
                                            _switch = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrWhiteSpace(_val))
                                        {
                                            // Every part after the first is checked as an upper
                                            // bound.
                                            if (_fieldValue_ > _val.TryParseToDecimal())
                                            {
                                                _switch = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Leaves the indicator loop at once, because a single failed
                                // indicator excludes the row.
                                _switch = false;
                                break;
                            }
                            if (!_switch) break;
                        }
                    }
                    // Rows are added in the sort order of the Select above, that is by region
                    // type, service area and shop short name.
                    if (_switch)
                    {
                        _ReturnList.Add(_model);
                    }
                }
            }
            // Only rows that passed the status filter and every indicator range are returned.
            return _ReturnList;
        }
        #endregion

        /// <summary>
        /// 转义过滤表达式中 like 的取值
        /// </summary>
        /// <returns></returns>
        private static string EscapeLikeValue(object value)
        {
            // Makes text safe to use inside a single-quoted DataView LIKE pattern.
            StringBuilder sb = new StringBuilder();
            // Null becomes an empty string, so the pattern becomes '%%' and matches every non-null
            // value.
            foreach (char c in (value?.ToString() ?? ""))
            {
                // Wildcard and bracket characters are wrapped in brackets so they match literally;
                // for example "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // A single quote is doubled so it cannot end the quoted literal early; "O'K"
                    // becomes "O''K".
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 只保留逗号分隔列表中的数字
        /// </summary>
        /// <returns></returns>
        private static string GetNumberList(object value)
        {
            List<string> numbers = new List<string>();
            // Null gives an empty result; each comma-separated token is trimmed before parsing.
            foreach (string item in (value?.ToString() ?? "").Split(','))
            {
                long number;
                // Tokens that are not whole numbers in the long range are dropped, and the rest
                // are rewritten in canonical form, so "007" becomes "7".
                if (long.TryParse(item.Trim(), out number))
                {
                    numbers.Add(number.ToString());
                }
            }
            // For example " 12, x,3" returns "12,3"; when no token parses, the result is an empty
            // string.
            return string.Join(",", numbers);
        }
    }
}
