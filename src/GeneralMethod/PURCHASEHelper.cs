/*
 * Reads, saves and soft-deletes purchase orders in SELLER_STORAGE.T_PURCHASE, and turns scanned
 * orders into purchase lines and per-supplier delivery bills. GetPURCHASEList and
 * GetPURCHASEDetail build SQL and map each row through BindDataRowToModel, while SynchroPURCHASE
 * inserts or updates one row. ScanOrder, CreateCorrectBill and CombinePurchaseBill write through
 * the caller's Transaction and load a raw-material or role-price table. They create bills through
 * CreateDeliverBill or update existing ones, then commit that transaction themselves. After the
 * commit, each starts background tasks with their own Transaction to push order messages and to
 * sync the purchase to raw-material records.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.WeChatMall;
using HZQR.Common;
using HZQR.Common.Common;
using MathNet.Numerics.Statistics.Mcmc;
using Newtonsoft.Json;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using static SuperMap.RealEstate.HighWay.Storage.References.GOODSSTORAGE;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 采购单帮助类
    /// </summary>
    public class PURCHASEHelper
    {
        /// <summary>
        /// 获取采购单列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<PURCHASEModel> GetPURCHASEList(Transaction transaction, ref int TotalCount, SearchModel<PURCHASEModel> searchModel)
        {
            // The list is returned as is when no filter applies, so callers get an empty list
            // rather than null in that case.
            List<PURCHASEModel> PURCHASEList = new List<PURCHASEModel>();
            // WhereSQL collects the database filter; cnn collects a separate in-memory DataView
            // filter built from the keyword search.
            string WhereSQL = "";
            string cnn = "";
            // Without a SearchParameter no condition is built, and the empty WhereSQL then makes
            // the method return before any query runs.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL gets the search model, the query type and these seven names; each
                // named range or list parameter is then turned into its own condition by the
                // blocks that follow.
                WhereSQL = OperationDataHelper<PURCHASEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] {
                "PURCHASE_DATE_Start",
                "PURCHASE_DATE_End",
                "PURCHASE_IDS",
                "PURCHASE_TYPES",
                "PURCHASE_STATES",
                "PROINST_ENDDATE_Start",
                "PROINST_ENDDATE_End"});
                // WHERE is added only when the helper produced text. Each later block checks
                // whether WhereSQL is still empty to choose between WHERE and AND, so the clauses
                // join correctly in any combination.
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }
                // Only the part before the first space is kept, so a value that carries a time is
                // cut to its date. ToSafeDate then rewrites it as yyyy/MM/dd to match the
                // 'YYYY/MM/DD' mask, which gives an inclusive lower bound at midnight of that day.
                if ((searchModel.SearchParameter.PURCHASE_DATE_Start).TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PURCHASE_DATE >= TO_DATE('" + ToSafeDate(searchModel.SearchParameter.PURCHASE_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                if ((searchModel.SearchParameter.PURCHASE_DATE_End).TryParseToString() != "")
                {
                    // The upper bound is exclusive and one day past the given date, because adding
                    // 1 to a date in the database adds one day. Rows at any time on the end day
                    // still match, and the next day's rows don't.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PURCHASE_DATE < TO_DATE('" + ToSafeDate(searchModel.SearchParameter.PURCHASE_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
                if ((searchModel.SearchParameter.PURCHASE_IDS).TryParseToString() != "")
                {
                    // ToSafeIdList keeps only the entries that parse as whole numbers, so an input
                    // of 12, '34',abc becomes 12,34 inside the IN list.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PURCHASE_ID IN (" + ToSafeIdList(searchModel.SearchParameter.PURCHASE_IDS) + ")";
                }
                if ((searchModel.SearchParameter.PURCHASE_TYPES).TryParseToString() != "")
                {
                    // Type and state lists go through the same filtering, so quoted numbers are
                    // accepted with their quotes dropped.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PURCHASE_TYPE IN (" + ToSafeIdList(searchModel.SearchParameter.PURCHASE_TYPES) + ")";
                }
                if ((searchModel.SearchParameter.PURCHASE_STATES).TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PURCHASE_STATE IN (" + ToSafeIdList(searchModel.SearchParameter.PURCHASE_STATES) + ")";
                }
                if ((searchModel.SearchParameter.PROINST_ENDDATE_Start).TryParseToString() != "")
                {
                    // The process end date uses the same day-wide range as the purchase date: an
                    // inclusive start at midnight and an exclusive end one day after the given
                    // date.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PROINST_ENDDATE >= TO_DATE('" + ToSafeDate(searchModel.SearchParameter.PROINST_ENDDATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                if ((searchModel.SearchParameter.PROINST_ENDDATE_End).TryParseToString() != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "PROINST_ENDDATE < TO_DATE('" + ToSafeDate(searchModel.SearchParameter.PROINST_ENDDATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
            }

            // A request with no usable condition never reaches the table. The input is logged to a
            // daily file named by the date plus _GetPURCHASEList, an empty list is returned, and
            // TotalCount keeps whatever value the caller passed in.
            if (string.IsNullOrWhiteSpace(WhereSQL))
            {
                LogUtil.WriteLog(null, "入参信息：" + JsonConvert.SerializeObject(searchModel), DateTime.Now.ToString("yyyyMMdd") + "_GetPURCHASEList");
                return PURCHASEList;
            }

            // SELLERPROINST is used here only to run raw SQL on the caller's transaction. The
            // statement reads whole rows of T_PURCHASE, which BindDataRowToModel needs because it
            // reads every listed column by name.
            DataTable dtPURCHASE = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASE" + WhereSQL, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in Key gets a like test on the same Value, and
                // the tests are joined with or.
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // Single quotes in Value are doubled to fit the DataView expression syntax.
                    // For Key PURCHASE_CODE,SUPPLIER_NAME and Value ab, the filter becomes
                    // PURCHASE_CODE like '%ab%' or SUPPLIER_NAME like '%ab%'.
                    cnn += (cnn == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            // The keyword filter runs in memory on rows that were already fetched, not in the
            // database query.
            if (cnn != "")
            {
                dtPURCHASE.DefaultView.RowFilter = cnn;
            }
            // Sorting is applied to the same view, so ToTable copies rows in filtered and sorted
            // order and the paging that follows uses that order.
            dtPURCHASE.DefaultView.Sort = searchModel.SortStr;
            dtPURCHASE = dtPURCHASE.DefaultView.ToTable();
            // TotalCount is the filtered count before paging, so the caller can work out the
            // number of pages.
            TotalCount = dtPURCHASE.Rows.Count;
            // Paging happens only after counting; the helper takes page size and page index from
            // the search model.
            dtPURCHASE = CommonHelper.GetDataTableWithPageSize(dtPURCHASE, searchModel.PageSize, searchModel.PageIndex);

            // Each row on the requested page becomes a fresh model filled by BindDataRowToModel.
            foreach (DataRow dr in dtPURCHASE.Rows)
            {
                PURCHASEModel purchaseModel = new PURCHASEModel();
                BindDataRowToModel(dr, purchaseModel);
                PURCHASEList.Add(purchaseModel);
            }
            return PURCHASEList;
        }

        /// <summary>
        /// 绑定datarow到model
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="purchaseModel"></param>
        public static void BindDataRowToModel(DataRow drPURCHASE, PURCHASEModel purchaseModel)
        {
            // DBNull turns into an empty string through ToString. Each nullable numeric or date
            // column is therefore parsed only when it has a value; otherwise the model property
            // keeps its prior value.
            if (drPURCHASE["PURCHASE_ID"].ToString() != "")
            {
                purchaseModel.PURCHASE_ID = drPURCHASE["PURCHASE_ID"].TryParseToInt();
            }
            // String columns are copied directly, so a null database value becomes an empty string
            // rather than null.
            purchaseModel.PURCHASE_CODE = drPURCHASE["PURCHASE_CODE"].ToString();
            purchaseModel.PURCHASE_PERSON = drPURCHASE["PURCHASE_PERSON"].ToString();
            purchaseModel.PURCHASE_PERSONTEL = drPURCHASE["PURCHASE_PERSONTEL"].ToString();
            // PURCHASE_DATE and OPERATE_DATE stay as text in the model, and whitespace-only values
            // are skipped as well as empty ones.
            if (!string.IsNullOrWhiteSpace(drPURCHASE["PURCHASE_DATE"].ToString()))
            {
                purchaseModel.PURCHASE_DATE = drPURCHASE["PURCHASE_DATE"].ToString();
            }
            if (drPURCHASE["PURCHASE_AMOUNT"].ToString() != "")
            {
                purchaseModel.PURCHASE_AMOUNT = drPURCHASE["PURCHASE_AMOUNT"].TryParseToDouble();
            }
            if (drPURCHASE["PURCHASE_TYPE"].ToString() != "")
            {
                // PURCHASE_TYPE is parsed to a short, unlike the int parsing used for the other
                // numeric ids and states.
                purchaseModel.PURCHASE_TYPE = drPURCHASE["PURCHASE_TYPE"].TryParseToShort();
            }
            if (drPURCHASE["DELIVER_TYPE"].ToString() != "")
            {
                purchaseModel.DELIVER_TYPE = drPURCHASE["DELIVER_TYPE"].TryParseToInt();
            }
            if (drPURCHASE["PURCHASE_STATE"].ToString() != "")
            {
                purchaseModel.PURCHASE_STATE = drPURCHASE["PURCHASE_STATE"].TryParseToInt();
            }
            if (drPURCHASE["PROINST_ENDDATE"].ToString() != "")
            {
                // PROINST_ENDDATE is the only date parsed into a date-time value rather than kept
                // as text.
                purchaseModel.PROINST_ENDDATE = drPURCHASE["PROINST_ENDDATE"].TryParseToDateTime();
            }
            purchaseModel.PASSPORT_GUID = drPURCHASE["PASSPORT_GUID"].ToString();
            if (drPURCHASE["SUPPLIER_ID"].ToString() != "")
            {
                purchaseModel.SUPPLIER_ID = drPURCHASE["SUPPLIER_ID"].TryParseToInt();
            }
            purchaseModel.SUPPLIER_NAME = drPURCHASE["SUPPLIER_NAME"].ToString();
            if (drPURCHASE["SELLER_ID"].ToString() != "")
            {
                purchaseModel.SELLER_ID = drPURCHASE["SELLER_ID"].TryParseToInt();
            }
            purchaseModel.PURCHASE_DESC = drPURCHASE["PURCHASE_DESC"].ToString();
            if (drPURCHASE["WAREHOUSE_ID"].ToString() != "")
            {
                purchaseModel.WAREHOUSE_ID = drPURCHASE["WAREHOUSE_ID"].TryParseToInt();
            }
            purchaseModel.WAREHOUSE_NAME = drPURCHASE["WAREHOUSE_NAME"].ToString();
            if (drPURCHASE["STAFF_ID"].ToString() != "")
            {
                purchaseModel.STAFF_ID = drPURCHASE["STAFF_ID"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drPURCHASE["OPERATE_DATE"].ToString()))
            {
                purchaseModel.OPERATE_DATE = drPURCHASE["OPERATE_DATE"].ToString();
            }
        }

        /// <summary>
        /// 根据ID获取采购单信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PURCHASEId"></param>
        /// <returns></returns>
        public static PURCHASEModel GetPURCHASEDetail(Transaction transaction, int PURCHASEId)
        {
            // An empty model is returned when no row matches, so callers test PURCHASE_ID for null
            // rather than the model itself, as CreateCorrectBill does.
            PURCHASEModel purchaseModel = new PURCHASEModel();
            // The id is an int, so it goes straight into the WHERE text; the separating space sits
            // in the SELECT text on the next line.
            string WhereSQL = "WHERE PURCHASE_ID = " + PURCHASEId;
            DataTable dtPURCHASE = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASE " + WhereSQL, null);
            if (dtPURCHASE.Rows.Count > 0)
            {
                // Only the first row is bound, since PURCHASE_ID is expected to select a single
                // row.
                BindDataRowToModel(dtPURCHASE.Rows[0], purchaseModel);
            }
            return purchaseModel;
        }

        /// <summary>
        /// 添加/修改采购单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="purchaseModel"></param>
        /// <returns></returns>
        public static bool SynchroPURCHASE(Transaction transaction, PURCHASEModel purchaseModel)
        {
            // Result stays true on both the insert and the update path; false comes only from the
            // early return when an update targets a missing row.
            bool Result = true;
            string cmdText;
            // ineffectualList names the model's search-only properties, the same range and list
            // names GetPURCHASEList handles itself. It is handed to the SQL builder together with
            // the model.
            List<string> ineffectualList = new List<string>();
            // sqlParams holds column values given as ready SQL expressions; here the two date
            // columns become either TO_DATE calls or the NULL literal.
            Dictionary<string, string> sqlParams = new Dictionary<string, string>();
            string tableName = "SELLER_STORAGE.T_PURCHASE";
            string pkFieldName = "PURCHASE_ID";
            string SEQName = "SEQ_PURCHASE";
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST instanceHelper = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            ineffectualList.Add("PURCHASE_IDS");
            ineffectualList.Add("PURCHASE_DATE_Start");
            ineffectualList.Add("PURCHASE_DATE_End");
            ineffectualList.Add("PURCHASE_TYPES");
            ineffectualList.Add("PURCHASE_STATES");
            ineffectualList.Add("PROINST_ENDDATE_Start");
            ineffectualList.Add("PROINST_ENDDATE_End");
            if (!string.IsNullOrWhiteSpace(purchaseModel.PURCHASE_DATE))
            {
                // The text is parsed with DateTime.Parse and written back with the default
                // ToString before going into TO_DATE. A string that doesn't parse makes
                // DateTime.Parse throw before anything is written.
                sqlParams.Add("PURCHASE_DATE", "TO_DATE('" + DateTime.Parse(purchaseModel.PURCHASE_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                sqlParams.Add("PURCHASE_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(purchaseModel.OPERATE_DATE))
            {
                sqlParams.Add("OPERATE_DATE", "TO_DATE('" + DateTime.Parse(purchaseModel.OPERATE_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                sqlParams.Add("OPERATE_DATE", "NULL");
            }
            // A set PURCHASE_ID means the row should already exist and is updated; a null one
            // means a new row is inserted.
            if (purchaseModel.PURCHASE_ID != null)
            {
                // pkfiedlValue serves as both the WHERE text for the existence check and the row
                // selector passed to the SQL builder.
                string pkfiedlValue = " WHERE PURCHASE_ID = " + purchaseModel.PURCHASE_ID;
                //判断主键ID是否存在，主要解决重复审批导致重复新增BUG
                if (instanceHelper.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_PURCHASE" + pkfiedlValue, null).Rows.Count > 0)
                {
                    // Flag 1 with the WHERE text is used for an existing row, as against flag 0
                    // with empty WHERE text for a new row further down.
                    cmdText = OperationDataHelper<PURCHASEModel>.GetTableExcuteSQL(purchaseModel, 1, tableName, pkFieldName, SEQName, sqlParams, ineffectualList, pkfiedlValue);
                }
                else
                {
                    // A set id with no matching row returns false and writes nothing, instead of
                    // inserting a row under that id.
                    return false;
                }
            }
            else
            {
                // A new id is taken from SEQ_PURCHASE's NEXTVAL before the statement is built and
                // is written onto the caller's model. After this call the caller can use
                // purchaseModel.PURCHASE_ID for detail lines and delivery bills, as ScanOrder
                // does.
                DataTable dtSEQ = instanceHelper.ExecuteDataTable("SELECT " + SEQName + ".NEXTVAL FROM DUAL", null);
                purchaseModel.PURCHASE_ID = dtSEQ.Rows[0][0].TryParseToInt();
                cmdText = OperationDataHelper<PURCHASEModel>.GetTableExcuteSQL(purchaseModel, 0, tableName, pkFieldName, SEQName, sqlParams, ineffectualList, "");
            }
            // The statement runs in the caller's transaction, and nothing is committed here.
            instanceHelper.ExecuteNonQuery(cmdText, null);
            return Result;
        }

        /// <summary>
        /// 根据ID删除采购单信息，改变单据状态
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PURCHASEId"></param>
        /// <returns></returns>
        public static bool DeletePURCHASE(Transaction transaction, int? PURCHASEId)
        {
            bool Result = false;
            // A null id returns false without running any query.
            if (PURCHASEId != null)
            {
                string cmdText = "UPDATE SELLER_STORAGE.T_PURCHASE SET PURCHASE_STATE = 0 WHERE PURCHASE_ID = " + PURCHASEId;
                // The row is kept and only PURCHASE_STATE is set to 0. True means at least one row
                // was updated; an id with no row gives false.
                if (new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteNonQuery(cmdText, null) > 0)
                {
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// 扫码下单
        /// </summary>
        /// <param name="purchaseModel"></param>
        /// <param name="t_saleorderdetail"></param>
        /// <returns></returns>
        public static ScanOrderResponseModel ScanOrder(Transaction transaction, ScanOrderModel ScanOrderModel)
        {
            // The purchase model comes from the request and is filled in place. Its fields are
            // saved, then reused by the delivery bills, the response and both background tasks.
            PURCHASEModel purchaseModel = ScanOrderModel.purchaseModel;
            // A missing WAREHOUSE_ID stops the order with an exception before anything is written.
            // The id is needed for the type lookup, the price table and the delivery bills.
            if (purchaseModel.WAREHOUSE_ID == null)
            {
                throw new Exception("配送单位数据丢失，请刷新后再重新下单");
            }
            // A missing SELLER_ID defaults to 9 before the purchase code is generated from it.
            if (purchaseModel.SELLER_ID == null)
            {
                purchaseModel.SELLER_ID = 9;
            }

            // The warehouse type decides pricing, the starting state and the moving-price lookup.
            // When the request omits it, the type is read from the warehouse record and stored
            // back on the request model.
            if (ScanOrderModel.WareHouse_Type == null)
            {
                WAREHOUSEModel warehouseModel = WAREHOUSEHelper.GetWAREHOUSEDetail(transaction, purchaseModel.WAREHOUSE_ID.Value);
                ScanOrderModel.WareHouse_Type = warehouseModel.WAREHOUSE_TYPE;
            }

            // The purchase code comes from GetPurchaseStreamCode with the seller id and supplier
            // id, replacing any code sent in the request.
            purchaseModel.PURCHASE_CODE = new SuperMap.RealEstate.Seller.Storage.Business.PURCHASE(transaction).GetPurchaseStreamCode((purchaseModel.SELLER_ID).TryParseToInt(), (purchaseModel.SUPPLIER_ID).TryParseToString());
            // Type and delivery type are both fixed at 8000, and the purchase and operate dates
            // are set to now, overriding any request values.
            purchaseModel.PURCHASE_TYPE = 8000;
            purchaseModel.DELIVER_TYPE = 8000;
            purchaseModel.PURCHASE_DATE = DateTime.Now.ToString();
            // The amount is the sum of each line's count times price, with each product rounded to
            // 2 places before adding: lines of 2 × 1.5 and 4 × 2.25 give 3.00 + 9.00 = 12.00.
            // Every line needs both a count and a price, or Value throws.
            purchaseModel.PURCHASE_AMOUNT = ScanOrderModel.t_saleorderdetail.Sum(o => (o.ORDER_COUNT * o.AVERAGE_PRICE).Value.Round(2));
            purchaseModel.OPERATE_DATE = DateTime.Now.ToString();
            // Shop warehouses start in state 1002 and all others in state 1010. That state is
            // later copied into each delivery bill's DELIVER_STATE.
            if (ScanOrderModel.WareHouse_Type == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
            {
                purchaseModel.PURCHASE_STATE = 1002;
            }
            else
            {
                //配送中心订单需要审核
                purchaseModel.PURCHASE_STATE = 1010;
            }
            // SERVERPART_IDS and SERVERPART_NAME stay empty when the shop lookup fails. Both are
            // written to the delivery bills, and the id drives the sync task's SERVERPART lookup.
            string SERVERPART_IDS = "";
            string SERVERPART_NAME = "";

            SERVERPARTSHOP serverpartshopEntity = new SERVERPARTSHOP(transaction);
            // The purchase's SUPPLIER_ID is used as the SERVERPARTSHOP_ID here, and
            // CreateDeliverBill likewise stores it as each delivery bill's shop id.
            serverpartshopEntity.SERVERPARTSHOP_ID = purchaseModel.SUPPLIER_ID;
            if (serverpartshopEntity.Select())
            {
                SERVERPART_IDS = serverpartshopEntity.SERVERPART_ID.TryParseToString();
                SERVERPART_NAME = serverpartshopEntity.SERVERPART_NAME;
            }

            // SynchroPURCHASE inserts the header and assigns the new PURCHASE_ID that every detail
            // line below takes. If it returns false, the method returns null without committing.
            if (SynchroPURCHASE(transaction, purchaseModel))
            {
                List<PURCHASEDETAILModel> purchasedetailList = new List<PURCHASEDETAILModel>();
                string COMMODITY_IDS = "";
                //批量查询采购价格
                //服务区：原材料，直接获取税前价+税率
                //非服务区：角色价格，按供货单位。以此接口为准，不需要每个订单都要匹配价格（暂不用）
                foreach (saleorderdetailModel item in ScanOrderModel.t_saleorderdetail)
                {
                    if (item.COMMODITY_ID != null)
                    {
                        // Ids are joined with commas for one batched price query, and lines
                        // without a COMMODITY_ID are left out of the list.
                        COMMODITY_IDS += (COMMODITY_IDS == "" ? "" : ",") + item.COMMODITY_ID;
                    }
                }
                DataTable dtGoodsPrice = new DataTable();
                if (ScanOrderModel.WareHouse_Type == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                {
                    // Shop warehouses read raw-material rows with a positive DUTY_PARAGRAPH, keyed
                    // by RAWMATERIAL_ID. Other warehouses read role-price rows for this warehouse,
                    // keyed by SELLERCOMMODITY_ID. The same table is later passed to
                    // CreateDeliverBill for moving prices.
                    dtGoodsPrice = new SuperMap.RealEstate.SendRec.Storage.Business.RAWMATERIAL(transaction).FillDataTable("WHERE RAWMATERIAL_ID IN (" + COMMODITY_IDS + ") AND DUTY_PARAGRAPH > 0");
                }
                else
                {
                    dtGoodsPrice = new SuperMap.RealEstate.Seller.Storage.Business.ROLEPRICE(transaction).FillDataTable("WHERE SELLERCOMMODITY_ID IN (" + COMMODITY_IDS + ") AND WAREHOUSE_ID = " + purchaseModel.WAREHOUSE_ID);
                }

                foreach (saleorderdetailModel detailModel in ScanOrderModel.t_saleorderdetail)
                {
                    // Each line starts with PURCHASE_PRICE equal to the scanned price and
                    // DUTY_PARAGRAPH at 0. A line with no matching price row therefore keeps equal
                    // tax and pre-tax prices and equal totals.
                    PURCHASEDETAILModel detailEntity = new PURCHASEDETAILModel
                    {
                        PURCHASE_ID = purchaseModel.PURCHASE_ID,
                        SELLERCOMMODITY_ID = detailModel.COMMODITY_ID,
                        PURCHASE_COUNT = detailModel.ORDER_COUNT,
                        TOTAL_COUNT = detailModel.ORDER_COUNT,
                        UNIT_COUNT = 1,
                        COMMODITY_CODE = detailModel.COMMODITY_CODE,
                        COMMODITY_NAME = detailModel.COMMODITY_NAME,
                        COMMODITY_BARCODE = detailModel.COMMODITY_BARCODE,
                        PURCHASE_UNIT = detailModel.COMMODITY_UNIT,
                        COMMODITY_RULE = detailModel.COMMODITY_RULE,
                        PURCHASE_TAXPRICE = detailModel.AVERAGE_PRICE,
                        PURCHASE_PRICE = detailModel.AVERAGE_PRICE,
                        TOTAL_TAXPRICE = (detailModel.ORDER_COUNT * detailModel.AVERAGE_PRICE).Value.Round(2),
                        TOTAL_PRICE = (detailModel.ORDER_COUNT * detailModel.AVERAGE_PRICE).Value.Round(2),
                        DUTY_PARAGRAPH = 0,
                        SUPPLIER_ID = detailModel.SUPPLIER_ID,
                        WAREHOUSE_ID = purchaseModel.WAREHOUSE_ID,
                        WAREHOUSE_NAME = purchaseModel.WAREHOUSE_NAME,
                        PURCHASEDETAIL_DESC = detailModel.SALEDETAIL_DESC,
                    };
                    #region 没传服务区的原材料价格：服务区根据原材料价格找到-》税前价+税率0.5%。非服务区：直接用角色价格做价格
                    if (ScanOrderModel.WareHouse_Type == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                    {
                        if (dtGoodsPrice.Select("RAWMATERIAL_ID = " + detailModel.COMMODITY_ID).Length > 0)
                        {
                            //原材料价格里面税率是整数，需要除以100
                            DataRow dr = dtGoodsPrice.Select("RAWMATERIAL_ID = " + detailModel.COMMODITY_ID)[0];
                            detailEntity.DUTY_PARAGRAPH = dr["DUTY_PARAGRAPH"].TryParseToInt();
                            // The duty rate is a whole percentage. A price of 11.3 with rate 13
                            // gives 11.3 / 1.13 = 10.000000, and a count of 3 then gives
                            // TOTAL_PRICE 30.00 while TOTAL_TAXPRICE stays 33.90.
                            detailEntity.PURCHASE_PRICE = (detailEntity.PURCHASE_TAXPRICE / (1 + (detailEntity.DUTY_PARAGRAPH / 100.0))).Value.Round(6);
                            //税金=数量*单价
                            detailEntity.TOTAL_PRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_PRICE).Value.Round(2);
                        }
                    }
                    else
                    {
                        //非服务区原材料价格表中存的价格是不含税
                        if (dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + detailModel.COMMODITY_ID + " and DUTY_PARAGRAPH > 0").Length > 0)
                        {
                            // Reached only when a role-price row for this commodity has a positive
                            // DUTY_PARAGRAPH. The pre-tax price is then derived with the same
                            // formula as for shop warehouses.
                            DataRow dr = dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + detailModel.COMMODITY_ID)[0];
                            detailEntity.DUTY_PARAGRAPH = dr["DUTY_PARAGRAPH"].TryParseToInt();
                            //除去税点=原材料单价/（1+税率/100）
                            detailEntity.PURCHASE_PRICE = (detailEntity.PURCHASE_TAXPRICE / (1 + (detailEntity.DUTY_PARAGRAPH / 100.0))).Value.Round(6);
                            //税金=数量*单价
                            detailEntity.TOTAL_PRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_PRICE).Value.Round(2);
                        }
                    }
                    #endregion
                    //保存订单明细
                    PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(transaction, detailEntity);
                    // Lines are kept in memory after saving, so CreateDeliverBill can group them
                    // by supplier without reading them back.
                    purchasedetailList.Add(detailEntity);
                }
                //按供货单位生成送货单据
                List<GOODSDELIVERModel> DeliverList = CreateDeliverBill(transaction, purchaseModel, purchasedetailList, ScanOrderModel.WareHouse_Type, SERVERPART_IDS, SERVERPART_NAME, dtGoodsPrice);
                // The caller's transaction is committed here, before the background tasks start;
                // those tasks open their own Transaction and never use this one.
                transaction.Commit();

                //采购单开启异步任务--推送订单审核消息
                Task.Factory.StartNew(() =>
                {
                    // The push task reads the responsible member by STAFF_ID, so a scanned order
                    // needs STAFF_ID set. It then sends one new-order message per delivery bill,
                    // passing true only when the member's WeChat_MemberType is 9999.
                    Transaction trans = new Transaction();
                    //查询负责人
                    RedisMember linkman = Member.GetMemberById(trans, purchaseModel.STAFF_ID.Value);

                    foreach (var item in DeliverList)
                    {
                        WeChatPush.PushNewOrderMessage(trans, item, linkman.WeChat_MemberType == 9999 ? true : false);
                    }

                    trans.Release();
                    trans.Dispose();
                });

                //扫码下单的采购单是不能退货的，退货的单子是售后单
                #region 采购单开启异步任务--同步至服务区餐饮原材料业务
                Task.Factory.StartNew(() =>
                {
                    // The sync task works on its own Transaction. It acts only when the SERVERPART
                    // record found by the encrypted SERVERPART_IDS has STATISTICS_TYPE "1000";
                    // otherwise it just writes a log line.
                    Transaction trans = new Transaction();
                    try
                    {
                        SERVERPART server = new SERVERPART(trans)
                        {
                            SERVERPART_ID_Encrypt = SERVERPART_IDS.ToEncrypt(),
                        };
                        if (server.Select() && server.STATISTICS_TYPE == "1000")
                        {
                            LogUtil.WriteLog(null, "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                            // A type 21 business log entry is opened first and its check state is
                            // then updated with the sync outcome. Both steps run in the task's
                            // transaction, which is committed once after the update.
                            BusinessHelper.RecordBusinessLog(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务");
                            if (RawMaterialHelper.SynchroDataFromSPurchase(trans, purchaseModel.PURCHASE_ID.Value, DeliverList))
                            {
                                BusinessHelper.UpdateBusinessLogCheckState(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", 1, 1);
                            }
                            else
                            {
                                BusinessHelper.UpdateBusinessLogCheckState(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步失败", 1, 1);
                            }
                            trans.Commit();
                            LogUtil.WriteLog(null, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                        }
                        else
                        {
                            LogUtil.WriteLog(null, "不是服务区的采购单，不需要同步至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any exception the task's work is rolled back. A failure entry is then
                        // recorded and committed on the same Transaction, so the failure stays in
                        // the business log.
                        trans.Rollback();
                        LogUtil.WriteLog(ex, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                        BusinessHelper.RecordBusinessLog(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常");
                        trans.Commit();
                    }
                    finally
                    {
                        // Release and Dispose run in finally, so the task's Transaction is freed
                        // on success, on the non-matching path and after errors.
                        trans.Release();
                        trans.Dispose();
                    }
                });
                #endregion
                // Neither background task captures the price table, so it can be cleared and
                // disposed here while they may still be running.
                dtGoodsPrice.Clear();
                dtGoodsPrice.Dispose();
                // The response maps the purchase id and code to the SALEBILL fields and joins
                // person and phone in the form name【phone】.
                return new ScanOrderResponseModel
                {
                    SALEBILL_ID = purchaseModel.PURCHASE_ID.ToString(),
                    SALEBILL_CODE = purchaseModel.PURCHASE_CODE,
                    ORDER_AMOUNT = purchaseModel.PURCHASE_AMOUNT.TryParseToDecimal(),
                    PURCHASE_PERSON = purchaseModel.PURCHASE_PERSON + "【" + purchaseModel.PURCHASE_PERSONTEL + "】",
                    ORDER_DATE = purchaseModel.PURCHASE_DATE,
                    SALEBILL_DESC = purchaseModel.PURCHASE_DESC,
                };
            }
            // Reached only when SynchroPURCHASE returned false, with nothing committed.
            return null;
        }

        /// <summary>
        /// 创建退货单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="purchaseModel"></param>
        /// <param name="purchasedetailList"></param>
        /// <returns></returns>
        public static bool CreateCorrectBill(Transaction transaction, int PurchaseId)
        {
            // The purchase is reloaded from the database. An unmatched id gives an empty model
            // whose null PURCHASE_ID makes the method return false before any write.
            PURCHASEModel purchaseModel = GetPURCHASEDetail(transaction, PurchaseId);
            if (purchaseModel == null || purchaseModel.PURCHASE_ID == null)
            {
                return false;
            }
            // The stored WAREHOUSE_ID must be set, because Value is read before the warehouse
            // lookup; a missing warehouse record returns false.
            WAREHOUSEModel warehouseModel = WAREHOUSEHelper.GetWAREHOUSEDetail(transaction, purchaseModel.WAREHOUSE_ID.Value);
            if (warehouseModel == null || warehouseModel.WAREHOUSE_ID == null)
            {
                return false;
            }
            // The state is forced to 1010 whatever its stored value was. That state is carried
            // into each new delivery bill and lets the push task below start.
            purchaseModel.PURCHASE_STATE = 1010;
            string SERVERPART_IDS = "";
            string SERVERPART_NAME = "";
            SERVERPARTSHOP serverpartshopEntity = new SERVERPARTSHOP(transaction);
            serverpartshopEntity.SERVERPARTSHOP_ID = purchaseModel.SUPPLIER_ID;
            if (serverpartshopEntity.Select())
            {
                SERVERPART_IDS = serverpartshopEntity.SERVERPART_ID.TryParseToString();
                SERVERPART_NAME = serverpartshopEntity.SERVERPART_NAME;
                // With warehouse type 1 and a non-blank BUSINESS_UNIT, the shop's business unit
                // becomes the delivery address; otherwise the service area name and shop name are
                // joined. When the shop lookup fails, DELIVERY_ADDRESS is not set, since
                // BindDataRowToModel does not read that column.
                if (warehouseModel.WAREHOUSE_TYPE == 1 && !string.IsNullOrWhiteSpace(serverpartshopEntity.BUSINESS_UNIT))
                {
                    purchaseModel.DELIVERY_ADDRESS = serverpartshopEntity.BUSINESS_UNIT;
                }
                else
                {
                    purchaseModel.DELIVERY_ADDRESS = serverpartshopEntity.SERVERPART_NAME + serverpartshopEntity.SHOPNAME;
                }
            }

            // The boolean result is not checked; the row was just loaded by id, so the update
            // branch of SynchroPURCHASE applies.
            SynchroPURCHASE(transaction, purchaseModel);

            // Page index 1 with a very large page size reads every detail line of this purchase in
            // one call.
            SearchModel<PURCHASEDETAILModel> searchModel = new SearchModel<PURCHASEDETAILModel>
            {
                SearchParameter = new PURCHASEDETAILModel
                {
                    PURCHASE_ID = purchaseModel.PURCHASE_ID
                },
                PageIndex = 1,
                PageSize = 999999999
            };
            int TotalCount = 0;
            List<PURCHASEDETAILModel> purchasedetailList = PURCHASEDETAILHelper.GetPURCHASEDETAILList(transaction, ref TotalCount, searchModel);

            string COMMODITY_IDS = "";
            //批量查询采购价格
            //服务区：原材料，直接获取税前价+税率
            //非服务区：角色价格，按供货单位。以此接口为准，不需要每个订单都要匹配价格（暂不用）
            foreach (PURCHASEDETAILModel detailModel in purchasedetailList)
            {
                if (detailModel.SELLERCOMMODITY_ID != null)
                {
                    // Lines are keyed by SELLERCOMMODITY_ID here, which the scan flows fill from
                    // the scanned COMMODITY_ID.
                    COMMODITY_IDS += (COMMODITY_IDS == "" ? "" : ",") + detailModel.SELLERCOMMODITY_ID;
                }
            }
            DataTable dtGoodsPrice = new DataTable();
            // Price rows are loaded with the same rule as in ScanOrder, but using the stored
            // warehouse type. CreateDeliverBill uses them only for moving prices, while the lines
            // keep their stored prices.
            if (warehouseModel.WAREHOUSE_TYPE == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
            {
                dtGoodsPrice = new SuperMap.RealEstate.SendRec.Storage.Business.RAWMATERIAL(transaction).FillDataTable("WHERE RAWMATERIAL_ID IN (" + COMMODITY_IDS + ") AND DUTY_PARAGRAPH > 0");
            }
            else
            {
                dtGoodsPrice = new SuperMap.RealEstate.Seller.Storage.Business.ROLEPRICE(transaction).FillDataTable("WHERE SELLERCOMMODITY_ID IN (" + COMMODITY_IDS + ") AND WAREHOUSE_ID = " + purchaseModel.WAREHOUSE_ID);
            }

            // New delivery bills are created from the stored lines grouped by supplier, each with
            // its own code, and the caller's transaction is then committed.
            List<GOODSDELIVERModel> DeliverList = CreateDeliverBill(transaction, purchaseModel, purchasedetailList, warehouseModel.WAREHOUSE_TYPE, SERVERPART_IDS, SERVERPART_NAME, dtGoodsPrice);
            transaction.Commit();

            // The state was set to 1010 above, so the push task starts whenever the method reaches
            // this point.
            if (purchaseModel.PURCHASE_STATE == 1010)
            {
                //创建配送通知，开启异步任务--推送配送消息
                Task.Factory.StartNew(() =>
                {
                    Transaction trans = new Transaction();
                    //查询负责人
                    RedisMember linkman = Member.GetMemberById(trans, purchaseModel.STAFF_ID.Value);

                    foreach (var item in DeliverList)
                    {
                        WeChatPush.PushNewOrderMessage(trans, item, linkman.WeChat_MemberType == 9999 ? true : false);
                    }

                    trans.Release();
                    trans.Dispose();
                });
            }

            #region 采购单开启异步任务--同步至服务区餐饮原材料业务
            // The sync task matches ScanOrder's: the same log type 21, the same
            // SynchroDataFromSPurchase call and the same log file suffix.
            Task.Factory.StartNew(() =>
            {
                Transaction trans = new Transaction();
                try
                {
                    SERVERPART server = new SERVERPART(trans)
                    {
                        SERVERPART_ID_Encrypt = SERVERPART_IDS.ToEncrypt(),
                    };
                    if (server.Select() && server.STATISTICS_TYPE == "1000")
                    {
                        LogUtil.WriteLog(null, "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                        BusinessHelper.RecordBusinessLog(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务");
                        if (RawMaterialHelper.SynchroDataFromSPurchase(trans, purchaseModel.PURCHASE_ID.Value, DeliverList))
                        {
                            BusinessHelper.UpdateBusinessLogCheckState(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", 1, 1);
                        }
                        else
                        {
                            BusinessHelper.UpdateBusinessLogCheckState(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步失败", 1, 1);
                        }
                        trans.Commit();
                        LogUtil.WriteLog(null, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                    }
                    else
                    {
                        LogUtil.WriteLog(null, "不是服务区的采购单，不需要同步至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                    }
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    LogUtil.WriteLog(ex, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常", DateTime.Now.ToString("yyyyMMdd") + "_SynchroDataFromSPurchase");
                    BusinessHelper.RecordBusinessLog(trans, 21, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常");
                    trans.Commit();
                }
                finally
                {
                    trans.Release();
                    trans.Dispose();
                }
            });
            #endregion
            dtGoodsPrice.Clear();
            dtGoodsPrice.Dispose();

            // True means the bills were written and committed; the outcome of the background tasks
            // is not part of the result.
            return true;
        }

        /// <summary>
        /// 创建送货单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="purchaseModel"></param>
        /// <param name="purchasedetailList"></param>
        /// <returns></returns>
        public static List<GOODSDELIVERModel> CreateDeliverBill(Transaction transaction, PURCHASEModel purchaseModel, List<PURCHASEDETAILModel> purchasedetailList, int? WarehouseType, string SERVERPART_IDS, string SERVERPART_NAME, DataTable dtGoodsPrice)
        {
            // Lines are grouped by SUPPLIER_ID, giving one delivery bill per group; lines with a
            // null supplier form a group of their own.
            IEnumerable<IGrouping<int?, PURCHASEDETAILModel>> iGroup = purchasedetailList.GroupBy(m => m.SUPPLIER_ID);
            List<GOODSDELIVERModel> Result = new List<GOODSDELIVERModel>();
            foreach (IGrouping<int?, PURCHASEDETAILModel> item in iGroup)
            {
                // The group's first line supplies the supplier id for both the name lookup and the
                // bill code, because all lines in a group share that id.
                List<PURCHASEDETAILModel> list = item.ToList();
                // SUPPLIER_NAME stays empty for a null supplier or for a supplier row that isn't
                // found.
                string SUPPLIER_NAME = "";
                if (list[0].SUPPLIER_ID != null)
                {
                    SuperMap.RealEstate.Seller.Storage.Business.SUPPLIER supplierEntity = new SuperMap.RealEstate.Seller.Storage.Business.SUPPLIER(transaction);
                    supplierEntity.SUPPLIER_ID = list[0].SUPPLIER_ID;
                    if (supplierEntity.Select())
                    {
                        SUPPLIER_NAME = supplierEntity.SUPPLIER_NAME;
                    }
                }
                // The bill's totals are the sums of its lines' TOTAL_TAXPRICE and TOTAL_PRICE;
                // lines with 33.90 and 12.00 give an ACTUAL_TAXAMOUNT of 45.90. Date, delivery
                // type, staff, seller and warehouse are copied from the purchase, and
                // DELIVER_STATE takes the purchase state.
                GOODSDELIVERModel deliverModel = new GOODSDELIVERModel
                {
                    GOODSDELIVER_CODE = new SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER(transaction).GetPurchaseStreamCode((list[0].SUPPLIER_ID).TryParseToInt()),
                    PURCHASE_ID = purchaseModel.PURCHASE_ID.ToString(),
                    GOODSDELIVER_STAFF = purchaseModel.PURCHASE_PERSON,
                    GOODSDELIVER_STAFFTEL = purchaseModel.PURCHASE_PERSONTEL,
                    ACTUAL_TAXAMOUNT = list.Sum(o => o.TOTAL_TAXPRICE),
                    ACTUAL_AMOUNT = list.Sum(o => o.TOTAL_PRICE),
                    SUPPLIER_ID = list[0].SUPPLIER_ID,
                    SUPPLIER_NAME = SUPPLIER_NAME,
                    SERVERPARTSHOP_ID = purchaseModel.SUPPLIER_ID,
                    DELIVER_DATE = (purchaseModel.PURCHASE_DATE).TryParseToString(),
                    DELIVER_TYPE = purchaseModel.DELIVER_TYPE,
                    DELIVER_STATE = (purchaseModel.PURCHASE_STATE).TryParseToShort(),
                    DELIVER_VALID = 1,
                    BILL_TYPE = 1,
                    BILL_STATE = 0,
                    BILLSITE_STATE = 0,
                    STAFF_ID = purchaseModel.STAFF_ID,
                    SELLER_ID = purchaseModel.SELLER_ID,
                    GOODSDELIVER_DESC = purchaseModel.PURCHASE_DESC,
                    WAREHOUSE_ID = purchaseModel.WAREHOUSE_ID,
                    WAREHOUSE_NAME = purchaseModel.WAREHOUSE_NAME,
                    OPERATE_DATE = DateTime.Now,
                    SERVERPART_IDS = SERVERPART_IDS,
                    SERVERPART_NAME = SERVERPART_NAME,
                    SERVERPARTSHOP_IDS = (purchaseModel.SUPPLIER_ID).TryParseToString(),
                    SHOPNAME = purchaseModel.SUPPLIER_NAME,
                    DELIVERY_ADDRESS = purchaseModel.DELIVERY_ADDRESS,
                };
                // The header is saved before its lines, and each line below takes GOODSDELIVER_ID
                // from the saved header.
                GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, deliverModel);
                // Bills are collected in group order, and callers pass this list on to the push
                // and sync tasks.
                Result.Add(deliverModel);

                List<GOODSDELIVERDETAILModel> goodsdeliverdetailList = new List<GOODSDELIVERDETAILModel>();
                foreach (PURCHASEDETAILModel detailModel in list)
                {
                    // Each delivery line copies counts, prices and totals from its purchase line.
                    // Tax and pre-tax unit prices go to AVERAGE_PRICE and AVERAGE_SELLPRICE,
                    // totals go to DELIVER_PRICE and DELIVER_SELLPRICE, and PURCHASE_TYPE receives
                    // the purchase line's PURCHASEDETAIL_ID.
                    GOODSDELIVERDETAILModel goodsdeliverdetailEntity = new GOODSDELIVERDETAILModel
                    {
                        GOODSDELIVER_ID = deliverModel.GOODSDELIVER_ID,
                        PURCHASE_TYPE = detailModel.PURCHASEDETAIL_ID,
                        PURCHASE_ID = detailModel.PURCHASE_ID,
                        PURCHASE_CODE = purchaseModel.PURCHASE_CODE,
                        SERVERPART_ID = (deliverModel.SERVERPART_IDS).TryParseToInt(),
                        SERVERPARTSHOP_ID = (deliverModel.SERVERPARTSHOP_IDS).TryParseToInt(),
                        SELLERCOMMODITY_ID = detailModel.SELLERCOMMODITY_ID,
                        COMMODITY_CODE = detailModel.COMMODITY_CODE,
                        COMMODITY_BARCODE = detailModel.COMMODITY_BARCODE,
                        BOX_BARCODE = detailModel.COMMODITY_BOXCODE,
                        COMMODITY_NAME = detailModel.COMMODITY_NAME,
                        COMMODITY_RULE = detailModel.COMMODITY_RULE,
                        COMMODITY_UNIT = detailModel.PURCHASE_UNIT,
                        COMMODITY_WEIGHT = detailModel.COMMODITY_WEIGHT,
                        DELIVER_UNIT = detailModel.PURCHASE_UNIT,
                        UNIT_COUNT = detailModel.UNIT_COUNT,
                        DELIVER_COUNT = detailModel.PURCHASE_COUNT,
                        DELIVER_TOTALCOUNT = detailModel.TOTAL_COUNT,
                        COMMODITY_BOXSELLPRICE = detailModel.PURCHASE_BOXPRICE,
                        AVERAGE_PRICE = detailModel.PURCHASE_TAXPRICE,
                        AVERAGE_SELLPRICE = detailModel.PURCHASE_PRICE,
                        DELIVER_PRICE = detailModel.TOTAL_TAXPRICE,
                        DELIVER_SELLPRICE = detailModel.TOTAL_PRICE,
                        DUTY_PARAGRAPH = detailModel.DUTY_PARAGRAPH,
                        SUPPLIER_ID = deliverModel.SUPPLIER_ID,
                        SUPPLIER_NAME = deliverModel.SUPPLIER_NAME,
                        GOODSDELIVERDETAIL_DESC = detailModel.PURCHASEDETAIL_DESC,
                    };
                    //非服务区，获取加权价格
                    if (WarehouseType != (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                    {
                        // For non-shop warehouses, a role-price row with SELLTAXPRICE set supplies
                        // the moving prices, rounded to 6 places. Cost is total count times price:
                        // count 5 at SELLTAXPRICE 2.4 and SELLPRICE 2.2 gives DELIVER_TAXCOST
                        // 12.00 and DELIVER_COST 11.00. Without such a row, or for shop
                        // warehouses, these fields stay unset.
                        if (dtGoodsPrice.Select("SELLTAXPRICE is not null and SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID).Length > 0)
                        {
                            DataRow dr = dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID + " and SELLTAXPRICE is not null")[0];
                            goodsdeliverdetailEntity.MOVING_AVERAGEPRICE = dr["SELLTAXPRICE"].TryParseToDouble().Round(6);
                            goodsdeliverdetailEntity.MOVING_PURCHASEPRICE = dr["SELLPRICE"].TryParseToDouble().Round(6);
                            goodsdeliverdetailEntity.DELIVER_TAXCOST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_AVERAGEPRICE).Value.Round(2);
                            goodsdeliverdetailEntity.DELIVER_COST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_PURCHASEPRICE).Value.Round(2);
                            goodsdeliverdetailEntity.SELLDUTY_PARAGRAPH = dr["SELLDUTY_PARAGRAPH"].TryParseToDouble().Round(6);
                        }
                    }
                    // Each line is saved in the caller's transaction; nothing in this method
                    // commits.
                    GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, goodsdeliverdetailEntity);
                    goodsdeliverdetailList.Add(goodsdeliverdetailEntity);
                }
            }
            return Result;
        }

        /// <summary>
        /// 合并采购订单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="purchaseModel"></param>
        /// <param name="t_saleorderdetail"></param>
        /// <returns></returns>
        public static ScanOrderResponseModel CombinePurchaseBill(Transaction transaction, ScanOrderModel ScanOrderModel)
        {
            // The purchase model is taken from the request as is, not reloaded. PURCHASE_ID, code,
            // state, staff and warehouse must therefore arrive already filled from the existing
            // purchase.
            PURCHASEModel purchaseModel = ScanOrderModel.purchaseModel;
            int TotalCount = 0;
            SearchModel<PURCHASEDETAILModel> searchModel = new SearchModel<PURCHASEDETAILModel>
            {
                SearchParameter = new PURCHASEDETAILModel
                {
                    PURCHASE_ID = purchaseModel.PURCHASE_ID
                },
                PageIndex = 1,
                PageSize = 9999
            };
            // All current lines of the purchase are loaded, up to 9999, so incoming lines can be
            // matched to them by SELLERCOMMODITY_ID.
            List<PURCHASEDETAILModel> purchasedetailList = PURCHASEDETAILHelper.GetPURCHASEDETAILList(transaction, ref TotalCount, searchModel);

            // Prices are loaded only for the incoming commodities, following ScanOrder's
            // warehouse-type rule. Here WareHouse_Type is taken from the request with no fallback
            // lookup.
            string COMMODITY_IDS = "";
            //批量查询采购价格
            //服务区：原材料，直接获取税前价+税率
            //非服务区：角色价格，按供货单位。以此接口为准，不需要每个订单都要匹配价格（暂不用）
            foreach (saleorderdetailModel item in ScanOrderModel.t_saleorderdetail)
            {
                if (item.COMMODITY_ID != null)
                {
                    COMMODITY_IDS += (COMMODITY_IDS == "" ? "" : ",") + item.COMMODITY_ID;
                }
            }
            DataTable dtGoodsPrice = new DataTable();
            if (ScanOrderModel.WareHouse_Type == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
            {
                dtGoodsPrice = new SuperMap.RealEstate.SendRec.Storage.Business.RAWMATERIAL(transaction).FillDataTable("WHERE RAWMATERIAL_ID IN (" + COMMODITY_IDS + ") AND DUTY_PARAGRAPH > 0");
            }
            else
            {
                dtGoodsPrice = new SuperMap.RealEstate.Seller.Storage.Business.ROLEPRICE(transaction).FillDataTable("WHERE SELLERCOMMODITY_ID IN (" + COMMODITY_IDS + ") AND WAREHOUSE_ID = " + purchaseModel.WAREHOUSE_ID);
            }

            foreach (saleorderdetailModel detailModel in ScanOrderModel.t_saleorderdetail)
            {
                // Any literal undefined text in the line note is removed before the note is stored
                // or appended.
                if (!string.IsNullOrWhiteSpace(detailModel.SALEDETAIL_DESC) && detailModel.SALEDETAIL_DESC.Contains("undefined"))
                {
                    detailModel.SALEDETAIL_DESC = detailModel.SALEDETAIL_DESC.Replace("undefined", "");
                }
                //如果订单中有该商品，则修改其数量，不增明细；如果订单中无该原材料，则新增一条明细
                if (purchasedetailList.Exists(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID))
                {
                    // A commodity already on the order has its count raised and its totals
                    // recomputed from the stored unit prices. Count 2 plus 3 gives 5; with a tax
                    // price of 10 and a pre-tax price of 8.849558, TOTAL_TAXPRICE becomes 50.00
                    // and TOTAL_PRICE 44.25. The note is appended after a full-width semicolon.
                    PURCHASEDETAILModel detailEntity = purchasedetailList.Find(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID);
                    detailEntity.PURCHASE_COUNT = (detailEntity.PURCHASE_COUNT + detailModel.ORDER_COUNT).Value.Round(2);
                    detailEntity.TOTAL_COUNT = detailEntity.PURCHASE_COUNT;
                    detailEntity.TOTAL_TAXPRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_TAXPRICE).Value.Round(2);
                    detailEntity.TOTAL_PRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_PRICE).Value.Round(2);
                    detailEntity.PURCHASEDETAIL_DESC = (string.IsNullOrWhiteSpace(detailEntity.PURCHASEDETAIL_DESC) ? "" : detailEntity.PURCHASEDETAIL_DESC + "；") + detailModel.SALEDETAIL_DESC;
                    //保存订单明细
                    PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(transaction, detailEntity);
                }
                else
                {
                    // A commodity not yet on the order becomes a new line priced exactly as in
                    // ScanOrder. It is added to purchasedetailList so the delivery step below can
                    // find it.
                    PURCHASEDETAILModel detailEntity = new PURCHASEDETAILModel
                    {
                        PURCHASE_ID = purchaseModel.PURCHASE_ID,
                        SELLERCOMMODITY_ID = detailModel.COMMODITY_ID,
                        PURCHASE_COUNT = detailModel.ORDER_COUNT,
                        TOTAL_COUNT = detailModel.ORDER_COUNT,
                        UNIT_COUNT = 1,
                        COMMODITY_CODE = detailModel.COMMODITY_CODE,
                        COMMODITY_NAME = detailModel.COMMODITY_NAME,
                        COMMODITY_BARCODE = detailModel.COMMODITY_BARCODE,
                        PURCHASE_UNIT = detailModel.COMMODITY_UNIT,
                        COMMODITY_RULE = detailModel.COMMODITY_RULE,
                        PURCHASE_TAXPRICE = detailModel.AVERAGE_PRICE,
                        PURCHASE_PRICE = detailModel.AVERAGE_PRICE,
                        TOTAL_TAXPRICE = (detailModel.ORDER_COUNT * detailModel.AVERAGE_PRICE).Value.Round(2),
                        TOTAL_PRICE = (detailModel.ORDER_COUNT * detailModel.AVERAGE_PRICE).Value.Round(2),
                        DUTY_PARAGRAPH = 0,
                        SUPPLIER_ID = detailModel.SUPPLIER_ID,
                        WAREHOUSE_ID = purchaseModel.WAREHOUSE_ID,
                        WAREHOUSE_NAME = purchaseModel.WAREHOUSE_NAME,
                        PURCHASEDETAIL_DESC = detailModel.SALEDETAIL_DESC,
                    };
                    #region 没传服务区的原材料价格：服务区根据原材料价格找到-》税前价+税率0.5%。非服务区：直接用角色价格做价格
                    if (ScanOrderModel.WareHouse_Type == (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                    {
                        if (dtGoodsPrice.Select("RAWMATERIAL_ID = " + detailModel.COMMODITY_ID).Length > 0)
                        {
                            //原材料价格里面税率是整数，需要除以100
                            DataRow dr = dtGoodsPrice.Select("RAWMATERIAL_ID = " + detailModel.COMMODITY_ID)[0];
                            detailEntity.DUTY_PARAGRAPH = dr["DUTY_PARAGRAPH"].TryParseToInt();
                            detailEntity.PURCHASE_PRICE = (detailEntity.PURCHASE_TAXPRICE / (1 + (detailEntity.DUTY_PARAGRAPH / 100.0))).Value.Round(6);
                            //税金=数量*单价
                            detailEntity.TOTAL_PRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_PRICE).Value.Round(2);
                        }
                    }
                    else
                    {
                        if (dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + detailModel.COMMODITY_ID + " and DUTY_PARAGRAPH > 0").Length > 0)
                        {
                            DataRow dr = dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + detailModel.COMMODITY_ID)[0];
                            detailEntity.DUTY_PARAGRAPH = dr["DUTY_PARAGRAPH"].TryParseToInt();
                            //除去税点=原材料单价/（1+税率/100）
                            detailEntity.PURCHASE_PRICE = (detailEntity.PURCHASE_TAXPRICE / (1 + (detailEntity.DUTY_PARAGRAPH / 100.0))).Value.Round(6);
                            //税金=数量*单价
                            detailEntity.TOTAL_PRICE = (detailEntity.TOTAL_COUNT * detailEntity.PURCHASE_PRICE).Value.Round(2);
                        }
                    }
                    #endregion
                    //保存订单明细
                    PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(transaction, detailEntity);
                    purchasedetailList.Add(detailEntity);
                }
            }
            //扫码下单，订单编号直接后缀加【合】
            if (!purchaseModel.PURCHASE_CODE.Contains("【合】"))
            {
                // The code gets the 【合】 suffix only when it isn't already there, and the
                // description below gets 【合并订单】 just once, so merging the same order again repeats
                // neither.
                purchaseModel.PURCHASE_CODE += "【合】";
            }
            // The amount is recomputed from all lines, old and new, by summing TOTAL_TAXPRICE.
            purchaseModel.PURCHASE_AMOUNT = purchasedetailList.Sum(o => o.TOTAL_TAXPRICE).Value.Round(2);
            if (string.IsNullOrWhiteSpace(purchaseModel.PURCHASE_DESC))
            {
                purchaseModel.PURCHASE_DESC = "【合并订单】";
            }
            else if (!purchaseModel.PURCHASE_DESC.Contains("【合并订单】"))
            {
                purchaseModel.PURCHASE_DESC = "【合并订单】" + purchaseModel.PURCHASE_DESC;
            }
            // The result isn't checked. With the request's PURCHASE_ID set, SynchroPURCHASE
            // updates the existing row, or returns false without writing if no row exists.
            SynchroPURCHASE(transaction, purchaseModel);

            //处理送货单
            SearchModel<GOODSDELIVERModel> searchGoodsdeliverModel = new SearchModel<GOODSDELIVERModel>
            {
                SearchParameter = new GOODSDELIVERModel
                {
                    PURCHASE_ID = purchaseModel.PURCHASE_ID.ToString(),
                    SELLER_ID = purchaseModel.SELLER_ID,
                    WAREHOUSE_ID = purchaseModel.WAREHOUSE_ID,
                },
                PageIndex = 1,
                PageSize = 99
            };
            decimal Volume = 0;
            // Existing delivery bills for this purchase, seller and warehouse are loaded, up to
            // 99; TotalCount and Volume serve only as out targets here.
            List<GOODSDELIVERModel> DeliverList = GOODSDELIVERHelper.GetGOODSDELIVERList(transaction, ref TotalCount, ref Volume, searchGoodsdeliverModel, "T_GOODSDELIVER", 0);
            // pushList collects the bills touched by this merge for the message task. DeliverList
            // keeps every bill of the purchase, including new ones, for the sync task.
            List<GOODSDELIVERModel> pushList = new List<GOODSDELIVERModel>();

            // Incoming lines are grouped by SUPPLIER_ID, and each group either updates that
            // supplier's existing bill or gets a new bill.
            foreach (var supplierGroup in ScanOrderModel.t_saleorderdetail.GroupBy(m => m.SUPPLIER_ID).ToList())
            {
                if (DeliverList.Exists(o => o.SUPPLIER_ID == supplierGroup.ToList()[0].SUPPLIER_ID))
                {
                    GOODSDELIVERModel deliverModel = DeliverList.Find(o => o.SUPPLIER_ID == supplierGroup.ToList()[0].SUPPLIER_ID);

                    SearchModel<GOODSDELIVERDETAILModel> searchdetailModel = new SearchModel<GOODSDELIVERDETAILModel>
                    {
                        SearchParameter = new GOODSDELIVERDETAILModel
                        {
                            GOODSDELIVER_ID = deliverModel.GOODSDELIVER_ID
                        },
                        PageIndex = 1,
                        PageSize = 9999
                    };
                    // The bill's current lines are loaded so an incoming commodity can update its
                    // own line instead of adding another.
                    List<GOODSDELIVERDETAILModel> detailList = GOODSDELIVERDETAILHelper.GetGOODSDELIVERDETAILList(transaction, ref TotalCount, searchdetailModel);

                    foreach (saleorderdetailModel detailModel in supplierGroup)
                    {
                        if (detailList.Exists(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID))
                        {
                            GOODSDELIVERDETAILModel deliverDetail = detailList.Find(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID);
                            // The delivery count grows by the incoming count, and both totals are
                            // recomputed from the line's unit prices. Moving costs are recomputed
                            // only when MOVING_AVERAGEPRICE was set when the line was created.
                            deliverDetail.DELIVER_COUNT = (deliverDetail.DELIVER_COUNT + detailModel.ORDER_COUNT).Value.Round(2);
                            deliverDetail.DELIVER_TOTALCOUNT = deliverDetail.DELIVER_COUNT;
                            deliverDetail.DELIVER_PRICE = (deliverDetail.DELIVER_COUNT * deliverDetail.AVERAGE_PRICE).Value.Round(2);
                            deliverDetail.DELIVER_SELLPRICE = (deliverDetail.DELIVER_COUNT * deliverDetail.AVERAGE_SELLPRICE).Value.Round(2);
                            deliverDetail.GOODSDELIVERDETAIL_DESC = (string.IsNullOrWhiteSpace(deliverDetail.GOODSDELIVERDETAIL_DESC) ? "" : deliverDetail.GOODSDELIVERDETAIL_DESC + "；") + detailModel.SALEDETAIL_DESC;
                            if (deliverDetail.MOVING_AVERAGEPRICE != null)
                            {
                                deliverDetail.DELIVER_TAXCOST = (deliverDetail.DELIVER_TOTALCOUNT * deliverDetail.MOVING_AVERAGEPRICE).Value.Round(2);
                                deliverDetail.DELIVER_COST = (deliverDetail.DELIVER_TOTALCOUNT * deliverDetail.MOVING_PURCHASEPRICE).Value.Round(2);
                            }
                            GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, deliverDetail);
                        }
                        else
                        {
                            //不存在则创建送货单明细
                            PURCHASEDETAILModel detailEntity = purchasedetailList.Find(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID);
                            // A commodity new to this bill takes its values from the merged
                            // purchase line found above. Its counts and totals therefore match
                            // that line, not only the incoming count.
                            GOODSDELIVERDETAILModel goodsdeliverdetailEntity = new GOODSDELIVERDETAILModel
                            {
                                GOODSDELIVER_ID = deliverModel.GOODSDELIVER_ID,
                                PURCHASE_TYPE = detailEntity.PURCHASEDETAIL_ID,
                                PURCHASE_ID = detailEntity.PURCHASE_ID,
                                PURCHASE_CODE = purchaseModel.PURCHASE_CODE,
                                SERVERPART_ID = (deliverModel.SERVERPART_IDS).TryParseToInt(),
                                SERVERPARTSHOP_ID = (deliverModel.SERVERPARTSHOP_IDS).TryParseToInt(),
                                SELLERCOMMODITY_ID = detailEntity.SELLERCOMMODITY_ID,
                                COMMODITY_CODE = detailEntity.COMMODITY_CODE,
                                COMMODITY_BARCODE = detailEntity.COMMODITY_BARCODE,
                                BOX_BARCODE = detailEntity.COMMODITY_BOXCODE,
                                COMMODITY_NAME = detailEntity.COMMODITY_NAME,
                                COMMODITY_RULE = detailEntity.COMMODITY_RULE,
                                COMMODITY_UNIT = detailEntity.PURCHASE_UNIT,
                                COMMODITY_WEIGHT = detailEntity.COMMODITY_WEIGHT,
                                DELIVER_UNIT = detailEntity.PURCHASE_UNIT,
                                UNIT_COUNT = detailEntity.UNIT_COUNT,
                                DELIVER_COUNT = detailEntity.PURCHASE_COUNT,
                                DELIVER_TOTALCOUNT = detailEntity.TOTAL_COUNT,
                                COMMODITY_BOXSELLPRICE = detailEntity.PURCHASE_BOXPRICE,
                                AVERAGE_PRICE = detailEntity.PURCHASE_TAXPRICE,
                                AVERAGE_SELLPRICE = detailEntity.PURCHASE_PRICE,
                                DELIVER_PRICE = detailEntity.TOTAL_TAXPRICE,
                                DELIVER_SELLPRICE = detailEntity.TOTAL_PRICE,
                                DUTY_PARAGRAPH = detailEntity.DUTY_PARAGRAPH,
                                SUPPLIER_ID = deliverModel.SUPPLIER_ID,
                                SUPPLIER_NAME = deliverModel.SUPPLIER_NAME,
                                GOODSDELIVERDETAIL_DESC = detailEntity.PURCHASEDETAIL_DESC,
                            };
                            //非服务区，获取加权价格
                            if (ScanOrderModel.WareHouse_Type != (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                            {
                                if (dtGoodsPrice.Select("SELLTAXPRICE is not null and SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID).Length > 0)
                                {
                                    DataRow dr = dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID + " and SELLTAXPRICE is not null")[0];
                                    goodsdeliverdetailEntity.MOVING_AVERAGEPRICE = dr["SELLTAXPRICE"].TryParseToDouble().Round(6);
                                    goodsdeliverdetailEntity.MOVING_PURCHASEPRICE = dr["SELLPRICE"].TryParseToDouble().Round(6);
                                    goodsdeliverdetailEntity.DELIVER_TAXCOST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_AVERAGEPRICE).Value.Round(2);
                                    goodsdeliverdetailEntity.DELIVER_COST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_PURCHASEPRICE).Value.Round(2);
                                    goodsdeliverdetailEntity.SELLDUTY_PARAGRAPH = dr["SELLDUTY_PARAGRAPH"].TryParseToDouble().Round(6);
                                }
                            }
                            GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, goodsdeliverdetailEntity);
                            detailList.Add(goodsdeliverdetailEntity);
                        }
                    }

                    // Once all lines of the group are handled, the bill is marked 【合】 once and its
                    // staff, date and description follow the purchase. Its totals are summed from
                    // detailList, which holds both updated and newly added lines.
                    if (!deliverModel.GOODSDELIVER_CODE.Contains("【合】"))
                    {
                        deliverModel.GOODSDELIVER_CODE += "【合】";
                    }
                    deliverModel.GOODSDELIVER_STAFF = purchaseModel.PURCHASE_PERSON;
                    deliverModel.GOODSDELIVER_STAFFTEL = purchaseModel.PURCHASE_PERSONTEL;
                    deliverModel.DELIVER_DATE = purchaseModel.PURCHASE_DATE;
                    deliverModel.ACTUAL_TAXAMOUNT = detailList.Sum(o => o.DELIVER_PRICE).Value.Round(2);
                    deliverModel.ACTUAL_AMOUNT = detailList.Sum(o => o.DELIVER_SELLPRICE).Value.Round(2);
                    deliverModel.GOODSDELIVER_DESC = purchaseModel.PURCHASE_DESC;
                    GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, deliverModel);
                    pushList.Add(deliverModel);
                }
                else
                {
                    // A supplier with no bill on this purchase gets a new bill built like
                    // CreateDeliverBill's. Service area id and name are copied from the first
                    // existing bill, so at least one bill must already exist.
                    string SUPPLIER_NAME = "";
                    if (supplierGroup.ToList()[0].SUPPLIER_ID != null)
                    {
                        SuperMap.RealEstate.Seller.Storage.Business.SUPPLIER supplierEntity = new SuperMap.RealEstate.Seller.Storage.Business.SUPPLIER(transaction);
                        supplierEntity.SUPPLIER_ID = supplierGroup.ToList()[0].SUPPLIER_ID;
                        if (supplierEntity.Select())
                        {
                            SUPPLIER_NAME = supplierEntity.SUPPLIER_NAME;
                        }
                    }
                    GOODSDELIVERModel deliverModel = new GOODSDELIVERModel
                    {
                        GOODSDELIVER_CODE = new SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER(transaction).GetPurchaseStreamCode((supplierGroup.ToList()[0].SUPPLIER_ID).TryParseToInt()),
                        PURCHASE_ID = purchaseModel.PURCHASE_ID.ToString(),
                        GOODSDELIVER_STAFF = purchaseModel.PURCHASE_PERSON,
                        GOODSDELIVER_STAFFTEL = purchaseModel.PURCHASE_PERSONTEL,
                        SUPPLIER_ID = supplierGroup.ToList()[0].SUPPLIER_ID,
                        SUPPLIER_NAME = SUPPLIER_NAME,
                        SERVERPARTSHOP_ID = purchaseModel.SUPPLIER_ID,
                        DELIVER_DATE = (purchaseModel.PURCHASE_DATE).TryParseToString(),
                        DELIVER_TYPE = purchaseModel.DELIVER_TYPE,
                        DELIVER_STATE = (purchaseModel.PURCHASE_STATE).TryParseToShort(),
                        DELIVER_VALID = 1,
                        BILL_TYPE = 1,
                        BILL_STATE = 0,
                        BILLSITE_STATE = 0,
                        STAFF_ID = purchaseModel.STAFF_ID,
                        SELLER_ID = purchaseModel.SELLER_ID,
                        GOODSDELIVER_DESC = purchaseModel.PURCHASE_DESC,
                        WAREHOUSE_ID = purchaseModel.WAREHOUSE_ID,
                        WAREHOUSE_NAME = purchaseModel.WAREHOUSE_NAME,
                        OPERATE_DATE = DateTime.Now,
                        SERVERPART_IDS = DeliverList[0].SERVERPART_IDS,
                        SERVERPART_NAME = DeliverList[0].SERVERPART_NAME,
                        SERVERPARTSHOP_IDS = (purchaseModel.SUPPLIER_ID).TryParseToString(),
                        SHOPNAME = purchaseModel.SUPPLIER_NAME,
                        DELIVERY_ADDRESS = purchaseModel.DELIVERY_ADDRESS
                    };
                    GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, deliverModel);
                    // The new bill joins DeliverList so the sync task sees it as well.
                    DeliverList.Add(deliverModel);

                    List<GOODSDELIVERDETAILModel> detailList = new List<GOODSDELIVERDETAILModel>();
                    foreach (saleorderdetailModel detailModel in supplierGroup)
                    {
                        //不存在则创建送货单明细
                        PURCHASEDETAILModel detailEntity = purchasedetailList.Find(o => o.SELLERCOMMODITY_ID == detailModel.COMMODITY_ID);
                        // Every line of the new bill comes from the merged purchase lines and goes
                        // through the same moving-price step as in CreateDeliverBill.
                        GOODSDELIVERDETAILModel goodsdeliverdetailEntity = new GOODSDELIVERDETAILModel
                        {
                            GOODSDELIVER_ID = deliverModel.GOODSDELIVER_ID,
                            PURCHASE_TYPE = detailEntity.PURCHASEDETAIL_ID,
                            PURCHASE_ID = detailEntity.PURCHASE_ID,
                            PURCHASE_CODE = purchaseModel.PURCHASE_CODE,
                            SERVERPART_ID = (deliverModel.SERVERPART_IDS).TryParseToInt(),
                            SERVERPARTSHOP_ID = (deliverModel.SERVERPARTSHOP_IDS).TryParseToInt(),
                            SELLERCOMMODITY_ID = detailEntity.SELLERCOMMODITY_ID,
                            COMMODITY_CODE = detailEntity.COMMODITY_CODE,
                            COMMODITY_BARCODE = detailEntity.COMMODITY_BARCODE,
                            BOX_BARCODE = detailEntity.COMMODITY_BOXCODE,
                            COMMODITY_NAME = detailEntity.COMMODITY_NAME,
                            COMMODITY_RULE = detailEntity.COMMODITY_RULE,
                            COMMODITY_UNIT = detailEntity.PURCHASE_UNIT,
                            COMMODITY_WEIGHT = detailEntity.COMMODITY_WEIGHT,
                            DELIVER_UNIT = detailEntity.PURCHASE_UNIT,
                            UNIT_COUNT = detailEntity.UNIT_COUNT,
                            DELIVER_COUNT = detailEntity.PURCHASE_COUNT,
                            DELIVER_TOTALCOUNT = detailEntity.TOTAL_COUNT,
                            COMMODITY_BOXSELLPRICE = detailEntity.PURCHASE_BOXPRICE,
                            AVERAGE_PRICE = detailEntity.PURCHASE_TAXPRICE,
                            AVERAGE_SELLPRICE = detailEntity.PURCHASE_PRICE,
                            DELIVER_PRICE = detailEntity.TOTAL_TAXPRICE,
                            DELIVER_SELLPRICE = detailEntity.TOTAL_PRICE,
                            DUTY_PARAGRAPH = detailEntity.DUTY_PARAGRAPH,
                            SUPPLIER_ID = deliverModel.SUPPLIER_ID,
                            SUPPLIER_NAME = deliverModel.SUPPLIER_NAME,
                            GOODSDELIVERDETAIL_DESC = detailEntity.PURCHASEDETAIL_DESC,
                        };
                        //非服务区，获取加权价格
                        if (ScanOrderModel.WareHouse_Type != (short)ProDictionaries.WAREHOUSE_TYPE.SERVERPARTSHOP)
                        {
                            if (dtGoodsPrice.Select("SELLTAXPRICE is not null and SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID).Length > 0)
                            {
                                DataRow dr = dtGoodsPrice.Select("SELLERCOMMODITY_ID = " + goodsdeliverdetailEntity.SELLERCOMMODITY_ID + " and SELLTAXPRICE is not null")[0];
                                goodsdeliverdetailEntity.MOVING_AVERAGEPRICE = dr["SELLTAXPRICE"].TryParseToDouble().Round(6);
                                goodsdeliverdetailEntity.MOVING_PURCHASEPRICE = dr["SELLPRICE"].TryParseToDouble().Round(6);
                                goodsdeliverdetailEntity.DELIVER_TAXCOST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_AVERAGEPRICE).Value.Round(2);
                                goodsdeliverdetailEntity.DELIVER_COST = (goodsdeliverdetailEntity.DELIVER_TOTALCOUNT * goodsdeliverdetailEntity.MOVING_PURCHASEPRICE).Value.Round(2);
                                goodsdeliverdetailEntity.SELLDUTY_PARAGRAPH = dr["SELLDUTY_PARAGRAPH"].TryParseToDouble().Round(6);
                            }
                        }
                        GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, goodsdeliverdetailEntity);
                        detailList.Add(goodsdeliverdetailEntity);
                    }

                    // Totals for the new bill are summed from its own lines, and the bill is then
                    // saved a second time with these values.
                    if (!deliverModel.GOODSDELIVER_CODE.Contains("【合】"))
                    {
                        deliverModel.GOODSDELIVER_CODE += "【合】";
                    }
                    deliverModel.GOODSDELIVER_STAFF = purchaseModel.PURCHASE_PERSON;
                    deliverModel.GOODSDELIVER_STAFFTEL = purchaseModel.PURCHASE_PERSONTEL;
                    deliverModel.DELIVER_DATE = purchaseModel.PURCHASE_DATE;
                    deliverModel.ACTUAL_TAXAMOUNT = detailList.Sum(o => o.DELIVER_PRICE).Value.Round(2);
                    deliverModel.ACTUAL_AMOUNT = detailList.Sum(o => o.DELIVER_SELLPRICE).Value.Round(2);
                    deliverModel.GOODSDELIVER_DESC = purchaseModel.PURCHASE_DESC;
                    GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, deliverModel);
                    pushList.Add(deliverModel);
                }
            }

            // All merge writes are committed on the caller's transaction before the background
            // tasks start.
            transaction.Commit();

            // Messages are pushed only when the state passed in with the request is 1010, and only
            // the bills in pushList are sent.
            if (purchaseModel.PURCHASE_STATE == 1010)
            {
                //合并采购单，开启异步任务--推送订单提醒消息
                Task.Factory.StartNew(() =>
                {
                    Transaction trans = new Transaction();
                    //查询负责人
                    RedisMember linkman = Member.GetMemberById(trans, purchaseModel.STAFF_ID.Value);

                    foreach (var item in pushList)
                    {
                        WeChatPush.PushNewOrderMessage(trans, item, linkman.WeChat_MemberType == 9999 ? true : false);
                    }

                    trans.Release();
                    trans.Dispose();
                });
            }

            #region 采购单开启异步任务--同步至服务区餐饮原材料业务
            Task.Factory.StartNew(() =>
            {
                Transaction trans = new Transaction();
                try
                {
                    // The service area is taken from the first bill in DeliverList rather than
                    // from a fresh shop lookup.
                    SERVERPART server = new SERVERPART(trans)
                    {
                        SERVERPART_ID_Encrypt = DeliverList[0].SERVERPART_IDS.ToEncrypt(),
                    };
                    if (server.Select() && server.STATISTICS_TYPE == "1000")
                    {
                        LogUtil.WriteLog(null, "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_CombineDataFromSPurchase");
                        // The merge path logs under type 22, calls CombineDataFromSPurchase with
                        // the full bill list, and writes to the _CombineDataFromSPurchase log file
                        // instead of the scan path's file.
                        BusinessHelper.RecordBusinessLog(trans, 22, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "开始同步采购单【" + purchaseModel.PURCHASE_CODE + "】至服务区餐饮原材料业务");
                        if (RawMaterialHelper.CombineDataFromSPurchase(trans, purchaseModel.PURCHASE_ID.Value, DeliverList))
                        {
                            BusinessHelper.UpdateBusinessLogCheckState(trans, 22, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", 1, 1);
                        }
                        else
                        {
                            BusinessHelper.UpdateBusinessLogCheckState(trans, 22, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步失败", 1, 1);
                        }
                        trans.Commit();
                        LogUtil.WriteLog(null, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步完成", DateTime.Now.ToString("yyyyMMdd") + "_CombineDataFromSPurchase");
                    }
                    else
                    {
                        LogUtil.WriteLog(null, "不是服务区的采购单，不需要同步至服务区餐饮原材料业务", DateTime.Now.ToString("yyyyMMdd") + "_CombineDataFromSPurchase");
                    }
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    LogUtil.WriteLog(ex, "采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常", DateTime.Now.ToString("yyyyMMdd") + "_CombineDataFromSPurchase");
                    BusinessHelper.RecordBusinessLog(trans, 22, purchaseModel.PURCHASE_ID.Value, "T_PURCHASE", "SELLER_STORAGE", "服务区万佳采购单【" + purchaseModel.PURCHASE_CODE + "】同步异常");
                    trans.Commit();
                }
                finally
                {
                    trans.Release();
                    trans.Dispose();
                }
            });
            #endregion
            // The price table is released here; the background tasks use only the purchase model
            // and the bill lists, and no DataTable.
            dtGoodsPrice.Clear();
            dtGoodsPrice.Dispose();

            // The response uses the same mapping as ScanOrder, carrying the merged code and the
            // recomputed amount.
            return new ScanOrderResponseModel
            {
                SALEBILL_ID = purchaseModel.PURCHASE_ID.ToString(),
                SALEBILL_CODE = purchaseModel.PURCHASE_CODE,
                ORDER_AMOUNT = purchaseModel.PURCHASE_AMOUNT.TryParseToDecimal(),
                PURCHASE_PERSON = purchaseModel.PURCHASE_PERSON + "【" + purchaseModel.PURCHASE_PERSONTEL + "】",
                ORDER_DATE = purchaseModel.PURCHASE_DATE,
                SALEBILL_DESC = purchaseModel.PURCHASE_DESC,
            };
        }

        /// <summary>
        /// 只保留数字编号，防止拼接到SQL中
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToSafeIdList(string ids)
        {
            // Each comma-separated piece is trimmed of spaces and single quotes, then kept only if
            // long.TryParse accepts it; parsed is just the required out target. An input of 7
            // ,'8',x9 gives 7,8, and an input with no numeric piece gives an empty string.
            long parsed;
            return string.Join(",", ids.Split(',').Select(o => o.Trim().Trim('\'')).Where(o => long.TryParse(o, out parsed)));
        }

        /// <summary>
        /// 日期格式化为YYYY/MM/DD，无法识别时返回空
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static string ToSafeDate(string date)
        {
            // DateTime.TryParse reads the text with the current culture, and a parsed value is
            // written with the invariant culture as yyyy/MM/dd to match the 'YYYY/MM/DD' mask used
            // in GetPURCHASEList. Text that doesn't parse gives an empty string.
            DateTime value;
            return DateTime.TryParse(date, out value) ? value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) : "";
        }
    }
}
