/*
 * Reads and writes rows of the PLATFORM_FRAMEWORK.T_OPERATELOG table and turns them into
 * OPERATELOGModel objects. The list query builds a WHERE clause from the search model, runs it
 * through a PERMISSIONAPPLY bound to the caller's transaction, then applies the keyword filter,
 * sorting and paging in memory. BindDataRowToModel maps rows to models and is shared by the list,
 * detail and change-list queries. Saving either updates the row whose id the model already
 * carries, or takes a new id from a sequence and inserts. Every method is static and works only
 * through the transaction it is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no state between calls; each query method creates its own business object on the
    /// supplied transaction.
    /// </summary>
    public class OPERATELOGHelper
    {
        /// <summary>
        /// 获取日志列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<OPERATELOGModel> GetOPERATELOGList(Transaction transaction,SearchModel<OPERATELOGModel> searchModel)
        {
            // Callers of this overload get only the current page; the total row count goes into
            // this local and is dropped.
            int count = 0;
            return GetOPERATELOGList(transaction,ref count, searchModel);
        }

        /// <summary>
        /// 获取日志列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<OPERATELOGModel> GetOPERATELOGList(Transaction transaction,ref int TotalCount, SearchModel<OPERATELOGModel> searchModel)
        {
            List<OPERATELOGModel> modelList = new List<OPERATELOGModel>();
            string wheresql = "";
            string keyWordSql = "";
            if (searchModel.SearchParameter != null)
            {
                // The names listed after the empty string are the list and range properties that
                // the code below turns into conditions itself.
                wheresql = OperationDataHelper<OPERATELOGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "OPERATELOG_TYPES", "OPERATE_DATE_Start", "OPERATE_DATE_End", "BUSINESS_DATE_Start", "BUSINESS_DATE_End");
                // The generic clause is prefixed with WHERE here, so each condition below starts
                // with WHERE when nothing has been written yet and with AND otherwise.
                if (wheresql != "")
                {
                    wheresql = " WHERE " + wheresql;
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.OPERATELOG_TYPES) != "")
                {
                    // KeepIdList removes every character except digits and commas, so a type list
                    // of "12, 7a" becomes IN (12,7).
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "OPERATELOG_TYPE IN (" + KeepIdList(searchModel.SearchParameter.OPERATELOG_TYPES) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.OPERATE_DATE_Start) != "")
                {
                    // Only the text before the first space is used, so a value carrying a time
                    // still compares from the start of that day in YYYY/MM/DD form.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + EscapeQuote(searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.OPERATE_DATE_End) != "")
                {
                    // Comparing with strictly less than the end date plus one day keeps every time
                    // of day on the end date inside the range.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + EscapeQuote(searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_DATE_Start) != "")
                {
                    // The first eight characters of BUSINESS_DATE are compared with an unquoted
                    // yyyyMMdd number; DateTime.Parse throws if the parameter is not a readable
                    // date.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_DATE_Start).ToString("yyyyMMdd");
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_DATE_End) != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(BUSINESS_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.BUSINESS_DATE_End).ToString("yyyyMMdd");
                }
            }
            //查询DataTable
            DataTable dt = new PERMISSIONAPPLY(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_OPERATELOG" + wheresql, null, 0, 0);
            // The keyword search runs only when both the column list and the search text are
            // non-blank.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Value))
            {
                string[] keyWords = searchModel.keyWord.Key.Split(',');
                foreach (string keyStr in keyWords)
                {
                    // Key holds comma-separated column names that are combined with OR, so
                    // "USER_NAME,MODULE_NAME" with value "abc" gives USER_NAME like '%abc%' or
                    // MODULE_NAME like '%abc%'.
                    keyWordSql += (keyWordSql == "" ? "" : " or ") + keyStr + " like '%" + EscapeQuote(searchModel.keyWord.Value) + "%'";
                }
            }
            if (keyWordSql != "")
            {
                // This filter is applied to the already-loaded DataTable, not sent to the
                // database.
                dt.DefaultView.RowFilter = keyWordSql;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the count on the next line
            // covers every matching row and not just one page.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging must come after sorting and counting; otherwise TotalCount would report only
            // the page size and the page would hold unsorted rows.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            //DataRow组装成Model
            foreach (DataRow drOPERATELOG in dt.Rows)
            {
                OPERATELOGModel operatelogModel = new OPERATELOGModel();
                BindDataRowToModel(drOPERATELOG, operatelogModel);
                modelList.Add(operatelogModel);
            }
            return modelList;
        }

        /// <summary>
        /// 绑定日志数据Model
        /// </summary>
        /// <param name="drOPERATELOG"></param>
        /// <param name="operatelogModel"></param>
        public static void BindDataRowToModel(DataRow drOPERATELOG, OPERATELOGModel operatelogModel)
        {
            // Numeric columns are assigned only when their text is non-empty, so a DBNull value
            // leaves the model's own default. Text that does not parse falls back to 0.
            if (drOPERATELOG["OPERATELOG_ID"].ToString() != "")
            {
                operatelogModel.OPERATELOG_ID = TypeParseExtenions.TryParseToInt(drOPERATELOG["OPERATELOG_ID"], 0);
            }
            if (drOPERATELOG["OPERATELOG_TYPE"].ToString() != "")
            {
                operatelogModel.OPERATELOG_TYPE = TypeParseExtenions.TryParseToInt(drOPERATELOG["OPERATELOG_TYPE"], 0);
            }
            if (drOPERATELOG["USER_ID"].ToString() != "")
            {
                operatelogModel.USER_ID = TypeParseExtenions.TryParseToInt(drOPERATELOG["USER_ID"], 0);
            }
            // String columns are copied as they are; a DBNull value becomes an empty string. The
            // row must contain every column read here, or the DataRow indexer throws.
            operatelogModel.USER_NAME = drOPERATELOG["USER_NAME"].ToString();
            operatelogModel.USER_PASSPORT = drOPERATELOG["USER_PASSPORT"].ToString();
            if (drOPERATELOG["MODULE_ID"].ToString() != "")
            {
                operatelogModel.MODULE_ID = TypeParseExtenions.TryParseToInt(drOPERATELOG["MODULE_ID"], 0);
            }
            operatelogModel.MODULE_NAME = drOPERATELOG["MODULE_NAME"].ToString();
            operatelogModel.MODULE_GUID = drOPERATELOG["MODULE_GUID"].ToString();
            // OPERATE_DATE keeps the database's own string form of the value, with no
            // reformatting.
            if (!string.IsNullOrWhiteSpace(drOPERATELOG["OPERATE_DATE"].ToString()))
            {
                operatelogModel.OPERATE_DATE = drOPERATELOG["OPERATE_DATE"].ToString();
            }
            operatelogModel.OPERATELOG_DESC = drOPERATELOG["OPERATELOG_DESC"].ToString();
            if (drOPERATELOG["SERVERPART_ID"].ToString() != "")
            {
                operatelogModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drOPERATELOG["SERVERPART_ID"], 0);
            }
            operatelogModel.SERVERPART_CODE = drOPERATELOG["SERVERPART_CODE"].ToString();
            if (drOPERATELOG["SERVERPARTSHOP_ID"].ToString() != "")
            {
                operatelogModel.SERVERPARTSHOP_ID = TypeParseExtenions.TryParseToInt(drOPERATELOG["SERVERPARTSHOP_ID"], 0);
            }
            operatelogModel.SHOPCODE = drOPERATELOG["SHOPCODE"].ToString();
            if (!string.IsNullOrWhiteSpace(drOPERATELOG["BUSINESS_DATE"].ToString()))
            {
                // Only BUSINESS_DATE passes through TranslateDateTime before it is stored on the
                // model.
                operatelogModel.BUSINESS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drOPERATELOG["BUSINESS_DATE"].ToString());
            }
            if (drOPERATELOG["BUSINESSTYPE"].ToString() != "")
            {
                operatelogModel.BUSINESSTYPE = TypeParseExtenions.TryParseToInt(drOPERATELOG["BUSINESSTYPE"], 0);
            }
            if (drOPERATELOG["DIFFERENT_AMOUNT"].ToString() != "")
            {
                operatelogModel.DIFFERENT_AMOUNT = TypeParseExtenions.TryParseToDouble(drOPERATELOG["DIFFERENT_AMOUNT"], 0d);
            }
            if (drOPERATELOG["MOBILEPAY_DIFFERENT"].ToString() != "")
            {
                operatelogModel.MOBILEPAY_DIFFERENT = TypeParseExtenions.TryParseToDouble(drOPERATELOG["MOBILEPAY_DIFFERENT"], 0d);
            }
            if (drOPERATELOG["OPERATE_STATE"].ToString() != "")
            {
                // OPERATE_STATE is parsed as a short, unlike the int and double columns above.
                operatelogModel.OPERATE_STATE = TypeParseExtenions.TryParseToShort(drOPERATELOG["OPERATE_STATE"], 0);
            }
            operatelogModel.USER_LOGINIP = drOPERATELOG["USER_LOGINIP"].ToString();
            operatelogModel.USER_LOGINPLACE = drOPERATELOG["USER_LOGINPLACE"].ToString();
            operatelogModel.BROWSER_VERSION = drOPERATELOG["BROWSER_VERSION"].ToString();
            operatelogModel.OPERATING_SYSTEM = drOPERATELOG["OPERATING_SYSTEM"].ToString();
        }


        /// <summary>
        /// 获取单个日志详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OPERATELOGId"></param>
        /// <returns></returns>
        public static OPERATELOGModel GetOPERATELOGDetail(Transaction transaction,int OPERATELOGId)
        {
            OPERATELOGModel operatelogModel = new OPERATELOGModel();
            // The id is an int, so it is concatenated into the WHERE clause directly.
            string sqlText = @"WHERE OPERATELOG_ID = " + OPERATELOGId;
            DataTable dt = new PERMISSIONAPPLY(transaction).ExecuteDataTable(@"SELECT * FROM PLATFORM_FRAMEWORK.T_OPERATELOG " + sqlText, null, 0, 0);
            // When no row matches, a model with only default values is returned rather than null.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], operatelogModel);
            }
            return operatelogModel;
        }


        /// <summary>
        /// 保存日志数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="operatelogModel"></param>
        /// <returns></returns>
        public static bool SynchroOPERATELOG(Transaction transaction, OPERATELOGModel operatelogModel)
        {
            // This stays true; the method returns false only when an update targets an id with no
            // matching row.
            bool isSucces = true;
            string sqltext = "";
            //表名
            string IpropertyST_ENDACCOUNT_TABLE = "PLATFORM_FRAMEWORK.T_OPERATELOG";
            //主键字段名
            string Ipropertyint_ENDACCOUNT_ID = "OPERATELOG_ID";
            //序列名
            string IpropertyNumENDACCOUNT_ID = "SEQ_OPERATELOG";
            PERMISSIONAPPLY business = new PERMISSIONAPPLY(transaction);
            //拼接更新与添加SQL语句
            List<string> exceptField = new List<string>();
            // These are the search-only properties that the list query reads; they are passed to
            // the SQL builder in its exceptField list.
            exceptField.Add("OPERATELOG_TYPES");
            exceptField.Add("OPERATE_DATE_Start");
            exceptField.Add("OPERATE_DATE_End");
            exceptField.Add("BUSINESS_DATE_Start");
            exceptField.Add("BUSINESS_DATE_End");
            // dicSQLValue supplies ready-made SQL expressions for the two date columns instead of
            // their plain property values.
            Dictionary<string, string> dicSQLValue = new Dictionary<string, string>();
            // OPERATE_DATE is written with TO_DATE in YYYY/MM/DD HH24:MI:SS form, and a blank
            // value becomes the literal NULL.
            if (!string.IsNullOrWhiteSpace(operatelogModel.OPERATE_DATE))
            { dicSQLValue.Add("OPERATE_DATE", "TO_DATE('" + EscapeQuote(operatelogModel.OPERATE_DATE) + "','YYYY/MM/DD HH24:MI:SS')"); }
            else
            { dicSQLValue.Add("OPERATE_DATE", "NULL"); }
            // BUSINESS_DATE is stored as 14-digit yyyyMMddHHmmss text, matching the
            // SUBSTR(...,1,8) and 14-digit comparisons in the queries. An unparseable value makes
            // DateTime.Parse throw before anything is written.
            if (!string.IsNullOrWhiteSpace(operatelogModel.BUSINESS_DATE))
            { dicSQLValue.Add("BUSINESS_DATE", DateTime.Parse(operatelogModel.BUSINESS_DATE).ToString("yyyyMMddHHmmss")); }
            else
            { dicSQLValue.Add("BUSINESS_DATE", "NULL"); }
            // A model with an id counts as an update, but only after the row is confirmed to
            // exist; mode 1 together with the WHERE clause selects the update path of the builder.
            if (operatelogModel.OPERATELOG_ID.HasValue)
            {
                string sqlWhere = " WHERE OPERATELOG_ID = " + operatelogModel.OPERATELOG_ID;
                DataTable dt = business.ExecuteDataTable(@"SELECT * FROM PLATFORM_FRAMEWORK.T_OPERATELOG" + sqlWhere, null, 0, 0);
                if (dt.Rows.Count > 0)
                {
                    sqltext = OperationDataHelper<OPERATELOGModel>.GetTableExcuteSQL(operatelogModel, 1, IpropertyST_ENDACCOUNT_TABLE, Ipropertyint_ENDACCOUNT_ID, IpropertyNumENDACCOUNT_ID, dicSQLValue, exceptField, sqlWhere);
                }
                else
                {
                    // Returns before any SQL is run, so a stale id writes nothing.
                    return false;
                }
            }
            else
            {
                // The new id comes from SEQ_OPERATELOG and is written back onto the model, so the
                // caller can read the inserted id afterwards. Mode 0 selects the insert path.
                DataTable dt = business.ExecuteDataTable(@"SELECT " + IpropertyNumENDACCOUNT_ID + ".NEXTVAL FROM DUAL", null, 0, 0);
                operatelogModel.OPERATELOG_ID = TypeParseExtenions.TryParseToInt(dt.Rows[0][0], 0);
                sqltext = OperationDataHelper<OPERATELOGModel>.GetTableExcuteSQL(operatelogModel, 0, IpropertyST_ENDACCOUNT_TABLE, Ipropertyint_ENDACCOUNT_ID, IpropertyNumENDACCOUNT_ID, dicSQLValue, exceptField, "");
            }
            // The single write happens here for both paths, inside the caller's transaction.
            business.ExecuteNonQuery(sqltext, null);
            return isSucces;
        }

        /// <summary>
        /// 删除单个日志
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OPERATELOGId"></param>
        /// <returns></returns>
        public static bool DeleteOPERATELOG(Transaction transaction, int? OPERATELOGId)
        {
            bool isSucces = false;
            return isSucces;
        }

        /// <summary>
        /// 获取改变余额记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OperateLogType"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartShopId"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="BusinessType"></param>
        /// <param name="ShopNames"></param>
        /// <returns></returns>
        public static List<OPERATELOGModel> GetChangeList(Transaction transaction,string OperateLogType, string ServerpartId, string ServerpartShopId, string StartDate, string EndDate, string BusinessType, string ShopNames)
        {
            // Joins each log to its shop row and to a valid end-account row whose ENDACCOUNT_ID
            // equals the log's MODULE_ID, so logs lacking either match are left out.
            List<OPERATELOGModel> modelList = new List<OPERATELOGModel>();
            string keyWordSql = "";
            if (!string.IsNullOrWhiteSpace(OperateLogType))
            {
                // Each optional filter is appended with a leading AND, because the base query
                // below already ends with a condition.
                keyWordSql += " AND A.OPERATELOG_TYPE IN (" + KeepIdList(OperateLogType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                keyWordSql += " AND A.SERVERPART_ID IN (" + KeepIdList(ServerpartId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopId))
            {
                keyWordSql += " AND A.SERVERPARTSHOP_ID IN (" + KeepIdList(ServerpartShopId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // BUSINESS_DATE is compared as a 14-digit number, so the start date is padded with
                // 000000 to begin at midnight.
                keyWordSql += " AND A.BUSINESS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd") + "000000";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // Padding with 240000 puts the bound above the largest real time of the end day
                // (235959), so every record on that day is included.
                keyWordSql += " AND A.BUSINESS_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd") + "240000";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                keyWordSql += " AND B.BUSINESS_TYPE IN (" + KeepIdList(BusinessType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ShopNames))
            {
                // Quotes are escaped first, then each comma becomes ',' so "A,B" turns into IN
                // ('A','B').
                keyWordSql += " AND B.SHOPSHORTNAME IN ('" + EscapeQuote(ShopNames).Replace(",","','") + "')";
            }
            string sqlString = @"SELECT 
                    A.* 
                FROM 
                    PLATFORM_FRAMEWORK.T_OPERATELOG A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                    HIGHWAY_SELLDATA.T_ENDACCOUNT D 
                WHERE 
                    A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                    A.MODULE_ID = D.ENDACCOUNT_ID AND D.VALID = 1" + keyWordSql;
            //查询DataTable
            DataTable dt = new USER(transaction).ExecuteDataTable(sqlString, null, 0, 0);
            // An empty filter keeps every row, and the rows are sorted in memory by BUSINESS_DATE
            // and then OPERATE_DATE, both ascending.
            DataRow[] drs = dt.Select("", "BUSINESS_DATE,OPERATE_DATE");
            //DataRow组装成Model
            foreach (DataRow drOPERATELOG in drs)
            {
                OPERATELOGModel operatelogModel = new OPERATELOGModel();
                BindDataRowToModel(drOPERATELOG, operatelogModel);
                modelList.Add(operatelogModel);
            }
            return modelList;
        }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeQuote(string value)
        {
            // Doubles each single quote so the value stays inside one SQL string literal, for
            // example O'Neil becomes O''Neil; null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留数字与逗号的ID列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string KeepIdList(string value)
        {
            // Keeps only digits and commas, so the result can be placed straight inside an IN
            // list; null is returned unchanged.
            return value == null ? value : Regex.Replace(value, @"[^\d,]", "");
        }
    }
}
