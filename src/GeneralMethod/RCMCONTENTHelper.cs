/*
 * Reads and writes rows of COOP_MERCHANT.T_RCMCONTENT through an OWNERUNIT business object built
 * on the caller's transaction, which runs raw SQL. Both the list read and the detail read turn
 * each DataRow into an RCMCONTENTModel with BindDataRowToModel. The list read also filters by
 * keyword, sorts and pages the rows in memory. SynchroRCMCONTENT updates a row when the model's id
 * already exists, and inserts a row under a new sequence value when the model has no id.
 * TransferProduct uses these methods together: it loads the tag-5 recommendations for one WeChat
 * app, updates those whose CONTENT matches a product barcode, and inserts the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Database.OracleClient 接口操作表 T_RCMCONTENT(推荐内容表) 的数据访问类
    /// </summary>
    public class RCMCONTENTHelper
    {
        /// <summary>
        /// Overload for callers that don't need the total: the count goes into a local and is then
        /// discarded.
        /// </summary>
        public static List<RCMCONTENTModel> GetRCMCONTENTList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<RCMCONTENTModel> searchModel)
        {
            int TotalCount = 0;
            return GetRCMCONTENTList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获得T_RCMCONTENT信息列表 
        /// </summary>
        public static List<RCMCONTENTModel> GetRCMCONTENTList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<RCMCONTENTModel> searchModel)
        {
            List<RCMCONTENTModel> modelList = new List<RCMCONTENTModel>();

            //查询条件
            string whereSQL = "";
            string keywordSQL = "";
            // With no SearchParameter the query selects the whole table, and the keyword filter,
            // sort and paging below still apply.
            if (searchModel.SearchParameter != null) {
                whereSQL = OperationDataHelper<RCMCONTENTModel>.GetWhereSQL(
                    searchModel.SearchParameter,
                    searchModel.QueryType
                    );
                // The helper can return an empty string when no condition applies, so WHERE is
                // only added when there is something to follow it.
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
            }

            SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT RCMCONTENT = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);
            // Only the structured conditions become SQL; the keyword matching below runs on the
            // rows already fetched into memory.
            DataTable dtALL = RCMCONTENT.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RCMCONTENT" + whereSQL, null);

            //关键字条件
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Doubling single quotes keeps the value inside the filter expression's string
                // literal; a null Value becomes an empty string through the concatenation.
                string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                // Key is a comma-separated list of column names, and each one is ORed into a
                // single filter; for example, Key "TITLE,ITEM_NAME" with Value "a'b" gives "TITLE
                // like '%a''b%' or ITEM_NAME like '%a''b%'".
                string[] KeyList = searchModel.keyWord.Key.Split(',');
                foreach (string KeyName in KeyList)
                {
                    keywordSQL += (keywordSQL == "" ? "" : " or ") + KeyName + " like '%" + keyValue + "%'";
                }
            }
            if (keywordSQL != "")
            {
                // RowFilter takes DataColumn expression syntax, not Oracle SQL, because it runs
                // against the DataTable in memory.
                dtALL.DefaultView.RowFilter = keywordSQL;
            }
            dtALL.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and paging
            // below see only the matching rows, in the requested order.
            dtALL = dtALL.DefaultView.ToTable();

            // TotalCount is taken before paging, so it reports every matching row, not the size of
            // the returned page.
            TotalCount = dtALL.Rows.Count;
            dtALL = CommonHelper.GetDataTableWithPageSize(dtALL, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drRCMCONTENT in dtALL.Rows)
            {
                RCMCONTENTModel rcmcontentModel = new RCMCONTENTModel();
                BindDataRowToModel(drRCMCONTENT, rcmcontentModel);
                modelList.Add(rcmcontentModel);
            }

            return modelList;
        }

        #region 实体类转换
        /// <summary>
        /// 装载实体类
        /// </summary>
        public static void BindDataRowToModel(DataRow drRCMCONTENT, RCMCONTENTModel rcmcontentModel)
        {
            // DBNull renders as an empty string, so nullable numeric and date columns are parsed
            // only when they hold a value and otherwise keep the model's default; string columns
            // are copied as they are, which turns DBNull into "".
            if (drRCMCONTENT["RCMCONTENT_ID"].ToString() != "")
            {
                rcmcontentModel.RCMCONTENT_ID = drRCMCONTENT["RCMCONTENT_ID"].TryParseToInt(0);
            }
            if (drRCMCONTENT["RCMTAG_ID"].ToString() != "")
            {
                rcmcontentModel.RCMTAG_ID = drRCMCONTENT["RCMTAG_ID"].TryParseToInt(0);
            }
            rcmcontentModel.TITLE = drRCMCONTENT["TITLE"].ToString();
            if (drRCMCONTENT["ITEM_ID"].ToString() != "")
            {
                rcmcontentModel.ITEM_ID = drRCMCONTENT["ITEM_ID"].TryParseToInt(0);
            }
            rcmcontentModel.ITEM_NAME = drRCMCONTENT["ITEM_NAME"].ToString();
            rcmcontentModel.IMAGE_URL = drRCMCONTENT["IMAGE_URL"].ToString();
            rcmcontentModel.LINK_URL = drRCMCONTENT["LINK_URL"].ToString();
            rcmcontentModel.CONTENT = drRCMCONTENT["CONTENT"].ToString();
            rcmcontentModel.RCMCONTENT_DESC = drRCMCONTENT["RCMCONTENT_DESC"].ToString();
            if (drRCMCONTENT["RCMCONTENT_INDEX"].ToString() != "")
            {
                rcmcontentModel.RCMCONTENT_INDEX = drRCMCONTENT["RCMCONTENT_INDEX"].TryParseToInt(0);
            }
            rcmcontentModel.PROVINCE_CODE = drRCMCONTENT["PROVINCE_CODE"].ToString();
            if (drRCMCONTENT["SERVERPART_ID"].ToString() != "")
            {
                rcmcontentModel.SERVERPART_ID = drRCMCONTENT["SERVERPART_ID"].TryParseToInt(0);
            }
            if (drRCMCONTENT["SELLER_ID"].ToString() != "")
            {
                rcmcontentModel.SELLER_ID = drRCMCONTENT["SELLER_ID"].TryParseToInt(0);
            }
            if (drRCMCONTENT["ISVALID"].ToString() != "")
            {
                rcmcontentModel.ISVALID = drRCMCONTENT["ISVALID"].TryParseToInt(0);
            }
            if (drRCMCONTENT["CREATE_STAFF_ID"].ToString() != "")
            {
                rcmcontentModel.CREATE_STAFF_ID = drRCMCONTENT["CREATE_STAFF_ID"].TryParseToInt(0);
            }
            rcmcontentModel.CREATE_STAFF_NAME = drRCMCONTENT["CREATE_STAFF_NAME"].ToString();
            if (drRCMCONTENT["CREATE_DATE"].ToString() != "")
            {
                rcmcontentModel.CREATE_DATE = drRCMCONTENT["CREATE_DATE"].TryParseToDateTime();
            }
            if (drRCMCONTENT["UPDATE_STAFF_ID"].ToString() != "")
            {
                rcmcontentModel.UPDATE_STAFF_ID = drRCMCONTENT["UPDATE_STAFF_ID"].TryParseToInt(0);
            }
            rcmcontentModel.UPDATE_STAFF_NAME = drRCMCONTENT["UPDATE_STAFF_NAME"].ToString();
            if (drRCMCONTENT["UPDATE_DATE"].ToString() != "")
            {
                rcmcontentModel.UPDATE_DATE = drRCMCONTENT["UPDATE_DATE"].TryParseToDateTime();
            }
            if (drRCMCONTENT["WECHATAPPSIGN_ID"].ToString() != "")
            {
                rcmcontentModel.WECHATAPPSIGN_ID = drRCMCONTENT["WECHATAPPSIGN_ID"].TryParseToInt(0);
            }
            rcmcontentModel.WECHATAPPSIGN_NAME = drRCMCONTENT["WECHATAPPSIGN_NAME"].ToString();
            rcmcontentModel.WECHATAPP_APPID = drRCMCONTENT["WECHATAPP_APPID"].ToString();
            if (drRCMCONTENT["OWNERUNIT_ID"].ToString() != "")
            {
                rcmcontentModel.OWNERUNIT_ID = drRCMCONTENT["OWNERUNIT_ID"].TryParseToInt(0);
            }
            rcmcontentModel.OWNERUNIT_NAME = drRCMCONTENT["OWNERUNIT_NAME"].ToString();
            if (drRCMCONTENT["START_TIME"].ToString() != "")
            {
                rcmcontentModel.START_TIME = drRCMCONTENT["START_TIME"].TryParseToDateTime();
            }
            if (drRCMCONTENT["END_TIME"].ToString() != "")
            {
                rcmcontentModel.END_TIME = drRCMCONTENT["END_TIME"].TryParseToDateTime();
            }
        }

        #endregion

        #region 获得数据列表
        /// <summary>
        /// 获得T_RCMCONTENT详细信息 
        /// </summary>
        public static RCMCONTENTModel GetRCMCONTENTDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int RCMCONTENTId)
        {
            // When no row matches the id, this empty model is returned instead of null, so callers
            // must check its fields, such as RCMCONTENT_ID, to detect a miss.
            RCMCONTENTModel rcmcontentModel = new RCMCONTENTModel();
            string whereSQL = "WHERE RCMCONTENT_ID = " + RCMCONTENTId;
            SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT RCMCONTENT = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);
            DataTable dtALL = RCMCONTENT.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RCMCONTENT " + whereSQL, null);
            if (dtALL.Rows.Count > 0)
            {
                BindDataRowToModel(dtALL.Rows[0], rcmcontentModel);
            }
            return rcmcontentModel;
        }
        #endregion

        #region 数据同步
        /// <summary>
        /// 同步T_RCMCONTENT数据
        /// </summary>
        public static bool SynchroRCMCONTENT(SuperMap.RealEstate.ServiceModel.Transaction transaction, RCMCONTENTModel rcmcontentModel)
        {
            // flag never changes: true means a statement was built and executed, and false comes
            // only from the early return below.
            bool flag = true;
            string sqlInfo = "";

            List<string> sqlKeyList = new List<string>();

            Dictionary<string, string> sqlReplaceKeyList = new Dictionary<string, string>();

            string tableCode = "COOP_MERCHANT.T_RCMCONTENT";
            string primaryKey = "RCMCONTENT_ID";
            string sequence = "SEQ_RCMCONTENT";

            SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT RCMCONTENT = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);

            // An id on the model selects the update path; no id selects an insert under a newly
            // drawn id.
            if (rcmcontentModel.RCMCONTENT_ID.HasValue)
            {
                string whereSQL = " WHERE RCMCONTENT_ID = " + rcmcontentModel.RCMCONTENT_ID;
                // The existence check means an id with no matching row is refused rather than
                // inserted, so a caller cannot choose the id of a new row.
                int isRepeatCount = RCMCONTENT.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RCMCONTENT" + whereSQL, null).Rows.Count;

                // Mode 1 asks the helper for an UPDATE limited by the same whereSQL used in the
                // existence check.
                if (isRepeatCount > 0)
                {
                    //更新数据
                    sqlInfo = OperationDataHelper<RCMCONTENTModel>.GetTableExcuteSQL(
                                rcmcontentModel, 
                                1, 
                                tableCode, 
                                primaryKey, 
                                sequence, 
                                sqlReplaceKeyList, 
                                sqlKeyList, 
                                whereSQL
                            );
                }
                else {
                    // Returns without touching the database; TransferProduct does not check this
                    // result.
                    return false;
                }
            }
            else
            {
                //获取序列
                DataTable dataSeqNumber = RCMCONTENT.ExecuteDataTable(
                    "SELECT "+ sequence + ".NEXTVAL FROM DUAL"
                    , null);

                // The new id is written back onto the caller's model before the mode 0 insert SQL
                // is built, so after an insert the same object carries its key.
                rcmcontentModel.RCMCONTENT_ID = dataSeqNumber.Rows[0][0].TryParseToInt(0);
                //插入数据
                sqlInfo = OperationDataHelper<RCMCONTENTModel>.GetTableExcuteSQL(
                            rcmcontentModel, 
                            0, 
                            tableCode, 
                            primaryKey, 
                            sequence, 
                            sqlReplaceKeyList, 
                            sqlKeyList);
            }
            // Both paths reach this single execution; sqlReplaceKeyList and sqlKeyList are passed
            // to the helper empty.
            RCMCONTENT.ExecuteNonQuery(sqlInfo, null);
            return flag;
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除信息
        /// </summary>
        public static bool DeleteRCMCONTENT(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? RCMCONTENTId)
        {
            bool flag = false;
            return flag;
        }
        #endregion

        /// <summary>
        /// The list must have at least one element, because the app id is read from element 0. Both
        /// the existing recommendations and the app record are looked up by that first element's
        /// app id only.
        /// </summary>
        public static void TransferProduct(SuperMap.RealEstate.ServiceModel.Transaction transaction,List<SelectedProductModel> selectedProductList)
        {
            //获得商品推荐模块绑定的微信商铺推荐内容：
            var reconmmendList = GetRCMCONTENTList(transaction, new SearchModel<RCMCONTENTModel>()
            {
                SearchParameter = new RCMCONTENTModel()
                {
                    RCMTAG_ID = 5, ITEM_ID = 0 ,
                    WECHATAPP_APPID = selectedProductList[0].WechatAppSignAppId,
                },
                PageIndex = 1, PageSize = 9999
            });

            SuperMap.RealEstate.MobileServicePlatform.Business.WECHATAPPSIGN WECHATAPPSIGN = new SuperMap.RealEstate.MobileServicePlatform.Business.WECHATAPPSIGN(transaction);
            WECHATAPPSIGN.AddSearchParameter("WECHATAPP_APPID", selectedProductList[0].WechatAppSignAppId);
            // Search loads the app record whose id, name and owner unit fields are copied onto
            // newly inserted rows.
            WECHATAPPSIGN.Search();


            //转换商品数据
            foreach (SelectedProductModel selectedProductModel in selectedProductList) {

                // The payment, price and point fields are packed as one JSON object into
                // RCMCONTENT_DESC; JObject.ToString writes the JSON indented.
                Newtonsoft.Json.Linq.JObject ItemDesc = new Newtonsoft.Json.Linq.JObject();
                ItemDesc["PAY_METHOD"] = selectedProductModel.PayMethod;
                ItemDesc["COMMODITY_RETAILPRICE"] = selectedProductModel.ProductRetailPrice;
                ItemDesc["COMMODITY_MEMBERPRICE"] = selectedProductModel.ProductMemberPrice;
                ItemDesc["COMMODITY_POINT"] = selectedProductModel.ProductPoint;

                //判断是否商铺推荐中是否已存在
                if (reconmmendList.Exists(o => o.CONTENT == selectedProductModel.ItemBarCode)) {
                    //如商铺推荐中存在该数据，更新该数据
                    foreach (RCMCONTENTModel findRecommend in reconmmendList.FindAll(o => o.CONTENT == selectedProductModel.ItemBarCode)) {
                        findRecommend.TITLE = selectedProductModel.ItemName;
                        // For example, name "Tea" with barcode "123" gives "Tea【123】".
                        findRecommend.ITEM_NAME = selectedProductModel.ItemName + "【" + selectedProductModel.ItemBarCode + "】";
                        findRecommend.IMAGE_URL = selectedProductModel.ImageUrl;
                        findRecommend.RCMCONTENT_INDEX = selectedProductModel.ItemIndex;
                        findRecommend.RCMCONTENT_DESC = ItemDesc.ToString();
                        findRecommend.ISVALID = selectedProductModel.UpperState;
                        // Only these fields change: CONTENT, the creator fields and the app and
                        // owner fields keep their stored values.
                        findRecommend.UPDATE_DATE = DateTime.Now;
                        // The row carries the id loaded by the list query, so this call takes the
                        // update path.
                        SynchroRCMCONTENT(transaction, findRecommend);
                    }
                }
                else {

                    //如商铺推荐中不存在该数据，添加至商铺推荐中
                    RCMCONTENTModel rcmModel = new RCMCONTENTModel()
                    {
                        RCMTAG_ID = 5,
                        TITLE = selectedProductModel.ItemName,
                        ITEM_ID = 0,
                        ITEM_NAME = selectedProductModel.ItemName + "【" + selectedProductModel.ItemBarCode + "】",
                        IMAGE_URL = selectedProductModel.ImageUrl,
                        CONTENT = selectedProductModel.ItemBarCode,
                        RCMCONTENT_INDEX = selectedProductModel.ItemIndex,
                        RCMCONTENT_DESC = ItemDesc.ToString(),
                        ISVALID = selectedProductModel.UpperState,
                        CREATE_STAFF_NAME = "第三方提供",
                        CREATE_DATE = DateTime.Now,
                        UPDATE_STAFF_NAME = "第三方提供",
                        UPDATE_DATE = DateTime.Now,
                        WECHATAPPSIGN_ID = WECHATAPPSIGN?.WECHATAPPSIGN_ID,
                        WECHATAPPSIGN_NAME = WECHATAPPSIGN?.WECHATAPPSIGN_NAME,
                        WECHATAPP_APPID = selectedProductModel.WechatAppSignAppId,
                        OWNERUNIT_ID = WECHATAPPSIGN?.OWNERUNIT_ID,
                        OWNERUNIT_NAME = WECHATAPPSIGN?.OWNERUNIT_NAME,
                    };
                    // No RCMCONTENT_ID is set, so SynchroRCMCONTENT draws one from the sequence
                    // and inserts the row; the bool result is not checked.
                    SynchroRCMCONTENT(transaction, rcmModel);
                }
            }
        }
    }
}
