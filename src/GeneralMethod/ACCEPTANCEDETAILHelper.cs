/*
 * Reads, writes and marks rows of SELLER_STORAGE.T_ACCEPTANCEDETAIL through SELLERPROINST on a
 * Transaction passed in by the caller, and builds an order view from them. The list query fetches
 * rows filtered by the database, then does keyword filtering, sorting and paging in memory on a
 * DataTable. BindDataRowToModel maps one row to a model and is shared by the list and
 * single-record lookups. The save method updates when the model already carries an id and inserts
 * otherwise, taking the new id from a sequence first. GetAccetanceOrderDetail combines an
 * acceptance header, its goods-delivery record, the detail rows and images, plus comments for
 * states above 4000, into one MallOrderModel.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using AlsaRen.Common.GeneralMethod.Seller;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Seller.Storage.Business;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper. Each method builds its own SELLERPROINST over the given
    /// Transaction, so every statement it runs belongs to the caller's transaction and the caller
    /// decides when to commit or roll back.
    /// </summary>
    public class ACCEPTANCEDETAILHelper
    {
        /// <summary>
        /// Returns one page of detail models and sets TotalCount to the number of rows left after
        /// the keyword filter but before paging. For example, if 230 rows survive filtering and
        /// PageSize is 20, TotalCount becomes 230 while the returned list holds at most 20 models.
        /// </summary>
        public static List<ACCEPTANCEDETAILModel> GetACCEPTANCEDETAILList(Transaction transaction, ref int TotalCount, SearchModel<ACCEPTANCEDETAILModel> searchModel)
        {
            List<ACCEPTANCEDETAILModel> list = new List<ACCEPTANCEDETAILModel>();
            string sqlWhere = "";
            string sqlLike = "";
            // When SearchParameter is null no WHERE clause is built, so the whole table is loaded
            // before the in-memory steps run.
            if (searchModel.SearchParameter != null)
            {
                sqlWhere = OperationDataHelper<ACCEPTANCEDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // GetWhereSQL can return an empty string. WHERE is prefixed only when it is not
                // empty, so no bare WHERE ends the statement.
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }
            }
            SELLERPROINST bsACCEPTANCEDETAIL = new SELLERPROINST(transaction);
            // All rows that pass the SQL condition are loaded into memory. The keyword filter, the
            // sort and the paging below all work on this DataTable, not in the database.
            DataTable dtACCEPTANCEDETAIL = bsACCEPTANCEDETAIL.ExecuteDataTable(string.Format(@"SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL {0}", sqlWhere), null);

            // keyWord.Key is a comma-separated list of column names, and each column is ORed with
            // a LIKE on keyWord.Value. For example, Key "COMMODITY_NAME,COMMODITY_CODE" with Value
            // "ab" gives "COMMODITY_NAME like '%ab%' or COMMODITY_CODE like '%ab%'". Single quotes
            // in the value are doubled so they stay inside the quoted literal.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var fields = searchModel.keyWord.Key.Split(',');
                foreach (var field in fields)
                {
                    sqlLike += (sqlLike == "" ? "" : " or ") + field + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (sqlLike != "")
            {
                // RowFilter is a DataView expression evaluated on the loaded rows, so every name
                // in Key must be a column of the fetched table.
                dtACCEPTANCEDETAIL.DefaultView.RowFilter = sqlLike;
            }
            // ToTable turns the filtered and sorted view into a new table. The paging helper and
            // the row loop read table rows, so without this step they would ignore the filter and
            // the sort.
            dtACCEPTANCEDETAIL.DefaultView.Sort = searchModel.SortStr;
            dtACCEPTANCEDETAIL = dtACCEPTANCEDETAIL.DefaultView.ToTable();
            // Counted before paging, so callers get the full match count for their pager.
            TotalCount = dtACCEPTANCEDETAIL.Rows.Count;

            dtACCEPTANCEDETAIL = CommonHelper.GetDataTableWithPageSize(dtACCEPTANCEDETAIL, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drACCEPTANCEDETAIL in dtACCEPTANCEDETAIL.Rows)
            {
                ACCEPTANCEDETAILModel acceptancedetailModel = new ACCEPTANCEDETAILModel();

                // Shares the row-to-model mapping with GetACCEPTANCEDETAILDetail, so a column
                // change needs to be made only in BindDataRowToModel.
                BindDataRowToModel(drACCEPTANCEDETAIL, acceptancedetailModel);

                list.Add(acceptancedetailModel);
            }

            return list;
        }

        /// <summary>
        /// 获取明细数据
        /// </summary>
        /// <param name="drACCEPTANCEDETAIL"></param>
        /// <param name="acceptancedetailModel"></param>
        public static void BindDataRowToModel(DataRow drACCEPTANCEDETAIL, ACCEPTANCEDETAILModel acceptancedetailModel)
        {
            // A numeric column is parsed only when its string form is not empty. DBNull converts
            // to an empty string, so a NULL column leaves the model property at whatever value it
            // already had instead of setting it. A non-empty value goes to TryParseToInt with 0 as
            // the second argument.
            if (drACCEPTANCEDETAIL["ACCEPTANCEDETAIL_ID"].ToString() != "")
            {
                acceptancedetailModel.ACCEPTANCEDETAIL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["ACCEPTANCEDETAIL_ID"], 0);
            }
            if (drACCEPTANCEDETAIL["ACCEPTANCE_ID"].ToString() != "")
            {
                acceptancedetailModel.ACCEPTANCE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["ACCEPTANCE_ID"], 0);
            }
            if (drACCEPTANCEDETAIL["SELLERCOMMODITY_ID"].ToString() != "")
            {
                acceptancedetailModel.SELLERCOMMODITY_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["SELLERCOMMODITY_ID"], 0);
            }
            // Text columns are copied without a check, and a NULL becomes an empty string. The
            // DataRow indexer throws for a column name the table lacks, so every name used here
            // must be present in the SELECT * result.
            acceptancedetailModel.COMMODITY_CODE = drACCEPTANCEDETAIL["COMMODITY_CODE"].ToString();
            acceptancedetailModel.COMMODITY_BARCODE = drACCEPTANCEDETAIL["COMMODITY_BARCODE"].ToString();
            acceptancedetailModel.COMMODITY_BOXCODE = drACCEPTANCEDETAIL["COMMODITY_BOXCODE"].ToString();
            acceptancedetailModel.COMMODITY_NAME = drACCEPTANCEDETAIL["COMMODITY_NAME"].ToString();
            acceptancedetailModel.COMMODITY_RULE = drACCEPTANCEDETAIL["COMMODITY_RULE"].ToString();
            acceptancedetailModel.COMMODITY_WEIGHT = drACCEPTANCEDETAIL["COMMODITY_WEIGHT"].ToString();
            acceptancedetailModel.STORAGE_UNIT = drACCEPTANCEDETAIL["STORAGE_UNIT"].ToString();
            // Counts, prices, invoice amounts and differences are parsed as doubles, following the
            // same rule that only non-empty values are parsed.
            if (drACCEPTANCEDETAIL["UNIT_COUNT"].ToString() != "")
            {
                acceptancedetailModel.UNIT_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["UNIT_COUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["STORAGE_COUNT"].ToString() != "")
            {
                acceptancedetailModel.STORAGE_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["STORAGE_COUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["TOTAL_COUNT"].ToString() != "")
            {
                acceptancedetailModel.TOTAL_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["TOTAL_COUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["PURCHASE_BOXPRICE"].ToString() != "")
            {
                acceptancedetailModel.PURCHASE_BOXPRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["PURCHASE_BOXPRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["AVERAGE_PRICE"].ToString() != "")
            {
                acceptancedetailModel.AVERAGE_PRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["AVERAGE_PRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["AVERAGE_PURCHASEPRICE"].ToString() != "")
            {
                acceptancedetailModel.AVERAGE_PURCHASEPRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["AVERAGE_PURCHASEPRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["STORAGE_PRICE"].ToString() != "")
            {
                acceptancedetailModel.STORAGE_PRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["STORAGE_PRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["STORAGE_PURCHASEPRICE"].ToString() != "")
            {
                acceptancedetailModel.STORAGE_PURCHASEPRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["STORAGE_PURCHASEPRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["BILL_COUNT"].ToString() != "")
            {
                acceptancedetailModel.BILL_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["BILL_COUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["BILL_AVERAGETAXPRICE"].ToString() != "")
            {
                acceptancedetailModel.BILL_AVERAGETAXPRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["BILL_AVERAGETAXPRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["BILL_AVERAGEPRICE"].ToString() != "")
            {
                acceptancedetailModel.BILL_AVERAGEPRICE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["BILL_AVERAGEPRICE"], 0);
            }
            if (drACCEPTANCEDETAIL["INVOICE_TAXAMOUNT"].ToString() != "")
            {
                acceptancedetailModel.INVOICE_TAXAMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["INVOICE_TAXAMOUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["INVOICE_AMOUNT"].ToString() != "")
            {
                acceptancedetailModel.INVOICE_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["INVOICE_AMOUNT"], 0);
            }
            if (drACCEPTANCEDETAIL["TAXTAIL_DIFFERENCE"].ToString() != "")
            {
                acceptancedetailModel.TAXTAIL_DIFFERENCE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["TAXTAIL_DIFFERENCE"], 0);
            }
            if (drACCEPTANCEDETAIL["TAIL_DIFFERENCE"].ToString() != "")
            {
                acceptancedetailModel.TAIL_DIFFERENCE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drACCEPTANCEDETAIL["TAIL_DIFFERENCE"], 0);
            }
            // The four date columns are parsed as integers, not DateTime, so the model carries
            // them as numbers.
            if (drACCEPTANCEDETAIL["STORAGE_DATE"].ToString() != "")
            {
                acceptancedetailModel.STORAGE_DATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["STORAGE_DATE"], 0);
            }
            if (drACCEPTANCEDETAIL["PRODUCTION_DATE"].ToString() != "")
            {
                acceptancedetailModel.PRODUCTION_DATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["PRODUCTION_DATE"], 0);
            }
            if (drACCEPTANCEDETAIL["GUARANTEE_DATE"].ToString() != "")
            {
                acceptancedetailModel.GUARANTEE_DATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["GUARANTEE_DATE"], 0);
            }
            if (drACCEPTANCEDETAIL["REMINDER_DATE"].ToString() != "")
            {
                acceptancedetailModel.REMINDER_DATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["REMINDER_DATE"], 0);
            }
            if (drACCEPTANCEDETAIL["GUARANTEE_MONTHS"].ToString() != "")
            {
                // GUARANTEE_MONTHS and BILL_STATE are parsed as short.
                acceptancedetailModel.GUARANTEE_MONTHS = HZQR.Common.TypeParseExtenions.TryParseToShort(drACCEPTANCEDETAIL["GUARANTEE_MONTHS"], 0);
            }
            if (drACCEPTANCEDETAIL["BILL_STATE"].ToString() != "")
            {
                acceptancedetailModel.BILL_STATE = HZQR.Common.TypeParseExtenions.TryParseToShort(drACCEPTANCEDETAIL["BILL_STATE"], 0);
            }
            if (drACCEPTANCEDETAIL["SELLER_ID"].ToString() != "")
            {
                acceptancedetailModel.SELLER_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["SELLER_ID"], 0);
            }
            if (drACCEPTANCEDETAIL["SUPPLIER_ID"].ToString() != "")
            {
                acceptancedetailModel.SUPPLIER_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["SUPPLIER_ID"], 0);
            }
            acceptancedetailModel.SUPPLIER_NAME = drACCEPTANCEDETAIL["SUPPLIER_NAME"].ToString();
            if (drACCEPTANCEDETAIL["WAREHOUSE_ID"].ToString() != "")
            {
                acceptancedetailModel.WAREHOUSE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["WAREHOUSE_ID"], 0);
            }
            acceptancedetailModel.WAREHOUSE_NAME = drACCEPTANCEDETAIL["WAREHOUSE_NAME"].ToString();
            if (drACCEPTANCEDETAIL["GOODSDELIVER_ID"].ToString() != "")
            {
                acceptancedetailModel.GOODSDELIVER_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["GOODSDELIVER_ID"], 0);
            }
            if (drACCEPTANCEDETAIL["GOODSDELIVERDETAIL_ID"].ToString() != "")
            {
                acceptancedetailModel.GOODSDELIVERDETAIL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drACCEPTANCEDETAIL["GOODSDELIVERDETAIL_ID"], 0);
            }
            acceptancedetailModel.ACCEPTANCEDETAIL_DESC = drACCEPTANCEDETAIL["ACCEPTANCEDETAIL_DESC"].ToString();
        }

        /// <summary>
        /// Returns a new, empty model rather than null when no row matches. Callers can tell a miss
        /// by ACCEPTANCEDETAIL_ID being left unset.
        /// </summary>
        public static ACCEPTANCEDETAILModel GetACCEPTANCEDETAILDetail(Transaction transaction,int ACCEPTANCEDETAILId)
        {
            ACCEPTANCEDETAILModel acceptancedetailModel = new ACCEPTANCEDETAILModel();
            // The id is an int, so the concatenated condition is always a plain numeric literal.
            string sqlWhere = @"WHERE ACCEPTANCEDETAIL_ID = " + ACCEPTANCEDETAILId.ToString();


            SELLERPROINST bsACCEPTANCEDETAIL = new SELLERPROINST(transaction);
            DataTable dtACCEPTANCEDETAIL = bsACCEPTANCEDETAIL.ExecuteDataTable(string.Format(@"SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL {0}", sqlWhere), null);

            // Only the first row is bound. ACCEPTANCEDETAIL_ID is used as the key, so normally at
            // most one row comes back.
            if (dtACCEPTANCEDETAIL.Rows.Count > 0)
            {
               BindDataRowToModel(dtACCEPTANCEDETAIL.Rows[0], acceptancedetailModel);
            }

            return acceptancedetailModel;
        }

        /// <summary>
        /// 同步明细数据到数据库
        /// </summary>
        /// <param name="acceptancedetailModel"></param>
        /// <returns></returns>
        public static bool SynchroACCEPTANCEDETAIL(Transaction transaction, ACCEPTANCEDETAILModel acceptancedetailModel)
        {
            // The method returns this value unchanged when it reaches the end. Only the
            // missing-row branch returns false.
            bool state = true;
            string tabelSql;
            List<string> columns = new List<string>();
            // Both collections are handed empty to GetTableExcuteSQL, along with the table, key
            // column and sequence names below.
            Dictionary<string, string> keyValues = new Dictionary<string, string>();

            string tableName = "SELLER_STORAGE.T_ACCEPTANCEDETAIL";
            string tablePKName = "ACCEPTANCEDETAIL_ID";
            string seqName = "SEQ_ACCEPTANCEDETAIL";

            SELLERPROINST bsACCEPTANCEDETAIL = new SELLERPROINST(transaction);
            // A set ACCEPTANCEDETAIL_ID selects update; a null one selects insert.
            if (acceptancedetailModel.ACCEPTANCEDETAIL_ID.HasValue)//编辑
            {
                string sqlWhere = @" WHERE ACCEPTANCEDETAIL_ID = " + acceptancedetailModel.ACCEPTANCEDETAIL_ID.ToString();
                
                DataTable dtACCEPTANCEDETAIL = bsACCEPTANCEDETAIL.ExecuteDataTable(string.Format(@"SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL{0}", sqlWhere), null);

                // The row is checked before the update is built. If the id is set but no row
                // exists, the method returns false, writes nothing, and does not insert a row
                // under that id.
                if(dtACCEPTANCEDETAIL.Rows.Count>0)
                {
                    // Mode 1 with the WHERE clause gives the update statement for the existing
                    // row.
                    tabelSql = OperationDataHelper<ACCEPTANCEDETAILModel>.GetTableExcuteSQL(acceptancedetailModel, 1, tableName, tablePKName, seqName, keyValues, columns, sqlWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Oracle-style sequence read from DUAL. The new id is stored on the model before
                // the SQL is built, so the insert carries it and the caller can read the new id
                // from the same model afterwards.
                DataTable dtTemp = bsACCEPTANCEDETAIL.ExecuteDataTable(string.Format(@"SELECT {0}.NEXTVAL FROM DUAL", seqName), null);
                acceptancedetailModel.ACCEPTANCEDETAIL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(dtTemp.Rows[0][0], 0);

                // Mode 0 with no WHERE clause gives the insert statement.
                tabelSql = OperationDataHelper<ACCEPTANCEDETAILModel>.GetTableExcuteSQL(acceptancedetailModel, 0, tableName, tablePKName, seqName, keyValues, columns, "");
            }

            // The affected-row count is not checked. Once this line runs without throwing, the
            // method returns true.
            bsACCEPTANCEDETAIL.ExecuteNonQuery(tabelSql, null);

            return state;
        }

        /// <summary>
        /// 删除明细数据
        /// </summary>
        /// <param name="ACCEPTANCEDETAILId"></param>
        /// <returns></returns>
        public static bool DeleteACCEPTANCEDETAIL(Transaction transaction, int? ACCEPTANCEDETAILId)
        {
            // Stays false when the id is null or when the UPDATE affects no rows.
            bool state = false;

            if (ACCEPTANCEDETAILId.HasValue)
            {   
                SELLERPROINST bsACCEPTANCEDETAIL = new SELLERPROINST(transaction);
                // The row is kept and ACCEPTANCEDETAIL_STATE is set to 0. GetACCEPTANCEDETAILList
                // adds no state condition of its own, so such rows still appear there unless the
                // search parameters exclude them.
                if (bsACCEPTANCEDETAIL.ExecuteNonQuery("UPDATE SELLER_STORAGE.T_ACCEPTANCEDETAIL SET ACCEPTANCEDETAIL_STATE = 0 WHERE ACCEPTANCEDETAIL_ID = " + ACCEPTANCEDETAILId.ToString(), null) > 0)
                {
                    state = true;
                }
            }

            return state;
        }

        /// <summary>
        /// Builds a sale-bill style view of one acceptance. DeliverId takes precedence over
        /// OrderId. When both are null, the empty ACCEPTANCEModel created here has no
        /// ACCEPTANCE_ID, so the method returns null.
        /// </summary>
        public static MallOrderModel GetAccetanceOrderDetail(Transaction transaction, int? OrderId, int? DeliverId)
        {
            var assptence = new ACCEPTANCEModel();
            if (DeliverId != null)
            {
                assptence = ACCEPTANCEHelper.GetACCEPTANCEDetail(transaction,null, DeliverId.Value);
            }
            else if (OrderId != null)
            {
                assptence = ACCEPTANCEHelper.GetACCEPTANCEDetail(transaction,OrderId, null);
            }

            // Null is returned both when the lookup yields nothing and when it yields a model with
            // no ACCEPTANCE_ID.
            if (assptence == null || assptence.ACCEPTANCE_ID == null) return null;

            // Calls .Value on GOODSDELIVER_ID, so the acceptance must carry a delivery id; on a
            // null it throws InvalidOperationException.
            var deliver = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction, assptence.GOODSDELIVER_ID.Value);
            //销售单详情
            string tabelSql0 = @"SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCE_ID = " + assptence.ACCEPTANCE_ID.ToString();

            SELLERPROINST bsACCEPTANCEDETAIL = new SELLERPROINST(transaction);
            var detail = bsACCEPTANCEDETAIL.ExecuteDataTable(tabelSql0, null);
            // Rows are ordered by description descending, then by id ascending. ToTable makes the
            // row loop and the image lookup see this order.
            detail.DefaultView.Sort = "ACCEPTANCEDETAIL_DESC desc,ACCEPTANCEDETAIL_ID";
            detail = detail.DefaultView.ToTable();

            // Images are fetched once for the whole detail table. For each row, the first image
            // whose TABLE_ID equals that row's SELLERCOMMODITY_ID supplies IMAGE_PATH; with no
            // match, IMAGE_PATH is an empty string.
            var imagesList = IMAGEHelper.GetBillImageList(transaction, detail);
            var modelList = new List<MallOrderDetailModel>();
            foreach (DataRow drDetail in detail.Rows)
            {
                // Acceptance columns are mapped onto sale-bill names. SALEDETAIL_ID takes the
                // detail id, SALEBILL_ID takes ACCEPTANCE_ID, COMMODITY_UNIT takes STORAGE_UNIT,
                // ORDER_COUNT takes TOTAL_COUNT, and ORDER_AMOUNT takes STORAGE_PRICE, with
                // decimal.Zero passed as the second argument of the decimal parses.
                var model = new MallOrderDetailModel
                {
                    SALEDETAIL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drDetail["ACCEPTANCEDETAIL_ID"], 0),
                    SALEBILL_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drDetail["ACCEPTANCE_ID"], 0),
                    COMMODITY_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drDetail["SELLERCOMMODITY_ID"], 0),
                    COMMODITY_CODE = drDetail["COMMODITY_CODE"].ToString(),
                    COMMODITY_BARCODE = drDetail["COMMODITY_BARCODE"].ToString(),
                    COMMODITY_UNIT = drDetail["STORAGE_UNIT"].ToString(),
                    COMMODITY_RULE = drDetail["COMMODITY_RULE"].ToString(),
                    COMMODITY_NAME = drDetail["COMMODITY_NAME"].ToString(),
                    ORDER_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drDetail["TOTAL_COUNT"], decimal.Zero),
                    AVERAGE_PRICE = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drDetail["AVERAGE_PRICE"], decimal.Zero),
                    ORDER_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drDetail["STORAGE_PRICE"], decimal.Zero),
                    GOODSDELIVERDETAIL_DESC = drDetail["ACCEPTANCEDETAIL_DESC"].ToString(),
                    IMAGE_PATH = imagesList.Exists(o=> o.TABLE_ID == HZQR.Common.TypeParseExtenions.TryParseToInt(drDetail["SELLERCOMMODITY_ID"], 0)) ?
                        imagesList.Find(o => o.TABLE_ID == HZQR.Common.TypeParseExtenions.TryParseToInt(drDetail["SELLERCOMMODITY_ID"], 0)).IMAGE_URL :""
                };

                modelList.Add(model);
            }
            // Reused as the ref argument for every paged lookup below. Its value is never read
            // afterwards.
            int totalcount = 0;
            // Page 1 with size 9999 fetches, in one call, the images stored against the delivery
            // record under TABLE_NAME T_GOODSDELIVER.
            var searchModel = new SearchModel<IMAGEModel>
            {
                SearchParameter = new IMAGEModel() { TABLE_ID = deliver.GOODSDELIVER_ID, TABLE_NAME = "T_GOODSDELIVER" },
                PageIndex = 1,
                PageSize = 9999,
                
            };
            // In the header built next, RECORD_COUNT is the number of detail rows, and TOTAL_COUNT
            // and ORDER_AMOUNT come from DataTable.Compute sums of TOTAL_COUNT and STORAGE_PRICE
            // over every detail row. These are the same columns that feed each line's ORDER_COUNT
            // and ORDER_AMOUNT, so the header totals match the sum of the lines.
            var stockDeliverImages = IMAGEHelper.GetIMAGEList(transaction,ref  totalcount, searchModel);
            
            //销售单
            var model1 = new MallOrderModel()
            {
                SALEBILL_ID = assptence.ACCEPTANCE_ID.Value,
                SHOPNAME = deliver.SHOPNAME,
                SUPPLIER_NAME = deliver.SUPPLIER_NAME,
                ADDRESS = deliver.DELIVERY_ADDRESS,
                ORDER_DATE = assptence.OPERATE_DATE.ToString(),
                ORDER_PERSON = assptence.ACCEPTANCE_PERSON,
                ORDER_PERSONTEL = assptence.ACCEPTANCE_PERSONTEL,
                SALEBILL_DESC = assptence.ACCEPTANCE_DESC,
                SALEBILL_STATE = assptence.ACCEPTANCE_STATE,
                SALEBILL_CODE = assptence.GOODSDELIVER_CODE,
                WAREHOUSE_NAME = assptence.WAREHOUSE_NAME,
                RECORD_COUNT = detail.Rows.Count,
                TOTAL_COUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(detail.Compute("sum(TOTAL_COUNT)", ""), decimal.Zero),
                ORDER_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(detail.Compute("sum(STORAGE_PRICE)", ""), decimal.Zero),
                CommodityList = modelList,
                IMAGELIST = stockDeliverImages
            };
            // Comments and acceptance images are loaded only for states strictly above 4000. A
            // state of exactly 4000 leaves CommentList and CommentImageList as MallOrderModel
            // initialises them.
            if (assptence.ACCEPTANCE_STATE > 4000)
            {
                // Fetches, in one call, every comment tied to this acceptance, ordered by
                // COMMENT_TYPE.
                var searchModel1 = new SearchModel<COMMENTModel>
                {
                    SearchParameter = new  COMMENTModel() { ACCEPTANCE_ID = assptence.ACCEPTANCE_ID },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr= "COMMENT_TYPE"
                };
                model1.CommentList = COMMENTHelper.GetCOMMENTList(transaction, ref totalcount, searchModel1);
                // These images are stored against the acceptance under TABLE_NAME T_ACCEPTANCE,
                // apart from the delivery images in IMAGELIST.
                var searchModel2 = new SearchModel<IMAGEModel>
                {
                    SearchParameter = new IMAGEModel() { TABLE_ID = assptence.ACCEPTANCE_ID, TABLE_NAME = "T_ACCEPTANCE" },
                    PageIndex = 1,
                    PageSize = 9999,
                };
                model1.CommentImageList = IMAGEHelper.GetIMAGEList(transaction, ref totalcount, searchModel2);
            }
            // Once an acceptance is found, the result is never null. Comment lists are filled only
            // in the state branch above.
            return model1;
        }
    }
}
