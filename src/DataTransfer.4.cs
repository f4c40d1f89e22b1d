/*
 * Records one cash register's end-account (shift close) in the database inside the caller's
 * transaction. A caller-held DataTable of known end-account rows is used to skip a close that was
 * already stored and to find a placeholder row whose ID should be reused. The row itself is
 * written by an INSERT…SELECT that pulls service-area, shop and cashier details from the storage
 * schema, and then the machine's data version for T_ENDACCOUNT is created or moved forward. The
 * processed keys are added to the DataTable, and follow-up work runs in a background task on its
 * own transaction.
 */
using System;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.Running.Enums;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Running.Business;
using HZQR.Common;
using AlsaRen.Common.Model.Transfer;
using System.Data;
using System.Threading.Tasks;

namespace AlsaRen.Common
{
    /// <summary>
    /// 数据传送
    /// </summary>
    public partial class DataTransfer
    {
        #region 插入收银机结账数据

        /// <summary>
        /// The caller owns _Transaction and commits it; every statement here except the background
        /// task runs through it. ENDACCOUNT_DATE and ENDACCOUNT_STARTDATE must have values, because
        /// .Value is read on both.
        /// </summary>
        public static void InsertEndAccountData(Transaction _Transaction, EndAccount _EndAccount,DataTable dtEndAccountData)
        {
            #region 0.检查数据

            // Skips the whole call if a row with VALID above zero matches service area, shop,
            // machine and both dates to the second. The dates are compared as "yyyy/MM/dd
            // HH:mm:ss" text, the same format written into new rows below.
            if (dtEndAccountData != null && dtEndAccountData.Rows.Count > 0)
            {
                if (dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlLiteral(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlLiteral(_EndAccount.MACHINECODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length > 0)
                {
                    return;
                }
            }

            #endregion


            #region 比较客户传过来的日期结账记录
            // This is raw SQL, not a number, so by default Oracle draws a new ID from the sequence
            // when it is placed into the INSERT as {24}.
            string _ENDACCOUNT_ID = "HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL";

            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT endAccountBusiness = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);

            // Looks for a placeholder row with reason '无结账信息' for the same service area and shop,
            // stamped at midnight of the close's day. For example, a close at 18:30 matches the
            // row for 00:00:00 of that day. The machine code is not part of this match.
            if (dtEndAccountData.Select("VALID = 1 AND DIFFERENCE_REASON = '无结账信息' AND SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlLiteral(_EndAccount.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length > 0)
            {
                // Takes the first placeholder found. Its ID is reused, so the new close replaces
                // it and keeps the same key.
                DataRow dr = dtEndAccountData.Select("VALID = 1 AND SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlLiteral(_EndAccount.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" + _EndAccount.ENDACCOUNT_DATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "' AND DIFFERENCE_REASON = '无结账信息'")[0];

                _ENDACCOUNT_ID = dr["ENDACCOUNT_ID"].ToString();

                // Both the main table and the temp table rows with that ID are deleted before the
                // insert, so that reusing the ID does not clash with the old record.
                endAccountBusiness.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);

                endAccountBusiness.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP WHERE ENDACCOUNT_ID = " + _ENDACCOUNT_ID);

                // Marking the local row invalid keeps later calls in the same batch from matching
                // this placeholder again.
                dr["VALID"] = 0;
            }

            #endregion


            #region 1.1.将结账对象插入结账表体
            decimal Alipay = default(decimal);
            decimal WeChat = default(decimal);
            decimal Unionpay = default(decimal);
            decimal CenterPay = default(decimal);
            decimal filling = default(decimal);

            // SeparatePayType fills the five amounts by ref only when payment details are present;
            // otherwise they stay zero.
            if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
            {
                SeparatePayType(_EndAccount.PAYMENT_DETAILS, ref Alipay, ref WeChat, ref Unionpay, ref CenterPay, ref filling);
            }

            // The SELECT yields one row only when T_SERVERPART and T_SERVERPARTSHOP both match the
            // given codes; otherwise nothing is inserted. The cashier join is a LEFT JOIN, so an
            // unknown login only leaves WORKER_NAME null. STATISTICS_DATE is the close date plus
            // the shop's SETTLINGACCOUNTS days (0 when null).
            string insertEndaccountSql = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (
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

            // Placeholders: {0} and {1} are the dates, written with DateTime's default text and
            // read back by TO_DATE with the given mask. {3} is the upper-cased operator code, or
            // "0" when blank. {9} uses INTERNALPAY when it is positive, else CREDITCARD. {14} is
            // "0" only when CASHPAY equals CASH. {15} adds any cash surplus to the sales total:
            // with sales 1000, CASH 300 and CASHPAY 350 it gives 1050 and {17} gives 50; with
            // CASHPAY 280 it gives 1000 and {17} gives -20. {20}-{23} become SQL NULL when unset.
            insertEndaccountSql = string.Format(insertEndaccountSql,
                                                        _EndAccount.ENDACCOUNT_DATE,//0
                                                        _EndAccount.ENDACCOUNT_STARTDATE,//1
                                                        EscapeSqlLiteral(_EndAccount.MACHINECODE),//2
                                                        string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "0" : EscapeSqlLiteral(_EndAccount.ENDPERSONCODE.ToUpper()),//3
                                                        _EndAccount.TICKETCOUNT,//4
                                                        _EndAccount.TOTALCOUNT,//5
                                                        _EndAccount.TOTALSELLAMOUNT,//6
                                                        _EndAccount.TOTALOFFAMOUNT,//7
                                                        _EndAccount.CASH,//8
                                                        _EndAccount.INTERNALPAY > 0 ? _EndAccount.INTERNALPAY : _EndAccount.CREDITCARD,//9
                                                        _EndAccount.TICKETBILL,//10
                                                        _EndAccount.VIPPERSON,//11
                                                        _EndAccount.COSTBILL,//12
                                                        _EndAccount.OTHERPAY,//13
                                                        _EndAccount.CASHPAY == _EndAccount.CASH ? "0" : "1",//14
                                                        _EndAccount.CASH > _EndAccount.CASHPAY ?
                                                            _EndAccount.TOTALSELLAMOUNT :
                                                            _EndAccount.TOTALSELLAMOUNT + _EndAccount.CASHPAY - _EndAccount.CASH,//15
                                                        _EndAccount.CASHPAY,//16
                                                        _EndAccount.CASHPAY - _EndAccount.CASH,//17
                                                        EscapeSqlLiteral(_EndAccount.SERVERPARTCODE),//18
                                                        EscapeSqlLiteral(_EndAccount.SHOPCODE),//19
                                                        !_EndAccount.AUDIT_STATE.HasValue ? "NULL" : _EndAccount.AUDIT_STATE.ToString(),
                                                        !_EndAccount.CIGARETTE_STATE.HasValue ? "NULL" : _EndAccount.CIGARETTE_STATE.ToString(),
                                                        !_EndAccount.PROMOTION_STATE.HasValue ? "NULL" : _EndAccount.PROMOTION_STATE.ToString(),
                                                        !_EndAccount.ONLINEBILL_STATE.HasValue ? "NULL" : _EndAccount.ONLINEBILL_STATE.ToString(),
                                                         _ENDACCOUNT_ID
                                                        );

            // The data version is handled only when a row was actually inserted, which means the
            // service area and shop codes matched.
            if (endAccountBusiness.ExecuteNonQuery(insertEndaccountSql) > 0)
            {
                // The version is tracked per service area, shop and machine for the table name
                // T_ENDACCOUNT; only the first returned row is used.
                string dataVersionSql = "SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlLiteral(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlLiteral(_EndAccount.MACHINECODE) + "' AND TABLENAME = 'T_ENDACCOUNT'";

                DataTable dtVersion = endAccountBusiness.ExecuteDataTable(dataVersionSql);

                int _Type = 0;
                // With no version row yet, one is inserted holding this close date. dataVersionSql
                // is reused to hold whichever statement is chosen.
                if (dtVersion == null || dtVersion.Rows.Count == 0)
                {
                    _Type = 1;
                    string insertVersionSql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (
                                HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',
                                TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";

                    dataVersionSql = string.Format(insertVersionSql,EscapeSqlLiteral(_EndAccount.SERVERPARTCODE),
                        EscapeSqlLiteral(_EndAccount.SHOPCODE),
                        EscapeSqlLiteral(_EndAccount.MACHINECODE), "T_ENDACCOUNT",
                        _EndAccount.ENDACCOUNT_DATE.ToString());
                }
                else
                {
                    // An existing version is only moved forward. A close dated at or before the
                    // stored version leaves _Type at 0, so no statement runs.
                    if (_EndAccount.ENDACCOUNT_DATE > Convert.ToDateTime(dtVersion.Rows[0][1].ToString()))
                    {
                        _Type = 1;
                        string updateVersionSql = @"UPDATE HIGHWAY_EXCHANGE.T_DATAVERSION 
                                SET DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID = '{1}'";

                        dataVersionSql = string.Format(updateVersionSql, _EndAccount.ENDACCOUNT_DATE.ToString(),
                            dtVersion.Rows[0][0].ToString());
                    }
                }

                // _Type is 1 only when an insert or update statement was built above.
                if (_Type == 1)
                {
                    endAccountBusiness.ExecuteNonQuery(dataVersionSql);
                }

                if (dtVersion != null)
                {
                    dtVersion.Clear();
                    dtVersion.Dispose();
                }
            }

            #endregion

            #region 1.2.记录已处理的结账信息

            // Adds the processed keys to the caller's table, with the dates in the same text
            // format the filters above compare against. VALID is not set here.
            DataRow drENDACCOUNT = dtEndAccountData.NewRow();
            drENDACCOUNT["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
            drENDACCOUNT["SHOPCODE"] = _EndAccount.SHOPCODE;
            drENDACCOUNT["MACHINECODE"] = _EndAccount.MACHINECODE;
            drENDACCOUNT["ENDACCOUNT_DATE"] = _EndAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
            drENDACCOUNT["ENDACCOUNT_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
            dtEndAccountData.Rows.Add(drENDACCOUNT);// 添加记录到本地记录表

            #endregion

            #region 异步更新有日结-缺结账的表头
            // Fire-and-forget: the method returns without waiting for this task, and any failure
            // is only logged, never passed back to the caller.
            Task.Factory.StartNew(() =>
            {
                // A separate Transaction is used so this work commits on its own rather than in
                // the caller's _Transaction.
                SuperMap.RealEstate.ServiceModel.Transaction transaction = new Transaction();
                try
                {
                    // The start date is passed as "yyyyMMddHHmmss" with the ID chosen above. That
                    // ID is either the reused placeholder number or the sequence expression text.
                    ReplenishEndaccountID(transaction, _EndAccount.SERVERPARTCODE, _EndAccount.SHOPCODE, _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyyMMddHHmmss"), _ENDACCOUNT_ID);

                    // Only the day part of the close date is passed, as "yyyy/MM/dd".
                    RecordShopCount(transaction, _EndAccount.SERVERPARTCODE, _EndAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd"));

                    // The commit is reached only if both calls succeed. On an exception nothing
                    // here is committed and the error is only logged.
                    transaction.Commit();

                }
                catch (Exception ex)
                {
                    HZQR.Common.LogUtil.WriteLog(ex);
                }
                finally
                {
                    // The finally block disposes and releases the transaction whether or not the
                    // commit happened.
                    transaction.Dispose();
                    transaction.Release();
                }
            });

            #endregion

        }

        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL or DataTable
            // filter literal, for example A'B becomes A''B. Null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
