/*
 * Manages cooperating-merchant records and the receivable figures reported for them. It lists,
 * reads, saves and soft-deletes merchant rows and builds dropdown options from either merchants or
 * contract second parties. It also builds a paged receivables list, a per-merchant receivables
 * detail, a nested merchant-to-project report and a brand receivables board. Methods that reach
 * the database take the caller's Transaction and build new business objects on it. Most list
 * methods load a whole table, then filter, sort and page it in memory through DataView. The
 * receivables methods share account rows from BUSINESSPROJECTHelper.GetBusinessProjectAccountList;
 * the detail method calls GetRevenueSplit for each project, and the report calls GetAccountDetails
 * for per-type sums.
 */
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using AlsaRen.Common.Config;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper: no member keeps data between calls, and the helper never commits,
    /// so the caller's Transaction decides whether writes made here persist.
    /// </summary>
    public class COOPMERCHANTSHelper
    {
        #region 合作商管理 列表
        /// <summary>
        /// Loads every row matching the search parameter, then applies the keyword as an in-memory
        /// filter, sorts, counts and pages. TotalCount receives the row count after the keyword
        /// filter and before paging, so a pager sees the full match count while the list holds one
        /// page.
        /// </summary>
        public static List<COOPMERCHANTSModel> GetCOOPMERCHANTSList(Transaction transaction, ref int TotalCount, SearchModel<COOPMERCHANTSModel> searchModel)
        {
            List<COOPMERCHANTSModel> list = new List<COOPMERCHANTSModel>();
            string WhereSql = "";
            string WhereOrSql = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL can return an empty string when nothing is set; the WHERE prefix is
                // added only for a non-empty result, so an empty condition loads the whole table.
                WhereSql = OperationDataHelper<COOPMERCHANTSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (WhereSql != "")
                {
                    WhereSql = "WHERE " + WhereSql;
                }
            }
            // The table is filled before the keyword filter is built, because the keyword filter
            // works on the DataView of this loaded table rather than in SQL.
            System.Data.DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.COOPMERCHANTS(transaction).FillDataTable(WhereSql);
            // Key is a comma-separated list of column names that share one search value.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // Example: Key "COOPMERCHANTS_NAME,BANK_NAME" with Value "abc" gives
                    // "COOPMERCHANTS_NAME like '%abc%' or BANK_NAME like '%abc%'". Each name has
                    // to be a column of the loaded table, or the DataView cannot evaluate the
                    // filter.
                    WhereOrSql += (WhereOrSql == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (WhereOrSql != "")
            {
                // The row filter is only set when at least one keyword clause was built, leaving
                // the view unfiltered otherwise.
                dt.DefaultView.RowFilter = WhereOrSql;
            }
            // With no SortStr the newest OPERATE_DATE comes first; a supplied SortStr goes
            // straight to DataView.Sort, so it must use existing column names with an optional asc
            // or desc.
            dt.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
            // ToTable turns the filtered, sorted view into a new table, so the count and the
            // paging below work on the visible rows in their sorted order.
            dt = dt.DefaultView.ToTable();
            // Counted before GetDataTableWithPageSize cuts the table down to one page.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drData in dt.Rows)
            {
                COOPMERCHANTSModel entity = new COOPMERCHANTSModel();
                // Numeric columns go through TryParseToInt, while text columns use ToString, which
                // turns DBNull into an empty string.
                entity.COOPMERCHANTS_ID = drData["COOPMERCHANTS_ID"].TryParseToInt();
                entity.COOPMERCHANTS_PID = drData["COOPMERCHANTS_PID"].TryParseToInt();
                entity.OWNERUNIT_ID = drData["OWNERUNIT_ID"].TryParseToInt();
                entity.OWNERUNIT_NAME = drData["OWNERUNIT_NAME"].ToString();
                entity.PROVINCE_CODE = drData["PROVINCE_CODE"].TryParseToInt();
                entity.COOPMERCHANTS_NATURE = drData["COOPMERCHANTS_NATURE"].TryParseToInt();
                entity.COOPMERCHANTS_TYPE = drData["COOPMERCHANTS_TYPE"].ToString();
                entity.COOPMERCHANTS_CODE = drData["COOPMERCHANTS_CODE"].ToString();
                entity.COOPMERCHANTS_NAME = drData["COOPMERCHANTS_NAME"].ToString();
                entity.COOPMERCHANTS_EN = drData["COOPMERCHANTS_EN"].ToString();
                entity.TAXPAYER_IDENTIFYCODE = drData["TAXPAYER_IDENTIFYCODE"].ToString();
                entity.COOPMERCHANTS_DRAWER = drData["COOPMERCHANTS_DRAWER"].ToString();
                entity.BANK_NAME = drData["BANK_NAME"].ToString();
                entity.BANK_ACCOUNT = drData["BANK_ACCOUNT"].ToString();
                entity.COOPMERCHANTS_LINKMAN = drData["COOPMERCHANTS_LINKMAN"].ToString();
                entity.COOPMERCHANTS_TELEPHONE = drData["COOPMERCHANTS_TELEPHONE"].ToString();
                entity.COOPMERCHANTS_MOBILEPHONE = drData["COOPMERCHANTS_MOBILEPHONE"].ToString();
                entity.COOPMERCHANTS_ADDRESS = drData["COOPMERCHANTS_ADDRESS"].ToString();
                entity.COOPMERCHANTS_STATE = drData["COOPMERCHANTS_STATE"].TryParseToInt();
                entity.STAFF_ID = drData["STAFF_ID"].TryParseToInt();
                entity.STAFF_NAME = drData["STAFF_NAME"].ToString();
                entity.OPERATE_DATE = drData["OPERATE_DATE"].TryParseToDateTime();
                entity.COOPMERCHANTS_DESC = drData["COOPMERCHANTS_DESC"].ToString();
                entity.MERCHANTTYPE_ID = drData["MERCHANTTYPE_ID"].TryParseToInt();
                entity.MERCHANTTYPE_NAME = drData["MERCHANTTYPE_NAME"].ToString();
                entity.COOPMERCHANTS_BRAND = drData["COOPMERCHANTS_BRAND"].ToString();
                string LinkmanInfo = "";
                // Runs one extra query per row on the page, ordered by OPERATE_DATE descending, so
                // the first linker returned is the most recently operated one.
                foreach (var linkerObj in new COOPMERCHANTS_LINKER(transaction).FillCollection("WHERE COOPMERCHANTS_ID = " + drData["COOPMERCHANTS_ID"]?.ToString() + " ORDER BY OPERATE_DATE DESC"))
                {
                    LinkmanInfo += (LinkmanInfo == "" ? "" : ",")
                                    + linkerObj.LINKER_NAME
                                    + (string.IsNullOrWhiteSpace(linkerObj.LINKER_MOBILEPHONE)
                                        ? string.IsNullOrWhiteSpace(linkerObj.LINKER_TELEPHONE)
                                            ? ""
                                            : "【" + linkerObj.LINKER_TELEPHONE + "】"
                                        : "【" + linkerObj.LINKER_MOBILEPHONE + "】");
                    entity.LINKER_NAME = linkerObj.LINKER_NAME;
                    // The contact number prefers the mobile phone, falls back to the telephone,
                    // and becomes an empty string when both are blank.
                    entity.LINKER_MOBILEPHONE = string.IsNullOrWhiteSpace(linkerObj.LINKER_MOBILEPHONE)
                                                    ? string.IsNullOrWhiteSpace(linkerObj.LINKER_TELEPHONE)
                                                        ? ""
                                                        : linkerObj.LINKER_TELEPHONE
                                                    : linkerObj.LINKER_MOBILEPHONE;
                    // The loop stops after the first linker, so only the newest linker fills
                    // LINKER_NAME and LINKER_MOBILEPHONE; a merchant without linker rows leaves
                    // both unset.
                    break;
                }
                list.Add(entity);
            }
            return list;
        }
        #endregion

        #region 合作商管理 详情
        /// <summary>
        /// Reads one merchant by key together with its brands; when Select finds no row, the new
        /// model is returned with every field left at its default and BrandList not created.
        /// </summary>
        public static COOPMERCHANTSModel GetCOOPMERCHANTSDetail(Transaction transaction, int COOPMERCHANTSId)
        {
            COOPMERCHANTSModel dataModel = new COOPMERCHANTSModel();
            COOPMERCHANTS _COOPMERCHANTS = new COOPMERCHANTS(transaction);
            _COOPMERCHANTS.COOPMERCHANTS_ID = COOPMERCHANTSId;
            // Select loads the row for the key set just above and reports whether it was found.
            if (_COOPMERCHANTS.Select())
            {
                dataModel.COOPMERCHANTS_ID = _COOPMERCHANTS.COOPMERCHANTS_ID;
                dataModel.COOPMERCHANTS_PID = _COOPMERCHANTS.COOPMERCHANTS_PID;
                dataModel.OWNERUNIT_ID = _COOPMERCHANTS.OWNERUNIT_ID;
                dataModel.OWNERUNIT_NAME = _COOPMERCHANTS.OWNERUNIT_NAME;
                dataModel.PROVINCE_CODE = _COOPMERCHANTS.PROVINCE_CODE;
                dataModel.COOPMERCHANTS_NATURE = _COOPMERCHANTS.COOPMERCHANTS_NATURE;
                dataModel.COOPMERCHANTS_TYPE = _COOPMERCHANTS.COOPMERCHANTS_TYPE;
                dataModel.COOPMERCHANTS_CODE = _COOPMERCHANTS.COOPMERCHANTS_CODE;
                dataModel.COOPMERCHANTS_NAME = _COOPMERCHANTS.COOPMERCHANTS_NAME;
                dataModel.COOPMERCHANTS_EN = _COOPMERCHANTS.COOPMERCHANTS_EN;
                dataModel.TAXPAYER_IDENTIFYCODE = _COOPMERCHANTS.TAXPAYER_IDENTIFYCODE;
                dataModel.COOPMERCHANTS_DRAWER = _COOPMERCHANTS.COOPMERCHANTS_DRAWER;
                dataModel.BANK_NAME = _COOPMERCHANTS.BANK_NAME;
                dataModel.BANK_ACCOUNT = _COOPMERCHANTS.BANK_ACCOUNT;
                dataModel.COOPMERCHANTS_LINKMAN = _COOPMERCHANTS.COOPMERCHANTS_LINKMAN;
                dataModel.COOPMERCHANTS_TELEPHONE = _COOPMERCHANTS.COOPMERCHANTS_TELEPHONE;
                dataModel.COOPMERCHANTS_MOBILEPHONE = _COOPMERCHANTS.COOPMERCHANTS_MOBILEPHONE;
                dataModel.COOPMERCHANTS_ADDRESS = _COOPMERCHANTS.COOPMERCHANTS_ADDRESS;
                dataModel.COOPMERCHANTS_STATE = _COOPMERCHANTS.COOPMERCHANTS_STATE;
                dataModel.STAFF_ID = _COOPMERCHANTS.STAFF_ID;
                dataModel.STAFF_NAME = _COOPMERCHANTS.STAFF_NAME;
                dataModel.OPERATE_DATE = _COOPMERCHANTS.OPERATE_DATE;
                dataModel.COOPMERCHANTS_DESC = _COOPMERCHANTS.COOPMERCHANTS_DESC;
                dataModel.MERCHANTTYPE_ID = _COOPMERCHANTS.MERCHANTTYPE_ID;
                dataModel.MERCHANTTYPE_NAME = _COOPMERCHANTS.MERCHANTTYPE_NAME;
                dataModel.COOPMERCHANTS_BRAND = _COOPMERCHANTS.COOPMERCHANTS_BRAND;
                // BrandList is only created on the found path, so callers must handle a null list
                // for a missing merchant.
                dataModel.BrandList = new List<CommonTypeModel>();
                // Brands are reached through the relation table T_RTCOOPMERCHANTS, whose
                // BUSINESS_BRAND column is joined to T_BRAND.BRAND_ID; the key comes from the
                // loaded object, so only a number is placed in the SQL.
                string BrandSql = $@"SELECT
                    B.BRAND_ID,B.BRAND_INDEX, B.BRAND_NAME, B.BRAND_INTRO
                    FROM
                        COOP_MERCHANT.T_RTCOOPMERCHANTS A,
                        COOP_MERCHANT.T_BRAND B
                    WHERE
                        A.BUSINESS_BRAND = B.BRAND_ID AND
                        A.COOPMERCHANTS_ID = {_COOPMERCHANTS.COOPMERCHANTS_ID} ";
                var brandTable = new BRAND(transaction).ExecuteDataTable(BrandSql);
                // An empty filter with a sort string returns every row, ordered by BRAND_INDEX and
                // then BRAND_ID.
                foreach (var drData in brandTable.Select("", "BRAND_INDEX,BRAND_ID"))
                {
                    CommonTypeModel brandModel = new CommonTypeModel();
                    brandModel.label = TypeParseExtenions.TryParseToString(drData["BRAND_NAME"]);
                    brandModel.value = TypeParseExtenions.TryParseToInt(drData["BRAND_ID"]);
                    brandModel.ico = TypeParseExtenions.TryParseToString(drData["BRAND_INTRO"]);
                    // Relative icon paths are made absolute: "/img/a.png" becomes
                    // AppSettings.CoopMerchantUrls followed by "/img/a.png". Values that do not
                    // start with "/" are kept as they are.
                    if (!string.IsNullOrWhiteSpace(brandModel.ico)
                        && brandModel.ico.StartsWith("/"))
                    {
                        brandModel.ico = AppSettings.CoopMerchantUrls + brandModel.ico;
                    }
                    dataModel.BrandList.Add(brandModel);
                }
            }
            return dataModel;
        }
        #endregion

        #region 合作商管理 增加修改
        /// <summary>
        /// Inserts or updates a merchant after a duplicate-name check; resMsg is only written when
        /// the method returns false for a reason it detects. On insert the new key is copied back
        /// into coopmerchantsModel.
        /// </summary>
        public static bool SynchroCOOPMERCHANTS(Transaction transaction, COOPMERCHANTSModel coopmerchantsModel, ref string resMsg)
        {
            bool blResval = true;
            COOPMERCHANTS _COOPMERCHANTS = new COOPMERCHANTS(transaction);
            // Counts active rows (COOPMERCHANTS_STATE = 1) with the same name. When updating, the
            // record itself is excluded by its ID, and with a PROVINCE_CODE the check is limited
            // to that province. Doubling single quotes keeps names such as O'Neil as literal text,
            // and a null name compares against ''.
            if (_COOPMERCHANTS.GetCount($@"WHERE COOPMERCHANTS_STATE = 1 AND COOPMERCHANTS_NAME = '{coopmerchantsModel.COOPMERCHANTS_NAME?.Replace("'", "''")}'"
                                                + (!coopmerchantsModel.COOPMERCHANTS_ID.HasValue ? "" : " AND COOPMERCHANTS_ID <> " + coopmerchantsModel.COOPMERCHANTS_ID.ToString())
                                                + (!coopmerchantsModel.PROVINCE_CODE.HasValue ? "" : " AND PROVINCE_CODE = " + coopmerchantsModel.PROVINCE_CODE.ToString())
                ) > 0)
            {
                // Any match stops the save before writing, with a message that the merchant
                // already exists and must not be entered twice; rows set to state 0 by
                // DeleteCOOPMERCHANTS never count as duplicates.
                resMsg = "商户信息已存在，请勿重复录入！";
                return false;
            }
            // A model with an ID is treated as an update and must match an existing row; a missing
            // row yields false with an "update failed, record does not exist" message.
            if (coopmerchantsModel.COOPMERCHANTS_ID.HasValue)
            {
                _COOPMERCHANTS.COOPMERCHANTS_ID = coopmerchantsModel.COOPMERCHANTS_ID;
                if (_COOPMERCHANTS.Select())
                {
                    // The existing row is loaded first so that SynchroModelToObject overwrites its
                    // fields while the loaded key stays in place for Update.
                    SynchroModelToObject(_COOPMERCHANTS, coopmerchantsModel);
                    _COOPMERCHANTS.Update();
                }
                else
                {
                    blResval = false;
                    resMsg = "更新失败，数据不存在！";
                }
            }
            else
            {
                // On insert no row is loaded, so the business object carries only the fields
                // copied from the model.
                SynchroModelToObject(_COOPMERCHANTS, coopmerchantsModel);
                _COOPMERCHANTS.Insert();
                // Whatever COOPMERCHANTS_ID the business object holds after Insert is written back
                // into the caller's model, letting the caller use the new record's key.
                coopmerchantsModel.COOPMERCHANTS_ID = _COOPMERCHANTS.COOPMERCHANTS_ID;
            }
            return blResval;
        }

        /// <summary>
        /// 同步字段
        /// </summary>
        /// <param name="_COOPMERCHANTS"></param>
        /// <param name="coopmerchantsModel"></param>
        public static void SynchroModelToObject(COOPMERCHANTS _COOPMERCHANTS, COOPMERCHANTSModel coopmerchantsModel)
        {
            // Copies every mapped field except COOPMERCHANTS_ID as-is, so a property left null in
            // the model is written as null and a partially filled model clears the omitted columns
            // on Update.
            _COOPMERCHANTS.COOPMERCHANTS_PID = coopmerchantsModel.COOPMERCHANTS_PID;
            _COOPMERCHANTS.OWNERUNIT_ID = coopmerchantsModel.OWNERUNIT_ID;
            _COOPMERCHANTS.OWNERUNIT_NAME = coopmerchantsModel.OWNERUNIT_NAME;
            _COOPMERCHANTS.PROVINCE_CODE = coopmerchantsModel.PROVINCE_CODE;
            _COOPMERCHANTS.COOPMERCHANTS_NATURE = coopmerchantsModel.COOPMERCHANTS_NATURE;
            _COOPMERCHANTS.COOPMERCHANTS_TYPE = coopmerchantsModel.COOPMERCHANTS_TYPE;
            _COOPMERCHANTS.COOPMERCHANTS_CODE = coopmerchantsModel.COOPMERCHANTS_CODE;
            _COOPMERCHANTS.COOPMERCHANTS_NAME = coopmerchantsModel.COOPMERCHANTS_NAME;
            _COOPMERCHANTS.COOPMERCHANTS_EN = coopmerchantsModel.COOPMERCHANTS_EN;
            _COOPMERCHANTS.TAXPAYER_IDENTIFYCODE = coopmerchantsModel.TAXPAYER_IDENTIFYCODE;
            _COOPMERCHANTS.COOPMERCHANTS_DRAWER = coopmerchantsModel.COOPMERCHANTS_DRAWER;
            _COOPMERCHANTS.BANK_NAME = coopmerchantsModel.BANK_NAME;
            _COOPMERCHANTS.BANK_ACCOUNT = coopmerchantsModel.BANK_ACCOUNT;
            _COOPMERCHANTS.COOPMERCHANTS_LINKMAN = coopmerchantsModel.COOPMERCHANTS_LINKMAN;
            _COOPMERCHANTS.COOPMERCHANTS_TELEPHONE = coopmerchantsModel.COOPMERCHANTS_TELEPHONE;
            _COOPMERCHANTS.COOPMERCHANTS_MOBILEPHONE = coopmerchantsModel.COOPMERCHANTS_MOBILEPHONE;
            _COOPMERCHANTS.COOPMERCHANTS_ADDRESS = coopmerchantsModel.COOPMERCHANTS_ADDRESS;
            _COOPMERCHANTS.COOPMERCHANTS_STATE = coopmerchantsModel.COOPMERCHANTS_STATE;
            _COOPMERCHANTS.STAFF_ID = coopmerchantsModel.STAFF_ID;
            _COOPMERCHANTS.STAFF_NAME = coopmerchantsModel.STAFF_NAME;
            _COOPMERCHANTS.OPERATE_DATE = coopmerchantsModel.OPERATE_DATE;
            _COOPMERCHANTS.COOPMERCHANTS_DESC = coopmerchantsModel.COOPMERCHANTS_DESC;
            _COOPMERCHANTS.MERCHANTTYPE_ID = coopmerchantsModel.MERCHANTTYPE_ID;
            _COOPMERCHANTS.MERCHANTTYPE_NAME = coopmerchantsModel.MERCHANTTYPE_NAME;
            _COOPMERCHANTS.COOPMERCHANTS_BRAND = coopmerchantsModel.COOPMERCHANTS_BRAND;
        }
        #endregion

        #region 合作商管理 删除
        /// <summary>
        /// 合作商管理 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="COOPMERCHANTSId">合作商ID</param>
        /// <returns>true 成功，false 失败</returns>
        public static bool DeleteCOOPMERCHANTS(Transaction transaction, int? COOPMERCHANTSId)
        {
            // Soft delete: the row stays in the table with COOPMERCHANTS_STATE set to 0. The
            // result is false for a null ID or a key with no row; otherwise it is whatever Update
            // returns.
            bool blResval = false;
            if (COOPMERCHANTSId.HasValue)
            {
                COOPMERCHANTS _COOPMERCHANTS = new COOPMERCHANTS(transaction);
                _COOPMERCHANTS.COOPMERCHANTS_ID = COOPMERCHANTSId;
                if (_COOPMERCHANTS.Select())
                {
                    // State 0 takes the merchant out of the active set used by the duplicate check
                    // in SynchroCOOPMERCHANTS.
                    _COOPMERCHANTS.COOPMERCHANTS_STATE = 0;
                    blResval = _COOPMERCHANTS.Update();
                }
            }
            return blResval;
        }
        #endregion

        #region 合作商管理 下拉框
        /// <summary>
        /// Builds label/value pairs in one of two modes. With a ServerpartId the options are
        /// contract second parties linked to that serverpart, and their value is the plain ID text.
        /// Without it the options are merchants filtered by province, owner unit and state, and
        /// their value comes from ToEncrypt. CoopMerchantsName only filters the first mode.
        /// </summary>
        public static List<CommonModel> GetCoopMerchantsDDL(Transaction transaction, int? ProvinceCode, int? OwnerUnitId, int? CoopMerchantsState, int? ServerpartId,string CoopMerchantsName)
        {
            List<CommonModel> list = new List<CommonModel>();
            // The serverpart mode is chosen first, so ProvinceCode, OwnerUnitId and
            // CoopMerchantsState are ignored whenever ServerpartId has a value.
            if (ServerpartId.HasValue)
            {
                // Keeps contracts whose COMPACT_STATE is not 0 and whose SECONDPART_ID is not -1,
                // linked through T_RTREGISTERCOMPACT to the serverpart; GROUP BY makes each
                // SECONDPART_ID and SECONDPART_NAME pair appear once even when several contracts
                // share it.
                string Sql = $@"SELECT SECONDPART_ID,SECONDPART_NAME 
                    FROM CONTRACT_STORAGE.T_REGISTERCOMPACT A 
                    WHERE A.COMPACT_STATE <> 0 AND A.SECONDPART_ID <> -1 AND 
                        EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT B 
                        WHERE A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND B.SERVERPART_ID = {ServerpartId}) 
                    GROUP BY 
                        SECONDPART_ID,SECONDPART_NAME";
                var dataTable = new REGISTERCOMPACT(transaction).ExecuteDataTable(Sql);
                // The name filter runs in memory on the grouped result, then ToTable keeps only
                // the matching rows before they are sorted by name.
                if (!string.IsNullOrWhiteSpace(CoopMerchantsName))
                {
                    dataTable.DefaultView.RowFilter = "SECONDPART_NAME like '%" + CoopMerchantsName + "%'";
                    dataTable=dataTable.DefaultView.ToTable();
                }
                foreach (DataRow plazaDr in dataTable.Select("", "SECONDPART_NAME"))
                {
                    CommonModel commonModel = new CommonModel
                    {
                        label = plazaDr["SECONDPART_NAME"].ToString(),
                        value = plazaDr["SECONDPART_ID"].ToString()
                    };

                    list.Add(commonModel);
                }
            }
            else
            {
                // Each present filter adds "WHERE " when it is the first clause and " AND " after
                // that.
                string WhereSql = "";
                if (ProvinceCode.HasValue)
                {
                    // Example: ProvinceCode 340000 and CoopMerchantsState 1 give "WHERE
                    // PROVINCE_CODE = 340000 AND COOPMERCHANTS_STATE = 1"; with no filters the
                    // string stays empty and every merchant is loaded.
                    WhereSql += $@"{(WhereSql == "" ? "WHERE " : " AND ")}PROVINCE_CODE = {ProvinceCode.ToString()}";
                }
                if (OwnerUnitId.HasValue)
                {
                    WhereSql += $@"{(WhereSql == "" ? "WHERE " : " AND ")}OWNERUNIT_ID = {OwnerUnitId.ToString()}";
                }
                if (CoopMerchantsState.HasValue)
                {
                    WhereSql += $@"{(WhereSql == "" ? "WHERE " : " AND ")}COOPMERCHANTS_STATE = {CoopMerchantsState.ToString()}";
                }
                System.Data.DataTable dtCoopMerchant = new COOPMERCHANTS(transaction).FillDataTable(WhereSql);
                foreach (DataRow plazaDr in dtCoopMerchant.Select("", "COOPMERCHANTS_NAME"))
                {
                    // The label is the merchant name and the value is the ID passed through
                    // ToEncrypt, so consumers of this mode receive the ToEncrypt form rather than
                    // the raw number.
                    CommonModel commonModel = new CommonModel
                    {
                        label = plazaDr["COOPMERCHANTS_NAME"].ToString(),
                        value = plazaDr["COOPMERCHANTS_ID"].ToEncrypt()
                    };
                    list.Add(commonModel);
                }
            }
            return list;
        }
        #endregion

        #region 合作商收账情况 列表
        /// <summary>
        /// Builds one row per merchant with receivable totals, then filters by name and outstanding
        /// balance, sorts, counts and pages. Amounts are summed in stored units and only divided by
        /// 10000 when copied into the models.
        /// </summary>
        public static List<MerchantsReceivablesModel> GetMerchantsReceivablesList(Transaction transaction, ref int TotalCount, int? ProvinceCode, string MerchantsId, string MerchantsName, int? ShowJustPayable, int PageIndex, int PageSize, string SortStr)
        {
            List<MerchantsReceivablesModel> list = new List<MerchantsReceivablesModel>();
            // Account rows are fetched with today's date in yyyyMMdd form, optionally narrowed to
            // the single merchant given by MerchantsId.
            var accountList = BUSINESSPROJECTHelper.GetBusinessProjectAccountList(transaction, DateTime.Now.ToString("yyyyMMdd"), MerchantsId);
            // DecryptNumericId turns MerchantsId into a bare number or into NULL, and NULL makes
            // the ID comparison match no rows.
            var dt = new COOPMERCHANTS(transaction).FillDataTable("WHERE PROVINCE_CODE = " + ProvinceCode.ToString() + (string.IsNullOrWhiteSpace(MerchantsId) ? "" : " AND COOPMERCHANTS_ID = " + DecryptNumericId(MerchantsId)));
            // Clone copies only the schema, so the new table starts empty; a DataColumn's type can
            // only be changed while the column holds no data, which is why the type change follows
            // the clone directly.
            DataTable newDt = dt.Clone();
            // COOPMERCHANTS_NATURE becomes text because each row receives a dictionary name below
            // in place of the stored code.
            newDt.Columns["COOPMERCHANTS_NATURE"].DataType = typeof(string);
            newDt.Columns.Add("PROJECT_SIGNCOUNT", typeof(int));
            newDt.Columns.Add("ACCOUNT_AMOUNT", typeof(decimal));
            newDt.Columns.Add("ACTUAL_PAYMENT", typeof(decimal));
            newDt.Columns.Add("CURRENTBALANCE", typeof(decimal));
            newDt.Columns.Add("UNDISTRIBUTED_AMOUNT", typeof(decimal));
            foreach (var drData in dt.Rows.OfType<DataRow>())
            {
                // Merchants whose MERCHANTTYPE_ID is "2000" are skipped when they have no account
                // rows; every other merchant is kept even without accounts.
                if (drData["MERCHANTTYPE_ID"].ToString() == "2000"
                    && accountList.Select("MERCHANTS_ID = " + drData["COOPMERCHANTS_ID"]?.ToString()).Length == 0)
                {
                    continue;
                }
                DataRow dr = newDt.NewRow();
                dr["COOPMERCHANTS_ID"] = drData["COOPMERCHANTS_ID"];
                dr["COOPMERCHANTS_NAME"] = drData["COOPMERCHANTS_NAME"];
                dr["MERCHANTTYPE_NAME"] = drData["MERCHANTTYPE_NAME"];
                // Replaces the stored nature code with its name from the MERCHANTS_NATURE
                // dictionary, looked up once per merchant.
                dr["COOPMERCHANTS_NATURE"] = DictionaryHelper.GetFieldEnumName("MERCHANTS_NATURE", drData["COOPMERCHANTS_NATURE"].ToString(), transaction);
                dr["BANK_NAME"] = drData["BANK_NAME"];
                dr["BANK_ACCOUNT"] = drData["BANK_ACCOUNT"];
                dr["COOPMERCHANTS_LINKMAN"] = drData["COOPMERCHANTS_LINKMAN"];
                dr["COOPMERCHANTS_MOBILEPHONE"] = drData["COOPMERCHANTS_MOBILEPHONE"];
                // Counts distinct pairs of MERCHANTS_ID and PROJECT_SIGNID, so several account
                // rows for one signing count once. Example: sign IDs A, A and B for one merchant
                // give 2. The distinct table is rebuilt for each merchant.
                dr["PROJECT_SIGNCOUNT"] = accountList.DefaultView
                                                        .ToTable(true, "MERCHANTS_ID", "PROJECT_SIGNID")
                                                        .Select("MERCHANTS_ID = " + dr["COOPMERCHANTS_ID"]?.ToString()).Length;
                // Compute sums ACCOUNT_AMOUNT over this merchant's account rows; with no matching
                // rows DataTable.Compute returns DBNull.
                dr["ACCOUNT_AMOUNT"] = accountList.Compute("sum(ACCOUNT_AMOUNT)", "MERCHANTS_ID = " + dr["COOPMERCHANTS_ID"]?.ToString());
                dr["ACTUAL_PAYMENT"] = accountList.Compute("sum(ACTUAL_PAYMENT)", "MERCHANTS_ID = " + dr["COOPMERCHANTS_ID"]?.ToString());
                // An overpayment is split off: ACCOUNT_AMOUNT 1000 with ACTUAL_PAYMENT 1200 gives
                // UNDISTRIBUTED_AMOUNT 200, ACTUAL_PAYMENT capped at 1000 and CURRENTBALANCE 0.
                if (dr["ACTUAL_PAYMENT"].TryParseToDecimal() > dr["ACCOUNT_AMOUNT"].TryParseToDecimal())
                {
                    dr["UNDISTRIBUTED_AMOUNT"] = dr["ACTUAL_PAYMENT"].TryParseToDecimal() - dr["ACCOUNT_AMOUNT"].TryParseToDecimal();
                    dr["ACTUAL_PAYMENT"] = dr["ACCOUNT_AMOUNT"];
                    dr["CURRENTBALANCE"] = 0;
                }
                else
                {
                    // Otherwise the balance is what remains unpaid: 1000 billed with 300 paid
                    // gives CURRENTBALANCE 700 and UNDISTRIBUTED_AMOUNT 0. In both branches
                    // ACTUAL_PAYMENT plus CURRENTBALANCE equals ACCOUNT_AMOUNT.
                    dr["CURRENTBALANCE"] = dr["ACCOUNT_AMOUNT"].TryParseToDecimal() - dr["ACTUAL_PAYMENT"].TryParseToDecimal();
                    dr["UNDISTRIBUTED_AMOUNT"] = 0;
                }
                newDt.Rows.Add(dr);
            }
            // When no merchant row was built, the method returns an empty list and leaves
            // TotalCount as the caller passed it.
            if (newDt.Rows.Count > 0)
            {
                string WhereOrSql = "";
                if (!string.IsNullOrWhiteSpace(MerchantsName))
                {
                    // Filters are joined with "and"; a name filter keeps rows whose
                    // COOPMERCHANTS_NAME contains MerchantsName.
                    WhereOrSql += (WhereOrSql == "" ? "" : " and ") + "COOPMERCHANTS_NAME like '%" + MerchantsName + "%'";
                }
                // Only the value 1 turns on the outstanding-only filter; a null ShowJustPayable
                // compares as false.
                if (ShowJustPayable == 1)
                {
                    WhereOrSql += (WhereOrSql == "" ? "" : " and ") + "CURRENTBALANCE > 0";
                }
                if (WhereOrSql != "")
                {
                    newDt.DefaultView.RowFilter = WhereOrSql;
                }
                if (string.IsNullOrWhiteSpace(SortStr))
                {
                    SortStr = "CURRENTBALANCE desc";
                }
                // By default the largest outstanding balance comes first; sorting happens on the
                // unscaled values, which keeps the same order as the scaled ones.
                newDt.DefaultView.Sort = SortStr;
                newDt = newDt.DefaultView.ToTable();
                TotalCount = newDt.Rows.Count;
                newDt = newDt.GetDataTableWithPageSize(PageSize, PageIndex);
                foreach (DataRow drData in newDt.Rows)
                {
                    MerchantsReceivablesModel entity = new MerchantsReceivablesModel();
                    // The ID is returned through ToEncrypt here, while GetCOOPMERCHANTSList
                    // returns the raw integer ID.
                    entity.COOPMERCHANTS_ID = drData["COOPMERCHANTS_ID"].ToEncrypt();
                    entity.COOPMERCHANTS_NAME = drData["COOPMERCHANTS_NAME"].ToString();
                    entity.COOPMERCHANTS_TYPENAME = drData["MERCHANTTYPE_NAME"].ToString();
                    entity.COOPMERCHANTS_NATURE = drData["COOPMERCHANTS_NATURE"].ToString();
                    entity.BANK_NAME = drData["BANK_NAME"].ToString();
                    entity.BANK_ACCOUNT = drData["BANK_ACCOUNT"].ToString();
                    entity.COOPMERCHANTS_LEGALPERSON = drData["COOPMERCHANTS_LINKMAN"].ToString();
                    entity.COOPMERCHANTS_LEGALMOBILE = drData["COOPMERCHANTS_MOBILEPHONE"].ToString();
                    entity.PROJECT_SIGNCOUNT = drData["PROJECT_SIGNCOUNT"].TryParseToInt();
                    // Scaling happens only at output: a stored 250000 is reported as 25.
                    entity.ACCOUNT_AMOUNT = drData["ACCOUNT_AMOUNT"].TryParseToDecimal() / 10000;
                    entity.ACTUAL_PAYMENT = drData["ACTUAL_PAYMENT"].TryParseToDecimal() / 10000;
                    entity.CURRENTBALANCE = drData["CURRENTBALANCE"].TryParseToDecimal() / 10000;
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns a MerchantsId from callers into text that can be placed in SQL: the ToDecrypt
        /// result is parsed as a long. Success returns the number written with the invariant
        /// culture, so only an optional sign and digits remain; failure returns the word NULL.
        /// </summary>
        private static string DecryptNumericId(string encryptedId)
        {
            string id = Convert.ToString(encryptedId.ToDecrypt());
            // Example: a value that decrypts to "123" yields "123", and one that decrypts to "abc"
            // yields "NULL"; a comparison with NULL is never true in SQL, so such a query finds no
            // rows.
            return long.TryParse(id, out long value) ? value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "NULL";
        }
        #endregion

        #region 合作商收账情况 详情
        /// <summary>
        /// Builds one merchant's receivable summary and a per-project breakdown. When MerchantsId
        /// is empty the merchant is taken from the projects of the given shops. An empty model is
        /// returned when no project or merchant is found.
        /// </summary>
        public static MerchantsReceivablesModel GetMerchantsReceivables(Transaction transaction, string MerchantsId, string ServerpartShopIds, string StartDate, bool ShowRevenueSplit)
        {
            MerchantsReceivablesModel model = new MerchantsReceivablesModel();
            DataTable projectdt = null;
            // In this branch the projects found for the shops are kept in projectdt and reused
            // below, so the breakdown covers those projects rather than every project of the
            // merchant.
            if (string.IsNullOrWhiteSpace(MerchantsId))
            {
                // Keeps only the comma-separated entries that parse as numbers: "12,ab,34" becomes
                // "12,34".
                string shopIds = string.Join(",", (ServerpartShopIds ?? "").Split(',').Where(id => long.TryParse(id, out long shopId)));
                // A project's SERVERPARTSHOP_ID holds a comma list; wrapping both sides in commas
                // makes the LIKE match whole IDs, so ",12,34," contains ",34," for shop 34 but not
                // ",3," for shop 3.
                string projectSql = $@"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                    WHERE PROJECT_VALID = 1 AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND 
                            B.SERVERPARTSHOP_ID IN ({shopIds}))";
                projectdt = new BUSINESSPROJECT(transaction).ExecuteDataTable(projectSql);
                // Only the first project row supplies the merchant; its ID goes through ToEncrypt
                // because the merchant is loaded below through the encrypted-ID property.
                if (projectdt.Rows.Count > 0 && projectdt.Rows[0]["MERCHANTS_ID"].ToString() != "")
                {
                    MerchantsId = projectdt.Rows[0]["MERCHANTS_ID"].ToEncrypt();
                }
                else
                {
                    return model;
                }
            }
            COOPMERCHANTS _COOPMERCHANTS = new COOPMERCHANTS(transaction);
            // The merchant is loaded by the encrypted ID, whether it was passed in or resolved
            // from the shops above.
            _COOPMERCHANTS.COOPMERCHANTS_ID_Encrypt = MerchantsId;
            if (_COOPMERCHANTS.Select())
            {
                model.COOPMERCHANTS_ID = _COOPMERCHANTS.KeyID;
                model.COOPMERCHANTS_ID_Encrypted = _COOPMERCHANTS.COOPMERCHANTS_ID_Encrypt;
                model.COOPMERCHANTS_NAME = _COOPMERCHANTS.COOPMERCHANTS_NAME;
                model.COOPMERCHANTS_TYPENAME = _COOPMERCHANTS.MERCHANTTYPE_NAME;
                model.COOPMERCHANTS_NATURE = DictionaryHelper.GetFieldEnumName("MERCHANTS_NATURE", _COOPMERCHANTS.COOPMERCHANTS_NATURE.TryParseToString(), transaction);
                model.BANK_NAME = _COOPMERCHANTS.BANK_NAME;
                model.BANK_ACCOUNT = _COOPMERCHANTS.BANK_ACCOUNT;
                model.COOPMERCHANTS_LEGALPERSON = _COOPMERCHANTS.COOPMERCHANTS_LINKMAN;
                model.COOPMERCHANTS_LEGALMOBILE = _COOPMERCHANTS.COOPMERCHANTS_MOBILEPHONE;
                string LinkmanInfo = "";
                // This linker query has no ORDER BY, so the first linker is whatever the database
                // returns first; it overrides the contact taken from the merchant record only when
                // a linker exists.
                foreach (var linkerObj in new COOPMERCHANTS_LINKER(transaction).FillCollection("WHERE COOPMERCHANTS_ID = " + _COOPMERCHANTS.COOPMERCHANTS_ID))
                {
                    LinkmanInfo += (LinkmanInfo == "" ? "" : ",")
                                    + linkerObj.LINKER_NAME
                                    + (string.IsNullOrWhiteSpace(linkerObj.LINKER_MOBILEPHONE)
                                        ? string.IsNullOrWhiteSpace(linkerObj.LINKER_TELEPHONE)
                                            ? ""
                                            : "【" + linkerObj.LINKER_TELEPHONE + "】"
                                        : "【" + linkerObj.LINKER_MOBILEPHONE + "】");
                    // The same mobile-then-telephone fallback as the list method decides the
                    // contact number.
                    model.COOPMERCHANTS_LEGALPERSON = linkerObj.LINKER_NAME;
                    model.COOPMERCHANTS_LEGALMOBILE = string.IsNullOrWhiteSpace(linkerObj.LINKER_MOBILEPHONE)
                                                    ? string.IsNullOrWhiteSpace(linkerObj.LINKER_TELEPHONE)
                                                        ? ""
                                                        : linkerObj.LINKER_TELEPHONE
                                                    : linkerObj.LINKER_MOBILEPHONE;
                    break;
                }
                // With a caller-supplied MerchantsId no project table exists yet, so every valid
                // project of that merchant is loaded.
                if (projectdt == null)
                {
                    projectdt = new BUSINESSPROJECT(transaction).FillDataTable("WHERE PROJECT_VALID = 1 AND MERCHANTS_ID = " + _COOPMERCHANTS.KeyID);
                }
                var ProjectIdString = CommonHelper.JoinStrFromDataTable(projectdt, "BUSINESSPROJECT_ID", ",", "");
                // The breakdown needs at least one project; with a shop filter it also needs a
                // non-empty ProjectIdString, and accounts are then restricted to those project
                // IDs, while without one all of the merchant's accounts are used.
                if (projectdt.Rows.Count > 0
                    && (string.IsNullOrWhiteSpace(ServerpartShopIds)
                    || (!string.IsNullOrWhiteSpace(ServerpartShopIds) && ProjectIdString != "")))
                {
                    // Accounts are fetched for today's date in yyyyMMdd form, the same as in the
                    // list method.
                    var dtBusinessProjectAccount = BUSINESSPROJECTHelper
                                                    .GetBusinessProjectAccountList(transaction, DateTime.Now.ToString("yyyyMMdd"), MerchantsId,
                                                    string.IsNullOrWhiteSpace(ServerpartShopIds) ? "" : ProjectIdString);
                    // Totals cover every account row fetched, divided by 10000 as in the list.
                    model.ACCOUNT_AMOUNT = dtBusinessProjectAccount.Compute("sum(ACCOUNT_AMOUNT)", "").TryParseToDecimal() / 10000;
                    model.ACTUAL_PAYMENT = dtBusinessProjectAccount.Compute("sum(ACTUAL_PAYMENT)", "").TryParseToDecimal() / 10000;
                    // The same overpayment split as in the list, now on scaled values: 10 billed
                    // with 12 paid gives 2 undistributed, 10 paid and 0 outstanding.
                    if (model.ACTUAL_PAYMENT > model.ACCOUNT_AMOUNT)
                    {
                        model.UNDISTRIBUTED_AMOUNT = model.ACTUAL_PAYMENT - model.ACCOUNT_AMOUNT;
                        model.ACTUAL_PAYMENT = model.ACCOUNT_AMOUNT;
                        model.CURRENTBALANCE = 0;
                    }
                    else
                    {
                        model.CURRENTBALANCE = model.ACCOUNT_AMOUNT - model.ACTUAL_PAYMENT;
                        model.UNDISTRIBUTED_AMOUNT = 0;
                    }
                    // The latest ACCOUNT_DATE ignores rows whose ACCOUNT_TYPE is 9000.
                    model.ACCOUNT_DATE = dtBusinessProjectAccount.Compute("max(ACCOUNT_DATE)", "ACCOUNT_TYPE <> 9000").ToString().TranslateDateTime();
                    List<AccountReceivablesModel> accountReceivablesMdoelList = new List<AccountReceivablesModel>();
                    // Projects without a BUSINESSPROJECT_ID are skipped, and the rest are
                    // processed in ID order.
                    foreach (DataRow drBusinessProject in projectdt.Select("BUSINESSPROJECT_ID IS NOT NULL", "BUSINESSPROJECT_ID"))
                    {
                        AccountReceivablesModel receivablesModel = new AccountReceivablesModel();
                        receivablesModel.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drBusinessProject["BUSINESSPROJECT_ID"], 0);
                        receivablesModel.BUSINESSPROJECT_NAME = drBusinessProject["BUSINESSPROJECT_NAME"].ToString();
                        receivablesModel.SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(drBusinessProject["SETTLEMENT_MODES"], 0);
                        receivablesModel.PROJECT_AMOUNT = TypeParseExtenions.TryParseToDecimal(drBusinessProject["GUARANTEE_PRICE"]);
                        // Keeps the text before the first space, dropping the time part of the
                        // date string.
                        receivablesModel.PROJECT_STARTDATE = drBusinessProject["PROJECT_STARTDATE"].ToString().Split(' ')[0];
                        receivablesModel.PROJECT_ENDDATE = drBusinessProject["PROJECT_ENDDATE"].ToString().Split(' ')[0];
                        receivablesModel.SERVERPARTSHOP_ID = drBusinessProject["SERVERPARTSHOP_ID"].ToString();// 业务项目关联所有区域
                        receivablesModel.SERVERPARTSHOP_NAME = drBusinessProject["SERVERPARTSHOP_NAME"].ToString();// 业务项目关联所有区域
                        receivablesModel.COMPACT_NAME = drBusinessProject["COMPACT_NAME"].ToString();//合同名
                        receivablesModel.PROJECT_DAYS = TypeParseExtenions.TryParseToInt(drBusinessProject["PROJECT_DAYS"], 0);// 项目天数
                        // Sums CURRENTBALANCE of every account row for this project, with no
                        // ACCOUNT_TYPE filter, and divides by 10000; a negative sum is set to 0
                        // just below.
                        receivablesModel.PAYABLE_AMOUNT =  dtBusinessProjectAccount.Compute("sum(CURRENTBALANCE)", "BUSINESSPROJECT_ID = " + drBusinessProject["BUSINESSPROJECT_ID"]?.ToString())
                            .TryParseToDecimal() / 10000;
                        receivablesModel.ACCOUNT_DATE = dtBusinessProjectAccount.Compute("max(ACCOUNT_DATE)", "BUSINESSPROJECT_ID = " + drBusinessProject["BUSINESSPROJECT_ID"]?.ToString()).ToString().TranslateDateTime();
                        receivablesModel.ProjectAccountDetailList = new List<ProjectAccountDetailModel>();//账款详情
                        if (receivablesModel.PAYABLE_AMOUNT < 0)
                        {
                            receivablesModel.PAYABLE_AMOUNT = 0;
                        }
                        // A project with no shop IDs gets no business state or brand.
                        if (!string.IsNullOrWhiteSpace(drBusinessProject["SERVERPARTSHOP_ID"].ToString()))
                        {
                            System.Data.DataTable dtServerpartshop = new SERVERPARTSHOP(transaction).FillDataTable($@"WHERE SERVERPARTSHOP_ID IN ({drBusinessProject["SERVERPARTSHOP_ID"]?.ToString()})");
                            if (dtServerpartshop.Rows.Count > 0)
                            {
                                // The smallest BUSINESS_STATE among the project's shops becomes
                                // the project's state.
                                receivablesModel.BUSINESS_STATE = TypeParseExtenions.TryParseToShort(dtServerpartshop.Compute("min(BUSINESS_STATE)", ""), 0);
                                // The brand comes from the first shop that has a BUSINESS_BRAND,
                                // looked up through the encrypted-ID property.
                                if (dtServerpartshop.Select("BUSINESS_BRAND is not null").Length > 0)
                                {
                                    BRAND _BRAND = new BRAND(transaction);
                                    _BRAND.BRAND_ID_Encrypt = dtServerpartshop.Select("BUSINESS_BRAND is not null")[0]["BUSINESS_BRAND"].ToEncrypt();
                                    if (_BRAND.Select())
                                    {
                                        receivablesModel.BRAND_NAME = _BRAND.BRAND_NAME;
                                        receivablesModel.BUSINESSPROJECT_ICO = _BRAND.BRAND_INTRO;
                                        // Relative brand icons get the same
                                        // AppSettings.CoopMerchantUrls prefix as in
                                        // GetCOOPMERCHANTSDetail.
                                        if (!string.IsNullOrWhiteSpace(_BRAND.BRAND_INTRO)
                                            && _BRAND.BRAND_INTRO.StartsWith("/"))
                                        {
                                            receivablesModel.BUSINESSPROJECT_ICO = AppSettings.CoopMerchantUrls + _BRAND.BRAND_INTRO;
                                        }
                                    }
                                }
                            }
                        }
                        // 综合管理 > 合同管理 > 合同登记 > 合同详情 > 租金 > 保底租金(总价)
                        if (drBusinessProject["REGISTERCOMPACT_ID"].ToString() != "")
                        {
                            // The contract's DURATION is parsed as a double (0 on failure),
                            // rounded to zero decimals and cast to int.
                            var registerCompactModel = REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(transaction, TypeParseExtenions.TryParseToInt(drBusinessProject["REGISTERCOMPACT_ID"]));
                            if (registerCompactModel != null && registerCompactModel.REGISTERCOMPACT_ID != null)
                            {
                                receivablesModel.COMPACT_DURATION = (int)TypeParseExtenions.TryParseToDouble(registerCompactModel.DURATION, 0).Round(0);// 合同期限(月)
                            }
                            // 资源经营管理 > 铺位经营分配 > 点击(铺位中某个保底租金条)进入 > 经营内容
                            var registerCompactSubModel = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, null, TypeParseExtenions.TryParseToInt(drBusinessProject["REGISTERCOMPACT_ID"]));
                            // The sub-contract for the same REGISTERCOMPACT_ID supplies
                            // BUSINESS_TRADE when it exists.
                            if (registerCompactSubModel != null && registerCompactSubModel.REGISTERCOMPACTSUB_ID != null)
                            {
                                receivablesModel.BUSINESS_TRADE = registerCompactSubModel.BUSINESS_TRADE;
                            }
                        }
                        #region 租金信息
                        // Only the first row returned for the project fills the serverpart fields;
                        // DAYINCAR becomes SECTIONFLOW_NUM, which the final ordering uses.
                        DataTable dtRev = BUSINESSPROJECTHelper.GetProjectServerpart(transaction, drBusinessProject["BUSINESSPROJECT_ID"].ToString(), "", "");
                        if (dtRev.Rows.Count > 0)
                        {
                            receivablesModel.SERVERPART_IDS = dtRev.Rows[0]["SERVERPART_IDS"].ToString();
                            receivablesModel.SERVERPART_NAME = dtRev.Rows[0]["SERVERPART_NAME"].ToString();
                            receivablesModel.SERVERPART_TYPE = DictionaryHelper.GetFieldEnumName("SERVERPART_TYPE", dtRev.Rows[0]["SERVERPART_TYPE"].ToString(), transaction);
                            receivablesModel.SECTIONFLOW_NUM = TypeParseExtenions.TryParseToInt(dtRev.Rows[0]["DAYINCAR"], 0);
                            receivablesModel.REGISTERCOMPACT_ID = dtRev.Rows[0]["REGISTERCOMPACT_IDS"].ToString();
                        }
                        // 选中合作商并且查看分成信息的时候才需要查找租金信息
                        if (!string.IsNullOrWhiteSpace(MerchantsId) & ShowRevenueSplit)
                        {
                            GetRevenueSplit(transaction, receivablesModel, drBusinessProject, StartDate); // 租金分成方法
                        }
                        #endregion
                        ///截至当前账单详情明细
                        foreach (DataRow drAccountDetail in dtBusinessProjectAccount
                            .Select("BUSINESSPROJECT_ID = " + drBusinessProject["BUSINESSPROJECT_ID"]?.ToString() + " AND ACCOUNT_TYPE <> 9000", "ACCOUNT_TYPE"))
                        {
                            // Rows with a zero balance are skipped; negative balances pass this
                            // test and are set to 0 just below.
                            if (drAccountDetail["CURRENTBALANCE"].TryParseToDecimal() != 0)
                            {
                                ProjectAccountDetailModel detailModel = new ProjectAccountDetailModel
                                {
                                    ACCOUNT_TYPE = drAccountDetail["ACCOUNT_TYPE"].TryParseToDecimal(),
                                    ACCOUNT_NAME = DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", drAccountDetail["ACCOUNT_TYPE"].ToString(), transaction),
                                    PAYABLE_AMOUNT = drAccountDetail["CURRENTBALANCE"].TryParseToDecimal() / 10000,
                                };
                                // Keeps per-type payables from going below zero, matching the
                                // clamp on the project payable.
                                if (detailModel.PAYABLE_AMOUNT < 0)
                                {
                                    detailModel.PAYABLE_AMOUNT = 0;
                                }
                                receivablesModel.ProjectAccountDetailList.Add(detailModel);
                            }
                        }
                        accountReceivablesMdoelList.Add(receivablesModel);
                    }
                    // LINQ OrderBy is a stable sort, so the later OrderBy on SERVERPART_TYPE is
                    // the main key and rows of equal type keep the SECTIONFLOW_NUM descending
                    // order from the first sort.
                    model.AccountReceivablesList = accountReceivablesMdoelList.OrderByDescending(o => o.SECTIONFLOW_NUM)
                                                                                .OrderBy(o => o.SERVERPART_TYPE)
                                                                                .ToList();//按照人流、类型排序
                }
                else
                {
                    // Without projects, or when the shop filter produced no project IDs, the
                    // totals are set to 0 and AccountReceivablesList is not created.
                    model.ACCOUNT_AMOUNT = 0;
                    model.ACTUAL_PAYMENT = 0;
                    model.CURRENTBALANCE = 0;
                }
            }
            return model;
        }
        #endregion

        /// <summary>
        /// 合作商报表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">区域</param>
        /// <param name="MerchantsId">合作商ID</param>
        /// <param name="AccountDate">账单日期</param>
        /// <param name="PaymentDate">收款日期</param>
        /// <param name="SearchKeyName">查询字段名，多个逗号分隔</param>
        /// <param name="SearchKeyValue">查询字段值</param>
        /// <param name="BusinessType">业态</param>
        /// <param name="SortStr">排序</param>
        /// <returns></returns>
        public static List<NestingModel<MARReportModel>> GetMerchantsReceivablesReport(Transaction transaction,
            int? ProvinceCode, string MerchantsId, string AccountDate, string PaymentDate, string SearchKeyName,
            string SearchKeyValue, string BusinessType, string SortStr)
        {
            // Builds a two-level report: one node per merchant with totals and per-type detail,
            // and children per project. Rows are named and tagged with region and serverpart, then
            // filtered, grouped and sorted in memory. Amounts stay in stored units, without the
            // division by 10000 used elsewhere.
            List<NestingModel<MARReportModel>> noteList = new List<NestingModel<MARReportModel>>();
            // A missing AccountDate means today; a given one is parsed with the current culture
            // and rewritten as yyyyMMdd.
            if (string.IsNullOrWhiteSpace(AccountDate))
            {
                AccountDate = DateTime.Now.ToString("yyyyMMdd");
            }
            else
            {
                AccountDate = DateTime.Parse(AccountDate).ToString("yyyyMMdd");
            }
            // The two added columns are filled below from the serverpart lookup; they start empty
            // on every row.
            var dataTable = BUSINESSPROJECTHelper.GetBusinessProjectAccountList(transaction, AccountDate, MerchantsId, "", BusinessType);
            dataTable.Columns.Add("SPREGIONTYPE_NAME", typeof(string));
            dataTable.Columns.Add("SERVERPART_NAME", typeof(string));
            
            // Limits the report to merchants of the province; DecryptNumericId narrows it to one
            // merchant or to none.
            var sdt = new COOPMERCHANTS(transaction).FillDataTable("WHERE PROVINCE_CODE = " + ProvinceCode.ToString()
            + (string.IsNullOrWhiteSpace(MerchantsId) ? "" : " AND COOPMERCHANTS_ID = " + DecryptNumericId(MerchantsId)));
            // Loads the serverpart data for all projects once, to be matched by BUSINESSPROJECT_ID
            // in the loop.
            var serviceShopDt = BUSINESSPROJECTHelper.GetProjectServerpart(transaction, "", "", "");
            // Select returns an array, so rows can be removed from dataTable inside this loop.
            // Rows whose ACCOUNT_TYPE is 9000 are not visited, so they are neither named nor
            // removed here.
            foreach (DataRow drData in dataTable.Select("ACCOUNT_TYPE <> 9000"))
            {
                // Rows with no merchant or with a merchant outside the loaded set are removed.
                if (!string.IsNullOrWhiteSpace(drData["MERCHANTS_ID"].ToString())
                    && sdt.Select("COOPMERCHANTS_ID = " + drData["MERCHANTS_ID"]?.ToString()).Length > 0)
                {
                    var sData = sdt.Select("COOPMERCHANTS_ID = " + drData["MERCHANTS_ID"]?.ToString())[0];
                    drData["MERCHANTS_NAME"] = sData["COOPMERCHANTS_NAME"];
                    // A project without serverpart data keeps its row and merchant name but leaves
                    // the region and serverpart names empty.
                    if (serviceShopDt.Select("BUSINESSPROJECT_ID = " + drData["BUSINESSPROJECT_ID"]?.ToString()).Length == 0)
                    {
                        continue;
                    }
                    var serviceShopDr = serviceShopDt.Select("BUSINESSPROJECT_ID = " + drData["BUSINESSPROJECT_ID"]?.ToString())[0];
                    drData["SPREGIONTYPE_NAME"] = serviceShopDr["SPREGIONTYPE_NAME"];
                    drData["SERVERPART_NAME"] = serviceShopDr["SERVERPART_NAME"];
                }
                else
                {
                    // Removing the row here takes it out of every later total and grouping.
                    dataTable.Rows.Remove(drData);
                }
            }
            if (dataTable.Rows.Count > 0)
            {
                // Search clauses are joined with "or", the same way as the keyword filter in
                // GetCOOPMERCHANTSList.
                string WhereOrSql = "";
                if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
                {
                    foreach (var skey in SearchKeyName.Split(','))
                    {
                        WhereOrSql += (WhereOrSql == "" ? "" : " or ") + skey + " like '%" + SearchKeyValue + "%'";
                    }
                }
                if (!string.IsNullOrWhiteSpace(PaymentDate))
                {
                    // The parentheses keep the payment-date limit applied to every keyword match:
                    // "(a like … or b like …) and PAYMENTDATE <= " followed by the yyyyMMdd
                    // number.
                    WhereOrSql = (WhereOrSql == "" ? "" : "(" + WhereOrSql + ") and ") + "PAYMENTDATE <= "
                        + DateTime.Parse(PaymentDate).ToString("yyyyMMdd");
                }
                if (WhereOrSql != "")
                {
                    dataTable.DefaultView.RowFilter = WhereOrSql;
                }
                // ToTable is called with or without a filter, so the grouping below always reads a
                // table holding only the rows that passed.
                dataTable = dataTable.DefaultView.ToTable();
                // Groups rows by merchant ID and name, ignoring rows with a null ACCOUNT_TYPE.
                // AccountAmount sums every row, PaidAmount and UnpaidAmount leave out type 9000,
                // and UndistributedAmount takes only the ACTUAL_PAYMENT of type 9000 rows.
                // Example: a type-1000 row paying 300 of 500 and a type-9000 row paying 100 give
                // paid 300, unpaid 200 and undistributed 100.
                var table = (from t in dataTable.AsEnumerable()
                             where t.Field<decimal?>("ACCOUNT_TYPE") != null
                             group t by new
                             {
                                 MerchantsId = t.Field<decimal?>("MERCHANTS_ID"),
                                 MerchantsName = t.Field<string>("MERCHANTS_NAME"),
                             } into m
                             select new
                             {
                                 MerchantsId = m.Key.MerchantsId,
                                 MerchantsName = m.Key.MerchantsName,
                                 AccountDate = m.Max(o => o.Field<decimal?>("ACCOUNT_DATE")),
                                 PaymentDate = m.Max(o => o.Field<decimal?>("PAYMENTDATE")),
                                 AccountAmount = m.Sum(o => o.Field<decimal?>("ACCOUNT_AMOUNT")),
                                 PaidAmount = m.Sum(o => o.Field<decimal?>("ACCOUNT_TYPE") == 9000 ? 0 : o.Field<decimal?>("ACTUAL_PAYMENT")),
                                 UnpaidAmount = m.Sum(o => o.Field<decimal?>("ACCOUNT_TYPE") == 9000 ? 0 : o.Field<decimal?>("CURRENTBALANCE")),
                                 UndistributedAmount = m.Sum(o => o.Field<decimal?>("ACCOUNT_TYPE") == 9000 ? o.Field<decimal?>("ACTUAL_PAYMENT") : 0)
                             });//合并未支付及已支付金额
                // Two OrderByDescending calls in a row form a stable sort, so AccountDate is the
                // main key and UnpaidAmount descending breaks ties.
                if (string.IsNullOrWhiteSpace(SortStr))
                {
                    table = table.OrderByDescending(o => o.UnpaidAmount).OrderByDescending(o => o.AccountDate);
                }
                else
                {
                    // Only "accountdate", in any letter case and optionally followed by " desc",
                    // changes the order; any other SortStr leaves the groups in grouping order.
                    bool Desc = SortStr.Split(' ').Length > 1 && SortStr.Split(' ')[1].ToLower() == "desc";
                    if (SortStr.Split(' ')[0].ToLower() == "accountdate")
                    {
                        table = Desc ? table.OrderByDescending(o => o.AccountDate) : table.OrderBy(o => o.AccountDate);
                    }
                }
                foreach (var merchantsReceivablesGroup in table)
                {
                    // Merchants whose total billed amount is zero are left out of the report.
                    if (merchantsReceivablesGroup.AccountAmount != 0)
                    {
                        NestingModel<MARReportModel> nestingModel = new NestingModel<MARReportModel>();
                        MARReportModel accountingModel = new MARReportModel
                        {
                            COOPMERCHANTS_ID = merchantsReceivablesGroup.MerchantsId.ToEncrypt(),
                            COOPMERCHANTS_NAME = merchantsReceivablesGroup.MerchantsName,
                            ACCOUNT_DATE = TypeParseExtenions.TryParseToString(merchantsReceivablesGroup.AccountDate).TranslateDateTime(),
                            ACCOUNT_AMOUNT = merchantsReceivablesGroup.AccountAmount,
                            PAYMENTDATE = TypeParseExtenions.TryParseToString(merchantsReceivablesGroup.PaymentDate).TranslateDateTime(),
                        };
                        accountingModel.ACCOUNT_AMOUNT = merchantsReceivablesGroup.AccountAmount;
                        accountingModel.ACTUAL_PAYMENT = merchantsReceivablesGroup.PaidAmount;
                        accountingModel.CURRENTBALANCE = merchantsReceivablesGroup.UnpaidAmount;
                        accountingModel.UNDISTRIBUTED_AMOUNT = merchantsReceivablesGroup.UndistributedAmount;
                        //收账方式
                        accountingModel.AccountDetail = GetAccountDetails(dataTable, 0, merchantsReceivablesGroup.MerchantsId.ToString());
                        accountingModel.PaidDetail = GetAccountDetails(dataTable, 1, merchantsReceivablesGroup.MerchantsId.ToString());
                        accountingModel.UnpaidDetail = GetAccountDetails(dataTable, 2, merchantsReceivablesGroup.MerchantsId.ToString());
                        nestingModel.node = accountingModel;

                        nestingModel.children = new List<NestingModel<MARReportModel>>();

                        // Children are the merchant's non-9000 rows grouped by project and its
                        // region, serverpart and shop names, using the same sum and sort rules as
                        // the merchant level.
                        var children = (from t in dataTable.AsEnumerable().Where(t => t.Field<decimal?>("MERCHANTS_ID") == merchantsReceivablesGroup.MerchantsId
                                        && t.Field<decimal?>("ACCOUNT_TYPE") != 9000)
                                        group t by new
                                        {
                                            BusinessProjectId = t.Field<decimal?>("BUSINESSPROJECT_ID"),
                                            BusinessProjectName = t.Field<string>("BUSINESSPROJECT_NAME"),
                                            BusinessType = t.Field<decimal?>("BUSINESS_TYPE"),
                                            SPregionName = t.Field<string>("SPREGIONTYPE_NAME"),
                                            ServerpartName = t.Field<string>("SERVERPART_NAME"),
                                            ServerpartShopName = t.Field<string>("SERVERPARTSHOP_NAME"),
                                        } into m
                                        select new
                                        {
                                            BusinessProjectId = m.Key.BusinessProjectId,
                                            BusinessProjectName = m.Key.BusinessProjectName,
                                            BusinessType = m.Key.BusinessType,
                                            SPregionName = m.Key.SPregionName,
                                            ServerpartName = m.Key.ServerpartName,
                                            ServerpartShopName = m.Key.ServerpartShopName,
                                            AccountDate = m.Max(o => o.Field<decimal?>("ACCOUNT_DATE")),
                                            PaymentDate = m.Max(o => o.Field<decimal?>("PAYMENTDATE")),
                                            AccountAmount = m.Sum(o => o.Field<decimal?>("ACCOUNT_AMOUNT")),
                                            PaidAmount = m.Sum(o => o.Field<decimal?>("ACTUAL_PAYMENT")),
                                            UnpaidAmount = m.Sum(o => o.Field<decimal?>("CURRENTBALANCE"))
                                        });//合并未支付及已支付金额
                        if (string.IsNullOrWhiteSpace(SortStr))
                        {
                            children = children.OrderByDescending(o => o.UnpaidAmount).OrderByDescending(o => o.AccountDate);
                        }
                        else
                        {
                            bool Desc = SortStr.Split(' ').Length > 1 && SortStr.Split(' ')[1].ToLower() == "desc";
                            if (SortStr.Split(' ')[0].ToLower() == "accountdate")
                            {
                                children = Desc ? children.OrderByDescending(o => o.AccountDate) : children.OrderBy(o => o.AccountDate);
                            }
                        }
                        foreach (var childrenGroup in children)
                        {
                            if (childrenGroup.AccountAmount != 0)
                            {
                                NestingModel<MARReportModel> childrenNestingModel = new NestingModel<MARReportModel>();
                                // At child level COOPMERCHANTS_NAME carries the project name, so a
                                // tree that shows that field displays projects under their
                                // merchant; projects with zero billed amount were skipped above.
                                MARReportModel childrenAccountingModel = new MARReportModel
                                {
                                    BUSINESSPROJECT_ID = childrenGroup.BusinessProjectId.ToEncrypt(),
                                    COOPMERCHANTS_NAME = childrenGroup.BusinessProjectName,
                                    BUSINESSPROJECT_NAME = childrenGroup.BusinessProjectName,
                                    BUSINESS_TYPE = childrenGroup.BusinessType.TryParseToInt(),
                                    SPREGIONTYPE_NAME = childrenGroup.SPregionName,
                                    SERVERPART_NAME = childrenGroup.ServerpartName,
                                    SERVERPARTSHOP_NAME = childrenGroup.ServerpartShopName,
                                    ACCOUNT_DATE = TypeParseExtenions.TryParseToString(childrenGroup.AccountDate).TranslateDateTime(),
                                    PAYMENTDATE = TypeParseExtenions.TryParseToString(childrenGroup.PaymentDate).TranslateDateTime(),
                                    ACCOUNT_AMOUNT = childrenGroup.AccountAmount,
                                    ACTUAL_PAYMENT = childrenGroup.PaidAmount,
                                    CURRENTBALANCE = childrenGroup.UnpaidAmount,
                                    //收账方式
                                    AccountDetail = GetAccountDetails(dataTable, 0, merchantsReceivablesGroup.MerchantsId.ToString(), childrenGroup.BusinessProjectId.ToString()),
                                    PaidDetail = GetAccountDetails(dataTable, 1, merchantsReceivablesGroup.MerchantsId.ToString(), childrenGroup.BusinessProjectId.ToString()),
                                    UnpaidDetail = GetAccountDetails(dataTable, 2, merchantsReceivablesGroup.MerchantsId.ToString(), childrenGroup.BusinessProjectId.ToString())
                                };
                                childrenNestingModel.node = childrenAccountingModel;
                                nestingModel.children.Add(childrenNestingModel);
                            }
                        }
                        noteList.Add(nestingModel);
                    }
                }
            }
            return noteList;
        }

        /// <summary>
        /// Sums one amount column per fixed ACCOUNT_TYPE over the given table: DataType 0 uses
        /// ACCOUNT_AMOUNT, 1 ACTUAL_PAYMENT and 2 CURRENTBALANCE, and any other value returns null.
        /// Only the eight listed types are reported, so types such as 9000 appear in none of the
        /// fields.
        /// </summary>
        public static AccountAmountModel GetAccountDetails(DataTable dtBusinessProjectAccount, int DataType, string MerchantsId = "", string BusinessProjectId = "")
        {
            string Account_Amount_Field = "";
            string WhereSql = "";
            // Optional merchant and project limits are added to each type condition; they are
            // inserted as given, so they must be numeric text.
            if (!string.IsNullOrWhiteSpace(MerchantsId))
            {
                WhereSql += " and MERCHANTS_ID = " + MerchantsId;
            }
            if (!string.IsNullOrWhiteSpace(BusinessProjectId))
            {
                WhereSql += " and BUSINESSPROJECT_ID = " + BusinessProjectId;
            }
            switch (DataType)
            {
                case 0:
                    Account_Amount_Field = "ACCOUNT_AMOUNT";
                    break;
                case 1:
                    Account_Amount_Field = "ACTUAL_PAYMENT";
                    break;
                case 2:
                    Account_Amount_Field = "CURRENTBALANCE";
                    break;
                default:
                    return null;
            }
            // Example: DataType 1, MerchantsId "12" and BusinessProjectId "5" sum ACTUAL_PAYMENT
            // where "ACCOUNT_TYPE = 1000 and MERCHANTS_ID = 12 and BUSINESSPROJECT_ID = 5"; a type
            // with no rows gives DBNull from Compute, which then goes through TryParseToDecimal.
            AccountAmountModel model = new AccountAmountModel()
            {
                Account_Amount_1000 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 1000" + WhereSql).TryParseToDecimal(),
                Account_Amount_1100 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 1100" + WhereSql).TryParseToDecimal(),
                Account_Amount_1200 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 1200" + WhereSql).TryParseToDecimal(),
                Account_Amount_1300 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 1300" + WhereSql).TryParseToDecimal(),
                Account_Amount_2000 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 2000" + WhereSql).TryParseToDecimal(),
                Account_Amount_3000 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 3000" + WhereSql).TryParseToDecimal(),
                Account_Amount_4000 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 4000" + WhereSql).TryParseToDecimal(),
                Account_Amount_5000 = dtBusinessProjectAccount.Compute("sum(" + Account_Amount_Field + ")", "ACCOUNT_TYPE = 5000" + WhereSql).TryParseToDecimal(),
            };
            return model;
        }

        #region 品牌收款看板 列表
        /// <summary>
        /// 获取品牌收款列表
        /// </summary>        
        /// <param name="transaction">链接</param>
        /// <param name="BusinessTradeId">经营业态</param>
        /// <param name="BusinessBrandId">品牌ID</param>
        /// <param name="ServerpartId">铺位ID</param>
        /// <param name="StartDate">查询起始日</param>
        /// <param name="HisProjectList">已到期汇总</param>
        /// <param name="ShowProjectSplit">是否显示分成</param>
        /// <returns>账款列表</returns>
        public static List<AccountReceivablesModel> GetBrandReceivables(Transaction transaction, string BusinessTradeId,
            string BusinessBrandId, string ServerpartId, string StartDate, ref List<AccountReceivablesModel> HisProjectList, bool ShowProjectSplit)
        {
            // Builds the brand receivables board from BRANDRECEIVABLEHelper rows. Expired projects
            // are collected into HisProjectList; current ones are split into a main list and a
            // property list, which are ordered separately and concatenated with property rows
            // last.
            List<AccountReceivablesModel> list = new List<AccountReceivablesModel>();
            List<AccountReceivablesModel> propertyList = new List<AccountReceivablesModel>();//铺位经营物业列表
            string WhereSql = "";
            // A brand filter takes precedence, and the trade filter is only looked at when no
            // brand IDs are given.
            if (!string.IsNullOrWhiteSpace(BusinessBrandId))
            {
                // Keeps only the numeric brand IDs from the comma-separated input.
                string brandIds = string.Join(",", BusinessBrandId.Split(',').Where(id => long.TryParse(id, out long brandId)));
                WhereSql += " AND B.BUSINESS_BRAND IN (" + brandIds + ")";
            }
            else if (!string.IsNullOrWhiteSpace(BusinessTradeId))
            {
                // The trade value "0" selects rows whose BUSINESS_TRADE is null.
                if (BusinessTradeId == "0")
                {
                    WhereSql += " AND B.BUSINESS_TRADE IS NULL";
                }
                else
                {
                    // GetSubType receives BusinessTradeId by ref and may replace it; whatever
                    // value it leaves is the one passed as BUSINESS_TRADEIDS below.
                    new AUTOSTATISTICS(transaction).GetSubType(ref BusinessTradeId, BusinessTradeId);
                    WhereSql += " AND B.BUSINESS_TRADE IN (" + BusinessTradeId + ")";
                }
            }
            // DATA_TYPE is 1 when a StartDate is given and 2 otherwise; PageSize is passed as -1.
            SearchModel<BRANDRECEIVABLEModel> searchModel = new SearchModel<BRANDRECEIVABLEModel>()
            {
                SearchParameter = new BRANDRECEIVABLEModel()
                {
                    BRAND_IDS = BusinessBrandId,
                    BUSINESS_TRADEIDS = BusinessTradeId,
                    SERVERPART_IDS = ServerpartId,
                    DATA_TYPE = (short?)(string.IsNullOrWhiteSpace(StartDate) ? 2 : 1)
                },
                PageSize = -1
            };
            // Each returned row is copied into an AccountReceivablesModel with the same field
            // names, with SERVERPARTSHOP_NAME taken from the project name.
            var receivableList = BRANDRECEIVABLEHelper.GetBRANDRECEIVABLEList(transaction, searchModel);
            foreach (var receivableModel in receivableList)
            {
                var model = new AccountReceivablesModel()
                {
                    COOPMERCHANTS_ID = receivableModel.COOPMERCHANTS_ID.TryParseToString(),
                    COOPMERCHANTS_ID_Encrypted = receivableModel.COOPMERCHANTS_ID.ToEncrypt(),
                    COOPMERCHANTS_NAME = receivableModel.COOPMERCHANTS_NAME,

                    REGISTERCOMPACT_ID = receivableModel.REGISTERCOMPACT_ID.TryParseToString(),
                    COMPACT_NAME = receivableModel.COMPACT_NAME,
                    BUSINESS_TRADE = receivableModel.COMPACT_TRADE,
                    BUSINESSPROJECT_ID = receivableModel.BUSINESSPROJECT_ID,
                    BUSINESSPROJECT_NAME = receivableModel.BUSINESSPROJECT_NAME,
                    BUSINESSPROJECT_ICO = receivableModel.BUSINESSPROJECT_ICO,
                    SERVERPART_IDS = receivableModel.SERVERPART_ID.ToString(),
                    SERVERPART_NAME = receivableModel.SERVERPART_NAME,
                    SERVERPART_TYPE = receivableModel.SERVERPART_TYPE,
                    SECTIONFLOW_NUM = receivableModel.SECTIONFLOW_NUM,
                    SERVERPARTSHOP_ID = receivableModel.SERVERPARTSHOP_ID,//经营内容ID
                    SERVERPARTSHOP_NAME = receivableModel.BUSINESSPROJECT_NAME,
                    BRAND_NAME = receivableModel.BRAND_NAME,
                    BRAND_TYPENAME = receivableModel.BRAND_TYPENAME,
                    BUSINESSTRADE_NAME = receivableModel.BUSINESS_TRADENAME,
                    BUSINESS_STATE = receivableModel.BUSINESS_STATE,
                    BUSINESS_TYPE = receivableModel.BUSINESS_TYPE,
                    SETTLEMENT_MODES = (int?)receivableModel.SETTLEMENT_MODES,
                    PROJECT_AMOUNT = (decimal?)receivableModel.PROJECT_AMOUNT,
                    PROJECT_STARTDATE = receivableModel.PROJECT_STARTDATE,
                    PROJECT_ENDDATE = receivableModel.PROJECT_ENDDATE,
                    PROJECT_DAYS = (long?)receivableModel.PROJECT_DAYS,
                    COMPACT_DURATION = receivableModel.COMPACT_DURATION,
                    COMMISSION_RATIO = receivableModel.COMMISSION_RATIO,
                    BUSINESSDAYS = receivableModel.BUSINESSDAYS,
                    DAILY_AMOUNT = (decimal?)receivableModel.DAILY_AMOUNT,
                    REVENUE_AMOUNT = (decimal?)receivableModel.REVENUE_AMOUNT,
                    ROYALTY_PRICE = (decimal?)receivableModel.ROYALTY_PRICE,
                    SUBROYALTY_PRICE = (decimal?)receivableModel.SUBROYALTY_PRICE
                };
                // A project whose end date is before today goes into HisProjectList and skips the
                // classification below.
                if (TypeParseExtenions.TryParseToDateTime(model.PROJECT_ENDDATE) < DateTime.Now.Date)//已到期
                {
                    HisProjectList.Add(model);//汇总
                    // An expired project reaches the main list only when it has no brand, or when
                    // its serverpart and brand pair occurs once in the whole result. Example: a
                    // brand with both an expired and a current project on one serverpart shows
                    // only the current one here.
                    if (receivableModel.BRAND_ID == null || receivableList.Count(o => o.SERVERPART_ID == receivableModel.SERVERPART_ID && o.BRAND_ID == receivableModel.BRAND_ID) == 1)
                        list.Add(model);//取最后一条。没有品牌，或者没有当前品牌的就添加
                    continue;
                }
                // Without a serverpart filter, rows lacking SERVERPART_TYPE go to the property
                // list.
                if (string.IsNullOrWhiteSpace(ServerpartId))//不筛选经营铺位
                {
                    if (string.IsNullOrWhiteSpace(model.SERVERPART_TYPE))//筛选物业
                    {
                        propertyList.Add(model);
                    }
                    else//不筛选物业
                    {
                        list.Add(model);
                    }
                }
                else//筛选经营铺位
                {
                    // With a serverpart filter, rows that have neither a BUSINESS_TYPE nor a
                    // REVENUE_AMOUNT go to the property list, and all other rows go to the main
                    // list.
                    if (model.BUSINESS_TYPE == null && model.REVENUE_AMOUNT == null)//非计费业态&无租金
                    {
                        propertyList.Add(model);
                    }
                    else//计费业态经营铺位
                    {
                        list.Add(model);
                    }
                }
            }
            //铺位经营物业账单按照楼层排序
            if (list.Count > 0)
            {
                // The enclosing check means property rows are only appended when the main list has
                // at least one row; with an empty main list, the method returns an empty list.
                if (!string.IsNullOrWhiteSpace(ServerpartId))//铺位经营内容楼层不一定连续有序
                {
                    // The three descending sorts are stable, so the last one is the main key:
                    // daily sales (REVENUE_AMOUNT divided by BUSINESSDAYS, or 0 when either is
                    // missing), then BUSINESS_TYPE, then the commission ratio with its trailing
                    // "%" removed, so "15%" sorts as 15.
                    list = list.OrderByDescending(o => o.COMMISSION_RATIO.TryParseToString()//合作商排序
                                                                .TrimEnd('%')
                                                                .TryParseToDecimal())
                               .OrderByDescending(o => o.BUSINESS_TYPE)//业态排序
                               .OrderByDescending(o => o.REVENUE_AMOUNT != null
                                    && o.BUSINESSDAYS.TryParseToInt() != 0
                                ? o.REVENUE_AMOUNT / o.BUSINESSDAYS
                                : 0)//日均销售额排序
                               .ToList();
                    if (propertyList.Count > 0)//物业账款（没有经营内容的物业）
                    {
                        // Property rows sort descending by the first comma-separated shop name,
                        // using the text after the first "区" when present: "东区101,东区102" sorts by
                        // "101".
                        list.AddRange(propertyList.OrderByDescending(o => o.SERVERPARTSHOP_NAME.Contains("区")
                            ? o.SERVERPARTSHOP_NAME.Split(',')[0].Split('区')[1]
                            : o.SERVERPARTSHOP_NAME.Split(',')[0]));
                    }
                }
                else
                {
                    // Stable sorting makes SERVERPART_TYPE ascending the main key, with
                    // SECTIONFLOW_NUM descending within each type; property rows follow, ordered
                    // by SECTIONFLOW_NUM descending.
                    list = list.OrderByDescending(o => o.SECTIONFLOW_NUM)
                               .OrderBy(o => o.SERVERPART_TYPE)//按照人流、类型排序
                               .ToList();
                    if (propertyList.Count > 0)//物业账款（没有经营内容的物业）
                    {
                        list.AddRange(propertyList.OrderByDescending(o => o.SECTIONFLOW_NUM));
                    }
                }
            }
            return list;
        }
        #endregion

        /// <summary>
        /// 租金分成
        /// </summary>
        /// <param name="transaction">链接</param>
        /// <param name="accountReceivablesModel">账款</param>
        /// <param name="drBusinessProject">业务项目</param>
        /// <param name="StartDate">查询起始日期</param>
        public static void GetRevenueSplit(Transaction transaction, AccountReceivablesModel accountReceivablesModel, DataRow drBusinessProject, string StartDate)
        {
            // Reads split rows for the project with ACCOUNT_TYPE 1000 and a non-null
            // REVENUE_AMOUNT; rows are compared by their yyyyMMdd STATISTICS_DATE numbers.
            string returnSplitSql = @"SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECT_ID = " + drBusinessProject["BUSINESSPROJECT_ID"]?.ToString() + " AND REVENUE_AMOUNT IS NOT NULL AND ACCOUNT_TYPE = 1000";
            if (!string.IsNullOrWhiteSpace(StartDate))//昨日
            {
                // The query starts one day before StartDate because that day's row is subtracted
                // from the latest row below, giving the change over the period.
                returnSplitSql += " AND STATISTICS_DATE >= " + DateTime.Parse(StartDate).AddDays(-1).ToString("yyyyMMdd");
            }
            // When no split rows are found, the else branch below falls back to revenue
            // confirmation rows instead.
            var returnSplitDt = new BUSINESSPROJECT(transaction).ExecuteDataTable(returnSplitSql);
            if (returnSplitDt.Rows.Count > 0)
            {
                // Rows that carry a SHOPROYALTY_ID are totalled per royalty; otherwise the plain
                // branch below is used.
                if (returnSplitDt.Select("SHOPROYALTY_ID is not null").Length > 0)//租金分成
                {
                    accountReceivablesModel.REVENUE_AMOUNT = 0;
                    accountReceivablesModel.ROYALTY_PRICE = 0;
                    accountReceivablesModel.SUBROYALTY_PRICE = 0;
                    accountReceivablesModel.BUSINESSDAYS = 0;
                    // Each distinct SHOPROYALTY_ID contributes its latest row by STATISTICS_DATE.
                    // Example: a royalty whose latest revenue is 5000 and whose row for the day
                    // before StartDate shows 3000 adds 2000.
                    foreach (DataRow groupRow in returnSplitDt.DefaultView.ToTable(true, "SHOPROYALTY_ID").Rows)
                    {
                        var drReceivale = returnSplitDt.Select("SHOPROYALTY_ID = " + groupRow[0]?.ToString(), "STATISTICS_DATE desc")[0];
                        accountReceivablesModel.REVENUE_AMOUNT += TypeParseExtenions.TryParseToDecimal(drReceivale["REVENUE_AMOUNT"]);
                        accountReceivablesModel.ROYALTY_PRICE += TypeParseExtenions.TryParseToDecimal(drReceivale["ROYALTY_PRICE"]);
                        //符合条件的才需要加分成租金
                        if (TypeParseExtenions.TryParseToDecimal(drReceivale["REVENUE_AMOUNT"]) != 0)
                        {
                            // SUBROYALTY_PRICE is only added for a latest row with non-zero
                            // revenue, while the subtraction below takes it off whenever a
                            // day-before row exists.
                            accountReceivablesModel.SUBROYALTY_PRICE += TypeParseExtenions.TryParseToDecimal(drReceivale["SUBROYALTY_PRICE"]);
                        }
                        accountReceivablesModel.BUSINESSDAYS += TypeParseExtenions.TryParseToInt(drReceivale["BUSINESSDAYS"], 0);
                        // Without a StartDate nothing is subtracted, so the totals are the latest
                        // values per royalty.
                        if(!string.IsNullOrWhiteSpace(StartDate))
                        {
                            if (returnSplitDt.Select("STATISTICS_DATE = " + DateTime.Parse(StartDate).AddDays(-1).ToString("yyyyMMdd") + " and SHOPROYALTY_ID = " + groupRow[0]?.ToString()).Length > 0)
                            {
                                var sysReceivale = returnSplitDt.Select("STATISTICS_DATE = " + DateTime.Parse(StartDate).AddDays(-1).ToString("yyyyMMdd") + " and SHOPROYALTY_ID = " + groupRow[0]?.ToString())[0];
                                accountReceivablesModel.REVENUE_AMOUNT -= TypeParseExtenions.TryParseToDecimal(sysReceivale["REVENUE_AMOUNT"]);
                                accountReceivablesModel.ROYALTY_PRICE -= TypeParseExtenions.TryParseToDecimal(sysReceivale["ROYALTY_PRICE"]);
                                accountReceivablesModel.SUBROYALTY_PRICE -= TypeParseExtenions.TryParseToDecimal(sysReceivale["SUBROYALTY_PRICE"]);
                                accountReceivablesModel.BUSINESSDAYS -= TypeParseExtenions.TryParseToInt(sysReceivale["BUSINESSDAYS"], 0);
                            }
                        }
                    }
                    // DAILY_AMOUNT and COMMISSION_RATIO come from the royalty of the most recent
                    // row across all royalties.
                    var shopRoytyModel = SHOPROYALTYHelper.GetSHOPROYALTYDetail(transaction, returnSplitDt.Select("", "STATISTICS_DATE desc")[0]["SHOPROYALTY_ID"].TryParseToInt());
                    if (shopRoytyModel != null && shopRoytyModel.SHOPROYALTY_ID != null)
                    {
                        accountReceivablesModel.DAILY_AMOUNT = shopRoytyModel.DAILY_AMOUNT.TryParseToDecimal();//日均销售额计算
                        accountReceivablesModel.COMMISSION_RATIO = shopRoytyModel.GUARANTEERATIO.TryParseToString();//计算方式须为保证金保底且合同中租金计算方式为营业天数，该字段才须展示担保金租金比/营业天数，不含保底须显示为 - 。
                    }
                }
                else//无物业租金
                {
                    // Without royalty IDs the figures come from Rows[0], the first row in query
                    // order; the SQL has no ORDER BY.
                    accountReceivablesModel.REVENUE_AMOUNT = returnSplitDt.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal();
                    accountReceivablesModel.ROYALTY_PRICE = returnSplitDt.Rows[0]["ROYALTY_PRICE"].TryParseToDecimal();
                    accountReceivablesModel.SUBROYALTY_PRICE = returnSplitDt.Rows[0]["SUBROYALTY_PRICE"].TryParseToDecimal();
                    accountReceivablesModel.BUSINESSDAYS = TypeParseExtenions.TryParseToInt(returnSplitDt.Rows[0]["BUSINESSDAYS"], 0);
                    // As in the royalty branch, a row dated the day before StartDate is subtracted
                    // so the result covers the period only.
                    if (!string.IsNullOrWhiteSpace(StartDate))
                    {
                        if (returnSplitDt.Select("STATISTICS_DATE = " + DateTime.Parse(StartDate).AddDays(-1).ToString("yyyyMMdd")).Length > 0)
                        {
                            var sysReceivale = returnSplitDt.Select("STATISTICS_DATE = " + DateTime.Parse(StartDate).AddDays(-1).ToString("yyyyMMdd"))[0];
                            accountReceivablesModel.REVENUE_AMOUNT -= TypeParseExtenions.TryParseToDecimal(sysReceivale["REVENUE_AMOUNT"]);
                            accountReceivablesModel.ROYALTY_PRICE -= TypeParseExtenions.TryParseToDecimal(sysReceivale["ROYALTY_PRICE"]);
                            accountReceivablesModel.SUBROYALTY_PRICE -= TypeParseExtenions.TryParseToDecimal(sysReceivale["SUBROYALTY_PRICE"]);
                            accountReceivablesModel.BUSINESSDAYS -= TypeParseExtenions.TryParseToInt(sysReceivale["BUSINESSDAYS"], 0);
                        }
                    }
                }
            }
            else
            {
                // The fallback reads revenue confirmations joined to their royalty, keeping
                // periods that start no later than yesterday by the database clock (TRUNC(SYSDATE)
                // - 1).
                string cmricReceivaleSql = $@"SELECT 
                        A.BUSINESSPROJECT_ID,A.BUSINESS_STARTDATE,A.BUSINESS_ENDDATE,A.BUSINESS_DAYS,
                        A.ACTUAL_REVENUE,A.PARTYB_SHAREPROFIT,A.PARTYA_SHAREPROFIT,B.GUARANTEERATIO 
                    FROM 
                        CONTRACT_STORAGE.T_REVENUECONFIRM A,
                        CONTRACT_STORAGE.T_SHOPROYALTY B 
                    WHERE 
                        A.SHOPROYALTY_ID = B.SHOPROYALTY_ID AND 
                        A.BUSINESSPROJECT_ID = {drBusinessProject["BUSINESSPROJECT_ID"]} AND A.BUSINESS_STARTDATE <= {"TRUNC(SYSDATE) - 1"}";
                // A StartDate keeps only periods that end on or after it, formatted with the
                // invariant culture for TO_DATE.
                if (!string.IsNullOrWhiteSpace(StartDate))
                {
                    cmricReceivaleSql += " AND BUSINESS_ENDDATE >= TO_DATE('" + DateTime.Parse(StartDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) + "','YYYY/MM/DD')";
                }
                var cmricReceivaleDt = new REVENUECONFIRM(transaction).ExecuteDataTable(cmricReceivaleSql);
                if (cmricReceivaleDt.Rows.Count > 0)
                {
                    // Revenue and both profit shares are summed over all matched periods.
                    accountReceivablesModel.REVENUE_AMOUNT = cmricReceivaleDt.Compute("sum(ACTUAL_REVENUE)", "").TryParseToDecimal();
                    accountReceivablesModel.SUBROYALTY_PRICE = cmricReceivaleDt.Compute("sum(PARTYB_SHAREPROFIT)", "").TryParseToDecimal();
                    accountReceivablesModel.ROYALTY_PRICE = cmricReceivaleDt.Compute("sum(PARTYA_SHAREPROFIT)", "").TryParseToDecimal();
                    // Business days only count periods with positive ACTUAL_REVENUE.
                    accountReceivablesModel.BUSINESSDAYS = cmricReceivaleDt.Compute("sum(BUSINESS_DAYS)", "ACTUAL_REVENUE > 0").TryParseToInt();
                    // The newest positive-revenue period, by start date, is checked only when some
                    // business days were counted.
                    if (accountReceivablesModel.BUSINESSDAYS > 0)
                    {
                        var recevieModel = cmricReceivaleDt.Select("ACTUAL_REVENUE > 0", "BUSINESS_STARTDATE desc")[0];
                        if (TypeParseExtenions.TryParseToDateTime(recevieModel["BUSINESS_ENDDATE"]) > DateTime.Now.AddDays(-1).Date)
                        {
                            // When that period ends after yesterday, the days between yesterday
                            // and its end are removed: an end five days past yesterday takes 5 off
                            // BUSINESSDAYS, so the count stops at yesterday.
                            accountReceivablesModel.BUSINESSDAYS -= 
                                (int)(TypeParseExtenions.TryParseToDateTime(recevieModel["BUSINESS_ENDDATE"]) - DateTime.Now.AddDays(-1).Date)
                                .Value.Days;//“营业天数”需扣除最近一天营业期结束时间到昨日日期之间的天数
                        }
                    }
                    // The ratio comes from the newest period by start date, whether or not it had
                    // revenue.
                    accountReceivablesModel.COMMISSION_RATIO = cmricReceivaleDt.Select("", "BUSINESS_STARTDATE desc")[0]["GUARANTEERATIO"].ToString();
                }
            }
            // This runs after any branch above: a BUSINESS_TYPE of 2000 replaces the ratio with
            // the fixed-rent label "固定租金".
            if (accountReceivablesModel.BUSINESS_TYPE == 2000)
            {
                accountReceivablesModel.COMMISSION_RATIO = "固定租金";
            }
            else
            {
                // Any other non-empty ratio gets a "%" suffix, so "15" becomes "15%";
                // GetBrandReceivables removes the suffix again before sorting.
                if (!string.IsNullOrWhiteSpace(accountReceivablesModel.COMMISSION_RATIO))
                {
                    accountReceivablesModel.COMMISSION_RATIO += "%";
                }
            }
        }
    }
}
