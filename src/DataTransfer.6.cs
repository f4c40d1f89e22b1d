/*
 * Writes end-of-day settlement and audit records, uploaded as JSON, into Oracle tables, all
 * through the caller's Transaction. UploadEndaccount parses the JSON into either the EndAccount or
 * the EndAccountNew model. It then loads the rows the server already holds for the batch's service
 * area codes and end-date range into DataTables. Each record is dispatched by its type code to an
 * insert method. Each insert method searches its DataTable for a row with the same service area,
 * shop, machine, start and end date, writes only if none is found, and appends that key so later
 * records in the batch see it. GetPersonSellData separately reads T_PERSONSELL by service area
 * codes and an optional end-date window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model.Transfer;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
  public partial class DataTransfer
  {
    /// <summary>
    /// 插入日结表数据
    /// </summary>
    /// <param name="_Transaction"></param>
    /// <param name="_EndAccountNew"></param>
    /// <param name="dtEndAccountData"></param>
    public static void InsertEndAccountDataDaily(Transaction _Transaction, EndAccountNew _EndAccountNew, DataTable dtEndAccountData)
    {
      //判断服务器端是否已有该日结数据，如果有，则不插入。
      if (dtEndAccountData == null || dtEndAccountData.Rows.Count == 0 || dtEndAccountData.Select("VALID > 0 AND SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE + "' AND MACHINECODE = '" + _EndAccountNew.MACHINECODE + "' AND ENDACCOUNT_DATE = '" + _EndAccountNew.ENDDATE + "' AND ENDACCOUNT_STARTDATE = '" + _EndAccountNew.STARTDATE + "'").Length == 0)
      {
        // The five pay buckets start at zero and are filled only from PAYMENT_DETAILS. When that
        // text is blank they stay zero, so the correction below sets the mobile figure to the
        // reported MOBILEPAY whenever that is positive.
        decimal MOBILEPAY = 0;//手机支付
        decimal ALIPAY = 0;//支付宝
        decimal WEICHATPAY = 0;//微信支付
        decimal INTERNALPAY = 0;//加油卡支付
        decimal UNIONPAY = 0;//银联卡
        if (!string.IsNullOrWhiteSpace(_EndAccountNew.PAYMENT_DETAILS))
        {
          SeparatePayType(_EndAccountNew.PAYMENT_DETAILS, ref MOBILEPAY, ref ALIPAY, ref WEICHATPAY, ref INTERNALPAY, ref UNIONPAY);
        }
        // The reported MOBILEPAY is compared with mobile plus Alipay plus WeChat. Any surplus goes
        // to the mobile bucket so the three add up to the report. Example: reported 100 with
        // parsed 20, 30 and 10 gives a sum of 60, so MOBILEPAY becomes 100 - 30 - 10 = 60.
        if (_EndAccountNew.MOBILEPAY > (MOBILEPAY + ALIPAY + WEICHATPAY))
        {
          MOBILEPAY = (decimal)_EndAccountNew.MOBILEPAY - ALIPAY - WEICHATPAY;
        }
        // Slot {0} is the end date. It is also shifted by the shop's SETTLINGACCOUNTS days (0 when
        // null) to give STATISTICS_DATE. Slot {1} is the start date, {2} the machine and {3} the
        // end person code, which is also matched against the upper-cased cashier login to fetch
        // WORKER_NAME. Slots {4} to {17} follow the column list in order, and {18} and {19} choose
        // the source row. DOWNLOAD_DATE takes the database SYSDATE and VALID is written as 1.
        string sqlEnd = @"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY (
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
        // Text values have single quotes doubled, and a null machine code formats as an empty
        // string. A blank end person code becomes '0'. CREDITCARD takes INTERNALPAY when positive,
        // else BANKPAY, and OTHERPAY is Alipay plus WeChat. TREATMENT_MARK is 0 only when CASHPAY
        // equals CONTRIBUTION_AMOUNT. DIFFERENT_PRICE is CONTRIBUTION_AMOUNT minus CASHPAY. The
        // CASHPAY column is TOTAL_AMOUNT when cash exceeds contribution, else TOTAL_AMOUNT +
        // CONTRIBUTION_AMOUNT - CASHPAY. Example: total 500, cash 80, contribution 100 gives mark
        // 1, CASHPAY 520 and difference 20.
        string SQL = string.Format(sqlEnd, _EndAccountNew.ENDDATE, _EndAccountNew.STARTDATE, _EndAccountNew.MACHINECODE?.Replace("'", "''"), string.IsNullOrWhiteSpace(_EndAccountNew.ENDPERSON_CODE) ? "0" : _EndAccountNew.ENDPERSON_CODE.ToUpper().Replace("'", "''"), _EndAccountNew.TICKET_COUNT, _EndAccountNew.TOTAL_COUNT, _EndAccountNew.TOTAL_AMOUNT, _EndAccountNew.TOTAL_OFFAMOUNT, _EndAccountNew.CASHPAY, _EndAccountNew.INTERNALPAY > 0 ? _EndAccountNew.INTERNALPAY : _EndAccountNew.BANKPAY, MOBILEPAY, _EndAccountNew.MEMBERPAY, _EndAccountNew.COUPONPAY, ALIPAY + WEICHATPAY,
          _EndAccountNew.CASHPAY == _EndAccountNew.CONTRIBUTION_AMOUNT ? 0 : 1,
          _EndAccountNew.CASHPAY > _EndAccountNew.CONTRIBUTION_AMOUNT ? _EndAccountNew.TOTAL_AMOUNT : _EndAccountNew.TOTAL_AMOUNT + _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY,
          _EndAccountNew.CONTRIBUTION_AMOUNT, _EndAccountNew.CONTRIBUTION_AMOUNT - _EndAccountNew.CASHPAY,
          _EndAccountNew.SERVERPARTCODE?.Replace("'", "''"),
          _EndAccountNew.SHOPCODE?.Replace("'", "''"));

        // The INSERT takes its row from a SELECT. If no T_SERVERPART and T_SERVERPARTSHOP pair
        // matches the codes, the statement inserts zero rows rather than failing. A missing
        // cashier only leaves WORKER_NAME null through the left join. The cache row below is added
        // in either case.
        ENDACCOUNT bmEndaccount = new ENDACCOUNT(_Transaction);
        bmEndaccount.ExecuteNonQuery(SQL, null);

        //提交成功 本地添加缓存
        DataRow dr = dtEndAccountData.NewRow();
        // Only the five key columns are set on the cached row; every other column, VALID included,
        // keeps the table's default value.
        dr["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
        dr["SHOPCODE"] = _EndAccountNew.SHOPCODE;
        dr["MACHINECODE"] = _EndAccountNew.MACHINECODE;
        dr["ENDACCOUNT_DATE"] = _EndAccountNew.ENDDATE;
        dr["ENDACCOUNT_STARTDATE"] = _EndAccountNew.STARTDATE;
        dtEndAccountData.Rows.Add(dr);
      }
    }

    /// <summary>
    /// 插入稽核数据
    /// </summary>
    /// <param name="_Transaction"></param>
    /// <param name="_EndAccount"></param>
    /// <param name="dtCheckAccount"></param>
    public static void InsertCheckAccount(Transaction _Transaction, EndAccount _EndAccount, DataTable dtCheckAccount)
    {
      #region 插入CHECKINFO
      // A new audit record is written when the cache is empty or no cached row has the same
      // service area, shop, machine, end date and start date.
      if (dtCheckAccount == null || dtCheckAccount.Rows.Count == 0 || dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccount.SERVERPARTCODE + "' AND SHOPCODE = '" + _EndAccount.SHOPCODE + @"'
              AND MACHINECODE = '" + _EndAccount.MACHINECODE + "' AND CHECK_ENDDATE = '" + _EndAccount.ENDACCOUNT_DATE + "' AND CHECK_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE + "'").Length == 0)
      {

        // InsertCheckInfo runs before the cache row is added, so an exception from it leaves the
        // cache unchanged.
        InsertCheckInfo(_Transaction, _EndAccount);
        //提交成功 本地添加缓存
        DataRow dr = dtCheckAccount.NewRow();
        // The cached row records only the key columns, not CHECKACCOUNT_CODE or CHECK_TYPE. The
        // code and type searches below therefore match only rows loaded from the server.
        dr["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
        dr["SHOPCODE"] = _EndAccount.SHOPCODE;
        dr["MACHINECODE"] = _EndAccount.MACHINECODE;
        dr["CHECK_ENDDATE"] = _EndAccount.ENDACCOUNT_DATE;
        dr["CHECK_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
        dtCheckAccount.Rows.Add(dr);
      }
      else if (!string.IsNullOrEmpty(_EndAccount.ENDACCOUNT_CODE) && dtCheckAccount.Select("CHECKACCOUNT_CODE = '" + _EndAccount.ENDACCOUNT_CODE + "'").Length == 0)
      {
        // Once the key already exists, a further record is still allowed if its non-empty
        // ENDACCOUNT_CODE is not any cached CHECKACCOUNT_CODE. FLAG 6 is then inserted only if no
        // cached row with the same key has CHECK_TYPE '稽核补录'. Any other FLAG (5 when called from
        // UploadEndaccount) is inserted without that check.
        if (_EndAccount.FLAG == 6)
        {
          if (dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccount.SERVERPARTCODE + "' AND SHOPCODE = '" + _EndAccount.SHOPCODE + @"'
              AND MACHINECODE = '" + _EndAccount.MACHINECODE + @"' AND CHECK_ENDDATE = '" + _EndAccount.ENDACCOUNT_DATE + @"'
              AND CHECK_STARTDATE = '" + _EndAccount.ENDACCOUNT_STARTDATE + "' AND CHECK_TYPE = '稽核补录'").Length == 0)
          {
            InsertCheckInfo(_Transaction, _EndAccount);
            //提交成功 本地添加缓存
            DataRow dr = dtCheckAccount.NewRow();
            dr["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
            dr["SHOPCODE"] = _EndAccount.SHOPCODE;
            dr["MACHINECODE"] = _EndAccount.MACHINECODE;
            dr["CHECK_ENDDATE"] = _EndAccount.ENDACCOUNT_DATE;
            dr["CHECK_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
            dtCheckAccount.Rows.Add(dr);
          }
        }
        else
        {
          InsertCheckInfo(_Transaction, _EndAccount);
          //提交成功 本地添加缓存
          DataRow dr = dtCheckAccount.NewRow();
          dr["SERVERPARTCODE"] = _EndAccount.SERVERPARTCODE;
          dr["SHOPCODE"] = _EndAccount.SHOPCODE;
          dr["MACHINECODE"] = _EndAccount.MACHINECODE;
          dr["CHECK_ENDDATE"] = _EndAccount.ENDACCOUNT_DATE;
          dr["CHECK_STARTDATE"] = _EndAccount.ENDACCOUNT_STARTDATE;
          dtCheckAccount.Rows.Add(dr);
        }
      }
      #endregion
    }
    /// <summary>
    /// 插入稽核数据-新日结模型
    /// </summary>
    /// <param name="_Transaction"></param>
    /// <param name="_EndAccountNew"></param>
    /// <param name="dtCheckAccount"></param>
    public static void InsertCheckAccount(Transaction _Transaction, EndAccountNew _EndAccountNew, DataTable dtCheckAccount)
    {
      #region 插入CHECKINFO
      // Same decision as the EndAccount overload, reading ENDDATE and STARTDATE where that one
      // reads ENDACCOUNT_DATE and ENDACCOUNT_STARTDATE.
      if (dtCheckAccount == null || dtCheckAccount.Rows.Count == 0 || dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE + @"'
              AND MACHINECODE = '" + _EndAccountNew.MACHINECODE + "' AND CHECK_ENDDATE = '" + _EndAccountNew.ENDDATE + "' AND CHECK_STARTDATE = '" + _EndAccountNew.STARTDATE + "'").Length == 0)
      {

        InsertCheckInfo(_Transaction, _EndAccountNew);
        //提交成功 本地添加缓存
        DataRow dr = dtCheckAccount.NewRow();
        dr["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
        dr["SHOPCODE"] = _EndAccountNew.SHOPCODE;
        dr["MACHINECODE"] = _EndAccountNew.MACHINECODE;
        dr["CHECK_ENDDATE"] = _EndAccountNew.ENDDATE;
        dr["CHECK_STARTDATE"] = _EndAccountNew.STARTDATE;
        dtCheckAccount.Rows.Add(dr);
      }
      else if (!string.IsNullOrEmpty(_EndAccountNew.ENDACCOUNT_CODE) && dtCheckAccount.Select("CHECKACCOUNT_CODE = '" + _EndAccountNew.ENDACCOUNT_CODE + "'").Length == 0)
      {
        // ENDACCOUNT_TYPE plays the part FLAG plays in the old model. Type 6 is checked against a
        // '稽核补录' row with the same key before inserting.
        if (_EndAccountNew.ENDACCOUNT_TYPE == 6)
        {
          if (dtCheckAccount.Select("SERVERPARTCODE = '" + _EndAccountNew.SERVERPARTCODE + "' AND SHOPCODE = '" + _EndAccountNew.SHOPCODE + @"'
              AND MACHINECODE = '" + _EndAccountNew.MACHINECODE + @"' AND CHECK_ENDDATE = '" + _EndAccountNew.ENDDATE + @"'
              AND CHECK_STARTDATE = '" + _EndAccountNew.STARTDATE + "' AND CHECK_TYPE = '稽核补录' ").Length == 0)
          {
            InsertCheckInfo(_Transaction, _EndAccountNew);
            //提交成功 本地添加缓存
            DataRow dr = dtCheckAccount.NewRow();
            dr["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
            dr["SHOPCODE"] = _EndAccountNew.SHOPCODE;
            dr["MACHINECODE"] = _EndAccountNew.MACHINECODE;
            dr["CHECK_ENDDATE"] = _EndAccountNew.ENDDATE;
            dr["CHECK_STARTDATE"] = _EndAccountNew.STARTDATE;
            dtCheckAccount.Rows.Add(dr);
          }
        }
        else
        {
          InsertCheckInfo(_Transaction, _EndAccountNew);
          //提交成功 本地添加缓存
          DataRow dr = dtCheckAccount.NewRow();
          dr["SERVERPARTCODE"] = _EndAccountNew.SERVERPARTCODE;
          dr["SHOPCODE"] = _EndAccountNew.SHOPCODE;
          dr["MACHINECODE"] = _EndAccountNew.MACHINECODE;
          dr["CHECK_ENDDATE"] = _EndAccountNew.ENDDATE;
          dr["CHECK_STARTDATE"] = _EndAccountNew.STARTDATE;
          dtCheckAccount.Rows.Add(dr);
        }
      }
      #endregion
    }
    /// <summary>
    /// 上传日结数据
    /// </summary>
    /// <param name="_Transaction"></param>
    /// <param name="JsonString"></param>
    /// <returns></returns>
    public static bool UploadEndaccount(Transaction _Transaction, string JsonString, int DataType)
    {
      // Type 1 goes to InsertEndAccountData, 2 to InsertEndAccountDataDaily, and 5 or 6 to
      // InsertCheckAccount. A record with any other code is skipped.
      int iEndAccountData = 1;
      int iEndAccountDailyData = 2;
      int iCheckAccountData = 5;
      int iCheckAccountNewData = 6;
      // isOk is never set to false, so the method returns true in every case. Failures show up
      // only as exceptions from the calls below.
      bool isOk = true;
      if (!string.IsNullOrWhiteSpace(JsonString))
      {
        switch (DataType)
        {
          // DataType 0 parses the EndAccount model and 1 the EndAccountNew model. Any other value,
          // or blank JSON, writes nothing.
          case 0:
            #region 老日结模型
            List<EndAccount> entityGroup = JsonHelper.JSONStringToListUTC<EndAccount>(JsonString);
            if (entityGroup != null && entityGroup.Count > 0)
            {
              // The batch's earliest and latest end dates bound the server queries. A bound that
              // is null or DateTime.MinValue is replaced by the current time.
              DateTime? ENDTIME_Min = entityGroup.Min(p => p.ENDACCOUNT_DATE);
              if (ENDTIME_Min == null || ENDTIME_Min == DateTime.MinValue)
              {
                ENDTIME_Min = DateTime.Now;
              }
              DateTime? ENDTIME_Max = entityGroup.Max(p => p.ENDACCOUNT_DATE);
              if (ENDTIME_Max == null || ENDTIME_Max == DateTime.MinValue)
              {
                ENDTIME_Max = DateTime.Now;
              }
              //获取服务器端需要的日结数据
              string SERVERPARTCODELIST = GetServerpartCodeList(entityGroup.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
              // The three tables are loaded once per batch and handed to every insert call, which
              // both searches them and appends to them. They cover the batch's distinct service
              // area codes and the min-max window, formatted as yyyy/MM/dd HH:mm:ss.
              DataTable dtEndAccountData = GetEndAccountData(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));
              DataTable dtEndAccountDataDaily = GetEndAccountDataDaily(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));
              DataTable dtCheckAccountData = GetCheckAccountData(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));
              // Type 1 records and type 5 or 6 records are also collected in input order for the
              // Post calls after the loop; type 2 records are not.
              List<EndAccount> lstEnd = new List<EndAccount>();
              List<EndAccount> lstCheck = new List<EndAccount>();
              foreach (var v in entityGroup)
              {
                if (v.FLAG == iEndAccountData)
                {
                  lstEnd.Add(v);
                  //日结存储
                  InsertEndAccountData(_Transaction, v, dtEndAccountData);
                }
                else if (v.FLAG == iEndAccountDailyData)
                {
                  InsertEndAccountDataDaily(_Transaction, v, dtEndAccountDataDaily);
                }
                else if (v.FLAG == iCheckAccountData || v.FLAG == iCheckAccountNewData)
                {
                  lstCheck.Add(v);
                  //稽核存储
                  InsertCheckAccount(_Transaction, v, dtCheckAccountData);
                }
              }
              // Both Post calls run once after every record has been processed, even when a list
              // is empty.
              PostEndAccountDate(lstEnd);
              PostInspectionsDate(lstCheck);
            }
            #endregion
            break;
          case 1:
            #region 新日结模型
            List<EndAccountNew> entityGroupNew = JsonHelper.JSONStringToListUTC<EndAccountNew>(JsonString);
            if (entityGroupNew != null && entityGroupNew.Count > 0)
            {
              DateTime? ENDTIME_Min = entityGroupNew.Min(p => p.ENDDATE);
              if (ENDTIME_Min == null || ENDTIME_Min == DateTime.MinValue)
              {
                ENDTIME_Min = DateTime.Now;
              }
              DateTime? ENDTIME_Max = entityGroupNew.Max(p => p.ENDDATE);
              if (ENDTIME_Max == null || ENDTIME_Max == DateTime.MinValue)
              {
                ENDTIME_Max = DateTime.Now;
              }
              //获取服务器端需要的日结数据
              string SERVERPARTCODELIST = GetServerpartCodeList(entityGroupNew.Select(p => p.SERVERPARTCODE).Distinct().ToArray());

              DataTable dtEndAccountData = GetEndAccountData(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));
              DataTable dtEndAccountDataDaily = GetEndAccountDataDaily(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));
              DataTable dtCheckAccountData = GetCheckAccountData(_Transaction, SERVERPARTCODELIST, ENDTIME_Min.Value.ToString("yyyy/MM/dd HH:mm:ss"), ENDTIME_Max.Value.ToString("yyyy/MM/dd HH:mm:ss"));


              List<EndAccountNew> lstEnd = new List<EndAccountNew>();
              List<EndAccountNew> lstCheck = new List<EndAccountNew>();
              // Same dispatch as the old model, keyed on ENDACCOUNT_TYPE and calling the
              // EndAccountNew overloads.
              foreach (var v in entityGroupNew)
              {
                if (v.ENDACCOUNT_TYPE == iEndAccountData)
                {
                  lstEnd.Add(v);
                  //日结存储
                  InsertEndAccountData(_Transaction, v, dtEndAccountData);
                }
                else if (v.ENDACCOUNT_TYPE == iEndAccountDailyData)
                {
                  //日结存储
                  InsertEndAccountDataDaily(_Transaction, v, dtEndAccountDataDaily);
                }
                else if (v.ENDACCOUNT_TYPE == iCheckAccountData || v.ENDACCOUNT_TYPE == iCheckAccountNewData)
                {
                  lstCheck.Add(v);
                  //稽核存储
                  InsertCheckAccount(_Transaction, v, dtCheckAccountData);
                }
              }
              // As in the old model, these run after all inserts, with the lists in input order.
              PostEndAccountNewDate(lstEnd);
              PostInspectionsNewDate(lstCheck);
            }
            #endregion
            break;
        }

      }
      return isOk;
    }

    #region 加油模块数据查询相关方法
    /// <summary>
    /// 给政务专用 统计页面数据 
    /// </summary>
    public static DataTable GetPersonSellData(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
    {
      DataTable dt = new DataTable();
      string whereSql = "";
      string sqlSearch = "";

      // ServerepartCode is placed inside IN (...) as given, so the caller passes a ready list such
      // as 'A01','A02'.
      whereSql += " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
      // Each time bound is optional and inclusive on SELL_ENDDATE. With both blank, every row for
      // the listed service areas is returned.
      if (!string.IsNullOrWhiteSpace(LastTime))
      {
        whereSql += " AND SELL_ENDDATE >= TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
      }

      if (!string.IsNullOrWhiteSpace(EndTime))
      {
        whereSql += " AND SELL_ENDDATE <= TO_DATE('" + EndTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
      }
      // WHERE 1 = 1 lets each condition in whereSql begin with AND, whichever of them are present.
      sqlSearch = string.Format(@"SELECT SERVERPART_ID,SERVERPARTCODE,SERVERPART_NAME,
    	            PROVINCE_CODE,SELL_ENDDATE,SELL_STARTDATE,SHOPCODE,SHOPNAME,
     	            MACHINECODE,CASHWORKER_CODE,CASHIER_NAME,TICKETCOUNT,CASH,
   	                TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,CREDITCARD,TICKETBILL,
    	            VIPPERSON,COSTBILL,OTHERPAY,CASHPAY,DIFFERENT_PRICE,DOWNLOAD_DATE,VALID 
                FROM 
                    HIGHWAY_SELLDATA.T_PERSONSELL 
                WHERE 
                    1 = 1{0}", whereSql);

      PERSONSELL bmp = new PERSONSELL(_Transaction);

      return bmp.ExecuteDataTable(sqlSearch, null, 0, 0);
    }


    #endregion



  }

}
