/*
 * Takes JSON lists of cashier sales confirmations, writes each one into
 * HIGHWAY_SELLDATA.T_PERSONSELL and keeps a per-machine version row in
 * HIGHWAY_EXCHANGE.T_DATAVERSION, all through the caller's Transaction. UploadPersonSell parses
 * the JSON according to DataType and loads the existing records for the batch's date range once.
 * It then calls the matching InsertPersonSellData overload for each record, passing the same
 * DataTable so each call can skip records already present and append the one it handled. The
 * PostDataVersion overloads read Api_Cloud from app settings and call the SOAP method
 * SetNewDataVersionUpload. PostEndAccountDate reduces end-account records to the latest date per
 * server part, shop and machine before posting them through that path.
 */
using Newtonsoft.Json;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;

namespace AlsaRen.Common
{
    /// <summary>
    /// 数据上传类
    /// </summary>
    public partial class DataUploadHelper
    {
         /// <summary>
        /// 插入确认销售数据
        /// </summary>
        /// <param name="_Transaction">上传人员</param>
        /// <param name="_Personsell">确认销售数据</param>
        /// <param name="dtPersonSellData"></param>
        public static void InsertPersonSellData(Transaction _Transaction, Model.Transfer.Personsell _Personsell, DataTable dtPersonSellData)
        {
            // Skips a record already in the batch table: a row with VALID > 0 that matches server
            // part, shop, machine and both sell dates. The filter builds its dates from
            // ENDDATE.Value and STARTDATE.Value, so when the table has rows both must be non-null,
            // or Nullable throws InvalidOperationException.
            if (dtPersonSellData != null && dtPersonSellData.Rows.Count > 0)
            {
                if (dtPersonSellData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlText(_Personsell.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                EscapeSqlText(_Personsell.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_Personsell.MACHINECODE) + "' AND SELL_ENDDATE = '" +
                _Personsell.ENDDATE.Value + "' AND SELL_STARTDATE = '" + _Personsell.STARTDATE.Value + "'").Length > 0)
                {
                    // Leaves before any database write and before the in-memory row is appended.
                    return;
                }
            }
            // The amounts stay 0 when PAYMENT_DETAILS is blank; otherwise SeparatePayType fills
            // them through the ref parameters.
            decimal MobilePay = 0, MzkPay = 0, YetPay = 0, OtherPay = 0, AbroadPay = 0;
            if (!string.IsNullOrWhiteSpace(_Personsell.PAYMENT_DETAILS))
            {
                SeparatePayType(_Personsell.PAYMENT_DETAILS, ref MobilePay, ref MzkPay, ref YetPay, ref OtherPay, ref AbroadPay);
            }

            // The INSERT ... SELECT adds a row only when T_SERVERPART has SERVERPART_CODE {16} and
            // T_SERVERPARTSHOP has SHOPCODE {17} for that server part, because of the comma join
            // and the WHERE clause. The LEFT JOIN on cashier login {3} still inserts when no
            // cashier matches, leaving CASHIER_NAME null. {3} also fills CASHWORKER_CODE. The
            // dates in {0} and {1} are the DateTime's default text, which TO_DATE parses with the
            // given mask.
            string str_sql = @"INSERT INTO HIGHWAY_SELLDATA.T_PERSONSELL (
                        PERSONSELL_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,PROVINCE_CODE,
					    SELL_ENDDATE,SELL_STARTDATE,SHOPCODE,SHOPNAME,MACHINECODE,CASHWORKER_CODE,
					    CASHIER_NAME,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,CASH,
					    CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,CASHPAY,DIFFERENT_PRICE,
					    DOWNLOAD_DATE,VALID) 
					SELECT 
                        HIGHWAY_SELLDATA.SEQ_PERSONSELL.NEXTVAL,A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),B.SHOPCODE,B.SHOPNAME,
                        '{2}','{3}',C.CASHWORKER_NAME,{4},{5},{6},{7},{8},{9},{10},
						{11},{12},{13},{14},{15},SYSDATE,1 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
	                    HIGHWAY_STORAGE.T_CASHWORKER C 
                    ON 
                        A.SERVERPART_ID = C.SERVERPART_ID AND  C.CASHWORKER_LOGINNAME = '{3}',
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{16}' AND B.SHOPCODE = '{17}'";
            // Column mapping: CREDITCARD takes INTERNALPAY when it is above 0 and otherwise
            // CREDITCARD (INTERNALPAY 50 gives 50; null or 0 gives CREDITCARD). TICKETBILL takes
            // MobilePay, OTHERPAY takes MzkPay + YetPay, and DIFFERENT_PRICE takes CASHPAY − CASH
            // (1200 − 1000 gives 200).
            string insertdataSql = string.Format(str_sql,
                _Personsell.ENDDATE,
                _Personsell.STARTDATE,
                EscapeSqlText(_Personsell.MACHINECODE),
                EscapeSqlText(_Personsell.ENDPERSONCODE),
                _Personsell.TICKETCOUNT,
                _Personsell.TOTALCOUNT,
                _Personsell.TOTALSELLAMOUNT,
                _Personsell.TOTALOFFAMOUNT,
                _Personsell.CASH,//现金柜台收入

                ((_Personsell.INTERNALPAY ?? 0) > 0 ? _Personsell.INTERNALPAY : _Personsell.CREDITCARD),//票据支付合计,实际到账款项中其他付款方式统一放此处

                MobilePay,//移动支付
                _Personsell.VIPPERSON,
                _Personsell.COSTBILL,//员工购物支付
                MzkPay + YetPay, //vip卡支付
                _Personsell.CASHPAY,//其他类型收入
                (_Personsell.CASHPAY - _Personsell.CASH),//多现金
                EscapeSqlText(_Personsell.SERVERPARTCODE),
                EscapeSqlText(_Personsell.SHOPCODE)
                );
            // Built on the caller's transaction, so the insert and the version writes below share
            // it.
            PERSONSELL mypersonsell = new PERSONSELL(_Transaction);
            // A count of 0 means no server part and shop pair matched. The version table is then
            // left alone, but the record is still appended to dtPersonSellData below.
            if (mypersonsell.ExecuteNonQuery(insertdataSql, null) > 0)
            {
                // Finds this machine's version row for table T_PERSONSELL; only the first returned
                // row is used afterwards.
                string strSql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + EscapeSqlText(_Personsell.SERVERPARTCODE) +
                "' and SHOPCODE='" + EscapeSqlText(_Personsell.SHOPCODE) + "' and MACHINECODE='" + EscapeSqlText(_Personsell.MACHINECODE) + "' and TABLENAME='T_PERSONSELL'";
                DataTable dt = mypersonsell.ExecuteDataTable(strSql, null);
                int hasRow = 0;
                // With no version row yet, one is created and its DATAVERSION is set to this
                // record's ENDDATE.
                if (dt == null || dt.Rows.Count == 0)
                {
                    hasRow = 1;
                    strSql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    strSql = string.Format(strSql, EscapeSqlText(_Personsell.SERVERPARTCODE), EscapeSqlText(_Personsell.SHOPCODE), EscapeSqlText(_Personsell.MACHINECODE), "T_PERSONSELL", _Personsell.ENDDATE.ToString());
                }
                else
                {
                    // An existing version only moves forward. If the stored value is 18:00, a
                    // record ending at 22:00 updates it, and one ending at 12:00 writes nothing.
                    if (_Personsell.ENDDATE != null)
                    {
                        // The stored DATAVERSION is read back as text and parsed by
                        // Convert.ToDateTime using the current culture.
                        if (_Personsell.ENDDATE > Convert.ToDateTime(dt.Rows[0][1].ToString()))
                        {
                            hasRow = 1;
                            strSql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'";
                            strSql = string.Format(strSql, _Personsell.ENDDATE.ToString(), dt.Rows[0][0].ToString());
                        }
                    }
                }
                // hasRow marks that strSql now holds a write. Otherwise strSql still holds the
                // SELECT above and is not executed.
                if (hasRow == 1)
                {
                    mypersonsell.ExecuteNonQuery(strSql, null);
                }
                if (dt != null)
                {
                    dt.Clear();
                    dt.Dispose();
                }
            }
            // Records this upload's keys in the shared batch table. It runs whether or not the
            // insert affected rows, so the table returned by GetPersonSellData must have these
            // columns.
            DataRow dr = dtPersonSellData.NewRow();
            dr["SERVERPARTCODE"] = _Personsell.SERVERPARTCODE;
            dr["SHOPCODE"] = _Personsell.SHOPCODE;
            dr["MACHINECODE"] = _Personsell.MACHINECODE;
            dr["SELL_ENDDATE"] = _Personsell.ENDDATE;
            dr["SELL_STARTDATE"] = _Personsell.STARTDATE;

            dtPersonSellData.Rows.Add(dr);
        }

        /// <summary>
        /// 插入确认销售数据
        /// </summary>
        /// <param name="_Transaction">上传人员</param>
        /// <param name="_PersonsellNew">确认销售数据</param>
        /// <param name="dtPersonSellData"></param>
        public static void InsertPersonSellData(Transaction _Transaction, Model.Transfer.PersonsellNew _PersonsellNew, DataTable dtPersonSellData)
        {
            // Same duplicate filter as the Personsell overload, built from the PersonsellNew
            // fields, with the same need for non-null dates.
            if (dtPersonSellData != null && dtPersonSellData.Rows.Count > 0)
            {
                if (dtPersonSellData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlText(_PersonsellNew.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                EscapeSqlText(_PersonsellNew.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_PersonsellNew.MACHINECODE) + "' AND SELL_ENDDATE = '" +
                _PersonsellNew.ENDDATE.Value + "' AND SELL_STARTDATE = '" + _PersonsellNew.STARTDATE.Value + "'").Length > 0)
                {
                    return;
                }
            }
            // OtherPay and AbroadPay are filled by SeparatePayType, but only MobilePay, MzkPay and
            // YetPay feed the insert.
            decimal MobilePay = 0, MzkPay = 0, YetPay = 0, OtherPay = 0, AbroadPay = 0;
            if (!string.IsNullOrWhiteSpace(_PersonsellNew.PAYMENT_DETAILS))
            {
                SeparatePayType(_PersonsellNew.PAYMENT_DETAILS, ref MobilePay, ref MzkPay, ref YetPay, ref OtherPay, ref AbroadPay);

            }

            // Raises MobilePay so that mobile plus card amounts equal MOBILEPAY when MOBILEPAY is
            // larger. With MOBILEPAY 300 and details of 100 mobile, 50 Mzk and 30 Yet, the sum is
            // 180, so MobilePay becomes 300 − 80 = 220. A null MOBILEPAY makes the comparison
            // false and keeps the detail values.
            if (_PersonsellNew.MOBILEPAY > (MobilePay + MzkPay + YetPay))
            {
                MobilePay = _PersonsellNew.MOBILEPAY.Value - (MzkPay + YetPay);
            }

            // Same INSERT ... SELECT as the Personsell overload: it inserts only when the server
            // part and shop codes match, and cashier login {3} joins T_CASHWORKER.
            string str_sql = @"INSERT INTO HIGHWAY_SELLDATA.T_PERSONSELL (
                        PERSONSELL_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,PROVINCE_CODE,
					    SELL_ENDDATE,SELL_STARTDATE,SHOPCODE,SHOPNAME,MACHINECODE,CASHWORKER_CODE,
					    CASHIER_NAME,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,CASH,
					    CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,CASHPAY,DIFFERENT_PRICE,
					    DOWNLOAD_DATE,VALID) 
					SELECT 
                        HIGHWAY_SELLDATA.SEQ_PERSONSELL.NEXTVAL,A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),B.SHOPCODE,B.SHOPNAME,
                        '{2}','{3}',C.CASHWORKER_NAME,{4},{5},{6},{7},{8},{9},{10},
						{11},{12},{13},{14},{15},SYSDATE,1 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
	                    HIGHWAY_STORAGE.T_CASHWORKER C 
                    ON 
                        A.SERVERPART_ID = C.SERVERPART_ID AND C.CASHWORKER_LOGINNAME = '{3}',
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{16}' AND B.SHOPCODE = '{17}'";
            // Field mapping for the newer model: SELLWORKER_CODE is the cashier code, CASHPAY goes
            // to CASH, BANKPAY is the fallback when INTERNALPAY is not positive, MEMBERPAY goes to
            // VIPPERSON, COUPONPAY goes to COSTBILL, and CONTRIBUTION_AMOUNT goes to CASHPAY.
            // DIFFERENT_PRICE is CONTRIBUTION_AMOUNT − CASHPAY.
            string insertdataSql = string.Format(str_sql,
                _PersonsellNew.ENDDATE,
                _PersonsellNew.STARTDATE,
                EscapeSqlText(_PersonsellNew.MACHINECODE),
                EscapeSqlText(_PersonsellNew.SELLWORKER_CODE),
                _PersonsellNew.TICKET_COUNT,
                _PersonsellNew.TOTAL_COUNT,
                _PersonsellNew.TOTAL_AMOUNT,
                _PersonsellNew.TOTAL_OFFAMOUNT,
                _PersonsellNew.CASHPAY,//现金柜台收入

                ((_PersonsellNew.INTERNALPAY ?? 0) > 0 ? _PersonsellNew.INTERNALPAY : _PersonsellNew.BANKPAY),//票据支付合计,实际到账款项中其他付款方式统一放此处

                MobilePay,//移动支付
                _PersonsellNew.MEMBERPAY,
                _PersonsellNew.COUPONPAY,//员工购物支付
                MzkPay + YetPay, //vip卡支付
                _PersonsellNew.CONTRIBUTION_AMOUNT,//其他类型收入
                (_PersonsellNew.CONTRIBUTION_AMOUNT - _PersonsellNew.CASHPAY),//多现金
                EscapeSqlText(_PersonsellNew.SERVERPARTCODE),
                EscapeSqlText(_PersonsellNew.SHOPCODE)
                );
            PERSONSELL mypersonsell = new PERSONSELL(_Transaction);
            // The version row is maintained only when the insert affected rows; otherwise the
            // method goes straight to appending the batch row.
            if (mypersonsell.ExecuteNonQuery(insertdataSql, null) > 0)
            {
                // Same version lookup per server part, shop and machine for T_PERSONSELL.
                string strSql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + EscapeSqlText(_PersonsellNew.SERVERPARTCODE) +
                "' and SHOPCODE='" + EscapeSqlText(_PersonsellNew.SHOPCODE) + "' and MACHINECODE='" + EscapeSqlText(_PersonsellNew.MACHINECODE) + "' and TABLENAME='T_PERSONSELL'";
                DataTable dt = mypersonsell.ExecuteDataTable(strSql, null);
                int hasRow = 0;
                // The first record for a machine creates its version row dated ENDDATE.
                if (dt == null || dt.Rows.Count == 0)
                {
                    hasRow = 1;
                    strSql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    strSql = string.Format(strSql, EscapeSqlText(_PersonsellNew.SERVERPARTCODE), EscapeSqlText(_PersonsellNew.SHOPCODE), EscapeSqlText(_PersonsellNew.MACHINECODE), "T_PERSONSELL", _PersonsellNew.ENDDATE.ToString());
                }
                else
                {
                    if (_PersonsellNew.ENDDATE != null)
                    {
                        // The stored version is advanced only by a later ENDDATE, so records
                        // arriving out of order never move it back.
                        if (_PersonsellNew.ENDDATE > Convert.ToDateTime(dt.Rows[0][1].ToString()))
                        {
                            hasRow = 1;
                            strSql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'";
                            strSql = string.Format(strSql, _PersonsellNew.ENDDATE.ToString(), dt.Rows[0][0].ToString());
                        }
                    }
                }
                // Runs strSql only when it was replaced by an INSERT or UPDATE.
                if (hasRow == 1)
                {
                    mypersonsell.ExecuteNonQuery(strSql, null);
                }
                if (dt != null)
                {
                    dt.Clear();
                    dt.Dispose();
                }
            }
            // Appends the keys whether or not the insert wrote a row, using the same columns as
            // the other overload.
            DataRow dr = dtPersonSellData.NewRow();
            dr["SERVERPARTCODE"] = _PersonsellNew.SERVERPARTCODE;
            dr["SHOPCODE"] = _PersonsellNew.SHOPCODE;
            dr["MACHINECODE"] = _PersonsellNew.MACHINECODE;
            dr["SELL_ENDDATE"] = _PersonsellNew.ENDDATE;
            dr["SELL_STARTDATE"] = _PersonsellNew.STARTDATE;

            dtPersonSellData.Rows.Add(dr);
        }

        /// <summary>
        /// 上传确认销售
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="JsonString"></param>
        /// <param name="DataType">0:收费日结表1：结算日结表</param>
        public static bool UploadPersonSell(Transaction _Transaction, string JsonString, int DataType)
        {
            // result is never set to false, so the method returns true whenever it does not throw.
            bool result = true;
            if (!string.IsNullOrWhiteSpace(JsonString))
            {

                // Any DataType other than 0 or 1, or a blank JsonString, leaves the method without
                // touching the database.
                switch (DataType)
                {
                    case 0:
                        var lstPersonSellOld = JsonHelper.JSONStringToListUTC<Model.Transfer.Personsell>(JsonString);
                        if (lstPersonSellOld != null && lstPersonSellOld.Count > 0)
                        {
                            // Both bounds of the lookup range come from ENDDATE. A null or
                            // MinValue bound is replaced by the current time.
                            DateTime? StartDate = lstPersonSellOld.Min(p => p.ENDDATE);
                            if (StartDate == null || StartDate == DateTime.MinValue)
                            {
                                StartDate = DateTime.Now;
                            }
                            DateTime? EndDate = lstPersonSellOld.Max(p => p.ENDDATE);
                            if (EndDate == null || EndDate == DateTime.MinValue)
                            {
                                EndDate = DateTime.Now;
                            }
                            // The distinct server part codes are turned into one string by
                            // GetServerpartCodeList for the range query.
                            string[] serverpartCodes = lstPersonSellOld.Select(p => p.SERVERPARTCODE).Distinct().ToArray();
                            string server_ids = GetServerpartCodeList(serverpartCodes);
                            // Existing records are queried once per upload. The resulting table is
                            // then shared and grown by every InsertPersonSellData call in the
                            // loop.
                            DataTable dtPersonSellData = GetPersonSellData(_Transaction, server_ids, StartDate.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                            foreach (Model.Transfer.Personsell personsell in lstPersonSellOld)
                            {
                                // Records are handled one by one in list order, so a record's
                                // append is visible to the duplicate check of the records after
                                // it.
                                InsertPersonSellData(_Transaction, personsell, dtPersonSellData);
                            }
                            //上传数据版本
                            PostPersonsellDate(lstPersonSellOld);
                        }

                        break;
                    case 1:
                        // Same flow as case 0 for the newer model, ending with
                        // PostPersonsellNewDate after all inserts.
                        var lstPersonSellNew = JsonHelper.JSONStringToListUTC<Model.Transfer.PersonsellNew>(JsonString);
                        if (lstPersonSellNew != null && lstPersonSellNew.Count > 0)
                        {
                            // Both bounds again come from ENDDATE, with the current time replacing
                            // null or MinValue.
                            DateTime? StartDate = lstPersonSellNew.Min(p => p.ENDDATE);
                            if (StartDate == null || StartDate == DateTime.MinValue)
                            {
                                StartDate = DateTime.Now;
                            }
                            DateTime? EndDate = lstPersonSellNew.Max(p => p.ENDDATE);
                            if (EndDate == null || EndDate == DateTime.MinValue)
                            {
                                EndDate = DateTime.Now;
                            }
                            string[] serverpartCodes = lstPersonSellNew.Select(p => p.SERVERPARTCODE).Distinct().ToArray();
                            string server_ids = GetServerpartCodeList(serverpartCodes);
                            // The range is formatted as yyyy/MM/dd HH:mm:ss text before it is
                            // passed to GetPersonSellData.
                            DataTable dtPersonSellData = GetPersonSellData(_Transaction, server_ids, StartDate.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                            foreach (Model.Transfer.PersonsellNew personsell in lstPersonSellNew)
                            {
                                InsertPersonSellData(_Transaction, personsell, dtPersonSellData);
                            }
                            //上传数据版本
                            PostPersonsellNewDate(lstPersonSellNew);
                        }
                        break;
                }

            }
            return result;

        }

        /// <summary>
        /// 上传数据版本
        /// </summary>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="FieldName"></param>
        /// <param name="DataVersion"></param>
        /// <returns></returns>
        private static string PostDataVersion(string ServerpartCode, string ShopCode, string MachineCode, string FieldName, string DataVersion)
        {
            // A missing or empty Api_Cloud setting returns a JSON-shaped error with error -1
            // instead of calling the service.
            string Api_Cloud = ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(Api_Cloud))
            {
                return "{\"error\": -1 ,\"msg\": \"更新云端数据版本失败，未配置云端API地址！\"}";
            }

            // Each Hashtable key is sent as a named parameter of SetNewDataVersionUpload.
            Hashtable ht = new Hashtable();
            ht.Add("ServerpartCode", ServerpartCode);
            ht.Add("ShopCode", ShopCode);
            ht.Add("MachineCode", MachineCode);
            ht.Add("FieldName", FieldName);
            ht.Add("DataVersion", DataVersion);
            // The service reply is returned unchanged to the caller.
            return HZQR.Common.Common.SoapWSHelper.QuerySoapWebServiceString(Api_Cloud.ToString(), "SetNewDataVersionUpload", ht);
        }

        /// <summary>
        /// 上传数据版本
        /// </summary>
        /// <param name="DataList"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private static string PostDataVersion(string DataList, string FieldName)
        {
            // Same configuration guard as the per-machine overload.
            string Api_Cloud = ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(Api_Cloud))
            {
                return "{\"error\": -1 ,\"msg\": \"更新云端数据版本失败，未配置云端API地址！\"}";
            }

            // Sends the whole packed list in one call, with FieldName naming which version is
            // being updated.
            Hashtable ht = new Hashtable();
            ht.Add("DataList", DataList);
            ht.Add("FieldName", FieldName);
            string strReturn = HZQR.Common.Common.SoapWSHelper.QuerySoapWebServiceString(Api_Cloud.ToString(), "SetNewDataVersionUpload", ht);

            // Logs the reply followed by the field name and the list, so each cloud response can
            // be matched to the data that was sent.
            AlsaRen.Common.DataUploadHelper.WriteLogLine(strReturn + "|" + FieldName + DataList);

            return strReturn;
        }

        /// <summary>
        /// 写日志到本地文件
        /// </summary>
        /// <param name="exceptionMessage"></param>
        public static void WriteLogLine(String exceptionMessage)
        {
            // The log folder is fixed to D:\logs before any file is written.
            string errorFile = string.Empty;
            try
            {
                errorFile = @"D:\logs";

                if (string.IsNullOrEmpty(errorFile))
                {
                    errorFile = @"c:\temp";
                }
            }
            catch (System.Exception)
            {
                errorFile = @"c:\temp";
            }

            // Any failure while creating the folder or writing the file is swallowed, so logging
            // never raises an exception to the caller.
            try
            {
                if (!Directory.Exists(errorFile))
                {
                    Directory.CreateDirectory(errorFile);
                }

                // Logs roll over hourly: a call made during hour 14 appends to a file whose name
                // ends in _14.log.
                string errorFilePath = errorFile + "\\" + "程序日志_" + System.DateTime.Now.ToString("yyyy_MM_dd_HH") + ".log";

                StringBuilder LogString = new StringBuilder();
                LogString.AppendLine(exceptionMessage);

                // Opens the file in append mode with Encoding.Unicode (UTF-16); each entry is
                // prefixed with the current time.
                StreamWriter stream = new StreamWriter(errorFilePath, true, Encoding.Unicode);
                stream.Write(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:sss") + " " + LogString.ToString());
                stream.Flush();
                stream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 上传营业日期数据到云端数据更新表（T_NEWDATAVERSIONUPLOAD）
        /// </summary>
        /// <param name="JsonString"></param>
        /// <returns></returns>
        public static string PostEndAccountDate(string JsonString)
        {
            // Starts empty, so an input with no records posts an empty DataList.
            string dataList = "";

            var endAccountGroup = JsonHelper.JSONStringToListUTC<Model.Transfer.EndAccount>(JsonString);

            // Collapses records to one entry per server part, shop and machine, keeping the
            // greatest ENDACCOUNT_DATE in each group.
            var endDataList = (from t in endAccountGroup
                               group t by new
                               {
                                   t.SERVERPARTCODE,
                                   t.SHOPCODE,
                                   t.MACHINECODE
                               } into grp
                               select new
                               {
                                   grp.Key.SERVERPARTCODE,
                                   grp.Key.SHOPCODE,
                                   grp.Key.MACHINECODE,
                                   ENDDATE = grp.Max(t => t.ENDACCOUNT_DATE)
                               }).ToList();

            foreach (var item in endDataList)
            {
                // Each group becomes "server part,shop,machine,date" followed by '|'; two groups
                // give "a,b,c,d1|e,f,g,d2|".
                dataList += item.SERVERPARTCODE + "," + item.SHOPCODE + "," + item.MACHINECODE + "," + item.ENDDATE.ToString() + "|";
            }

            // Removes the trailing separator, so the posted list has '|' only between entries.
            dataList = dataList.Trim('|');

            // Sent under field name ENDACCOUNT_VERSION through the list overload, which also logs
            // the reply.
            return PostDataVersion(dataList, "ENDACCOUNT_VERSION");
        }
    }
}
