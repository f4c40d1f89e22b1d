/*
 * Reads, saves, soft-deletes and confirms acceptance records for delivery orders, all in
 * SELLER_STORAGE tables through the caller's Transaction. GetACCEPTANCEList builds a SQL WHERE
 * clause from a search model and loads every matching row. It then applies keyword filtering,
 * sorting and paging in memory, and BindDataRowToModel turns each row into a model. CheckOrder
 * does the whole acceptance of one delivery order: it inserts the header and its detail rows and
 * applies supplier discounts through CalculatePrice. It then updates the delivery and purchase
 * records, commits the caller's transaction, and starts a background sync with a fresh
 * transaction. The two CalculatePrice overloads rewrite the ACCOUNT_* price and amount columns of
 * acceptance details from supplier settlement rows.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod.Seller;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 描述:ACCEPTANCEHelper
    /// </summary>
    public class ACCEPTANCEHelper
    {
        /// <summary>
        /// Returns one page of acceptance headers and writes into TotalCount the number of rows
        /// that matched before paging. The SQL WHERE comes from the search parameter, and the
        /// keyword, sort and page steps run on the loaded DataTable. When SearchParameter is null,
        /// only rows with ACCEPTANCE_STATE above zero are read, and the keyword and paging steps
        /// still apply.
        /// </summary>
        public static List<ACCEPTANCEModel> GetACCEPTANCEList(Transaction transaction, ref int TotalCount, SearchModel<ACCEPTANCEModel> searchModel, string DataTableName = "T_ACCEPTANCE")
        {
            var result = new List<AlsaRen.Common.Model.ACCEPTANCEModel>();
            string strWhere = "";
            string wheresql = "";
            if (searchModel.SearchParameter != null)
            {
                // The five names passed here are the range and list properties that the code below
                // turns into SQL by hand. SynchroACCEPTANCE uses the same five names as its skip
                // list.
                strWhere = OperationDataHelper<ACCEPTANCEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "ACCEPTANCE_DATE_Start", "ACCEPTANCE_DATE_End"
                        ,"ACCEPTANCE_STATES","EXPECTED_DATE_Start","EXPECTED_DATE_End"});
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }

                // Only the first 8 characters of the stored date are compared, against the parsed
                // bound formatted as yyyyMMdd. A value stored as yyyyMMddHHmmss therefore matches
                // on its day alone, and the time is ignored.
                if (searchModel.SearchParameter.ACCEPTANCE_DATE_Start.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(ACCEPTANCE_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.ACCEPTANCE_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.ACCEPTANCE_DATE_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(ACCEPTANCE_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.ACCEPTANCE_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.ACCEPTANCE_STATES.TryParseToString() != "")
                {
                    // Keeps only entries that parse as integers, after trimming. For example
                    // "4000, x,1000" becomes "4000,1000" before it goes into the IN list.
                    string acceptanceStates = string.Join(",", searchModel.SearchParameter.ACCEPTANCE_STATES.Split(',')
                        .Select(s => s.Trim()).Where(s => int.TryParse(s, out int state)));
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "ACCEPTANCE_STATE IN (" + acceptanceStates + ")";
                }
                else
                {
                    // With no state list, rows with state 0 are left out; DeleteACCEPTANCE marks
                    // deleted rows with that state. An explicit list that contains 0 brings those
                    // rows back.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "ACCEPTANCE_STATE > 0";
                }
                if (searchModel.SearchParameter.EXPECTED_DATE_Start.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(EXPECTED_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.EXPECTED_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EXPECTED_DATE_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(EXPECTED_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.EXPECTED_DATE_End).ToString("yyyyMMdd");
                }
            }
            else { strWhere = " WHERE ACCEPTANCE_STATE > 0"; }
            
            // The query carries no paging (both trailing arguments are 0), so every row that
            // matches the WHERE is loaded before the in-memory steps.
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE."+ DataTableName + strWhere, null, 0, 0);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names that all share one Value. For Key
                // "WAREHOUSE_NAME,SUPPLIER_NAME" and Value "A", the filter becomes
                // [WAREHOUSE_NAME] like '%A%' or [SUPPLIER_NAME] like '%A%'.
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in keys)
                {
                    wheresql += (wheresql == "" ? "" : " or ") + RowFilterColumn(key) + " like '%" + RowFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (wheresql != "")
            {
                dt.DefaultView.RowFilter = wheresql;
            }
            // The RowFilter and the Sort only shape the DefaultView. ToTable copies the filtered
            // rows in sorted order into a new table, which the count and the paging then work on.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();

            // Counted after the keyword filter and before paging, so it is the total across all
            // pages.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (System.Data.DataRow dataRow in dt.Rows)
            {
                var acceptanceModel = new ACCEPTANCEModel();
                BindDataRowToModel(dataRow, acceptanceModel);
                result.Add(acceptanceModel);
            }

            return result;
        }

        /// <summary>
        /// Wraps a trimmed column name in brackets for a DataView RowFilter, escaping backslash and
        /// closing bracket with a backslash. For example, " A]B " becomes [A\]B].
        /// </summary>
        private static string RowFilterColumn(string name)
        {
            return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Makes a value usable inside a RowFilter LIKE '%…%' pattern. The wildcard and bracket
        /// characters *, %, [ and ] are each wrapped in brackets so they match literally, and
        /// single quotes are doubled. A null value becomes an empty pattern. For example, "50%"
        /// becomes "50[%]" and "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string RowFilterLikeValue(string value)
        {
            var sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Copies one T_ACCEPTANCE row into the model. Each numeric column is assigned only when
        /// its text is non-empty, so a NULL column leaves the model's property as it was. String
        /// columns are always assigned. Every named column must exist in the row, because the
        /// DataRow indexer throws for an unknown column name.
        /// </summary>
        public static void BindDataRowToModel(DataRow drACCEPTANCE, ACCEPTANCEModel acceptanceModel)
        {
            if (drACCEPTANCE["ACCEPTANCE_ID"].ToString() != "")
            {
                acceptanceModel.ACCEPTANCE_ID = drACCEPTANCE["ACCEPTANCE_ID"].TryParseToInt();
            }
            if (drACCEPTANCE["PURCHASE_ID"].ToString() != "")
            {
                acceptanceModel.PURCHASE_ID = drACCEPTANCE["PURCHASE_ID"].TryParseToInt();
            }
            acceptanceModel.PURCHASE_CODE = drACCEPTANCE["PURCHASE_CODE"].ToString();
            if (drACCEPTANCE["GOODSDELIVER_ID"].ToString() != "")
            {
                acceptanceModel.GOODSDELIVER_ID = drACCEPTANCE["GOODSDELIVER_ID"].TryParseToInt();
            }
            acceptanceModel.GOODSDELIVER_CODE = drACCEPTANCE["GOODSDELIVER_CODE"].ToString();
            if (!string.IsNullOrWhiteSpace(drACCEPTANCE["ACCEPTANCE_DATE"].ToString()))
            {
                // The stored date text goes through TranslateDateTime and is kept as a string.
                // SynchroACCEPTANCE and CalculatePrice later feed it to DateTime.Parse.
                acceptanceModel.ACCEPTANCE_DATE = HZQR.Common.Common.Common.TranslateDateTime(drACCEPTANCE["ACCEPTANCE_DATE"].ToString());
            }
            acceptanceModel.ACCEPTANCE_PERSON = drACCEPTANCE["ACCEPTANCE_PERSON"].ToString();
            acceptanceModel.ACCEPTANCE_PERSONTEL = drACCEPTANCE["ACCEPTANCE_PERSONTEL"].ToString();
            if (drACCEPTANCE["SUPPLIER_ID"].ToString() != "")
            {
                acceptanceModel.SUPPLIER_ID = drACCEPTANCE["SUPPLIER_ID"].TryParseToInt();
            }
            acceptanceModel.SUPPLIER_NAME = drACCEPTANCE["SUPPLIER_NAME"].ToString();
            if (drACCEPTANCE["DELIVER_TYPE"].ToString() != "")
            {
                acceptanceModel.DELIVER_TYPE = drACCEPTANCE["DELIVER_TYPE"].TryParseToInt();
            }
            if (drACCEPTANCE["BILL_STATE"].ToString() != "")
            {
                acceptanceModel.BILL_STATE = drACCEPTANCE["BILL_STATE"].TryParseToShort();
            }
            if (drACCEPTANCE["SELLER_ID"].ToString() != "")
            {
                acceptanceModel.SELLER_ID = drACCEPTANCE["SELLER_ID"].TryParseToInt();
            }
            if (drACCEPTANCE["WAREHOUSE_ID"].ToString() != "")
            {
                acceptanceModel.WAREHOUSE_ID = drACCEPTANCE["WAREHOUSE_ID"].TryParseToInt();
            }
            acceptanceModel.WAREHOUSE_NAME = drACCEPTANCE["WAREHOUSE_NAME"].ToString();
            if (drACCEPTANCE["ACCEPTANCE_STATE"].ToString() != "")
            {
                acceptanceModel.ACCEPTANCE_STATE = drACCEPTANCE["ACCEPTANCE_STATE"].TryParseToShort();
            }
            if (drACCEPTANCE["STAFF_ID"].ToString() != "")
            {
                acceptanceModel.STAFF_ID = drACCEPTANCE["STAFF_ID"].TryParseToInt();
            }
            acceptanceModel.STAFF_NAME = drACCEPTANCE["STAFF_NAME"].ToString();
            if (drACCEPTANCE["OPERATE_DATE"].ToString() != "")
            {
                // Unlike the two date-string fields, OPERATE_DATE is parsed into a DateTime value.
                acceptanceModel.OPERATE_DATE = drACCEPTANCE["OPERATE_DATE"].TryParseToDateTime();
            }
            acceptanceModel.ACCEPTANCE_DESC = drACCEPTANCE["ACCEPTANCE_DESC"].ToString();
            if (!string.IsNullOrWhiteSpace(drACCEPTANCE["EXPECTED_DATE"].ToString()))
            {
                acceptanceModel.EXPECTED_DATE = HZQR.Common.Common.Common.TranslateDateTime(drACCEPTANCE["EXPECTED_DATE"].ToString());
            }
            if (drACCEPTANCE["BILLSITE_STATE"].ToString() != "")
            {
                acceptanceModel.BILLSITE_STATE = drACCEPTANCE["BILLSITE_STATE"].TryParseToShort();
            }
            if (drACCEPTANCE["ACCOUNTED_TYPE"].ToString() != "")
            {
                acceptanceModel.ACCOUNTED_TYPE = drACCEPTANCE["ACCOUNTED_TYPE"].TryParseToShort();
            }
        }

        /// <summary>
        /// Loads one acceptance, by ACCEPTANCE_ID when one is given and otherwise by
        /// GOODSDELIVER_ID = OrderId. There is no state filter, so soft-deleted rows are found too.
        /// When no row matches, the result is a fresh model whose ACCEPTANCE_ID is still null, and
        /// CheckOrder relies on that to detect an existing acceptance.
        /// </summary>
        public static ACCEPTANCEModel GetACCEPTANCEDetail(Transaction transaction, int? ACCEPTANCEId = null, int? OrderId = null)
        {
            var acceptanceModel = new ACCEPTANCEModel();
            string sqlWhere = !ACCEPTANCEId.HasValue ? "WHERE GOODSDELIVER_ID = " + OrderId : "WHERE ACCEPTANCE_ID = " + ACCEPTANCEId;

            var dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ACCEPTANCE " + sqlWhere, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], acceptanceModel);
            }
            return acceptanceModel;
        }

        /// <summary>
        /// Updates the acceptance when ACCEPTANCE_ID is set and inserts it when it is null. On
        /// insert the new id is written back into the model. Returns false only when the id is set
        /// but no row has it.
        /// </summary>
        public static bool SynchroACCEPTANCE(Transaction transaction, ACCEPTANCEModel acceptanceModel)
        {
            bool result = true;
            string strSql = "";
            List<string> skipList = new List<string>();
            Dictionary<string, string> DateList = new Dictionary<string, string>();

            string TableName = "SELLER_STORAGE.T_ACCEPTANCE";
            string TableKey = "ACCEPTANCE_ID";
            string SeqName = "SEQ_ACCEPTANCE";

            // One SELLERPROINST serves the existence check or the sequence read and also the final
            // write, all within the same transaction. The skip list below keeps the search-only
            // properties out of the generated SQL.
            SELLERPROINST sELLERPROINST = new SELLERPROINST(transaction);

            //设置需要跳过的字段
            skipList.Add("ACCEPTANCE_DATE_Start");
            skipList.Add("ACCEPTANCE_DATE_End");
            skipList.Add("ACCEPTANCE_STATES");
            skipList.Add("EXPECTED_DATE_Start");
            skipList.Add("EXPECTED_DATE_End");

            //设置需要转换的日期
            if (!string.IsNullOrWhiteSpace(acceptanceModel.ACCEPTANCE_DATE))
            {
                // Dates are rewritten as yyyyMMddHHmmss text for GetTableExcuteSQL. DateTime.Parse
                // throws if the model's date string does not parse.
                DateList.Add("ACCEPTANCE_DATE", DateTime.Parse(acceptanceModel.ACCEPTANCE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // An empty date is passed as the literal NULL, so the column is cleared rather
                // than left unchanged.
                DateList.Add("ACCEPTANCE_DATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(acceptanceModel.EXPECTED_DATE))
            {
                DateList.Add("EXPECTED_DATE", DateTime.Parse(acceptanceModel.EXPECTED_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                DateList.Add("EXPECTED_DATE", "NULL");
            }
            if (acceptanceModel.ACCEPTANCE_ID != null)
            {
                string strwhere = " WHERE " + TableKey + " = " + acceptanceModel.ACCEPTANCE_ID;
                // The update (mode 1) is built only after confirming that the row exists, and it
                // reuses the same WHERE clause.
                if (sELLERPROINST.ExecuteDataTable(string.Format("SELECT * FROM {0}{1}", TableName, strwhere), null, 0, 0).Rows.Count > 0)
                {
                    strSql = OperationDataHelper<ACCEPTANCEModel>.GetTableExcuteSQL(acceptanceModel, 1, TableName, TableKey, SeqName, DateList, skipList, strwhere);
                }
                else
                {
                    // Returns without writing anything when the id does not exist, so this path
                    // never inserts a row with a chosen id.
                    return false;
                }
            }
            else
            {
                // The new key is taken from the sequence before the INSERT. Callers such as
                // CheckOrder can then use acceptanceModel.ACCEPTANCE_ID for the detail rows right
                // after this call.
                var tab = sELLERPROINST.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL", null, 0, 0);
                //获取该记录自定义主键
                acceptanceModel.ACCEPTANCE_ID = tab.Rows[0][0].TryParseToInt(0);
                // Mode 0 builds the INSERT and is given no WHERE clause.
                strSql = OperationDataHelper<ACCEPTANCEModel>.GetTableExcuteSQL(acceptanceModel, 0, TableName, TableKey, SeqName, DateList, skipList, "");
            }
            // The affected-row count is not checked, so reaching this line always returns true.
            sELLERPROINST.ExecuteNonQuery(strSql, null);
            return result;
        }

        /// <summary>
        /// Soft delete: sets ACCEPTANCE_STATE to 0 instead of removing the row. Returns true only
        /// when at least one row changed, and a null id returns false without running SQL.
        /// </summary>
        public static bool DeleteACCEPTANCE(Transaction transaction, int? ACCEPTANCEId)
        {
            bool result = false;
            if (ACCEPTANCEId != null)
            {
                string strSql = "UPDATE SELLER_STORAGE.T_ACCEPTANCE SET ACCEPTANCE_STATE = 0 WHERE ACCEPTANCE_ID = " + ACCEPTANCEId;
                if (new SELLERPROINST(transaction).ExecuteNonQuery(strSql, null) > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Lists a member's acceptances shaped as MallOrderModel items, each with detail totals and
        /// images. The member id is matched as STAFF_ID, orderState is a comma-separated state
        /// list, and the dates bound ACCEPTANCE_DATE. Searching by detail keyword is done per
        /// acceptance after paging.
        /// </summary>
        public static List<MallOrderModel> GetAccetanceOrderList(Transaction transaction, ref int TotalCount, int? MembershipId, string orderState, string searchStartDate, string searchEndDate, string searchKeyName, string searchKeyValue, int pageIndex = 1, int pageSize = 20)
        {
            var list = new List<MallOrderModel>();
            SearchModel<ACCEPTANCEModel> searchModel = new SearchModel<ACCEPTANCEModel>
            {
                SearchParameter = new ACCEPTANCEModel { STAFF_ID = MembershipId, ACCEPTANCE_STATES = orderState, ACCEPTANCE_DATE_Start = searchStartDate, ACCEPTANCE_DATE_End = searchEndDate },
                PageIndex = pageIndex,
                PageSize = pageSize,
                SortStr = "ACCEPTANCE_STATE,ACCEPTANCE_DATE desc,ACCEPTANCE_ID"
            };
            // TotalCount comes from the header query. Headers dropped below for having no matching
            // detail still count, so the returned list can be shorter than the page while
            // TotalCount stays unchanged.
            var ACCEPTANCElist = GetACCEPTANCEList(transaction, ref TotalCount, searchModel);
            foreach (var item in ACCEPTANCElist)
            {
                string sql = "SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCE_ID = " + item.ACCEPTANCE_ID.ToString();
                var dt = new SELLERPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
                string wheresql = "";
                // Only one column and value are used here, so the " or " branch never adds a
                // second term. An empty keyword leaves the filter empty, and then every detail row
                // passes.
                if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
                {
                    wheresql += (wheresql == "" ? "" : " or ") + RowFilterColumn(searchKeyName) + " like '%" + RowFilterLikeValue(searchKeyValue) + "%'";
                }
                dt.DefaultView.RowFilter = wheresql;
                dt.DefaultView.Sort = "ACCEPTANCEDETAIL_ID";
                // The acceptance is included only when at least one of its detail rows passes the
                // keyword filter.
                if (dt.DefaultView.ToTable().Rows.Count > 0)
                {
                    // The images, the record count and the sums below are all taken from dt, which
                    // holds every detail row of the acceptance, not only the rows that matched the
                    // keyword.
                    var imglist = IMAGEHelper.GetBillImageList(transaction, dt);
                    var deliver = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction, item.GOODSDELIVER_ID.Value);

                    // RECORD_COUNT, TOTAL_COUNT and ORDER_AMOUNT are computed over all detail
                    // rows. Compute with an empty filter sums the whole column, for example
                    // STORAGE_PRICE values 10.5 and 4.5 give an ORDER_AMOUNT of 15.
                    var mallmodel = new MallOrderModel
                    {
                        SALEBILL_ID = item.ACCEPTANCE_ID.Value,
                        WAREHOUSE_NAME = item.WAREHOUSE_NAME,
                        SHOPNAME = deliver.SHOPNAME,
                        ADDRESS = deliver.DELIVERY_ADDRESS,
                        SALEBILL_CODE = item.GOODSDELIVER_CODE,
                        ORDER_PERSON = item.STAFF_NAME,
                        ORDER_PERSONTEL = item.ACCEPTANCE_PERSONTEL,
                        ORDER_DATE = item.OPERATE_DATE.ToString(),
                        SALEBILL_STATE = item.ACCEPTANCE_STATE,
                        SALEBILL_DESC = item.ACCEPTANCE_DESC,
                        RECORD_COUNT = dt.Rows.Count,
                        TOTAL_COUNT = dt.Compute("sum(TOTAL_COUNT)","").TryParseToDecimal(),
                        ORDER_AMOUNT = dt.Compute("sum(STORAGE_PRICE)", "").TryParseToDecimal(),
                        IMAGELIST_COUNT = imglist.Count,
                        IMAGELIST = imglist
                    };

                    list.Add(mallmodel);
                }
            }
            return list;
        }

        /// <summary>
        /// Accepts one delivery order: it inserts an acceptance and one detail row per checked
        /// line, and applies supplier pricing. It then saves the images, updates the delivery and
        /// purchase states and commits the caller's transaction. On success acceptanceModel holds
        /// the new acceptance. When an acceptance already exists for the order, acceptanceModel
        /// holds that one and the method returns false with nothing written.
        /// </summary>
        public static bool CheckOrder(Transaction transaction, CheckOrderDataModel checkOrderModel, ref ACCEPTANCEModel acceptanceModel)
        {
            var result = true;
            acceptanceModel = GetACCEPTANCEDetail(transaction, null, checkOrderModel.OrderId);
            // Guard against a duplicate acceptance: any existing row for this GOODSDELIVER_ID,
            // including one with state 0, stops the process.
            if (acceptanceModel.ACCEPTANCE_ID != null)
            {
                return false;
            }
            else
            {
                // The new header is copied from the delivery order and gets state 4000 and the
                // current time. STAFF_ID comes from MemberShipId, so MemberShipId must have a
                // value.
                var goodsdeliverModel = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction, checkOrderModel.OrderId);
                acceptanceModel = new ACCEPTANCEModel
                {
                    PURCHASE_ID = goodsdeliverModel.PURCHASE_ID.TryParseToInt(),
                    GOODSDELIVER_ID = goodsdeliverModel.GOODSDELIVER_ID,
                    GOODSDELIVER_CODE = goodsdeliverModel.GOODSDELIVER_CODE,
                    ACCEPTANCE_DATE = DateTime.Now.ToString(),
                    ACCEPTANCE_PERSON = goodsdeliverModel.GOODSDELIVER_STAFF,
                    ACCEPTANCE_PERSONTEL = goodsdeliverModel.GOODSDELIVER_STAFFTEL,
                    SUPPLIER_ID = goodsdeliverModel.SUPPLIER_ID,
                    SUPPLIER_NAME = goodsdeliverModel.SUPPLIER_NAME,
                    DELIVER_TYPE = goodsdeliverModel.DELIVER_TYPE,
                    SELLER_ID = goodsdeliverModel.SELLER_ID,
                    WAREHOUSE_ID = goodsdeliverModel.WAREHOUSE_ID,
                    WAREHOUSE_NAME = goodsdeliverModel.WAREHOUSE_NAME,
                    ACCEPTANCE_STATE = 4000,
                    STAFF_ID = checkOrderModel.MemberShipId.Value,
                    OPERATE_DATE = DateTime.Now,
                    ACCEPTANCE_DESC = checkOrderModel.OrderDesc,
                    BILL_STATE = goodsdeliverModel.BILL_STATE.TryParseToShort(),
                    BILLSITE_STATE = (short?)goodsdeliverModel.BILLSITE_STATE
                };
                // The staff name comes from the member's WeChat name, and the user record is the
                // fallback. If neither is found, STAFF_NAME stays unset.
                var staffModel = Member.GetMemberById(transaction, checkOrderModel.MemberShipId.Value);
                if (staffModel != null)
                {
                    acceptanceModel.STAFF_NAME = staffModel.WeChat_MemberName;
                }
                else
                {
                    var user = USERHelper.GetUSERDetail(transaction, checkOrderModel.MemberShipId.Value, false);
                    if (user != null)
                    {
                        if (user.USER_ID != null)
                        {
                            acceptanceModel.STAFF_NAME = user.USER_NAME;
                        }
                    }
                }

                bool lockingPurchase = false;
                // The linked purchase provides PURCHASE_CODE and EXPECTED_DATE. It is also updated
                // later, at most once, depending on lockingPurchase.
                PURCHASEModel PURCHASEModel = PURCHASEHelper.GetPURCHASEDetail(transaction, goodsdeliverModel.PURCHASE_ID.TryParseToInt());
                acceptanceModel.PURCHASE_CODE = PURCHASEModel.PURCHASE_CODE;
                acceptanceModel.EXPECTED_DATE = PURCHASEModel.PROINST_ENDDATE.TryParseToString();

                // The delivery order is saved with state 4000 before the acceptance is written.
                // Both writes sit in the same uncommitted transaction.
                goodsdeliverModel.DELIVER_STATE = 4000;
                GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, goodsdeliverModel);

                // This runs on the insert path because ACCEPTANCE_ID is null here. It gives
                // acceptanceModel its new id, which the detail rows need.
                if (!SynchroACCEPTANCE(transaction, acceptanceModel))
                {
                    result = false;
                }
                //读取配送单明细记录
                int totalCount = 0;
                // Loads up to 9999 detail rows of the delivery order; each checked line is matched
                // against these.
                SearchModel<GOODSDELIVERDETAILModel> searchModel = new SearchModel<GOODSDELIVERDETAILModel> { QueryType = 1, SearchParameter = new GOODSDELIVERDETAILModel { GOODSDELIVER_ID = checkOrderModel.OrderId }, PageIndex = 1, PageSize = 9999 };
                var goodsdeliverList = GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILList(transaction, ref totalCount, searchModel);

                foreach (CheckOrderDetailModel checkOrderDetail in checkOrderModel.checkOrderDetailList)
                {
                    // Each OrderDetailId must be one of this delivery's detail ids. Find returns
                    // null otherwise, and the property reads below would throw.
                    var goodsdeliverdetail = goodsdeliverList.Find(o => o.GOODSDELIVERDETAIL_ID == checkOrderDetail.OrderDetailId);
                    // The check runs until the first mismatch and stops once PASSPORT_GUID is "2".
                    // Any difference counts, more or fewer units than DELIVER_TOTALCOUNT, and it
                    // marks the purchase to be saved.
                    if (string.IsNullOrWhiteSpace(PURCHASEModel.PASSPORT_GUID) || PURCHASEModel.PASSPORT_GUID != "2")
                    {
                        //少配货了
                        if (checkOrderDetail.STORAGE_COUNT != goodsdeliverdetail.DELIVER_TOTALCOUNT.TryParseToDecimal())
                        {
                            PURCHASEModel.PASSPORT_GUID = "2";
                            lockingPurchase = true;
                        }
                    }

                    // The counted quantity, rounded to 2 places, becomes both STORAGE_COUNT and
                    // TOTAL_COUNT. Each amount is a unit price times the count, rounded to 2
                    // places; for example, an AVERAGE_PRICE of 3.456 and a count of 10 give 34.56.
                    // The ACCOUNT_* fields start equal to the storage values, and CalculatePrice
                    // may overwrite them later.
                    var newadetail = new ACCEPTANCEDETAILModel
                    {
                        ACCEPTANCE_ID = acceptanceModel.ACCEPTANCE_ID,
                        SELLERCOMMODITY_ID = goodsdeliverdetail.SELLERCOMMODITY_ID,
                        COMMODITY_CODE = goodsdeliverdetail.COMMODITY_CODE,
                        COMMODITY_BARCODE = goodsdeliverdetail.COMMODITY_BARCODE,
                        COMMODITY_BOXCODE = goodsdeliverdetail.BOX_BARCODE,
                        COMMODITY_NAME = goodsdeliverdetail.COMMODITY_NAME,
                        COMMODITY_RULE = goodsdeliverdetail.COMMODITY_RULE,
                        COMMODITY_WEIGHT = goodsdeliverdetail.COMMODITY_WEIGHT,
                        STORAGE_UNIT = goodsdeliverdetail.COMMODITY_UNIT,
                        UNIT_COUNT = goodsdeliverdetail.UNIT_COUNT,
                        STORAGE_COUNT = RealEstate_Extend.Round(checkOrderDetail.STORAGE_COUNT.TryParseToDouble(), 2),
                        TOTAL_COUNT = RealEstate_Extend.Round(checkOrderDetail.STORAGE_COUNT.TryParseToDouble(), 2),
                        PURCHASE_BOXPRICE = goodsdeliverdetail.COMMODITY_BOXSELLPRICE,
                        AVERAGE_PRICE = goodsdeliverdetail.AVERAGE_PRICE,
                        AVERAGE_PURCHASEPRICE = goodsdeliverdetail.AVERAGE_SELLPRICE,
                        STORAGE_PRICE = RealEstate_Extend.Round(((decimal)goodsdeliverdetail.AVERAGE_PRICE.Value * checkOrderDetail.STORAGE_COUNT).TryParseToDouble(), 2),
                        STORAGE_PURCHASEPRICE = RealEstate_Extend.Round(((decimal)goodsdeliverdetail.AVERAGE_SELLPRICE.Value * checkOrderDetail.STORAGE_COUNT).TryParseToDouble(), 2),
                        DUTY_PARAGRAPH = goodsdeliverdetail.DUTY_PARAGRAPH,
                        BILL_AVERAGETAXPRICE = goodsdeliverdetail.MOVING_AVERAGEPRICE,
                        BILL_AVERAGEPRICE = goodsdeliverdetail.MOVING_PURCHASEPRICE,
                        SELLDUTY_PARAGRAPH = goodsdeliverdetail.SELLDUTY_PARAGRAPH,
                        ACCOUNT_TAXPRICE = goodsdeliverdetail.AVERAGE_PRICE,
                        ACCOUNT_PRICE = goodsdeliverdetail.AVERAGE_SELLPRICE,
                        ACCOUNT_TAXAMOUNT = RealEstate_Extend.Round(((decimal)goodsdeliverdetail.AVERAGE_PRICE.Value * checkOrderDetail.STORAGE_COUNT).TryParseToDouble(),2),
                        ACCOUNT_AMOUNT = RealEstate_Extend.Round(((decimal)goodsdeliverdetail.AVERAGE_SELLPRICE.Value * checkOrderDetail.STORAGE_COUNT).TryParseToDouble(), 2),

                        STORAGE_DATE = DateTime.Now.ToString("yyyyMMddHHmmss").TryParseToInt(),
                        PRODUCTION_DATE = goodsdeliverdetail.PRODUCTION_DATE.TryParseToInt(),
                        GUARANTEE_DATE = goodsdeliverdetail.GUARANTEE_DATE.TryParseToInt(),
                        REMINDER_DATE = goodsdeliverdetail.REMINDER_DATE.TryParseToInt(),
                        GUARANTEE_MONTHS = goodsdeliverdetail.GUARANTEE_MONTHS,
                        SELLER_ID = acceptanceModel.SELLER_ID,
                        SUPPLIER_ID = acceptanceModel.SUPPLIER_ID,
                        SUPPLIER_NAME = acceptanceModel.SUPPLIER_NAME,
                        WAREHOUSE_ID = acceptanceModel.WAREHOUSE_ID,
                        WAREHOUSE_NAME = acceptanceModel.WAREHOUSE_NAME,
                        GOODSDELIVER_ID = goodsdeliverdetail.GOODSDELIVER_ID,
                        GOODSDELIVERDETAIL_ID = goodsdeliverdetail.GOODSDELIVERDETAIL_ID,
                        ACCEPTANCEDETAIL_DESC = goodsdeliverdetail.GOODSDELIVERDETAIL_DESC
                    };
                    //重新计算含税发票金额
                    if (newadetail.BILL_AVERAGETAXPRICE != null)
                    {
                        // The invoice amount uses the delivery's moving average price times the
                        // rounded count; for example, 2.5 × 4 gives 10.00. It is left unset when
                        // there is no moving average price.
                        newadetail.INVOICE_TAXAMOUNT = RealEstate_Extend.Round((newadetail.BILL_AVERAGETAXPRICE * newadetail.TOTAL_COUNT).Value,2);
                    }
                    //重新计算不含税发票金额
                    if (newadetail.BILL_AVERAGEPRICE != null)
                    {
                        newadetail.INVOICE_AMOUNT = RealEstate_Extend.Round((newadetail.BILL_AVERAGEPRICE * newadetail.TOTAL_COUNT).Value, 2);
                    }
                    //插入验货单记录
                    if (!ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(transaction, newadetail))
                    {
                        // Returning here skips the commit. The header and delivery changes written
                        // so far remain in the caller's uncommitted transaction.
                        return false;
                    }
                }

                // Supplier discounts are applied to the new acceptance's details, in the same
                // transaction, unless the warehouse type is 2. The details are already inserted at
                // this point, so CalculatePrice's UPDATE statements find them.
                var wareHouse = WAREHOUSEHelper.GetWAREHOUSEDetail(transaction,acceptanceModel.WAREHOUSE_ID.Value);
                if (wareHouse != null)
                {
                    if (wareHouse.WAREHOUSE_ID != null)
                    {
                        if (wareHouse.WAREHOUSE_TYPE.TryParseToInt() != 2)
                        {
                            CalculatePrice(transaction, acceptanceModel.ACCEPTANCE_ID,acceptanceModel.SUPPLIER_ID);
                        }
                    }
                }

                //影像资料
                if (checkOrderModel.imageArr != null)
                {
                    foreach (var img in checkOrderModel.imageArr)
                    {
                        // Each image record is saved as sent, inside the same transaction.
                        IMAGEHelper.SynchroIMAGE(transaction, img);
                    }
                }
                
                //考虑处理“采购单”的状态问题
                if (PURCHASEModel.PURCHASE_STATE < goodsdeliverModel.DELIVER_STATE.TryParseToInt())
                {
                    // The purchase state is only ever raised, here to the delivery state of 4000,
                    // and never lowered.
                    PURCHASEModel.PURCHASE_STATE = goodsdeliverModel.DELIVER_STATE.TryParseToInt();

                    lockingPurchase = true;
                }

                if (lockingPurchase)
                {
                    // The purchase is saved once, covering both the PASSPORT_GUID change and the
                    // state change.
                    PURCHASEHelper.SynchroPURCHASE(transaction, PURCHASEModel);
                }
                // This method commits the caller's transaction itself, so all the writes above
                // land together. The background work below runs only after this commit.
                transaction.Commit();

                //验收完成并且订单来源为服务区时，同步至服务区餐饮原材料业务
                int AcceptanceId = acceptanceModel.ACCEPTANCE_ID.Value;
                // The task is started and not awaited. Its outcome never changes the returned
                // result. It captures goodsdeliverModel and AcceptanceId and uses its own
                // Transaction, because the caller's transaction has just been committed.
                Task.Factory.StartNew(() =>
                {
                    Transaction transactionmain = new Transaction();
                    try
                    {
                        SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART serverPart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transactionmain);
                        serverPart.SERVERPART_ID_Encrypt = RealEstate_Extend.ToEncrypt(goodsdeliverModel.SERVERPART_IDS);
                        // The sync runs only when the delivery's SERVERPART_IDS, once encrypted,
                        // select a record whose STATISTICS_TYPE is "1000". Otherwise it only
                        // writes a log line.
                        if (serverPart.Select() && serverPart.STATISTICS_TYPE == "1000")
                        {
                            //订单来自服务区
                            LogUtil.WriteLog(null, "开始同步验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSAcceptance");
                            HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transactionmain, 21, AcceptanceId, "T_ACCEPTANCE", "SELLER_STORAGE", "开始同步验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】至服务区餐饮原材料业务", 0, 0);
                            // A business log entry is recorded before the sync and updated after
                            // it with success or failure text. Both entries are committed together
                            // with the sync's writes.
                            if (RawMaterialHelper.SynchroDataFromSAcceptance(transactionmain, goodsdeliverModel.SERVERPARTSHOP_ID.Value, AcceptanceId))
                            {
                                HZQR.Common.Common.BusinessHelper.UpdateBusinessLogCheckState(transactionmain, 21, AcceptanceId, "T_ACCEPTANCE", "SELLER_STORAGE", "服务区万佳验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步完成", 1, 1);
                            }
                            else
                            {
                                HZQR.Common.Common.BusinessHelper.UpdateBusinessLogCheckState(transactionmain, 21, AcceptanceId, "T_ACCEPTANCE", "SELLER_STORAGE", "服务区万佳验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步失败：订单相关信息不存在", 1, 1);
                            }
                            transactionmain.Commit();

                            LogUtil.WriteLog(null, "验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步完成", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSAcceptance");
                        }
                        else
                        {
                            LogUtil.WriteLog(null, "【" + goodsdeliverModel.GOODSDELIVER_CODE + "】不是服务区的验收单，不需要同步至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSAcceptance");
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any exception the sync's writes are rolled back. A separate log entry
                        // is then recorded and committed, so the failure stays visible.
                        transactionmain.Rollback();
                        LogUtil.WriteLog(ex, "验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步异常", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSAcceptance");
                        HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transactionmain, 21, AcceptanceId, "T_ACCEPTANCE", "SELLER_STORAGE", "服务区万佳验收单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步异常", 0, 0);
                        transactionmain.Commit();
                    }
                    finally
                    {
                        // The background transaction is released and disposed on every path.
                        transactionmain.Release();
                        transactionmain.Dispose();
                    }
                });
            }
            
            // False only if SynchroACCEPTANCE failed. Failures in the detail loop return false
            // earlier, and the existing-acceptance case returns false at the start.
            return result;
        }

        /// <summary>
        /// Recomputes the ACCOUNT_* columns for every acceptance of the given suppliers, with
        /// ACCEPTANCE_DATE optionally limited to a date range. It reads all states, including 0.
        /// Each acceptance's detail rows are updated in one statement, and the number of updated
        /// rows is logged.
        /// </summary>
        public static void CalculatePrice(Transaction transaction, string SupplierID, string startDate, string EndDate)
        {
            GOODSDELIVER goodsdeliver = new GOODSDELIVER(transaction);

            // Settlement rows for all suppliers that have a positive DISCOUNT_RATE are loaded once
            // and searched in memory for each acceptance.
            string strSql = "SELECT * FROM SELLER_STORAGE.T_SUPPLIERSETTLEMENT WHERE DISCOUNT_RATE > 0";
            var dt = goodsdeliver.ExecuteDataTable(strSql, null, 0, 0);

            string wherestr = "";
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                wherestr += " AND ACCEPTANCE_DATE >= " + DateTime.Parse(startDate).ToString("yyyyMMdd000000");
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // The end bound uses the suffix 240000, so any time on the end day (up to 235959)
                // is included.
                wherestr += " AND ACCEPTANCE_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd240000");
            }

            // SupplierID is a comma-separated list; entries that do not parse as integers are
            // dropped, as in GetACCEPTANCEList's state list.
            string supplierIds = string.Join(",", (SupplierID ?? "").Split(',')
                .Select(s => s.Trim()).Where(s => int.TryParse(s, out int supplier)));
            strSql = string.Format(@"SELECT ACCEPTANCE_ID,SUPPLIER_ID,ACCEPTANCE_DATE,GOODSDELIVER_CODE 
                FROM SELLER_STORAGE.T_ACCEPTANCE A WHERE SUPPLIER_ID IN ({0})" + wherestr, supplierIds);

            //循环所有验收单
            foreach (DataRow row in new GOODSDELIVER(transaction).ExecuteDataTable(strSql, null, 0, 0).Rows)
            {
                // The positions row[0] to row[3] follow the SELECT column order: ACCEPTANCE_ID,
                // SUPPLIER_ID, ACCEPTANCE_DATE, GOODSDELIVER_CODE. The date is normalised to
                // yyyyMMddHHmmss so it can be compared with EFFECTIVE_DATE.
                string AcceptanceDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(row[2].ToString())).ToString("yyyyMMddHHmmss");
                //供应商结算信息
                if (dt.Select("SUPPLIER_ID = " + row[1] + " AND EFFECTIVE_DATE <= " + AcceptanceDate).Length > 0)
                {
                    // The latest settlement row in effect on the acceptance date wins. Rows with
                    // EFFECTIVE_DATE values 20 and 30 against an acceptance date of 25 select the
                    // row with 20.
                    DataRow drAccount = dt.Select("SUPPLIER_ID = " + row[1] + " AND EFFECTIVE_DATE <= " + AcceptanceDate, "EFFECTIVE_DATE desc")[0];
                    if (drAccount["SUPPLIERPRICE_TYPE"].ToString() == "2000")//算按含税税率结算
                    {
                        // For SUPPLIERPRICE_TYPE "2000", the bill average prices are used when
                        // present (NVL) and the plain averages otherwise. The rate is
                        // DISCOUNT_RATE/100, for example 95 gives 0.95. A price of 10 then becomes
                        // a unit price of 9.5, rounded to 6 places, and the amount is that unit
                        // price times TOTAL_COUNT, rounded to 2 places.
                        strSql = string.Format(@"UPDATE 
                                    SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                                SET 
                                    ACCOUNT_TAXPRICE = ROUND(NVL(BILL_AVERAGETAXPRICE,AVERAGE_PRICE) * {0},6),
                                    ACCOUNT_PRICE = ROUND(NVL(BILL_AVERAGEPRICE,AVERAGE_PURCHASEPRICE) * {0},6),
                                    ACCOUNT_TAXAMOUNT = ROUND(ROUND(NVL(BILL_AVERAGETAXPRICE,AVERAGE_PRICE) * {0},6) * TOTAL_COUNT,2),
                                    ACCOUNT_AMOUNT = ROUND(ROUND(NVL(BILL_AVERAGEPRICE,AVERAGE_PURCHASEPRICE) * {0},6) * TOTAL_COUNT,2) 
                                WHERE 
                                    ACCEPTANCE_ID = {1}", drAccount["DISCOUNT_RATE"].TryParseToDecimal() / 100, row[0]);
                    }
                    else
                    {
                        // For other settlement types, only the plain average prices are
                        // discounted, with the same rounding.
                        strSql = string.Format(@"UPDATE 
                                    SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                                SET 
                                    ACCOUNT_TAXPRICE = ROUND(AVERAGE_PRICE * {0},6),
                                    ACCOUNT_PRICE = ROUND(AVERAGE_PURCHASEPRICE * {0},6),
                                    ACCOUNT_TAXAMOUNT = ROUND(ROUND(AVERAGE_PRICE * {0},6) * TOTAL_COUNT,2),
                                    ACCOUNT_AMOUNT = ROUND(ROUND(AVERAGE_PURCHASEPRICE * {0},6) * TOTAL_COUNT,2) 
                                WHERE 
                                    ACCEPTANCE_ID = {1}", drAccount["DISCOUNT_RATE"].TryParseToDecimal() / 100, row[0]);
                    }
                }
                else
                {
                    // With no settlement row in effect, the account columns are reset to the
                    // undiscounted averages and storage amounts. This also reverses any earlier
                    // discount.
                    strSql = string.Format(@"UPDATE 
                            SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                        SET 
                            ACCOUNT_TAXPRICE = AVERAGE_PRICE,
                            ACCOUNT_PRICE = AVERAGE_PURCHASEPRICE,
                            ACCOUNT_TAXAMOUNT = STORAGE_PRICE,
                            ACCOUNT_AMOUNT = STORAGE_PURCHASEPRICE 
                        WHERE 
                            ACCEPTANCE_ID = {0}", row[0]);
                }

                // Logs how many detail rows were updated, keyed by the delivery code of the
                // acceptance.
                int result = goodsdeliver.ExecuteNonQuery(strSql, null);
                LogUtil.WriteLog(null, row[3]?.ToString() + "同步记录" + result + "条", DateTime.Now.ToString("yyyyMMdd") + "_CalculatePrice");
            }
        }

        /// <summary>
        /// Same recomputation as the other overload, but scoped to one acceptance and/or one
        /// supplier. A null argument drops that condition. CheckOrder calls this for the acceptance
        /// it has just inserted.
        /// </summary>
        public static void CalculatePrice(Transaction transaction, int? acceptanceId, int? supplierId)
        {
            GOODSDELIVER goodsdeliver = new GOODSDELIVER(transaction);

            // Settlement rows are limited to the supplier when one is given; otherwise all rows
            // with a positive discount are loaded.
            string strSql = "SELECT * FROM SELLER_STORAGE.T_SUPPLIERSETTLEMENT WHERE DISCOUNT_RATE > 0" + (supplierId != null ? " AND SUPPLIER_ID = " + supplierId : "");
            var dt = goodsdeliver.ExecuteDataTable(strSql, null, 0, 0);

            int TotalCount = 0;
            // The acceptances are read through GetACCEPTANCEList with no state list, so its
            // default ACCEPTANCE_STATE > 0 filter applies. At most 9999 acceptances are taken, in
            // id order.
            SearchModel<ACCEPTANCEModel> searchModel = new SearchModel<ACCEPTANCEModel> { SearchParameter = new ACCEPTANCEModel { ACCEPTANCE_ID = acceptanceId, SUPPLIER_ID = supplierId }, PageIndex = 1, PageSize = 9999, SortStr = "ACCEPTANCE_ID" };
            //循环所有验收单
            foreach (var row in GetACCEPTANCEList(transaction, ref TotalCount, searchModel))
            {
                // ACCEPTANCE_DATE here is the text produced by BindDataRowToModel through
                // TranslateDateTime. It is reformatted to yyyyMMddHHmmss for the EFFECTIVE_DATE
                // comparison.
                string AcceptanceDate = DateTime.Parse(row.ACCEPTANCE_DATE).ToString("yyyyMMddHHmmss");
                //供应商结算信息
                if (dt.Select("SUPPLIER_ID = " + row.SUPPLIER_ID + " AND EFFECTIVE_DATE <= " + AcceptanceDate).Length > 0)
                {
                    DataRow drAccount = dt.Select("SUPPLIER_ID = " + row.SUPPLIER_ID + " AND EFFECTIVE_DATE <= " + AcceptanceDate, "EFFECTIVE_DATE desc")[0];
                    if (drAccount["SUPPLIERPRICE_TYPE"].ToString() == "2000")//算按含税税率结算
                    {
                        strSql = string.Format(@"UPDATE 
                                    SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                                SET 
                                    ACCOUNT_TAXPRICE = ROUND(NVL(BILL_AVERAGETAXPRICE,AVERAGE_PRICE) * {0},6),
                                    ACCOUNT_PRICE = ROUND(NVL(BILL_AVERAGEPRICE,AVERAGE_PURCHASEPRICE) * {0},6),
                                    ACCOUNT_TAXAMOUNT = ROUND(ROUND(NVL(BILL_AVERAGETAXPRICE,AVERAGE_PRICE) * {0},6) * TOTAL_COUNT,2),
                                    ACCOUNT_AMOUNT = ROUND(ROUND(NVL(BILL_AVERAGEPRICE,AVERAGE_PURCHASEPRICE) * {0},6) * TOTAL_COUNT,2) 
                                WHERE 
                                    ACCEPTANCE_ID = {1}", drAccount["DISCOUNT_RATE"].TryParseToDecimal() / 100, row.ACCEPTANCE_ID);
                    }
                    else
                    {
                        strSql = string.Format(@"UPDATE 
                                    SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                                SET 
                                    ACCOUNT_TAXPRICE = ROUND(AVERAGE_PRICE * {0},6),
                                    ACCOUNT_PRICE = ROUND(AVERAGE_PURCHASEPRICE * {0},6),
                                    ACCOUNT_TAXAMOUNT = ROUND(ROUND(AVERAGE_PRICE * {0},6) * TOTAL_COUNT,2),
                                    ACCOUNT_AMOUNT = ROUND(ROUND(AVERAGE_PURCHASEPRICE * {0},6) * TOTAL_COUNT,2) 
                                WHERE 
                                    ACCEPTANCE_ID = {1}", drAccount["DISCOUNT_RATE"].TryParseToDecimal() / 100, row.ACCEPTANCE_ID);
                    }
                }
                else
                {
                    strSql = string.Format(@"UPDATE 
                            SELLER_STORAGE.T_ACCEPTANCEDETAIL 
                        SET 
                            ACCOUNT_TAXPRICE = AVERAGE_PRICE,
                            ACCOUNT_PRICE = AVERAGE_PURCHASEPRICE,
                            ACCOUNT_TAXAMOUNT = STORAGE_PRICE,
                            ACCOUNT_AMOUNT = STORAGE_PURCHASEPRICE 
                        WHERE 
                            ACCEPTANCE_ID = {0}", row.ACCEPTANCE_ID);
                }

                int result = goodsdeliver.ExecuteNonQuery(strSql, null);
                LogUtil.WriteLog(null, row.GOODSDELIVER_CODE + "同步记录" + result + "条", DateTime.Now.ToString("yyyyMMdd") + "_CalculatePrice");
            }
            // The settlement table is cleared and disposed once every acceptance has been
            // processed.
            dt.Clear();
            dt.Dispose();
        }
    }
}
