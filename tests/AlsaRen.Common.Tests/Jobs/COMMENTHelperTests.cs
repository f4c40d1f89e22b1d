/*
 * Seeds a goods delivery and its acceptance, both in state 3000, then adds a comment with a main
 * score and one typed score. The comment produces two rows found by acceptance id. The test checks
 * the scores, the supplier and warehouse copied from the acceptance, and that both the acceptance
 * and the delivery move to 5000. A delete then sets COMMENT_STATE to 0, and a save with an id that
 * does not exist returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COMMENTHelperTests
    {
        private readonly Transaction _transaction;

        public COMMENTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AddCommentWritesMainAndTypeScoresAndMarksAcceptanceAndDeliveryCommented()
        {
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_GOODSDELIVER (GOODSDELIVER_ID, DELIVER_STATE) VALUES (9251001, 3000)");
            // The acceptance carries the supplier and warehouse that end up on the comment rows,
            // and a date whose year must survive the status change.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ACCEPTANCE (ACCEPTANCE_ID, GOODSDELIVER_ID, SUPPLIER_ID, SELLER_ID, WAREHOUSE_ID, WAREHOUSE_NAME, ACCEPTANCE_STATE, ACCEPTANCE_DATE)
                VALUES (9251001, 9251001, 9251, 92510, 9251002, 'wh251', 3000, TO_DATE('2024/03/05 14:07:09','YYYY/MM/DD HH24:MI:SS'))");

            // OrderId is the acceptance id. The main score has three decimals to show how it is
            // stored, and one typed score (type 2) comes with it.
            Assert.True(COMMENTHelper.AddComment(_transaction, new CommentParamsModel
            {
                OrderId = 9251001, memberShipId = 9251003, isAnonymous = 1, commentContent = "good", commentScore = 4.567m,
                commentTypeParams = new List<CommentTypeParamsModel> { new CommentTypeParamsModel { commentType = 2, commentScore = 3 } },
                imageArr = new List<IMAGEModel>()
            }));

            int total = 0;
            var comments = COMMENTHelper.GetCOMMENTList(_transaction, ref total, new SearchModel<COMMENTModel>
            {
                SearchParameter = new COMMENTModel { ACCEPTANCE_ID = 9251001 }, PageIndex = 1, PageSize = 10
            }).OrderBy(c => c.COMMENT_TYPE).ToList();
            Assert.Equal(2, total);
            Assert.Equal("good", comments[0].COMMENT_CONTENT);
            // The score 4.567 comes back as 4.57, two decimal places.
            Assert.Equal(4.57, comments[0].COMMENT_SCORE);
            // Supplier 9251 and warehouse 'wh251' are copied from the acceptance, not passed in
            // the parameters.
            Assert.Equal(9251, comments[0].SUPPLIER_ID);
            Assert.Equal("wh251", comments[0].WAREHOUSE_NAME);
            Assert.Equal(2, comments[1].COMMENT_TYPE);
            Assert.Equal(3, comments[1].COMMENT_SCORE);

            var acceptance = ACCEPTANCEHelper.GetACCEPTANCEDetail(_transaction, 9251001);
            // The acceptance moves from 3000 to 5000, and its date keeps the year 2024.
            Assert.Equal((short)5000, acceptance.ACCEPTANCE_STATE);
            Assert.StartsWith("2024", acceptance.ACCEPTANCE_DATE);
            // The delivery linked through GOODSDELIVER_ID also moves from 3000 to 5000.
            Assert.Equal((short)5000, GOODSDELIVERHelper.GetGOODSDELIVERDetail(_transaction, 9251001).DELIVER_STATE);

            // The deleted comment stays readable by id, with state 0.
            Assert.True(COMMENTHelper.DeleteCOMMENT(_transaction, comments[0].COMMENT_ID));
            Assert.Equal(0, COMMENTHelper.GetCOMMENTDetail(_transaction, comments[0].COMMENT_ID.Value).COMMENT_STATE);
            Assert.False(COMMENTHelper.SynchroCOMMENT(_transaction, new COMMENTModel { COMMENT_ID = 999999951 }));
        }
    }
}
