/*
 * Reads, saves, soft-deletes and creates comment rows in SELLER_STORAGE.T_COMMENT, with every
 * database call made through a SELLERPROINST built on the caller's Transaction. The list and
 * detail reads both pass each DataRow through BindDataRowToModel, so the column-to-property
 * mapping lives in one place. SynchroCOMMENT picks its path from whether COMMENT_ID is set, and
 * for new rows it draws the id from a sequence. AddComment chains these calls: it loads the
 * acceptance record, writes one overall comment and one row per category, then advances the
 * acceptance and delivery states and saves the images, returning false at the first failed
 * comment, acceptance or delivery save.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    public class COMMENTHelper
    {

        /// <summary>
        /// Filtering happens in two stages: the WHERE clause built from SearchParameter runs in the
        /// database, while keyword matching, sorting and paging run in memory on the DataTable's
        /// DefaultView. TotalCount is taken after filtering but before paging, so it counts every
        /// matching row, not just the rows returned for the page.
        /// </summary>
        public static List<COMMENTModel> GetCOMMENTList(Transaction transaction, ref int TotalCount, SearchModel<COMMENTModel> searchModel)
        {
            List<COMMENTModel> modelList = new List<COMMENTModel>();

            string sWhere = "";
            string sqlTemp = "";

            // 查询条件
            if (searchModel.SearchParameter != null)
            {
                // The condition comes back without the WHERE keyword, and an empty result means no
                // filter, so the prefix is added only when something was returned.
                sWhere = OperationDataHelper<COMMENTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);

                if (sWhere != "")
                {
                    sWhere = " WHERE " + sWhere;
                }
            }

            // No space is needed before sWhere because the prefix added above starts with one.
            DataTable dtCOMMENT = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_COMMENT" + sWhere);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] fields = searchModel.keyWord.Key.Split(',');

                foreach (string field in fields)
                {
                    // Each comma-separated field name becomes one LIKE test, ORed with the others;
                    // Key "A,B" with Value "x" gives "A like '%x%' or B like '%x%'". The names are
                    // used as given, so they must be columns of the fetched table.
                    sqlTemp += (sqlTemp == "" ? "" : " or ") + field + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }

            if (sqlTemp != "")
            {
                // RowFilter narrows only the view; the table keeps all rows until ToTable copies
                // the view below.
                dtCOMMENT.DefaultView.RowFilter = sqlTemp;
            }

            // 排序条件
            dtCOMMENT.DefaultView.Sort = searchModel.SortStr;

            // Copying the filtered, sorted view makes both the count and the paging see only
            // matching rows, in sort order.
            dtCOMMENT = dtCOMMENT.DefaultView.ToTable();
            TotalCount = dtCOMMENT.Rows.Count;

            // 分页条件
            dtCOMMENT = CommonHelper.GetDataTableWithPageSize(dtCOMMENT, searchModel.PageSize, searchModel.PageIndex);

            for (int i = 0; i < dtCOMMENT.Rows.Count; i++)
            {
                COMMENTModel mode = new COMMENTModel();
                BindDataRowToModel(dtCOMMENT.Rows[i], mode);
                modelList.Add(mode);
            }

            return modelList;
        }

        /// <summary>
        /// 指定DATAROW向Model对象属性赋值的方法
        /// </summary>
        /// <param name="drCOMMENT">DataRow对象</param>
        /// <param name="commentModel">COMMENTModel对象</param>
        /// <returns></returns>
        public static void BindDataRowToModel(DataRow drCOMMENT, COMMENTModel commentModel)
        {
            // Numeric and date columns are assigned only when their text is non-empty, so a
            // DBNull, which ToString renders as an empty string, leaves the model property as it
            // was; text columns are always copied and become an empty string for DBNull. The row
            // must contain every column named here, or the indexer throws.
            if (drCOMMENT["COMMENT_ID"].ToString() != "")
            {
                commentModel.COMMENT_ID = drCOMMENT["COMMENT_ID"].TryParseToInt();
            }
            if (drCOMMENT["COMMENT_TYPE"].ToString() != "")
            {
                commentModel.COMMENT_TYPE = drCOMMENT["COMMENT_TYPE"].TryParseToInt();
            }
            commentModel.COMMENT_CONTENT = drCOMMENT["COMMENT_CONTENT"].ToString();
            if (drCOMMENT["COMMENT_SCORE"].ToString() != "")
            {
                commentModel.COMMENT_SCORE = drCOMMENT["COMMENT_SCORE"].TryParseToDouble();
            }
            if (drCOMMENT["SUPPLIER_ID"].ToString() != "")
            {
                commentModel.SUPPLIER_ID = drCOMMENT["SUPPLIER_ID"].TryParseToInt();
            }
            if (drCOMMENT["ACCEPTANCE_ID"].ToString() != "")
            {
                commentModel.ACCEPTANCE_ID = drCOMMENT["ACCEPTANCE_ID"].TryParseToInt();
            }
            if (drCOMMENT["MEMBERSHIP_ID"].ToString() != "")
            {
                commentModel.MEMBERSHIP_ID = drCOMMENT["MEMBERSHIP_ID"].TryParseToInt();
            }
            if (drCOMMENT["ISANONYMOUS"].ToString() != "")
            {
                commentModel.ISANONYMOUS = drCOMMENT["ISANONYMOUS"].TryParseToInt();
            }
            if (drCOMMENT["SELLER_ID"].ToString() != "")
            {
                commentModel.SELLER_ID = drCOMMENT["SELLER_ID"].TryParseToInt();
            }
            if (drCOMMENT["WAREHOUSE_ID"].ToString() != "")
            {
                commentModel.WAREHOUSE_ID = drCOMMENT["WAREHOUSE_ID"].TryParseToInt();
            }
            commentModel.WAREHOUSE_NAME = drCOMMENT["WAREHOUSE_NAME"].ToString();
            if (drCOMMENT["COMMENT_STATE"].ToString() != "")
            {
                commentModel.COMMENT_STATE = drCOMMENT["COMMENT_STATE"].TryParseToInt();
            }
            if (drCOMMENT["STAFF_ID"].ToString() != "")
            {
                commentModel.STAFF_ID = drCOMMENT["STAFF_ID"].TryParseToInt();
            }
            commentModel.STAFF_NAME = drCOMMENT["STAFF_NAME"].ToString();
            if (drCOMMENT["OPERATE_DATE"].ToString() != "")
            {
                commentModel.OPERATE_DATE = drCOMMENT["OPERATE_DATE"].TryParseToDateTime();
            }
            commentModel.COMMENT_DESC = drCOMMENT["COMMENT_DESC"].ToString();

        }

        /// <summary>
        /// When no row matches, an empty model with unset properties is returned instead of null,
        /// so callers tell a miss from a hit by COMMENT_ID. Only the first row is used.
        /// </summary>
        public static COMMENTModel GetCOMMENTDetail(Transaction transaction, int COMMENTId)
        {
            COMMENTModel commentModel = new COMMENTModel();
            string sWhere = "WHERE COMMENT_ID = " + COMMENTId;

            DataTable dtCOMMENT = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_COMMENT " + sWhere);
            if (dtCOMMENT.Rows.Count > 0)
            {
                BindDataRowToModel(dtCOMMENT.Rows[0], commentModel);
            }

            return commentModel;
        }

        /// <summary>
        /// 数据库 - 同步COMMENT操作
        /// </summary>
        /// <param name="commentModel">COMMENTModel对象</param>
        /// <returns>是否成功</returns>
        public static bool SynchroCOMMENT(Transaction transaction, COMMENTModel commentModel)
        {
            // isSuccess is never changed; failure is reported only by the early return when the
            // given id has no row.
            bool isSuccess = true;

            string sql = "";

            List<string> otherKeys = new List<string>();
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();

            string tableName = "SELLER_STORAGE.T_COMMENT";
            string keyName = "COMMENT_ID";
            string seqName = "SEQ_COMMENT";

            SELLERPROINST approInstBLL = new SELLERPROINST(transaction);

            // A set COMMENT_ID marks an existing row. The id is checked against the table first,
            // and an id with no row returns false instead of creating one.
            if (commentModel.COMMENT_ID.HasValue)
            {
                string sWhere = " WHERE COMMENT_ID = " + commentModel.COMMENT_ID;

                // 查询数据是否存在
                if (approInstBLL.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_COMMENT" + sWhere).Rows.Count > 0)
                {
                    // Mode 1 is passed together with the WHERE clause that targets this row.
                    sql = OperationDataHelper<COMMENTModel>.GetTableExcuteSQL(commentModel, 1, tableName, keyName, seqName, fieldNames, otherKeys, sWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a new comment the id is taken from SEQ_COMMENT before the SQL is built and
                // is stored back into the model, so the caller can read the new COMMENT_ID after
                // the call.
                DataTable dt = approInstBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                commentModel.COMMENT_ID = dt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<COMMENTModel>.GetTableExcuteSQL(commentModel, 0, tableName, keyName, seqName, fieldNames, otherKeys);
            }

            // The affected-row count is not examined, so reaching this point returns true.
            approInstBLL.ExecuteNonQuery(sql);
            return isSuccess;
        }

        /// <summary>
        /// 数据库 - 删除COMMENT操作
        /// </summary>
        /// <param name="COMMENTId">COMMENTId</param>
        /// <returns>是否成功</returns>
        public static bool DeleteCOMMENT(Transaction transaction, int? COMMENTId)
        {
            // 操作成功才返回大于0
            bool isSuccess = false;

            // A null id returns false without touching the database.
            if (COMMENTId != null)
            {
                // The row is kept and its COMMENT_STATE is set to 0, while AddComment writes 1 for
                // new comments. The method returns true only if at least one row was updated.
                string sql = "UPDATE SELLER_STORAGE.T_COMMENT SET COMMENT_STATE = 0" + " WHERE COMMENT_ID = " + COMMENTId;

                SELLERPROINST approInstBLL = new SELLERPROINST(transaction);
                if (approInstBLL.ExecuteNonQuery(sql) > 0)
                {
                    isSuccess = true;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// 数据库 - 订单验收评论操作
        /// </summary>
        /// <param name="commentParamsModel">评论参数</param>
        /// <returns>是否成功</returns>
        public static bool AddComment(Transaction transaction, CommentParamsModel commentParamsModel)
        {
            // 操作成功才返回TRUE
            bool isSuccess = true;

            // 查询订单验收是否存在
            ACCEPTANCEModel acceptanceModel = ACCEPTANCEHelper.GetACCEPTANCEDetail(transaction,commentParamsModel.OrderId);

            // 添加评论
            COMMENTModel commentModel = new COMMENTModel()
            {
                COMMENT_TYPE = 0,
                COMMENT_CONTENT = commentParamsModel.commentContent,
                COMMENT_SCORE = commentParamsModel.commentScore.TryParseToDouble().Round(2),
                MEMBERSHIP_ID = commentParamsModel.memberShipId,
                ISANONYMOUS = commentParamsModel.isAnonymous,
                SUPPLIER_ID = acceptanceModel.SUPPLIER_ID,
                ACCEPTANCE_ID = acceptanceModel.ACCEPTANCE_ID,
                SELLER_ID = acceptanceModel.SELLER_ID,
                WAREHOUSE_ID = acceptanceModel.WAREHOUSE_ID,
                WAREHOUSE_NAME = acceptanceModel.WAREHOUSE_NAME,
                COMMENT_STATE = 1,
                STAFF_ID = acceptanceModel.STAFF_ID,
                STAFF_NAME = acceptanceModel.STAFF_NAME,
                OPERATE_DATE = DateTime.Now
            };

            // The overall comment has type 0 and an unset COMMENT_ID, so SynchroCOMMENT takes the
            // new-row path. A false here ends the method before any category rows or state
            // changes, and rows already written stay in the caller's transaction.
            if (!SynchroCOMMENT(transaction, commentModel))
            {
                return false;
            }

            // 评论分类
            foreach (var i in commentParamsModel.commentTypeParams)
            {
                // Each category entry becomes its own comment row carrying only its type and score
                // plus the acceptance's supplier, acceptance, seller and warehouse links. Content,
                // member, anonymity, state, staff and date stay unset, unlike on the overall
                // comment.
                COMMENTModel subCommentModel = new COMMENTModel()
                {
                    COMMENT_TYPE = i.commentType,
                    COMMENT_SCORE = i.commentScore.TryParseToDouble().Round(2),                    
                    SUPPLIER_ID = acceptanceModel.SUPPLIER_ID,
                    ACCEPTANCE_ID = acceptanceModel.ACCEPTANCE_ID,
                    SELLER_ID = acceptanceModel.SELLER_ID,
                    WAREHOUSE_ID = acceptanceModel.WAREHOUSE_ID
                };

                if (!SynchroCOMMENT(transaction, subCommentModel))
                {
                    return false;
                }
            }

            // 修改验收单状态
            acceptanceModel.ACCEPTANCE_STATE = (short)Acceptance. ACCEPTANCE_COMMENT;
            // The acceptance state changes only after all comment rows are saved. The delivery
            // record is then found through the acceptance's GOODSDELIVER_ID, cast to int.
            if (ACCEPTANCEHelper.SynchroACCEPTANCE(transaction,acceptanceModel))
            {
                GOODSDELIVERModel deliveryModel = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction,(int)acceptanceModel.GOODSDELIVER_ID);
                // The delivery is moved to its comment state and saved; a failed save returns
                // false.
                deliveryModel.DELIVER_STATE = (short)GoodsDelivery.GOODSDELIVER_COMMENT;

                if (!GOODSDELIVERHelper.SynchroGOODSDELIVER(transaction,deliveryModel))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // 更新采购验收相关的图片信息
            foreach (var img in commentParamsModel.imageArr)
            {
                // Each image goes through SynchroIMAGE, so an image with IMAGE_ID set must already
                // exist. Its return value is ignored, so a failed image save does not change the
                // result.
                IMAGEHelper.SynchroIMAGE(transaction, img);
            }

            // Reaching here means every comment, acceptance and delivery save succeeded.
            return isSuccess;
        }

    }

}
