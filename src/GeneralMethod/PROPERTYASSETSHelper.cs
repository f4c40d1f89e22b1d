/*
 * Reads, saves, soft-deletes and logs property asset rows of HIGHWAY_STORAGE.T_PROPERTYASSETS, and
 * builds flat and tree views of them for display. GetPROPERTYASSETSList filters in SQL, then
 * applies keyword filtering, sorting and paging in memory through the DataTable's DefaultView. It
 * then attaches each asset's mapped shop and business project. GetPROPERTYASSETSTreeList reuses
 * that list to group assets and leftover shops by region type, service area and shop region, with
 * area totals at each level. SynchroPROPERTYASSETS checks code and parent-type uniqueness, inserts
 * or updates, and then writes a log row built by SQLStringLog or SQLStringFormatFun into
 * T_PROPERTYASSETSLOG, all on the caller's Transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers that keep no state of their own; every method that touches the database works
    /// through the Transaction it is given, so the caller controls commit and rollback.
    /// </summary>
    public class PROPERTYASSETSHelper
    {
        /// <summary>
        /// 获取资产列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<PROPERTYASSETSExtendModel> GetPROPERTYASSETSList(Transaction transaction, ref int TotalCount, SearchModel<PROPERTYASSETSModel> searchModel)
        {
            // TotalCount receives the row count after SQL and keyword filtering but before paging,
            // so callers can compute page counts. The returned page is reordered by
            // PROPERTYASSETS_CODE at the end, which overrides SortStr for the order of items
            // within the page.
            List<PROPERTYASSETSExtendModel> resultList = new List<PROPERTYASSETSExtendModel>();
            // isState gates the shop, mapping and project lookups. It stays true unless a type
            // filter is given whose expanded type list lacks the 商铺 value, so a query limited to
            // other types skips all three extra queries.
            bool isState = true;

            #region 数据初始处理
            string sqlWhere = "";
            string sqlWhereKeyWord = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL builds conditions from the remaining search properties. The three
                // comma-list properties named here are excluded from it because they are turned
                // into IN clauses by the blocks below.
                sqlWhere = OperationDataHelper<PROPERTYASSETSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "PROPERTYASSETS_IDS", "SERVERPART_IDS", "PROPERTYASSETS_TYPES");
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }

                // Each list filter prefixes WHERE when nothing precedes it and AND otherwise, so
                // these blocks can run in any order and any subset of them can be present.
                if (searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString() != "")
                {
                    sqlWhere += ((sqlWhere == "") ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("PROPERTYASSETS_ID", searchModel.SearchParameter.PROPERTYASSETS_IDS.Split(',').ToList<string>());
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Service area ids are normalized through GetSafeIdString before being placed
                    // in the IN list, e.g. "3, 7" becomes "3,7".
                    sqlWhere += ((sqlWhere == "") ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdString(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.PROPERTYASSETS_TYPES.TryParseToString() != "")
                {
                    string searchTypes = searchModel.SearchParameter.PROPERTYASSETS_TYPES;
                    // The requested type is looked up in the PROPERTYASSETS_TYPE dictionary, and
                    // searchTypes is passed by ref to GetSubFieldEnum with that entry's explain id
                    // and key; whatever it leaves in searchTypes is what goes into the IN clause.
                    FieldEnum fieldEnum = DictionaryHelper.GetFieldEnum("PROPERTYASSETS_TYPE", searchTypes, transaction);
                    SuperMap.RealEstate.HighWay.Storage.Business.CommonHelper.GetSubFieldEnum(transaction, fieldEnum.FieldExplain_ID.ToString(), 1, ref searchTypes, fieldEnum.KeyID, "");
                    searchTypes = GetSafeIdString(searchTypes);
                    sqlWhere += ((sqlWhere == "") ? " WHERE " : " AND ") + "PROPERTYASSETS_TYPE IN (" + searchTypes + ")";
                    // The check is made on the normalized text list, e.g. a list of "101,102" that
                    // does not contain the 商铺 value as text turns isState false.
                    if (!searchTypes.Split(',').Contains(((int)PROPERTYASSETS_TYPE.商铺).ToString()))
                    {
                        isState = false;
                    }
                }
            }

            #region 取得数据库中数据

            // The whole SQL-filtered table is loaded, and the keyword filter, sort and paging
            // below all act on this in-memory copy rather than in the database.
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYASSETS" + sqlWhere);

            #endregion


            #region 页面赛选数据

            // keyWord.Key is a comma list of column names and every column gets the same value,
            // joined with or; e.g. Key "PROPERTYASSETS_NAME,PROPERTYASSETS_CODE" with Value "A"
            // gives "PROPERTYASSETS_NAME like '%A%' or PROPERTYASSETS_CODE like '%A%'". This text
            // is a DataView RowFilter expression, not SQL sent to the server.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // ToSqlText doubles single quotes in the value so a search such as O'Neil
                    // stays inside the quoted filter literal.
                    sqlWhereKeyWord += ((sqlWhereKeyWord == "") ? "" : " or ") + item + " like '%" + ToSqlText(searchModel.keyWord.Value) + "%'";
                }

            }
            if (sqlWhereKeyWord != "")
            {
                dt.DefaultView.RowFilter = sqlWhereKeyWord;
            }

            #endregion

            // Sort must be set before ToTable, which copies only the rows passing RowFilter in the
            // view's order; TotalCount is therefore taken from the filtered copy.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging runs after the count, so TotalCount covers all matching rows while dt now
            // holds only the requested page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            #endregion

            // Only the ids on the current page are collected, which keeps the mapping, shop and
            // project lookups below limited to the page.
            var assetsIds = dt.AsEnumerable().Select(row => row.Field<object>("PROPERTYASSETS_ID").ToString()).Distinct().ToList();

            int mapCount = 0;
            // Today's date at midnight, used below to decide which business project is running now
            // and which start in the future.
            DateTime date = DateTime.Now.Date;
            //映射信息
            List<PROPERTYSHOPModel> shopList = new List<PROPERTYSHOPModel>();
            //商铺列表
            List<SERVERPARTSHOPModel> serverpartShopList = new List<SERVERPARTSHOPModel>();
            //项目列表
            List<BUSINESSPROJECTModel> tableProjectList = new List<BUSINESSPROJECTModel>();

            #region 获取业态、商铺信息

            if (isState && assetsIds.Count > 0)
            {
                // Loads the asset-to-shop mapping rows for the page's asset ids. The mapping query
                // uses the same PageSize as the asset page and asks for page 1, so at most that
                // many mapping rows come back.
                shopList = PROPERTYSHOPHelper.GetPROPERTYSHOPList(transaction, ref mapCount, new SearchModel<PROPERTYSHOPModel>()
                {
                    SearchParameter = new PROPERTYSHOPModel() { PROPERTYASSETS_IDS = string.Join(",", assetsIds) },
                    PageIndex = 1,
                    PageSize = searchModel.PageSize
                });
                // Distinct shop ids referenced by the mappings; when there are none, no shop or
                // project query is made.
                List<string> shopIds = shopList.Select(p => p.SERVERPARTSHOP_ID.ToString()).Distinct().ToList();
                if (shopIds.Count > 0)
                {
                    // Only shops flagged ISVALID = 1 are returned, so mappings that point to other
                    // shops find no shop below and contribute nothing to ShopList.
                    serverpartShopList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>()
                    {
                        SearchParameter = new SERVERPARTSHOPModel()
                        {
                            SERVERPARTSHOP_IDS = string.Join(",", shopIds),
                            ISVALID = 1
                        },
                        PageIndex = 1,
                        PageSize = searchModel.PageSize
                    });
                }
                if (serverpartShopList.Count > 0)
                {
                    // Projects are fetched for every mapped shop id in one call, and the resulting
                    // DataTable is converted into models for the in-memory matching below.
                    tableProjectList = DataTableHelper.TableToList<BUSINESSPROJECTModel>(BUSINESSPROJECTHelper.GetProjectServerpart(transaction, "", "", string.Join(",", shopIds), 1));
                }
            }

            #endregion
            foreach (DataRow row in dt.Rows)
            {
                PROPERTYASSETSExtendModel assetsModel = new PROPERTYASSETSExtendModel();
                BindDataRowToModel(row, assetsModel);
                if (shopList.Count > 0)
                {
                    // This asset's mappings are ordered by PROPERTYSHOP_STATE ascending and then
                    // by ENDDATE descending, so the first entry is the one with the lowest state
                    // and, among those, the latest end date; it supplies the headline shop and
                    // project.
                    var mapList = shopList.Where(p => p.PROPERTYASSETS_ID == assetsModel.PROPERTYASSETS_ID.Value).OrderBy(p => p.PROPERTYSHOP_STATE).ThenByDescending(p => p.ENDDATE).ToList();
                    if (mapList != null && mapList.Count > 0)
                    {
                        var firstMapShop = mapList.FirstOrDefault();
                        // The headline mapping must carry a PROPERTYSHOP_ID; its SERVERPARTSHOP_ID
                        // is then read with .Value, so that mapping must also carry a shop id.
                        if (firstMapShop != null && firstMapShop.PROPERTYSHOP_ID.HasValue)
                        {
                            int shopId = firstMapShop.SERVERPARTSHOP_ID.Value;
                            var shop = serverpartShopList.FirstOrDefault(p => p.SERVERPARTSHOP_ID == shopId);
                            // When the mapped shop was not among the valid shops, the shop fields
                            // stay unset, but the project search below still runs for that shop
                            // id.
                            if (shop != null)
                            {
                                assetsModel.SERVERPARTSHOP_ID = shop.SERVERPARTSHOP_ID.ToString();
                                assetsModel.BUSINESS_STATE = shop.BUSINESS_STATE;
                                assetsModel.SHOPNAME = shop.SHOPNAME;
                            }
                            #region 补充商铺项目

                            if (tableProjectList.Count > 0)
                            {
                                // Candidates are the projects whose SERVERPARTSHOP_ID text
                                // contains the shop id, newest start date first.
                                var temList = tableProjectList.Where(p => p.SERVERPARTSHOP_ID.Contains(shopId.ToString())).OrderByDescending(p => p.PROJECT_STARTDATE).ToList();
                                if (temList.Count > 0)
                                {

                                    // First choice is a project running today: started before
                                    // today and ending after today. Dates missing on either side
                                    // disqualify a project from this step.
                                    BUSINESSPROJECTModel tempProject = temList.Where(p =>
                                    {
                                        if (p.PROJECT_STARTDATE.HasValue && p.PROJECT_STARTDATE.Value < date && p.PROJECT_ENDDATE.HasValue && p.PROJECT_ENDDATE.Value > date)
                                        {
                                            return true;
                                        }
                                        return false;
                                    }).FirstOrDefault();
                                    if (tempProject == null || !tempProject.BUSINESSPROJECT_ID.HasValue)
                                    {
                                        // Second choice: since the list is sorted by start date
                                        // descending, this picks the latest-starting project that
                                        // begins today or later. E.g. with projects starting last
                                        // year (already ended), next month and next year, none
                                        // runs today, so the one starting next year is taken.
                                        tempProject = temList.Where(p => p.PROJECT_STARTDATE.HasValue && p.PROJECT_STARTDATE.Value.Date >= date).FirstOrDefault();
                                    }
                                    if (tempProject == null || !tempProject.BUSINESSPROJECT_ID.HasValue)
                                    {
                                        // Last resort is simply the project with the newest start
                                        // date, so an asset with any matched project always gets
                                        // one attached.
                                        tempProject = temList.FirstOrDefault();
                                    }
                                    if (tempProject != null)
                                    {
                                        // Project and contract fields are copied onto the asset so
                                        // the list can show them without another lookup.
                                        assetsModel.BUSINESSPROJECT_ID = tempProject.BUSINESSPROJECT_ID;
                                        assetsModel.BUSINESSPROJECT_NAME = tempProject.BUSINESSPROJECT_NAME;
                                        assetsModel.REGISTERCOMPACT_ID = tempProject.REGISTERCOMPACT_ID;
                                        assetsModel.COMPACT_NAME = tempProject.COMPACT_NAME;
                                        assetsModel.PROJECT_STARTDATE = tempProject.PROJECT_STARTDATE;
                                        assetsModel.PROJECT_ENDDATE = tempProject.PROJECT_ENDDATE;
                                        assetsModel.PROJECT_VALID = tempProject.PROJECT_VALID;
                                    }
                                }
                            }

                            #endregion
                        }
                        // ShopList holds every mapping of the asset in the same state/end-date
                        // order, skipping mappings whose shop is not valid. The business start and
                        // end dates come from the mapping rows, not from the shop.
                        assetsModel.ShopList = new List<ServerPartShopStateExtendModel>();
                        foreach (var tempMapShop in mapList)
                        {
                            var shop = serverpartShopList.FirstOrDefault(p => p.SERVERPARTSHOP_ID == tempMapShop.SERVERPARTSHOP_ID);
                            if (shop != null)
                            {
                                assetsModel.ShopList.Add(new ServerPartShopStateExtendModel()
                                {
                                    SERVERPARTSHOP_ID = shop.SERVERPARTSHOP_ID,
                                    SHOPNAME = shop.SHOPNAME,
                                    BUSINESS_STATE = shop.BUSINESS_STATE,
                                    BUSINESS_DATE = tempMapShop.STARTDATE,
                                    BUSINESS_ENDDATE = tempMapShop.ENDDATE
                                });
                            }
                        }
                    }
                }
                resultList.Add(assetsModel);
            }
            // Final ordering by asset code; any SortStr ordering survives only as the tie order
            // for equal codes.
            resultList = resultList.OrderBy(p => p.PROPERTYASSETS_CODE).ToList();
            return resultList;
        }
        /// <summary>
        /// 绑定Model
        /// </summary>
        /// <param name="drPROPERTYASSETS"></param>
        /// <param name="propertyassetsModel"></param>
        public static void BindDataRowToModel(DataRow drPROPERTYASSETS, PROPERTYASSETSModel propertyassetsModel)
        {
            // Numeric and date columns are assigned only when the cell text is non-empty, so a
            // DBNull cell leaves the model's current value untouched. String columns are always
            // assigned, and DBNull becomes "". Every column read here must exist in the row, since
            // the DataRow indexer throws for an unknown column. The parameter type is the base
            // model, so the extended and detail models can both be filled.
            if (drPROPERTYASSETS["PROPERTYASSETS_ID"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_ID = drPROPERTYASSETS["PROPERTYASSETS_ID"].TryParseToInt();
            }
            if (drPROPERTYASSETS["SERVERPART_ID"].ToString() != "")
            {
                propertyassetsModel.SERVERPART_ID = drPROPERTYASSETS["SERVERPART_ID"].TryParseToInt();
            }
            if (drPROPERTYASSETS["PROPERTYASSETS_REGION"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_REGION = drPROPERTYASSETS["PROPERTYASSETS_REGION"].TryParseToShort();
            }
            if (drPROPERTYASSETS["PROPERTYASSETS_TYPE"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_TYPE = drPROPERTYASSETS["PROPERTYASSETS_TYPE"].TryParseToShort();
            }
            // Text columns are copied unconditionally; a NULL code ends up as "", which matters
            // for the code sort in GetPROPERTYASSETSList.
            propertyassetsModel.PROPERTYASSETS_CODE = drPROPERTYASSETS["PROPERTYASSETS_CODE"].ToString();
            propertyassetsModel.PROPERTYASSETS_NAME = drPROPERTYASSETS["PROPERTYASSETS_NAME"].ToString();
            if (drPROPERTYASSETS["PROPERTYASSETS_INDEX"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_INDEX = drPROPERTYASSETS["PROPERTYASSETS_INDEX"].TryParseToShort();
            }
            if (drPROPERTYASSETS["PROPERTYASSETS_AREA"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_AREA = drPROPERTYASSETS["PROPERTYASSETS_AREA"].TryParseToDouble();
            }
            propertyassetsModel.PROPERTYASSETS_INFO = drPROPERTYASSETS["PROPERTYASSETS_INFO"].ToString();
            if (drPROPERTYASSETS["PROPERTYASSETS_STATE"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_STATE = drPROPERTYASSETS["PROPERTYASSETS_STATE"].TryParseToInt();
            }
            propertyassetsModel.PROPERTYASSETS_DESC = drPROPERTYASSETS["PROPERTYASSETS_DESC"].ToString();
            if (drPROPERTYASSETS["PROPERTYASSETS_AMOUNT"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_AMOUNT = drPROPERTYASSETS["PROPERTYASSETS_AMOUNT"].TryParseToDouble();
            }
            if (drPROPERTYASSETS["PROPERTYASSETS_FEETYPE"].ToString() != "")
            {
                propertyassetsModel.PROPERTYASSETS_FEETYPE = drPROPERTYASSETS["PROPERTYASSETS_FEETYPE"].TryParseToShort();
            }
            propertyassetsModel.EXTENDJSON = drPROPERTYASSETS["EXTENDJSON"].ToString();
            if (drPROPERTYASSETS["STAFF_ID"].ToString() != "")
            {
                propertyassetsModel.STAFF_ID = drPROPERTYASSETS["STAFF_ID"].TryParseToInt();
            }
            propertyassetsModel.STAFF_NAME = drPROPERTYASSETS["STAFF_NAME"].ToString();
            if (drPROPERTYASSETS["CREATE_DATE"].ToString() != "")
            {
                propertyassetsModel.CREATE_DATE = drPROPERTYASSETS["CREATE_DATE"].TryParseToDateTime();
            }
            if (drPROPERTYASSETS["OPERATOR_ID"].ToString() != "")
            {
                propertyassetsModel.OPERATOR_ID = drPROPERTYASSETS["OPERATOR_ID"].TryParseToInt();
            }
            propertyassetsModel.OPERATOR_NAME = drPROPERTYASSETS["OPERATOR_NAME"].ToString();
            if (drPROPERTYASSETS["OPERATE_DATE"].ToString() != "")
            {
                propertyassetsModel.OPERATE_DATE = drPROPERTYASSETS["OPERATE_DATE"].TryParseToDateTime();
            }
        }
        /// <summary>
        /// 获取资产详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PROPERTYASSETSId"></param>
        /// <returns></returns>
        public static PROPERTYASSETSModelDetail GetPROPERTYASSETSDetail(Transaction transaction, int PROPERTYASSETSId)
        {
            // Returns a new, empty model rather than null when no row has this id. Shop and
            // project details are attached only for an asset whose PROPERTYASSETS_STATE is 1.
            PROPERTYASSETSModelDetail propertyassetsDetailModel = new PROPERTYASSETSModelDetail();
            // The id is an int, so concatenating it yields a plain number in the SQL text.
            string sqlWhere = "WHERE PROPERTYASSETS_ID = " + PROPERTYASSETSId;

            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYASSETS " + sqlWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], propertyassetsDetailModel);

                // Only active assets (state 1) with a positive id go on to the shop and project
                // lookups; other assets return just their own columns.
                if (propertyassetsDetailModel != null && propertyassetsDetailModel.PROPERTYASSETS_ID.HasValue && propertyassetsDetailModel.PROPERTYASSETS_ID > 0 && propertyassetsDetailModel.PROPERTYASSETS_STATE.HasValue && propertyassetsDetailModel.PROPERTYASSETS_STATE == 1)
                {
                    // Looks up the asset's shop mapping restricted to the 有效 mapping state, and
                    // takes the shop model it carries as PropertyShop.
                    PROPERTYSHOPModelDetail shopModel = PROPERTYSHOPHelper.GetPROPERTYSHOPDetailByAssetsId(transaction, propertyassetsDetailModel.PROPERTYASSETS_ID.Value, (int)PROPERTYSHOP_STATE.有效);
                    propertyassetsDetailModel.PropertyShop = shopModel.ServerpartShop;
                    if (shopModel != null && shopModel.SERVERPARTSHOP_ID.HasValue)
                    {
                        // Projects for the mapped shop are read row by row, and only rows whose
                        // PROJECT_VALID equals 合作期中 are added to BusinessProjectList.
                        foreach (DataRow row in BUSINESSPROJECTHelper.GetProjectServerpart(transaction, "", "", shopModel.SERVERPARTSHOP_ID.Value.ToString(), 1).Rows)
                        {
                            BUSINESSPROJECT_SimpleModel projectModel = new BUSINESSPROJECT_SimpleModel();
                            // PROJECT_VALID is parsed once and reused both for the filter and for
                            // the value stored on each kept project.
                            short projectState = row["PROJECT_VALID"].TryParseToShort();
                            if (projectState == (int)Project_State.合作期中)
                            {
                                if (row["BUSINESSPROJECT_ID"].ToString() != "")
                                {
                                    projectModel.BUSINESSPROJECT_ID = row["BUSINESSPROJECT_ID"].TryParseToInt();
                                }
                                if (row["BUSINESSPROJECT_NAME"].ToString() != "")
                                {
                                    projectModel.BUSINESSPROJECT_NAME = row["BUSINESSPROJECT_NAME"].ToString();
                                }
                                if (row["REGISTERCOMPACT_ID"].ToString() != "")
                                {
                                    projectModel.REGISTERCOMPACT_ID = row["REGISTERCOMPACT_ID"].TryParseToInt();
                                }
                                if (row["COMPACT_NAME"].ToString() != "")
                                {
                                    projectModel.COMPACT_NAME = row["COMPACT_NAME"].ToString();
                                }
                                projectModel.PROJECT_VALID = projectState;
                                propertyassetsDetailModel.BusinessProjectList.Add(projectModel);
                            }
                        }
                    }
                }

            }
            return propertyassetsDetailModel;
        }
        /// <summary>
        /// 同步数据资产
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="propertyassetsModel"></param>
        /// <param name="AssetsId"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool SynchroPROPERTYASSETS(Transaction transaction, PROPERTYASSETSModel propertyassetsModel, ref int AssetsId, ref string message)
        {
            // Inserts when PROPERTYASSETS_ID is null and updates otherwise. AssetsId receives the
            // id in both cases. message is set on every false return, and a true return means the
            // write and its log statement have been executed.
            if (propertyassetsModel == null || string.IsNullOrEmpty(propertyassetsModel.PROPERTYASSETS_CODE))
            {
                message = "资产编码必填";
                return false;
            }
            bool flag = true;
            PROPERTYASSETSModel oldAssetsModel = new PROPERTYASSETSModel();
            bool isAdd = true;
            int key = 0;
            string sql;
            // The same three comma-list properties excluded from GetWhereSQL in the list query are
            // passed to GetTableExcuteSQL here.
            List<string> fkdictionaryList = new List<string>();
            Dictionary<string, string> afterFieldName = new Dictionary<string, string>();
            fkdictionaryList.Add("PROPERTYASSETS_IDS");
            fkdictionaryList.Add("SERVERPART_IDS");
            fkdictionaryList.Add("PROPERTYASSETS_TYPES");
            string tableName = "HIGHWAY_STORAGE.T_PROPERTYASSETS";
            string primaryKey = "PROPERTYASSETS_ID";
            // Oracle sequence used for new ids; the update path never touches it.
            string squenceName = "SEQ_PROPERTYASSETS";
            HIGHWAYPROINST h = new HIGHWAYPROINST(transaction);

            #region 检验唯一性

            // Code uniqueness is checked only among active rows (state 1) of the same service
            // area. E.g. editing id 8 whose active row already has code A1 passes, because the
            // found row is itself; a new record with code A1 fails.
            string sqlWhere = " WHERE PROPERTYASSETS_STATE=1 AND PROPERTYASSETS_CODE = '" + ToSqlText(propertyassetsModel.PROPERTYASSETS_CODE) + "' AND SERVERPART_ID=" + propertyassetsModel.SERVERPART_ID;
            var dt0 = h.ExecuteDataTable("SELECT * FROM " + tableName + sqlWhere);
            if (dt0.Rows.Count > 0)
            {
                // With an id, a match on a different row means the code belongs to another asset
                // or the id does not fit the code.
                if (propertyassetsModel.PROPERTYASSETS_ID.HasValue &&
                    dt0.Rows[0]["PROPERTYASSETS_ID"].ToString() != propertyassetsModel.PROPERTYASSETS_ID.Value.ToString())
                {
                    message = "资产请求内码错误，或资产编号重复";
                    return false;
                }
                else if (!propertyassetsModel.PROPERTYASSETS_ID.HasValue)
                {
                    message = "资产编码不唯一，请核对编码";
                    return false;
                }
            }

            int? assetsType = propertyassetsModel.PROPERTYASSETS_TYPE;
            // Types below 100 are parent types: only one active row per type, region and service
            // area may exist. A null type compares false here, so the check is skipped for it.
            if (assetsType < 100)
            {
                sqlWhere = " WHERE PROPERTYASSETS_STATE=1 AND PROPERTYASSETS_TYPE="
                    + propertyassetsModel.PROPERTYASSETS_TYPE + " AND PROPERTYASSETS_REGION = "
                    + propertyassetsModel.PROPERTYASSETS_REGION + " AND SERVERPART_ID="
                    + propertyassetsModel.SERVERPART_ID;
                var dt1 = h.ExecuteDataTable("SELECT * FROM " + tableName + sqlWhere);
                if (dt1.Rows.Count > 0)
                {
                    // A new parent asset that collides fails outright; an edited one fails only
                    // when the colliding row is a different asset, and the message names that
                    // row's code.
                    if (propertyassetsModel.PROPERTYASSETS_ID == null)
                    {
                        message = "资产父类不唯一，请核对类型";
                        return false;
                    }
                    else if (propertyassetsModel.PROPERTYASSETS_ID.HasValue && dt1.Rows[0]["PROPERTYASSETS_ID"].ToString() != propertyassetsModel.PROPERTYASSETS_ID.Value.ToString())
                    {
                        message = "资产父类已存在，资产编码为：" + dt1.Rows[0]["PROPERTYASSETS_CODE"].ToString();
                        return false;
                    }
                }
            }

            #endregion

            // The update path reloads the stored row as oldAssetsModel, both to carry over staff
            // and creation data and to diff fields for the log.
            if (propertyassetsModel.PROPERTYASSETS_ID.HasValue)
            {
                string assetsWhere = " WHERE PROPERTYASSETS_ID = " + propertyassetsModel.PROPERTYASSETS_ID;
                DataTable assetsDataTable = h.ExecuteDataTable("SELECT * FROM " + tableName + assetsWhere);
                if (assetsDataTable.Rows.Count > 0)
                {
                    isAdd = false;
                    BindDataRowToModel(assetsDataTable.Rows[0], oldAssetsModel);
                    // Creator fields and CREATE_DATE always come from the stored row, so values
                    // sent by the caller for them are ignored on update; OPERATE_DATE is stamped
                    // now.
                    propertyassetsModel.STAFF_ID = oldAssetsModel.STAFF_ID;
                    propertyassetsModel.STAFF_NAME = oldAssetsModel.STAFF_NAME;
                    propertyassetsModel.CREATE_DATE = oldAssetsModel.CREATE_DATE;
                    propertyassetsModel.OPERATE_DATE = DateTime.Now;
                    sql = OperationDataHelper<PROPERTYASSETSModel>.GetTableExcuteSQL(propertyassetsModel, (int)DataAction.修改, tableName, primaryKey, squenceName, afterFieldName, fkdictionaryList, assetsWhere);
                    AssetsId = propertyassetsModel.PROPERTYASSETS_ID.Value;
                }
                else
                {
                    // An id that matches no row fails instead of falling back to an insert.
                    message = "未找到请求数据";
                    return false;
                }
            }
            else
            {
                // The next sequence value is fetched first and set on the model, so the generated
                // INSERT carries the same id that AssetsId and the log row use.
                key = h.ExecuteDataTable("SELECT " + squenceName + ".NEXTVAL FROM DUAL").Rows[0][0].TryParseToInt();
                propertyassetsModel.PROPERTYASSETS_ID = key;
                propertyassetsModel.CREATE_DATE = DateTime.Now;
                propertyassetsModel.OPERATE_DATE = DateTime.Now;
                sql = OperationDataHelper<PROPERTYASSETSModel>.GetTableExcuteSQL(propertyassetsModel, (int)DataAction.新增, tableName, primaryKey, squenceName, afterFieldName, fkdictionaryList);
                AssetsId = key;
            }

            // The single insert or update runs here; the log statement follows on the same
            // HIGHWAYPROINST and therefore inside the same transaction.
            h.ExecuteNonQuery(sql);

            #region 日志操作

            if (!isAdd)
            {
                // The update log covers only tracked fields that changed; SQLStringLog returns ""
                // when nothing differs, and then no log row is written.
                var desc = SQLStringLog(oldAssetsModel, propertyassetsModel);
                if (!string.IsNullOrEmpty(desc))
                {
                    h.ExecuteNonQuery(desc);
                }
            }
            else
            {
                if (key > 0)
                {
                    // Insert log row; OPERATOR_ID is read with .Value, so a new asset must carry
                    // an operator id. Passing the 新增 change type makes SQLStringFormatFun label
                    // the operation 新增.
                    var desc = SQLStringFormatFun(key, "新增", "新增", "Create", "", propertyassetsModel.OPERATOR_ID.Value, propertyassetsModel.OPERATOR_NAME, (int)LogsChangeType.新增);
                    h.ExecuteNonQuery(desc);
                }
            }
            #endregion
            return flag;
        }
        /// <summary>
        /// Soft delete: sets PROPERTYASSETS_STATE to 0 and records the operator. Returns false for
        /// a null id or when no row was updated. The log row, whose description reads
        /// 状态:[有效]改为[无效]，, is written only after at least one row changed.
        /// </summary>
        public static bool DeletePROPERTYASSETS(Transaction transaction, int? PROPERTYASSETSId, int operateId, string operateName)
        {
            bool flag = false;
            if (PROPERTYASSETSId.HasValue)
            {
                HIGHWAYPROINST h = new HIGHWAYPROINST(transaction);
                string sql = "UPDATE HIGHWAY_STORAGE.T_PROPERTYASSETS SET PROPERTYASSETS_STATE = 0,"
                    + "OPERATOR_ID='" + operateId + "',OPERATOR_NAME='" + ToSqlText(operateName) + "'"
                    + " WHERE PROPERTYASSETS_ID = " + PROPERTYASSETSId;
                if (h.ExecuteNonQuery(sql) > 0)
                {
                    var desc = SQLStringFormatFun(PROPERTYASSETSId.Value, "PROPERTYASSETS_STATE", "状态", "有效", "无效", operateId, operateName);
                    h.ExecuteNonQuery(desc);
                    flag = true;
                }
            }
            return flag;
        }
        /// <summary>
        /// Builds a tree of region type, then service area, then shop region, then either one node
        /// per top-level asset type or one flat node, with assets and unmatched shops as leaves.
        /// TotalCount starts as the asset count from GetPROPERTYASSETSList and grows by one for
        /// each shop leaf added. SearchParameter must be non-null and is changed in place.
        /// </summary>
        public static List<NestingModel<PROPERTYASSETSExtendModel>> GetPROPERTYASSETSTreeList(Transaction transaction, ref int TotalCount, SearchModel<PROPERTYASSETSModel> searchModel)
        {
            List<NestingModel<PROPERTYASSETSExtendModel>> treeList = new List<NestingModel<PROPERTYASSETSExtendModel>>();
            int mapCount = 0;
            // All service areas of the filter are read in one large page so every area can become
            // a node.
            List<SERVERPARTModel> serverpartList = ServerpartHelper.GetSERVERPARTList(transaction, ref mapCount, new SearchModel<SERVERPARTModel>()
            {
                SearchParameter = new SERVERPARTModel()
                {
                    SERVERPART_ID = searchModel.SearchParameter.SERVERPART_ID,
                    SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS
                },
                PageIndex = 1,
                PageSize = 999999
            });
            // With no service areas the method returns an empty tree and leaves TotalCount as it
            // was passed in.
            if (serverpartList != null && serverpartList.Count > 0)
            {
                // The caller's search model is modified so that only active assets enter the tree.
                searchModel.SearchParameter.PROPERTYASSETS_STATE = 1;    // 有效
                var assetsList = GetPROPERTYASSETSList(transaction, ref TotalCount, searchModel);

                // Every valid shop of the areas is loaded once. This list is consumed as the tree
                // is built: a shop matched to an asset is removed so it is not added again as a
                // standalone shop leaf.
                var serverPartShopList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, ref mapCount, new SearchModel<SERVERPARTSHOPModel>()
                {
                    SearchParameter = new SERVERPARTSHOPModel()
                    {
                        ISVALID = 1,
                        SERVERPART_ID = searchModel.SearchParameter.SERVERPART_ID,
                        SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS
                    },
                    PageIndex = 1,
                    PageSize = 999999
                });

                // Region types appear in the order they first occur after this sort, since
                // Distinct keeps first occurrences; a null SPREGIONTYPE_ID is grouped under 0.
                serverpartList = serverpartList.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.REGIONTYPE_ID).ThenBy(p => p.SERVERPART_ID).ThenBy(p => p.SERVERPART_CODE).ToList();
                var regionTypeList = serverpartList.Select(p => p.SPREGIONTYPE_ID.GetValueOrDefault()).Distinct().ToList();

                // Entries with a FieldEnum_PID of zero, negative or null are treated as top-level
                // types; the others are children of the entry whose FieldEnum_ID equals their PID.
                var fieldEnumList = CoreDictionaryHelper.GetFieldEnumList(transaction, null, null, "PROPERTYASSETS_TYPE");

                #region 取得服务区下的业态数据

                foreach (int regionTypeId in regionTypeList)
                {
                    string regionTypeName = "";
                    int regionTypeIndex = 0;
                    // Name and index of the region type come from the first service area carrying
                    // it in the sorted list.
                    var regionTypeModel = serverpartList.FirstOrDefault(p => p.SPREGIONTYPE_ID == regionTypeId);
                    if (regionTypeModel != null)
                    {
                        regionTypeIndex = regionTypeModel.SPREGIONTYPE_INDEX.GetValueOrDefault();
                        regionTypeName = regionTypeModel.SPREGIONTYPE_NAME;
                    }
                    NestingModel<PROPERTYASSETSExtendModel> regionTypeTreeModel = new NestingModel<PROPERTYASSETSExtendModel>();
                    regionTypeTreeModel.children = new List<NestingModel<PROPERTYASSETSExtendModel>>();
                    regionTypeTreeModel.node = new PROPERTYASSETSExtendModel();
                    regionTypeTreeModel.node.SPREGIONTYPE_ID = regionTypeId;
                    regionTypeTreeModel.node.SPREGIONTYPE_NAME = regionTypeName;
                    regionTypeTreeModel.node.SPREGIONTYPE_INDEX = regionTypeIndex;

                    #region 取得服务区下的资产数据

                    List<int?> serverpartIdList = serverpartList.Where(p => p.SPREGIONTYPE_ID.GetValueOrDefault() == regionTypeId).Select(p => p.SERVERPART_ID).Distinct().ToList();

                    // Region-type totals: PROPERTYASSETS_AREA is the rounded sum of child assets
                    // (type above 100), and TOTAL_AREA the unrounded sum of parent assets (type
                    // below 100). E.g. children of 12.3 and 7.25 give 19.55. A type of exactly 100
                    // counts in neither sum.
                    var childAssetsModels = assetsList.Where(p => p.PROPERTYASSETS_TYPE.TryParseToInt() > 100 && serverpartIdList.Contains(p.SERVERPART_ID)).ToList();
                    regionTypeTreeModel.node.PROPERTYASSETS_AREA = Math.Round(childAssetsModels.Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault()), 2);

                    var parentAssetsModels = assetsList.Where(p => p.PROPERTYASSETS_TYPE < 100 && serverpartIdList.Contains(p.SERVERPART_ID)).ToList();
                    if (parentAssetsModels.Count > 0)
                    {
                        regionTypeTreeModel.node.TOTAL_AREA = parentAssetsModels.Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault());
                    }

                    foreach (int? serverpartId in serverpartIdList)
                    {
                        // A service area gets a node only when it has at least one asset, so an
                        // area that has only shops is left out of the tree.
                        var tempAssetsList = assetsList.Where(p => p.SERVERPART_ID == serverpartId).OrderBy(p => p.PROPERTYASSETS_CODE).ToList();
                        if (tempAssetsList.Count > 0)
                        {
                            NestingModel<PROPERTYASSETSExtendModel> tempNestModel0 = new NestingModel<PROPERTYASSETSExtendModel>();
                            tempNestModel0.node = new PROPERTYASSETSExtendModel();
                            tempNestModel0.node.SPREGIONTYPE_ID = regionTypeId;
                            tempNestModel0.node.SPREGIONTYPE_NAME = regionTypeName;
                            tempNestModel0.node.SPREGIONTYPE_INDEX = regionTypeIndex;
                            var tempAssetModel = tempAssetsList.FirstOrDefault();
                            if (tempAssetModel != null && tempAssetModel.SERVERPART_ID.HasValue)
                            {
                                tempNestModel0.node.SERVERPART_ID = serverpartId;
                                // Service-area node areas use the same split as the region-type
                                // node, limited to this area.
                                tempNestModel0.node.PROPERTYASSETS_AREA = Math.Round(tempAssetsList.Where(p => p.PROPERTYASSETS_TYPE.TryParseToInt() > 100).Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault()), 2);
                                tempNestModel0.node.TOTAL_AREA = parentAssetsModels.Where(p => p.SERVERPART_ID == serverpartId).Sum(p => p.PROPERTYASSETS_AREA);
                            }
                            tempNestModel0.children = new List<NestingModel<PROPERTYASSETSExtendModel>>();

                            #region 取得区域下的资产数据

                            // Region ids come from the shop list, not the assets: distinct
                            // non-null SHOPREGION values of non-transferred shops in this area,
                            // ascending. Because matched shops were removed earlier, the list
                            // reflects its state when this area is reached. Assets in a region
                            // with no such shop get no region node.
                            List<int?> regionIdList = serverPartShopList.Where(p => p.SERVERPART_ID == serverpartId && p.BUSINESS_STATE != (int)BUSINESS_STATE.转让 && p.SHOPREGION != null).Select(p => p.SHOPREGION).OrderBy(p => p).Distinct().ToList();
                            foreach (int? regionId in regionIdList)
                            {
                                // A region holding parent-type assets is split into one node per
                                // top-level type; otherwise the else branch builds a single node
                                // listing every asset of the region.
                                var childList0 = tempAssetsList.Where(p => p.PROPERTYASSETS_REGION == regionId && p.PROPERTYASSETS_TYPE < 100).ToList();
                                if (childList0 != null && childList0.Count > 0)
                                {

                                    #region 按区域下资产类型进行循环赋子值

                                    // Every top-level dictionary type gets a node even when the
                                    // region has no asset of that type; such a node is a blank
                                    // model with only keys and totals filled in.
                                    foreach (var parentAssetType in fieldEnumList.Where(p => p.FieldEnum_PID.GetValueOrDefault() <= 0))
                                    {
                                        var childAssetTypeList = fieldEnumList.Where(p => p.FieldEnum_PID == parentAssetType.FieldEnum_ID).Select(p => p.FieldEnum_Value).ToList();
                                        // Dictionary values are converted with Convert.ToInt16, so
                                        // top-level type values must be numeric text that fits in
                                        // a short.
                                        short assetsType = Convert.ToInt16(parentAssetType.FieldEnum_Value);

                                        PROPERTYASSETSExtendModel tempAssetsModel = tempAssetsList.FirstOrDefault(p => p.SERVERPART_ID == serverpartId && p.PROPERTYASSETS_REGION == regionId && p.PROPERTYASSETS_TYPE == assetsType);

                                        NestingModel<PROPERTYASSETSExtendModel> tempNestModel = new NestingModel<PROPERTYASSETSExtendModel>()
                                        {
                                            node = new PROPERTYASSETSExtendModel(),
                                            children = new List<NestingModel<PROPERTYASSETSExtendModel>>()
                                        };
                                        if (tempAssetsModel != null)
                                        {
                                            // When a matching parent asset exists, that same
                                            // object becomes the node and the assignments below
                                            // modify it.
                                            tempNestModel.node = tempAssetsModel;
                                        }
                                        tempNestModel.node.SERVERPART_ID = serverpartId;
                                        tempNestModel.node.PROPERTYASSETS_REGION = (short)regionId.Value;
                                        tempNestModel.node.SPREGIONTYPE_ID = regionTypeId;
                                        tempNestModel.node.SPREGIONTYPE_NAME = regionTypeName;
                                        tempNestModel.node.SPREGIONTYPE_INDEX = regionTypeIndex;
                                        tempNestModel.node.PROPERTYASSETS_TYPE = assetsType;

                                        double sum0 = 0;

                                        // Children are assets of this region whose type, compared
                                        // as text, is one of this top-level type's child values.
                                        var childAssetsList0 = tempAssetsList.Where(p => p.PROPERTYASSETS_REGION == regionId && childAssetTypeList.Contains(p.PROPERTYASSETS_TYPE.Value.ToString())).ToList();

                                        if (childAssetsList0.Count > 0)
                                        {
                                            // Only child types above 100 add to the node's area;
                                            // other matched assets are listed but not summed.
                                            sum0 += childAssetsList0.Where(p => p.PROPERTYASSETS_TYPE.TryParseToInt() > 100).Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault());
                                            foreach (var childAssetsModel in childAssetsList0)
                                            {
                                                if (childAssetsModel != null)
                                                {
                                                    if (childAssetsModel.SERVERPARTSHOP_ID != null)
                                                    {
                                                        // The asset's SERVERPARTSHOP_ID is text set by
                                                        // GetPROPERTYASSETSList, so the shop id is compared
                                                        // as text. Removing the matched shop keeps it from
                                                        // reappearing as a standalone shop leaf and from
                                                        // matching a later asset.
                                                        var shop = serverPartShopList.FirstOrDefault(p => p.SERVERPART_ID == serverpartId && (p.SERVERPARTSHOP_ID.ToString() ?? "") == childAssetsModel.SERVERPARTSHOP_ID);
                                                        if (shop != null)
                                                        {
                                                            childAssetsModel.BUSINESS_STATE = shop.BUSINESS_STATE;
                                                            serverPartShopList.Remove(shop);
                                                        }
                                                    }
                                                    childAssetsModel.SPREGIONTYPE_ID = regionTypeId;
                                                    childAssetsModel.SPREGIONTYPE_NAME = regionTypeName;
                                                    childAssetsModel.SPREGIONTYPE_INDEX = regionTypeIndex;
                                                    tempNestModel.children.Add(new NestingModel<PROPERTYASSETSExtendModel>()
                                                    {
                                                        node = childAssetsModel
                                                    });
                                                }
                                            }
                                        }

                                        #region 补充服务区商铺数据
                                        // Remaining non-transferred shops of this region become
                                        // pseudo-asset leaves. They are not removed here, so
                                        // inside this type loop every top-level type node of the
                                        // region lists them, and TotalCount rises once for each.
                                        var shopAssetsList0 = serverPartShopList.Where(p => p.SERVERPART_ID == serverpartId && p.BUSINESS_STATE != (int)BUSINESS_STATE.转让 && p.SHOPREGION == regionId).ToList();
                                        if (shopAssetsList0 != null && shopAssetsList0.Count > 0)
                                        {
                                            foreach (var shopAssetsModel in shopAssetsList0)
                                            {
                                                tempNestModel.children.Add(new NestingModel<PROPERTYASSETSExtendModel>()
                                                {
                                                    node = MapServerPartShopToAssetsModel(shopAssetsModel, regionTypeId, regionTypeName, regionTypeIndex)
                                                });
                                                TotalCount = TotalCount + 1;
                                            }
                                        }
                                        #endregion

                                        // Each type node's TOTAL_AREA is the area of parent assets
                                        // of exactly that type in this region and area.
                                        tempNestModel.node.TOTAL_AREA = parentAssetsModels.Where(p => p.SERVERPART_ID == serverpartId && p.PROPERTYASSETS_REGION == regionId && p.PROPERTYASSETS_TYPE == assetsType).Sum(p => p.PROPERTYASSETS_AREA);
                                        tempNestModel.node.PROPERTYASSETS_AREA = Math.Round(sum0, 2);
                                        tempNestModel0.children.Add(tempNestModel);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region 无资产数据

                                    // Regions without parent-type assets get one node with no
                                    // PROPERTYASSETS_TYPE set, listing every asset of the region
                                    // whatever its type.
                                    NestingModel<PROPERTYASSETSExtendModel> tempNestModel = new NestingModel<PROPERTYASSETSExtendModel>()
                                    {
                                        node = new PROPERTYASSETSExtendModel(),
                                        children = new List<NestingModel<PROPERTYASSETSExtendModel>>()
                                    };
                                    tempNestModel.node.SERVERPART_ID = serverpartId;
                                    tempNestModel.node.PROPERTYASSETS_REGION = (short)regionId.Value;
                                    tempNestModel.node.SPREGIONTYPE_ID = regionTypeId;
                                    tempNestModel.node.SPREGIONTYPE_NAME = regionTypeName;
                                    tempNestModel.node.SPREGIONTYPE_INDEX = regionTypeIndex;
                                    double sum0 = 0;
                                    var tempMapList = tempAssetsList.Where(p => p.SERVERPART_ID == serverpartId && p.PROPERTYASSETS_REGION == regionId).ToList();
                                    if (tempMapList.Count > 0)
                                    {
                                        // As above, only types above 100 count toward the area,
                                        // although assets of every type are listed as children.
                                        sum0 += tempMapList.Where(p => p.PROPERTYASSETS_TYPE.TryParseToInt() > 100).Sum(p => p.PROPERTYASSETS_AREA.GetValueOrDefault());
                                        foreach (var regionAssetsModel in tempMapList)
                                        {

                                            if (regionAssetsModel != null)
                                            {
                                                if (regionAssetsModel.SERVERPARTSHOP_ID != null)
                                                {
                                                    var shop = serverPartShopList.FirstOrDefault(p => p.SERVERPART_ID == serverpartId && (p.SERVERPARTSHOP_ID.ToString() ?? "") == regionAssetsModel.SERVERPARTSHOP_ID);
                                                    if (shop != null)
                                                    {
                                                        regionAssetsModel.BUSINESS_STATE = shop.BUSINESS_STATE;
                                                        serverPartShopList.Remove(shop);
                                                    }
                                                }
                                                regionAssetsModel.SPREGIONTYPE_ID = regionTypeId;
                                                regionAssetsModel.SPREGIONTYPE_NAME = regionTypeName;
                                                regionAssetsModel.SPREGIONTYPE_INDEX = regionTypeIndex;
                                                tempNestModel.children.Add(new NestingModel<PROPERTYASSETSExtendModel>()
                                                {
                                                    node = regionAssetsModel
                                                });
                                            }
                                        }
                                    }

                                    #region 补充服务区商铺数据
                                    // Leftover shops of the region are added once here, since this
                                    // branch builds a single node per region.
                                    var shopAssetsList0 = serverPartShopList.Where(p => p.SERVERPART_ID == serverpartId && p.BUSINESS_STATE != (int)BUSINESS_STATE.转让 && p.SHOPREGION == regionId).ToList();
                                    if (shopAssetsList0 != null && shopAssetsList0.Count > 0)
                                    {
                                        foreach (var shopAssetsModel in shopAssetsList0)
                                        {
                                            tempNestModel.children.Add(new NestingModel<PROPERTYASSETSExtendModel>()
                                            {
                                                node = MapServerPartShopToAssetsModel(shopAssetsModel, regionTypeId, regionTypeName, regionTypeIndex)
                                            });
                                            TotalCount = TotalCount + 1;
                                        }
                                    }
                                    #endregion

                                    tempNestModel.node.PROPERTYASSETS_AREA = Math.Round(sum0, 2);
                                    // TOTAL_AREA sums parent assets of the region without
                                    // filtering by type; in this branch that sum is zero, because
                                    // a region reaches here only when it holds no parent-type
                                    // assets.
                                    tempNestModel.node.TOTAL_AREA = parentAssetsModels.Where(p => p.SERVERPART_ID == serverpartId && p.PROPERTYASSETS_REGION == regionId).Sum(p => p.PROPERTYASSETS_AREA);
                                    tempNestModel0.children.Add(tempNestModel);
                                    #endregion
                                }
                            }

                            #endregion

                            regionTypeTreeModel.children.Add(tempNestModel0);
                        }
                    }

                    #region 尾部数据处理

                    // A region type with no service-area children is dropped, so region types
                    // whose areas had no assets never show up.
                    if (regionTypeTreeModel.children.Count > 0)
                    {
                        treeList.Add(regionTypeTreeModel);
                    }

                    #endregion

                    #endregion
                }

                #endregion
            }
            return treeList;
        }

        /// <summary>
        /// 商铺表数据映射服务资产
        /// </summary>
        /// <param name="shopModel"></param>
        /// <param name="regionTypeId"></param>
        /// <param name="regionTypeName"></param>
        /// <param name="regionTypeIndex"></param>
        /// <returns></returns>
        public static PROPERTYASSETSExtendModel MapServerPartShopToAssetsModel(SERVERPARTSHOPModel shopModel, int regionTypeId, string regionTypeName, int regionTypeIndex)
        {
            // Turns a shop into a pseudo asset so shops without an asset record can appear as tree
            // leaves. SHOPREGION is read with .Value, so callers must pass shops with a region, as
            // the tree filters guarantee. A null shop yields an empty model.
            PROPERTYASSETSExtendModel assetsModel = new PROPERTYASSETSExtendModel();
            if (shopModel != null)
            {
                assetsModel.SERVERPART_ID = shopModel.SERVERPART_ID;
                assetsModel.PROPERTYASSETS_REGION = (short)shopModel.SHOPREGION.Value;
                assetsModel.SERVERPARTSHOP_ID = shopModel.SERVERPARTSHOP_ID.ToString() ?? "";
                assetsModel.SHOPNAME = shopModel.SHOPNAME;
                assetsModel.BUSINESS_STATE = shopModel.BUSINESS_STATE;
                assetsModel.SPREGIONTYPE_ID = regionTypeId;
                assetsModel.SPREGIONTYPE_NAME = regionTypeName;
                assetsModel.SPREGIONTYPE_INDEX = regionTypeIndex;
            }
            return assetsModel;
        }

        /// <summary>
        /// Sums monthly revenue for service areas whose STATISTIC_TYPE equals AssetsType.商铺,
        /// counting only monthly rows in state 1, with optional service area and month filters. An
        /// aggregate without GROUP BY returns one row, so the list holds a single entry.
        /// </summary>
        public static List<RevenueAmountModel> GetAssetsRevenueAmountList(Transaction transaction, string searchMonth, string ServerpartIds)
        {
            List<RevenueAmountModel> resultList = new List<RevenueAmountModel>();

            string sql;

            string sqlWhere = "";
            string sqlWhereKeyWord = "";

            #region 取得数据

            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                // The B alias is the service area table, so the id filter applies to the joined
                // area rows.
                sqlWhere += " AND B.SERVERPART_ID IN (" + GetSafeIdString(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(searchMonth))
            {
                // The month goes through GetSafeIdString, so it must be a numeric month key; the
                // text is rendered as an integer before use.
                sqlWhere += " AND A.STATISTICS_MONTH = " + GetSafeIdString(searchMonth);
            }
            // The {0} placeholder receives the extra AND conditions; sqlWhereKeyWord is never
            // filled, so only sqlWhere contributes.
            sql = string.Format(
                @"SELECT 
                    SUM(A.REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(A.REVENUE_AMOUNT_A) AS REVENUE_AMOUNT_A ,
                    SUM(A.REVENUE_AMOUNT_B) AS REVENUE_AMOUNT_B 
                FROM 
	                PLATFORM_DASHBOARD.T_REVENUEMONTHLY A,
	                HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
	                A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.REVENUEMONTHLY_STATE = 1 AND B.STATISTIC_TYPE = " + (int)AssetsType.商铺 + @"  
                    {0}  ", sqlWhere + sqlWhereKeyWord);

            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                RevenueAmountModel searchRevenueModel = new RevenueAmountModel();
                searchRevenueModel.Revenue_Amount = dt.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal();
                searchRevenueModel.Revenue_Amount_A = dt.Rows[0]["REVENUE_AMOUNT_A"].TryParseToDecimal();
                searchRevenueModel.Revenue_Amount_B = dt.Rows[0]["REVENUE_AMOUNT_B"].TryParseToDecimal();
                resultList.Add(searchRevenueModel);
            }
            #endregion

            return resultList;
        }

        /// <summary>
        /// Builds, but does not run, one INSERT into T_PROPERTYASSETSLOG. The log id comes from its
        /// sequence and the time from SYSDATE. TABLE_NAME is always T_PROPERTYASSETS. Text
        /// arguments are quote-escaped, and changeType defaults to the 修改 value.
        /// </summary>
        public static string SQLStringFun(int id, string opType, string desc, string opValue, string opNewValue, int operateId, string operateName, int changeType = (int)LogsChangeType.修改)
        {
            string sql = string.Format(@"
                    INSERT INTO HIGHWAY_STORAGE.T_PROPERTYASSETSLOG
                         (PROPERTYASSETSLOG_ID,TABLE_NAME,TABLE_ID,CHANGE_TYPE,OPERATE_DATE,OPERATE_DESC,OPERATE_TYPE,OPERATE_VALUE,OPERATE_NEWVALUE,OPERATE_ID,OPERATE_NAME)
                    VALUES 
                        (HIGHWAY_STORAGE.SEQ_PROPERTYASSETSLOG.NEXTVAL,'{0}','{1}','{2}',SYSDATE,'{3}','{4}','{5}','{6}','{7}','{8}')",
            "T_PROPERTYASSETS", id, changeType, ToSqlText(desc), ToSqlText(opType), ToSqlText(opValue), ToSqlText(opNewValue), operateId, ToSqlText(operateName));

            return sql;
        }

        #region 子方法

        /// <summary>
        /// Null becomes "" and each single quote is doubled, e.g. it's becomes it''s, so the value
        /// can sit inside a quoted SQL or RowFilter literal.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// The input must not be null, because Split is called on it directly. Each comma piece is
        /// trimmed and rendered through TryParseToInt, e.g. " 5, 6" becomes "5,6".
        /// </summary>
        private static string GetSafeIdString(string ids)
        {
            return string.Join(",", ids.Split(',').Select(p => p.Trim().TryParseToInt().ToString()));
        }

        /// <summary>
        /// Builds a one-field log: desc gets ":[old]改为[new]，" appended, and the old and new values
        /// are each serialized as single-key JSON, e.g. {"PROPERTYASSETS_STATE":"有效"}. changeType
        /// only selects the OPERATE_TYPE text 修改, 新增 or 删除.
        /// </summary>
        private static string SQLStringFormatFun(int id, string opField, string desc, string opValue, string opNewValue, int operateId, string operateName, int changeType = (int)LogsChangeType.修改)
        {
            Dictionary<string, string> oldList = new Dictionary<string, string>();
            Dictionary<string, string> newList = new Dictionary<string, string>();
            desc += ":[" + opValue + "]改为[" + opNewValue + "]，";
            oldList.Add(opField, opValue);
            newList.Add(opField, opNewValue);
            string opType = "修改";
            if (changeType == (int)LogsChangeType.新增)
            {
                opType = "新增";
            }
            else if (changeType == (int)LogsChangeType.删除)
            {
                opType = "删除";
            }
            return SQLStringFun(id, opType, desc, JsonConvert.SerializeObject(oldList), JsonConvert.SerializeObject(newList), operateId, operateName);
        }

        /// <summary>
        /// Appends one change to the shared message and both dictionaries. Dictionary.Add throws on
        /// a repeated key, so each field may be recorded only once per log.
        /// </summary>
        private static string GetLogMessage(string opField, string desc, string opValue, string opNewValue, ref string logMessage, ref Dictionary<string, string> oldList, ref Dictionary<string, string> newList)
        {
            logMessage += desc + ":[" + opValue + "]改为[" + opNewValue + "]，";
            oldList.Add(opField, opValue);
            newList.Add(opField, opNewValue);
            return logMessage;
        }
        /// <summary>
        /// 修改日志
        /// </summary>
        /// <param name="model">原</param>
        /// <param name="newModel">修改</param>
        /// <returns></returns>
        private static string SQLStringLog(PROPERTYASSETSModel model, PROPERTYASSETSModel newModel)
        {
            // Compares the stored and new models field by field and returns "" when no tracked
            // field differs. The stored model must have an id and the new model an OPERATOR_ID,
            // both read with .Value. Staff and date fields are not compared.
            Dictionary<string, string> oldList = new Dictionary<string, string>();
            Dictionary<string, string> newList = new Dictionary<string, string>();
            string logMessage = string.Empty;
            int id = model.PROPERTYASSETS_ID.Value;
            int operateId = newModel.OPERATOR_ID.Value;
            string operateName = newModel.OPERATOR_NAME;

            if (model.SERVERPART_ID != newModel.SERVERPART_ID)
            {
                GetLogMessage("SERVERPART_ID", "服务区ID", model.SERVERPART_ID.ToString(), newModel.SERVERPART_ID.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_CODE != newModel.PROPERTYASSETS_CODE)
            {
                // The code is checked earlier to be non-empty on the new model.
                GetLogMessage("PROPERTYASSETS_CODE", "资产编码", model.PROPERTYASSETS_CODE.ToString(), newModel.PROPERTYASSETS_CODE.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_NAME != newModel.PROPERTYASSETS_NAME)
            {
                GetLogMessage("PROPERTYASSETS_NAME", "资产名称", model.PROPERTYASSETS_NAME, newModel.PROPERTYASSETS_NAME, ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_INFO != newModel.PROPERTYASSETS_INFO)
            {
                GetLogMessage("PROPERTYASSETS_INFO", "资产信息", model.PROPERTYASSETS_INFO, newModel.PROPERTYASSETS_INFO, ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_TYPE != newModel.PROPERTYASSETS_TYPE)
            {
                // Type and state are logged as readable names rather than numbers, through the two
                // lookup helpers below.
                GetLogMessage("PROPERTYASSETS_TYPE", "资产类型", GetPROPERTYASSETS_TYPE_Desc(model.PROPERTYASSETS_TYPE), GetPROPERTYASSETS_TYPE_Desc(newModel.PROPERTYASSETS_TYPE), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_REGION != newModel.PROPERTYASSETS_REGION)
            {
                // The null-conditional ToString makes a value that changes to or from null get
                // logged as an empty side.
                GetLogMessage("PROPERTYASSETS_REGION", "区域", model.PROPERTYASSETS_REGION?.ToString(), newModel.PROPERTYASSETS_REGION?.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_AREA != newModel.PROPERTYASSETS_AREA)
            {
                GetLogMessage("PROPERTYASSETS_AREA", "面积", model.PROPERTYASSETS_AREA?.ToString(), newModel.PROPERTYASSETS_AREA?.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_FEETYPE != newModel.PROPERTYASSETS_FEETYPE)
            {
                GetLogMessage("PROPERTYASSETS_FEETYPE", "费用类型", model.PROPERTYASSETS_FEETYPE?.ToString(), newModel.PROPERTYASSETS_FEETYPE?.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_AMOUNT != newModel.PROPERTYASSETS_AMOUNT)
            {
                GetLogMessage("PROPERTYASSETS_AMOUNT", "金额", model.PROPERTYASSETS_AMOUNT?.ToString(), newModel.PROPERTYASSETS_AMOUNT?.ToString(), ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_DESC != newModel.PROPERTYASSETS_DESC)
            {
                GetLogMessage("PROPERTYASSETS_DESC", "备注", model.PROPERTYASSETS_DESC, newModel.PROPERTYASSETS_DESC, ref logMessage, ref oldList, ref newList);
            }
            if (model.PROPERTYASSETS_STATE != newModel.PROPERTYASSETS_STATE)
            {
                GetLogMessage("PROPERTYASSETS_STATE", "状态", GetStates_Desc(model.PROPERTYASSETS_STATE), GetStates_Desc(newModel.PROPERTYASSETS_STATE), ref logMessage, ref oldList, ref newList);
            }
            // Both dictionaries grow together, so either count signals at least one change.
            if (oldList.Count > 0 || newList.Count > 0)
            {
                return SQLStringFun(id, "修改", logMessage, JsonConvert.SerializeObject(oldList), JsonConvert.SerializeObject(newList), operateId, operateName);
            }
            return "";
        }

        /// <summary>
        /// A null or unlisted type yields 其他. 特许经营 is logged under the label 餐饮区 rather than its
        /// own name.
        /// </summary>
        private static string GetPROPERTYASSETS_TYPE_Desc(int? assetsType)
        {
            string assetsTypeDesc = "其他";
            if (!assetsType.HasValue)
            {
                return assetsTypeDesc;
            }
            switch (assetsType.Value)
            {
                case (int)PROPERTYASSETS_TYPE.综合楼:
                    assetsTypeDesc = "综合楼";
                    break;
                case (int)PROPERTYASSETS_TYPE.商铺:
                    assetsTypeDesc = "商铺";
                    break;
                case (int)PROPERTYASSETS_TYPE.仓库:
                    assetsTypeDesc = "仓库";
                    break;
                case (int)PROPERTYASSETS_TYPE.特许经营:
                    assetsTypeDesc = "餐饮区";
                    break;
                case (int)PROPERTYASSETS_TYPE.开水间:
                    assetsTypeDesc = "开水间";
                    break;
                case (int)PROPERTYASSETS_TYPE.公共区:
                    assetsTypeDesc = "公共区";
                    break;
                case (int)PROPERTYASSETS_TYPE.厕所:
                    assetsTypeDesc = "厕所";
                    break;
            }
            return assetsTypeDesc;
        }
        /// <summary>
        /// A null or unlisted state yields 无效, the same text as the 无效 state itself, so the log
        /// cannot tell them apart.
        /// </summary>
        private static string GetStates_Desc(int? states)
        {
            string statesDesc = "无效";
            if (!states.HasValue)
            {
                return statesDesc;
            }
            switch (states.Value)
            {
                case (int)PROPERTYASSETS_STATE.无效:
                    statesDesc = "无效";
                    break;
                case (int)PROPERTYASSETS_STATE.有效:
                    statesDesc = "有效";
                    break;
                case (int)PROPERTYASSETS_STATE.闲置:
                    statesDesc = "闲置";
                    break;
            }
            return statesDesc;
        }
        #endregion
    }
}
