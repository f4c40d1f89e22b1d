/*
 * Reads, saves and soft-deletes rows of SELLER_STORAGE.T_SELLERCOMMODITYTYPE, and returns them as
 * flat lists or as parent/child trees. Every query runs through a SELLERPROINST object built on
 * the caller's Transaction. Result DataTables are mapped onto SELLERCOMMODITYTYPEModel by
 * BindDataRowToModel. Each tree is built in memory from a single query: the recursive binders
 * follow TYPE_PID links down from the rows whose parent is -1, or from one chosen node.
 * Comma-separated caller input goes through GetSafeIdList before it is put into an IN clause. The
 * goods-type methods read either this table or HIGHWAY_STORAGE.T_COMMODITYTYPE, depending on a
 * warehouse-type argument.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class SELLERCOMMODITYTYPEHelper
    {
        #region 根据搜索条件获取SELLERCOMMODITYTYPE数据列表
        /// <summary>
        /// 根据搜索条件获取SELLERCOMMODITYTYPE数据列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="searchModel">搜索实体类</param>
        /// <returns>数据列表数据对象</returns>
        public static List<SELLERCOMMODITYTYPEModel> GetSELLERCOMMODITYTYPEList(Transaction transaction, SearchModel<SELLERCOMMODITYTYPEModel> searchModel)
        {
            int totalCount = 0;
            // Delegates to the paging overload and drops the total row count that overload reports
            // through its ref parameter.
            return GetSELLERCOMMODITYTYPEList(transaction, ref totalCount, searchModel);
        }

        /// <summary>
        /// 根据搜索条件获取SELLERCOMMODITYTYPE数据列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="TotalCount">列表总行数</param>
        /// <param name="searchModel">搜索实体类</param>
        /// <returns>数据列表数据对象</returns>
        public static List<SELLERCOMMODITYTYPEModel> GetSELLERCOMMODITYTYPEList(Transaction transaction, ref int TotalCount, SearchModel<SELLERCOMMODITYTYPEModel> searchModel)
        {
            List<SELLERCOMMODITYTYPEModel> sellercommoditytypeModelList = new List<SELLERCOMMODITYTYPEModel>();
            string sqlWhere = "";
            string keyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The condition comes back without a leading WHERE, so the keyword is added only
                // when the text is non-empty; otherwise the table is read unfiltered.
                sqlWhere = OperationDataHelper<SELLERCOMMODITYTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SELLERCOMMODITYTYPE_IDS");
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }
                // The id list becomes its own IN clause, joined with AND when a condition already
                // exists and starting the WHERE otherwise. For example, "3, x,7" becomes
                // "SELLERCOMMODITYTYPE_ID IN (3,7)", and a list with no numeric entry gives IN
                // (NULL), which matches no row.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SELLERCOMMODITYTYPE_IDS) != "")
                {
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "SELLERCOMMODITYTYPE_ID IN (" + GetSafeIdList(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SELLERCOMMODITYTYPE_IDS)) + ")";
                }
            }
            // Only the SQL WHERE is applied by the database; keyword filtering, sorting and paging
            // below all run in memory on this result.
            DataTable dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE" + sqlWhere, null, 0, 0);

            // Builds a DataView filter: each comma-separated column name in keyWord.Key gets a
            // LIKE '%value%' test, and the tests are joined with "or". Single quotes in the value
            // are doubled to suit the filter syntax. For example, Key "TYPE_NAME,TYPE_DESC" with
            // Value "tea" gives "TYPE_NAME like '%tea%' or TYPE_DESC like '%tea%'". A null Value
            // searches for '%%', which matches every non-null text.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyStrs = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyStrs)
                {
                    keyWordWhere += (keyWordWhere == "" ? "" : " or ")
                                    + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWordWhere != "")
            {
                dt.DefaultView.RowFilter = keyWordWhere;
            }
            // SortStr is assigned even when it is null or empty; the view then keeps the table
            // order.
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable turns the filtered, sorted view into a new table, so the count and the
            // paging below see only the rows that passed the keyword filter.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken after filtering but before paging, so callers get the full match
            // count and not the page size.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            // Only the rows kept by the paging helper are mapped into models, in the sorted order.
            foreach (DataRow dr in dt.Rows)
            {
                SELLERCOMMODITYTYPEModel sellercommoditytypeModel = new SELLERCOMMODITYTYPEModel();
                BindDataRowToModel(dr, sellercommoditytypeModel);
                sellercommoditytypeModelList.Add(sellercommoditytypeModel);
            }
            return sellercommoditytypeModelList;
        }

        /// <summary>
        /// 将逗号分隔的编号列表规范为纯数字列表
        /// </summary>
        /// <param name="idList">编号列表</param>
        /// <returns>安全的编号列表</returns>
        private static string GetSafeIdList(string idList)
        {
            // Each entry is trimmed and parsed as a long. Parsed values are written back with
            // ToString, so only digits and an optional minus sign reach the SQL. Entries that fail
            // to parse are dropped silently, and null input is treated as empty. For example, "1,
            // 2,abc" becomes "1,2".
            List<string> idItems = new List<string>();
            foreach (string idItem in (idList ?? "").Split(','))
            {
                long idValue;
                if (long.TryParse(idItem.Trim(), out idValue))
                {
                    idItems.Add(idValue.ToString());
                }
            }
            // An empty result becomes "NULL", so the caller's IN (...) stays valid SQL and matches
            // nothing.
            return idItems.Count > 0 ? string.Join(",", idItems) : "NULL";
        }

        /// <summary>
        /// 将DataRow数据类型转换为数据列表类型数据
        /// </summary>
        /// <param name="drSELLERCOMMODITYTYPE">数据行对象</param>
        /// <param name="sellercommoditytypeModel">产品类型实体类</param>
        public static void BindDataRowToModel(DataRow drSELLERCOMMODITYTYPE, SELLERCOMMODITYTYPEModel sellercommoditytypeModel)
        {
            // Nullable numeric and date properties are set only when the column text is non-empty,
            // so a DBNull value leaves the property at its default. Text columns are copied
            // straight across, with DBNull becoming "". Every column read here must exist in the
            // row, or the DataRow indexer throws; this is why the highway query in
            // GetGoodsTypeList selects NULL aliases for the columns it lacks.
            if (drSELLERCOMMODITYTYPE["SELLERCOMMODITYTYPE_ID"].ToString() != "")
            {
                sellercommoditytypeModel.SELLERCOMMODITYTYPE_ID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["SELLERCOMMODITYTYPE_ID"]);
            }
            if (drSELLERCOMMODITYTYPE["TYPE_PID"].ToString() != "")
            {
                sellercommoditytypeModel.TYPE_PID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["TYPE_PID"]);
            }
            sellercommoditytypeModel.TYPE_NAME = drSELLERCOMMODITYTYPE["TYPE_NAME"].ToString();
            if (drSELLERCOMMODITYTYPE["TYPE_INDEX"].ToString() != "")
            {
                sellercommoditytypeModel.TYPE_INDEX = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["TYPE_INDEX"]);
            }
            sellercommoditytypeModel.SELLERCOMMODITYTYPE_ICO = drSELLERCOMMODITYTYPE["SELLERCOMMODITYTYPE_ICO"].ToString();
            if (drSELLERCOMMODITYTYPE["TYPE_STATE"].ToString() != "")
            {
                sellercommoditytypeModel.TYPE_STATE = TypeParseExtenions.TryParseToShort(drSELLERCOMMODITYTYPE["TYPE_STATE"]);
            }
            sellercommoditytypeModel.TYPE_DESC = drSELLERCOMMODITYTYPE["TYPE_DESC"].ToString();
            if (drSELLERCOMMODITYTYPE["ADDTIME"].ToString() != "")
            {
                sellercommoditytypeModel.ADDTIME = TypeParseExtenions.TryParseToDateTime(drSELLERCOMMODITYTYPE["ADDTIME"]);
            }
            if (drSELLERCOMMODITYTYPE["SELLER_ID"].ToString() != "")
            {
                sellercommoditytypeModel.SELLER_ID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["SELLER_ID"]);
            }
            if (drSELLERCOMMODITYTYPE["SERVERPART_ID"].ToString() != "")
            {
                sellercommoditytypeModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["SERVERPART_ID"]);
            }
            if (drSELLERCOMMODITYTYPE["SERVERPARTSHOP_ID"].ToString() != "")
            {
                sellercommoditytypeModel.SERVERPARTSHOP_ID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["SERVERPARTSHOP_ID"]);
            }
            sellercommoditytypeModel.AUTOTYPE_STAFF = drSELLERCOMMODITYTYPE["AUTOTYPE_STAFF"].ToString();
            if (drSELLERCOMMODITYTYPE["AUTOTYPE_TYPEID"].ToString() != "")
            {
                sellercommoditytypeModel.AUTOTYPE_TYPEID = TypeParseExtenions.TryParseToShort(drSELLERCOMMODITYTYPE["AUTOTYPE_TYPEID"]);
            }
            sellercommoditytypeModel.AUTOTYPE_TYPENAME = drSELLERCOMMODITYTYPE["AUTOTYPE_TYPENAME"].ToString();
            if (drSELLERCOMMODITYTYPE["WAREHOUSE_ID"].ToString() != "")
            {
                sellercommoditytypeModel.WAREHOUSE_ID = TypeParseExtenions.TryParseToInt(drSELLERCOMMODITYTYPE["WAREHOUSE_ID"]);
            }
            sellercommoditytypeModel.WAREHOUSE_NAME = drSELLERCOMMODITYTYPE["WAREHOUSE_NAME"].ToString();

        }
        #endregion

        #region 获取SELLERCOMMODITYTYPE详情信息
        /// <summary>
        /// 获取SELLERCOMMODITYTYPE详情信息
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="SELLERCOMMODITYTYPEId">SELLERCOMMODITYTYPE编号</param>
        /// <returns>SELLERCOMMODITYTYPE详情数据对象</returns>
        public static SELLERCOMMODITYTYPEModel GetSELLERCOMMODITYTYPEDetail(Transaction transaction, int SELLERCOMMODITYTYPEId)
        {
            // When no row matches, this returns a new empty model rather than null. Callers detect
            // "not found" by a null SELLERCOMMODITYTYPE_ID, as the nesting methods do.
            SELLERCOMMODITYTYPEModel sellercommoditytypeModel = new SELLERCOMMODITYTYPEModel();
            string sqlWhere = "WHERE SELLERCOMMODITYTYPE_ID = " + SELLERCOMMODITYTYPEId.ToString();
            DataTable dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE " + sqlWhere, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], sellercommoditytypeModel);
            }
            return sellercommoditytypeModel;
        }
        #endregion

        #region 同步SELLERCOMMODITYTYPE数据
        /// <summary>
        /// 同步SELLERCOMMODITYTYPE数据
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="sellercommoditytypeModel">产品类型对象</param>
        public static bool SynchroSELLERCOMMODITYTYPE(Transaction transaction, SELLERCOMMODITYTYPEModel sellercommoditytypeModel)
        {
            // A model with an id is saved as an update, but only if that row exists; an unknown id
            // returns false without writing. A model without an id gets a new id for an insert.
            // Once the statement has run, the method returns true; the affected-row count is not
            // checked.
            bool flag = true;//是否成功
            string sqlText = "";
            List<string> filterList = new List<string>();
            Dictionary<string, string> updateNameList = new Dictionary<string, string>();
            string TableName = "SELLER_STORAGE.T_SELLERCOMMODITYTYPE";//要插入的表名
            string PK_Name = "SELLERCOMMODITYTYPE_ID";//主键
            string SeqName = "SEQ_SELLERCOMMODITYTYPE";//序列
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST SELLERPROINST = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            // SELLERCOMMODITYTYPE_IDS is passed to GetTableExcuteSQL in filterList, alongside the
            // empty updateNameList.
            filterList.Add("SELLERCOMMODITYTYPE_IDS");
            if (sellercommoditytypeModel.SELLERCOMMODITYTYPE_ID != null)
            {
                string sqlWhere = " WHERE SELLERCOMMODITYTYPE_ID = " + sellercommoditytypeModel.SELLERCOMMODITYTYPE_ID.ToString();
                DataTable dt = SELLERPROINST.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE" + sqlWhere, null);
                if (dt.Rows.Count > 0)//判断是否存在数据，存在则更新，不存在做插入操作
                {
                    // Mode 1 together with the id WHERE clause builds the statement for the
                    // existing row.
                    sqlText = OperationDataHelper<SELLERCOMMODITYTYPEModel>.GetTableExcuteSQL(sellercommoditytypeModel, 1, TableName, PK_Name, SeqName, updateNameList, filterList, sqlWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is fetched first and written into the model, so the
                // generated insert carries an explicit key and the caller can read the new id from
                // the model afterwards.
                DataTable dt = SELLERPROINST.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL", null);
                sellercommoditytypeModel.SELLERCOMMODITYTYPE_ID = TypeParseExtenions.TryParseToInt(dt.Rows[0][0]);
                sqlText = OperationDataHelper<SELLERCOMMODITYTYPEModel>.GetTableExcuteSQL(sellercommoditytypeModel, 0, TableName, PK_Name, SeqName, updateNameList, filterList, "");
            }
            SELLERPROINST.ExecuteNonQuery(sqlText);
            return flag;
        }
        #endregion

        #region 删除指定SELLERCOMMODITYTYPE数据
        /// <summary>
        /// 删除指定SELLERCOMMODITYTYPE数据
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="SELLERCOMMODITYTYPEId">SELLERCOMMODITYTYPE编号</param>
        public static bool DeleteSELLERCOMMODITYTYPE(Transaction transaction, int? SELLERCOMMODITYTYPEId)
        {
            // Deleting is a soft delete: TYPE_STATE is set to 0 and the row stays in the table. It
            // returns true only when at least one row was updated; a null id returns false without
            // running a query. Queries that do not filter on TYPE_STATE still return these rows.
            bool delResult = false;
            if (SELLERCOMMODITYTYPEId != null)
            {
                string sql = "UPDATE SELLER_STORAGE.T_SELLERCOMMODITYTYPE SET TYPE_STATE = 0 WHERE SELLERCOMMODITYTYPE_ID = " + SELLERCOMMODITYTYPEId.ToString();
                if (new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteNonQuery(sql) > 0)
                {
                    delResult = true;
                }
            }
            return delResult;
        }
        #endregion

        #region 获取嵌套列表SELLERCOMMODITYTYPE列表数据
        /// <summary>
        /// 获取嵌套列表SELLERCOMMODITYTYPE列表数据
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="SellerId">卖家ID</param>
        /// <param name="AUTOTYPE_TYPEID">自编码类型</param>
        /// <param name="TYPE_PID">父级ID</param>
        /// <param name="TYPE_STATE">状态</param>
        /// <param name="SearchKey">搜索条件</param>
        /// <returns>SELLERCOMMODITYTYPE列表数据对象</returns>
        public static List<NestingModel<SELLERCOMMODITYTYPEModel>> GetNestingSELLERCOMMODITYTYPEList(Transaction transaction, int SellerId, int AUTOTYPE_TYPEID, string TYPE_PID, string TYPE_STATE, string SearchKey)
        {
            List<NestingModel<SELLERCOMMODITYTYPEModel>> nestingModelList = new List<NestingModel<SELLERCOMMODITYTYPEModel>>();
            // Loads every type for this seller and AUTOTYPE_TYPEID in one query; the whole tree is
            // then built from this table, with no further queries for child rows.
            string sqltext = "SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE WHERE SELLER_ID = " + SellerId.ToString() + " AND AUTOTYPE_TYPEID = " + AUTOTYPE_TYPEID.ToString();
            if (!string.IsNullOrWhiteSpace(TYPE_STATE))
            {
                // TYPE_STATE is a comma list such as "1,2", which gives IN (1,2). Without it, rows
                // of every state, including soft-deleted ones, take part.
                sqltext += " AND TYPE_STATE IN ("+ GetSafeIdList(TYPE_STATE) + ")";
            }
            DataTable dtSELLERCOMMODITYTYPE = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
            // "-1" builds the forest from the top-level rows. Any other value loads that single
            // node by id through GetSELLERCOMMODITYTYPEDetail and wraps it as the only root. That
            // lookup is by id alone, so it does not apply the seller, AUTOTYPE_TYPEID or state
            // filters; those filters apply only to its descendants.
            if (TYPE_PID == "-1")
            {
                BindNestingList(nestingModelList, "-1", dtSELLERCOMMODITYTYPE, SearchKey);
            }
            else
            {
                SELLERCOMMODITYTYPEModel modelItem = GetSELLERCOMMODITYTYPEDetail(transaction, TypeParseExtenions.TryParseToInt(TYPE_PID));
                if (modelItem != null)
                {
                    // A null id means the detail lookup found no row, so the result stays empty.
                    if (modelItem.SELLERCOMMODITYTYPE_ID != null)
                    {
                        NestingModel<SELLERCOMMODITYTYPEModel> nestingModelItem = new NestingModel<SELLERCOMMODITYTYPEModel>();
                        nestingModelItem.node = modelItem;
                        List<NestingModel<SELLERCOMMODITYTYPEModel>> nestingModelChildList = new List<NestingModel<SELLERCOMMODITYTYPEModel>>();
                        BindNestingList(nestingModelChildList, modelItem.SELLERCOMMODITYTYPE_ID.ToString(), dtSELLERCOMMODITYTYPE, SearchKey);
                        // For this root the children list is always assigned, even when empty.
                        // BindNestingList leaves children unset on nodes that have no child rows.
                        nestingModelItem.children = nestingModelChildList;
                        // Same pruning rule as in BindNestingList. When SearchKey is not blank, a
                        // node is kept only if at least one of its children was kept. SearchKey is
                        // not compared with any field in this code.
                        if (nestingModelChildList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            nestingModelList.Add(nestingModelItem);
                        }
                    }
                }
            }
            // The models already hold copies of the row values, so the table can be released
            // before returning.
            dtSELLERCOMMODITYTYPE.Clear();
            dtSELLERCOMMODITYTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 绑定SELLERCOMMODITYTYPE嵌套列表数据
        /// </summary>
        /// <param name="nestingModelList">嵌套列表实体集合</param>
        /// <param name="TYPE_PID">父节点编号</param>
        /// <param name="dtSELLERCOMMODITYTYPE">类型表数据集</param>
        /// <param name="SearchKey">搜索条件</param>
        public static void BindNestingList(List<NestingModel<SELLERCOMMODITYTYPEModel>> nestingModelList, string TYPE_PID, DataTable dtSELLERCOMMODITYTYPE, string SearchKey)
        {
            // The parent id is written into the DataTable.Select expression. Siblings come back
            // ordered by TYPE_INDEX, then by id. The method adds the nodes it builds to the list
            // it is given and recurses once per tree level.
            foreach (DataRow dr in dtSELLERCOMMODITYTYPE.Select("TYPE_PID = " + TYPE_PID, "TYPE_INDEX,SELLERCOMMODITYTYPE_ID,TYPE_PID"))
            {
                NestingModel<SELLERCOMMODITYTYPEModel> nestingModelItem = new NestingModel<SELLERCOMMODITYTYPEModel>();
                SELLERCOMMODITYTYPEModel modelItem = new SELLERCOMMODITYTYPEModel();
                BindDataRowToModel(dr, modelItem);
                nestingModelItem.node = modelItem;
                List<NestingModel<SELLERCOMMODITYTYPEModel>> nestingModelChildList = new List<NestingModel<SELLERCOMMODITYTYPEModel>>();
                // Recursion runs only when child rows exist. A leaf node therefore keeps a null
                // children property, while its local list stays empty for the pruning test below.
                if (dtSELLERCOMMODITYTYPE.Select("TYPE_PID = " + modelItem.SELLERCOMMODITYTYPE_ID.ToString()).Length > 0)
                {
                    BindNestingList(nestingModelChildList, modelItem.SELLERCOMMODITYTYPE_ID.ToString(), dtSELLERCOMMODITYTYPE, SearchKey);
                    nestingModelItem.children = nestingModelChildList;
                }

                // With a blank SearchKey every node is kept. Otherwise a node is kept only when
                // its child list, after its own pruning, is non-empty.
                if (nestingModelChildList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModelItem);
                }
            }
        }
        #endregion

        #region 获取嵌套列表SELLERCOMMODITYTYPE列表数据
        /// <summary>
        /// 获取嵌套列表SELLERCOMMODITYTYPE列表数据
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="SellerId">卖家ID</param>
        /// <param name="AUTOTYPE_TYPEID">自编码类型</param>
        /// <param name="TYPE_PID">父级ID</param>
        /// <param name="TYPE_STATE">状态</param>
        /// <param name="SearchKey">搜索条件</param>
        /// <returns>SELLERCOMMODITYTYPE列表数据对象</returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingSELLERCOMMODITYTYPETree(Transaction transaction, int SellerId, int AUTOTYPE_TYPEID, string TYPE_PID, string TYPE_STATE, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            // Same single load and filters as GetNestingSELLERCOMMODITYTYPEList, but the nodes are
            // CommonTypeModel items built by BindNestingTree.
            string sqltext = "SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE WHERE SELLER_ID = " + SellerId.ToString() + " AND AUTOTYPE_TYPEID = " + AUTOTYPE_TYPEID.ToString();
            if (!string.IsNullOrWhiteSpace(TYPE_STATE))
            {
                sqltext += " AND TYPE_STATE IN (" + GetSafeIdList(TYPE_STATE) + ")";
            }
            DataTable dtSELLERCOMMODITYTYPE = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
            if (TYPE_PID == "-1")
            {
                BindNestingTree(nestingModelList, "-1", dtSELLERCOMMODITYTYPE, SearchKey);
            }
            else
            {
                SELLERCOMMODITYTYPEModel modelItem = GetSELLERCOMMODITYTYPEDetail(transaction, TypeParseExtenions.TryParseToInt(TYPE_PID));
                if (modelItem != null)
                {
                    if (modelItem.SELLERCOMMODITYTYPE_ID != null)
                    {
                        NestingModel<CommonTypeModel> nestingModelItem = new NestingModel<CommonTypeModel>();
                        // The node uses label = TYPE_NAME, value = id and type 1. The key joins
                        // type and value, so id 25 gives "1-25".
                        CommonTypeModel nestingItem = new CommonTypeModel
                        { label = modelItem.TYPE_NAME, value = TypeParseExtenions.TryParseToInt(modelItem.SELLERCOMMODITYTYPE_ID), type = 1 };
                        nestingItem.key = nestingItem.type.ToString() + "-" + nestingItem.value.ToString();
                        // The icon is copied only when it is not blank; otherwise ico keeps the
                        // CommonTypeModel default.
                        if (!string.IsNullOrWhiteSpace(modelItem.SELLERCOMMODITYTYPE_ICO))
                        {
                            nestingItem.ico = modelItem.SELLERCOMMODITYTYPE_ICO;
                        }
                        nestingModelItem.node = nestingItem;
                        List<NestingModel<CommonTypeModel>> nestingModelChildList = new List<NestingModel<CommonTypeModel>>();
                        BindNestingTree(nestingModelChildList, modelItem.SELLERCOMMODITYTYPE_ID.ToString(), dtSELLERCOMMODITYTYPE, SearchKey);
                        // This root always gets its children list, which may be empty; leaf nodes
                        // inside BindNestingTree keep children unset.
                        nestingModelItem.children = nestingModelChildList;
                        if (nestingModelChildList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            nestingModelList.Add(nestingModelItem);
                        }
                    }
                }
            }
            dtSELLERCOMMODITYTYPE.Clear();
            dtSELLERCOMMODITYTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 绑定SELLERCOMMODITYTYPE嵌套列表数据
        /// </summary>
        /// <param name="nestingModelList">嵌套列表实体集合</param>
        /// <param name="TYPE_PID">父节点编号</param>
        /// <param name="dtSELLERCOMMODITYTYPE">类型表数据集</param>
        /// <param name="SearchKey">搜索条件</param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string TYPE_PID, DataTable dtSELLERCOMMODITYTYPE, string SearchKey)
        {
            // Mirrors BindNestingList, but reads the name, id and icon straight from the row
            // instead of mapping a full model. Siblings are ordered by TYPE_INDEX, then by id.
            foreach (DataRow dr in dtSELLERCOMMODITYTYPE.Select("TYPE_PID = " + TYPE_PID, "TYPE_INDEX,SELLERCOMMODITYTYPE_ID,TYPE_PID"))
            {
                NestingModel<CommonTypeModel> nestingModelItem = new NestingModel<CommonTypeModel>();
                CommonTypeModel nestingItem = new CommonTypeModel();
                nestingItem.label = dr["TYPE_NAME"].ToString();
                nestingItem.value = TypeParseExtenions.TryParseToInt(dr["SELLERCOMMODITYTYPE_ID"]);
                nestingItem.type = 1;
                nestingItem.key = nestingItem.type.ToString() + "-" + nestingItem.value.ToString();
                if (!string.IsNullOrWhiteSpace(dr["SELLERCOMMODITYTYPE_ICO"].ToString()))
                {
                    nestingItem.ico = dr["SELLERCOMMODITYTYPE_ICO"].ToString();
                }
                nestingModelItem.node = nestingItem;
                List<NestingModel<CommonTypeModel>> nestingModelChildList = new List<NestingModel<CommonTypeModel>>();
                // Checks for child rows before recursing, so leaves keep a null children property;
                // the pruning rule that follows is the same as in BindNestingList.
                if (dtSELLERCOMMODITYTYPE.Select("TYPE_PID = " + dr["SELLERCOMMODITYTYPE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(nestingModelChildList, dr["SELLERCOMMODITYTYPE_ID"].ToString(), dtSELLERCOMMODITYTYPE, SearchKey);
                    nestingModelItem.children = nestingModelChildList;
                }

                if (nestingModelChildList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModelItem);
                }
            }
        }
        #endregion

        #region 获取水站商品编码列表
        /// <summary>
        /// 获取水站商品编码列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <returns>SELLERCOMMODITYTYPE列表数据对象</returns>
        public static List<SELLERCOMMODITYTYPEModel> GetGoodsTypeList(Transaction transaction, int WareHouseId, int WareHouseType)
        {
            List<SELLERCOMMODITYTYPEModel> modelList = new List<SELLERCOMMODITYTYPEModel>();
            var goodsTypeList = new DataTable();
            // Warehouse type 2 reads the highway commodity-type table; any other value reads the
            // seller type table. Both branches return flat lists of parent-level types, not trees.
            if (WareHouseType == 2)
            {
                var wareHouse = WAREHOUSEHelper.GetWAREHOUSEDetail(transaction, WareHouseId);
                // Returns an empty list when the warehouse is missing, has no id, or has a blank
                // SERVERPART_ID.
                if (wareHouse == null || wareHouse.WAREHOUSE_ID == null || string.IsNullOrWhiteSpace(wareHouse.SERVERPART_ID))
                {
                    return modelList;
                }
                // Aliases the highway columns to the seller column names and selects NULL for the
                // columns it lacks, so BindDataRowToModel can read every column. The icon path is
                // built by joining COMMODITYTYPE_CODE into a fixed image path. The EXISTS keeps a
                // type only when one of its direct child types has a raw material with state 1 and
                // DELIVER_TYPE 2000 whose SERVERPART_ID is in the warehouse's own SERVERPART_ID
                // list.
                var sqltext = $@"SELECT 
	                    COMMODITYTYPE_ID AS SELLERCOMMODITYTYPE_ID,
                        COMMODITYTYPE_NAME AS TYPE_NAME,
                        COMMODITYTYPE_VALID AS TYPE_STATE,
                        COMMODITYTYPE_DESC AS TYPE_DESC,
                        OPERATE_DATE AS ADDTIME,COMMODITYTYPE_PID AS TYPE_PID,
                        COMMODITYTYPE_INDEX AS TYPE_INDEX,
                        NULL AS SELLER_ID,NULL AS SERVERPART_ID,NULL AS SERVERPARTSHOP_ID,
                        NULL AS AUTOTYPE_STAFF,NULL AS AUTOTYPE_TYPEID,NULL AS AUTOTYPE_TYPENAME,
                        NULL AS WAREHOUSE_ID,NULL AS WAREHOUSE_NAME,
                        'https://shop-assets.example/ShopICO/mall/' || COMMODITYTYPE_CODE || '.png' AS SELLERCOMMODITYTYPE_ICO 
                    FROM 
	                    HIGHWAY_STORAGE.T_COMMODITYTYPE T 
                    WHERE 
                        EXISTS(SELECT 1 FROM SENDREC_STORAGE.T_RAWMATERIAL A,HIGHWAY_STORAGE.T_COMMODITYTYPE B 
                        WHERE A.RAWMATERIAL_TYPEID = B.COMMODITYTYPE_ID AND 
                            B.COMMODITYTYPE_PID = T.COMMODITYTYPE_ID AND 
	                        A.RAWMATERIAL_STATE = 1 AND A.DELIVER_TYPE = 2000 AND 
                            A.SERVERPART_ID IN ({GetSafeIdList(wareHouse.SERVERPART_ID)}))";
                goodsTypeList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
            }
            else
            {
                // Keeps a seller type only when one of its direct child types holds a commodity
                // with COMMODITY_STATE 1 that has a role-price row with UPPER_STATE 1 for this
                // warehouse. The integer WareHouseId is placed into the SQL text directly.
                var sqltext = $@"SELECT 
	                    SELLERCOMMODITYTYPE_ID,TYPE_NAME,TYPE_STATE,TYPE_DESC,
                        ADDTIME,TYPE_PID,TYPE_INDEX,SELLER_ID,SERVERPART_ID,
                        SERVERPARTSHOP_ID,AUTOTYPE_STAFF,AUTOTYPE_TYPEID,
                        AUTOTYPE_TYPENAME,WAREHOUSE_ID,WAREHOUSE_NAME,
                        SELLERCOMMODITYTYPE_ICO 
                    FROM 
	                    SELLER_STORAGE.T_SELLERCOMMODITYTYPE T 
                    WHERE 
                        EXISTS(SELECT 1 FROM 
	                        SELLER_STORAGE.T_SELLERCOMMODITY A,
	                        SELLER_STORAGE.T_SELLERCOMMODITYTYPE B,
	                        SELLER_STORAGE.T_ROLEPRICE C 
                        WHERE 
	                        A.SELLERCOMMODITYTYPE_ID = B.SELLERCOMMODITYTYPE_ID AND 
	                        A.SELLERCOMMODITY_ID = C.SELLERCOMMODITY_ID AND 
	                        T.SELLERCOMMODITYTYPE_ID = B.TYPE_PID AND 
	                        A.COMMODITY_STATE = 1 AND C.UPPER_STATE = 1 AND C.WAREHOUSE_ID = {WareHouseId})";
                goodsTypeList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
            }
            // An empty filter selects all rows, so this only reorders them by TYPE_INDEX, then by
            // id, before mapping.
            foreach (DataRow dr in goodsTypeList.Select("", "TYPE_INDEX,SELLERCOMMODITYTYPE_ID"))
            {
                SELLERCOMMODITYTYPEModel modelItem = new SELLERCOMMODITYTYPEModel();
                BindDataRowToModel(dr, modelItem);
                modelList.Add(modelItem);
            }
            return modelList;
        }

        /// <summary>
        /// 获取水站商品编码列表
        /// </summary>
        /// <param name="transaction">数据库事务类</param>
        /// <param name="wareHouseType">水站类型(1商城 2配送)</param>
        /// <param name="proviceCode">省份Id</param>
        /// <param name="sellerId">卖家Id</param>
        /// <returns>SELLERCOMMODITYTYPE列表数据对象</returns>
        public static List<NestingModel<SellerGoodsTypeModel>> GetAllGoodsTypeList(Transaction transaction, int wareHouseType, int? proviceCode, int? sellerId)
        {
            List<NestingModel<SellerGoodsTypeModel>> modelList = new List<NestingModel<SellerGoodsTypeModel>>();
            // A null proviceCode returns an empty list for both warehouse types, although only the
            // non-1 branch uses its value in a query.
            if (proviceCode != null)
            {
                if (wareHouseType == 1)
                {
                    // Type 1 also needs sellerId; without it the list stays empty. The query reads
                    // only rows with AUTOTYPE_TYPEID 1000 and TYPE_STATE 1 for that seller.
                    if (sellerId != null)
                    {
                        var sqltext = $@"SELECT SELLERCOMMODITYTYPE_ID,TYPE_NAME,TYPE_PID,TYPE_INDEX 
                            FROM SELLER_STORAGE.T_SELLERCOMMODITYTYPE 
                            WHERE AUTOTYPE_TYPEID = 1000 AND TYPE_STATE = 1 AND SELLER_ID = {sellerId}";
                        var sellerGoodsTypeList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
                        if (sellerGoodsTypeList.Rows.Count > 0)
                        {
                            // Roots are the rows whose TYPE_PID text is "-1", ordered by
                            // TYPE_INDEX, then by id. GetNestingModels then attaches their
                            // descendants.
                            modelList = sellerGoodsTypeList.Select("", "TYPE_INDEX,SELLERCOMMODITYTYPE_ID,TYPE_PID").Where(t => t["TYPE_PID"].ToString() == "-1")
                                .Select(t => new NestingModel<SellerGoodsTypeModel> { node = new SellerGoodsTypeModel { GoodsTypeId = TypeParseExtenions.TryParseToInt(t["SELLERCOMMODITYTYPE_ID"]), GoodsTypeName = t["TYPE_NAME"].ToString() } })
                                .ToList();
                            modelList = GetNestingModels(sellerGoodsTypeList, "TYPE_PID", "SELLERCOMMODITYTYPE_ID", "TYPE_NAME", modelList);
                        }
                    }
                }
                else
                {
                    var sqltext = $@"SELECT COMMODITYTYPE_ID,COMMODITYTYPE_NAME,COMMODITYTYPE_PID,COMMODITYTYPE_CODE,COMMODITYTYPE_INDEX
                        FROM HIGHWAY_STORAGE.T_COMMODITYTYPE WHERE PROVINCE_CODE = {proviceCode}";
                    var highwayGoodsTypeList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sqltext, null);
                    if (highwayGoodsTypeList.Rows.Count > 0)
                    {
                        // Roots must have COMMODITYTYPE_PID "-1" and COMMODITYTYPE_CODE "6",
                        // ordered by index, then by code. Any other top-level type, and everything
                        // below it, is left out.
                        modelList = highwayGoodsTypeList.Select("", "COMMODITYTYPE_INDEX,COMMODITYTYPE_CODE").Where(t => t["COMMODITYTYPE_PID"].ToString() == "-1" && t["COMMODITYTYPE_CODE"].ToString() == "6")
                            .Select(t => new NestingModel<SellerGoodsTypeModel> { node = new SellerGoodsTypeModel { GoodsTypeId = TypeParseExtenions.TryParseToInt(t["COMMODITYTYPE_ID"]), GoodsTypeName = t["COMMODITYTYPE_NAME"].ToString() } })
                            .ToList();
                        modelList = GetNestingModels(highwayGoodsTypeList, "COMMODITYTYPE_PID", "COMMODITYTYPE_ID", "COMMODITYTYPE_NAME", modelList);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 递归列表实体
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="parentIdColumn">父级Id</param>
        /// <param name="idColumn">id列</param>
        /// <param name="nameColumn">名称列</param>
        /// <param name="modelList">列表</param>
        /// <returns></returns>
        public static List<NestingModel<SellerGoodsTypeModel>> GetNestingModels(DataTable dt, string parentIdColumn, string idColumn, string nameColumn, List<NestingModel<SellerGoodsTypeModel>> modelList)
        {
            // For each node, the method scans every row for those whose parent column parses to
            // the node's GoodsTypeId. Children are therefore in table row order, unlike the sorted
            // roots. It fills children only when there is a match and recurses into them. Nodes
            // are changed in place and the same list is returned, so each level rescans the whole
            // table.
            if (dt.Rows.Count > 0)
            {
                foreach (var item in modelList)
                {
                    var childrenList = dt.AsEnumerable().Where(t => TypeParseExtenions.TryParseToInt(t[parentIdColumn]) == item.node.GoodsTypeId)
                        .Select(t => new NestingModel<SellerGoodsTypeModel> { node = new SellerGoodsTypeModel { GoodsTypeId = TypeParseExtenions.TryParseToInt(t[idColumn]), GoodsTypeName = t[nameColumn].ToString() } })
                        .ToList();
                    //递归
                    if (childrenList.Any())
                    {
                        item.children = childrenList;
                        // The return value is ignored because the recursion fills item.children in
                        // place.
                        GetNestingModels(dt, parentIdColumn, idColumn, nameColumn, item.children);
                    }
                }
            }
            return modelList;
        }
        #endregion

    }
}
