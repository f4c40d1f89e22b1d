/*
 * Reads, saves, soft-deletes and nests commodity type records for a service layer, working through
 * a COMMODITYTYPE business object bound to the caller's transaction. Paged lists are built by
 * composing a SQL WHERE clause, loading a DataTable, then filtering, sorting and paging it in
 * memory before copying each row into a model. Tree lists load the V_COMMODITYTYPE view once and
 * walk it recursively by parent id, so every level is read from the same in-memory table. Saves
 * and deletes also push a download command for the commodity type table to the shops found for the
 * record's province.
 */
namespace AlsaRen.Common.GeneralMethod
{
    using AlsaRen.Common.Model;
    using HZQR.Common;
    using SuperMap.RealEstate;
    using SuperMap.RealEstate.CoreFrameWork;
    using SuperMap.RealEstate.HighWay.Storage.Business;
    using SuperMap.RealEstate.ServiceModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class COMMODITYTYPEHelper
    {
        /// <summary>
        /// Returns one page of models and sets TotalCount to the number of rows left after the SQL
        /// and keyword filters but before paging, so callers can size their pager.
        /// </summary>
        public static List<COMMODITYTYPEModel> GetCOMMODITYTYPEList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<COMMODITYTYPEModel> searchModel)
        {
            List<COMMODITYTYPEModel> modelList = new List<COMMODITYTYPEModel>();
            string str = "";
            string rowFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // The two operate-date bounds are excluded from the generic clause builder because
                // they are added below as date comparisons rather than plain field matches.
                str = OperationDataHelper<COMMODITYTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                if (str != "")
                {
                    str = "WHERE " + str;
                }
                // Only the date part before the first space is kept and single quotes are doubled,
                // so a value with a time part compares against midnight of that day.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.OPERATE_DATE_Start) != "")
                {
                    str = str + (str == "" ? "WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.OPERATE_DATE_End) != "")
                {
                    // Adding one day to the end date and using strictly-less makes the end day
                    // inclusive: an end value of some day followed by a time still matches every
                    // row on that day and none from the next.
                    str = str + (str == "" ? "WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }
            // The zero arguments load all matching rows; paging is done later in memory so the
            // keyword filter and sort apply before the page is cut.
            DataTable table = new COMMODITYTYPE(transaction).FillDataTable(str, null, 0, 0);
            if ((searchModel.keyWord != null) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds a comma-separated list of column names and Value the text to look for;
                // each column becomes one LIKE term and the terms are OR-ed, so Key "NAME,CODE"
                // with Value "ab" gives "[NAME] like '%ab%' or [CODE] like '%ab%'".
                string[] strArray = searchModel.keyWord.Key.Split(new char[] { ',' });
                foreach (string str3 in strArray)
                {
                    rowFilter = rowFilter + (rowFilter == "" ? "" : " or ") + QuoteFilterColumn(str3) + " like '%" + TypeParseExtenions.TryParseToString(searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }
            if (rowFilter != "")
            {
                table.DefaultView.RowFilter = rowFilter;
            }
            // Sorting through DefaultView and then ToTable materialises the filtered, ordered
            // rows, so the count and the paging below see the same order the caller asked for.
            table.DefaultView.Sort = searchModel.SortStr;
            table = table.DefaultView.ToTable();
            TotalCount = table.Rows.Count;
            table = CommonHelper.GetDataTableWithPageSize(table, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in table.Rows)
            {
                COMMODITYTYPEModel item = new COMMODITYTYPEModel();
                BindDataRowToModel(row, item);
                modelList.Add(item);
            }
            return modelList;
        }
        /// <summary>
        /// Wraps a column name in brackets for a DataView filter expression, trimming spaces and
        /// escaping backslash and closing bracket, so "a]b" becomes "[a\]b]".
        /// </summary>
        private static string QuoteFilterColumn(string columnName)
        {
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }
        /// <summary>
        /// Copies one data row into the model; nullable fields are set only when the column text is
        /// non-empty, while VALID, PID, INDEX and CODE are always set and fall back to 0 when they
        /// cannot be parsed.
        /// </summary>
        public static void BindDataRowToModel(DataRow drCOMMODITYTYPE, COMMODITYTYPEModel commoditytypeModel)
        {
            if (drCOMMODITYTYPE["COMMODITYTYPE_ID"].ToString() != "")
            {
                commoditytypeModel.COMMODITYTYPE_ID = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["COMMODITYTYPE_ID"], 0));
            }
            commoditytypeModel.COMMODITYTYPE_NAME = drCOMMODITYTYPE["COMMODITYTYPE_NAME"].ToString();
            commoditytypeModel.COMMODITYTYPE_EN = drCOMMODITYTYPE["COMMODITYTYPE_EN"].ToString();
            commoditytypeModel.COMMODITYTYPE_DESC = drCOMMODITYTYPE["COMMODITYTYPE_DESC"].ToString();
            commoditytypeModel.COMMODITYTYPE_VALID = new short?(TypeParseExtenions.TryParseToShort(drCOMMODITYTYPE["COMMODITYTYPE_VALID"], 0));
            commoditytypeModel.COMMODITYTYPE_PID = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["COMMODITYTYPE_PID"], 0));
            // The index column is parsed as an int and then widened to decimal for the model
            // property.
            commoditytypeModel.COMMODITYTYPE_INDEX = new decimal?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["COMMODITYTYPE_INDEX"], 0));
            commoditytypeModel.COMMODITYTYPE_CODE = new decimal?(TypeParseExtenions.TryParseToDecimal(drCOMMODITYTYPE["COMMODITYTYPE_CODE"], 0M));
            if (drCOMMODITYTYPE["CIGARETTE_TYPE"].ToString() != "")
            {
                commoditytypeModel.CIGARETTE_TYPE = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["CIGARETTE_TYPE"], 0));
            }
            if (drCOMMODITYTYPE["PROVINCE_ID"].ToString() != "")
            {
                commoditytypeModel.PROVINCE_ID = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["PROVINCE_ID"], 0));
            }
            if (drCOMMODITYTYPE["PROVINCE_CODE"].ToString() != "")
            {
                commoditytypeModel.PROVINCE_CODE = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["PROVINCE_CODE"], 0));
            }
            if (drCOMMODITYTYPE["ADDTIME"].ToString() != "")
            {
                commoditytypeModel.ADDTIME = TypeParseExtenions.TryParseToDateTime(drCOMMODITYTYPE["ADDTIME"]);
            }
            if (drCOMMODITYTYPE["STAFF_ID"].ToString() != "")
            {
                commoditytypeModel.STAFF_ID = new int?(TypeParseExtenions.TryParseToInt(drCOMMODITYTYPE["STAFF_ID"], 0));
            }
            commoditytypeModel.STAFF_NAME = drCOMMODITYTYPE["STAFF_NAME"].ToString();
            if (drCOMMODITYTYPE["OPERATE_DATE"].ToString() != "")
            {
                commoditytypeModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drCOMMODITYTYPE["OPERATE_DATE"]);
            }
        }
        /// <summary>
        /// Loads one record by id; when no row is found the returned model is empty rather than
        /// null, so callers must check its id.
        /// </summary>
        public static COMMODITYTYPEModel GetCOMMODITYTYPEDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int COMMODITYTYPEId)
        {
            COMMODITYTYPEModel model = new COMMODITYTYPEModel();
            COMMODITYTYPE commoditytype = new COMMODITYTYPE(transaction) {
                COMMODITYTYPE_ID = new int?(COMMODITYTYPEId)
            };
            if (commoditytype.Select())
            {
                model.COMMODITYTYPE_ID = commoditytype.COMMODITYTYPE_ID;
                model.COMMODITYTYPE_NAME = commoditytype.COMMODITYTYPE_NAME;
                model.COMMODITYTYPE_EN = commoditytype.COMMODITYTYPE_EN;
                model.COMMODITYTYPE_DESC = commoditytype.COMMODITYTYPE_DESC;
                model.COMMODITYTYPE_VALID = commoditytype.COMMODITYTYPE_VALID;
                model.COMMODITYTYPE_PID = commoditytype.COMMODITYTYPE_PID;
                model.COMMODITYTYPE_INDEX = commoditytype.COMMODITYTYPE_INDEX;
                model.COMMODITYTYPE_CODE = commoditytype.COMMODITYTYPE_CODE;
                model.CIGARETTE_TYPE = commoditytype.CIGARETTE_TYPE;
                model.PROVINCE_ID = commoditytype.PROVINCE_ID;
                model.PROVINCE_CODE = commoditytype.PROVINCE_CODE;
                model.ADDTIME = commoditytype.ADDTIME;
                model.STAFF_ID = commoditytype.STAFF_ID;
                model.STAFF_NAME = commoditytype.STAFF_NAME;
                model.OPERATE_DATE = commoditytype.OPERATE_DATE;
            }
            return model;
        }
        /// <summary>
        /// Inserts when the model has no id and updates when it has one, returning false only when
        /// an id is given but no matching row exists.
        /// </summary>
        public static bool SynchroCOMMODITYTYPE(SuperMap.RealEstate.ServiceModel.Transaction transaction, COMMODITYTYPEModel commoditytypeModel)
        {
            bool flag = true;
            // Defaults are written into the caller's model before it is copied, so the caller sees
            // CIGARETTE_TYPE 1 and the current time for ADDTIME if they were missing.
            if (!commoditytypeModel.CIGARETTE_TYPE.HasValue)
            {
                commoditytypeModel.CIGARETTE_TYPE = 1;
            }
            if (!commoditytypeModel.ADDTIME.HasValue)
            {
                commoditytypeModel.ADDTIME = DateTime.Now;
            }
            // When only the province code is known, the province id is looked up from the
            // DIVISION_CODE dictionary entry whose value matches the code.
            if (!commoditytypeModel.PROVINCE_ID.HasValue && commoditytypeModel.PROVINCE_CODE.HasValue)
            {
                commoditytypeModel.PROVINCE_ID = DictionaryHelper.GetFieldEnum("DIVISION_CODE", commoditytypeModel.PROVINCE_CODE.ToString(), transaction).FieldEnum_ID;
            }
            COMMODITYTYPE commoditytype = new COMMODITYTYPE(transaction);
            if (commoditytypeModel.COMMODITYTYPE_ID.HasValue)
            {
                commoditytype.COMMODITYTYPE_ID = commoditytypeModel.COMMODITYTYPE_ID;
                // Select loads the existing row first so the copied fields overwrite current data
                // rather than creating a second record.
                if (commoditytype.Select())
                {
                    SynchroModelToObject(commoditytype, commoditytypeModel);
                    commoditytype.Update();
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(commoditytype, commoditytypeModel);
                commoditytype.Insert();
            }
            // Tells the shops of the record's province to download the commodity type table again,
            // passing the record's operate date; this runs after the write on both the insert and
            // the update paths.
            HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSByProvinceCode(transaction, commoditytype.PropertyObject.PROVINCE_ID.ToString(), ""), WebSocketEnum.DownloadTable.商品类型表.ToInt32().ToString(), commoditytype.PropertyObject.OPERATE_DATE.ToString());
            return flag;
        }
        /// <summary>
        /// Copies every model field except the id onto the business object; the id is set
        /// separately before Select so an insert never takes an id from the model.
        /// </summary>
        public static void SynchroModelToObject(COMMODITYTYPE _COMMODITYTYPE, COMMODITYTYPEModel commoditytypeModel)
        {
            _COMMODITYTYPE.COMMODITYTYPE_NAME = commoditytypeModel.COMMODITYTYPE_NAME;
            _COMMODITYTYPE.COMMODITYTYPE_EN = commoditytypeModel.COMMODITYTYPE_EN;
            _COMMODITYTYPE.COMMODITYTYPE_DESC = commoditytypeModel.COMMODITYTYPE_DESC;
            _COMMODITYTYPE.COMMODITYTYPE_VALID = commoditytypeModel.COMMODITYTYPE_VALID;
            _COMMODITYTYPE.COMMODITYTYPE_PID = commoditytypeModel.COMMODITYTYPE_PID;
            _COMMODITYTYPE.COMMODITYTYPE_INDEX = commoditytypeModel.COMMODITYTYPE_INDEX;
            _COMMODITYTYPE.COMMODITYTYPE_CODE = commoditytypeModel.COMMODITYTYPE_CODE;
            _COMMODITYTYPE.CIGARETTE_TYPE = commoditytypeModel.CIGARETTE_TYPE;
            _COMMODITYTYPE.PROVINCE_ID = commoditytypeModel.PROVINCE_ID;
            _COMMODITYTYPE.PROVINCE_CODE = commoditytypeModel.PROVINCE_CODE;
            _COMMODITYTYPE.ADDTIME = commoditytypeModel.ADDTIME;
            _COMMODITYTYPE.STAFF_ID = commoditytypeModel.STAFF_ID;
            _COMMODITYTYPE.STAFF_NAME = commoditytypeModel.STAFF_NAME;
            _COMMODITYTYPE.OPERATE_DATE = commoditytypeModel.OPERATE_DATE;
        }
        /// <summary>
        /// Deletion is soft: the row stays and COMMODITYTYPE_VALID is set to 0. The result is the
        /// Update result, and false when the id is null or no row is found.
        /// </summary>
        public static bool DeleteCOMMODITYTYPE(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? COMMODITYTYPEId)
        {
            bool flag = false;
            if (COMMODITYTYPEId.HasValue)
            {
                COMMODITYTYPE commoditytype = new COMMODITYTYPE(transaction) {
                    COMMODITYTYPE_ID = COMMODITYTYPEId
                };
                if (commoditytype.Select())
                {
                    commoditytype.COMMODITYTYPE_VALID = 0;
                    flag = commoditytype.Update();
                    // The shop notification is sent only when the row existed, after the update.
                    HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSByProvinceCode(transaction, commoditytype.PropertyObject.PROVINCE_ID.ToString(), ""), WebSocketEnum.DownloadTable.商品类型表.ToInt32().ToString(), commoditytype.PropertyObject.OPERATE_DATE.ToString());
                }
            }
            return flag;
        }
        /// <summary>
        /// Builds a nested list of full models. PROVINCE_CODE and COMMODITYTYPE_VALID accept
        /// comma-separated values, so "1,2" becomes "IN ('1','2')".
        /// </summary>
        public static List<NestingModel<COMMODITYTYPEModel>> GetNestingCOMMODITYTYPEList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string COMMODITYTYPE_PID, string PROVINCE_CODE, string COMMODITYTYPE_VALID, string SearchKey)
        {
            List<NestingModel<COMMODITYTYPEModel>> nestingModelList = new List<NestingModel<COMMODITYTYPEModel>>();
            string str = "";
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                str = str + (str == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN ('" + PROVINCE_CODE.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(COMMODITYTYPE_VALID))
            {
                str = str + (str == "" ? "WHERE " : " AND ") + "COMMODITYTYPE_VALID IN ('" + COMMODITYTYPE_VALID.Replace("'", "''").Replace(",", "','") + "')";
            }
            DataTable table = new COMMODITYTYPE(transaction).ExecuteDataTable("SELECT * FROM V_COMMODITYTYPE " + str, null, 0, 0);
            // A parent id of "-1" builds the whole forest from the top-level rows; any other value
            // is treated as a plain id that is encrypted to look up one record, which then becomes
            // the single root holding its subtree.
            if (COMMODITYTYPE_PID == "-1")
            {
                BindNestingList(nestingModelList, "-1", table, SearchKey);
            }
            else
            {
                COMMODITYTYPE commoditytype = new COMMODITYTYPE(transaction) {
                    COMMODITYTYPE_ID_Encrypt = COMMODITYTYPE_PID.ToEncrypt()
                };
                if (commoditytype.Select())
                {
                    NestingModel<COMMODITYTYPEModel> item = new NestingModel<COMMODITYTYPEModel>();
                    // The root model is reloaded by numeric id through GetCOMMODITYTYPEDetail
                    // rather than copied from the object already selected, which costs a second
                    // query.
                    COMMODITYTYPEModel model = GetCOMMODITYTYPEDetail(transaction, TypeParseExtenions.TryParseToInt(commoditytype.COMMODITYTYPE_ID, 0));
                    item.node = model;
                    List<NestingModel<COMMODITYTYPEModel>> nestingModelList2 = new List<NestingModel<COMMODITYTYPEModel>>();
                    BindNestingList(nestingModelList2, commoditytype.KeyID, table, SearchKey);
                    item.children = nestingModelList2;
                    // The root is kept when it has kept children or when no search key is given.
                    if (nestingModelList2.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(item);
                    }
                }
            }
            // The table is cleared and disposed only after the recursion, because every level
            // reads from it; the models already hold copies of the values.
            table.Clear();
            table.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// Adds, in order of index, code and province code, each row whose parent id equals the
        /// given id, and recurses into rows that have children of their own.
        /// </summary>
        public static void BindNestingList(List<NestingModel<COMMODITYTYPEModel>> nestingModelList, string COMMODITYTYPE_PID, DataTable dtCOMMODITYTYPE, string SearchKey)
        {
            foreach (DataRow row in dtCOMMODITYTYPE.Select("COMMODITYTYPE_PID = '" + COMMODITYTYPE_PID + "'", "COMMODITYTYPE_INDEX,COMMODITYTYPE_CODE,PROVINCE_CODE"))
            {
                NestingModel<COMMODITYTYPEModel> item = new NestingModel<COMMODITYTYPEModel>();
                COMMODITYTYPEModel model = new COMMODITYTYPEModel();
                BindDataRowToModel(row, model);
                item.node = model;
                List<NestingModel<COMMODITYTYPEModel>> nestingModelList2 = new List<NestingModel<COMMODITYTYPEModel>>();
                // Children are looked up before recursing so a leaf is not given a children list;
                // the list is assigned only when at least one child row exists.
                if (dtCOMMODITYTYPE.Select("COMMODITYTYPE_PID = '" + model.COMMODITYTYPE_ID.ToString() + "'").Length > 0)
                {
                    BindNestingList(nestingModelList2, model.COMMODITYTYPE_ID.ToString(), dtCOMMODITYTYPE, SearchKey);
                    item.children = nestingModelList2;
                }
                // A node is added when it ended with kept children or when SearchKey is blank;
                // SearchKey is used only in this test and never matched against names.
                if (nestingModelList2.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(item);
                }
            }
        }
        /// <summary>
        /// Same tree walk as GetNestingCOMMODITYTYPEList but producing light label/value nodes for
        /// a tree control, with ShowCode putting the code in brackets before each label.
        /// </summary>
        public static List<NestingModel<CommonTypeModel>> GetNestingCOMMODITYTYPETree(SuperMap.RealEstate.ServiceModel.Transaction transaction, string COMMODITYTYPE_PID, string PROVINCE_CODE, string COMMODITYTYPE_VALID, string SearchKey, bool ShowCode)
        {
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            string str = "";
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                str = str + (str == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN ('" + PROVINCE_CODE.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(COMMODITYTYPE_VALID))
            {
                str = str + (str == "" ? "WHERE " : " AND ") + "COMMODITYTYPE_VALID IN ('" + COMMODITYTYPE_VALID.Replace("'", "''").Replace(",", "','") + "')";
            }
            DataTable table = new COMMODITYTYPE(transaction).ExecuteDataTable("SELECT * FROM V_COMMODITYTYPE " + str, null, 0, 0);
            if (COMMODITYTYPE_PID == "-1")
            {
                BindNestingTree(nestingModelList, "-1", table, SearchKey, ShowCode);
            }
            else
            {
                COMMODITYTYPE commoditytype = new COMMODITYTYPE(transaction) {
                    COMMODITYTYPE_ID_Encrypt = COMMODITYTYPE_PID.ToEncrypt()
                };
                if (commoditytype.Select())
                {
                    NestingModel<CommonTypeModel> item = new NestingModel<CommonTypeModel>();
                    // Type is fixed at 1 for commodity type nodes and becomes the first part of
                    // the key.
                    CommonTypeModel model = new CommonTypeModel {
                        label = commoditytype.COMMODITYTYPE_NAME,
                        value = new int?(TypeParseExtenions.TryParseToInt(commoditytype.COMMODITYTYPE_ID, 0)),
                        type = 1
                    };
                    if (ShowCode)
                    {
                        model.label = "[" + commoditytype.COMMODITYTYPE_CODE.ToString() + "]" + model.label;
                    }
                    // The key joins type and id, so id 12 gives "1-12".
                    model.key = model.type.ToString() + "-" + model.value.ToString();
                    item.node = model;
                    List<NestingModel<CommonTypeModel>> nestingModelList2 = new List<NestingModel<CommonTypeModel>>();
                    BindNestingTree(nestingModelList2, commoditytype.KeyID, table, SearchKey, ShowCode);
                    item.children = nestingModelList2;
                    if (nestingModelList2.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(item);
                    }
                }
            }
            table.Clear();
            table.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// Recursive counterpart of BindNestingList for tree nodes; it reads names, ids and codes
        /// straight from the row instead of building full models.
        /// </summary>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string COMMODITYTYPE_PID, DataTable dtCOMMODITYTYPE, string SearchKey, bool ShowCode)
        {
            foreach (DataRow row in dtCOMMODITYTYPE.Select("COMMODITYTYPE_PID = '" + COMMODITYTYPE_PID + "'", "COMMODITYTYPE_INDEX,COMMODITYTYPE_CODE,PROVINCE_CODE"))
            {
                NestingModel<CommonTypeModel> item = new NestingModel<CommonTypeModel>();
                CommonTypeModel model = new CommonTypeModel {
                    label = row["COMMODITYTYPE_NAME"].ToString(),
                    value = new int?(TypeParseExtenions.TryParseToInt(row["COMMODITYTYPE_ID"], 0)),
                    type = 1
                };
                if (ShowCode)
                {
                    // With ShowCode, a code of 101 and a name of "Drinks" give the label
                    // "[101]Drinks".
                    model.label = "[" + row["COMMODITYTYPE_CODE"]?.ToString() + "]" + model.label;
                }
                model.key = model.type.ToString() + "-" + model.value.ToString();
                item.node = model;
                List<NestingModel<CommonTypeModel>> nestingModelList2 = new List<NestingModel<CommonTypeModel>>();
                // As in BindNestingList, the recursion and the children assignment happen only
                // when the row has child rows in the table.
                if (dtCOMMODITYTYPE.Select("COMMODITYTYPE_PID = '" + row["COMMODITYTYPE_ID"]?.ToString() + "'").Length > 0)
                {
                    BindNestingTree(nestingModelList2, row["COMMODITYTYPE_ID"].ToString(), dtCOMMODITYTYPE, SearchKey, ShowCode);
                    item.children = nestingModelList2;
                }
                // Kept under the same rule as the full-model walk: it needs kept children unless
                // SearchKey is blank.
                if (nestingModelList2.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(item);
                }
            }
        }
    }
}
