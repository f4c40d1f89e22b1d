/*
 * Reads, writes and soft-deletes rows of FINANCE_STORAGE.T_BUDGETDETAIL_AH. Each statement runs
 * through a FINANCEPROINST built on the caller's transaction, so all the statements join that
 * transaction. Query results come back as DataTables, and BindDataRowToModel copies them into
 * BUDGETDETAIL_AHModel objects. The list query filters in SQL first, then does keyword matching,
 * sorting and paging in memory. SynchroBUDGETDETAIL_AH updates or inserts based on the model's ID.
 * SetBudgetDetailAHList loads the existing rows for one project and account, merges their IDs and
 * running totals into the incoming models, derives percentages and yearly totals, and saves each
 * model through SynchroBUDGETDETAIL_AH.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 单位年度预算明细信息处理类
    /// </summary>
    public class BUDGETDETAILAHHelper
    {
        /// <summary>
        /// 获取单位年度预算明细信息
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">搜索实体类</param> 
        /// <returns></returns>
        public static List<BUDGETDETAIL_AHModel> GetBUDGETDETAIL_AHList(
             Transaction transaction,
            ref int TotalCount,
            SearchModel<BUDGETDETAIL_AHModel> searchModel)
        {
            List<BUDGETDETAIL_AHModel> lstBUDGETDETAIL_AH = new List<BUDGETDETAIL_AHModel>();
            string strWhere = "";
            string strParameter = "";

            // Without a SearchParameter no WHERE clause is built and the whole table is read.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL receives the two month-bound property names along with the
                // parameter. The bounds themselves are added below as SUBSTR comparisons against a
                // yyyyMM number. Each one is joined with WHERE or AND, depending on whether a
                // clause already exists.
                strWhere = OperationDataHelper<BUDGETDETAIL_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End");
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // DateTime.Parse throws on text it cannot read. A parsed start is reduced to
                    // its year and month, so any day of month M in year Y gives the condition >=
                    // Y*100+M, for example 202403.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(STATISTICS_MONTH,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    // The end bound works the same way, so a day in month 6 of 2024 gives <=
                    // 202406.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(STATISTICS_MONTH,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
            }


            //查询条件
            DataTable dtBUDGETDETAIL_AH = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteDataTable(@"SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH" + strWhere);
            // Keyword matching runs in memory on the fetched rows, not in SQL. Each
            // comma-separated name in Key becomes a bracketed column, and the conditions are ORed.
            // For Key 'ACCOUNT_CODE,STAFF_NAME' and Value 'a%', the filter is [ACCOUNT_CODE] like
            // '%a[%]%' or [STAFF_NAME] like '%a[%]%'. A name that is not a column of the table
            // makes the RowFilter assignment throw.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string likeValue = EscapeRowFilterLikeValue(searchModel.keyWord.Value);
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // Backslashes and closing brackets in the column name are escaped, so the name
                    // cannot end the bracketed column reference early.
                    strParameter += (strParameter == "" ? "" : " or ") + "[" + item.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + likeValue + "%'";
                }
            }
            //模糊查询条件
            if (strParameter != "")
            {
                dtBUDGETDETAIL_AH.DefaultView.RowFilter = strParameter;
            }

            //排序
            dtBUDGETDETAIL_AH.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the count and
            // paging below see only matching rows, in sort order. An empty or null SortStr keeps
            // the fetched order.
            dtBUDGETDETAIL_AH = dtBUDGETDETAIL_AH.DefaultView.ToTable();

            //总数
            TotalCount = dtBUDGETDETAIL_AH.Rows.Count;
            //分页
            dtBUDGETDETAIL_AH = CommonHelper.GetDataTableWithPageSize(dtBUDGETDETAIL_AH, searchModel.PageSize, searchModel.PageIndex);

            // TotalCount was taken before paging, so it reports every match, while only the
            // requested page is turned into models.
            foreach (DataRow item in dtBUDGETDETAIL_AH.Rows)
            {
                BUDGETDETAIL_AHModel budgetdetail_ahModel = new BUDGETDETAIL_AHModel();
                BindDataRowToModel(item, budgetdetail_ahModel);
                lstBUDGETDETAIL_AH.Add(budgetdetail_ahModel);
            }
            return lstBUDGETDETAIL_AH;
        }

        /// <summary>
        /// 转义 RowFilter LIKE 条件中的字符串值
        /// </summary>
        private static string EscapeRowFilterLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            // A null value is treated as empty, which turns the LIKE pattern into '%%'.
            foreach (char c in value ?? "")
            {
                switch (c)
                {
                    // Single quotes are doubled because the value sits inside a quoted RowFilter
                    // literal.
                    case '\'': sb.Append("''"); break;
                    case '*':
                    case '%':
                    case '[':
                    // Wildcards and brackets are wrapped in brackets so they match literally. For
                    // example, '50%' becomes '50[%]'.
                    case ']': sb.Append('[').Append(c).Append(']'); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// DataRow转实体
        /// </summary>
        /// <param name="drBUDGETDETAIL_AH">行对象</param>
        /// <param name="budgetdetail_ahModel">单位年度预算明细信息</param>
        public static void BindDataRowToModel(DataRow drBUDGETDETAIL_AH, BUDGETDETAIL_AHModel budgetdetail_ahModel)
        {
            // Every column read here must exist in the row, or the DataRow indexer throws. A
            // DBNull field converts to an empty string, so the guarded fields skip assignment and
            // keep the model's current value.
            if (drBUDGETDETAIL_AH["BUDGETDETAIL_AH_ID"].ToString() != "")
            {
                budgetdetail_ahModel.BUDGETDETAIL_AH_ID = drBUDGETDETAIL_AH["BUDGETDETAIL_AH_ID"].TryParseToInt();
            }
            if (drBUDGETDETAIL_AH["BUDGETPROJECT_AH_ID"].ToString() != "")
            {
                budgetdetail_ahModel.BUDGETPROJECT_AH_ID = drBUDGETDETAIL_AH["BUDGETPROJECT_AH_ID"].TryParseToInt();
            }
            // Text columns are copied without a check, so a DBNull value becomes an empty string
            // rather than null.
            budgetdetail_ahModel.ACCOUNT_PCODE = drBUDGETDETAIL_AH["ACCOUNT_PCODE"].ToString();
            budgetdetail_ahModel.ACCOUNT_CODE = drBUDGETDETAIL_AH["ACCOUNT_CODE"].ToString();
            if (drBUDGETDETAIL_AH["STATISTICS_MONTH"].ToString() != "")
            {
                budgetdetail_ahModel.STATISTICS_MONTH = drBUDGETDETAIL_AH["STATISTICS_MONTH"].TryParseToInt();
            }
            if (drBUDGETDETAIL_AH["BUDGETDETAIL_AMOUNT"].ToString() != "")
            {
                budgetdetail_ahModel.BUDGETDETAIL_AMOUNT = drBUDGETDETAIL_AH["BUDGETDETAIL_AMOUNT"].TryParseToDouble();
            }
            if (drBUDGETDETAIL_AH["REVENUE_AMOUNT"].ToString() != "")
            {
                budgetdetail_ahModel.REVENUE_AMOUNT = drBUDGETDETAIL_AH["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (!string.IsNullOrWhiteSpace(drBUDGETDETAIL_AH["UPDATE_TIME"].ToString()))
            {
                // UPDATE_TIME goes through TranslateDateTime, while OPERATE_DATE below keeps the
                // raw ToString text of the field.
                budgetdetail_ahModel.UPDATE_TIME = HZQR.Common.Common.Common.TranslateDateTime(drBUDGETDETAIL_AH["UPDATE_TIME"].ToString());
            }
            if (drBUDGETDETAIL_AH["BUDGETDETAIL_AH_STATE"].ToString() != "")
            {
                budgetdetail_ahModel.BUDGETDETAIL_AH_STATE = drBUDGETDETAIL_AH["BUDGETDETAIL_AH_STATE"].TryParseToShort();
            }
            if (drBUDGETDETAIL_AH["STAFF_ID"].ToString() != "")
            {
                budgetdetail_ahModel.STAFF_ID = drBUDGETDETAIL_AH["STAFF_ID"].TryParseToInt();
            }
            budgetdetail_ahModel.STAFF_NAME = drBUDGETDETAIL_AH["STAFF_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drBUDGETDETAIL_AH["OPERATE_DATE"].ToString()))
            {
                budgetdetail_ahModel.OPERATE_DATE = drBUDGETDETAIL_AH["OPERATE_DATE"].ToString();
            }
            budgetdetail_ahModel.BUDGETDETAIL_AH_DESC = drBUDGETDETAIL_AH["BUDGETDETAIL_AH_DESC"].ToString();
            // ACCOMPLISH and YEARPROGRESS are stored as text, such as the percentage strings like
            // '25%' built by SetBudgetDetailAHList.
            if (drBUDGETDETAIL_AH["ACCOMPLISH"].ToString() != "")
            {
                budgetdetail_ahModel.ACCOMPLISH = drBUDGETDETAIL_AH["ACCOMPLISH"].ToString();
            }
            if (drBUDGETDETAIL_AH["YEARBUDGET"].ToString() != "")
            {
                budgetdetail_ahModel.YEARBUDGET = drBUDGETDETAIL_AH["YEARBUDGET"].TryParseToDouble();
            }
            if (drBUDGETDETAIL_AH["YEARTOTAL"].ToString() != "")
            {
                budgetdetail_ahModel.YEARTOTAL = drBUDGETDETAIL_AH["YEARTOTAL"].TryParseToDouble();
            }
            if (drBUDGETDETAIL_AH["YEARPROGRESS"].ToString() != "")
            {
                budgetdetail_ahModel.YEARPROGRESS = drBUDGETDETAIL_AH["YEARPROGRESS"].ToString();
            }
            if (drBUDGETDETAIL_AH["BUDGETTPE"].ToString() != "")
            {
                budgetdetail_ahModel.BUDGETTPE = drBUDGETDETAIL_AH["BUDGETTPE"].TryParseToInt(); 
            }
        }

        /// <summary>
        /// 获取单位年度预算明细信息单个详情
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="BUDGETDETAIL_AHId">单位年度预算明细信息ID</param>
        public static BUDGETDETAIL_AHModel GetBUDGETDETAIL_AHDetail(
            Transaction transaction, int BUDGETDETAIL_AHId)
        {
            BUDGETDETAIL_AHModel budgetdetail_ahModel = new BUDGETDETAIL_AHModel();
            string strWhere = "WHERE BUDGETDETAIL_AH_ID = " + BUDGETDETAIL_AHId;
            DataTable dtBUDGETDETAIL_AH = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteDataTable(@"SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH " + strWhere);
            // If no row matches, the new empty model is returned, not null.
            if (dtBUDGETDETAIL_AH.Rows.Count > 0)
            {
                BindDataRowToModel(dtBUDGETDETAIL_AH.Rows[0], budgetdetail_ahModel);
            }
            return budgetdetail_ahModel;
        }

        /// <summary>
        /// 获取单位年度预算明细信息单个详情
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="WhereSQL">条件SQL</param>
        /// <returns></returns>
        public static BUDGETDETAIL_AHModel GetBUDGETDETAIL_AHDetail(
            Transaction transaction, string WhereSQL)
        {
            BUDGETDETAIL_AHModel budgetdetail_ahModel = new BUDGETDETAIL_AHModel();
            // WhereSQL is appended after a space and must carry its own WHERE keyword, as the
            // clauses built in SetBudgetDetailAHList do. Only the first returned row is bound. A
            // miss returns an empty model rather than null.
            DataTable dtBUDGETDETAIL_AH = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteDataTable(@"SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH " + WhereSQL);
            if (dtBUDGETDETAIL_AH.Rows.Count > 0)
            {
                BindDataRowToModel(dtBUDGETDETAIL_AH.Rows[0], budgetdetail_ahModel);
            }
            return budgetdetail_ahModel;
        }

        /// <summary>
        /// 同步单位年度预算明细信息
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="budgetdetail_ahModel">单位年度预算明细信息</param>
        public static bool SynchroBUDGETDETAIL_AH(Transaction transaction, BUDGETDETAIL_AHModel budgetdetail_ahModel)
        {
            bool flag = true;
            string sql;
            List<string> lstParameter = new List<string>();
            Dictionary<string, string> dicParameter = new Dictionary<string, string>();
            string tablename = "FINANCE_STORAGE.T_BUDGETDETAIL_AH";
            string primarykey = "BUDGETDETAIL_AH_ID";
            string seqname = "SEQ_BUDGETDETAIL_AH";

            FINANCEPROINST finance = new FINANCEPROINST(transaction);

            // These two search-only month-bound names go to GetTableExcuteSQL in lstParameter; the
            // list query passes the same names to GetWhereSQL.
            lstParameter.Add("STATISTICS_MONTH_Start");
            lstParameter.Add("STATISTICS_MONTH_End");

            // A missing month is derived from two things: the project's year, and the largest
            // STATISTICS_MONTH among active rows (state 1) of the same account that is greater
            // than the year followed by 13.
            if (budgetdetail_ahModel.STATISTICS_MONTH == null)
            {
                string dataMaxYear = string.Format(@"SELECT a.BUDGETPROJECT_YEAR, MAX(b.statistics_month) FROM FINANCE_STORAGE.T_BUDGETPROJECT_AH a
                            LEFT JOIN FINANCE_STORAGE.T_BUDGETDETAIL_AH b ON a.BUDGETPROJECT_AH_ID = b.BUDGETPROJECT_AH_ID 
                                    AND b.BUDGETDETAIL_AH_STATE = 1
                                    AND b.ACCOUNT_CODE = '{0}' 
                                    AND b.STATISTICS_MONTH > CONCAT(a.BUDGETPROJECT_YEAR, 13)
                            WHERE a.BUDGETPROJECT_AH_ID = {1}  GROUP BY a.BUDGETPROJECT_YEAR", (budgetdetail_ahModel.ACCOUNT_CODE ?? "").Replace("'", "''"), budgetdetail_ahModel.BUDGETPROJECT_AH_ID);
                DataTable Table = finance.ExecuteDataTable(dataMaxYear);
                // The query expects the project row to exist; with no project, Rows[0] throws. The
                // first column holds the project year.
                int dataYear = Convert.ToInt32(Table.Rows[0][0].ToString());
                if (Table.Rows[0][1] != DBNull.Value)
                {
                    // The month part of the maximum is taken with % 100 and then incremented. With
                    // year 2024 and maximum 202415, the new month is 15 + 1 = 16, giving 202416.
                    int monthData = Convert.ToInt32(Table.Rows[0][1].ToString()) % 100 + 1;
                    budgetdetail_ahModel.STATISTICS_MONTH = dataYear * 100 + monthData;
                }
                else
                {
                    // With no qualifying detail row, the LEFT JOIN leaves the maximum NULL, and
                    // the month becomes year * 100 + 14, for example 202414.
                    budgetdetail_ahModel.STATISTICS_MONTH = dataYear * 100 + 14;
                }
            }
            #region 数据类型 dataTime and char

            #region dataTime

            if (!string.IsNullOrWhiteSpace(budgetdetail_ahModel.UPDATE_TIME))
            {
                // Date columns go to GetTableExcuteSQL as ready SQL fragments in dicParameter.
                // UPDATE_TIME becomes a yyyyMMddHHmmss digit string, and a blank value becomes the
                // literal NULL.
                dicParameter.Add("UPDATE_TIME", DateTime.Parse(budgetdetail_ahModel.UPDATE_TIME).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                dicParameter.Add("UPDATE_TIME", "NULL");
            }


            if (!string.IsNullOrWhiteSpace(budgetdetail_ahModel.OPERATE_DATE))
            {
                // OPERATE_DATE is wrapped in TO_DATE using DateTime's default ToString text, which
                // follows the current culture, against the mask YYYY/MM/DD HH24:MI:SS. A blank
                // value becomes NULL.
                dicParameter.Add("OPERATE_DATE", "TO_DATE('" + DateTime.Parse(budgetdetail_ahModel.OPERATE_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dicParameter.Add("OPERATE_DATE", "NULL");
            }

            #endregion dataTime

            #endregion 数据类型 dataTime and char

            // An ID means update, but only if that row still exists. A missing row returns false
            // with nothing written, and in SetBudgetDetailAHList that stops the loop.
            if (budgetdetail_ahModel.BUDGETDETAIL_AH_ID.HasValue)
            {
                // 修改
                string strWhere = " WHERE BUDGETDETAIL_AH_ID = " + budgetdetail_ahModel.BUDGETDETAIL_AH_ID;

                if (finance.ExecuteDataTable(@"SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH" + strWhere).Rows.Count > 0)
                {
                    // The update path passes mode 1 with the WHERE clause. The insert path below
                    // passes mode 0 with an empty clause.
                    sql = (OperationDataHelper<BUDGETDETAIL_AHModel>.GetTableExcuteSQL(budgetdetail_ahModel, 1, tablename, primarykey, seqname, dicParameter, lstParameter, strWhere));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For an insert, the next value of SEQ_BUDGETDETAIL_AH is fetched first and stored
                // on the model, so the caller's object carries the new ID after the call.
                DataTable dtID = finance.ExecuteDataTable(@"SELECT " + seqname + ".NEXTVAL FROM DUAL");
                budgetdetail_ahModel.BUDGETDETAIL_AH_ID = dtID.Rows[0][0].TryParseToInt();
                sql = (OperationDataHelper<BUDGETDETAIL_AHModel>.GetTableExcuteSQL(budgetdetail_ahModel, 0, tablename, primarykey, seqname, dicParameter, lstParameter, ""));
            }
            // The affected-row count is not checked. The method returns true once the statement
            // runs, and database errors surface as exceptions.
            finance.ExecuteNonQuery(sql);
            return flag;
        }

        /// <summary>
        /// 删除单位年度预算明细信息
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="BUDGETDETAIL_AHId">单位年度预算明细信息ID</param>
        public static bool DeleteBUDGETDETAIL_AH(Transaction transaction, int? BUDGETDETAIL_AHId)
        {
            bool flag = false;
            // A null ID returns false without touching the database. The row is kept and its state
            // set to 0, which the month derivation in SynchroBUDGETDETAIL_AH leaves out because it
            // requires state 1. False is also returned when no row has the ID.
            if (BUDGETDETAIL_AHId != null)
            {
                string sql = "UPDATE FINANCE_STORAGE.T_BUDGETDETAIL_AH SET BUDGETDETAIL_AH_STATE = 0 WHERE BUDGETDETAIL_AH_ID = " + BUDGETDETAIL_AHId;
                if (new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteNonQuery(sql) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// 设置单位预算明细信息
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="budgetDetailAHModelList">单位预算明细信息列表</param>
        /// <param name="msg">返回信息</param>
        public static bool SetBudgetDetailAHList(Transaction transaction, List<BUDGETDETAIL_AHModel> budgetDetailAHModelList, out string msg)
        {
            bool flag = true;
            // The list must be non-empty, because its first element supplies the project and
            // account used to load existing rows. msg is always left empty.
            msg = string.Empty;

            //计算累计值
            int totalCount = 0;
            // Page 1 with size 999999 loads up to 999999 matching rows in one call.
            List<BUDGETDETAIL_AHModel> lstbudgetDetailAH = BUDGETDETAILAHHelper.GetBUDGETDETAIL_AHList(transaction, ref totalCount,
                new SearchModel<BUDGETDETAIL_AHModel>()
                {
                    SearchParameter = new BUDGETDETAIL_AHModel()
                    {
                        BUDGETPROJECT_AH_ID = budgetDetailAHModelList[0].BUDGETPROJECT_AH_ID,
                        ACCOUNT_CODE = budgetDetailAHModelList[0].ACCOUNT_CODE
                    },
                    PageIndex = 1,
                    PageSize = 999999
                }
                );

            foreach (var budgetDetailAHModel in budgetDetailAHModelList)
            {
                // An existing row with the same account and month lends its ID and YEARTOTAL, so
                // SynchroBUDGETDETAIL_AH updates that row instead of inserting a second one.
                BUDGETDETAIL_AHModel monthBudgetDetail = lstbudgetDetailAH.Where(w =>
                    w.ACCOUNT_CODE == budgetDetailAHModel.ACCOUNT_CODE &&
                    w.STATISTICS_MONTH == budgetDetailAHModel.STATISTICS_MONTH).FirstOrDefault();

                if (monthBudgetDetail != null)
                {
                    budgetDetailAHModel.BUDGETDETAIL_AH_ID = monthBudgetDetail.BUDGETDETAIL_AH_ID;
                    budgetDetailAHModel.YEARTOTAL = monthBudgetDetail.YEARTOTAL;
                }

                // Derived figures are computed only when BUDGETTPE is 1. Other models are saved as
                // given, apart from the merged ID and YEARTOTAL.
                if (budgetDetailAHModel.BUDGETTPE == 1)
                {
                    //计算完成率
                    if (budgetDetailAHModel.BUDGETDETAIL_AMOUNT != null && budgetDetailAHModel.BUDGETDETAIL_AMOUNT.TryParseToDouble() != 0)
                    {
                        // Completion is revenue divided by budget, as a percentage rounded to two
                        // decimals. For example, revenue 50 and budget 200 give '25%'. A missing
                        // or zero budget leaves ACCOMPLISH unchanged.
                        double ACCOMPLISH_double = Math.Round(Convert.ToDouble(budgetDetailAHModel.REVENUE_AMOUNT) / Convert.ToDouble(budgetDetailAHModel.BUDGETDETAIL_AMOUNT) * 100, 2);
                        budgetDetailAHModel.ACCOMPLISH = ACCOMPLISH_double.ToString() + "%";
                    }

                    //年度预算额
                    string sql = "WHERE ACCOUNT_CODE ='" + (budgetDetailAHModel.ACCOUNT_CODE ?? "").Replace("'", "''") + "' AND STATISTICS_MONTH=";
                    // The yearly budget comes from the row of the same account whose month is the
                    // first four digits times 100 plus 13; for example, 202405 looks up 202413.
                    // STATISTICS_MONTH must be set, or Substring fails on the shorter text. These
                    // lookups filter by account and month only.
                    string sqlwhere = sql + (Convert.ToInt32(budgetDetailAHModel.STATISTICS_MONTH.ToString().Substring(0, 4)) * 100 + 13).ToString();
                    var budegetAH = GetBUDGETDETAIL_AHDetail(transaction, sqlwhere);
                    if (budegetAH != null)
                    {
                        budgetDetailAHModel.YEARBUDGET = budegetAH.BUDGETDETAIL_AMOUNT;
                    }
                    //年度累计
                    if (budgetDetailAHModel.STATISTICS_MONTH.ToString().Substring(4, 2) == "01")
                    {
                        // Month 01 starts the running total from its own revenue.
                        budgetDetailAHModel.YEARTOTAL = budgetDetailAHModel.REVENUE_AMOUNT;
                    }
                    else
                    {
                        // Later months add their revenue to the stored YEARTOTAL of the previous
                        // month; for example, 202405 reads 202404. Each model is saved before the
                        // next is processed, so a month placed earlier in the same list is already
                        // visible here.
                        string sqlwheretotal = sql + (Convert.ToInt32(budgetDetailAHModel.STATISTICS_MONTH) - 1).ToString();
                        var budegettotalAH = GetBUDGETDETAIL_AHDetail(transaction, sqlwheretotal);
                        if (budegettotalAH != null)
                        {
                            budgetDetailAHModel.YEARTOTAL = budegettotalAH.YEARTOTAL + budgetDetailAHModel.REVENUE_AMOUNT;
                        }
                    }
                    //完成进度
                    if (budgetDetailAHModel.YEARBUDGET != null && budgetDetailAHModel.YEARBUDGET.TryParseToDouble() != 0)
                    {
                        // Progress is the running total divided by the yearly budget, as a
                        // percentage. For example, 300 of 1200 gives '25%'. A missing or zero
                        // yearly budget leaves YEARPROGRESS unchanged.
                        double YEARPROGRESSdouble = Math.Round(Convert.ToDouble(budgetDetailAHModel.YEARTOTAL) / Convert.ToDouble(budgetDetailAHModel.YEARBUDGET) * 100, 2);
                        budgetDetailAHModel.YEARPROGRESS = YEARPROGRESSdouble.ToString() + "%";
                    }
                }

                // Saving stops at the first failure. Items saved before it stay written unless the
                // caller rolls back the transaction.
                if (!SynchroBUDGETDETAIL_AH(transaction, budgetDetailAHModel))
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 设置单位预算明细信息
        /// </summary>
        /// <param name="transaction">事务处理对象</param>
        /// <param name="budgetDetailAHModelList">单位预算明细信息列表</param>
        /// <param name="msg">返回信息</param>
        public static bool SetBudgetDetailAH(Transaction transaction, List<BUDGETDETAIL_AHModel> budgetDetailAHModelList, out string msg)
        {
            bool flag = true;
            // As in SetBudgetDetailAHList, the list must be non-empty, and msg is always empty.
            msg = string.Empty;

            int totalCount = 0;
            BUDGETDETAILAHHelper.GetBUDGETDETAIL_AHList(transaction, ref totalCount,
                new SearchModel<BUDGETDETAIL_AHModel>()
                {
                    SearchParameter = new BUDGETDETAIL_AHModel()
                    {
                        BUDGETPROJECT_AH_ID = budgetDetailAHModelList[0].BUDGETPROJECT_AH_ID,
                        ACCOUNT_CODE = budgetDetailAHModelList[0].ACCOUNT_CODE
                    },
                    PageIndex = 1,
                    PageSize = 999999
                }
                );

            // Only the first model is saved, and no derived figures are computed. Further elements
            // are not written.
            if (!SynchroBUDGETDETAIL_AH(transaction, budgetDetailAHModelList[0]))
            {
                flag = false;
            }
            return flag;
        }
    }
}
