/*
 * Reads, writes and soft-deletes rows of the customer type table through the CUSTOMTYPE business
 * object, and converts between rows or business-object fields and CUSTOMTYPEModel. List queries
 * load rows matching a SQL WHERE text, then filter, sort and page them in memory through the
 * DataTable's DefaultView. BindDataRowToModel is the shared row-to-model mapper for the list query
 * and the first tree builder. Update and delete first Select a row by ID and then change it, while
 * SynchroModelToObject fills in defaults for a missing parent ID and operate date. The two tree
 * builders load one filtered table and recurse over it by parent ID, one building full models and
 * one building pid/value/label nodes.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.FrameWork;
using SuperMap.RealEstate.HighWay.Storage.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every method takes the caller's Transaction and builds its own
    /// CUSTOMTYPE business object on it, so no state is shared between calls.
    /// </summary>
    public class CUSTOMTYPEHelper
    {
        #region 自定义类型

        #region 外部方法
        /// <summary>
        /// 获取客户类型列表数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="searchModel">条件参数</param>
        /// <returns></returns>
        public static List<CUSTOMTYPEModel> GetCUSTOMTYPEList(Transaction transaction, ref int TotalCount, SearchModel<CUSTOMTYPEModel> searchModel)
        {
            List<CUSTOMTYPEModel> customtypeModelList = new List<CUSTOMTYPEModel>();

            #region 执行动态的SQL语句
            //构造查询条件
            string sqlStrWhere = string.Empty;
            // Holds the keyword condition, which is applied to the loaded DataTable in memory
            // rather than sent to the database.
            string sqlStrorWhereStr = string.Empty;

            // With no SearchParameter the WHERE text stays empty, and every row of the table is
            // loaded before the keyword filter and paging.
            if (searchModel.SearchParameter != null)
            {
                sqlStrWhere = OperationDataHelper<CUSTOMTYPEModel>.GetWhereSQL(searchModel.SearchParameter,
                    searchModel.QueryType, string.Empty, Array.Empty<string>());

                // The WHERE keyword is added only when GetWhereSQL produced conditions, so an
                // empty result never leaves a bare "WHERE".
                if (sqlStrWhere != string.Empty)
                {
                    sqlStrWhere = "WHERE " + sqlStrWhere;
                }
            }

            DataTable dataTable = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction).FillDataTable(sqlStrWhere, null, 0, 0);

            // Key is a comma-separated list of column names and Value is the text searched for in
            // each of them.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keywordTemp = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes keeps a quote in the search text inside the DataView
                // filter's string literal; a null Value becomes an empty pattern.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var keyTemp in keywordTemp)
                {
                    // Each column becomes one LIKE term joined with "or", so a row matches if any
                    // column contains the text. Example: Key "CUSTOMTYPE_NAME,CUSTOMTYPE_CODE" and
                    // Value "A'b" give "CUSTOMTYPE_NAME like '%A''b%' or CUSTOMTYPE_CODE like
                    // '%A''b%'".
                    sqlStrorWhereStr = sqlStrorWhereStr + (sqlStrorWhereStr == "" ? "" : " or ") + keyTemp + " like '%" + keyValue + "%'";
                }
            }
            if (sqlStrorWhereStr != "")
            {
                dataTable.DefaultView.RowFilter = sqlStrorWhereStr;
            }
            // SortStr uses DataView sort syntax, such as column names with optional ASC or DESC.
            dataTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the row count and
            // paging below see only the filtered rows, in sorted order.
            dataTable = dataTable.DefaultView.ToTable();

            #region 返回指定页的数据集
            // TotalCount is taken after the keyword filter and before paging, so it reports every
            // match rather than the size of one page.
            TotalCount = dataTable.Rows.Count;
            // Paging runs last so that the page is cut from the already filtered and sorted rows.
            dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);

            #endregion
            #endregion

            // Each row of the page is mapped through BindDataRowToModel, so the list and the tree
            // builders map columns the same way.
            foreach (DataRow drCUSTOMTYPE in dataTable.Rows)
            {
                CUSTOMTYPEModel customtypeModel = new CUSTOMTYPEModel();
                BindDataRowToModel(drCUSTOMTYPE, customtypeModel);

                customtypeModelList.Add(customtypeModel);
            }

            return customtypeModelList;
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="drCUSTOMTYPE">客户类型表对应的DataRow</param>
        /// <param name="customtypeModel">客户类型表对应的CUSTOMTYPEModel</param>
        public static void BindDataRowToModel(DataRow drCUSTOMTYPE, CUSTOMTYPEModel customtypeModel)
        {

            // A DBNull cell turns into an empty string through ToString, so each numeric or date
            // property is set only when the cell has a value and otherwise keeps the model's
            // default. Every column named in this method must exist in the row's table, or the
            // indexer throws.
            if (drCUSTOMTYPE["CUSTOMTYPE_ID"].ToString() != "")
            {
                customtypeModel.CUSTOMTYPE_ID = drCUSTOMTYPE["CUSTOMTYPE_ID"].TryParseToInt(0);
            }

            if (drCUSTOMTYPE["CUSTOMTYPE_PID"].ToString() != "")
            {
                customtypeModel.CUSTOMTYPE_PID = drCUSTOMTYPE["CUSTOMTYPE_PID"].TryParseToInt(0);
            }

            // Text columns are copied without a check, so a DBNull cell becomes an empty string
            // rather than null.
            customtypeModel.CUSTOMTYPE_NAME = drCUSTOMTYPE["CUSTOMTYPE_NAME"].ToString();
            customtypeModel.CUSTOMTYPE_CODE = drCUSTOMTYPE["CUSTOMTYPE_CODE"].ToString();

            if (drCUSTOMTYPE["CUSTOMTYPE_INDEX"].ToString() != "")
            {
                customtypeModel.CUSTOMTYPE_INDEX = drCUSTOMTYPE["CUSTOMTYPE_INDEX"].TryParseToInt(0);
            }

            if (drCUSTOMTYPE["CUSTOMTYPE_TYPE"].ToString() != "")
            {
                customtypeModel.CUSTOMTYPE_TYPE = drCUSTOMTYPE["CUSTOMTYPE_TYPE"].TryParseToInt(0);
            }

            customtypeModel.CUSTOMTYPE_TYPENAME = drCUSTOMTYPE["CUSTOMTYPE_TYPENAME"].ToString();

            if (drCUSTOMTYPE["BUSINESSMAN_ID"].ToString() != "")
            {
                customtypeModel.BUSINESSMAN_ID = drCUSTOMTYPE["BUSINESSMAN_ID"].TryParseToInt(0);
            }

            if (drCUSTOMTYPE["BELONGUSER_ID"].ToString() != "")
            {
                customtypeModel.BELONGUSER_ID = drCUSTOMTYPE["BELONGUSER_ID"].TryParseToInt(0);
            }


            if (drCUSTOMTYPE["SERVERPART_ID"].ToString() != "")
            {
                customtypeModel.SERVERPART_ID = drCUSTOMTYPE["SERVERPART_ID"].TryParseToInt(0);
            }

            if (drCUSTOMTYPE["OWNERUNIT_ID"].ToString() != "")
            {
                customtypeModel.OWNERUNIT_ID = drCUSTOMTYPE["OWNERUNIT_ID"].TryParseToInt(0);
            }

            if (drCUSTOMTYPE["STAFF_ID"].ToString() != "")
            {
                customtypeModel.STAFF_ID = drCUSTOMTYPE["STAFF_ID"].TryParseToInt(0);
            }

            customtypeModel.STAFF_NAME = drCUSTOMTYPE["STAFF_NAME"].ToString();

            if (drCUSTOMTYPE["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is parsed as a date, unlike the integer columns, and is set only
                // when the cell is not empty.
                customtypeModel.OPERATE_DATE = drCUSTOMTYPE["OPERATE_DATE"].TryParseToDateTime();
            }

            if (drCUSTOMTYPE["CUSTOMTYPE_STATE"].ToString() != "")
            {
                // CUSTOMTYPE_STATE is parsed as a short; DeleteCUSTOMTYPE sets it to 0 and the
                // tree builders keep only rows with state 1 when ShowStatus is true.
                customtypeModel.CUSTOMTYPE_STATE = drCUSTOMTYPE["CUSTOMTYPE_STATE"].TryParseToShort(0);
            }

            customtypeModel.CUSTOMTYPE_DESC = drCUSTOMTYPE["CUSTOMTYPE_DESC"].ToString();
        }

        /// <summary>
        /// 获取客户类型详情
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="CUSTOMTYPEId">客户类型ID</param>
        /// <returns>返回客户类型实体</returns>
        public static CUSTOMTYPEModel GetCUSTOMTYPEDetail(Transaction transaction, int CUSTOMTYPEId)
        {
            // When no row has the given ID, this empty model is returned instead of null, so
            // callers must check its ID to tell a missing record apart.
            CUSTOMTYPEModel customtypeModel = new CUSTOMTYPEModel();
            SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE _CUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction);
            // Select looks the row up by the ID set here and, when it finds the row, loads its
            // columns into the business object's properties.
            _CUSTOMTYPE.CUSTOMTYPE_ID = CUSTOMTYPEId;

            if (_CUSTOMTYPE.Select())
            {
                customtypeModel.CUSTOMTYPE_ID = _CUSTOMTYPE.CUSTOMTYPE_ID;
                customtypeModel.CUSTOMTYPE_PID = _CUSTOMTYPE.CUSTOMTYPE_PID;
                customtypeModel.CUSTOMTYPE_NAME = _CUSTOMTYPE.CUSTOMTYPE_NAME;
                customtypeModel.CUSTOMTYPE_CODE = _CUSTOMTYPE.CUSTOMTYPE_CODE;
                customtypeModel.CUSTOMTYPE_INDEX = _CUSTOMTYPE.CUSTOMTYPE_INDEX;
                customtypeModel.CUSTOMTYPE_TYPE = _CUSTOMTYPE.CUSTOMTYPE_TYPE;
                customtypeModel.CUSTOMTYPE_TYPENAME = _CUSTOMTYPE.CUSTOMTYPE_TYPENAME;
                customtypeModel.BUSINESSMAN_ID = _CUSTOMTYPE.BUSINESSMAN_ID;
                customtypeModel.BELONGUSER_ID = _CUSTOMTYPE.BELONGUSER_ID;
                customtypeModel.SERVERPART_ID = _CUSTOMTYPE.SERVERPART_ID;
                customtypeModel.OWNERUNIT_ID = _CUSTOMTYPE.OWNERUNIT_ID;
                customtypeModel.STAFF_ID = _CUSTOMTYPE.STAFF_ID;
                customtypeModel.STAFF_NAME = _CUSTOMTYPE.STAFF_NAME;
                customtypeModel.OPERATE_DATE = _CUSTOMTYPE.OPERATE_DATE;
                customtypeModel.CUSTOMTYPE_STATE = _CUSTOMTYPE.CUSTOMTYPE_STATE;
                customtypeModel.CUSTOMTYPE_DESC = _CUSTOMTYPE.CUSTOMTYPE_DESC;
            }

            return customtypeModel;
        }

        /// <summary>
        /// 同步客户类型实体对象到客户类型表中
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="customtypeModel">同步客户类型实体</param>
        /// <returns>true表示成功，false表示失败</returns>
        public static bool SynchroCUSTOMTYPE(Transaction transaction, CUSTOMTYPEModel customtypeModel)
        {
            // Starts as true and turns false only when an ID is given but no row with that ID
            // exists.
            bool result = true;

            SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE _CUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction);
            // A null ID means a new record and leads to an insert; a given ID means an update of
            // the existing row.
            if (customtypeModel.CUSTOMTYPE_ID != null)
            {
                _CUSTOMTYPE.CUSTOMTYPE_ID = customtypeModel.CUSTOMTYPE_ID;

                // Select must run before the model's values are copied in, or the values it loads
                // would overwrite them.
                if (_CUSTOMTYPE.Select())
                {
                    SynchroModelToObject(_CUSTOMTYPE, customtypeModel);

                    _CUSTOMTYPE.Update();
                }
                else
                {
                    // Nothing is written when the ID matches no row, and the caller receives
                    // false.
                    result = false;
                }
            }
            else
            {
                // The model's ID is null on this path and SynchroModelToObject never copies
                // CUSTOMTYPE_ID, so the business object's own ID value is used for the insert.
                SynchroModelToObject(_CUSTOMTYPE, customtypeModel);

                _CUSTOMTYPE.Insert();
            }


            return result;
        }

        /// <summary>
        /// 客户类型实体同步到客户类型表对应的对象
        /// </summary>
        /// <param name="_CUSTOMTYPE">客户类型表对应对象</param>
        /// <param name="customtypeModel">客户类型实体</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE _CUSTOMTYPE, CUSTOMTYPEModel customtypeModel)
        {
            // A missing parent ID is stored as -1; rows saved this way are the roots found when
            // the tree builders are called with CustomTypePID -1.
            if (customtypeModel.CUSTOMTYPE_PID == null)
            {
                _CUSTOMTYPE.CUSTOMTYPE_PID = -1;
            }
            else
            {
                _CUSTOMTYPE.CUSTOMTYPE_PID = customtypeModel.CUSTOMTYPE_PID;
            }

            // Copied as they stand, so a null name, code or other value in the model overwrites
            // the stored one on update.
            _CUSTOMTYPE.CUSTOMTYPE_NAME = customtypeModel.CUSTOMTYPE_NAME;
            _CUSTOMTYPE.CUSTOMTYPE_CODE = customtypeModel.CUSTOMTYPE_CODE;
            _CUSTOMTYPE.CUSTOMTYPE_INDEX = customtypeModel.CUSTOMTYPE_INDEX;
            _CUSTOMTYPE.CUSTOMTYPE_TYPE = customtypeModel.CUSTOMTYPE_TYPE;
            _CUSTOMTYPE.CUSTOMTYPE_TYPENAME = customtypeModel.CUSTOMTYPE_TYPENAME;
            _CUSTOMTYPE.BUSINESSMAN_ID = customtypeModel.BUSINESSMAN_ID;
            _CUSTOMTYPE.BELONGUSER_ID = customtypeModel.BELONGUSER_ID;
            _CUSTOMTYPE.SERVERPART_ID = customtypeModel.SERVERPART_ID;
            _CUSTOMTYPE.OWNERUNIT_ID = customtypeModel.OWNERUNIT_ID;
            _CUSTOMTYPE.STAFF_ID = customtypeModel.STAFF_ID;
            _CUSTOMTYPE.STAFF_NAME = customtypeModel.STAFF_NAME;

            // A missing operate date is replaced by the local time at which the values are copied.
            if (customtypeModel.OPERATE_DATE == null)
            {
                _CUSTOMTYPE.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                _CUSTOMTYPE.OPERATE_DATE = customtypeModel.OPERATE_DATE;
            }

            _CUSTOMTYPE.CUSTOMTYPE_STATE = customtypeModel.CUSTOMTYPE_STATE;
            _CUSTOMTYPE.CUSTOMTYPE_DESC = customtypeModel.CUSTOMTYPE_DESC;
        }

        /// <summary>
        /// 伪删除客户类型表中的数据
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="CUSTOMTYPEId">客户类型ID</param>
        /// <returns>true表示成功，false表示失败</returns>
        public static bool DeleteCUSTOMTYPE(Transaction transaction, int? CUSTOMTYPEId)
        {
            // Stays false when the ID is null or no row matches, so false does not tell those two
            // cases apart.
            bool result = false;

            if (CUSTOMTYPEId != null)
            {
                SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE _CUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction);
                _CUSTOMTYPE.CUSTOMTYPE_ID = CUSTOMTYPEId;

                if (_CUSTOMTYPE.Select())
                {
                    // A soft delete: the row stays in the table and only its state becomes 0,
                    // which hides it from the tree builders when ShowStatus is true.
                    _CUSTOMTYPE.CUSTOMTYPE_STATE = 0;

                    // The result is whatever Update reports for the state change.
                    result = _CUSTOMTYPE.Update();
                }
            }
            return result;
        }

        /// <summary>
        /// 获取嵌套自定义类型列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="CustomType">客户类型</param>
        /// <param name="BusinessManId">业务员ID</param>
        /// <param name="BelongStaffId">归属员工ID</param>
        /// <param name="CustomTypePID">客户类型PID</param>
        /// <param name="ShowStatus">查询状态为1</param>
        /// <returns></returns>
        public static List<NestingModel<CUSTOMTYPEModel>> GetNestingCustomTypeLsit(Transaction transaction, int? CustomType, int? BusinessManId, int? BelongStaffId, int? CustomTypePID, bool ShowStatus)
        {
            //- 创建客户自定义类型列表
            List<NestingModel<CUSTOMTYPEModel>> nestingModelList = new List<NestingModel<CUSTOMTYPEModel>>();
            // Each optional filter is added only when it has a value; the first one starts with
            // "WHERE " and later ones with " AND ". Example: CustomType 2, BusinessManId null,
            // BelongStaffId null and ShowStatus true give "WHERE CUSTOMTYPE_TYPE = 2 AND
            // CUSTOMTYPE_STATE = 1".
            string SearchSql = "";
            if (CustomType != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}CUSTOMTYPE_TYPE = {CustomType}";
            }
            if (BusinessManId != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}BUSINESSMAN_ID = {BusinessManId}";
            }
            if (BelongStaffId != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}BELONGUSER_ID = {BelongStaffId}";
            }
            if (ShowStatus == true)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}CUSTOMTYPE_STATE = 1";
            }
            //- 获取所有的自定义类型
            DataTable dataTable = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction).FillDataTable(SearchSql, null, 0, 0);
            // The whole filtered set is loaded once and the tree is built in memory. The top level
            // holds rows whose parent equals CustomTypePID, ordered by business man, index and ID.
            // A child row appears only if it also passed the SQL filter and its parent was
            // reached.
            DataRow[] dataRows = dataTable.Select($"CUSTOMTYPE_PID = {CustomTypePID}", "BUSINESSMAN_ID,CUSTOMTYPE_INDEX,CUSTOMTYPE_ID");
            foreach (DataRow item in dataRows)
            {
                NestingModel<CUSTOMTYPEModel> nestingModelTemp = new NestingModel<CUSTOMTYPEModel>();
                CUSTOMTYPEModel customtypeModelTemp = new CUSTOMTYPEModel();
                // The node holds values copied from the row rather than the DataRow itself, which
                // is why the table can be cleared and disposed after the tree is built.
                CUSTOMTYPEHelper.BindDataRowToModel(item, customtypeModelTemp);
                nestingModelTemp.node = customtypeModelTemp;
                List<NestingModel<CUSTOMTYPEModel>> childrenTemp = new List<NestingModel<CUSTOMTYPEModel>>();

                // The children of each root are collected by recursing over the same DataTable
                // with the root's ID as the parent ID.
                BinData(customtypeModelTemp.CUSTOMTYPE_ID, childrenTemp, dataTable);

                nestingModelTemp.children = childrenTemp;
                nestingModelList.Add(nestingModelTemp);
            }

            // The table is released here because every node already holds copied values.
            dataTable.Clear();
            dataTable.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// 深度绑定嵌套类型
        /// </summary>
        /// <param name="CustomTypePID">客户类型PID</param>
        /// <param name="nestingModelList">嵌套类型数据结构（引用类型）函数运算会同步</param>
        /// <param name="dataTable">所有的自定义表数据集合</param>
        public static void BinData(int? CustomTypePID, List<NestingModel<CUSTOMTYPEModel>> nestingModelList, DataTable dataTable)
        {
            // Selects the rows whose parent is CustomTypePID, sorted the same way as the top
            // level, and appends one node for each to the list passed in, which the caller already
            // holds.
            DataRow[] dataRows = dataTable.Select($"CUSTOMTYPE_PID = {CustomTypePID}", "BUSINESSMAN_ID,CUSTOMTYPE_INDEX,CUSTOMTYPE_ID");
            foreach (DataRow item in dataRows)
            {
                NestingModel<CUSTOMTYPEModel> nestingModelTemp = new NestingModel<CUSTOMTYPEModel>();
                CUSTOMTYPEModel customtypeModelTemp = new CUSTOMTYPEModel();
                CUSTOMTYPEHelper.BindDataRowToModel(item, customtypeModelTemp);
                nestingModelTemp.node = customtypeModelTemp;
                DataRow[] dataRowsTemp = dataTable.Select($"CUSTOMTYPE_PID = {customtypeModelTemp.CUSTOMTYPE_ID}");
                if (dataRowsTemp.Length >= 0)
                {
                    List<NestingModel<CUSTOMTYPEModel>> childrenTemp = new List<NestingModel<CUSTOMTYPEModel>>();
                    // Recursion goes depth first, and a row with no children gets an empty
                    // children list from the nested call. The parent links must not form a loop,
                    // or the recursion never ends.
                    BinData(customtypeModelTemp.CUSTOMTYPE_ID, childrenTemp, dataTable);
                    nestingModelTemp.children = childrenTemp;
                    nestingModelList.Add(nestingModelTemp);
                }
            }
        }

        /// <summary>
        /// 获取嵌套自定义类型列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="CustomType">客户类型</param>
        /// <param name="BusinessManId">业务员ID</param>
        /// <param name="BelongStaffId">归属员工ID</param>
        /// <param name="CustomTypePID">客户类型PID</param>
        /// <param name="ShowStatus">查询状态为1</param>
        /// <returns></returns>
        public static List<NestingModel<CommonPidModel>> BindingCustomTypeDDL(Transaction transaction, int? CustomType, int? BusinessManId, int? BelongStaffId, int? CustomTypePID, bool ShowStatus)
        {
            //- 创建客户自定义类型列表
            List<NestingModel<CommonPidModel>> nestingModelList = new List<NestingModel<CommonPidModel>>();
            // Builds the same WHERE text as GetNestingCustomTypeLsit, so both trees cover the same
            // rows for the same arguments.
            string SearchSql = "";
            if (CustomType != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}CUSTOMTYPE_TYPE = {CustomType}";
            }
            if (BusinessManId != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}BUSINESSMAN_ID = {BusinessManId}";
            }
            if (BelongStaffId != null)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}BELONGUSER_ID = {BelongStaffId}";
            }
            if (ShowStatus == true)
            {
                SearchSql += $"{(SearchSql == "" ? "WHERE " : " AND ")}CUSTOMTYPE_STATE = 1";
            }
            //- 获取所有的自定义类型
            DataTable dataTable = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction).FillDataTable(SearchSql, null, 0, 0);
            // Unlike GetNestingCustomTypeLsit, siblings here are ordered only by index and then
            // ID, without grouping by business man.
            DataRow[] dataRows = dataTable.Select($"CUSTOMTYPE_PID = {CustomTypePID}", "CUSTOMTYPE_INDEX,CUSTOMTYPE_ID");
            foreach (DataRow item in dataRows)
            {
                NestingModel<CommonPidModel> nestingModelTemp = new NestingModel<CommonPidModel>();
                CommonPidModel customtypeModelTemp = new CommonPidModel();
                // Each node keeps only the parent ID, the ID as value and the name as label.
                customtypeModelTemp.pid = item["CUSTOMTYPE_PID"].TryParseToInt(0);
                customtypeModelTemp.value = item["CUSTOMTYPE_ID"].TryParseToInt(0);
                customtypeModelTemp.label = item["CUSTOMTYPE_NAME"].ToString();
                nestingModelTemp.node = customtypeModelTemp;
                List<NestingModel<CommonPidModel>> childrenTemp = new List<NestingModel<CommonPidModel>>();

                // The children are built from this node's ID, which was parsed from CUSTOMTYPE_ID
                // just above.
                BindData(customtypeModelTemp.value, childrenTemp, dataTable);

                nestingModelTemp.children = childrenTemp;
                nestingModelList.Add(nestingModelTemp);
            }

            // The table is released after the tree is built, since the nodes hold only copied
            // numbers and text.
            dataTable.Clear();
            dataTable.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// 深度绑定嵌套类型
        /// </summary>
        /// <param name="CustomTypePID">客户类型PID</param>
        /// <param name="nestingModelList">嵌套类型数据结构（引用类型）函数运算会同步</param>
        /// <param name="dataTable">所有的自定义表数据集合</param>
        public static void BindData(int? CustomTypePID, List<NestingModel<CommonPidModel>> nestingModelList, DataTable dataTable)
        {
            // Finds the direct children of CustomTypePID with the same index and ID order as the
            // top level, and appends their nodes to the list the caller passed in.
            DataRow[] dataRows = dataTable.Select($"CUSTOMTYPE_PID = {CustomTypePID}", "CUSTOMTYPE_INDEX,CUSTOMTYPE_ID");
            foreach (DataRow item in dataRows)
            {
                NestingModel<CommonPidModel> nestingModelTemp = new NestingModel<CommonPidModel>();
                CommonPidModel customtypeModelTemp = new CommonPidModel();
                customtypeModelTemp.pid = item["CUSTOMTYPE_PID"].TryParseToInt(0);
                customtypeModelTemp.value = item["CUSTOMTYPE_ID"].TryParseToInt(0);
                customtypeModelTemp.label = item["CUSTOMTYPE_NAME"].ToString();
                nestingModelTemp.node = customtypeModelTemp;
                DataRow[] dataRowsTemp = dataTable.Select($"CUSTOMTYPE_PID = {customtypeModelTemp.value}");
                if (dataRowsTemp.Length >= 0)
                {
                    List<NestingModel<CommonPidModel>> childrenTemp = new List<NestingModel<CommonPidModel>>();
                    // Recursion goes depth first through the same table, so each level costs one
                    // Select over all loaded rows, and a leaf ends up with an empty children list.
                    BindData(customtypeModelTemp.value, childrenTemp, dataTable);
                    nestingModelTemp.children = childrenTemp;
                    nestingModelList.Add(nestingModelTemp);
                }
            }
        }
        #endregion

        #endregion
    }
}
