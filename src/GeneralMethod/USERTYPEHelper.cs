/*
 * Reads and writes member-type records through the USERTYPE business object inside a
 * caller-supplied Transaction, and maps rows and business objects to USERTYPEModel. The paged list
 * builds a SQL filter from the search parameters, then filters by keyword, sorts and pages the
 * DataTable in memory. The two tree builders load every matching type, and optionally its users,
 * into DataTables once, then nest children recursively by USERTYPE_PID with DataTable.Select,
 * without further queries. Saves fill defaults through SynchroModelToObject before insert or
 * update, and a delete only sets the status to 0. GetUserTypeCount counts type rows per pattern
 * with a grouped SQL query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class USERTYPEHelper
    {

        /// <summary>
        /// 获取会员类型信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<USERTYPEModel> GetUSERTYPEList(Transaction transaction, ref int TotalCount, SearchModel<USERTYPEModel> searchModel)
        {
            List<USERTYPEModel> ret = new List<USERTYPEModel>();
            string strWhere = "";
            string strWhere2 = "";
            if (searchModel.SearchParameter != null)
            {
                // Only the structured search parameters reach the database; the keyword search
                // below runs on the rows already loaded.
                strWhere = OperationDataHelper<USERTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }

            USERTYPE bs = new USERTYPE(transaction);
            // With an empty strWhere the whole table is loaded, so the keyword filter, sort and
            // paging below all run on every row.
            DataTable dt = bs.FillDataTable(strWhere);

            //例：searchModel.keyWord.Key="USERTYPE_NAME"
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                //如果val里有传多个字段用逗号分割 GROUP_NAME,DEPT_NAME
                string[] vals = searchModel.keyWord.Key.Split(',');
                foreach (var item in vals)
                {
                    // A name that is blank after trimming, or that is not a column of the loaded
                    // table, is skipped. If no name is left, no RowFilter is set and every row is
                    // kept.
                    string columnName = item.Trim();
                    if (columnName == "" || !dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // This takes the column's own name from the table, so its casing matches the
                    // table. It then escapes backslash and ']' so the name stays valid inside the
                    // [ ] brackets of a DataColumn expression.
                    columnName = dt.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]");
                    // Single quotes in the value are doubled so they stay inside the string
                    // literal. For example, Key "USERTYPE_NAME, STAFF_NAME" with Value "VIP"
                    // builds "[USERTYPE_NAME] like '%VIP%' or [STAFF_NAME] like '%VIP%'". A null
                    // Value gives '%%', which matches any non-null value.
                    strWhere2 += (strWhere2 == "" ? "" : " or ") + "[" + columnName + "] like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            //通过where直接过滤表数据
            if (strWhere2 != "")
            {
                dt.DefaultView.RowFilter = strWhere2;
            }
            dt.DefaultView.Sort = searchModel.SortStr;

            // ToTable copies the view with its filter and sort applied. Because of that,
            // TotalCount is the number of keyword matches before paging, and the page cut below
            // keeps the sort order.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            //根据分页大小和分页号获取需要的那一页的数据
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            //第三步：绑定每行数据返回值
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                USERTYPEModel usertypeModel = new USERTYPEModel();
                // Each row on the requested page becomes a new model. The returned list holds only
                // that page, while TotalCount holds the full match count.
                BindDataRowToModel(dr, usertypeModel);
                ret.Add(usertypeModel);
            }
            return ret;
        }

        /// <summary>
        /// 会员类型
        /// </summary>
        /// <param name="drUSERTYPE"></param>
        /// <param name="usertypeModel"></param>
        public static void BindDataRowToModel(DataRow drUSERTYPE, USERTYPEModel usertypeModel)
        {
            // Every column named here must exist in the row, because the DataRow indexer throws on
            // an unknown column name. A table with fewer columns cannot be passed in.
            usertypeModel.USERTYPE_ID = drUSERTYPE["USERTYPE_ID"].TryParseToInt();
            usertypeModel.USERTYPE_NAME = drUSERTYPE["USERTYPE_NAME"].ToString();
            usertypeModel.USERTYPE_PID = drUSERTYPE["USERTYPE_PID"].TryParseToInt();
            // INDEX, LEVEL, PROVINCE and PATTERN are read only when the cell is not blank. A
            // DBNull cell gives "" from ToString, so those model properties keep their default
            // value instead of being parsed.
            if (!string.IsNullOrWhiteSpace(drUSERTYPE["USERTYPE_INDEX"].ToString()))
            {
                usertypeModel.USERTYPE_INDEX = drUSERTYPE["USERTYPE_INDEX"].TryParseToInt();
            }

            if (!string.IsNullOrWhiteSpace(drUSERTYPE["USERTYPE_LEVEL"].ToString()))
            {
                usertypeModel.USERTYPE_LEVEL = drUSERTYPE["USERTYPE_LEVEL"].TryParseToShort();
            }

            usertypeModel.USERTYPE_GUID = drUSERTYPE["USERTYPE_GUID"].ToString();
            usertypeModel.USERTYPE_ICO = drUSERTYPE["USERTYPE_ICO"].ToString();

            if (!string.IsNullOrWhiteSpace(drUSERTYPE["USERTYPE_PROVINCE"].ToString()))
            {
                usertypeModel.USERTYPE_PROVINCE = drUSERTYPE["USERTYPE_PROVINCE"].TryParseToInt();
            }

            if (!string.IsNullOrWhiteSpace(drUSERTYPE["USERTYPE_PATTERN"].ToString()))
            {
                usertypeModel.USERTYPE_PATTERN = drUSERTYPE["USERTYPE_PATTERN"].TryParseToShort();
            }

            usertypeModel.USERTYPE_STATUS = drUSERTYPE["USERTYPE_STATUS"].TryParseToShort();
            usertypeModel.STAFF_ID = drUSERTYPE["STAFF_ID"].TryParseToInt();
            usertypeModel.STAFF_NAME = drUSERTYPE["STAFF_NAME"].ToString();
            usertypeModel.OPERATE_DATE = drUSERTYPE["OPERATE_DATE"].TryParseToDateTime();
            usertypeModel.USERTYPE_DESC = drUSERTYPE["USERTYPE_DESC"].ToString();
        }


        /// <summary>
        /// 获取会员类型详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="USERTYPEId"></param>
        /// <returns></returns>
        public static USERTYPEModel GetUSERTYPEDetail(Transaction transaction, int USERTYPEId)
        {
            // If no record matches the id, the caller gets this empty model with default
            // properties rather than null, so callers must check its fields.
            USERTYPEModel usertypeModel = new USERTYPEModel();
            USERTYPE bs = new USERTYPE(transaction);
            bs.USERTYPE_ID = USERTYPEId;
            // Select looks up the record by the USERTYPE_ID set just above. It returns false when
            // there is no such record.
            if (bs.Select())
            {
                usertypeModel.USERTYPE_ID = bs.USERTYPE_ID;
                usertypeModel.USERTYPE_NAME = bs.USERTYPE_NAME;
                usertypeModel.USERTYPE_PID = bs.USERTYPE_PID;
                usertypeModel.USERTYPE_INDEX = bs.USERTYPE_INDEX;
                usertypeModel.USERTYPE_LEVEL = bs.USERTYPE_LEVEL;
                usertypeModel.USERTYPE_GUID = bs.USERTYPE_GUID;
                usertypeModel.USERTYPE_ICO = bs.USERTYPE_ICO;
                usertypeModel.USERTYPE_PROVINCE = bs.USERTYPE_PROVINCE;
                usertypeModel.USERTYPE_PATTERN = bs.USERTYPE_PATTERN;
                usertypeModel.USERTYPE_STATUS = bs.USERTYPE_STATUS;
                usertypeModel.STAFF_ID = bs.STAFF_ID;
                usertypeModel.STAFF_NAME = bs.STAFF_NAME;
                usertypeModel.OPERATE_DATE = bs.OPERATE_DATE;
                usertypeModel.USERTYPE_DESC = bs.USERTYPE_DESC;
            }
            return usertypeModel;
        }

        /// <summary>
        /// 新增、修改会员类型信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="usertypeModel"></param>
        /// <returns></returns>
        public static bool SynchroUSERTYPE(Transaction transaction, USERTYPEModel usertypeModel)
        {
            bool isOK = true;
            USERTYPE bs = new USERTYPE(transaction);
            // A model with an id updates the existing record. A model without an id is inserted as
            // a new record.
            if (usertypeModel.USERTYPE_ID != null)
            {
                bs.USERTYPE_ID = usertypeModel.USERTYPE_ID;
                // An id that matches no record is reported as false, and nothing is inserted in
                // its place.
                if (bs.Select())
                {
                    SynchroModelToObject(bs, usertypeModel);
                    bs.Update();
                }
                else
                {
                    //修改失败
                    isOK = false;
                }
            }
            else
            {
                // Insert is called without an id being set on the object. isOK stays true on this
                // path and on the update path, whatever Insert or Update return.
                SynchroModelToObject(bs, usertypeModel);
                bs.Insert();
            }
            return isOK;
        }

        public static void SynchroModelToObject(USERTYPE _USERTYPE, USERTYPEModel usertypeModel)
        {
            // Copies every editable field from the model to the business object, leaving
            // USERTYPE_ID alone. The callers set the id themselves before calling this.
            _USERTYPE.USERTYPE_NAME = usertypeModel.USERTYPE_NAME;
            if (usertypeModel.USERTYPE_PID == null)
            {
                // A missing parent id is stored as -1. The tree builders find children with
                // "USERTYPE_PID = <id>", so -1 is the parent value a caller must pass to reach
                // such records as roots.
                _USERTYPE.USERTYPE_PID = -1;
            }
            else
            {
                _USERTYPE.USERTYPE_PID = usertypeModel.USERTYPE_PID;
            }
            _USERTYPE.USERTYPE_INDEX = usertypeModel.USERTYPE_INDEX;
            _USERTYPE.USERTYPE_LEVEL = usertypeModel.USERTYPE_LEVEL;
            _USERTYPE.USERTYPE_GUID = usertypeModel.USERTYPE_GUID;
            _USERTYPE.USERTYPE_ICO = usertypeModel.USERTYPE_ICO;
            _USERTYPE.USERTYPE_PROVINCE = usertypeModel.USERTYPE_PROVINCE;
            if (usertypeModel.USERTYPE_PATTERN == null)
            {
                // A missing pattern becomes 1000. GetUserTypeCount counts pattern 1000 under
                // OwnerUnitCount.
                _USERTYPE.USERTYPE_PATTERN = 1000;
            }
            else
            {
                _USERTYPE.USERTYPE_PATTERN = usertypeModel.USERTYPE_PATTERN;
            }
            if (usertypeModel.USERTYPE_STATUS == null)
            {
                // A missing status becomes 1. That is the value both tree builders keep when
                // ShowStatus is true, and DeleteUSERTYPE later changes it to 0.
                _USERTYPE.USERTYPE_STATUS = 1;
            }
            else
            {
                _USERTYPE.USERTYPE_STATUS = usertypeModel.USERTYPE_STATUS;
            }
            _USERTYPE.STAFF_ID = usertypeModel.STAFF_ID;
            _USERTYPE.STAFF_NAME = usertypeModel.STAFF_NAME;
            if (usertypeModel.OPERATE_DATE == null)
            {
                // When the model carries no time, the current local time is used as the operation
                // date.
                _USERTYPE.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                _USERTYPE.OPERATE_DATE = usertypeModel.OPERATE_DATE;
            }
            _USERTYPE.USERTYPE_DESC = usertypeModel.USERTYPE_DESC;
        }

        /// <summary>
        /// 删除会员类型
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="USERTYPEId"></param>
        /// <returns></returns>
        public static bool DeleteUSERTYPE(Transaction transaction, int? USERTYPEId)
        {
            // Returns false when the id is null or matches no record. Otherwise it returns the
            // result of Update.
            bool isOK = false;
            if (USERTYPEId != null)
            {
                USERTYPE bs = new USERTYPE(transaction);
                bs.USERTYPE_ID = USERTYPEId;
                if (bs.Select())
                {
                    //0标识NotEffective  1标识Effective
                    bs.USERTYPE_STATUS = 0;
                    // The row is kept and only its status changes to 0. Queries with ShowStatus
                    // true skip it from then on, while GetUSERTYPEList and GetUSERTYPEDetail still
                    // return it.
                    isOK = bs.Update();
                }
            }
            return isOK;
        }

        /// <summary>
        /// 获取会员类型列表（树形）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserTypePattern"></param>
        /// <param name="ProvinceCode">省局代码</param>
        /// <param name="ShowStatus">是否显示状态，true为显示绑定获授权的数据，false为后台维护数据查询</param>
        /// <param name="ShowUser">是否显示用户信息，true为显示，false为不显示只显示会员类型</param>
        /// <returns></returns>
        public static List<NestingModel<USERTYPEModel>> GetUserTypeList(Transaction transaction, int UserTypePattern, int? ProvinceCode, int? UserTypePID, bool ShowStatus, bool ShowUser)
        {
            List<NestingModel<USERTYPEModel>> NestingModelList = new List<NestingModel<USERTYPEModel>>();
            // The numeric arguments are joined straight into the SQL text. For example, pattern
            // 2000 with province 12 and ShowStatus true gives "WHERE USERTYPE_PATTERN = 2000 AND
            // USERTYPE_PROVINCE = 12 AND USERTYPE_STATUS = 1".
            string strWhere = "WHERE USERTYPE_PATTERN = " + UserTypePattern;
            if (ProvinceCode != null)
            {
                strWhere += " AND USERTYPE_PROVINCE = " + ProvinceCode;
            }
            if (ShowStatus)
            {
                strWhere += " AND USERTYPE_STATUS = 1";
            }
            USERTYPE bsUSERTYPE = new USERTYPE(transaction);
            // Every type matching the filter is loaded once. The whole tree is then built from
            // this table in memory.
            DataTable dtAllArea = bsUSERTYPE.FillDataTable(strWhere);
            DataTable dtUser = new DataTable();
            if (ShowUser)
            {
                // The same conditions are reused for the user table by renaming the columns. The
                // example above becomes "WHERE USER_PATTERN = 2000 AND USER_PROVINCE = 12 AND
                // USER_STATUS = 1", so users must have columns with those names.
                strWhere = strWhere.Replace("USERTYPE", "USER");
                USER bsUSER = new USER(transaction);
                dtUser = bsUSER.FillDataTable(strWhere);
            }
            // Roots are the rows whose parent is UserTypePID, ordered by USERTYPE_INDEX and then
            // USERTYPE_ID. Unlike deeper levels, a root is added even when it has no users and no
            // children.
            foreach (DataRow d in dtAllArea.Select("USERTYPE_PID = " + UserTypePID, "USERTYPE_INDEX,USERTYPE_ID"))
            {
                NestingModel<USERTYPEModel> nestingModel = new NestingModel<USERTYPEModel>();
                USERTYPEModel parent = new USERTYPEModel();
                BindDataRowToModel(d, parent);
                if (ShowUser)
                {
                    //绑定子节点数据
                    parent.UserList = USERHelper.GetUserList((int)parent.USERTYPE_ID, dtUser);
                }
                nestingModel.node = parent;

                List<NestingModel<USERTYPEModel>> childUserTypeList = new List<NestingModel<USERTYPEModel>>();
                // The recursion walks the same in-memory table, so each type loaded under this
                // root is reached through its USERTYPE_PID chain.
                BindChildUserType((int)parent.USERTYPE_ID, dtAllArea, dtUser, childUserTypeList, ShowUser);
                nestingModel.children = childUserTypeList;
                NestingModelList.Add(nestingModel);
            }
            // The tables are cleared and disposed only after the whole tree is built. The models
            // were filled with values copied out of the rows by BindDataRowToModel.
            dtAllArea.Clear();
            dtUser.Clear();
            dtAllArea.Dispose();
            dtUser.Dispose();
            return NestingModelList;
        }

        /// <summary>
        /// 获取会员类型列表（CommonTypeTreeModel树形格式）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserTypePattern"></param>
        /// <param name="ProvinceCode">省局代码</param>
        /// <param name="ShowStatus">是否显示状态，true为绑定授权显示的数据，false为显示后台维护的数据</param>
        /// <param name="ShowUser">是否显示用户信息，true为显示，false为不显示只显示会员类型</param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeTreeModel>> GetNestingUserTypeTree(Transaction transaction, int? UserTypePattern, int? ProvinceCode, int? UserTypePID, bool ShowStatus, bool ShowUser)
        {
            List<NestingModel<CommonTypeTreeModel>> NestingModelList = new List<NestingModel<CommonTypeTreeModel>>();
            // Builds the same filter as GetUserTypeList. Here the pattern is int?, and its value
            // is joined into the text as it stands.
            string strWhere = "WHERE USERTYPE_PATTERN = " + UserTypePattern;
            if (ProvinceCode != null)
            {
                strWhere += " AND USERTYPE_PROVINCE = " + ProvinceCode;
            }
            if (ShowStatus)
            {
                strWhere += " AND USERTYPE_STATUS = 1";
            }
            USERTYPE bsUSERTYPE = new USERTYPE(transaction);
            DataTable dtAllArea = bsUSERTYPE.FillDataTable(strWhere);
            DataTable dtUser = new DataTable();
            if (ShowUser)
            {
                strWhere = strWhere.Replace("USERTYPE", "USER");
                USER bsUSER = new USER(transaction);
                dtUser = bsUSER.FillDataTable(strWhere);
            }
            foreach (DataRow d in dtAllArea.Select("USERTYPE_PID = " + UserTypePID, "USERTYPE_INDEX,USERTYPE_ID"))
            {
                NestingModel<CommonTypeTreeModel> nestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel treeModel = new CommonTypeTreeModel();
                treeModel.value = d["USERTYPE_ID"].TryParseToInt();
                treeModel.label = d["USERTYPE_NAME"].ToString();
                // Type nodes are marked with type 1. When users are shown, the key gets that
                // prefix, so type 7 has key "1-7"; otherwise the key is just "7".
                treeModel.type = 1;
                if (ShowUser)
                {
                    treeModel.key = treeModel.type + "-" + treeModel.value;
                }
                else
                {
                    treeModel.key = treeModel.value.ToString();
                }
                if (ShowUser)
                {
                    //绑定子节点数据
                    treeModel.children = USERHelper.GetUserTree((int)treeModel.value, dtUser);
                }
                nestingModel.node = treeModel;

                List<NestingModel<CommonTypeTreeModel>> childUserTypeTreeList = new List<NestingModel<CommonTypeTreeModel>>();
                // Child types come from the table loaded above. They are pruned as described in
                // BindChildUserTypeTree, but this root level is always added.
                BindChildUserTypeTree((int)treeModel.value, dtAllArea, dtUser, childUserTypeTreeList, ShowUser);
                nestingModel.children = childUserTypeTreeList;
                NestingModelList.Add(nestingModel);
            }
            dtAllArea.Clear();
            dtUser.Clear();
            dtAllArea.Dispose();
            dtUser.Dispose();
            return NestingModelList;
        }

        /// <summary>
        /// 获取会员类型列表信息（List形式）
        /// </summary>
        /// <param name="UserTypePId"></param>
        /// <param name="dtUserType"></param>
        /// <param name="nestingModelList"></param>
        /// <param name="IsUser"></param>
        public static void BindChildUserType(int UserTypePId, DataTable dtUserType, DataTable dtUser, List<NestingModel<USERTYPEModel>> nestingModelList, bool IsUser)
        {
            // Finds the direct children of UserTypePId in the preloaded table, in USERTYPE_INDEX
            // then USERTYPE_ID order, and recurses into each one. The depth of the recursion
            // follows the depth of the parent chain.
            foreach (DataRow d in dtUserType.Select("USERTYPE_PID = " + UserTypePId, "USERTYPE_INDEX,USERTYPE_ID"))
            {
                NestingModel<USERTYPEModel> nestingModel = new NestingModel<USERTYPEModel>();
                USERTYPEModel parent = new USERTYPEModel();
                BindDataRowToModel(d, parent);
                if (IsUser)
                {
                    parent.UserList = USERHelper.GetUserList((int)parent.USERTYPE_ID, dtUser);
                }
                nestingModel.node = parent;

                List<NestingModel<USERTYPEModel>> childUserTypeList = new List<NestingModel<USERTYPEModel>>();
                // The children are built before deciding whether this node is kept, because that
                // decision depends on how many children it has.
                BindChildUserType((int)parent.USERTYPE_ID, dtUserType, dtUser, childUserTypeList, IsUser);
                // When users are shown, a node with no users and no kept children is dropped.
                // Since this is decided from the bottom up, a whole branch with no users
                // disappears. Without users, every node is kept.
                if (!IsUser || parent.UserList.Count > 0 || childUserTypeList.Count > 0)
                {
                    nestingModel.children = childUserTypeList;
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取会员类型列表信息（CommonTypeTreeModel树形格式）
        /// </summary>
        /// <param name="UserTypePId"></param>
        /// <param name="dtUserType"></param>
        /// <param name="nestingModelList"></param>
        /// <param name="IsUser"></param>
        public static void BindChildUserTypeTree(int UserTypePId, DataTable dtUserType, DataTable dtUser, List<NestingModel<CommonTypeTreeModel>> nestingModelList, bool IsUser)
        {
            // Does the same walk as BindChildUserType, but builds CommonTypeTreeModel nodes. Their
            // ids and labels are read straight from the row rather than through
            // BindDataRowToModel.
            foreach (DataRow d in dtUserType.Select("USERTYPE_PID = " + UserTypePId, "USERTYPE_INDEX,USERTYPE_ID"))
            {
                NestingModel<CommonTypeTreeModel> nestingModel = new NestingModel<CommonTypeTreeModel>();
                CommonTypeTreeModel treeModel = new CommonTypeTreeModel();
                treeModel.value = d["USERTYPE_ID"].TryParseToInt();
                treeModel.label = d["USERTYPE_NAME"].ToString();
                treeModel.type = 1;
                if (IsUser)
                {
                    // This uses the same key rule as the root level, so keys match across depths,
                    // for example "1-7" with users and "7" without.
                    treeModel.key = treeModel.type + "-" + treeModel.value;
                }
                else
                {
                    treeModel.key = treeModel.value.ToString();
                }
                if (IsUser)
                {
                    //绑定子节点数据
                    treeModel.children = USERHelper.GetUserTree((int)treeModel.value, dtUser);
                }
                nestingModel.node = treeModel;

                List<NestingModel<CommonTypeTreeModel>> childUserTypeTreeList = new List<NestingModel<CommonTypeTreeModel>>();
                BindChildUserTypeTree((int)treeModel.value, dtUserType, dtUser, childUserTypeTreeList, IsUser);
                // treeModel.children is read only when IsUser is true, and that is the case in
                // which it was set just above. The || short-circuits before it in the other case.
                // So a node stays when it has users or has kept child types.
                if (!IsUser || treeModel.children.Count > 0 || childUserTypeTreeList.Count > 0)
                {
                    nestingModel.children = childUserTypeTreeList;
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取系统中各类型的用户总数
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static PatternCountModel GetUserTypeCount(Transaction transaction, int? ProvinceCode)
        {
            PatternCountModel patternCountModel = new PatternCountModel();
            string strWhere = "";
            USERTYPE bsUSERTYPE = new USERTYPE(transaction);
            if (ProvinceCode != null)
            {
                // The leading space matters because {0} is placed right after the table name. With
                // province 12 the query reads "... FROM PLATFORM_FRAMEWORK.T_USERTYPE WHERE
                // USERTYPE_PROVINCE = 12 GROUP BY USERTYPE_PATTERN".
                strWhere = " WHERE USERTYPE_PROVINCE = " + ProvinceCode;
            }
            // It counts type rows of every status, deleted ones included, because this query has
            // no status condition. Each result row has the count in column 0 and the pattern in
            // column 1.
            string strSQL = "SELECT COUNT(1),USERTYPE_PATTERN FROM PLATFORM_FRAMEWORK.T_USERTYPE{0} GROUP BY USERTYPE_PATTERN";
            DataTable dt = bsUSERTYPE.ExecuteDataTable(string.Format(strSQL, strWhere));
            foreach (DataRow dr in dt.Rows)
            {
                // The pattern is matched as text. Patterns not listed here are ignored, and a
                // pattern with no rows leaves its property at its default value.
                switch (dr[1].ToString())
                {
                    case "1000":
                        // For example, a result row (5, 1000) sets OwnerUnitCount to 5.
                        patternCountModel.OwnerUnitCount = dr[0].TryParseToInt();
                        break;
                    case "2000":
                        patternCountModel.MerchantCount = dr[0].TryParseToInt();
                        break;
                    case "3000":
                        patternCountModel.TouristCount = dr[0].TryParseToInt();
                        break;
                    case "4000":
                        patternCountModel.SupplierCount = dr[0].TryParseToInt();
                        break;
                    case "9000":
                        patternCountModel.AdminCount = dr[0].TryParseToInt();
                        break;
                }
            }

            return patternCountModel;
        }
    }
}
