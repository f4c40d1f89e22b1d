/*
 * Reads, maps, writes and soft-deletes day-end settlement rows of HIGHWAY_SELLDATA.T_ENDACCOUNT
 * through an ENDACCOUNT object bound to the caller's Transaction. The list query builds a SQL
 * WHERE clause from the search parameters and runs it in the database. It then applies keyword
 * filtering, sorting and paging in memory on the returned DataTable, and maps each remaining row
 * with BindDataRowToModel, which the detail query also uses. The sync method either updates an
 * existing row and repeats that update on a _TEMP table, or draws a new key from SEQ_ENDACCOUNT
 * and inserts a row. Deletion sets VALID to 0 and keeps the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 日结帮助类
    /// </summary>
    public partial class EndaccountHelper
    {
        /// <summary>
        /// 获取服务器日结列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ENDACCOUNTModel> GetENDACCOUNTList(Transaction transaction, ref int TotalCount, SearchModel<ENDACCOUNTModel> searchModel)
        {
            List<ENDACCOUNTModel> lstendaccounts = new List<ENDACCOUNTModel>();
            // strWhere starts empty so that each condition added below can check whether it is the
            // first and choose " WHERE " or " AND " as its prefix.
            string strWhere="";
            string keyStrWhere="";

            // When SearchParameter is null, no condition is added and every row of the table is
            // read before the in-memory keyword filter and paging.
            if (searchModel.SearchParameter!=null)
            {
                // The six property names passed here are the search-only properties that the
                // explicit conditions below handle one by one.
                strWhere = OperationDataHelper<ENDACCOUNTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS", "SERVERPARTCODES", "SearchStartDate", "SearchEndDate", "SearchStatisticsStartDate", "SearchStatisticsEndDate");
                // The generic clause comes back without the keyword, so the prefix is added only
                // when something was produced; an empty result leaves strWhere empty for the
                // checks below.
                if (strWhere!="")
                {
                    strWhere = " WHERE " + strWhere;
                }
                // Every character other than a digit or comma is removed before the list is placed
                // in IN (...), so "12, 34" becomes "12,34".
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + Regex.Replace(searchModel.SearchParameter.SERVERPART_IDS, "[^0-9,]", "") + ")");
                }
                if (searchModel.SearchParameter.SERVERPARTCODES.TryParseToString() != "")
                {
                    // Single quotes are doubled and each comma becomes "','", so "A01,B02" yields
                    // SERVERPARTCODE IN ('A01','B02').
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "SERVERPARTCODE IN ('" + searchModel.SearchParameter.SERVERPARTCODES.Replace("'", "''").Replace(",", "','") + "')");
                }
                if (searchModel.SearchParameter.SearchStartDate.TryParseToString() != "")
                {
                    // Only the text before the first space is kept, so any time part is dropped
                    // and the lower bound is the start of that day, read with the YYYY/MM/DD mask.
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "ENDACCOUNT_DATE >= TO_DATE('" + searchModel.SearchParameter.SearchStartDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')");
                }
                if (searchModel.SearchParameter.SearchEndDate.TryParseToString() != "")
                {
                    // Adding 1 to an Oracle DATE moves it one day forward, so "< day + 1" includes
                    // every time on the end day itself.
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "ENDACCOUNT_DATE < TO_DATE('" + searchModel.SearchParameter.SearchEndDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1");
                }
                if (searchModel.SearchParameter.SearchStatisticsStartDate.TryParseToString() != "")
                {
                    // Same day-start lower bound as above, applied to STATISTICS_DATE.
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= TO_DATE('" + searchModel.SearchParameter.SearchStatisticsStartDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')");
                }
                if (searchModel.SearchParameter.SearchStatisticsEndDate.TryParseToString() != "")
                {
                    // Same exclusive next-day upper bound as above, so the whole statistics end
                    // day is included.
                    strWhere += ((strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE < TO_DATE('" + searchModel.SearchParameter.SearchStatisticsEndDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1");
                }
            }

            // When strWhere is not empty it begins with a space, so it can be appended directly
            // after the table name.
            DataTable dtENDACCOUNT = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT" + strWhere);
            // Keyword search runs in memory, not in SQL. Key is a comma-separated list of column
            // names, each compared with LIKE against Value and joined with OR. For example, Key
            // "SHOPNAME,MACHINECODE" with Value "A" gives "SHOPNAME like '%A%' or MACHINECODE like
            // '%A%'". A null Value becomes '%%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    keyStrWhere = keyStrWhere + (keyStrWhere == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (keyStrWhere != "")
            {
                // RowFilter uses DataColumn expression syntax, so every name in Key must be a
                // column of the selected table, or setting the filter throws.
                dtENDACCOUNT.DefaultView.RowFilter = keyStrWhere;
            }

            // SortStr uses DataView sort syntax, such as "ENDACCOUNT_DATE DESC". An empty string
            // keeps the database order.
            dtENDACCOUNT.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows the view shows, in sorted order, so the count and
            // paging below see the filtered and sorted result.
            dtENDACCOUNT = dtENDACCOUNT.DefaultView.ToTable();

            // TotalCount is taken after keyword filtering but before paging, so the caller
            // receives the full match count alongside one page of models.
            TotalCount = dtENDACCOUNT.Rows.Count;
            dtENDACCOUNT = CommonHelper.GetDataTableWithPageSize(dtENDACCOUNT, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drENDACCOUNT in dtENDACCOUNT.Rows)
            {
                ENDACCOUNTModel endaccountModel = new ENDACCOUNTModel();
                BindDataRowToModel(drENDACCOUNT, endaccountModel);
                lstendaccounts.Add(endaccountModel);
            }
            return lstendaccounts;
        }

        /// <summary>
        /// 将日结数据行绑定到日结对象
        /// </summary>
        /// <param name="drENDACCOUNT"></param>
        /// <param name="endaccountModel"></param>
        public static void BindDataRowToModel(DataRow drENDACCOUNT, ENDACCOUNTModel endaccountModel)
        {
            // Columns are read by name, so the table must contain every column listed in this
            // method; a missing one makes the DataRow indexer throw. DBNull converts to an empty
            // string. Numeric and date fields are therefore set only when the cell is non-empty,
            // which leaves the model's existing value otherwise. Plain string fields are always
            // assigned and get "" for DBNull.
            if (drENDACCOUNT["ENDACCOUNT_ID"].ToString() != "")
            {
                endaccountModel.ENDACCOUNT_ID = drENDACCOUNT["ENDACCOUNT_ID"].TryParseToInt(0);
            }
            if (drENDACCOUNT["SERVERPART_ID"].ToString() != "")
            {
                endaccountModel.SERVERPART_ID = drENDACCOUNT["SERVERPART_ID"].TryParseToInt(0);
            }
            endaccountModel.SERVERPART_NAME = drENDACCOUNT["SERVERPART_NAME"].ToString();
            endaccountModel.SERVERPARTCODE = drENDACCOUNT["SERVERPARTCODE"].ToString();
            endaccountModel.SHOPCODE = drENDACCOUNT["SHOPCODE"].ToString();
            endaccountModel.SHOPNAME = drENDACCOUNT["SHOPNAME"].ToString();
            endaccountModel.MACHINECODE = drENDACCOUNT["MACHINECODE"].ToString();
            // ENDACCOUNT_DATE and STATISTICS_DATE stay strings in the model, taken from the cell's
            // ToString. If the column holds a DateTime, the text follows the current culture's
            // date format. Whitespace-only cells are also skipped here.
            if (!string.IsNullOrWhiteSpace(drENDACCOUNT["ENDACCOUNT_DATE"].ToString()))
            {
                endaccountModel.ENDACCOUNT_DATE = drENDACCOUNT["ENDACCOUNT_DATE"].ToString();
            }
            if (drENDACCOUNT["ENDACCOUNT_STARTDATE"].ToString() != "")
            {
                // Unlike the two string date fields, ENDACCOUNT_STARTDATE and the other *_DATE
                // fields below are converted to DateTime values.
                endaccountModel.ENDACCOUNT_STARTDATE = drENDACCOUNT["ENDACCOUNT_STARTDATE"].TryParseToDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drENDACCOUNT["STATISTICS_DATE"].ToString()))
            {
                endaccountModel.STATISTICS_DATE = drENDACCOUNT["STATISTICS_DATE"].ToString();
            }
            if (drENDACCOUNT["PROVINCE_CODE"].ToString() != "")
            {
                endaccountModel.PROVINCE_CODE = drENDACCOUNT["PROVINCE_CODE"].TryParseToInt(0);
            }
            endaccountModel.ENDPERSONCODE = drENDACCOUNT["ENDPERSONCODE"].ToString();
            endaccountModel.WORKER_NAME = drENDACCOUNT["WORKER_NAME"].ToString();
            endaccountModel.CASHIER_NAME = drENDACCOUNT["CASHIER_NAME"].ToString();
            if (drENDACCOUNT["TICKETCOUNT"].ToString() != "")
            {
                endaccountModel.TICKETCOUNT = drENDACCOUNT["TICKETCOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TOTALCOUNT"].ToString() != "")
            {
                endaccountModel.TOTALCOUNT = drENDACCOUNT["TOTALCOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TOTALSELLAMOUNT"].ToString() != "")
            {
                endaccountModel.TOTALSELLAMOUNT = drENDACCOUNT["TOTALSELLAMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TOTALOFFAMOUNT"].ToString() != "")
            {
                endaccountModel.TOTALOFFAMOUNT = drENDACCOUNT["TOTALOFFAMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["CASH"].ToString() != "")
            {
                endaccountModel.CASH = drENDACCOUNT["CASH"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["CREDITCARD"].ToString() != "")
            {
                endaccountModel.CREDITCARD = drENDACCOUNT["CREDITCARD"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TICKETBILL"].ToString() != "")
            {
                endaccountModel.TICKETBILL = drENDACCOUNT["TICKETBILL"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["VIPPERSON"].ToString() != "")
            {
                endaccountModel.VIPPERSON = drENDACCOUNT["VIPPERSON"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["COSTBILL"].ToString() != "")
            {
                endaccountModel.COSTBILL = drENDACCOUNT["COSTBILL"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["OTHERPAY"].ToString() != "")
            {
                endaccountModel.OTHERPAY = drENDACCOUNT["OTHERPAY"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["CASHPAY"].ToString() != "")
            {
                endaccountModel.CASHPAY = drENDACCOUNT["CASHPAY"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["CASHPAY_DOWNLORD"].ToString() != "")
            {
                endaccountModel.CASHPAY_DOWNLORD = drENDACCOUNT["CASHPAY_DOWNLORD"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["DIFFERENT_PRICE"].ToString() != "")
            {
                endaccountModel.DIFFERENT_PRICE = drENDACCOUNT["DIFFERENT_PRICE"].TryParseToDouble(0d);
            }
            endaccountModel.DIFFERENCE_REASON = drENDACCOUNT["DIFFERENCE_REASON"].ToString();
            endaccountModel.DESCRIPTION_STAFF = drENDACCOUNT["DESCRIPTION_STAFF"].ToString();
            if (drENDACCOUNT["DESCRIPTION_DATE"].ToString() != "")
            {
                endaccountModel.DESCRIPTION_DATE = drENDACCOUNT["DESCRIPTION_DATE"].TryParseToDateTime();
            }
            endaccountModel.APPROVE_STAFF = drENDACCOUNT["APPROVE_STAFF"].ToString();
            if (drENDACCOUNT["APPROVE_DATE"].ToString() != "")
            {
                endaccountModel.APPROVE_DATE = drENDACCOUNT["APPROVE_DATE"].TryParseToDateTime();
            }
            endaccountModel.APPROVED_INFO = drENDACCOUNT["APPROVED_INFO"].ToString();
            if (drENDACCOUNT["TREATMENT_MARK"].ToString() != "")
            {
                // TREATMENT_MARK, VALID, OPERATE_TYPE and REVIEW_STATE are read as short, while
                // the other state and check flags are read as int.
                endaccountModel.TREATMENT_MARK = drENDACCOUNT["TREATMENT_MARK"].TryParseToShort((short)0);
            }
            if (drENDACCOUNT["DOWNLOAD_DATE"].ToString() != "")
            {
                endaccountModel.DOWNLOAD_DATE = drENDACCOUNT["DOWNLOAD_DATE"].TryParseToDateTime();
            }
            if (drENDACCOUNT["VALID"].ToString() != "")
            {
                endaccountModel.VALID = drENDACCOUNT["VALID"].TryParseToShort((short)0);
            }
            endaccountModel.ENDACCOUNT_DESC = drENDACCOUNT["ENDACCOUNT_DESC"].ToString();
            if (drENDACCOUNT["OPERATE_TYPE"].ToString() != "")
            {
                endaccountModel.OPERATE_TYPE = drENDACCOUNT["OPERATE_TYPE"].TryParseToShort((short)0);
            }
            if (drENDACCOUNT["TICKETCODE"].ToString() != "")
            {
                endaccountModel.TICKETCODE = drENDACCOUNT["TICKETCODE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["SELLCOUNT"].ToString() != "")
            {
                endaccountModel.SELLCOUNT = drENDACCOUNT["SELLCOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["FACTAMOUNT"].ToString() != "")
            {
                endaccountModel.FACTAMOUNT = drENDACCOUNT["FACTAMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TICKET_COUNT"].ToString() != "")
            {
                endaccountModel.TICKET_COUNT = drENDACCOUNT["TICKET_COUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["FACT_AMOUNT"].ToString() != "")
            {
                endaccountModel.FACT_AMOUNT = drENDACCOUNT["FACT_AMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TICKETCODE_SALE"].ToString() != "")
            {
                endaccountModel.TICKETCODE_SALE = drENDACCOUNT["TICKETCODE_SALE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["SELLCOUNT_SALE"].ToString() != "")
            {
                endaccountModel.SELLCOUNT_SALE = drENDACCOUNT["SELLCOUNT_SALE"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["FACTAMOUNT_SALE"].ToString() != "")
            {
                endaccountModel.FACTAMOUNT_SALE = drENDACCOUNT["FACTAMOUNT_SALE"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["TICKETCODE_CIGARETTE"].ToString() != "")
            {
                endaccountModel.TICKETCODE_CIGARETTE = drENDACCOUNT["TICKETCODE_CIGARETTE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["SELLCOUNT_CIGARETTE"].ToString() != "")
            {
                endaccountModel.SELLCOUNT_CIGARETTE = drENDACCOUNT["SELLCOUNT_CIGARETTE"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["FACTAMOUNT_CIGARETTE"].ToString() != "")
            {
                endaccountModel.FACTAMOUNT_CIGARETTE = drENDACCOUNT["FACTAMOUNT_CIGARETTE"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["SELLCOUNT_PROMOTION"].ToString() != "")
            {
                endaccountModel.SELLCOUNT_PROMOTION = drENDACCOUNT["SELLCOUNT_PROMOTION"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["FACTAMOUNT_PROMOTION"].ToString() != "")
            {
                endaccountModel.FACTAMOUNT_PROMOTION = drENDACCOUNT["FACTAMOUNT_PROMOTION"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["XCCHECK"].ToString() != "")
            {
                endaccountModel.XCCHECK = drENDACCOUNT["XCCHECK"].TryParseToInt(0);
            }
            if (drENDACCOUNT["QYCHECK"].ToString() != "")
            {
                endaccountModel.QYCHECK = drENDACCOUNT["QYCHECK"].TryParseToInt(0);
            }
            if (drENDACCOUNT["GSCHECK"].ToString() != "")
            {
                endaccountModel.GSCHECK = drENDACCOUNT["GSCHECK"].TryParseToInt(0);
            }
            if (drENDACCOUNT["CHECK_COUNT"].ToString() != "")
            {
                endaccountModel.CHECK_COUNT = drENDACCOUNT["CHECK_COUNT"].TryParseToInt(0);
            }
            endaccountModel.CHECK_INFO = drENDACCOUNT["CHECK_INFO"].ToString();
            if (drENDACCOUNT["CASH_CORRECT"].ToString() != "")
            {
                endaccountModel.CASH_CORRECT = drENDACCOUNT["CASH_CORRECT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["MOBILE_CORRECT"].ToString() != "")
            {
                endaccountModel.MOBILE_CORRECT = drENDACCOUNT["MOBILE_CORRECT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["SALE_CORRECT"].ToString() != "")
            {
                endaccountModel.SALE_CORRECT = drENDACCOUNT["SALE_CORRECT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["CORRECT_AMOUNT"].ToString() != "")
            {
                endaccountModel.CORRECT_AMOUNT = drENDACCOUNT["CORRECT_AMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["ONLINETICKET"].ToString() != "")
            {
                endaccountModel.ONLINETICKET = drENDACCOUNT["ONLINETICKET"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["ONLINEAMOUNT"].ToString() != "")
            {
                endaccountModel.ONLINEAMOUNT = drENDACCOUNT["ONLINEAMOUNT"].TryParseToDouble(0d);
            }
            if (drENDACCOUNT["REVIEW_STATE"].ToString() != "")
            {
                endaccountModel.REVIEW_STATE = drENDACCOUNT["REVIEW_STATE"].TryParseToShort((short)0);
            }
            if (drENDACCOUNT["AUDIT_STATE"].ToString() != "")
            {
                endaccountModel.AUDIT_STATE = drENDACCOUNT["AUDIT_STATE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["CIGARETTE_STATE"].ToString() != "")
            {
                endaccountModel.CIGARETTE_STATE = drENDACCOUNT["CIGARETTE_STATE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["PROMOTION_STATE"].ToString() != "")
            {
                endaccountModel.PROMOTION_STATE = drENDACCOUNT["PROMOTION_STATE"].TryParseToInt(0);
            }
            if (drENDACCOUNT["ONLINEBILL_STATE"].ToString() != "")
            {
                endaccountModel.ONLINEBILL_STATE = drENDACCOUNT["ONLINEBILL_STATE"].TryParseToInt(0);
            }
        }

        /// <summary>
        /// 获取服务器日结详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ENDACCOUNTId"></param>
        /// <returns></returns>
        public static ENDACCOUNTModel GetENDACCOUNTDetail(Transaction transaction, int ENDACCOUNTId)
        {
            // When no row matches, a new empty model is returned instead of null, so callers must
            // inspect a field such as ENDACCOUNT_ID to tell whether a record was found.
            ENDACCOUNTModel endaccountModel = new ENDACCOUNTModel();
            // The id is an int, so the concatenated text is always a plain number.
            string strWhere = "WHERE ENDACCOUNT_ID = " + ENDACCOUNTId;
            DataTable dtENDACCOUNT = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT " + strWhere);
            if (dtENDACCOUNT.Rows.Count > 0)
            {
                // Only the first row is mapped; ENDACCOUNT_ID is used as the table's key in the
                // sync and delete methods too.
                BindDataRowToModel(dtENDACCOUNT.Rows[0], endaccountModel);
            }
            return endaccountModel;
        }

        /// <summary>
        /// 同步单条服务器日结
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="endaccountModel"></param>
        /// <returns></returns>
        public static bool SynchroENDACCOUNT(Transaction transaction, ENDACCOUNTModel endaccountModel)
        {
            bool result = true;
            string strSql = string.Empty;
            string strSqlBack = string.Empty;
            List<string> lstCommonPropertyName = new List<string>();
            // dicDateType maps each date column to a ready-made SQL expression, either a TO_DATE
            // call or NULL, which is handed to the statement builder for that column.
            Dictionary<string, string> dicDateType = new Dictionary<string, string>();
            string strTableName = "HIGHWAY_SELLDATA.T_ENDACCOUNT";
            string strpk = "ENDACCOUNT_ID";
            string strSEQName = "SEQ_ENDACCOUNT";
            ENDACCOUNT bllENDACCOUNT = new ENDACCOUNT(transaction);

            // These are the same search-only properties the list query treats specially; they are
            // passed to the statement builder as lstCommonPropertyName.
            lstCommonPropertyName.Add("SERVERPART_IDS");
            lstCommonPropertyName.Add("SERVERPARTCODES");
            lstCommonPropertyName.Add("SearchStartDate");
            lstCommonPropertyName.Add("SearchEndDate");
            lstCommonPropertyName.Add("SearchStatisticsStartDate");
            lstCommonPropertyName.Add("SearchStatisticsEndDate");

            if (!string.IsNullOrWhiteSpace(endaccountModel.ENDACCOUNT_DATE))
            {
                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read. The parsed value is turned back into text with DateTime's default
                // ToString, so the 'YYYY/MM/DD HH24:MI:SS' mask matches only when the culture's
                // format has that layout.
                dicDateType.Add("ENDACCOUNT_DATE", "TO_DATE('" + DateTime.Parse(endaccountModel.ENDACCOUNT_DATE) + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else { dicDateType.Add("ENDACCOUNT_DATE", "NULL"); }
            // An empty or whitespace STATISTICS_DATE, like an empty ENDACCOUNT_DATE above, becomes
            // the literal NULL for that column.
            if (!string.IsNullOrWhiteSpace(endaccountModel.STATISTICS_DATE))
            {
                dicDateType.Add("STATISTICS_DATE", "TO_DATE('" + DateTime.Parse(endaccountModel.STATISTICS_DATE) + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else { dicDateType.Add("STATISTICS_DATE", "NULL"); }

            //赋值服务器代码
            if (string.IsNullOrWhiteSpace(endaccountModel.SERVERPARTCODE) && endaccountModel.SERVERPART_ID != null)
            {
                // When only SERVERPART_ID is known, the code and the province are copied from the
                // service-area record, and PROVINCE_CODE is overwritten even if it was set. This
                // must happen before the SQL is built so the filled values are written.
                var serverpartmodel = ServerpartHelper.GetSERVERPARTDetail(transaction, endaccountModel.SERVERPART_ID, null);
                endaccountModel.SERVERPARTCODE = serverpartmodel.SERVERPART_CODE;
                endaccountModel.PROVINCE_CODE = serverpartmodel.PROVINCE_CODE;
            }
            string strWhere = "";
            // With an id, the row must already exist: it is updated, or the method returns false
            // without writing anything. Without an id, a new key is drawn and a row is inserted.
            if (endaccountModel.ENDACCOUNT_ID != null)
            {
                strWhere = " WHERE ENDACCOUNT_ID = " + endaccountModel.ENDACCOUNT_ID;
                // 根据主键去检索是否有相同的记录
                DataTable dtEndaccount = bllENDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT" + strWhere);
                if (dtEndaccount.Rows.Count > 0)
                {
                    // The code passes 1 on this existing-row branch and 0 on the insert branch,
                    // and strWhere limits the statement to this ENDACCOUNT_ID.
                    strSql = OperationDataHelper<ENDACCOUNTModel>.GetTableExcuteSQL(endaccountModel, 1, strTableName, strpk, strSEQName, dicDateType, lstCommonPropertyName, strWhere);
                    // The same values and WHERE clause are aimed at the table name with a _TEMP
                    // suffix. This happens only on the update branch; on insert strSqlBack stays
                    // empty and no second statement runs.
                    strSqlBack = OperationDataHelper<ENDACCOUNTModel>.GetTableExcuteSQL(endaccountModel, 1, strTableName+ "_TEMP", strpk, strSEQName, dicDateType, lstCommonPropertyName, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //主键赋值
                DataTable dtSeq = bllENDACCOUNT.ExecuteDataTable("SELECT " + strSEQName + ".NEXTVAL FROM DUAL");
                // The key from NEXTVAL is stored on the model before the insert is built, so the
                // insert carries it and the caller's model holds the new id afterwards.
                endaccountModel.ENDACCOUNT_ID = dtSeq.Rows[0][0].TryParseToInt(0);
                strSql = OperationDataHelper<ENDACCOUNTModel>.GetTableExcuteSQL(endaccountModel, 0, strTableName, strpk, strSEQName, dicDateType, lstCommonPropertyName, "");
            }

            // Both statements run on the ENDACCOUNT object created from the caller's Transaction,
            // the main table first and the _TEMP table second. Exceptions from either one
            // propagate out of this method.
            bllENDACCOUNT.ExecuteNonQuery(strSql);

            if (!string.IsNullOrWhiteSpace(strSqlBack))
            {
                bllENDACCOUNT.ExecuteNonQuery(strSqlBack);
            }

            // The method returns true whenever it gets this far without an exception; false comes
            // only from the missing-row case above.
            return result;
        }

        /// <summary>
        /// 删除单条 日结信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ENDACCOUNTId"></param>
        /// <returns></returns>
        public static bool DeleteENDACCOUNT(Transaction transaction, int? ENDACCOUNTId)
        {
            bool result = false;
            // A null id returns false without touching the database.
            if (ENDACCOUNTId != null)
            {
                // This is a soft delete: the row stays and only VALID changes, so
                // GetENDACCOUNTDetail still finds it, and the list query returns it unless the
                // search conditions exclude it.
                string strSql = "UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT SET VALID = 0 WHERE ENDACCOUNT_ID = " + ENDACCOUNTId;
                // Success means at least one row was updated. An id with no row gives false, while
                // an already invalid row still returns true because the update still matches it.
                if (new ENDACCOUNT(transaction).ExecuteNonQuery(strSql) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
