/*
 * Reads, writes and soft-deletes rows of MOBILESERVICE_PLATFORM.T_SALEBILL through APPMANAGE on a
 * caller-supplied Transaction, and mirrors an incoming OrderModel into a bill with its detail,
 * address and pay-record rows. GetSALEBILLList filters in SQL and then in memory, sorts and pages
 * the rows. BindDataRowToModel turns each DataRow into a SALEBILLModel for both GetSALEBILLList
 * and GetSALEBILLDetail. SynchroSALEBILL updates a bill when its SALEBILL_ID is set; otherwise it
 * draws a new id from SEQ_SALEBILL, inserts the row and writes that id back into the model.
 * SynchroOrderBill relies on that write-back: it saves the bill first and only then creates or
 * updates the child rows that carry its SALEBILL_ID. DeleteSALEBILL only sets SALEBILL_STATE to 0,
 * which the list query then hides.
 */
namespace AlsaRen.Common.GeneralMethod
{
    using AlsaRen.Common.Model;
    using AlsaRen.Common.Model.WeChatMall;
    using HZQR.Common;
    using SuperMap.RealEstate.MobileServicePlatform.Business;
    using SuperMap.RealEstate.ServiceModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using References = SuperMap.RealEstate.MobileServicePlatform.References;

    /// <summary>
    /// Static helpers with no fields; each call builds its own APPMANAGE on the transaction passed
    /// in, so all reads and writes of one call share that transaction.
    /// </summary>
    public class SALEBILLHelper
    {
        /// <summary>
        /// Convenience overload for callers that do not need the total; the count is still computed
        /// and then discarded.
        /// </summary>
        public static List<SALEBILLModel> GetSALEBILLList(Transaction transaction, SearchModel<SALEBILLModel> searchModel)
        {
            int TotalCount = 0;
            return GetSALEBILLList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// Returns one page of bills with SALEBILL_STATE &gt; 0 and sets TotalCount to the number
        /// of rows that passed both filters before paging. Column filters from SearchParameter go
        /// into the SQL. The keyword filter, sort and paging are applied afterwards to the
        /// DataTable in memory, so the whole SQL result is loaded first.
        /// </summary>
        public static List<SALEBILLModel> GetSALEBILLList(Transaction transaction, ref int TotalCount, SearchModel<SALEBILLModel> searchModel)
        {
            List<SALEBILLModel> list = new List<SALEBILLModel>();
            string whereSQL = "";
            string whereStr = "";
            // A null SearchParameter means no column filters, and only the state condition is
            // applied.
            if (searchModel.SearchParameter != null)
            {
                whereSQL = OperationDataHelper<SALEBILLModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[0]);
                // The AND is added only when GetWhereSQL produced something, because the base
                // query already has a WHERE clause for it to join onto.
                if (whereSQL != "")
                {
                    whereSQL = " AND " + whereSQL;
                }
            }
            // Rows whose SALEBILL_STATE is 0 (as DeleteSALEBILL sets it), negative or NULL fail
            // this condition, so soft-deleted bills never appear in lists.
            DataTable dtSALEBILL = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + "MOBILESERVICE_PLATFORM.T_SALEBILL" + " WHERE SALEBILL_STATE > 0" + whereSQL);
            // Key may name several columns separated by commas, and each of them is matched
            // against the same Value.
            if ((searchModel.keyWord != null) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Appending "" turns a null Value into an empty string. Doubling single quotes
                // keeps the value inside the RowFilter string literal. An empty value gives like
                // '%%', which matches every non-null cell.
                string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                foreach (string strKey in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    // Builds an OR chain. For example, Key "SHOPNAME,ORDER_PERSON" with Value "ab"
                    // gives "SHOPNAME like '%ab%' or ORDER_PERSON like '%ab%'". Column names are
                    // inserted as given, so they must be columns of the loaded table, or setting
                    // RowFilter throws.
                    whereStr = whereStr + ((whereStr == "") ? "" : " or ") + strKey + " like '%" + keyValue + "%'";
                }
            }
            if (whereStr != "")
            {
                dtSALEBILL.DefaultView.RowFilter = whereStr;
            }
            // A null or empty SortStr leaves the rows in the order the query returned them.
            dtSALEBILL.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows visible through the filtered, sorted view, so the count
            // and the paging below both see the final row set.
            dtSALEBILL = dtSALEBILL.DefaultView.ToTable();
            // Taken before paging, so this is the total number of matches, not the size of the
            // returned page.
            TotalCount = dtSALEBILL.Rows.Count;
            dtSALEBILL = AlsaRen.Common.CommonHelper.GetDataTableWithPageSize(dtSALEBILL, searchModel.PageSize, searchModel.PageIndex);
            // Each row is bound into a fresh model, so any column that is NULL leaves its nullable
            // property null.
            foreach (DataRow dr in dtSALEBILL.Rows)
            {
                SALEBILLModel salebillModel = new SALEBILLModel();
                BindDataRowToModel(dr, salebillModel);
                list.Add(salebillModel);
            }
            return list;
        }

        /// <summary>
        /// Copies one T_SALEBILL row into the model column by column. Every column named here must
        /// exist in the row's table, because the DataRow indexer throws for an unknown name; both
        /// callers pass rows from SELECT * on T_SALEBILL. Nullable numbers and dates are assigned
        /// only when the cell's string form is non-empty. A DBNull cell gives "", so NULL leaves
        /// the property untouched. String properties are always assigned, and NULL becomes ""
        /// rather than null.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSALEBILL, SALEBILLModel salebillModel)
        {
            if (drSALEBILL["SALEBILL_ID"].ToString() != "")
            {
                // TryParseToInt receives 0 as its fallback argument, and its result is wrapped in
                // int?, so the property is set whatever that call returns.
                salebillModel.SALEBILL_ID = new int?(drSALEBILL["SALEBILL_ID"].TryParseToInt(0));
            }
            salebillModel.SALEBILL_CODE = drSALEBILL["SALEBILL_CODE"].ToString();
            if (drSALEBILL["SALEBILL_TYPE"].ToString() != "")
            {
                salebillModel.SALEBILL_TYPE = new int?(drSALEBILL["SALEBILL_TYPE"].TryParseToInt(0));
            }
            if (drSALEBILL["MEMBERSHIP_ID"].ToString() != "")
            {
                salebillModel.MEMBERSHIP_ID = new int?(drSALEBILL["MEMBERSHIP_ID"].TryParseToInt(0));
            }
            if (drSALEBILL["PROVINCE_CODE"].ToString() != "")
            {
                salebillModel.PROVINCE_CODE = new int?(drSALEBILL["PROVINCE_CODE"].TryParseToInt(0));
            }
            if (drSALEBILL["SERVERPART_ID"].ToString() != "")
            {
                salebillModel.SERVERPART_ID = new int?(drSALEBILL["SERVERPART_ID"].TryParseToInt(0));
            }
            salebillModel.SERVERPART_CODE = drSALEBILL["SERVERPART_CODE"].ToString();
            salebillModel.SERVERPART_NAME = drSALEBILL["SERVERPART_NAME"].ToString();
            if (drSALEBILL["SERVERPARTSHOP_ID"].ToString() != "")
            {
                salebillModel.SERVERPARTSHOP_ID = new int?(drSALEBILL["SERVERPARTSHOP_ID"].TryParseToInt(0));
            }
            salebillModel.SHOPCODE = drSALEBILL["SHOPCODE"].ToString();
            salebillModel.SHOPNAME = drSALEBILL["SHOPNAME"].ToString();
            salebillModel.MACHINECODE = drSALEBILL["MACHINECODE"].ToString();
            salebillModel.ORDER_PERSON = drSALEBILL["ORDER_PERSON"].ToString();
            salebillModel.ORDER_PERSONTEL = drSALEBILL["ORDER_PERSONTEL"].ToString();
            if (drSALEBILL["ORDER_DATE"].ToString() != "")
            {
                // Date columns call TryParseToDateTime with no fallback argument, and its result
                // is assigned directly.
                salebillModel.ORDER_DATE = drSALEBILL["ORDER_DATE"].TryParseToDateTime();
            }
            if (drSALEBILL["RESERVATION_DATE"].ToString() != "")
            {
                salebillModel.RESERVATION_DATE = drSALEBILL["RESERVATION_DATE"].TryParseToDateTime();
            }
            if (drSALEBILL["RESERVATION_ENDDATE"].ToString() != "")
            {
                salebillModel.RESERVATION_ENDDATE = drSALEBILL["RESERVATION_ENDDATE"].TryParseToDateTime();
            }
            if (drSALEBILL["RECORD_COUNT"].ToString() != "")
            {
                salebillModel.RECORD_COUNT = new int?(drSALEBILL["RECORD_COUNT"].TryParseToInt(0));
            }
            if (drSALEBILL["TOTAL_COUNT"].ToString() != "")
            {
                // Quantity and money columns are read through TryParseToDouble with 0.0 as the
                // fallback argument and stored as double? on the model.
                salebillModel.TOTAL_COUNT = new double?(drSALEBILL["TOTAL_COUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["ORDER_AMOUNT"].ToString() != "")
            {
                salebillModel.ORDER_AMOUNT = new double?(drSALEBILL["ORDER_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["COUPON_AMOUNT"].ToString() != "")
            {
                salebillModel.COUPON_AMOUNT = new double?(drSALEBILL["COUPON_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["PACK_AMOUNT"].ToString() != "")
            {
                salebillModel.PACK_AMOUNT = new double?(drSALEBILL["PACK_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["CONSUME_SCORE"].ToString() != "")
            {
                salebillModel.CONSUME_SCORE = new double?(drSALEBILL["CONSUME_SCORE"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["PAY_AMOUNT"].ToString() != "")
            {
                salebillModel.PAY_AMOUNT = new double?(drSALEBILL["PAY_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["COST_AMOUNT"].ToString() != "")
            {
                salebillModel.COST_AMOUNT = new double?(drSALEBILL["COST_AMOUNT"].TryParseToDouble(0.0));
            }
            if (drSALEBILL["SALEBILL_STATE"].ToString() != "")
            {
                salebillModel.SALEBILL_STATE = new int?(drSALEBILL["SALEBILL_STATE"].TryParseToInt(0));
            }
            if (drSALEBILL["COMMENT_STATE"].ToString() != "")
            {
                salebillModel.COMMENT_STATE = new int?(drSALEBILL["COMMENT_STATE"].TryParseToInt(0));
            }
            salebillModel.SALEBILL_DESC = drSALEBILL["SALEBILL_DESC"].ToString();
            if (drSALEBILL["TAKE_TYPE"].ToString() != "")
            {
                salebillModel.TAKE_TYPE = new int?(drSALEBILL["TAKE_TYPE"].TryParseToInt(0));
            }
            if (drSALEBILL["PACK_TYPE"].ToString() != "")
            {
                salebillModel.PACK_TYPE = new int?(drSALEBILL["PACK_TYPE"].TryParseToInt(0));
            }
            salebillModel.TAKE_NUMBER = drSALEBILL["TAKE_NUMBER"].ToString();
            salebillModel.TABLE_NUMBER = drSALEBILL["TABLE_NUMBER"].ToString();
            if (drSALEBILL["PAY_METHOD"].ToString() != "")
            {
                salebillModel.PAY_METHOD = new int?(drSALEBILL["PAY_METHOD"].TryParseToInt(0));
            }
            salebillModel.WECHAT_OPENID = drSALEBILL["WECHAT_OPENID"].ToString();
            salebillModel.WECHAT_UNIONID = drSALEBILL["WECHAT_UNIONID"].ToString();
            if (drSALEBILL["COUPON_ID"].ToString() != "")
            {
                salebillModel.COUPON_ID = new int?(drSALEBILL["COUPON_ID"].TryParseToInt(0));
            }
            if (drSALEBILL["COUPON_SEND_ID"].ToString() != "")
            {
                salebillModel.COUPON_SEND_ID = new int?(drSALEBILL["COUPON_SEND_ID"].TryParseToInt(0));
            }
            if (drSALEBILL["TRANSFER_STATE"].ToString() != "")
            {
                salebillModel.TRANSFER_STATE = new int?(drSALEBILL["TRANSFER_STATE"].TryParseToInt(0));
            }
            if (drSALEBILL["WECHATAPPSIGN_ID"].ToString() != "")
            {
                salebillModel.WECHATAPPSIGN_ID = new int?(drSALEBILL["WECHATAPPSIGN_ID"].TryParseToInt(0));
            }
            salebillModel.WECHATAPP_APPID = drSALEBILL["WECHATAPP_APPID"].ToString();
            salebillModel.WECHATAPPSIGN_NAME = drSALEBILL["WECHATAPPSIGN_NAME"].ToString();
            if (drSALEBILL["OWNERUNIT_ID"].ToString() != "")
            {
                salebillModel.OWNERUNIT_ID = new int?(drSALEBILL["OWNERUNIT_ID"].TryParseToInt(0));
            }
            salebillModel.OWNERUNIT_NAME = drSALEBILL["OWNERUNIT_NAME"].ToString();
            if (drSALEBILL["RECOMMEND_ID"].ToString() != "")
            {
                salebillModel.RECOMMEND_ID = new int?(drSALEBILL["RECOMMEND_ID"].TryParseToInt(0));
            }
            salebillModel.RECOMMEND_NAME = drSALEBILL["RECOMMEND_NAME"].ToString();
        }

        /// <summary>
        /// Loads one bill by id with no SALEBILL_STATE condition, so a soft-deleted bill is still
        /// returned. When no row matches, the result is a new, unbound model whose SALEBILL_ID is
        /// null rather than a null reference, so callers test the id to detect a miss.
        /// </summary>
        public static SALEBILLModel GetSALEBILLDetail(Transaction transaction, int SALEBILLId)
        {
            SALEBILLModel salebillModel = new SALEBILLModel();
            DataTable dtSALEBILL = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + "MOBILESERVICE_PLATFORM.T_SALEBILL" + " " + ("WHERE SALEBILL_ID = " + SALEBILLId.ToString()));
            if (dtSALEBILL.Rows.Count > 0)
            {
                BindDataRowToModel(dtSALEBILL.Rows[0], salebillModel);
            }
            return salebillModel;
        }

        /// <summary>
        /// Saves a bill. It returns false only when an id is given but no row with that id exists
        /// in any state; in every other case it returns true after executing the statement. The
        /// affected-row count of the write is not checked.
        /// </summary>
        public static bool SynchroSALEBILL(Transaction transaction, SALEBILLModel salebillModel)
        {
            bool result = true;
            string strSQL;
            List<string> list = new List<string>();
            Dictionary<string, string> dictionarySEQ = new Dictionary<string, string>();
            string tableName = "MOBILESERVICE_PLATFORM.T_SALEBILL";
            string strPK_column = "SALEBILL_ID";
            string strSEQName = "SEQ_SALEBILL";
            // An id on the model selects the update path, and a missing id selects the insert
            // path.
            if (salebillModel.SALEBILL_ID.HasValue)
            {
                string whereStr = " WHERE SALEBILL_ID = " + salebillModel.SALEBILL_ID.ToString();
                // Existence is checked without the state filter, so a soft-deleted bill can still
                // be updated, including back to a positive state.
                if (new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + "MOBILESERVICE_PLATFORM.T_SALEBILL" + whereStr).Rows.Count <= 0)
                {
                    return false;
                }
                // dictionarySEQ and list are passed in empty, and this method does not read them
                // afterwards.
                strSQL = OperationDataHelper<SALEBILLModel>.GetTableExcuteSQL(salebillModel, OperationType.Update, tableName, strPK_column, strSEQName, dictionarySEQ, list, whereStr);
            }
            else
            {
                // The next SEQ_SALEBILL value is fetched from DUAL before the insert, so the new
                // id is known before the row is written.
                object nextValue = new APPMANAGE(transaction).ExecuteDataTable("SELECT " + strSEQName + ".NEXTVAL FROM DUAL").Rows[0][0];
                // Writing the id back into the caller's model is what lets SynchroOrderBill link
                // detail and address rows to the new bill right after this call.
                salebillModel.SALEBILL_ID = new int?(nextValue.TryParseToInt(0));
                strSQL = OperationDataHelper<SALEBILLModel>.GetTableExcuteSQL(salebillModel, OperationType.Add, tableName, strPK_column, strSEQName, dictionarySEQ, list, "");
            }
            // Runs the generated UPDATE or INSERT on the same transaction that was used for the
            // existence check or the sequence read.
            new APPMANAGE(transaction).ExecuteNonQuery(strSQL);
            return result;
        }

        /// <summary>
        /// Soft delete: sets SALEBILL_STATE to 0 instead of removing the row, so GetSALEBILLList
        /// stops listing it while GetSALEBILLDetail still finds it. Returns false for a null id or
        /// when no row was updated.
        /// </summary>
        public static bool DeleteSALEBILL(Transaction transaction, int? SALEBILLId)
        {
            bool flag = false;
            if (SALEBILLId.HasValue)
            {
                string strSQL = "UPDATE " + "MOBILESERVICE_PLATFORM.T_SALEBILL" + " SET SALEBILL_STATE = 0 WHERE SALEBILL_ID = " + SALEBILLId.ToString();
                if (new APPMANAGE(transaction).ExecuteNonQuery(strSQL) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Mirrors an OrderModel into the database. Bills are matched by SALEBILL_CODE = OrderCode
        /// and WECHATAPP_APPID = WechatAppSignAppId. If an active match exists, each one is updated
        /// together with its details, address and pay records; otherwise a complete new set is
        /// inserted. Returns true in every case, and the results of the individual Synchro calls
        /// are not checked.
        /// </summary>
        public static bool SynchroOrderBill(Transaction transaction, OrderModel orderModel)
        {
            // The list query already drops bills whose SALEBILL_STATE is 0 or less, so only active
            // bills can be matched here.
            List<SALEBILLModel> salebillModelList = GetSALEBILLList(transaction, new SearchModel<SALEBILLModel>
            {
                SearchParameter = new SALEBILLModel
                {
                    SALEBILL_CODE = orderModel.OrderCode,
                    WECHATAPP_APPID = orderModel.WechatAppSignAppId
                }
            });
            List<SALEDETAILModel> saledetailModelList;
            List<SALEADDRESSModel> saleaddressModelList;
            List<PAYRECORDModel> payrecordModelList;
            decimal? amount;
            // The Exists test repeats the state condition of the query, so in effect this branch
            // runs whenever a matching bill was found.
            if (salebillModelList.Exists(o => o.SALEBILL_STATE > 0))
            {
                foreach (SALEBILLModel salebillModel in salebillModelList.FindAll(o => o.SALEBILL_STATE > 0))
                {
                    // Bill type comes from PayMethod: the first literal gives 3000, the second
                    // gives 3010, and any other value, including null or an empty string, gives
                    // 3020. The same mapping is used for new bills below.
                    salebillModel.SALEBILL_TYPE = new int?((orderModel.PayMethod == "现金") ? 3000 : ((orderModel.PayMethod == "积分") ? 3010 : 3020));
                    salebillModel.ORDER_PERSON = orderModel.OrderPerson;
                    salebillModel.ORDER_PERSONTEL = orderModel.PhoneNumber;
                    salebillModel.ORDER_DATE = orderModel.OrderDate.TryParseToDateTime();
                    salebillModel.RECORD_COUNT = new int?(orderModel.GoodsCount);
                    salebillModel.TOTAL_COUNT = new double?((double)orderModel.OrderCount);
                    amount = orderModel.OrderAmount;
                    // Nullable decimal amounts become nullable doubles and keep null as null. For
                    // example, OrderAmount 12.50m becomes 12.5, while a null OrderAmount
                    // overwrites the stored ORDER_AMOUNT with null.
                    salebillModel.ORDER_AMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    amount = orderModel.ConsumePoint;
                    salebillModel.CONSUME_SCORE = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    amount = orderModel.DiscountAmount;
                    salebillModel.COUPON_AMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    salebillModel.SALEBILL_STATE = new int?(orderModel.OrderState);
                    // The bill is saved before its children. Its id is already set, so
                    // SynchroSALEBILL takes the update path, and its return value is ignored here.
                    SynchroSALEBILL(transaction, salebillModel);
                    // Requests page 1 with PageSize 9999 so the bill's existing detail rows can be
                    // matched by barcode below.
                    saledetailModelList = SALEDETAILHelper.GetSALEDETAILList(transaction, new SearchModel<SALEDETAILModel>
                    {
                        SearchParameter = new SALEDETAILModel
                        {
                            SALEBILL_ID = salebillModel.SALEBILL_ID
                        },
                        PageIndex = 1,
                        PageSize = 9999
                    });
                    // DetailList must not be null, or GetEnumerator throws. Order lines are
                    // matched to existing detail rows by COMMODITY_BARCODE against GoodsBarcode.
                    // Detail rows whose barcode no longer appears in the order are left as they
                    // are and are not removed.
                    using (IEnumerator<OrderDetailModel> detailEnumerator = orderModel.DetailList.GetEnumerator())
                    {
                        while (detailEnumerator.MoveNext())
                        {
                            OrderDetailModel detail = detailEnumerator.Current;
                            // Every existing row with the same barcode is updated, so duplicate
                            // barcode rows all receive the same values from this order line.
                            if (saledetailModelList.Exists(o => o.COMMODITY_BARCODE == detail.GoodsBarcode))
                            {
                                foreach (SALEDETAILModel saledetailModel in saledetailModelList.FindAll(o => o.COMMODITY_BARCODE == detail.GoodsBarcode))
                                {
                                    saledetailModel.SUPPLIER_NAME = detail.SupplierName;
                                    saledetailModel.COMMODITY_CODE = detail.GoodsBarcode;
                                    saledetailModel.COMMODITY_NAME = detail.GoodsName;
                                    saledetailModel.COMMODITY_UNIT = detail.GoodsUnit;
                                    saledetailModel.COMMODITY_RULE = detail.GoodsRule;
                                    saledetailModel.ORDER_COUNT = new double?((double)detail.OrderCount);
                                    saledetailModel.AVERAGE_PRICE = new double?((double)detail.AveragePrice);
                                    amount = detail.OrderAmount;
                                    saledetailModel.ORDER_AMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                                    amount = detail.ConsumePoint;
                                    saledetailModel.CONSUME_POINT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                                    // DeliverState is cast to short to fit the short?
                                    // SALEDETAIL_STATE property.
                                    saledetailModel.SALEDETAIL_STATE = new short?((short)detail.DeliverState);
                                    SALEDETAILHelper.SynchroSALEDETAIL(transaction, saledetailModel);
                                }
                            }
                            else
                            {
                                // Reached when no existing detail row has this barcode. The new
                                // row is linked by the bill's SALEBILL_ID and takes both
                                // COMMODITY_CODE and COMMODITY_BARCODE from GoodsBarcode.
                                SALEDETAILModel newSaledetailModel = new SALEDETAILModel
                                {
                                    SALEBILL_ID = salebillModel.SALEBILL_ID,
                                    SUPPLIER_NAME = detail.SupplierName,
                                    COMMODITY_CODE = detail.GoodsBarcode,
                                    COMMODITY_BARCODE = detail.GoodsBarcode,
                                    COMMODITY_NAME = detail.GoodsName,
                                    COMMODITY_UNIT = detail.GoodsUnit,
                                    COMMODITY_RULE = detail.GoodsRule,
                                    ORDER_COUNT = new double?((double)detail.OrderCount),
                                    AVERAGE_PRICE = new double?((double)detail.AveragePrice)
                                };
                                amount = detail.OrderAmount;
                                newSaledetailModel.ORDER_AMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                                amount = detail.ConsumePoint;
                                newSaledetailModel.CONSUME_POINT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                                newSaledetailModel.SALEDETAIL_STATE = new short?((short)detail.DeliverState);
                                SALEDETAILHelper.SynchroSALEDETAIL(transaction, newSaledetailModel);
                            }
                        }
                    }
                    // Addresses are looked up by bill id only. Every address found is overwritten
                    // with the receiver fields from the order and marked valid; one new address is
                    // created when none exists.
                    saleaddressModelList = SALEADDRESSHelper.GetSALEADDRESSList(transaction, new SearchModel<SALEADDRESSModel>
                    {
                        SearchParameter = new SALEADDRESSModel
                        {
                            SALEBILL_ID = salebillModel.SALEBILL_ID
                        }
                    });
                    if (saleaddressModelList.Count > 0)
                    {
                        foreach (SALEADDRESSModel saleaddressModel in saleaddressModelList)
                        {
                            saleaddressModel.USER_NAME = orderModel.ReceivePerson;
                            saleaddressModel.MOBILEPHONE = orderModel.ReceivePersonTel;
                            saleaddressModel.ADDRESS = orderModel.ReceiveAddress;
                            saleaddressModel.DOORPLATE = orderModel.ReceiveDoorPlate;
                            saleaddressModel.ISVALID = new int?(1);
                            // On updates only UPDATE_DATE is refreshed, and CREATE_DATE keeps the
                            // value read from the database.
                            saleaddressModel.UPDATE_DATE = new DateTime?(DateTime.Now);
                            SALEADDRESSHelper.SynchroSALEADDRESS(transaction, saleaddressModel);
                        }
                    }
                    else
                    {
                        SALEADDRESSModel newSaleaddressModel = new SALEADDRESSModel
                        {
                            SALEBILL_ID = salebillModel.SALEBILL_ID,
                            USER_NAME = orderModel.ReceivePerson,
                            MOBILEPHONE = orderModel.ReceivePersonTel,
                            ADDRESS = orderModel.ReceiveAddress,
                            DOORPLATE = orderModel.ReceiveDoorPlate,
                            ISVALID = new int?(1),
                            CREATE_DATE = new DateTime?(DateTime.Now),
                            UPDATE_DATE = new DateTime?(DateTime.Now)
                        };
                        SALEADDRESSHelper.SynchroSALEADDRESS(transaction, newSaleaddressModel);
                    }
                    // Pay records are found by SALEBILL_CODE alone rather than by bill id, which
                    // matches how new pay records below store only the code.
                    payrecordModelList = PAYRECORDHelper.GetPAYRECORDList(transaction, new SearchModel<PAYRECORDModel>
                    {
                        SearchParameter = new PAYRECORDModel
                        {
                            SALEBILL_CODE = salebillModel.SALEBILL_CODE
                        }
                    });
                    if (payrecordModelList.Count > 0)
                    {
                        foreach (PAYRECORDModel payrecordModel in payrecordModelList)
                        {
                            payrecordModel.CHANNEL_TYPE = orderModel.PayMethod;
                            // ORDER_DATE and ORDER_AMOUNT are copied from the bill just saved, so
                            // the pay record carries the same parsed and converted values as the
                            // bill.
                            payrecordModel.ORDER_DATE = salebillModel.ORDER_DATE;
                            payrecordModel.ORDER_AMOUNT = salebillModel.ORDER_AMOUNT;
                            amount = orderModel.PayAmount;
                            payrecordModel.FACTAMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                            payrecordModel.PAY_DATE = orderModel.PayDate.TryParseToDateTime();
                            payrecordModel.PAY_STATE = orderModel.PayState.ToString() ?? "";
                            PAYRECORDHelper.SynchroPAYRECORD(transaction, payrecordModel);
                        }
                        // After existing pay records are updated, continue skips the creation code
                        // below; without it, every such bill would also get a duplicate pay
                        // record.
                        continue;
                    }
                    // Reached only when the bill had no pay record yet.
                    PAYRECORDModel newPayrecordModel = new PAYRECORDModel
                    {
                        CHANNEL_TYPE = orderModel.PayMethod,
                        SALEBILL_CODE = orderModel.OrderCode,
                        ORDER_DATE = salebillModel.ORDER_DATE,
                        ORDER_AMOUNT = salebillModel.ORDER_AMOUNT
                    };
                    amount = orderModel.PayAmount;
                    newPayrecordModel.FACTAMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    newPayrecordModel.PAY_DATE = orderModel.PayDate.TryParseToDateTime();
                    newPayrecordModel.PAY_STATE = orderModel.PayState.ToString() ?? "";
                    PAYRECORDHelper.SynchroPAYRECORD(transaction, newPayrecordModel);
                }
            }
            else
            {
                // New-bill path: the WECHATAPPSIGN record is looked up by WECHATAPP_APPID, and the
                // MEMBERSHIP record by phone number, to fill the related fields of the new bill.
                WECHATAPPSIGN wechatappsign = new WECHATAPPSIGN(transaction);
                wechatappsign.AddSearchParameter("WECHATAPP_APPID", orderModel.WechatAppSignAppId);
                wechatappsign.Search();

                MEMBERSHIP membership = new MEMBERSHIP(transaction);
                membership.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", orderModel.PhoneNumber);
                membership.Search();

                SALEBILLModel salebillModel = new SALEBILLModel
                {
                    SALEBILL_CODE = orderModel.OrderCode
                };
                // The explicit conversion to the References type is followed by ?., so when the
                // conversion yields null, MEMBERSHIP_ID stays null instead of throwing.
                salebillModel.MEMBERSHIP_ID = ((References.MEMBERSHIP)membership)?.MEMBERSHIP_ID;
                salebillModel.SALEBILL_TYPE = new int?((orderModel.PayMethod == "现金") ? 3000 : ((orderModel.PayMethod == "积分") ? 3010 : 3020));
                salebillModel.ORDER_PERSON = orderModel.OrderPerson;
                salebillModel.ORDER_PERSONTEL = orderModel.PhoneNumber;
                salebillModel.ORDER_DATE = orderModel.OrderDate.TryParseToDateTime();
                salebillModel.RECORD_COUNT = new int?(orderModel.GoodsCount);
                salebillModel.TOTAL_COUNT = new double?((double)orderModel.OrderCount);
                salebillModel.ORDER_AMOUNT = orderModel.OrderAmount.HasValue ? new double?((double)orderModel.OrderAmount.GetValueOrDefault()) : null;
                salebillModel.CONSUME_SCORE = orderModel.ConsumePoint.HasValue ? new double?((double)orderModel.ConsumePoint.GetValueOrDefault()) : null;
                salebillModel.COUPON_AMOUNT = orderModel.DiscountAmount.HasValue ? new double?((double)orderModel.DiscountAmount.GetValueOrDefault()) : null;
                salebillModel.SALEBILL_STATE = new int?(orderModel.OrderState);
                // The same null-conditional pattern applies to the four WECHATAPPSIGN-derived
                // fields, which stay null when the conversion yields null.
                salebillModel.WECHATAPPSIGN_ID = ((References.WECHATAPPSIGN)wechatappsign)?.WECHATAPPSIGN_ID;
                salebillModel.WECHATAPPSIGN_NAME = ((References.WECHATAPPSIGN)wechatappsign)?.WECHATAPPSIGN_NAME;
                salebillModel.WECHATAPP_APPID = orderModel.WechatAppSignAppId;
                salebillModel.OWNERUNIT_ID = ((References.WECHATAPPSIGN)wechatappsign)?.OWNERUNIT_ID;
                salebillModel.OWNERUNIT_NAME = ((References.WECHATAPPSIGN)wechatappsign)?.OWNERUNIT_NAME;
                // No SALEBILL_ID is set, so SynchroSALEBILL takes the insert path and assigns the
                // id that the detail and address rows below copy. Moving those inserts above this
                // call would leave them with a null SALEBILL_ID.
                SynchroSALEBILL(transaction, salebillModel);
                // Every order line becomes a new detail row without barcode matching. A barcode
                // repeated in DetailList therefore yields separate rows here, whereas the update
                // path writes both lines onto the same existing rows.
                foreach (OrderDetailModel detail in orderModel.DetailList)
                {
                    SALEDETAILModel saledetailModel = new SALEDETAILModel
                    {
                        SALEBILL_ID = salebillModel.SALEBILL_ID,
                        SUPPLIER_NAME = detail.SupplierName,
                        COMMODITY_CODE = detail.GoodsBarcode,
                        COMMODITY_BARCODE = detail.GoodsBarcode,
                        COMMODITY_NAME = detail.GoodsName,
                        COMMODITY_UNIT = detail.GoodsUnit,
                        COMMODITY_RULE = detail.GoodsRule,
                        ORDER_COUNT = new double?((double)detail.OrderCount),
                        AVERAGE_PRICE = new double?((double)detail.AveragePrice)
                    };
                    amount = detail.OrderAmount;
                    saledetailModel.ORDER_AMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    amount = detail.ConsumePoint;
                    saledetailModel.CONSUME_POINT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                    saledetailModel.SALEDETAIL_STATE = new short?((short)detail.DeliverState);
                    SALEDETAILHelper.SynchroSALEDETAIL(transaction, saledetailModel);
                }
                // Exactly one address is created for the new bill, with CREATE_DATE and
                // UPDATE_DATE both set to the current local time.
                SALEADDRESSModel saleaddressModel = new SALEADDRESSModel
                {
                    SALEBILL_ID = salebillModel.SALEBILL_ID,
                    USER_NAME = orderModel.ReceivePerson,
                    MOBILEPHONE = orderModel.ReceivePersonTel,
                    ADDRESS = orderModel.ReceiveAddress,
                    DOORPLATE = orderModel.ReceiveDoorPlate,
                    ISVALID = new int?(1),
                    CREATE_DATE = new DateTime?(DateTime.Now),
                    UPDATE_DATE = new DateTime?(DateTime.Now)
                };
                SALEADDRESSHelper.SynchroSALEADDRESS(transaction, saleaddressModel);
                // The pay record is tied to the bill by SALEBILL_CODE = OrderCode, the same key
                // the update path uses to find it again.
                PAYRECORDModel payrecordModel = new PAYRECORDModel
                {
                    CHANNEL_TYPE = orderModel.PayMethod,
                    SALEBILL_CODE = orderModel.OrderCode,
                    ORDER_DATE = salebillModel.ORDER_DATE,
                    ORDER_AMOUNT = salebillModel.ORDER_AMOUNT
                };
                amount = orderModel.PayAmount;
                payrecordModel.FACTAMOUNT = amount.HasValue ? new double?((double)amount.GetValueOrDefault()) : null;
                payrecordModel.PAY_DATE = orderModel.PayDate.TryParseToDateTime();
                payrecordModel.PAY_STATE = orderModel.PayState.ToString() ?? "";
                PAYRECORDHelper.SynchroPAYRECORD(transaction, payrecordModel);
            }
            // Returned regardless of which path ran or whether the individual saves succeeded.
            return true;
        }
    }
}
