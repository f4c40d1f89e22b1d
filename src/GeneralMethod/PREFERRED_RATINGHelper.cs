/*
 * Reads, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_PREFERRED_RATING by building SQL text
 * and running it through a CATERINGGROSSMARGIN object created on the caller's transaction. The
 * list query fetches the table with an optional SQL WHERE, then applies keyword filtering, sorting
 * and paging in memory on the DataTable. BindDataRowToModel copies every row into a model, both
 * for the list and for the detail query. Saving updates an existing ID or takes a new one from a
 * sequence before inserting.
 */
namespace AlsaRen.Common.GeneralMethod
{
    using AlsaRen.Common.Model;
    using HZQR.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using SuperMap.RealEstate.ServiceModel;
    using SuperMap.RealEstate.PlatForm.Dashboard.Business;
    using SuperMap.RealEstate.PlatForm.Dashboard.Interface;

    /// <summary>
    /// Stateless static helper, so each call opens its own CATERINGGROSSMARGIN on the transaction
    /// passed in.
    /// </summary>
    public class PREFERRED_RATINGHelper
    {
        /// <summary>
        /// 获取优选评级表列表
        /// </summary>
        /// <param name="transaction">服务上下文</param>
        /// <param name="TotalCount">总记录</param>
        ///<param name="searchModel">查询条件</param>
        /// <returns>优选评级表列表</returns>
        public static List<PREFERRED_RATINGModel> GetPREFERRED_RATINGList(Transaction transaction, ref int TotalCount, SearchModel<PREFERRED_RATINGModel> searchModel)
        {
            List<PREFERRED_RATINGModel> result = new List<PREFERRED_RATINGModel>();
            string strWhereSQL = "";
            string strWhereQry = "";

            if (searchModel.SearchParameter != null)
            {
                // BUSINESS_TRADES is excluded from the generic WHERE builder and handled below,
                // because it filters the BUSINESS_TRADE column by a list of values.
                strWhereSQL = OperationDataHelper<PREFERRED_RATINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "BUSINESS_TRADES" });
                if (strWhereSQL != "")
                    strWhereSQL = " WHERE " + strWhereSQL;

                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_TRADES) != "")
                {
                    // For BUSINESS_TRADES "1, x,3" this appends "BUSINESS_TRADE IN (1,3)"; if no
                    // value parses, it becomes "IN (NULL)", which matches no rows.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "BUSINESS_TRADE IN (" +
                        ToIntegerList(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_TRADES)) + ")";
                }
            }

            // Every row matching the SQL filter is loaded, so the keyword filter, sort and page
            // below work on the whole result in memory.
            var dtPREFERRED_RATING = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PREFERRED_RATING" + strWhereSQL, null, 0, 0);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key lists column names separated by commas. Single quotes in Value are doubled
                // so the value stays a valid string literal inside the RowFilter expression.
                var keyWordArr = searchModel.keyWord.Key.Split(',');
                string keyWordValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                foreach (var keyWord in keyWordArr)
                {
                    string strColumnName = keyWord.Trim();
                    // Names that are not columns of the loaded table are skipped, since a
                    // RowFilter naming an unknown column throws when it is applied.
                    if (!dtPREFERRED_RATING.Columns.Contains(strColumnName))
                        continue;
                    // Key "STAFF_NAME,PREFERRED_RATING_DESC" with Value "ab" yields "[STAFF_NAME]
                    // like '%ab%' or [PREFERRED_RATING_DESC] like '%ab%'", so a row passes if any
                    // listed column contains the value.
                    strWhereQry += (strWhereQry == "" ? "" : " or ") + "[" + strColumnName.Replace("]", "\\]") + "]" + " like '%" + keyWordValue + "%'";
                }
            }
            if (strWhereQry != "")
                dtPREFERRED_RATING.DefaultView.RowFilter = strWhereQry;
            dtPREFERRED_RATING.DefaultView.Sort = searchModel.SortStr;
            // ToTable fixes the filtered and sorted view as a new table, so the count and paging
            // below see only matching rows in their sorted order.
            dtPREFERRED_RATING = dtPREFERRED_RATING.DefaultView.ToTable();
            // The total is taken before paging, so callers get the full match count and not just
            // the size of the page.
            TotalCount = dtPREFERRED_RATING.Rows.Count;
            dtPREFERRED_RATING = CommonHelper.GetDataTableWithPageSize(dtPREFERRED_RATING, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drPREFERRED_RATING in dtPREFERRED_RATING.Rows)
            {
                PREFERRED_RATINGModel preferred_ratingModel = new PREFERRED_RATINGModel();
                BindDataRowToModel(drPREFERRED_RATING, preferred_ratingModel);
                result.Add(preferred_ratingModel);
            }

            return result;
        }

        /// <summary>
        /// 将逗号分隔的值转换为只含整数的列表
        /// </summary>
        /// <param name="values">逗号分隔的值</param>
        /// <returns>整数列表，无有效值时返回NULL</returns>
        private static string ToIntegerList(string values)
        {
            List<string> lstValues = new List<string>();
            // A null input is treated as empty. Each piece is trimmed, and only pieces that parse
            // as int are kept, which keeps non-numeric text out of the IN list.
            foreach (string value in (values ?? "").Split(','))
            {
                int intValue;
                if (int.TryParse(value.Trim(), out intValue))
                    lstValues.Add(intValue.ToString());
            }
            // "NULL" keeps the IN clause valid SQL when nothing usable was supplied.
            return lstValues.Count > 0 ? string.Join(",", lstValues) : "NULL";
        }

        /// <summary>
        /// 查询DataRow对象赋值优选评级对象Model
        /// </summary>
        /// <param name="drPREFERRED_RATING">优选评级对象</param>
        /// <param name="preferred_ratingModel">优选评级Model对象</param>
        public static void BindDataRowToModel(DataRow drPREFERRED_RATING, PREFERRED_RATINGModel preferred_ratingModel)
        {
            //序号
            if (drPREFERRED_RATING["PREFERRED_RATING_ID"].ToString() != "")
            {
                // Each nullable field is set only when the cell text is non-empty, so DBNull
                // leaves the model property at its default. STAFF_NAME and PREFERRED_RATING_DESC
                // are always assigned, and DBNull becomes "".
                preferred_ratingModel.PREFERRED_RATING_ID = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["PREFERRED_RATING_ID"], 0);
            }
            //评级类型
            if (drPREFERRED_RATING["PREFERRED_RATING_TYPE"].ToString() != "")
            {
                preferred_ratingModel.PREFERRED_RATING_TYPE = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["PREFERRED_RATING_TYPE"], 0);
            }
            //服务区类型
            if (drPREFERRED_RATING["SERVERPART_TYPE"].ToString() != "")
            {
                preferred_ratingModel.SERVERPART_TYPE = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["SERVERPART_TYPE"], 0);
            }
            //联动业态类型
            if (drPREFERRED_RATING["BUSINESS_TRADE"].ToString() != "")
            {
                preferred_ratingModel.BUSINESS_TRADE = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["BUSINESS_TRADE"], 0);
            }
            //竞争指标类型
            if (drPREFERRED_RATING["INDICATOR_TYPE"].ToString() != "")
            {
                preferred_ratingModel.INDICATOR_TYPE = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["INDICATOR_TYPE"], 0);
            }
            //权重比例
            if (drPREFERRED_RATING["WEIGHT_RATIO"].ToString() != "")
            {
                preferred_ratingModel.WEIGHT_RATIO = TypeParseExtenions.TryParseToDouble(drPREFERRED_RATING["WEIGHT_RATIO"], 0);
            }
            //记录人ID
            if (drPREFERRED_RATING["STAFF_ID"].ToString() != "")
            {
                preferred_ratingModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drPREFERRED_RATING["STAFF_ID"], 0);
            }
            //记录人名称
            preferred_ratingModel.STAFF_NAME = drPREFERRED_RATING["STAFF_NAME"].ToString();
            //操作日期
            if (drPREFERRED_RATING["OPERATE_DATE"].ToString() != "")
            {
                preferred_ratingModel.OPERATE_DATE = drPREFERRED_RATING["OPERATE_DATE"].TryParseToDateTime();
            }
            //状态
            if (drPREFERRED_RATING["PREFERRED_RATING_STATE"].ToString() != "")
            {
                preferred_ratingModel.PREFERRED_RATING_STATE = TypeParseExtenions.TryParseToShort(drPREFERRED_RATING["PREFERRED_RATING_STATE"], 0);
            }
            //描述
            preferred_ratingModel.PREFERRED_RATING_DESC = drPREFERRED_RATING["PREFERRED_RATING_DESC"].ToString();
        }

        /// <summary>
        /// 查询优选评级表明细
        /// </summary>
        /// <param name="transaction">服务上下文</param>
        /// <param name="PREFERRED_RATINGId">优选评级表id</param>
        /// <returns>返回优选评级表对象</returns>
        public static PREFERRED_RATINGModel GetPREFERRED_RATINGDetail(Transaction transaction, int PREFERRED_RATINGId)
        {
            PREFERRED_RATINGModel preferred_ratingModel = new PREFERRED_RATINGModel();
            // When no row has this ID, the method returns a new empty model rather than null.
            string strWhere = "WHERE PREFERRED_RATING_ID = " + PREFERRED_RATINGId;
            DataTable dtPREFERRED_RATING = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PREFERRED_RATING " + strWhere, null, 0, 0);
            if (dtPREFERRED_RATING.Rows.Count > 0)
            {
                BindDataRowToModel(dtPREFERRED_RATING.Rows[0], preferred_ratingModel);
            }
            return preferred_ratingModel;
        }

        /// <summary>
        /// 保存或者更新优选评级表信息到数据库
        /// </summary>
        /// <param name="transaction">服务上下文</param>
        /// <param name="preferred_ratingModel">优选评级表对象</param>
        public static bool SynchroPREFERRED_RATING(Transaction transaction, PREFERRED_RATINGModel preferred_ratingModel)
        {
            // bResult is never changed, so a call that reaches the end returns true. The only
            // false result is an update whose ID does not exist.
            bool bResult = true;
            string strSQL;
            List<string> lstQueryType = new List<string>();
            Dictionary<string, string> sDicFieldEncrypt = new Dictionary<string, string>();
            string sTableName = "PLATFORM_DASHBOARD.T_PREFERRED_RATING";
            string sTablePKName = "PREFERRED_RATING_ID";
            string sSeqName = "SEQ_PREFERRED_RATING";

            var PREFERRED_RATINGPart = new CATERINGGROSSMARGIN(transaction);

            //值类型的查询设置
            lstQueryType.Add("BUSINESS_TRADES");
            //修改
            if (preferred_ratingModel.PREFERRED_RATING_ID != null)
            {
                // An existing ID means update. The row must already exist, otherwise the method
                // returns false and writes nothing.
                string strWhere = " WHERE PREFERRED_RATING_ID = " + preferred_ratingModel.PREFERRED_RATING_ID;
                if (PREFERRED_RATINGPart.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PREFERRED_RATING" + strWhere, null).Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause is used for the update path. The insert path
                    // below uses mode 0 with an empty clause.
                    strSQL = OperationDataHelper<PREFERRED_RATINGModel>.GetTableExcuteSQL(preferred_ratingModel, 1, sTableName, sTablePKName, sSeqName, sDicFieldEncrypt, lstQueryType, strWhere);
                }
                else
                    return false;
            }
            //新建
            else
            {
                //获取主键ID
                DataTable dtPKID = PREFERRED_RATINGPart.ExecuteDataTable("SELECT " + sSeqName + ".NEXTVAL FROM DUAL", null);
                // The next sequence value is taken first and stored on the model, so the generated
                // statement inserts that ID and the caller can read it afterwards.
                preferred_ratingModel.PREFERRED_RATING_ID = TypeParseExtenions.TryParseToInt(dtPKID.Rows[0][0], 0);
                strSQL = OperationDataHelper<PREFERRED_RATINGModel>.GetTableExcuteSQL(preferred_ratingModel, 0, sTableName, sTablePKName, sSeqName, sDicFieldEncrypt, lstQueryType, "");
            }

            // The statement built on either path is executed once here. Its affected-row count is
            // not checked.
            PREFERRED_RATINGPart.ExecuteNonQuery(strSQL, null);
            return bResult;
        }

        /// <summary>
        /// 删除优选评级表
        /// </summary>
        /// <param name="transaction">服务上下文</param>
        /// <param name="PREFERRED_RATINGId">优选评级表Id</param>
        /// <returns>删除成功，返回true；否则，返回false。</returns>
        public static bool DeletePREFERRED_RATING(Transaction transaction, int? PREFERRED_RATINGId)
        {
            bool bResult = false;
            if (PREFERRED_RATINGId != null)
            {
                // Deletion is soft: the row stays in the table and PREFERRED_RATING_STATE is set
                // to 0. A null ID does nothing and returns false.
                string strSQL = $"UPDATE PLATFORM_DASHBOARD.T_PREFERRED_RATING SET PREFERRED_RATING_STATE = 0 WHERE PREFERRED_RATING_ID = {PREFERRED_RATINGId}";
                // True only when at least one row was updated, so an unknown ID returns false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(strSQL) > 0)
                    bResult = true;
            }
            return bResult;
        }
    }
}
