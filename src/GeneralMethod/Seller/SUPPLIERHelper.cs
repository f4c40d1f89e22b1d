/*
 * Reads and writes supplier rows in SELLER_STORAGE.T_SUPPLIER through a SELLERPROINST data object
 * built from the caller's transaction, and turns each row into a SUPPLIERModel with
 * BindDataRowToModel. GetSUPPLIERList builds a database WHERE clause from the search parameter,
 * then does keyword filtering, sorting and paging in memory on the returned DataTable.
 * GetSUPPLIERDetail, GetCheckReportList and PushNewCheckReport build on these reads.
 * SynchroSUPPLIER updates when an id is given and inserts with a sequence value otherwise, and
 * DeleteSUPPLIER only clears SUPPLIER_VALID. GetCheckReportList pairs suppliers with each day of a
 * range and counts report images, and PushNewCheckReport posts a WeChat message and logs the
 * reply.
 */
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using SUPPLIERModel = AlsaRen.Common.Model.Seller.SUPPLIERModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using SuperMap.RealEstate.Seller.Storage.Business;
using Newtonsoft.Json;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    /// <summary>
    /// 供应商管理帮助类
    /// </summary>
    public class SUPPLIERHelper
    {
        /// <summary>
        /// 获取供应商信息列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel">查询参数</param>
        /// <returns></returns>
        public static List<SUPPLIERModel> GetSUPPLIERList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<SUPPLIERModel> searchModel)
        {
            // The count is thrown away; the overload below does all the work.
            int TotalCount = 0;
            return GetSUPPLIERList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取供应商信息列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总数</param>
        /// <param name="searchModel">查询参数</param>
        /// <returns></returns>
        public static List<SUPPLIERModel> GetSUPPLIERList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SUPPLIERModel> searchModel)
        {
            List<SUPPLIERModel> resultList = new List<SUPPLIERModel>();
            // whereSQL is sent to the database, while keyWhereSQL is applied later as a DataView
            // RowFilter on the rows already fetched.
            string whereSQL = "";
            string keyWhereSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // SUPPLIER_IDS is named to the generic builder here and is turned into an IN list
                // separately below.
                whereSQL = OperationDataHelper<SUPPLIERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SUPPLIER_IDS");
                // The builder's conditions come back without the WHERE keyword, which is prefixed
                // only when there is at least one condition; an empty result leaves the SELECT
                // unfiltered.
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SUPPLIER_IDS))
                {
                    // Each comma-separated id is trimmed and kept only if it parses as an int, so
                    // "3, x ,7" becomes "3,7".
                    string supplierIds = string.Join(",", searchModel.SearchParameter.SUPPLIER_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => int.TryParse(id, out _)));
                    // If no id survives, the clause becomes IN (NULL), which matches no rows, so a
                    // list of only invalid ids returns nothing rather than every supplier.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SUPPLIER_ID IN ("+ (supplierIds == "" ? "NULL" : supplierIds) +")";
                }
            }
            string sql = "SELECT * FROM SELLER_STORAGE.T_SUPPLIER" + whereSQL;
            var dal = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            // The whole filtered table is loaded into memory; keyword search, sort and paging
            // below all work on this copy.
            System.Data.DataTable dt = dal.ExecuteDataTable(sql, null);

            // keyWord.Key is a comma-separated list of column names and keyWord.Value is the text
            // searched for in any of them.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Doubling single quotes keeps the value inside the quoted literal of the
                // RowFilter expression.
                string keyValue = Convert.ToString(searchModel.keyWord.Value)?.Replace("'", "''");
                foreach (string keyStr in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = keyStr.Trim();
                    // Names that are not columns of the result are skipped, so an unknown name
                    // neither makes RowFilter throw nor adds a condition.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Example: Key "SUPPLIER_NAME,SUPPLIER_CODE" with Value "AB" gives
                    // "SUPPLIER_NAME like '%AB%' or SUPPLIER_CODE like '%AB%'".
                    keyWhereSQL += (keyWhereSQL == "" ? "" : " or ") + columnName + " like '%" + keyValue + "%'";
                }
            }
            if (keyWhereSQL != "")
            {
                dt.DefaultView.RowFilter = keyWhereSQL;
            }
            // SortStr is a DataView sort expression; it is applied before ToTable, so the copied
            // table and the page cut from it follow that order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // The count is taken after keyword filtering but before paging, so it is the total
            // number of matches, not the size of one page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            // Only rows of the requested page are turned into models.
            foreach (System.Data.DataRow drSUPPLIER in dt.Rows)
            {
                SUPPLIERModel supplierModel = new SUPPLIERModel();
                SUPPLIERHelper.BindDataRowToModel(drSUPPLIER, supplierModel);
                resultList.Add(supplierModel);
            }

            return resultList;
        }

        /// <summary>
        /// dataRow转SUPPLIERModel
        /// </summary>
        /// <param name="drSUPPLIER">dataRow</param>
        /// <param name="supplierModel">SUPPLIERModel</param>
        public static void BindDataRowToModel(System.Data.DataRow drSUPPLIER, SUPPLIERModel supplierModel)
        {
            // Numeric and date columns are parsed only when their text is non-empty; DBNull prints
            // as an empty string, so a NULL column leaves the nullable property null. String
            // columns are copied directly, so NULL becomes "".
            if (drSUPPLIER["SUPPLIER_ID"].ToString() != "")
            {
                supplierModel.SUPPLIER_ID = drSUPPLIER["SUPPLIER_ID"].TryParseToInt();
            }
            if (drSUPPLIER["SUPPLIER_NATURE"].ToString() != "")
            {
                supplierModel.SUPPLIER_NATURE = drSUPPLIER["SUPPLIER_NATURE"].TryParseToInt();
            }
            supplierModel.SUPPLIER_NAME = drSUPPLIER["SUPPLIER_NAME"].ToString();
            supplierModel.SUPPLIER_EN = drSUPPLIER["SUPPLIER_EN"].ToString();
            supplierModel.TAXPAYER_IDENTIFYCODE = drSUPPLIER["TAXPAYER_IDENTIFYCODE"].ToString();
            supplierModel.SUPPLIER_DRAWER = drSUPPLIER["SUPPLIER_DRAWER"].ToString();
            supplierModel.BANK_NAME = drSUPPLIER["BANK_NAME"].ToString();
            supplierModel.BANK_ACCOUNT = drSUPPLIER["BANK_ACCOUNT"].ToString();
            supplierModel.SUPPLIER_TEL = drSUPPLIER["SUPPLIER_TEL"].ToString();
            supplierModel.SUPPLIER_MOBILE = drSUPPLIER["SUPPLIER_MOBILE"].ToString();
            supplierModel.SUPPLIER_PERSON = drSUPPLIER["SUPPLIER_PERSON"].ToString();
            supplierModel.SUPPLIER_MAIL = drSUPPLIER["SUPPLIER_MAIL"].ToString();
            supplierModel.SUPPLIER_TOPPERSON = drSUPPLIER["SUPPLIER_TOPPERSON"].ToString();
            supplierModel.SUPPLIER_TOPMOBILE = drSUPPLIER["SUPPLIER_TOPMOBILE"].ToString();
            supplierModel.SUPPLIER_ADDRESS = drSUPPLIER["SUPPLIER_ADDRESS"].ToString();
            if (drSUPPLIER["SUPPLIER_TYPE"].ToString() != "")
            {
                supplierModel.SUPPLIER_TYPE = drSUPPLIER["SUPPLIER_TYPE"].TryParseToInt();
            }
            if (drSUPPLIER["DELIVER_TYPE"].ToString() != "")
            {
                supplierModel.DELIVER_TYPE = drSUPPLIER["DELIVER_TYPE"].TryParseToInt();
            }
            if (drSUPPLIER["SUPPLIER_DAY"].ToString() != "")
            {
                supplierModel.SUPPLIER_DAY = drSUPPLIER["SUPPLIER_DAY"].TryParseToInt();
            }
            if (drSUPPLIER["SELLER_ID"].ToString() != "")
            {
                supplierModel.SELLER_ID = drSUPPLIER["SELLER_ID"].TryParseToInt();
            }
            supplierModel.SUPPLIER_CODE = drSUPPLIER["SUPPLIER_CODE"].ToString();
            if (drSUPPLIER["SUPPLIER_VALID"].ToString() != "")
            {
                // SUPPLIER_VALID is a short? in the model, hence the short parse.
                supplierModel.SUPPLIER_VALID = drSUPPLIER["SUPPLIER_VALID"].TryParseToShort();
            }
            if (drSUPPLIER["STAFF_ID"].ToString() != "")
            {
                supplierModel.STAFF_ID = drSUPPLIER["STAFF_ID"].TryParseToInt();
            }
            supplierModel.STAFF_NAME = drSUPPLIER["STAFF_NAME"].ToString();
            if (drSUPPLIER["OPERATE_DATE"].ToString() != "")
            {
                supplierModel.OPERATE_DATE = drSUPPLIER["OPERATE_DATE"].TryParseToDateTime();
            }
            supplierModel.SUPPLIER_DESC = drSUPPLIER["SUPPLIER_DESC"].ToString();
        }

        /// <summary>
        /// 获取供应商详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SUPPLIERId">供应商编号</param>
        /// <returns></returns>
        public static SUPPLIERModel GetSUPPLIERDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SUPPLIERId)
        {
            // When no row matches, this empty model is returned instead of null; callers tell the
            // cases apart by SUPPLIER_ID being null.
            SUPPLIERModel supplierModel = new SUPPLIERModel();
            string whereSQL = "WHERE SUPPLIER_ID = " + SUPPLIERId.ToString();

            string sql = "SELECT * FROM SELLER_STORAGE.T_SUPPLIER " + whereSQL;
            var dal = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            System.Data.DataTable dt = dal.ExecuteDataTable(sql, null);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], supplierModel);
            }

            return supplierModel;
        }

        /// <summary>
        /// 更新/添加供应商信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="supplierModel">供应商</param>
        /// <returns></returns>
        public static bool SynchroSUPPLIER(SuperMap.RealEstate.ServiceModel.Transaction transaction, SUPPLIERModel supplierModel)
        {
            bool successFlag = true;
            string excuteSql = "";
            // excuteFields and noEqualsFields are handed to the SQL builder; noEqualsFields stays
            // empty in this method.
            List<string> excuteFields = new List<string>();
            Dictionary<string, string> noEqualsFields = new Dictionary<string, string>();
            string tableName = "SELLER_STORAGE.T_SUPPLIER";//更新表
            string primaryKey = "SUPPLIER_ID";//主键
            string sequenceName = "SEQ_SUPPLIER";//自然数名称
            var dal = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);

            // SUPPLIER_IDS, a DBIgnore property with no table column, is put in excuteFields
            // before the builder is called.
            excuteFields.Add("SUPPLIER_IDS");
            // With an id the row must already exist and is updated (mode 1 with a WHERE clause);
            // without an id a new key is drawn from the sequence and a row is inserted (mode 0).
            if (supplierModel.SUPPLIER_ID.HasValue)
            {
                string whereSql = " WHERE SUPPLIER_ID = " + supplierModel.SUPPLIER_ID.ToString();
                // isAdd is true when a row with this id already exists, which is the case that
                // leads to the update.
                bool isAdd = dal.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SUPPLIER" + whereSql, null).Rows.Count > 0;
                if (isAdd)
                {
                    excuteSql = OperationDataHelper<SUPPLIERModel>.GetTableExcuteSQL(supplierModel, 1, tableName, primaryKey, sequenceName, noEqualsFields, excuteFields, whereSql);
                }
                else
                {
                    // An id that is not in the table returns false without writing anything.
                    return false;
                }
            }
            else
            {
                // Reads the next SEQ_SUPPLIER value with a SELECT from DUAL to get the key for the
                // new row.
                System.Data.DataTable seqdt = dal.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL", null);
                // The new key is written back into the caller's model, so after the call the
                // caller holds the generated SUPPLIER_ID.
                supplierModel.SUPPLIER_ID = seqdt.Rows[0][0].TryParseToInt();
                excuteSql = OperationDataHelper<SUPPLIERModel>.GetTableExcuteSQL(supplierModel, 0, tableName, primaryKey, sequenceName, noEqualsFields, excuteFields);
            }
            // successFlag is never changed, so the method returns true whenever this statement
            // runs without throwing; the affected row count is not used.
            dal.ExecuteNonQuery(excuteSql, null);
            return successFlag;
        }

        /// <summary>
        /// 删除供应商信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SUPPLIERId">供应商Id</param>
        /// <returns></returns>
        public static bool DeleteSUPPLIER(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SUPPLIERId)
        {
            bool Flag = false;
            if (SUPPLIERId.HasValue)
            {
                // The row is kept and only marked disabled; true is returned only when at least
                // one row was updated, so a null or unknown id gives false.
                string sql = "UPDATE SELLER_STORAGE.T_SUPPLIER SET SUPPLIER_VALID = 0 WHERE SUPPLIER_ID = " + SUPPLIERId;
                var dal = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
                if (dal.ExecuteNonQuery(sql, null) > 0)
                {
                    Flag = true;
                }
            }
            return Flag;
        }

        /// <summary>
        /// 查询供应商下拉框
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">地域码</param>
        /// <param name="OwnerUnitId">组织机构id</param>
        /// <param name="SupplierState">供应商类型 -1:全部，1：可选（生效）数据，0：禁用</param>
        /// <returns></returns>
        public static List<LabelValueModel> GetSupplierDDL(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? ProvinceCode,int? OwnerUnitId,int? SupplierState)
        {
            List<LabelValueModel> resultList = new List<LabelValueModel>();
            string whereSQL = "";
            // Each non-null argument adds an AND clause after the join condition; a null argument
            // leaves that field unfiltered. Province and owner unit are taken from the seller
            // table B.
            if (ProvinceCode != null) whereSQL += " AND B.PROVINCE = " + ProvinceCode.ToString();
            if (OwnerUnitId != null) whereSQL += " AND B.OWNERUNIT_ID = " + OwnerUnitId.ToString();
            if (SupplierState != null) whereSQL += " AND A.SUPPLIER_VALID = " + SupplierState.ToString();
            // The join to T_SELLER on SELLER_ID means suppliers whose SELLER_ID has no seller row
            // are not listed.
            string sql = @"SELECT 
                    A.SUPPLIER_ID,A.SUPPLIER_NAME,A.SELLER_ID,A.SUPPLIER_CODE,A.SUPPLIER_VALID,
                    A.STAFF_ID,A.STAFF_NAME,A.OPERATE_DATE,A.SUPPLIER_DESC,A.SERVERPART_ID 
                FROM 
                    SELLER_STORAGE.T_SUPPLIER A,
                    SELLER_STORAGE.T_SELLER B 
                WHERE 
                    A.SELLER_ID = B.SELLER_ID" + whereSQL;
            var dal = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            System.Data.DataTable dt = dal.ExecuteDataTable(sql, null);
            // An empty filter with sort "SUPPLIER_ID" returns every row in ascending id order.
            foreach (System.Data.DataRow drSUPPLIER in dt.Select("", "SUPPLIER_ID"))
            {
                LabelValueModel supplierModel = new LabelValueModel();
                supplierModel.label = drSUPPLIER["SUPPLIER_NAME"].ToString();
                supplierModel.value = drSUPPLIER["SUPPLIER_ID"].TryParseToInt();
                supplierModel.type = drSUPPLIER["SUPPLIER_VALID"].TryParseToInt();
                // key joins seller and supplier ids with a hyphen, e.g. seller 12 and supplier 305
                // give "12-305".
                supplierModel.key = drSUPPLIER["SELLER_ID"]?.ToString() + "-" + drSUPPLIER["SUPPLIER_ID"]?.ToString();
                resultList.Add(supplierModel);
            }

            return resultList;
        }

        /// <summary>
        /// 获取检查报告列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="SupplierId"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static List<LabelValueModel> GetCheckReportList(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? ProvinceCode, string SupplierId, string StartDate, string EndDate)
        {
            // The result holds one entry per supplier per day of the range, carrying that day's
            // count of report images.
            List<LabelValueModel> resultList = new List<LabelValueModel>();
            //获取检测报告数量
            SearchModel<IMAGEModel> imageSearchModel = new SearchModel<IMAGEModel>()
            {
                SearchParameter = new IMAGEModel()
                {
                    IMAGE_TYPE = 2000,
                    IMAGE_INDEX_Start = StartDate,
                    IMAGE_INDEX_End = EndDate,
                    TABLE_IDS = SupplierId,
                    TABLE_NAME = "SELLER_STORAGE.T_SUPPLIER"
                },
                PageIndex = 1,
                PageSize = 9999
            };
            // Report images are fetched once for the whole range, with type 2000, tied to
            // T_SUPPLIER rows and limited to the given ids, as one page of up to 9999; the per-day
            // counts below are taken from this list.
            List<IMAGEModel> lastImageList = IMAGEHelper.GetIMAGEList(transaction, imageSearchModel);
            //获取供应商信息
            SearchModel<SUPPLIERModel> supplierSearchModel = null;
            // With explicit ids those suppliers are listed whatever their SUPPLIER_VALID;
            // otherwise the province's seller is looked up and only its enabled suppliers
            // (SUPPLIER_VALID 1) are used.
            if (!string.IsNullOrWhiteSpace(SupplierId))
            {
                supplierSearchModel = new SearchModel<SUPPLIERModel>()
                {
                    SearchParameter = new SUPPLIERModel()
                    {
                        SUPPLIER_IDS = SupplierId
                    },
                    PageIndex = 1,
                    PageSize = 9999
                };
            }
            else
            {
                SELLERModel sellerModel = SELLERHelper.GetSELLERDetail(transaction, null, ProvinceCode);
                if (sellerModel != null && sellerModel.SELLER_ID != null)
                {
                    supplierSearchModel = new SearchModel<SUPPLIERModel>()
                    {
                        SearchParameter = new SUPPLIERModel()
                        {
                            SELLER_ID = sellerModel.SELLER_ID,
                            SUPPLIER_VALID = 1,
                            
                        },
                        PageIndex = 1,
                        PageSize = 9999
                    };
                }
                else
                {
                    // No seller for the province means an empty result before any date parsing.
                    return resultList;
                }
            }
            List<SUPPLIERModel> supplierList = GetSUPPLIERList(transaction, supplierSearchModel);
            //获取日期列表
            for (DateTime curDate = DateTime.Parse(StartDate); curDate <= DateTime.Parse(EndDate);curDate = curDate.AddDays(1))
            {
                // The outer loop runs from StartDate to EndDate inclusive; each day emits one
                // entry per supplier, ordered by name, so 3 days and 4 suppliers give 12 entries,
                // and a start after the end gives none.
                foreach (var item in supplierList.OrderBy(o => o.SUPPLIER_NAME))
                {
                    // key uses ToShortDateString, so its format follows the current culture; index
                    // counts images for this supplier whose IMAGE_INDEX equals the day written as
                    // yyyyMMdd and read as an integer.
                    resultList.Add(new LabelValueModel()
                    {
                        label = item.SUPPLIER_NAME,
                        value = item.SUPPLIER_ID,
                        key = curDate.ToShortDateString(),
                        index = lastImageList.Where(o =>o.TABLE_ID == item.SUPPLIER_ID && o.IMAGE_INDEX == int.Parse(curDate.ToString("yyyyMMdd"))).Count()
                    });
                }
            }
            return resultList;
        }

        /// <summary>
        /// 推送上报检测报告信息
        /// </summary>
        public static void PushNewCheckReport(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SupplierId, string UploadDate)
        {
            // GetSUPPLIERDetail returns an empty model for an unknown id, so the SUPPLIER_ID check
            // is what decides whether a push is sent.
            SUPPLIERModel supplierModel = GetSUPPLIERDetail(transaction, SupplierId.TryParseToInt());
            if(supplierModel != null)
            {
                if (supplierModel.SUPPLIER_ID != null)
                {
                    // The recipient phone numbers come from the CheckReportPhone app setting, and
                    // the link carries the supplier id and upload date as query parameters.
                    WeChatPushModel weChatPushModel = new WeChatPushModel() {
                        PushModule = "WarningAttention",
                        PushPhoneNum = ConfigurationManager.AppSettings["CheckReportPhone"],
                        JumpUrl = "http://push-service.example/CheckReport/index.html?TableId=" + SupplierId + "&ImageIndex=" + UploadDate,
                        PushAppletApp = false,
                    };
                    // The province code sent is a fixed value, not taken from the supplier or the
                    // caller.
                    weChatPushModel.PushParameterObject = new PushParameter()
                    {
                        ProvinceCode = 340000
                    };
                    weChatPushModel.PushContentObject = new PushContent() {
                        FisrtContent = supplierModel.SUPPLIER_NAME + "已上传检测报告",
                        SecondContent = HZQR.Common.Common.Common.TranslateDateTime(UploadDate),
                    };
                    //接口地址
                    string methodUrl = "https://api.push-service.example/ApiMain/WeChat/WeChatPushMessageByPhone";
                    // The model is sent as JSON; the reply text is only written to a log file
                    // named by the current day with the _PushNewCheckReport suffix, and nothing
                    // else reads it.
                    string weChatPushResponse = HttpUtil.HttpUrlPost(JsonConvert.SerializeObject(weChatPushModel), methodUrl, "application/json", 0, System.Net.SecurityProtocolType.SystemDefault);
                    LogUtil.WriteLog(null, "检测报告上传推送结果：" + weChatPushResponse, DateTime.Now.ToString("yyyyMMdd") + "_PushNewCheckReport");
                }
            }
        }
    }
}
