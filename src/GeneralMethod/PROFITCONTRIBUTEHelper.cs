/*
 * Reads, writes, soft-deletes and arranges into trees the rows of
 * PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE, where PROFITCONTRIBUTE_PID links each row to a parent row
 * and -1 marks a top-level row. The list query builds SQL WHERE clauses from the search model,
 * loads the matching rows, then filters, sorts and pages them in memory before mapping each row
 * through BindDataRowToModel. The tree builders load the whole table once and recurse over it with
 * DataTable.Select rather than querying per level. GetShopSABFIList uses the list query to build a
 * region, serverpart, shop and standard hierarchy and computes a weighted score per shop.
 * SyncPROFITCONTRIBUTEList matches incoming rows to stored ones, creating missing parent rows
 * before their children, and calls SynchroPROFITCONTRIBUTE to insert or update each row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.References;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless helper: every member is static and takes the caller's Transaction, so all reads
    /// and writes in one call share that transaction.
    /// </summary>
    public class PROFITCONTRIBUTEHelper
    {

        /// <summary>
        /// 获取PROFITCONTRIBUTE列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">参数</param>
        /// <returns></returns>
        public static List<PROFITCONTRIBUTEModel> GetPROFITCONTRIBUTEList(Transaction transaction, SearchModel<PROFITCONTRIBUTEModel> searchModel)
        {
            // The total row count is computed but thrown away; use the ref overload when the
            // caller needs it for paging.
            int TotalCount = 0;
            return GetPROFITCONTRIBUTEList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取PROFITCONTRIBUTE列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">参数</param>
        /// <param name="TotalCount">返回列表总数量</param>
        /// <returns></returns>
        public static List<PROFITCONTRIBUTEModel> GetPROFITCONTRIBUTEList(Transaction transaction, ref int TotalCount, SearchModel<PROFITCONTRIBUTEModel> searchModel)
        {
            // SQL filtering happens in two places: the generic helper below and the hand-built IN
            // and date clauses, which are appended afterwards with WHERE or AND depending on
            // whether anything came before.
            List<PROFITCONTRIBUTEModel> response = new List<PROFITCONTRIBUTEModel>();
            string sql = "";
            string strWhere = "";

            // With no SearchParameter, sql stays empty and the whole table is loaded, then only
            // the keyword filter, sort and paging apply.
            if (searchModel.SearchParameter != null)
            {
                // The property names passed here are the same ones given their own clauses below.
                sql = OperationDataHelper<PROFITCONTRIBUTEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "BUSINESSPROJECT_IDS", "EVALUATE_TYPES", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "STATISTICS_DATE_Start", "STATISTICS_DATE_End");

                // The helper returns a bare condition, so the WHERE keyword is added only when it
                // produced something.
                if (sql != "")
                {
                    sql = " WHERE " + sql;
                }
                // Each multi-value filter is added only when its text is non-empty. The ternary
                // picks " WHERE " for the first clause overall and " AND " for the rest.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESSPROJECT_IDS) != "")
                {
                    sql += (sql == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", searchModel.SearchParameter.BUSINESSPROJECT_IDS.Split(',').ToList());
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.EVALUATE_TYPES) != "")
                {
                    // EVALUATE_TYPES goes through GetSafeIdList, so only numeric pieces reach the
                    // IN list. If no piece is numeric, the list becomes NULL and, under SQL rules,
                    // the condition matches no row.
                    sql += (sql == "" ? " WHERE " : " AND ") + "EVALUATE_TYPE IN (" + GetSafeIdList(searchModel.SearchParameter.EVALUATE_TYPES) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    sql += (sql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPARTSHOP_IDS) != "")
                {
                    // Shop IDs are compared as quoted strings. Single quotes are doubled, then
                    // each comma becomes a quote-comma-quote boundary, so "a,b" becomes IN
                    // ('a','b').
                    sql += (sql == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN ('" + searchModel.SearchParameter.SERVERPARTSHOP_IDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.STATISTICS_DATE_Start) != "")
                {
                    // The date text is parsed with DateTime.Parse, which throws on unparseable
                    // input, and is written as a six-digit year-month number without quotes.
                    // STATISTICS_DATE is therefore compared numerically at month granularity, and
                    // any day part of the input is dropped.
                    sql += (sql == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMM");
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.STATISTICS_DATE_End) != "")
                {
                    sql += (sql == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMM");
                }
            }

            // All rows passing the SQL filter are loaded into memory. The keyword search, the sort
            // and the paging below all work on this DataTable, not in the database.
            DataTable dtPROFITCONTRIBUTE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE" + sql);

            // keyWord.Key may name several columns separated by commas. Each one gets the same
            // LIKE test on keyWord.Value, and the tests are joined with OR, so a row matching any
            // named column is kept.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // The column name and the value are escaped for DataView RowFilter syntax, not
                    // SQL. For example, keys "A,B" with value "x" give "[A] like '%x%' or [B] like
                    // '%x%'".
                    strWhere += (strWhere == "" ? "" : " or ") + GetFilterColumnName(key) + " like '%" + GetFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }


            // An empty strWhere leaves the RowFilter unset so every loaded row stays visible.
            if (strWhere != "")
            {
                dtPROFITCONTRIBUTE.DefaultView.RowFilter = strWhere;
            }
            // SortStr goes straight to DataView.Sort, so it must use DataView sort syntax, such as
            // "COL1 DESC,COL2"; an empty or null value leaves the rows in load order.
            dtPROFITCONTRIBUTE.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises only the filtered, sorted view, so the count and the paging
            // below see the rows in their final order.
            dtPROFITCONTRIBUTE = dtPROFITCONTRIBUTE.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of matching rows across all
            // pages, not the size of the page returned.
            TotalCount = dtPROFITCONTRIBUTE.Rows.Count;
            // PageSize and PageIndex are handed to the shared paging helper, which returns just
            // the requested slice of the sorted table.
            dtPROFITCONTRIBUTE = CommonHelper.GetDataTableWithPageSize(dtPROFITCONTRIBUTE, searchModel.PageSize, searchModel.PageIndex);


            // Each row on the page becomes a fresh model, and the list keeps the table's sorted
            // order.
            foreach (DataRow drPROFITCONTRIBUTE in dtPROFITCONTRIBUTE.Rows)
            {
                PROFITCONTRIBUTEModel profitcontributeModel = new PROFITCONTRIBUTEModel();
                BindDataRowToModel(drPROFITCONTRIBUTE, profitcontributeModel);
                response.Add(profitcontributeModel);
            }

            return response;
        }

        /// <summary>
        /// 过滤ID列表，只保留数字
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Splits on commas, trims each piece and keeps only pieces that parse as a long. For
            // example, "12, a,7" gives "12,7", and blank entries from doubled commas are dropped.
            List<string> idList = ids.Split(',').Select(o => o.Trim()).Where(o => long.TryParse(o, out long number)).ToList();
            // "NULL" stands in for an empty list so the caller's "IN (...)" stays valid syntax.
            // For example, "x,y" gives IN (NULL).
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }

        /// <summary>
        /// 生成RowFilter中的列名
        /// </summary>
        /// <param name="columnName">列名</param>
        /// <returns></returns>
        private static string GetFilterColumnName(string columnName)
        {
            // Inside RowFilter brackets, backslash and closing bracket must be escaped with a
            // backslash. The backslash is escaped first so the escapes added for "]" are not
            // doubled. For example, "A]B" becomes "[A\]B]".
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转义RowFilter中like的取值
        /// </summary>
        /// <param name="value">取值</param>
        /// <returns></returns>
        private static string GetFilterLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder();
            // A null value is treated as empty, which turns the LIKE test into '%%' and matches
            // every non-null value.
            foreach (char c in value ?? "")
            {
                switch (c)
                {
                    // A single quote is doubled because the value sits inside a quoted RowFilter
                    // string literal.
                    case '\'':
                        builder.Append("''");
                        break;
                    // In RowFilter LIKE, * and % are wildcards, and brackets are escape
                    // delimiters. Wrapping each in brackets makes it match literally, so "50%"
                    // becomes "50[%]".
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        builder.Append('[').Append(c).Append(']');
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 绑定DataRow数据到Model
        /// </summary>
        /// <param name="drPROFITCONTRIBUTE"></param>
        /// <param name="profitcontributeModel"></param>
        public static void BindDataRowToModel(DataRow drPROFITCONTRIBUTE, PROFITCONTRIBUTEModel profitcontributeModel)
        {
            // Every column named here must exist in the row, or the DataRow indexer throws. A
            // DBNull value turns into "" through ToString, so numeric and date fields are set only
            // when the column has a value and otherwise keep the model's default.
            if (drPROFITCONTRIBUTE["PROFITCONTRIBUTE_ID"].ToString() != "")
            {
                profitcontributeModel.PROFITCONTRIBUTE_ID = drPROFITCONTRIBUTE["PROFITCONTRIBUTE_ID"].TryParseToInt();
            }
            if (drPROFITCONTRIBUTE["PROFITCONTRIBUTE_PID"].ToString() != "")
            {
                profitcontributeModel.PROFITCONTRIBUTE_PID = drPROFITCONTRIBUTE["PROFITCONTRIBUTE_PID"].TryParseToInt();
            }
            // STATISTICS_DATE also skips whitespace-only values and is converted by
            // TranslateDateTime. GetShopSABFIList compares this stored result with
            // TranslateDateTime applied to a month string, so both sides go through the same
            // conversion.
            if (!string.IsNullOrWhiteSpace(drPROFITCONTRIBUTE["STATISTICS_DATE"].ToString()))
            {
                profitcontributeModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPROFITCONTRIBUTE["STATISTICS_DATE"].ToString());
            }
            if (drPROFITCONTRIBUTE["SERVERPART_ID"].ToString() != "")
            {
                profitcontributeModel.SERVERPART_ID = drPROFITCONTRIBUTE["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are always assigned, so a DBNull becomes an empty string rather than
            // null. SERVERPARTSHOP_ID is mapped as text here, matching the quoted IN list used for
            // it in the list query.
            profitcontributeModel.SERVERPART_NAME = drPROFITCONTRIBUTE["SERVERPART_NAME"].ToString();
            profitcontributeModel.SERVERPARTSHOP_ID = drPROFITCONTRIBUTE["SERVERPARTSHOP_ID"].ToString();
            profitcontributeModel.SERVERPARTSHOP_NAME = drPROFITCONTRIBUTE["SERVERPARTSHOP_NAME"].ToString();
            if (drPROFITCONTRIBUTE["BUSINESSPROJECT_ID"].ToString() != "")
            {
                profitcontributeModel.BUSINESSPROJECT_ID = drPROFITCONTRIBUTE["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            profitcontributeModel.BUSINESSPROJECT_NAME = drPROFITCONTRIBUTE["BUSINESSPROJECT_NAME"].ToString();
            if (drPROFITCONTRIBUTE["BUSINESSTRADETYPE"].ToString() != "")
            {
                profitcontributeModel.BUSINESSTRADETYPE = drPROFITCONTRIBUTE["BUSINESSTRADETYPE"].TryParseToShort();
            }
            if (drPROFITCONTRIBUTE["EVALUATE_TYPE"].ToString() != "")
            {
                profitcontributeModel.EVALUATE_TYPE = drPROFITCONTRIBUTE["EVALUATE_TYPE"].TryParseToShort();
            }
            if (drPROFITCONTRIBUTE["EVALUATE_SCORE"].ToString() != "")
            {
                profitcontributeModel.EVALUATE_SCORE = drPROFITCONTRIBUTE["EVALUATE_SCORE"].TryParseToDouble();
            }
            if (drPROFITCONTRIBUTE["SABFI_SCORE"].ToString() != "")
            {
                profitcontributeModel.SABFI_SCORE = drPROFITCONTRIBUTE["SABFI_SCORE"].TryParseToDouble();
            }
            if (drPROFITCONTRIBUTE["SABFI_TYPE"].ToString() != "")
            {
                profitcontributeModel.SABFI_TYPE = drPROFITCONTRIBUTE["SABFI_TYPE"].TryParseToShort();
            }
            if (drPROFITCONTRIBUTE["STAFF_ID"].ToString() != "")
            {
                profitcontributeModel.STAFF_ID = drPROFITCONTRIBUTE["STAFF_ID"].TryParseToInt();
            }
            profitcontributeModel.STAFF_NAME = drPROFITCONTRIBUTE["STAFF_NAME"].ToString();
            if (drPROFITCONTRIBUTE["RECORD_DATE"].ToString() != "")
            {
                profitcontributeModel.RECORD_DATE = drPROFITCONTRIBUTE["RECORD_DATE"].TryParseToDateTime();
            }
            if (drPROFITCONTRIBUTE["CALCULATE_SELFSHOP"].ToString() != "")
            {
                profitcontributeModel.CALCULATE_SELFSHOP = drPROFITCONTRIBUTE["CALCULATE_SELFSHOP"].TryParseToShort();
            }
            if (drPROFITCONTRIBUTE["PROFITCONTRIBUTE_STATE"].ToString() != "")
            {
                profitcontributeModel.PROFITCONTRIBUTE_STATE = drPROFITCONTRIBUTE["PROFITCONTRIBUTE_STATE"].TryParseToShort();
            }
            profitcontributeModel.PROFITCONTRIBUTE_DESC = drPROFITCONTRIBUTE["PROFITCONTRIBUTE_DESC"].ToString();
        }


        /// <summary>
        /// PROFITCONTRIBUTE明细
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="PROFITCONTRIBUTEId"></param>
        /// <returns></returns>
        public static PROFITCONTRIBUTEModel GetPROFITCONTRIBUTEDetail(Transaction transaction, int PROFITCONTRIBUTEId)
        {
            // When no row matches, the caller gets this empty model rather than null. Callers
            // detect "not found" by checking PROFITCONTRIBUTE_ID for null.
            PROFITCONTRIBUTEModel response = new PROFITCONTRIBUTEModel();
            // The id is an int, so the concatenated text can only be digits with an optional minus
            // sign.
            string sql = "WHERE PROFITCONTRIBUTE_ID = " + PROFITCONTRIBUTEId;
            DataTable dtPROFITCONTRIBUTE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE " + sql);
            // Only the first row is bound; PROFITCONTRIBUTE_ID is expected to be unique.
            if (dtPROFITCONTRIBUTE.Rows.Count > 0)
            {
                BindDataRowToModel(dtPROFITCONTRIBUTE.Rows[0], response);
            }

            // The model is never null, even when the row is missing.
            return response;
        }

        /// <summary>
        /// 同步PROFITCONTRIBUTE
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="profitcontributeModel">参数</param>
        public static bool SynchroPROFITCONTRIBUTE(Transaction transaction, PROFITCONTRIBUTEModel profitcontributeModel)
        {
            bool response = true;
            string sql;

            // ignore and specialvalue are handed to the SQL generator: ignore lists model
            // properties to leave out, and specialvalue supplies raw SQL text for a column instead
            // of the model's value.
            List<string> ignore = new List<string>();
            Dictionary<string, string> specialvalue = new Dictionary<string, string>();

            // The table, key column and sequence names must agree with each other and with the
            // query in GetPROFITCONTRIBUTEList.
            string tablename = "PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE";
            string tableid = "PROFITCONTRIBUTE_ID";
            string tablenameseq = "SEQ_PROFITCONTRIBUTE";

            CATERINGGROSSMARGIN catering = new CATERINGGROSSMARGIN(transaction);


            // These properties exist only as search filters on the model, not as table columns, so
            // they are kept out of the generated statement.
            ignore.Add("STATISTICS_DATE_Start");
            ignore.Add("STATISTICS_DATE_End");
            ignore.Add("SERVERPART_IDS");
            ignore.Add("SERVERPARTSHOP_IDS");
            ignore.Add("BUSINESSPROJECT_IDS");
            ignore.Add("EVALUATE_TYPES");

            // STATISTICS_DATE is stored as a year-month number, so the model's date text is parsed
            // and written as yyyyMM. This matches the numeric comparison the list query uses.
            if (!string.IsNullOrWhiteSpace(profitcontributeModel.STATISTICS_DATE))
            {
                specialvalue.Add("STATISTICS_DATE", DateTime.Parse(profitcontributeModel.STATISTICS_DATE).ToString("yyyyMM"));
            }
            else
            {
                // A blank date is written as the SQL literal NULL rather than an empty value.
                specialvalue.Add("STATISTICS_DATE", "NULL");
            }
            // A non-null ID means update. The row must already exist, and no insert is attempted
            // for an unknown ID.
            if (profitcontributeModel.PROFITCONTRIBUTE_ID != null)
            {
                string WHERE = " WHERE PROFITCONTRIBUTE_ID = " + profitcontributeModel.PROFITCONTRIBUTE_ID;
                // The existence check runs inside the same transaction, so it also sees rows
                // inserted earlier in that transaction.
                if (catering.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE" + WHERE).Rows.Count > 0)
                {
                    sql = OperationDataHelper<PROFITCONTRIBUTEModel>.GetTableExcuteSQL(profitcontributeModel, 1, tablename, tableid, tablenameseq, specialvalue, ignore, WHERE);
                }
                else
                {
                    // Returns false without writing anything when the ID is not in the table.
                    // SyncPROFITCONTRIBUTEList ignores this return value.
                    return false;
                }
            }
            else
            {
                // New IDs come from the sequence through an Oracle-style SELECT NEXTVAL FROM DUAL
                // before the insert, so the caller's model knows its ID without a second query.
                DataTable dtProduct = catering.ExecuteDataTable("SELECT " + tablenameseq + ".NEXTVAL FROM DUAL");
                // The new ID is written back into the caller's model. SyncPROFITCONTRIBUTEList
                // relies on this to use a freshly inserted parent's ID as its children's
                // PROFITCONTRIBUTE_PID.
                profitcontributeModel.PROFITCONTRIBUTE_ID = dtProduct.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<PROFITCONTRIBUTEModel>.GetTableExcuteSQL(profitcontributeModel, 0, tablename, tableid, tablenameseq, specialvalue, ignore, "");
            }
            // The affected-row count is not checked, so the method returns true after any
            // statement that does not throw.
            catering.ExecuteNonQuery(sql);

            return response;
        }

        /// <summary>
        /// 删除PROFITCONTRIBUTE
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="PROFITCONTRIBUTEId"></param>
        public static bool DeletePROFITCONTRIBUTE(Transaction transaction, int? PROFITCONTRIBUTEId)
        {
            // A null ID returns false without touching the database.
            bool response = false;
            if (PROFITCONTRIBUTEId.HasValue)
            {
                // Deletion is soft: the row stays and only PROFITCONTRIBUTE_STATE is set to 0. The
                // list query returns such rows unless the caller filters on state, as
                // GetShopSABFIList does with state 1.
                string sql = @"UPDATE PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE SET PROFITCONTRIBUTE_STATE = 0 WHERE PROFITCONTRIBUTE_ID = " + PROFITCONTRIBUTEId;

                // Returns true only when at least one row was updated, so a missing ID also yields
                // false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql) > 0)
                {
                    response = true;
                }
            }
            return response;
        }

        #region 嵌套完整信息
        /// <summary>
        /// 生成PROFITCONTRIBUTE嵌套列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="PROFITCONTRIBUTE_PID">上级ID</param>
        /// <param name="SearchKey">搜索关键字</param>
        /// <returns></returns>
        public static List<NestingModel<PROFITCONTRIBUTEModel>> GetNestingPROFITCONTRIBUTEList(Transaction transaction, string PROFITCONTRIBUTE_PID, string SearchKey)
        {
            // Both tree builders load every row of the table with no WHERE clause, including
            // soft-deleted ones, and build the tree in memory.
            List<NestingModel<PROFITCONTRIBUTEModel>> NestingModelList = new List<NestingModel<PROFITCONTRIBUTEModel>>();

            string sql = "";

            //全部节点
            DataTable dtPROFITCONTRIBUTE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE " + sql);

            // "-1" is the parent value of top-level rows, so this builds the full forest from the
            // roots down.
            if (PROFITCONTRIBUTE_PID == "-1")
            {
                //默认递归获取
                BindNestingList(NestingModelList, "-1", dtPROFITCONTRIBUTE, SearchKey);
            }
            else
            {
                //获取上级节点数据
                PROFITCONTRIBUTEModel profitcontributeModel = GetPROFITCONTRIBUTEDetail(transaction, TypeParseExtenions.TryParseToInt(PROFITCONTRIBUTE_PID));

                // GetPROFITCONTRIBUTEDetail never returns null, so the ID check below is what
                // decides whether the parent exists. An unknown parent yields an empty list.
                if (profitcontributeModel != null)
                {
                    // With a real parent ID, the result is a single node for that parent, holding
                    // its descendants as children.
                    if (profitcontributeModel.PROFITCONTRIBUTE_ID != null)
                    {
                        NestingModel<PROFITCONTRIBUTEModel> nestingModel = new NestingModel<PROFITCONTRIBUTEModel>();
                        nestingModel.node = profitcontributeModel;

                        List<NestingModel<PROFITCONTRIBUTEModel>> nestingModelChild = new List<NestingModel<PROFITCONTRIBUTEModel>>();
                        BindNestingList(nestingModelChild, profitcontributeModel.PROFITCONTRIBUTE_ID.ToString(), dtPROFITCONTRIBUTE, SearchKey);
                        nestingModel.children = nestingModelChild;

                        // SearchKey is never compared with row content. A non-blank key only means
                        // a node is kept when it has at least one kept child, so leaf rows drop
                        // out of the result.
                        if (nestingModelChild.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            NestingModelList.Add(nestingModel);
                        }
                    }
                }
            }
            //清空内存
            dtPROFITCONTRIBUTE.Clear();
            // The table is cleared and disposed only after the tree has been built, because the
            // models were copied out of its rows during recursion.
            dtPROFITCONTRIBUTE.Dispose();
            return NestingModelList;
        }

        /// <summary>
        /// 递归绑定
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="PROFITCONTRIBUTE_PID"></param>
        /// <param name="dtPROFITCONTRIBUTE"></param>
        /// <param name="SearchKey"></param>
        public static void BindNestingList(List<NestingModel<PROFITCONTRIBUTEModel>> nestingModelList, string PROFITCONTRIBUTE_PID, DataTable dtPROFITCONTRIBUTE, string SearchKey)
        {
            // Selects the rows whose parent is the given ID, ordered by ID. The ID is put into the
            // filter unquoted, so it must be numeric text. Parent links must form a tree, because
            // recursion follows them without tracking visited rows.
            foreach (DataRow dr in dtPROFITCONTRIBUTE.Select("PROFITCONTRIBUTE_PID = " + PROFITCONTRIBUTE_PID, "PROFITCONTRIBUTE_ID,PROFITCONTRIBUTE_PID"))
            {
                NestingModel<PROFITCONTRIBUTEModel> nestingModel = new NestingModel<PROFITCONTRIBUTEModel>();
                PROFITCONTRIBUTEModel profitcontributeModel = new PROFITCONTRIBUTEModel();
                BindDataRowToModel(dr, profitcontributeModel);
                nestingModel.node = profitcontributeModel;

                List<NestingModel<PROFITCONTRIBUTEModel>> nestingModelChild = new List<NestingModel<PROFITCONTRIBUTEModel>>();
                // This lookup only checks whether the node has any children. Leaves skip the
                // recursive call and keep children unassigned.
                DataRow[] drChild = dtPROFITCONTRIBUTE.Select("PROFITCONTRIBUTE_PID = " + profitcontributeModel.PROFITCONTRIBUTE_ID);
                // The recursive call repeats the same Select, so each non-leaf level filters the
                // table twice.
                if (drChild.Length > 0)
                {
                    BindNestingList(nestingModelChild, profitcontributeModel.PROFITCONTRIBUTE_ID.ToString(), dtPROFITCONTRIBUTE, SearchKey);
                    nestingModel.children = nestingModelChild;
                }
                // The same rule as in the caller: with a blank SearchKey every node is kept, and
                // otherwise only nodes with kept children survive, applied bottom-up at every
                // level.
                if (nestingModelChild.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        #endregion

        #region 嵌套关键信息
        /// <summary>
        /// 生成PROFITCONTRIBUTE嵌套列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="PROFITCONTRIBUTE_PID">上级ID</param>
        /// <param name="SearchKey">搜索关键字</param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingPROFITCONTRIBUTETree(Transaction transaction, string PROFITCONTRIBUTE_PID, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> NestingModelList = new List<NestingModel<CommonTypeModel>>();

            string sql = "";

            //全部节点
            DataTable dtPROFITCONTRIBUTE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROFITCONTRIBUTE " + sql);

            // Same flow as GetNestingPROFITCONTRIBUTEList, but each node is reduced to a label,
            // value, type and key for tree controls.
            if (PROFITCONTRIBUTE_PID == "-1")
            {
                //默认递归获取
                BindNestingTree(NestingModelList, "-1", dtPROFITCONTRIBUTE, SearchKey);
            }
            else
            {
                //获取上级节点数据
                PROFITCONTRIBUTEModel profitcontributeModel = GetPROFITCONTRIBUTEDetail(transaction, TypeParseExtenions.TryParseToInt(PROFITCONTRIBUTE_PID));

                if (profitcontributeModel != null)
                {
                    if (profitcontributeModel.PROFITCONTRIBUTE_ID != null)
                    {
                        NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                        // The shop name is the label, the record ID is the value, and the type is
                        // fixed at 1.
                        CommonTypeModel commonTypeModel = new CommonTypeModel()
                        {
                            label = profitcontributeModel.SERVERPARTSHOP_NAME,
                            value = TypeParseExtenions.TryParseToInt(profitcontributeModel.PROFITCONTRIBUTE_ID),
                            type = 1//业态
                        };
                        // The key joins type and value, so record 42 gets the key "1-42"; it is
                        // unique as long as IDs are unique.
                        commonTypeModel.key = commonTypeModel.type.ToString() + "-" + commonTypeModel.value.ToString();
                        nestingModel.node = commonTypeModel;

                        List<NestingModel<CommonTypeModel>> nestingModelChild = new List<NestingModel<CommonTypeModel>>();
                        BindNestingTree(nestingModelChild, profitcontributeModel.PROFITCONTRIBUTE_ID.ToString(), dtPROFITCONTRIBUTE, SearchKey);
                        nestingModel.children = nestingModelChild;

                        // As in the full list, a non-blank SearchKey keeps only nodes that have
                        // children.
                        if (nestingModelChild.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            NestingModelList.Add(nestingModel);
                        }
                    }
                }
            }
            //清空内存
            dtPROFITCONTRIBUTE.Clear();
            dtPROFITCONTRIBUTE.Dispose();
            return NestingModelList;
        }

        /// <summary>
        /// 递归绑定
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="PROFITCONTRIBUTE_PID"></param>
        /// <param name="dtPROFITCONTRIBUTE"></param>
        /// <param name="SearchKey"></param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string PROFITCONTRIBUTE_PID, DataTable dtPROFITCONTRIBUTE, string SearchKey)
        {
            // Rows are filtered by the parent ID given as text, so the IDs read from the DataRow
            // must form a valid numeric filter expression.
            foreach (DataRow dr in dtPROFITCONTRIBUTE.Select("PROFITCONTRIBUTE_PID = " + PROFITCONTRIBUTE_PID, "PROFITCONTRIBUTE_ID,PROFITCONTRIBUTE_PID"))
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                CommonTypeModel commonTypeModel = new CommonTypeModel();
                commonTypeModel.label = dr["SERVERPARTSHOP_NAME"].ToString();
                // Reads the ID straight from the row instead of building a full model, so only the
                // columns used here are touched.
                commonTypeModel.value = TypeParseExtenions.TryParseToInt(dr["PROFITCONTRIBUTE_ID"]);
                commonTypeModel.type = 1; //业态
                // Keys have the form "1-<id>", the same as the root node built in
                // GetNestingPROFITCONTRIBUTETree.
                commonTypeModel.key = commonTypeModel.type.ToString() + "-" + commonTypeModel.value.ToString();
                nestingModel.node = commonTypeModel;

                List<NestingModel<CommonTypeModel>> nestingModelChild = new List<NestingModel<CommonTypeModel>>();
                // A DBNull ID gives an empty string and an incomplete filter expression, so rows
                // that have children need a non-null PROFITCONTRIBUTE_ID.
                DataRow[] drChild = dtPROFITCONTRIBUTE.Select("PROFITCONTRIBUTE_PID = " + dr["PROFITCONTRIBUTE_ID"]?.ToString());
                if (drChild.Length > 0)
                {
                    BindNestingTree(nestingModelChild, dr["PROFITCONTRIBUTE_ID"].ToString(), dtPROFITCONTRIBUTE, SearchKey);
                    nestingModel.children = nestingModelChild;
                }
                // Leaves are kept only when SearchKey is blank, the same rule as BindNestingList.
                if (nestingModelChild.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        #endregion

        #region SABFI

        /// <summary>
        /// 获取门店SABFI信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="StatisticsMonth"></param>
        /// <param name="calcSelf"></param>
        /// <returns></returns>
        public static List<NestingModel<SABFIModel>> GetShopSABFIList(Transaction transaction, string ServerpartId, string StatisticsMonth, bool calcSelf)
        {
            #region 参数
            //当月
            string currentMonth = StatisticsMonth;
            //当月提交的贡献度列表
            List<PROFITCONTRIBUTEModel> profitList = new List<PROFITCONTRIBUTEModel>();

            //评价的标准条目
            int[] standardList = { 1, 2, 3, 4, 5, 6, 7 };
            #endregion

            #region 参数赋值
            // Serverparts come back sorted by region index, region ID, serverpart index and code.
            // This order decides the order of regions and of serverparts within each region in the
            // result. At most 999 are read.
            List<SERVERPARTModel> serverpartList = ServerpartHelper.GetSERVERPARTList(transaction, new SearchModel<SERVERPARTModel>()
            {
                SearchParameter = new SERVERPARTModel()
                {
                    SERVERPART_IDS = ServerpartId
                },
                PageIndex = 1,
                PageSize = 999,
                SortStr = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"
            });

            new AUTOSTATISTICS(transaction).FillCollection("WHERE AUTOSTATISTICS_TYPE = 2000 AND PROVINCE_CODE = 340000");

            // Reads the active rows (state 1) for the given serverparts and month. The calcSelf
            // flag becomes CALCULATE_SELFSHOP 1 when true and 2 when false. At most 9999 rows are
            // read, and all later matching works on this one in-memory list.
            profitList = PROFITCONTRIBUTEHelper.GetPROFITCONTRIBUTEList(transaction, new SearchModel<PROFITCONTRIBUTEModel>()
            {
                SearchParameter = new PROFITCONTRIBUTEModel()
                {
                    SERVERPART_IDS = ServerpartId,
                    STATISTICS_DATE = currentMonth,
                    CALCULATE_SELFSHOP = (short)(calcSelf ? 1 : 2),
                    PROFITCONTRIBUTE_STATE = 1
                },
                PageIndex = 1,
                PageSize = 9999
            });
            #endregion

            // The result has four levels: region, serverpart, shop row (EVALUATE_TYPE 0) and one
            // node for each of the seven standards.
            List<NestingModel<SABFIModel>> serverpartRegionlist = new List<NestingModel<SABFIModel>>();

            #region 循环区域
            // Regions appear in first-seen order from the sorted serverpart list. Every serverpart
            // needs a region ID, because .Value is read on each.
            foreach (int? regionModel in serverpartList.Select(o => o.SPREGIONTYPE_ID).Distinct())
            {
                //行政区域
                NestingModel<SABFIModel> nestingRegionModel = new NestingModel<SABFIModel>()
                {
                    node = new SABFIModel()
                    {
                        SPREGIONTYPE_ID = regionModel.Value,
                        SPREGIONTYPE_NAME = serverpartList.Find(o => o.SPREGIONTYPE_ID == regionModel.Value).SPREGIONTYPE_NAME
                    },
                    children = new List<NestingModel<SABFIModel>>()
                };

                #region 循环物业


                // Regroups the serverparts of this region while keeping their sorted order.
                List<SERVERPARTModel> serverparts = serverpartList.FindAll(o => o.SPREGIONTYPE_ID == regionModel.Value);
                foreach (var serverpartModel in serverparts)
                {
                    // A serverpart gets a node only if it has at least one shop-level row, meaning
                    // EVALUATE_TYPE 0.
                    if (profitList.Exists(o => o.EVALUATE_TYPE == 0 && o.SERVERPART_ID == serverpartModel.SERVERPART_ID))
                    {
                        NestingModel<SABFIModel> nestingServerpartModel = new NestingModel<SABFIModel>()
                        {
                            node = new SABFIModel()
                            {
                                SPREGIONTYPE_ID = nestingRegionModel.node.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = nestingRegionModel.node.SPREGIONTYPE_NAME,
                                SERVERPART_ID = serverpartModel.SERVERPART_ID,
                                SERVERPART_NAME = serverpartModel.SERVERPART_NAME
                            },
                            children = new List<NestingModel<SABFIModel>>()
                        };
                        #region 循环业态
                        // Shop-level rows become the score holders, ordered by shop name; their
                        // child rows carry the per-standard scores.
                        List<PROFITCONTRIBUTEModel> contributeList = profitList.FindAll(o => o.EVALUATE_TYPE == 0 && o.SERVERPART_ID == serverpartModel.SERVERPART_ID).OrderBy(o => o.SERVERPARTSHOP_NAME).ToList();

                        foreach (PROFITCONTRIBUTEModel ContributeModel in contributeList)
                        {
                            NestingModel<SABFIModel> nestingContributeModel = new NestingModel<SABFIModel>()
                            {
                                node = new SABFIModel()
                                {
                                    PROFITCONTRIBUTE_ID = ContributeModel.PROFITCONTRIBUTE_ID,
                                    PROFITCONTRIBUTE_PID = ContributeModel.PROFITCONTRIBUTE_PID,
                                    SPREGIONTYPE_ID = nestingRegionModel.node.SPREGIONTYPE_ID,
                                    SPREGIONTYPE_NAME = nestingRegionModel.node.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = nestingServerpartModel.node.SERVERPART_ID,
                                    SERVERPART_NAME = nestingServerpartModel.node.SERVERPART_NAME,
                                    SERVERPARTSHOP_ID = ContributeModel.SERVERPARTSHOP_ID,
                                    SERVERPARTSHOP_NAME = ContributeModel.SERVERPARTSHOP_NAME,
                                    BUSINESSPROJECT_ID = ContributeModel.BUSINESSPROJECT_ID,
                                    BUSINESSPROJECT_NAME = ContributeModel.BUSINESSPROJECT_NAME,
                                    BUSINESSTRADETYPE = ContributeModel.BUSINESSTRADETYPE,
                                    SABFI_SCORE = 0//SABFI总分
                                },
                                children = new List<NestingModel<SABFIModel>>()
                            };
                            // Child rows are found by PROFITCONTRIBUTE_PID pointing at this shop
                            // row's ID, searched in the whole fetched list.
                            List<PROFITCONTRIBUTEModel> contributeChildslist = profitList.FindAll(o => o.PROFITCONTRIBUTE_PID == ContributeModel.PROFITCONTRIBUTE_ID);
                            #region 循环评价标准类型
                            // Every shop gets all seven standard nodes, even when no child row
                            // exists for a standard; a missing standard gets the default score
                            // given in its case.
                            foreach (var standard in standardList)
                            {
                                NestingModel<SABFIModel> nestingStandardModel = new NestingModel<SABFIModel>()
                                {
                                    node = new SABFIModel()
                                    {
                                        STATISTICS_DATE = ContributeModel.STATISTICS_DATE,
                                        PROFITCONTRIBUTE_PID = ContributeModel.PROFITCONTRIBUTE_ID,
                                        SPREGIONTYPE_ID = nestingRegionModel.node.SPREGIONTYPE_ID,
                                        SPREGIONTYPE_NAME = nestingRegionModel.node.SPREGIONTYPE_NAME,
                                        SERVERPART_ID = nestingContributeModel.node.SERVERPART_ID,
                                        SERVERPART_NAME = nestingContributeModel.node.SERVERPART_NAME,
                                        SERVERPARTSHOP_ID = ContributeModel.SERVERPARTSHOP_ID,
                                        SERVERPARTSHOP_NAME = ContributeModel.SERVERPARTSHOP_NAME,
                                        BUSINESSPROJECT_ID = ContributeModel.BUSINESSPROJECT_ID,
                                        BUSINESSPROJECT_NAME = ContributeModel.BUSINESSPROJECT_NAME,
                                        BUSINESSTRADETYPE = ContributeModel.BUSINESSTRADETYPE,
                                        EVALUATE_TYPE = (short)standard
                                    }
                                };
                                // Shop SABFI_SCORE is a weighted sum of the standard scores with
                                // weights 0.4, 0.3, 0.2, minus 0.1, 0.1, 0.1 and 0 for standards 1
                                // to 7. For example, scores 90, 80, 70, a missing 4 (default 5),
                                // 100 and 0 give 36+24+14-0.5+10+0 = 83.5.
                                switch (standard)
                                {
                                    case 1: //卖场
                                        // Standards 1 to 3 count only a child whose
                                        // STATISTICS_DATE equals the requested month after
                                        // TranslateDateTime; children from other months score 0.
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth)))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth));
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 1 carries weight 0.4 toward the shop total.
                                        nestingContributeModel.node.SABFI_SCORE += 0.4 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 2://公区
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth)))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth));
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 2 carries weight 0.3.
                                        nestingContributeModel.node.SABFI_SCORE += 0.3 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 3://厨房
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth)))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard && o.STATISTICS_DATE == HZQR.Common.Common.Common.TranslateDateTime(currentMonth));
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 3 carries weight 0.2.
                                        nestingContributeModel.node.SABFI_SCORE += 0.2 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 4://食品证照
                                        // Standards 4 to 7 take the first child of that type with
                                        // no month check.
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard);
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            // A missing standard 4 defaults to 5 instead of 0, so
                                            // a shop without that child still loses 0.5 points.
                                            nestingStandardModel.node.EVALUATE_SCORE = 5;
                                            nestingStandardModel.node.SABFI_SCORE = 5;
                                        }
                                        // Standard 4 is subtracted: each point of its score lowers
                                        // the total by 0.1.
                                        nestingContributeModel.node.SABFI_SCORE -= 0.1 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 5://消防安全
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard);
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 5 adds 0.1 per point.
                                        nestingContributeModel.node.SABFI_SCORE += 0.1 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 6://会员中心
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard);
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 6 adds 0.1 per point.
                                        nestingContributeModel.node.SABFI_SCORE += 0.1 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                    case 7://品牌概念店
                                        if (contributeChildslist.Exists(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard))
                                        {
                                            PROFITCONTRIBUTEModel tempModel = contributeChildslist.Find(o => null != o.EVALUATE_TYPE && o.EVALUATE_TYPE == standard);
                                            nestingStandardModel.node.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                            nestingStandardModel.node.EVALUATE_SCORE = tempModel.EVALUATE_SCORE;
                                            nestingStandardModel.node.SABFI_SCORE = tempModel.SABFI_SCORE;
                                            nestingStandardModel.node.RECORD_DATE = tempModel.RECORD_DATE;
                                        }
                                        else
                                        {
                                            nestingStandardModel.node.EVALUATE_SCORE = 0;
                                            nestingStandardModel.node.SABFI_SCORE = 0;
                                        }
                                        // Standard 7 carries weight 0; its node is still listed
                                        // with its score, but it does not change the total.
                                        nestingContributeModel.node.SABFI_SCORE += 0.0 * nestingStandardModel.node.SABFI_SCORE;
                                        break;
                                }

                                // Standard nodes are added in order 1 to 7, so their position in
                                // children matches EVALUATE_TYPE.
                                nestingContributeModel.children.Add(nestingStandardModel);
                            }
                            #endregion
                            if (nestingContributeModel.children.Count > 0)
                            {
                                nestingServerpartModel.children.Add(nestingContributeModel);
                            }
                        }
                        #endregion
                        // Empty serverpart and region nodes are left out so the tree only holds
                        // branches that end in shop rows.
                        if (nestingServerpartModel.children.Count > 0)
                        {
                            nestingRegionModel.children.Add(nestingServerpartModel);
                        }
                    }
                }
                #endregion
                if (nestingRegionModel.children.Count > 0)
                {
                    serverpartRegionlist.Add(nestingRegionModel);
                }
            }
            #endregion
            // Regions with no qualifying serverpart are absent, so an empty list means no active
            // shop-level rows were found for the month.
            return serverpartRegionlist;
        }

        /// <summary>
        /// 同步贡献度数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="profitcontributeList">贡献度列表</param>
        public static void SyncPROFITCONTRIBUTEList(Transaction transaction, List<PROFITCONTRIBUTEModel> profitcontributeList)
        {
            // Existing rows are loaded using the first item's serverpart, month and
            // CALCULATE_SELFSHOP. The list must be non-empty, since index 0 is read, and all items
            // are expected to share these values. At most 999 rows are read.
            List<PROFITCONTRIBUTEModel> BaseProfitList = GetPROFITCONTRIBUTEList(transaction, new SearchModel<PROFITCONTRIBUTEModel>()
            {
                SearchParameter = new PROFITCONTRIBUTEModel()
                {
                    SERVERPART_ID = profitcontributeList[0].SERVERPART_ID,
                    STATISTICS_DATE_Start = profitcontributeList[0].STATISTICS_DATE,
                    STATISTICS_DATE_End = profitcontributeList[0].STATISTICS_DATE,
                    CALCULATE_SELFSHOP = profitcontributeList[0].CALCULATE_SELFSHOP,
                },
                PageIndex = 1,
                PageSize = 999
            });

            // Items are processed in list order, and BaseProfitList grows as rows are written. A
            // later item can therefore match a row created for an earlier one in the same call.
            foreach (PROFITCONTRIBUTEModel profitModel in profitcontributeList)
            {
                PROFITCONTRIBUTEModel tempModel = null;
                // Only items without a parent ID are matched against existing rows. Items that
                // already carry a PID skip matching and go straight to the save below.
                if (profitModel.PROFITCONTRIBUTE_PID == null)
                {
                    // Type 0 marks a shop-level parent row; any other type is a standard row that
                    // must hang under one.
                    if (profitModel.EVALUATE_TYPE == 0)
                    {
                        // With a business project ID, matching is by project alone. Without one,
                        // it is by serverpart and shop name.
                        if (profitModel.BUSINESSPROJECT_ID != null)
                        {
                            // A match reuses the stored ID, so the save below updates that row
                            // instead of inserting a duplicate.
                            if (BaseProfitList.Exists(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.EVALUATE_TYPE == 0))
                            {
                                tempModel = BaseProfitList.Find(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.EVALUATE_TYPE == 0);
                                profitModel.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                // A matched shop-level row is pinned to PID -1, the top-level
                                // marker the tree builders start from. An unmatched one keeps a
                                // null PID and is inserted.
                                profitModel.PROFITCONTRIBUTE_PID = -1;
                            }
                        }
                        else if (BaseProfitList.Exists(o => o.SERVERPART_ID == profitModel.SERVERPART_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == 0))
                        {
                            // The matched row's ID is copied so the save below becomes an update.
                            tempModel = BaseProfitList.Find(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == 0);
                            profitModel.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                            profitModel.PROFITCONTRIBUTE_PID = -1;
                        }
                    }
                    else
                    {
                        // A standard row first looks for an existing row of the same type, then
                        // for its shop-level parent, and finally creates that parent.
                        if (profitModel.BUSINESSPROJECT_ID != null)
                        {
                            // Same project and same type means the row already exists, so both its
                            // ID and its parent link are reused.
                            if (BaseProfitList.Exists(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.EVALUATE_TYPE == profitModel.EVALUATE_TYPE))
                            {
                                tempModel = BaseProfitList.Find(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.EVALUATE_TYPE == profitModel.EVALUATE_TYPE);
                                profitModel.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                                profitModel.PROFITCONTRIBUTE_PID = tempModel.PROFITCONTRIBUTE_PID;
                            }
                            else if (BaseProfitList.Exists(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.EVALUATE_TYPE == 0))
                            {
                                // The parent exists but this standard row does not. The item keeps
                                // a null ID and is inserted under the found parent.
                                PROFITCONTRIBUTEModel parentModel = BaseProfitList.Find(o => o.EVALUATE_TYPE == 0 && o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID);
                                profitModel.PROFITCONTRIBUTE_PID = parentModel.PROFITCONTRIBUTE_ID;
                            }
                            else
                            {
                                //将基础数据插入
                                PROFITCONTRIBUTEModel addModel = new PROFITCONTRIBUTEModel()
                                {
                                    PROFITCONTRIBUTE_PID = -1,
                                    STATISTICS_DATE = profitModel.STATISTICS_DATE,
                                    SERVERPART_ID = profitModel.SERVERPART_ID,
                                    SERVERPART_NAME = profitModel.SERVERPART_NAME,
                                    SERVERPARTSHOP_ID = profitModel.SERVERPARTSHOP_ID,
                                    SERVERPARTSHOP_NAME = profitModel.SERVERPARTSHOP_NAME,
                                    BUSINESSPROJECT_ID = profitModel.BUSINESSPROJECT_ID,
                                    BUSINESSPROJECT_NAME = profitModel.BUSINESSPROJECT_NAME,
                                    BUSINESSTRADETYPE = profitModel.BUSINESSTRADETYPE,
                                    EVALUATE_TYPE = 0,
                                    CALCULATE_SELFSHOP = profitModel.CALCULATE_SELFSHOP,
                                    STAFF_ID = profitModel.STAFF_ID,
                                    STAFF_NAME = profitModel.STAFF_NAME,
                                    RECORD_DATE = DateTime.Now,
                                    PROFITCONTRIBUTE_STATE = 1
                                };
                                // The parent is inserted first, because SynchroPROFITCONTRIBUTE
                                // assigns its sequence ID to addModel, and the child needs that ID
                                // as its PID.
                                SynchroPROFITCONTRIBUTE(transaction, addModel);
                                // The link is set before the child is saved, so the child's insert
                                // already carries the new parent ID.
                                profitModel.PROFITCONTRIBUTE_PID = addModel.PROFITCONTRIBUTE_ID;
                                // Adding the new parent lets later items for the same project find
                                // it rather than create another parent.
                                BaseProfitList.Add(addModel);
                            }
                        }
                        else if (BaseProfitList.Exists(o => o.SERVERPART_ID == profitModel.SERVERPART_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == profitModel.EVALUATE_TYPE))
                        {
                            // Without a project ID, an existing row of the same type is matched by
                            // serverpart and shop name, and its ID and parent are reused.
                            tempModel = BaseProfitList.Find(o => o.BUSINESSPROJECT_ID == profitModel.BUSINESSPROJECT_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == profitModel.EVALUATE_TYPE);
                            profitModel.PROFITCONTRIBUTE_ID = tempModel.PROFITCONTRIBUTE_ID;
                            profitModel.PROFITCONTRIBUTE_PID = tempModel.PROFITCONTRIBUTE_PID;
                        }
                        else if (BaseProfitList.Exists(o => o.SERVERPART_ID == profitModel.SERVERPART_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == 0))
                        {
                            // The shop-level parent is found by serverpart and shop name, and the
                            // new standard row is placed under it.
                            PROFITCONTRIBUTEModel parentModel = BaseProfitList.Find(o => o.SERVERPART_ID == profitModel.SERVERPART_ID && o.SERVERPARTSHOP_NAME == profitModel.SERVERPARTSHOP_NAME && o.EVALUATE_TYPE == 0);
                            profitModel.PROFITCONTRIBUTE_PID = parentModel.PROFITCONTRIBUTE_ID;
                        }
                        else
                        {
                            //将基础数据插入
                            PROFITCONTRIBUTEModel addModel = new PROFITCONTRIBUTEModel()
                            {
                                PROFITCONTRIBUTE_PID = -1,
                                STATISTICS_DATE = profitModel.STATISTICS_DATE,
                                SERVERPART_ID = profitModel.SERVERPART_ID,
                                SERVERPART_NAME = profitModel.SERVERPART_NAME,
                                SERVERPARTSHOP_ID = profitModel.SERVERPARTSHOP_ID,
                                SERVERPARTSHOP_NAME = profitModel.SERVERPARTSHOP_NAME,
                                BUSINESSPROJECT_ID = profitModel.BUSINESSPROJECT_ID,
                                BUSINESSPROJECT_NAME = profitModel.BUSINESSPROJECT_NAME,
                                BUSINESSTRADETYPE = profitModel.BUSINESSTRADETYPE,
                                EVALUATE_TYPE = 0,
                                CALCULATE_SELFSHOP = profitModel.CALCULATE_SELFSHOP,
                                STAFF_ID = profitModel.STAFF_ID,
                                STAFF_NAME = profitModel.STAFF_NAME,
                                RECORD_DATE = DateTime.Now,
                                PROFITCONTRIBUTE_STATE = 1
                            };
                            // Same as the project branch: insert the parent, take its new ID as
                            // this item's PID, and record it for later items.
                            SynchroPROFITCONTRIBUTE(transaction, addModel);
                            profitModel.PROFITCONTRIBUTE_PID = addModel.PROFITCONTRIBUTE_ID;
                            BaseProfitList.Add(addModel);
                        }
                    }
                }
                // Items with an ID are updated, or skipped if the row no longer exists. Items
                // without one are inserted with a new sequence ID, which is written back onto the
                // item.
                SynchroPROFITCONTRIBUTE(transaction, profitModel);
                // Only rows that did not match an existing one are added, so a type-0 row inserted
                // here can serve as the parent of later items in the same list.
                if (tempModel == null)
                {
                    BaseProfitList.Add(profitModel);
                }
            }
        }
        #endregion
    }
}
