/*
 * Loads end-account records into Oracle tables: InsertEndAccountData writes one record to
 * HIGHWAY_SELLDATA.T_ENDACCOUNT, and InsertEndAccountDataDaily writes one to T_ENDACCOUNT_DAILY.
 * Both share a caller-owned DataTable that serves as an in-memory list of keys already loaded.
 * Each call first searches that table to skip duplicates and then appends the keys it just
 * handled, so the same table must be passed across calls. SQL is built with string.Format from
 * values passed through EscapeSqlText and runs through the caller's Transaction. After a non-daily
 * insert, a background task on its own transaction runs ReplenishEndaccountID and RecordShopCount.
 */
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using System;
using System.Configuration;
using System.Data;
using System.Threading.Tasks;
using AlsaRen.Common.Model.Transfer;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// 传入最新的结账数据
        /// </summary>
        public static void InsertEndAccountData(Transaction _Transaction, EndAccountNew _EndAccountNew, DataTable dtEndAccountData)
        {

            // Skips the record when the cache already holds a valid row with the same service-area
            // code, shop, machine, end time and start time. Dates are compared as yyyy/MM/dd
            // HH:mm:ss text, the same format used when the row is appended at the end of this
            // method. ENDDATE and STARTDATE must have values, or .Value throws.
            if (dtEndAccountData != null && dtEndAccountData.Rows.Count > 0 && dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccountNew.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_EndAccountNew.MACHINECODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccountNew.ENDDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccountNew.STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length > 0)
            {
                return;
            }

            // The default ID is the Oracle sequence expression itself, spliced unquoted into the
            // INSERT so the database assigns the next value. It is replaced below only when a
            // placeholder record is reused.
            string _ENDACCOUNT_ID = "HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL";
            ENDACCOUNT _sellEndAccount = new ENDACCOUNT(_Transaction);

            // Looks for a placeholder row whose DIFFERENCE_REASON is '无结账信息', for the same service
            // area and shop, whose ENDACCOUNT_DATE is midnight of this end date. Machine code and
            // start date are not compared here.
            if (dtEndAccountData.Select("VALID = 1 AND DIFFERENCE_REASON = '无结账信息' AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccountNew.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccountNew.ENDDATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length > 0)
            {
                DataRow deleteRow = dtEndAccountData.Select("VALID = 1 AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccountNew.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccountNew.ENDDATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "' AND DIFFERENCE_REASON = '无结账信息'")[0];
                // The placeholder's ID is taken over, so the new record keeps the same
                // ENDACCOUNT_ID.
                _ENDACCOUNT_ID = deleteRow["ENDACCOUNT_ID"].ToString();

                // Both the main and the temp table rows with that ID are removed before the INSERT
                // reuses it, so the new row does not collide with them.
                _sellEndAccount.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);
                _sellEndAccount.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);

                // Marking the cached row invalid stops later calls from matching and deleting it
                // again.
                deleteRow["VALID"] = 0;
            }

            // SeparatePayType fills these amounts by reference from the payment detail text. They
            // stay 0 when PAYMENT_DETAILS is blank.
            decimal bankAmount = 0, internalAmount = 0, groupBuyAmount = 0, chequeAmount = 0, wechatAmount = 0;
            if (!string.IsNullOrWhiteSpace(_EndAccountNew.PAYMENT_DETAILS))
                SeparatePayType(_EndAccountNew.PAYMENT_DETAILS, ref bankAmount, ref internalAmount, ref groupBuyAmount, ref chequeAmount, ref wechatAmount);
            //判断传入的手机支付是否有错误数据
            decimal? mobilePay = _EndAccountNew.MOBILEPAY;
            decimal netAmount = bankAmount + internalAmount + groupBuyAmount;
            // When the reported mobile payment exceeds the detail sum, the bank amount absorbs the
            // difference. Example: MOBILEPAY 100 with bank 30, internal 20 and group-buy 10 gives
            // net 60, so bank becomes 100 - (20 + 10) = 70. A null MOBILEPAY compares false and
            // leaves the amounts unchanged.
            if (mobilePay > netAmount)
            {
                mobilePay = _EndAccountNew.MOBILEPAY;
                bankAmount = (mobilePay ?? 0) - (internalAmount + groupBuyAmount);
            }

            // INSERT ... SELECT takes the service-area and shop names from HIGHWAY_STORAGE. If no
            // T_SERVERPART/T_SERVERPARTSHOP pair matches codes {18} and {19}, no row is inserted
            // and ExecuteNonQuery returns 0. The cashier left join on login name {3} only supplies
            // WORKER_NAME, which is null when nothing matches. STATISTICS_DATE is the end date
            // plus SETTLINGACCOUNTS days, or plus 0 when that value is null.
            string sql = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (
                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,SHOPCODE,SHOPNAME,
						MACHINECODE,ENDPERSONCODE,WORKER_NAME,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,TREATMENT_MARK,
						DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE,
                        AUDIT_STATE,CIGARETTE_STATE,PROMOTION_STATE,ONLINEBILL_STATE) 
					SELECT 
                        {24},A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS') + NVL(B.SETTLINGACCOUNTS,0),
						TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),B.SHOPCODE,B.SHOPNAME,
                        '{2}','{3}',C.CASHWORKER_NAME,{4},{5},{6},{7},{8},{9},{10},
						{11},{12},{13},{14},SYSDATE,1,{15},{16},{17},{20},{21},{22},{23} 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
	                    HIGHWAY_STORAGE.T_CASHWORKER C 
                    ON 
                        A.SERVERPART_ID = C.SERVERPART_ID AND 
                        UPPER(C.CASHWORKER_LOGINNAME) = '{3}',
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{18}' AND B.SHOPCODE = '{19}'";

            // Indexes match the placeholders above. {24} holds either the sequence expression or a
            // reused ID.
            object[] obj = new object[25];
            // Dates are formatted by their default ToString inside string.Format, so the TO_DATE
            // mask relies on that text form.
            obj[0] = _EndAccountNew.ENDDATE;
            obj[1] = _EndAccountNew.STARTDATE;
            obj[2] = EscapeSqlText(_EndAccountNew.MACHINECODE);
            // The code is upper-cased so it can be compared with UPPER(CASHWORKER_LOGINNAME). A
            // blank code becomes "0".
            obj[3] = string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "0" : EscapeSqlText(_EndAccountNew.ENDPERSON_CODE.ToUpper());
            obj[4] = _EndAccountNew.TICKET_COUNT;
            obj[5] = _EndAccountNew.TOTAL_COUNT;
            obj[6] = _EndAccountNew.TOTAL_AMOUNT;
            obj[7] = _EndAccountNew.TOTAL_OFFAMOUNT;
            obj[8] = _EndAccountNew.CASHPAY;
            // The CREDITCARD column takes INTERNALPAY when it is positive, otherwise BANKPAY.
            obj[9] = (_EndAccountNew.INTERNALPAY > 0) ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY;
            // TICKETBILL gets the bank amount, which may have been raised by the mobile-pay
            // adjustment above. OTHERPAY gets internal plus group-buy.
            obj[10] = bankAmount;
            obj[11] = _EndAccountNew.MEMBERPAY;
            obj[12] = _EndAccountNew.COUPONPAY;
            obj[13] = internalAmount + groupBuyAmount;
            // TREATMENT_MARK is 0 only when the till's cash equals CONTRIBUTION_AMOUNT.
            obj[14] = ((_EndAccountNew.CASHPAY == _EndAccountNew.CONTRIBUTION_AMOUNT) ? 0 : 1);
            // Example: TOTAL_AMOUNT 500, CASHPAY 200 and CONTRIBUTION_AMOUNT 250 give a CASHPAY
            // column of 500 + 250 - 200 = 550, CASHPAY_DOWNLORD 250 and DIFFERENT_PRICE 50. When
            // CASHPAY is above the contribution, the column is just 500.
            obj[15] = (_EndAccountNew.CASHPAY > _EndAccountNew.CONTRIBUTION_AMOUNT) ? _EndAccountNew.TOTAL_AMOUNT : (_EndAccountNew.TOTAL_AMOUNT + _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY);
            obj[16] = _EndAccountNew.CONTRIBUTION_AMOUNT;
            obj[17] = (_EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY);
            obj[18] = EscapeSqlText(_EndAccountNew.SERVERPARTCODE);
            obj[19] = EscapeSqlText(_EndAccountNew.SHOPCODE);
            // Null states become the SQL literal NULL. Other values are written unquoted, so they
            // must be numeric text.
            obj[20] = (_EndAccountNew.AUDIT_STATE == null) ? "NULL" : _EndAccountNew.AUDIT_STATE.ToString();
            obj[21] = (_EndAccountNew.CIGARETTE_STATE == null) ? "NULL" : _EndAccountNew.CIGARETTE_STATE.ToString();
            obj[22] = (_EndAccountNew.PROMOTION_STATE == null) ? "NULL" : _EndAccountNew.PROMOTION_STATE.ToString();
            obj[23] = (_EndAccountNew.ONLINEBILL_STATE == null) ? "NULL" : _EndAccountNew.ONLINEBILL_STATE.ToString();
            obj[24] = _ENDACCOUNT_ID;
            string sqlEndAccount = string.Format(sql, obj);

            // The data version is touched only when the INSERT actually created a row.
            if (_sellEndAccount.ExecuteNonQuery(sqlEndAccount) > 0)
            {
                // Looks up the version row for this service area, shop, machine and table name
                // T_ENDACCOUNT. Only the first returned row is used below.
                string vSql_DataVersion = "SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = '" + EscapeSqlText(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccountNew.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_EndAccountNew.MACHINECODE) + "' AND TABLENAME = 'T_ENDACCOUNT'";
                DataTable dtDataVersion = _sellEndAccount.ExecuteDataTable(vSql_DataVersion);
                int _DataVersion_OperateFlag = 0;
                // When there is no version row yet, one is inserted and dated with this record's
                // end date.
                if (dtDataVersion == null || dtDataVersion.Rows.Count <= 0)
                {
                    _DataVersion_OperateFlag = 1;
                    //数据版本表中并没有数据集的版本信息，那么就插入一条 
                    string sql_DataVersionInsert = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',
                                TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    vSql_DataVersion = string.Format(sql_DataVersionInsert, EscapeSqlText(_EndAccountNew.SERVERPARTCODE), EscapeSqlText(_EndAccountNew.SHOPCODE), EscapeSqlText(_EndAccountNew.MACHINECODE), "T_ENDACCOUNT", _EndAccountNew.ENDDATE.ToString());
                }
                else if (_EndAccountNew.ENDDATE != null && _EndAccountNew.ENDDATE > Convert.ToDateTime(dtDataVersion.Rows[0][1].ToString()))
                {
                    _DataVersion_OperateFlag = 1;
                    //数据版本表中已经包含该版本，并且结账数据中版本大于当前已知版本，则对版本表信息进行更新
                    string vUpdateSql_DataVersion = @"UPDATE HIGHWAY_EXCHANGE.T_DATAVERSION 
                                SET DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{1}'";
                    vSql_DataVersion = string.Format(vUpdateSql_DataVersion, _EndAccountNew.ENDDATE.ToString(), dtDataVersion.Rows[0][0].ToString());
                }
                // vSql_DataVersion still holds the SELECT text when neither branch ran. The flag
                // ensures it is executed only after being replaced.
                if (_DataVersion_OperateFlag == 1)
                    _sellEndAccount.ExecuteNonQuery(vSql_DataVersion);
                if (dtDataVersion != null)
                {
                    dtDataVersion.Clear();
                    dtDataVersion.Dispose();
                }
            }

            // The keys are cached even when the INSERT affected no rows, so the same record is not
            // retried with this table. Dates use the same text format as the check at the top.
            DataRow newRow = dtEndAccountData.NewRow();
            newRow["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
            newRow["SHOPCODE"] = _EndAccountNew.SHOPCODE;
            newRow["MACHINECODE"] = _EndAccountNew.MACHINECODE;
            newRow["ENDACCOUNT_DATE"] = _EndAccountNew.ENDDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
            newRow["ENDACCOUNT_STARTDATE"] = _EndAccountNew.STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
            dtEndAccountData.Rows.Add(newRow);

            // Runs without being awaited, on a new Transaction separate from the caller's, so it
            // does not wait for the caller's commit. Errors are only logged.
            Task.Factory.StartNew(delegate ()
            {
                var tran = new Transaction();
                try
                {
                    // The start date is passed as yyyyMMddHHmmss digits because
                    // ReplenishEndaccountID compares it unquoted with CHECK_STARTDATE.
                    ReplenishEndaccountID(tran, _EndAccountNew.SERVERPARTCODE, _EndAccountNew.SHOPCODE, _EndAccountNew.STARTDATE.Value.ToString("yyyyMMddHHmmss"), _ENDACCOUNT_ID);

                    RecordShopCount(tran, _EndAccountNew.SERVERPARTCODE, _EndAccountNew.ENDDATE.Value.ToString("yyyy/MM/dd"));
                    // Commit runs only when both steps succeed; an exception skips it.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    LogUtil.WriteLog(ex);
                }
                finally
                {
                    // Dispose and Release run on both success and failure.
                    tran.Dispose();
                    tran.Release();
                }
            });
        }

        /// <summary>
        /// 如果碰见补录收费站的情况，需要把补录的异常审核记录与补录的结账记录关联起来
        /// </summary>
        public static void ReplenishEndaccountID(Transaction transaction,string serverpartCode, string shopCode, string startDate, string endaccountID)
        {
            // Selects audit rows not yet linked to any record for this service area, shop and
            // start time. startDate is spliced unquoted, so it must be digits.
            var dt = new ABNORMALAUDIT(transaction).FillCollection("WHERE ENDACCOUNT_ID IS NULL AND SERVERPARTCODE = '" + EscapeSqlText(serverpartCode) +
                "' AND SHOPCODE = '" + EscapeSqlText(shopCode) + "' AND CHECK_STARTDATE = " + startDate);
            foreach (var item in dt)
            {
                // Each matching row is parsed and updated one by one in the given transaction,
                // with 0 passed as the parse default.
                item.ENDACCOUNT_ID = TypeParseExtenions.TryParseToInt(endaccountID, 0);
                item.Update();
            }
        }

        /// <summary>
        /// 统计每个收费站采集的店铺数量
        /// </summary>
        public static void RecordShopCount(Transaction transaction, string serverpartCode,string Statistics_Date)
        {
            // Searches T_SERVERPART by code. Nothing is posted when no service area matches.
            var server = new SERVERPART(transaction);
            server.AddSearchParameter(SERVERPART._.SERVERPART_CODE, serverpartCode);
            if (server.Search())
            {
                // The base address comes from the CommercialApi app setting. The relative path is
                // passed both on its own and appended to that address.
                string domainUrl = ConfigurationManager.AppSettings["CommercialApi"];
                string url = string.Format("/BaseInfo/RecordShopCount?Serverpart_ID={0}&Statistics_Date={1}", server.KeyID, Statistics_Date);
                string contentType = "application/json;charset=UTF-8";
                // The parameters travel only in the query string, and the response is not used.
                var result = HttpUtil.HttpUrlPost(url, domainUrl + url, contentType, 0);
            }
        }


        /// <summary>
        /// 日结数据入库
        /// </summary>
        public static void InsertEndAccountDataDaily(Transaction _Transaction, EndAccount _EndAccount, DataTable dtEndAccountData)
        {
            // Same duplicate check as InsertEndAccountData, but dates are compared in their
            // default ToString form. That form must match how the dates are stored in the cached
            // rows appended below.
            if (dtEndAccountData != null && dtEndAccountData.Rows.Count > 0 && dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_EndAccount.MACHINECODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.ToString() + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString() + "'").Length > 0)
            {
                return;
            }

            decimal bankAmount = 0, internalAmount = 0, groupBuyAmount = 0, chequeAmount = 0, wechatAmount = 0;
            if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
                SeparatePayType(_EndAccount.PAYMENT_DETAILS,ref bankAmount, ref internalAmount, ref groupBuyAmount, ref chequeAmount, ref wechatAmount);

            // Same INSERT ... SELECT shape as InsertEndAccountData, but into the daily table,
            // always with a fresh sequence value and without the state columns.
            string sql = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
                        ENDACCOUNT_ID,SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
						PROVINCE_CODE,ENDACCOUNT_DATE,STATISTICS_DATE,ENDACCOUNT_STARTDATE,SHOPCODE,SHOPNAME,
						MACHINECODE,ENDPERSONCODE,WORKER_NAME,TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,
						TOTALOFFAMOUNT,CASH,CREDITCARD,TICKETBILL,VIPPERSON,COSTBILL,OTHERPAY,TREATMENT_MARK,
						DOWNLOAD_DATE,VALID,CASHPAY,CASHPAY_DOWNLORD,DIFFERENT_PRICE) 
					SELECT 
                        HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL,A.SERVERPART_ID,A.SERVERPART_CODE,
						A.SERVERPART_NAME,A.PROVINCE_CODE,TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),
						TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS') + NVL(B.SETTLINGACCOUNTS,0),
						TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),B.SHOPCODE,B.SHOPNAME,
                        '{2}','{3}',C.CASHWORKER_NAME,{4},{5},{6},{7},{8},{9},{10},
						{11},{12},{13},{14},SYSDATE,1,{15},{16},{17} 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
	                    HIGHWAY_STORAGE.T_CASHWORKER C 
                    ON 
                        A.SERVERPART_ID = C.SERVERPART_ID AND 
                        UPPER(C.CASHWORKER_LOGINNAME) = '{3}',
	                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SERVERPART_CODE = '{18}' AND B.SHOPCODE = '{19}'";

            object[] obj = new object[20];
            obj[0] = _EndAccount.ENDACCOUNT_DATE;
            obj[1] = _EndAccount.ENDACCOUNT_STARTDATE;
            obj[2] = EscapeSqlText(_EndAccount.MACHINECODE);
            obj[3] = string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "0" : EscapeSqlText(_EndAccount.ENDPERSONCODE.ToUpper());
            obj[4] = _EndAccount.TICKETCOUNT;
            obj[5] = _EndAccount.TOTALCOUNT;
            obj[6] = _EndAccount.TOTALSELLAMOUNT;
            obj[7] = _EndAccount.TOTALOFFAMOUNT;
            obj[8] = _EndAccount.CASH;
            // CREDITCARD takes INTERNALPAY when it is positive, otherwise the till's CREDITCARD.
            obj[9] = ((_EndAccount.INTERNALPAY > 0) ? _EndAccount.INTERNALPAY : _EndAccount.CREDITCARD);
            obj[10] = _EndAccount.TICKETBILL;
            obj[11] = _EndAccount.VIPPERSON;
            obj[12] = _EndAccount.COSTBILL;
            obj[13] = _EndAccount.OTHERPAY;
            // Here CASHPAY plays the role that CONTRIBUTION_AMOUNT has in InsertEndAccountData.
            // Example: TOTALSELLAMOUNT 500, CASH 200 and CASHPAY 250 give TREATMENT_MARK 1, a
            // CASHPAY column of 550 and DIFFERENT_PRICE 50.
            obj[14] = ((_EndAccount.CASHPAY == _EndAccount.CASH) ? 0 : 1);
            obj[15] = ((_EndAccount.CASH > _EndAccount.CASHPAY) ? _EndAccount.TOTALSELLAMOUNT : (_EndAccount.TOTALSELLAMOUNT + _EndAccount.CASHPAY - _EndAccount.CASH));
            obj[16] = _EndAccount.CASHPAY;
            obj[17] = (_EndAccount.CASHPAY - _EndAccount.CASH);
            obj[18] = EscapeSqlText(_EndAccount.SERVERPARTCODE);
            obj[19] = EscapeSqlText(_EndAccount.SHOPCODE);
            string sqlEndAccount = string.Format(sql, obj);

            ENDACCOUNT _sellEndAccount = new ENDACCOUNT(_Transaction);
            // The affected row count is not checked. No data-version update or background task
            // follows for daily records.
            _sellEndAccount.ExecuteNonQuery(sqlEndAccount);

            // The cached keys keep the raw date values so the check at the top can match them on
            // the next call.
            DataRow newRow = dtEndAccountData.NewRow();
            newRow["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
            newRow["SHOPCODE"] = _EndAccount.SHOPCODE;
            newRow["MACHINECODE"] = _EndAccount.MACHINECODE;
            newRow["ENDACCOUNT_DATE"] = _EndAccount.ENDACCOUNT_DATE;
            newRow["ENDACCOUNT_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
            dtEndAccountData.Rows.Add(newRow);
        }
    }
}
