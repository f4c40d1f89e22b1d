/*
 * Reads, saves and deactivates business-trade records through the BUSINESSTRADE business object,
 * always working inside the transaction the caller passes in. Records are mapped between data
 * rows, that object and BUSINESSTRADEModel by the shared BindDataRowToModel and
 * SynchroModelToObject helpers. The paged list builds a SQL filter from search parameters, then
 * applies the keyword filter, sorting, counting and paging in memory on the loaded table. Both
 * tree builders load the filtered rows once and walk them recursively by parent ID. One produces
 * full models and the other label/value nodes, and a search key prunes branches that contain no
 * matching name. Saving inserts when the model has no ID and updates an existing row otherwise,
 * while deleting only sets the state to 0.
 */
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Web;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// BUSINESSTRADE方法类
    /// </summary>
    public class BUSINESSTRADEHelper
    {
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BUSINESSTRADEModel> GetBUSINESSTRADEList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSTRADEModel> searchModel)
        {
            List<BUSINESSTRADEModel> businesstradeList = new List<BUSINESSTRADEModel>();            
            string where = "";
            string RowFilter = "";           

            // When SearchParameter is null no SQL condition is built, so every row of the table is
            // loaded before the keyword filter and paging.
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<BUSINESSTRADEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // The WHERE keyword is added only when GetWhereSQL returned some text, so an
                // unfiltered query carries no bare WHERE.
                if (where != "")
                {
                    where = "WHERE " + where;
                }
            }
            BUSINESSTRADE businesstradeBusiness = new BUSINESSTRADE(transaction);
            // All matching rows are loaded at once, and everything below runs in memory on this
            // table.
            DataTable dtBUSINESSTRADE = businesstradeBusiness.FillDataTable(where, null, 0, 0);

            // Key is a comma-separated list of column names, and each column gets a LIKE test,
            // joined with "or". For example, Key "BUSINESSTRADE_NAME,STAFF_NAME" with Value "a'b"
            // gives "BUSINESSTRADE_NAME like '%a''b%' or STAFF_NAME like '%a''b%'". Single quotes
            // are doubled so the value stays inside the literal, and a null Value yields like
            // '%%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string columnName in searchModel.keyWord.Key.Split(','))
                {
                    RowFilter += (RowFilter == "" ? "" : " or ") + columnName + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (RowFilter != "")
            {
                dtBUSINESSTRADE.DefaultView.RowFilter = RowFilter;
            }
            // The sort is set on the same DefaultView as the row filter, so the ToTable call below
            // returns rows that are both filtered and ordered.
            dtBUSINESSTRADE.DefaultView.Sort = searchModel.SortStr;

            // ToTable copies the view into a new table, so the count and the paging below see only
            // filtered rows in sorted order.
            dtBUSINESSTRADE = dtBUSINESSTRADE.DefaultView.ToTable();

            // TotalCount is taken after filtering but before paging, so it holds the full number
            // of matches rather than the size of one page.
            TotalCount = dtBUSINESSTRADE.Rows.Count;
            // The table is then cut down to the page described by PageSize and PageIndex.
            dtBUSINESSTRADE = CommonHelper.GetDataTableWithPageSize(dtBUSINESSTRADE, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows left on the page are mapped to models.
            foreach (DataRow drBUSINESSTRADE in dtBUSINESSTRADE.Rows)
            {
                BUSINESSTRADEModel businesstradeModel = new BUSINESSTRADEModel();
                BindDataRowToModel(drBUSINESSTRADE, businesstradeModel);
                businesstradeList.Add(businesstradeModel);
            }
            return businesstradeList;
        }
        /// <summary>
        /// 表数据添加到Model
        /// </summary>
        /// <param name="drBUSINESSTRADE"></param>
        /// <param name="businesstradeModel"></param>
        public static void BindDataRowToModel(DataRow drBUSINESSTRADE, BUSINESSTRADEModel businesstradeModel)
        {
            // Numeric and date columns are parsed only when their text is non-empty. A DBNull
            // turns into "" through ToString, so those model properties keep their defaults.
            // String columns are copied directly, with DBNull becoming "".
            if (drBUSINESSTRADE["BUSINESSTRADE_ID"].ToString() != "")
            {
                businesstradeModel.BUSINESSTRADE_ID = drBUSINESSTRADE["BUSINESSTRADE_ID"].TryParseToInt();
            }
            if (drBUSINESSTRADE["BUSINESSTRADE_PID"].ToString() != "")
            {
                businesstradeModel.BUSINESSTRADE_PID = drBUSINESSTRADE["BUSINESSTRADE_PID"].TryParseToInt();
            }
            businesstradeModel.BUSINESSTRADE_NAME = drBUSINESSTRADE["BUSINESSTRADE_NAME"].ToString();
            if (drBUSINESSTRADE["BUSINESSTRADE_INDEX"].ToString() != "")
            {
                businesstradeModel.BUSINESSTRADE_INDEX = drBUSINESSTRADE["BUSINESSTRADE_INDEX"].TryParseToInt();
            }
            businesstradeModel.BUSINESSTRADE_ICO = drBUSINESSTRADE["BUSINESSTRADE_ICO"].ToString();
            if (drBUSINESSTRADE["OWNERUNIT_ID"].ToString() != "")
            {
                businesstradeModel.OWNERUNIT_ID = drBUSINESSTRADE["OWNERUNIT_ID"].TryParseToInt();
            }
            businesstradeModel.OWNERUNIT_NAME = drBUSINESSTRADE["OWNERUNIT_NAME"].ToString();
            if (drBUSINESSTRADE["PROVINCE_CODE"].ToString() != "")
            {
                businesstradeModel.PROVINCE_CODE = drBUSINESSTRADE["PROVINCE_CODE"].TryParseToInt();
            }
            if (drBUSINESSTRADE["BUSINESSTRADE_STATE"].ToString() != "")
            {
                // The state column is parsed as a short, while the other numeric columns are
                // parsed as ints.
                businesstradeModel.BUSINESSTRADE_STATE = drBUSINESSTRADE["BUSINESSTRADE_STATE"].TryParseToShort();
            }
            if (drBUSINESSTRADE["STAFF_ID"].ToString() != "")
            {
                businesstradeModel.STAFF_ID = drBUSINESSTRADE["STAFF_ID"].TryParseToInt();
            }
            businesstradeModel.STAFF_NAME = drBUSINESSTRADE["STAFF_NAME"].ToString();
            if (drBUSINESSTRADE["OPERATE_DATE"].ToString() != "")
            {
                businesstradeModel.OPERATE_DATE = drBUSINESSTRADE["OPERATE_DATE"].TryParseToDateTime();
            }
            businesstradeModel.BUSINESSTRADE_DESC = drBUSINESSTRADE["BUSINESSTRADE_DESC"].ToString();
        }
        /// <summary>
        /// 获取实体数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSTRADEId"></param>
        /// <returns></returns>
        public static BUSINESSTRADEModel GetBUSINESSTRADEDetail(Transaction transaction, int BUSINESSTRADEId)
        {
            // The model is returned even when no row is found, with its properties left at their
            // defaults, so callers cannot test for null to detect a missing record.
            BUSINESSTRADEModel businesstradeModel = new BUSINESSTRADEModel();

            BUSINESSTRADE businesstrade = new BUSINESSTRADE(transaction);
            businesstrade.BUSINESSTRADE_ID = BUSINESSTRADEId;
            // Select loads the row whose key was set just above and returns true only when such a
            // row exists.
            if (businesstrade.Select())
            {
                businesstradeModel.BUSINESSTRADE_ID = businesstrade.BUSINESSTRADE_ID;
                businesstradeModel.BUSINESSTRADE_PID = businesstrade.BUSINESSTRADE_PID;
                businesstradeModel.BUSINESSTRADE_NAME = businesstrade.BUSINESSTRADE_NAME;
                businesstradeModel.BUSINESSTRADE_INDEX = businesstrade.BUSINESSTRADE_INDEX;
                businesstradeModel.BUSINESSTRADE_ICO = businesstrade.BUSINESSTRADE_ICO;
                businesstradeModel.OWNERUNIT_ID = businesstrade.OWNERUNIT_ID;
                businesstradeModel.OWNERUNIT_NAME = businesstrade.OWNERUNIT_NAME;
                businesstradeModel.PROVINCE_CODE = businesstrade.PROVINCE_CODE;
                businesstradeModel.BUSINESSTRADE_STATE = businesstrade.BUSINESSTRADE_STATE;
                businesstradeModel.STAFF_ID = businesstrade.STAFF_ID;
                businesstradeModel.STAFF_NAME = businesstrade.STAFF_NAME;
                businesstradeModel.OPERATE_DATE = businesstrade.OPERATE_DATE;
                businesstradeModel.BUSINESSTRADE_DESC = businesstrade.BUSINESSTRADE_DESC;
            }
            return businesstradeModel;
        }
        /// <summary>
        /// 同步表数据
        /// </summary>
        public static bool SynchroBUSINESSTRADE(Transaction transaction,BUSINESSTRADEModel businesstradeModel)
        {
            // The result is false only when an ID was given but no row matched it. The insert path
            // returns true without looking at the result of Insert.
            bool flag = true;
            BUSINESSTRADE businesstrade = new BUSINESSTRADE(transaction);

            // A null ID means a new record; any other ID must already exist to be updated.
            if (businesstradeModel.BUSINESSTRADE_ID != null)
            {
                businesstrade.BUSINESSTRADE_ID = businesstradeModel.BUSINESSTRADE_ID;

                // Select first loads the stored row into the object, then the model's values are
                // copied over it, and Update writes against that found record.
                if (businesstrade.Select())
                {                    
                    SynchroModelToObject(businesstrade, businesstradeModel);
                    businesstrade.Update();
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(businesstrade, businesstradeModel);
                // The key is not copied from the model, because SynchroModelToObject skips
                // BUSINESSTRADE_ID.
                businesstrade.Insert();
            }
            return flag;
        }

        /// <summary>
        /// Copies every model field except BUSINESSTRADE_ID onto the business object. Null model
        /// values are assigned as they are, not skipped, so they replace what Select loaded.
        /// </summary>
        public static void SynchroModelToObject(BUSINESSTRADE _BUSINESSTRADE, BUSINESSTRADEModel businesstradeModel)
        {
            _BUSINESSTRADE.BUSINESSTRADE_PID = businesstradeModel.BUSINESSTRADE_PID;
            _BUSINESSTRADE.BUSINESSTRADE_NAME = businesstradeModel.BUSINESSTRADE_NAME;
            _BUSINESSTRADE.BUSINESSTRADE_INDEX = businesstradeModel.BUSINESSTRADE_INDEX;
            _BUSINESSTRADE.BUSINESSTRADE_ICO = businesstradeModel.BUSINESSTRADE_ICO;
            _BUSINESSTRADE.OWNERUNIT_ID = businesstradeModel.OWNERUNIT_ID;
            _BUSINESSTRADE.OWNERUNIT_NAME = businesstradeModel.OWNERUNIT_NAME;
            _BUSINESSTRADE.PROVINCE_CODE = businesstradeModel.PROVINCE_CODE;
            _BUSINESSTRADE.BUSINESSTRADE_STATE = businesstradeModel.BUSINESSTRADE_STATE;
            _BUSINESSTRADE.STAFF_ID = businesstradeModel.STAFF_ID;
            _BUSINESSTRADE.STAFF_NAME = businesstradeModel.STAFF_NAME;
            _BUSINESSTRADE.OPERATE_DATE = businesstradeModel.OPERATE_DATE;
            _BUSINESSTRADE.BUSINESSTRADE_DESC = businesstradeModel.BUSINESSTRADE_DESC;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSTRADEId"></param>
        /// <returns></returns>
        public static bool DeleteBUSINESSTRADE(Transaction transaction, int? BUSINESSTRADEId)
        {
            // Returns false when the ID is null or no row matches it; otherwise it returns the
            // result of Update.
            bool flag = false;

            if (BUSINESSTRADEId != null)
            {
                BUSINESSTRADE businesstrade = new BUSINESSTRADE(transaction);
                businesstrade.BUSINESSTRADE_ID = BUSINESSTRADEId;
                if (businesstrade.Select())
                {
                    // The row is kept and only its state is set to 0; all other columns keep their
                    // stored values.
                    businesstrade.BUSINESSTRADE_STATE = 0;
                    flag = businesstrade.Update();

                }
            }
            return flag;
        }

        /// <summary>
        /// 过滤ID列表，只保留数字
        /// </summary>
        /// <param name="values">逗号分隔的值</param>
        /// <returns></returns>
        private static string GetNumberList(string values)
        {
            List<string> numberList = new List<string>();
            // Each comma-separated piece is trimmed of spaces, then of single quotes, and is kept
            // only if it parses as a long. It is re-written from the parsed number, so "
            // 12,'34',abc" becomes "12,34".
            foreach (string value in values.Split(','))
            {
                long number;
                if (long.TryParse(value.Trim().Trim('\''), out number))
                {
                    numberList.Add(number.ToString());
                }
            }
            // When nothing parses, "NULL" is returned, so the caller's "IN (NULL)" matches no rows
            // instead of producing an empty IN list.
            return numberList.Count > 0 ? string.Join(",", numberList) : "NULL";
        }

        /// <summary>
        /// 嵌套输出表的数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSTRADE_PID">商行父ID</param>
        /// <param name="OWNERUNIT_ID">商行所属单位</param>
        /// <param name="PROVINCE_CODE">省份代码</param>
        /// <param name="BUSINESSTRADE_STATE">状态</param>
        /// <param name="SearchKey">搜索值</param>
        /// <returns></returns>
        public static List<NestingModel<BUSINESSTRADEModel>> GetNestingBUSINESSTRADEList(Transaction transaction, string BUSINESSTRADE_PID, string OWNERUNIT_ID, string PROVINCE_CODE, string BUSINESSTRADE_STATE, string SearchKey)
        {
            List<NestingModel<BUSINESSTRADEModel>> nestModelList = new List<NestingModel<BUSINESSTRADEModel>>();

            string where = "";
            // Each non-blank filter adds one IN clause, with the first prefixed by WHERE and later
            // ones by AND. For example, OWNERUNIT_ID "5" and BUSINESSTRADE_STATE "1,2" give "WHERE
            // OWNERUNIT_ID IN (5) AND BUSINESSTRADE_STATE IN (1,2)".
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_ID))
            {
                where +=(where == "" ? "WHERE " : " AND ") + "OWNERUNIT_ID IN (" + GetNumberList(OWNERUNIT_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                where += (where == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberList(PROVINCE_CODE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BUSINESSTRADE_STATE))
            {
                where += (where == "" ? "WHERE " : " AND ") + "BUSINESSTRADE_STATE IN (" + GetNumberList(BUSINESSTRADE_STATE) + ")";
            }

            BUSINESSTRADE businesstradeBusiness = new BUSINESSTRADE(transaction);
            // The table is read once, and the whole tree is assembled from it in memory by
            // BindNestingList.
            DataTable dtBUSINESSTRADE = businesstradeBusiness.FillDataTable(where, null);

            // "-1" starts from the rows whose parent ID is -1, with no single root node. Any other
            // value is passed through ToEncrypt and set on BUSINESSTRADE_ID_Encrypt to select one
            // record as the root.
            if (BUSINESSTRADE_PID == "-1")
            {
                BindNestingList(nestModelList, "-1", dtBUSINESSTRADE, SearchKey);
            }
            else
            {
                BUSINESSTRADE businesstrade = new BUSINESSTRADE(transaction);
                businesstrade.BUSINESSTRADE_ID_Encrypt = BUSINESSTRADE_PID.ToEncrypt();
                if (businesstrade.Select())
                {
                    NestingModel<BUSINESSTRADEModel> nestModel = new NestingModel<BUSINESSTRADEModel>();

                    // The root's model is read again by ID through GetBUSINESSTRADEDetail, while
                    // its children come from the in-memory table keyed by the object's KeyID.
                    BUSINESSTRADEModel businesstradeModel = GetBUSINESSTRADEDetail(transaction, businesstrade.BUSINESSTRADE_ID.TryParseToInt());

                    nestModel.node = businesstradeModel;

                    List<NestingModel<BUSINESSTRADEModel>> nestchildrenModelList = new List<NestingModel<BUSINESSTRADEModel>>();
                    BindNestingList(nestchildrenModelList, businesstrade.KeyID, dtBUSINESSTRADE, SearchKey);

                    nestModel.children = nestchildrenModelList;

                    // The root is kept when no search key is given or when at least one descendant
                    // survived the search. Its own name is not tested against the key here.
                    if (nestchildrenModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestModelList.Add(nestModel);
                    }
                }
            }
            // The table is cleared and disposed only after the tree is built, because the
            // recursive calls read from it until then.
            dtBUSINESSTRADE.Clear();
            dtBUSINESSTRADE.Dispose();
            return nestModelList;
        }
        /// <summary>
        /// 绑定嵌套列表
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="BUSINESSTRADE_PID">父ID</param>
        /// <param name="dtBUSINESSTRADE">表单数据</param>
        public static void BindNestingList(List<NestingModel<BUSINESSTRADEModel>> nestingModelList, string BUSINESSTRADE_PID, DataTable dtBUSINESSTRADE, string SearchKey)
        {
            // Selects the rows whose parent ID equals the given value. Within one call they all
            // share that parent, so the sort effectively orders them by BUSINESSTRADE_INDEX, then
            // PROVINCE_CODE. The parent value is placed into the filter expression as it is.
            foreach (DataRow drBUSINESSTRADE in dtBUSINESSTRADE.Select("BUSINESSTRADE_PID = " + BUSINESSTRADE_PID, "BUSINESSTRADE_PID,BUSINESSTRADE_INDEX,PROVINCE_CODE"))
            {
                NestingModel<BUSINESSTRADEModel> nestingModel = new NestingModel<BUSINESSTRADEModel>();

                BUSINESSTRADEModel businesstradeModel = new BUSINESSTRADEModel();
                BindDataRowToModel(drBUSINESSTRADE, businesstradeModel);

                nestingModel.node = businesstradeModel;

                List<NestingModel<BUSINESSTRADEModel>> nestChildModelList = new List<NestingModel<BUSINESSTRADEModel>>();
                // children is assigned only when at least one child row exists, so a leaf keeps
                // whatever NestingModel gives it by default.
                if (dtBUSINESSTRADE.Select("BUSINESSTRADE_PID = " + businesstradeModel.BUSINESSTRADE_ID.ToString()).Length > 0)
                {                   
                    BindNestingList(nestChildModelList, businesstradeModel.BUSINESSTRADE_ID.ToString(), dtBUSINESSTRADE, SearchKey);
                    nestingModel.children = nestChildModelList;
                }
                // A node survives when a descendant survived, when there is no search key, or when
                // its name contains the key (case-sensitive). For example, searching "Tea" keeps
                // "Drinks" because its child "Green Tea" matches, and drops a sibling "Coffee". A
                // matching node whose descendants all fail keeps an empty children list.
                if (nestChildModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || drBUSINESSTRADE["BUSINESSTRADE_NAME"].ToString().Contains(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取树形商行数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSTRADE_PID"></param>
        /// <param name="OWNERUNIT_ID"></param>
        /// <param name="PROVINCE_CODE"></param>
        /// <param name="BUSINESSTRADE_STATE"></param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingBUSINESSTRADETree(Transaction transaction, string BUSINESSTRADE_PID, string OWNERUNIT_ID, string PROVINCE_CODE, string BUSINESSTRADE_STATE, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> nestModelList = new List<NestingModel<CommonTypeModel>>();

            // The filter text is built exactly as in GetNestingBUSINESSTRADEList, so both trees
            // cover the same rows for the same arguments.
            string where = "";
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_ID))
            {
                where += (where == "" ? "WHERE " : " AND ") + "OWNERUNIT_ID IN (" + GetNumberList(OWNERUNIT_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                where += (where == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberList(PROVINCE_CODE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BUSINESSTRADE_STATE))
            {
                where += (where == "" ? "WHERE " : " AND ") + "BUSINESSTRADE_STATE IN (" + GetNumberList(BUSINESSTRADE_STATE) + ")";
            }

            BUSINESSTRADE businesstradeBusiness = new BUSINESSTRADE(transaction);
            DataTable dtBUSINESSTRADE = businesstradeBusiness.FillDataTable(where, null);

            if (BUSINESSTRADE_PID == "-1")
            {
                BindNestingTree(nestModelList, "-1", dtBUSINESSTRADE, SearchKey);
            }
            else
            {
                BUSINESSTRADE businesstrade = new BUSINESSTRADE(transaction);
                businesstrade.BUSINESSTRADE_ID_Encrypt = BUSINESSTRADE_PID.ToEncrypt();
                if (businesstrade.Select())
                {
                    // The root is built directly from the selected object rather than re-read,
                    // using the same label/value layout that BindNestingTree gives its rows.
                    NestingModel<CommonTypeModel> nestModel = new NestingModel<CommonTypeModel>();

                    CommonTypeModel commonModel = new CommonTypeModel();
                    commonModel.label = businesstrade.BUSINESSTRADE_NAME;
                    commonModel.value =  businesstrade.BUSINESSTRADE_ID.TryParseToInt();
                    commonModel.type = 1;
                    // type is always 1, so the key joins it to the ID; ID 42 gives "1-42".
                    commonModel.key = commonModel.type.ToString() + "-" + commonModel.value;
                    // ico is set only for a non-blank icon, so blank icons leave the property at
                    // its default.
                    if (!string.IsNullOrWhiteSpace(businesstrade.BUSINESSTRADE_ICO))
                    {
                        commonModel.ico = businesstrade.BUSINESSTRADE_ICO;
                    }
                    nestModel.node = commonModel;

                    List<NestingModel<CommonTypeModel>> nestchildrenModelList = new List<NestingModel<CommonTypeModel>>();
                    BindNestingTree(nestchildrenModelList, businesstrade.KeyID, dtBUSINESSTRADE, SearchKey);

                    nestModel.children = nestchildrenModelList;

                    // Unlike the list version, the root's own name is also tested, so a matching
                    // root is kept even when none of its descendants match.
                    if (nestchildrenModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || businesstrade.BUSINESSTRADE_NAME.Contains(SearchKey))
                    {
                        nestModelList.Add(nestModel);
                    }
                }
            }
            dtBUSINESSTRADE.Clear();
            dtBUSINESSTRADE.Dispose();
            return nestModelList;
        }
        /// <summary>
        /// 绑定嵌套列表
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="BUSINESSTRADE_PID">父ID</param>
        /// <param name="dtBUSINESSTRADE">表单数据</param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string BUSINESSTRADE_PID, DataTable dtBUSINESSTRADE, string SearchKey)
        {
            // Uses the same parent selection and ordering as BindNestingList but builds
            // label/value nodes instead of full models.
            foreach (DataRow drBUSINESSTRADE in dtBUSINESSTRADE.Select("BUSINESSTRADE_PID = " + BUSINESSTRADE_PID, "BUSINESSTRADE_PID,BUSINESSTRADE_INDEX,PROVINCE_CODE"))
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();

                CommonTypeModel commonModel = new CommonTypeModel();
                commonModel.label = drBUSINESSTRADE["BUSINESSTRADE_NAME"].ToString();
                commonModel.value = drBUSINESSTRADE["BUSINESSTRADE_ID"].TryParseToInt();
                commonModel.type = 1;
                // Each node gets the same "1-<id>" key format as the root built in
                // GetNestingBUSINESSTRADETree.
                commonModel.key = commonModel.type.ToString() + "-" + commonModel.value;
                if (!string.IsNullOrWhiteSpace(drBUSINESSTRADE["BUSINESSTRADE_ICO"].ToString()))
                {
                    commonModel.ico = drBUSINESSTRADE["BUSINESSTRADE_ICO"].ToString();
                }
                nestingModel.node = commonModel;

                List<NestingModel<CommonTypeModel>> nestChildModelList = new List<NestingModel<CommonTypeModel>>();
                // The recursion happens only when some row names this row as its parent; otherwise
                // children is left unassigned.
                if (dtBUSINESSTRADE.Select("BUSINESSTRADE_PID = " + drBUSINESSTRADE["BUSINESSTRADE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(nestChildModelList, drBUSINESSTRADE["BUSINESSTRADE_ID"].ToString(), dtBUSINESSTRADE, SearchKey);
                    nestingModel.children = nestChildModelList;
                }
                // The pruning rule matches BindNestingList: a node stays when it has surviving
                // descendants, when there is no search key, or when its name contains the key.
                if (nestChildModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || drBUSINESSTRADE["BUSINESSTRADE_NAME"].ToString().Contains(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }
    }
   
}
