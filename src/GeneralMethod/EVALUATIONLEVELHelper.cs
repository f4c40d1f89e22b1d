/*
 * Reads, saves and soft-deletes rows of COOP_MERCHANT.T_EVALUATIONLEVEL through an OWNERUNIT
 * object bound to the caller's transaction. The list query builds a WHERE clause from the search
 * model and loads every matching row. It then applies the keyword filter, sorting, counting and
 * paging to the DataTable in memory. Each remaining row is mapped by BindDataRowToModel, which the
 * detail query also uses. Saving updates a row whose id already exists, or takes a new id from a
 * sequence and inserts; deleting sets the state column to 0 and keeps the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class EVALUATIONLEVELHelper
    {
        /// <summary>
        /// 获取信用等级集合
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<EVALUATIONLEVELModel> GetEVALUATIONLEVELList(Transaction transaction, ref int TotalCount, SearchModel<EVALUATIONLEVELModel> searchModel)
        {
            List<EVALUATIONLEVELModel> list = new List<EVALUATIONLEVELModel>();

            //筛选条件
            string whereSQL = "";

            //关键字
            string keyWordWhereSQL = "";

            //解析筛选条件
            if (searchModel.SearchParameter != null)
            {
                // EVALUATIONLEVEL_IDS goes in the trailing list passed here and is then turned
                // into its own IN condition below; an empty result means no WHERE clause yet.
                whereSQL = OperationDataHelper<Model.EVALUATIONLEVELModel>.GetWhereSQL(searchModel.SearchParameter,searchModel.QueryType, "", new string[] { "EVALUATIONLEVEL_IDS" });
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }

                if (searchModel.SearchParameter.EVALUATIONLEVEL_IDS.TryParseToString() != "")
                {
                    // Splits the comma list, trims each entry and keeps only entries that parse as
                    // int, so " 3, x,5" becomes "3,5" inside the IN list.
                    string validIds = string.Join(",", searchModel.SearchParameter.EVALUATIONLEVEL_IDS.TryParseToString()
                        .Split(',').Select(id => id.Trim()).Where(id => int.TryParse(id, out int parsedId)));
                    // The prefix depends on whether the previous step already produced a WHERE
                    // clause.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "EVALUATIONLEVEL_ID IN (" + validIds + ")";
                }
            }

            //获取查询数据
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONLEVEL" + whereSQL, null, 0, 0);

            //解析关键字
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names and Value holds the text to search for in
                // them.
                var keyWord = searchModel.keyWord.Key.Split(',');
                foreach (var i in keyWord)
                {
                    string columnName = i.Trim();
                    // Names that are not columns of the loaded table are skipped, so the RowFilter
                    // expression only refers to existing columns.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Each known column adds a LIKE test, joined with OR; single quotes in the
                    // value are doubled so they stay inside the literal. With Key "A,B" and Value
                    // "x", the filter is "A like '%x%' or B like '%x%'".
                    keyWordWhereSQL += (keyWordWhereSQL == "" ? "" : " or ") + columnName + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }

            //根据关键字过滤数据
            if (keyWordWhereSQL != "")
                dt.DefaultView.RowFilter = keyWordWhereSQL;

            // An empty or rejected sort falls back to EVALUATIONLEVEL_INDEX, and the choice is
            // written back into searchModel so the caller sees the sort actually used.
            if (string.IsNullOrEmpty(searchModel.SortStr) || !IsValidSortExpression(dt, searchModel.SortStr))
            {
                searchModel.SortStr = "EVALUATIONLEVEL_INDEX";
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // Copying the view into a new table applies the row filter and sort, so the count and
            // the paging below only see the filtered rows, in order.
            dt = dt.DefaultView.ToTable();

            //获取总记录数
            TotalCount = dt.Rows.Count;

            //分页
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drEVALUATIONLEVEL in dt.Rows)
            {
                EVALUATIONLEVELModel evaluationlevelModel = new EVALUATIONLEVELModel();
                BindDataRowToModel(drEVALUATIONLEVEL, evaluationlevelModel);

                list.Add(evaluationlevelModel);
            }

            return list;
        }

        /// <summary>
        /// Accepts a sort string only if each comma-separated part is a column name of dt,
        /// optionally in brackets, followed by nothing or by ASC or DESC in any case.
        /// "EVALUATIONLEVEL_NAME desc, [SCORE_START]" passes. "SCORE_START DESC NULLS" fails on
        /// three tokens, and a trailing comma fails on an empty part.
        /// </summary>
        private static bool IsValidSortExpression(DataTable dt, string sortStr)
        {
            foreach (string part in sortStr.Split(','))
            {
                string[] tokens = part.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Brackets are trimmed only for the column lookup; the original text is what later
                // goes into DataView.Sort.
                if (tokens.Length == 0 || tokens.Length > 2 || !dt.Columns.Contains(tokens[0].Trim('[', ']')))
                {
                    return false;
                }
                if (tokens.Length == 2 && !tokens[1].Equals("ASC", StringComparison.OrdinalIgnoreCase) &&
                    !tokens[1].Equals("DESC", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 数据行绑定
        /// </summary>
        /// <param name="drEVALUATIONLEVEL"></param>
        /// <param name="evaluationlevelModel"></param>
        public static void BindDataRowToModel(DataRow drEVALUATIONLEVEL, EVALUATIONLEVELModel evaluationlevelModel)
        {
            // Numeric and date columns are assigned only when the cell's text is not empty, so a
            // DBNull value leaves the model's property as it was. String columns are always
            // copied, and DBNull becomes "". Every column named here must exist in the row,
            // otherwise the DataRow indexer throws.
            if (drEVALUATIONLEVEL["EVALUATIONLEVEL_ID"].ToString() != "")
            {
                evaluationlevelModel.EVALUATIONLEVEL_ID = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["EVALUATIONLEVEL_ID"], 0);
            }

            if (drEVALUATIONLEVEL["OWNERUNIT_ID"].ToString() != "")
            {
                evaluationlevelModel.OWNERUNIT_ID = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["OWNERUNIT_ID"], 0);
            }
            evaluationlevelModel.OWNERUNIT_NAME = drEVALUATIONLEVEL["OWNERUNIT_NAME"].ToString();
            if (drEVALUATIONLEVEL["PROVINCE_CODE"].ToString() != "")
            {
                evaluationlevelModel.PROVINCE_CODE = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["PROVINCE_CODE"], 0);
            }

            if (drEVALUATIONLEVEL["EVALUATIONLEVEL_TYPE"].ToString() != "")
            {
                evaluationlevelModel.EVALUATIONLEVEL_TYPE = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["EVALUATIONLEVEL_TYPE"], 0);
            }

            if (drEVALUATIONLEVEL["SCORE_START"].ToString() != "")
            {
                evaluationlevelModel.SCORE_START = TypeParseExtenions.TryParseToDouble(drEVALUATIONLEVEL["SCORE_START"], 0d);
            }

            if (drEVALUATIONLEVEL["SCORE_END"].ToString() != "")
            {
                evaluationlevelModel.SCORE_END = TypeParseExtenions.TryParseToDouble(drEVALUATIONLEVEL["SCORE_END"], 0d);
            }

            if (drEVALUATIONLEVEL["EVALUATIONLEVEL_VALUE"].ToString() != "")
            {
                evaluationlevelModel.EVALUATIONLEVEL_VALUE = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["EVALUATIONLEVEL_VALUE"], 0);
            }
            evaluationlevelModel.EVALUATIONLEVEL_NAME = drEVALUATIONLEVEL["EVALUATIONLEVEL_NAME"].ToString();
            if (drEVALUATIONLEVEL["EVALUATIONLEVEL_INDEX"].ToString() != "")
            {
                evaluationlevelModel.EVALUATIONLEVEL_INDEX = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["EVALUATIONLEVEL_INDEX"], 0);
            }

            if (drEVALUATIONLEVEL["EVALUATIONLEVEL_STATE"].ToString() != "")
            {
                // The state column is parsed as a short, unlike the other integer columns.
                evaluationlevelModel.EVALUATIONLEVEL_STATE = TypeParseExtenions.TryParseToShort(drEVALUATIONLEVEL["EVALUATIONLEVEL_STATE"], (short)0);
            }

            if (drEVALUATIONLEVEL["STAFF_ID"].ToString() != "")
            {
                evaluationlevelModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drEVALUATIONLEVEL["STAFF_ID"], 0);
            }
            evaluationlevelModel.STAFF_NAME = drEVALUATIONLEVEL["STAFF_NAME"].ToString();
            if (drEVALUATIONLEVEL["OPERATE_DATE"].ToString() != "")
            {
                evaluationlevelModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drEVALUATIONLEVEL["OPERATE_DATE"]);
            }
            evaluationlevelModel.EVALUATIONLEVEL_DESC = drEVALUATIONLEVEL["EVALUATIONLEVEL_DESC"].ToString();
        }

        /// <summary>
        /// 获取信用等级详植
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="EVALUATIONLEVELId">信用等级编号</param>
        /// <returns></returns>
        public static EVALUATIONLEVELModel GetEVALUATIONLEVELDetail(Transaction transaction, int EVALUATIONLEVELId)
        {
            // When no row has the given id, the method returns this empty model rather than null.
            EVALUATIONLEVELModel evaluationlevelModel = new EVALUATIONLEVELModel();

            //获取查询数据
            string whereStr = "WHERE EVALUATIONLEVEL_ID = " + EVALUATIONLEVELId;
            DataTable dtEVALUATIONLEVEL = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONLEVEL " + whereStr, null, 0, 0);
            if (dtEVALUATIONLEVEL.Rows.Count > 0)
            {
                // Only the first row is bound.
                BindDataRowToModel(dtEVALUATIONLEVEL.Rows[0], evaluationlevelModel);
            }
            return evaluationlevelModel;
        }

        /// <summary>
        /// 保存信用等级详情
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="evaluationlevelModel">信用等级模型</param>
        /// <returns></returns>
        public static bool SynchroEVALUATIONLEVEL(Transaction transaction, EVALUATIONLEVELModel evaluationlevelModel)
        {
            // This value is never changed, so any call that reaches the end returns true. The only
            // false result is the early return for an id that is not found.
            bool saveState = true;

            string excuteSQL = "";

            List<string> removeFields = new List<string>();

            Dictionary<string, string> updateFields = new Dictionary<string, string>();

            string tableName = "COOP_MERCHANT.T_EVALUATIONLEVEL";
            string tablePK = "EVALUATIONLEVEL_ID";
            string tableSeq = "SEQ_EVALUATIONLEVEL";

            OWNERUNIT dalobj = new OWNERUNIT(transaction);

            //移除条件
            removeFields.Add("EVALUATIONLEVEL_IDS");

            // A non-null id means update an existing row, and a null id means insert a new one.
            if (evaluationlevelModel.EVALUATIONLEVEL_ID != null)
            {
                string whereStr = " WHERE EVALUATIONLEVEL_ID = " + evaluationlevelModel.EVALUATIONLEVEL_ID;

                // The update goes ahead only if a row with this id exists; otherwise nothing is
                // written and false is returned.
                if (dalobj.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_EVALUATIONLEVEL" + whereStr, null, 0, 0).Rows.Count > 0)//编辑
                    excuteSQL = OperationDataHelper<Model.EVALUATIONLEVELModel>.GetTableExcuteSQL(evaluationlevelModel, 1, tableName, tablePK, tableSeq, updateFields, removeFields, whereStr);
                else
                    return false;
            }
            else
            {
                // The next sequence value is fetched before the INSERT is built and stored in the
                // model, so the caller can read the new id from the model afterwards.
                DataTable dt = dalobj.ExecuteDataTable("SELECT " + tableSeq + ".NEXTVAL FROM DUAL", null, 0, 0);
                evaluationlevelModel.EVALUATIONLEVEL_ID = TypeParseExtenions.TryParseToInt(dt.Rows[0][0], 0);

                excuteSQL = OperationDataHelper<Model.EVALUATIONLEVELModel>.GetTableExcuteSQL(evaluationlevelModel, 0, tableName, tablePK, tableSeq, updateFields, removeFields, "");
            }

            // The affected-row count of the INSERT or UPDATE is not checked before returning.
            dalobj.ExecuteNonQuery(excuteSQL, null);

            return saveState;
        }


        /// <summary>
        /// 删除信用等级
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="EVALUATIONLEVELId">信用等级Id</param>
        /// <returns></returns>
        public static bool DeleteEVALUATIONLEVEL(Transaction transaction, int? EVALUATIONLEVELId)
        {
            // Returns false for a null id, or when the UPDATE changes no row, for example an
            // unknown id.
            bool resultState = false;

            if (EVALUATIONLEVELId != null)
            {
                // The row is kept and only its state is set to 0; the list and detail queries do
                // not filter on this state themselves.
                string excuteSQL = "UPDATE COOP_MERCHANT.T_EVALUATIONLEVEL SET EVALUATIONLEVEL_STATE = 0 WHERE EVALUATIONLEVEL_ID = " + EVALUATIONLEVELId;

                //执行更新
                if (new OWNERUNIT(transaction).ExecuteNonQuery(excuteSQL, null) > 0)
                {
                    resultState = true;
                }
            }
            return resultState;
        }
    }
}
