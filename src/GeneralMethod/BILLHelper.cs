/*
 * Reads, writes and soft-deletes bill rows in FINANCE_STORAGE.T_BILL through a FINANCEPROINST data
 * object bound to the caller's transaction. GetBILLList builds WHERE text from the search model
 * and loads every matching row. It then filters by keyword, sorts, counts and pages in memory, and
 * maps each row with BindDataRowToModel. GetBILLDetail loads one bill with its detail lines and
 * approval records, and WriteBackInvoice uses it to find a bill by number, recompute the amounts
 * and save through SynchroBILL. SynchroBILL updates an existing row or inserts one with a
 * sequence-generated ID, then syncs the detail lines, and DeleteBILL sets BILL_STATE to 0, which
 * the default list filter hides.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 票据相关Common方法
    /// </summary>
    public class BILLHelper
    {
        /// <summary>
        /// 获取票据列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BILLModel> GetBILLList(global::SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<BILLSearchModel> searchModel)
        {
            // Filled only after filtering, sorting and paging, so it holds at most one page of
            // bills.
            List<BILLModel> billList = new List<BILLModel>();

            // Starts as null and is replaced by the default state filter further down when no
            // search parameter is given.
            string WhereSQL = null;
            string KeyWordSQL = "";

            if (searchModel.SearchParameter != null)
            {
                // The string array names the list and range parameters that the branches below
                // turn into clauses themselves.
                WhereSQL = OperationDataHelper<BILLModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new String[] { "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "MERCHANTS_IDS", "BILL_DATE_Start", "BILL_DATE_End", "ACCOUNTED_TYPES", "ACCOUNTED_DATE_Start", "ACCOUNTED_DATE_End" });
                // " WHERE " is prefixed only when text came back, so each later branch can test
                // WhereSQL == "" to choose between " WHERE " and " AND ".
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // SafeIdList strips the list down to digits, commas, whitespace and hyphens.
                    // For example "12,34" as the first clause gives " WHERE SERVERPART_ID IN
                    // (12,34)".
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    // Shop IDs are compared as text. Single quotes are doubled first, then each
                    // comma becomes quote-comma-quote, so "A1,B2" yields IN ('A1','B2').
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN ('" + searchModel.SearchParameter.SERVERPARTSHOP_IDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "MERCHANTS_ID IN (" + SafeIdList(searchModel.SearchParameter.MERCHANTS_IDS) + ")";
                }
                if (searchModel.SearchParameter.BILL_DATE_Start.TryParseToString() != "")
                {
                    // The date is parsed with DateTime.Parse, which throws on unparsable text, and
                    // is written unquoted as eight digits, so BILL_DATE is compared against a
                    // yyyyMMdd number.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILL_DATE >= " + DateTime.Parse(searchModel.SearchParameter.BILL_DATE_Start).ToString("yyyyMMdd"); ;
                }
                if (searchModel.SearchParameter.BILL_DATE_End.TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILL_DATE <= " + DateTime.Parse(searchModel.SearchParameter.BILL_DATE_End).ToString("yyyyMMdd"); ;
                }
                if (searchModel.SearchParameter.ACCOUNTED_TYPES.TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "ACCOUNTED_TYPE IN (" + SafeIdList(searchModel.SearchParameter.ACCOUNTED_TYPES) + ")";
                }
                if (searchModel.SearchParameter.ACCOUNTED_DATE_Start.TryParseToString() != "")
                {
                    // Accounting-date bounds are written as six digits (yyyyMM), unquoted.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "ACCOUNTED_DATE >= " + DateTime.Parse(searchModel.SearchParameter.ACCOUNTED_DATE_Start).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.ACCOUNTED_DATE_End.TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "ACCOUNTED_DATE <= " + DateTime.Parse(searchModel.SearchParameter.ACCOUNTED_DATE_End).ToString("yyyyMM");
                }
                // An explicit BILL_STATES list wins. Only when it is empty and BILL_STATE is null
                // is "BILL_STATE > 0" added, which hides the rows DeleteBILL set to 0.
                if (searchModel.SearchParameter.BILL_STATES.TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILL_STATE IN (" + SafeIdList(searchModel.SearchParameter.BILL_STATES) + ")";
                }
                else if (searchModel.SearchParameter.BILL_STATE == null)
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILL_STATE > 0";
                }
            }
            else
            {
                // Without search parameters, every bill whose state is above 0 is returned.
                WhereSQL = " WHERE BILL_STATE > 0";
            }
            // The whole matching set is loaded here, and the keyword filter, sort and paging below
            // all act on this in-memory table.
            DataTable billDt = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILL" + WhereSQL);

            // keyWord.Key holds comma-separated column names, each matched with a like on the same
            // value and joined by "or". Key "BILL_NO,MERCHANTS_NAME" with Value "ab" gives
            // "BILL_NO like '%ab%' or MERCHANTS_NAME like '%ab%'", and a null Value leaves the
            // pattern as '%%'.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    KeyWordSQL += (KeyWordSQL == "" ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''")) + "%'";
                }
            }
            if (KeyWordSQL != "")
            {
                // DataView RowFilter uses ADO.NET expression syntax, not database SQL, so this
                // filter runs on the loaded rows.
                billDt.DefaultView.RowFilter = KeyWordSQL;
            }

            // SortStr must be a DataView sort expression such as "BILL_ID DESC". ToTable then
            // copies the filtered, sorted view into a new table.
            billDt.DefaultView.Sort = searchModel.SortStr;

            billDt = billDt.DefaultView.ToTable();

            // Counted before paging, so TotalCount is the number of all filtered rows, not the
            // rows of the returned page.
            TotalCount = billDt.Rows.Count;

            // Only rows of the requested page are kept, using PageSize and PageIndex.
            billDt = CommonHelper.GetDataTableWithPageSize(billDt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in billDt.Rows)
            {
                BILLModel billModel = new BILLModel();
                BindDataRowToModel(dr, billModel);
                billList.Add(billModel);
            }
            return billList;
        }

        /// <summary>
        /// 过滤ID列表中的非法字符
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        private static string SafeIdList(string idList)
        {
            // Removes every character that is not a digit, comma, whitespace or hyphen, so
            // "1,2;x3" becomes "1,23".
            return Regex.Replace(idList, @"[^\d,\s\-]", "");
        }

        /// <summary>
        /// 把DataRow的数据绑定到BILLModel
        /// </summary>
        /// <param name="drBILL"></param>
        /// <param name="billModel"></param>
        public static void BindDataRowToModel(DataRow drBILL, BILLModel billModel)
        {
            // A DBNull cell gives "" from ToString, so numeric and date properties are assigned
            // only when the cell has text and otherwise keep their default. Text properties are
            // copied directly and turn a null cell into "".
            if (drBILL["BILL_ID"].ToString() != "")
            {
                billModel.BILL_ID = drBILL["BILL_ID"].TryParseToInt();
            }
            if (drBILL["BILL_TYPE"].ToString() != "")
            {
                billModel.BILL_TYPE = drBILL["BILL_TYPE"].TryParseToInt();
            }
            billModel.BILL_NO = drBILL["BILL_NO"].ToString();
            billModel.SERIAL_NO = drBILL["SERIAL_NO"].ToString();
            if (drBILL["BILL_TAXAMOUNT"].ToString() != "")
            {
                billModel.BILL_TAXAMOUNT = drBILL["BILL_TAXAMOUNT"].TryParseToDecimal();
            }
            if (drBILL["BILL_AMOUNT"].ToString() != "")
            {
                billModel.BILL_AMOUNT = drBILL["BILL_AMOUNT"].TryParseToDecimal();
            }
            if (drBILL["DUTY_PARAGRAPH"].ToString() != "")
            {
                billModel.DUTY_PARAGRAPH = drBILL["DUTY_PARAGRAPH"].TryParseToInt();
            }
            if (drBILL["INVOICE_TAXAMOUNT"].ToString() != "")
            {
                billModel.INVOICE_TAXAMOUNT = drBILL["INVOICE_TAXAMOUNT"].TryParseToDecimal();
            }
            if (drBILL["INVOICE_AMOUNT"].ToString() != "")
            {
                billModel.INVOICE_AMOUNT = drBILL["INVOICE_AMOUNT"].TryParseToDecimal();
            }
            if (drBILL["TAXTAIL_DIFFERENCE"].ToString() != "")
            {
                billModel.TAXTAIL_DIFFERENCE = drBILL["TAXTAIL_DIFFERENCE"].TryParseToDecimal();
            }
            if (drBILL["TAIL_DIFFERENCE"].ToString() != "")
            {
                billModel.TAIL_DIFFERENCE = drBILL["TAIL_DIFFERENCE"].TryParseToDecimal();
            }
            if (drBILL["TAX_PRICE"].ToString() != "")
            {
                billModel.TAX_PRICE = drBILL["TAX_PRICE"].TryParseToDecimal();
            }
            if (drBILL["SERVERPART_ID"].ToString() != "")
            {
                billModel.SERVERPART_ID = drBILL["SERVERPART_ID"].TryParseToInt();
            }
            billModel.SERVERPART_NAME = drBILL["SERVERPART_NAME"].ToString();
            billModel.SERVERPARTSHOP_ID = drBILL["SERVERPARTSHOP_ID"].ToString();
            billModel.SERVERPARTSHOP_NAME = drBILL["SERVERPARTSHOP_NAME"].ToString();
            if (drBILL["MERCHANTS_ID"].ToString() != "")
            {
                billModel.MERCHANTS_ID = drBILL["MERCHANTS_ID"].TryParseToInt();
            }
            billModel.MERCHANTS_NAME = drBILL["MERCHANTS_NAME"].ToString();
            billModel.BILL_PERSON = drBILL["BILL_PERSON"].ToString();
            if (!String.IsNullOrWhiteSpace(drBILL["BILL_DATE"].ToString()))
            {
                // BILL_DATE is held in the compact digit form that SynchroBILL writes and is
                // passed through TranslateDateTime to produce the model's date string.
                billModel.BILL_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBILL["BILL_DATE"].ToString());
            }
            billModel.BANK_NAME = drBILL["BANK_NAME"].ToString();
            billModel.BANK_ACCOUNT = drBILL["BANK_ACCOUNT"].ToString();
            billModel.TAXPAYER_IDENTIFYCODE = drBILL["TAXPAYER_IDENTIFYCODE"].ToString();
            billModel.INTERBANK_NO = drBILL["INTERBANK_NO"].ToString();
            billModel.TAXPAYER_CODE = drBILL["TAXPAYER_CODE"].ToString();
            if (drBILL["ACCOUNTED_TYPE"].ToString() != "")
            {
                // ACCOUNTED_TYPE and BILL_STATE are read as short values, unlike the int IDs.
                billModel.ACCOUNTED_TYPE = drBILL["ACCOUNTED_TYPE"].TryParseToShort();
            }
            if (!String.IsNullOrWhiteSpace(drBILL["ACCOUNTED_DATE"].ToString()))
            {
                // ACCOUNTED_DATE is stored in the same compact form as BILL_DATE and is converted
                // the same way.
                billModel.ACCOUNTED_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBILL["ACCOUNTED_DATE"].ToString());
            }
            billModel.DOWNLOAD_URL = drBILL["DOWNLOAD_URL"].ToString();
            if (drBILL["BILL_STATE"].ToString() != "")
            {
                billModel.BILL_STATE = drBILL["BILL_STATE"].TryParseToShort();
            }
            if (drBILL["STAFF_ID"].ToString() != "")
            {
                billModel.STAFF_ID = drBILL["STAFF_ID"].TryParseToInt();
            }
            billModel.STAFF_NAME = drBILL["STAFF_NAME"].ToString();
            if (drBILL["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is parsed straight to a date, unlike the two compact date columns
                // above.
                billModel.OPERATE_DATE = drBILL["OPERATE_DATE"].TryParseToDateTime();
            }
            billModel.BILL_DESC = drBILL["BILL_DESC"].ToString();

        }

        /// <summary>
        /// 获取票据详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BILLId"></param>
        /// <param name="BillNo"></param>
        /// <returns></returns>
        public static BILLModel GetBILLDetail(global::SuperMap.RealEstate.ServiceModel.Transaction transaction, int? BILLId, string BillNo)
        {
            // Returned as-is, with BILL_ID null, when no row matches, and callers such as
            // WriteBackInvoice read that as "not found".
            BILLModel billModel = new BILLModel();

            string WhereSQL = "";
            // The ID lookup takes precedence, and the bill number is used only when no ID is
            // given.
            if (BILLId != null)
            {
                WhereSQL = "WHERE BILL_ID = " + BILLId;
            }
            else if (!String.IsNullOrWhiteSpace(BillNo))
            {
                // Single quotes in the bill number are doubled so the value stays inside its
                // string literal.
                WhereSQL = "WHERE BILL_NO = '" + BillNo.Replace("'", "''") + "'";
            }
            else
            {
                // Neither key was given, so nothing is queried.
                return new BILLModel();
            }

            DataTable drBILL = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILL " + WhereSQL);
            // When several rows share a bill number, only the first row returned is used.
            if (drBILL.Rows.Count > 0)
            {
                // Once BILL_ID is bound, detail lines (first 9999, ordered by BILLDETAIL_ID) and
                // approval records matched by table name and bill ID (first 99, by approval date)
                // are loaded.
                BindDataRowToModel(drBILL.Rows[0], billModel);
                // 明细信息
                billModel.DetailList = BILLDETAILHelper.GetBILLDETAILList(transaction, new SearchModel<BILLDETAILModel> { SearchParameter = new BILLDETAILModel() { BILL_ID = billModel.BILL_ID }, PageIndex = 1, PageSize = 9999, SortStr = "BILLDETAIL_ID" });
                // 审批信息
                billModel.ApproveList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, new SearchModel<APPLYAPPROVEModel> { SearchParameter = new APPLYAPPROVEModel() { TABLE_ID = billModel.BILL_ID, TABLE_NAME = "FINANCE_STORAGE.T_BILL" }, PageIndex = 1, PageSize = 99, SortStr = "APPLYAPPROVE_DATE" });
            }
            return billModel;
        }

        /// <summary>
        /// 同步票据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="billModel"></param>
        /// <returns></returns>
        public static bool SynchroBILL(global::SuperMap.RealEstate.ServiceModel.Transaction transaction, BILLModel billModel)
        {
            // The method returns false only when an update targets a missing row. Otherwise it
            // returns true once the statements have run, and database errors propagate to the
            // caller.
            bool returnResult = true;
            string excuteSql = null;

            // Collects the search-only and list-valued properties of BILLModel, which are passed
            // to GetTableExcuteSQL together with the table, key and sequence names.
            List<string> withOutFieldStr = new List<string>();
            Dictionary<string, string> withOutConvertStr = new Dictionary<string, string>();

            string TableName = "FINANCE_STORAGE.T_BILL", keyField = "BILL_ID", sequenceName = "SEQ_BILL";

            SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST dacFINANCEPROINST = new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction);

            withOutFieldStr.Add("SERVERPART_IDS");
            withOutFieldStr.Add("SERVERPARTSHOP_IDS");
            withOutFieldStr.Add("MERCHANTS_IDS");
            withOutFieldStr.Add("BILL_DATE_Start");
            withOutFieldStr.Add("BILL_DATE_End");
            withOutFieldStr.Add("ACCOUNTED_TYPES");
            withOutFieldStr.Add("ACCOUNTED_DATE_Start");
            withOutFieldStr.Add("ACCOUNTED_DATE_End");
            withOutFieldStr.Add("DetailList");
            withOutFieldStr.Add("ApproveList");

            // Dates are rewritten as yyyyMMdd digits to match the numeric comparisons in
            // GetBILLList. An empty date becomes the literal NULL, and an unparsable one throws.
            if (!String.IsNullOrWhiteSpace(billModel.BILL_DATE))
            {
                withOutConvertStr.Add("BILL_DATE", DateTime.Parse(billModel.BILL_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                withOutConvertStr.Add("BILL_DATE", "NULL");
            }
            if (!String.IsNullOrWhiteSpace(billModel.ACCOUNTED_DATE))
            {
                // ACCOUNTED_DATE is stored with eight digits here, even though the list filter
                // bounds it with six.
                withOutConvertStr.Add("ACCOUNTED_DATE", DateTime.Parse(billModel.ACCOUNTED_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                withOutConvertStr.Add("ACCOUNTED_DATE", "NULL");
            }

            // With an ID set, the row is updated only if it still exists. A missing row returns
            // false before any statement runs, and the detail lines are not touched.
            if (billModel.BILL_ID != null)
            {
                //更新
                string whereSql = " WHERE BILL_ID = " + billModel.BILL_ID;

                if (dacFINANCEPROINST.ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILL" + whereSql).Rows.Count > 0)
                {
                    // The 1 selects update mode, restricted by the same WHERE text used for the
                    // existence check.
                    excuteSql = OperationDataHelper<BILLModel>.GetTableExcuteSQL(billModel, 1, TableName, keyField, sequenceName, withOutConvertStr, withOutFieldStr, whereSql);

                }
                else
                {
                    return false;
                }
            }
            else
            {
                //新增-表前缀字段
                DataTable dt = dacFINANCEPROINST.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL");
                // The next sequence value is fetched before the insert so the new ID is known
                // afterwards and can be given to the detail lines below. The 0 in the next call
                // selects insert mode.
                billModel.BILL_ID = dt.Rows[0][0].TryParseToInt();   //由于保存的需求，这里需要主动获取一下自增的ID
                excuteSql = OperationDataHelper<BILLModel>.GetTableExcuteSQL(billModel, 0, TableName, keyField, sequenceName, withOutConvertStr, withOutFieldStr, "");
            }
            // The bill row is written before the details so the details can refer to its ID.
            dacFINANCEPROINST.ExecuteNonQuery(excuteSql);

            if (billModel.DetailList != null)
            {
                foreach (BILLDETAILModel BILLDETAIL in billModel.DetailList)
                {
                    // Only detail lines without a parent ID are linked to this bill, and lines
                    // that already carry an ID keep it. Each line is then synced on its own
                    // through BILLDETAILHelper within the same transaction.
                    if (BILLDETAIL.BILL_ID == null)
                    {
                        BILLDETAIL.BILL_ID = billModel.BILL_ID;
                    }
                    BILLDETAILHelper.SynchroBILLDETAIL(transaction, BILLDETAIL);
                }
            }
            return returnResult;
        }

        /// <summary>
        /// 删除票据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BILLId"></param>
        /// <returns></returns>
        public static bool DeleteBILL(global::SuperMap.RealEstate.ServiceModel.Transaction transaction, int? BILLId)
        {
            // Soft delete: the row stays but its state becomes 0. A null ID returns false without
            // touching the database, and true means at least one row was updated.
            bool returnResult = false;
            if (BILLId != null)
            {
                string updateSql = "UPDATE FINANCE_STORAGE.T_BILL SET BILL_STATE = 0 WHERE BILL_ID = " + BILLId;
                if (new SuperMap.RealEstate.Finance.Storage.Business.FINANCEPROINST(transaction).ExecuteNonQuery(updateSql) > 0)
                {
                    returnResult = true;
                }
            }
            return returnResult;
        }

        /// <summary>
        /// 合税回写票据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="writeBackInvoiceModel"></param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public static bool WriteBackInvoice(global::SuperMap.RealEstate.ServiceModel.Transaction transaction, WriteBackInvoiceModel writeBackInvoiceModel, ref string ErrorMsg)
        {
            // Looked up by bill number only. A missing bill comes back as an empty model with
            // BILL_ID null and yields an error message.
            BILLModel billModel = GetBILLDetail(transaction, null, writeBackInvoiceModel.BillNo);
            if (billModel == null || billModel.BILL_ID == null)
            {
                ErrorMsg = "票据单号不存在！";
                return false;
            }
            billModel.SERIAL_NO = writeBackInvoiceModel.SerialNo;
            // The amount written back is treated as tax-inclusive.
            billModel.BILL_TAXAMOUNT = writeBackInvoiceModel.BillAmount;
            // The net amount removes the tax rate held in DUTY_PARAGRAPH as a percentage. With
            // BillAmount 113 and DUTY_PARAGRAPH 13, it is 113 / 1.13 = 100.00, and TAX_PRICE
            // becomes 13.
            billModel.BILL_AMOUNT = Math.Round(writeBackInvoiceModel.BillAmount / (1 + billModel.DUTY_PARAGRAPH.TryParseToDecimal() / 100), 2);
            billModel.TAX_PRICE = billModel.BILL_TAXAMOUNT - billModel.BILL_AMOUNT;
            // Both tail differences compare the bill against the invoice figures already on the
            // row. For example, an INVOICE_AMOUNT of 99.98 against 100.00 gives a TAIL_DIFFERENCE
            // of 0.02.
            billModel.TAXTAIL_DIFFERENCE = billModel.BILL_TAXAMOUNT - billModel.INVOICE_TAXAMOUNT;
            billModel.TAIL_DIFFERENCE = billModel.BILL_AMOUNT - billModel.INVOICE_AMOUNT;
            // The invoice's bill date becomes the accounting date, which SynchroBILL stores as
            // yyyyMMdd.
            billModel.ACCOUNTED_DATE = writeBackInvoiceModel.BillDate;
            billModel.DOWNLOAD_URL = writeBackInvoiceModel.DownloadUrl;
            // Whatever state the bill had, it leaves this method with state 9200.
            if (billModel.BILL_STATE != 9200)
            {
                billModel.BILL_STATE = 9200;
            }
            // BILL_ID is set, so SynchroBILL takes the update path. The detail lines loaded by
            // GetBILLDetail already carry this BILL_ID and are synced again as well.
            return SynchroBILL(transaction, billModel);
        }
    }
}
