/*
 * Groups changed operating records by server-part, shop and machine code, keeps each group's
 * latest end date, joins the groups into a delimited string and passes it to PostDataVersion on a
 * background task. The commodity variant also stores each latest date in T_DATAVERSION through the
 * caller's transaction. It inserts a row when none exists and updates one only when the date moves
 * forward. The other two methods write error-log rows to Oracle and check whether the same log was
 * written in the last minute. Caller-supplied codes and log text go through QuoteSqlText before
 * being placed in SQL.
 */
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.SellData.Business;
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Linq;
using System.Threading.Tasks;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// 个体户经营信息有变化,把单位编码区号门店编码承包期限截至日期,传往服务器
        /// </summary>
        /// <param name="_DataPersonsellNew">个体户经营信息</param>
        public static void PostPersonsellNewDate(List<Model.Transfer.PersonsellNew> _DataPersonsellNew)
        {
            
            //将个体户经营信息数据集,转换为包含区号服务器部编码,门店编码,档口编码,承包期限时间的Tuple对象集合
            var groupedByKey = from t in _DataPersonsellNew
                               group t by new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE } into grp
                               select new
                               {
                                   // Each distinct code triple yields one entry; Max keeps the
                                   // later of its rows' end dates, skips null dates and gives null
                                   // only when every date in the group is null.
                                   grp.Key.SERVERPARTCODE,
                                   grp.Key.SHOPCODE,
                                   grp.Key.MACHINECODE,
                                   ENDDATE = grp.Max(t => t.ENDDATE)
                               };
            // Groups come out in the order their first record appears in the input list, and the
            // string below keeps that order.
            var _DataLocalToPost = (from t in groupedByKey select new Tuple<string, string, string, DateTime?>(t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE, t.ENDDATE)).ToList();

            string listPersonsells = "";
            // 拼接需要传递的数据
            foreach (var item in _DataLocalToPost)
            {
                // Each entry becomes "server,shop,machine,date|"; a null date gives an empty last
                // field, because ToString on an empty nullable returns an empty string.
                listPersonsells += item.Item1 + "," + item.Item2 + "," + item.Item3 + "," + item.Item4.ToString() + "|";
            }
            // Trimming removes the trailing separator, and an empty input list leaves an empty
            // string; the method then returns without waiting for the background post to finish.
            listPersonsells = listPersonsells.Trim('|');//拼接完成;

            // 异步往服务器传递信息
            Task.Run(() => PostDataVersion(listPersonsells, "PERSONSELL_VERSION"));
        }

        /// <summary>
        /// 品类经营信息有变化,把单位编码区号门店编码承包期限截至日期,传往服务器
        /// </summary>
        /// <param name="_Transaction">事务处理</param>
        /// <param name="_DataCommoditySale">品类经营信息</param>
        public static void PostCommoditySaleNewDate(SuperMap.RealEstate.ServiceModel.Transaction _Transaction, List<Model.Transfer.CommoditySaleNew> _DataCommoditySale)
        {
            
            // Constructed with the caller's transaction, so the version lookups and writes below
            // go through that transaction.
            ENDACCOUNT ENDACCOUNT = new ENDACCOUNT(_Transaction);
            //将品类经营信息数据集,转换为包含区号服务器部编码,门店编码,档口编码,承包期限时间的Tuple对象集合
            var groupedByKey = from t in _DataCommoditySale
                               group t by new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE } into grp
                               select new
                               {
                                   grp.Key.SERVERPARTCODE,
                                   grp.Key.SHOPCODE,
                                   grp.Key.MACHINECODE,
                                   ENDDATE = grp.Max(t => t.ENDDATE)
                               };
            // Groups and formats the commodity records the same way as PostPersonsellNewDate.
            var _DataLocalToPost = (from t in groupedByKey select new Tuple<string, string, string, DateTime?>(t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE, t.ENDDATE)).ToList();

            string listCommoditySales = "";
            // 拼接需要传递的数据
            foreach (var item in _DataLocalToPost)
            {
                listCommoditySales += item.Item1 + "," + item.Item2 + "," + item.Item3 + "," + item.Item4.ToString() + "|";

                //备份最新数据到t_dataversion表;
                var sql = "select DATAVERSION_ID,DATAVERSION from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + QuoteSqlText(item.Item1) + "' and SHOPCODE='" + QuoteSqlText(item.Item2) + "' and MACHINECODE='" + QuoteSqlText(item.Item3) + "' and TABLENAME='T_COMMODITYSALE'";
                // Column 0 of the result is DATAVERSION_ID and column 1 is DATAVERSION; only the
                // first row is used.
                var _tableDataCurent = ENDACCOUNT.ExecuteDataTable(sql);
                var isChangeData = 0;
                // With no stored version for this triple, a new row is inserted with a sequence
                // id, and TO_DATE parses the date text with the YYYY-MM-DD HH24:MI:SS mask.
                if (_tableDataCurent == null || _tableDataCurent.Rows.Count == 0)
                {
                    isChangeData = 1;
                    sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    sql = string.Format(sql, QuoteSqlText(item.Item1), QuoteSqlText(item.Item2), QuoteSqlText(item.Item3), "T_COMMODITYSALE", item.Item4.ToString());
                }
                else
                {
                    // An existing row is updated only for a non-null date later than the stored
                    // one, so an equal or earlier date leaves the stored version as it is.
                    if (item.Item4 != null && item.Item4 > Convert.ToDateTime(_tableDataCurent.Rows[0][1].ToString()))
                    {
                        isChangeData = 1;
                        sql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'";
                        sql = string.Format(sql, item.Item4.ToString(), _tableDataCurent.Rows[0][0].ToString());
                    }
                }
                // Without this flag, an unchanged triple would pass the SELECT still held in sql
                // to ExecuteNonQuery.
                if (isChangeData == 1)
                {
                    ENDACCOUNT.ExecuteNonQuery(sql);
                }
                // The null-conditional calls cover a lookup that returned null; each triple's
                // table is released before the next one is queried.
                _tableDataCurent?.Clear();
                _tableDataCurent?.Dispose();
            }
            listCommoditySales = listCommoditySales.Trim('|');//拼接完成;

            // 异步往服务器传递信息
            Task.Run(() => PostDataVersion(listCommoditySales, "COMMODITYSALE_VERSION"));
        }
        /// <summary>
        /// 记录日志到oracle数据库
        /// </summary>
        /// <param name="_OracleHelper">数据库连接及事务</param>
        /// <param name="ServerpartCode">区号</param>
        /// <param name="ShopCode">门店</param>
        /// <param name="MachineCode">档口编号</param>
        /// <param name="OperateDate">操作时间,例如:1盘点(库存盘点日期),2zisai(自采交易服务器流水号)</param>
        /// <param name="TableName">表名</param>
        /// <param name="LogCentent">日志内容,例如:1盘点(盘点单号) 2自采(交易流水号)</param>
        /// <param name="LogType">日志类型</param>
        ///<param name="SocketMsgGuid">当为通讯异常时记录的key,这条记录重新发送后会更新对应的状态</param>
        ///<param name="DataConsistency">县备份库检查单据数据一致性 0数据不一致  1 数据一致 </param>
        ///<param name="CheckState">县备份库检查单据状态一致性 0数据不一致  1 数据一致 </param>
        public static void RecordLogToOracle(OracleHelper _OracleHelper, string ServerpartCode, string ShopCode, string MachineCode, decimal OperateDate,
            string TableName, string LogCentent, int? LogType = null, string SocketMsgGuid = "", int? DataConsistency = null, int? CheckState = null)
        {
            List<string> arr = new List<string>();
            // A blank table name becomes the placeholder "无", so at least one log row is always
            // built.
            TableName = string.IsNullOrWhiteSpace(TableName) ? "无" : TableName;
            // Each comma-separated name gets its own row with the same content; "A,B" gives two
            // inserts.
            var temArr = TableName.Split(',');//接收多个表名接口会传表名逗号分割了
            foreach (var arritem in temArr)
            {
                // OperateDate 0 and null LogType, DataConsistency or CheckState are written as SQL
                // NULL, and RECORD_DATE is the current time as a yyyyMMddHHmmssff number, down to
                // hundredths of a second.
                var RecordLogSql = string.Format(@"INSERT INTO HIGHWAY_STORAGE.T_ERRORLOG (
                        ERRORLOG_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,
                        OPERATE_DATE,TABLE_NAME,LOG_CONTENT,RECORD_DATE,
                        ERRORLOG_TYPE,SOCKETMSGGUID,DATA_CONSISTENCY,CHECK_STATE) 
                    VALUES (HIGHWAY_STORAGE.SEQ_ERRORLOG.NEXTVAL,
                        '{0}','{1}','{2}',{3},'{4}','{5}',{6},{7},'{8}',{9},{10})",
                    QuoteSqlText(ServerpartCode), QuoteSqlText(ShopCode), QuoteSqlText(MachineCode), OperateDate == 0 ? "NULL" : OperateDate.ToString(), QuoteSqlText(arritem), QuoteSqlText(LogCentent),
                    DateTime.Now.ToString("yyyyMMddHHmmssff"), LogType == null ? "NULL" : LogType.ToString(), QuoteSqlText(SocketMsgGuid),
                    DataConsistency == null ? "NULL" : DataConsistency.ToString(), CheckState == null ? "NULL" : CheckState.ToString());
                arr.Add(RecordLogSql);
            }
            try
            {
                // All rows for one call are sent together in one ExecuteSqlTran call.
                _OracleHelper.ExecuteSqlTran(arr);
            }
            catch (Exception ex)
            {
                // A failure is only written to the text log and is not rethrown, so callers never
                // see it.
                LogUtil.WriteLog("数据库记录日志失败！" + ex.Message);
            }
        }
        /// <summary>判断当前1分钟内，相同的 日志类型 和 日志内容 是否已经被记录过</summary>
        /// <param name="LogType">日志类型</param>
        /// <param name="LogCentent">日志内容</param>
        /// <returns>已经记录返回true 否则返回false</returns>
        public static bool LogRecordState(OracleHelper _OracleHelper, int LogType, string LogCentent)
        {
            bool rest = false;
            decimal StarTimeInt;
            string sqlstr;
            // The threshold is one minute before now.
            DateTime StarTime = DateTime.Now;
            StarTime = StarTime.AddMinutes(-1);
            // The threshold is formatted the same way as RECORD_DATE, with the most significant
            // field first, so comparing the numbers gives the same result as comparing the times.
            StarTimeInt = StarTime.ToString("yyyyMMddHHmmssff").TryParseToDecimal();
            //先拿当前时间的前1分钟时间去表里面查询是否存在相同的记录,存在记一次数;
            sqlstr = "SELECT 1 FROM HIGHWAY_STORAGE.T_ERRORLOG WHERE ERRORLOG_TYPE = " + LogType + " AND LOG_CONTENT = '" + QuoteSqlText(LogCentent) + "' AND RECORD_DATE >=" + StarTimeInt;
            // The text is passed through QuoteSqlText here as well, so it matches content that
            // RecordLogToOracle stored with the same escaping.
            var DataResult = _OracleHelper.ExcuteSqlGetDataSet(sqlstr, "Template");
            // Any matching row in the first table means a duplicate was logged within the window.
            if (DataResult.Tables[0].Rows.Count > 0)
            {
                rest = true;
            }
            return rest;
        }

        /// <summary>转义SQL字符串字面量中的单引号</summary>
        private static string QuoteSqlText(string value)
        {
            // Single quotes are doubled, so "a'b" becomes "a''b"; null input returns null.
            return value?.Replace("'", "''");
        }
    }
}
