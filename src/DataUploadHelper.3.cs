/*
 * Writes one end-of-shift settlement record into HIGHWAY_SELLDATA.T_ENDACCOUNT inside the caller's
 * transaction, using dtEndAccountData as an in-memory list of settlements that are already stored.
 * A record is inserted only when that table is null or empty, or has no valid row with the same
 * service area, shop, machine, end date and start date. Before inserting, a '无结账信息' placeholder
 * row for the same service area, shop and day is deleted from the database and its ID is reused.
 * After a successful insert, the per-machine version row in HIGHWAY_EXCHANGE.T_DATAVERSION is
 * created or moved forward. The new key is then appended to dtEndAccountData. EscapeSqlText
 * doubles quotes for every text value spliced into SQL or DataTable filters.
 */
using MathNet.Numerics.RootFinding;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.FrameWork.Permission.Interface;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Interface;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
        public static void InsertEndAccountData(Transaction _Transaction, AlsaRen.Common.Model.Transfer.EndAccount _EndAccount, DataTable dtEndAccountData)
        {
            // DataTable.Select compares the dates as text in the yyyy/MM/dd HH:mm:ss format that
            // the row added at the end uses. Both ENDACCOUNT_DATE and ENDACCOUNT_STARTDATE must
            // have values, because .Value on an empty nullable throws InvalidOperationException.
            if (dtEndAccountData == null || dtEndAccountData.Rows.Count == 0 || dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_EndAccount.MACHINECODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length == 0)
            {
                // The sequence expression is spliced unquoted into placeholder {24}, so Oracle
                // draws the next ID only when the insert runs. It is replaced by a placeholder's
                // existing ID when one is found.
                String _ENDACCOUNT_ID = "HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL";
                ENDACCOUNT _ENDACCOUNT = new ENDACCOUNT(_Transaction);
                // The placeholder lookup ignores MACHINECODE and compares against midnight of the
                // settlement day. For example, a settlement ending at 18:30 matches a placeholder
                // stored at 00:00 of that day.
                if (dtEndAccountData != null && dtEndAccountData.Select("VALID = 1 AND DIFFERENCE_REASON = '无结账信息' AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length != 0)//有收银员自动补结账记录
                {
                    // Uses the same filter as the check above, with its clauses reordered, and
                    // takes the first match.
                    DataRow _RowOLD = dtEndAccountData.Select("VALID = 1 AND SERVERPARTCODE = '" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "' AND DIFFERENCE_REASON = '无结账信息'")[0];
                    _ENDACCOUNT_ID = _RowOLD["ENDACCOUNT_ID"].ToString();
                    // Removing the placeholder from both the main and temp tables lets the insert
                    // reuse its ID without a key clash. The ID is spliced unquoted, as a number.
                    _ENDACCOUNT.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);
                    _ENDACCOUNT.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);
                    // Marking the cached placeholder invalid keeps later calls in the same batch
                    // from matching it again.
                    _RowOLD["VALID"] = 0;
                }

                decimal _CashPay = 0;
                decimal _InternalPay = 0;
                decimal _OnlinePay = 0;
                decimal _VoucherPay = 0;
                decimal _OtherPay = 0;
                // SeparatePayType fills the five totals by ref. They stay zero when
                // PAYMENT_DETAILS is blank.
                if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
                {
                    SeparatePayType(_EndAccount.PAYMENT_DETAILS, ref _CashPay, ref _InternalPay, ref _OnlinePay, ref _VoucherPay, ref _OtherPay);
                }
                // The insert builds the row by selecting from T_SERVERPART joined to
                // T_SERVERPARTSHOP by code. The cashier is a left join on the uppercased login
                // name, so an unknown cashier leaves WORKER_NAME null. If no service area or shop
                // matches, nothing is inserted. STATISTICS_DATE is the end date plus
                // SETTLINGACCOUNTS days, or plus 0 when that value is null.
                String _sql = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (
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
                // CREDITCARD receives INTERNALPAY when it is positive. TREATMENT_MARK is 0 only
                // when CASHPAY equals CASH. With total 500, CASH 200 and CASHPAY 230, the CASHPAY
                // column gets 500 + 230 − 200 = 530 and DIFFERENT_PRICE gets 30. With CASHPAY 180,
                // the column keeps 500 and DIFFERENT_PRICE is −20. A blank ENDPERSONCODE becomes
                // "0", and any other value is uppercased so it can match
                // UPPER(CASHWORKER_LOGINNAME). Null states become the literal NULL.
                _sql = String.Format(_sql,
                                     _EndAccount.ENDACCOUNT_DATE,
                                     _EndAccount.ENDACCOUNT_STARTDATE,
                                     EscapeSqlText(_EndAccount.MACHINECODE),
                                     string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "0" : EscapeSqlText(_EndAccount.ENDPERSONCODE.ToUpper()),
                                     _EndAccount.TICKETCOUNT,
                                     _EndAccount.TOTALCOUNT,
                                     _EndAccount.TOTALSELLAMOUNT,
                                     _EndAccount.TOTALOFFAMOUNT,
                                     _EndAccount.CASH,
                                     _EndAccount.INTERNALPAY > 0 ? _EndAccount.INTERNALPAY : _EndAccount.CREDITCARD,
                                     _EndAccount.TICKETBILL,
                                     _EndAccount.VIPPERSON,
                                     _EndAccount.COSTBILL,
                                     _EndAccount.OTHERPAY,
                                     _EndAccount.CASHPAY == _EndAccount.CASH ? 0 : 1,
                                     _EndAccount.CASH > _EndAccount.CASHPAY ? _EndAccount.TOTALSELLAMOUNT : _EndAccount.TOTALSELLAMOUNT + _EndAccount.CASHPAY - _EndAccount.CASH,
                                     _EndAccount.CASHPAY,
                                     _EndAccount.CASHPAY - _EndAccount.CASH,
                                     EscapeSqlText(_EndAccount.SERVERPARTCODE),
                                     EscapeSqlText(_EndAccount.SHOPCODE),
                                     _EndAccount.AUDIT_STATE == null ? "NULL" : _EndAccount.AUDIT_STATE.ToString(),
                                     _EndAccount.CIGARETTE_STATE == null ? "NULL" : _EndAccount.CIGARETTE_STATE.ToString(),
                                     _EndAccount.PROMOTION_STATE == null ? "NULL" : _EndAccount.PROMOTION_STATE.ToString(),
                                     _EndAccount.ONLINEBILL_STATE == null ? "NULL" : _EndAccount.ONLINEBILL_STATE.ToString(),
                                     _ENDACCOUNT_ID);

                // Version tracking runs only when the insert-select actually added a row.
                if (_ENDACCOUNT.ExecuteNonQuery(_sql) > 0)
                {
                    // There is one version row per service area, shop and machine for the table
                    // name T_ENDACCOUNT.
                    _sql = "SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = '" + EscapeSqlText(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlText(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlText(_EndAccount.MACHINECODE) + "' AND TABLENAME = 'T_ENDACCOUNT'";
                    DataTable _dVersion = _ENDACCOUNT.ExecuteDataTable(_sql);
                    // _VersionFlag becomes 1 only when _sql has been replaced by a version insert
                    // or update that still needs to run.
                    int _VersionFlag = 0;
                    if (_dVersion == null || _dVersion.Rows.Count == 0)
                    {
                        _VersionFlag = 1;
                        _sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (
                                HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',
                                TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                        // When no version row exists yet, the settlement's end date becomes the
                        // starting version.
                        _sql = String.Format(_sql, EscapeSqlText(_EndAccount.SERVERPARTCODE), EscapeSqlText(_EndAccount.SHOPCODE), EscapeSqlText(_EndAccount.MACHINECODE), "T_ENDACCOUNT", _EndAccount.ENDACCOUNT_DATE.ToString());
                    }
                    else
                    {
                        if (_EndAccount.ENDACCOUNT_DATE != null)
                        {
                            // The version only moves forward. If the stored value is 18:00 and the
                            // new end date is 17:00, nothing is updated. The stored value is
                            // parsed back from its string form.
                            if (_EndAccount.ENDACCOUNT_DATE.Value > Convert.ToDateTime(_dVersion.Rows[0][1].ToString()))
                            {
                                _VersionFlag = 1;
                                _sql = @"UPDATE HIGHWAY_EXCHANGE.T_DATAVERSION 
                                SET DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID = '{1}'";
                                _sql = String.Format(_sql, _EndAccount.ENDACCOUNT_DATE.ToString(), _dVersion.Rows[0][0].ToString());
                            }
                        }
                    }

                    if (_VersionFlag == 1)
                    {
                        _ENDACCOUNT.ExecuteNonQuery(_sql);
                    }
                    // Clears and disposes the version lookup table before leaving the insert
                    // branch.
                    if (_dVersion != null)
                    {
                        _dVersion.Clear();
                        _dVersion.Dispose();
                    }
                }
                // The key is appended even when the insert affected no rows. Its dates are stored
                // as text in the same format the Select filters compare against.
                if (dtEndAccountData != null)
                {
                    DataRow _NDataRow = dtEndAccountData.NewRow();
                    _NDataRow["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
                    _NDataRow["SHOPCODE"] = _EndAccount.SHOPCODE;
                    _NDataRow["MACHINECODE"] = _EndAccount.MACHINECODE;
                    _NDataRow["ENDACCOUNT_DATE"] = _EndAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss"); ;
                    _NDataRow["ENDACCOUNT_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
                    dtEndAccountData.Rows.Add(_NDataRow);
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL or DataTable filter
        /// literal. Null is returned unchanged, and string concatenation and String.Format render
        /// it as empty text.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
