/*
 * Records customer comments and serves them back, for two kinds of target: sellers (T_COMMENT,
 * read through V_COMMENT) and mall goods (T_MALLCOMMENT, read through V_MALLCOMMENT). Every method
 * works inside the caller's Transaction, so a comment insert, its image rows, the order status
 * flags and the recomputed count and average score all go through that same transaction. The write
 * paths insert first, then attach images by the new ID, mark the order as commented, and finally
 * re-aggregate all valid comments of the target. The read paths build a shared WHERE fragment, use
 * it for a total count and for a sorted, paged query, and a separate method turns one target's
 * comments into tag counts.
 */
using HZQR.Common;
using Newtonsoft.Json;

using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;

using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace AlsaRen.Common
{
    /// <summary>
    /// 评价相关
    /// </summary>
    public class Comment
    {
        /// <summary>
        /// 提交评价
        /// </summary>
        public static void AddComment(Transaction transaction, int? sellerId, int? isAnonymous = 1, int? saleBillId = null, int? membershipId = null, string wechatOpenId = null, string wechatUnionId = null, string commentContent = null, double? commentScore = null, string imageArr = null)
        {
            // Builds the T_COMMENT row from the nullable arguments; each numeric argument goes
            // through a TypeParseExtenions call with 0 as its fallback argument.
            COMMENT comment = new COMMENT(transaction);
            comment.ISANONYMOUS = TypeParseExtenions.TryParseToInt(isAnonymous, 0);
            if (saleBillId != null)
                comment.SALEBILL_ID = TypeParseExtenions.TryParseToInt(saleBillId, 0);
            // New comments are stored as valid, so the aggregate query further down picks them up.
            comment.COMMENT_ISVALID = 1;
            comment.COMMENT_CONTENT = commentContent;
            comment.COMMENT_SCORE = TypeParseExtenions.TryParseToDouble(commentScore, 0d);
            comment.MERCHANTS_ID = TypeParseExtenions.TryParseToInt(sellerId, 0);
            comment.MEMBERSHIP_ID = TypeParseExtenions.TryParseToInt(membershipId, 0);
            if (!string.IsNullOrEmpty(wechatOpenId))
                comment.WECHAT_OPENID = wechatOpenId.ToString();
            if (!string.IsNullOrEmpty(wechatUnionId))
                comment.USER_UNIONID = wechatUnionId.ToString();
            comment.CREATE_DATE = DateTime.Now;
            comment.Insert();

            if (!string.IsNullOrEmpty(imageArr))
            {
                // Must come after Insert, because it reads COMMENT_ID.Value, which is only read
                // once the row has been inserted.
                CommonHelper.AddImageByFile(transaction, imageArr, comment.COMMENT_ID.Value, "COOP_MERCHANT.T_COMMENT", 3000);//添加图片
            }

            if (saleBillId != null)
            {
                // Flags the seller bill as commented only when the bill is found; a missing bill
                // is skipped silently, and the comment is kept.
                SuperMap.RealEstate.MobileServicePlatform.Business.SALEBILL saleBill = new SuperMap.RealEstate.MobileServicePlatform.Business.SALEBILL(transaction);
                saleBill.SALEBILL_ID = TypeParseExtenions.TryParseToInt(saleBillId, 0);
                if (saleBill.Select())
                {
                    saleBill.COMMENT_STATE = 1;            //订单评价状态
                    saleBill.Update();
                }
            }

            // Runs on the same transaction after the insert, so the new comment is among the rows
            // counted and averaged here.
            var sql = string.Format("SELECT * FROM COOP_MERCHANT.T_COMMENT WHERE COMMENT_ISVALID = 1 AND MERCHANTS_ID = {0}", sellerId);

            DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.COMMENT(transaction).ExecuteDataTable(sql, null, 0, 0);
            int commentCount = dt.Rows.Count;
            if (commentCount > 0)
            {
                // Compute with the filter "TRUE" sums COMMENT_SCORE over every returned row; for
                // example scores 5, 4 and 2 give 11 / 3, an average of about 3.67.
                var aveScore = TypeParseExtenions.TryParseToDecimal(dt.Compute("SUM(COMMENT_SCORE)", "TRUE"), 0)
                    / commentCount;
                // 更新销售点信息  以防出错，仅在售货点表中维护 评论数 和 平均评分
                var sql_update = string.Format(@"
                    UPDATE 
                        MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER 
                    SET 
                        COMMENT_COUNT= {2} ,SELLER_SCORE = {1} 
                    WHERE 
                        SELLER_ID = {0}", sellerId, aveScore, commentCount);

                // Only runs when at least one valid comment exists, so the division above never
                // has a zero count.
                new SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPARTSELLER(transaction).ExecuteNonQuery(sql_update, null);
            }
        }

        /// <summary>
        /// 查询评价标签
        /// </summary>
        /// <param name="queryWhere"></param>
        /// <param name="queryType"></param>
        /// <returns></returns>
        public static DataTable GetCommentTag(Transaction transaction, int? queryWhere, int? queryType = 1)
        {
            // Only queryType 1 (seller comments, keyed by SELLER_ID) and 2 (goods comments, keyed
            // by COMMODITY_ID) set a query; any other value leaves all three strings empty.
            string sql = "";
            string columnName = "";
            string contentKey = "";
            switch (queryType)
            {
                case 1:
                    // columnName and contentKey record which score and text columns the chosen
                    // view uses, so the tag counts below can be written once for both views.
                    sql = string.Format("SELECT * FROM COOP_MERCHANT.V_COMMENT WHERE COMMENT_ISVALID = 1 AND SELLER_ID = {0}", queryWhere);
                    columnName = "COMMENT_SCORE";
                    contentKey = "COMMENT_CONTENT";
                    break;

                case 2:
                    sql = string.Format("SELECT * FROM COOP_MERCHANT.V_MALLCOMMENT WHERE ISVALID = 1 AND COMMODITY_ID = {0}", queryWhere);
                    columnName = "MALLCOMMENT_SCORE";
                    contentKey = "MALLCOMMENT_CONTENT";
                    break;
            }
            DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.COMMENT(transaction).ExecuteDataTable(sql, null, 0, 0);

            new SuperMap.RealEstate.Coop.Merchant.Business.COMMENT(transaction).ExecuteNonQuery(sql, null);

            int allCount = dt.Rows.Count; //全部评论数 
            // The split at 3 matches the good and bad filters in GetCommentList and
            // GetMallCommentList: a score of exactly 3 counts as good, 2.9 as bad.
            int rightCount = dt.Select(columnName + ">= 3").Length; //好评数量
            int badCount = dt.Select(columnName + "< 3").Length; //差评数量
            int imageCount = dt.Select("IMAGECOUNT > 0").Length; //有图的数量
            // LIKE with % on both sides counts every comment whose text contains the phrase
            // anywhere, not just at the start.
            int betterCount = dt.Select(contentKey + " LIKE '%味道好%'").Length; //味道好的关键词
            int badCount1 = dt.Select(contentKey + " LIKE '%不好吃%'").Length;  //不好吃关键词

            // Builds a fresh in-memory table of fixed tag rows, so the result always has six rows
            // even when the query found no comments.
            DataTable tagDT = new DataTable();

            tagDT.Columns.Add("Id", typeof(int));
            tagDT.Columns.Add("TagName", typeof(string));
            tagDT.Columns.Add("Count", typeof(int));
            tagDT.Columns.Add("IsKeyWord", typeof(string));

            // Ids 0 to 3 line up with the tagType values accepted by the list methods (0 means no
            // filter, 1 good, 2 bad, 3 with images); IsKeyWord is 1 only for the two rows counted
            // by text matching.
            tagDT.Rows.Add(0, "全部", allCount, 0);
            tagDT.Rows.Add(1, "好评", rightCount, 0);
            tagDT.Rows.Add(2, "差评", badCount, 0);
            tagDT.Rows.Add(3, "有图", imageCount, 0);
            tagDT.Rows.Add(4, "味道好", betterCount, 1);
            tagDT.Rows.Add(5, "不好吃", badCount1, 1);
            return tagDT;
        }

        /// <summary>
        ///  获取评价列表
        /// </summary>
        /// <param name="totalCount"></param>
        /// <param name="sellerId"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagType"></param>
        /// <param name="sorts"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static DataTable GetCommentList(Transaction transaction, ref int totalCount, int? sellerId, string keyWord = null, int? tagType = null,
            string sorts = "CREATE_DATE DESC", int pageSize = 10, int pageIndex = 1)
        {
            // Worked example: pageSize 10 and pageIndex 2 give start 20 and end 10, which are
            // passed to GetPageSql as end then start, that is 10 and 20.
            int start = pageSize * pageIndex;
            int end = (pageIndex - 1) * pageSize;

            string strQuery = "";

            if (sellerId != null)
            {
                // The fragment begins with AND so it can be appended directly after the fixed
                // COMMENT_ISVALID = 1 condition; with no sellerId the list spans all sellers.
                strQuery = "AND SELLER_ID = " + sellerId;
            }
            //根据tagType判断筛选条件
            if (tagType != null && tagType != default(int))
            {
                // Null or 0 adds no filter, and values other than 1, 2 and 3 fall through the
                // switch and add nothing either.
                switch (tagType)
                {
                    case 1://好评
                        strQuery += " AND COMMENT_SCORE >= 3 ";
                        break;

                    case 2://差评
                        strQuery += " AND COMMENT_SCORE < 3 ";
                        break;

                    case 3://有图
                        strQuery += " AND IMAGECOUNT > 0 ";
                        break;
                }
            }

            //根据关键字筛选
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Doubling single quotes keeps the keyword inside the quoted LIKE literal when it
                // contains an apostrophe.
                strQuery += " AND COMMENT_CONTENT LIKE '%" + keyWord.Replace("'", "''") + "%'";
            }
            //查询出总数
            var sql1 = string.Format(@"
                SELECT
                    Count(0) AS Count
                FROM COOP_MERCHANT.V_COMMENT  A
                WHERE COMMENT_ISVALID = 1 {0}", strQuery);
            // Uses the same WHERE fragment as the page query, so totalCount covers all matching
            // rows regardless of page; a COUNT query returns one row, so Rows[0] exists.
            totalCount = TypeParseExtenions.TryParseToInt(new COMMENT(transaction).ExecuteDataTable(sql1, null, 0, 0).Rows[0]["Count"], 0);

            // Any sort text with characters other than letters, digits, underscore, whitespace,
            // comma or dot is replaced by the default, since it is placed into ORDER BY as it
            // stands.
            if (string.IsNullOrEmpty(sorts) || !Regex.IsMatch(sorts, @"^[\w\s,\.]+$"))
                sorts = "CREATE_DATE DESC";
            // NVL gives anonymous or unknown members the display name 游客, and CREATE_DATE comes
            // back as yyyy-MM-dd text rather than a date value.
            string sql = string.Format("SELECT COMMENT_ID, COMMENT_CONTENT, COMMENT_SCORE, ISANONYMOUS , nvl(MEMBERSHIP_NAME ,'游客') as MEMBERSHIP_NAME,\r\n                        MEMBERSHIP_LEVEL,HEADIMAGEURL,SALEBILL_ID ,IMAGECOUNT,To_char(CREATE_DATE ,'yyyy-MM-dd') as CREATE_DATE \r\n                 FROM COOP_MERCHANT.V_COMMENT WHERE COMMENT_ISVALID = 1 {0} ORDER BY {1}", strQuery, sorts);

            sql = CommonHelper.GetPageSql(sql, end, start);
            return new COMMENT(transaction).ExecuteDataTable(sql, null, 0, 0);
        }

        /// <summary>
        /// 提交商品评价
        /// </summary>
        /// <param name="isAnonymous"></param>
        /// <param name="mallOrderDetailId"></param>
        /// <param name="goodsId"></param>
        /// <param name="membershipId"></param>
        /// <param name="wechatOpenId"></param>
        /// <param name="wechatUnionId"></param>
        /// <param name="commentContent"></param>
        /// <param name="commentScore"></param>
        /// <param name="imageArr"></param>
        /// <returns></returns>
        public static bool AddMallComment(Transaction transaction, ref int resultCode, ref string resultDesc, int? isAnonymous = 1, int? mallOrderDetailId = null, int? goodsId = null, int? membershipId = null,
            string wechatOpenId = null, string wechatUnionId = null, string commentContent = null, double? commentScore = null, string imageArr = null)
        {
            // Unlike AddComment, this version reports failures through resultCode and resultDesc
            // (104 for a bad order detail or order, 100 on success) and returns false before
            // anything is inserted.
            MALLCOMMENT mallComment = new MALLCOMMENT(transaction);
            if (membershipId != null)
            {
                SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP membership = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(transaction);
                membership.MEMBERSHIP_ID = TypeParseExtenions.TryParseToInt(membershipId, 0);
                // Member name and type are copied only when the member row exists; otherwise
                // MEMBERSHIP_ID stays unset on the comment.
                if (membership.Select())
                {
                    mallComment.MEMBERSHIP_ID = membership.MEMBERSHIP_ID;
                    mallComment.MEMBERSHIP_NAME = membership.MEMBERSHIP_NAME;
                    mallComment.MEMBERSHIP_TYPE = membership.MEMBERSHIP_TYPE;//会员类型
                }
            }
            //商品名称和商品ID  查
            SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDERDETAIL malldetail = new SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDERDETAIL(transaction);
            malldetail.AddSearchParameter("MALLORDERDETAIL_ID", mallOrderDetailId);
            // The order detail supplies the goods, supplier, owner unit and order IDs for the
            // comment; without it there is nothing to attach the comment to.
            if (!malldetail.Search())
            {
                resultCode = 104;
                resultDesc = "订单明细有误!";
                return false;
            }
            mallComment.COMMODITY_ID = malldetail.GOODS_ID;
            mallComment.COMMODITY_NAME = malldetail.GOODS_NAME;
            //供货商   查不到商品的话  就不查
            if (!mallComment.SUPPLIER_ID.HasValue)
            {
                // The HasValue checks look at the new comment, not the detail, so supplier and
                // owner unit fields are only filled while the comment has none.
                mallComment.SUPPLIER_ID = malldetail.SUPPLIER_ID;
                mallComment.SUPPLIER_NAME = malldetail.SUPPLIER_NAME;
            }
            if (!mallComment.OWNERUNIT_ID.HasValue)
            {
                mallComment.OWNERUNIT_ID = malldetail.OWNERUNIT_ID;
                mallComment.OWNERUNIT_NAME = malldetail.OWNERUNIT_NAME;
            }
            //订单id都放这，订单表不需要关联商品表
            mallComment.SALEBILL_ID = malldetail.MALLORDER_ID; //订单ID
            SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDER mallorder = new SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDER(transaction);
            mallorder.MALLORDER_ID = malldetail.MALLORDER_ID;
            // The order lookup is needed for MALLORDER_CODE, which is stored as SALEBILL_CODE next
            // to the order ID.
            if (!mallorder.Select())
            {
                resultCode = 104;
                resultDesc = "订单信息有误!";
                return false;
            }
            mallComment.SALEBILL_CODE = mallorder.MALLORDER_CODE;
            mallComment.ISANONYMOUS = isAnonymous;
            mallComment.ISVALID = 1;
            mallComment.MALLCOMMENT_CONTENT = commentContent;
            // A missing score defaults to 5 here, whereas AddComment falls back to 0.
            mallComment.MALLCOMMENT_SCORE = TypeParseExtenions.TryParseToDouble(commentScore, 5);
            if (!string.IsNullOrEmpty(wechatOpenId))
                mallComment.WECHAT_OPENID = wechatOpenId;
            if (!string.IsNullOrEmpty(wechatUnionId))
                mallComment.USER_UNIONID = wechatUnionId;
            mallComment.CREATE_DATE = DateTime.Now;
            mallComment.MALLCOMMENT_PID = -1;  //回复的评价  默认-1 确认值
            mallComment.Insert();
            if (!string.IsNullOrEmpty(imageArr))
            {
                // As in AddComment, this runs after Insert because it needs the generated
                // MALLCOMMENT_ID.
                CommonHelper.AddImageByFile(transaction, imageArr, mallComment.MALLCOMMENT_ID.Value, "COOP_MERCHANT.T_MALLCOMMENT", 3000);//添加图片
            }

            //更新 订单明细 单个评价状态
            new SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDERDETAIL(transaction).ExecuteNonQuery(
                string.Format(@"UPDATE MOBILESERVICE_PLATFORM.T_MALLORDERDETAIL
                    SET COMMENT_STATE = 1 
                    WHERE MALLORDER_ID = {0} AND 
                        GOODS_ID = {1}"
                    , mallComment.SALEBILL_ID, mallComment.COMMODITY_ID), null);
            //更新订单状态
            new SuperMap.RealEstate.MobileServicePlatform.Business.MALLORDERDETAIL(transaction).ExecuteNonQuery(
                string.Format(@"UPDATE MOBILESERVICE_PLATFORM.T_MALLORDER  
                    SET COMMENT_STATE = 1 
                    WHERE MALLORDER_ID = {0}", mallComment.SALEBILL_ID), null);

            //计算评论数 更新商品
            var mallCommentList = new MALLCOMMENT(transaction).ExecuteDataTable(
                string.Format(@"SELECT MALLCOMMENT_SCORE 
                    FROM COOP_MERCHANT.T_MALLCOMMENT 
                    WHERE ISVALID = 1 AND COMMODITY_ID = {0}",
                goodsId),
                null, 0, 0);
            // The count and average come from all valid comments for goodsId, read after the
            // insert on the same transaction.
            int commentCounts = mallCommentList.Rows.Count;
            //计算平均分
            decimal averageScore = TypeParseExtenions.TryParseToDecimal(mallCommentList.Compute("SUM(MALLCOMMENT_SCORE)", "TRUE"), 0) / commentCounts;
            // The goods row is addressed by MALLGOODS_ID = goodsId, the same argument used to
            // select the comments that were counted.
            new MALLGOODS(transaction).ExecuteNonQuery(
                string.Format(@"UPDATE COOP_MERCHANT.T_MALLGOODS
                    SET COMMENT_COUNT= {0},
                        COMMENT_SCORE = {1}
                    WHERE MALLGOODS_ID = {2}", commentCounts, averageScore, goodsId), null);
            resultCode = 100;
            resultDesc = "此订单评价提交成功";
            return true;
        }

        /// <summary>
        /// 查询商品评价
        /// </summary>
        /// <param name="totalCount"></param>
        /// <param name="goodsId"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagType"></param>
        /// <param name="sorts"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static DataTable GetMallCommentList(Transaction transaction, ref int totalCount, int? goodsId, string keyWord = null, int? tagType = null,
            string sorts = "CREATE_DATE DESC", int pageSize = 10, int pageIndex = 1)
        {
            // Same structure as GetCommentList but against V_MALLCOMMENT, whose validity and score
            // columns are ISVALID and MALLCOMMENT_SCORE.
            string strQuery = "";

            if (goodsId != null)
            {
                // Starts with AND so it can follow ISVALID = 1 directly; without goodsId every
                // goods comment is listed.
                strQuery = "AND COMMODITY_ID = " + goodsId;
            }
            //根据tagType判断筛选条件
            if (tagType != null && tagType != default(int))
            {
                // tagType null or 0 means no score or image filter; 1 keeps scores of 3 and above,
                // 2 below 3, 3 only comments with images, others add nothing.
                switch (tagType)
                {
                    case 1://好评
                        strQuery += " AND MALLCOMMENT_SCORE >= 3 ";
                        break;

                    case 2://差评
                        strQuery += " AND MALLCOMMENT_SCORE < 3 ";
                        break;

                    case 3://有图
                        strQuery += " AND IMAGECOUNT > 0 ";
                        break;
                }
            }

            //根据关键字筛选
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes in the keyword are doubled so the value stays inside the LIKE
                // literal.
                strQuery += " AND MALLCOMMENT_CONTENT LIKE '%" + keyWord.Replace("'", "''") + "%'";
            }
            //查询出总数
            var sql1 = string.Format(@"
                SELECT
                    Count(0) AS Count
                FROM COOP_MERCHANT.V_MALLCOMMENT  A
                WHERE ISVALID = 1 {0}", strQuery);
            // totalCount is taken before paging and uses the same filters, so it reports every
            // match, not just the current page.
            totalCount = TypeParseExtenions.TryParseToInt(new MALLCOMMENT(transaction).ExecuteDataTable(sql1, null, 0, 0).Rows[0]["Count"], 0);

            // Sort text is only used when it consists of word characters, whitespace, commas and
            // dots; otherwise the default newest-first order applies.
            if (string.IsNullOrEmpty(sorts) || !Regex.IsMatch(sorts, @"^[\w\s,\.]+$"))
                sorts = "CREATE_DATE DESC";
            string sql = string.Format(@"SELECT 
                    MALLCOMMENT_ID,MALLCOMMENT_CONTENT,MALLCOMMENT_SCORE,ISANONYMOUS,
                    NVL(MEMBERSHIP_NAME , '游客') AS MEMBERSHIP_NAME,MEMBERSHIP_LEVEL,
                    SALEBILL_ID,HEADIMAGEURL,IMAGECOUNT,TO_CHAR(CREATE_DATE ,'YYYY-MM-DD') 
                    AS CREATE_DATE 
                FROM 
                    COOP_MERCHANT.V_MALLCOMMENT
                WHERE 
                    ISVALID = 1 {0} ORDER BY {1}"
            , strQuery, sorts);

            // pageIndex is 1-based: page 1 with size 10 passes 0 and 10 to GetPageSql, page 3
            // passes 20 and 30.
            int start = pageSize * pageIndex;
            int end = (pageIndex - 1) * pageSize;
            sql = CommonHelper.GetPageSql(sql, end, start);

            return new MALLCOMMENT(transaction).ExecuteDataTable(sql, null, 0, 0);
        }
    }
}
