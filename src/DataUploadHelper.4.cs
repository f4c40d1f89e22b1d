/*
 * Writes end-of-shift settlement records into the sales database through a caller-supplied
 * transaction. A DataTable of already known settlements serves as an in-memory duplicate guard.
 * Each call first filters that table on server-area code, shop, machine and start and end dates,
 * and continues only when no valid match is found. It then runs an INSERT ... SELECT that takes
 * area and shop details from the storage schema and the cashier name by login, and appends the key
 * to the table. The per-shift path can take over the ID of a placeholder day record and then moves
 * the machine's T_ENDACCOUNT data version forward; the daily path writes to a separate daily table
 * without either step.
 */
using System;
using System.Data;
using SuperMap.RealEstate.HighWay.SellData.Business;
using AlsaRen.Common.Model.Transfer;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
      /// <summary>
      /// 新增结账信息
      /// </summary>
        public static void InsertEndAccountData(Transaction _Transaction,
           EndAccountNew _EndAccountNew, DataTable dtEndAccountData)
        {

            // The guard passes when the table is empty or has no VALID > 0 row with the same codes
            // and with end and start dates in the yyyy/MM/dd HH:mm:ss text used for cached rows.
            // Codes go through EscapeSqlLiteral because they are spliced into the filter
            // expression. A match means the shift is already known, and the call does nothing.
            if (dtEndAccountData == null || dtEndAccountData.Rows.Count == 0 ||
                dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" +
                EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                EscapeSqlLiteral(_EndAccountNew.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlLiteral(_EndAccountNew.MACHINECODE) + "' AND ENDACCOUNT_DATE = '"
                + _EndAccountNew.ENDDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "' AND ENDACCOUNT_STARTDATE = '"
                + _EndAccountNew.STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length == 0)
            {
                // This holds raw SQL, not an ID. The sequence expression is spliced into the
                // INSERT as {24}, so the database draws a fresh key unless a placeholder's ID
                // replaces it below.
                string strEndAccountID = "HIGHWAY_SELLDATA.SEQ_ENDACCOUNT.NEXTVAL";
                // Built on the caller's transaction and used for every delete, insert and version
                // statement below.
                ENDACCOUNT endAccountBusiness = new ENDACCOUNT(_Transaction);
                // A placeholder is a VALID = 1 row for the same server area and shop, with the
                // fixed marker text as DIFFERENCE_REASON and an ENDACCOUNT_DATE equal to midnight
                // of this shift's end date. Machine code is not compared here.
                if (dtEndAccountData.Select("VALID = 1 AND DIFFERENCE_REASON = '无结账信息' " +
                    "AND SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE) +
                    "' AND SHOPCODE = '" + EscapeSqlLiteral(_EndAccountNew.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" +
                    _EndAccountNew.ENDDATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "'").Length > 0)
                {

                    // Repeats the same filter and takes the first hit, so only one placeholder is
                    // replaced when several match.
                    DataRow drNew = dtEndAccountData.Select("VALID = 1 AND SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                        EscapeSqlLiteral(_EndAccountNew.SHOPCODE) + "' AND ENDACCOUNT_DATE = '" +
                        _EndAccountNew.ENDDATE.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") +
                        "' AND DIFFERENCE_REASON = '无结账信息'")[0];

                    // The placeholder's key is kept, so the settlement inserted below takes over
                    // its ENDACCOUNT_ID.
                    strEndAccountID = drNew["ENDACCOUNT_ID"].ToString();

                    // Rows are removed from both the main and the temp table before the insert
                    // reuses the key.
                    endAccountBusiness.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT WHERE " +
                        "ENDACCOUNT_ID = " + strEndAccountID);

                    endAccountBusiness.ExecuteNonQuery("DELETE FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP " +
                        "WHERE ENDACCOUNT_ID = " + strEndAccountID);

                    // Marks the cached placeholder invalid, so later calls neither match it as a
                    // placeholder nor count it as a valid duplicate.
                    drNew["VALID"] = 0;
                }

                // Payment buckets filled by SeparatePayType from PAYMENT_DETAILS; they stay zero
                // when the details are blank.
                decimal decCash = 0;
                decimal decCreditCard = 0;
                decimal decTicketBill = 0;
                decimal decVIP = 0;
                decimal decOtherPay = 0;

                if (!string.IsNullOrWhiteSpace(_EndAccountNew.PAYMENT_DETAILS))
                {
                    SeparatePayType(_EndAccountNew.PAYMENT_DETAILS, ref decCash, ref decCreditCard, ref decTicketBill, ref decVIP, ref decOtherPay);
                }

                // When mobile pay exceeds the parsed cash, card and ticket amounts together,
                // decCash becomes mobile pay minus card and ticket. For example, mobile 100, cash
                // 30, card 20 and ticket 10 gives 100 > 60, so decCash = 100 - 30 = 70. A null
                // MOBILEPAY makes the comparison false and leaves decCash unchanged.
                if (_EndAccountNew.MOBILEPAY > (decCash + decCreditCard + decTicketBill))
                {
                    decCash = _EndAccountNew.MOBILEPAY.Value - (decCreditCard + decTicketBill);
                }

                // Area row A and shop row B are joined on SERVERPART_ID and filtered by {18} and
                // {19}, so nothing is inserted when that shop does not exist. The cashier join is
                // LEFT, so an unknown login leaves WORKER_NAME null. STATISTICS_DATE is the end
                // date plus SETTLINGACCOUNTS days in Oracle date arithmetic, or plus zero when
                // that value is unset.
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

                // Column mapping: CASHPAY goes to CASH ({8}); INTERNALPAY if positive, else
                // BANKPAY, goes to CREDITCARD ({9}); decCash goes to TICKETBILL ({10}); card plus
                // ticket goes to OTHERPAY ({13}). TREATMENT_MARK is 0 only when CASHPAY equals
                // CONTRIBUTION_AMOUNT. With total 500, CASHPAY 80 and contribution 100, the mark
                // is 1, the CASHPAY column is 500 + 100 - 80 = 520 and DIFFERENT_PRICE is 20. With
                // CASHPAY 120, the column is 500 and the difference is -20. Null states become the
                // NULL keyword, because a null argument would format as an empty gap.
                sql = string.Format(sql, _EndAccountNew.ENDDATE.ToString(),
                    _EndAccountNew.STARTDATE.ToString(),
                    EscapeSqlLiteral(_EndAccountNew.MACHINECODE),
                    string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "0" : EscapeSqlLiteral(_EndAccountNew.ENDPERSON_CODE.ToUpper()),
                    _EndAccountNew.TICKET_COUNT,
                    _EndAccountNew.TOTAL_COUNT,
                    _EndAccountNew.TOTAL_AMOUNT,
                    _EndAccountNew.TOTAL_OFFAMOUNT,
                    _EndAccountNew.CASHPAY,
                    _EndAccountNew.INTERNALPAY > 0 ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY,
                    decCash,
                    _EndAccountNew.MEMBERPAY,
                    _EndAccountNew.COUPONPAY,
                    decCreditCard + decTicketBill,
                    (_EndAccountNew.CASHPAY == _EndAccountNew.CONTRIBUTION_AMOUNT) ? 0 : 1,
                    ((_EndAccountNew.CASHPAY > _EndAccountNew.CONTRIBUTION_AMOUNT) ? _EndAccountNew.TOTAL_AMOUNT :
                        (_EndAccountNew.TOTAL_AMOUNT + _EndAccountNew.CONTRIBUTION_AMOUNT) - _EndAccountNew.CASHPAY),
                    _EndAccountNew.CONTRIBUTION_AMOUNT,
                    _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY,
                    EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE),
                    EscapeSqlLiteral(_EndAccountNew.SHOPCODE),
                    (_EndAccountNew.AUDIT_STATE == null ? "NULL" : _EndAccountNew.AUDIT_STATE.ToString()),
                    (_EndAccountNew.CIGARETTE_STATE == null ? "NULL" : _EndAccountNew.CIGARETTE_STATE.ToString()),
                    (_EndAccountNew.PROMOTION_STATE == null ? "NULL" : _EndAccountNew.PROMOTION_STATE.ToString()),
                    (_EndAccountNew.ONLINEBILL_STATE == null ? "NULL" : _EndAccountNew.ONLINEBILL_STATE.ToString()),
                    strEndAccountID);

                // Version bookkeeping runs only when the insert added at least one row.
                if (endAccountBusiness.ExecuteNonQuery(sql) > 0)
                { 
                    // Reads this machine's data version row for T_ENDACCOUNT; column 0 is the ID
                    // and column 1 the version date.
                    string sqlExg = "SELECT DATAVERSION_ID,DATAVERSION FROM HIGHWAY_EXCHANGE.T_DATAVERSION " +
                        "WHERE SERVERPARTCODE = '" + EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                        EscapeSqlLiteral(_EndAccountNew.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlLiteral(_EndAccountNew.MACHINECODE) +
                        "' AND TABLENAME = 'T_ENDACCOUNT'";

                    DataTable dtExg = endAccountBusiness.ExecuteDataTable(sqlExg);

                    // Set to 1 only when sqlExg holds a write to run; left at 0, the stored
                    // version is kept as it is.
                    int intExg = 0;

                    // With no version row yet, one is created and stamped with this shift's end
                    // date.
                    if (dtExg == null || dtExg.Rows.Count == 0)
                    {
                        intExg = 1;
                        sqlExg = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                                DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                            VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',
                                TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";

                        sqlExg = string.Format(sqlExg, EscapeSqlLiteral(_EndAccountNew.SERVERPARTCODE), EscapeSqlLiteral(_EndAccountNew.SHOPCODE),
                            EscapeSqlLiteral(_EndAccountNew.MACHINECODE), "T_ENDACCOUNT", _EndAccountNew.ENDDATE.ToString());
                    }
                    else
                        if (_EndAccountNew.ENDDATE.HasValue && _EndAccountNew.ENDDATE > Convert.ToDateTime(dtExg.Rows[0][1].ToString()))
                    {
                        // The stored version only moves forward: it is replaced when this end date
                        // is later than the parsed stored date, so an older shift arriving late
                        // leaves it untouched.
                        intExg = 1;

                        sqlExg = @"UPDATE HIGHWAY_EXCHANGE.T_DATAVERSION 
                                SET DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                                WHERE DATAVERSION_ID='{1}'";

                        // The update targets the DATAVERSION_ID read above instead of repeating
                        // the code filter.
                        sqlExg = string.Format(sqlExg, _EndAccountNew.ENDDATE.ToString(), dtExg.Rows[0][0].ToString());
                    }

                    if (intExg == 1)
                    {
                        endAccountBusiness.ExecuteNonQuery(sqlExg);
                    }

                    // Releases the lookup table whether or not a version write was issued.
                    if (dtExg != null)
                    {
                        dtExg.Clear();
                        dtExg.Dispose();
                    }
                }

                // Records the key in the cached table, with dates in the same yyyy/MM/dd HH:mm:ss
                // text the guard filters on. This happens even when the INSERT matched no shop and
                // added nothing.
                DataRow drEndAccount = dtEndAccountData.NewRow();
                drEndAccount["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
                drEndAccount["SHOPCODE"] = _EndAccountNew.SHOPCODE;
                drEndAccount["MACHINECODE"] = _EndAccountNew.MACHINECODE;
                drEndAccount["ENDACCOUNT_DATE"] =
                    _EndAccountNew.ENDDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
                drEndAccount["ENDACCOUNT_STARTDATE"] =
                    _EndAccountNew.STARTDATE.Value.ToString("yyyy/MM/dd HH:mm:ss");
                dtEndAccountData.Rows.Add(drEndAccount);
            }
        }

      /// <summary>
      /// 新增日结
      /// </summary>
        public static void InsertEndAccountDataDaily(Transaction _Transaction,
            EndAccount _EndAccount, DataTable dtEndAccountData)
        {

            // The same duplicate guard as the per-shift path, except that dates are compared in
            // their default ToString() form.
            if (dtEndAccountData == null || dtEndAccountData.Rows.Count == 0 ||
                dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" +
                EscapeSqlLiteral(_EndAccount.SERVERPARTCODE) + "' AND SHOPCODE = '" +
                EscapeSqlLiteral(_EndAccount.SHOPCODE) + "' AND MACHINECODE = '" + EscapeSqlLiteral(_EndAccount.MACHINECODE) + "' AND ENDACCOUNT_DATE = '"
                + _EndAccount.ENDACCOUNT_DATE.Value.ToString() + "' AND ENDACCOUNT_STARTDATE = '"
                + _EndAccount.ENDACCOUNT_STARTDATE.Value.ToString() + "'").Length == 0)
            {
                decimal decCash = 0;
                decimal decCreditCard = 0;
                decimal decTicketBill = 0;
                decimal decVIP = 0;
                decimal decOtherPay = 0;

                if (!string.IsNullOrWhiteSpace(_EndAccount.PAYMENT_DETAILS))
                {
                    SeparatePayType(_EndAccount.PAYMENT_DETAILS,
                        ref decCash, ref decCreditCard, ref decTicketBill, ref decVIP, ref decOtherPay);
                }

                // The same INSERT ... SELECT shape aimed at the daily table, with a fresh sequence
                // key every time and no state columns.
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

                // Payment columns come straight from the source fields. Here CASH takes the role
                // CASHPAY had above, and CASHPAY that of the contribution. With TOTALSELLAMOUNT
                // 300, CASH 50 and CASHPAY 70, the mark is 1, the CASHPAY column is 300 + 70 - 50
                // = 320 and DIFFERENT_PRICE is 20.
                sql = string.Format(sql, _EndAccount.ENDACCOUNT_DATE.ToString(),
                    _EndAccount.ENDACCOUNT_STARTDATE.ToString(),
                    EscapeSqlLiteral(_EndAccount.MACHINECODE),
                    string.IsNullOrWhiteSpace(_EndAccount.ENDPERSONCODE) ? "0" : EscapeSqlLiteral(_EndAccount.ENDPERSONCODE.ToUpper()),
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
                    (_EndAccount.CASHPAY == _EndAccount.CASH) ? 0 : 1,
                    ((_EndAccount.CASH > _EndAccount.CASHPAY) ? _EndAccount.TOTALSELLAMOUNT :
                        (_EndAccount.TOTALSELLAMOUNT + _EndAccount.CASHPAY) - _EndAccount.CASH),
                    _EndAccount.CASHPAY,
                    _EndAccount.CASHPAY - _EndAccount.CASH,
                    EscapeSqlLiteral(_EndAccount.SERVERPARTCODE),
                    EscapeSqlLiteral(_EndAccount.SHOPCODE));

                // Runs the insert without checking the affected count; this path has no
                // placeholder replacement and no data version step.
                ENDACCOUNT endAccountBusiness = new ENDACCOUNT(_Transaction);
                endAccountBusiness.ExecuteNonQuery(sql);

                // Appends the key to the cached table, storing the date values themselves rather
                // than formatted text.
                DataRow drEndAccount = dtEndAccountData.NewRow();
                drEndAccount["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
                drEndAccount["SHOPCODE"] = _EndAccount.SHOPCODE;
                drEndAccount["MACHINECODE"] = _EndAccount.MACHINECODE;
                drEndAccount["ENDACCOUNT_DATE"] =
                    _EndAccount.ENDACCOUNT_DATE;
                drEndAccount["ENDACCOUNT_STARTDATE"] =
                    _EndAccount.ENDACCOUNT_STARTDATE;
                dtEndAccountData.Rows.Add(drEndAccount);
            }
        }
    }
}
