/*
 * Reads, saves and soft-deletes prompt records in the PLATFORM_DASHBOARD.T_PROMPT table, with all
 * SQL run through a CATERINGGROSSMARGIN business object bound to the caller's transaction. The
 * list search builds a WHERE clause for the database query, then applies keyword filtering,
 * sorting and paging in memory on the returned DataTable. The list and detail lookups both map
 * rows to models through BindDataRowToModel. Saving updates a row when the model already has a
 * PROMPT_ID and inserts with a sequence-drawn id otherwise. Deleting only sets PROMPT_STATE to 0,
 * so the row stays in the table.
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
    /// 功能区域：门店业绩统计-->PROMPT提示信息表
    /// </summary>
    public class PROMPTHelper
    {
        #region 根据时间搜索PROMPT个数
        /// <summary>
        /// 根据时间搜索PROMPT个数
        /// </summary>
        public static List<PROMPTModel> GetPROMPTList(Transaction transaction, ref int TotalCount, SearchModel<PROMPTModel> searchModel)
        {
            List<PROMPTModel> PROMPTModelList = new List<PROMPTModel>();
            string whereSql = "";
            string sqlWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The three field names passed here are the ones this method turns into clauses
                // itself below.
                whereSql = OperationDataHelper<PROMPTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new[] { "PROMPT_TYPES", "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                if (whereSql != "")
                {
                    // Each later clause tests whether whereSql is still empty to choose between
                    // starting with WHERE and appending with AND.
                    whereSql = " WHERE " + whereSql;
                }
                if (searchModel.SearchParameter.PROMPT_TYPES.TryParseToString() != "")
                {
                    List<string> promptTypeList = new List<string>();
                    foreach (string promptType in searchModel.SearchParameter.PROMPT_TYPES.TryParseToString().Split(','))
                    {
                        short promptTypeValue;
                        // Each comma-separated item is trimmed of spaces and single quotes and
                        // kept only if it parses as a short, so "'1', 2,x" yields "1,2";
                        // re-formatting the parsed number means only digits reach the SQL.
                        if (short.TryParse(promptType.Trim().Trim('\''), out promptTypeValue))
                        {
                            promptTypeList.Add(promptTypeValue.ToString());
                        }
                    }
                    // When PROMPT_TYPES is non-empty but no item parses, the clause becomes IN
                    // (NULL), which matches no rows, so the search returns nothing instead of
                    // ignoring the filter.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "PROMPT_TYPE IN (" + (promptTypeList.Count > 0 ? string.Join(",", promptTypeList) : "NULL") + ")";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, so any time part is dropped
                    // and the start day is included from its beginning.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 to the end date and comparing with < includes every record on the
                    // end day itself.
                    whereSql = whereSql + (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }
            // whereSql is either empty or begins with a space, so it joins the table name
            // directly; with no search parameter the whole table is read.
            var dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROMPT" + whereSql, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names. Names that are blank or not in
                // the result table are skipped, and the remaining columns are joined with OR, each
                // doing a LIKE on the keyword value with its single quotes doubled.
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = item.Trim();
                    if (columnName == "" || !dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    sqlWhere = sqlWhere + (sqlWhere == "" ? "" : " or ") + "[" + dt.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            // The row filter is set only when at least one valid column was found, so an unknown
            // key column leaves all rows in place.
            if (sqlWhere != "")
            {
                dt.DefaultView.RowFilter = sqlWhere;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view, and TotalCount is read before
            // paging, so it counts every match and not just the current page.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                PROMPTModel PROMPT = new PROMPTModel();
                BindDataRowToModel(dr, PROMPT);
                PROMPTModelList.Add(PROMPT);
            }
            return PROMPTModelList;
        }
        /// <summary>
        /// Numeric fields are set only when the cell text is non-empty, so DBNull leaves the
        /// model's existing values; text fields take ToString, which gives "" for DBNull. The row
        /// must contain every column named here, or the DataRow indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drPROMPT, PROMPTModel promptModel)
        {
            if (drPROMPT["PROMPT_ID"].ToString() != "")
            {
                promptModel.PROMPT_ID = drPROMPT["PROMPT_ID"].TryParseToInt();
            }
            if (drPROMPT["PROMPT_TYPE"].ToString() != "")
            {
                promptModel.PROMPT_TYPE = drPROMPT["PROMPT_TYPE"].TryParseToShort();
            }
            promptModel.PROMPT_CONTENT = drPROMPT["PROMPT_CONTENT"].ToString();
            if (drPROMPT["PROMPT_SWITCH"].ToString() != "")
            {
                promptModel.PROMPT_SWITCH = drPROMPT["PROMPT_SWITCH"].TryParseToShort();
            }
            if (drPROMPT["STAFF_ID"].ToString() != "")
            {
                promptModel.STAFF_ID = drPROMPT["STAFF_ID"].TryParseToInt();
            }
            promptModel.STAFF_NAME = drPROMPT["STAFF_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drPROMPT["OPERATE_DATE"].ToString()))
            {
                promptModel.OPERATE_DATE = drPROMPT["OPERATE_DATE"].ToString();
            }
            if (drPROMPT["PROMPT_STATE"].ToString() != "")
            {
                promptModel.PROMPT_STATE = drPROMPT["PROMPT_STATE"].TryParseToShort();
            }
            promptModel.PROMPT_DESC = drPROMPT["PROMPT_DESC"].ToString();
        }
        #endregion

        #region 获取PROMPT详细
        /// <summary>
        /// 获取PROMPT详细
        /// </summary>
        public static PROMPTModel GetPROMPTDetail(Transaction transaction, int PROMPTId)
        {
            PROMPTModel promptModel = new PROMPTModel();
            // The int id is formatted as digits only; if no row matches, the new, unfilled model
            // is returned.
            string whereSql = "WHERE PROMPT_ID = " + PROMPTId;
            var dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROMPT " + whereSql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], promptModel);
            }
            return promptModel;
        }
        #endregion

        #region  编辑
        /// <summary>
        /// 编辑
        /// </summary>
        public static bool SynchroPROMPT(Transaction transaction, PROMPTModel promptModel)
        {
            bool success = true;
            string sql;
            List<string> ignoreFiledList = new List<string>();//忽略字段
            Dictionary<string, string> keyFiledList = new Dictionary<string, string>();//自定义字段
            string tableName = "PLATFORM_DASHBOARD.T_PROMPT";
            string keyWord = "PROMPT_ID";
            string keyWordSeq = "SEQ_PROMPT";
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN basePROMPT = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // These search-only fields are excluded from the generated insert or update.
            ignoreFiledList.Add("PROMPT_TYPES");
            ignoreFiledList.Add("OPERATE_DATE_Start");
            ignoreFiledList.Add("OPERATE_DATE_End");
            //日期
            if (!string.IsNullOrWhiteSpace(promptModel.OPERATE_DATE))
            {
                // The text must parse with DateTime.Parse, or a FormatException is thrown; the
                // re-formatted value must then match the Oracle mask, since ToString follows the
                // current culture.
                keyFiledList.Add("OPERATE_DATE", "TO_DATE('" + DateTime.Parse(promptModel.OPERATE_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // An empty date is written explicitly as NULL.
                keyFiledList.Add("OPERATE_DATE", "NULL");
            }

            // A set PROMPT_ID means update mode (1), but only for an existing row; otherwise false
            // is returned and no SQL is executed.
            if (promptModel.PROMPT_ID != null)
            {
                string where = " WHERE PROMPT_ID = " + promptModel.PROMPT_ID;
                if (basePROMPT.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PROMPT" + where).Rows.Count > 0)
                {
                    sql = OperationDataHelper<PROMPTModel>.GetTableExcuteSQL(promptModel, 1, tableName, keyWord, keyWordSeq, keyFiledList, ignoreFiledList, where);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new id is drawn from the sequence and written back into the model, so the
                // caller sees it after the insert (mode 0).
                DataTable dt = basePROMPT.ExecuteDataTable("SELECT " + keyWordSeq + ".NEXTVAL FROM DUAL");
                promptModel.PROMPT_ID = dt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<PROMPTModel>.GetTableExcuteSQL(promptModel, 0, tableName, keyWord, keyWordSeq, keyFiledList, ignoreFiledList, "");
            }
            // The affected-row count is not checked, so reaching this line always returns true.
            basePROMPT.ExecuteNonQuery(sql);
            return success;
        }
        #endregion
        #region  删除
        /// <summary>
        /// 删除
        /// </summary>
        public static bool DeletePROMPT(Transaction transaction, int? PROMPTId)
        {
            bool success = false;
            if (PROMPTId != null)
            {
                // The row is marked with PROMPT_STATE = 0 rather than removed; the method returns
                // true only if at least one row changed, and false for a null id or no match.
                string sql = "UPDATE PLATFORM_DASHBOARD.T_PROMPT SET PROMPT_STATE = 0 WHERE PROMPT_ID = " + PROMPTId;
                var interesrs = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
                int r = interesrs.ExecuteNonQuery(sql);
                if (r > 0)
                {
                    success = true;
                }
            }
            return success;
        }
        #endregion

    }
}
