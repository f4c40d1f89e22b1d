/*
 * Reads, saves, soft-deletes and builds nested trees of rows from
 * MOBILESERVICE_PLATFORM.T_AUTOTYPE. Each method creates its own APPMANAGE or AUTOTYPE business
 * object from the passed Transaction. List queries push the parameter filter into SQL, then filter
 * by keyword, sort and page in memory on the returned DataTable. Every full row becomes an
 * AUTOTYPEModel through BindDataRowToModel. Saving chooses update or insert by whether AUTOTYPE_ID
 * is set, and takes new ids from SEQ_AUTOTYPE. The two tree builders load all rows of one
 * AUTOTYPE_TYPEID once, then recurse over that table by AUTOTYPE_PID; with a search key, a node is
 * kept only if it matches or has a kept descendant.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no fields, so calls share no state; everything a method needs comes in through its
    /// Transaction and arguments.
    /// </summary>
    public class AUTOTYPEHelper
    {
        #region 获取列表

        /// <summary>
        /// Returns the same page of rows as the overload below, but discards the total row count.
        /// Paging and sorting still come from searchModel.
        /// </summary>
        public static List<AUTOTYPEModel> GetAUTOTYPEList(Transaction transaction, SearchModel<AUTOTYPEModel> searchModel)
        {
            // Receives the count by ref from the overload below; its value is never read here.
            int TotalCount = 0;
            return GetAUTOTYPEList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 功能：根据查询实体，获取列表
        /// 创建时间：2017-12-6
        /// </summary>
        /// <param name="searchModel">查询实体</param>
        /// <param name="TotalCount">返回记录总条数</param>
        /// <returns>List<AUTOTYPEModel></returns>
        public static List<AUTOTYPEModel> GetAUTOTYPEList(Transaction transaction, ref Int32 TotalCount, SearchModel<AUTOTYPEModel> searchModel)
        {
            List<AUTOTYPEModel> modelList = new List<AUTOTYPEModel>();

            //1.初始化
            string WhereStr = "";
            // This is a DataView RowFilter expression evaluated in memory, not SQL sent to the
            // database.
            string KewWordSearchSQL = "";

            // With no SearchParameter the whole table is loaded, and only the keyword filter, sort
            // and paging below narrow it.
            if (searchModel.SearchParameter != null)
            {
                //2.获取where条件语句
                //获得userModel中实体表示的where条件查询语句，如果实体中有值是列表类型的，将会认为这个字段间的条件关系为IN，此方法在EAlmetra.Common.GeneralMethod.OperationDataHelper类中
                WhereStr = OperationDataHelper<AlsaRen.Common.Model.AUTOTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "ServerpartList" });
                //3.组装where语句
                if (WhereStr != "")
                {
                    // The leading space matters because the SELECT below appends WhereStr directly
                    // after the table name.
                    WhereStr = " WHERE " + WhereStr;
                }
            }

            //4.查询表的数据
            APPMANAGE appmanageBusiness = new APPMANAGE(transaction);
            // The SELECT * result must carry every column that BindDataRowToModel reads.
            DataTable dt = appmanageBusiness.ExecuteDataTable(@"SELECT * FROM MOBILESERVICE_PLATFORM.T_AUTOTYPE" + WhereStr, null, 0, 0);

            //5.根据关键字，包含字段值的过滤器
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted like pattern; a
                // null value is treated as an empty string.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                // Key is a comma-separated list of column names, e.g. "AUTOTYPE_NAME,
                // AUTOTYPE_CODE"; each name is trimmed before use.
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = item.Trim();
                    // Names absent from the result set are skipped, so RowFilter never refers to
                    // an unknown column; if none match, no keyword filter is set.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // Example: Key "AUTOTYPE_NAME,AUTOTYPE_CODE" and Value "a'b" give
                    // "[AUTOTYPE_NAME] like '%a''b%' or [AUTOTYPE_CODE] like '%a''b%'". Brackets
                    // wrap the name, with backslash and closing bracket escaped by a backslash.
                    KewWordSearchSQL += (KewWordSearchSQL == "" ? "" : " or ") + "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + keyWordValue + "%'";
                }
            }

            //6.过滤器
            if (KewWordSearchSQL != "")
            {
                // The filter is set on the DefaultView, so it only takes effect when ToTable
                // materialises the view below.
                dt.DefaultView.RowFilter = KewWordSearchSQL;
            }
            //7.排序表达式
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the total count and
            // the paging both see only the matching rows in sort order.
            dt = dt.DefaultView.ToTable();

            //8.总条数
            TotalCount = dt.Rows.Count;
            //9.条数大小
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            //10.实体转换
            foreach (DataRow dr in dt.Rows)
            {
                // Each row on the current page gets a new model, so no instance is shared between
                // list entries.
                AUTOTYPEModel autotypeModel = new AUTOTYPEModel();
                BindDataRowToModel(dr, autotypeModel);
                modelList.Add(autotypeModel);
            }

            // Empty when no rows match or the page index is past the end; never null.
            return modelList;
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// The row must contain every column named here, because the DataRow indexer throws on an
        /// unknown name. Numeric and date properties are set only when the cell text is non-empty,
        /// and DBNull gives "", so a NULL column leaves that property as the model already had it.
        /// String properties are always assigned, so a NULL column becomes "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drAUTOTYPE, AUTOTYPEModel autotypeModel)
        {
            // Example: a NULL AUTOTYPE_ID cell gives "" here, so the assignment is skipped rather
            // than parsing an empty string.
            if (drAUTOTYPE["AUTOTYPE_ID"].ToString() != "")
            {
                autotypeModel.AUTOTYPE_ID = drAUTOTYPE["AUTOTYPE_ID"].TryParseToInt();
            }
            if (drAUTOTYPE["RTWECHATPUSH_ID"].ToString() != "")
            {
                autotypeModel.RTWECHATPUSH_ID = drAUTOTYPE["RTWECHATPUSH_ID"].TryParseToInt();
            }
            if (drAUTOTYPE["MEMBERSHIP_ID"].ToString() != "")
            {
                autotypeModel.MEMBERSHIP_ID = drAUTOTYPE["MEMBERSHIP_ID"].TryParseToInt();
            }
            autotypeModel.AUTOTYPE_NAME = drAUTOTYPE["AUTOTYPE_NAME"].ToString();
            if (drAUTOTYPE["AUTOTYPE_PID"].ToString() != "")
            {
                autotypeModel.AUTOTYPE_PID = drAUTOTYPE["AUTOTYPE_PID"].TryParseToInt();
            }
            if (drAUTOTYPE["AUTOTYPE_INDEX"].ToString() != "")
            {
                autotypeModel.AUTOTYPE_INDEX = drAUTOTYPE["AUTOTYPE_INDEX"].TryParseToInt();
            }
            autotypeModel.AUTOTYPE_STAFF = drAUTOTYPE["AUTOTYPE_STAFF"].ToString();
            autotypeModel.AUTOTYPE_CODE = drAUTOTYPE["AUTOTYPE_CODE"].ToString();
            if (drAUTOTYPE["AUTOTYPE_DATE"].ToString() != "")
            {
                autotypeModel.AUTOTYPE_DATE = drAUTOTYPE["AUTOTYPE_DATE"].TryParseToDateTime();
            }
            if (drAUTOTYPE["AUTOTYPE_VALID"].ToString() != "")
            {
                // AUTOTYPE_VALID and AUTOTYPE_TYPEID are read as short, unlike the other integer
                // columns.
                autotypeModel.AUTOTYPE_VALID = drAUTOTYPE["AUTOTYPE_VALID"].TryParseToShort();
            }
            if (drAUTOTYPE["AUTOTYPE_TYPEID"].ToString() != "")
            {
                autotypeModel.AUTOTYPE_TYPEID = drAUTOTYPE["AUTOTYPE_TYPEID"].TryParseToShort();
            }
            autotypeModel.AUTOTYPE_TYPENAME = drAUTOTYPE["AUTOTYPE_TYPENAME"].ToString();
            if (drAUTOTYPE["PROVINCE_CODE"].ToString() != "")
            {
                autotypeModel.PROVINCE_CODE = drAUTOTYPE["PROVINCE_CODE"].TryParseToInt();
            }
            if (drAUTOTYPE["OWNERUNIT_ID"].ToString() != "")
            {
                autotypeModel.OWNERUNIT_ID = drAUTOTYPE["OWNERUNIT_ID"].TryParseToInt();
            }
            autotypeModel.OWNERUNIT_NAME = drAUTOTYPE["OWNERUNIT_NAME"].ToString();
            if (drAUTOTYPE["ADDTIME"].ToString() != "")
            {
                autotypeModel.ADDTIME = drAUTOTYPE["ADDTIME"].TryParseToDateTime();
            }
            if (drAUTOTYPE["STAFF_ID"].ToString() != "")
            {
                autotypeModel.STAFF_ID = drAUTOTYPE["STAFF_ID"].TryParseToInt();
            }
            autotypeModel.STAFF_NAME = drAUTOTYPE["STAFF_NAME"].ToString();
            if (drAUTOTYPE["OPERATE_DATE"].ToString() != "")
            {
                autotypeModel.OPERATE_DATE = drAUTOTYPE["OPERATE_DATE"].TryParseToDateTime();
            }
            autotypeModel.AUTOTYPE_DESC = drAUTOTYPE["AUTOTYPE_DESC"].ToString();
        }
        #endregion

        #region 根据AUTOTYPEId获取详情
        /// <summary>
        /// 功能：根据AUTOTYPE的Id获取详情
        /// 创建时间：2017-12-6
        /// </summary>
        /// <param name="AUTOTYPEId">AUTOTYPEId</param>
        /// <returns>AUTOTYPEModel</returns>
        public static AUTOTYPEModel GetAUTOTYPEDetail(Transaction transaction, int AUTOTYPEId)
        {
            // When no row matches, this new model is returned unfilled rather than null, so
            // callers check AUTOTYPE_ID to detect a miss.
            AUTOTYPEModel autotypeModel = new AUTOTYPEModel();
            // The id is an int, so it is written straight into the statement text with no quoting.
            string WhereStr = "WHERE AUTOTYPE_ID = " + AUTOTYPEId.ToString();
            APPMANAGE appmanageBusiness = new APPMANAGE(transaction);
            DataTable dt = appmanageBusiness.ExecuteDataTable(@"SELECT * FROM MOBILESERVICE_PLATFORM.T_AUTOTYPE " + WhereStr, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is bound; further rows with the same id would be ignored.
                BindDataRowToModel(dt.Rows[0], autotypeModel);
            }
            return autotypeModel;
        }
        #endregion

        #region 同步数据
        /// <summary>
        /// 功能：根据AUTOTYPE的Model添加或更新AUTOTYPE
        /// 创建时间：2017-12-6
        /// </summary>
        /// <param name="AUTOTYPEModel">AUTOTYPEModel</param>
        public static bool SynchroAUTOTYPE(Transaction transaction, AUTOTYPEModel autotypeModel)
        {
            // Stays true; false is reported only by the early return when the row to update is
            // missing.
            bool result = true;
            //1.初始化
            string DMLsql;
            // Model properties listed here are left out of the generated INSERT and UPDATE.
            List<string> frontColumnNames = new List<string>();
            // Passed to the SQL generator empty; nothing in this method adds to it.
            Dictionary<string, string> insertForSEQ = new Dictionary<string, string>();
            string tableName = @"MOBILESERVICE_PLATFORM.T_AUTOTYPE";
            string KeyName = "AUTOTYPE_ID";
            string SEQName = "SEQ_AUTOTYPE";
            APPMANAGE appmanageBusiness = new APPMANAGE(transaction);
            //2.列出需要排除的属性，在插入和修改的SQL中将不会有该属性，如果没有在数据库中没有字段字段同样也需要添加，否则报错
            frontColumnNames.Add("ServerpartList");
            //3.实体中的ID有值则认定为修改，否则为添加
            if (autotypeModel.AUTOTYPE_ID != null)
            {
                // The same WHERE clause is reused both to confirm the row exists and as the filter
                // of the generated UPDATE.
                string WhereStr = " WHERE AUTOTYPE_ID = " + autotypeModel.AUTOTYPE_ID.ToString();
                DataTable dt = appmanageBusiness.ExecuteDataTable(@"SELECT * FROM MOBILESERVICE_PLATFORM.T_AUTOTYPE" + WhereStr, null, 0, 0);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 is passed on the update path and mode 0 on the insert path below.
                    DMLsql = OperationDataHelper<AlsaRen.Common.Model.AUTOTYPEModel>.GetTableExcuteSQL(autotypeModel, 1, tableName, KeyName, SEQName, insertForSEQ, frontColumnNames, WhereStr);
                }
                else
                {
                    // A model whose id is not in the table is not inserted; the method returns
                    // false without executing anything.
                    return false;
                }
            }
            else
            {
                //获取ID
                DataTable SEQDT = appmanageBusiness.ExecuteDataTable("SELECT " + SEQName + ".NEXTVAL FROM DUAL", null, 0, 0);
                // The next sequence value is read first and written back onto the model, so after
                // an insert the caller's model holds the new id.
                autotypeModel.AUTOTYPE_ID = SEQDT.Rows[0][0].TryParseToInt();
                // The insert uses the id just read; WHERE is empty because nothing is being
                // matched.
                DMLsql = OperationDataHelper<AlsaRen.Common.Model.AUTOTYPEModel>.GetTableExcuteSQL(autotypeModel, 0, tableName, KeyName, SEQName, insertForSEQ, frontColumnNames, "");
            }
            //5.执行sql
            appmanageBusiness.ExecuteNonQuery(DMLsql, null);
            // Returns true even if the statement affected no rows; failures surface only as
            // exceptions from ExecuteNonQuery.
            return result;
        }
        #endregion

        #region 根据Id删除AUTOTYPE 
        /// <summary>
        /// 功能：根据Id删除AUTOTYPE
        /// 创建时间：2017-12-6
        /// </summary>
        /// <param name="AUTOTYPEId">AUTOTYPEId</param>
        /// <returns>AUTOTYPE</returns> 
        public static bool DeleteAUTOTYPE(Transaction transaction, int? AUTOTYPEId)
        {
            // A null id returns false without running any statement.
            bool result = false;
            if (AUTOTYPEId != null)
            {

                // A soft delete: AUTOTYPE_VALID is set to 0 and the row stays, so queries that do
                // not filter on AUTOTYPE_VALID still return it.
                string sql = "UPDATE MOBILESERVICE_PLATFORM.T_AUTOTYPE SET AUTOTYPE_VALID = 0 WHERE AUTOTYPE_ID = " + AUTOTYPEId;
                APPMANAGE appmanageBusiness = new APPMANAGE(transaction);
                // True only when at least one row was updated, so an id with no row gives false.
                if (appmanageBusiness.ExecuteNonQuery(sql, null) > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion

        #region 嵌套列表展示
        /// <summary>
        /// 功能：获取树形列表
        /// 创建时间：2017-12-6
        /// </summary>
        /// <returns>List<AUTOTYPEModel></returns>
        public static List<NestingModel<AUTOTYPEModel>> GetNestingAUTOTYPEList(Transaction transaction, int AUTOTYPE_TYPEID, int AUTOTYPE_PID, string OWNERUNIT_ID, string SearchKey)
        {
            List<NestingModel<AUTOTYPEModel>> nestingModelList = new List<NestingModel<AUTOTYPEModel>>();

            // All rows of one type are loaded once, and the whole tree is then built in memory
            // from this single table.
            string WhereStr = "WHERE AUTOTYPE_TYPEID = " + AUTOTYPE_TYPEID.ToString();
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_ID))
            {
                // Example: OWNERUNIT_ID " 12, 'x', 5" yields "AND OWNERUNIT_ID IN (12,5)".
                WhereStr += " AND OWNERUNIT_ID IN (" + GetSafeIdList(OWNERUNIT_ID) + ")";
            }
            AUTOTYPE autotypeBusiness = new AUTOTYPE(transaction);
            DataTable dtAUTOTYPETree = autotypeBusiness.FillDataTable(WhereStr);
            // A PID of -1 means start from the top level, i.e. rows whose AUTOTYPE_PID is -1.
            if (AUTOTYPE_PID == -1)
            {
                BindNestingList(nestingModelList, "-1", dtAUTOTYPETree, SearchKey);
            }
            else
            {
                // Otherwise the given node becomes the single root. It is loaded by id without the
                // type or owner-unit filter, while its descendants come from the filtered table.
                AUTOTYPEModel autotypeModel = GetAUTOTYPEDetail(transaction, AUTOTYPE_PID);
                if (autotypeModel != null)
                {
                    if (autotypeModel.AUTOTYPE_ID != null)
                    {
                        NestingModel<AUTOTYPEModel> levelOneNestingModel = new NestingModel<AUTOTYPEModel>();
                        levelOneNestingModel.node = autotypeModel;
                        // Checks for children before recursing, so a leaf root keeps children null
                        // instead of an empty list.
                        if (dtAUTOTYPETree.Select("AUTOTYPE_PID = '" + autotypeModel.AUTOTYPE_ID.ToString() + "'").Length > 0)
                        {
                            levelOneNestingModel.children = new List<NestingModel<AUTOTYPEModel>>();
                            BindNestingList(levelOneNestingModel.children, autotypeModel.AUTOTYPE_ID.ToString(), dtAUTOTYPETree, SearchKey);
                        }
                        // Without a search key the root is always kept. With one, it is kept if
                        // any descendant survived the filter, or if its own name or code contains
                        // the key (checked next).
                        if ((levelOneNestingModel.children != null && levelOneNestingModel.children.Count > 0) || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            nestingModelList.Add(levelOneNestingModel);
                        }
                        else if (!string.IsNullOrWhiteSpace(SearchKey))
                        {
                            if ((autotypeModel.AUTOTYPE_NAME).TryParseToString().Contains(SearchKey) || (autotypeModel.AUTOTYPE_CODE).TryParseToString().Contains(SearchKey))
                            {
                                nestingModelList.Add(levelOneNestingModel);
                            }
                        }
                    }
                }
            }
            // The table is cleared and disposed once the tree is built; the returned nodes hold
            // models copied out of its rows.
            dtAUTOTYPETree.Clear();
            dtAUTOTYPETree.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// Recursive depth-first builder: each call appends the rows whose AUTOTYPE_PID equals the
        /// given id, each with its subtree. Because recursion follows parent links, a row's
        /// descendants must never lead back to it.
        /// </summary>
        public static void BindNestingList(List<NestingModel<AUTOTYPEModel>> nestingModelList, string AUTOTYPE_PID, DataTable dtAUTOTYPE, string SearchKey)
        {
            // Example: AUTOTYPE_PID "7" selects rows matching "AUTOTYPE_PID = 7", ordered by
            // AUTOTYPE_INDEX, then AUTOTYPE_PID, then AUTOTYPE_ID.
            foreach (DataRow drAUTOTYPE in dtAUTOTYPE.Select("AUTOTYPE_PID = " + AUTOTYPE_PID, "AUTOTYPE_INDEX,AUTOTYPE_PID,AUTOTYPE_ID"))
            {
                NestingModel<AUTOTYPEModel> nestingModel = new NestingModel<AUTOTYPEModel>();
                AUTOTYPEModel model = new AUTOTYPEModel();
                BindDataRowToModel(drAUTOTYPE, model);
                nestingModel.node = model;
                //查找是否有子类型
                List<NestingModel<AUTOTYPEModel>> childList = new List<NestingModel<AUTOTYPEModel>>();
                // childList is always created, but assigned to children only when the row has
                // children, so leaves keep children null.
                if (dtAUTOTYPE.Select("AUTOTYPE_PID = " + model.AUTOTYPE_ID.ToString()).Length > 0)
                {
                    BindNestingList(childList, model.AUTOTYPE_ID.ToString(), dtAUTOTYPE, SearchKey);
                    nestingModel.children = childList;
                }
                // Example with SearchKey "car": a leaf named "car parts" is kept; its parent
                // "Vehicles" is kept because it has a surviving child; a childless sibling "Boat"
                // is dropped. The match is a case-sensitive substring test.
                if (childList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
                else if (!string.IsNullOrWhiteSpace(SearchKey))
                {
                    if ((model.AUTOTYPE_NAME).TryParseToString().Contains(SearchKey) || (model.AUTOTYPE_CODE).TryParseToString().Contains(SearchKey))
                    {
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
        }
        #endregion

        #region 嵌套树形展示
        /// <summary>
        /// 功能：获取树形列表
        /// 创建时间：2017-12-6
        /// </summary>
        /// <returns>List<AUTOTYPEModel></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingAUTOTYPETree(Transaction transaction, int AUTOTYPE_TYPEID, int AUTOTYPE_PID, string OWNERUNIT_ID, string SearchKey)
        {
            // Same loading and pruning rules as GetNestingAUTOTYPEList, but each node holds a
            // label/value pair instead of the full model.
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();

            string WhereStr = "WHERE AUTOTYPE_TYPEID = " + AUTOTYPE_TYPEID.ToString();
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_ID))
            {
                WhereStr += " AND OWNERUNIT_ID IN (" + GetSafeIdList(OWNERUNIT_ID) + ")";
            }
            AUTOTYPE autotypeBusiness = new AUTOTYPE(transaction);
            DataTable dtAUTOTYPETree = autotypeBusiness.FillDataTable(WhereStr);
            if (AUTOTYPE_PID == -1)
            {
                BindNestingTree(nestingModelList, "-1", dtAUTOTYPETree, SearchKey);
            }
            else
            {
                AUTOTYPEModel autotypeModel = GetAUTOTYPEDetail(transaction, AUTOTYPE_PID);
                if (autotypeModel != null)
                {
                    if (autotypeModel.AUTOTYPE_ID != null)
                    {
                        NestingModel<CommonTypeModel> levelOneNestingModel = new NestingModel<CommonTypeModel>();
                        // Each node carries the name as label, the id as value, and type 1.
                        levelOneNestingModel.node = new CommonTypeModel
                        {
                            label = autotypeModel.AUTOTYPE_NAME,
                            value = autotypeModel.AUTOTYPE_ID,
                            type = 1
                        };
                        // The key joins type and value, e.g. id 42 gives "1-42".
                        levelOneNestingModel.node.key = levelOneNestingModel.node.type.ToString() + "-" + levelOneNestingModel.node.value.ToString();
                        if (dtAUTOTYPETree.Select("AUTOTYPE_PID = '" + autotypeModel.AUTOTYPE_ID.ToString() + "'").Length > 0)
                        {
                            levelOneNestingModel.children = new List<NestingModel<CommonTypeModel>>();
                            BindNestingTree(levelOneNestingModel.children, autotypeModel.AUTOTYPE_ID.ToString(), dtAUTOTYPETree, SearchKey);
                        }
                        if ((levelOneNestingModel.children != null && levelOneNestingModel.children.Count > 0) || string.IsNullOrWhiteSpace(SearchKey))
                        {
                            nestingModelList.Add(levelOneNestingModel);
                        }
                        else if (!string.IsNullOrWhiteSpace(SearchKey))
                        {
                            if ((autotypeModel.AUTOTYPE_NAME).TryParseToString().Contains(SearchKey) || (autotypeModel.AUTOTYPE_CODE).TryParseToString().Contains(SearchKey))
                            {
                                nestingModelList.Add(levelOneNestingModel);
                            }
                        }
                    }
                }
            }
            dtAUTOTYPETree.Clear();
            dtAUTOTYPETree.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// Mirrors BindNestingList, but reads the name and id directly from the row instead of
        /// going through BindDataRowToModel.
        /// </summary>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string AUTOTYPE_PID, DataTable dtAUTOTYPE, string SearchKey)
        {
            foreach (DataRow drAUTOTYPE in dtAUTOTYPE.Select("AUTOTYPE_PID = " + AUTOTYPE_PID, "AUTOTYPE_INDEX,AUTOTYPE_PID,AUTOTYPE_ID"))
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                nestingModel.node = new CommonTypeModel
                {
                    label = drAUTOTYPE["AUTOTYPE_NAME"].ToString(),
                    value = drAUTOTYPE["AUTOTYPE_ID"].TryParseToInt(),
                    type = 1,
                };
                nestingModel.node.key = nestingModel.node.type.ToString() + "-" + nestingModel.node.value.ToString();
                //查找是否有子类型
                List<NestingModel<CommonTypeModel>> childList = new List<NestingModel<CommonTypeModel>>();
                // The child test uses the row's own AUTOTYPE_ID text as the parent value to look
                // for.
                if (dtAUTOTYPE.Select("AUTOTYPE_PID = " + drAUTOTYPE["AUTOTYPE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(childList, drAUTOTYPE["AUTOTYPE_ID"].ToString(), dtAUTOTYPE, SearchKey);
                    nestingModel.children = childList;
                }
                if (childList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
                else if (!string.IsNullOrWhiteSpace(SearchKey))
                {
                    // Matches on the raw cell text of name and code, case-sensitively.
                    if (drAUTOTYPE["AUTOTYPE_NAME"].ToString().Contains(SearchKey) || drAUTOTYPE["AUTOTYPE_CODE"].ToString().Contains(SearchKey))
                    {
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
        }
        #endregion

        //只保留逗号分隔的数字ID，避免拼接到SQL中
        private static string GetSafeIdList(string idList)
        {
            // Keeps only tokens that are optionally negative integers after trimming spaces and
            // single quotes, e.g. " 3, '4',abc, -2 " yields "3,4,-2".
            List<string> ids = idList.Split(',').Select(item => item.Trim().Trim('\'').Trim())
                .Where(item => Regex.IsMatch(item, @"^-?\d+$")).ToList();
            // When nothing survives, "NULL" is returned, so the clause becomes IN (NULL), which
            // matches no rows, instead of an empty IN () list.
            return ids.Count > 0 ? string.Join(",", ids) : "NULL";
        }
    }
}
