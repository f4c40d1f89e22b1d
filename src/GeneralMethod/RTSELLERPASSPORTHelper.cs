/*
 * Reads, saves and deletes rows of SELLER_STORAGE.T_RTSELLERPASSPORT through a SELLERPROINST data
 * object built on the caller's Transaction. It follows the same path as the request helper. SQL
 * filters are built from the search model, then keyword filtering, sorting, counting and paging
 * happen in memory, and BindDataRowToModel is shared by the list and detail reads. WAREHOUSE_ID is
 * held as text that can list several ids separated by commas, so its filter uses a containment
 * test rather than IN.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class RTSELLERPASSPORTHelper
    {
        /// <summary>
        /// Overload for callers that do not need the total; the count goes into a local variable
        /// and is discarded.
        /// </summary>
        public static List<RTSELLERPASSPORTModel> GetRTSELLERPASSPORTList(Transaction transaction, SearchModel<RTSELLERPASSPORTModel> searchModel)
        {
            int N = 0;
            return GetRTSELLERPASSPORTList(transaction, ref N, searchModel);
        }

        /// <summary>
        /// Returns one page of matching rows and sets TotalCount to the number of rows that passed
        /// every filter. A null SearchParameter reads the whole table.
        /// </summary>
        public static List<RTSELLERPASSPORTModel> GetRTSELLERPASSPORTList(Transaction transaction,ref int TotalCount, SearchModel<RTSELLERPASSPORTModel> searchModel)
        {
            List<RTSELLERPASSPORTModel> rtsellerpassportList = new List<RTSELLERPASSPORTModel>();
            string strSQL = "";
            string strSearch = "";
            if (searchModel.SearchParameter != null)
            {
                // USER_IDS and WAREHOUSE_IDS are left out here and turned into SQL by hand below.
                strSQL = OperationDataHelper<RTSELLERPASSPORTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "USER_IDS", "WAREHOUSE_IDS" });
                if (strSQL != "")
                {
                    strSQL = " WHERE " + strSQL;
                }
                if (searchModel.SearchParameter.USER_IDS.TryParseToString() != "")
                {
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "USER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.USER_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.WAREHOUSE_IDS.TryParseToString() != "")
                {
                    // Wraps the row's WAREHOUSE_ID text in commas and tests each requested
                    // warehouse id against it. For example, "4,12" matches a filter of 12 but not
                    // 1, because ",4,12," contains ",12," and not ",1,". A requested id must also
                    // exist in T_WAREHOUSE to match.
                    strSQL += (strSQL == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM SELLER_STORAGE.T_WAREHOUSE C WHERE ',' || A.WAREHOUSE_ID || ',' LIKE '%,' || C.WAREHOUSE_ID || ',%' AND C.WAREHOUSE_ID IN (" + GetSafeIdList(searchModel.SearchParameter.WAREHOUSE_IDS.TryParseToString()) + "))";
                }
            }

            // The alias A is what the warehouse subquery above refers to, so it must stay on this
            // table.
            DataTable RTSELLERPASSPORTTable = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTSELLERPASSPORT A " + strSQL);

            // Keyword matching runs in memory on the fetched rows. Each comma-separated column in
            // Key is tested with LIKE against Value, with the tests joined by or and quotes in
            // Value doubled.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    strSearch += (strSearch == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (strSearch != "")
            {
                RTSELLERPASSPORTTable.DefaultView.RowFilter = strSearch;
            }
            RTSELLERPASSPORTTable.DefaultView.Sort = searchModel.SortStr;

            RTSELLERPASSPORTTable = RTSELLERPASSPORTTable.DefaultView.ToTable();
            // Counted after filtering and before paging, so the total covers all matches.
            TotalCount = RTSELLERPASSPORTTable.Rows.Count;

            RTSELLERPASSPORTTable = CommonHelper.GetDataTableWithPageSize(RTSELLERPASSPORTTable, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in RTSELLERPASSPORTTable.Rows)
            {
                RTSELLERPASSPORTModel RTSELLERPASSPORT = new RTSELLERPASSPORTModel();
                BindDataRowToModel(dr, RTSELLERPASSPORT);
                rtsellerpassportList.Add(RTSELLERPASSPORT);
            }

            return rtsellerpassportList;
        }

        /// <summary>
        /// 只保留以逗号分隔的数字ID
        /// </summary>
        private static string GetSafeIdList(string idList)
        {
            // Keeps only the entries that parse as a long. If none survive it returns NULL, so the
            // IN test matches no row instead of leaving the SQL malformed.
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
        /// Numeric columns are assigned only when their text is non-empty, so NULL columns leave
        /// those fields unset. WAREHOUSE_ID is copied as raw text, keeping any comma-separated list
        /// intact. A missing column makes the indexer throw.
        /// </summary>
        public static void BindDataRowToModel(DataRow drRTSELLERPASSPORT, RTSELLERPASSPORTModel rtsellerpassportModel)
        {
            if (drRTSELLERPASSPORT["RTSELLERPASSPORT_ID"].ToString() != "")
            {
                rtsellerpassportModel.RTSELLERPASSPORT_ID = drRTSELLERPASSPORT["RTSELLERPASSPORT_ID"].TryParseToInt();
            }
            if (drRTSELLERPASSPORT["SELLER_ID"].ToString() != "")
            {
                rtsellerpassportModel.SELLER_ID = drRTSELLERPASSPORT["SELLER_ID"].TryParseToInt();
            }
            rtsellerpassportModel.SELLER_NAME = drRTSELLERPASSPORT["SELLER_NAME"].ToString();
            if (drRTSELLERPASSPORT["USER_ID"].ToString() != "")
            {
                rtsellerpassportModel.USER_ID = drRTSELLERPASSPORT["USER_ID"].TryParseToInt();
            }
            rtsellerpassportModel.USER_NAME = drRTSELLERPASSPORT["USER_NAME"].ToString();
            rtsellerpassportModel.WAREHOUSE_ID = drRTSELLERPASSPORT["WAREHOUSE_ID"].ToString();
            rtsellerpassportModel.WAREHOUSE_NAME = drRTSELLERPASSPORT["WAREHOUSE_NAME"].ToString();
            if (drRTSELLERPASSPORT["STATE"].ToString() != "")
            {
                rtsellerpassportModel.STATE = drRTSELLERPASSPORT["STATE"].TryParseToShort();
            }
            if (drRTSELLERPASSPORT["OWNERUNIT_ID"].ToString() != "")
            {
                rtsellerpassportModel.OWNERUNIT_ID = drRTSELLERPASSPORT["OWNERUNIT_ID"].TryParseToInt();
            }
            rtsellerpassportModel.OWNERUNIT_NAME = drRTSELLERPASSPORT["OWNERUNIT_NAME"].ToString();
            if (drRTSELLERPASSPORT["PROVINCE_UNIT"].ToString() != "")
            {
                rtsellerpassportModel.PROVINCE_UNIT = drRTSELLERPASSPORT["PROVINCE_UNIT"].TryParseToInt();
            }
            rtsellerpassportModel.RTSELLERPASSPORT_DESC = drRTSELLERPASSPORT["RTSELLERPASSPORT_DESC"].ToString();
        }

        /// <summary>
        /// When no row matches, this returns a new empty model rather than null.
        /// </summary>
        public static RTSELLERPASSPORTModel GetRTSELLERPASSPORTDetail(Transaction transaction, int RTSELLERPASSPORTId)
        {
            RTSELLERPASSPORTModel rtsellerpassportModel = new RTSELLERPASSPORTModel();
            string strSQL = "WHERE RTSELLERPASSPORT_ID = " + RTSELLERPASSPORTId.ToString();
            DataTable RTSELLERPASSPORTTable = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTSELLERPASSPORT " + strSQL);
            if (RTSELLERPASSPORTTable.Rows.Count > 0)
            {
                BindDataRowToModel(RTSELLERPASSPORTTable.Rows[0], rtsellerpassportModel);
            }
            return rtsellerpassportModel;
        }

        /// <summary>
        /// Updates when the id exists, inserts when the id is null, and returns false without
        /// writing when the id is set but the row is absent. CharField stays empty here, so no
        /// column is given a ready SQL expression.
        /// </summary>
        public static bool SynchroRTSELLERPASSPORT(Transaction transaction, RTSELLERPASSPORTModel rtsellerpassportModel)
        {
            bool IsOK = true;
            string strSql = "";
            List<string> SearchKeyList = new List<string>();
            //中文字段Dictionary
            Dictionary<string, string> CharField = new Dictionary<string, string>();
            //表名
            string TableName = "SELLER_STORAGE.T_RTSELLERPASSPORT";
            //主键字段名
            string PKName = "RTSELLERPASSPORT_ID";
            //主键序列
            string PKSQN = "SEQ_RTSELLERPASSPORT";

            SELLERPROINST Data = new SELLERPROINST(transaction);

            SearchKeyList.Add("USER_IDS");
            SearchKeyList.Add("WAREHOUSE_IDS");

            if (rtsellerpassportModel.RTSELLERPASSPORT_ID.HasValue)
            {
                string strWhere = " WHERE RTSELLERPASSPORT_ID = " + rtsellerpassportModel.RTSELLERPASSPORT_ID.ToString();
                DataTable tempdt = Data.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTSELLERPASSPORT" + strWhere);
                if (tempdt.Rows.Count > 0)
                {
                    strSql = OperationDataHelper<RTSELLERPASSPORTModel>.GetTableExcuteSQL(rtsellerpassportModel, 1, TableName,
                        PKName, PKSQN, CharField, SearchKeyList, strWhere);

                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new key is taken from the sequence and stored in the model before the insert
                // is built, so the caller sees the id after the call.
                DataTable dt = Data.ExecuteDataTable("SELECT " + PKSQN + ".NEXTVAL FROM DUAL");
                rtsellerpassportModel.RTSELLERPASSPORT_ID = dt.Rows[0][0].TryParseToInt();

                strSql = OperationDataHelper<RTSELLERPASSPORTModel>.GetTableExcuteSQL(rtsellerpassportModel, 0, TableName,
                    PKName, PKSQN, CharField, SearchKeyList);
            }

            Data.ExecuteNonQuery(strSql);
            return IsOK;
        }

        /// <summary>
        /// Removes the row outright, whereas the request helper only changes a state. The table
        /// name has no schema prefix, so it resolves against the connection's default schema.
        /// Returns true only when a row was deleted, and false for a null id.
        /// </summary>
        public static bool DeleteRTSELLERPASSPORT(Transaction transaction, int? RTSELLERPASSPORTId)
        {
            bool IsOK = false;
            if (RTSELLERPASSPORTId.HasValue)
            {
                string strSql = "DELETE FROM T_RTSELLERPASSPORT WHERE RTSELLERPASSPORT_ID = " + RTSELLERPASSPORTId.ToString();
                if (new SELLERPROINST(transaction).ExecuteNonQuery(strSql) > 0)
                {
                    IsOK = true;
                }
            }
            return IsOK;
        }
    }
}
