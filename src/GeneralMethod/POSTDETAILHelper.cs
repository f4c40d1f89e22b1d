/*
 * Reads, saves and nests post-detail rows, where each row has a type code (1000 view, 2000 like,
 * 3000 comment) and a parent id, with -1 marking a top-level row. The list query builds an SQL
 * WHERE clause, then filters by keyword, sorts and pages the returned table in memory. Every read
 * path turns rows into models through BindDataRowToModel. Saving chooses update or insert by
 * whether the model has an id. For a top-level row tied to a post, saving also raises that post's
 * view, like or comment counter through POSTHelper. The nesting methods load all rows of one post
 * once and build the comment tree recursively from that single table.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 帖子明细操作类
    /// </summary>
    public class POSTDETAILHelper
    {
        #region 查询

        /// <summary>
        /// 获取帖子明细列表
        /// </summary>
        /// <param name="transaction">数据连接</param>
        /// <param name="TotalCount">返回信息总条数</param>
        /// <param name="searchModel">检查条件</param>
        /// <returns></returns>
        public static List<Model.POSTDETAILModel> GetPOSTDETAILList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.POSTDETAILModel> searchModel)
        {
            // Each call sends one SQL query to the database and then applies the keyword filter,
            // sort and page to the DataTable in memory, so TotalCount is the row count after
            // filtering but before paging.
            List<Model.POSTDETAILModel> POSTDETAILModelList = new List<Model.POSTDETAILModel>();

            //查询语句
            string whereSql = "";

            //自定义查询条件
            string keyWhereSql = "";

            //检查条件查询
            if (searchModel.SearchParameter != null)
            {
                //操作数据库whereSQL语句
                whereSql = OperationDataHelper<Model.POSTDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "OPERATE_DATE_Start", "OPERATE_DATE_End", "POSTDETAIL_IDS", "POSTDETAIL_PIDS");

                // The generic helper returns the condition without the keyword, so WHERE is added
                // here; each later clause picks WHERE or AND by whether whereSql is still empty.
                if (whereSql != "")
                    whereSql = " WHERE " + whereSql;

                //操作时间查询区间
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + EscapeSqlValue(searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";

                // Only the date part before the first space is kept, and the upper bound is the
                // day after the end date, taken as exclusive, so rows at any time on the end day
                // still match.
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + EscapeSqlValue(searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";


                // The id list is reduced to digits, commas, minus signs and spaces before it goes
                // into IN (...); POSTDETAIL_PIDS is handled the same way on the parent column.
                if (searchModel.SearchParameter.POSTDETAIL_IDS.TryParseToString() != "")
                    whereSql = whereSql + (whereSql == "" ? " WHERE " : " AND ") + "POSTDETAIL_ID IN (" + SafeIdList(searchModel.SearchParameter.POSTDETAIL_IDS) + ")";

                if (searchModel.SearchParameter.POSTDETAIL_PIDS.TryParseToString() != "")
                    whereSql = whereSql + (whereSql == "" ? " WHERE " : " AND ") + "POSTDETAIL_PID IN (" + SafeIdList(searchModel.SearchParameter.POSTDETAIL_PIDS) + ")";

            }

            //数据列表
            DataTable dtPOSTDETAIL = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable($"SELECT * FROM COOP_MERCHANT.T_POSTDETAIL{whereSql}");

            //自定义搜索
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds one or more column names separated by commas, and each name becomes a
                // LIKE test on Value, joined with or; e.g. Key "NICK_NAME,STAFF_NAME" and Value
                // "ab" give "NICK_NAME like '%ab%' or STAFF_NAME like '%ab%'".
                string[] keyStr = searchModel.keyWord.Key.Split(',');

                foreach (var key in keyStr)
                {
                    // The expression goes to DataView.RowFilter, not to the database, so each key
                    // must be a column of the returned table, and quotes in Value are doubled as
                    // that filter syntax needs.
                    keyWhereSql += (keyWhereSql == "" ? "" : " or ") + key + " like '%" + EscapeSqlValue(searchModel.keyWord.Value) + "%'";
                }
            }

            //自定义查询
            if (keyWhereSql != "")
                dtPOSTDETAIL.DefaultView.RowFilter = keyWhereSql;

            //排序
            dtPOSTDETAIL.DefaultView.Sort = searchModel.SortStr;

            // ToTable copies the view with both the row filter and the sort applied, so the count
            // and the paging below work on filtered, ordered rows.
            dtPOSTDETAIL = dtPOSTDETAIL.DefaultView.ToTable();

            TotalCount = dtPOSTDETAIL.Rows.Count;

            dtPOSTDETAIL = CommonHelper.GetDataTableWithPageSize(dtPOSTDETAIL, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows of the requested page become models.
            foreach (DataRow drPOSTDETAIL in dtPOSTDETAIL.Rows)
            {
                Model.POSTDETAILModel postdetailModel = new Model.POSTDETAILModel();
                POSTDETAILHelper.BindDataRowToModel(drPOSTDETAIL, postdetailModel);
                POSTDETAILModelList.Add(postdetailModel);
            }

            return POSTDETAILModelList;
        }

        /// <summary>
        /// 数据行绑定到帖子明细模型
        /// </summary>
        /// <param name="drPOSTDETAIL">数据行</param>
        /// <param name="postdetailModel">帖子明细</param>
        public static void BindDataRowToModel(DataRow drPOSTDETAIL, Model.POSTDETAILModel postdetailModel)
        {
            // A DBNull column gives an empty string from ToString, so numeric members are set only
            // when the column has a value and otherwise keep what the model already holds.
            if (drPOSTDETAIL["POSTDETAIL_ID"].ToString() != "")
            {
                postdetailModel.POSTDETAIL_ID = drPOSTDETAIL["POSTDETAIL_ID"].TryParseToInt(0);
            }
            if (drPOSTDETAIL["POST_ID"].ToString() != "")
            {
                postdetailModel.POST_ID = drPOSTDETAIL["POST_ID"].TryParseToInt(0);
            }
            if (drPOSTDETAIL["POSTDETAIL_PID"].ToString() != "")
            {
                postdetailModel.POSTDETAIL_PID = drPOSTDETAIL["POSTDETAIL_PID"].TryParseToInt(0);
            }
            if (drPOSTDETAIL["MEMBERSHIP_ID"].ToString() != "")
            {
                postdetailModel.MEMBERSHIP_ID = drPOSTDETAIL["MEMBERSHIP_ID"].TryParseToInt(0);
            }
            if (drPOSTDETAIL["POSTDETAIL_TYPE"].ToString() != "")
            {
                postdetailModel.POSTDETAIL_TYPE = drPOSTDETAIL["POSTDETAIL_TYPE"].TryParseToInt(0);
            }
            // Text columns are always assigned, so a null column becomes an empty string, not
            // null.
            postdetailModel.POSTDETAIL_CONTENT = drPOSTDETAIL["POSTDETAIL_CONTENT"].ToString();
            postdetailModel.NICK_NAME = drPOSTDETAIL["NICK_NAME"].ToString();
            if (drPOSTDETAIL["STAFF_ID"].ToString() != "")
            {
                postdetailModel.STAFF_ID = drPOSTDETAIL["STAFF_ID"].TryParseToInt(0);
            }
            postdetailModel.STAFF_NAME = drPOSTDETAIL["STAFF_NAME"].ToString();
            // OPERATE_DATE is stored as the row value's own string form, and left untouched when
            // the column is blank or only spaces.
            if (drPOSTDETAIL["OPERATE_DATE"].ToString().Trim() != "")
            {
                postdetailModel.OPERATE_DATE = drPOSTDETAIL["OPERATE_DATE"].ToString();
            }
            postdetailModel.POSTDETAIL_DESC = drPOSTDETAIL["POSTDETAIL_DESC"].ToString();
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value">字符串值</param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubling single quotes keeps the value inside its quoted literal, both in the SQL
            // text and in DataView filter expressions; a null value passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 过滤ID列表，只保留数字、逗号、负号和空格
        /// </summary>
        /// <param name="ids">ID列表</param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            if (ids == null)
                return null;

            StringBuilder sbIds = new StringBuilder();
            foreach (char c in ids)
            {
                // Other characters are dropped rather than rejected, so "12, 15a" becomes "12,
                // 15".
                if (char.IsDigit(c) || c == ',' || c == '-' || c == ' ')
                    sbIds.Append(c);
            }
            return sbIds.ToString();
        }
        #endregion 查询

        #region 详情

        /// <summary>
        /// 获取帖子明细详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="POSTDETAILId"></param>
        /// <returns></returns>
        public static Model.POSTDETAILModel GetPOSTDETAILDetail(Transaction transaction, int POSTDETAILId)
        {
            // When no row matches, this fresh model is returned rather than null, so callers test
            // POSTDETAIL_ID to see whether the row was found.
            Model.POSTDETAILModel postdetailModel = new Model.POSTDETAILModel();
            //SQL添加条件
            StringBuilder sbSql = new StringBuilder();
            //获取该帖子明细
            sbSql.Append(" WHERE POSTDETAIL_ID = " + POSTDETAILId);

            //获取列表
            DataTable dtPOSTDETAIL = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable($"SELECT * FROM COOP_MERCHANT.T_POSTDETAIL {sbSql.ToString()}");


            // Only the first matching row is bound.
            if (dtPOSTDETAIL.Rows.Count > 0)
            {
                POSTDETAILHelper.BindDataRowToModel(dtPOSTDETAIL.Rows[0], postdetailModel);

                // The like count is the number of rows whose parent is this detail and whose type
                // is 2000, read by a second query in the same transaction.
                postdetailModel.POST_LIKECOUNT = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_POSTDETAIL WHERE POSTDETAIL_PID = " + POSTDETAILId + " AND POSTDETAIL_TYPE = 2000").Rows.Count;
            }
            return postdetailModel;
        }
        #endregion 详情

        #region 同步

        /// <summary>
        /// 同步帖子明细
        /// </summary>
        /// <param name="transaction">数据连接</param>
        /// <param name="postdetailModel">帖子明细对象</param>
        /// <returns></returns>
        public static bool SynchroPOSTDETAIL(Transaction transaction, Model.POSTDETAILModel postdetailModel)
        {
            // bol is never set to false; the only false result comes from updating an id that has
            // no row.
            bool bol = true;

            // sqlStr is produced by OperationDataHelper from the model. whereString names the
            // model members that are search parameters or the computed like count.
            // setOtherColumnWhereSql gives OPERATE_DATE as an SQL expression, either TO_DATE with
            // date and time or NULL when the value is blank.
            string sqlStr;

            //自定义账户字段查询条件
            List<string> whereString = new List<string>
            {
                "POST_LIKECOUNT",
                "POSTDETAIL_IDS",
                "POSTDETAIL_PIDS",
                "OPERATE_DATE_Start",
                "OPERATE_DATE_End"

            };

            //是否需要单独处理字段
            Dictionary<string, string> setOtherColumnWhereSql = new Dictionary<string, string>();

            //表名
            string sqlTableName = "COOP_MERCHANT.T_POSTDETAIL";

            //主键ID
            string mainTabelID = "POSTDETAIL_ID";

            //主键表序列名 
            string seqTable = "SEQ_POSTDETAIL";

            //保存账户业务类
            SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT postdetailLogging = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction);

            //需要添加的附加条件

            //操作时间
            if (!string.IsNullOrWhiteSpace(postdetailModel.OPERATE_DATE))
                setOtherColumnWhereSql.Add("OPERATE_DATE", "TO_DATE('" + EscapeSqlValue(postdetailModel.OPERATE_DATE) + "','YYYY/MM/DD HH24:MI:SS')");
            else
                setOtherColumnWhereSql.Add("OPERATE_DATE", "NULL");

            //查询条件需要包含当前表的主键ID
            string keyWhereSql;

            //判断帖子明细ID
            if (postdetailModel.POSTDETAIL_ID != null)
            {
                // A model that has an id is an update. The row must already exist, or the method
                // returns false before any SQL runs. Mode 1 and the key clause go to the SQL
                // builder.
                keyWhereSql = " WHERE POSTDETAIL_ID = " + postdetailModel.POSTDETAIL_ID;

                //判断帖子明细是否存在
                if (postdetailLogging.ExecuteDataTable($"SELECT * FROM COOP_MERCHANT.T_POSTDETAIL{keyWhereSql}").Rows.Count <= 0)
                    return false;

                //保存数据
                sqlStr = OperationDataHelper<Model.POSTDETAILModel>.GetTableExcuteSQL(postdetailModel, 1, sqlTableName, mainTabelID, seqTable, setOtherColumnWhereSql, whereString, keyWhereSql);
            }
            else
            {
                //获取帖子主键ID
                DataTable dtPOSTDETAIl = postdetailLogging.ExecuteDataTable($"SELECT {seqTable}.NEXTVAL FROM DUAL");

                // A model without an id is an insert. The next value of SEQ_POSTDETAIL is written
                // into the model before the SQL is built, so the caller's model holds the new id
                // after the call.
                postdetailModel.POSTDETAIL_ID = dtPOSTDETAIl.Rows[0][0].TryParseToInt(0);

                //保存数据
                sqlStr = OperationDataHelper<Model.POSTDETAILModel>.GetTableExcuteSQL(postdetailModel, 0, sqlTableName, mainTabelID, seqTable, setOtherColumnWhereSql, whereString);

            }

            //执行sql
            postdetailLogging.ExecuteNonQuery(sqlStr);

            //是否属于帖子评论
            if (postdetailModel.POSTDETAIL_PID == -1 && postdetailModel.POST_ID != null)
            {
                //获取帖子对象
                Model.POSTModel postModel = Common.GeneralMethod.POSTHelper.GetPOSTDetail(transaction, postdetailModel.POST_ID.Value);

                //判断当前评论数量操作
                switch (postdetailModel.POSTDETAIL_TYPE)
                {
                    // A post counter changes only for a top-level row (parent -1) that has a post
                    // id; replies under another detail leave the post's counts alone. Type 1000
                    // adds one view: a count of 7 becomes 8, and a null count, read as 0, becomes
                    // 1. The post is then saved in the same transaction.
                    case 1000:

                        //浏览量
                        postModel.POST_VIEWCOUNT = postModel.POST_VIEWCOUNT.GetValueOrDefault() + 1;

                        //保存
                        POSTHelper.SynchroPOST(transaction, postModel);

                        return bol;
                    // Type 2000 adds one to the post's like count in the same way.
                    case 2000:

                        //点赞量
                        postModel.POST_LIKECOUNT = postModel.POST_LIKECOUNT.GetValueOrDefault() + 1;

                        //保存
                        POSTHelper.SynchroPOST(transaction, postModel);

                        return bol;

                    // Type 3000 adds one to the post's comment count.
                    case 3000:

                        //评论数量
                        postModel.POST_COMMENTCOUNT = postModel.POST_COMMENTCOUNT.GetValueOrDefault() + 1;

                        //保存
                        POSTHelper.SynchroPOST(transaction, postModel);
                        return bol;
                    // Any other type changes no post counter; the detail row itself has already
                    // been written.
                    default:
                        return bol;
                }
            }

            return bol;
        }
        #endregion 同步

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="POSTDETAILId"></param>
        /// <returns></returns>
        public static bool DeletePOSTDETAIL(Transaction transaction, int? POSTDETAILId)
        {
            bool bol = false;

            if (POSTDETAILId == null)
            {
                return bol;
            }

            return bol;
        }
        #endregion 删除

        #region 嵌套

        /// <summary>
        /// 根据帖子主键获取，该帖子所有评论明细
        /// </summary>
        /// <param name="transaction">数据连接</param>
        /// <param name="POST_ID">帖子标识</param>
        /// <param name="POSTDETAIL_PID">父类明细</param>
        /// <param name="SearchKey">搜索名</param>
        /// <returns></returns>
        public static List<Model.NestingModel<Model.POSTDETAILModel>> GetNestingPOSTDETAILList(Transaction transaction, int POST_ID, string POSTDETAIL_PID, string SearchKey)
        {
            // The tree is built from one query of every detail row of the post, so only the parent
            // lookup below adds another query.
            List<Model.NestingModel<Model.POSTDETAILModel>> NestingModelLsit = new List<Model.NestingModel<Model.POSTDETAILModel>>();

            //SQL添加条件
            string whereSql = " WHERE POST_ID = " + POST_ID;

            DataTable dtPOSTDETAILList = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable($"SELECT * FROM COOP_MERCHANT.T_POSTDETAIL{whereSql}");

            //如果嵌套父类ID是-1
            if (POSTDETAIL_PID == "-1")
            {
                //绑定数据
                BindNestingList(NestingModelLsit, "-1", dtPOSTDETAILList, SearchKey);
            }
            else
            {
                //获取父类帖子明细ID
                AlsaRen.Common.Model.POSTDETAILModel fPOSTDETAILModel = Common.GeneralMethod.POSTDETAILHelper.GetPOSTDETAILDetail(transaction, POSTDETAIL_PID.TryParseToInt(0));

                // GetPOSTDETAILDetail returns an empty model rather than null when the parent is
                // missing, so the id test below is what skips an unknown parent.
                if (fPOSTDETAILModel != null)
                {
                    if (fPOSTDETAILModel.POSTDETAIL_ID != null)
                    {

                        // For a given parent, the result holds a single node: the parent detail
                        // itself, with its comment subtree as children.
                        Model.NestingModel<Model.POSTDETAILModel> PostNestingModel = new Model.NestingModel<Model.POSTDETAILModel>();

                        PostNestingModel.node = fPOSTDETAILModel;

                        List<Model.NestingModel<Model.POSTDETAILModel>> childrenNestingModelLsit = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.POSTDETAILModel>>();

                        //绑定数据
                        BindNestingList(childrenNestingModelLsit, fPOSTDETAILModel.POSTDETAIL_ID.ToString(), dtPOSTDETAILList, SearchKey);

                        PostNestingModel.children = childrenNestingModelLsit;

                        // With a blank SearchKey the node is always kept; with a non-blank one it
                        // is kept only if it has at least one kept child.
                        if (childrenNestingModelLsit.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                            NestingModelLsit.Add(PostNestingModel);

                    }
                }
            }

            // The models hold values copied out of the rows, so the table can be cleared and
            // disposed once the tree is built.
            dtPOSTDETAILList.Clear();
            dtPOSTDETAILList.Dispose();

            return NestingModelLsit;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="nestingModelList">嵌套对象</param>
        /// <param name="POSTDETAIL_PID">父类ID</param>
        /// <param name="dtPOSTDETAIL">帖子所有评论列表</param>
        /// <param name="SearchKey">搜索名</param>
        public static void BindNestingList(List<Model.NestingModel<Model.POSTDETAILModel>> nestingModelList, string POSTDETAIL_PID, DataTable dtPOSTDETAIL,string SearchKey)
        {
            //判断当前父类，是不是帖子明细
            foreach (DataRow drPOSTDETAIL in dtPOSTDETAIL.Select($"POSTDETAIL_PID = {POSTDETAIL_PID} and POSTDETAIL_TYPE = 3000", "POSTDETAIL_ID,POSTDETAIL_PID"))
            {
                // Only rows of type 3000 under the given parent become nodes, ordered by id; likes
                // are counted per node, and views take no part in the tree.
                Model.NestingModel<Model.POSTDETAILModel> PostNestingModel = new Model.NestingModel<Model.POSTDETAILModel>();

                Model.POSTDETAILModel postdetailModel = new Model.POSTDETAILModel();

                POSTDETAILHelper.BindDataRowToModel(drPOSTDETAIL, postdetailModel);

                // The like count is the number of rows under this node with type 2000. Example:
                // comment 10 has rows 11 (type 3000) and 12 (type 2000), both with parent 10, so
                // it gets POST_LIKECOUNT 1 and one child node, 11.
                postdetailModel.POST_LIKECOUNT = dtPOSTDETAIL.Select($"POSTDETAIL_PID = {postdetailModel.POSTDETAIL_ID} AND POSTDETAIL_TYPE = 2000").Length;

                PostNestingModel.node = postdetailModel;

                List<Model.NestingModel<Model.POSTDETAILModel>> childrenNestingModelLsit = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.POSTDETAILModel>>();

                // Recursion runs when any row of any type names this node as parent, so a node
                // with only likes gets an empty children list. A node with nothing under it does
                // not have children assigned.
                if(dtPOSTDETAIL.Select($"POSTDETAIL_PID = {postdetailModel.POSTDETAIL_ID}").Length > 0)
                {
                    // The recursion goes as deep as the replies are nested, and each level scans
                    // the whole table again with Select.
                    BindNestingList(childrenNestingModelLsit, postdetailModel.POSTDETAIL_ID.ToString(), dtPOSTDETAIL, SearchKey);

                    PostNestingModel.children = childrenNestingModelLsit;
                }

                // The same keep rule as in GetNestingPOSTDETAILList: kept always when SearchKey is
                // blank, otherwise only with at least one kept child.
                if (childrenNestingModelLsit.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    nestingModelList.Add(PostNestingModel);
            }
        }

        #endregion 嵌套
    }
}
