/*
 * Reads, saves and soft-deletes rows of SENDREC_STORAGE.T_APPLYPROINST through a SENDRECPROINST
 * data object built on the caller's Transaction. The list query builds a WHERE clause in SQL from
 * the search model. It then filters by keyword, sorts, counts and pages the result in memory, and
 * BindDataRowToModel turns each row into a model; the detail query uses the same binder. The save
 * method checks whether the row exists to choose between update and insert, and on insert takes a
 * new key from a sequence and writes it back into the model. Every method runs on the given
 * transaction, so commit and rollback are left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 申领计划处理相关公共方法
    /// </summary>
    public class APPLYPROINSTHelper
    {
        /// <summary>
        /// Returns one page of matching rows and sets TotalCount to the number of rows that passed
        /// every filter. A null SearchParameter means no SQL filter, so the whole table is read
        /// before keyword filtering and paging.
        /// </summary>
        public static List<APPLYPROINSTModel> GetAPPLYPROINSTList(Transaction transaction, ref int TotalCount, SearchModel<APPLYPROINSTModel> searchModel)
        {
            List<APPLYPROINSTModel> applyproinstList = new List<APPLYPROINSTModel>();
            string strSQL = "";
            string strSearch = "";
            if (searchModel.SearchParameter != null)
            {
                // The generic helper builds conditions from the other search fields. The seven
                // names listed here are range or list fields, and each one is turned into SQL by
                // hand below.
                strSQL = OperationDataHelper<APPLYPROINSTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "APPLYPROINST_IDS", "APPLYPROINST_DATE_Start", "APPLYPROINST_DATE_End", "APPLYPROINST_TYPES", "APPLYPROINST_STATES", "SERVERPART_IDS", "SUPPLIER_IDS" });
                if (strSQL != "")
                {
                    strSQL = " WHERE " + strSQL;
                }

                if (searchModel.SearchParameter.APPLYPROINST_IDS.TryParseToString() != "")
                {
                    // Each list field is comma-separated text. GetSafeIdList keeps only the
                    // numeric entries, so "3, x,07" becomes IN (3,7).
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "APPLYPROINST_ID IN (" + GetSafeIdList(searchModel.SearchParameter.APPLYPROINST_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.APPLYPROINST_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, read as YYYY/MM/DD, so any
                    // time part of the start value is dropped and the range begins at midnight of
                    // that day.
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "APPLYPROINST_DATE >= TO_DATE('" + searchModel.SearchParameter.APPLYPROINST_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.APPLYPROINST_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 to the end date and testing with < makes the whole end day
                    // inclusive. An end value "d 15:30" keeps only d and matches every row before
                    // the midnight that follows day d.
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "APPLYPROINST_DATE < TO_DATE('" + searchModel.SearchParameter.APPLYPROINST_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                if (searchModel.SearchParameter.APPLYPROINST_TYPES.TryParseToString() != "")
                {
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "APPLYPROINST_TYPE IN (" + GetSafeIdList(searchModel.SearchParameter.APPLYPROINST_TYPES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.APPLYPROINST_STATES.TryParseToString() != "")
                {
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "APPLYPROINST_STATE IN (" + GetSafeIdList(searchModel.SearchParameter.APPLYPROINST_STATES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                {
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString()) + ")";
                }
            }

            // strSQL is either empty or begins with a space, so it can be appended directly after
            // the table name.
            DataTable APPLYPROINSTTable = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_APPLYPROINST" + strSQL);

            // Keyword matching runs on the fetched DataTable, not in SQL. Key names one or more
            // columns separated by commas, and each becomes a LIKE test on the same Value, joined
            // with or. Quotes in Value are doubled so the filter expression stays well formed.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    strSearch += (strSearch == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (strSearch != "")
            {
                APPLYPROINSTTable.DefaultView.RowFilter = strSearch;
            }
            APPLYPROINSTTable.DefaultView.Sort = searchModel.SortStr;

            // The row filter and sort only take effect in the copied table, so the count and
            // paging below must work on this copy.
            APPLYPROINSTTable = APPLYPROINSTTable.DefaultView.ToTable();
            // Counted before paging, so TotalCount covers all matches and not just the returned
            // page.
            TotalCount = APPLYPROINSTTable.Rows.Count;

            APPLYPROINSTTable = CommonHelper.GetDataTableWithPageSize(APPLYPROINSTTable, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in APPLYPROINSTTable.Rows)
            {
                APPLYPROINSTModel APPLYPROINST = new APPLYPROINSTModel();
                BindDataRowToModel(dr, APPLYPROINST);
                applyproinstList.Add(APPLYPROINST);
            }

            return applyproinstList;
        }

        /// <summary>
        /// 只保留以逗号分隔的数字ID
        /// </summary>
        private static string GetSafeIdList(string idList)
        {
            // Drops any entry that does not parse as a long and writes the rest back in canonical
            // form, so only digits, signs and commas reach the SQL text. When nothing survives it
            // returns NULL, and IN (NULL) matches no row, so a list like "a,b" filters out
            // everything instead of producing an empty IN ().
            List<string> safeIds = new List<string>();
            foreach (string id in (idList ?? "").Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    safeIds.Add(value.ToString());
                }
            }
            return safeIds.Count > 0 ? string.Join(",", safeIds) : "NULL";
        }

        /// <summary>
        /// Copies one T_APPLYPROINST row into the model. Numeric and date columns are assigned only
        /// when their text is non-empty, which is what a DBNull value yields, so those fields stay
        /// unset for NULL columns. Text columns are always assigned. Every named column must exist
        /// in the row or the indexer throws, so the SELECT feeding this method has to return them
        /// all.
        /// </summary>
        public static void BindDataRowToModel(DataRow drAPPLYPROINST, APPLYPROINSTModel applyproinstModel)
        {
            if (drAPPLYPROINST["APPLYPROINST_ID"].ToString() != "")
            {
                applyproinstModel.APPLYPROINST_ID = drAPPLYPROINST["APPLYPROINST_ID"].TryParseToInt();
            }
            applyproinstModel.APPLYPROINST_CODE = drAPPLYPROINST["APPLYPROINST_CODE"].ToString();
            if (!string.IsNullOrWhiteSpace(drAPPLYPROINST["APPLYPROINST_DATE"].ToString()))
            {
                // The date is kept as the string form given by the data provider and is not
                // parsed.
                applyproinstModel.APPLYPROINST_DATE = drAPPLYPROINST["APPLYPROINST_DATE"].ToString();
            }
            applyproinstModel.PASSPORT_NAME = drAPPLYPROINST["PASSPORT_NAME"].ToString();
            applyproinstModel.APPLYPROINST_NAME = drAPPLYPROINST["APPLYPROINST_NAME"].ToString();
            applyproinstModel.APPLYCOMMODITY_NAME = drAPPLYPROINST["APPLYCOMMODITY_NAME"].ToString();
            if (drAPPLYPROINST["APPLYPROINST_TYPE"].ToString() != "")
            {
                applyproinstModel.APPLYPROINST_TYPE = drAPPLYPROINST["APPLYPROINST_TYPE"].TryParseToShort();
            }
            if (drAPPLYPROINST["APPLYPROINST_STATE"].ToString() != "")
            {
                applyproinstModel.APPLYPROINST_STATE = drAPPLYPROINST["APPLYPROINST_STATE"].TryParseToShort();
            }
            if (drAPPLYPROINST["APPLYPROISNT_FLAG"].ToString() != "")
            {
                applyproinstModel.APPLYPROISNT_FLAG = drAPPLYPROINST["APPLYPROISNT_FLAG"].TryParseToShort();
            }
            if (drAPPLYPROINST["FINISHDATE"].ToString() != "")
            {
                applyproinstModel.FINISHDATE = drAPPLYPROINST["FINISHDATE"].TryParseToDateTime();
            }
            if (drAPPLYPROINST["SERVERPART_ID"].ToString() != "")
            {
                applyproinstModel.SERVERPART_ID = drAPPLYPROINST["SERVERPART_ID"].TryParseToInt();
            }
            if (drAPPLYPROINST["PASSPORT_ID"].ToString() != "")
            {
                applyproinstModel.PASSPORT_ID = drAPPLYPROINST["PASSPORT_ID"].TryParseToInt();
            }
            if (drAPPLYPROINST["SUPPLIER_ID"].ToString() != "")
            {
                applyproinstModel.SUPPLIER_ID = drAPPLYPROINST["SUPPLIER_ID"].TryParseToInt();
            }
            if (drAPPLYPROINST["DEPARTMENT_ID"].ToString() != "")
            {
                applyproinstModel.DEPARTMENT_ID = drAPPLYPROINST["DEPARTMENT_ID"].TryParseToInt();
            }
            applyproinstModel.DEPARTMENT_NAME = drAPPLYPROINST["DEPARTMENT_NAME"].ToString();
            applyproinstModel.APPLYPROINST_DESC = drAPPLYPROINST["APPLYPROINST_DESC"].ToString();
        }

        /// <summary>
        /// When no row has the given id, this returns a new empty model rather than null, so
        /// callers should check APPLYPROINST_ID.
        /// </summary>
        public static APPLYPROINSTModel GetAPPLYPROINSTDetail(Transaction transaction, int APPLYPROINSTId)
        {
            APPLYPROINSTModel applyproinstModel = new APPLYPROINSTModel();
            string strSQL = "WHERE APPLYPROINST_ID = " + APPLYPROINSTId.ToString();
            DataTable APPLYPROINSTTable = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_APPLYPROINST " + strSQL);
            if (APPLYPROINSTTable.Rows.Count > 0)
            {
                BindDataRowToModel(APPLYPROINSTTable.Rows[0], applyproinstModel);
            }
            return applyproinstModel;
        }

        /// <summary>
        /// Updates the row when the model's id exists in the table and inserts a new row when the
        /// id is null. When the id is set but no such row exists, it returns false without writing.
        /// Otherwise it returns true once the statement has run; the affected-row count is not
        /// checked.
        /// </summary>
        public static bool SynchroAPPLYPROINST(Transaction transaction, APPLYPROINSTModel applyproinstModel)
        {
            bool IsOK = true;
            string strSql = "";
            List<string> SearchKeyList = new List<string>();
            //中文字段Dictionary
            Dictionary<string, string> CharField = new Dictionary<string, string>();
            //表名
            string TableName = "SENDREC_STORAGE.T_APPLYPROINST";
            //主键字段名
            string PKName = "APPLYPROINST_ID";
            //主键序列
            string PKSQN = "SEQ_APPLYPROINST";

            SENDRECPROINST Data = new SENDRECPROINST(transaction);

            // These query-only names match the ones excluded in the list query's GetWhereSQL call
            // and are passed to the SQL builder with the model.
            SearchKeyList.Add("APPLYPROINST_IDS");
            SearchKeyList.Add("APPLYPROINST_DATE_Start");
            SearchKeyList.Add("APPLYPROINST_DATE_End");
            SearchKeyList.Add("APPLYPROINST_TYPES");
            SearchKeyList.Add("APPLYPROINST_STATES");
            SearchKeyList.Add("SERVERPART_IDS");
            SearchKeyList.Add("SUPPLIER_IDS");

            // The date is passed to the builder in CharField as a ready SQL expression. It is read
            // with a time part and has its quotes doubled, or it is NULL when the value is blank.
            if (!string.IsNullOrWhiteSpace(applyproinstModel.APPLYPROINST_DATE))
            {
                CharField.Add("APPLYPROINST_DATE", "TO_DATE('" + applyproinstModel.APPLYPROINST_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                CharField.Add("APPLYPROINST_DATE", "NULL");
            }

            if (applyproinstModel.APPLYPROINST_ID.HasValue)
            {
                string strWhere = " WHERE APPLYPROINST_ID = " + applyproinstModel.APPLYPROINST_ID.ToString();
                DataTable tempdt = Data.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_APPLYPROINST" + strWhere);
                if (tempdt.Rows.Count > 0)
                {
                    // Mode 1 with strWhere builds an update limited to this id.
                    strSql = OperationDataHelper<APPLYPROINSTModel>.GetTableExcuteSQL(applyproinstModel, 1, TableName,
                        PKName, PKSQN, CharField, SearchKeyList, strWhere);

                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The key is drawn from the sequence before the insert is built and is stored back
                // in the model, so the caller can read the new id after the call. Mode 0 requests
                // an insert.
                DataTable dt = Data.ExecuteDataTable("SELECT " + PKSQN + ".NEXTVAL FROM DUAL");
                applyproinstModel.APPLYPROINST_ID = dt.Rows[0][0].TryParseToInt();

                strSql = OperationDataHelper<APPLYPROINSTModel>.GetTableExcuteSQL(applyproinstModel, 0, TableName,
                    PKName, PKSQN, CharField, SearchKeyList);
            }

            Data.ExecuteNonQuery(strSql);
            return IsOK;
        }

        /// <summary>
        /// 删除申请
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="APPLYPROINSTId"></param>
        /// <returns></returns>
        public static bool DeleteAPPLYPROINST(Transaction transaction, int? APPLYPROINSTId)
        {
            // Sets the request's state to 0 instead of removing the row, so the list query still
            // returns it unless filtered by state. Returns true only when an existing row was
            // changed, and false for a null id.
            bool IsOK = false;
            if (APPLYPROINSTId.HasValue)
            {
                string strSql = "UPDATE SENDREC_STORAGE.T_APPLYPROINST SET APPLYPROINST_STATE = 0 WHERE APPLYPROINST_ID = " + APPLYPROINSTId.ToString();
                if (new SENDRECPROINST(transaction).ExecuteNonQuery(strSql) > 0)
                {
                    IsOK = true;
                }
            }
            return IsOK;
        }
    }
}
