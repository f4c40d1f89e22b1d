/*
 * Reads and writes owner-unit records through the OWNERUNIT data object and turns them into
 * models: a paged flat list, a single detail, saves, soft deletes, a dropdown list and several
 * nested trees. Each query method builds a SQL WHERE string from its filters, loads the matching
 * rows once into a DataTable with FillDataTable, and does everything else in memory with
 * DataTable.Select, RowFilter and Sort. The tree methods walk that one table recursively by
 * OWNERUNIT_PID, starting either from -1 or from one looked-up unit, and drop branches that fail a
 * name search. The class keeps no state, and database work goes through the Transaction the caller
 * passes in.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; methods that read or write the table create a new OWNERUNIT object on
    /// the caller's Transaction for each query, so they share no cached rows between calls.
    /// </summary>
    public class OwnerUnitHelper
    {
        /// <summary>
        /// 获取分页开发商列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<OWNERUNITModel> GetOWNERUNITList(Transaction transaction, ref int TotalCount, SearchModel<OWNERUNITModel> searchModel)
        {
            // Filtering runs in two stages: structured search parameters go to the database as
            // SQL, while the keyword search is applied afterwards as a DataView RowFilter on the
            // rows already loaded.
            var result = new List<OWNERUNITModel>();
            var whereSQL = "";
            var keySQL = "";
            if (searchModel.SearchParameter != null)
            {
                whereSQL = OperationDataHelper<OWNERUNITModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // GetWhereSQL returns an empty string when there are no usable conditions, and the
                // prefix is only added in that other case, so FillDataTable never receives a bare
                // "WHERE ".
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }
            var dtOWNERUNIT = new OWNERUNIT(transaction).FillDataTable(whereSQL);
            // Key is a comma-separated list of column names and Value is the single text searched
            // in all of them. For example Key "OWNERUNIT_NAME,OWNERUNIT_EN" with Value "A%" builds
            // "[OWNERUNIT_NAME] like '%A[%]%' or [OWNERUNIT_EN] like '%A[%]%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var keyWordArr = searchModel.keyWord.Key.Split(',');
                // A null Value is treated as an empty string, which yields like '%%'.
                var likeValue = EscapeLikeValue(searchModel.keyWord.Value ?? "");
                foreach (var key in keyWordArr)
                {
                    // The leading " or " is skipped only for the first column. QuoteColumnName
                    // brackets each name so names with spaces or symbols still parse as columns in
                    // the filter expression.
                    keySQL += (keySQL == "" ? "" : " or ") + QuoteColumnName(key) + " like '%" + likeValue + "%'";
                }
            }
            if (keySQL != "")
            {
                dtOWNERUNIT.DefaultView.RowFilter = keySQL;
            }
            // The sort string is applied to the same DataView as the filter, so ToTable produces
            // rows that are both filtered and ordered before paging.
            dtOWNERUNIT.DefaultView.Sort = searchModel.SortStr;
            dtOWNERUNIT = dtOWNERUNIT.DefaultView.ToTable();
            // TotalCount is taken after filtering but before paging, so it is the full number of
            // matches rather than the size of the returned page.
            TotalCount = dtOWNERUNIT.Rows.Count;
            dtOWNERUNIT = CommonHelper.GetDataTableWithPageSize(dtOWNERUNIT, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drOWNERUNIT in dtOWNERUNIT.Rows)
            {
                var ownerunitModel = new OWNERUNITModel();
                BindDataRowToModel(drOWNERUNIT, ownerunitModel);
                result.Add(ownerunitModel);
            }
            return result;
        }

        /// <summary>
        /// 绑定开发商数据到Model
        /// 去除分页时，用到的读取开发商
        /// </summary>
        public static void BindDataRowToModel(DataRow drOWNERUNIT, OWNERUNITModel ownerunitModel)
        {
            // A DBNull column turns into "" through ToString, so each empty-string check leaves
            // the matching nullable property unset instead of parsing a missing value.
            if (drOWNERUNIT["OWNERUNIT_ID"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_ID = drOWNERUNIT["OWNERUNIT_ID"].TryParseToInt();
            }
            if (drOWNERUNIT["OWNERUNIT_PID"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_PID = drOWNERUNIT["OWNERUNIT_PID"].TryParseToInt();
            }
            if (drOWNERUNIT["PROVINCE_CODE"].ToString() != "")
            {
                ownerunitModel.PROVINCE_CODE = drOWNERUNIT["PROVINCE_CODE"].TryParseToInt();
            }
            if (drOWNERUNIT["PROVINCE_BUSINESSCODE"].ToString() != "")
            {
                ownerunitModel.PROVINCE_BUSINESSCODE = drOWNERUNIT["PROVINCE_BUSINESSCODE"].TryParseToInt();
            }
            // String columns are copied without a check; a DBNull value becomes an empty string
            // here, not null.
            ownerunitModel.OWNERUNIT_NAME = drOWNERUNIT["OWNERUNIT_NAME"].ToString();
            ownerunitModel.OWNERUNIT_EN = drOWNERUNIT["OWNERUNIT_EN"].ToString();
            if (drOWNERUNIT["OWNERUNIT_NATURE"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_NATURE = drOWNERUNIT["OWNERUNIT_NATURE"].TryParseToInt();
            }
            ownerunitModel.OWNERUNIT_GUID = drOWNERUNIT["OWNERUNIT_GUID"].ToString();
            if (drOWNERUNIT["OWNERUNIT_INDEX"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_INDEX = drOWNERUNIT["OWNERUNIT_INDEX"].TryParseToInt();
            }
            ownerunitModel.OWNERUNIT_ICO = drOWNERUNIT["OWNERUNIT_ICO"].ToString();
            if (drOWNERUNIT["OWNERUNIT_STATE"].ToString() != "")
            {
                ownerunitModel.OWNERUNIT_STATE = drOWNERUNIT["OWNERUNIT_STATE"].TryParseToShort();
            }
            if (drOWNERUNIT["STAFF_ID"].ToString() != "")
            {
                ownerunitModel.STAFF_ID = drOWNERUNIT["STAFF_ID"].TryParseToInt();
            }
            ownerunitModel.STAFF_NAME = drOWNERUNIT["STAFF_NAME"].ToString();
            if (drOWNERUNIT["OPERATE_DATE"].ToString() != "")
            {
                ownerunitModel.OPERATE_DATE = drOWNERUNIT["OPERATE_DATE"].TryParseToDateTime();
            }
            ownerunitModel.OWNERUNIT_DESC = drOWNERUNIT["OWNERUNIT_DESC"].ToString();
            if (drOWNERUNIT["ISSUPPORTPOINT"].ToString() != "")
            {
                ownerunitModel.ISSUPPORTPOINT = drOWNERUNIT["ISSUPPORTPOINT"].TryParseToShort();
            }
            if (drOWNERUNIT["DOWNLOAD_DATE"].ToString() != "")
            {
                ownerunitModel.DOWNLOAD_DATE = drOWNERUNIT["DOWNLOAD_DATE"].TryParseToDateTime();
            }
            if (drOWNERUNIT["WECHATPUBLICSIGN_ID"].ToString() != "")
            {
                ownerunitModel.WECHATPUBLICSIGN_ID = drOWNERUNIT["WECHATPUBLICSIGN_ID"].TryParseToInt();
            }
        }

        /// <summary>
        /// 获取开发商详情
        /// </summary>
        public static OWNERUNITModel GetOWNERUNITDetail(Transaction transaction, int OWNERUNITId)
        {
            // When no row has this ID, Select fails and an empty model with every property at its
            // default is returned rather than null, so callers cannot tell "not found" from the
            // result's type alone.
            var ownerunitModel = new OWNERUNITModel();
            var _OWNERUNIT = new OWNERUNIT(transaction);
            _OWNERUNIT.OWNERUNIT_ID = OWNERUNITId;
            // Select loads the stored row into _OWNERUNIT using the key set just above; the
            // properties copied below are only read after that load.
            if (_OWNERUNIT.Select())
            {
                ownerunitModel.OWNERUNIT_ID = _OWNERUNIT.OWNERUNIT_ID;
                ownerunitModel.OWNERUNIT_PID = _OWNERUNIT.OWNERUNIT_PID;
                ownerunitModel.PROVINCE_CODE = _OWNERUNIT.PROVINCE_CODE;
                ownerunitModel.PROVINCE_BUSINESSCODE = _OWNERUNIT.PROVINCE_BUSINESSCODE;
                ownerunitModel.OWNERUNIT_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                ownerunitModel.OWNERUNIT_EN = _OWNERUNIT.OWNERUNIT_EN;
                ownerunitModel.OWNERUNIT_NATURE = _OWNERUNIT.OWNERUNIT_NATURE;
                ownerunitModel.OWNERUNIT_GUID = _OWNERUNIT.OWNERUNIT_GUID;
                ownerunitModel.OWNERUNIT_INDEX = _OWNERUNIT.OWNERUNIT_INDEX;
                ownerunitModel.OWNERUNIT_ICO = _OWNERUNIT.OWNERUNIT_ICO;
                ownerunitModel.OWNERUNIT_STATE = _OWNERUNIT.OWNERUNIT_STATE;
                ownerunitModel.STAFF_ID = _OWNERUNIT.STAFF_ID;
                ownerunitModel.STAFF_NAME = _OWNERUNIT.STAFF_NAME;
                ownerunitModel.OPERATE_DATE = _OWNERUNIT.OPERATE_DATE;
                ownerunitModel.OWNERUNIT_DESC = _OWNERUNIT.OWNERUNIT_DESC;
                ownerunitModel.ISSUPPORTPOINT = _OWNERUNIT.ISSUPPORTPOINT;
                ownerunitModel.DOWNLOAD_DATE = _OWNERUNIT.DOWNLOAD_DATE;
                ownerunitModel.WECHATPUBLICSIGN_ID = _OWNERUNIT.WECHATPUBLICSIGN_ID;
            }
            return ownerunitModel;
        }

        /// <summary>
        /// 保存开发商
        /// </summary>
        public static bool SynchroOWNERUNIT(Transaction transaction, OWNERUNITModel ownerunitModel)
        {
            // A null OWNERUNIT_ID means a new record to insert; a non-null ID must match an
            // existing row, or nothing is written and false is returned.
            var resultFlag = true;
            var _OWNERUNIT = new OWNERUNIT(transaction);
            if (ownerunitModel.OWNERUNIT_ID != null)
            {
                _OWNERUNIT.OWNERUNIT_ID = ownerunitModel.OWNERUNIT_ID;
                // The row is loaded first so that SynchroModelToObject overwrites a real record
                // and Update targets the key set above.
                if (_OWNERUNIT.Select())
                {
                    SynchroModelToObject(_OWNERUNIT, ownerunitModel);
                    _OWNERUNIT.Update();
                }
                else
                {
                    // resultFlag becomes false only in this branch; the return values of Update
                    // and Insert are not read, so true means "a row was found or a new one was
                    // attempted".
                    resultFlag = false;
                }
            }
            else
            {
                SynchroModelToObject(_OWNERUNIT, ownerunitModel);
                _OWNERUNIT.Insert();
            }
            return resultFlag;
        }

        /// <summary>
        /// 赋值Ref对象
        /// </summary>
        public static void SynchroModelToObject(OWNERUNIT _OWNERUNIT, OWNERUNITModel ownerunitModel)
        {
            _OWNERUNIT.OWNERUNIT_PID = ownerunitModel.OWNERUNIT_PID;
            _OWNERUNIT.PROVINCE_CODE = ownerunitModel.PROVINCE_CODE;
            _OWNERUNIT.PROVINCE_BUSINESSCODE = ownerunitModel.PROVINCE_BUSINESSCODE;
            _OWNERUNIT.OWNERUNIT_NAME = ownerunitModel.OWNERUNIT_NAME;
            _OWNERUNIT.OWNERUNIT_EN = ownerunitModel.OWNERUNIT_EN;
            _OWNERUNIT.OWNERUNIT_NATURE = ownerunitModel.OWNERUNIT_NATURE;
            _OWNERUNIT.OWNERUNIT_GUID = ownerunitModel.OWNERUNIT_GUID;
            _OWNERUNIT.OWNERUNIT_INDEX = ownerunitModel.OWNERUNIT_INDEX;
            _OWNERUNIT.OWNERUNIT_ICO = ownerunitModel.OWNERUNIT_ICO;
            _OWNERUNIT.OWNERUNIT_STATE = ownerunitModel.OWNERUNIT_STATE;
            _OWNERUNIT.STAFF_ID = ownerunitModel.STAFF_ID;
            _OWNERUNIT.STAFF_NAME = ownerunitModel.STAFF_NAME;
            _OWNERUNIT.OPERATE_DATE = ownerunitModel.OPERATE_DATE;
            _OWNERUNIT.OWNERUNIT_DESC = ownerunitModel.OWNERUNIT_DESC;
            _OWNERUNIT.ISSUPPORTPOINT = ownerunitModel.ISSUPPORTPOINT;
            _OWNERUNIT.DOWNLOAD_DATE = ownerunitModel.DOWNLOAD_DATE;
            _OWNERUNIT.WECHATPUBLICSIGN_ID = ownerunitModel.WECHATPUBLICSIGN_ID;
        }

        /// <summary>
        /// 删除开发商（修改开发商状态）
        /// </summary>
        public static bool DeleteOWNERUNIT(Transaction transaction, int? OWNERUNITId)
        {
            // Deletion is soft: the row stays and only OWNERUNIT_STATE is set to 0. The result is
            // false when the ID is null or no row matches, and otherwise the Update result.
            var resultFlag = false;
            if (OWNERUNITId.HasValue)
            {
                var _OWNERUNIT = new OWNERUNIT(transaction);
                _OWNERUNIT.OWNERUNIT_ID = OWNERUNITId;
                if (_OWNERUNIT.Select())
                {
                    _OWNERUNIT.OWNERUNIT_STATE = 0;
                    resultFlag = _OWNERUNIT.Update();
                }
            }
            return resultFlag;
        }

        /// <summary>
        /// 获取嵌套开发商列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OWNERUNIT_PID"></param>
        /// <param name="PROVINCE_CODE">省份CODE；多选，并且表示的程 PROVINCE_BUSINESSCODE（业务场景）</param>
        /// <param name="OWNERUNIT_NATURE">开发商性质 </param>
        /// <param name="OWNERUNIT_STATE">开发商状态 </param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public static List<NestingModel<OWNERUNITModel>> GetNestingOWNERUNITList(Transaction transaction, string OWNERUNIT_PID, string PROVINCE_CODE,
            string OWNERUNIT_NATURE, string OWNERUNIT_STATE, string SearchKey)
        {
            var result = new List<NestingModel<OWNERUNITModel>>();
            var whereSql = "";
            // Each filter is a comma-separated list sent through GetNumberList, so only integer
            // entries reach the SQL IN list. The ternary puts "WHERE " before the first condition
            // added and " AND " before each later one.
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberList(PROVINCE_CODE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_NATURE))
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "OWNERUNIT_NATURE IN (" + GetNumberList(OWNERUNIT_NATURE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_STATE))
            {
                //0：删除 1：正常
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "OWNERUNIT_STATE IN (" + GetNumberList(OWNERUNIT_STATE) + ")";
            }
            // This one table feeds the whole recursion in BindNestingList, so the three filters
            // apply to every child node; the starting unit looked up below is read separately and
            // is not checked against them.
            var dtOWNERUNIT = new OWNERUNIT(transaction).FillDataTable(whereSql);
            // "-1" marks the top of the hierarchy: the result then holds every filtered unit whose
            // parent is -1, each with its subtree.
            if (OWNERUNIT_PID == "-1")
            {
                BindNestingList(result, "-1", dtOWNERUNIT, SearchKey);
            }
            else
            {
                var _OWNERUNIT = new OWNERUNIT(transaction);
                // Otherwise the incoming PID string is passed through ToEncrypt and assigned to
                // OWNERUNIT_ID_Encrypt before Select, so the starting unit is found by that value
                // rather than by a plain numeric ID.
                _OWNERUNIT.OWNERUNIT_ID_Encrypt = OWNERUNIT_PID.ToEncrypt();
                if (_OWNERUNIT.Select())
                {
                    var nestingModel = new NestingModel<OWNERUNITModel>();
                    // The unit is read a second time by its numeric ID so the node gets the same
                    // full model as GetOWNERUNITDetail builds.
                    var ownerunitModel = GetOWNERUNITDetail(transaction, _OWNERUNIT.OWNERUNIT_ID.TryParseToInt(0));
                    nestingModel.node = ownerunitModel;
                    var nestingModelList = new List<NestingModel<OWNERUNITModel>>();
                    BindNestingList(nestingModelList, _OWNERUNIT.KeyID, dtOWNERUNIT, SearchKey);
                    nestingModel.children = nestingModelList;
                    // The starting unit is kept when it has any surviving child, when no search
                    // key is given, or when its own name contains the key; otherwise the result is
                    // an empty list.
                    if (nestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || _OWNERUNIT.OWNERUNIT_NAME.Contains(SearchKey))
                    {
                        result.Add(nestingModel);
                    }
                }
            }
            // The table is cleared and disposed only after the recursion has copied every needed
            // value into the models.
            dtOWNERUNIT.Clear();
            dtOWNERUNIT.Dispose();
            return result;
        }

        /// <summary>
        /// 绑定嵌套列表
        /// </summary>
        public static void BindNestingList(List<NestingModel<OWNERUNITModel>> nestingModelList, string OWNERUNIT_PID, DataTable dtOWNERUNIT, string SearchKey)
        {
            // The parent ID is concatenated into the expression without quotes, so it must be a
            // numeric string such as "-1" or a unit ID.
            var rowArr = dtOWNERUNIT.Select("OWNERUNIT_PID = " + OWNERUNIT_PID, "OWNERUNIT_PID,OWNERUNIT_INDEX");
            foreach (DataRow dr in rowArr)
            {
                var nestingModel = new NestingModel<OWNERUNITModel>();
                var ownerunitModel = new OWNERUNITModel();
                BindDataRowToModel(dr, ownerunitModel);
                nestingModel.node = ownerunitModel;
                var nestingModelChildrenList = new List<NestingModel<OWNERUNITModel>>();
                // Children is assigned only when the table has at least one child row; a leaf
                // keeps whatever default NestingModel gives it, while a unit whose children were
                // all pruned gets an empty list.
                if (dtOWNERUNIT.Select("OWNERUNIT_PID = " + ownerunitModel.OWNERUNIT_ID).Length > 0)
                {
                    BindNestingList(nestingModelChildrenList, ownerunitModel.OWNERUNIT_ID.ToString(), dtOWNERUNIT, SearchKey);
                    nestingModel.children = nestingModelChildrenList;
                }
                // Search pruning works bottom-up: with SearchKey "Port", a unit "Group A" that
                // does not match is still kept if its child "Port X" matched, so the path to every
                // hit survives. Contains is case-sensitive.
                if (nestingModelChildrenList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || dr["OWNERUNIT_NAME"].ToString().Contains(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取开发商嵌套树
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OWNERUNIT_PID"></param>
        /// <param name="PROVINCE_CODE">省份CODE；多选，并且表示的程 PROVINCE_BUSINESSCODE（业务场景）</param>
        /// <param name="OWNERUNIT_NATURE">开发商性质 </param>
        /// <param name="OWNERUNIT_STATE">开发商状态 </param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingOWNERUNITTree(Transaction transaction, string OWNERUNIT_PID, string PROVINCE_CODE,
            string OWNERUNIT_NATURE, string OWNERUNIT_STATE, string SearchKey)
        {
            // Builds the same filtered hierarchy as GetNestingOWNERUNITList but with lightweight
            // CommonTypeModel nodes, for example for a tree picker.
            var result = new List<NestingModel<CommonTypeModel>>();
            var whereSql = "";
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberList(PROVINCE_CODE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_NATURE))
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "OWNERUNIT_NATURE IN (" + GetNumberList(OWNERUNIT_NATURE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_STATE))
            {
                //0：删除 1：正常
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "OWNERUNIT_STATE IN (" + GetNumberList(OWNERUNIT_STATE) + ")";
            }
            var dtOWNERUNIT = new OWNERUNIT(transaction).FillDataTable(whereSql);
            if (OWNERUNIT_PID == "-1")
            {
                BindNestingTree(result, "-1", dtOWNERUNIT, SearchKey);
            }
            else
            {
                var _OWNERUNIT = new OWNERUNIT(transaction);
                _OWNERUNIT.OWNERUNIT_ID_Encrypt = OWNERUNIT_PID.ToEncrypt();
                if (_OWNERUNIT.Select())
                {
                    var nestingModel = new NestingModel<CommonTypeModel>();
                    var commonTypeModel = new CommonTypeModel();
                    // Each node uses the name as label and the unit ID as value, with type 1; key
                    // joins them, so a unit with ID 42 gets key "1-42".
                    commonTypeModel.label = _OWNERUNIT.OWNERUNIT_NAME;
                    commonTypeModel.value = _OWNERUNIT.OWNERUNIT_ID.TryParseToInt(0);
                    commonTypeModel.type = 1;
                    commonTypeModel.key = commonTypeModel.type + "-" + commonTypeModel.value;
                    // The icon is only set when non-blank and is used as stored, without the URL
                    // prefix that BindingOwnerUnitDDL and BindingOwnerUnitTree add.
                    if (!string.IsNullOrWhiteSpace(_OWNERUNIT.OWNERUNIT_ICO))
                    {
                        commonTypeModel.ico = _OWNERUNIT.OWNERUNIT_ICO;
                    }
                    nestingModel.node = commonTypeModel;
                    var nestingModelList = new List<NestingModel<CommonTypeModel>>();
                    BindNestingTree(nestingModelList, _OWNERUNIT.KeyID, dtOWNERUNIT, SearchKey);
                    nestingModel.children = nestingModelList;
                    if (nestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || _OWNERUNIT.OWNERUNIT_NAME.Contains(SearchKey))
                    {
                        result.Add(nestingModel);
                    }
                }
            }
            dtOWNERUNIT.Clear();
            dtOWNERUNIT.Dispose();
            return result;
        }

        /// <summary>
        /// 绑定嵌套开发商
        /// </summary>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string OWNERUNIT_PID, DataTable dtOWNERUNIT, string SearchKey)
        {
            var rowArr = dtOWNERUNIT.Select("OWNERUNIT_PID = " + OWNERUNIT_PID, "OWNERUNIT_PID,OWNERUNIT_INDEX");
            foreach (DataRow dr in rowArr)
            {
                var nestingModel = new NestingModel<CommonTypeModel>();
                var commonTypeModel = new CommonTypeModel();
                commonTypeModel.label = dr["OWNERUNIT_NAME"].ToString();
                commonTypeModel.value = dr["OWNERUNIT_ID"].TryParseToInt(0);
                commonTypeModel.type = 1;
                commonTypeModel.key = commonTypeModel.type + "-" + commonTypeModel.value;
                if (!string.IsNullOrWhiteSpace(dr["OWNERUNIT_ICO"].ToString()))
                {
                    commonTypeModel.ico = dr["OWNERUNIT_ICO"].ToString();
                }
                nestingModel.node = commonTypeModel;
                var nestingModelChildrenList = new List<NestingModel<CommonTypeModel>>();
                if (dtOWNERUNIT.Select("OWNERUNIT_PID = " + dr["OWNERUNIT_ID"]).Length > 0)
                {
                    BindNestingTree(nestingModelChildrenList, dr["OWNERUNIT_ID"].ToString(), dtOWNERUNIT, SearchKey);
                    nestingModel.children = nestingModelChildrenList;
                }
                // The search test uses the label, which is the unit's name, so it matches the same
                // text as BindNestingList.
                if (nestingModelChildrenList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || commonTypeModel.label.Contains(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 根据查询条件获取开发商树
        /// </summary>
        public static List<NestingModel<OWNERUNITModel>> GetNestingOwnerUnitList(Transaction transaction, int? OwnerUnitPID, bool ShowStatus, int? ProvinceCode, string OwnerUnitNature, string OwnerUnitName)
        {
            List<NestingModel<OWNERUNITModel>> nestingModelList = new List<NestingModel<OWNERUNITModel>>();
            string whereSql = "";
            if (ShowStatus)
            {
                // This condition is always the first one when present, so it can set the WHERE
                // prefix directly; the later conditions choose between "WHERE " and " AND ".
                whereSql = "WHERE OWNERUNIT_STATE = 1";
            }
            if (ProvinceCode.HasValue)
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "PROVINCE_BUSINESSCODE = " + ProvinceCode;
            }
            if (!string.IsNullOrWhiteSpace(OwnerUnitNature))
            {
                whereSql += (whereSql == "" ? "WHERE " : " AND ") + "OWNERUNIT_NATURE IN (" + GetNumberList(OwnerUnitNature) + ")";
            }
            var dataTable = new OWNERUNIT(transaction).FillDataTable(whereSql);
            // -1 starts from the top of the hierarchy; any other value is looked up by its plain
            // ID, and that unit becomes the single root if found.
            if (OwnerUnitPID == -1)
            {
                BinData(-1, nestingModelList, dataTable, OwnerUnitName);
            }
            else
            {
                var OWNERUNIT = new OWNERUNIT(transaction);
                OWNERUNIT.OWNERUNIT_ID = OwnerUnitPID;
                if (OWNERUNIT.Select())
                {
                    NestingModel<OWNERUNITModel> nestingModel = new NestingModel<OWNERUNITModel>();
                    OWNERUNITModel OWNERUNITModel = GetOWNERUNITDetail(transaction, OwnerUnitPID.GetValueOrDefault());
                    nestingModel.node = OWNERUNITModel;
                    var nestingModelList1 = new List<NestingModel<OWNERUNITModel>>();
                    BinData(OWNERUNITModel.OWNERUNIT_ID, nestingModelList1, dataTable, OwnerUnitName);
                    nestingModel.children = nestingModelList1;
                    // The root is kept when no name is given, any child survived, or its own name
                    // contains the search text.
                    if (string.IsNullOrWhiteSpace(OwnerUnitName) || nestingModelList1.Count > 0 || OWNERUNITModel.OWNERUNIT_NAME.Contains(OwnerUnitName))
                    {
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
            dataTable.Clear();
            dataTable.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// Recursive builder for GetNestingOwnerUnitList: adds a full OWNERUNITModel node for each
        /// row under OwnerUnitPID, ordered by OWNERUNIT_INDEX and then OWNERUNIT_ID, and prunes by
        /// OwnerUnitName with the same bottom-up rule as BindNestingList.
        /// </summary>
        public static void BinData(int? OwnerUnitPID, List<NestingModel<OWNERUNITModel>> nestingModelList, DataTable dataTable, string OwnerUnitName)
        {
            DataRow[] rowArr = dataTable.Select("OWNERUNIT_PID = " + OwnerUnitPID, "OWNERUNIT_INDEX,OWNERUNIT_ID");
            foreach (DataRow dr in rowArr)
            {
                NestingModel<OWNERUNITModel> nestingModel = new NestingModel<OWNERUNITModel>();
                OWNERUNITModel OWNERUNITModel = new OWNERUNITModel();
                BindDataRowToModel(dr, OWNERUNITModel);
                nestingModel.node = OWNERUNITModel;
                var nestingModelChildrenList = new List<NestingModel<OWNERUNITModel>>();
                // The child check uses the ID just parsed into the model, so the recursion goes
                // one level down to this unit's own children.
                if (dataTable.Select("OWNERUNIT_PID = " + OWNERUNITModel.OWNERUNIT_ID).Length > 0)
                {
                    BinData(OWNERUNITModel.OWNERUNIT_ID, nestingModelChildrenList, dataTable, OwnerUnitName);
                    nestingModel.children = nestingModelChildrenList;
                }
                if (string.IsNullOrWhiteSpace(OwnerUnitName) || (nestingModelChildrenList.Count > 0 || OWNERUNITModel.OWNERUNIT_NAME.Contains(OwnerUnitName)))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 绑定开发商，以下拉框格式
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">省份编号</param>
        public static List<CommonTypeModel> BindingOwnerUnitDDL(Transaction transaction, int? ProvinceCode = null, int DataType = 0)
        {
            // Returns a flat dropdown list of top-level units only (OWNERUNIT_PID = -1) of nature
            // 1000, optionally limited to one PROVINCE_BUSINESSCODE, ordered by that code.
            var resultModel = new List<CommonTypeModel>();
            var ownerUnit = new OWNERUNIT(transaction);
            var whereSQL = "WHERE OWNERUNIT_PID = -1 AND OWNERUNIT_NATURE = 1000" + (ProvinceCode != null ? " AND PROVINCE_BUSINESSCODE = " + ProvinceCode : "");
            var dsOwnerUnit = ownerUnit.FillDataTable(whereSQL);
            var rowArr = dsOwnerUnit.Select("", "PROVINCE_BUSINESSCODE");
            foreach (DataRow r in rowArr)
            {
                var resultItem = new CommonTypeModel();
                // DataType picks what the item's value carries: 0 returns the row's
                // PROVINCE_BUSINESSCODE and any other value returns OWNERUNIT_ID.
                if (DataType == 0)
                {
                    resultItem.value = r["PROVINCE_BUSINESSCODE"].TryParseToInt(0);
                }
                else
                {
                    resultItem.value = r["OWNERUNIT_ID"].TryParseToInt(0);
                }
                resultItem.label = r["OWNERUNIT_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(r["OWNERUNIT_ICO"].ToString()))
                {
                    // Stored icon paths are joined onto the configured CoopMerchantUrls base so
                    // callers receive a full address.
                    resultItem.ico = AppSettings.CoopMerchantUrls + r["OWNERUNIT_ICO"].ToString();
                }
                resultModel.Add(resultItem);
            }
            return resultModel;
        }

        /// <summary>
        /// 绑定开发商，以树的格式
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="OwnerUnitNature">开发商性质</param>
        /// <param name="OwnerUnitPid">父级开发商编号</param>
        /// <param name="ProvinceCode">省份编号</param>
        public static List<NestingModel<CommonTypeModel>> BindingOwnerUnitTree(Transaction transaction, int? OwnerUnitNature, int? OwnerUnitPid, int DataType = 0, int? ProvinceCode = null)
        {
            // Builds a CommonTypeModel tree starting from the rows whose parent is OwnerUnitPid,
            // after an optional SQL filter on nature. ProvinceCode does not go into the SQL; it is
            // applied in memory while the tree is built.
            var resultModel = new List<NestingModel<CommonTypeModel>>();
            var whereSQL = "";
            if (OwnerUnitNature.HasValue)
            {
                whereSQL = "WHERE OWNERUNIT_NATURE = " + OwnerUnitNature;
            }
            var dsOwnerUnit = new OWNERUNIT(transaction).FillDataTable(whereSQL);
            DataRow[] rowArr = dsOwnerUnit.Select("OWNERUNIT_PID = " + OwnerUnitPid, "OWNERUNIT_INDEX,OWNERUNIT_ID");
            foreach (DataRow r in rowArr)
            {
                var nestingModel = new NestingModel<CommonTypeModel>();
                var resultItem = new CommonTypeModel();
                // As in BindingOwnerUnitDDL, DataType 0 makes value the PROVINCE_BUSINESSCODE and
                // other values make it OWNERUNIT_ID; key is then "1-" plus that value.
                if (DataType == 0)
                {
                    resultItem.value = r["PROVINCE_BUSINESSCODE"].TryParseToInt(0);
                }
                else
                {
                    resultItem.value = r["OWNERUNIT_ID"].TryParseToInt(0);
                }
                resultItem.type = 1;
                resultItem.key = resultItem.type + "-" + resultItem.value;
                resultItem.label = r["OWNERUNIT_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(r["OWNERUNIT_ICO"].ToString()))
                {
                    resultItem.ico = AppSettings.CoopMerchantUrls + r["OWNERUNIT_ICO"].ToString();
                }
                nestingModel.node = resultItem;
                if (dsOwnerUnit.Select("OWNERUNIT_PID = " + r["OWNERUNIT_ID"]).Length > 0)
                {
                    var nestingModelList = new List<NestingModel<CommonTypeModel>>();
                    // The node's value is passed down as the parent ID for the next level,
                    // together with the same DataType and ProvinceCode.
                    BindChildOwnerUnit(resultItem.value.TryParseToInt(0), dsOwnerUnit, nestingModelList, DataType, ProvinceCode);
                    nestingModel.children = nestingModelList;
                }
                // With a province filter, a node is dropped only if neither PROVINCE_BUSINESSCODE
                // nor PROVINCE_CODE equals it and it has no surviving children. With ProvinceCode
                // 5, a row with codes 5 and 3 is kept, a childless row with codes 3 and 4 is
                // skipped, and the same row with a kept child stays.
                if (ProvinceCode.HasValue)
                {
                    // Children is null when the table has no child rows and an empty list when
                    // every child was skipped; both count as having no children here.
                    if (r["PROVINCE_BUSINESSCODE"].TryParseToInt(0) != ProvinceCode && r["PROVINCE_CODE"].TryParseToInt(0) != ProvinceCode && (nestingModel.children == null || nestingModel.children.Count <= 0))
                    {
                        continue;
                    }
                    resultModel.Add(nestingModel);
                }
                else
                {
                    resultModel.Add(nestingModel);
                }
            }
            return resultModel;
        }

        /// <summary>
        /// 递归嵌套入驻开发商
        /// </summary>
        public static void BindChildOwnerUnit(int OwnerUnitPId, DataTable dtOwnerUnit, List<NestingModel<CommonTypeModel>> nestingModelList, int DataType, int? ProvinceCode = null)
        {
            var rowArr = dtOwnerUnit.Select("OWNERUNIT_PID = " + OwnerUnitPId, "OWNERUNIT_INDEX,OWNERUNIT_ID");
            foreach (DataRow r in rowArr)
            {
                var nestingModel = new NestingModel<CommonTypeModel>();
                var resultItem = new CommonTypeModel();
                if (DataType == 0)
                {
                    resultItem.value = r["PROVINCE_BUSINESSCODE"].TryParseToInt(0);
                }
                else
                {
                    resultItem.value = r["OWNERUNIT_ID"].TryParseToInt(0);
                }
                resultItem.type = 1;
                resultItem.key = resultItem.type + "-" + resultItem.value;
                resultItem.label = r["OWNERUNIT_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(r["OWNERUNIT_ICO"].ToString()))
                {
                    resultItem.ico = AppSettings.CoopMerchantUrls + r["OWNERUNIT_ICO"].ToString();
                }
                nestingModel.node = resultItem;
                if (dtOwnerUnit.Select("OWNERUNIT_PID = " + r["OWNERUNIT_ID"]).Length > 0)
                {
                    var nestingModelList1 = new List<NestingModel<CommonTypeModel>>();
                    BindChildOwnerUnit(resultItem.value.TryParseToInt(0), dtOwnerUnit, nestingModelList1, DataType, ProvinceCode);
                    nestingModel.children = nestingModelList1;
                }
                // Pruning happens after the recursion, so a child list is already filtered before
                // the parent decides whether to keep itself.
                if (ProvinceCode.HasValue)
                {
                    if (r["PROVINCE_BUSINESSCODE"].TryParseToInt(0) != ProvinceCode && r["PROVINCE_CODE"].TryParseToInt(0) != ProvinceCode && (nestingModel.children == null || nestingModel.children.Count <= 0))
                    {
                        continue;
                    }
                    nestingModelList.Add(nestingModel);
                }
                else
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 只保留逗号分隔列表中的整数
        /// </summary>
        private static string GetNumberList(string values)
        {
            return string.Join(",", values.Split(',').Select(s => s.Trim()).Where(s => Regex.IsMatch(s, @"^-?\d+$")));
        }

        /// <summary>
        /// 将列名转为筛选表达式中的括号形式
        /// </summary>
        private static string QuoteColumnName(string name)
        {
            return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转义筛选表达式中 LIKE 的字面值
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Characters are handled one at a time so a bracket added around a wildcard is never
            // escaped again.
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

    }
}
