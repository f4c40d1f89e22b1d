/*
 * Imports JSON uploads of sales, cashier abnormality, abnormality detail and abnormality analysis
 * records into Oracle tables under the HIGHWAY_EXCHANGE schema. Each upload turns the JSON into a
 * list, takes the earliest and latest record time, loads the keys already stored in that range,
 * and inserts only the records not found there. Abnormality and detail records go to
 * per-service-area tables whose names end in the service area code; CheckTableSuffix validates
 * each code, and any missing table is created before the lookup query runs. Helpers also post a
 * data version to the cloud SOAP service named by the Api_Cloud setting and append lines to hourly
 * log files.
 */
using AlsaRen.Common.Model.Transfer;
using HZQR.Common.Common;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using HZQR.Common;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        #region 销售数据转储
        #region 导入销售数据
        /// <summary>
        /// 导入销售数据
        /// </summary>
        /// <param name="ConnString"></param>
        /// <param name="JsonString"></param>
        /// <returns>TransferResultMsg</returns>
        public static bool UploadTransferSale(string ConnString, string JsonString)
        {
            // Nothing below sets this to false, so the method returns true unless a call throws.
            bool isSuccess = true;
            // One helper serves both the existing-data query and every per-record insert below.
            OracleHelper _OracleHelper = new OracleHelper(ConnString);
            // Empty or whitespace JSON skips all work, and the method returns true.
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                // A null or empty list also skips all work.
                List<TransferSale> Data = JsonHelper.JSONStringToListUTC<TransferSale>(JsonString);
                if (Data != null && Data.Count > 0)
                {
                    //查询对应数据是否存在
                    DateTime? DataStartDate = Data.Min(p => p.ENDDATE);
                    // Min over nullable dates ignores nulls and gives null only when every ENDDATE
                    // is null; that case, like DateTime.MinValue, falls back to the current time.
                    // For example, ENDDATEs of 08:00 and 20:00 on one day give a range from 08:00
                    // to 20:00.
                    if (DataStartDate == null || DataStartDate == DateTime.MinValue)
                    {
                        DataStartDate = DateTime.Now;
                    }

                    // The upper bound follows the same rule, using the latest ENDDATE.
                    DateTime? DataEndDate = Data.Max(p => p.ENDDATE);
                    if (DataEndDate == null || DataEndDate == DateTime.MinValue)
                    {
                        DataEndDate = DateTime.Now;
                    }

                    // Distinct passes each service area code once to the list builder, whatever
                    // the number of records that carry it.
                    string _ServerPartList = GetServerpartCodeList(Data.Select(p => p.SERVERPARTCODE).Distinct().ToArray());

                    // Loads rows already stored for these service areas in the date range so that
                    // records already present can be skipped.
                    DataTable dt = GetTransferSaleData(_OracleHelper, _ServerPartList, DataStartDate.Value.ToString("yyyy/MM/dd HH:mm:ss"), DataEndDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));

                    foreach (TransferSale d in Data)
                    {
                        // When the query returned no rows, there is nothing to compare, and the
                        // record goes straight to insert.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // A record counts as already stored when a row matches all six values:
                            // service area, shop, machine, the first data field, end date and
                            // start date. Dates are compared in their default string form.
                            if (dt.Select("SERVERPARTCODE = '" + d.SERVERPARTCODE + "'"
                                + " AND SHOPCODE = '" + d.SHOPCODE + "'"
                                + " AND MACHINECODE = '" + d.MACHINECODE + "'"
                                + " AND TRANSFER_FIRSTDATAS = '" + d.TRANSFER_FIRSTDATAS + "'"
                                + " AND ENDDATE = '" + d.ENDDATE.Value.ToString() + "'"
                                + " AND STARTDATE = '" + d.STARTDATE.Value.ToString() + "'").Length > 0)
                            {
                                // Records already stored are skipped, with no update to their
                                // other data fields.
                                continue;
                            }
                        }

                        // Every text value passes through EscapeSqlText, so embedded single quotes
                        // are doubled. TRANSFER_ID goes in unquoted, as a number. Both dates are
                        // written in their default string form into TO_DATE with the YYYY/MM/DD
                        // HH24:MI:SS mask.
                        string updateSql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_TRANSFER_SALE (
			                        TRANSFER_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,
			                        TRANSFER_FIRSTDATAS,TRANSFER_SECONDDATAS,TRANSFER_THIRDDATAS,TRANSFER_FORTHDATAS,
			                        TRANSFER_FIFTHDATAS,TRANSFER_SIXTHDATAS,TRANSFER_SEVENTHDATAS,TRANSFER_EIGHTHDATAS,
			                        TRANSFER_NINTHTDATAS,TRANSFER_TENTHDATAS,TRANSFER_ELEVENTHDATAS,TRANSFER_TWELFTHDATAS,
			                        TRANSFER_THIRTEENTHDATAS,TRANSFER_FOURTEENTHDATAS,TRANSFER_FIFTEENTHDATAS)
					            VALUES ({0},TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS'),
                                    '{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',
						            '{13}','{14}','{15}','{16}','{17}','{18}','{19}','{20}')"
                            , d.TRANSFER_ID, d.STARTDATE, d.ENDDATE, EscapeSqlText(d.SERVERPARTCODE), EscapeSqlText(d.SHOPCODE), EscapeSqlText(d.MACHINECODE),
                            EscapeSqlText(d.TRANSFER_FIRSTDATAS), EscapeSqlText(d.TRANSFER_SECONDDATAS), EscapeSqlText(d.TRANSFER_THIRDDATAS), EscapeSqlText(d.TRANSFER_FORTHDATAS), EscapeSqlText(d.TRANSFER_FIFTHDATAS),
                            EscapeSqlText(d.TRANSFER_SIXTHDATAS), EscapeSqlText(d.TRANSFER_SEVENTHDATAS), EscapeSqlText(d.TRANSFER_EIGHTHDATAS), EscapeSqlText(d.TRANSFER_NINTHTDATAS),
                            EscapeSqlText(d.TRANSFER_TENTHDATAS), EscapeSqlText(d.TRANSFER_ELEVENTHDATAS), EscapeSqlText(d.TRANSFER_TWELFTHDATAS), EscapeSqlText(d.TRANSFER_THIRTEENTHDATAS), EscapeSqlText(d.TRANSFER_FOURTEENTHDATAS), EscapeSqlText(d.TRANSFER_FIFTEENTHDATAS));

                        // Runs one INSERT for each new record rather than one batch.
                        _OracleHelper.ExcuteSql(updateSql);
                        // Adding the inserted record's key columns to the lookup table lets a
                        // later identical record in the same upload match the check above and be
                        // skipped. For example, two identical records give one insert: the first
                        // is added here, and the second finds it.
                        DataRow dr = dt.NewRow();
                        dr["SERVERPARTCODE"] = d.SERVERPARTCODE;
                        dr["SHOPCODE"] = d.SHOPCODE;
                        dr["MACHINECODE"] = d.MACHINECODE;
                        dr["ENDDATE"] = d.ENDDATE;
                        dr["STARTDATE"] = d.STARTDATE;
                        dr["TRANSFER_FIRSTDATAS"] = d.TRANSFER_FIRSTDATAS;
                        dt.Rows.Add(dr);
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(object value)
        {
            // Null becomes an empty string. Any other value is converted with ToString and has
            // each single quote doubled, so a'b becomes a''b and stays inside one SQL string
            // literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 校验服务区编码可作为分表名称后缀
        /// </summary>
        /// <param name="value"></param>
        private static void CheckTableSuffix(string value)
        {
            // The trimmed code may hold only letters, digits, '_', '$' and '#'. Any other
            // character, such as a space inside "33 01", throws ArgumentException before the code
            // is joined into a table name. char.IsLetterOrDigit also accepts non-Latin letters,
            // and an empty code passes because All on an empty sequence is true.
            if (!value.Trim().All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#'))
            {
                throw new ArgumentException("服务区编码包含无效字符：" + value);
            }
        }
        #endregion
        #endregion

        #region 收费员异常上传
        #region 导入异常类型数据
        /// <summary>
        /// Returns the ID and code of abnormality rows already stored in each listed service area's
        /// table, within the time span of that area's uploaded records. Tables missing for any area
        /// are created first, so the combined query can reference every area.
        /// </summary>
        public static DataTable GetAbnormality(OracleHelper _OracleHelper, List<AlsaRen.Common.Model.Transfer.Abnormality> _DataAbnormality, string[] _ServerPartList)
        {
            string _Sql = "";
            string _security = "";
            List<string> VarNewServerpart = new List<string>();
            // Reads the names of existing abnormality tables in the schema once; each area is
            // checked against this list in the loop. In LIKE, '_' matches any single character,
            // but the exact-name Select below decides whether a table exists.
            DataTable dt = _OracleHelper.ExcuteSqlGetDataSet(@"SELECT A.TABLE_NAME FROM SYS.ALL_ALL_TABLES A 
                WHERE A.OWNER = 'HIGHWAY_EXCHANGE' AND A.TABLE_NAME LIKE 'T_ABNORMALITY_%'", "Template").Tables[0];
            #region 验证获取信息的正确性
            foreach (string _ServerPartTemp in _ServerPartList)
            {
                string _Where = "";
                _security = _security + (string.IsNullOrWhiteSpace(_security) ? "'" : ",'") + _ServerPartTemp.Trim() + "'";
                // Validation must come before the code is joined into the table-name filter and
                // the FROM clause.
                CheckTableSuffix(_ServerPartTemp);
                //若表不存在，将服务区编号信息保存
                if (dt.Select("TABLE_NAME = 'T_ABNORMALITY_" + _ServerPartTemp.Trim() + "'").Length == 0)
                {
                    // New areas are still added to the union query below, so their tables must be
                    // created before that query runs.
                    VarNewServerpart.Add(_ServerPartTemp.Trim());
                }

                // Only the records of this area set its range. If none match the trimmed code, for
                // example when the stored code has surrounding spaces, Min over an empty nullable
                // sequence gives null and the current time is used.
                DateTime? DataStartDate = _DataAbnormality.FindAll(p => p.SERVERPART_CODE == _ServerPartTemp.Trim()).Min(p => p.ABNORMALITY_TIME);
                if (DataStartDate == null || DataStartDate == DateTime.MinValue)
                {
                    DataStartDate = DateTime.Now;
                }

                // The upper bound for this area uses the latest ABNORMALITY_TIME by the same rule.
                DateTime? DataEndDate = _DataAbnormality.FindAll(p => p.SERVERPART_CODE == _ServerPartTemp.Trim()).Max(p => p.ABNORMALITY_TIME);
                if (DataEndDate == null || DataEndDate == DateTime.MinValue)
                {
                    DataEndDate = DateTime.Now;
                }
                // BETWEEN includes both bounds, so rows stamped exactly at the first or last
                // upload time are found.
                _Where = "WHERE ABNORMALITY_TIME BETWEEN TO_DATE('" + DataStartDate.Value.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND TO_DATE('" + DataEndDate.Value.ToString() + "', 'YYYY/MM/DD HH24:MI:SS')";
                // The first area's SELECT gets no prefix and later ones are joined with UNION ALL.
                // For example, areas A and B give "SELECT … FROM …T_ABNORMALITY_A WHERE … UNION
                // ALL SELECT … FROM …T_ABNORMALITY_B WHERE …".
                _Sql = _Sql + (string.IsNullOrWhiteSpace(_Sql) ? "" : " UNION ALL ")
                    + "SELECT ABNORMALITY_ID,ABNORMALITY_CODE FROM HIGHWAY_EXCHANGE.T_ABNORMALITY_" + _ServerPartTemp.Trim() + " " + _Where;
            }
            //若服务区表集合不为0，创建数据表
            if (VarNewServerpart.Count > 0)
            {
                // These are the column names passed to CreateTableHelper as key fields for the new
                // per-area tables.
                List<string> KeyFields = new List<string>() { "SERVERPART_CODE", "BUSINESSTYPE", "SHOPCODE", "MACHINECODE", "ABNORMALITY_TIME", "ABNORMALITY_TYPE" };
                AlsaRen.Common.CreateTableHelper.CreateTable(_OracleHelper, "HIGHWAY_EXCHANGE", "T_ABNORMALITY", "ABNORMALITY", VarNewServerpart, KeyFields);
            }
            #endregion
            // Runs the combined query only after any missing tables exist.
            return _OracleHelper.ExcuteSqlGetDataSet(_Sql, "Template").Tables[0];
        }
        #endregion
        #region 新增异常类型数据
        /// <summary>
        /// Returns a JSON-style status string with error 1 on success and -1 on failure, or an
        /// empty string when the JSON is blank.
        /// </summary>
        public static string UploadAbnormality(string ConnString, string JsonString)
        {
            string _result = "";

            OracleHelper _OracleHelper = new OracleHelper(ConnString);
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                List<AlsaRen.Common.Model.Transfer.Abnormality> DataAbnormality = JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.Abnormality>(JsonString);
                // The distinct codes decide which per-area tables are looked up and, where
                // missing, created.
                string[] DataServerPartList = DataAbnormality.Select(p => p.SERVERPART_CODE).Distinct().ToArray();
                // This call must come before the loop: it supplies the existing keys, and it
                // creates the tables that the insert below writes to.
                DataTable dt = GetAbnormality(_OracleHelper, DataAbnormality, DataServerPartList);
                List<Model.Transfer.Abnormality> DataAdd = new List<Model.Transfer.Abnormality>();
                List<Model.Transfer.Abnormality> DataUpdate = new List<Model.Transfer.Abnormality>();
                Dictionary<string, List<Model.Transfer.Abnormality>> DicDataAdd = new Dictionary<string, List<Model.Transfer.Abnormality>>();
                Dictionary<string, List<Model.Transfer.Abnormality>> DicDataUpdate = new Dictionary<string, List<Model.Transfer.Abnormality>>();
                foreach (Model.Transfer.Abnormality model in DataAbnormality)
                {
                    // When nothing is stored yet, each record is new.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // A record counts as stored when a row has the same ID and code, compared
                        // as quoted text.
                        DataRow[] dr = dt.Select(string.Format(@" ABNORMALITY_ID = '{0}' AND ",
                        model.ABNORMALITY_ID) + @" ABNORMALITY_CODE = '" + model.ABNORMALITY_CODE + "' ");

                        if (dr != null && dr.Length > 0)
                        {
                            // Matches are grouped by service area code as well as listed flat. The
                            // loop keeps this grouping for both outcomes.
                            if (DicDataUpdate.ContainsKey(model.SERVERPART_CODE))
                            {
                                DicDataUpdate[model.SERVERPART_CODE].Add(model);
                            }
                            else
                            {
                                DicDataUpdate.Add(model.SERVERPART_CODE, new List<Model.Transfer.Abnormality>() { model });
                            }
                            // Records already stored are gathered here, and the code below uses
                            // them only in the count check.
                            DataUpdate.Add(model);
                        }
                        else
                        {
                            if (DicDataAdd.ContainsKey(model.SERVERPART_CODE))
                            {
                                DicDataAdd[model.SERVERPART_CODE].Add(model);
                            }
                            else
                            {
                                DicDataAdd.Add(model.SERVERPART_CODE, new List<Model.Transfer.Abnormality>() { model });
                            }
                            // New records are grouped by service area code, the form
                            // InsertSubTableData receives.
                            DataAdd.Add(model);
                        }
                    }
                    else
                    {
                        if (DicDataAdd.ContainsKey(model.SERVERPART_CODE))
                        {
                            DicDataAdd[model.SERVERPART_CODE].Add(model);
                        }
                        else
                        {
                            DicDataAdd.Add(model.SERVERPART_CODE, new List<Model.Transfer.Abnormality>() { model });
                        }
                        DataAdd.Add(model);
                    }
                }

                // Each loop pass adds the record to exactly one of the two lists, so the counts
                // add up to the input size whenever the loop completes.
                if (DataAdd.Count + DataUpdate.Count == DataAbnormality.Count)
                {
                    if (DataAdd.Count > 0)
                    {
                        // Inserts only when there is at least one new record, passing the per-area
                        // groups with the base table name.
                        OperationDataHelper<AlsaRen.Common.Model.Transfer.Abnormality>.InsertSubTableData(_OracleHelper, DicDataAdd, "HIGHWAY_EXCHANGE.T_ABNORMALITY", false, "", "");
                    }
                    // Reports success even when every record was already stored and nothing was
                    // inserted.
                    _result = "{\"error\": 1 ,\"msg\": \"添加成功！\",\"rows\":[]}";
                }
                else
                {
                    _result = "{\"error\": -1 ,\"msg\": \"添加失败：数据分割失败！\",\"rows\":[]}";
                }
            }
            return _result;
        }
        #endregion
        #endregion

        #region 异常明细数据转储接口
        #region 导入异常明细数据
        /// <summary>
        /// Works the same way as GetAbnormality, but for detail tables, which are ranged by
        /// OPERATEDATE and return ABNORMALITYDETIL_ID and ABNORMALITYDETIL_CODE.
        /// </summary>
        public static DataTable GetAbnormalityDetail(OracleHelper _OracleHelper, List<AlsaRen.Common.Model.Transfer.AbnormalityDetail> _DataAbnormalityDetail, string[] _ServerPartList)
        {
            string _Sql = "";
            string _security = "";
            List<string> VarNewServerpart = new List<string>();
            DataTable dt = _OracleHelper.ExcuteSqlGetDataSet(@"SELECT A.TABLE_NAME FROM SYS.ALL_ALL_TABLES A 
                WHERE A.OWNER = 'HIGHWAY_EXCHANGE' AND A.TABLE_NAME LIKE 'T_ABNORMALITYDETAIL_%'", "Template").Tables[0];
            #region 验证获取信息的正确性
            foreach (string _ServerPartTemp in _ServerPartList)
            {
                string _Where = "";
                _security = _security + (string.IsNullOrWhiteSpace(_security) ? "'" : ",'") + _ServerPartTemp.Trim() + "'";
                CheckTableSuffix(_ServerPartTemp);
                //若表不存在，将服务区编号信息保存
                if (dt.Select(@"TABLE_NAME = 'T_ABNORMALITYDETAIL_" + _ServerPartTemp.Trim() + "'").Length == 0)
                {
                    VarNewServerpart.Add(_ServerPartTemp.Trim());
                }

                // This area's lower bound is the earliest OPERATEDATE among its records, with the
                // current time when there is none.
                DateTime? DataStartDate = _DataAbnormalityDetail.FindAll(p => p.SERVERPART_CODE == _ServerPartTemp.Trim()).Min(p => p.OPERATEDATE);
                if (DataStartDate == null || DataStartDate == DateTime.MinValue)
                {
                    DataStartDate = DateTime.Now;
                }

                DateTime? DataEndDate = _DataAbnormalityDetail.FindAll(p => p.SERVERPART_CODE == _ServerPartTemp.Trim()).Max(p => p.OPERATEDATE);
                if (DataEndDate == null || DataEndDate == DateTime.MinValue)
                {
                    DataEndDate = DateTime.Now;
                }
                _Where = "WHERE OPERATEDATE BETWEEN TO_DATE('" + DataStartDate.Value.ToString() + "','YYYY/MM/DD HH24:MI:SS') AND TO_DATE('" + DataEndDate.Value.ToString() + "', 'YYYY/MM/DD HH24:MI:SS')";
                // Each area adds one SELECT to the UNION ALL chain over its own detail table.
                _Sql = _Sql + (string.IsNullOrWhiteSpace(_Sql) ? "" : " UNION ALL ")
                    + @"SELECT ABNORMALITYDETIL_ID,ABNORMALITYDETIL_CODE 
                    FROM HIGHWAY_EXCHANGE.T_ABNORMALITYDETAIL_" + _ServerPartTemp.Trim() + " " + _Where;
            }
            //若服务区表集合不为0，创建数据表
            if (VarNewServerpart.Count > 0)
            {
                // The key fields for new detail tables add ABNORMALITY_CODE and ABNORMALITY_STATE,
                // and key on OPERATEDATE rather than ABNORMALITY_TIME.
                List<string> KeyFields = new List<string>() { "SERVERPART_CODE", "BUSINESSTYPE", "SHOPCODE", "MACHINECODE", "ABNORMALITY_CODE", "OPERATEDATE", "ABNORMALITY_STATE" };
                AlsaRen.Common.CreateTableHelper.CreateTable(_OracleHelper, "HIGHWAY_EXCHANGE", "T_ABNORMALITYDETAIL", "ABNORMALITYDETAIL", VarNewServerpart, KeyFields);
            }
            #endregion
            return _OracleHelper.ExcuteSqlGetDataSet(_Sql, "Template").Tables[0];
        }
        #endregion
        #region 新增异常明细数据
        /// <summary>
        /// Follows the same add-or-skip flow as UploadAbnormality, for detail records, and returns
        /// the same status strings.
        /// </summary>
        public static string UploadAbnormalityDetail(string ConnString, string JsonString)
        {
            OracleHelper _OracleHelper = new OracleHelper(ConnString);
            string _result = "";
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                List<AlsaRen.Common.Model.Transfer.AbnormalityDetail> _DataAbnormalityDetail = JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.AbnormalityDetail>(JsonString);
                string[] DataServerPartList = _DataAbnormalityDetail.Select(p => p.SERVERPART_CODE).Distinct().ToArray();
                // Must run first, because it both yields existing keys and creates any missing
                // detail tables.
                DataTable dt = GetAbnormalityDetail(_OracleHelper, _DataAbnormalityDetail, DataServerPartList);
                List<AlsaRen.Common.Model.Transfer.AbnormalityDetail> DataAdd = new List<Model.Transfer.AbnormalityDetail>();
                List<AlsaRen.Common.Model.Transfer.AbnormalityDetail> DataUpdate = new List<Model.Transfer.AbnormalityDetail>();
                Dictionary<string, List<AlsaRen.Common.Model.Transfer.AbnormalityDetail>> DicDataAdd = new Dictionary<string, List<Model.Transfer.AbnormalityDetail>>();
                Dictionary<string, List<AlsaRen.Common.Model.Transfer.AbnormalityDetail>> DicDataUpdate = new Dictionary<string, List<Model.Transfer.AbnormalityDetail>>();
                foreach (AlsaRen.Common.Model.Transfer.AbnormalityDetail model in _DataAbnormalityDetail)
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // A detail record counts as stored when a row has the same detail ID and
                        // code.
                        DataRow[] dr = dt.Select(string.Format(@" ABNORMALITYDETIL_ID = '{0}' AND ",
                        model.ABNORMALITYDETIL_ID) + @" ABNORMALITYDETIL_CODE = '" + model.ABNORMALITYDETIL_CODE + "' ");

                        if (dr != null && dr.Length > 0)
                        {
                            if (DicDataUpdate.ContainsKey(model.SERVERPART_CODE))
                            {
                                DicDataUpdate[model.SERVERPART_CODE].Add(model);
                            }
                            else
                            {
                                DicDataUpdate.Add(model.SERVERPART_CODE, new List<Model.Transfer.AbnormalityDetail>() { model });
                            }
                            DataUpdate.Add(model);
                        }
                        else
                        {
                            if (DicDataAdd.ContainsKey(model.SERVERPART_CODE))
                            {
                                DicDataAdd[model.SERVERPART_CODE].Add(model);
                            }
                            else
                            {
                                DicDataAdd.Add(model.SERVERPART_CODE, new List<Model.Transfer.AbnormalityDetail>() { model });
                            }
                            DataAdd.Add(model);
                        }
                    }
                    else
                    {
                        if (DicDataAdd.ContainsKey(model.SERVERPART_CODE))
                        {
                            DicDataAdd[model.SERVERPART_CODE].Add(model);
                        }
                        else
                        {
                            DicDataAdd.Add(model.SERVERPART_CODE, new List<Model.Transfer.AbnormalityDetail>() { model });
                        }
                        DataAdd.Add(model);
                    }
                }

                // The loop puts each record in exactly one list, so the sum matches the input
                // count once the loop completes.
                if (DataAdd.Count + DataUpdate.Count == _DataAbnormalityDetail.Count)
                {
                    if (DataAdd.Count > 0)
                    {
                        // New detail records go in grouped by service area code under the base
                        // detail table name.
                        OperationDataHelper<AlsaRen.Common.Model.Transfer.AbnormalityDetail>.InsertSubTableData(_OracleHelper, DicDataAdd, "HIGHWAY_EXCHANGE.T_ABNORMALITYDETAIL", false, "", "");
                    }
                    _result = "{\"error\": 1 ,\"msg\": \"添加成功！\",\"rows\":[]}";
                }
                else
                {
                    _result = "{\"error\": -1 ,\"msg\": \"添加失败：数据分割失败！\",\"rows\":[]}";
                }
            }
            return _result;
        }
        #endregion
        #endregion

        #region 异常分析数据转储接口
        #region 导入异常分析数据
        /// <summary>
        /// Queries one shared analysis table rather than per-area tables. ServerepartCode is placed
        /// as-is inside IN ( ), so it must already be a ready SQL list. A blank LastTime or EndTime
        /// leaves that bound off the filter on ENDACCOUNT_END.
        /// </summary>
        public static DataTable GetAbnormalityAnalysis(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, string EndTime)
        {
            string _Sql = "";
            string _Where = "";
            _Where = _Where + "WHERE SERVERPART_CODE IN (" + ServerepartCode + ")";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                _Where = _Where + @" AND ENDACCOUNT_END >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                _Where = _Where + @" AND ENDACCOUNT_END <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Only ID and code are selected, since they are all the upload's match needs.
            _Sql = string.Format(@"SELECT ABNOEMALITYANALYSIS_ID,ABNOEMALITYANALYSIS_CODE 
                FROM HIGHWAY_EXCHANGE.T_ABNOEMALITYANALYSIS {0}", _Where);
            return _OracleHelper.ExcuteSqlGetDataSet(_Sql, "Template").Tables[0];
        }
        #endregion
        #region 新增异常分析数据
        /// <summary>
        /// Add-or-skip import for analysis records into a single table, with the same status
        /// strings as the other uploads.
        /// </summary>
        public static string UploadAbnormalityAnalysis(string ConnString, string JsonString)
        {
            OracleHelper _OracleHelper = new OracleHelper(ConnString);
            string _result = "";
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                // For an empty list, Min and Max below give null, so both bounds become the
                // current time.
                List<AlsaRen.Common.Model.Transfer.AbnormalityAnalysis> Data = JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.AbnormalityAnalysis>(JsonString);
                //查询对应数据是否存在
                DateTime? DataStartDate = Data.Min(p => p.OPERATEDATE);
                if (DataStartDate == null || DataStartDate == DateTime.MinValue)
                {
                    DataStartDate = DateTime.Now;
                }
                DateTime? DataEndDate = Data.Max(p => p.OPERATEDATE);
                if (DataEndDate == null || DataEndDate == DateTime.MinValue)
                {
                    DataEndDate = DateTime.Now;
                }
                // The distinct codes go through the list builder that also feeds the sales lookup.
                string _ServerPartList = GetServerpartCodeList(Data.Select(p => p.SERVERPART_CODE).Distinct().ToArray());

                // The range comes from OPERATEDATE, while the query filters on ENDACCOUNT_END. The
                // bounds are passed in their default string form, not the explicit pattern used
                // for sales.
                DataTable dt = GetAbnormalityAnalysis(_OracleHelper, _ServerPartList, DataStartDate.ToString(), DataEndDate.ToString());
                List<AlsaRen.Common.Model.Transfer.AbnormalityAnalysis> DataAdd = new List<Model.Transfer.AbnormalityAnalysis>();
                List<AlsaRen.Common.Model.Transfer.AbnormalityAnalysis> DataUpdate = new List<Model.Transfer.AbnormalityAnalysis>();
                foreach (AlsaRen.Common.Model.Transfer.AbnormalityAnalysis model in Data)
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // A record counts as stored when a row has the same analysis ID and code.
                        DataRow[] dr = dt.Select(string.Format(@" ABNOEMALITYANALYSIS_ID = '{0}' AND ",
                        model.ABNOEMALITYANALYSIS_ID) + @" ABNOEMALITYANALYSIS_CODE = '" + model.ABNOEMALITYANALYSIS_CODE + "' ");

                        if (dr != null && dr.Length > 0)
                        {
                            DataUpdate.Add(model);
                        }
                        else
                        {
                            DataAdd.Add(model);
                        }
                    }
                    else
                    {
                        DataAdd.Add(model);
                    }
                }

                // The loop puts each record in exactly one list, so this check holds once it
                // completes.
                if (DataAdd.Count + DataUpdate.Count == Data.Count)
                {
                    if (DataAdd.Count > 0)
                    {
                        // New analysis records go in as one flat list, not grouped by service
                        // area.
                        OperationDataHelper<AlsaRen.Common.Model.Transfer.AbnormalityAnalysis>.InsertTableData(_OracleHelper, DataAdd, "HIGHWAY_EXCHANGE.T_ABNOEMALITYANALYSIS", false, "", "");
                    }
                    _result = "{\"error\": 1 ,\"msg\": \"添加成功！\",\"rows\":[]}";
                }
                else
                {
                    _result = "{\"error\": -1 ,\"msg\": \"添加失败：数据分割失败！\",\"rows\":[]}";
                }
            }
            return _result;
        }
        #endregion
        #endregion
        #region 更新云端数据版本
        /// <summary>
        /// 更新云端数据版本
        /// </summary>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="FieldName"></param>
        /// <param name="DataVersion"></param>
        /// <returns></returns>
        private static string PostDataVersion(string ServerpartCode, string ShopCode, string MachineCode, string FieldName, string DataVersion)
        {
            // The Api_Cloud app setting holds the service address. When it is missing or empty, an
            // error status is returned without any call.
            string result = System.Configuration.ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(result))
            {
                return "{\"error\": -1 ,\"msg\": \"更新云端数据版本失败，未配置云端API地址！\"}";
            }

            // The hashtable keys are the parameter names sent to the SetNewDataVersionUpload
            // operation.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("ServerpartCode", ServerpartCode);
            hashtable.Add("ShopCode", ShopCode);
            hashtable.Add("MachineCode", MachineCode);
            hashtable.Add("FieldName", FieldName);
            hashtable.Add("DataVersion", DataVersion);

            //访问WebSrvice平台
            string retdata = HZQR.Common.Common.SoapWSHelper.QuerySoapWebServiceString(result.ToString(), "SetNewDataVersionUpload", hashtable);
            // Returns the service's reply text unchanged.
            return retdata;
        }
        /// <summary>
        /// 更新云端数据版本
        /// </summary>
        /// <param name="DataList"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private static string PostDataVersion(string DataList, string FieldName)
        {
            // Batch form: the same address check as above, but one DataList string stands in for
            // the per-machine fields.
            string result = System.Configuration.ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(result))
            {
                return "{\"error\": -1 ,\"msg\": \"更新云端数据版本失败，未配置云端API地址！\"}";
            }

            Hashtable hashtable = new Hashtable();
            hashtable.Add("DataList", DataList);
            hashtable.Add("FieldName", FieldName);

            //访问WebSrvice平台
            string retdata = HZQR.Common.Common.SoapWSHelper.QuerySoapWebServiceString(result.ToString(), "SetNewDataVersionUpload", hashtable);
            // Logs the reply, then the field name directly followed by the data list, with no
            // separator between those two.
            WriteLogLine(retdata + "|" + FieldName + DataList);
            return retdata;
        }
        #endregion

        #region 异常上报日志记录
        /// <summary>
        /// 异常上报日志记录
        /// </summary>
        /// <param name="exceptionMessage"></param>
        public static void WriteLogLine(string exceptionMessage)
        {
            // Writes one timestamped line to an hourly log file and never lets a logging failure
            // reach the caller.
            string LogPath = string.Empty;
            try
            {
                // Log files go under D:\logs, with c:\temp as the fallback directory.
                LogPath = @"D:\logs";
            }
            catch (Exception)
            {
                LogPath = @"c:\temp";
            }

            if (string.IsNullOrEmpty(LogPath))
            {
                LogPath = @"c:\temp";
            }

            // Any failure in creating the directory or writing the file is caught and ignored.
            try
            {
                // Creates the log directory on first use.
                if (!System.IO.Directory.Exists(LogPath))
                {
                    System.IO.Directory.CreateDirectory(LogPath);
                }
                // One file per hour: a call at 14:30 writes to the file whose name ends in _14 for
                // that day.
                string FilePath = LogPath + "\\程序日志_" + DateTime.Now.ToString("yyyy_MM_dd_HH") + ".log";
                StringBuilder str = new StringBuilder();
                str.AppendLine(exceptionMessage);
                // Opens in append mode with UTF-16 encoding, so entries in one hour build up in
                // the same file.
                StreamWriter sw = new StreamWriter(FilePath, true, Encoding.Unicode);
                // Each entry is the timestamp, a space and the message, and AppendLine ends it
                // with a newline.
                sw.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + str.ToString());
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
