/*
 * Reads, writes and soft-deletes delivery-order rows in SENDREC_STORAGE.T_SENDRECPROINST by
 * running SQL text on a Transaction the caller supplies. It also copies those orders into
 * seller-side purchase, goods-deliver and acceptance records. The list, detail and bill-detail
 * reads all send each DataRow through BindDataRowToModel, so a column change there affects every
 * reader. SynchroProinstToSeller builds on GetSENDRECPROINSTDetail and the APPLYDETAILHelper
 * detail list: it first checks whether the target seller record already exists, then writes
 * headers, detail lines, attachments and purchase-state updates through the seller helpers.
 * PushPurchaseApprove finds the active users who hold a chosen module and sends them a WeChat push
 * by phone number, while two private helpers reduce list and date input to the fragments the list
 * query puts into its WHERE text.
 */
using System;
using System.Globalization;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using SuperMap.RealEstate.Seller.Storage.Model.ENum;
using SuperMap.RealEstate.Seller.Storage.Business;
using HZQR.Common.Common;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.Seller.Storage.References;
using SuperMap.RealEstate.Seller.Storage.Interface;
using SuperMap.RealEstate.SendRec.Storage.References;
using SellerGOODSDELIVERBusiness = SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using System.Threading.Tasks;
using HZQR.Common;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model.Seller;

namespace AlsaRen.Common.GeneralMethod
{
	/// <summary>
	/// SENDRECPROINST帮助类
	/// </summary>
	public class SENDRECPROINSTHelper
	{
        /// <summary>
        /// 获得配送单列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="TotalCount"></param>
        /// <returns></returns>
        public static List<SENDRECPROINSTModel> GetSENDRECPROINSTList(Transaction transaction, ref int TotalCount, SearchModel<SENDRECPROINSTModel> searchModel)
        {
            // Filtering happens in two stages: the SQL WHERE clause narrows rows in the database,
            // then keyword matching, sorting and paging run in memory on the returned DataTable.
            // The whole filtered table is therefore loaded before a page is cut from it.
            List<SENDRECPROINSTModel> SENDRECPROINSTModelList = new List<SENDRECPROINSTModel>();

            // Stays empty when no search parameter is given, in which case every row of the table
            // is selected.
            string whereSQL = "";
            string keyWordSQL = "";

            if (searchModel.SearchParameter != null)
            {
                // The shared builder turns the search parameter into SQL conditions. The eight
                // names passed with it are the list and date-range properties, and each of them is
                // handled by its own clause below.
                whereSQL = OperationDataHelper<SENDRECPROINSTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] {
                                                "SENDRECPROINST_IDS","SENDRECPROINST_TYPES","SERVERPART_IDS","SERVERPARTSHOP_IDS","SUPPLIER_IDS","SENDRECPROINST_DATE_Start","SENDRECPROINST_DATE_End","SENDRECPROINST_STATES"

                    });
                // The builder returns bare conditions, so the WHERE keyword is added here. Each
                // later clause checks whether the text is still empty to choose between WHERE and
                // AND.
                if (whereSQL != "")
                    whereSQL = " WHERE " + whereSQL;

                // Comma-separated order IDs such as "3,7" are split and handed with the column
                // name to Common.GetInString, which supplies the condition text. Shop IDs are
                // handled the same way below.
                if (searchModel.SearchParameter.SENDRECPROINST_IDS.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SENDRECPROINST_ID", searchModel.SearchParameter.SENDRECPROINST_IDS.Split(',').ToList());
                // Type, service-area, supplier and state lists pass through ToNumberList instead,
                // so only integer items reach the IN list: " 1, x,2 " becomes "1,2".
                if (searchModel.SearchParameter.SENDRECPROINST_TYPES.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SENDRECPROINST_TYPE IN (" + ToNumberList(searchModel.SearchParameter.SENDRECPROINST_TYPES) + ")";
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SERVERPART_ID IN (" + ToNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList());
                // The two date bounds that follow compare against TO_DATE with the YYYY/MM/DD mask
                // that ToDateString produces. The end bound adds 1, which in Oracle date
                // arithmetic is one day, so rows timed at any hour of the end day are still
                // included.
                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SUPPLIER_ID IN (" + ToNumberList(searchModel.SearchParameter.SUPPLIER_IDS) + ")";

                // 发生时间起
                if (searchModel.SearchParameter.SENDRECPROINST_DATE_Start.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SENDRECPROINST_DATE >= TO_DATE('" + ToDateString(searchModel.SearchParameter.SENDRECPROINST_DATE_Start) + "','YYYY/MM/DD')";
                // 发生时间止
                if (searchModel.SearchParameter.SENDRECPROINST_DATE_End.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SENDRECPROINST_DATE < TO_DATE('" + ToDateString(searchModel.SearchParameter.SENDRECPROINST_DATE_End) + "','YYYY/MM/DD') + 1";
                // Several state codes may be requested at once; "1,2" selects rows in either
                // state.
                if (searchModel.SearchParameter.SENDRECPROINST_STATES.TryParseToString() != "")
                    whereSQL += ((whereSQL == "") ? " WHERE " : " AND ") + @"SENDRECPROINST_STATE IN (" + ToNumberList(searchModel.SearchParameter.SENDRECPROINST_STATES) + ")";
            }

            // The business object serves only as a command runner bound to the caller's
            // transaction; no entity values are read from it here.
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST businessSENDRECPROINST = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
            System.Data.DataTable dt = businessSENDRECPROINST.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECPROINST" + whereSQL,null);

            // Key is a comma-separated list of column names and Value is the text to look for.
            // With no key, no keyword filter is applied.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    // Builds a DataView row filter that ORs one LIKE per column and doubles single
                    // quotes in the value. Key "A,B" with Value "x'y" gives A like '%x''y%' or B
                    // like '%x''y%'. A null Value is treated as empty text.
                    keyWordSQL += (keyWordSQL == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (keyWordSQL != "")
                dt.DefaultView.RowFilter = keyWordSQL;
            // SortStr is handed to DataView.Sort as it stands, so it must name columns of the
            // loaded table, for example "SENDRECPROINST_ID DESC".
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the row count and the paging
            // below both see the same rows in the same order.
            dt = dt.DefaultView.ToTable();
            // TotalCount counts all matching rows before paging, so callers can work out page
            // counts. With 45 matches and PageSize 20 it is 45, while at most 20 models are
            // returned.
            TotalCount = dt.Rows.Count;

            // Paging is delegated to the common helper with the requested size and index; only
            // that page is bound into models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            // Each row of the current page is bound into a fresh model and added in the sorted
            // order.
            foreach (DataRow dr in dt.Rows)
            {
                SENDRECPROINSTModel SENDRECPROINSTmodel = new SENDRECPROINSTModel();
                BindDataRowToModel(dr, SENDRECPROINSTmodel);
                SENDRECPROINSTModelList.Add(SENDRECPROINSTmodel);
            }

            return SENDRECPROINSTModelList;
        }

        /// <summary>
        /// 绑定datarow
        /// </summary>
        /// <param name="drSENDRECPROINST"></param>
        /// <param name="sendrecproinstModel"></param>
        public static void BindDataRowToModel(DataRow drSENDRECPROINST, SENDRECPROINSTModel sendrecproinstModel)
        {                     
            // Each column is read by name, so the row must carry every column used here; the
            // DataTable indexer throws for a missing one. A DBNull turns into "" through ToString,
            // and the checks on "" then leave the property at its current value instead of writing
            // a parsed default.
            if (drSENDRECPROINST["SENDRECPROINST_ID"].ToString() != "")
            {
                // TryParseToInt falls back to 0 only when non-empty text fails to parse.
                sendrecproinstModel.SENDRECPROINST_ID = drSENDRECPROINST["SENDRECPROINST_ID"].TryParseToInt(0);
            }
            // Text columns are copied without a check, so a NULL becomes an empty string rather
            // than leaving the property untouched.
            sendrecproinstModel.SENDRECPROINST_CODE = drSENDRECPROINST["SENDRECPROINST_CODE"].ToString();
            sendrecproinstModel.SENDRECPROINST_NAME = drSENDRECPROINST["SENDRECPROINST_NAME"].ToString();
            // Type, state and deliver-type codes are parsed as short, identifiers as int, and
            // counts and amounts further down as double.
            if (drSENDRECPROINST["SENDRECPROINST_TYPE"].ToString() != "")
            {
                sendrecproinstModel.SENDRECPROINST_TYPE = drSENDRECPROINST["SENDRECPROINST_TYPE"].TryParseToShort(0);
            }
            if (drSENDRECPROINST["SERVERPART_ID"].ToString() != "")
            {
                sendrecproinstModel.SERVERPART_ID = drSENDRECPROINST["SERVERPART_ID"].TryParseToInt(0);
            }
            if (drSENDRECPROINST["SERVERPARTSHOP_ID"].ToString() != "")
            {
                sendrecproinstModel.SERVERPARTSHOP_ID = drSENDRECPROINST["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            if (drSENDRECPROINST["TARGETSERVERPART_ID"].ToString() != "")
            {
                sendrecproinstModel.TARGETSERVERPART_ID = drSENDRECPROINST["TARGETSERVERPART_ID"].TryParseToInt(0);
            }
            if (drSENDRECPROINST["TARGETSHOP_ID"].ToString() != "")
            {
                sendrecproinstModel.TARGETSHOP_ID = drSENDRECPROINST["TARGETSHOP_ID"].TryParseToInt(0);
            }
            if (drSENDRECPROINST["SUPPLIER_ID"].ToString() != "")
            {
                sendrecproinstModel.SUPPLIER_ID = drSENDRECPROINST["SUPPLIER_ID"].TryParseToInt(0);
            }
            sendrecproinstModel.SUPPLIER_NAME = drSENDRECPROINST["SUPPLIER_NAME"].ToString();
            if (drSENDRECPROINST["PASSPORT_ID"].ToString() != "")
            {
                sendrecproinstModel.PASSPORT_ID = drSENDRECPROINST["PASSPORT_ID"].TryParseToInt(0);
            }
            sendrecproinstModel.PASSPORT_NAME = drSENDRECPROINST["PASSPORT_NAME"].ToString();
            // The order date is kept as the raw column text rather than parsed.
            // SynchroSENDRECPROINST and SynchroProinstToSeller parse it back with
            // DateTime.TryParse or DateTime.Parse.
            if (!string.IsNullOrWhiteSpace(drSENDRECPROINST["SENDRECPROINST_DATE"].ToString()))
            {
                sendrecproinstModel.SENDRECPROINST_DATE = drSENDRECPROINST["SENDRECPROINST_DATE"].ToString();
            }
            if (drSENDRECPROINST["SENDRECPROINST_FINISHDATE"].ToString() != "")
            {
                // Unlike the order date, the finish date is converted to a date value.
                sendrecproinstModel.SENDRECPROINST_FINISHDATE = drSENDRECPROINST["SENDRECPROINST_FINISHDATE"].TryParseToDateTime();
            }
            if (drSENDRECPROINST["SENDRECPROINST_STATE"].ToString() != "")
            {
                sendrecproinstModel.SENDRECPROINST_STATE = drSENDRECPROINST["SENDRECPROINST_STATE"].TryParseToShort(0);
            }
            sendrecproinstModel.SENDRECPROINST_DESC = drSENDRECPROINST["SENDRECPROINST_DESC"].ToString();
            if (drSENDRECPROINST["OPERATE_TOTALCOUNT"].ToString() != "")
            {
                sendrecproinstModel.OPERATE_TOTALCOUNT = drSENDRECPROINST["OPERATE_TOTALCOUNT"].TryParseToDouble(0);
            }
            if (drSENDRECPROINST["TOTAL_COUNT"].ToString() != "")
            {
                sendrecproinstModel.TOTAL_COUNT = drSENDRECPROINST["TOTAL_COUNT"].TryParseToDouble(0);
            }
            if (drSENDRECPROINST["TOTAL_TAXPRICE"].ToString() != "")
            {
                sendrecproinstModel.TOTAL_TAXPRICE = drSENDRECPROINST["TOTAL_TAXPRICE"].TryParseToDouble(0);
            }
            if (drSENDRECPROINST["TOTAL_PRICE"].ToString() != "")
            {
                sendrecproinstModel.TOTAL_PRICE = drSENDRECPROINST["TOTAL_PRICE"].TryParseToDouble(0);
            }
            if (drSENDRECPROINST["DELIVER_TYPE"].ToString() != "")
            {
                sendrecproinstModel.DELIVER_TYPE = drSENDRECPROINST["DELIVER_TYPE"].TryParseToShort(0);
            }
            if (drSENDRECPROINST["EXPECTED_DATE"].ToString() != "")
            {
                // The expected date is stored as text produced by TranslateDateTime;
                // SynchroSENDRECPROINST later parses it again with DateTime.Parse.
                sendrecproinstModel.EXPECTED_DATE = drSENDRECPROINST["EXPECTED_DATE"].ToString().TranslateDateTime();
            }
        }

        /// <summary>
        /// 获得配送单详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SENDRECPROINSTId"></param>
        /// <returns></returns>
        public static SENDRECPROINSTModel GetSENDRECPROINSTDetail(Transaction transaction, int SENDRECPROINSTId)
        {
            // An empty model is returned when no row matches, never null. Callers test
            // SENDRECPROINST_ID for null to detect a missing order.
            SENDRECPROINSTModel sendrecproinstModel = new SENDRECPROINSTModel();
            // The ID is an int, so the concatenated condition always holds a plain number.
            string whereSQL = "WHERE SENDRECPROINST_ID = " + SENDRECPROINSTId;          

            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST businessSENDRECPROINST = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
            System.Data.DataTable dt = businessSENDRECPROINST.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECPROINST " + whereSQL, null);

            // Only the first row is bound, since the ID is expected to match at most one row.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], sendrecproinstModel);
            }
            return sendrecproinstModel;
        }

        /// <summary>
        /// 新增编辑配送单
        /// </summary>
        /// <param name="sendrecproinstModel"></param>
        public static bool SynchroSENDRECPROINST(Transaction transaction, SENDRECPROINSTModel sendrecproinstModel)
        {
            // An order with an ID is updated, but only when a row with that ID already exists. An
            // order without an ID gets a new sequence value and is inserted. The result is false
            // only when the update target is missing; otherwise it is true once the statement has
            // run.
            bool result = true;
            string SQL;
            // The same eight list and range property names used by the list query are handed to
            // the SQL builder here as well.
            List<string> SENDRECPROINSTProperty = new List<string>();
            // Holds column-to-SQL-text pairs passed to the builder, such as SENDRECPROINST_DATE
            // mapped to a TO_DATE(...) expression or to NULL.
            Dictionary<string, string> SENDRECPROINSTPropertyNeedSetting = new Dictionary<string, string>();
            // Table, key column and sequence name are passed to the builder together so it can
            // produce the INSERT or UPDATE for this table.
            var tableName = "SENDREC_STORAGE.T_SENDRECPROINST";
            var tableID = "SENDRECPROINST_ID";
            var seqName = "SEQ_SENDRECPROINST";
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST SENDRECPROINSTbusiness = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
            SENDRECPROINSTProperty.Add("SENDRECPROINST_IDS");
            SENDRECPROINSTProperty.Add("SENDRECPROINST_TYPES");
            SENDRECPROINSTProperty.Add("SERVERPART_IDS");
            SENDRECPROINSTProperty.Add("SERVERPARTSHOP_IDS");
            SENDRECPROINSTProperty.Add("SUPPLIER_IDS");
            SENDRECPROINSTProperty.Add("SENDRECPROINST_DATE_Start");
            SENDRECPROINSTProperty.Add("SENDRECPROINST_DATE_End");
            SENDRECPROINSTProperty.Add("SENDRECPROINST_STATES");

            DateTime sendrecproinstDate;
            // Date text that DateTime.TryParse accepts is rewritten in invariant yyyy/MM/dd
            // HH:mm:ss form to match the TO_DATE mask. Any other value, including null or empty
            // text, is stored as NULL.
            if (DateTime.TryParse(sendrecproinstModel.SENDRECPROINST_DATE, out sendrecproinstDate))
            {
                SENDRECPROINSTPropertyNeedSetting.Add("SENDRECPROINST_DATE", "TO_DATE('" + sendrecproinstDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                SENDRECPROINSTPropertyNeedSetting.Add("SENDRECPROINST_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(sendrecproinstModel.EXPECTED_DATE))
            {
                // The expected date is written as a 14-digit yyyyMMddHHmmss string. Non-blank text
                // that DateTime.Parse cannot read throws a FormatException here, before any SQL
                // runs.
                SENDRECPROINSTPropertyNeedSetting.Add("EXPECTED_DATE", DateTime.Parse(sendrecproinstModel.EXPECTED_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                SENDRECPROINSTPropertyNeedSetting.Add("EXPECTED_DATE", "NULL");
            }
            if (sendrecproinstModel.SENDRECPROINST_ID != null)
            {
                // The nullable ID is concatenated directly; it is known to be non-null on this
                // path.
                string whereSubSQL = " WHERE SENDRECPROINST_ID = " + sendrecproinstModel.SENDRECPROINST_ID;
                int count = 0;

                // The existence check runs first, so an ID with no row returns false instead of
                // running an UPDATE that matches nothing.
                DataTable SENDRECPROINSTToBe = SENDRECPROINSTbusiness.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_SENDRECPROINST" + whereSubSQL, null);
                count = SENDRECPROINSTToBe.Rows.Count;
                if (count > 0)
                {
                    // whereSubSQL is reused as the UPDATE condition, so exactly the row checked
                    // above is targeted.
                    SQL = OperationDataHelper<SENDRECPROINSTModel>.GetTableExcuteSQL(sendrecproinstModel, HZOperationType.Update, tableName, tableID, seqName, SENDRECPROINSTPropertyNeedSetting, SENDRECPROINSTProperty, whereSubSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //获取自动生成的ID
                DataTable dt = SENDRECPROINSTbusiness.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                sendrecproinstModel.SENDRECPROINST_ID = dt.Rows[0][0].TryParseToInt(0);
                // The Add path passes an empty condition; the new ID goes into the INSERT through
                // the model the builder reads.
                SQL = OperationDataHelper<SENDRECPROINSTModel>.GetTableExcuteSQL(sendrecproinstModel, HZOperationType.Add, tableName, tableID, seqName, SENDRECPROINSTPropertyNeedSetting, SENDRECPROINSTProperty, "");
            }
            // The statement runs on the caller's transaction and nothing is committed here. The
            // affected-row count does not change the return value.
            SENDRECPROINSTbusiness.ExecuteNonQuery(SQL, null);
            return result;
        }

        /// <summary>
        /// 删除配送单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SENDRECPROINSTId"></param>
        public static bool DeleteSENDRECPROINST(Transaction transaction, int? SENDRECPROINSTId)
        {
            // Deleting is a soft delete: the row stays and its state is set to 0. A null ID does
            // nothing and returns false.
            bool result = false;
            if (SENDRECPROINSTId != null)
            {
                string sql = @"UPDATE SENDREC_STORAGE.T_SENDRECPROINST SET SENDRECPROINST_STATE = 0 WHERE SENDRECPROINST_ID = " + SENDRECPROINSTId;
                SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST business = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
                // True only when at least one row was updated, so an unknown ID also gives false.
                if (business.ExecuteNonQuery(sql, null) > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Converts one delivery order and its detail lines into the mall order shape, returning
        /// null when the order does not exist. The same ID is used as the order key and as the
        /// detail filter.
        /// </summary>
        public static MallOrderModel GetSendRecBillDetail(Transaction transaction, int orderId)
        {
            //Instant Model
            var sendrecModel = GetSENDRECPROINSTDetail(transaction, orderId);

            //Params
            var ordDetail = new List<APPLYDETAILModel>();
            // GetSENDRECPROINSTDetail returns an empty model for an unknown ID, so a null
            // SENDRECPROINST_ID means not found; the null-conditional also covers a null model.
            if (sendrecModel?.SENDRECPROINST_ID == null) return null;
            int TotalCount = 0;
            #region 配送单详情
            //配送单详情
            var ordDetailWhere = new SearchModel<APPLYDETAILModel>()
            {
                SearchParameter = new APPLYDETAILModel()
                {
                    SENDRECPROINST_ID = orderId
                },
                PageIndex = 1,
                PageSize = 99999,
                SortStr = @"APPLYDETAIL_ID"
            };

            // Page 1 with size 99999, sorted by detail ID, returns every line of an order with
            // fewer lines than that. The model built next takes both shop name and address from
            // the text between 【 and 】 in the order name, so "A【B】C" gives "B". A name without 【
            // makes the [1] index throw. RECORD_COUNT is the number of lines read here.
            ordDetail = APPLYDETAILHelper.GetAPPLYDETAILList(transaction, ref TotalCount, ordDetailWhere);
            #endregion

            #region 赋值MallOrderModel
            //赋值MallOrderModel
            MallOrderModel MALLMODEL = new MallOrderModel()
            {
                SALEBILL_ID = sendrecModel.SENDRECPROINST_ID.Value,
                SHOPNAME = sendrecModel.SENDRECPROINST_NAME.Split('【')[1].Split('】')[0],
                SUPPLIER_NAME = sendrecModel.SUPPLIER_NAME,
                SELLER_TELEPHONE = "",
                ORDER_AMOUNT = sendrecModel.TOTAL_TAXPRICE.TryParseToDecimal(0),
                ORDER_DATE = sendrecModel.SENDRECPROINST_DATE.ToString(),
                ORDER_PERSON = sendrecModel.PASSPORT_NAME,
                SALEBILL_DESC = sendrecModel.SENDRECPROINST_DESC,
                SALEBILL_STATE = sendrecModel.SENDRECPROINST_STATE,
                ADDRESS = sendrecModel.SENDRECPROINST_NAME.Split('【')[1].Split('】')[0],
                SALEBILL_CODE = sendrecModel.SENDRECPROINST_CODE,
                RESERVATION_DATE = sendrecModel.EXPECTED_DATE,
                RECORD_COUNT = ordDetail.Count,
                TOTAL_COUNT = sendrecModel.OPERATE_TOTALCOUNT.TryParseToDecimal(0),
                CommodityList = new List<MallOrderDetailModel>()
            };

            //配送人手机号
            SuperMap.RealEstate.FrameWork.Platform.Business.USER mallUserModel = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction);
            // The delivery person's phone comes from the platform user whose USER_ID equals the
            // order's PASSPORT_ID. If no such user is selected, ORDER_PERSONTEL keeps its default.
            mallUserModel.USER_ID = sendrecModel.PASSPORT_ID;
            if (mallUserModel.Select())
            {
                MALLMODEL.ORDER_PERSONTEL = mallUserModel.USER_MOBILEPHONE;
            }

            // Each detail line becomes one commodity entry. The unit code is turned into its
            // display name through the COMMODITY_UNIT dictionary, and counts and prices become
            // decimals, with 0 for values that do not parse.
            foreach (var ord in ordDetail)
            {
                MallOrderDetailModel orddetail = new MallOrderDetailModel()
                {
                    SALEDETAIL_ID = ord.APPLYDETAIL_ID,
                    SALEBILL_ID = ord.SENDRECPROINST_ID,
                    COMMODITY_ID = ord.RAWMATERIAL_ID,
                    COMMODITY_CODE = ord.RAWMATERIAL_CODE,
                    COMMODITY_BARCODE = ord.RAWMATERIAL_BARCODE,
                    COMMODITY_UNIT = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnumName("COMMODITY_UNIT", ord.OPERATE_UNIT.ToString(), transaction),
                    COMMODITY_NAME = ord.RAWMATERIAL_NAME,
                    ORDER_COUNT = ord.OPERATE_COUNT.TryParseToDecimal(0),
                    AVERAGE_PRICE = ord.PURCHASE_TAXPRICE.TryParseToDecimal(0),                 
                    ORDER_AMOUNT = ord.TOTAL_TAXPRICE.TryParseToDecimal(0),
                    GOODSDELIVERDETAIL_DESC = ord.APPLYDETAIL_DESC
                };
                MALLMODEL.CommodityList.Add(orddetail);
            }
            #endregion

            return MALLMODEL;
        }

        /// <summary>
        /// 物配单同步万佳
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SendRecProinstId"></param>
        /// <returns></returns>
        public static bool SynchroProinstToSeller(Transaction transaction, int SendRecProinstId, bool pushNewOrder)
        {
            // Copies one delivery order into the seller tables in two passes over its type. The
            // first pass checks prerequisites and looks for an existing seller record, returning
            // false to skip, and it sets OrderCode to the linked order's code. The second pass
            // writes records, but only after the shop and a matching warehouse are found. result
            // starts false and ends as the outcome of the last helper call made, so true reflects
            // only that final write.
            bool result = false;
            // OrderCode holds the linked order's code found in the first pass; it stays empty for
            // purchase orders and when no link is found.
            string sql,OrderCode = string.Empty;

            // 配送订单
            SENDRECPROINSTModel sendRECPROINST = GetSENDRECPROINSTDetail(transaction, SendRecProinstId);
            // An unknown ID yields an empty model, so the null-ID check is what stops processing;
            // result then stays false.
            if (sendRECPROINST != null && sendRECPROINST.SENDRECPROINST_ID != null)
            {
                
                // This business object runs the first-pass Search or Select and later the
                // raw-material query. Its SENDRECPROINST_CODE is read after a successful Search or
                // Select.
                SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST SENDRECPROINSTmodel = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
                if (sendRECPROINST.SENDRECPROINST_TYPE != null)
                {
                    // Types other than the three handled cases pass straight through this check.
                    // The second switch has no case for them either, so they end with result false
                    // after the lookups.
                    switch (sendRECPROINST.SENDRECPROINST_TYPE)
                    {
                        // For a finished-goods dispatch, the linked record is the receive-type
                        // order whose TARGETSHOP_ID points back to this order's ID. Without one
                        // there is nothing to sync yet.
                        case (short)SENDRECPROINST_TYPE.PostFinishedgoods:
                            // 成品配送,@先查找是否已经创建收货单
                            SENDRECPROINSTmodel.AddSearchParameter("SENDRECPROINST_TYPE", (int)SENDRECPROINST_TYPE.PostFinishedgoods_Recive);
                            SENDRECPROINSTmodel.AddSearchParameter("TARGETSHOP_ID", SendRecProinstId);
                            if (SENDRECPROINSTmodel.Search())
                            {
                                // The receive order's code becomes OrderCode, which the second
                                // pass uses to find the goods-deliver row.
                                OrderCode = SENDRECPROINSTmodel.SENDRECPROINST_CODE;
                                // An acceptance row with that code and SELLER_ID 9 means this
                                // dispatch was already synced.
                                sql = "SELECT * FROM SELLER_STORAGE.T_ACCEPTANCE WHERE GOODSDELIVER_CODE = '" + SENDRECPROINSTmodel.SENDRECPROINST_CODE+"' AND SELLER_ID = 9";
                                if (new SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER(transaction).ExecuteDataTable(sql,null).Rows.Count>0)
                                {
                                    // 已创建，无需同步
                                    return false;
                                }
                            }
                            else
                            {
                                // 未创建收货单
                                return false;
                            }
                            break;
                        // For a purchase, the duplicate check compares the order's own code with
                        // PURCHASE_CODE for SELLER_ID 9; a hit skips the copy.
                        case (short)SENDRECPROINST_TYPE.Purchase:
                            // 采购单// @pass 修改万佳采购单是在配送单上完成的，不需要同步
                            sql = "SELECT * FROM SELLER_STORAGE.T_PURCHASE WHERE PURCHASE_CODE = '" + sendRECPROINST.SENDRECPROINST_CODE + "' AND SELLER_ID = 9";
                            if (new SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER(transaction).ExecuteDataTable(sql ,null).Rows.Count > 0)
                            {
                                // 已创建，无需同步
                                return false;
                            }
                            break;
                        // For a receive order, TARGETSERVERPART_ID is used as the ID of the linked
                        // order. If that order is found, its code becomes OrderCode; if the select
                        // fails, OrderCode stays empty and processing continues.
                        case (short)SENDRECPROINST_TYPE.PostFinishedgoods_Recive:
                            // 成品配送收货,@先查找是否已经对应配送单
                            SENDRECPROINSTmodel.SENDRECPROINST_ID = sendRECPROINST.TARGETSERVERPART_ID;
                            if (SENDRECPROINSTmodel.Select())
                            {
                                OrderCode = SENDRECPROINSTmodel.SENDRECPROINST_CODE;
                                // The duplicate check uses this receive order's own code, which is
                                // also the code the goods-deliver record is later written with.
                                sql = "SELECT * FROM SELLER_STORAGE.T_GOODSDELIVER WHERE GOODSDELIVER_CODE = '" + sendRECPROINST.SENDRECPROINST_CODE + "' AND SELLER_ID = 9";
                                if (new SuperMap.RealEstate.Seller.Storage.Business.GOODSDELIVER(transaction).ExecuteDataTable(sql,null).Rows.Count > 0)
                                {
                                    // 已创建，无需同步
                                    return false;
                                }
                            }
                            
                            break;
                    }

                    // The phone is used only by the purchase and goods-deliver records. It stays
                    // empty when there is no PASSPORT_ID or no matching user.
                    string phone = "";
                    if (sendRECPROINST.PASSPORT_ID != null)
                    {
                        SuperMap.RealEstate.FrameWork.Platform.Business.USER user = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction);
                        user.USER_ID = sendRECPROINST.PASSPORT_ID;
                        if (user.Select())
                        {
                            phone = user.USER_MOBILEPHONE;
                        }
                    }

                    int TotalCount = 0;
                    // All detail lines of the order are read in one large page, as in
                    // GetSendRecBillDetail, and reused by whichever case runs below.
                    List<APPLYDETAILModel> AppDetail = APPLYDETAILHelper.GetAPPLYDETAILList(transaction, ref TotalCount, new SearchModel<APPLYDETAILModel>()
                    {
                        SearchParameter = new APPLYDETAILModel()
                        {
                            SENDRECPROINST_ID = SendRecProinstId
                        },
                        PageIndex = 1,
                        PageSize = 99999,
                        SortStr = @"APPLYDETAIL_ID"
                    });

                    // The order's shop must be found. Its service-area name is then used to search
                    // for the seller warehouse.
                    SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP gasSERVERPARTSHOPmodel = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction);
                    gasSERVERPARTSHOPmodel.SERVERPARTSHOP_ID =  sendRECPROINST.SERVERPARTSHOP_ID;
                    if (gasSERVERPARTSHOPmodel.Select())
                    {
                        SuperMap.RealEstate.Seller.Storage.Business.WAREHOUSE WAREHOUSEmodel = new SuperMap.RealEstate.Seller.Storage.Business.WAREHOUSE(transaction);
                        // The warehouse search combines three conditions: a name equal to the
                        // shop's SERVERPART_NAME, the warehouse-type member and the seller member.
                        // No match leaves result false and nothing is written.
                        WAREHOUSEmodel.AddSearchParameter("WAREHOUSE_NAME", gasSERVERPARTSHOPmodel.SERVERPART_NAME);
                        WAREHOUSEmodel.AddSearchParameter("WAREHOUSE_TYPE", (int)WAREHOUSE_TYPE.仓库);
                        WAREHOUSEmodel.AddSearchParameter("SELLER_ID", (int)SELLER.万佳);
                        if (WAREHOUSEmodel.Search())
                        {
                            // 万佳原材料
                            AlsaRen.Common.Model.GOODSDELIVERModel GOODSDELIVERmodel;
                            AlsaRen.Common.Model.PURCHASEModel PURCHASEmodel;
                            // Raw materials of the shop's service area are loaded once, so each
                            // detail line can look up its description for COMMODITY_RULE.
                            sql = @"SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL WHERE SERVERPART_ID = " + gasSERVERPARTSHOPmodel.SERVERPART_ID;
                            DataTable dtRawmaterial = SENDRECPROINSTmodel.ExecuteDataTable(sql, null);

                            // 成功从mis库获取了数据后与供应商做关联
                            switch (sendRECPROINST.SENDRECPROINST_TYPE)
                            {
                                // 成品配送
                                case (short)SENDRECPROINST_TYPE.PostFinishedgoods:
                                    #region 收货单
                                    // 先查找配送单
                                    sql = "SELECT * FROM SELLER_STORAGE.T_GOODSDELIVER WHERE GOODSDELIVER_CODE = '" + OrderCode + "' AND SELLER_ID = 9";

                                    // The goods-deliver row carrying OrderCode must exist, because
                                    // its stored values are reused for the acceptance; if it is
                                    // missing the sync ends with false.
                                    DataTable dtGoodsDeliver = WAREHOUSEmodel.ExecuteDataTable(sql, null);
                                    if (dtGoodsDeliver.Rows.Count == 0)
                                    {
                                        return false;
                                    }
                                    // 存在关联配送单，用已经保存的值
                                    GOODSDELIVERmodel = new AlsaRen.Common.Model.GOODSDELIVERModel();
                                    // The first matching goods-deliver row is bound into the model
                                    // that the acceptance and its lines draw from.
                                    GOODSDELIVERHelper.BindDataRowToModel(dtGoodsDeliver.Rows[0], GOODSDELIVERmodel);

                                    { // 新增或者修改收货单
                                        // The acceptance starts in the pending-inspection state.
                                        // Purchase, supplier, warehouse and bill fields come from
                                        // the goods-deliver row, while date, staff and description
                                        // come from the dispatch order. OPERATE_DATE uses
                                        // DateTime.Parse, so the order date text must be
                                        // parseable.
                                        ACCEPTANCEModel ACCEPTANCEmodel = new ACCEPTANCEModel()
                                        {
                                            PURCHASE_ID = GOODSDELIVERmodel.PURCHASE_ID.TryParseToInt(0),
                                            GOODSDELIVER_ID = GOODSDELIVERmodel.GOODSDELIVER_ID,
                                            GOODSDELIVER_CODE = GOODSDELIVERmodel.GOODSDELIVER_CODE,
                                            ACCEPTANCE_DATE = sendRECPROINST.SENDRECPROINST_DATE,
                                            ACCEPTANCE_PERSON = GOODSDELIVERmodel.GOODSDELIVER_STAFF,
                                            ACCEPTANCE_PERSONTEL = GOODSDELIVERmodel.GOODSDELIVER_STAFFTEL,
                                            SUPPLIER_ID = GOODSDELIVERmodel.SUPPLIER_ID,
                                            SUPPLIER_NAME = GOODSDELIVERmodel.SUPPLIER_NAME,
                                            DELIVER_TYPE = GOODSDELIVERmodel.DELIVER_TYPE,
                                            SELLER_ID = GOODSDELIVERmodel.SELLER_ID,
                                            WAREHOUSE_ID = GOODSDELIVERmodel.WAREHOUSE_ID,
                                            WAREHOUSE_NAME = GOODSDELIVERmodel.WAREHOUSE_NAME,
                                            ACCEPTANCE_STATE = (short)ACCEPTANCE_STATE.待验收,
                                            STAFF_ID = sendRECPROINST.PASSPORT_ID,
                                            STAFF_NAME = sendRECPROINST.PASSPORT_NAME,
                                            OPERATE_DATE = DateTime.Parse(sendRECPROINST.SENDRECPROINST_DATE),
                                            ACCEPTANCE_DESC = sendRECPROINST.SENDRECPROINST_DESC,
                                            BILLSITE_STATE = (short?)GOODSDELIVERmodel.BILLSITE_STATE,
                                            BILL_STATE = GOODSDELIVERmodel.BILL_STATE.TryParseToShort(0)
                                        };

                                        // The purchase is loaded by the goods-deliver row's
                                        // PURCHASE_ID, with 0 when that text does not parse, to
                                        // supply the acceptance's purchase code and for the state
                                        // update at the end.
                                        var PURCHASEModel = PURCHASEHelper.GetPURCHASEDetail(transaction, GOODSDELIVERmodel.PURCHASE_ID.TryParseToInt(0));
                                        ACCEPTANCEmodel.PURCHASE_CODE = PURCHASEModel.PURCHASE_CODE;

                                        // 修改配送单状态到配送完成
                                        GOODSDELIVERmodel.DELIVER_STATE = (short)DELIVER_STATE.配送完成;
                                        // 配送单
                                        GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, GOODSDELIVERmodel);

                                        // 收货单
                                        if (!ACCEPTANCEHelper.SynchroACCEPTANCE(transaction, ACCEPTANCEmodel)) return false;

                                        // Each detail line becomes one acceptance detail with a
                                        // unit count of 1, so storage and total counts both equal
                                        // OPERATE_COUNT. ACCEPTANCE_ID is read from the acceptance
                                        // model after SynchroACCEPTANCE has run.
                                        foreach (var detail in AppDetail)
                                        {
                                            // The unit code is turned into its display name
                                            // through the COMMODITY_UNIT dictionary.
                                            string unit = DictionaryHelper.GetFieldEnumName("COMMODITY_UNIT", detail.OPERATE_UNIT.TryParseToString(), transaction);
                                            AlsaRen.Common.Model.ACCEPTANCEDETAILModel ACCEPTANCEDETAILmodel = new ACCEPTANCEDETAILModel()
                                            {
                                                ACCEPTANCE_ID = ACCEPTANCEmodel.ACCEPTANCE_ID,                                             
                                                SELLERCOMMODITY_ID = detail.RAWMATERIAL_ID,
                                                COMMODITY_CODE = detail.RAWMATERIAL_CODE,
                                                COMMODITY_BARCODE = detail.RAWMATERIAL_BARCODE,
                                                COMMODITY_NAME = detail.RAWMATERIAL_NAME,
                                                STORAGE_UNIT = unit,//入库单位
                                                UNIT_COUNT = 1,//单位数量
                                                STORAGE_COUNT = detail.OPERATE_COUNT,//入库数量
                                                TOTAL_COUNT = detail.OPERATE_COUNT,//总数量
                                                PURCHASE_BOXPRICE = detail.PURCHASE_TAXPRICE,//采购价
                                                AVERAGE_PRICE = detail.PURCHASE_TAXPRICE,//平均采购价
                                                AVERAGE_PURCHASEPRICE = detail.PURCHASE_PRICE,//平均采购价无税
                                                STORAGE_PRICE = detail.TOTAL_TAXPRICE,//入库金额
                                                STORAGE_PURCHASEPRICE = detail.TOTAL_PRICE,//入库金额无税
                                                DUTY_PARAGRAPH = detail.DUTY_PARAGRAPH,    //税率
                                                ACCOUNT_TAXPRICE = detail.PURCHASE_TAXPRICE,//对账单价
                                                ACCOUNT_PRICE = detail.PURCHASE_TAXPRICE,//对账单价无税
                                                ACCOUNT_TAXAMOUNT = detail.TOTAL_TAXPRICE,//对账金额
                                                ACCOUNT_AMOUNT = detail.TOTAL_PRICE//对账金额无税

                                            };
                                            ACCEPTANCEDETAILmodel.STORAGE_DATE = DateTime.Parse(sendRECPROINST.SENDRECPROINST_DATE).ToString("yyyyMMddHHmmss").TryParseToInt(0);

                                            // Seller, supplier and warehouse are copied from the
                                            // acceptance header, so every line matches it.
                                            ACCEPTANCEDETAILmodel.SELLER_ID = ACCEPTANCEmodel.SELLER_ID;
                                            ACCEPTANCEDETAILmodel.SUPPLIER_ID = ACCEPTANCEmodel.SUPPLIER_ID;
                                            ACCEPTANCEDETAILmodel.SUPPLIER_NAME = ACCEPTANCEmodel.SUPPLIER_NAME;
                                            ACCEPTANCEDETAILmodel.WAREHOUSE_ID = ACCEPTANCEmodel.WAREHOUSE_ID;
                                            ACCEPTANCEDETAILmodel.WAREHOUSE_NAME = ACCEPTANCEmodel.WAREHOUSE_NAME;
                                            ACCEPTANCEDETAILmodel.GOODSDELIVER_ID = GOODSDELIVERmodel.GOODSDELIVER_ID;
                                            ACCEPTANCEDETAILmodel.ACCEPTANCEDETAIL_DESC = detail.APPLYDETAIL_DESC;

                                            // result is overwritten for each line, so only the
                                            // last line's outcome is kept. With no lines it stays
                                            // false unless the purchase-state update below runs.
                                            result = ACCEPTANCEDETAILHelper.SynchroACCEPTANCEDETAIL(transaction, ACCEPTANCEDETAILmodel);
                                        }

                                        // 附件
                                        SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT fileModel = new SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT(transaction);
                                        // Attachments of the dispatch order, found by its ID and
                                        // table name T_SENDRECPROINST, are copied as image records
                                        // that point at the goods-deliver row. Each copy is
                                        // stamped with the current time.
                                        var imagelist = fileModel.FillCollection("WHERE TABLE_ID = " + sendRECPROINST.SENDRECPROINST_ID + " AND TABLE_NAME = 'T_SENDRECPROINST'");
                                        if (imagelist.Count > 0)
                                        {
                                            foreach (var img in imagelist)
                                            {
                                                AlsaRen.Common.Model.Seller.IMAGEModel IMAGEmodel = new AlsaRen.Common.Model.Seller.IMAGEModel();
                                                IMAGEmodel.IMAGE_PATH = img.ATTACHMENT_PATH;
                                                IMAGEmodel.IMAGE_URL = img.ATTACHMENT_URL;
                                                IMAGEmodel.IMAGE_TITLE = img.ATTACHMENT_NAME;
                                                IMAGEmodel.TABLE_ID = GOODSDELIVERmodel.GOODSDELIVER_ID;
                                                IMAGEmodel.TABLE_NAME = "T_GOODSDELIVER";
                                                IMAGEmodel.IMAGE_DATE = DateTime.Now;

                                                AlsaRen.Common.GeneralMethod.Seller.IMAGEHelper.SynchroIMAGE(transaction, IMAGEmodel);
                                            }

                                        }

                                        // 处理收货完成的状态到采购单
                                        if (PURCHASEModel.PURCHASE_STATE < GOODSDELIVERmodel.DELIVER_STATE)
                                        {
                                            // The purchase state only moves up: it is raised to
                                            // the delivery state when lower and left alone
                                            // otherwise. This update also replaces result.
                                            PURCHASEModel.PURCHASE_STATE = GOODSDELIVERmodel.DELIVER_STATE;
                                            result = PURCHASEHelper.SynchroPURCHASE(transaction, PURCHASEModel);
                                        }
                                    }

                                    #endregion
                                    break;
                                // A purchase order is copied as a new seller purchase; the first
                                // pass only checked that no purchase with the same code exists.
                                case (int)SENDRECPROINST_TYPE.Purchase:
                                    #region 采购单

                                    { // 新增采购单
                                        // Submitted maps to pending review and confirmed maps to
                                        // completed; any other state, including null, maps to
                                        // cancelled. The shop ID and name fill the supplier
                                        // fields, and the delivery address joins the service-area
                                        // and shop names.
                                        PURCHASEmodel = new AlsaRen.Common.Model.PURCHASEModel()
                                        {
                                            PURCHASE_CODE = sendRECPROINST.SENDRECPROINST_CODE,
                                            PURCHASE_PERSON = sendRECPROINST.PASSPORT_NAME,
                                            PURCHASE_PERSONTEL = phone,
                                            PURCHASE_DATE = sendRECPROINST.SENDRECPROINST_DATE,
                                            PURCHASE_AMOUNT = sendRECPROINST.TOTAL_TAXPRICE,
                                            PURCHASE_TYPE = (short)PURCHASE_TYPE.原材料采购,
                                            DELIVER_TYPE = (int)DELIVER_TYPE.物流配送,
                                            PURCHASE_STATE = sendRECPROINST.SENDRECPROINST_STATE == (short)SENDRECPROINST_STATE.已提交 ?
                                                (int)PURCHASE_STATE.待审核 : (int)PURCHASE_STATE.已确认 == sendRECPROINST.SENDRECPROINST_STATE ? (int)PURCHASE_STATE.已完成 : (int)PURCHASE_STATE.已取消,
                                            SUPPLIER_ID = sendRECPROINST.SERVERPARTSHOP_ID,
                                            SUPPLIER_NAME = gasSERVERPARTSHOPmodel.SHOPNAME,
                                            DELIVERY_ADDRESS = gasSERVERPARTSHOPmodel.SERVERPART_NAME + gasSERVERPARTSHOPmodel.SHOPNAME,
                                            WAREHOUSE_ID = WAREHOUSEmodel.WAREHOUSE_ID,
                                            WAREHOUSE_NAME = WAREHOUSEmodel.WAREHOUSE_NAME,
                                            STAFF_ID = sendRECPROINST.PASSPORT_ID,
                                            SELLER_ID = (int)SELLER.万佳,
                                            OPERATE_DATE = sendRECPROINST.SENDRECPROINST_FINISHDATE.TryParseToString(),
                                            PURCHASE_DESC = sendRECPROINST.SENDRECPROINST_DESC
                                        };
                                        // A blank expected date leaves PROINST_ENDDATE unset; any
                                        // other text must be parseable by DateTime.Parse.
                                        if (!string.IsNullOrWhiteSpace(sendRECPROINST.EXPECTED_DATE))
                                        {
                                            PURCHASEmodel.PROINST_ENDDATE = DateTime.Parse(sendRECPROINST.EXPECTED_DATE);
                                        }
                                        // A failed purchase write ends the sync with false before
                                        // any line is written.
                                        if (!PURCHASEHelper.SynchroPURCHASE(transaction, PURCHASEmodel)) return false;

                                        // Each line is written with a unit count of 1 against the
                                        // new PURCHASE_ID, which is read from the model after
                                        // SynchroPURCHASE has run.
                                        foreach (var detail in AppDetail)
                                        {
                                            string unit = DictionaryHelper.GetFieldEnumName("COMMODITY_UNIT", detail.OPERATE_UNIT.TryParseToString(), transaction);
                                            AlsaRen.Common.Model.PURCHASEDETAILModel PURCHASEDETAILmodel = new PURCHASEDETAILModel()
                                            {
                                                PURCHASE_ID = PURCHASEmodel.PURCHASE_ID,
                                                SELLERCOMMODITY_ID = detail.RAWMATERIAL_ID,
                                                PURCHASE_COUNT = detail.OPERATE_COUNT,
                                                TOTAL_COUNT = detail.OPERATE_COUNT,
                                                UNIT_COUNT = 1,
                                                COMMODITY_CODE = detail.RAWMATERIAL_CODE,
                                                COMMODITY_NAME = detail.RAWMATERIAL_NAME,
                                                COMMODITY_BARCODE = detail.RAWMATERIAL_BARCODE,
                                                PURCHASE_UNIT = unit,
                                                PURCHASE_TAXPRICE = detail.PURCHASE_TAXPRICE,
                                                PURCHASE_PRICE = detail.PURCHASE_PRICE,
                                                DUTY_PARAGRAPH = detail.DUTY_PARAGRAPH.TryParseToInt(0),
                                                TOTAL_TAXPRICE = detail.TOTAL_TAXPRICE,
                                                TOTAL_PRICE = detail.TOTAL_PRICE,
                                                SUPPLIER_ID = detail.SUPPLIER_ID,
                                                SUPPLIER_NAME = detail.SUPPLIER_NAME,
                                                WAREHOUSE_ID = PURCHASEmodel.WAREHOUSE_ID,
                                                WAREHOUSE_NAME = PURCHASEmodel.WAREHOUSE_NAME,
                                                PURCHASEDETAIL_DESC = detail.APPLYDETAIL_DESC
                                            };

                                            // The raw-material table is filtered by ID. When a
                                            // match exists, its RAWMATERIAL_DESC becomes
                                            // COMMODITY_RULE; otherwise the field stays unset.
                                            if (dtRawmaterial.Select("RAWMATERIAL_ID = " + detail.RAWMATERIAL_ID).Length > 0)
                                            {
                                                PURCHASEDETAILmodel.COMMODITY_RULE = dtRawmaterial.Select("RAWMATERIAL_ID = " + detail.RAWMATERIAL_ID)[0]["RAWMATERIAL_DESC"].ToString();
                                            }

                                            result = PURCHASEDETAILHelper.SynchroPURCHASEDETAIL(transaction, PURCHASEDETAILmodel);
                                        }
                                    }
                                    #endregion
                                    break;
                                // For a receive order, the seller purchase carrying OrderCode must
                                // exist. A goods-deliver record is then built from this order and
                                // linked to that purchase.
                                case (short)SENDRECPROINST_TYPE.PostFinishedgoods_Recive:// 成品配送收货
                                    #region 配送单

                                    // 先查找采购单
                                    sql = "SELECT * FROM SELLER_STORAGE.T_PURCHASE WHERE PURCHASE_CODE = '" + OrderCode + "' AND SELLER_ID = 9";

                                    // If no purchase row is found, the sync ends with false.
                                    DataTable dtPurchase = WAREHOUSEmodel.ExecuteDataTable(sql, null);
                                    if (dtPurchase.Rows.Count == 0)
                                    {
                                        return false;
                                    }
                                    // 采购单
                                    PURCHASEmodel = new AlsaRen.Common.Model.PURCHASEModel();
                                    // The first matching purchase row is bound into the model that
                                    // the goods-deliver header and its lines refer to.
                                    PURCHASEHelper.BindDataRowToModel(dtPurchase.Rows[0], PURCHASEmodel);

                                    { // 新增或者修改配送单
                                        // DELIVER_STATE is the fixed value 3050 once the order
                                        // state is at least confirmed, and otherwise the
                                        // purchase's current state. PURCHASE_ID is stored as text,
                                        // and OPERATE_DATE is the current time.
                                        GOODSDELIVERmodel = new AlsaRen.Common.Model.GOODSDELIVERModel()
                                        {
                                            GOODSDELIVER_CODE = sendRECPROINST.SENDRECPROINST_CODE,
                                            PURCHASE_ID = PURCHASEmodel.PURCHASE_ID.ToString(),
                                            GOODSDELIVER_STAFF = sendRECPROINST.PASSPORT_NAME,
                                            GOODSDELIVER_STAFFTEL = phone,
                                            ACTUAL_TAXAMOUNT = sendRECPROINST.TOTAL_TAXPRICE,
                                            ACTUAL_AMOUNT = sendRECPROINST.TOTAL_PRICE,
                                            SUPPLIER_ID = sendRECPROINST.SUPPLIER_ID,
                                            SUPPLIER_NAME = sendRECPROINST.SUPPLIER_NAME,
                                            SERVERPARTSHOP_ID = sendRECPROINST.SERVERPARTSHOP_ID,
                                            DELIVER_DATE = sendRECPROINST.SENDRECPROINST_DATE,
                                            DELIVER_TYPE = (int)DELIVER_TYPE.物流配送,
                                            DELIVER_STATE = (short)(sendRECPROINST.SENDRECPROINST_STATE >= (short)SENDRECPROINST_STATE.已确认 ? 3050 : PURCHASEmodel.PURCHASE_STATE),
                                            PROINST_ENDDATE = sendRECPROINST.SENDRECPROINST_FINISHDATE,
                                            DELIVER_VALID = (short)VALIDTYPE.有效,
                                            BILL_TYPE = (short)BILL_TYPE.线下单据,
                                            BILL_STATE = (int)BILL_STATE.正常,
                                            BILLSITE_STATE = (int)BILL_STATE.正常,
                                            STAFF_ID = sendRECPROINST.PASSPORT_ID,
                                            SELLER_ID = (int)SELLER.万佳,
                                            GOODSDELIVER_DESC = sendRECPROINST.SENDRECPROINST_DESC,
                                            WAREHOUSE_ID = WAREHOUSEmodel.WAREHOUSE_ID,
                                            WAREHOUSE_NAME = WAREHOUSEmodel.WAREHOUSE_NAME,
                                            OPERATE_DATE = DateTime.Now,
                                            SERVERPART_IDS = sendRECPROINST.SERVERPART_ID.ToString(),                                            
                                            SERVERPART_NAME = gasSERVERPARTSHOPmodel.SERVERPART_NAME,
                                            SERVERPARTSHOP_IDS = gasSERVERPARTSHOPmodel.KeyID,
                                            SHOPNAME = gasSERVERPARTSHOPmodel.SHOPNAME,
                                            DELIVERY_ADDRESS = gasSERVERPARTSHOPmodel.SERVERPART_NAME + gasSERVERPARTSHOPmodel.SHOPNAME
                                        };
                                        // 配送单
                                        if (GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction, GOODSDELIVERmodel))
                                        {
                                            // Lines are written only when the goods-deliver header
                                            // was saved. Each line gets a unit count of 1, the
                                            // purchase ID and code, and the order's service area
                                            // and shop.
                                            foreach (var detail in AppDetail)
                                            {
                                                string unit = DictionaryHelper.GetFieldEnumName("COMMODITY_UNIT", detail.OPERATE_UNIT.TryParseToString(), transaction);

                                                AlsaRen.Common.Model.GOODSDELIVERDETAILModel GOODSDELIVERDETAILmodel = new GOODSDELIVERDETAILModel()
                                                {
                                                    GOODSDELIVER_ID = GOODSDELIVERmodel.GOODSDELIVER_ID,                                                   
                                                    PURCHASE_TYPE = detail.APPLYDETAIL_ID,
                                                    PURCHASE_ID = PURCHASEmodel.PURCHASE_ID,
                                                    PURCHASE_CODE = PURCHASEmodel.PURCHASE_CODE,
                                                    SERVERPART_ID = sendRECPROINST.SERVERPART_ID,
                                                    SERVERPARTSHOP_ID = sendRECPROINST.SERVERPARTSHOP_ID,
                                                    SELLERCOMMODITY_ID = detail.RAWMATERIAL_ID,
                                                    COMMODITY_CODE = detail.RAWMATERIAL_CODE,
                                                    COMMODITY_BARCODE = detail.RAWMATERIAL_BARCODE,
                                                    COMMODITY_NAME = detail.RAWMATERIAL_NAME,
                                                    COMMODITY_UNIT = unit,
                                                    DELIVER_UNIT = unit,
                                                    UNIT_COUNT = 1,
                                                    DELIVER_COUNT = detail.OPERATE_COUNT,
                                                    DELIVER_TOTALCOUNT = detail.OPERATE_COUNT,
                                                    COMMODITY_BOXSELLPRICE = detail.PURCHASE_TAXPRICE,
                                                    AVERAGE_PRICE = detail.PURCHASE_TAXPRICE,
                                                    AVERAGE_SELLPRICE = detail.PURCHASE_PRICE,
                                                    DELIVER_PRICE = detail.TOTAL_TAXPRICE,
                                                    DELIVER_SELLPRICE = detail.TOTAL_PRICE,
                                                    DUTY_PARAGRAPH = detail.DUTY_PARAGRAPH,
                                                    SUPPLIER_ID = GOODSDELIVERmodel.SUPPLIER_ID,
                                                    SUPPLIER_NAME = GOODSDELIVERmodel.SUPPLIER_NAME,
                                                    GOODSDELIVERDETAIL_DESC = detail.APPLYDETAIL_DESC
                                                };
                                                // Uses the same raw-material description lookup as
                                                // the purchase lines.
                                                if (dtRawmaterial.Select("RAWMATERIAL_ID = " + detail.RAWMATERIAL_ID).Length > 0)
                                                {
                                                    GOODSDELIVERDETAILmodel.COMMODITY_RULE = dtRawmaterial.Select("RAWMATERIAL_ID = " + detail.RAWMATERIAL_ID)[0]["RAWMATERIAL_DESC"].ToString();
                                                }
                                                result = GOODSDELIVERDETAILHelper.SynchroGOODSDELIVERDETAIL(transaction, GOODSDELIVERDETAILmodel);
                                            }

                                            // 处理配送的状态到采购单
                                            if (PURCHASEmodel.PURCHASE_STATE < GOODSDELIVERmodel.DELIVER_STATE)
                                            {
                                                // As in the dispatch case, the purchase state is
                                                // raised to the delivery state, never lowered.
                                                PURCHASEmodel.PURCHASE_STATE = GOODSDELIVERmodel.DELIVER_STATE;
                                                result = PURCHASEHelper.SynchroPURCHASE(transaction, PURCHASEmodel);
                                            }
                                            // 待配送，推送微信小程序信息,需要确保外层的transaction提交之后，再执行这段代码，防止查询不到配送单
                                            if (pushNewOrder)
                                            {
                                                // Commit is called on the caller's transaction in
                                                // the middle of this method. The push then runs on a
                                                // background task with its own Transaction, which
                                                // the task releases and disposes.
                                                // Task.Factory.StartNew keeps any exception inside
                                                // the task, so a push failure does not reach this
                                                // method.
                                                transaction.Commit();
                                                Task.Factory.StartNew(() => { var xtran = new Transaction(); WeChatPush.PushNewOrderMessage(xtran, GOODSDELIVERmodel, false); xtran.Release(); xtran.Dispose(); });
                                            }

                                        }

                                    }
                                    #endregion
                                    break;
                            }
                        }
                    }
                }
            }
            // Every path without an early return ends here; result holds the last write outcome,
            // or false when no write ran.
            return result;
        }
        /// <summary>
        /// 验收单审批信息推送
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DataType">1采购单2发票冲红</param>
        /// <param name="ApproveType">4000、5000、1002、1003</param>
        /// <param name="PurchaseCode"></param>
        /// <param name="PurchaseStaff"></param>
        public static void PushPurchaseApprove(Transaction transaction, int DataType, int ApproveType, string PurchaseCode, string PurchaseStaff)
        {
            //数据类型（1采购单2发票冲红）

            //审批类型 对应数据类型  审批名称            管理员ModuleId                         
            //4000    PURCHASE      采购单中心审批       2d8f911a-3b8d-4d9a-959b-c2c3067b1499   
            //5000    PURCHASE      采购单公司审批       4c691de2-9534-4d57-97ca-6eea37fbbd2a   
            //1002    PURCHASE      发票冲销单中心审批    961d023e-b95d-43d5-8d12-0f94e0b574a6   
            //1003    PURCHASE      发票冲销单公司审批    d4ef547e-1677-429f-a684-d15eb61b89b2  

            string ModuleGuid = "";
            // DataType and ApproveType choose the module whose holders are notified and the two
            // message lines. The handled pairs are 1 with 4000 or 5000 and 2 with 1002 or 1003;
            // any other pair leaves all three strings empty.
            string firstContent = "";
            string secondContent = "";
            switch (DataType)
            {
                case 1:
                    switch (ApproveType)
                    {
                        case 4000:
                            ModuleGuid = "2d8f911a-3b8d-4d9a-959b-c2c3067b1499";
                            // The first message line wraps the purchase code in 【】.
                            firstContent = "万佳采购订单【" + PurchaseCode + "】待中心审核";
                            secondContent = "万佳采购单审批";
                            break;
                        case 5000:
                            ModuleGuid = "4c691de2-9534-4d57-97ca-6eea37fbbd2a";
                            firstContent = "万佳采购订单【" + PurchaseCode + "】待餐饮公司审核";
                            secondContent = "万佳采购订单审批";
                            break;
                    }
                    break;
                case 2:
                    switch (ApproveType)
                    {
                        case 1002:
                            ModuleGuid = "961d023e-b95d-43d5-8d12-0f94e0b574a6";
                            firstContent = "万佳订单冲销【" + PurchaseCode + "】待中心审核";
                            secondContent = "万佳订单冲销审批";
                            break;
                        case 1003:
                            ModuleGuid = "d4ef547e-1677-429f-a684-d15eb61b89b2";
                            firstContent = "万佳订单冲销【" + PurchaseCode + "】待餐饮公司审核";
                            secondContent = "万佳订单冲销审批";
                            break;
                    }
                    break;
            }

            // Users are found by joining user, user-role, role-module and module rows on the
            // module GUID, keeping only active users and modules. GROUP BY merges a user who
            // reaches the module through several roles into one row.
            string sql = string.Format(@"SELECT 
                    A.USER_ID,A.USER_PASSPORT,A.USER_MOBILEPHONE 
                FROM 
                    PLATFORM_FRAMEWORK.T_USER A,
                    PLATFORM_FRAMEWORK.T_USERROLE B,
                    PLATFORM_FRAMEWORK.T_ROLEMODULE C,
                    PLATFORM_FRAMEWORK.T_MODULE D 
                WHERE 
                    A.USER_ID = B.USER_ID AND B.ROLE_ID = C.ROLE_ID AND 
                    C.MODULE_ID = D.MODULE_ID AND D.MODULE_GUID = '{0}' AND 
                    A.USER_STATUS = 1 AND D.MODULE_STATUS = 1 
                GROUP BY 
                    A.USER_ID,A.USER_PASSPORT,A.USER_MOBILEPHONE", ModuleGuid);

            var UserDt = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).ExecuteDataTable(sql, null);
            if (UserDt.Rows.Count > 0)
            {
                // Mobile numbers of all matched users are joined with commas.
                string MobilePhoneList = CommonHelper.JoinStrFromDataTable(UserDt, "USER_MOBILEPHONE", ",", "");
                // When any matched passport contains "system", the configured ExPhoneNum numbers
                // are added as well. Each is appended only when the joined text does not already
                // contain it.
                if (UserDt.Select("USER_PASSPORT like '%system%'").Length > 0)
                {
                    foreach (var phone in AlsaRen.Common.Config.AppSettings.ExPhoneNum.Split(','))
                    {
                        if (!MobilePhoneList.Contains(phone))
                        {
                            MobilePhoneList += (MobilePhoneList == "" ? "" : ",") + phone;
                        }
                    }
                }

                // The push is addressed by phone number and carries four content lines: the two
                // texts chosen above, the staff name and the current time.
                WeChatPushModel pushModel = new WeChatPushModel()
                {
                    PushAppletApp = false,
                    PushModule = "ProinstApprove",
                    PushParameterObject = new PushParameter()
                    {
                        ProvinceCode = 340000
                    },
                    PushContentObject = new PushContent()
                    {
                        FisrtContent = firstContent,
                        SecondContent = secondContent,
                        ThirdContent = PurchaseStaff,
                        FourthContent = DateTime.Now.ToString(),
                        PushLineLength = 4

                    },
                    PushPhoneNum = MobilePhoneList
                };

                WeChatPush.WeChatPushMessageByPhone(transaction, pushModel);
            }
            else
            {
                // With no users found, nothing is pushed; the failure is logged to a name built
                // from the day and the method name.
                HZQR.Common.LogUtil.WriteLog(null, "万佳配送单审批提醒【" + PurchaseCode + "】推送失败：没有待审批人", DateTime.Now.ToString("yyyyMMdd") + "_PushPurchaseApprove");
            }
        }

        /// <summary>
        /// 只保留逗号分隔列表中的数字项
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string ToNumberList(string values)
        {
            // Items are trimmed and kept only when they are whole integers with an optional minus
            // sign, in their original order and with duplicates kept. " 5,abc, -2,5,1.5" gives
            // "5,-2,5".
            return string.Join(",", values.Split(',').Select(value => value.Trim()).Where(value => Regex.IsMatch(value, @"^-?\d+$")));
        }

        /// <summary>
        /// 转换为YYYY/MM/DD格式的日期字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToDateString(string value)
        {
            // Text that DateTime.TryParse reads under the current culture is rewritten as
            // yyyy/MM/dd with the invariant culture, matching the 'YYYY/MM/DD' mask in the list
            // query. Text it cannot read gives an empty string.
            DateTime date;
            return DateTime.TryParse(value, out date) ? date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) : "";
        }
    }
}
