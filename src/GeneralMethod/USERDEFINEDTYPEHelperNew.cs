/*
 * Builds nested parent/child trees of user-defined type records. Each public entry point turns its
 * comma-separated numeric filters into a WHERE clause through ToNumberList, loads the matching
 * rows into one DataTable, and then recurses over that table in memory by matching
 * USERDEFINEDTYPE_PID to a parent id. There are two parallel paths: GetNestingUSERDEFINEDTYPEList
 * with BindNestingList yields full models filled by BindDataRowToModel, and
 * GetNestingUSERDEFINEDTYPETree with BindNestingTree yields label/value/key nodes.
 * SynchroModelToObject copies a model back onto the business entity for saving.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 自定义类别帮助类
    /// </summary>
    public class USERDEFINEDTYPEHelperNew
    {
        /// <summary>
        /// 根据条件获取自定义类别嵌套列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPE_PID">父ID</param>
        /// <param name="SERVERPART_ID">服务点编号</param>
        /// <param name="BUSINESSTYPE">业务类型</param>
        /// <param name="USERDEFINEDTYPE_STATE">类型状态</param>
        /// <param name="SearchKey">查询关键字</param>
        public static List<NestingModel<USERDEFINEDTYPEModel>> GetNestingUSERDEFINEDTYPEList(Transaction transaction, string USERDEFINEDTYPE_PID, string SERVERPART_ID, string BUSINESSTYPE, string USERDEFINEDTYPE_STATE, string SearchKey)
        {
            // The list starts empty and stays empty when a specific parent is asked for but not
            // found.
            List<NestingModel<USERDEFINEDTYPEModel>> nestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
            // Each filter below adds "WHERE " if it is the first and " AND " otherwise. With
            // SERVERPART_ID "3, '7'" and BUSINESSTYPE "2", this gives "WHERE SERVERPART_ID IN
            // (3,7) AND BUSINESSTYPE IN (2)".
            string WhereSql = "";
            if (!string.IsNullOrWhiteSpace(SERVERPART_ID)) 
            {
                // Only digits reach the SQL text, because ToNumberList drops every item that does
                // not parse as a long.
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + ToNumberList(SERVERPART_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BUSINESSTYPE))
            {
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "BUSINESSTYPE IN (" + ToNumberList(BUSINESSTYPE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(USERDEFINEDTYPE_STATE))
            {
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "USERDEFINEDTYPE_STATE IN (" + ToNumberList(USERDEFINEDTYPE_STATE) + ")";
            }
            // This is the only table query made while building the tree. The recursion works on
            // this in-memory table, so every row that the filters exclude is missing from the
            // result, together with its whole subtree.
            DataTable dtAllUSERDEFINEDTYPE = new USERDEFINEDTYPE(transaction).FillDataTable(WhereSql);
            // "-1" is the parent id of top-level records. It is passed straight into the DataTable
            // filter, so all top-level rows become roots.
            if (USERDEFINEDTYPE_PID == "-1") 
            {
                BindNestingList(nestingModelList, "-1", dtAllUSERDEFINEDTYPE, SearchKey);
            }
            else
            {
                // For any other value, the parent is looked up as a single record by its encrypted
                // id, and that record becomes the only root.
                USERDEFINEDTYPE userdefinedtypeChild = new USERDEFINEDTYPE(transaction);
                userdefinedtypeChild.USERDEFINEDTYPE_ID_Encrypt = USERDEFINEDTYPE_PID.ToEncrypt();
                if (userdefinedtypeChild.Select())
                {
                    NestingModel<USERDEFINEDTYPEModel> nestingModelChild = new NestingModel<USERDEFINEDTYPEModel>();
                    // The root's model comes from a separate detail lookup, not from the filtered
                    // table, so the root appears even when it does not match the filters itself.
                    USERDEFINEDTYPEModel userdefinedtypeModelChild = USERDEFINEDTYPEHelper.GetUSERDEFINEDTYPEDetail(transaction, userdefinedtypeChild.USERDEFINEDTYPE_ID.TryParseToInt());
                    nestingModelChild.node = userdefinedtypeModelChild;
                    List<NestingModel<USERDEFINEDTYPEModel>> subnestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
                    // The found record's KeyID is used as the parent id when searching the
                    // filtered table for its children.
                    BindNestingList(subnestingModelList, userdefinedtypeChild.KeyID, dtAllUSERDEFINEDTYPE, SearchKey);
                    nestingModelChild.children = subnestingModelList;
                    // SearchKey is not compared with any field. When it is non-blank, a node is
                    // kept only if its child list ended up non-empty.
                    if (subnestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestingModelChild);
                    }
                }
            }
            // The table can be released once recursion finishes, because every node holds its own
            // model built from the rows.
            dtAllUSERDEFINEDTYPE.Clear();
            dtAllUSERDEFINEDTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 自定义类别嵌套列表绑定
        /// </summary>
        /// <param name="nestingModelList">嵌套列表</param>
        /// <param name="USERDEFINEDTYPE_PID">父ID</param>
        /// <param name="dtUSERDEFINEDTYPE">自定义类别数据表</param>
        /// <param name="SearchKey">查询关键字</param>
        public static void BindNestingList(List<NestingModel<USERDEFINEDTYPEModel>> nestingModelList, string USERDEFINEDTYPE_PID, DataTable dtUSERDEFINEDTYPE, string SearchKey) 
        {
            // Appends one node for each row whose parent id equals USERDEFINEDTYPE_PID and
            // recurses into that row's children. The id is inserted into a DataTable filter
            // expression, so it must be numeric text such as "-1" or "12". All selected rows share
            // one PID, so the sort effectively orders siblings by USERDEFINEDTYPE_INDEX. There is
            // no visited set, so the PID links must form a tree, or the recursion would not end.
            foreach (DataRow drUSERDEFINEDTYPE in dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + USERDEFINEDTYPE_PID, "USERDEFINEDTYPE_PID,USERDEFINEDTYPE_INDEX"))
            {
                NestingModel<USERDEFINEDTYPEModel> nestingModelChild = new NestingModel<USERDEFINEDTYPEModel>();
                USERDEFINEDTYPEModel userdefinedtypeModelChild = new USERDEFINEDTYPEModel();
                BindDataRowToModel(drUSERDEFINEDTYPE, userdefinedtypeModelChild);
                nestingModelChild.node = userdefinedtypeModelChild;
                List<NestingModel<USERDEFINEDTYPEModel>> subnestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
                // This check only decides whether to recurse. When a row has no children, the
                // node's children is left at NestingModel's default and not set to an empty list,
                // unlike the root built by the entry point.
                if (dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + userdefinedtypeModelChild.USERDEFINEDTYPE_ID.ToString()).Length > 0)
                {
                    BindNestingList(subnestingModelList, userdefinedtypeModelChild.USERDEFINEDTYPE_ID.ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModelChild.children = subnestingModelList;
                }
                // The same SearchKey rule as the entry point. Because a childless row always has
                // an empty subnesting list, leaf rows are added only when SearchKey is blank.
                if (subnestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModelChild);
                }
            }
        }

        /// <summary>
        /// 根据条件获取自定义类别树形
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPE_PID">父ID</param>
        /// <param name="SERVERPART_ID">服务点编号</param>
        /// <param name="BUSINESSTYPE">业务类型</param>
        /// <param name="USERDEFINEDTYPE_STATE">类型状态</param>
        /// <param name="SearchKey">查询关键字</param>
        public static List<NestingModel<CommonTypeModel>> GetNestingUSERDEFINEDTYPETree(Transaction transaction, string USERDEFINEDTYPE_PID, string SERVERPART_ID, string BUSINESSTYPE, string USERDEFINEDTYPE_STATE, string SearchKey)
        {
            // Mirrors GetNestingUSERDEFINEDTYPEList, with the same filters, root handling and
            // SearchKey rule. The difference is that each node is a lightweight CommonTypeModel
            // instead of the full record model.
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            string WhereSql = "";
            if (!string.IsNullOrWhiteSpace(SERVERPART_ID))
            {
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + ToNumberList(SERVERPART_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(BUSINESSTYPE))
            {
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "BUSINESSTYPE IN (" + ToNumberList(BUSINESSTYPE) + ")";
            }
            if (!string.IsNullOrWhiteSpace(USERDEFINEDTYPE_STATE))
            {
                WhereSql += (WhereSql == "" ? "WHERE " : " AND ") + "USERDEFINEDTYPE_STATE IN (" + ToNumberList(USERDEFINEDTYPE_STATE) + ")";
            }
            DataTable dtAllUSERDEFINEDTYPE = new USERDEFINEDTYPE(transaction).FillDataTable(WhereSql);
            // "-1" selects all top-level rows as roots. Any other value is treated as the id of
            // one record to use as the single root.
            if (USERDEFINEDTYPE_PID == "-1")
            {
                BindNestingTree(nestingModelList, "-1", dtAllUSERDEFINEDTYPE, SearchKey);
            }
            else
            {
                USERDEFINEDTYPE userdefinedtypeChild = new USERDEFINEDTYPE(transaction);
                userdefinedtypeChild.USERDEFINEDTYPE_ID_Encrypt = USERDEFINEDTYPE_PID.ToEncrypt();
                if (userdefinedtypeChild.Select())
                {
                    NestingModel<CommonTypeModel> nestingModelChild = new NestingModel<CommonTypeModel>();
                    // The root node is built from the looked-up entity, not from the filtered
                    // table.
                    CommonTypeModel userdefinedtypeModelChild = new CommonTypeModel();
                    userdefinedtypeModelChild.label = userdefinedtypeChild.USERDEFINEDTYPE_NAME;
                    userdefinedtypeModelChild.value = userdefinedtypeChild.USERDEFINEDTYPE_ID.TryParseToInt();
                    // Every node built in this file has type 1, so key is "1-" followed by the id.
                    // For example, id 25 gives the key "1-25".
                    userdefinedtypeModelChild.type = 1;
                    userdefinedtypeModelChild.key = userdefinedtypeModelChild.type.ToString() + "-" + userdefinedtypeModelChild.value.ToString();
                    nestingModelChild.node = userdefinedtypeModelChild;
                    List<NestingModel<CommonTypeModel>> subnestingModelList = new List<NestingModel<CommonTypeModel>>();
                    // Children are found by the root's KeyID within the filtered table.
                    BindNestingTree(subnestingModelList, userdefinedtypeChild.KeyID, dtAllUSERDEFINEDTYPE, SearchKey);
                    nestingModelChild.children = subnestingModelList;
                    // When SearchKey is non-blank, the root is kept only if it ended up with
                    // children.
                    if (subnestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestingModelChild);
                    }
                }
            }
            // The tree nodes keep only copied labels and ids, so the table can be discarded.
            dtAllUSERDEFINEDTYPE.Clear();
            dtAllUSERDEFINEDTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 自定义类别嵌套树形绑定
        /// </summary>
        /// <param name="nestingModelList">嵌套列表</param>
        /// <param name="USERDEFINEDTYPE_PID">父ID</param>
        /// <param name="dtUSERDEFINEDTYPE">自定义类别数据表</param>
        /// <param name="SearchKey">查询关键字</param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string USERDEFINEDTYPE_PID, DataTable dtUSERDEFINEDTYPE, string SearchKey)
        {
            // Same recursion as BindNestingList, but each row is reduced to a name label, an
            // integer id value, type 1 and a "1-id" key. The parent id is again spliced into a
            // filter expression and must be numeric text.
            foreach (DataRow drUSERDEFINEDTYPE in dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + USERDEFINEDTYPE_PID, "USERDEFINEDTYPE_PID,USERDEFINEDTYPE_INDEX"))
            {
                NestingModel<CommonTypeModel> nestingModelChild = new NestingModel<CommonTypeModel>();
                CommonTypeModel userdefinedtypeModelChild = new CommonTypeModel();
                userdefinedtypeModelChild.label = drUSERDEFINEDTYPE["USERDEFINEDTYPE_NAME"].ToString();
                userdefinedtypeModelChild.value = drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].TryParseToInt();
                userdefinedtypeModelChild.type = 1;
                userdefinedtypeModelChild.key = userdefinedtypeModelChild.type.ToString() + "-" + userdefinedtypeModelChild.value.ToString();
                nestingModelChild.node = userdefinedtypeModelChild;
                List<NestingModel<CommonTypeModel>> subnestingModelList = new List<NestingModel<CommonTypeModel>>();
                // Childless rows keep the default children value, so the list is not set for them.
                if (dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(subnestingModelList, drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModelChild.children = subnestingModelList;
                }
                // When SearchKey is non-blank, a node is added only if it has children.
                if (subnestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModelChild);
                }
            }
        }

        /// <summary>
        /// 数据行实体转换
        /// </summary>
        /// <param name="drUSERDEFINEDTYPE">数据行</param>
        /// <param name="userdefinedtypeModel">数据实体</param>
        public static void BindDataRowToModel(DataRow drUSERDEFINEDTYPE, USERDEFINEDTYPEModel userdefinedtypeModel)
        {
            // Each check against "" skips database nulls, because DBNull converts to an empty
            // string. For those columns the model keeps its own default value. The row must
            // contain every column named here, or the DataRow indexer throws.
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_ID = drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_PID"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_PID = drUSERDEFINEDTYPE["USERDEFINEDTYPE_PID"].TryParseToInt();
            }
            // Text columns are copied without a null check, so a database null becomes an empty
            // string.
            userdefinedtypeModel.USERDEFINEDTYPE_NAME = drUSERDEFINEDTYPE["USERDEFINEDTYPE_NAME"].ToString();
            if (drUSERDEFINEDTYPE["SERVERPART_ID"].ToString() != "")
            {
                userdefinedtypeModel.SERVERPART_ID = drUSERDEFINEDTYPE["SERVERPART_ID"].TryParseToInt();
            }
            userdefinedtypeModel.SERVERPARTCODE = drUSERDEFINEDTYPE["SERVERPARTCODE"].ToString();
            if (drUSERDEFINEDTYPE["BUSINESSTYPE"].ToString() != "")
            {
                userdefinedtypeModel.BUSINESSTYPE = drUSERDEFINEDTYPE["BUSINESSTYPE"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_INDEX"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_INDEX = drUSERDEFINEDTYPE["USERDEFINEDTYPE_INDEX"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_STATE"].ToString() != "")
            {
                // The state is read as a short, while the other numeric columns are read as int.
                userdefinedtypeModel.USERDEFINEDTYPE_STATE = drUSERDEFINEDTYPE["USERDEFINEDTYPE_STATE"].TryParseToShort();
            }
            userdefinedtypeModel.USERDEFINEDTYPE_DESC = drUSERDEFINEDTYPE["USERDEFINEDTYPE_DESC"].ToString();
            if (drUSERDEFINEDTYPE["SERVERPARTSHOP_ID"].ToString() != "")
            {
                userdefinedtypeModel.SERVERPARTSHOP_ID = drUSERDEFINEDTYPE["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["SCANCODE_ORDER"].ToString() != "")
            {
                userdefinedtypeModel.SCANCODE_ORDER = drUSERDEFINEDTYPE["SCANCODE_ORDER"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_DATE"].ToString() != "")
            {
                // Dates stay in their string form in the model. SynchroModelToObject parses them
                // back when writing to the entity.
                userdefinedtypeModel.USERDEFINEDTYPE_DATE = drUSERDEFINEDTYPE["USERDEFINEDTYPE_DATE"].ToString();
            }
            if (drUSERDEFINEDTYPE["STAFF_ID"].ToString() != "")
            {
                userdefinedtypeModel.STAFF_ID = drUSERDEFINEDTYPE["STAFF_ID"].TryParseToInt();
            }
            userdefinedtypeModel.STAFF_NAME = drUSERDEFINEDTYPE["STAFF_NAME"].ToString();
            if (drUSERDEFINEDTYPE["OPERATE_DATE"].ToString() != "")
            {
                userdefinedtypeModel.OPERATE_DATE = drUSERDEFINEDTYPE["OPERATE_DATE"].ToString();
            }
        }

        /// <summary>
        /// 实体模型同步到USERDEFINEDTYPE业务实体
        /// </summary>
        /// <param name="_USERDEFINEDTYPE">业务实体</param>
        /// <param name="userdefinedtypeModel">实体模型</param>
        public static void SynchroModelToObject(USERDEFINEDTYPE _USERDEFINEDTYPE, USERDEFINEDTYPEModel userdefinedtypeModel)
        {
            // Every editable field is copied except USERDEFINEDTYPE_ID, so the entity keeps
            // whatever id it already has.
            _USERDEFINEDTYPE.USERDEFINEDTYPE_PID = userdefinedtypeModel.USERDEFINEDTYPE_PID;
            _USERDEFINEDTYPE.USERDEFINEDTYPE_NAME = userdefinedtypeModel.USERDEFINEDTYPE_NAME;
            _USERDEFINEDTYPE.SERVERPART_ID = userdefinedtypeModel.SERVERPART_ID;
            _USERDEFINEDTYPE.SERVERPARTCODE = userdefinedtypeModel.SERVERPARTCODE;
            _USERDEFINEDTYPE.BUSINESSTYPE = userdefinedtypeModel.BUSINESSTYPE;
            _USERDEFINEDTYPE.USERDEFINEDTYPE_INDEX = userdefinedtypeModel.USERDEFINEDTYPE_INDEX;
            _USERDEFINEDTYPE.USERDEFINEDTYPE_STATE = userdefinedtypeModel.USERDEFINEDTYPE_STATE;
            _USERDEFINEDTYPE.USERDEFINEDTYPE_DESC = userdefinedtypeModel.USERDEFINEDTYPE_DESC;
            _USERDEFINEDTYPE.SERVERPARTSHOP_ID = userdefinedtypeModel.SERVERPARTSHOP_ID;
            _USERDEFINEDTYPE.SCANCODE_ORDER = userdefinedtypeModel.SCANCODE_ORDER;
            // The date strings from the model are converted back to DateTime for the entity.
            _USERDEFINEDTYPE.USERDEFINEDTYPE_DATE = userdefinedtypeModel.USERDEFINEDTYPE_DATE.TryParseToDateTime();
            _USERDEFINEDTYPE.STAFF_ID = userdefinedtypeModel.STAFF_ID;
            _USERDEFINEDTYPE.STAFF_NAME = userdefinedtypeModel.STAFF_NAME;
            _USERDEFINEDTYPE.OPERATE_DATE = userdefinedtypeModel.OPERATE_DATE.TryParseToDateTime();
        }

        /// <summary>
        /// 将逗号分隔的编号串整理为只含数字的列表
        /// </summary>
        /// <param name="values">逗号分隔的编号</param>
        private static string ToNumberList(string values)
        {
            // Turns text such as "3, '7', abc" into "3,7". It splits on commas, removes
            // surrounding spaces and single quotes, and keeps only items that parse as a long,
            // rewritten in their plain number form. A string with no commas is treated as a single
            // item.
            List<string> numberList = new List<string>();
            foreach (string item in values.Split(','))
            {
                string number = item.Trim().Trim('\'').Trim();
                long parsed;
                if (long.TryParse(number, out parsed))
                {
                    // Writing out the parsed value, not the original text, normalises forms such
                    // as "007" to "7".
                    numberList.Add(parsed.ToString());
                }
            }
            // When nothing parses, it returns "NULL", so the clause becomes "IN (NULL)". In SQL
            // this matches no rows, so the filter still applies and does not silently vanish.
            return numberList.Count > 0 ? string.Join(",", numberList) : "NULL";
        }

    }
}
