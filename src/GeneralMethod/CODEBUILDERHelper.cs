/*
 * Reads and writes CODEBUILDER records through the CODEBUILDER business object within a
 * caller-supplied Transaction, and maps rows to CODEBUILDERModel. It builds parent/child trees by
 * calling DataTable.Select recursively over one table loaded up front. Paged listing filters in
 * SQL first, then applies a keyword RowFilter, sorting and paging in memory. Saving updates a
 * record by ID or inserts one when there is no ID, and deleting only sets CODEBUILDER_STATE to 0.
 * The code-generation methods deserialize JSON inputs or load INTERFACE records, pass them to
 * InterfaceCodeHelper and WebPageCodeHelper, and collect the produced source texts in result
 * models.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork.Platform;
using SuperMap.RealEstate.FrameWork.Platform.Business;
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
    /// All members are static and keep no state between calls, so each method loads what it needs
    /// through the transaction it is given.
    /// </summary>
    public class CODEBUILDERHelper
    {
        #region 结构化代码相关方法

        /// <summary>
        /// 根据查询条件获取当前CODEBUILDER列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<CODEBUILDERModel> GetCODEBUILDERList(Transaction transaction, ref int TotalCount, SearchModel<CODEBUILDERModel> searchModel)
        {
            List<CODEBUILDERModel> codebuilderModelList = new List<CODEBUILDERModel>();

            string sqlWhere = "";
            string searchKeyWhere = "";

            // SQL conditions come only from SearchParameter. The "WHERE " prefix is added only
            // when GetWhereSQL returns text, so an empty result loads every row.
            if (searchModel.SearchParameter != null)
            {
                sqlWhere = OperationDataHelper<CODEBUILDERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (sqlWhere != "")
                {
                    sqlWhere = "WHERE " + sqlWhere;
                }
            }

            CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
            // All matching rows are loaded at once. The keyword filter, sort and paging below run
            // on this in-memory table, not in the database.
            DataTable dtCODEBUILDER = _CODEBUILDER.FillDataTable(sqlWhere);

            //关键字查询过滤
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated name in Key becomes one LIKE test against the same escaped
                // value, and the tests are joined with or. For example, Key "FILE_NAME,CONTROL_ID"
                // with Value "a'b" gives [FILE_NAME] like '%a''b%' or [CONTROL_ID] like '%a''b%'.
                string keyValue = EscapeFilterLikeValue(searchModel.keyWord.Value);
                foreach (String s in searchModel.keyWord.Key.Split(','))
                {
                    searchKeyWhere += (searchKeyWhere == "" ? "" : " or ") + EscapeFilterColumnName(s) + " like '%" + keyValue + "%'";
                }
            }

            if (searchKeyWhere != "")
            {
                // The filter uses DataColumn expression syntax, not SQL. This is why names and
                // values are escaped by the two helpers below.
                dtCODEBUILDER.DefaultView.RowFilter = searchKeyWhere;
            }

            // SortStr is used as a DataView sort expression, for example "CONTROL_INDEX ASC", and
            // is applied together with the row filter.
            dtCODEBUILDER.DefaultView.Sort = searchModel.SortStr;
            dtCODEBUILDER = dtCODEBUILDER.DefaultView.ToTable();
            // ToTable materializes the filtered and sorted view. TotalCount is taken before
            // paging, so it reports every match rather than the size of one page.
            TotalCount = dtCODEBUILDER.Rows.Count;
            // Paging comes last, so each page is cut from the already filtered and sorted
            // sequence.
            dtCODEBUILDER = CommonHelper.GetDataTableWithPageSize(dtCODEBUILDER, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drCODEBUILDER in dtCODEBUILDER.Rows)
            {
                CODEBUILDERModel codebuilderModel = new CODEBUILDERModel();
                CODEBUILDERHelper.BindDataRowToModel(drCODEBUILDER, codebuilderModel);
                codebuilderModelList.Add(codebuilderModel);
            }

            return codebuilderModelList;
        }

        /// <summary>
        /// Wraps a column name in brackets for a DataColumn expression and escapes backslash and
        /// ']' with a backslash, as that syntax requires inside brackets. Surrounding spaces are
        /// trimmed: " A]B " becomes [A\]B], and null becomes [].
        /// </summary>
        private static string EscapeFilterColumnName(string columnName)
        {
            // Backslashes are doubled before ']' is escaped. In the reverse order, the backslash
            // just added for ']' would be doubled again.
            return "[" + (columnName ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Makes a value literal inside a LIKE '%...%' pattern of a DataColumn expression. The
        /// wildcards * and % and both brackets are each enclosed in brackets, and a single quote is
        /// doubled so it cannot end the string literal. For example, "5%'x" becomes "5[%]''x", and
        /// null yields an empty string.
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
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

        /// <summary>
        /// 封装数据行
        /// </summary>
        /// <param name="drCODEBUILDER"></param>
        /// <param name="codebuilderModel"></param>
        public static void BindDataRowToModel(DataRow drCODEBUILDER, CODEBUILDERModel codebuilderModel)
        {
            // Numeric and date fields are skipped when the column prints as empty, as DBNull does,
            // so they keep the new model's values. Text fields are always assigned, so DBNull
            // becomes an empty string. Every listed column must exist in the row's table, because
            // the DataRow indexer throws for an unknown column name.
            if (drCODEBUILDER["CODEBUILDER_ID"].ToString() != "")
            {
                codebuilderModel.CODEBUILDER_ID = drCODEBUILDER["CODEBUILDER_ID"].TryParseToInt();
            }
            if (drCODEBUILDER["CODEBUILDER_PID"].ToString() != "")
            {
                codebuilderModel.CODEBUILDER_PID = drCODEBUILDER["CODEBUILDER_PID"].TryParseToInt();
            }
            if (drCODEBUILDER["CODEBUILDER_FORMAT"].ToString() != "")
            {
                codebuilderModel.CODEBUILDER_FORMAT = drCODEBUILDER["CODEBUILDER_FORMAT"].TryParseToShort();
            }
            codebuilderModel.FILE_NAME = drCODEBUILDER["FILE_NAME"].ToString();
            codebuilderModel.FILE_PATH = drCODEBUILDER["FILE_PATH"].ToString();
            if (drCODEBUILDER["INTERFACE_ID"].ToString() != "")
            {
                codebuilderModel.INTERFACE_ID = drCODEBUILDER["INTERFACE_ID"].TryParseToInt();
            }
            if (drCODEBUILDER["INTERFACE_SUBID"].ToString() != "")
            {
                codebuilderModel.INTERFACE_SUBID = drCODEBUILDER["INTERFACE_SUBID"].TryParseToInt();
            }
            codebuilderModel.CONTROL_ID = drCODEBUILDER["CONTROL_ID"].ToString();
            codebuilderModel.CONTROL_VALUE = drCODEBUILDER["CONTROL_VALUE"].ToString();
            if (drCODEBUILDER["CONTROL_INDEX"].ToString() != "")
            {
                codebuilderModel.CONTROL_INDEX = drCODEBUILDER["CONTROL_INDEX"].TryParseToInt();
            }
            if (drCODEBUILDER["CODEBUILDER_STATE"].ToString() != "")
            {
                codebuilderModel.CODEBUILDER_STATE = drCODEBUILDER["CODEBUILDER_STATE"].TryParseToShort();
            }
            if (drCODEBUILDER["OPERATE_DATE"].ToString() != "")
            {
                codebuilderModel.OPERATE_DATE = drCODEBUILDER["OPERATE_DATE"].TryParseToDateTime();
            }
            codebuilderModel.CODEBUILDER_DESC = drCODEBUILDER["CODEBUILDER_DESC"].ToString();
            codebuilderModel.CODEBUILDER_GUID = drCODEBUILDER["CODEBUILDER_GUID"].ToString();
        }

        /// <summary>
        /// 获取CODEBUILDER明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CODEBUILDERId">CODEBUILDER主键</param>
        /// <returns></returns>
        public static CODEBUILDERModel GetCODEBUILDERDetail(Transaction transaction, int CODEBUILDERId)
        {
            // A missing record is not an error. The freshly created model is returned with no
            // fields copied, so callers must check its contents.
            CODEBUILDERModel codebuilderModel = new CODEBUILDERModel();
            CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
            _CODEBUILDER.CODEBUILDER_ID = CODEBUILDERId;
            // Select loads the row for the CODEBUILDER_ID set just above, and its result decides
            // whether any field is copied.
            if (_CODEBUILDER.Select())
            {
                codebuilderModel.CODEBUILDER_ID = _CODEBUILDER.CODEBUILDER_ID;
                codebuilderModel.CODEBUILDER_PID = _CODEBUILDER.CODEBUILDER_PID;
                codebuilderModel.CODEBUILDER_FORMAT = _CODEBUILDER.CODEBUILDER_FORMAT;
                codebuilderModel.FILE_NAME = _CODEBUILDER.FILE_NAME;
                codebuilderModel.FILE_PATH = _CODEBUILDER.FILE_PATH;
                codebuilderModel.INTERFACE_ID = _CODEBUILDER.INTERFACE_ID;
                codebuilderModel.INTERFACE_SUBID = _CODEBUILDER.INTERFACE_SUBID;
                codebuilderModel.CONTROL_ID = _CODEBUILDER.CONTROL_ID;
                codebuilderModel.CONTROL_VALUE = _CODEBUILDER.CONTROL_VALUE;
                codebuilderModel.CONTROL_INDEX = _CODEBUILDER.CONTROL_INDEX;
                codebuilderModel.CODEBUILDER_STATE = _CODEBUILDER.CODEBUILDER_STATE;
                codebuilderModel.OPERATE_DATE = _CODEBUILDER.OPERATE_DATE;
                codebuilderModel.CODEBUILDER_DESC = _CODEBUILDER.CODEBUILDER_DESC;
                codebuilderModel.CODEBUILDER_GUID = _CODEBUILDER.CODEBUILDER_GUID;
            }

            return codebuilderModel;
        }

        /// <summary>
        /// 保存CODEBUILDER(新建和更新)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="codebuilderModel">CODEBUILDERModel</param>
        /// <returns></returns>
        public static bool SynchroCODEBUILDER(Transaction transaction, CODEBUILDERModel codebuilderModel)
        {
            // The result only reflects whether an existing record was found for the given ID. The
            // values returned by Update and Insert are not consulted, so an insert always yields
            // true.
            bool result = true;
            CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
            // A non-null CODEBUILDER_ID means update. An ID that matches no record returns false
            // and inserts nothing.
            if (codebuilderModel.CODEBUILDER_ID != null)
            {
                _CODEBUILDER.CODEBUILDER_ID = codebuilderModel.CODEBUILDER_ID;
                if (_CODEBUILDER.Select())
                {
                    // Select runs first to confirm the record exists and to load it into the
                    // object that Update then writes back.
                    CODEBUILDERHelper.SynchroModelToObject(_CODEBUILDER, codebuilderModel);
                    _CODEBUILDER.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // The insert path copies no ID, because SynchroModelToObject never sets
                // CODEBUILDER_ID.
                CODEBUILDERHelper.SynchroModelToObject(_CODEBUILDER, codebuilderModel);
                _CODEBUILDER.Insert();
            }
            return result;
        }

        /// <summary>
        /// CODEBUILDERModel和CODEBUILDER业务对象同步
        /// </summary>
        /// <param name="_CODEBUILDER"></param>
        /// <param name="codebuilderModel"></param>
        public static void SynchroModelToObject(CODEBUILDER _CODEBUILDER, CODEBUILDERModel codebuilderModel)
        {
            // Copies every field except CODEBUILDER_ID, so the key already on the business object,
            // set by the caller or by Select, is left alone. Null model values overwrite stored
            // values.
            _CODEBUILDER.CODEBUILDER_PID = codebuilderModel.CODEBUILDER_PID;
            _CODEBUILDER.CODEBUILDER_FORMAT = codebuilderModel.CODEBUILDER_FORMAT;
            _CODEBUILDER.FILE_NAME = codebuilderModel.FILE_NAME;
            _CODEBUILDER.FILE_PATH = codebuilderModel.FILE_PATH;
            _CODEBUILDER.INTERFACE_ID = codebuilderModel.INTERFACE_ID;
            _CODEBUILDER.INTERFACE_SUBID = codebuilderModel.INTERFACE_SUBID;
            _CODEBUILDER.CONTROL_ID = codebuilderModel.CONTROL_ID;
            _CODEBUILDER.CONTROL_VALUE = codebuilderModel.CONTROL_VALUE;
            _CODEBUILDER.CONTROL_INDEX = codebuilderModel.CONTROL_INDEX;
            _CODEBUILDER.CODEBUILDER_STATE = codebuilderModel.CODEBUILDER_STATE;
            _CODEBUILDER.OPERATE_DATE = codebuilderModel.OPERATE_DATE;
            _CODEBUILDER.CODEBUILDER_DESC = codebuilderModel.CODEBUILDER_DESC;
            _CODEBUILDER.CODEBUILDER_GUID = codebuilderModel.CODEBUILDER_GUID;
        }

        /// <summary>
        /// 删除CODEBUILDER(状态改为删除)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CODEBUILDERId">CODEBUILDER主键</param>
        /// <returns></returns>
        public static bool DeleteCODEBUILDER(Transaction transaction, int? CODEBUILDERId)
        {
            // Soft delete. Returns false when the ID is null or no record matches. Otherwise it
            // sets CODEBUILDER_STATE to 0 and returns the result of Update, and the row stays in
            // the table.
            bool result = false;
            if (CODEBUILDERId != null)
            {
                CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
                _CODEBUILDER.CODEBUILDER_ID = CODEBUILDERId;
                if (_CODEBUILDER.Select())
                {
                    _CODEBUILDER.CODEBUILDER_STATE = 0;
                    result = _CODEBUILDER.Update();
                }
            }
            return result;
        }

        /// <summary>
        /// 根据条件获取当前CODEBUILDER嵌套列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<NestingModel<CODEBUILDERModel>> GetNestingCODEBUILDERList(Transaction transaction, string CODEBUILDER_PID, string CODEBUILDER_FORMAT, string CODEBUILDER_STATE, string SearchKey)
        {
            List<NestingModel<CODEBUILDERModel>> nestingModelList = new List<NestingModel<CODEBUILDERModel>>();

            string searchWhere = "";
            // Each filter is a raw comma list placed inside IN (...). The regex admits only
            // digits, whitespace, commas and hyphens, and a value that fails it is left out of the
            // SQL instead of raising an error. For example, PID "-1" and STATE "1" give WHERE
            // CODEBUILDER_PID IN (-1) AND CODEBUILDER_STATE IN (1).
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_PID) && Regex.IsMatch(CODEBUILDER_PID, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_PID IN (" + CODEBUILDER_PID + ")";
            }
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_FORMAT) && Regex.IsMatch(CODEBUILDER_FORMAT, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_FORMAT IN (" + CODEBUILDER_FORMAT + ")";
            }
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_STATE) && Regex.IsMatch(CODEBUILDER_STATE, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_STATE IN (" + CODEBUILDER_STATE + ")";
            }
            CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
            // The whole tree is built from this single table. Only rows that pass the SQL filters,
            // including the PID filter, can appear at any depth.
            DataTable dtCODEBUILDER = _CODEBUILDER.FillDataTable(searchWhere);

            // PID "-1" marks the top level: rows with that parent are bound directly, with no
            // wrapping root node.
            if (CODEBUILDER_PID == "-1")
            {
                BindNestingList(nestingModelList, "-1", dtCODEBUILDER, SearchKey);
            }
            else
            {
                CODEBUILDER _tableCODEBUILDER = new CODEBUILDER(transaction);
                // For any other value, the PID string is passed through ToEncrypt into
                // CODEBUILDER_ID_Encrypt. A record found that way becomes the single root node,
                // and its children are bound using its KeyID.
                _tableCODEBUILDER.CODEBUILDER_ID_Encrypt = CODEBUILDER_PID.ToEncrypt();
                if (_tableCODEBUILDER.Select())
                {
                    NestingModel<CODEBUILDERModel> nestModel = new NestingModel<CODEBUILDERModel>();
                    // The root's model is loaded again by ID through GetCODEBUILDERDetail instead
                    // of being copied from the object just selected.
                    CODEBUILDERModel codebuilderModel = CODEBUILDERHelper.GetCODEBUILDERDetail(transaction, _tableCODEBUILDER.CODEBUILDER_ID.TryParseToInt());
                    nestModel.node = codebuilderModel;
                    List<NestingModel<CODEBUILDERModel>> nestListCODEBUILDER = new List<NestingModel<CODEBUILDERModel>>();
                    BindNestingList(nestListCODEBUILDER, _tableCODEBUILDER.KeyID, dtCODEBUILDER, SearchKey);
                    nestModel.children = nestListCODEBUILDER;
                    // The root follows the same keep rule as every other node: when SearchKey is
                    // not blank, it needs at least one kept child.
                    if (nestListCODEBUILDER.Count > 0 || String.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestModel);
                    }
                }
            }
            // The table can be cleared and disposed here because the nodes hold copied values and
            // no DataRow references.
            dtCODEBUILDER.Clear();
            dtCODEBUILDER.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 根据条件获取当前CODEBUILDER嵌套列表
        /// </summary>
        /// <param name="nestingModelList"></param>
        public static void BindNestingList(List<NestingModel<CODEBUILDERModel>> nestingModelList, string CODEBUILDER_PID, DataTable dtCODEBUILDER, string SearchKey)
        {
            // Selects the direct children of the given parent, ordered by CONTROL_INDEX. The
            // parent value is spliced into the filter text, so it must be a numeric literal such
            // as -1 or 12.
            foreach (DataRow dr in dtCODEBUILDER.Select("CODEBUILDER_PID = " + CODEBUILDER_PID, "CODEBUILDER_PID,CONTROL_INDEX"))
            {
                NestingModel<CODEBUILDERModel> nestModel = new NestingModel<CODEBUILDERModel>();
                CODEBUILDERModel codebuilderModel = new CODEBUILDERModel();
                CODEBUILDERHelper.BindDataRowToModel(dr, codebuilderModel);
                nestModel.node = codebuilderModel;
                List<NestingModel<CODEBUILDERModel>> nestListCODEBUILDER = new List<NestingModel<CODEBUILDERModel>>();
                // Recursion happens only when the row has child rows in the table. For leaves the
                // local list stays empty and children is never assigned. Parent links must not
                // form a cycle, or the recursion would not end.
                if (dtCODEBUILDER.Select("CODEBUILDER_PID = " + codebuilderModel.CODEBUILDER_ID).Count() != 0)
                {
                    CODEBUILDERHelper.BindNestingList(nestListCODEBUILDER, codebuilderModel.CODEBUILDER_ID.ToString(), dtCODEBUILDER, SearchKey);
                    nestModel.children = nestListCODEBUILDER;
                }
                // With a blank SearchKey every node is kept. Otherwise a node is kept only when at
                // least one child was kept beneath it, and SearchKey is only tested for blankness.
                if (nestListCODEBUILDER.Count > 0 || String.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestModel);
                }
            }
        }

        /// <summary>
        /// 根据条件获取当前CODEBUILDER嵌套列表(树)
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingCODEBUILDERTree(Transaction transaction, string CODEBUILDER_PID, string CODEBUILDER_FORMAT, string CODEBUILDER_STATE, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();

            string searchWhere = "";
            // Builds the SQL filter the same way as GetNestingCODEBUILDERList, with the same regex
            // check and AND joining.
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_PID) && Regex.IsMatch(CODEBUILDER_PID, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_PID IN (" + CODEBUILDER_PID + ")";
            }
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_FORMAT) && Regex.IsMatch(CODEBUILDER_FORMAT, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_FORMAT IN (" + CODEBUILDER_FORMAT + ")";
            }
            if (!String.IsNullOrWhiteSpace(CODEBUILDER_STATE) && Regex.IsMatch(CODEBUILDER_STATE, @"^[\d\s,-]+$"))
            {
                searchWhere += (searchWhere == "" ? "WHERE " : " AND ") + "CODEBUILDER_STATE IN (" + CODEBUILDER_STATE + ")";
            }
            CODEBUILDER _CODEBUILDER = new CODEBUILDER(transaction);
            DataTable dtCODEBUILDER = _CODEBUILDER.FillDataTable(searchWhere);

            // Root handling mirrors the list version, but nodes are CommonTypeModel entries
            // instead of full models.
            if (CODEBUILDER_PID == "-1")
            {
                BindNestingTree(nestingModelList, "-1", dtCODEBUILDER, SearchKey);
            }
            else
            {
                CODEBUILDER _tableCODEBUILDER = new CODEBUILDER(transaction);
                _tableCODEBUILDER.CODEBUILDER_ID_Encrypt = CODEBUILDER_PID.ToEncrypt();
                if (_tableCODEBUILDER.Select())
                {
                    NestingModel<CommonTypeModel> nestModel = new NestingModel<CommonTypeModel>();
                    CommonTypeModel comModel = new CommonTypeModel();
                    // label comes from CONTROL_ID, value is the numeric ID, type is fixed at 1 and
                    // key joins type and value, so ID 42 gives key "1-42". ico is set only when
                    // the GUID is not blank.
                    comModel.label = _tableCODEBUILDER.CONTROL_ID;
                    comModel.value = _tableCODEBUILDER.CODEBUILDER_ID.TryParseToInt();
                    comModel.type = 1;
                    comModel.key = comModel.type + "-" + comModel.value;
                    if (!String.IsNullOrWhiteSpace(_tableCODEBUILDER.CODEBUILDER_GUID))
                    {
                        comModel.ico = _tableCODEBUILDER.CODEBUILDER_GUID;
                    }
                    nestModel.node = comModel;
                    List<NestingModel<CommonTypeModel>> nestListCODEBUILDER = new List<NestingModel<CommonTypeModel>>();
                    BindNestingTree(nestListCODEBUILDER, _tableCODEBUILDER.KeyID, dtCODEBUILDER, SearchKey);
                    nestModel.children = nestListCODEBUILDER;
                    if (nestListCODEBUILDER.Count > 0 || String.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestModel);
                    }
                }
            }
            dtCODEBUILDER.Clear();
            dtCODEBUILDER.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 根据条件获取当前CODEBUILDER嵌套树
        /// </summary>
        /// <param name="nestingModelList"></param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string CODEBUILDER_PID, DataTable dtCODEBUILDER, string SearchKey)
        {
            // Builds the same shape as BindNestingList straight from row values, without
            // BindDataRowToModel. Only CONTROL_ID, CODEBUILDER_ID and CODEBUILDER_GUID are read.
            foreach (DataRow dr in dtCODEBUILDER.Select("CODEBUILDER_PID = " + CODEBUILDER_PID, "CODEBUILDER_PID,CONTROL_INDEX"))
            {
                NestingModel<CommonTypeModel> nestModel = new NestingModel<CommonTypeModel>();
                CommonTypeModel comModel = new CommonTypeModel();
                comModel.label = dr["CONTROL_ID"].ToString();
                comModel.value = dr["CODEBUILDER_ID"].TryParseToInt();
                comModel.type = 1;
                comModel.key = comModel.type + "-" + comModel.value;
                if (!String.IsNullOrWhiteSpace(dr["CODEBUILDER_GUID"].ToString()))
                {
                    comModel.ico = dr["CODEBUILDER_GUID"].ToString();
                }
                nestModel.node = comModel;
                List<NestingModel<CommonTypeModel>> nestListCODEBUILDER = new List<NestingModel<CommonTypeModel>>();
                // Uses the same child check and recursion as the list version. SearchKey is passed
                // down unchanged, so the keep rule applies at every depth.
                if (dtCODEBUILDER.Select("CODEBUILDER_PID = " + dr["CODEBUILDER_ID"]?.ToString()).Count() != 0)
                {
                    CODEBUILDERHelper.BindNestingTree(nestListCODEBUILDER, dr["CODEBUILDER_ID"].ToString(), dtCODEBUILDER, SearchKey);
                    nestModel.children = nestListCODEBUILDER;
                }
                if (nestListCODEBUILDER.Count > 0 || String.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestModel);
                }

            }
        }

        #endregion

        #region 生成代码

        /// <summary>
        /// 生成接口层代码
        /// </summary>
        /// <param name="interfaceCodeModel"></param>
        /// <returns></returns>
        public static InterfaceCodeResModel BuildInterfaceCode(InterfaceCodeModel interfaceCodeModel)
        {
            InterfaceCodeResModel res = new InterfaceCodeResModel();
            string txtSearchParams = interfaceCodeModel.txtSearchParams, txtSQLString = interfaceCodeModel.txtSQLString;
            DataTable dtInterfaceModel = null, NewTable = null;
            JObject advancedConfig = null;
            // Each JSON input is optional. A blank string leaves the DataTable or JObject null,
            // and that null is passed on to the generators. DataTables deserialize from a JSON
            // array of row objects, and JObject.Parse throws on JSON that is not an object.
            if (!String.IsNullOrWhiteSpace(interfaceCodeModel.str_dtInterfaceModel))
            {
                dtInterfaceModel = JsonConvert.DeserializeObject<DataTable>(interfaceCodeModel.str_dtInterfaceModel);
            }
            if (!String.IsNullOrWhiteSpace(interfaceCodeModel.str_dtNewTable))
            {
                NewTable = JsonConvert.DeserializeObject<DataTable>(interfaceCodeModel.str_dtNewTable);
            }
            if (!String.IsNullOrWhiteSpace(interfaceCodeModel.str_AdvancedConfig))
            {
                advancedConfig = JObject.Parse(interfaceCodeModel.str_AdvancedConfig);
            }

            // Controller, helper and model texts are each produced from the same inputs. Only
            // GetHelper receives the search-parameter and SQL texts, and it takes them by ref.
            res.Controller_cs = InterfaceCodeHelper.GetController(interfaceCodeModel.InterfaceDomainName, interfaceCodeModel.InterfaceController, interfaceCodeModel.InterfaceRoute, interfaceCodeModel.InterfaceName, interfaceCodeModel.CombineModelField, interfaceCodeModel.HeaderRequest, interfaceCodeModel.ListModelField, dtInterfaceModel, interfaceCodeModel.InterfaceDesc).ToString();
            // GetHelper may rewrite txtSearchParams and txtSQLString. The result returns their
            // values after this call, not the originals from the request.
            res.Helper_cs = InterfaceCodeHelper.GetHelper(interfaceCodeModel.HostClassName, interfaceCodeModel.HostnameSpace, interfaceCodeModel.HostWholetableName, interfaceCodeModel.SubWholetableName, interfaceCodeModel.Hostfield, interfaceCodeModel.Subfield, interfaceCodeModel.SubclassName, interfaceCodeModel.InterfaceController, interfaceCodeModel.InterfaceRoute, interfaceCodeModel.CombineModelField, interfaceCodeModel.ListModelField, interfaceCodeModel.InterfaceName, ref txtSearchParams, ref txtSQLString, dtInterfaceModel, NewTable, advancedConfig, interfaceCodeModel.InterfaceDesc).ToString();
            res.Model_cs = InterfaceCodeHelper.GetDataModel(interfaceCodeModel.InterfaceName, interfaceCodeModel.CombineModelField, interfaceCodeModel.ListModelField, interfaceCodeModel.SubtableName, interfaceCodeModel.SubclassName, dtInterfaceModel, advancedConfig).ToString();
            res.txtSearchParams = txtSearchParams;
            res.txtSQLString = txtSQLString;
            return res;
        }

        /// <summary>
        /// 生成Web前端代码
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="webPageCodeModel"></param>
        /// <returns></returns>
        public static WebPageCodeResModel BuildWebPageCode(Transaction transaction, WebPageCodeModel webPageCodeModel)
        {
            // The result stays empty when HostInterfaceId matches no INTERFACE record.
            WebPageCodeResModel res = new WebPageCodeResModel();
            INTERFACE _INTERFACE = new INTERFACE(transaction);
            _INTERFACE.INTERFACE_ID = webPageCodeModel.HostInterfaceId;
            if (_INTERFACE.Select())
            {
                // Three data tables for the host interface are fetched with selector values 2, 4
                // and 5. For interfaces of type 0, the value-5 table may be replaced below.
                DataTable dtHostInterface = INTERFACE.GetInterfaceDatas(transaction, 2, _INTERFACE.INTERFACE_ID);
                DataTable dtHostInterfaceParams = INTERFACE.GetInterfaceDatas(transaction, 4, _INTERFACE.INTERFACE_ID);
                DataTable dtHostRelatedTable = INTERFACE.GetInterfaceDatas(transaction, 5, _INTERFACE.INTERFACE_ID);

                // These assignments write into the caller's model, which GetIndex later receives,
                // so they must come before that call.
                webPageCodeModel.InterfaceType = _INTERFACE.INTERFACE_TYPE;
                webPageCodeModel.HostClassName = INTERFACE.GetInterfaceClassName(_INTERFACE);
                webPageCodeModel.HostModelName = CommonHelper.GetClassModelName(webPageCodeModel.HostClassName);

                DataTable interfaceInfo;
                // For type 0, interfaceInfo holds the host's child interfaces, and the first child
                // matching the list-name pattern supplies the related-table data in place of the
                // host's. Any other type uses the host's own row.
                if (_INTERFACE.INTERFACE_TYPE == 0)
                {
                    interfaceInfo = _INTERFACE.FillDataTable("WHERE INTERFACE_PID = '" + _INTERFACE.INTERFACE_ID + "'");
                    if (interfaceInfo.Select("INTERFACE_NAME like '获取列表【%'").Count() != 0)
                    {
                        dtHostRelatedTable = INTERFACE.GetInterfaceDatas(transaction, 5, interfaceInfo.Select("INTERFACE_NAME like '获取列表【%'")[0]["INTERFACE_ID"].TryParseToInt());

                    }
                }
                else
                {
                    interfaceInfo = _INTERFACE.FillDataTable("WHERE INTERFACE_ID = '" + _INTERFACE.INTERFACE_ID + "'");
                }
                // Without a namespace model, the params name is an empty string.
                string txtParamsName = webPageCodeModel.interfaceNameSpaceModel != null ? webPageCodeModel.interfaceNameSpaceModel.txtParamsName : "";
                DataTable RelateInterfaceTable = null;
                // With a relate model, the service text is built only when RelateInterfaceId is
                // set and resolves to a record. Otherwise txtservice_ts stays unset, while the
                // other outputs are still produced.
                if (webPageCodeModel.relateInterfaceModel != null)
                {
                    if (webPageCodeModel.relateInterfaceModel.RelateInterfaceId != null)
                    {
                        INTERFACE _shareINTERFACE = new INTERFACE(transaction);
                        _shareINTERFACE.INTERFACE_ID = webPageCodeModel.relateInterfaceModel.RelateInterfaceId;
                        if (_shareINTERFACE.Select())
                        {
                            DataTable dtShareInterfaceParams = null;
                            DataTable shareInterfaceInfo;
                            // A type-0 related interface takes its params and related table from
                            // its first child matching the detail-name pattern. The params are
                            // limited to the INTERFACEPARAMS row named by RelateField, with single
                            // quotes doubled. With no such child, both stay null. Its class name
                            // is its route.
                            if (_shareINTERFACE.INTERFACE_TYPE == 0)
                            {
                                shareInterfaceInfo = _shareINTERFACE.FillDataTable("WHERE INTERFACE_PID = '" + _shareINTERFACE.INTERFACE_ID + "'");
                                if (shareInterfaceInfo.Select("INTERFACE_NAME like '获取明细%'").Count() != 0)
                                {
                                    DataRow drSubInterface = shareInterfaceInfo.Select("INTERFACE_NAME like '获取明细%'")[0];
                                    dtShareInterfaceParams = new INTERFACEPARAMS(transaction).FillDataTable("WHERE INTERFACE_ID = " + drSubInterface["INTERFACE_ID"]?.ToString() + " AND INTERFACEPARAMS_NAME = '" + (webPageCodeModel.relateInterfaceModel.RelateField ?? "").Replace("'", "''") + "'");
                                    RelateInterfaceTable = INTERFACE.GetInterfaceDatas(transaction, 5, drSubInterface["INTERFACE_ID"].TryParseToInt());
                                }
                                webPageCodeModel.relateInterfaceModel.RelateClassName = _shareINTERFACE.INTERFACE_ROUTE;

                                webPageCodeModel.relateInterfaceModel.RelateModelName = CommonHelper.GetClassModelName(webPageCodeModel.relateInterfaceModel.RelateClassName);
                            }
                            else
                            {
                                // Other types use their own row and related table, and their class
                                // name comes from GetInterfaceClassName.
                                shareInterfaceInfo = _shareINTERFACE.FillDataTable("WHERE INTERFACE_ID = '" + _shareINTERFACE.INTERFACE_ID + "'");
                                RelateInterfaceTable = INTERFACE.GetInterfaceDatas(transaction, 5, _shareINTERFACE.INTERFACE_ID);
                                webPageCodeModel.relateInterfaceModel.RelateClassName = INTERFACE.GetInterfaceClassName(transaction, _shareINTERFACE.KeyID);
                                webPageCodeModel.relateInterfaceModel.RelateModelName = CommonHelper.GetClassModelName(webPageCodeModel.relateInterfaceModel.RelateClassName);
                            }
                            res.txtservice_ts = WebPageCodeHelper.GetService(transaction, interfaceInfo, dtShareInterfaceParams, txtParamsName, webPageCodeModel.HostClassName, webPageCodeModel.HostModelName, shareInterfaceInfo, webPageCodeModel.relateInterfaceModel.RelateClassName, webPageCodeModel.relateInterfaceModel.RelateModelName).ToString();

                        }
                    }
                }
                else
                {
                    // Without a relate model, the service is generated from the host alone, with
                    // no share parameters.
                    res.txtservice_ts = WebPageCodeHelper.GetService(transaction, interfaceInfo, null, txtParamsName, webPageCodeModel.HostClassName, webPageCodeModel.HostModelName).ToString();
                }

                // The data model and index are always generated once the host is found.
                // RelateInterfaceTable is null unless a related interface supplied one.
                res.txtdata_d_ts = WebPageCodeHelper.GetDataModel(dtHostInterface, dtHostInterfaceParams, txtParamsName, dtHostRelatedTable, RelateInterfaceTable).ToString();
                res.txtIndex_tsx = WebPageCodeHelper.GetIndex(webPageCodeModel, dtHostInterface).ToString();
            }
            return res;
        }
        #endregion
    }
}
