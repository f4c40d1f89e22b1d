// POSTDETAILHelper: entries of a post saved through SynchroPOSTDETAIL bump the post's counters
// and nest into comment trees with their like counts.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class POSTDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public POSTDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves one entry of post 9148001 under the given parent id, where -1 marks the top level,
        /// with the given type. It returns the model carrying its new id.
        /// </summary>
        private POSTDETAILModel Save(int pid, int type)
        {
            var entry = new POSTDETAILModel { POST_ID = 9148001, POSTDETAIL_PID = pid, POSTDETAIL_TYPE = type, NICK_NAME = "pd148", OPERATE_DATE = "2024/03/05 10:00:00" };
            Assert.True(POSTDETAILHelper.SynchroPOSTDETAIL(_transaction, entry));
            return entry;
        }

        [Fact]
        public void CommentsNestWithLikesAndCountOnThePost()
        {
            // The post starts with 4 comments, 0 likes and a null view count.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_POST (POST_ID, POST_COMMENTCOUNT, POST_LIKECOUNT, POST_VIEWCOUNT) VALUES (9148001, 4, 0, NULL)");
            // Two top-level entries, types 3000 and 1000, and two children of the first, types
            // 3000 and 2000.
            POSTDETAILModel comment = Save(-1, 3000);
            POSTDETAILModel reply = Save(comment.POSTDETAIL_ID.Value, 3000);
            Save(comment.POSTDETAIL_ID.Value, 2000);
            Save(-1, 1000);

            POSTModel post = POSTHelper.GetPOSTDetail(_transaction, 9148001);
            // The four saves move the post's counters from 4, 0 and null to 5, 0 and 1, so a null
            // view count is counted up from zero.
            Assert.Equal(5, post.POST_COMMENTCOUNT);
            Assert.Equal(0, post.POST_LIKECOUNT);
            Assert.Equal(1, post.POST_VIEWCOUNT);

            // The tree starts at root -1. Only the top-level 3000 entry appears, with the 3000
            // reply as its sole child. The 2000 child appears only as that comment's like count of
            // 1.
            var tree = POSTDETAILHelper.GetNestingPOSTDETAILList(_transaction, 9148001, "-1", null);
            var top = Assert.Single(tree);
            Assert.Equal(comment.POSTDETAIL_ID, top.node.POSTDETAIL_ID);
            Assert.Equal(1, top.node.POST_LIKECOUNT);
            Assert.Equal(reply.POSTDETAIL_ID, Assert.Single(top.children).node.POSTDETAIL_ID);
            // The single-entry read reports the same like count of 1 as the tree.
            Assert.Equal(1, POSTDETAILHelper.GetPOSTDETAILDetail(_transaction, comment.POSTDETAIL_ID.Value).POST_LIKECOUNT);

            int total = 0;
            var found = POSTDETAILHelper.GetPOSTDETAILList(_transaction, ref total, new SearchModel<POSTDETAILModel>
            {
                SearchParameter = new POSTDETAILModel { POST_ID = 9148001, POSTDETAIL_PIDS = comment.POSTDETAIL_ID.ToString(), OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            });
            // Both children of the comment, found through POSTDETAIL_PIDS and the same-day date
            // range, give a total of 2.
            Assert.Equal(2, total);
            // An id that matches no row returns false.
            Assert.False(POSTDETAILHelper.SynchroPOSTDETAIL(_transaction, new POSTDETAILModel { POSTDETAIL_ID = -9148001 }));
        }
    }
}
