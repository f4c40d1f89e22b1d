/*
 * Reads, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_ANALYSISINS. Each method creates a
 * CATERINGGROSSMARGIN object on the caller's transaction. The list method builds a WHERE clause
 * that the database applies. It then filters by keyword, sorts and pages the returned DataTable in
 * memory, and maps each remaining row with BindDataRowToModel, which the detail method also uses.
 * The save method updates when the model carries an id whose row exists; otherwise it draws a new
 * id from a sequence and inserts. Deletion only sets ANALYSISINS_STATE to 0, so the row stays in
 * the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper. None of its methods commits, so commit or rollback of the passed
    /// Transaction stays with the caller.
    /// </summary>
    public class ANALYSISINSHelper
    {
        /// <summary>
        /// 获取洞察集列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<ANALYSISINSModel> GetANALYSISINSList(Transaction transaction, ref int TotalCount, SearchModel<ANALYSISINSModel> searchModel)
        {
            #region 组合语句
            List<ANALYSISINSModel> resultList = new List<ANALYSISINSModel>();
            string whereStr = "";
            string keyWordStr = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL builds conditions from the model's filled properties. The three
                // plural fields are excluded because they hold comma-separated id lists, which are
                // turned into IN clauses below.
                whereStr = OperationDataHelper<ANALYSISINSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "ANALYSISINS_FORMATS", "ANALYSISINS_TYPES", "SERVERPART_IDS" });
                if (whereStr != "")
                {
                    // The WHERE prefix is added only when a condition exists, so an empty filter
                    // leaves the SELECT unrestricted. Each later clause checks whereStr to choose
                    // between WHERE and AND.
                    whereStr = " WHERE " + whereStr;
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.ANALYSISINS_FORMATS) != "")
                {
                    // For example, ANALYSISINS_FORMATS "1, 2,x" becomes ANALYSISINS_FORMAT IN
                    // (1,2), because GetNumberList drops the non-numeric entry.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "ANALYSISINS_FORMAT IN (" + GetNumberList(searchModel.SearchParameter.ANALYSISINS_FORMATS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.ANALYSISINS_TYPES) != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "ANALYSISINS_TYPE IN (" + GetNumberList(searchModel.SearchParameter.ANALYSISINS_TYPES) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
            }
            #endregion

            CATERINGGROSSMARGIN tdaoPushRecord = new CATERINGGROSSMARGIN(transaction);
            // Every row matching the WHERE clause is fetched. Keyword filtering, sorting and
            // paging below all work on this in-memory table.
            DataTable dt = tdaoPushRecord.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISINS" + whereStr, null, 0, 0);

            #region 组合语句
            // keyWord.Key is a comma-separated list of column names and keyWord.Value the text
            // searched for. Each column becomes a LIKE term, and the terms are joined with OR. For
            // example, Key "STAFF_NAME,KEY_CONTENT" with Value "ab" gives STAFF_NAME like '%ab%'
            // or KEY_CONTENT like '%ab%'. Single quotes in the value are doubled so the expression
            // stays well formed.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWordArray = searchModel.keyWord.Key.Split(',');
                foreach (string keyWord in keyWordArray)
                {
                    keyWordStr += (keyWordStr == "" ? "" : " or ") + keyWord + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWordStr != "")
            {
                // RowFilter takes DataColumn expression syntax and is evaluated on the rows
                // already loaded, not by the database.
                dt.DefaultView.RowFilter = keyWordStr;
            }
            // SortStr goes straight to DataView.Sort, so it must name columns of the loaded table.
            // ToTable then copies the filtered, sorted view into a new table.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            #endregion
            // The count is taken after keyword filtering but before paging, so callers get the
            // full number of matches for page navigation.
            TotalCount = dt.Rows.Count;

            // GetDataTableWithPageSize cuts out the requested page, and only those rows are mapped
            // to models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                ANALYSISINSModel analysisinsModel = new ANALYSISINSModel();
                BindDataRowToModel(dr, analysisinsModel);
                resultList.Add(analysisinsModel);
            }
            return resultList;
        }

        /// <summary>
        /// 只保留数字编号，防止拼接SQL注入
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetNumberList(object ids)
        {
            // For example, "3, 12,abc,,7" splits into 3, 12, abc, an empty entry and 7. Trimming
            // and the long.TryParse check keep 3, 12 and 7, so the result is "3,12,7". A signed
            // entry such as -5 also passes the check.
            return string.Join(",", TypeParseExtenions.TryParseToString(ids).Split(',')
                .Select(id => id.Trim()).Where(id => { long number; return long.TryParse(id, out number); }));
        }

        /// <summary>
        /// 数据行转模型
        /// </summary>
        /// <param name="drANALYSISINS"></param>
        /// <param name="analysisinsModel"></param>
        public static void BindDataRowToModel(DataRow drANALYSISINS, ANALYSISINSModel analysisinsModel)
        {
            // Each numeric column is first compared with the empty string, which is what
            // DBNull.ToString() returns. A NULL column therefore leaves the model property
            // untouched instead of being parsed. The 0 argument is the fallback when the text is
            // not numeric.
            if (drANALYSISINS["ANALYSISINS_ID"].ToString() != "")
            {
                analysisinsModel.ANALYSISINS_ID = TypeParseExtenions.TryParseToInt(drANALYSISINS["ANALYSISINS_ID"], 0);
            }
            if (drANALYSISINS["ANALYSISINS_PID"].ToString() != "")
            {
                analysisinsModel.ANALYSISINS_PID = TypeParseExtenions.TryParseToInt(drANALYSISINS["ANALYSISINS_PID"], 0);
            }
            if (drANALYSISINS["STATISTICS_DATE"].ToString() != "")
            {
                // STATISTICS_DATE is read as an integer, not a date, so non-numeric content
                // becomes 0.
                analysisinsModel.STATISTICS_DATE = TypeParseExtenions.TryParseToInt(drANALYSISINS["STATISTICS_DATE"], 0);
            }
            if (drANALYSISINS["ANALYSISINS_TYPE"].ToString() != "")
            {
                analysisinsModel.ANALYSISINS_TYPE = TypeParseExtenions.TryParseToInt(drANALYSISINS["ANALYSISINS_TYPE"], 0);
            }
            if (drANALYSISINS["ANALYSISINS_FORMAT"].ToString() != "")
            {
                analysisinsModel.ANALYSISINS_FORMAT = TypeParseExtenions.TryParseToInt(drANALYSISINS["ANALYSISINS_FORMAT"], 0);
            }
            if (drANALYSISINS["PROVINCE_CODE"].ToString() != "")
            {
                analysisinsModel.PROVINCE_CODE = TypeParseExtenions.TryParseToInt(drANALYSISINS["PROVINCE_CODE"], 0);
            }
            if (drANALYSISINS["SPREGIONTYPE_ID"].ToString() != "")
            {
                analysisinsModel.SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(drANALYSISINS["SPREGIONTYPE_ID"], 0);
            }
            if (drANALYSISINS["SERVERPART_ID"].ToString() != "")
            {
                analysisinsModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drANALYSISINS["SERVERPART_ID"], 0);
            }
            // Text columns are copied without a check, so a NULL column becomes an empty string
            // rather than null.
            analysisinsModel.ANALYSIS_CONTENT = drANALYSISINS["ANALYSIS_CONTENT"].ToString();
            analysisinsModel.KEY_CONTENT = drANALYSISINS["KEY_CONTENT"].ToString();
            if (drANALYSISINS["PELLUCIDITY"].ToString() != "")
            {
                // PELLUCIDITY is the only fractional field and is parsed as a double.
                analysisinsModel.PELLUCIDITY = TypeParseExtenions.TryParseToDouble(drANALYSISINS["PELLUCIDITY"], 0);
            }
            if (drANALYSISINS["ANALYSISINS_INDEX"].ToString() != "")
            {
                analysisinsModel.ANALYSISINS_INDEX = TypeParseExtenions.TryParseToInt(drANALYSISINS["ANALYSISINS_INDEX"], 0);
            }
            if (drANALYSISINS["ANALYSISINS_STATE"].ToString() != "")
            {
                // The state is read as a short; DeleteANALYSISINS writes 0 to this column.
                analysisinsModel.ANALYSISINS_STATE = TypeParseExtenions.TryParseToShort(drANALYSISINS["ANALYSISINS_STATE"], 0);
            }
            if (drANALYSISINS["STAFF_ID"].ToString() != "")
            {
                analysisinsModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drANALYSISINS["STAFF_ID"], 0);
            }
            analysisinsModel.STAFF_NAME = drANALYSISINS["STAFF_NAME"].ToString();
            if (drANALYSISINS["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is converted with TryParseToDateTime, which takes no fallback
                // argument here.
                analysisinsModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drANALYSISINS["OPERATE_DATE"]);
            }
        }

        /// <summary>
        /// 获取洞察集详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static ANALYSISINSModel GetANALYSISINSDetail(Transaction transaction, int ANALYSISINSId)
        {
            #region 组合语句
            ANALYSISINSModel analysisinsModel = new ANALYSISINSModel();
            // The id is an int, so the concatenated text can hold only digits and an optional
            // minus sign.
            string whereStr = @"WHERE ANALYSISINS_ID = " + ANALYSISINSId;
            #endregion

            CATERINGGROSSMARGIN tdaoPushRecord = new CATERINGGROSSMARGIN(transaction);
            DataTable dt = tdaoPushRecord.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISINS " + whereStr, null, 0, 0);

            // When no row matches, the method still returns a new model with nothing bound, never
            // null.
            if (dt.Rows.Count > 0)
            {
                DataRow drData = dt.Rows[0];
                BindDataRowToModel(drData, analysisinsModel);
            }
            return analysisinsModel;
        }

        /// <summary>
        /// 同步洞察集
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool SynchroANALYSISINS(Transaction transaction, ANALYSISINSModel analysisinsModel)
        {
            #region 组合语句
            bool result = true;
            string sql = "";
            // The names in cNotFiled are passed to GetTableExcuteSQL as fields to leave out. They
            // are the comma-list filter properties used by the list method.
            List<string> cNotFiled = new List<string>();
            // newDic stays empty here. ANALYSISRULEHelper fills the same argument with column
            // names mapped to SQL expression text.
            Dictionary<string, string> newDic = new Dictionary<string, string>();
            string sTableName = "PLATFORM_DASHBOARD.T_ANALYSISINS";
            string sIDName = "ANALYSISINS_ID";
            string sSeqName = "SEQ_ANALYSISINS";
            CATERINGGROSSMARGIN ddao = new CATERINGGROSSMARGIN(transaction);
            cNotFiled.Add("ANALYSISINS_TYPES");
            cNotFiled.Add("ANALYSISINS_FORMATS");
            cNotFiled.Add("SERVERPART_IDS");
            #endregion

            #region 数据库操作
            // An id that is set means update, but only when the row exists. An id with no matching
            // row returns false and inserts nothing, so a caller cannot choose the id of a new
            // row.
            if (analysisinsModel.ANALYSISINS_ID != null) //修改
            {
                string whereStr = " WHERE ANALYSISINS_ID = " + analysisinsModel.ANALYSISINS_ID;

                DataTable dt = ddao.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISINS" + whereStr, null, 0, 0);

                if (dt.Rows.Count > 0)
                {
                    // Mode 1 asks GetTableExcuteSQL for a statement aimed at the row picked by
                    // whereStr.
                    sql = OperationDataHelper<ANALYSISINSModel>.GetTableExcuteSQL(analysisinsModel, 1, sTableName, sIDName, sSeqName, newDic, cNotFiled, whereStr);
                }
                else
                {
                    return false;
                }
            }
            else //新增
            {
                // For an insert, the id comes from SEQ_ANALYSISINS.NEXTVAL before the statement is
                // built. It is written back onto the model, so the caller sees the new id after
                // the call.
                DataTable seqValue = ddao.ExecuteDataTable("SELECT " + sSeqName + ".NEXTVAL FROM DUAL", null, 0, 0);//获取主键id的下序列的值
                analysisinsModel.ANALYSISINS_ID = TypeParseExtenions.TryParseToInt(seqValue.Rows[0][0], 0);
                // Mode 0 with no WHERE text asks for a statement that adds the row.
                sql = OperationDataHelper<ANALYSISINSModel>.GetTableExcuteSQL(analysisinsModel, 0, sTableName, sIDName, sSeqName, newDic, cNotFiled, "");//拼sql
            }
            // The affected-row count is ignored, so the method returns true whenever execution
            // does not throw.
            ddao.ExecuteNonQuery(sql, null);
            #endregion

            return result;
        }

        /// <summary>
        /// 删除洞察集
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool DeleteANALYSISINS(Transaction transaction, int? ANALYSISINSId)
        {
            bool resultFlag = false;
            // A null id returns false without touching the database.
            if (ANALYSISINSId != null)
            {
                CATERINGGROSSMARGIN mdao = new CATERINGGROSSMARGIN(transaction);
                // This is a soft delete: the row stays in the table with its state set to 0.
                string strSql = "UPDATE PLATFORM_DASHBOARD.T_ANALYSISINS SET ANALYSISINS_STATE = 0 WHERE ANALYSISINS_ID = " + ANALYSISINSId;
                // The method returns true only when a row was updated, so an id with no row yields
                // false.
                if (mdao.ExecuteNonQuery(strSql, null) > 0)
                {
                    resultFlag = true;
                }
            }
            return resultFlag;
        }
    }
}
