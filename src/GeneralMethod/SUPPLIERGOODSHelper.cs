/*
 * Drives supplier-goods rows through a business-approval workflow. The rows live in
 * SELLER_STORAGE.T_SUPPLIERGOODS and are tied to one approval record by BUSINESSAPPROVAL_ID.
 * GetSUPPLIERGOODSList and BindDataRowToModel read and map the rows, and SynchroSUPPLIERGOODS
 * writes them back. GetUniformProinstDetail assembles the approval, its history and its goods for
 * display. ApproveUniformProinst and RejectUniformProinst move the approval between states and
 * record each step. The final approval step calls PutInStorage. It applies each row either to
 * seller commodities and role prices (WAREHOUSE_TYPE 1) or to raw-material tables (WAREHOUSE_TYPE
 * 2), then back-fills new rows. All database work runs on the caller's Transaction; push messages
 * run on their own transaction in background tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using GARNETO.Common;
using GARNETO.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.FrameWork.Platform.Interface;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Threading.Tasks;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using USER = SuperMap.RealEstate.FrameWork.Platform.Business.USER;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 供应商商品 操作类
    /// </summary>
    public class SUPPLIERGOODSHelper
    {
        #region 基本信息

        /// <summary>
        /// 根据条件获取供应商商品列表
        /// </summary>
        /// <param name="transaction">事物</param>
        /// <param name="TotalCount">输出总记录数</param>
        /// <param name="searchModel">搜索条件</param>
        /// <returns></returns>
        public static List<SUPPLIERGOODSModel> GetSUPPLIERGOODSList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLIERGOODSModel> searchModel)
        {
            // Loads every row matching the structured search, then filters, sorts and pages them
            // in memory. The database query sees only SearchParameter, so keyword filtering,
            // sorting and paging all work on the full DataTable.
            List<SUPPLIERGOODSModel> modelList = new List<SUPPLIERGOODSModel>();
            string whereSQL = "";
            string sortSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // OperationDataHelper turns the non-empty fields of SearchParameter into a
                // condition. The WHERE keyword is prefixed only when that condition is non-empty,
                // so an empty search selects the whole table.
                whereSQL = OperationDataHelper<SUPPLIERGOODSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
            }
            // SELECT * is required because BindDataRowToModel reads every mapped column by name; a
            // column missing from the result would throw when the row is bound.
            string selSQL = "SELECT * FROM SELLER_STORAGE.T_SUPPLIERGOODS" + whereSQL;
            SELLERPROINST serviceNameSellerStorage = new SELLERPROINST(transaction);
            DataTable dtSUPPLIERGOODS = serviceNameSellerStorage.ExecuteDataTable(selSQL, null);
            // Builds an OR filter across the comma-separated column names in keyWord.Key. For
            // example, Key "COMMODITY_NAME,COMMODITY_CODE" with Value "tea" gives "COMMODITY_NAME
            // like '%tea%' or COMMODITY_CODE like '%tea%'". Only the value passes through
            // EscapeSqlText, so each key must be a column name of the loaded table.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] arrKeys = searchModel.keyWord.Key.Split(',');
                foreach (var key in arrKeys)
                {
                    sortSQL += (sortSQL == "" ? "" : " or ") + key + " like '%" + EscapeSqlText(searchModel.keyWord.Value) + "%'";
                }
            }
            // The keyword condition is applied as a DataView RowFilter rather than in SQL, so it
            // runs on the rows already fetched.
            if (sortSQL != "")
            {
                dtSUPPLIERGOODS.DefaultView.RowFilter = sortSQL;
            }
            // Sorting is set on the same DefaultView as the filter. ToTable then materialises both
            // into a new table, and the paging below works on that table.
            dtSUPPLIERGOODS.DefaultView.Sort = searchModel.SortStr;
            dtSUPPLIERGOODS = dtSUPPLIERGOODS.DefaultView.ToTable();
            // TotalCount is taken after the keyword filter but before paging, so callers get the
            // full match count for pagers while the list holds at most one page.
            TotalCount = dtSUPPLIERGOODS.Rows.Count;
            // CommonHelper slices out page PageIndex of size PageSize. Callers that need every row
            // pass a very large PageSize with PageIndex 1.
            dtSUPPLIERGOODS = CommonHelper.GetDataTableWithPageSize(dtSUPPLIERGOODS, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drSUPPLIERGOODS in dtSUPPLIERGOODS.Rows)
            {
                SUPPLIERGOODSModel suppliergoodsModel = new SUPPLIERGOODSModel();
                SUPPLIERGOODSHelper.BindDataRowToModel(drSUPPLIERGOODS, suppliergoodsModel);
                modelList.Add(suppliergoodsModel);
            }
            return modelList;
        }

        /// <summary>
        /// DataRow转换SUPPLIERGOODSModel
        /// </summary>
        /// <param name="drSUPPLIERGOODS">drSUPPLIERGOODS</param>
        /// <param name="suppliergoodsModel">suppliergoodsModel</param>
        public static void BindDataRowToModel(DataRow drSUPPLIERGOODS, SUPPLIERGOODSModel suppliergoodsModel)
        {
            // A database NULL turns into "" through ToString. Each typed column is parsed only
            // when non-empty, so a NULL leaves the nullable model property unset instead of
            // forcing a parse of "".
            if (drSUPPLIERGOODS["SUPPLIERGOODS_ID"].ToString() != "")
            {
                suppliergoodsModel.SUPPLIERGOODS_ID = drSUPPLIERGOODS["SUPPLIERGOODS_ID"].TryParseToInt();
            }
            if (drSUPPLIERGOODS["BUSINESSAPPROVAL_ID"].ToString() != "")
            {
                suppliergoodsModel.BUSINESSAPPROVAL_ID = drSUPPLIERGOODS["BUSINESSAPPROVAL_ID"].TryParseToInt();
            }
            if (drSUPPLIERGOODS["WAREHOUSE_TYPE"].ToString() != "")
            {
                suppliergoodsModel.WAREHOUSE_TYPE = drSUPPLIERGOODS["WAREHOUSE_TYPE"].TryParseToShort();
            }
            if (drSUPPLIERGOODS["COMMODITY_ID"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_ID = drSUPPLIERGOODS["COMMODITY_ID"].TryParseToInt();
            }
            // String columns are copied without a null check, so a database NULL arrives as ""
            // rather than null. Later code tests these fields with IsNullOrWhiteSpace for that
            // reason.
            suppliergoodsModel.COMMODITY_CODE = drSUPPLIERGOODS["COMMODITY_CODE"].ToString();
            suppliergoodsModel.COMMODITY_NAME = drSUPPLIERGOODS["COMMODITY_NAME"].ToString();
            suppliergoodsModel.COMMODITY_BARCODE = drSUPPLIERGOODS["COMMODITY_BARCODE"].ToString();
            suppliergoodsModel.COMMODITY_UNIT = drSUPPLIERGOODS["COMMODITY_UNIT"].ToString();
            suppliergoodsModel.COMMODITY_RULE = drSUPPLIERGOODS["COMMODITY_RULE"].ToString();
            if (drSUPPLIERGOODS["COMMODITY_SELLPRICE"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_SELLPRICE = drSUPPLIERGOODS["COMMODITY_SELLPRICE"].TryParseToDouble();
            }
            if (drSUPPLIERGOODS["COMMODITY_PURCHASEPRICE"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_PURCHASEPRICE = drSUPPLIERGOODS["COMMODITY_PURCHASEPRICE"].TryParseToDouble();
            }
            if (drSUPPLIERGOODS["DUTY_PARAGRAPH"].ToString() != "")
            {
                suppliergoodsModel.DUTY_PARAGRAPH = drSUPPLIERGOODS["DUTY_PARAGRAPH"].TryParseToDouble();
            }
            if (drSUPPLIERGOODS["COMMODITYTYPE_ID"].ToString() != "")
            {
                suppliergoodsModel.COMMODITYTYPE_ID = drSUPPLIERGOODS["COMMODITYTYPE_ID"].TryParseToInt();
            }
            suppliergoodsModel.COMMODITYTYPE_NAME = drSUPPLIERGOODS["COMMODITYTYPE_NAME"].ToString();
            if (drSUPPLIERGOODS["TAXTYPE_ID"].ToString() != "")
            {
                suppliergoodsModel.TAXTYPE_ID = drSUPPLIERGOODS["TAXTYPE_ID"].TryParseToInt();
            }
            suppliergoodsModel.TAXTYPE_CODE = drSUPPLIERGOODS["TAXTYPE_CODE"].ToString();
            suppliergoodsModel.TAX_CODENAME = drSUPPLIERGOODS["TAX_CODENAME"].ToString();
            if (drSUPPLIERGOODS["SUPPLIER_ID"].ToString() != "")
            {
                suppliergoodsModel.SUPPLIER_ID = drSUPPLIERGOODS["SUPPLIER_ID"].TryParseToInt();
            }
            if (drSUPPLIERGOODS["WAREHOUSE_ID"].ToString() != "")
            {
                suppliergoodsModel.WAREHOUSE_ID = drSUPPLIERGOODS["WAREHOUSE_ID"].TryParseToInt();
            }
            if (drSUPPLIERGOODS["SERVERPART_ID"].ToString() != "")
            {
                suppliergoodsModel.SERVERPART_ID = drSUPPLIERGOODS["SERVERPART_ID"].TryParseToInt();
            }
            if (drSUPPLIERGOODS["COMMODITY_STATE"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_STATE = drSUPPLIERGOODS["COMMODITY_STATE"].TryParseToShort();
            }
            if (drSUPPLIERGOODS["OPERATE_DATE"].ToString() != "")
            {
                suppliergoodsModel.OPERATE_DATE = drSUPPLIERGOODS["OPERATE_DATE"].TryParseToDateTime();
            }
            // The _ORI columns carry a second set of name, unit, rule, price, tax and type values.
            // They follow the same rules as their counterparts: typed ones only when non-empty,
            // strings copied directly.
            suppliergoodsModel.SUPPLIERGOODS_DESC = drSUPPLIERGOODS["SUPPLIERGOODS_DESC"].ToString();
            suppliergoodsModel.COMMODITY_NAME_ORI = drSUPPLIERGOODS["COMMODITY_NAME_ORI"].ToString();
            suppliergoodsModel.COMMODITY_UNIT_ORI = drSUPPLIERGOODS["COMMODITY_UNIT_ORI"].ToString();
            suppliergoodsModel.COMMODITY_RULE_ORI = drSUPPLIERGOODS["COMMODITY_RULE_ORI"].ToString();
            if (drSUPPLIERGOODS["COMMODITY_SELLPRICE_ORI"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_SELLPRICE_ORI = drSUPPLIERGOODS["COMMODITY_SELLPRICE_ORI"].TryParseToDouble();
            }
            if (drSUPPLIERGOODS["COMMODITY_PURCHASEPRICE_ORI"].ToString() != "")
            {
                suppliergoodsModel.COMMODITY_PURCHASEPRICE_ORI = drSUPPLIERGOODS["COMMODITY_PURCHASEPRICE_ORI"].TryParseToDouble();
            }
            if (drSUPPLIERGOODS["DUTY_PARAGRAPH_ORI"].ToString() != "")
            {
                suppliergoodsModel.DUTY_PARAGRAPH_ORI = drSUPPLIERGOODS["DUTY_PARAGRAPH_ORI"].TryParseToDouble();
            }
            suppliergoodsModel.COMMODITYTYPE_NAME_ORI = drSUPPLIERGOODS["COMMODITYTYPE_NAME_ORI"].ToString();
            suppliergoodsModel.TAX_CODENAME_ORI = drSUPPLIERGOODS["TAX_CODENAME_ORI"].ToString();
        }

        /// <summary>
        /// 根据id获取供应商商品操作实体
        /// </summary>
        /// <param name="transaction">事物</param>
        /// <param name="SUPPLIERGOODSId">供应商商品id</param>
        /// <returns></returns>
        public static SUPPLIERGOODSModel GetSUPPLIERGOODSDetail(Transaction transaction, int SUPPLIERGOODSId)
        {
            // Always returns a model, never null. When no row has the id, the model stays empty,
            // so callers test SUPPLIERGOODS_ID.HasValue to tell a hit from a miss.
            SUPPLIERGOODSModel suppliergoodsModel = new SUPPLIERGOODSModel();
            string strWhere = "WHERE SUPPLIERGOODS_ID = " + SUPPLIERGOODSId;


            SELLERPROINST serviceNameSellerStorage = new SELLERPROINST(transaction);
            DataTable dtSUPPLIERGOODS = serviceNameSellerStorage.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SUPPLIERGOODS "
                 + strWhere, null);
            // Only the first row is bound; SUPPLIERGOODS_ID is used as the key, so at most one row
            // is expected.
            if (dtSUPPLIERGOODS.Rows.Count > 0)
            { //存在则将DataRow转换为suppliergoodsModel
                BindDataRowToModel(dtSUPPLIERGOODS.Rows[0], suppliergoodsModel);
            }
            return suppliergoodsModel;
        }

        /// <summary>
        /// 同步供应商商品信息
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="suppliergoodsModel">供应商商品实体</param>
        /// <returns></returns>
        public static bool SynchroSUPPLIERGOODS(Transaction transaction, SUPPLIERGOODSModel suppliergoodsModel)
        {
            // Chooses update or insert from the primary key. With an id, the row must already
            // exist and is updated; an unknown id returns false and writes nothing. Without an id,
            // a new key is drawn from the sequence and the row is inserted. On either write path
            // the result is true, because flag is never changed.
            bool flag = true;
            string exceSQL, fieldName;
            List<string> lstIgnoreField = new List<string>();
            Dictionary<string, string> dicForeignField = new Dictionary<string, string>();
            //根据主键判断修改还是新增
            string tableName = "SELLER_STORAGE.T_SUPPLIERGOODS", primaryKeyName = "SUPPLIERGOODS_ID", SEQName = "SEQ_SUPPLIERGOODS";
            SELLERPROINST serviceName = new SELLERPROINST(transaction);
            if (suppliergoodsModel.SUPPLIERGOODS_ID.HasValue)
            {
                //判断主键记录是否存在
                string whereClause = " WHERE SUPPLIERGOODS_ID = " + suppliergoodsModel.SUPPLIERGOODS_ID;
                // Mode 1 of GetTableExcuteSQL is used for an existing row and receives the same
                // WHERE clause that was used for the existence check.
                if (serviceName.ExecuteDataTable("SELECT * FROM " + tableName + whereClause, null).Rows.Count > 0)
                {//存在则修改
                    exceSQL = OperationDataHelper<SUPPLIERGOODSModel>.GetTableExcuteSQL(suppliergoodsModel, 1, tableName, primaryKeyName, SEQName, dicForeignField, lstIgnoreField, whereClause);
                }
                else
                {
                    // An id that is set but not found in the table is refused rather than
                    // inserted, so callers cannot create rows with ids of their own choosing.
                    return false;
                }
            }
            else
            {//不存在主键值则新增
                // Reads the next value of SEQ_SUPPLIERGOODS from DUAL before building the insert,
                // so the key is known in C# ahead of the write.
                DataTable dtPKID = serviceName.ExecuteDataTable("SELECT " + SEQName + ".NEXTVAL FROM DUAL", null);
                // The new key is written into the caller's model. After the call, the same object
                // carries its database id, and a second call with it would take the update path.
                suppliergoodsModel.SUPPLIERGOODS_ID = dtPKID.Rows[0][0].TryParseToInt();
                exceSQL = OperationDataHelper<SUPPLIERGOODSModel>.GetTableExcuteSQL(suppliergoodsModel, 0, tableName, primaryKeyName, SEQName, dicForeignField, lstIgnoreField, "");
            }
            // The statement runs on the caller's transaction; this method neither commits nor
            // releases it.
            serviceName.ExecuteNonQuery(exceSQL, null);
            return flag;
        }

        /// <summary>
        /// 删除供应商商品
        /// </summary>
        /// <param name="transaction">事物</param>
        /// <param name="SUPPLIERGOODSId">供应商商品id</param>
        /// <returns></returns>
        public static bool DeleteSUPPLIERGOODS(Transaction transaction, int? SUPPLIERGOODSId)
        {
            bool flag = false;
            return flag;
        }

        #endregion 基本信息

        #region 详细

        /// <summary>
        /// 获取统配商品详情
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="businessApprovalID">万佳转仓审批ID</param>
        /// <returns></returns>
        public static UniformProinstModel GetUniformProinstDetail(Transaction transaction, int businessApprovalID)
        {
            // Returns null when the approval is missing or has no id; otherwise it returns a model
            // holding the approval, its approval history and its goods. The goods are split by
            // WAREHOUSE_TYPE into WarehouseDetail (1) and ServerpartDetail (2).
            var businessApprovalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (businessApprovalModel == null || !businessApprovalModel.BUSINESSAPPROVAL_ID.HasValue)
            {
                return null;
            }
            UniformProinstModel uniformProinstModel = new UniformProinstModel()
            {
                businessApprovalModel = businessApprovalModel
            };
            //审批历史
            int TotalCount = 0;
            // History rows are matched by TABLE_ID and the fixed TABLE_NAME of the approval table,
            // ordered by APPLYAPPROVE_DATE, and capped at 99 rows by the page size.
            var appRoveSearchModel = new SearchModel<APPLYAPPROVEModel>()
            {
                SearchParameter = new APPLYAPPROVEModel()
                {
                    TABLE_ID = businessApprovalID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL"
                },
                PageIndex = 1,
                PageSize = 99,
                SortStr = "APPLYAPPROVE_DATE"
            };
            // TotalCount is only an out slot here and is reused by the goods query below; its
            // value is not read.
            uniformProinstModel.APPLYAPPROVEList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, ref TotalCount, appRoveSearchModel);
            //新增商品明细
            var suppliergoodsSearchModel = new SearchModel<SUPPLIERGOODSModel>()
            {
                SearchParameter = new SUPPLIERGOODSModel()
                {
                    BUSINESSAPPROVAL_ID = businessApprovalID
                },
                PageIndex = 1,
                PageSize = 9999,
                SortStr = "WAREHOUSE_TYPE,SUPPLIERGOODS_ID"
            };
            // PageSize 9999 with PageIndex 1 loads up to 9999 goods rows in one page. They are
            // sorted by WAREHOUSE_TYPE then SUPPLIERGOODS_ID, which decides which row Find picks
            // below.
            List<SUPPLIERGOODSModel> SUPPLIERGOODSDetail = GetSUPPLIERGOODSList(transaction, ref TotalCount, suppliergoodsSearchModel);
            //仓储部
            if (SUPPLIERGOODSDetail.Exists(o => o.WAREHOUSE_TYPE == 1))
            {
                uniformProinstModel.WarehouseDetail = new UniformProinstDetailModel()
                {
                    DetailList = new List<SUPPLIERGOODSModel>()
                };
                // The id list is taken from every row of the approval, not just the type 1 rows,
                // and duplicates are removed before the IN condition is built.
                var arrWarehouseID = SUPPLIERGOODSDetail.Select(o => o.WAREHOUSE_ID.ToString()).Distinct().ToList();
                // WM_CONCAT aggregates all matching warehouse names into a single value in one
                // result row, so WAREHOUSE_NAME ends up as one combined string.
                var selSql = "SELECT WM_CONCAT(WAREHOUSE_NAME) FROM SELLER_STORAGE.T_WAREHOUSE WHERE " +
                    GARNETO.Common.Common.Common.GetInString("WAREHOUSE_ID", arrWarehouseID);
                DataTable dtWAREHOUSE = new WAREHOUSE(transaction).ExecuteDataTable(selSql, null);
                if (dtWAREHOUSE.Rows.Count > 0)
                {
                    uniformProinstModel.WarehouseDetail.WAREHOUSE_NAME = dtWAREHOUSE.Rows[0][0].ToString();
                }
                // Groups the type 1 rows by COMMODITY_ID and COMMODITY_CODE, so DetailList gets
                // one entry per distinct pair.
                var commodityList = SUPPLIERGOODSDetail.Where(o => o.WAREHOUSE_TYPE == 1).GroupBy(m => new { m.COMMODITY_ID, m.COMMODITY_CODE }).ToList();
                foreach (var CommodityObject in commodityList)
                {
                    // Find returns the first match in the sorted list, which is the row with the
                    // lowest SUPPLIERGOODS_ID for that pair. A blank group code matches any row
                    // whose code is null, empty or whitespace. A non-blank code must match
                    // exactly.
                    uniformProinstModel.WarehouseDetail.DetailList.Add(SUPPLIERGOODSDetail.Find(o => o.WAREHOUSE_TYPE == 1 && o.COMMODITY_ID == CommodityObject.Key.COMMODITY_ID
                     && (!string.IsNullOrWhiteSpace(CommodityObject.Key.COMMODITY_CODE) ? o.COMMODITY_CODE == CommodityObject.Key.COMMODITY_CODE : string.IsNullOrWhiteSpace(o.COMMODITY_CODE))));
                }
            }
            //配送部
            if (SUPPLIERGOODSDetail.Exists(o => o.WAREHOUSE_TYPE == 2))
            {
                uniformProinstModel.ServerpartDetail = new UniformProinstDetailModel()
                {
                    DetailList = new List<SUPPLIERGOODSModel>()
                };
                // As with warehouses, the SERVERPART_ID list comes from all rows of the approval
                // and is made distinct.
                var arrServerPartID = SUPPLIERGOODSDetail.Select(o => o.SERVERPART_ID.ToString()).Distinct().ToList();
                var selSql = "SELECT WM_CONCAT(SERVERPART_NAME) FROM HIGHWAY_STORAGE.T_SERVERPART WHERE " +
                    GARNETO.Common.Common.Common.GetInString("SERVERPART_ID", arrServerPartID);
                var dtWAREHOUSE = new SERVERPART(transaction).ExecuteDataTable(selSql, null);
                if (dtWAREHOUSE.Rows.Count > 0)
                {
                    uniformProinstModel.ServerpartDetail.WAREHOUSE_NAME = dtWAREHOUSE.Rows[0][0].ToString();
                }
                var commodityList = SUPPLIERGOODSDetail.Where(o => o.WAREHOUSE_TYPE == 2).GroupBy(m => new { m.COMMODITY_ID, m.COMMODITY_CODE }).ToList();
                foreach (var CommodityObject in commodityList)
                {
                    uniformProinstModel.ServerpartDetail.DetailList.Add(SUPPLIERGOODSDetail.Find(o => o.WAREHOUSE_TYPE == 2 && o.COMMODITY_ID == CommodityObject.Key.COMMODITY_ID
                     && (!string.IsNullOrWhiteSpace(CommodityObject.Key.COMMODITY_CODE) ? o.COMMODITY_CODE == CommodityObject.Key.COMMODITY_CODE : string.IsNullOrWhiteSpace(o.COMMODITY_CODE))));
                }
            }
            // Either detail block may be null when the approval has no rows of that type.
            return uniformProinstModel;
        }

        /// <summary>
        /// 审批统配商品调价
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="curProinstState"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool ApproveUniformProinst(Transaction transaction, int businessApprovalID, int curProinstState,
            int? approveedStaffId, string approveedStaffName, string approveedInfo, ref string errorMsg)
        {
            //获取当前流程信息
            var businessApprovalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            // Advances an approval from the state the caller last saw. Work is chosen by
            // curProinstState. Each branch picks who gets a push message, writes the new state,
            // and adds a history record where the branch requires one. A state with no branch
            // passes the checks and returns true without writing anything.
            if (businessApprovalModel != null && businessApprovalModel.BUSINESSAPPROVAL_ID.HasValue)
            {
                // A stored state above curProinstState means another approver has already moved
                // the flow on. The call then returns false with a message instead of applying a
                // step twice.
                if (businessApprovalModel.BUSINESSAPPROVAL_STATE > curProinstState)
                {
                    errorMsg = "流程环节已发生变化，请重新打开流程！";
                    return false;
                }
                // The push model is filled with the process name, submitter name and start date
                // first. Each branch below only decides the recipient phone numbers; an empty
                // PushPhoneNum at the end means no push is sent.
                WeChatPushModel weChatPushModel = new WeChatPushModel()
                {
                    PushContentObject = new PushContent()
                    {
                        FisrtContent = businessApprovalModel.BUSINESSPROCESS_NAME,
                        SecondContent = "统配商品审批",
                        ThirdContent = businessApprovalModel.STAFF_NAME,
                        FourthContent = GARNETO.Common.Common.Common.TranslateDateTime(businessApprovalModel.BUSINESS_STARTDATE.ToString()),
                        PushLineLength = 4
                    },
                    PushParameterObject = new PushParameter()
                    {
                        ProvinceCode = 340000
                    },
                    PushModule = "ProinstApprove",
                    PushPhoneNum = "",
                    JumpUrl = "/pages/businessApproval/newDetail?id=" + businessApprovalModel.BUSINESSAPPROVAL_ID,
                    AppletAppId = "YOUR_APPLET_APPID"//小程序AppId
                };
                DataTable dtApprover;
                switch (curProinstState)
                {
                    case (int)BusinessProinst.初级部门审批:
                        // GetApprovedStaff returns the members allowed for this step. Recipients
                        // start from AppSettings.ExPhoneNum, and each distinct
                        // MEMBERSHIP_MOBILEPHONE is appended with a comma.
                        dtApprover = GetApprovedStaff(transaction, curProinstState);
                        weChatPushModel.PushPhoneNum = AppSettings.ExPhoneNum;
                        foreach (DataRow drApprover in dtApprover.DefaultView.ToTable(true, "MEMBERSHIP_MOBILEPHONE").Rows)
                        {
                            weChatPushModel.PushPhoneNum += (weChatPushModel.PushPhoneNum == "" ? "" : ",") + drApprover[0]?.ToString();
                        }
                        // ToTable(true, ...) yields the distinct names. Non-null names are joined
                        // with commas onto APPOVED_NAME, so with existing "A" and new names
                        // "B","C" the result is "A,B,C".
                        foreach (DataRow drApprover in dtApprover.DefaultView.ToTable(true, "MEMBERSHIP_NAME").Select("MEMBERSHIP_NAME is not null"))
                        {
                            businessApprovalModel.APPOVED_NAME = businessApprovalModel.APPOVED_NAME + (string.IsNullOrWhiteSpace(businessApprovalModel.APPOVED_NAME) ? "" : ",") + drApprover[0]?.ToString();
                        }
                        //若通过则更改审批状态为担当部门审批
                        businessApprovalModel.BUSINESSAPPROVAL_STATE = (int)BusinessProinst.初级部门通过;
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessApprovalModel);
                        break;
                    // Three states share one path: look up users for the step, advance the state
                    // by 10, save, then record the step. A flow at state s therefore moves to s +
                    // 10.
                    case (int)BusinessProinst.进销存通过:
                    case (int)BusinessProinst.业务部门审批:
                    case (int)BusinessProinst.财务部门审批:
                        dtApprover = GetApprovedStaff(transaction, curProinstState);
                        weChatPushModel.PushPhoneNum = AlsaRen.Common.Config.AppSettings.ExPhoneNum;
                        // Unlike the first branch, null phone numbers are filtered out before
                        // appending, and phones and names come from the USER_ columns returned for
                        // these states.
                        foreach (DataRow drApprover in dtApprover.DefaultView.ToTable(true, "USER_MOBILEPHONE").Select("USER_MOBILEPHONE is not null"))
                        {
                            weChatPushModel.PushPhoneNum += (weChatPushModel.PushPhoneNum == "" ? "" : ",") + drApprover[0]?.ToString();
                        }
                        foreach (DataRow drApprover in dtApprover.DefaultView.ToTable(true, "USER_NAME").Select("USER_NAME is not null"))
                        {
                            businessApprovalModel.APPOVED_NAME = businessApprovalModel.APPOVED_NAME + (string.IsNullOrWhiteSpace(businessApprovalModel.APPOVED_NAME) ? "" : ",") + drApprover[0]?.ToString();
                        }
                        businessApprovalModel.BUSINESSAPPROVAL_STATE = curProinstState + 10;
                        businessApprovalModel.APPOVED_NAME = approveedStaffName;
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessApprovalModel);
                        //记录该次审批
                        var appRoveModel = new APPLYAPPROVEModel()
                        {
                            TABLE_ID = businessApprovalModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                            APPLYAPPROVE_TYPE = curProinstState,
                            APPLYAPPROVE_NAME = curProinstState == (int)BusinessProinst.业务部门审批 ? "万佳业务部门领导审批" : curProinstState == (int)BusinessProinst.进销存通过 ? "万佳业务部门审批" : "万佳财务部门审批",
                            APPLYAPPROVE_INFO = approveedInfo,
                            APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                            STAFF_ID = approveedStaffId,
                            STAFF_NAME = approveedStaffName
                        };
                        // The history record's name depends on the step: 业务部门审批 and 进销存通过 each
                        // have their own label, and every other state in this group gets the
                        // finance label.
                        APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, appRoveModel);
                        break;
                    // Final step: the flow is closed as 完结. The goods are then either applied at
                    // once through PutInStorage or scheduled through a business log for the
                    // effective date.
                    case (int)BusinessProinst.公司领导审批:
                        //获取申请订单所属员工手机
                        weChatPushModel.PushPhoneNum = businessApprovalModel.STAFF_NAME.Split('【')[1].Split('】')[0];
                        bool isAdvanceExecute = false;
                        // Deferral happens only for approvals with this exact ACCEPT_CODE whose
                        // EFFECTIVE_DATE is later than now. Every other final approval is applied
                        // immediately.
                        if (businessApprovalModel.ACCEPT_CODE == "10-100200"
                            && businessApprovalModel.EFFECTIVE_DATE.TryParseToDateTime() > DateTime.Now)
                        {//调价单则预先处理
                            isAdvanceExecute = true;
                            // For a deferred approval, BUSINESSPROCESS_ID is set to 0 before the
                            // model is saved, so the stored record carries 0 in that field.
                            businessApprovalModel.BUSINESSPROCESS_ID = 0;
                        }
                        //更新流程结束时间及状态
                        businessApprovalModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                        // End date and completed state are saved before the goods are applied, all
                        // on the same caller transaction.
                        businessApprovalModel.BUSINESSAPPROVAL_STATE = (int)BusinessProinst.完结;
                        businessApprovalModel.APPOVED_NAME = approveedStaffName;
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessApprovalModel);
                        //记录该次审批
                        var lastappRoveModel = new APPLYAPPROVEModel()
                        {
                            TABLE_ID = businessApprovalModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                            APPLYAPPROVE_TYPE = curProinstState,
                            APPLYAPPROVE_NAME = "公司领导审批",
                            APPLYAPPROVE_INFO = approveedInfo,
                            APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                            STAFF_ID = approveedStaffId,
                            STAFF_NAME = approveedStaffName
                        };
                        APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, lastappRoveModel);
                        //写入铺货
                        if (isAdvanceExecute)
                        {
                            string businessLogContent = "万佳商品调价审批【" + businessApprovalModel.BUSINESSAPPROVAL_DESC + "】于" + businessApprovalModel.EFFECTIVE_DATE + "生效";
                            // Records a business log entry for the approval id. Its execution time
                            // is EFFECTIVE_DATE formatted as yyyyMMddHHmmss and parsed to a long,
                            // a 14-digit number. EFFECTIVE_DATE must parse with DateTime.Parse, or
                            // this throws.
                            BusinessLogHelper.RecordBusinessLog(transaction,
                                                                (int)Business.万佳商品调价审批,
                                                                businessApprovalModel.BUSINESSAPPROVAL_ID.Value,
                                                                "T_BUSINESSAPPROVAL",
                                                                "PLATFORM_FRAMEWORK",
                                                                businessLogContent,
                                                                0,
                                                                0,
                                                                long.Parse(DateTime.Parse(businessApprovalModel.EFFECTIVE_DATE).ToString("yyyyMMddHHmmss")));
                        }
                        else
                        {
                            // Applies the goods now. SERVERPART_ID and SERVERPART_NAME are passed
                            // as the supplierId and supplierName parameters, and the part of
                            // STAFF_NAME before 【 becomes the operator name written into history
                            // text.
                            PutInStorage(transaction, businessApprovalModel.BUSINESSAPPROVAL_ID.Value, businessApprovalModel.SERVERPART_ID.Value,
                            businessApprovalModel.SERVERPART_NAME, businessApprovalModel.STAFF_NAME.Split('【')[0]);
                        }
                        break;
                }
                // Only branches that set a recipient trigger a push; a state with no branch leaves
                // PushPhoneNum as "".
                if (weChatPushModel.PushPhoneNum != "")
                {//发送微信推送
                    // The push runs in a task that is not awaited, on its own Transaction released
                    // inside the using block. The method returns before the push finishes, and a
                    // push failure cannot change its result or roll back the approval writes.
                    Task.Factory.StartNew(() =>
                    {
                        using (Transaction transactionTask = new Transaction())
                        {
                            WeChatPush.WeChatPushMessageByPhone(transactionTask, weChatPushModel);
                            transactionTask.Release();
                        }
                    });
                }

            }
            else
            {
                // A missing approval, or one without an id, returns false with a message; nothing
                // is written.
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 驳回统配商品调价
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID">订单ID</param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool RejectUniformProinst(Transaction transaction, int businessApprovalID,
            int? approveedStaffId, string approveedStaffName, string approveedInfo, ref string errorMsg)
        {
            //先更改订单状态为驳回
            BUSINESSAPPROVAL BUSINESSAPPROVALService = new BUSINESSAPPROVAL(transaction);
            // Works on the BUSINESSAPPROVAL entity directly rather than through the helper model:
            // setting the key then calling Select() loads the record, and Update() writes it back.
            BUSINESSAPPROVALService.BUSINESSAPPROVAL_ID = businessApprovalID;
            if (BUSINESSAPPROVALService.Select())//检查该实体是否存在
            {
                // Rejecting an already rejected flow is refused, so a repeated click does not add
                // a second history record or a second push.
                if (BUSINESSAPPROVALService.BUSINESSAPPROVAL_STATE == (int)BusinessProinst.退回)
                {
                    errorMsg = "流程已驳回，请勿重复操作！";
                    return false;
                }
                // Built like the approval push, with the submitter as the only recipient.
                WeChatPushModel weChatPushModel = new WeChatPushModel()
                {
                    PushContentObject = new PushContent()
                    {
                        FisrtContent = BUSINESSAPPROVALService.BUSINESSPROCESS_NAME,
                        SecondContent = "统配商品审批",
                        ThirdContent = BUSINESSAPPROVALService.STAFF_NAME,
                        FourthContent = GARNETO.Common.Common.Common.TranslateDateTime(BUSINESSAPPROVALService.BUSINESS_STARTDATE.ToString())
                    },
                    PushParameterObject = new PushParameter()
                    {
                        ProvinceCode = 340000
                    },
                    PushModule = "ProinstApprove",
                    PushPhoneNum = "",
                    JumpUrl = "/pages/businessApproval/newDetail?id=" + BUSINESSAPPROVALService.KeyID,
                    AppletAppId = "YOUR_APPLET_APPID"//小程序AppId
                };
                //获取申请订单所属员工手机
                weChatPushModel.PushPhoneNum = BUSINESSAPPROVALService.STAFF_NAME.Split('【')[1].Split('】')[0];
                // The recipient is taken from the 【...】 part of STAFF_NAME, as in the final
                // approval step. The FifthContent line gains the rejection marker; += on a null
                // string yields just the marker.
                weChatPushModel.PushContentObject.FifthContent += "【驳回】";
                //更新流程结束时间及状态
                BUSINESSAPPROVALService.BUSINESS_ENDDATE = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmss"));
                // Rejection sets BUSINESS_ENDDATE as a yyyyMMddHHmmss number, closing the flow at
                // the moment of rejection.
                BUSINESSAPPROVALService.BUSINESSAPPROVAL_STATE = (int)BusinessProinst.退回;
                BUSINESSAPPROVALService.REJECTSTAFF_NAME = approveedStaffName;
                BUSINESSAPPROVALService.REJECT_INFO = approveedInfo;
                // APPOVED_NAME is cleared so the rejected record shows no pending approver.
                BUSINESSAPPROVALService.APPOVED_NAME = "";
                // The flow update is saved before the history record is written, both on the
                // caller's transaction.
                BUSINESSAPPROVALService.Update();
                //记录这个变动
                var appRoveModel = new APPLYAPPROVEModel()
                {
                    TABLE_ID = BUSINESSAPPROVALService.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = (int)BusinessProinst.退回,
                    APPLYAPPROVE_NAME = "万佳驳回",
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName
                };
                // The history entry uses the 退回 state as its type, so it appears alongside the
                // normal approval steps in GetUniformProinstDetail.
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, appRoveModel);
                // The push is sent in the background on its own transaction, exactly as in
                // ApproveUniformProinst.
                if (weChatPushModel.PushPhoneNum != "")
                {//发送微信推送
                    Task.Factory.StartNew(() =>
                    {
                        using (Transaction transactionTask = new Transaction())
                        {
                            WeChatPush.WeChatPushMessageByPhone(transactionTask, weChatPushModel);
                            transactionTask.Release();
                        }
                    });
                }
                // Returns true once the state change and history record have been written; the
                // push may still be pending.
                return true;
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }
        }

        /// <summary>
        /// 获取当前/下一个审批人(市级物价审批不用，需要重新定义当前/下一个定义)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="curProinstState">当前审批流程</param>
        /// <returns></returns>
        public static DataTable GetApprovedStaff(Transaction transaction, int curProinstState)
        {
            // Returns the people tied to one approval step. Each handled state runs one query
            // filtered by a fixed module GUID. 公司领导审批 and any other state return an empty
            // DataTable with no columns.
            DataTable dtApprover = new DataTable();
            switch (curProinstState)
            {
                case (int)BusinessProinst.初级部门审批:
                    // Selects active members that hold the module with the given GUID through
                    // T_MODULEAUTHORITY. ApproveUniformProinst reads MEMBERSHIP_NAME and
                    // MEMBERSHIP_MOBILEPHONE by name, so those column names must stay.
                    string selMemberSQL = string.Format(@"SELECT MEMBERSHIP_ID,MEMBERSHIP_NAME,MEMBERSHIP_MOBILEPHONE 
                        FROM MOBILESERVICE_PLATFORM.T_MEMBERSHIP A 
                        WHERE A.MEMBERSHIP_STATE = 1000 AND A.MEMBERSHIP_TYPE <> 9999 AND EXISTS (SELECT 1 
                            FROM MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B,MOBILESERVICE_PLATFORM.T_MODULE C 
                            WHERE A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND B.MODULE_ID = C.MODULE_ID AND 
                                C.MODULE_GUID = '{0}')", "d90bd5e7-2f57-491a-ac97-e89e5396b294");
                    dtApprover = new MEMBERSHIP(transaction).ExecuteDataTable(selMemberSQL, null);
                    break;
                case (int)BusinessProinst.进销存通过:
                    // The platform-user queries share one shape and differ only in the GUID. They
                    // return USER_NAME and USER_MOBILEPHONE, which ApproveUniformProinst reads by
                    // name.
                    string selSQL = string.Format(@"SELECT USER_ID,USER_NAME,USER_MOBILEPHONE 
                        FROM PLATFORM_FRAMEWORK.T_USER A 
                        WHERE A.USER_STATUS = 1 AND EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.V_USERMODULE B 
                            WHERE A.USER_ID = B.USER_ID AND B.MODULE_GUID = '{0}')", "19771e50-a2ca-43ec-86ae-1540961504a4");
                    dtApprover = new USER(transaction).ExecuteDataTable(selSQL, null);
                    break;
                case (int)BusinessProinst.业务部门审批:
                    string selSQL3 = string.Format(@"SELECT USER_ID,USER_NAME,USER_MOBILEPHONE 
                        FROM PLATFORM_FRAMEWORK.T_USER A 
                        WHERE A.USER_STATUS = 1 AND EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.V_USERMODULE B 
                            WHERE A.USER_ID = B.USER_ID AND B.MODULE_GUID = '{0}')", "f079084f-4823-4860-913a-abc40ba3a698");
                    dtApprover = new USER(transaction).ExecuteDataTable(selSQL3, null);
                    break;
                case (int)BusinessProinst.财务部门审批:
                    string selSQL1 = string.Format(@"SELECT USER_ID,USER_NAME,USER_MOBILEPHONE 
                        FROM PLATFORM_FRAMEWORK.T_USER A 
                        WHERE A.USER_STATUS = 1 AND EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.V_USERMODULE B 
                            WHERE A.USER_ID = B.USER_ID AND B.MODULE_GUID = '{0}')", "e471b1eb-f090-4447-b9e5-c03fc7047ae6");
                    dtApprover = new USER(transaction).ExecuteDataTable(selSQL1, null);
                    break;
                // No query for this state: its caller takes the recipient from STAFF_NAME instead.
                case (int)BusinessProinst.公司领导审批:
                    break;
            }
            // Callers use this table with DefaultView.ToTable on named columns, so they must only
            // pass states that run a query; otherwise the column lookup fails.
            return dtApprover;
        }

        /// <summary>
        /// 万佳调价单通过后生效
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID">订单ID</param>
        /// <param name="supplierId"></param>
        /// <param name="supplierName"></param>
        /// <param name="PassportInfoName"></param>
        /// <returns></returns>
        public static bool PutInStorage(Transaction transaction, int businessApprovalID,
            int supplierId, string supplierName, string PassportInfoName)
        {
            // Applies all goods rows of an approval. For each WAREHOUSE_TYPE, rows with a
            // COMMODITY_CODE update existing records, and rows without one create new records and
            // are written back with the new ids and codes. Both paths use the caller's
            // transaction, and the method returns true unless a step throws.
            var suppliergoodsSearchModel = new SearchModel<SUPPLIERGOODSModel>()
            {
                SearchParameter = new SUPPLIERGOODSModel()
                {
                    BUSINESSAPPROVAL_ID = businessApprovalID
                },
                PageIndex = 1,
                PageSize = 999999,
                SortStr = "WAREHOUSE_TYPE,SUPPLIERGOODS_ID"
            };
            int totalCount = 0;
            // PageSize 999999 with PageIndex 1 is used to load every row of the approval in one
            // page.
            List<SUPPLIERGOODSModel> SUPPLIERGOODSDetail = SUPPLIERGOODSHelper.GetSUPPLIERGOODSList(transaction, ref totalCount, suppliergoodsSearchModel);
            // Type 1 rows go to seller commodities and role prices.
            if (SUPPLIERGOODSDetail.Exists(o => o.WAREHOUSE_TYPE == 1))
            {//存在新增仓储部门调价明细
                var sUPPLIERGOODS = SUPPLIERGOODSDetail.FindAll(o => o.WAREHOUSE_TYPE == 1);
                var arrWarehouseID = sUPPLIERGOODS.Select(o => o.WAREHOUSE_ID.ToString()).Distinct().ToList();
                var selSql = "WHERE " + GARNETO.Common.Common.Common.GetInString("WAREHOUSE_ID", arrWarehouseID);
                // Warehouse rows for the ids in use are loaded once. The new role-price branches
                // read WAREHOUSE_NAME from this table, so each row's WAREHOUSE_ID must exist in
                // T_WAREHOUSE or the [0] index throws.
                var dtWAREHOUSE = new WAREHOUSE(transaction).FillDataTable(selSql, null);
                //卖方商品立即生效
                #region 卖方商品立即生效
                //获取卖方表信息
                if (sUPPLIERGOODS.Exists(o => !string.IsNullOrWhiteSpace(o.COMMODITY_CODE)))
                {
                    // Rows with a non-blank COMMODITY_CODE refer to existing seller commodities
                    // whose SELLERCOMMODITY_ID equals COMMODITY_ID.
                    var dCSUPPLIERGOODS = sUPPLIERGOODS.FindAll(o => !string.IsNullOrWhiteSpace(o.COMMODITY_CODE));
                    var arrCommodityID = dCSUPPLIERGOODS.Select(o => o.COMMODITY_ID.ToString()).Distinct().ToList();
                    //选中的供应商表中统配商品集合
                    selSql = "SELECT * FROM SELLER_STORAGE.T_ROLEPRICE WHERE SUPPLIER_ID = " + supplierId + " AND " + GARNETO.Common.Common.Common.GetInString("SELLERCOMMODITY_ID", arrCommodityID);
                    // Loads all current role prices for this supplier and these commodities in one
                    // query; each goods row is matched against it in memory by warehouse and
                    // commodity.
                    var dtROLEPRICE = new WAREHOUSE(transaction).ExecuteDataTable(selSql, null);
                    //被调价的统配商品分组
                    var commodityList = dCSUPPLIERGOODS.GroupBy(m => new { m.COMMODITY_ID }).ToList();
                    // Rows are grouped by commodity so the shared seller commodity record is
                    // compared and saved once, before the per-warehouse prices are handled.
                    foreach (var CommodityObject in commodityList)
                    {
                        //卖方商品信息
                        bool isChange = false;
                        // Loads the seller commodity by COMMODITY_ID; this requires COMMODITY_ID
                        // to have a value, since .Value is read on it.
                        SELLERCOMMODITYModel oldSellerCommodity = SELLERCOMMODITYHelper.GetSELLERCOMMODITYDetail(transaction, CommodityObject.Key.COMMODITY_ID.Value);
                        //供应商商品新信息
                        var supplierGOODSModel = dCSUPPLIERGOODS.Find(o => o.COMMODITY_ID == CommodityObject.Key.COMMODITY_ID);
                        // Each field is compared as text and copied only when different. isChange
                        // records whether any differed, so an unchanged commodity is not saved
                        // again.
                        if (oldSellerCommodity.SELLERCOMMODITYTYPE_ID.TryParseToString() != supplierGOODSModel.COMMODITYTYPE_ID.TryParseToString())
                        {
                            oldSellerCommodity.SELLERCOMMODITYTYPE_ID = supplierGOODSModel.COMMODITYTYPE_ID;
                            isChange = true;
                        }
                        if (supplierGOODSModel.COMMODITY_NAME.TryParseToString() != oldSellerCommodity.COMMODITY_NAME.TryParseToString())
                        {
                            oldSellerCommodity.COMMODITY_NAME = supplierGOODSModel.COMMODITY_NAME;
                            oldSellerCommodity.COMMODITY_ALLNAME = supplierGOODSModel.COMMODITY_NAME;
                            isChange = true;
                        }
                        if (oldSellerCommodity.COMMODITY_UNIT.TryParseToString() != supplierGOODSModel.COMMODITY_UNIT.TryParseToString())
                        {
                            oldSellerCommodity.COMMODITY_UNIT = supplierGOODSModel.COMMODITY_UNIT;
                            isChange = true;
                        }
                        if (oldSellerCommodity.COMMODITY_RULE.TryParseToString() != supplierGOODSModel.COMMODITY_RULE.TryParseToString())
                        {
                            oldSellerCommodity.COMMODITY_RULE = supplierGOODSModel.COMMODITY_RULE;
                            isChange = true;
                        }
                        // A null TAXTYPE_ID on the goods row leaves SELLERBUSINESSTYPE as it is; a
                        // non-null one replaces it when it differs.
                        if (supplierGOODSModel.TAXTYPE_ID != null)
                        {
                            if (oldSellerCommodity.SELLERBUSINESSTYPE == null || oldSellerCommodity.SELLERBUSINESSTYPE != supplierGOODSModel.TAXTYPE_ID)
                            {
                                oldSellerCommodity.SELLERBUSINESSTYPE = supplierGOODSModel.TAXTYPE_ID;
                                isChange = true;
                            }
                        }
                        if (isChange)
                        {
                            SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(transaction, oldSellerCommodity);
                        }
                        //出售价格需要根据卖方的出售税点转换
                        foreach (var sp in dCSUPPLIERGOODS.FindAll(o => o.COMMODITY_ID == supplierGOODSModel.COMMODITY_ID))
                        {
                            // A match on WAREHOUSE_ID and SELLERCOMMODITY_ID means the warehouse
                            // already has a price for this commodity, which is updated in place;
                            // otherwise a new role price is created.
                            if (dtROLEPRICE.Select("WAREHOUSE_ID = " + sp.WAREHOUSE_ID + " and SELLERCOMMODITY_ID = " + sp.COMMODITY_ID).Length > 0)
                            {
                                //卖方角色价格表信息
                                var roleprice = ROLEPRICEHelper.GetROLEPRICEDetail(transaction,
                                    dtROLEPRICE.Select("WAREHOUSE_ID = " + sp.WAREHOUSE_ID + " and SELLERCOMMODITY_ID = " + sp.COMMODITY_ID)[0]["ROLEPRICE_ID"].TryParseToInt());
                                // isChange is reset here so the price save below depends only on
                                // price fields, not on the commodity comparison above.
                                isChange = false;
                                // Both tax rates are set before any price is recomputed. The net
                                // prices below divide by these rates, so this order makes them use
                                // the new rate.
                                if (roleprice.SELLDUTY_PARAGRAPH.TryParseToDecimal() != sp.DUTY_PARAGRAPH.TryParseToDecimal())
                                {//调价后税点不等于卖方税点，则卖方价格=卖方原价
                                    roleprice.SELLDUTY_PARAGRAPH = sp.DUTY_PARAGRAPH;
                                    isChange = true;
                                }
                                if (roleprice.DUTY_PARAGRAPH.TryParseToDecimal() != sp.DUTY_PARAGRAPH.TryParseToDecimal())
                                {
                                    roleprice.DUTY_PARAGRAPH = sp.DUTY_PARAGRAPH;
                                    isChange = true;
                                }
                                // The row's COMMODITY_PURCHASEPRICE becomes the tax-inclusive sell
                                // price, and the net price is derived from it. For example, 11.3
                                // at SELLDUTY_PARAGRAPH 13 gives 11.3 / 1.13 = 10, rounded to 6
                                // places.
                                if (roleprice.SELLTAXPRICE.TryParseToDecimal() != sp.COMMODITY_PURCHASEPRICE.TryParseToDecimal())
                                { //单价是否相等，相等就不做转换计算
                                    roleprice.COMMODITY_BOXSELLPRICE = roleprice.SELLTAXPRICE = sp.COMMODITY_PURCHASEPRICE.Value.Round(6);
                                    roleprice.SELLPRICE = (roleprice.SELLTAXPRICE / (1 + roleprice.SELLDUTY_PARAGRAPH / 100)).Value.Round(6);
                                    isChange = true;
                                }
                                else if (roleprice.SELLPRICE.TryParseToDecimal() != (decimal)(roleprice.SELLTAXPRICE / (1 + roleprice.SELLDUTY_PARAGRAPH / 100)).Value.Round(6))
                                { //税和原价的倒算原价是否相等，不相等取税点下的单价
                                    // The tax-inclusive price is unchanged, but the stored net
                                    // price no longer matches it at the current rate, for instance
                                    // after the rate changed above. The net price is recomputed
                                    // from the inclusive price.
                                    roleprice.SELLPRICE = (roleprice.SELLTAXPRICE / (1 + roleprice.SELLDUTY_PARAGRAPH / 100)).Value.Round(6);
                                    isChange = true;
                                }

                                // Same pattern for the cost side: COMMODITY_SELLPRICE becomes the
                                // tax-inclusive cost, and the net cost uses DUTY_PARAGRAPH,
                                // recomputed when either the price or its derived value differs.
                                if (roleprice.COSTTAXPRICE.TryParseToDecimal() != sp.COMMODITY_SELLPRICE.TryParseToDecimal())
                                {
                                    roleprice.COMMODITY_BOXCOSTPRICE = roleprice.COSTTAXPRICE = sp.COMMODITY_SELLPRICE.Value.Round(6);
                                    roleprice.COSTPRICE = (roleprice.COSTTAXPRICE / (1 + roleprice.DUTY_PARAGRAPH / 100)).TryParseToDouble().Round(6);
                                    isChange = true;
                                }
                                else if (roleprice.COSTPRICE.TryParseToDecimal() != (decimal)(roleprice.COSTTAXPRICE / (1 + roleprice.DUTY_PARAGRAPH / 100)).TryParseToDouble().Round(6))
                                { //税和原价的倒算原价是否相等，不相等取税点下的单价
                                    roleprice.COSTPRICE = (roleprice.COSTTAXPRICE / (1 + roleprice.DUTY_PARAGRAPH / 100)).TryParseToDouble().Round(6);
                                    isChange = true;
                                }
                                // The role price is saved only when a field changed, so rerunning
                                // an already applied approval writes nothing here.
                                if (isChange)
                                {//数据有变动
                                    ROLEPRICEHelper.SynchroROLEPRICE(transaction, roleprice);
                                }
                            }
                            else
                            {//不存在则进行角色单价新增
                                // A new role price for this warehouse is built directly from the
                                // goods row. The tax-inclusive prices are rounded to 6 places and
                                // the net prices are divided by (1 + DUTY_PARAGRAPH / 100), the
                                // same formula as the update path.
                                ROLEPRICEModel roleprice = new ROLEPRICEModel()
                                {
                                    SELLER_ID = oldSellerCommodity.SELLER_ID,
                                    SUPPLIER_ID = sp.SUPPLIER_ID,
                                    SELLERCOMMODITY_ID = oldSellerCommodity.SELLERCOMMODITY_ID,
                                    COMMODITY_CODE = oldSellerCommodity.COMMODITY_CODE,
                                    ROLEPRICE_NAME = "2000",
                                    COMMODITY_BOXSELLPRICE = sp.COMMODITY_PURCHASEPRICE.Value.Round(6),
                                    SELLTAXPRICE = sp.COMMODITY_PURCHASEPRICE.Value.Round(6),
                                    SELLPRICE = (sp.COMMODITY_PURCHASEPRICE / (1 + sp.DUTY_PARAGRAPH / 100)).Value.Round(6),
                                    SELLDUTY_PARAGRAPH = sp.DUTY_PARAGRAPH,
                                    COMMODITY_BOXCOSTPRICE = sp.COMMODITY_SELLPRICE.Value.Round(6),
                                    COSTTAXPRICE = sp.COMMODITY_SELLPRICE.Value.Round(6),
                                    COSTPRICE = (sp.COMMODITY_SELLPRICE / (1 + sp.DUTY_PARAGRAPH / 100)).TryParseToDouble().Round(6),
                                    DUTY_PARAGRAPH = sp.DUTY_PARAGRAPH,
                                    BOXENTRY_COUNT = 1,
                                    UPPER_STATE = 1,
                                    WAREHOUSE_ID = sp.WAREHOUSE_ID,
                                    WAREHOUSE_NAME = dtWAREHOUSE.Select("WAREHOUSE_ID = " + sp.WAREHOUSE_ID)[0]["WAREHOUSE_NAME"].ToString()
                                };
                                // The model has no ROLEPRICE_ID, so the save is expected to insert
                                // it.
                                ROLEPRICEHelper.SynchroROLEPRICE(transaction, roleprice);
                            }
                        }
                    }
                }
                //用于新增商品
                if (sUPPLIERGOODS.Exists(o => string.IsNullOrWhiteSpace(o.COMMODITY_CODE)))
                {
                    // Rows with a blank COMMODITY_CODE have no seller commodity yet; each group
                    // creates one, then its prices, and is written back with the new identity.
                    var dCSUPPLIERGOODS = sUPPLIERGOODS.FindAll(o => string.IsNullOrWhiteSpace(o.COMMODITY_CODE));
                    //被调价的统配商品分组
                    var commodityList = dCSUPPLIERGOODS.GroupBy(m => m.COMMODITY_ID).ToList();
                    // Grouping is by COMMODITY_ID, so all blank-code rows sharing one COMMODITY_ID
                    // value, null included, share a single new seller commodity.
                    foreach (var CommodityObject in commodityList)
                    {
                        //供应商商品新信息
                        var supplierGOODSModel = dCSUPPLIERGOODS.Find(o => o.COMMODITY_ID == CommodityObject.Key);
                        // The name, unit, rule, type and tax type come from the first row of the
                        // group. The remaining flags and SELLER_ID are fixed values.
                        SELLERCOMMODITYModel seCommodityModel = new SELLERCOMMODITYModel()
                        {
                            SELLERCOMMODITYTYPE_ID = supplierGOODSModel.COMMODITYTYPE_ID,
                            COMMODITY_NAME = supplierGOODSModel.COMMODITY_NAME,
                            COMMODITY_ALLNAME = supplierGOODSModel.COMMODITY_NAME,
                            COMMODITY_UNIT = supplierGOODSModel.COMMODITY_UNIT,
                            COMMODITY_RULE = supplierGOODSModel.COMMODITY_RULE,
                            SELLERBUSINESSTYPE = supplierGOODSModel.TAXTYPE_ID,
                            ISBULK = 1,
                            METERINGMETHOD = 0,
                            DELIVER_TYPE = 1,
                            PURCHASE_STATE = 1,
                            COMMODITY_STATE = 1,
                            ADDTIME = DateTime.Now,
                            SELLER_ID = 9
                        };
                        // The commodity code is generated before the save, and the barcode is
                        // derived from that code because a freshly built model has none.
                        seCommodityModel.COMMODITY_CODE = SELLERCOMMODITYHelper.GetCommodityCode(transaction);
                        if (string.IsNullOrWhiteSpace(seCommodityModel.COMMODITY_BARCODE))
                        {
                            seCommodityModel.COMMODITY_BARCODE =
                                SELLERCOMMODITYHelper.CreateBarCode(seCommodityModel.COMMODITY_CODE);
                        }
                        // The role prices and the write-back below read SELLERCOMMODITY_ID from
                        // seCommodityModel after this call, so the save must run first.
                        SELLERCOMMODITYHelper.SynchroSELLERCOMMODITY(transaction, seCommodityModel);

                        // FindAll returns a new list, so changing sp.COMMODITY_ID inside the loop
                        // does not change which rows are visited.
                        foreach (var sp in dCSUPPLIERGOODS.FindAll(o => o.COMMODITY_ID == supplierGOODSModel.COMMODITY_ID))
                        {
                            //不存在则进行角色单价新增
                            ROLEPRICEModel roleprice = new ROLEPRICEModel()
                            {
                                SELLER_ID = seCommodityModel.SELLER_ID,
                                SUPPLIER_ID = sp.SUPPLIER_ID,
                                SELLERCOMMODITY_ID = seCommodityModel.SELLERCOMMODITY_ID,
                                COMMODITY_CODE = seCommodityModel.COMMODITY_CODE,
                                ROLEPRICE_NAME = "2000",
                                COMMODITY_BOXSELLPRICE = sp.COMMODITY_PURCHASEPRICE.Value.Round(6),
                                SELLTAXPRICE = sp.COMMODITY_PURCHASEPRICE.Value.Round(6),
                                SELLPRICE = (sp.COMMODITY_PURCHASEPRICE / (1 + sp.DUTY_PARAGRAPH / 100)).Value.Round(6),
                                SELLDUTY_PARAGRAPH = sp.DUTY_PARAGRAPH,
                                COMMODITY_BOXCOSTPRICE = sp.COMMODITY_SELLPRICE.Value.Round(6),
                                COSTTAXPRICE = sp.COMMODITY_SELLPRICE.Value.Round(6),
                                COSTPRICE = (sp.COMMODITY_SELLPRICE / (1 + sp.DUTY_PARAGRAPH / 100)).TryParseToDouble().Round(6),
                                DUTY_PARAGRAPH = sp.DUTY_PARAGRAPH,
                                BOXENTRY_COUNT = 1,
                                UPPER_STATE = 1,
                                WAREHOUSE_ID = sp.WAREHOUSE_ID,
                                WAREHOUSE_NAME = dtWAREHOUSE.Select("WAREHOUSE_ID = " + sp.WAREHOUSE_ID)[0]["WAREHOUSE_NAME"].ToString()
                            };
                            // Every warehouse row of a new commodity gets its own role price;
                            // there is no existing price to compare against.
                            ROLEPRICEHelper.SynchroROLEPRICE(transaction, roleprice);
                            //回填供应商商品
                            sp.COMMODITY_ID = seCommodityModel.SELLERCOMMODITY_ID;
                            // The new commodity id, code and barcode are written back to the goods
                            // row. A later run then sees a code and takes the existing-commodity
                            // path instead of creating another commodity.
                            sp.COMMODITY_CODE = seCommodityModel.COMMODITY_CODE;
                            sp.COMMODITY_BARCODE = seCommodityModel.COMMODITY_BARCODE;
                            // sp already has a SUPPLIERGOODS_ID from the list query, so this is an
                            // update of the existing row.
                            SynchroSUPPLIERGOODS(transaction, sp);
                        }
                    }
                }
                #endregion
            }

            // Type 2 rows go to raw materials: the shared RAWMATERIALBASE record, the
            // per-serverpart RAWMATERIAL record and the supplier link in T_RTSUPPLIERRAW.
            if (SUPPLIERGOODSDetail.Exists(o => o.WAREHOUSE_TYPE == 2))
            {//存在配送部万佳调价单，则生效的时候同时新增配送部商品展示表
                var sUPPLIERGOODS = SUPPLIERGOODSDetail.FindAll(o => o.WAREHOUSE_TYPE == 2);
                //卖方商品立即生效
                #region 卖方商品立即生效
                //获取卖方表信息
                if (sUPPLIERGOODS.Exists(o => !string.IsNullOrWhiteSpace(o.COMMODITY_CODE)))
                {
                    // Rows with a code refer to existing raw-material bases whose
                    // RAWMATERIALBASE_ID equals COMMODITY_ID.
                    var dCSUPPLIERGOODS = sUPPLIERGOODS.FindAll(o => !string.IsNullOrWhiteSpace(o.COMMODITY_CODE));
                    var arrCommodityID = dCSUPPLIERGOODS.Select(o => o.COMMODITY_ID.ToString()).Distinct().ToList();
                    //选中的供应商表中统配商品集合
                    string selSql = "SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL WHERE " +
                    GARNETO.Common.Common.Common.GetInString("RAWMATERIALBASE_ID", arrCommodityID);
                    // Loads every serverpart raw material for these bases once; each goods row is
                    // later matched in memory by SERVERPART_ID and RAWMATERIALBASE_ID.
                    var dtRAWMATERIAL = new RAWMATERIAL(transaction).ExecuteDataTable(selSql, null);
                    //供应商后台供应商商品中统配的数据
                    var dtRT_SUPPLIERRAW = new RTSUPPLIERRAW(transaction).FillDataTable("WHERE SUPPLIER_ID = " + supplierId + " AND DELIVER_TYPE = 2000", null);
                    //被调价的统配商品分组
                    var commodityList = dCSUPPLIERGOODS.GroupBy(m => new { m.COMMODITY_ID }).ToList();
                    // Supplier links already held by this supplier are loaded once, filtered on a
                    // fixed DELIVER_TYPE; the per-row upsert below matches against them.
                    foreach (var CommodityObject in commodityList)
                    {
                        //卖方商品信息
                        bool isChange = false;
                        // Setting the key then calling Select() loads the existing base record
                        // into the entity.
                        RAWMATERIALBASE rAWMATERIALBASE = new RAWMATERIALBASE(transaction);
                        rAWMATERIALBASE.RAWMATERIALBASE_ID = CommodityObject.Key.COMMODITY_ID;
                        rAWMATERIALBASE.Select();
                        //供应商商品新信息
                        var supplierGOODSModel = dCSUPPLIERGOODS.Find(o => o.COMMODITY_ID == CommodityObject.Key.COMMODITY_ID);
                        //修改日志，用于做修改记录
                        string modifyLimit = "";
                        // Each differing field adds a phrase to modifyLimit, joined with a
                        // full-width comma. A name change from A to B adds 原材料名称【A】变更为【B】, and
                        // that text goes into the base history entry.
                        if (rAWMATERIALBASE.RAWMATERIAL_NAME.TryParseToString() != supplierGOODSModel.COMMODITY_NAME.TryParseToString())
                        {
                            modifyLimit += (modifyLimit == "" ? "" : "，")
                                + "原材料名称【" + rAWMATERIALBASE.RAWMATERIAL_NAME + "】变更为【" + supplierGOODSModel.COMMODITY_NAME + "】";
                            rAWMATERIALBASE.RAWMATERIAL_NAME = supplierGOODSModel.COMMODITY_NAME;
                            isChange = true;
                        }
                        // Fields map across tables: COMMODITY_UNIT goes to RAWMATERIAL_RULE,
                        // COMMODITY_RULE to RAWMATERIAL_DESC, and COMMODITY_SELLPRICE to
                        // RAWMATERIAL_PURCHASEPRICE.
                        if (rAWMATERIALBASE.RAWMATERIAL_RULE.TryParseToString() != supplierGOODSModel.COMMODITY_UNIT.TryParseToString())
                        {
                            modifyLimit += (modifyLimit == "" ? "" : "，")
                                + "采购单位【" + rAWMATERIALBASE.RAWMATERIAL_RULE + "】变更为【" + supplierGOODSModel.COMMODITY_UNIT + "】";
                            rAWMATERIALBASE.RAWMATERIAL_RULE = supplierGOODSModel.COMMODITY_UNIT;
                            isChange = true;
                        }
                        if (rAWMATERIALBASE.RAWMATERIAL_DESC.TryParseToString() != supplierGOODSModel.COMMODITY_RULE.TryParseToString())
                        {
                            modifyLimit += (modifyLimit == "" ? "" : "，")
                                + "规格说明【" + rAWMATERIALBASE.RAWMATERIAL_DESC + "】变更为【" + supplierGOODSModel.COMMODITY_RULE + "】";
                            rAWMATERIALBASE.RAWMATERIAL_DESC = supplierGOODSModel.COMMODITY_RULE;
                            isChange = true;
                        }
                        if (rAWMATERIALBASE.RAWMATERIAL_PURCHASEPRICE.TryParseToDecimal() != supplierGOODSModel.COMMODITY_SELLPRICE.TryParseToDecimal())
                        {
                            modifyLimit += (modifyLimit == "" ? "" : "，")
                                + "基准价格【" + rAWMATERIALBASE.RAWMATERIAL_PURCHASEPRICE + "】变更为【" + supplierGOODSModel.COMMODITY_SELLPRICE + "】";
                            rAWMATERIALBASE.RAWMATERIAL_PURCHASEPRICE = supplierGOODSModel.COMMODITY_SELLPRICE;
                            isChange = true;
                        }
                        if (rAWMATERIALBASE.DUTY_PARAGRAPH.TryParseToDecimal() != supplierGOODSModel.DUTY_PARAGRAPH.TryParseToDecimal())
                        {
                            modifyLimit += (modifyLimit == "" ? "" : "，")
                                + "税率【" + rAWMATERIALBASE.DUTY_PARAGRAPH + "】变更为【" + supplierGOODSModel.DUTY_PARAGRAPH + "】";
                            rAWMATERIALBASE.DUTY_PARAGRAPH = supplierGOODSModel.DUTY_PARAGRAPH;
                            isChange = true;
                        }
                        // The base is updated and copied to history only when a field changed. The
                        // history text names the operator, the time and the collected changes.
                        if (isChange)
                        {
                            rAWMATERIALBASE.OPERATE_DATE = DateTime.Now;
                            rAWMATERIALBASE.Update();
                            RAWMATERIALBASE.CopyToHis(transaction, rAWMATERIALBASE.KeyID, PassportInfoName + "于" + DateTime.Now.ToString() + "变更原材料信息：" + modifyLimit);
                        }
                        foreach (var sp in dCSUPPLIERGOODS.FindAll(o => o.COMMODITY_ID == supplierGOODSModel.COMMODITY_ID))
                        {
                            // An existing serverpart raw material is updated in place; otherwise a
                            // new one is inserted together with its history row and supplier link.
                            if (dtRAWMATERIAL.Select("SERVERPART_ID = " + sp.SERVERPART_ID + " and RAWMATERIALBASE_ID = " + sp.COMMODITY_ID).Length > 0)
                            {
                                //卖方商品信息
                                string updSql;
                                // The matched DataRow is edited in memory only to detect
                                // differences; the actual write is the UPDATE statement built
                                // below.
                                var rOW_RAWMATERIAL = dtRAWMATERIAL.Select("SERVERPART_ID = " + sp.SERVERPART_ID + " and RAWMATERIALBASE_ID = " + sp.COMMODITY_ID)[0];
                                modifyLimit = "";
                                if (rOW_RAWMATERIAL["RAWMATERIAL_NAME"].ToString() != sp.COMMODITY_NAME.TryParseToString())
                                {
                                    rOW_RAWMATERIAL["RAWMATERIAL_NAME"] = sp.COMMODITY_NAME;
                                    isChange = true;
                                }
                                if (rOW_RAWMATERIAL["RAWMATERIAL_RULE"].ToString() != sp.COMMODITY_UNIT.TryParseToString())
                                {
                                    rOW_RAWMATERIAL["RAWMATERIAL_RULE"] = sp.COMMODITY_UNIT;
                                    isChange = true;
                                }
                                if (rOW_RAWMATERIAL["RAWMATERIAL_DESC"].ToString() != sp.COMMODITY_RULE.TryParseToString())
                                {
                                    rOW_RAWMATERIAL["RAWMATERIAL_DESC"] = sp.COMMODITY_RULE;
                                    isChange = true;
                                }
                                // TryParseToInt(0) turns a null SUPPLIER_ID into 0 for the
                                // comparison, so a row with no supplier counts as changed.
                                if (rOW_RAWMATERIAL["SUPPLIER_ID"].TryParseToInt(0) != supplierId)
                                {
                                    rOW_RAWMATERIAL["SUPPLIER_ID"] = supplierId;
                                    isChange = true;
                                }
                                if (rOW_RAWMATERIAL["MARKET_PRICE"].TryParseToDecimal() != sp.COMMODITY_SELLPRICE.TryParseToDecimal())
                                {
                                    rOW_RAWMATERIAL["MARKET_PRICE"] = sp.COMMODITY_SELLPRICE;
                                    isChange = true;
                                }
                                if (rOW_RAWMATERIAL["DUTY_PARAGRAPH"].TryParseToDecimal() != sp.DUTY_PARAGRAPH.TryParseToDecimal())
                                {
                                    rOW_RAWMATERIAL["DUTY_PARAGRAPH"] = sp.DUTY_PARAGRAPH;
                                    isChange = true;
                                }
                                if (isChange)
                                {
                                    // Name and rule in the UPDATE come from the base record, while
                                    // price, tax and description come from the goods row.
                                    // RAWMATERIAL_UNIT uses the base unit when UNIT_COUNT is 1 and
                                    // the base rule otherwise.
                                    string RAWMATERIAL_ID = rOW_RAWMATERIAL["RAWMATERIAL_ID"].ToString();
                                    //进销存单位不一定跟采购单位一致，需要转换，配送部一律以采购单位进行计算
                                    updSql = string.Format(@"UPDATE SENDREC_STORAGE.T_RAWMATERIAL 
                                        SET RAWMATERIAL_NAME = '{0}',RAWMATERIAL_RULE = '{1}',RAWMATERIAL_UNIT = '{2}',
                                            SUPPLIER_ID = {3},MARKET_PRICE = {4},DUTY_PARAGRAPH = {5},RAWMATERIAL_DESC = '{6}',
                                            OPERATE_DATE = TO_DATE('{7}','YYYY/MM/DD HH24:MI:SS') 
                                        WHERE RAWMATERIAL_ID = {8}",
                                       EscapeSqlText(rAWMATERIALBASE.RAWMATERIAL_NAME),
                                       EscapeSqlText(rAWMATERIALBASE.RAWMATERIAL_RULE),
                                       EscapeSqlText(rAWMATERIALBASE.UNIT_COUNT == 1 ? rAWMATERIALBASE.RAWMATERIAL_UNIT : rAWMATERIALBASE.RAWMATERIAL_RULE),
                                       supplierId,
                                       sp.COMMODITY_SELLPRICE,
                                       sp.DUTY_PARAGRAPH,
                                       EscapeSqlText(sp.COMMODITY_RULE),
                                       DateTime.Now,
                                       RAWMATERIAL_ID
                                        );
                                    // The UPDATE and the history copy run on the base entity's
                                    // connection, which shares the caller's transaction.
                                    rAWMATERIALBASE.ExecuteNonQuery(updSql, null);
                                    //写入原材料日志
                                    RAWMATERIAL.CopyToHis(transaction, RAWMATERIAL_ID, sp.SUPPLIERGOODS_DESC);
                                    // The supplier link is found by RAWMATERIAL_ID and supplier.
                                    // An existing link is updated from the refreshed T_RAWMATERIAL
                                    // row; otherwise a new one is inserted.
                                    if (dtRT_SUPPLIERRAW.Select("RAWMATERIAL_ID = " + rOW_RAWMATERIAL["RAWMATERIAL_ID"]?.ToString() + " and SUPPLIER_ID = " + supplierId).Length > 0)
                                    {
                                        updSql = string.Format(@"UPDATE SENDREC_STORAGE.T_RTSUPPLIERRAW 
                                            SET (SERVERPART_ID,RAWMATERIAL_ID,RAWMATERIAL_NAME,RAWMATERIAL_BARCODE,
                                                RAWMATERIAL_PURCHASEPRICE,RAWMATERIAL_TYPEID,DUTY_PARAGRAPH,
                                                SUPPLIER_ID,SUPPLIER_NAME,DELIVER_TYPE,OPERATE_DATE,RECORD_DATE) = (
                                                SELECT 
                                                    B.SERVERPART_ID,B.RAWMATERIAL_ID,B.RAWMATERIAL_NAME,B.RAWMATERIAL_BARCODE,
                                                    B.MARKET_PRICE,B.RAWMATERIAL_TYPEID,{4},{1},'{2}',2000,{3},{3} 
                                                FROM 
                                                    SENDREC_STORAGE.T_RAWMATERIAL B 
                                                WHERE 
                                                    RAWMATERIAL_ID = {0}) 
                                            WHERE RTSUPPLIERRAW_ID = {5}",
                                            RAWMATERIAL_ID,
                                            supplierId,
                                            EscapeSqlText(supplierName),
                                            DateTime.Now.ToString("yyyyMMddHHmmss"),
                                            sp.DUTY_PARAGRAPH,
                                            dtRT_SUPPLIERRAW.Select("RAWMATERIAL_ID = " + rOW_RAWMATERIAL["RAWMATERIAL_ID"]?.ToString() + " and SUPPLIER_ID = " + supplierId)[0]["RTSUPPLIERRAW_ID"]
                                            );
                                    }
                                    else
                                    {//不存在，则需要新增
                                        // The insert copies serverpart, name, barcode, price and
                                        // type from the raw-material row. It takes its id from
                                        // SEQ_RTSUPPLIERRAW, and OPERATE_DATE and RECORD_DATE both
                                        // get the same yyyyMMddHHmmss number.
                                        updSql = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RTSUPPLIERRAW (
                                                RTSUPPLIERRAW_ID,SERVERPART_ID,RAWMATERIAL_ID,RAWMATERIAL_NAME,
                                                RAWMATERIAL_BARCODE,RAWMATERIAL_PURCHASEPRICE,RAWMATERIAL_TYPEID,
                                                DUTY_PARAGRAPH,SUPPLIER_ID,SUPPLIER_NAME,DELIVER_TYPE,OPERATE_DATE,RECORD_DATE) 
                                            SELECT 
                                                SENDREC_STORAGE.SEQ_RTSUPPLIERRAW.NEXTVAL,B.SERVERPART_ID,
                                                B.RAWMATERIAL_ID,B.RAWMATERIAL_NAME,B.RAWMATERIAL_BARCODE,
                                                B.MARKET_PRICE,B.RAWMATERIAL_TYPEID,{4},
                                                {1},'{2}',2000,{3},{3} 
                                            FROM 
                                                SENDREC_STORAGE.T_RAWMATERIAL B 
                                            WHERE 
                                                RAWMATERIAL_ID = {0}",
                                            RAWMATERIAL_ID,
                                            supplierId,
                                            EscapeSqlText(supplierName),
                                            DateTime.Now.ToString("yyyyMMddHHmmss"),
                                            sp.DUTY_PARAGRAPH
                                            );
                                    }
                                    // Runs whichever statement was chosen: update of the existing
                                    // link or insert of a new one.
                                    rAWMATERIALBASE.ExecuteNonQuery(updSql, null);
                                }
                            }
                            else
                            {//卖方商品进行新增
                                //新增原材料
                                RAWMATERIAL rAWMATERIAL = new RAWMATERIAL(transaction);
                                // The new serverpart record takes identity, type, code, barcode,
                                // rule, unit and unit count from the base. Name, description,
                                // price, tax, serverpart and supplier come from the goods row.
                                rAWMATERIAL.RAWMATERIALBASE_ID = rAWMATERIALBASE.RAWMATERIALBASE_ID;
                                rAWMATERIAL.RAWMATERIAL_TYPEID = rAWMATERIALBASE.RAWMATERIAL_TYPEID;
                                rAWMATERIAL.RAWMATERIAL_NAME = sp.COMMODITY_NAME;
                                rAWMATERIAL.RAWMATERIAL_CODE = rAWMATERIALBASE.RAWMATERIAL_CODE;
                                rAWMATERIAL.RAWMATERIAL_BARCODE = rAWMATERIALBASE.RAWMATERIAL_BARCODE;
                                rAWMATERIAL.RAWMATERIAL_RULE = rAWMATERIALBASE.RAWMATERIAL_RULE;
                                rAWMATERIAL.RAWMATERIAL_UNIT = rAWMATERIALBASE.RAWMATERIAL_UNIT;
                                rAWMATERIAL.UNIT_COUNT = rAWMATERIALBASE.UNIT_COUNT;
                                rAWMATERIAL.RAWMATERIAL_DESC = sp.COMMODITY_RULE;
                                rAWMATERIAL.MARKET_PRICE = sp.COMMODITY_SELLPRICE;
                                rAWMATERIAL.DUTY_PARAGRAPH = sp.DUTY_PARAGRAPH;
                                rAWMATERIAL.SERVERPART_ID = sp.SERVERPART_ID;
                                rAWMATERIAL.SUPPLIER_ID = sp.SUPPLIER_ID;
                                rAWMATERIAL.OPERATE_DATE = DateTime.Now;
                                rAWMATERIAL.RAWMATERIAL_STATE = (short?)RAWMATERIALState.已审核;
                                rAWMATERIAL.DELIVER_TYPE = (short?)DeliverType.统配单位;
                                // After Insert, RAWMATERIAL_ID on the entity is used by both
                                // statements below, so the insert must come first.
                                rAWMATERIAL.Insert();
                                //写入原材料日志
                                string updSql = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL_HIS (
                                        RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,
                                        RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                                        RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                                        DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                                        MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                                        DUTY_PARAGRAPH,OPERATE_DATE,RAWMATERIAL_DESC) 
                                    SELECT 
                                        RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,
                                        RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                                        RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                                        DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                                        MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                                        DUTY_PARAGRAPH,OPERATE_DATE,'{1}' || RAWMATERIAL_DESC 
                                    FROM 
                                        SENDREC_STORAGE.T_RAWMATERIAL A 
                                    WHERE 
                                        A.RAWMATERIAL_ID = {0}",
                                        rAWMATERIAL.RAWMATERIAL_ID,
                                        EscapeSqlText(sp.SUPPLIERGOODS_DESC)
                                        );
                                // The history row is a copy of the new T_RAWMATERIAL row with
                                // SUPPLIERGOODS_DESC prepended to RAWMATERIAL_DESC via the ||
                                // operator.
                                rAWMATERIALBASE.ExecuteNonQuery(updSql, null);
                                //新增供应商原材料
                                updSql = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RTSUPPLIERRAW (
                                        RTSUPPLIERRAW_ID,SERVERPART_ID,RAWMATERIAL_ID,RAWMATERIAL_NAME,
                                        RAWMATERIAL_BARCODE,RAWMATERIAL_PURCHASEPRICE,RAWMATERIAL_TYPEID,
                                        DUTY_PARAGRAPH,SUPPLIER_ID,SUPPLIER_NAME,DELIVER_TYPE,OPERATE_DATE,RECORD_DATE) 
                                    SELECT 
                                        SENDREC_STORAGE.SEQ_RTSUPPLIERRAW.NEXTVAL,B.SERVERPART_ID,
                                        B.RAWMATERIAL_ID,B.RAWMATERIAL_NAME,B.RAWMATERIAL_BARCODE,
                                        B.MARKET_PRICE,B.RAWMATERIAL_TYPEID,{4},
                                        {1},'{2}',2000,{3},{3} 
                                    FROM 
                                        SENDREC_STORAGE.T_RAWMATERIAL B 
                                    WHERE 
                                        RAWMATERIAL_ID = {0}",
                                        rAWMATERIAL.RAWMATERIAL_ID,
                                        supplierId,
                                        EscapeSqlText(supplierName),
                                        DateTime.Now.ToString("yyyyMMddHHmmss"),
                                        sp.DUTY_PARAGRAPH
                                        );
                                // Links the new raw material to the supplier with the same insert
                                // shape used for an existing material without a link.
                                rAWMATERIALBASE.ExecuteNonQuery(updSql, null);
                            }
                        }
                    }
                }
                //用于新增商品
                if (sUPPLIERGOODS.Exists(o => string.IsNullOrWhiteSpace(o.COMMODITY_CODE)))
                {
                    // Blank-code type 2 rows have no raw-material base yet; each COMMODITY_ID
                    // group creates one base, then a serverpart record and a supplier link per
                    // row.
                    var dCSUPPLIERGOODS = sUPPLIERGOODS.FindAll(o => string.IsNullOrWhiteSpace(o.COMMODITY_CODE));
                    //被调价的统配商品分组
                    var commodityList = dCSUPPLIERGOODS.GroupBy(m => m.COMMODITY_ID).ToList();
                    foreach (var CommodityObject in commodityList)
                    {
                        //供应商商品新信息
                        var supplierGOODSModel = dCSUPPLIERGOODS.Find(o => o.COMMODITY_ID == CommodityObject.Key);
                        //原材料基础库不存在，则需要做新增和流转
                        RAWMATERIALBASE rAWMATERIALBASE = new RAWMATERIALBASE(transaction);
                        // The base takes type, name, unit, description, price and tax from the
                        // first row of the group. Rule and unit are both set from COMMODITY_UNIT
                        // with UNIT_COUNT 1, and the remaining state and province fields are fixed
                        // values.
                        rAWMATERIALBASE.RAWMATERIAL_TYPEID = supplierGOODSModel.COMMODITYTYPE_ID;
                        rAWMATERIALBASE.RAWMATERIAL_NAME = supplierGOODSModel.COMMODITY_NAME;
                        rAWMATERIALBASE.RAWMATERIAL_RULE = supplierGOODSModel.COMMODITY_UNIT;
                        rAWMATERIALBASE.RAWMATERIAL_UNIT = supplierGOODSModel.COMMODITY_UNIT;
                        rAWMATERIALBASE.UNIT_COUNT = 1;
                        rAWMATERIALBASE.CHECK_STATE = 1;
                        rAWMATERIALBASE.RAWMATERIAL_DESC = supplierGOODSModel.COMMODITY_RULE;
                        rAWMATERIALBASE.RAWMATERIAL_PURCHASEPRICE = supplierGOODSModel.COMMODITY_SELLPRICE;
                        rAWMATERIALBASE.DUTY_PARAGRAPH = supplierGOODSModel.DUTY_PARAGRAPH;
                        rAWMATERIALBASE.DELIVER_TYPE = (short?)DeliverType.统配单位;
                        rAWMATERIALBASE.PROVINCE_ID = 3544;
                        rAWMATERIALBASE.PROVINCE_CODE = 340000;
                        rAWMATERIALBASE.RAWMATERIAL_STATE = (short?)RAWMATERIALState.已审核;
                        rAWMATERIALBASE.OPERATE_DATE = DateTime.Now;
                        // The code is generated for the fixed PROVINCE_ID, and the barcode is
                        // derived from that code, before Insert.
                        rAWMATERIALBASE.RAWMATERIAL_CODE = rAWMATERIALBASE.GetRawMaterialCode(rAWMATERIALBASE.PROVINCE_ID.Value);
                        rAWMATERIALBASE.RAWMATERIAL_BARCODE = SELLERCOMMODITYHelper.CreateBarCode(rAWMATERIALBASE.RAWMATERIAL_CODE);
                        // The base is inserted and copied to history before any serverpart record,
                        // because each serverpart record is copied from it.
                        rAWMATERIALBASE.Insert();
                        //写入原材料日志
                        RAWMATERIALBASE.CopyToHis(transaction, rAWMATERIALBASE.KeyID, PassportInfoName + "于" + DateTime.Now.ToString() + "新增原材料信息" + (string.IsNullOrWhiteSpace(rAWMATERIALBASE.RAWMATERIAL_DESC) ? "" : "\r\n") + rAWMATERIALBASE.RAWMATERIAL_DESC);
                        foreach (var sp in dCSUPPLIERGOODS.FindAll(o => o.COMMODITY_ID == supplierGOODSModel.COMMODITY_ID))
                        {
                            //新增原材料
                            RAWMATERIAL rAWMATERIAL = new RAWMATERIAL(transaction);
                            // CopyFrom fills the serverpart record from the base, and the lines
                            // after it override the per-row price, tax, serverpart, supplier,
                            // state and delivery type.
                            rAWMATERIAL.CopyFrom(rAWMATERIALBASE, true);
                            rAWMATERIAL.MARKET_PRICE = sp.COMMODITY_SELLPRICE;
                            rAWMATERIAL.DUTY_PARAGRAPH = sp.DUTY_PARAGRAPH;
                            rAWMATERIAL.SERVERPART_ID = sp.SERVERPART_ID;
                            rAWMATERIAL.SUPPLIER_ID = sp.SUPPLIER_ID;
                            rAWMATERIAL.OPERATE_DATE = DateTime.Now;
                            rAWMATERIAL.RAWMATERIAL_STATE = (short?)RAWMATERIALState.已审核;
                            rAWMATERIAL.DELIVER_TYPE = (short?)DeliverType.统配单位;
                            rAWMATERIAL.Insert();
                            //写入原材料日志
                            string updSql = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL_HIS (
                                    RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,
                                    RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                                    RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                                    DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                                    MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                                    DUTY_PARAGRAPH,OPERATE_DATE,RAWMATERIAL_DESC) 
                                SELECT 
                                    RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,
                                    RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                                    RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                                    DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                                    MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                                    DUTY_PARAGRAPH,OPERATE_DATE,'{1}' || RAWMATERIAL_DESC 
                                FROM 
                                    SENDREC_STORAGE.T_RAWMATERIAL A 
                                WHERE 
                                    A.RAWMATERIAL_ID = {0}",
                                    rAWMATERIAL.RAWMATERIAL_ID,
                                    EscapeSqlText(PassportInfoName + "于" + DateTime.Now.ToString() + "增加了该原材料：")
                                    );
                            // The history row for a new material records the operator and time in
                            // front of RAWMATERIAL_DESC.
                            rAWMATERIAL.ExecuteNonQuery(updSql, null);
                            //新增供应商原材料
                            updSql = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RTSUPPLIERRAW (
                                    RTSUPPLIERRAW_ID,SERVERPART_ID,RAWMATERIAL_ID,RAWMATERIAL_NAME,
                                    RAWMATERIAL_BARCODE,RAWMATERIAL_PURCHASEPRICE,RAWMATERIAL_TYPEID,
                                    DUTY_PARAGRAPH,SUPPLIER_ID,SUPPLIER_NAME,DELIVER_TYPE,OPERATE_DATE,RECORD_DATE) 
                                SELECT 
                                    SENDREC_STORAGE.SEQ_RTSUPPLIERRAW.NEXTVAL,B.SERVERPART_ID,
                                    B.RAWMATERIAL_ID,B.RAWMATERIAL_NAME,B.RAWMATERIAL_BARCODE,
                                    B.MARKET_PRICE,B.RAWMATERIAL_TYPEID,{4},
                                    {1},'{2}',2000,{3},{3} 
                                FROM 
                                    SENDREC_STORAGE.T_RAWMATERIAL B 
                                WHERE 
                                    RAWMATERIAL_ID = {0}",
                                    rAWMATERIAL.RAWMATERIAL_ID,
                                    supplierId,
                                    EscapeSqlText(supplierName),
                                    DateTime.Now.ToString("yyyyMMddHHmmss"),
                                    sp.DUTY_PARAGRAPH
                                    );
                            // The supplier link uses the same insert as elsewhere, so every new
                            // serverpart material starts linked to supplierId.
                            rAWMATERIAL.ExecuteNonQuery(updSql, null);
                            //回填供应商商品
                            sp.COMMODITY_ID = rAWMATERIAL.RAWMATERIALBASE_ID;
                            // The new base id, code and barcode are written back to the goods row
                            // so a later run finds a code and takes the existing-material path.
                            sp.COMMODITY_CODE = rAWMATERIAL.RAWMATERIAL_CODE;
                            sp.COMMODITY_BARCODE = rAWMATERIAL.RAWMATERIAL_BARCODE;
                            // An update of the existing goods row, since it already has a
                            // SUPPLIERGOODS_ID.
                            SynchroSUPPLIERGOODS(transaction, sp);
                        }
                    }
                }
                #endregion

            }
            // Reached after both warehouse types are handled; any earlier failure surfaces as an
            // exception rather than false.
            return true;
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value">文本</param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so text can sit inside a quoted SQL literal, for example
            // it's becomes it''s. A null input returns null, which string.Format then writes as
            // empty text.
            return value?.Replace("'", "''");
        }

        #endregion 详细
    }
}
