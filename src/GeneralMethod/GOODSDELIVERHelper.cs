/*
 * Reads, writes, ships and reports delivery bills through a SELLERPROINST wrapper bound to the
 * caller's Transaction. The bills live in T_GOODSDELIVER and in views over it. List queries build
 * an Oracle WHERE clause as text and run it, then filter by keyword, sort and page the returned
 * DataTable in memory. QuoteFilterColumn and EscapeFilterLikeValue shape that in-memory DataView
 * RowFilter text, and BindDataRowToModel maps rows for both the list and detail reads.
 * DeliveryOrder loads a bill with GetGOODSDELIVERDetail, edits its lines, saves them through
 * SynchroGOODSDELIVER and commits or rolls back, then queues background tasks that push a message
 * and call DeliveryOrderSendRec on their own transactions.
 */
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using System.Data;
using HZQR.Common.Common;
using HZQR.Common;
using System.Threading.Tasks;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static methods and no state, so each method depends on the Transaction it is
    /// handed for its connection and commit scope.
    /// </summary>
    public class GOODSDELIVERHelper
    {
        #region 查询配送单列表
        /// <summary>
        /// Convenience overload that discards the total count and amount and leaves MinState at its
        /// default of 0.
        /// </summary>
        public static List<GOODSDELIVERModel> GetGOODSDELIVERList(Transaction transaction, SearchModel<GOODSDELIVERModel> searchModel, string DataTableName = "T_GOODSDELIVER")
        {
            int TotalCount = 0;
            decimal TotalAmount = 0;
            return GetGOODSDELIVERList(transaction, ref TotalCount, ref TotalAmount, searchModel, DataTableName);
        }
        /// <summary>
        /// Returns one page of bills matching searchModel. TotalCount and TotalAmount receive the
        /// row count and the ACTUAL_TAXAMOUNT sum over all matching rows before paging.
        /// DataTableName is appended straight after the SELLER_STORAGE schema prefix, so it must
        /// name a table or view there that has every column BindDataRowToModel reads. MinState is
        /// used only when SearchParameter is null.
        /// </summary>
        public static List<GOODSDELIVERModel> GetGOODSDELIVERList(Transaction transaction, ref int TotalCount, ref decimal TotalAmount, SearchModel<GOODSDELIVERModel> searchModel, string DataTableName = "T_GOODSDELIVER", int MinState = 0)
        {
            List<GOODSDELIVERModel> goodsdeliverList = new List<GOODSDELIVERModel>();
            string whereSql;
            string keySql = "";

            if (searchModel.SearchParameter != null)
            {
                // The three property names passed here are the ones this method turns into
                // conditions by hand below. Whatever GetWhereSQL returns is used as the base
                // condition, without a WHERE keyword.
                whereSql = OperationDataHelper<GOODSDELIVERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "DELIVER_DATE_Start", "DELIVER_DATE_End", "DELIVER_STATES");
                // Adding the keyword here lets each later clause test whether anything comes
                // before it, so it picks " WHERE " for the first condition and " AND " after that.
                if (whereSql != "") { whereSql = " WHERE " + whereSql; }
                if (searchModel.SearchParameter.DELIVER_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is kept, so a value that carries a time
                    // of day is cut to its date part. Quotes are doubled so the value stays inside
                    // the TO_DATE literal.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "DELIVER_DATE >= TO_DATE('" + searchModel.SearchParameter.DELIVER_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.DELIVER_DATE_End.TryParseToString() != "")
                {
                    // Testing for less than the end date plus one day keeps every time on the end
                    // date itself, so the range includes its whole last day.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "DELIVER_DATE < TO_DATE('" + searchModel.SearchParameter.DELIVER_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                if (searchModel.SearchParameter.DELIVER_STATES.TryParseToString() != "")
                {
                    // Every character other than digits and commas is removed, so input like
                    // "1000, 2000;x" becomes "1000,2000" and only numbers reach the IN list.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "DELIVER_STATE IN (" + Regex.Replace(searchModel.SearchParameter.DELIVER_STATES, "[^0-9,]", "") + ")";
                }
                else
                {
                    // When no state list is given, rows with DELIVER_STATE of 0 or below are left
                    // out.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "DELIVER_STATE > 0";
                }
            }
            else
            {
                // With no SearchParameter this is the only condition, and MinState acts as an
                // exclusive lower bound.
                whereSql = " WHERE DELIVER_STATE > " + MinState;
            }

            // The database query applies only the WHERE filters. Keyword matching, sorting and
            // paging happen afterwards on the returned table.
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE." + DataTableName + whereSql);

            // keyWord.Key may hold several column names separated by commas, and each column is
            // tested against the same keyWord.Value.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] _ketWord = searchModel.keyWord.Key.Split(',');
                foreach (var item in _ketWord)
                {
                    // Conditions are joined with " or ", so a row passes when any listed column
                    // contains the value. For example, Key "SHOPNAME,SUPPLIER_NAME" gives
                    // "[SHOPNAME] like '%v%' or [SUPPLIER_NAME] like '%v%'".
                    keySql += (keySql == "" ? "" : " or ") + QuoteFilterColumn(item) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }

            if (keySql != "")
            {
                // This is DataView filter syntax, not SQL, which is why column names are put in
                // brackets and wildcards escaped by the two helpers at the end of the class.
                dt.DefaultView.RowFilter = keySql;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows that pass the filter, in sorted order, so the count,
            // the sum and the paging all see the filtered set.
            dt = dt.DefaultView.ToTable();

            TotalCount = dt.Rows.Count;
            // Compute with an empty filter sums every row of the already filtered table, and the
            // result then goes through TryParseToDecimal.
            TotalAmount = dt.Compute("sum(ACTUAL_TAXAMOUNT)", "").TryParseToDecimal();
            // Paging comes after the totals, so TotalCount and TotalAmount describe every match
            // and not just the page returned.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                GOODSDELIVERModel goodsdeliver = new GOODSDELIVERModel();
                BindDataRowToModel(dr, goodsdeliver);
                goodsdeliverList.Add(goodsdeliver);
            }
            return goodsdeliverList;
        }

        /// <summary>
        /// Copies one row into the model by column name, so the row must contain every column named
        /// here; the DataRow indexer throws on a column it does not know. Numeric and date fields
        /// are set only when the cell text is non-empty. A database null gives an empty string from
        /// ToString, so null cells leave those properties as the model already had them. String
        /// fields are copied as text, and null cells become empty strings.
        /// </summary>
        public static void BindDataRowToModel(DataRow drGOODSDELIVER, GOODSDELIVERModel goodsdeliverModel)
        {
            if (drGOODSDELIVER["GOODSDELIVER_ID"].ToString() != "")
            {
                goodsdeliverModel.GOODSDELIVER_ID = drGOODSDELIVER["GOODSDELIVER_ID"].TryParseToInt();
            }
            goodsdeliverModel.GOODSDELIVER_CODE = drGOODSDELIVER["GOODSDELIVER_CODE"].ToString();
            goodsdeliverModel.PURCHASE_ID = drGOODSDELIVER["PURCHASE_ID"].ToString();
            goodsdeliverModel.GOODSDELIVER_STAFF = drGOODSDELIVER["GOODSDELIVER_STAFF"].ToString();
            goodsdeliverModel.GOODSDELIVER_STAFFTEL = drGOODSDELIVER["GOODSDELIVER_STAFFTEL"].ToString();
            if (drGOODSDELIVER["PRICE_TYPE"].ToString() != "")
            {
                goodsdeliverModel.PRICE_TYPE = drGOODSDELIVER["PRICE_TYPE"].TryParseToInt();
            }
            if (drGOODSDELIVER["DISPLAY_TAXFEE"].ToString() != "")
            {
                goodsdeliverModel.DISPLAY_TAXFEE = drGOODSDELIVER["DISPLAY_TAXFEE"].TryParseToDouble();
            }
            if (drGOODSDELIVER["DISPLAY_FEE"].ToString() != "")
            {
                goodsdeliverModel.DISPLAY_FEE = drGOODSDELIVER["DISPLAY_FEE"].TryParseToDouble();
            }
            if (drGOODSDELIVER["ACTUAL_TAXAMOUNT"].ToString() != "")
            {
                goodsdeliverModel.ACTUAL_TAXAMOUNT = drGOODSDELIVER["ACTUAL_TAXAMOUNT"].TryParseToDouble();
            }
            if (drGOODSDELIVER["ACTUAL_AMOUNT"].ToString() != "")
            {
                goodsdeliverModel.ACTUAL_AMOUNT = drGOODSDELIVER["ACTUAL_AMOUNT"].TryParseToDouble();
            }
            if (drGOODSDELIVER["SUPPLIER_ID"].ToString() != "")
            {
                goodsdeliverModel.SUPPLIER_ID = drGOODSDELIVER["SUPPLIER_ID"].TryParseToInt();
            }
            goodsdeliverModel.SUPPLIER_NAME = drGOODSDELIVER["SUPPLIER_NAME"].ToString();
            if (drGOODSDELIVER["SERVERPARTSHOP_ID"].ToString() != "")
            {
                goodsdeliverModel.SERVERPARTSHOP_ID = drGOODSDELIVER["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            // DELIVER_DATE is kept as the string form of the database value rather than parsed,
            // and a blank value leaves the property untouched.
            if (!string.IsNullOrWhiteSpace(drGOODSDELIVER["DELIVER_DATE"].ToString()))
            {
                goodsdeliverModel.DELIVER_DATE = drGOODSDELIVER["DELIVER_DATE"].ToString();
            }
            if (drGOODSDELIVER["DELIVER_TYPE"].ToString() != "")
            {
                goodsdeliverModel.DELIVER_TYPE = drGOODSDELIVER["DELIVER_TYPE"].TryParseToInt();
            }
            if (drGOODSDELIVER["DELIVER_STATE"].ToString() != "")
            {
                goodsdeliverModel.DELIVER_STATE = TypeParseExtenions.TryParseToShort(drGOODSDELIVER["DELIVER_STATE"]);
            }
            if (drGOODSDELIVER["DELIVER_VALID"].ToString() != "")
            {
                goodsdeliverModel.DELIVER_VALID = TypeParseExtenions.TryParseToShort(drGOODSDELIVER["DELIVER_VALID"]);
            }
            if (drGOODSDELIVER["PROINST_ENDDATE"].ToString() != "")
            {
                goodsdeliverModel.PROINST_ENDDATE = TypeParseExtenions.TryParseToDateTime(drGOODSDELIVER["PROINST_ENDDATE"]);
            }
            if (drGOODSDELIVER["BILL_TYPE"].ToString() != "")
            {
                goodsdeliverModel.BILL_TYPE = TypeParseExtenions.TryParseToShort(drGOODSDELIVER["BILL_TYPE"]);
            }
            if (drGOODSDELIVER["BILL_STATE"].ToString() != "")
            {
                goodsdeliverModel.BILL_STATE = drGOODSDELIVER["BILL_STATE"].TryParseToInt();
            }
            if (drGOODSDELIVER["STAFF_ID"].ToString() != "")
            {
                goodsdeliverModel.STAFF_ID = drGOODSDELIVER["STAFF_ID"].TryParseToInt();
            }
            if (drGOODSDELIVER["SELLER_ID"].ToString() != "")
            {
                goodsdeliverModel.SELLER_ID = drGOODSDELIVER["SELLER_ID"].TryParseToInt();
            }
            goodsdeliverModel.GOODSDELIVER_DESC = drGOODSDELIVER["GOODSDELIVER_DESC"].ToString();
            if (drGOODSDELIVER["WAREHOUSE_ID"].ToString() != "")
            {
                goodsdeliverModel.WAREHOUSE_ID = drGOODSDELIVER["WAREHOUSE_ID"].TryParseToInt();
            }
            goodsdeliverModel.WAREHOUSE_NAME = drGOODSDELIVER["WAREHOUSE_NAME"].ToString();
            if (drGOODSDELIVER["PRINT_COUNT"].ToString() != "")
            {
                goodsdeliverModel.PRINT_COUNT = drGOODSDELIVER["PRINT_COUNT"].TryParseToInt();
            }
            goodsdeliverModel.STAFF_NAME = drGOODSDELIVER["STAFF_NAME"].ToString();
            if (drGOODSDELIVER["OPERATE_DATE"].ToString() != "")
            {
                goodsdeliverModel.OPERATE_DATE = drGOODSDELIVER["OPERATE_DATE"].TryParseToDateTime();
            }

            goodsdeliverModel.SERVERPART_IDS = drGOODSDELIVER["SERVERPART_IDS"].ToString();
            goodsdeliverModel.SERVERPART_NAME = drGOODSDELIVER["SERVERPART_NAME"].ToString();
            goodsdeliverModel.SERVERPARTSHOP_IDS = drGOODSDELIVER["SERVERPARTSHOP_IDS"].ToString();
            goodsdeliverModel.SHOPNAME = drGOODSDELIVER["SHOPNAME"].ToString();
            if (drGOODSDELIVER["SALESTOREPROINST_ID"].ToString() != "")
            {
                goodsdeliverModel.SALESTOREPROINST_ID = drGOODSDELIVER["SALESTOREPROINST_ID"].TryParseToInt();
            }
            goodsdeliverModel.DELIVERY_ADDRESS = drGOODSDELIVER["DELIVERY_ADDRESS"].ToString();
        }
        #endregion

        #region 获取配送单明细
        /// <summary>
        /// Returns a filled model when a row with this id exists and a fresh, unfilled model
        /// otherwise. Callers such as DeliveryOrder tell the two apart by checking GOODSDELIVER_ID.
        /// </summary>
        public static GOODSDELIVERModel GetGOODSDELIVERDetail(Transaction transaction, int GOODSDELIVERId)
        {
            GOODSDELIVERModel goodsdeliverModel = new GOODSDELIVERModel();
            string whereSql = "WHERE GOODSDELIVER_ID = " + GOODSDELIVERId;
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVER " + whereSql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], goodsdeliverModel);
            }
            return goodsdeliverModel;
        }
        #endregion

        #region 同步配送单信息
        /// <summary>
        /// When GOODSDELIVER_ID is set and the row exists, updates it; when the id is set but no
        /// row has it, returns false without writing. When GOODSDELIVER_ID is null, inserts the
        /// bill under a new sequence id, which the model then carries. The SQL text comes from
        /// OperationDataHelper.GetTableExcuteSQL, with mode 1 for an update and 0 for an insert.
        /// </summary>
        public static bool SynchroGOODSDELIVER(Transaction transaction, GOODSDELIVERModel goodsdeliverModel)
        {
            bool result = true;

            string sqlString;//执行过程中的sql语句临时存放
            List<string> DateSearchNameList = new List<string>();
            Dictionary<string, string> SqlValues = new Dictionary<string, string>();

            string TableName = "SELLER_STORAGE.T_GOODSDELIVER";
            string PKColumn = "GOODSDELIVER_ID";
            string seqName = "SEQ_GOODSDELIVER";

            SELLERPROINST bEntites = new SELLERPROINST(transaction);

            // These names are search-only properties, passed to the SQL builder together with the
            // model.
            DateSearchNameList.Add("DELIVER_DATE_Start");
            DateSearchNameList.Add("DELIVER_DATE_End");
            DateSearchNameList.Add("DELIVER_STATES");

            if (!string.IsNullOrWhiteSpace(goodsdeliverModel.DELIVER_DATE))
            {
                // DELIVER_DATE is supplied in SqlValues as a ready SQL expression, parsed from the
                // model's string so the column is written as a date. A string that cannot be
                // parsed makes DateTime.Parse throw before any SQL runs.
                SqlValues.Add("DELIVER_DATE", "TO_DATE('" + DateTime.Parse(goodsdeliverModel.DELIVER_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A blank date is written as SQL NULL rather than left as it was.
                SqlValues.Add("DELIVER_DATE", "NULL");
            }
            //2.判断操作数据模式（insert/update）
            if (goodsdeliverModel.GOODSDELIVER_ID != null)
            {
                string PKString = " WHERE GOODSDELIVER_ID = " + goodsdeliverModel.GOODSDELIVER_ID.ToString();
                // An id that matches no row ends the method with false, which DeliveryOrder
                // reports as a failed shipment.
                if (bEntites.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVER" + PKString).Rows.Count > 0)
                {
                    sqlString = OperationDataHelper<GOODSDELIVERModel>.GetTableExcuteSQL(goodsdeliverModel, 1, TableName, PKColumn, seqName, SqlValues, DateSearchNameList, PKString);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is set on the model before the insert SQL is built from
                // it, so the caller sees the new id afterwards.
                DataTable DbDTTemp = bEntites.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                goodsdeliverModel.GOODSDELIVER_ID = DbDTTemp.Rows[0][0].TryParseToInt();
                sqlString = OperationDataHelper<GOODSDELIVERModel>.GetTableExcuteSQL(goodsdeliverModel, 0, TableName, PKColumn, seqName, SqlValues, DateSearchNameList, "");
            }
            //3.执行插入或修改
            bEntites.ExecuteNonQuery(sqlString);
            // True is returned whenever the statement runs without throwing, whatever number of
            // rows it touched.
            return result;
        }
        #endregion

        #region 删除配送单
        /// <summary>
        /// Sets GOODSDELIVER_STATE to 0 instead of removing the row. Returns true only if at least
        /// one row changed, and false for a null id.
        /// </summary>
        public static bool DeleteGOODSDELIVER(Transaction transaction, int? GOODSDELIVERId)
        {
            bool result = false;
            if (GOODSDELIVERId != null && GOODSDELIVERId.HasValue)
            {
                string sqlString = "UPDATE SELLER_STORAGE.T_GOODSDELIVER SET GOODSDELIVER_STATE = 0 WHERE GOODSDELIVER_ID = " + GOODSDELIVERId.ToString();
                if (new SELLERPROINST(transaction).ExecuteNonQuery(sqlString) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region 查询服务区小站订单
        /// <summary>
        /// 查询服务区小站订单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="TotalAmount">订单总数量</param>
        /// <param name="WeChat_AppId"></param>
        /// <param name="MembershipId"></param>
        /// <param name="orderState"></param>
        /// <param name="searchKeyName"></param>
        /// <param name="searchKeyValue"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static List<MallOrderModel> GetMallOrderList(Transaction transaction, ref int TotalCount, ref decimal TotalAmount, string WeChat_AppId, int? MembershipId, string orderState, string searchStartDate, string searchEndDate, string searchKeyName, string searchKeyValue, int pageIndex = 1, int pageSize = 20)
        {
            List<MallOrderModel> list = new List<MallOrderModel>();

            // For the supplier app id, the caller is resolved to a business member whose
            // SupplierName scopes the search. For any other app id no member is looked up, and
            // MembershipId is used as STAFF_ID.
            var member = WeChat_AppId == "wx_supplier_appid_placeholder" ? Member.GetBusinessMember(transaction, MembershipId.Value, WeChat_AppId) : null;
            var SupplierName = member != null ? member.SupplierName : "";
            // A supplier account with no supplier name gets null rather than an empty list, so
            // callers must handle both.
            if (WeChat_AppId == "wx_supplier_appid_placeholder" && string.IsNullOrWhiteSpace(SupplierName))
            {
                return null;
            }

            // SearchParameter is always set here, so the list query always takes its
            // filter-building branch. DELIVER_VALID = 1 and the STAFF_ID or SUPPLIER_NAME scope go
            // to GetWhereSQL together with the state and date filters.
            SearchModel<GOODSDELIVERModel> serchModel = new SearchModel<GOODSDELIVERModel>()
            {
                SearchParameter = new GOODSDELIVERModel()
                 {
                     DELIVER_VALID = 1,
                     STAFF_ID = WeChat_AppId == "wx_supplier_appid_placeholder" ? null : MembershipId,
                     SUPPLIER_NAME = WeChat_AppId == "wx_supplier_appid_placeholder" ? SupplierName : "",
                     DELIVER_STATES = orderState,
                     DELIVER_DATE_Start = searchStartDate,
                     DELIVER_DATE_End = searchEndDate
                 },
                PageIndex = pageIndex,
                PageSize = pageSize,
                SortStr = "DELIVER_STATE,DELIVER_DATE desc,GOODSDELIVER_ID"
            };

            //获取配送单列表
            var deliverList = GetGOODSDELIVERList(transaction, ref TotalCount, ref TotalAmount, serchModel, "V_GOODSDELIVER_AH", WeChat_AppId == "wx_supplier_appid_placeholder" ? 1009 : 0);

            // Each bill on the page is kept only if its detail rows pass the optional keyword
            // filter. TotalCount and TotalAmount were fixed by the list query before this loop, so
            // they also count bills this loop may leave out.
            foreach (var deliverModel in deliverList)
            {
                DataTable deliverDetailDt;
                string whereSql = "";

                // Only one column name is used here, and the same condition is rebuilt for every
                // bill.
                if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
                {
                    whereSql += (whereSql == "" ? "" : " or ") + QuoteFilterColumn(searchKeyName) + " like '%" + EscapeFilterLikeValue(searchKeyValue) + "%'";
                }

                decimal ORDER_COUNT, ORDER_AMOUNT;

                // Bills above state 3050 read quantities and amounts from T_ACCEPTANCEDETAIL,
                // matching ACCEPTANCE_ID to the bill id. Bills at 3050 or below use the delivery
                // detail table.
                if (deliverModel.DELIVER_STATE > 3050)
                {
                    //获取配送单的数量和金额
                    deliverDetailDt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCE_ID = " + deliverModel.GOODSDELIVER_ID);
                    deliverDetailDt.DefaultView.RowFilter = whereSql;
                    deliverDetailDt.DefaultView.Sort = "ACCEPTANCEDETAIL_ID";
                    // Compute gets an empty filter, so these sums cover every detail row of the
                    // bill even when the view filter above hides some of them.
                    ORDER_COUNT = deliverDetailDt.Compute("sum(TOTAL_COUNT)", "").TryParseToDecimal();
                    ORDER_AMOUNT = deliverDetailDt.Compute("sum(STORAGE_PRICE)", "").TryParseToDecimal();
                }
                else
                {
                    //获取配送单的数量和金额
                    deliverDetailDt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVER_ID = " + deliverModel.GOODSDELIVER_ID);
                    deliverDetailDt.DefaultView.RowFilter = whereSql;
                    deliverDetailDt.DefaultView.Sort = "GOODSDELIVERDETAIL_ID";
                    ORDER_COUNT = deliverDetailDt.Compute("sum(DELIVER_TOTALCOUNT)", "").TryParseToDecimal();
                    ORDER_AMOUNT = deliverDetailDt.Compute("sum(DELIVER_PRICE)", "").TryParseToDecimal();
                }

                // The filtered view decides whether the bill is listed. With a keyword, a bill is
                // listed only if at least one detail row matches; without one, the empty filter
                // keeps every bill that has detail rows.
                if (deliverDetailDt.DefaultView.ToTable().Rows.Count > 0)
                {
                    //获取采购单
                    PURCHASEModel purchaseModel = PURCHASEHelper.GetPURCHASEDetail(transaction, deliverModel.PURCHASE_ID.TryParseToInt());

                    //获取配送单图片
                    List<Model.Seller.IMAGEModel> billImages = Seller.IMAGEHelper.GetBillImageList(transaction, deliverDetailDt);

                    // RECORD_COUNT counts all detail rows, in line with the unfiltered sums.
                    MallOrderModel mallOrderModel = new MallOrderModel()
                    {
                        SHOPNAME = deliverModel.SHOPNAME,
                        SALEBILL_ID = (int)deliverModel.GOODSDELIVER_ID,
                        SALEBILL_CODE = deliverModel.GOODSDELIVER_CODE,
                        ORDER_PERSON = deliverModel.STAFF_NAME,
                        ORDER_PERSONTEL = deliverModel.GOODSDELIVER_STAFFTEL,
                        RECORD_COUNT = deliverDetailDt.Rows.Count,
                        TOTAL_COUNT = ORDER_COUNT,
                        ORDER_AMOUNT = ORDER_AMOUNT,
                        ORDER_DATE = deliverModel.OPERATE_DATE.ToString(),
                        RESERVATION_DATE = TypeParseExtenions.TryParseToString(purchaseModel.PROINST_ENDDATE),
                        SALEBILL_STATE = (decimal?)deliverModel.DELIVER_STATE,
                        SALEBILL_DESC = deliverModel.GOODSDELIVER_DESC,
                        SUPPLIER_NAME = deliverModel.SUPPLIER_NAME,
                        IMAGELIST_COUNT = billImages.Count,
                        IMAGELIST = billImages
                    };

                    list.Add(mallOrderModel);
                }
            }

            return list;
        }
        #endregion

        /// <summary>
        /// 发货订单(同步采购订单状态，发送发货订单消息推送)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="checkOrderDataModel"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool DeliveryOrder(Transaction transaction, CheckOrderDataModel checkOrderDataModel, ref string errorMsg)
        {
            // Ships one bill. It applies the submitted line counts and notes, saves the header at
            // state 3050 with totals recomputed from its lines, raises the purchase state, commits
            // and then queues a message push. The caller's transaction is committed on success and
            // rolled back on every other path, so it should not be used for further work. The data
            // sync task is queued whenever the bill exists, whether or not this call shipped it.
            bool result = false;
            GOODSDELIVERModel goodsdeliverModel = GetGOODSDELIVERDetail(transaction, checkOrderDataModel.OrderId);
            if (goodsdeliverModel != null && goodsdeliverModel.GOODSDELIVER_ID != null)
            {
                List<GOODSDELIVERDETAILModel> DetailList = null;
                // Only bills below 3050 are edited. At 3050 or above, the method reports the order
                // as already shipped.
                if (goodsdeliverModel.DELIVER_STATE < 3050)
                {
                    bool IsPurchaseUpdate = false;
                    PURCHASEModel purchaseModel = PURCHASEHelper.GetPURCHASEDetail(transaction, goodsdeliverModel.PURCHASE_ID.TryParseToInt());
                    int count = 0;
                    // Loads up to 9999 of the bill's detail lines in a single page.
                    DetailList = GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILList(transaction, ref count, new SearchModel<GOODSDELIVERDETAILModel>() { SearchParameter = new GOODSDELIVERDETAILModel() { GOODSDELIVER_ID = goodsdeliverModel.GOODSDELIVER_ID }, PageIndex = 1, PageSize = 9999 });
                    // A submitted line whose OrderDetailId matches no detail of this bill is
                    // ignored, and a line is saved only when its count or its note differs.
                    foreach (var detailModel in checkOrderDataModel.checkOrderDetailList)
                    {
                        if (DetailList.Exists(o => o.GOODSDELIVERDETAIL_ID == detailModel.OrderDetailId))
                        {
                            GOODSDELIVERDETAILModel deliverDetailModel = DetailList.Find(o => o.GOODSDELIVERDETAIL_ID == detailModel.OrderDetailId);
                            if (deliverDetailModel.DELIVER_TOTALCOUNT.TryParseToDecimal() != detailModel.STORAGE_COUNT || deliverDetailModel.GOODSDELIVERDETAIL_DESC.TryParseToString() != detailModel.OrderDetailDesc.TryParseToString())
                            {
                                if (deliverDetailModel.DELIVER_TOTALCOUNT.TryParseToDecimal() != detailModel.STORAGE_COUNT)
                                {
                                    // TOTAL_COUNT keeps the old delivered quantity before
                                    // DELIVER_TOTALCOUNT is replaced.
                                    deliverDetailModel.TOTAL_COUNT = deliverDetailModel.DELIVER_TOTALCOUNT;
                                    deliverDetailModel.DELIVER_COUNT = RealEstate_Extend.Round(detailModel.STORAGE_COUNT.TryParseToDouble(), 2);
                                    deliverDetailModel.DELIVER_TOTALCOUNT = RealEstate_Extend.Round(detailModel.STORAGE_COUNT.TryParseToDouble(), 2);
                                    // Prices follow the new count at the line's average prices.
                                    // For example, a count of 3 at AVERAGE_PRICE 2.5 gives
                                    // DELIVER_PRICE 7.5, rounded to two places.
                                    deliverDetailModel.DELIVER_PRICE = RealEstate_Extend.Round((detailModel.STORAGE_COUNT * deliverDetailModel.AVERAGE_PRICE.TryParseToDecimal()).TryParseToDouble(), 2);
                                    deliverDetailModel.DELIVER_SELLPRICE = RealEstate_Extend.Round((detailModel.STORAGE_COUNT * deliverDetailModel.AVERAGE_SELLPRICE.TryParseToDecimal()).TryParseToDouble(), 2);
                                    // A changed count sets PASSPORT_GUID to "1" on the purchase
                                    // when it parses to 0, and marks the purchase to be saved
                                    // later.
                                    if (purchaseModel.PASSPORT_GUID.TryParseToInt() == 0)
                                    {
                                        purchaseModel.PASSPORT_GUID = "1";
                                        IsPurchaseUpdate = true;
                                    }
                                    deliverDetailModel.STORAGE_STATE = 1;
                                }
                                // A blank submitted note keeps the existing note, so a note cannot
                                // be cleared this way.
                                if (!string.IsNullOrWhiteSpace(detailModel.OrderDetailDesc))
                                {
                                    deliverDetailModel.GOODSDELIVERDETAIL_DESC = detailModel.OrderDetailDesc;
                                }
                                // A false result means the detail row is gone. The caller's
                                // transaction is rolled back, and the method returns before any
                                // header change or sync task.
                                if (!GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, deliverDetailModel))
                                {
                                    errorMsg = "订单发货失败，配送明细不存在";
                                    transaction.Rollback();
                                    return result;
                                }
                            }
                        }
                    }
                    goodsdeliverModel.DELIVER_STATE = 3050;
                    goodsdeliverModel.PROINST_ENDDATE = System.DateTime.Now;
                    // Totals are summed over all lines of DetailList, the same list whose entries
                    // were edited above, not only over the submitted lines.
                    goodsdeliverModel.ACTUAL_TAXAMOUNT = RealEstate_Extend.Round((DetailList.Sum(o => o.DELIVER_PRICE)).Value, 2);
                    goodsdeliverModel.ACTUAL_AMOUNT = RealEstate_Extend.Round((DetailList.Sum(o => o.DELIVER_SELLPRICE)).Value, 2);

                    // A null OrderDesc keeps the stored note, while an empty string overwrites it.
                    if (checkOrderDataModel.OrderDesc != null)
                    {
                        goodsdeliverModel.GOODSDELIVER_DESC = checkOrderDataModel.OrderDesc;
                    }

                    if (SynchroGOODSDELIVER(transaction, goodsdeliverModel))
                    {
                        // The purchase state only moves forward: it becomes 3050 when it was lower
                        // and is never lowered.
                        if (purchaseModel.PURCHASE_STATE < goodsdeliverModel.DELIVER_STATE)
                        {
                            purchaseModel.PURCHASE_STATE = (int?)goodsdeliverModel.DELIVER_STATE;
                            IsPurchaseUpdate = true;
                        }
                        if (IsPurchaseUpdate)
                        {
                            PURCHASEHelper.SynchroPURCHASE(transaction, purchaseModel);
                        }
                        // The commit comes before the push task is queued, so a failing push
                        // cannot undo the shipment.
                        transaction.Commit();

                        //消息推送
                        Task.Factory.StartNew(() =>
                        {
                            // The push uses its own Transaction, since the caller's is already
                            // committed and the task may run after this method returns. Any
                            // exception is only logged, and the transaction is released and
                            // disposed either way.
                            var pushTransaction = new Transaction();
                            try
                            {
                                WeChatPush.PushDeliveryOrderMessage(pushTransaction, "wx_push_appid_placeholder", goodsdeliverModel);
                            }
                            catch (Exception ex)
                            {
                                LogUtil.WriteLog(ex, "【" + goodsdeliverModel.GOODSDELIVER_CODE + "】订单发货通知推送失败", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrder");
                            }
                            finally
                            {
                                pushTransaction.Release();
                                pushTransaction.Dispose();
                            }
                        });

                        errorMsg = "订单发货成功！";
                        result = true;
                    }
                    else
                    {
                        errorMsg = "订单发货失败";
                    }
                }
                else
                {
                    errorMsg = "订单已发货";
                }

                //发送报文信息
                Task.Factory.StartNew(() =>
                {
                    // This task also runs when the bill was already shipped or the save failed. In
                    // the already-shipped case DetailList is still null, and DeliveryOrderSendRec
                    // loads the lines itself.
                    var syncTransaction = new Transaction();
                    try
                    {
                        LogUtil.WriteLog(null, "开始同步配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrderSendRec");

                        if (checkOrderDataModel.SynchroData == null || checkOrderDataModel.SynchroData.Value)
                        {
                            #region 报文发送服务区餐饮原材料分店
                            // Reached when SynchroData is null or true, so syncing stays on unless
                            // it is turned off explicitly. The service area is found by parsing
                            // SERVERPART_IDS as a single integer.
                            SERVERPARTModel serverpartModel = ServerpartHelper.GetSERVERPARTDetail(syncTransaction, goodsdeliverModel.SERVERPART_IDS.TryParseToInt());
                            // Only bills whose service area record has STATISTICS_TYPE "1000" are
                            // synced; others are only logged.
                            if (serverpartModel != null && serverpartModel.STATISTICS_TYPE == "1000")
                            {
                                // The business log entry written here is later updated with the
                                // outcome: 1, 1 on success and 0, 0 on failure.
                                BusinessHelper.RecordBusinessLog(syncTransaction, 21, goodsdeliverModel.GOODSDELIVER_ID.Value, "T_GOODSDELIVER", "SELLER_STORAGE", "开始同步配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】至服务区餐饮原材料业务");

                                if (DeliveryOrderSendRec(syncTransaction, goodsdeliverModel, DetailList))
                                {
                                    LogUtil.WriteLog(null, "同步配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】至服务区餐饮原材料业务完成", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrderSendRec");
                                    BusinessHelper.UpdateBusinessLogCheckState(syncTransaction, 21, goodsdeliverModel.GOODSDELIVER_ID.Value, "T_GOODSDELIVER", "SELLER_STORAGE", "服务区万佳配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步完成", 1, 1);
                                }
                                else
                                {
                                    BusinessHelper.UpdateBusinessLogCheckState(syncTransaction, 21, goodsdeliverModel.GOODSDELIVER_ID.Value, "T_GOODSDELIVER", "SELLER_STORAGE", "服务区万佳配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步失败：订单相关信息不存在", 0, 0);
                                }

                                // The log records and any SENDREC changes are committed together
                                // on the sync transaction.
                                syncTransaction.Commit();
                            }
                            else
                            {
                                LogUtil.WriteLog(null, "【" + goodsdeliverModel.GOODSDELIVER_CODE + "】不是服务区订单，不需要同步数据", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrderSendRec");
                            }
                            #endregion
                        }
                        else
                        {
                            LogUtil.WriteLog(null, "不需要同步服务区成本管控业务【" + goodsdeliverModel.GOODSDELIVER_CODE + "】", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrderSendRec");
                        }
                    }
                    catch (Exception ex)
                    {
                        // On an exception the partial work is rolled back first. A failure record
                        // is then written and committed on the same transaction, so the error
                        // stays recorded.
                        syncTransaction.Rollback();
                        LogUtil.WriteLog(ex, "配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步数据失败", DateTime.Now.ToString("yyyyMMdd") + "_DeliveryOrderSendRec");
                        BusinessHelper.RecordBusinessLog(syncTransaction, 21, goodsdeliverModel.GOODSDELIVER_ID.Value, "T_GOODSDELIVER", "SELLER_STORAGE", "服务区万佳配送单【" + goodsdeliverModel.GOODSDELIVER_CODE + "】同步异常", 0, 0);
                        syncTransaction.Commit();
                    }
                    finally
                    {
                        syncTransaction.Release();
                        syncTransaction.Dispose();
                    }
                });

            }
            else
            {
                errorMsg = "订单不存在";
            }
            // Covers the not-found, already-shipped and failed-save paths. The background sync has
            // its own transaction and is not affected.
            if (!result)
            {
                transaction.Rollback();
            }
            return result;
        }

        #region 配送单发送报文
        /// <summary>
        /// 配送单发送报文
        /// </summary>
        /// <param name="goodsdeliverModel"></param>
        /// <param name="DetailList"></param>
        /// <returns></returns>
        public static bool DeliveryOrderSendRec(Transaction _Transaction, GOODSDELIVERModel goodsdeliverModel, List<GOODSDELIVERDETAILModel> DetailList)
        {
            // Copies delivered counts, prices and notes onto the apply detail rows of the matching
            // SENDRECPROINST, found by type 7000 and a code equal to GOODSDELIVER_CODE. It then
            // sets the header to state 9000 with the bill's finish date. Returns false only when
            // no such header exists; once one is found it returns true even if nothing needed to
            // change.
            bool result = false;
            SENDRECPROINST sendRecModel = new SENDRECPROINST(_Transaction);
            sendRecModel.AddSearchParameter("SENDRECPROINST_TYPE", 7000);//配送申请单
            sendRecModel.AddSearchParameter("SENDRECPROINST_CODE", goodsdeliverModel.GOODSDELIVER_CODE);
            if (sendRecModel.Search())
            {
                // A null list, as passed from DeliveryOrder's already-shipped path, is loaded here
                // with the same single-page query DeliveryOrder uses.
                if (DetailList == null)
                {
                    int count = 0;
                    DetailList = GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILList(_Transaction, ref count, new SearchModel<GOODSDELIVERDETAILModel>() { SearchParameter = new GOODSDELIVERDETAILModel() { GOODSDELIVER_ID = goodsdeliverModel.GOODSDELIVER_ID }, PageIndex = 1, PageSize = 9999 });
                }
                List<APPLYDETAIL> applydetailRelations = new APPLYDETAIL(_Transaction).FillCollection("WHERE SENDRECPROINST_ID = " + sendRecModel.SENDRECPROINST_ID);
                foreach (var _APPLYDETAIL in applydetailRelations)
                {
                    // Lines are matched by commodity id against RAWMATERIAL_ID. An apply detail is
                    // updated only if the delivered count differs or the delivery line carries a
                    // non-blank note.
                    if (DetailList.Exists(o => o.SELLERCOMMODITY_ID == _APPLYDETAIL.RAWMATERIAL_ID && (o.DELIVER_COUNT != _APPLYDETAIL.OPERATE_COUNT || !string.IsNullOrWhiteSpace(o.GOODSDELIVERDETAIL_DESC))))
                    {
                        var deliverDetailModel = DetailList.Find(o => o.SELLERCOMMODITY_ID == _APPLYDETAIL.RAWMATERIAL_ID);
                        _APPLYDETAIL.OPERATE_COUNT = deliverDetailModel.DELIVER_COUNT;
                        // TOTAL_COUNT is the operate count times UNIT_COUNT, rounded to six
                        // places; for example 3 times 12 gives 36.
                        _APPLYDETAIL.TOTAL_COUNT = (_APPLYDETAIL.OPERATE_COUNT * _APPLYDETAIL.UNIT_COUNT).Value.Round(6);
                        _APPLYDETAIL.TOTAL_TAXPRICE = deliverDetailModel.DELIVER_PRICE;
                        _APPLYDETAIL.TOTAL_PRICE = deliverDetailModel.DELIVER_SELLPRICE;
                        _APPLYDETAIL.APPLYDETAIL_DESC = deliverDetailModel.GOODSDELIVERDETAIL_DESC;

                        // Each changed apply detail row is saved on its own as soon as it is
                        // found.
                        _APPLYDETAIL.Update();

                        result = true;
                    }
                }

                if (result)
                {
                    // Only when at least one row changed are the header totals summed again, over
                    // every apply detail row whether changed or not.
                    sendRecModel.OPERATE_TOTALCOUNT = applydetailRelations.Sum(o => o.OPERATE_COUNT).Value.Round(6);
                    sendRecModel.TOTAL_COUNT = applydetailRelations.Sum(o => o.TOTAL_COUNT).Value.Round(6);
                    sendRecModel.TOTAL_TAXPRICE = applydetailRelations.Sum(o => o.TOTAL_TAXPRICE).Value.Round(6);
                    sendRecModel.TOTAL_PRICE = applydetailRelations.Sum(o => o.TOTAL_PRICE).Value.Round(6);
                }

                // The header is written when lines changed, or when it is not yet at state 9000
                // with a finish date. A header already finished, with no line changes, is not
                // written again.
                if (result || sendRecModel.SENDRECPROINST_STATE != 9000 || sendRecModel.SENDRECPROINST_FINISHDATE == null)
                {
                    sendRecModel.SENDRECPROINST_STATE = 9000;
                    sendRecModel.SENDRECPROINST_FINISHDATE = goodsdeliverModel.PROINST_ENDDATE;
                    sendRecModel.Update();
                }

                result = true;
            }
            return result;
        }
        #endregion

        #region 查询配送单关联采购单
        /// <summary>
        /// Maps each row of GetMallOrderModelTable to a MallOrderModel. An unknown user, or a
        /// supplier user with no name, gets an empty list because the table then has no rows.
        /// </summary>
        public static List<MallOrderModel> GetMallOrderModelList(Transaction transaction, int userID, string deliverState, string warehouseID, string serverPartShopID, string supplierID, string startDate, string endDate,
            string searchKeyName, string searchKeyValue)
        {
            List<MallOrderModel> modelList = new List<MallOrderModel>();
            DataTable dt = GetMallOrderModelTable(transaction, userID, deliverState, warehouseID, serverPartShopID, supplierID, startDate, endDate, searchKeyName, searchKeyValue);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    MallOrderModel model = new MallOrderModel();
                    model.SHOPNAME = dr["SHOPNAME"].ToString();
                    model.ORDER_AMOUNT = dr["DELIVER_PRICE"].TryParseToDecimal();
                    model.ORDER_DATE = dr["DELIVER_DATE"].ToString();
                    model.ORDER_PERSON = dr["GOODSDELIVER_STAFF"].ToString();
                    model.ORDER_PERSONTEL = dr["GOODSDELIVER_STAFFTEL"].ToString();
                    model.PURCHASE_ID = dr["PURCHASE_ID"].ToString();
                    model.PURCHASE_CODE = dr["PURCHASE_CODE"].ToString();
                    model.SALEBILL_ID = dr["GOODSDELIVER_ID"].TryParseToInt();
                    model.SALEBILL_CODE = dr["GOODSDELIVER_CODE"].ToString();
                    model.SALEBILL_STATE = dr["DELIVER_STATE"].TryParseToDecimal();
                    model.SALEBILL_DESC = dr["GOODSDELIVER_DESC"].ToString();
                    model.SUPPLIER_NAME = dr["SUPPLIER_NAME"].ToString();
                    model.COMMODITY_NAME = dr["COMMODITY_NAME"].ToString();
                    model.STORAGE_STATE = dr["STORAGE_STATE"].ToString();
                    model.WAREHOUSE_NAME = dr["WAREHOUSE_NAME"].ToString();
                    model.PROINST_ENDDATE = dr["PROINST_ENDDATE"].ToString();
                    model.WAREHOUSE_TYPE = dr["WAREHOUSE_TYPE"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Builds a query on V_GOODSDELIVERLIST_AH limited to what the user may see, then applies
        /// the keyword filter and date sort in memory. startDate, endDate and searchKeyName must
        /// not be null, since their Length or Trim is read directly, and searchKeyValue must not be
        /// null when searchKeyName is non-blank.
        /// </summary>
        public static DataTable GetMallOrderModelTable(Transaction transaction, int userID, string deliverState, string warehouseID, string serverPartShopID, string supplierID, string startDate, string endDate,
            string searchKeyName, string searchKeyValue)
        {
            DataTable dt = new DataTable();
            // Starting with "1=1" lets every condition below begin with " AND " whether or not an
            // earlier one was added.
            string whereSql = " WHERE 1=1 ";

            var userModel = USERHelper.GetUSERDetail(transaction, userID);
            if (userModel != null && userModel.USER_ID > 0)
            {
                PassportInfo info = new PassportInfo();
                var userInfo = LoggingHelper.GetUserInfoById(transaction, userID.ToString());
                // The user info lookup is read at row 0, so a user found by USERHelper must also
                // be found here.
                LoggingHelper.GetPassportInfo(transaction, info, userInfo.Rows[0]);
                if (info != null)
                {
                    // A positive SellerId limits rows to that seller.
                    if (info.SellerId > 0)
                    {
                        whereSql += " AND SELLER_ID = " + info.SellerId;
                    }
                }
                // Users with USER_PATTERN 4000 see only rows for their own supplier name and get
                // an empty table when none is set. For other users, supplierID can narrow the
                // result.
                if (userModel.USER_PATTERN == 4000)
                {
                    if (string.IsNullOrWhiteSpace(userModel.USER_DESC))//user_desc--算作SUPPLIER_NAME
                    {
                        return dt;
                    }
                    // Doubling quotes keeps the supplier name inside its SQL literal.
                    whereSql += " AND SUPPLIER_NAME = '" + userModel.USER_DESC.Replace("'", "''") + "' ";
                }
                else
                {
                    if (!string.IsNullOrEmpty(userModel.USER_DESC))
                    {
                        // USER_DESC is read as a comma list of shop names, so "A,B" becomes IN
                        // ('A','B'). Spaces after the commas stay part of the names.
                        whereSql += " AND SHOPNAME IN ('" + userModel.USER_DESC.Replace("'", "''").Replace(",", "','") + "')";
                    }
                    if (!string.IsNullOrEmpty(supplierID))
                    {
                        // supplierID goes through TryParseToInt, so only a number reaches the SQL.
                        whereSql += " AND SUPPLIER_ID = " + supplierID.TryParseToInt();
                    }
                }
            }
            else
            {
                // An unknown user gets an empty DataTable with no columns.
                return dt;
            }

            if (!string.IsNullOrEmpty(deliverState))
            {
                whereSql += " AND DELIVER_STATE in (" + Regex.Replace(deliverState, "[^0-9,]", "") + ") ";
            }
            else
            {
                // With no state list, rows are limited to states strictly between 0 and 9000.
                whereSql += " AND DELIVER_STATE > 0 AND DELIVER_STATE < 9000";
            }
            // A shop id takes precedence, and the warehouse filter applies only when no shop id is
            // given.
            if (!string.IsNullOrWhiteSpace(serverPartShopID))
            {
                whereSql += " AND SERVERPARTSHOP_ID = " + serverPartShopID.TryParseToInt();
            }
            else if (!string.IsNullOrWhiteSpace(warehouseID))
            {
                whereSql += " AND WAREHOUSE_ID = " + warehouseID.TryParseToInt();
            }

            if (startDate.Length > 0)
            {
                // Unlike the list query, these date strings are used whole, so they must match the
                // YYYY/MM/DD format for TO_DATE.
                whereSql += " AND DELIVER_DATE >= TO_DATE('" + startDate.Replace("'", "''") + "','YYYY/MM/DD')";
            }
            if (endDate.Length > 0)
            {
                whereSql += " AND DELIVER_DATE < TO_DATE('" + endDate.Replace("'", "''") + "','YYYY/MM/DD') + 1";
            }
            string keySql = "";
            // The keyword filter applies only when both the name and the value are non-blank.
            // Several comma-separated column names are joined with " or ", each matched against
            // the trimmed value.
            if (!searchKeyName.Trim().Equals(""))
            {
                if (!searchKeyValue.Trim().Equals(""))
                {
                    #region 模糊查询条件（根据AND或OR）
                    string searchKeyName_Split = searchKeyName;
                    string[] searchKeyNameStrs = searchKeyName_Split.Split(',');
                    for (int i = 0; i < searchKeyNameStrs.Length; i++)
                    {
                        string key = searchKeyNameStrs[i];

                        keySql += keySql == "" ? "" : " or ";

                        keySql += QuoteFilterColumn(key) + " LIKE '%" + EscapeFilterLikeValue(searchKeyValue.Trim()) + "%'";
                    }
                    #endregion
                }
            }

            string sqlString = string.Format(@"SELECT 
                    SHOPNAME,GOODSDELIVER_DESC,DELIVER_PRICE,DELIVER_DATE,PURCHASE_CODE,GOODSDELIVER_CODE,DELIVER_STATE,
                    SUPPLIER_NAME,COMMODITY_NAME,GOODSDELIVER_STAFF,GOODSDELIVER_STAFFTEL,GOODSDELIVER_ID,PURCHASE_ID,
                    STORAGE_STATE,WAREHOUSE_NAME,PROINST_ENDDATE,RESERVATION_ENDDATE,WAREHOUSE_TYPE
                FROM V_GOODSDELIVERLIST_AH A {0}", whereSql);
            // The query returns rows unsorted. The view then sorts by DELIVER_DATE descending and
            // applies the keyword filter before ToTable copies the result.
            dt = new SELLERPROINST(transaction).ExecuteDataTable(sqlString);
            dt.DefaultView.Sort = "DELIVER_DATE desc";
            dt.DefaultView.RowFilter = keySql;
            dt = dt.DefaultView.ToTable();

            return dt;
        } 
        #endregion

        /// <summary>
        /// Wraps a name in brackets for DataView filter syntax, escaping a backslash or a closing
        /// bracket with a backslash; for example "A]B" becomes "[A\]B]". Surrounding spaces are
        /// trimmed, and null gives "[]".
        /// </summary>
        private static string QuoteFilterColumn(string name)
        {
            return "[" + (name ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Prepares text for a DataView LIKE pattern. A quote is doubled so it stays inside the
        /// literal, and *, % and the brackets are each wrapped in brackets so they match
        /// themselves; for example "50%'s" becomes "50[%]''s". Null or empty input gives an empty
        /// string.
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
