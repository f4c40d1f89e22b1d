/*
 * Stores point-of-sale cashier shift totals from JSON uploads into HIGHWAY_SELLDATA.T_PERSONSELL
 * and reads transfer and commodity sale rows from HIGHWAY_EXCHANGE. UploadPersonSell parses the
 * JSON as either the older Personsell or the newer PersonsellNew shape. It loads the existing
 * shift rows for the batch's date window into one DataTable, then passes each record and that
 * shared table to the matching InsertPersonSellData overload. Each insert skips keys already in
 * the table, writes the row with INSERT…SELECT, and on success creates or advances the
 * T_DATAVERSION marker for that shop and machine. Every SQL text is built by string formatting,
 * with EscapeSqlValue doubling quotes in the string values.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data.Common;
using System.Web.Caching;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;
using SuperMap.RealEstate.HighWay.SellData.Business;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {

        /// <summary>
        /// 插入店铺销售数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_Personsell"></param>
        public static void InsertPersonSellData(Transaction _Transaction, Personsell _Personsell, DataTable dtPersonSellData)
        {
            // The duplicate check only runs when the preloaded table has rows; a null or empty
            // table goes straight to the insert.
            if (dtPersonSellData != null && dtPersonSellData.Rows.Count > 0)
            {
                // The key is server part, shop, machine and the shift's end and start times, and
                // only rows with VALID above zero count. ENDDATE.Value and STARTDATE.Value throw
                // if either date is null, so both must be set whenever the table has rows. Quotes
                // are doubled because DataTable filter expressions use the same '' escape as SQL
                // literals.
                int count = dtPersonSellData
                   .Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlValue(_Personsell.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlValue(_Personsell.SHOPCODE) + "' AND MACHINECODE = '"
                   + EscapeSqlValue(_Personsell.MACHINECODE) + "' AND SELL_ENDDATE = '" + _Personsell.ENDDATE.Value.ToString() + "' AND SELL_STARTDATE = '" + _Personsell.STARTDATE.Value.ToString() + "'")
                   .Length;

                if (count > 0)
                {
                    //表内已存在数据，当前数据不需写入

                    return;
                }
            }

            // These totals start at zero so that records without PAYMENT_DETAILS write zero to
            // TICKETBILL and OTHERPAY.
            decimal paycash = 0;
            decimal paycredit = 0;
            decimal payvip = 0;
            decimal paycoupon = 0;
            decimal paycontribute = 0;
            if (!string.IsNullOrWhiteSpace(_Personsell.PAYMENT_DETAILS))
            {
                // SeparatePayType splits the payment detail text into per-type amounts through the
                // ref arguments. Only cash and the sum of credit and VIP are written below; the
                // coupon and contribution amounts are not used here.
                SeparatePayType(_Personsell.PAYMENT_DETAILS, ref paycash, ref paycredit, ref payvip, ref paycoupon, ref paycontribute);
            }

            // INSERT…SELECT takes the server part name, province and shop name from the storage
            // tables. If no T_SERVERPART and T_SERVERPARTSHOP pair matches {16} and {17}, no row
            // is inserted. The LEFT JOIN on the cashier login {3} still inserts when no cashier
            // matches, leaving CASHIER_NAME empty. The TO_DATE masks assume the default DateTime
            // text of the running culture matches 'YYYY/MM/DD HH24:MI:SS'.
            string ssSQL = @"INSERT INTO HIGHWAY_SELLDATA.T_PERSONSELL (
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
            // The placeholders follow the column list: {8} to CASH, {9} to CREDITCARD, {10}
            // paycash to TICKETBILL, {13} credit plus VIP to OTHERPAY, and {15} to
            // DIFFERENT_PRICE. For example, CASHPAY 120 and CASH 100 give DIFFERENT_PRICE 20. A
            // blank ENDPERSONCODE is written as "0", and that value is also used in the cashier
            // join.
            ssSQL = string.Format(
                ssSQL,
                _Personsell.ENDDATE,
                _Personsell.STARTDATE,
                EscapeSqlValue(_Personsell.MACHINECODE),
                string.IsNullOrWhiteSpace(_Personsell.ENDPERSONCODE) ? "0" : EscapeSqlValue(_Personsell.ENDPERSONCODE),
                _Personsell.TICKETCOUNT,
                _Personsell.TOTALCOUNT,
                _Personsell.TOTALSELLAMOUNT,
                _Personsell.TOTALOFFAMOUNT,
                _Personsell.CASH,
                _Personsell.INTERNALPAY > 0 ? _Personsell.INTERNALPAY : _Personsell.CREDITCARD,
                paycash,
                _Personsell.VIPPERSON,
                _Personsell.COSTBILL,
                paycredit + payvip,
                _Personsell.CASHPAY,
                _Personsell.CASHPAY - _Personsell.CASH,
                EscapeSqlValue(_Personsell.SERVERPARTCODE),
                EscapeSqlValue(_Personsell.SHOPCODE));

            // Every statement in this method runs through this entity and the caller's
            // transaction, so the row and its data-version change commit or roll back together.
            PERSONSELL dbPersonsell = new PERSONSELL(_Transaction);
            // The data-version step only runs when the INSERT…SELECT actually wrote a row.
            if (dbPersonsell.ExecuteNonQuery(ssSQL) > 0)
            {
                //数据有变动
                string ssDVSQL = @"select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + EscapeSqlValue(_Personsell.SERVERPARTCODE) + @"' and SHOPCODE='" + EscapeSqlValue(_Personsell.SHOPCODE) + @"' and MACHINECODE='" + EscapeSqlValue(_Personsell.MACHINECODE) + @"' and TABLENAME='T_PERSONSELL'";

                // Only the first matching version row is read: column 0 is its id and column 1 its
                // stored time.
                DataTable dtDataVersionCompare = dbPersonsell.ExecuteDataTable(ssDVSQL);
                int iHaveDataVersion = 0;

                // Without a version row for this shop, machine and table, one is created holding
                // this record's ENDDATE.
                if (dtDataVersionCompare == null || dtDataVersionCompare.Rows.Count == 0)
                {
                    iHaveDataVersion = 1;
                    ssDVSQL = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    ssDVSQL = string.Format(ssDVSQL, EscapeSqlValue(_Personsell.SERVERPARTCODE), EscapeSqlValue(_Personsell.SHOPCODE), EscapeSqlValue(_Personsell.MACHINECODE), "T_PERSONSELL", _Personsell.ENDDATE.ToString());

                }
                else
                {
                    // An existing version only moves forward. For example, a stored 10:00 with a
                    // new end of 12:00 is updated, while a new end of 09:00 leaves it unchanged
                    // and no statement runs.
                    if (_Personsell.ENDDATE.HasValue && (_Personsell.ENDDATE > Convert.ToDateTime(dtDataVersionCompare.Rows[0][1].ToString())))
                    {
                        iHaveDataVersion = 1;
                        ssDVSQL = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'";
                        ssDVSQL = string.Format(ssDVSQL, _Personsell.ENDDATE.ToString(), dtDataVersionCompare.Rows[0][0].ToString());
                    }

                }

                // The flag stops ssDVSQL from being executed when it still holds the SELECT text,
                // which happens when the stored version is already newer.
                if (iHaveDataVersion == 1)
                {
                    dbPersonsell.ExecuteNonQuery(ssDVSQL);
                }

                // The comparison table is only needed for this step, so it is cleared and disposed
                // here.
                if (dtDataVersionCompare != null)
                {
                    dtDataVersionCompare.Clear();
                    dtDataVersionCompare.Dispose();
                }

            }

            // The key is appended to the shared in-memory table even when the insert wrote no row,
            // so later records in the same batch compare against it. VALID is not set here. A null
            // dtPersonSellData throws at this point.
            DataRow dr = dtPersonSellData.NewRow();
            dr["SERVERPARTCODE"] = _Personsell.SERVERPARTCODE;
            dr["SHOPCODE"] = _Personsell.SHOPCODE;
            dr["MACHINECODE"] = _Personsell.MACHINECODE;
            dr["SELL_ENDDATE"] = _Personsell.ENDDATE;
            dr["SELL_STARTDATE"] = _Personsell.STARTDATE;
            dtPersonSellData.Rows.Add(dr);
        }

        /// <summary>
        /// 插入店铺销售数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_PersonsellNew"></param>
        public static void InsertPersonSellData(Transaction _Transaction, PersonsellNew _PersonsellNew, DataTable dtPersonSellData)
        {
            //表内已存在数据，当前数据不需写入
            if (dtPersonSellData != null && dtPersonSellData.Rows.Count > 0)
            {
                // Same key test as the Personsell overload, using this record's fields; the
                // null-date precondition holds here too.
                int count = dtPersonSellData
                    .Select("VALID > 0 AND SERVERPARTCODE = '" + EscapeSqlValue(_PersonsellNew.SERVERPARTCODE) + "' AND SHOPCODE = '" + EscapeSqlValue(_PersonsellNew.SHOPCODE) + "' AND MACHINECODE = '"
                    + EscapeSqlValue(_PersonsellNew.MACHINECODE) + "' AND SELL_ENDDATE = '" + _PersonsellNew.ENDDATE.Value.ToString() + "' AND SELL_STARTDATE = '" + _PersonsellNew.STARTDATE.Value.ToString() + "'")
                    .Length;
                if (count > 0) return;
            }
            decimal paycash = 0;
            decimal paycredit = 0;
            decimal payvip = 0;
            decimal paycoupon = 0;
            decimal paycontribute = 0;
            if (!string.IsNullOrWhiteSpace(_PersonsellNew.PAYMENT_DETAILS))
            {
                SeparatePayType(_PersonsellNew.PAYMENT_DETAILS, ref paycash, ref paycredit, ref payvip, ref paycoupon, ref paycontribute);
            }
            // A MOBILEPAY that is null never passes this comparison. When mobile pay exceeds the
            // parsed cash, credit and VIP total, the cash figure absorbs the difference.
            if (_PersonsellNew.MOBILEPAY > (paycash+paycredit+payvip))
            {
                // For example, MOBILEPAY 80 with cash 20, credit 10 and VIP 5 (total 35) sets
                // paycash to 80 − 15 = 65.
                paycash = _PersonsellNew.MOBILEPAY.Value - (paycredit + payvip);
            }
            // Same statement and join rules as the older overload; only the source fields that
            // fill the placeholders differ.
            string ssSQL = @"INSERT INTO HIGHWAY_SELLDATA.T_PERSONSELL (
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
            // Field mapping for the newer shape: CASHPAY goes to CASH, BANKPAY (or INTERNALPAY
            // when positive) to CREDITCARD, MEMBERPAY to VIPPERSON, COUPONPAY to COSTBILL, and
            // CONTRIBUTION_AMOUNT to CASHPAY. CONTRIBUTION_AMOUNT 150 with CASHPAY 100 gives
            // DIFFERENT_PRICE 50. A null SELLWORKER_CODE formats as an empty string.
            ssSQL = string.Format(
                ssSQL,
                _PersonsellNew.ENDDATE,
                _PersonsellNew.STARTDATE,
                EscapeSqlValue(_PersonsellNew.MACHINECODE),
                EscapeSqlValue(_PersonsellNew.SELLWORKER_CODE),
                _PersonsellNew.TICKET_COUNT,
                _PersonsellNew.TOTAL_COUNT,
                _PersonsellNew.TOTAL_AMOUNT,
                _PersonsellNew.TOTAL_OFFAMOUNT,
                _PersonsellNew.CASHPAY,
                _PersonsellNew.INTERNALPAY > 0 ? _PersonsellNew.INTERNALPAY : _PersonsellNew.BANKPAY,
                paycash,
                _PersonsellNew.MEMBERPAY,
                _PersonsellNew.COUPONPAY,
                paycredit + payvip,
                _PersonsellNew.CONTRIBUTION_AMOUNT,
                _PersonsellNew.CONTRIBUTION_AMOUNT - _PersonsellNew.CASHPAY,
                EscapeSqlValue(_PersonsellNew.SERVERPARTCODE),
                EscapeSqlValue(_PersonsellNew.SHOPCODE));

            PERSONSELL dbPersonsell = new PERSONSELL(_Transaction);
            // The data-version steps that follow match the older overload: insert when missing,
            // update only when this ENDDATE is later.
            if (dbPersonsell.ExecuteNonQuery(ssSQL) > 0)
            {
                //数据有变动
                string ssDVSQL = @"select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + EscapeSqlValue(_PersonsellNew.SERVERPARTCODE) + @"' and SHOPCODE='" + EscapeSqlValue(_PersonsellNew.SHOPCODE) + @"' and MACHINECODE='" + EscapeSqlValue(_PersonsellNew.MACHINECODE) + @"' and TABLENAME='T_PERSONSELL'";

                DataTable dtDataVersionCompare = dbPersonsell.ExecuteDataTable(ssDVSQL);
                int iHaveDataVersion = 0;

                if (dtDataVersionCompare == null || dtDataVersionCompare.Rows.Count == 0)
                {
                    iHaveDataVersion = 1;
                    ssDVSQL = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    ssDVSQL = string.Format(ssDVSQL, EscapeSqlValue(_PersonsellNew.SERVERPARTCODE), EscapeSqlValue(_PersonsellNew.SHOPCODE), EscapeSqlValue(_PersonsellNew.MACHINECODE), "T_PERSONSELL", _PersonsellNew.ENDDATE.ToString());

                }
                else
                {
                    if (_PersonsellNew.ENDDATE.HasValue && (_PersonsellNew.ENDDATE > Convert.ToDateTime(dtDataVersionCompare.Rows[0][1].ToString())))
                    {
                        iHaveDataVersion = 1;
                        ssDVSQL = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'";
                        ssDVSQL = string.Format(ssDVSQL, _PersonsellNew.ENDDATE.ToString(), dtDataVersionCompare.Rows[0][0].ToString());
                    }
                }
                if (iHaveDataVersion == 1)
                {
                    dbPersonsell.ExecuteNonQuery(ssDVSQL);
                }
                if (dtDataVersionCompare != null)
                {
                    dtDataVersionCompare.Clear();
                    dtDataVersionCompare.Dispose();
                }
            }
            // Records the processed key for later records in the batch, as the older overload
            // does.
            DataRow dr = dtPersonSellData.NewRow();
            dr["SERVERPARTCODE"] = _PersonsellNew.SERVERPARTCODE;
            dr["SHOPCODE"] = _PersonsellNew.SHOPCODE;
            dr["MACHINECODE"] = _PersonsellNew.MACHINECODE;
            dr["SELL_ENDDATE"] = _PersonsellNew.ENDDATE;
            dr["SELL_STARTDATE"] = _PersonsellNew.STARTDATE;
            dtPersonSellData.Rows.Add(dr);
        }

        /// <summary>
        /// 上传员工销售数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="JsonString"></param>
        /// <param name="DataType"></param>
        /// <returns></returns>
        public static bool UploadPersonSell(Transaction _Transaction, string JsonString,int DataType)
        {
            // The result is never set to false, so callers always receive true whether or not any
            // row was written.
            bool result = true;

            if (string.IsNullOrWhiteSpace(JsonString))
            {
                return result;
            }
            // DataType selects the JSON shape: 0 for Personsell, 1 for PersonsellNew. Any other
            // value parses nothing and returns true.
            switch (DataType)
            {
                case 0:
                    // A null or empty list after parsing skips the whole branch, including the
                    // progress post.
                    List<Personsell> vOldPersonSellData = JsonHelper.JSONStringToListUTC<Personsell>(JsonString);
                    if (vOldPersonSellData != null && vOldPersonSellData.Count > 0)
                    {
                        // Min over nullable dates ignores nulls and returns null when every
                        // ENDDATE is null. Both null and DateTime.MinValue fall back to the
                        // current time.
                        DateTime? _MinDate = vOldPersonSellData.Min(p => p.ENDDATE);
                        if (!_MinDate.HasValue || _MinDate.Value == DateTime.MinValue)
                        {
                            _MinDate = DateTime.Now;
                        }
                        DateTime? _MaxDate = vOldPersonSellData.Max(p => p.ENDDATE);
                        if (!_MaxDate.HasValue || _MaxDate.Value == DateTime.MinValue)
                        {
                            _MaxDate = DateTime.Now;
                        }
                        // The distinct server part codes are reduced to one string so that a
                        // single query can prefetch existing rows. The ENDDATE window set up above
                        // bounds that prefetch.
                        String _CommodityPublicCode = GetServerpartCodeList(vOldPersonSellData.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                        DataTable dtPersonSellData = GetPersonSellData(_Transaction, _CommodityPublicCode, _MinDate.Value.ToString("yyyy/MM/dd HH:mm:ss"),
                            _MaxDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                        // The same table instance goes to every insert call, because each call
                        // appends its key to it.
                        foreach (Personsell _Personsell in vOldPersonSellData)
                        {
                            DataTransfer.InsertPersonSellData(_Transaction, _Personsell, dtPersonSellData);
                        }
                        //后台回传进度信息
                        DataTransfer.PostPersonsellDate(vOldPersonSellData);
                    }
                    break;
                // Same flow as case 0 for the PersonsellNew shape, ending with
                // PostPersonsellNewDate.
                case 1:
                    List<PersonsellNew> vNewPersonSellData = JsonHelper.JSONStringToListUTC<PersonsellNew>(JsonString);
                    if (vNewPersonSellData != null && vNewPersonSellData.Count > 0)
                    {
                        DateTime? _MinDate = vNewPersonSellData.Min(p => p.ENDDATE);
                        if (!_MinDate.HasValue || _MinDate.Value == DateTime.MinValue)
                        {
                            _MinDate = DateTime.Now;
                        }
                        DateTime? _MaxDate = vNewPersonSellData.Max(p => p.ENDDATE);
                        if (!_MaxDate.HasValue || _MaxDate.Value == DateTime.MinValue)
                        {
                            _MaxDate = DateTime.Now;
                        }
                        String _CommodityPublicCode = GetServerpartCodeList(vNewPersonSellData.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                        DataTable dtPersonSellData = GetPersonSellData(_Transaction, _CommodityPublicCode, _MinDate.Value.ToString("yyyy/MM/dd HH:mm:ss"),
                            _MaxDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                        foreach (PersonsellNew _Personsell in vNewPersonSellData)
                        {
                            DataTransfer.InsertPersonSellData(_Transaction, _Personsell, dtPersonSellData);
                        }
                        //后台回传进度信息
                        DataTransfer.PostPersonsellNewDate(vNewPersonSellData);
                    }
                    break;
                default:
                    break;
            }
            // Parse or database exceptions are not caught here and reach the caller instead of
            // turning into a false result.
            return result;
        }

          /// <summary>
        /// 获取运营销售数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public static DataTable GetTransferSaleData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            // The WHERE clause starts from "1 = 1" so that each optional filter can begin with
            // AND.
            string ssSQL = "";
            string ssWhere = "";
            // ServerepartCode is placed inside IN (...) as given, so the caller must pass an
            // already quoted, comma-separated list; an empty string produces "IN ()".
            ssWhere = ssWhere + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // A blank LastTime drops the lower bound and a blank EndTime drops the upper
                // bound. Both bounds are inclusive and must match the 'YYYY/MM/DD HH24:MI:SS'
                // layout.
                ssWhere = ssWhere + " AND ENDDATE >= TO_DATE('" + EscapeSqlValue(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                ssWhere = ssWhere + " AND ENDDATE <= TO_DATE('" + EscapeSqlValue(EndTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            ssSQL = string.Format(@"SELECT TRANSFER_ID,STARTDATE,ENDDATE,
			        SERVERPARTCODE,SHOPCODE,MACHINECODE,TRANSFER_FIRSTDATAS 
                FROM 
                    HIGHWAY_EXCHANGE.T_TRANSFER_SALE 
                WHERE 
                    1 = 1{0}", ssWhere);

            // The query runs through an ENDACCOUNT entity bound to the caller's transaction, and
            // the raw DataTable is returned.
            ENDACCOUNT dbEntity = new ENDACCOUNT(_Transaction);
            return dbEntity.ExecuteDataTable(ssSQL);
        }

        
         /// <summary>
        /// 获取商品明细销售数据
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public static DataTable GetCommoditySaleData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            string ssSQL = "";
            string ssWhere = "";
            // Same filter building as GetTransferSaleData: the code list is inserted unchanged and
            // the time bounds are optional and inclusive.
            ssWhere = ssWhere + " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                ssWhere = ssWhere + " AND ENDDATE >= TO_DATE('" + EscapeSqlValue(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                ssWhere = ssWhere + " AND ENDDATE <= TO_DATE('" + EscapeSqlValue(EndTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Returns the commodity-level sale rows from T_COMMODITYSALE within the window.
            ssSQL = string.Format(@"SELECT COMMODITYSALE_ID,STARTDATE,ENDDATE,
			        SERVERPARTCODE,SHOPCODE,MACHINECODE,COMMODITY_CODE,COMMODITY_NAME 
                FROM 
                    HIGHWAY_EXCHANGE.T_COMMODITYSALE 
                WHERE 
                    1 = 1{0}", ssWhere);

            ENDACCOUNT dbEntity = new ENDACCOUNT(_Transaction);
            return dbEntity.ExecuteDataTable(ssSQL);
        }

        /// <summary>
        /// 转义字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so that the value stays inside one SQL or DataTable-filter
            // literal, for example a'b becomes a''b. Null is returned as null, which string.Format
            // and concatenation render as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
 
    }
}
