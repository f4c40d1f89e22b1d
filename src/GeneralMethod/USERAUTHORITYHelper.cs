/*
 * Reads, writes and deletes rows of PLATFORM_FRAMEWORK.T_USERAUTHORITY through a caller-supplied
 * Transaction. The list query builds a SQL WHERE clause from the search model, turning
 * comma-separated ID lists into conditions via GetIdInString. It then filters by keyword, sorts
 * and pages the returned DataTable in memory, and fills each row's user name from USERHelper.
 * BindDataRowToModel maps rows to models for both list and detail reads. SynchroUSERAUTHORITY
 * updates a row when the model carries an existing ID, and otherwise inserts one with an ID drawn
 * from a sequence.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class USERAUTHORITYHelper
    {
        /// <summary>
        /// Calls the full overload with a throwaway counter, for callers that do not need the
        /// unpaged match count.
        /// </summary>
        public static List<USERAUTHORITYModel> GetUSERAUTHORITYList(Transaction transaction, SearchModel<USERAUTHORITYModel> searchModel)
        {
            int TotalCount = 0;
            return GetUSERAUTHORITYList(transaction, ref TotalCount, searchModel);
        }

        public static List<USERAUTHORITYModel> GetUSERAUTHORITYList(Transaction transaction, ref int TotalCount, SearchModel<USERAUTHORITYModel> searchModel)
        {
            List<USERAUTHORITYModel> theUSERAUTHORITYModelList = new List<USERAUTHORITYModel>();
            string strWhere = "";
            string WhereStr = "";
            if(searchModel.SearchParameter != null)
            {
                // The four excluded names are left out of the generated SQL: the three ID lists
                // are added as separate conditions below, and UserName is filled after the query
                // rather than read from the table.
                strWhere = OperationDataHelper<USERAUTHORITYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] {"USER_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "UserName" });
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.USER_IDS.TryParseToString() != "")
                {
                    // Each ID-list condition starts the clause with WHERE if nothing precedes it,
                    // otherwise joins with AND, so any combination of filters yields valid SQL.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + GetIdInString("USER_ID", searchModel.SearchParameter.USER_IDS);
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Keeps only authorities whose shop belongs to one of the given service parts;
                    // the subquery refers to the alias A given to the main table in the SELECT
                    // below.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + $"EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B WHERE A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND {GetIdInString("B.SERVERPART_ID", searchModel.SearchParameter.SERVERPART_IDS)})";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + GetIdInString("SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS);
                }
            }

            var thePERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);

            // strWhere is either empty or starts with a space, so it can be appended directly
            // after the alias.
            var dt = thePERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY A" + strWhere);
            
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names; names not among the result columns are
                // skipped. Single quotes in Value are doubled so the RowFilter expression stays
                // well-formed, and the matching columns are ORed together.
                var keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in keys.Where(k => dt.Columns.Contains(k)))
                    WhereStr += (WhereStr == "" ? "" : " or ") + $"[{key}] like '%{searchModel.keyWord.Value?.Replace("'", "''")}%'";
            }
            if (WhereStr != "")
            {
                dt.DefaultView.RowFilter = WhereStr;
            }

            // The DataTable is sorted on the filtered view, then ToTable copies the visible rows,
            // so TotalCount counts every match before paging cuts it to one page.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            // Only users on the current page are looked up, so the user query stays limited to the
            // rows returned.
            var userIds = CommonHelper.JoinStrFromDataTable(dt, "USER_ID", ",", "");
            int pCount = 0;
            // The very large page size fetches all matching users in a single page.
            var users = USERHelper.GetUSERList(transaction, ref pCount, new SearchModel<USERModel>
            {
                PageIndex = 1,
                PageSize = 9999999,
                SearchParameter = new USERModel
                {
                    USER_IDS = userIds
                }
            });
            // ToDictionary throws if the user list contains the same USER_ID twice.
            var userDic = users.ToDictionary(s => s.USER_ID, s => s.USER_NAME);
            foreach (DataRow dr in dt.Rows)
            {
                var theUSERAUTHORITYModel = new USERAUTHORITYModel();
                BindDataRowToModel(dr, theUSERAUTHORITYModel);
                // A row whose user is not found gets an empty name, not null.
                theUSERAUTHORITYModel.UserName = userDic.TryGetValue(theUSERAUTHORITYModel.USER_ID, out string userName) ? userName : "";
                theUSERAUTHORITYModelList.Add(theUSERAUTHORITYModel);
            }

            return theUSERAUTHORITYModelList;
        }

        private static string GetIdInString(string fieldName, string ids)
        {
            // Entries that do not parse as integers are dropped. For example, "3, x,5" keeps "3"
            // and "5".
            var idList = ids.Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out int id)).ToList();
            // With no valid IDs, the condition "1 = 0" matches no rows, instead of dropping the
            // filter and matching everything.
            return idList.Count > 0 ? HZQR.Common.Common.Common.GetInString(fieldName, idList) : "1 = 0";
        }

        /// <summary>
        /// A DBNull value gives "" from ToString, so null columns leave the model property at its
        /// default. Every named column must exist in the row, or the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drUSERAUTHORITY, USERAUTHORITYModel userauthorityModel)
        {
            if (drUSERAUTHORITY["USERAUTHORITY_ID"].ToString() != "")
            {
                userauthorityModel.USERAUTHORITY_ID = drUSERAUTHORITY["USERAUTHORITY_ID"].TryParseToInt();
            }
            if (drUSERAUTHORITY["USER_ID"].ToString() != "")
            {
                userauthorityModel.USER_ID = drUSERAUTHORITY["USER_ID"].TryParseToInt();
            }
            if (drUSERAUTHORITY["OWNERUNIT_ID"].ToString() != "")
            {
                userauthorityModel.OWNERUNIT_ID = drUSERAUTHORITY["OWNERUNIT_ID"].TryParseToInt();
            }
            if (drUSERAUTHORITY["SERVERPART_ID"].ToString() != "")
            {
                userauthorityModel.SERVERPART_ID = drUSERAUTHORITY["SERVERPART_ID"].TryParseToInt();
            }
            if (drUSERAUTHORITY["SERVERPARTSHOP_ID"].ToString() != "")
            {
                userauthorityModel.SERVERPARTSHOP_ID = drUSERAUTHORITY["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            if (drUSERAUTHORITY["OPERATE_DATE"].ToString() != "")
            {
                userauthorityModel.OPERATE_DATE = drUSERAUTHORITY["OPERATE_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// Returns an empty model, not null, when no row has this ID.
        /// </summary>
        public static USERAUTHORITYModel GetUSERAUTHORITYDetail(Transaction transaction, int USERAUTHORITYId)
        {
            var theUSERAUTHORITYModel = new USERAUTHORITYModel();
            var strWhere = "WHERE USERAUTHORITY_ID = " + USERAUTHORITYId;
            var thePERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            var dt = thePERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY " + strWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], theUSERAUTHORITYModel);
            }

            return theUSERAUTHORITYModel;
        }

        public static bool SynchroUSERAUTHORITY(Transaction transaction, USERAUTHORITYModel userauthorityModel)
        {
            bool isSuccess = true;
            string strSql;
            // These names are passed to the SQL builder along with the empty-string note below;
            // they match the names excluded from the WHERE clause in the list query.
            List<string> nullstrList = new List<string>();
            Dictionary<string, string> dicChangeFieldName = new Dictionary<string, string>();
            string strTableName = "PLATFORM_FRAMEWORK.T_USERAUTHORITY";
            string strPKFieldName = "USERAUTHORITY_ID";
            string strSeqName = "SEQ_USERAUTHORITY";
            var thePERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            ////处理指定属性置空字符串;
            nullstrList.Add("USER_IDS");
            nullstrList.Add("SERVERPART_IDS");
            nullstrList.Add("SERVERPARTSHOP_IDS");
            nullstrList.Add("UserName");
            // With an ID, the row is checked for existence first; a missing row returns false and
            // nothing is written.
            if (userauthorityModel.USERAUTHORITY_ID.HasValue)
            {
                string strWhere = " WHERE USERAUTHORITY_ID = " + userauthorityModel.USERAUTHORITY_ID;

                var dt = thePERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY" + strWhere);
                if (dt.Rows.Count > 0)
                {
                    // The builder gets flag 1 and the WHERE clause on this branch, the one used
                    // for existing rows.
                    strSql = OperationDataHelper<USERAUTHORITYModel>.GetTableExcuteSQL(userauthorityModel, 1, strTableName, strPKFieldName, strSeqName, dicChangeFieldName, nullstrList, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is fetched before the SQL is built, so the new ID is
                // stored on the model and is visible to the caller after the insert.
                var dt = thePERMISSIONAPPLY.ExecuteDataTable("SELECT " + strSeqName + ".NEXTVAL FROM DUAL");
                userauthorityModel.USERAUTHORITY_ID = dt.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<USERAUTHORITYModel>.GetTableExcuteSQL(userauthorityModel, 0, strTableName, strPKFieldName, strSeqName, dicChangeFieldName, nullstrList, "");
            }

            // Exceptions from executing the statement are not caught here and reach the caller;
            // otherwise the method returns true.
            thePERMISSIONAPPLY.ExecuteNonQuery(strSql);

            return isSuccess;
        }

        /// <summary>
        /// Returns false for a null ID or when Select finds no row; the row is deleted only after
        /// it has been loaded by the key set on the entity.
        /// </summary>
        public static bool DeleteUSERAUTHORITY(Transaction transaction, int? USERAUTHORITYId)
        {
            if (USERAUTHORITYId != null)
            {
                USERAUTHORITY theUSERAUTHORITY = new USERAUTHORITY(transaction);
                theUSERAUTHORITY.USERAUTHORITY_ID = USERAUTHORITYId;
                if (theUSERAUTHORITY.Select())
                {
                    theUSERAUTHORITY.Delete();
                    return true;
                }
            }

            return false;
        }
    }
}
