/*
 * Reads, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_ANALYSISRULE, following the same
 * pattern as ANALYSISINSHelper. Each method creates a CATERINGGROSSMARGIN object on the caller's
 * transaction. The list method turns an id list and date ranges into SQL. It then filters by
 * keyword, sorts and pages the result in memory before mapping rows with BindDataRowToModel, which
 * the detail method shares. Dates travel as strings: the mapper copies them as text, and the save
 * method wraps them in TO_DATE with a fixed format. Saving updates an existing row or inserts one
 * with a sequence id; deletion sets ANALYSISRULE_STATE to 0.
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
    /// Stateless static helper. No method commits, so the fate of the passed Transaction stays with
    /// the caller.
    /// </summary>
    public class ANALYSISRULEHelper
    {
        /// <summary>
        /// 获取分析规则列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<ANALYSISRULEModel> GetANALYSISRULEList(Transaction transaction, ref int TotalCount, SearchModel<ANALYSISRULEModel> searchModel)
        {
            #region 组合语句
            List<ANALYSISRULEModel> resultList = new List<ANALYSISRULEModel>();
            string whereStr = "";
            string keyWordStr = "";
            if (searchModel.SearchParameter != null)
            {
                // The id list and the four date bounds are excluded from GetWhereSQL because the
                // clauses below build them as an IN list and as date ranges.
                whereStr = OperationDataHelper<ANALYSISRULEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "ANALYSISRULE_IDS", "CREATE_DATE_Start", "CREATE_DATE_End", "UPDATE_DATE_Start", "UPDATE_DATE_End" });
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.ANALYSISRULE_IDS) != "")
                {
                    // GetInString builds the ANALYSISRULE_ID condition from only the entries that
                    // trim to a value parsing as long. For example, "4, 9,a" passes 4 and 9.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("ANALYSISRULE_ID", searchModel.SearchParameter.ANALYSISRULE_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => { long number; return long.TryParse(id, out number); }).ToList());
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.CREATE_DATE_Start) != "")
                {
                    // Only the text before the first space is kept, so a value with a time part is
                    // cut to its date part. That part must match YYYY/MM/DD for TO_DATE. Quotes
                    // are doubled.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "CREATE_DATE >= TO_DATE('" + searchModel.SearchParameter.CREATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.CREATE_DATE_End) != "")
                {
                    // The end bound adds one day and compares with <, so every time of day on the
                    // end date is included. An end of day D matches everything before the start of
                    // D+1.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "CREATE_DATE < TO_DATE('" + searchModel.SearchParameter.CREATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.UPDATE_DATE_Start) != "")
                {
                    // This gives the same inclusive start bound as CREATE_DATE, applied to
                    // UPDATE_DATE.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "UPDATE_DATE >= TO_DATE('" + searchModel.SearchParameter.UPDATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.UPDATE_DATE_End) != "")
                {
                    // This gives the same whole-day end bound as CREATE_DATE_End.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "UPDATE_DATE < TO_DATE('" + searchModel.SearchParameter.UPDATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }
            #endregion

            CATERINGGROSSMARGIN tdaoPushRecord = new CATERINGGROSSMARGIN(transaction);
            // All rows passing the WHERE clause are loaded. The keyword, sort and paging steps
            // below run on this in-memory table.
            DataTable dt = tdaoPushRecord.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISRULE" + whereStr, null, 0, 0);

            #region 组合语句
            // Each column named in keyWord.Key gets a LIKE term for keyWord.Value, and the terms
            // are joined with OR. For example, Key "USER_INTENT,TRIGGER_WORDS" with Value "x"
            // matches rows where either column contains x.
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
                // RowFilter uses DataColumn expression syntax on the loaded rows.
                dt.DefaultView.RowFilter = keyWordStr;
            }
            // SortStr must name columns of T_ANALYSISRULE. ToTable copies the filtered, sorted
            // view into a new table.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            #endregion
            // The total is counted before paging so it reflects every match, not just the returned
            // page.
            TotalCount = dt.Rows.Count;

            // Only the rows of the requested page are mapped into models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                ANALYSISRULEModel analysisruleModel = new ANALYSISRULEModel();
                BindDataRowToModel(dr, analysisruleModel);
                resultList.Add(analysisruleModel);
            }
            return resultList;
        }

        /// <summary>
        /// 数据行转模型
        /// </summary>
        /// <param name="drANALYSISRULE"></param>
        /// <param name="analysisruleModel"></param>
        public static void BindDataRowToModel(DataRow drANALYSISRULE, ANALYSISRULEModel analysisruleModel)
        {
            // DBNull.ToString() gives an empty string, so a NULL id leaves the property untouched.
            if (drANALYSISRULE["ANALYSISRULE_ID"].ToString() != "")
            {
                analysisruleModel.ANALYSISRULE_ID = TypeParseExtenions.TryParseToInt(drANALYSISRULE["ANALYSISRULE_ID"], 0);
            }
            // These text columns are copied unchecked, so NULL becomes an empty string rather than
            // null.
            analysisruleModel.TRIGGER_WORDS = drANALYSISRULE["TRIGGER_WORDS"].ToString();
            analysisruleModel.USER_INTENT = drANALYSISRULE["USER_INTENT"].ToString();
            analysisruleModel.API_ENDPOINT = drANALYSISRULE["API_ENDPOINT"].ToString();
            analysisruleModel.PARAM_TEMPLATE = drANALYSISRULE["PARAM_TEMPLATE"].ToString();
            analysisruleModel.PARSING_RULES = drANALYSISRULE["PARSING_RULES"].ToString();
            analysisruleModel.RESPONSE_CONFIG = drANALYSISRULE["RESPONSE_CONFIG"].ToString();
            analysisruleModel.OUTPUT_FORMAT = drANALYSISRULE["OUTPUT_FORMAT"].ToString();
            // Each flag and number below is read as a short only when the column is not NULL, with
            // 0 as the fallback for non-numeric text.
            if (drANALYSISRULE["SPRESPONSE_TYPE"].ToString() != "")
            {
                analysisruleModel.SPRESPONSE_TYPE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["SPRESPONSE_TYPE"], 0);
            }
            if (drANALYSISRULE["ENABLE_TABLE"].ToString() != "")
            {
                analysisruleModel.ENABLE_TABLE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["ENABLE_TABLE"], 0);
            }
            if (drANALYSISRULE["ENABLE_CHART"].ToString() != "")
            {
                analysisruleModel.ENABLE_CHART = TypeParseExtenions.TryParseToShort(drANALYSISRULE["ENABLE_CHART"], 0);
            }
            if (drANALYSISRULE["ENABLE_PDF_EXPORT"].ToString() != "")
            {
                analysisruleModel.ENABLE_PDF_EXPORT = TypeParseExtenions.TryParseToShort(drANALYSISRULE["ENABLE_PDF_EXPORT"], 0);
            }
            if (drANALYSISRULE["ENABLE_VIEW_MORE"].ToString() != "")
            {
                analysisruleModel.ENABLE_VIEW_MORE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["ENABLE_VIEW_MORE"], 0);
            }
            if (drANALYSISRULE["RULE_PRIORITY"].ToString() != "")
            {
                analysisruleModel.RULE_PRIORITY = TypeParseExtenions.TryParseToShort(drANALYSISRULE["RULE_PRIORITY"], 0);
            }
            if (drANALYSISRULE["RULE_SOURCE"].ToString() != "")
            {
                analysisruleModel.RULE_SOURCE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["RULE_SOURCE"], 0);
            }
            analysisruleModel.PARAM_FIELD = drANALYSISRULE["PARAM_FIELD"].ToString();
            analysisruleModel.RESPONSE_FIELD = drANALYSISRULE["RESPONSE_FIELD"].ToString();
            if (drANALYSISRULE["SHOW_CHILDNODE"].ToString() != "")
            {
                analysisruleModel.SHOW_CHILDNODE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["SHOW_CHILDNODE"], 0);
            }
            analysisruleModel.CHILD_NODENAME = drANALYSISRULE["CHILD_NODENAME"].ToString();
            analysisruleModel.OUTPUT_STANDARD = drANALYSISRULE["OUTPUT_STANDARD"].ToString();
            // The date is kept as the text DataRow.ToString() produces. For a DATE column, that is
            // DateTime.ToString() under the current culture. A whitespace-only value leaves the
            // property unset. Saving this text back through SynchroANALYSISRULE works only if it
            // fits the YYYY/MM/DD HH24:MI:SS format used there.
            if (!string.IsNullOrWhiteSpace(drANALYSISRULE["CREATE_DATE"].ToString()))
            {
                analysisruleModel.CREATE_DATE = drANALYSISRULE["CREATE_DATE"].ToString();
            }
            // UPDATE_DATE follows the same text rule as CREATE_DATE.
            if (!string.IsNullOrWhiteSpace(drANALYSISRULE["UPDATE_DATE"].ToString()))
            {
                analysisruleModel.UPDATE_DATE = drANALYSISRULE["UPDATE_DATE"].ToString();
            }
            if (drANALYSISRULE["ANALYSISRULE_STATE"].ToString() != "")
            {
                // The state is read as a short; DeleteANALYSISRULE writes 0 here.
                analysisruleModel.ANALYSISRULE_STATE = TypeParseExtenions.TryParseToShort(drANALYSISRULE["ANALYSISRULE_STATE"], 0);
            }
            analysisruleModel.ANALYSISRULE_DESC = drANALYSISRULE["ANALYSISRULE_DESC"].ToString();
        }

        /// <summary>
        /// 获取分析规则详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static ANALYSISRULEModel GetANALYSISRULEDetail(Transaction transaction, int ANALYSISRULEId)
        {
            #region 组合语句
            ANALYSISRULEModel analysisruleModel = new ANALYSISRULEModel();
            // The int id concatenates only as digits and an optional sign.
            string whereStr = @"WHERE ANALYSISRULE_ID = " + ANALYSISRULEId;
            #endregion

            CATERINGGROSSMARGIN tdaoPushRecord = new CATERINGGROSSMARGIN(transaction);
            DataTable dt = tdaoPushRecord.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISRULE " + whereStr, null, 0, 0);

            // On a miss, a new unbound model is returned instead of null.
            if (dt.Rows.Count > 0)
            {
                DataRow drData = dt.Rows[0];
                BindDataRowToModel(drData, analysisruleModel);
            }
            return analysisruleModel;
        }

        /// <summary>
        /// 同步分析规则
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool SynchroANALYSISRULE(Transaction transaction, ANALYSISRULEModel analysisruleModel)
        {
            #region 组合语句
            bool result = true;
            string sql = "";
            List<string> cNotFiled = new List<string>();
            Dictionary<string, string> newDic = new Dictionary<string, string>();
            string sTableName = "PLATFORM_DASHBOARD.T_ANALYSISRULE";
            string sIDName = "ANALYSISRULE_ID";
            string sSeqName = "SEQ_ANALYSISRULE";
            CATERINGGROSSMARGIN ddao = new CATERINGGROSSMARGIN(transaction);
            // These filter-only properties are passed to GetTableExcuteSQL in cNotFiled as fields
            // to leave out.
            cNotFiled.Add("ANALYSISRULE_IDS");
            cNotFiled.Add("CREATE_DATE_Start");
            cNotFiled.Add("CREATE_DATE_End");
            cNotFiled.Add("UPDATE_DATE_Start");
            cNotFiled.Add("UPDATE_DATE_End");
            // newDic carries SQL expression text for the two date columns. A filled date becomes a
            // TO_DATE call with a full timestamp format, while a blank or whitespace value is
            // passed as NULL.
            if (!string.IsNullOrWhiteSpace(analysisruleModel.CREATE_DATE))
            {
                // This format includes the time, unlike the date-only YYYY/MM/DD used by the list
                // filters. A value like "2/3/2020" has no time part and would not match this
                // pattern. Quotes are doubled inside the literal.
                newDic.Add("CREATE_DATE", "TO_DATE('" + analysisruleModel.CREATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                newDic.Add("CREATE_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(analysisruleModel.UPDATE_DATE))
            {
                newDic.Add("UPDATE_DATE", "TO_DATE('" + analysisruleModel.UPDATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                newDic.Add("UPDATE_DATE", "NULL");
            }
            #endregion

            #region 数据库操作
            // An id that is set means update, but only when the row exists. Otherwise the method
            // returns false and inserts nothing.
            if (analysisruleModel.ANALYSISRULE_ID != null) //修改
            {
                string whereStr = " WHERE ANALYSISRULE_ID = " + analysisruleModel.ANALYSISRULE_ID;

                DataTable dt = ddao.ExecuteDataTable(@"SELECT * FROM PLATFORM_DASHBOARD.T_ANALYSISRULE" + whereStr, null, 0, 0);

                if (dt.Rows.Count > 0)
                {
                    // Mode 1 asks for a statement on the row picked by whereStr, with newDic
                    // supplying the date expressions.
                    sql = OperationDataHelper<ANALYSISRULEModel>.GetTableExcuteSQL(analysisruleModel, 1, sTableName, sIDName, sSeqName, newDic, cNotFiled, whereStr);
                }
                else
                {
                    return false;
                }
            }
            else //新增
            {
                // For an insert, the id comes from SEQ_ANALYSISRULE.NEXTVAL. It is stored on the
                // model so the caller can read the new id afterwards.
                DataTable seqValue = ddao.ExecuteDataTable("SELECT " + sSeqName + ".NEXTVAL FROM DUAL", null, 0, 0);//获取主键id的下序列的值
                analysisruleModel.ANALYSISRULE_ID = TypeParseExtenions.TryParseToInt(seqValue.Rows[0][0], 0);
                // Mode 0 with no WHERE text asks for a statement that adds the row.
                sql = OperationDataHelper<ANALYSISRULEModel>.GetTableExcuteSQL(analysisruleModel, 0, sTableName, sIDName, sSeqName, newDic, cNotFiled, "");//拼sql
            }
            // The affected-row count is not checked, so the method returns true whenever execution
            // does not throw.
            ddao.ExecuteNonQuery(sql, null);
            #endregion

            return result;
        }

        /// <summary>
        /// 删除分析规则
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool DeleteANALYSISRULE(Transaction transaction, int? ANALYSISRULEId)
        {
            bool resultFlag = false;
            // A null id returns false with no database call.
            if (ANALYSISRULEId != null)
            {
                CATERINGGROSSMARGIN mdao = new CATERINGGROSSMARGIN(transaction);
                // This is a soft delete: only the state changes to 0, and the row stays in the
                // table.
                string strSql = "UPDATE PLATFORM_DASHBOARD.T_ANALYSISRULE SET ANALYSISRULE_STATE = 0 WHERE ANALYSISRULE_ID = " + ANALYSISRULEId;
                // The method returns true only when a row was updated, so an unknown id yields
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
