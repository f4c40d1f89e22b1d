/*
 * Lists, reads, saves and deletes behaviour records in PLATFORM_FRAMEWORK.T_BEHAVIORRECORD through
 * the caller's transaction. The list query builds a WHERE clause in SQL from the search
 * parameters. It then applies the keyword filter, the sort and the paging in memory on the
 * returned DataTable. Both the list and the detail lookup turn rows into models through
 * BindDataRowToModel. Saving fills in defaults and resolves the owner unit or user, then either
 * updates an existing row or takes the next sequence value and inserts. Record times are kept as
 * yyyyMMddHHmmss values.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    using Common = HZQR.Common.Common.Common;
    public class BEHAVIORRECORDHelper
    {
        /// <summary>
        /// Returns one page of models and sets TotalCount to the number of rows left after the SQL
        /// and keyword filters but before paging, so callers can compute the page count.
        /// </summary>
        public static List<BEHAVIORRECORDModel> GetBEHAVIORRECORDList(Transaction transaction, ref int TotalCount, SearchModel<BEHAVIORRECORDModel> searchModel)
        {
            List<BEHAVIORRECORDModel> ret = new List<BEHAVIORRECORDModel>();
            string whereSQL = "";
            string sqlKeyWord = "";
            //查询条件处理
            if (searchModel.SearchParameter != null)
            {
                // The five names passed here are the same list and range parameters that the steps
                // below turn into clauses themselves.
                whereSQL = OperationDataHelper<BEHAVIORRECORDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    "USER_IDS",
                    "BEHAVIORRECORD_TYPES",
                    "BEHAVIORRECORD_TIME_Start",
                    "BEHAVIORRECORD_TIME_End",
                    "SOURCE_PLATFORMS"
                    );
                // WHERE is prefixed only when something was produced, so the later whereSQL == ""
                // checks still pick WHERE or AND correctly.
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
                if (searchModel.SearchParameter.USER_IDS.TryParseToString() != "")
                {
                    // ToIntegerList keeps only items that parse as integers, so "3, x,7" becomes
                    // USER_ID IN (3,7); if none are valid the clause is IN (NULL), which matches
                    // no row.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "USER_ID IN (" + ToIntegerList(searchModel.SearchParameter.USER_IDS) + ")";
                }
                if (searchModel.SearchParameter.BEHAVIORRECORD_TYPES.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "BEHAVIORRECORD_TYPE IN (" + ToIntegerList(searchModel.SearchParameter.BEHAVIORRECORD_TYPES) + ")";
                }
                if (searchModel.SearchParameter.BEHAVIORRECORD_TIME_Start.TryParseToString() != "")
                {
                    // The time part of the start value is dropped and the day is compared as
                    // yyyyMMdd followed by 000000, so the whole start day is included; the value
                    // is unquoted, so the comparison is numeric.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "BEHAVIORRECORD_TIME >= " + DateTime.Parse(searchModel.SearchParameter.BEHAVIORRECORD_TIME_Start).ToString("yyyyMMdd") + "000000";
                }
                if (searchModel.SearchParameter.BEHAVIORRECORD_TIME_End.TryParseToString() != "")
                {
                    // The end day gets 240000 appended, which is larger than any HHmmss of that
                    // day, so every record on the end day still passes.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "BEHAVIORRECORD_TIME <= " + DateTime.Parse(searchModel.SearchParameter.BEHAVIORRECORD_TIME_End).ToString("yyyyMMdd") + "240000";
                }
                if (searchModel.SearchParameter.SOURCE_PLATFORMS.TryParseToString() != "")
                {
                    // The comma list becomes a quoted IN list with single quotes doubled, so "a,b"
                    // becomes SOURCE_PLATFORM IN ('a','b').
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SOURCE_PLATFORM IN ('" + searchModel.SearchParameter.SOURCE_PLATFORMS.Replace("'", "''").Replace(",", "','") + "')";
                }
            }
            string searchSQL = "SELECT * FROM PLATFORM_FRAMEWORK.T_BEHAVIORRECORD" + whereSQL;
            // Every row that matches the SQL filter is loaded here, because the keyword filter,
            // sort and paging below all work on this DataTable.
            DataTable dtBEHAVIORRECORD = new SuperMap.RealEstate.FrameWork.Platform.Business.BEHAVIORRECORD(transaction).ExecuteDataTable(searchSQL, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                { 
                    // Each comma-separated key is treated as a column name for a DataView
                    // RowFilter, and the matches are ORed together; keys
                    // "USER_NAME,USER_MOBILEPHONE" with value "li" give [USER_NAME] like '%li%' or
                    // [USER_MOBILEPHONE] like '%li%'.
                    sqlKeyWord += (sqlKeyWord == "" ? "" : " or ") + ToColumnReference(item) + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                } 
            } 
            if (sqlKeyWord != "")
            {
                dtBEHAVIORRECORD.DefaultView.RowFilter = sqlKeyWord;
            }
            dtBEHAVIORRECORD.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view, so the count and the paging below
            // see only the filtered rows in sorted order.
            dtBEHAVIORRECORD = dtBEHAVIORRECORD.DefaultView.ToTable();
            TotalCount = dtBEHAVIORRECORD.Rows.Count;
            dtBEHAVIORRECORD = CommonHelper.GetDataTableWithPageSize(dtBEHAVIORRECORD, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow item in dtBEHAVIORRECORD.Rows)
            {
                BEHAVIORRECORDModel model = new BEHAVIORRECORDModel();
                BindDataRowToModel(item, model);
                ret.Add(model);
            }
            return ret;
        }

        /// <summary>
        /// Every listed column must exist in the row, or the DataRow indexer throws. Numeric and
        /// time fields are set only when the column text is non-empty, so a DBNull leaves the
        /// model's default in place. String fields receive "" for DBNull.
        /// </summary>
        public static void BindDataRowToModel(DataRow drBEHAVIORRECORD, BEHAVIORRECORDModel behaviorrecordModel)
        {

            if (drBEHAVIORRECORD["BEHAVIORRECORD_ID"].ToString() != "")
            {
                behaviorrecordModel.BEHAVIORRECORD_ID = drBEHAVIORRECORD["BEHAVIORRECORD_ID"].TryParseToInt(0);
            }
            if (drBEHAVIORRECORD["USER_ID"].ToString() != "")
            {
                behaviorrecordModel.USER_ID = drBEHAVIORRECORD["USER_ID"].TryParseToInt(0);
            }
            behaviorrecordModel.USER_NAME = drBEHAVIORRECORD["USER_NAME"].ToString();
            behaviorrecordModel.USER_PASSPORT = drBEHAVIORRECORD["USER_PASSPORT"].ToString();
            behaviorrecordModel.USER_MOBILEPHONE = drBEHAVIORRECORD["USER_MOBILEPHONE"].ToString();
            if (drBEHAVIORRECORD["BEHAVIORRECORD_TYPE"].ToString() != "")
            {
                behaviorrecordModel.BEHAVIORRECORD_TYPE = drBEHAVIORRECORD["BEHAVIORRECORD_TYPE"].TryParseToInt(0);
            }
            behaviorrecordModel.BEHAVIORRECORD_EXPLAIN = drBEHAVIORRECORD["BEHAVIORRECORD_EXPLAIN"].ToString();
            if (string.IsNullOrWhiteSpace(drBEHAVIORRECORD["BEHAVIORRECORD_TIME"].ToString()) == false)
            {
                // The stored time value is converted back into the model's date text by
                // Common.TranslateDateTime.
                behaviorrecordModel.BEHAVIORRECORD_TIME = Common.TranslateDateTime(drBEHAVIORRECORD["BEHAVIORRECORD_TIME"].ToString());
            }
            behaviorrecordModel.BEHAVIORRECORD_ROUT = drBEHAVIORRECORD["BEHAVIORRECORD_ROUT"].ToString();
            behaviorrecordModel.BEHAVIORRECORD_ROUTNAME = drBEHAVIORRECORD["BEHAVIORRECORD_ROUTNAME"].ToString();
            behaviorrecordModel.BEHAVIORRECORD_PREROUT = drBEHAVIORRECORD["BEHAVIORRECORD_PREROUT"].ToString();
            if (drBEHAVIORRECORD["BEHAVIORRECORD_LEAVETIME"].ToString() != "")
            {
                behaviorrecordModel.BEHAVIORRECORD_LEAVETIME = Common.TranslateDateTime(drBEHAVIORRECORD["BEHAVIORRECORD_LEAVETIME"]?.ToString() ?? "");
            }
            if (drBEHAVIORRECORD["BEHAVIORRECORD_DURATION"].ToString() != "")
            {
                behaviorrecordModel.BEHAVIORRECORD_DURATION = drBEHAVIORRECORD["BEHAVIORRECORD_DURATION"].TryParseToDouble(0d);
            }
            behaviorrecordModel.BEHAVIORRECORD_DESC = drBEHAVIORRECORD["BEHAVIORRECORD_DESC"].ToString();
            if (drBEHAVIORRECORD["OWNERUNIT_ID"].ToString() != "")
            {
                behaviorrecordModel.OWNERUNIT_ID = drBEHAVIORRECORD["OWNERUNIT_ID"].TryParseToInt(0);
            }
            behaviorrecordModel.OWNERUNIT_NAME = drBEHAVIORRECORD["OWNERUNIT_NAME"].ToString();
            behaviorrecordModel.SOURCE_PLATFORM = drBEHAVIORRECORD["SOURCE_PLATFORM"].ToString();

            behaviorrecordModel.VISIT_CHANNELS = drBEHAVIORRECORD["VISIT_CHANNELS"].ToString();
            behaviorrecordModel.USER_LOGINIP = drBEHAVIORRECORD["USER_LOGINIP"].ToString();
            behaviorrecordModel.USER_LOGINPLACE = drBEHAVIORRECORD["USER_LOGINPLACE"].ToString();
            behaviorrecordModel.BROWSER_VERSION = drBEHAVIORRECORD["BROWSER_VERSION"].ToString();
            behaviorrecordModel.OPERATING_SYSTEM = drBEHAVIORRECORD["OPERATING_SYSTEM"].ToString();
        }

        /// <summary>
        /// Always returns a model and never null; when no row has that id, the model keeps all its
        /// default values.
        /// </summary>
        public static BEHAVIORRECORDModel GetBEHAVIORRECORDDetail(Transaction transaction, int BEHAVIORRECORDId)
        {
            BEHAVIORRECORDModel BEHAVIORRECORDModel = new BEHAVIORRECORDModel();
            string whereSQL = "WHERE BEHAVIORRECORD_ID = " + BEHAVIORRECORDId;
            string searchSQL = "SELECT * FROM PLATFORM_FRAMEWORK.T_BEHAVIORRECORD " + whereSQL;
            DataTable dtBEHAVIORRECORD = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction).ExecuteDataTable(searchSQL, null);
            if (dtBEHAVIORRECORD.Rows.Count > 0)
            {
                BindDataRowToModel(dtBEHAVIORRECORD.Rows[0], BEHAVIORRECORDModel);
            }
            return BEHAVIORRECORDModel;
        }
        /// <summary>
        /// Returns false only when an update targets an id that has no row. Otherwise it writes the
        /// record and returns true, and after an insert the model holds the new BEHAVIORRECORD_ID.
        /// </summary>
        public static bool SynchroBEHAVIORRECORD(Transaction transaction, BEHAVIORRECORDModel behaviorrecordModel)
        {
            bool ret = true;
            string sqlExcute;
            List<string> listFieldKey = new List<string>();
            Dictionary<string, string> listFieldValue = new Dictionary<string, string>();
            string tableName = "PLATFORM_FRAMEWORK.T_BEHAVIORRECORD";
            string keyField = "BEHAVIORRECORD_ID";
            string tableSEQ = "SEQ_BEHAVIORRECORD";
            PERMISSIONAPPLY busPERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // Five of these names are the search-only parameters the list query handles itself;
            // the whole list is handed to the SQL builder as listFieldKey.
            listFieldKey.Add("BUSINESSMAN_ID");
            listFieldKey.Add("BUSINESSMAN_NAME");
            listFieldKey.Add("USER_IDS");
            listFieldKey.Add("BEHAVIORRECORD_TYPES");
            listFieldKey.Add("BEHAVIORRECORD_TIME_Start");
            listFieldKey.Add("BEHAVIORRECORD_TIME_End");
            listFieldKey.Add("SOURCE_PLATFORMS");
            // The two times are passed to the SQL builder as yyyyMMddHHmmss text, or as the
            // literal NULL when they are empty. These values are fixed before the defaults below
            // run, so an empty time goes in as NULL here even though the model's time is then set
            // to the current time.
            if (string.IsNullOrWhiteSpace(behaviorrecordModel.BEHAVIORRECORD_TIME) == false)
            {
                // DateTime.Parse throws on text it cannot read, which aborts the save before any
                // SQL runs.
                listFieldValue.Add("BEHAVIORRECORD_TIME", DateTime.Parse(behaviorrecordModel.BEHAVIORRECORD_TIME).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                listFieldValue.Add("BEHAVIORRECORD_TIME", "NULL");
            }
            if (string.IsNullOrWhiteSpace(behaviorrecordModel.BEHAVIORRECORD_LEAVETIME) == false)
            {
                listFieldValue.Add("BEHAVIORRECORD_LEAVETIME", DateTime.Parse(behaviorrecordModel.BEHAVIORRECORD_LEAVETIME).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                listFieldValue.Add("BEHAVIORRECORD_LEAVETIME", "NULL");
            }

            if (string.IsNullOrWhiteSpace(behaviorrecordModel.SOURCE_PLATFORM) == true)
            {
                behaviorrecordModel.SOURCE_PLATFORM = "示例云平台";
            }
            if (string.IsNullOrWhiteSpace(behaviorrecordModel.BEHAVIORRECORD_TIME) == true)
            {
                behaviorrecordModel.BEHAVIORRECORD_TIME = DateTime.Now.ToString();
            }
            // A supplied BUSINESSMAN_ID becomes the owner unit id. The unit name is overwritten
            // only when that OWNERUNIT row is found; otherwise any incoming OWNERUNIT_NAME is
            // kept.
            if (behaviorrecordModel.BUSINESSMAN_ID != null)
            {
                //可能有些接口中直接传的行政单位ID，之前逻辑忽略了这部分
                behaviorrecordModel.OWNERUNIT_ID = behaviorrecordModel.BUSINESSMAN_ID;
                OWNERUNIT OWNERUNIT = new OWNERUNIT(transaction) { OWNERUNIT_ID = behaviorrecordModel.OWNERUNIT_ID };
                if (OWNERUNIT.Select())
                {
                    //可能有些接口中直接传的行政单位名称，之前逻辑忽略了这部分
                    behaviorrecordModel.OWNERUNIT_NAME = OWNERUNIT.OWNERUNIT_NAME;
                }
            }
            else if (behaviorrecordModel.BEHAVIORRECORD_ROUTNAME == "涉疫重点区车辆入区" && string.IsNullOrWhiteSpace(behaviorrecordModel.USER_NAME) == false && string.IsNullOrWhiteSpace(behaviorrecordModel.USER_MOBILEPHONE) == false)
            {
                //获取用户信息
                USER query = new USER(transaction);
                // This lookup runs only for that one route name and only when both name and phone
                // are given. The user must match on both, and on a match the owner unit name comes
                // from the user's PROVINCE_UNIT.
                query.AddSearchParameter("USER_MOBILEPHONE", behaviorrecordModel.USER_MOBILEPHONE);
                query.AddSearchParameter("USER_NAME", behaviorrecordModel.USER_NAME);
                if (query.Search())
                {
                    behaviorrecordModel.USER_ID = query.USER_ID;
                    behaviorrecordModel.USER_PASSPORT = query.USER_PASSPORT;
                    behaviorrecordModel.OWNERUNIT_NAME = query.PROVINCE_UNIT;
                }
            }
            // An update goes ahead only when a row with that id already exists; a missing row
            // returns false without writing anything.
            if (behaviorrecordModel.BEHAVIORRECORD_ID != null)
            {
                //修改
                string whereSQL = " WHERE BEHAVIORRECORD_ID = " + behaviorrecordModel.BEHAVIORRECORD_ID;
                if (busPERMISSIONAPPLY.ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_BEHAVIORRECORD" + whereSQL, null).Rows.Count > 0)
                {
                    sqlExcute = OperationDataHelper<BEHAVIORRECORDModel>.GetTableExcuteSQL(behaviorrecordModel, (int)ExcuteType.Update, tableName, keyField, tableSEQ, listFieldValue, listFieldKey, whereSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new id is read from the sequence before the insert SQL is built, so the
                // insert and the caller both use the same id.
                DataTable dtSEQ = busPERMISSIONAPPLY.ExecuteDataTable("SELECT " + tableSEQ + ".NEXTVAL FROM DUAL", null);
                behaviorrecordModel.BEHAVIORRECORD_ID = dtSEQ.Rows[0][0].TryParseToInt(0);
                sqlExcute = OperationDataHelper<BEHAVIORRECORDModel>.GetTableExcuteSQL(behaviorrecordModel, (int)ExcuteType.Add, tableName, keyField, tableSEQ, listFieldValue, listFieldKey);
            }
            // The statement runs on the transaction passed in, together with the reads above.
            busPERMISSIONAPPLY.ExecuteNonQuery(sqlExcute, null);
            return ret;
        }
        /// <summary>
        /// Always returns true, including when the id is null or no row exists; the row is deleted
        /// only when Select finds it.
        /// </summary>
        public static bool DeleteBEHAVIORRECORD(Transaction transaction, int? BEHAVIORRECORDId)
        {
            bool ret = true;
            if (BEHAVIORRECORDId != null)
            {
                SuperMap.RealEstate.FrameWork.Platform.Business.BEHAVIORRECORD behaviorrecord = new SuperMap.RealEstate.FrameWork.Platform.Business.BEHAVIORRECORD(transaction) { BEHAVIORRECORD_ID = BEHAVIORRECORDId };
                if (behaviorrecord.Select())
                {
                    behaviorrecord.Delete();
                }
            }
            return ret;
        }

        private static string ToColumnReference(string columnName)
        {
            // Trims the name and wraps it in brackets for a DataView expression, escaping
            // backslashes and closing brackets with a backslash, so " a]b " becomes [a\]b].
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string ToIntegerList(string values)
        {
            // Items are trimmed and kept only if int.TryParse accepts them, so " 5, x ,12" gives
            // "5,12". An empty result becomes "NULL" so the IN list is never empty.
            string list = string.Join(",", values.Split(',').Select(item => item.Trim()).Where(item => int.TryParse(item, out _)));
            return list == "" ? "NULL" : list;
        }
    }
}
