/*
 * Reads, pages, saves and soft-deletes evaluation rules in COOP_MERCHANT.T_EVALUATIONRULES, with
 * every call running on the caller's Transaction. The two list methods share one pipeline: they
 * build a SQL filter and query the table, then apply a keyword RowFilter and sort in memory, count
 * the rows, cut out one page and map each row through BindDataRowToModel. The write methods use
 * OperationDataHelper to generate the INSERT or UPDATE text. A model with a null
 * EVALUATIONRULES_ID is inserted under a fresh SEQ_EVALUATIONRULES value; one with an ID must
 * already exist in the table. The three private helpers turn caller-supplied ID lists, column
 * names and keywords into literal SQL or DataColumn expression text.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Interface;
using SuperMap.RealEstate.FrameWork;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 考核规则辅助类
    /// </summary>
    public class EVALUATIONRULESHelper
    {
        /// <summary>
        /// 获取考核规则
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<EVALUATIONRULESViewModel> GetEVALUATIONRULESList(Transaction transaction, ref int TotalCount, SearchModel<EVALUATIONRULESViewModel> searchModel)
        {
            List<EVALUATIONRULESViewModel> list = new List<EVALUATIONRULESViewModel>();
            string sqlWhere = "";
            string likeStr = "";
            if (searchModel.SearchParameter != null)
            {
                // EVALUATION_DEPARTMENT_IDS and USER_ID are passed in the final array argument, so
                // the generated clause leaves them out; the department list is turned into an IN
                // clause just below. A non-empty result has no leading keyword, so WHERE is added
                // here.
                sqlWhere = OperationDataHelper<EVALUATIONRULESModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "EVALUATION_DEPARTMENT_IDS", "USER_ID" });
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }

                if (!string.IsNullOrEmpty(searchModel.SearchParameter.EVALUATION_DEPARTMENT_IDS))
                {
                    // The separator depends on whether the generated clause was empty. For
                    // example, with no other criteria and IDs "4,9", this appends " WHERE
                    // EVALUATION_DEPARTMENT_ID IN (4,9)".
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "EVALUATION_DEPARTMENT_ID IN (" + GetSafeIdList(searchModel.SearchParameter.EVALUATION_DEPARTMENT_IDS) + ")";
                }
            }
            string str = "SELECT * FROM COOP_MERCHANT.T_EVALUATIONRULES" + sqlWhere;
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable(str);
            // Keyword matching happens in memory on the fetched rows, not in SQL. Key is a
            // comma-separated list of columns, and the same Value is searched in each of them,
            // joined by OR. For example, Key "STAFF_NAME,OWNERUNIT_NAME" with Value "li" gives
            // "[STAFF_NAME] like '%li%' or [OWNERUNIT_NAME] like '%li%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    likeStr += (likeStr == "" ? "" : " or ") + GetFilterColumnName(item) + " like '%" + GetFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }

            }
            if (likeStr != "")
            {
                dt.DefaultView.RowFilter = likeStr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the row count below and the
            // paging both work on the filtered result.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it reports every matching row rather than only
            // the rows on the returned page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                var evaluationrulesModel = new EVALUATIONRULESViewModel();
                BindDataRowToModel(dr, evaluationrulesModel);
                list.Add(evaluationrulesModel);
            }
            return list;
        }

        /// <summary>
        /// 绑定DataRow到Model
        /// </summary>
        /// <param name="drEVALUATIONRULES"></param>
        /// <param name="evaluationrulesModel"></param>
        /// <param name="isView"></param>
        public static void BindDataRowToModel(DataRow drEVALUATIONRULES, EVALUATIONRULESViewModel evaluationrulesModel, bool isView = false)
        {
            // DBNull.ToString() returns "", so each guard leaves the model property at its default
            // when the column is NULL. Reading a column by name throws if the row has no column of
            // that name, so every row passed in must carry all of these columns.
            if (drEVALUATIONRULES["EVALUATIONRULES_ID"].ToString() != "")
            {
                evaluationrulesModel.EVALUATIONRULES_ID = drEVALUATIONRULES["EVALUATIONRULES_ID"].ToString().TryParseToInt();
            }
            if (drEVALUATIONRULES["EVALUATIONRULES_PID"].ToString() != "")
            {
                evaluationrulesModel.EVALUATIONRULES_PID = drEVALUATIONRULES["EVALUATIONRULES_PID"].ToString().TryParseToInt();
            }
            if (drEVALUATIONRULES["OWNERUNIT_ID"].ToString() != "")
            {
                evaluationrulesModel.OWNERUNIT_ID = drEVALUATIONRULES["OWNERUNIT_ID"].ToString().TryParseToInt();
            }
            evaluationrulesModel.OWNERUNIT_NAME = drEVALUATIONRULES["OWNERUNIT_NAME"].ToString();
            if (drEVALUATIONRULES["PROVINCE_CODE"].ToString() != "")
            {
                evaluationrulesModel.PROVINCE_CODE = drEVALUATIONRULES["PROVINCE_CODE"].ToString().TryParseToInt();
            }
            if (drEVALUATIONRULES["EVALUATIONRULES_TYPE"].ToString() != "")
            {
                evaluationrulesModel.EVALUATIONRULES_TYPE = drEVALUATIONRULES["EVALUATIONRULES_TYPE"].ToString().TryParseToInt();
            }
            if (drEVALUATIONRULES["EVALUATION_DEPARTMENT_ID"].ToString() != "")
            {
                evaluationrulesModel.EVALUATION_DEPARTMENT_ID = drEVALUATIONRULES["EVALUATION_DEPARTMENT_ID"].ToString().TryParseToInt();
            }
            evaluationrulesModel.EVALUATION_DEPARTMENT = drEVALUATIONRULES["EVALUATION_DEPARTMENT"].ToString();
            if (drEVALUATIONRULES["EVALUATION_ITEMS"].ToString() != "")
            {
                evaluationrulesModel.EVALUATION_ITEMS = drEVALUATIONRULES["EVALUATION_ITEMS"].ToString().TryParseToInt();
            }
            evaluationrulesModel.EVALUATIONRULES_CONTENT = drEVALUATIONRULES["EVALUATIONRULES_CONTENT"].ToString();
            if (drEVALUATIONRULES["STANDARD_SCORE"].ToString() != "")
            {
                evaluationrulesModel.STANDARD_SCORE = drEVALUATIONRULES["STANDARD_SCORE"].ToString().TryParseToDouble();
            }
            if (drEVALUATIONRULES["EVALUATION_RATIO"].ToString() != "")
            {
                evaluationrulesModel.EVALUATION_RATIO = drEVALUATIONRULES["EVALUATION_RATIO"].ToString().TryParseToDouble();
            }
            if (drEVALUATIONRULES["EVALUATIONRULES_INDEX"].ToString() != "")
            {
                evaluationrulesModel.EVALUATIONRULES_INDEX = drEVALUATIONRULES["EVALUATIONRULES_INDEX"].ToString().TryParseToInt();
            }
            if (drEVALUATIONRULES["EVALUATIONRULES_STATE"].ToString() != "")
            {
                evaluationrulesModel.EVALUATIONRULES_STATE = drEVALUATIONRULES["EVALUATIONRULES_STATE"].ToString().TryParseToShort();
            }
            if (drEVALUATIONRULES["STAFF_ID"].ToString() != "")
            {
                evaluationrulesModel.STAFF_ID = drEVALUATIONRULES["STAFF_ID"].ToString().TryParseToInt();
            }
            evaluationrulesModel.STAFF_NAME = drEVALUATIONRULES["STAFF_NAME"].ToString();
            if (drEVALUATIONRULES["OPERATE_DATE"].ToString() != "")
            {
                // The raw cell object is passed here instead of its string form, unlike the
                // numeric columns.
                evaluationrulesModel.OPERATE_DATE = drEVALUATIONRULES["OPERATE_DATE"].TryParseToDateTime();
            }
            evaluationrulesModel.EVALUATIONRULES_DESC = drEVALUATIONRULES["EVALUATIONRULES_DESC"].ToString();
            // USER_ID is read only when isView is true. Only GetEVALUATIONRULESViewList passes
            // true, and its query adds C.USER_ID through the join.
            if (isView && drEVALUATIONRULES["USER_ID"].ToString() != "")
            {
                evaluationrulesModel.USER_ID = drEVALUATIONRULES["USER_ID"].ToString().TryParseToInt();
            }
        }

        /// <summary>
        /// 根据id获取考核规则详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EVALUATIONRULESId"></param>
        /// <returns></returns>
        public static EVALUATIONRULESViewModel GetEVALUATIONRULESDetail(Transaction transaction, int EVALUATIONRULESId)
        {
            // When no row matches, the caller gets this empty model with all properties at their
            // defaults, not null.
            EVALUATIONRULESViewModel relation = new EVALUATIONRULESViewModel();
            string where = "WHERE EVALUATIONRULES_ID = " + EVALUATIONRULESId;
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONRULES " + where);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], relation);
            }
            return relation;
        }
        /// <summary>
        /// 添加/修改考核规则
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="evaluationrulesModel"></param>
        /// <returns></returns>
        public static bool SynchroEVALUATIONRULES(Transaction transaction, EVALUATIONRULESModel evaluationrulesModel)
        {
            // isSuccess is not changed afterwards, so the method returns true once the statement
            // has been executed. The only false result comes from the missing-row branch.
            bool isSuccess = true;
            string strSQL = "";
            List<string> ingnoreList = new List<string>();
            Dictionary<string, string> appendDictionary = new Dictionary<string, string>();
            string tableName = "COOP_MERCHANT.T_EVALUATIONRULES";
            string keyName = "EVALUATIONRULES_ID";
            string seqName = "SEQ_EVALUATIONRULES";
            OWNERUNIT B = new OWNERUNIT(transaction);
            // EVALUATION_DEPARTMENT_IDS is a query-only property, so it goes on the ignore list to
            // keep it out of the generated INSERT or UPDATE.
            ingnoreList.Add("EVALUATION_DEPARTMENT_IDS"); //部门列表查询参数
            if (evaluationrulesModel.EVALUATIONRULES_ID != null)//修改
            {
                string whereSQL = " WHERE EVALUATIONRULES_ID = " + evaluationrulesModel.EVALUATIONRULES_ID.ToString();
                // An update goes ahead only if the row already exists. An unknown ID returns false
                // without writing anything.
                if (B.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONRULES" + whereSQL).Rows.Count > 0)
                {
                    strSQL = OperationDataHelper<EVALUATIONRULESModel>.GetTableExcuteSQL(evaluationrulesModel, (int)ModelAction.EDIT, tableName, keyName, seqName, appendDictionary, ingnoreList, whereSQL);
                }
                else
                {
                    return false;
                }
            }
            else//添加
            {
                // The ID comes from the Oracle sequence before the INSERT is generated. It is
                // written back onto the caller's model, so after the call the caller holds the new
                // EVALUATIONRULES_ID.
                DataTable dtseq = B.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                evaluationrulesModel.EVALUATIONRULES_ID = dtseq.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<EVALUATIONRULESModel>.GetTableExcuteSQL(evaluationrulesModel, (int)ModelAction.ADD, tableName, keyName, seqName, appendDictionary, ingnoreList);
            }
            B.ExecuteNonQuery(strSQL);
            return isSuccess;
        }

        /// <summary>
        /// 删除考核规则
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EVALUATIONRULESId"></param>
        /// <returns></returns>
        public static bool DeleteEVALUATIONRULES(Transaction transaction, int? EVALUATIONRULESId)
        {
            bool isSuccess = false;
            if (EVALUATIONRULESId != null)
            {
                // Deleting is a soft delete that sets EVALUATIONRULES_STATE to 0.
                // GetEVALUATIONRULESViewList then hides these rows by default, because it filters
                // on state 1 when no state is given.
                string strSQL = "UPDATE COOP_MERCHANT.T_EVALUATIONRULES SET EVALUATIONRULES_STATE = 0 WHERE EVALUATIONRULES_ID = " + EVALUATIONRULESId;
                int AffectDataRows = new OWNERUNIT(transaction).ExecuteNonQuery(strSQL);
                // The result is true only if at least one row was updated, so a null or unknown ID
                // yields false.
                if (AffectDataRows > 0)
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 获取机构考核规则视图
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel">业主单位为必需参数 ,搜索条件：省份（必需）、权限查询地段、部门、考核状态</param>
        /// <returns></returns>
        public static List<EVALUATIONRULESViewModel> GetEVALUATIONRULESViewList(Transaction transaction, ref int TotalCount, SearchModel<EVALUATIONRULESViewModel> searchModel)
        {
            List<EVALUATIONRULESViewModel> list = new List<EVALUATIONRULESViewModel>();
            // PROVINCE_CODE, OWNERUNIT_ID and USER_ID are all required. If any of them is missing,
            // the method returns an empty list and leaves TotalCount at whatever value the caller
            // passed in.
            if (searchModel == null || searchModel.SearchParameter == null || searchModel.SearchParameter.PROVINCE_CODE == null || searchModel.SearchParameter.OWNERUNIT_ID == null ||searchModel.SearchParameter.USER_ID==null)
            {
                return list;
            }
            // Each fragment starts with " AND " because the SQL below already contains a fixed
            // WHERE on EVALUATIONRULES_TYPE.
            string sqlWhere = "";
            string likeStr = "";
            if (searchModel.SearchParameter != null)
            {
                if (searchModel.SearchParameter.PROVINCE_CODE.HasValue)
                {
                    sqlWhere += " AND A.PROVINCE_CODE=" + searchModel.SearchParameter.PROVINCE_CODE.ToString();
                }
                if (searchModel.SearchParameter.OWNERUNIT_ID.HasValue)
                {
                    sqlWhere += " AND  A.OWNERUNIT_ID=" + searchModel.SearchParameter.OWNERUNIT_ID.ToString();
                }
                if (searchModel.SearchParameter.EVALUATIONRULES_STATE.HasValue)
                {
                    sqlWhere += " AND  A.EVALUATIONRULES_STATE=" + searchModel.SearchParameter.EVALUATIONRULES_STATE.ToString();
                }
                else
                {
                    // When no state is requested, only rows with state 1 are returned, which
                    // excludes rows soft-deleted to 0 by DeleteEVALUATIONRULES.
                    sqlWhere += " AND  A.EVALUATIONRULES_STATE=1";
                }
                if (searchModel.SearchParameter.EVALUATIONRULES_TYPE.HasValue)
                {
                    sqlWhere += " AND  A.EVALUATIONRULES_TYPE=" + searchModel.SearchParameter.EVALUATIONRULES_TYPE.ToString();
                }
                if (!string.IsNullOrEmpty(searchModel.SearchParameter.EVALUATION_DEPARTMENT_IDS))
                {
                    sqlWhere += " AND  A.EVALUATION_DEPARTMENT_ID IN (" + GetSafeIdList(searchModel.SearchParameter.EVALUATION_DEPARTMENT_IDS) + ")";
                }
            }

            // The LEFT JOIN keeps every matching rule. C.USER_ID is non-null only where the rule's
            // department has a T_RTMERCHANTSEVALUATION row of type 3000 for the given user. The
            // ORDER BY is followed by a second in-memory sort on SortStr further down.
            string sql = string.Format(@"SELECT A.*,C.USER_ID 
                            FROM COOP_MERCHANT.T_EVALUATIONRULES A
                                LEFT JOIN COOP_MERCHANT.T_RTMERCHANTSEVALUATION C ON A.EVALUATION_DEPARTMENT_ID = C.RTMERCHANTSEVALUATION_VALUE 
                                AND C.RTMERCHANTSEVALUATION_TYPE = 3000 AND  C.USER_ID={0}
                            WHERE A.EVALUATIONRULES_TYPE = 1000  {1}
                                ORDER BY A.EVALUATION_DEPARTMENT,A.EVALUATIONRULES_INDEX", searchModel.SearchParameter.USER_ID.ToString(), sqlWhere);
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable(sql);
            // This uses the same in-memory keyword filter, count and paging as
            // GetEVALUATIONRULESList. Here the filter can also reference USER_ID, because the
            // joined query returns it.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    likeStr += (likeStr == "" ? "" : " or ") + GetFilterColumnName(item) + " like '%" + GetFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }

            }
            if (likeStr != "")
            {
                dt.DefaultView.RowFilter = likeStr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                var evaluationrulesModel = new EVALUATIONRULESViewModel();
                BindDataRowToModel(dr, evaluationrulesModel, true);
                list.Add(evaluationrulesModel);
            }
            return list;
        }
        /// <summary>
        /// 批量添加或修改
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="modelList"></param>
        /// <returns></returns>
        public static JsonResult<string> BatchSynchroEVALUATIONRULES(Transaction transaction, List<EVALUATIONRULESModel> modelList)
        {

            JsonResult<string> res = new JsonResult<string>() { Success = false };// 结果集
            string strSQL = "";
            List<string> ingnoreList = new List<string>();
            Dictionary<string, string> appendDictionary = new Dictionary<string, string>();
            string tableName = "COOP_MERCHANT.T_EVALUATIONRULES";
            string keyName = "EVALUATIONRULES_ID";
            string seqName = "SEQ_EVALUATIONRULES";
            OWNERUNIT B = new OWNERUNIT(transaction);
            ingnoreList.Add("EVALUATION_DEPARTMENT_IDS"); //部门列表查询参数
            //检测修改数据情况
            DataTable dt = new DataTable();
            // Existing IDs are checked together before any write happens. If the set is invalid,
            // the method returns with no statement executed.
            List<int?> dtIds = modelList.Where(p => p.EVALUATIONRULES_ID != null).Select(p => p.EVALUATIONRULES_ID).ToList();
            if (dtIds != null && dtIds.Count > 0)
            {
                string whereSQL = " WHERE EVALUATIONRULES_ID IN ( " + string.Join(",", dtIds) + ")";
                dt = B.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONRULES" + whereSQL);
                // Each ID that exists returns one row, so any unknown ID makes the counts differ.
                // For example, IDs 5, 7 and 99 with only 5 and 7 present give 2 rows against 3
                // IDs, and the batch is rejected with a message that reports 2. An ID repeated in
                // the list also returns one row for two entries, so the batch is rejected in that
                // case too.
                if (dt.Rows.Count != dtIds.Count)
                {
                    res.Message = string.Format("请求数据存在考核规则内码错误，当前有效数量为{0}", dt.Rows.Count);
                    return res;
                }
            }

            foreach (var evaluationrulesModel in modelList)
            {
                // Every item, new or edited, gets the same kind of timestamp just before its
                // statement is generated.
                evaluationrulesModel.OPERATE_DATE = DateTime.Now;//操作时间
                if (evaluationrulesModel.EVALUATIONRULES_ID != null)//修改
                {
                    // dt holds the rows fetched above. Matching against it avoids a separate query
                    // for each item.
                    if (dt.Select("EVALUATIONRULES_ID=" + evaluationrulesModel.EVALUATIONRULES_ID.ToString()).Count() > 0)
                    {
                        string whereSQL = " WHERE EVALUATIONRULES_ID =" + evaluationrulesModel.EVALUATIONRULES_ID.ToString();
                        strSQL = OperationDataHelper<EVALUATIONRULESModel>.GetTableExcuteSQL(evaluationrulesModel, (int)ModelAction.EDIT, tableName, keyName, seqName, appendDictionary, ingnoreList, whereSQL);

                    }
                    else
                    {
                        res.Message = string.Format("{0}编号数据不存在", evaluationrulesModel.EVALUATIONRULES_ID);
                        return res;
                    }
                }
                else//添加
                {
                    // Each new item draws its own sequence value, and the value is written back
                    // onto that model in the caller's list.
                    DataTable dtseq = B.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                    evaluationrulesModel.EVALUATIONRULES_ID = dtseq.Rows[0][0].TryParseToInt();
                    strSQL = OperationDataHelper<EVALUATIONRULESModel>.GetTableExcuteSQL(evaluationrulesModel, (int)ModelAction.ADD, tableName, keyName, seqName, appendDictionary, ingnoreList);
                }
                // Statements run one at a time, in list order, on the shared transaction. Success
                // is reported only after every item has been executed.
                B.ExecuteNonQuery(strSQL);
            }
            res.Success = true;
            return res;
        }

        /// <summary>
        /// 将逗号分隔的内码列表转换为仅含整数的列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Each comma-separated piece is trimmed and kept only if int.TryParse accepts it, and
            // it is re-emitted from the parsed value. For example, " 3, x,05" gives "3,5".
            List<string> idList = new List<string>();
            foreach (var id in ids.Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // If no piece parses, the result is "NULL". The clause then becomes IN (NULL), which
            // no row satisfies, so the query returns nothing rather than failing on an empty list.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }

        /// <summary>
        /// 将列名转换为筛选表达式中的列引用
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private static string GetFilterColumnName(string columnName)
        {
            // DataColumn expressions take bracketed column names, with backslash and closing
            // bracket escaped by a backslash. Backslashes are doubled first so the escapes added
            // for "]" are not doubled again. For example, "a]b" becomes "[a\]b]".
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 将关键字转换为筛选表达式中LIKE比较的文本
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetFilterLikeValue(string value)
        {
            // A null or empty keyword becomes "", which turns the filter into like '%%' and
            // matches every non-null value in the named columns.
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                // Quotes are doubled so the keyword stays inside the single-quoted literal of the
                // filter expression.
                if (c == '\'')
                {
                    sb.Append("''");
                }
                else if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    // In a RowFilter LIKE, "*" and "%" are wildcards and brackets are special, so
                    // each one is wrapped in brackets to match it literally. For example, "50%'s"
                    // becomes "50[%]''s".
                    sb.Append('[').Append(c).Append(']');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
