/*
 * Reads and writes rows of COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO through an OWNERUNIT bound to
 * the caller's Transaction, and turns each DataRow into a SUPPLIEREVALUATIONINFOViewModel. Both
 * list methods load a DataTable with SQL and then sort in memory through DefaultView. They count
 * the rows before cutting out one page with CommonHelper.GetDataTableWithPageSize. Every read path
 * passes its rows through BindDataRowToModel. SynchroSUPPLIEREVALUATIONINFO chooses update or
 * insert by whether the model already carries an ID, and takes a new ID from an Oracle sequence
 * for inserts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Coop.Merchant.Business;
using HZQR.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
   public class SUPPLIEREVALUATIONINFOHelper
    {
        /// <summary>
        /// Returns one page of rows matching the search parameter and keyword. TotalCount receives
        /// the row count after filtering but before paging, so callers can work out the number of
        /// pages.
        /// </summary>
        public static List<SUPPLIEREVALUATIONINFOViewModel> GetSUPPLIEREVALUATIONINFOList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLIEREVALUATIONINFOViewModel> searchModel)
        {
            List<SUPPLIEREVALUATIONINFOViewModel> supplierevaluationinfoModelList = new List<SUPPLIEREVALUATIONINFOViewModel>();

            string queryCondition = "";
            string strKeyWord = "";

            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the parameter object and query type into a bare condition. An
                // empty result means no WHERE clause is added and the whole table is loaded.
                queryCondition = OperationDataHelper<SUPPLIEREVALUATIONINFOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);

                if (queryCondition != "")
                {
                    queryCondition = " WHERE " + queryCondition;
                }
            }

            // The table name is followed directly by queryCondition, so the leading space in "
            // WHERE " is what separates them.
            DataTable dtSUPPLIEREVALUATIONINFO = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO" + queryCondition, null);

            // The keyword filter runs in memory as a DataView RowFilter, after the SQL query has
            // returned.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names, and each one becomes a LIKE clause
                // joined with OR. For example, Key "STAFF_NAME,DEDUCT_REASON" with Value "Li"
                // yields "STAFF_NAME like '%Li%' or DEDUCT_REASON like '%Li%'".
                string[] keyArr = searchModel.keyWord.Key.Split(',');
                // A null Value becomes an empty string. Single quotes are doubled so the value
                // stays inside the quoted literal of the filter expression.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");

                foreach (string item in keyArr)
                {
                    strKeyWord += (strKeyWord == "" ? "" : " or ") + item + " like \'%" + keyValue + "%\'";
                }
            }

            if (strKeyWord != "")
                dtSUPPLIEREVALUATIONINFO.DefaultView.RowFilter = strKeyWord;

            // If SortStr is empty, the view keeps the row order returned by the query.
            dtSUPPLIEREVALUATIONINFO.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so that the count and the paging
            // both see the same rows in the same order.
            dtSUPPLIEREVALUATIONINFO = dtSUPPLIEREVALUATIONINFO.DefaultView.ToTable();
            TotalCount = dtSUPPLIEREVALUATIONINFO.Rows.Count;
            dtSUPPLIEREVALUATIONINFO = CommonHelper.GetDataTableWithPageSize(dtSUPPLIEREVALUATIONINFO, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drSUPPLIEREVALUATIONINFO in dtSUPPLIEREVALUATIONINFO.Rows)
            {
                SUPPLIEREVALUATIONINFOViewModel supplierevaluationinfoModel = new SUPPLIEREVALUATIONINFOViewModel();

                BindDataRowToModel(drSUPPLIEREVALUATIONINFO, supplierevaluationinfoModel);

                supplierevaluationinfoModelList.Add(supplierevaluationinfoModel);
            }

            return supplierevaluationinfoModelList;
        }

        /// <summary>
        /// Numeric and date columns are assigned only when their text is non-empty. A DBNull
        /// converts to "", so null columns leave those properties at their defaults, and 0 is
        /// passed as the parse fallback. String columns are always assigned, and DBNull becomes an
        /// empty string.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSUPPLIEREVALUATIONINFO, SUPPLIEREVALUATIONINFOViewModel supplierevaluationinfoModel, bool isView = false)
        {
            if (drSUPPLIEREVALUATIONINFO["SUPPLIEREVALUATIONINFO_ID"].ToString() != "")
            {
                supplierevaluationinfoModel.SUPPLIEREVALUATIONINFO_ID = drSUPPLIEREVALUATIONINFO["SUPPLIEREVALUATIONINFO_ID"].TryParseToInt(0);
            }

            if (drSUPPLIEREVALUATIONINFO["SUPPLIEREVALUATION_ID"].ToString() != "")
            {
                supplierevaluationinfoModel.SUPPLIEREVALUATION_ID = drSUPPLIEREVALUATIONINFO["SUPPLIEREVALUATION_ID"].TryParseToInt(0);
            }

            if (drSUPPLIEREVALUATIONINFO["EVALUATIONRULES_ID"].ToString() != "")
            {
                supplierevaluationinfoModel.EVALUATIONRULES_ID = drSUPPLIEREVALUATIONINFO["EVALUATIONRULES_ID"].TryParseToInt(0);
            }

            supplierevaluationinfoModel.EVALUATION_DEPARTMENT = drSUPPLIEREVALUATIONINFO["EVALUATION_DEPARTMENT"].ToString();

            if (drSUPPLIEREVALUATIONINFO["EVALUATION_ITEMS"].ToString() != "")
            {
                supplierevaluationinfoModel.EVALUATION_ITEMS = drSUPPLIEREVALUATIONINFO["EVALUATION_ITEMS"].TryParseToInt(0);
            }

            supplierevaluationinfoModel.EVALUATIONRULES_CONTENT = drSUPPLIEREVALUATIONINFO["EVALUATIONRULES_CONTENT"].ToString();

            if (drSUPPLIEREVALUATIONINFO["STANDARD_SCORE"].ToString() != "")
            {
                supplierevaluationinfoModel.STANDARD_SCORE = drSUPPLIEREVALUATIONINFO["STANDARD_SCORE"].TryParseToDouble(0);
            }

            if (drSUPPLIEREVALUATIONINFO["EVALUATION_SCORE"].ToString() != "")
            {
                supplierevaluationinfoModel.EVALUATION_SCORE = drSUPPLIEREVALUATIONINFO["EVALUATION_SCORE"].TryParseToDouble(0);
            }

            if (drSUPPLIEREVALUATIONINFO["DEDUCT_SCORE"].ToString() != "")
            {
                supplierevaluationinfoModel.DEDUCT_SCORE = drSUPPLIEREVALUATIONINFO["DEDUCT_SCORE"].TryParseToDouble(0);
            }

            supplierevaluationinfoModel.EVALUATION_STAFF = drSUPPLIEREVALUATIONINFO["EVALUATION_STAFF"].ToString();
            supplierevaluationinfoModel.DEDUCT_REASON = drSUPPLIEREVALUATIONINFO["DEDUCT_REASON"].ToString();

            if (drSUPPLIEREVALUATIONINFO["STAFF_ID"].ToString() != "")
            {
                supplierevaluationinfoModel.STAFF_ID = drSUPPLIEREVALUATIONINFO["STAFF_ID"].TryParseToInt(0);
            }

            supplierevaluationinfoModel.STAFF_NAME = drSUPPLIEREVALUATIONINFO["STAFF_NAME"].ToString();

            if (drSUPPLIEREVALUATIONINFO["OPERATE_DATE"].ToString() != "")
            {
                supplierevaluationinfoModel.OPERATE_DATE = drSUPPLIEREVALUATIONINFO["OPERATE_DATE"].TryParseToDateTime();
            }

            supplierevaluationinfoModel.SUPPLIEREVALUATIONINFO_DESC = drSUPPLIEREVALUATIONINFO["SUPPLIEREVALUATIONINFO_DESC"].ToString();


            // Only the view list query adds C.USER_ID to its rows. The other callers pass false
            // and never read that column, since indexing a DataRow by a column it lacks throws.
            if (isView)
            {
                if (drSUPPLIEREVALUATIONINFO["USER_ID"].ToString() != "")
                {
                    supplierevaluationinfoModel.USER_ID = drSUPPLIEREVALUATIONINFO["USER_ID"].TryParseToInt(0);
                }
            }
        }

        /// <summary>
        /// Loads one row by its key. When no row matches, it returns a new model with every
        /// property left at its default, not null.
        /// </summary>
        public static SUPPLIEREVALUATIONINFOViewModel GetSUPPLIEREVALUATIONINFODetail(Transaction transaction, int SUPPLIEREVALUATIONINFOId)
        {
            SUPPLIEREVALUATIONINFOViewModel supplierevaluationinfoModel = new SUPPLIEREVALUATIONINFOViewModel();

            string queryCondition = "WHERE SUPPLIEREVALUATIONINFO_ID = " + SUPPLIEREVALUATIONINFOId.ToString();

            DataTable dtSUPPLIEREVALUATIONINFO = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO " + queryCondition, null);

            if (dtSUPPLIEREVALUATIONINFO.Rows.Count > 0)
            {
                BindDataRowToModel(dtSUPPLIEREVALUATIONINFO.Rows[0], supplierevaluationinfoModel);
            }

            return supplierevaluationinfoModel;
        }

        /// <summary>
        /// With an ID, the row must already exist: a missing row returns false and nothing is
        /// written. Otherwise an update statement is built with mode 1 and the same WHERE
        /// condition. Without an ID, the method inserts with mode 0 after assigning a new ID. Every
        /// path that reaches ExecuteNonQuery returns true.
        /// </summary>
        public static bool SynchroSUPPLIEREVALUATIONINFO(Transaction transaction, SUPPLIEREVALUATIONINFOModel supplierevaluationinfoModel)
        {
            bool result = true;

            string strTestSQL;
            List<string> fieldCompareList = new List<string>();
            Dictionary<string, string> fieldBinaryList = new Dictionary<string, string>();
            string strTableName = "COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO";
            string strKeyFieldName = "SUPPLIEREVALUATIONINFO_ID";
            string strSequence = "SEQ_SUPPLIEREVALUATIONINFO";

            OWNERUNIT supplierevaluationinfoBusiness = new OWNERUNIT(transaction);

            if (supplierevaluationinfoModel.SUPPLIEREVALUATIONINFO_ID.HasValue)
            {
                string queryCondition = " WHERE SUPPLIEREVALUATIONINFO_ID = " + supplierevaluationinfoModel.SUPPLIEREVALUATIONINFO_ID.ToString();
                DataTable dt = supplierevaluationinfoBusiness.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO" + queryCondition, null);
                // Confirming the row first stops an update from silently matching no rows when the
                // caller passes a stale or wrong ID.
                if (dt.Rows.Count > 0)
                {
                    strTestSQL = OperationDataHelper<SUPPLIEREVALUATIONINFOModel>.GetTableExcuteSQL(supplierevaluationinfoModel, 1, strTableName, strKeyFieldName, strSequence, fieldBinaryList, fieldCompareList, queryCondition);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // NEXTVAL from DUAL draws the next Oracle sequence number. That value is written
                // back into the caller's model, so the caller can read the new ID after the
                // insert.
                DataTable dtNextval = supplierevaluationinfoBusiness.ExecuteDataTable("SELECT " + strSequence + ".NEXTVAL FROM DUAL", null);
                supplierevaluationinfoModel.SUPPLIEREVALUATIONINFO_ID = dtNextval.Rows[0][0].TryParseToInt(0);
                strTestSQL = OperationDataHelper<SUPPLIEREVALUATIONINFOModel>.GetTableExcuteSQL(supplierevaluationinfoModel, 0, strTableName, strKeyFieldName, strSequence, fieldBinaryList, fieldCompareList, "");
            }

            supplierevaluationinfoBusiness.ExecuteNonQuery(strTestSQL, null);

            return result;

        }

        public static bool DeleteSUPPLIEREVALUATIONINFO(Transaction transaction, int? SUPPLIEREVALUATIONINFOId)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// Lists the evaluation lines of one supplier evaluation for one user, each row carrying
        /// that user's USER_ID.
        /// </summary>
        public static List<SUPPLIEREVALUATIONINFOViewModel> GetSUPPLIEREVALUATIONINFOViewList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLIEREVALUATIONINFOViewModel> searchModel)
        {
            List<SUPPLIEREVALUATIONINFOViewModel> supplierevaluationinfoModelList = new List<SUPPLIEREVALUATIONINFOViewModel>();

            // A missing search model or parameter, a USER_ID that is null or not positive, or a
            // missing SUPPLIEREVALUATION_ID returns an empty list. In that case TotalCount is left
            // untouched.
            if (searchModel == null || searchModel.SearchParameter == null || searchModel.SearchParameter.USER_ID == null || searchModel.SearchParameter.USER_ID <= 0 || searchModel.SearchParameter.SUPPLIEREVALUATION_ID == null)
            {
                return supplierevaluationinfoModelList;
            }

            string queryCondition2 = "";
            string queryCondition = "";
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.EVALUATION_DEPARTMENT))
            {
                // The department filter is on B in the WHERE clause, and it doubles single quotes
                // so the value stays inside its literal.
                queryCondition2 += " AND B.EVALUATION_DEPARTMENT='" + searchModel.SearchParameter.EVALUATION_DEPARTMENT.Replace("'", "''") + "'";
            }
            if (searchModel.SearchParameter.USER_ID != null && searchModel.SearchParameter.USER_ID > 0)
            {
                // This condition is placed in the ON clause of the join to C, not in WHERE. B rows
                // with no C match for this user are still returned, with a null USER_ID, instead
                // of being dropped.
                queryCondition += " AND C.USER_ID=" + searchModel.SearchParameter.USER_ID.ToString();
            }
          

            // Slot {0} takes the evaluation ID, {1} the department condition, and {2} the user
            // condition inside the join. The WHERE test on A.EVALUATIONRULES_TYPE drops rows whose
            // rule did not join. The SQL orders rows by department and rule index.
            string strSQL = string.Format(@"SELECT B.*,C.USER_ID  
                FROM  COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO B 
                    LEFT JOIN COOP_MERCHANT.T_EVALUATIONRULES A  ON A.EVALUATIONRULES_ID = B.EVALUATIONRULES_ID 
                    LEFT JOIN COOP_MERCHANT.T_RTMERCHANTSEVALUATION C ON A.EVALUATION_DEPARTMENT_ID = C.RTMERCHANTSEVALUATION_VALUE AND C.RTMERCHANTSEVALUATION_TYPE = 3000 {2}
                WHERE A.EVALUATIONRULES_TYPE = 1000  AND B.SUPPLIEREVALUATION_ID = {0} {1}  
                        ORDER BY A.EVALUATION_DEPARTMENT,A.EVALUATIONRULES_INDEX", searchModel.SearchParameter.SUPPLIEREVALUATION_ID, queryCondition2, queryCondition);

            DataTable dtSUPPLIEREVALUATIONINFO = new OWNERUNIT(transaction).ExecuteDataTable(strSQL, null);
            // A non-empty SortStr replaces the department and rule-index order from the SQL. An
            // empty one keeps it.
            dtSUPPLIEREVALUATIONINFO.DefaultView.Sort = searchModel.SortStr;
            dtSUPPLIEREVALUATIONINFO = dtSUPPLIEREVALUATIONINFO.DefaultView.ToTable();
            TotalCount = dtSUPPLIEREVALUATIONINFO.Rows.Count;
            dtSUPPLIEREVALUATIONINFO = CommonHelper.GetDataTableWithPageSize(dtSUPPLIEREVALUATIONINFO, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drSUPPLIEREVALUATIONINFO in dtSUPPLIEREVALUATIONINFO.Rows)
            {
                SUPPLIEREVALUATIONINFOViewModel supplierevaluationinfoModel = new SUPPLIEREVALUATIONINFOViewModel();

                // isView is true here because this query's rows include C.USER_ID, which
                // BindDataRowToModel then copies into the model.
                BindDataRowToModel(drSUPPLIEREVALUATIONINFO, supplierevaluationinfoModel, true);

                supplierevaluationinfoModelList.Add(supplierevaluationinfoModel);
            }

            return supplierevaluationinfoModelList;
        }
    }
}
