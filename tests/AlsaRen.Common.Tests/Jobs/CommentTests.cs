/*
 * Checks seller comments and mall comments. Each added comment updates the rated row's comment
 * count and average score, and the tag and list queries count the comments. A mall comment is
 * accepted only once its order detail, order and goods all exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CommentTests
    {
        private readonly Transaction _transaction;

        public CommentTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void CommentsUpdateSellerScoreAndAreFoundByTag()
        {
            // A random seller id from 9000000 to 9999998 keeps this seller's comments apart from
            // other rows.
            int seller = new Random().Next(9000000, 9999999);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER (SERVERPARTSELLER_ID, SELLER_ID) VALUES (@id, @id)",
                new Dictionary<string, object> { { "id", seller } });
            // Scores 5 and 2 give COMMENT_COUNT 2 and SELLER_SCORE (5 + 2) / 2 = 3.5.
            Comment.AddComment(_transaction, seller, 1, null, null, "open-1", null, "味道好极了", 5);
            Comment.AddComment(_transaction, seller, 1, null, null, null, null, "一般", 2);

            var sp = _transaction.ExecuteDataTable("SELECT COMMENT_COUNT, SELLER_SCORE FROM MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER WHERE SELLER_ID = @id",
                new Dictionary<string, object> { { "id", seller } }).Rows[0];
            Assert.Equal(2, Convert.ToInt32(sp[0]));
            Assert.Equal(3.5m, Convert.ToDecimal(sp[1]));

            DataTable tags = Comment.GetCommentTag(_transaction, seller, 1);
            // The result has six tag rows. The first counts both comments, and the test pins the
            // count of every row.
            Assert.Equal(new[] { 2, 1, 1, 0, 1, 0 }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => (int)tags.Rows[i]["Count"]));

            int total = 0;
            // Filtering with 2 leaves only the comment scored 2. That comment was saved without
            // the fifth argument, and it lists a fixed member name.
            DataTable bad = Comment.GetCommentList(_transaction, ref total, seller, null, 2);
            Assert.Equal(1, total);
            Assert.Equal("一般", bad.Rows[0]["COMMENT_CONTENT"]);
            Assert.Equal("游客", bad.Rows[0]["MEMBERSHIP_NAME"]);
            // A keyword taken from the first comment's text finds only that comment.
            Assert.Equal(1, Comment.GetCommentList(_transaction, ref total, seller, "味道").Rows.Count);
        }

        [Fact]
        public void MallCommentNeedsItsOrderAndRatesTheGoods()
        {
            // The same random id serves as the order id, the detail id and the goods id.
            int id = new Random().Next(9000000, 9999999);
            int code = 0; string desc = null;
            // With no order detail, the helper refuses the comment with code 104.
            Assert.False(Comment.AddMallComment(_transaction, ref code, ref desc, 1, id, id, null, null, null, "x", 4));
            Assert.Equal(104, code);

            var p = new Dictionary<string, object> { { "id", id } };
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MALLORDERDETAIL (MALLORDERDETAIL_ID, MALLORDER_ID, GOODS_ID, GOODS_NAME) VALUES (@id, @id, @id, 'g')", p);
            // A detail without its order row is refused with the message checked next.
            Assert.False(Comment.AddMallComment(_transaction, ref code, ref desc, 1, id, id, null, null, null, "x", 4));
            Assert.Equal("订单信息有误!", desc);

            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MALLORDER (MALLORDER_ID, MALLORDER_CODE) VALUES (@id, 'MO1')", p);
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_MALLGOODS (MALLGOODS_ID) VALUES (@id)", p);
            // Once the order and goods exist, both comments are accepted and code ends at 100.
            // Goods scores 4 and 1 give a count of 2 and an average of (4 + 1) / 2 = 2.5, and the
            // order's COMMENT_STATE becomes 1.
            Assert.True(Comment.AddMallComment(_transaction, ref code, ref desc, 1, id, id, null, null, null, "好", 4));
            Assert.True(Comment.AddMallComment(_transaction, ref code, ref desc, 1, id, id, null, null, null, "差", 1));
            Assert.Equal(100, code);

            var goods = _transaction.ExecuteDataTable("SELECT COMMENT_COUNT, COMMENT_SCORE FROM COOP_MERCHANT.T_MALLGOODS WHERE MALLGOODS_ID = @id", p).Rows[0];
            Assert.Equal(2, Convert.ToInt32(goods[0]));
            Assert.Equal(2.5m, Convert.ToDecimal(goods[1]));
            Assert.Equal(1, Convert.ToInt32(_transaction.ExecuteScalar("SELECT COMMENT_STATE FROM MOBILESERVICE_PLATFORM.T_MALLORDER WHERE MALLORDER_ID = @id", p)));

            int total = 0;
            // Filtering with 1 gives one comment. Its SALEBILL_CODE is MO1, taken from the order
            // row's code.
            DataTable good = Comment.GetMallCommentList(_transaction, ref total, id, null, 1);
            Assert.Equal(1, total);
            Assert.Equal("MO1", Convert.ToString(_transaction.ExecuteScalar("SELECT SALEBILL_CODE FROM COOP_MERCHANT.T_MALLCOMMENT WHERE MALLCOMMENT_ID = @m",
                new Dictionary<string, object> { { "m", good.Rows[0]["MALLCOMMENT_ID"] } })));
        }
    }
}
