/*
 * Reads and writes video log records in HIGHWAY_EXCHANGE.T_VIDEOLOG through the caller's
 * Transaction. GetVIDEOLOGList builds a WHERE clause from the search model, narrows it through a
 * source table chosen by Search_Type, runs the query, then filters, sorts and maps the rows with
 * BindDataRowToObject. SynchroVIDEOLOG inserts one record, taking its ID from a sequence and its
 * time from SYSDATE. The private helpers double quotes in SQL literals, reduce ID lists to digits,
 * commas and whitespace, and escape DataView filter expressions.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using HZQR.Common;
using HZQR.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 视频相关方法
    /// </summary>
    public class VIDEOLOGHelper
    {
        /// <summary>
        /// 查询视频摄像头日志列表
        /// </summary>
        /// <param name="transaction">操作事务对象</param>
        /// <param name="TotalCount">结果集总数据量</param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<VIDEOLOGModel> GetVIDEOLOGList(Transaction transaction, ref int TotalCount, SearchModel<VIDEOLOGModel> searchModel)
        {
            // whereStr holds the generic conditions and whereSql the Search_Type-specific
            // fragment. Every fragment starts with " AND " so it can be appended after whereStr.
            List<VIDEOLOGModel> resultList = new List<VIDEOLOGModel>();
            string sqlString;
            string whereSql = "";
            string whereKeyWord = "";
            // With no SearchParameter the else branch applies no condition, and every T_VIDEOLOG
            // row is read before the keyword filter.
            if (searchModel.SearchParameter != null)
            {
                VIDEOLOGModel ABNORMALITYModel = searchModel.SearchParameter;
                //生成查询where条件sql语句
                string whereStr = OperationDataHelper<VIDEOLOGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                                "OPERATE_DATE", "Search_Type", "Serverpart_ID", "Search_StartDate", "Search_EndDate");
                // The field names passed to GetWhereSQL are the same ones handled by hand below. A
                // non-empty generic condition gets its WHERE keyword here, so each later addition
                // only needs " AND ".
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }
                // The value's string form is wrapped in TO_DATE with the pattern YYYY/MM/DD
                // HH24:MI:SS, so its text must match that pattern for the database to parse it. It
                // acts as a lower bound only.
                if (ABNORMALITYModel.OPERATE_DATE != null)
                {
                    whereStr = whereStr + (whereStr == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + ABNORMALITYModel.OPERATE_DATE + "','YYYY/MM/DD HH24:MI:SS')";
                }
                // Each known source type filters through its own related table. Any other value
                // falls through to default, where only whereStr applies.
                switch (ABNORMALITYModel.Search_Type)
                {
                    // Card-sale case: the filters go inside an EXISTS subquery on T_YSABNORMALITY
                    // matched by ABNORMALITY_CODE, so the columns carry the B prefix.
                    case (int)AlsaRen.Common.Enums.DataExchange.DataResourceSource.LogFromSellMaster: //售卡
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Serverpart_ID))
                        {
                            whereSql += " AND B.SERVERPART_ID IN (" + SafeIdList(ABNORMALITYModel.Serverpart_ID) + ")";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_StartDate))
                        {
                            // ABNORMALITY_TIME is compared as a 14-digit number of the form
                            // yyyyMMddHHmmss. The start date keeps its day and sets the time to
                            // 000000, so any time of day on the start date is dropped.
                            whereSql += " AND B.ABNORMALITY_TIME >= " + DateTime.Parse(ABNORMALITYModel.Search_StartDate).ToString("yyyyMMdd000000");
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_EndDate))
                        {
                            // The end bound is midnight after the end date, used with a strict
                            // less-than, so the whole end day is included. An end value of any day
                            // at 15:30 still becomes the following day's 000000.
                            whereSql += " AND B.ABNORMALITY_TIME < " + DateTime.Parse(ABNORMALITYModel.Search_EndDate).AddDays(1).ToString("yyyyMMdd000000");
                        }
                        // If whereStr is empty, "WHERE 1 = 1" is substituted so the literal " AND
                        // EXISTS" that follows is still valid SQL.
                        sqlString = string.Format(@"SELECT * 
                            FROM HIGHWAY_EXCHANGE.T_VIDEOLOG A 
                            {0} AND EXISTS (SELECT 1 FROM HIGHWAY_EXCHANGE.T_YSABNORMALITY B 
                                WHERE A.ABNORMALITY_CODE = B.ABNORMALITY_CODE{1})", whereStr == "" ? "WHERE 1 = 1" : whereStr, whereSql);
                        break;
                    // Reconciliation case, done in two steps. First the matching CHECKACCOUNT_IDs
                    // are read from T_CHECKACCOUNT with whereSql. Then whereSql is replaced by an
                    // IN condition on those IDs for the log query.
                    case (int)AlsaRen.Common.Enums.DataExchange.DataResourceSource.Log_CheckAccount: //对账
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Serverpart_ID))
                        {
                            whereSql += " AND SERVERPART_ID IN (" + SafeIdList(ABNORMALITYModel.Serverpart_ID) + ")";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_StartDate))
                        {
                            // Split(' ')[0] keeps only the text before the first space, so
                            // "yyyy/MM/dd HH:mm:ss" input keeps its date part for TO_DATE with
                            // YYYY/MM/DD.
                            whereSql += " AND CHECK_ENDDATE >= TO_DATE('" + EscapeSql(ABNORMALITYModel.Search_StartDate.Split(' ')[0]) + "','YYYY/MM/DD')";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_EndDate))
                        {
                            // Adding 1 to an Oracle DATE moves it one day later, so the strict
                            // less-than includes the whole end date.
                            whereSql += " AND CHECK_ENDDATE < TO_DATE('" + EscapeSql(ABNORMALITYModel.Search_EndDate.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                        }
                        // With no filter at all, the log query is limited to rows that carry any
                        // reconciliation ID.
                        if (string.IsNullOrWhiteSpace(whereSql))
                        {
                            whereSql = " AND CHECKACCOUNT_ID IS NOT NULL";
                        }
                        else
                        {
                            sqlString = @"SELECT CHECKACCOUNT_ID FROM HIGHWAY_SELLDATA.T_CHECKACCOUNT WHERE 1 = 1" + whereSql;
                            // The SERVERPART entity only serves to run a raw query on the shared
                            // transaction.
                            DataTable serverpartdataTable = new SERVERPART(transaction).ExecuteDataTable(sqlString, null);
                            if (serverpartdataTable.Rows.Count > 0)
                            {
                                List<string> serverpartList = CommonHelper.JoinListFromDataTable(serverpartdataTable, "CHECKACCOUNT_ID");
                                // The ID list from the first query becomes an IN condition on
                                // CHECKACCOUNT_ID through GetInString.
                                whereSql = " AND " + HZQR.Common.Common.Common.GetInString("CHECKACCOUNT_ID", serverpartList);
                            }
                            else
                            {
                                // When the filters match no reconciliation record, the condition
                                // falls back to IS NOT NULL. All reconciliation-linked logs are
                                // then returned, not an empty list.
                                whereSql = " AND CHECKACCOUNT_ID IS NOT NULL";
                            }
                        }

                        sqlString = string.Format(@"SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG {0}{1}", whereStr == "" ? "WHERE 1 = 1" : whereStr, whereSql);
                        break;
                    // Abnormality-audit case follows the same two-step pattern against
                    // T_ABNORMALAUDIT. Here CHECK_ENDDATE is compared as a yyyyMMdd000000 number
                    // instead of through TO_DATE.
                    case (int)AlsaRen.Common.Enums.DataExchange.DataResourceSource.Log_Abnormality: //异常
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Serverpart_ID))
                        {
                            whereSql += " AND SERVERPART_ID IN (" + SafeIdList(ABNORMALITYModel.Serverpart_ID) + ")";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_StartDate))
                        {
                            whereSql += " AND CHECK_ENDDATE >= " + DateTime.Parse(ABNORMALITYModel.Search_StartDate).ToString("yyyyMMdd000000");
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_EndDate))
                        {
                            whereSql += " AND CHECK_ENDDATE < " + DateTime.Parse(ABNORMALITYModel.Search_EndDate).AddDays(1).ToString("yyyyMMdd000000");
                        }

                        // As in the reconciliation case, having no filter or finding no audit
                        // match both reduce to logs that have an ABNORMALAUDIT_ID.
                        if (string.IsNullOrWhiteSpace(whereSql))
                        {
                            whereSql = " AND ABNORMALAUDIT_ID IS NOT NULL";
                        }
                        else
                        {
                            sqlString = @"SELECT ABNORMALAUDIT_ID FROM HIGHWAY_SELLDATA.T_ABNORMALAUDIT WHERE 1 = 1" + whereSql;
                            DataTable serverpartdataTable = new SERVERPART(transaction).ExecuteDataTable(sqlString, null);
                            if (serverpartdataTable.Rows.Count > 0)
                            {
                                List<string> serverpartList = CommonHelper.JoinListFromDataTable(serverpartdataTable, "ABNORMALAUDIT_ID");
                                whereSql = " AND " + HZQR.Common.Common.Common.GetInString("ABNORMALAUDIT_ID", serverpartList);
                            }
                            else
                            {
                                whereSql = " AND ABNORMALAUDIT_ID IS NOT NULL";
                            }
                        }

                        sqlString = string.Format(@"SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG {0}{1}", whereStr == "" ? "WHERE 1 = 1" : whereStr, whereSql);
                        break;
                    // Cash-collection case follows the same two-step pattern against T_ENDACCOUNT,
                    // bounding ENDACCOUNT_DATE by whole days with TO_DATE.
                    case (int)AlsaRen.Common.Enums.DataExchange.DataResourceSource.Log_EndAccount: //收现
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Serverpart_ID))
                        {
                            whereSql += " AND SERVERPART_ID IN (" + SafeIdList(ABNORMALITYModel.Serverpart_ID) + ")";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_StartDate))
                        {
                            whereSql += " AND ENDACCOUNT_DATE >= TO_DATE('" + EscapeSql(ABNORMALITYModel.Search_StartDate.Split(' ')[0]) + "','YYYY/MM/DD')";
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_EndDate))
                        {
                            whereSql += " AND ENDACCOUNT_DATE < TO_DATE('" + EscapeSql(ABNORMALITYModel.Search_EndDate.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                        }
                        if (string.IsNullOrWhiteSpace(whereSql))
                        {
                            whereSql = " AND ENDACCOUNT_ID IS NOT NULL";
                        }
                        else
                        {
                            sqlString = @"SELECT ENDACCOUNT_ID FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE 1 = 1" + whereSql;
                            DataTable serverpartdataTable = new SERVERPART(transaction).ExecuteDataTable(sqlString, null);
                            if (serverpartdataTable.Rows.Count > 0)
                            {
                                List<string> serverpartList = CommonHelper.JoinListFromDataTable(serverpartdataTable, "ENDACCOUNT_ID");
                                whereSql = " AND " + HZQR.Common.Common.Common.GetInString("ENDACCOUNT_ID", serverpartList);
                            }
                            else
                            {
                                whereSql = " AND ENDACCOUNT_ID IS NOT NULL";
                            }
                        }

                        sqlString = string.Format(@"SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG {0}{1}", whereStr == "" ? "WHERE 1 = 1" : whereStr, whereSql);
                        break;
                    // Card-transaction case: T_YSSELLMASTER is filtered by SERVERPART_CODE, so the
                    // requested IDs are first turned into codes.
                    case (int)AlsaRen.Common.Enums.DataExchange.DataResourceSource.LogFromSellData: //卡交易数据
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Serverpart_ID))
                        {
                            // WM_CONCAT returns every matching code joined by commas in one cell
                            // of one row.
                            DataTable serverpartdataTable = new SERVERPART(transaction).ExecuteDataTable("SELECT WM_CONCAT(SERVERPART_CODE) FROM T_SERVERPART WHERE SERVERPART_ID IN (" + SafeIdList(ABNORMALITYModel.Serverpart_ID) + ")", null);
                            // An empty concatenation adds no code filter, so the query is then not
                            // narrowed by server part.
                            if (serverpartdataTable.Rows.Count > 0 && serverpartdataTable.Rows[0][0].ToString() != "")
                            {
                                // Replacing commas with "','" turns a value like A,B into the
                                // quoted list ('A','B').
                                whereSql += " AND B.SERVERPART_CODE IN ('" + serverpartdataTable.Rows[0][0].ToString().Replace(",", "','") + "')";
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_StartDate))
                        {
                            whereSql += " AND B.SELLMASTER_DATE >= " + DateTime.Parse(ABNORMALITYModel.Search_StartDate).ToString("yyyyMMdd000000");
                        }
                        if (!string.IsNullOrWhiteSpace(ABNORMALITYModel.Search_EndDate))
                        {
                            whereSql += " AND B.SELLMASTER_DATE < " + DateTime.Parse(ABNORMALITYModel.Search_EndDate).AddDays(1).ToString("yyyyMMdd000000");
                        }
                        // Logs are linked to sales where the log's ABNORMALITY_CODE equals
                        // SELLMASTER_CODE.
                        sqlString = string.Format(@"SELECT * 
                            FROM HIGHWAY_EXCHANGE.T_VIDEOLOG A 
                            {0} AND EXISTS (SELECT 1 FROM HIGHWAY_SELLDATA.T_YSSELLMASTER B 
                                WHERE A.ABNORMALITY_CODE = B.SELLMASTER_CODE{1})", whereStr == "" ? "WHERE 1 = 1" : whereStr, whereSql);

                        // Only this case writes its final SQL to the log.
                        LogUtil.WriteLog(sqlString);
                        break;
                    default:
                        // whereStr already begins with " WHERE " when non-empty, so plain
                        // concatenation yields valid SQL either way.
                        sqlString = @"SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG" + whereStr;
                        break;
                }
            }
            else
            {
                sqlString = @"SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG";
            }
            // The ABNORMALITY entity runs the final statement. Everything after this point works
            // on the in-memory table.
            DataTable dataTable = new ABNORMALITY(transaction).ExecuteDataTable(sqlString, null);
            //筛选查询条件
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string keyName in searchModel.keyWord.Key.Split(','))
                {
                    whereKeyWord += (whereKeyWord == "" ? "" : " or ") + EscapeFilterColumn(keyName) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (whereKeyWord != "")
            {
                // A column name not present in the table makes the filter expression fail when
                // assigned.
                dataTable.DefaultView.RowFilter = whereKeyWord;
            }
            //筛选排序字段
            dataTable.DefaultView.Sort = searchModel.SortStr;
            dataTable = dataTable.DefaultView.ToTable();
            //筛选列
            TotalCount = dataTable.Rows.Count;
            foreach (DataRow drABNORMALITY in dataTable.Rows)
            {
                VIDEOLOGModel VIDEOLOGModel = new VIDEOLOGModel();
                // Each row is mapped field by field. The result table must contain every column
                // that BindDataRowToObject reads.
                BindDataRowToObject(drABNORMALITY, VIDEOLOGModel);
                resultList.Add(VIDEOLOGModel);
            }
            return resultList;
        }

        /// <summary>
        /// 将数据行绑定到模型
        /// </summary>
        /// <param name="drVIDEOLOG">源数据行</param>
        /// <param name="videologModel">绑定的模型</param>
        public static void BindDataRowToObject(DataRow drVIDEOLOG, VIDEOLOGModel videologModel)
        {
            #region
            // VIDEOLOG_ID is parsed without a check. The nullable columns are assigned only when
            // their text is not blank, so DBNull values leave the model's defaults in place.
            videologModel.VIDEOLOG_ID = TypeParseExtenions.TryParseToInt(drVIDEOLOG["VIDEOLOG_ID"]);
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["VIDEOLOG_TYPE"].ToString()))
            {
                videologModel.VIDEOLOG_TYPE = TypeParseExtenions.TryParseToInt(drVIDEOLOG["VIDEOLOG_TYPE"]);
            }
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["CHECKACCOUNT_ID"].ToString()))
            {
                videologModel.CHECKACCOUNT_ID = TypeParseExtenions.TryParseToInt(drVIDEOLOG["CHECKACCOUNT_ID"]);
            }
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["ABNORMALAUDIT_ID"].ToString()))
            {
                videologModel.ABNORMALAUDIT_ID = TypeParseExtenions.TryParseToInt(drVIDEOLOG["ABNORMALAUDIT_ID"]);
            }
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["ENDACCOUNT_ID"].ToString()))
            {
                videologModel.ENDACCOUNT_ID = TypeParseExtenions.TryParseToInt(drVIDEOLOG["ENDACCOUNT_ID"]);
            }
            // String columns are copied directly; a DBNull value becomes an empty string through
            // ToString.
            videologModel.ABNORMALITY_CODE = drVIDEOLOG["ABNORMALITY_CODE"].ToString();
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["USER_ID"].ToString()))
            {
                videologModel.USER_ID = TypeParseExtenions.TryParseToInt(drVIDEOLOG["USER_ID"]);
            }
            videologModel.USER_NAME = drVIDEOLOG["USER_NAME"].ToString();
            // OPERATE_DATE is parsed only when present, so a missing date keeps the model's
            // default.
            if (!string.IsNullOrWhiteSpace(drVIDEOLOG["OPERATE_DATE"].ToString()))
            {
                videologModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drVIDEOLOG["OPERATE_DATE"]);
            }
            videologModel.VIDEOLOG_DESC = drVIDEOLOG["VIDEOLOG_DESC"].ToString();
            #endregion
        }

        /// <summary>
        /// 写日记
        /// </summary>
        /// <returns></returns>
        public static bool SynchroVIDEOLOG(Transaction transaction, VIDEOLOGModel videologModel)
        {
            // All values are written into the SQL text. Missing nullable integers become the
            // literal NULL, and strings are quote-doubled by EscapeSql. The model's VIDEOLOG_ID
            // and OPERATE_DATE are ignored in favour of SEQ_VIDEOLOG.NEXTVAL and SYSDATE.
            // SERVERPART_CODE is the first six characters of ABNORMALITY_CODE, and Substring
            // throws ArgumentOutOfRangeException for a non-blank code shorter than six characters.
            string sqlString = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_VIDEOLOG (
                    VIDEOLOG_ID,VIDEOLOG_TYPE,CHECKACCOUNT_ID,ABNORMALAUDIT_ID,ABNORMALITY_CODE,
                    ENDACCOUNT_ID,USER_ID,USER_NAME,OPERATE_DATE,VIDEOLOG_DESC,SERVERPART_CODE) 
                VALUES (HIGHWAY_EXCHANGE.SEQ_VIDEOLOG.NEXTVAL,{0},{1},{2},'{3}',{4},{5},'{6}',SYSDATE,'{7}','{8}')",
                !videologModel.VIDEOLOG_TYPE.HasValue ? "NULL" : videologModel.VIDEOLOG_TYPE.ToString(),
                !videologModel.CHECKACCOUNT_ID.HasValue ? "NULL" : videologModel.CHECKACCOUNT_ID.ToString(),
                !videologModel.ABNORMALAUDIT_ID.HasValue ? "NULL" : videologModel.ABNORMALAUDIT_ID.ToString(),
                EscapeSql(videologModel.ABNORMALITY_CODE),
                !videologModel.ENDACCOUNT_ID.HasValue ? "NULL" : videologModel.ENDACCOUNT_ID.ToString(),
                !videologModel.USER_ID.HasValue ? "NULL" : videologModel.USER_ID.ToString(),
                EscapeSql(videologModel.USER_NAME),
                EscapeSql(videologModel.VIDEOLOG_DESC),
                 string.IsNullOrWhiteSpace(videologModel.ABNORMALITY_CODE) ? "" : EscapeSql(videologModel.ABNORMALITY_CODE.Substring(0, 6)));

            // The insert runs on the caller's transaction, so it is committed or rolled back along
            // with the caller's other work.
            new ABNORMALITY(transaction).ExecuteNonQuery(sqlString, null);

            // true is returned whenever ExecuteNonQuery does not throw. A failure reaches the
            // caller as an exception, never as false.
            return true;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside its '...' literal, so a'b becomes
            // a''b. Null stays null, and string.Format renders it as empty text, giving ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留ID列表中的数字、逗号和空白
        /// </summary>
        private static string SafeIdList(string idList)
        {
            // Every character other than digits, commas and whitespace is removed, so "12, 3x4"
            // becomes "12, 34" before it is placed inside IN (...).
            return idList == null ? null : Regex.Replace(idList, @"[^0-9,\s]", "");
        }

        /// <summary>
        /// 将列名转为DataView筛选表达式中的列引用
        /// </summary>
        private static string EscapeFilterColumn(string columnName)
        {
            // Trim drops the spaces left by splitting "A, B". Inside brackets, backslash and
            // closing bracket are escaped with a backslash, as DataColumn expressions require.
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转义DataView筛选表达式LIKE中的字符串值
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            // A null search value is treated as empty text.
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // In DataView LIKE, * and % are wildcards and brackets enclose literal characters.
                // Wrapping each of these in brackets makes it match itself, so 50% becomes 50[%].
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    // The single quote is doubled because the value sits inside a '...' literal in
                    // the filter expression.
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
