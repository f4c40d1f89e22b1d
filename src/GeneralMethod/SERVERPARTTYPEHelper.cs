/*
 * Reads, adds, updates, soft-deletes and nests rows of HIGHWAY_STORAGE.T_SERVERPARTTYPE, where
 * each row is keyed by SERVERPARTTYPE_ID and points to its parent through TYPE_PID. The paged list
 * builds a SQL WHERE from the search model, then keyword-filters, sorts and pages the rows in
 * memory through the DataTable's DefaultView. The nesting methods load one filtered table and
 * recurse over it by TYPE_PID, starting either at the roots (-1) or at one parent fetched through
 * GetSERVERPARTTYPEDetail. ModifyRTServerpartType compares a comma-separated id list with the
 * T_SPSTATICTYPE links that the detail call loads, then inserts and deletes links to match. Every
 * method uses the caller's Transaction, and every row becomes a model through BindDataRowToModel.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class SERVERPARTTYPEHelper
    {
        /// <summary>
        /// 线路片区列表查询
        /// </summary>
        /// <param name="searchModel">条件模型</param>
        public static List<SERVERPARTTYPEModel> GetSERVERPARTTYPEList(Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTTYPEModel> searchModel)
        {
            List<SERVERPARTTYPEModel> serverparttypeModelList = new List<SERVERPARTTYPEModel>();
            // WhereStr is SQL that the database runs, while KeyStr is a DataView RowFilter
            // expression that is applied later in memory, so keyword matching needs no second
            // query.
            string WhereStr = "", KeyStr = "";

            if (searchModel.SearchParameter != null)
            {
                // The WHERE fragment is built from the search model's parameter object and
                // QueryType; when it comes back empty, no prefix is added and the whole table is
                // read.
                WhereStr = OperationDataHelper<SERVERPARTTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (WhereStr != "")
                    WhereStr = " WHERE " + WhereStr;
            }

            // The SQL has no ORDER BY and no paging, because sorting and paging are done below on
            // the table in memory.
            DataTable dtSERVERPARTTYPE = new HIGHWAYPROINST(transaction).ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTTYPE" + WhereStr);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key can list several column names separated by commas; each one becomes a LIKE
                // test on the same Value, and the tests are ORed. For example, Key
                // "TYPE_NAME,TYPE_DESC" with Value "A" gives "TYPE_NAME like '%A%' or TYPE_DESC
                // like '%A%'".
                string[] arrayData = searchModel.keyWord.Key.Split(',');
                foreach (string spit in arrayData)
                {
                    // Single quotes in Value are doubled so the filter literal stays closed, and a
                    // null Value becomes "" through the + "" concatenation, which gives the
                    // pattern '%%'.
                    KeyStr = KeyStr + (KeyStr == "" ? "" : " or ") + (spit + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'");
                }
            }

            if (KeyStr != "")
            {
                // RowFilter and Sort change only DefaultView; the ToTable call below copies the
                // visible rows, in sorted order, into a new table that replaces the one that was
                // loaded.
                dtSERVERPARTTYPE.DefaultView.RowFilter = KeyStr;
            }
            // SortStr is used as a DataView sort expression (column names with optional ASC/DESC);
            // an empty string leaves the rows in the order the query returned them.
            dtSERVERPARTTYPE.DefaultView.Sort = searchModel.SortStr;
            dtSERVERPARTTYPE = dtSERVERPARTTYPE.DefaultView.ToTable();

            // The count is taken after filtering but before paging, so the caller gets the full
            // number of matches while the returned list holds only one page.
            TotalCount = dtSERVERPARTTYPE.Rows.Count;
            //分页
            dtSERVERPARTTYPE = CommonHelper.GetDataTableWithPageSize(dtSERVERPARTTYPE, searchModel.PageSize, searchModel.PageIndex);

            // BindDataRowToModel reads every mapped column by name, so the table must contain all
            // of them; the SELECT * above supplies them.
            foreach (DataRow dr in dtSERVERPARTTYPE.Rows)
            {
                SERVERPARTTYPEModel serverparttypeModel = new SERVERPARTTYPEModel();
                BindDataRowToModel(dr, serverparttypeModel);
                serverparttypeModelList.Add(serverparttypeModel);
            }
            return serverparttypeModelList;
        }

        /// <summary>
        /// DataRow绑定到model
        /// </summary>
        /// <param name="drSERVERPARTTYPE"></param>
        /// <param name="serverparttypeModel"></param>
        public static void BindDataRowToModel(DataRow drSERVERPARTTYPE, SERVERPARTTYPEModel serverparttypeModel)
        {
            // Numeric and date columns are parsed only when their text is not empty;
            // DBNull.ToString() gives "", so a null column leaves the model property at its
            // default instead of being parsed. Indexing a column that the table lacks throws, so
            // every caller's table must carry every column read here.
            if (drSERVERPARTTYPE["SERVERPARTTYPE_ID"].ToString() != "")
            {
                serverparttypeModel.SERVERPARTTYPE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["SERVERPARTTYPE_ID"]);
            }
            if (drSERVERPARTTYPE["SERVERPARTSTATICTYPE_ID"].ToString() != "")
            {
                serverparttypeModel.SERVERPARTSTATICTYPE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["SERVERPARTSTATICTYPE_ID"]);
            }
            // Text columns are copied without a check, so a DBNull becomes an empty string rather
            // than null; the nesting search relies on TYPE_NAME never being null.
            serverparttypeModel.TYPE_NAME = drSERVERPARTTYPE["TYPE_NAME"].ToString();
            if (drSERVERPARTTYPE["TYPE_STATE"].ToString() != "")
            {
                // TYPE_STATE, CANSELF, ISMAP and SHOWSERVERPART are parsed as short, and the other
                // numeric columns as int.
                serverparttypeModel.TYPE_STATE = HZQR.Common.TypeParseExtenions.TryParseToShort(drSERVERPARTTYPE["TYPE_STATE"]);
            }
            serverparttypeModel.TYPE_DESC = drSERVERPARTTYPE["TYPE_DESC"].ToString();
            if (drSERVERPARTTYPE["ADDTIME"].ToString() != "")
            {
                // ADDTIME and OPERATE_DATE go through TryParseToDateTime.
                serverparttypeModel.ADDTIME = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drSERVERPARTTYPE["ADDTIME"]);
            }
            if (drSERVERPARTTYPE["TYPE_PID"].ToString() != "")
            {
                serverparttypeModel.TYPE_PID = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["TYPE_PID"]);
            }
            if (drSERVERPARTTYPE["TYPE_INDEX"].ToString() != "")
            {
                serverparttypeModel.TYPE_INDEX = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["TYPE_INDEX"]);
            }
            if (drSERVERPARTTYPE["PASSPORT_ID"].ToString() != "")
            {
                serverparttypeModel.PASSPORT_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["PASSPORT_ID"]);
            }
            if (drSERVERPARTTYPE["STATIC_TYPE"].ToString() != "")
            {
                serverparttypeModel.STATIC_TYPE = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["STATIC_TYPE"]);
            }
            if (drSERVERPARTTYPE["CANSELF"].ToString() != "")
            {
                serverparttypeModel.CANSELF = HZQR.Common.TypeParseExtenions.TryParseToShort(drSERVERPARTTYPE["CANSELF"]);
            }
            if (drSERVERPARTTYPE["ISMAP"].ToString() != "")
            {
                serverparttypeModel.ISMAP = HZQR.Common.TypeParseExtenions.TryParseToShort(drSERVERPARTTYPE["ISMAP"]);
            }
            serverparttypeModel.MAP_ICON = drSERVERPARTTYPE["MAP_ICON"].ToString();
            if (drSERVERPARTTYPE["SHOWSERVERPART"].ToString() != "")
            {
                serverparttypeModel.SHOWSERVERPART = HZQR.Common.TypeParseExtenions.TryParseToShort(drSERVERPARTTYPE["SHOWSERVERPART"]);
            }
            serverparttypeModel.SETUPPOINT = drSERVERPARTTYPE["SETUPPOINT"].ToString();
            serverparttypeModel.PROVINCE_CODE = drSERVERPARTTYPE["PROVINCE_CODE"].ToString();
            if (drSERVERPARTTYPE["STAFF_ID"].ToString() != "")
            {
                serverparttypeModel.STAFF_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drSERVERPARTTYPE["STAFF_ID"]);
            }
            serverparttypeModel.STAFF_NAME = drSERVERPARTTYPE["STAFF_NAME"].ToString();
            if (drSERVERPARTTYPE["OPERATE_DATE"].ToString() != "")
            {
                serverparttypeModel.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drSERVERPARTTYPE["OPERATE_DATE"]);
            }
        }

        /// <summary>
        /// 获得线路片区信息
        /// </summary>
        /// <param name="SERVERPARTTYPEId">SERVERPARTTYPE主键</param>
        /// <returns>SERVERPARTTYPEModel</returns>
        public static SERVERPARTTYPEModel GetSERVERPARTTYPEDetail(Transaction transaction, int SERVERPARTTYPEId)
        {
            // A model is returned in every case; when no row matches, SERVERPARTTYPE_ID stays
            // unset, and callers test that property rather than testing for null.
            SERVERPARTTYPEModel serverparttypeModel = new SERVERPARTTYPEModel();
            // The id is an int, so the concatenation produces a plain numeric literal.
            string WhereStr = "WHERE SERVERPARTTYPE_ID = " + SERVERPARTTYPEId;

            DataTable dtSERVERPARTTYPE = new HIGHWAYPROINST(transaction).ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTTYPE " + WhereStr);

            if (dtSERVERPARTTYPE.Rows.Count > 0)
            {
                // Only the first row is bound, since SERVERPARTTYPE_ID is the key column used by
                // the update path below.
                BindDataRowToModel(dtSERVERPARTTYPE.Rows[0], serverparttypeModel);

                //获取前置设备列表详情
                SearchModel<SPSTATICTYPEModel> searchModel = new SearchModel<SPSTATICTYPEModel>()
                {
                    SearchParameter = new SPSTATICTYPEModel() { SERVERPARTTYPE_ID = serverparttypeModel.SERVERPARTTYPE_ID },
                    PageIndex = 1,
                    PageSize = 9999
                };
                // The links are read as page 1 of size 9999, so all of them arrive in one call up
                // to that size; ModifyRTServerpartType compares against this list, so it has to
                // hold the current links.
                serverparttypeModel.RTServerpartList = SPSTATICTYPEHelper.GetSPSTATICTYPEList(transaction, searchModel);
            }
            return serverparttypeModel;
        }

        /// <summary>
        /// 同步线路片区
        /// </summary>
        /// <param name="serverparttypeModel">线路片区实体模型</param>
        public static bool SynchroSERVERPARTTYPE(Transaction transaction, SERVERPARTTYPEModel serverparttypeModel)
        {
            // Result starts true and never changes; false comes only from the early return for an
            // id that has no row.
            bool Result = true;

            string ExcuteSqlStr;
            // NoSynchColumn names model properties to keep out of the generated SQL;
            // RTServerpartList is a child list, not a table column.
            List<string> NoSynchColumn = new List<string>();	//不同步的列
            // NoLogColumns is passed in empty.
            Dictionary<string, string> NoLogColumns = new Dictionary<string, string>();	//不记录变更权属的列,key = 列名
            string TableName = "HIGHWAY_STORAGE.T_SERVERPARTTYPE";
            string PKColumnName = "SERVERPARTTYPE_ID";
            string SEQName = "SEQ_SERVERPARTTYPE";
            HIGHWAYPROINST hIGHWAYPROINST = new HIGHWAYPROINST(transaction);

            // 指定列不同步
            NoSynchColumn.Add("RTServerpartList");

            // A set id means update; a missing id means insert with a new key taken from the
            // sequence.
            if (serverparttypeModel.SERVERPARTTYPE_ID.HasValue)
            {
                //查看数据表中是否有数据
                string WhereStr = " WHERE SERVERPARTTYPE_ID = " + serverparttypeModel.SERVERPARTTYPE_ID;
                if (hIGHWAYPROINST.ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTTYPE" + WhereStr).Rows.Count > 0)
                {
                    // Mode 1, together with WhereStr, builds the update statement for this one row
                    // only.
                    ExcuteSqlStr = OperationDataHelper<SERVERPARTTYPEModel>.GetTableExcuteSQL(serverparttypeModel, 1, TableName, PKColumnName, SEQName, NoLogColumns, NoSynchColumn, WhereStr);
                }
                else
                {
                    // An id with no matching row is rejected rather than inserted, so new rows
                    // always take their key from the sequence.
                    return false;
                }
            }
            else
            {
                // The next sequence value is read first and written into the model, so the caller
                // can read the new id from the model after the call.
                DataTable dtNext = hIGHWAYPROINST.ExecuteDataTable(@"SELECT " + SEQName + ".NEXTVAL FROM DUAL");
                serverparttypeModel.SERVERPARTTYPE_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(dtNext.Rows[0][0]);
                // Mode 0 builds the insert statement, with no WHERE clause.
                ExcuteSqlStr = OperationDataHelper<SERVERPARTTYPEModel>.GetTableExcuteSQL(serverparttypeModel, 0, TableName, PKColumnName, SEQName, NoLogColumns, NoSynchColumn);
            }
            //执行相关sql语句
            hIGHWAYPROINST.ExecuteNonQuery(ExcuteSqlStr);

            // True is returned once the statement has run; the affected row count is not checked.
            return Result;
        }

        /// <summary>
        /// 删除线路片区
        /// </summary>
        /// <param name="SERVERPARTTYPEId"></param>
        /// <returns></returns>
        public static bool DeleteSERVERPARTTYPE(Transaction transaction, int? SERVERPARTTYPEId)
        {
            // This is a soft delete: the row stays and TYPE_STATE becomes 0, so the list and
            // nesting queries still return it unless they filter on TYPE_STATE.
            bool Result = false;
            // A null id returns false without touching the database.
            if (SERVERPARTTYPEId != null)
            {
                string ExceSql = @"UPDATE HIGHWAY_STORAGE.T_SERVERPARTTYPE SET TYPE_STATE = 0 WHERE SERVERPARTTYPE_ID = " + SERVERPARTTYPEId;

                //执行相关sql语句
                int row = new HIGHWAYPROINST(transaction).ExecuteNonQuery(ExceSql);
                // The result is true only when at least one row was updated, so an unknown id
                // gives false.
                if (row > 0)
                {
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// 获取嵌套线路片区列表
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<SERVERPARTTYPEModel>> GetNestingSERVERPARTTYPEList(Transaction transaction, string PROVINCE_CODE, string STATIC_TYPE, string TYPE_PID, int? TYPE_STATE, string SearchKey)
        {
            List<NestingModel<SERVERPARTTYPEModel>> nestingModelList = new List<NestingModel<SERVERPARTTYPEModel>>();
            // Each condition is added with "WHERE " if it is the first and " AND " otherwise. For
            // example, PROVINCE_CODE "1,2" with TYPE_STATE 1 gives "WHERE PROVINCE_CODE IN (1,2)
            // AND TYPE_STATE = 1".
            string WhereStr = "";
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                // GetNumberListString drops entries that are not numeric; if none remain, the
                // clause becomes IN (NULL), which matches no row.
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberListString(PROVINCE_CODE) + ")";//省份编码
            }
            if (!string.IsNullOrWhiteSpace(STATIC_TYPE))
            {
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "SERVERPARTSTATICTYPE_ID IN (" + GetNumberListString(STATIC_TYPE) + ")";//静态信息类型
            }
            if (TYPE_STATE.HasValue)
            {
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "TYPE_STATE = " + TYPE_STATE;//状态
            }

            // The filter applies to the whole tree: a row left out here also cuts off its
            // descendants, because the recursion only searches this table.
            DataTable dtSERVERPARTTYPE = new SERVERPARTTYPE(transaction).FillDataTable(WhereStr);

            // "-1" starts from the roots, which are the rows whose TYPE_PID is -1.
            if (TYPE_PID == "-1")
            {
                //否则转化为子级列表
                BindNestingList(nestingModelList, "-1", dtSERVERPARTTYPE, SearchKey);

            }
            else
            {
                // Any other TYPE_PID selects a single parent node. That node is read by id,
                // outside the filters, so it can appear even when the WHERE above excluded it,
                // while its children still come from the filtered table.
                SERVERPARTTYPEModel model = GetSERVERPARTTYPEDetail(transaction, HZQR.Common.TypeParseExtenions.TryParseToInt(TYPE_PID));
                // The detail call never returns null, so the real test is whether the id was
                // found.
                if (model != null)
                {
                    if (model.SERVERPARTTYPE_ID != null)
                    {
                        NestingModel<SERVERPARTTYPEModel> nestingModel = new NestingModel<SERVERPARTTYPEModel>();

                        nestingModel.node = model;

                        List<NestingModel<SERVERPARTTYPEModel>> childnodeslist = new List<NestingModel<SERVERPARTTYPEModel>>();
                        // This branch always assigns a children list, even an empty one, whereas
                        // BindNestingList leaves children unassigned on leaves.
                        BindNestingList(childnodeslist, model.SERVERPARTTYPE_ID.ToString(), dtSERVERPARTTYPE, SearchKey);
                        nestingModel.children = childnodeslist;
                        // A node is kept when SearchKey is blank, when its name contains the key
                        // (a case-sensitive Contains), or when any descendant was kept, so every
                        // match keeps its whole path.
                        if (childnodeslist.Count > 0 || (string.IsNullOrWhiteSpace(SearchKey) || nestingModel.node.TYPE_NAME.Contains(SearchKey)))
                        {
                            nestingModelList.Add(nestingModel);
                        }
                    }
                }
            }
            // The table is cleared and disposed only after every model has been built from its
            // rows.
            dtSERVERPARTTYPE.Clear();
            dtSERVERPARTTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 数据表转换为线路片区嵌套模型
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="TYPE_PID"></param>
        /// <param name="dtSERVERPARTTYPE"></param>
        public static void BindNestingList(List<NestingModel<SERVERPARTTYPEModel>> nestingModelList, string TYPE_PID, DataTable dtSERVERPARTTYPE, string SearchKey)
        {
            // Child rows are chosen with a DataTable.Select filter and ordered by TYPE_INDEX, then
            // by id to break ties. TYPE_PID is pasted in as text, so it must be numeric, and the
            // TYPE_PID links must form a tree, because a row that leads back to itself would
            // recurse without end.
            DataRow[] drArray = dtSERVERPARTTYPE.Select("TYPE_PID = " + TYPE_PID, "TYPE_INDEX,SERVERPARTTYPE_ID");

            foreach (DataRow dr in drArray)
            {
                NestingModel<SERVERPARTTYPEModel> nestingModel = new NestingModel<SERVERPARTTYPEModel>();
                SERVERPARTTYPEModel model = new SERVERPARTTYPEModel();

                BindDataRowToModel(dr, model);
                //线路绑定
                nestingModel.node = model;

                List<NestingModel<SERVERPARTTYPEModel>> childnodeslist = new List<NestingModel<SERVERPARTTYPEModel>>();
                // A second Select checks for children before recursing; leaves get no children
                // assignment at all.
                if (dtSERVERPARTTYPE.Select("TYPE_PID = " + model.SERVERPARTTYPE_ID.ToString()).Length > 0)
                {
                    BindNestingList(childnodeslist, model.SERVERPARTTYPE_ID.ToString(), dtSERVERPARTTYPE, SearchKey);
                    nestingModel.children = childnodeslist;
                }
                // The filter runs after recursion, so a parent whose name misses SearchKey still
                // appears when any descendant matched.
                if (childnodeslist.Count > 0 || (string.IsNullOrWhiteSpace(SearchKey) || nestingModel.node.TYPE_NAME.Contains(SearchKey)))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取嵌套线路片区树形结构
        /// </summary>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingSERVERPARTTYPETree(Transaction transaction, string PROVINCE_CODE, string STATIC_TYPE, string TYPE_PID, int? TYPE_STATE, string SearchKey)
        {
            // This runs the same query and parent handling as GetNestingSERVERPARTTYPEList; only
            // the node shape differs, being a CommonTypeModel built for tree display.
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            string WhereStr = "";
            if (!string.IsNullOrWhiteSpace(PROVINCE_CODE))
            {
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "PROVINCE_CODE IN (" + GetNumberListString(PROVINCE_CODE) + ")";//省份编码
            }
            if (!string.IsNullOrWhiteSpace(STATIC_TYPE))
            {
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "SERVERPARTSTATICTYPE_ID IN (" + GetNumberListString(STATIC_TYPE) + ")";//静态信息类型
            }
            if (TYPE_STATE.HasValue)
            {
                WhereStr = WhereStr + (WhereStr == "" ? "WHERE " : " AND ") + "TYPE_STATE = " + TYPE_STATE;//状态
            }

            DataTable dtSERVERPARTTYPE = new SERVERPARTTYPE(transaction).FillDataTable(WhereStr);

            if (TYPE_PID == "-1")
            {
                //否则转化为子级列表
                BindNestingTree(nestingModelList, "-1", dtSERVERPARTTYPE, SearchKey);

            }
            else
            {
                SERVERPARTTYPEModel model = GetSERVERPARTTYPEDetail(transaction, HZQR.Common.TypeParseExtenions.TryParseToInt(TYPE_PID));
                if (model != null)
                {
                    if (model.SERVERPARTTYPE_ID != null)
                    {
                        NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();

                        // Label comes from the name and value from the id, and type is fixed at 1
                        // for these nodes.
                        CommonTypeModel ConModel = new CommonTypeModel()
                        {
                            label = model.TYPE_NAME,
                            value = TypeParseExtenions.TryParseToInt(model.SERVERPARTTYPE_ID),
                            type = 1
                        };

                        // The key joins type and value; for example, type 1 and id 25 give "1-25".
                        ConModel.key = ConModel.type + "-" + ConModel.value;

                        if (!string.IsNullOrWhiteSpace(model.MAP_ICON))
                        {
                            // ico is set only when MAP_ICON is not blank; otherwise it keeps its
                            // default.
                            ConModel.ico = model.MAP_ICON;
                        }
                        nestingModel.node = ConModel;

                        List<NestingModel<CommonTypeModel>> childnodeslist = new List<NestingModel<CommonTypeModel>>();
                        BindNestingTree(childnodeslist, model.SERVERPARTTYPE_ID.ToString(), dtSERVERPARTTYPE, SearchKey);
                        nestingModel.children = childnodeslist;
                        // The search uses the same rule as the list version, tested against label,
                        // which holds TYPE_NAME.
                        if (childnodeslist.Count > 0 || (string.IsNullOrWhiteSpace(SearchKey) || nestingModel.node.label.Contains(SearchKey)))
                        {
                            nestingModelList.Add(nestingModel);
                        }
                    }
                }
            }
            dtSERVERPARTTYPE.Clear();
            dtSERVERPARTTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 数据表转换为线路片区嵌套模型
        /// </summary>
        /// <param name="nestingModelList"></param>
        /// <param name="TYPE_PID"></param>
        /// <param name="dtSERVERPARTTYPE"></param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string TYPE_PID, DataTable dtSERVERPARTTYPE, string SearchKey)
        {
            // This mirrors BindNestingList, but it builds each CommonTypeModel straight from the
            // row, with no full model binding.
            DataRow[] drArray = dtSERVERPARTTYPE.Select("TYPE_PID = " + TYPE_PID, "TYPE_INDEX,SERVERPARTTYPE_ID");

            foreach (DataRow dr in drArray)
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                CommonTypeModel model = new CommonTypeModel();

                model.label = dr["TYPE_NAME"].ToString();
                // The id is parsed into value, while the raw column text is what the child lookup
                // below uses as TYPE_PID.
                model.value = TypeParseExtenions.TryParseToInt(dr["SERVERPARTTYPE_ID"]);
                model.type = 1;
                model.key = model.type + "-" + model.value;

                if (!string.IsNullOrWhiteSpace(dr["MAP_ICON"].ToString()))
                {
                    model.ico = dr["MAP_ICON"].ToString();
                }
                //线路绑定
                nestingModel.node = model;

                List<NestingModel<CommonTypeModel>> childnodeslist = new List<NestingModel<CommonTypeModel>>();
                if (dtSERVERPARTTYPE.Select("TYPE_PID = " + dr["SERVERPARTTYPE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(childnodeslist, dr["SERVERPARTTYPE_ID"].ToString(), dtSERVERPARTTYPE, SearchKey);
                    nestingModel.children = childnodeslist;
                }
                // A node is kept when it matched SearchKey or has kept descendants, just as in
                // BindNestingList.
                if (childnodeslist.Count > 0 || (string.IsNullOrWhiteSpace(SearchKey) || nestingModel.node.label.Contains(SearchKey)))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 设置线路片区前置信息
        /// </summary>
        /// <returns></returns>
        public static bool ModifyRTServerpartType(Transaction transaction, int ServerpartTypeId, string ServerpartId)
        {
            // The detail call supplies both the row and its current server part links, in
            // RTServerpartList.
            SERVERPARTTYPEModel model = GetSERVERPARTTYPEDetail(transaction, ServerpartTypeId);

            // The detail call never returns null; an unset id means no row matched, so nothing
            // changes.
            if (model == null || !model.SERVERPARTTYPE_ID.HasValue)
            {
                return false;
            }

            //前置信息对应的片区数据处理（数据库）
            //1.计算新增及删除的服务区
            List<string> newServerpartIdList = ServerpartId.Split(',').Distinct().ToList().FindAll(o => !model.RTServerpartList.Exists(s => s.SERVERPART_ID.ToString() == o));


            // New ids are the distinct entries of ServerpartId that have no link yet, and deleted
            // ids are the linked ones missing from ServerpartId. For example, links 5 and 7 with
            // "7,9,9" give new [9] and delete [5]. The comparison is on raw strings without
            // trimming, so " 9" does not equal "9".
            List<string> delServerpartIdList = model.RTServerpartList.FindAll(s => !ServerpartId.Split(',').Contains(s.SERVERPART_ID.ToString())).Select(o => (o.SERVERPART_ID.ToString()) ?? "").ToList();
            //2.插入差异数据
            if (newServerpartIdList.Count > 0)
            {
                // Each new link is written through SPSTATICTYPEHelper.SynchroSPSTATICTYPE with its
                // link id unset, passing this node's id and the parsed server part id.
                foreach (string id in newServerpartIdList)
                {
                    SPSTATICTYPEModel sModel = new SPSTATICTYPEModel()
                    {
                        SERVERPARTTYPE_ID = model.SERVERPARTTYPE_ID,
                        SERVERPART_ID = TypeParseExtenions.TryParseToInt(id)
                    };
                    SPSTATICTYPEHelper.SynchroSPSTATICTYPE(transaction, sModel);
                }

                // Only trimmed, numeric ids go into the region update, so its IN list contains
                // numbers only.
                List<string> regionServerpartIdList = newServerpartIdList.Select(o => o.Trim()).Where(o => long.TryParse(o, out long number)).ToList();
                // For static type 1000, only the newly linked T_SERVERPART rows get this node's
                // id, name (with quotes doubled) and index; ids that were already linked are left
                // as they are. In the format string, {0} is the id condition, {1} the id, {2} the
                // name and {3} the index, after CommonHelper.GetNumberIntoOra.
                if (model.SERVERPARTSTATICTYPE_ID == 1000 && regionServerpartIdList.Count > 0)//如果为站点区域类型，自动更新下设备的区域信息
                {
                    string sql = string.Format(@"UPDATE HIGHWAY_STORAGE.T_SERVERPART 
                        SET SPREGIONTYPE_ID = {1},SPREGIONTYPE_NAME = '{2}',SPREGIONTYPE_INDEX = {3} 
                        WHERE {0}", HZQR.Common.Common.Common.GetInString("SERVERPART_ID", regionServerpartIdList), model.SERVERPARTTYPE_ID, model.TYPE_NAME?.Replace("'", "''"), CommonHelper.GetNumberIntoOra(model.TYPE_INDEX));
                    new SERVERPART(transaction).ExecuteNonQuery(sql);
                }
            }
            //3.删除差异数据
            if (delServerpartIdList.Count > 0)
            {
                // The delete is limited to this node's id, so the same server parts stay linked to
                // any other nodes.
                string sql = "DELETE FROM HIGHWAY_STORAGE.T_SPSTATICTYPE WHERE SERVERPARTTYPE_ID = " + model.SERVERPARTTYPE_ID + " AND " + HZQR.Common.Common.Common.GetInString("SERVERPART_ID", delServerpartIdList);
                new SPSTATICTYPE(transaction).ExecuteNonQuery(sql);

                // For static type 1000, the region columns of every unlinked T_SERVERPART row are
                // set to NULL.
                if (model.SERVERPARTSTATICTYPE_ID == 1000)//站点区域类型，自动更新下设备为空
                {
                    sql = string.Format(@"UPDATE HIGHWAY_STORAGE.T_SERVERPART 
                        SET SPREGIONTYPE_ID = NULL,SPREGIONTYPE_NAME = NULL,SPREGIONTYPE_INDEX = NULL 
                        WHERE {0}", HZQR.Common.Common.Common.GetInString("SERVERPART_ID", delServerpartIdList));
                    new SERVERPART(transaction).ExecuteNonQuery(sql);
                }
            }

            // True is returned whenever the row exists; false comes only from the missing-row
            // check above.
            return true;
        }

        /// <summary>
        /// 过滤逗号分隔的数字列表
        /// </summary>
        /// <param name="NumberList">逗号分隔的数字</param>
        /// <returns></returns>
        private static string GetNumberListString(string NumberList)
        {
            // Entries are trimmed and kept as text only if they parse as long. For example, "1,
            // 2,a" gives "1,2".
            List<string> numberList = NumberList.Split(',').Select(o => o.Trim()).Where(o => long.TryParse(o, out long number)).ToList();
            // When nothing is left, "NULL" is returned so the caller's IN (...) stays valid SQL
            // and matches nothing, instead of becoming an empty IN ().
            return numberList.Count > 0 ? string.Join(",", numberList) : "NULL";
        }
    }
}
