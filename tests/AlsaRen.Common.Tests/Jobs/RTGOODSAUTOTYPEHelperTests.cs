/*
 * Drives a batch of goods-to-type links through an approval process: apply, approve or reject,
 * then list, check and soft-delete. Apply builds one approval model plus item rows and returns
 * that same model, which ApplyRTGoodsAutoTypeProinst fills with its id and accept code. The test
 * inserts one approval route for a random operation type, valid at state 2000 and leading to 9000,
 * so approving at the wrong state is refused, approving at 2000 closes the process, and a later
 * reject of a closed process is refused. A second batch under the same route is rejected, which
 * moves it to state 3000 and leaves its item at status 0.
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
    public class RTGOODSAUTOTYPEHelperTests
    {
        private readonly Transaction _transaction;

        public RTGOODSAUTOTYPEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Every item gets the same goods type and staff name "zhao"; APPROVE_STATUS starts at 1,
        /// but the apply call is expected to reset it.
        /// </summary>
        private BUSINESSAPPROVALModel Apply(int opType, int goodsType, params int[] commodities)
        {
            var batch = new RTGoodsAutoTypeProinstModel
            {
                BusinessApprovalModel = new BUSINESSAPPROVALModel { OPERATION_TYPE = opType, BUSINESSPROCESS_ID = 5 },
                RtGoodsAutoTypeList = commodities.Select(c => new RTGOODSAUTOTYPEModel { GOODSAUTOTYPE_ID = goodsType, SELLERCOMMODITY_ID = c, STAFF_NAME = "zhao", APPROVE_STATUS = 1 }).ToList()
            };
            Assert.True(RTGOODSAUTOTYPEHelper.ApplyRTGoodsAutoTypeProinst(_transaction, batch));
            // Returns the approval model the helper filled in, whose BUSINESSAPPROVAL_ID the test
            // reads.
            return batch.BusinessApprovalModel;
        }

        [Fact]
        public void BatchIsAppliedApprovedRejectedAndDeleted()
        {
            // A random operation type from 9000000 to 9899999 keeps the route row apart from other
            // data; the goods type is op + 1.
            int op = new Random().Next(9000000, 9900000), goodsType = op + 1;
            // Route for this operation type: valid at state 2000, NEXT_STATE 9000.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_APPROVALROUTE (APPROVALROUTE_ID, OPERATION_TYPE, APPROVALROUTE_STATE, APPROVALROUTE_VALID, APPROVALROUTE_NAME, NEXT_STATE) VALUES (@id, @op, 2000, 1, 'check', 9000)",
                new Dictionary<string, object> { { "id", op }, { "op", op } });
            BUSINESSAPPROVALModel approval = Apply(op, goodsType, 71, 72);
            // The accept code joins the operation type and BUSINESSPROCESS_ID 5, for example
            // 9000123-5.
            Assert.Equal(op + "-5", approval.ACCEPT_CODE);
            List<RTGOODSAUTOTYPEModel> items = RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetailBy(_transaction, approval.BUSINESSAPPROVAL_ID.Value);
            Assert.Equal(2, items.Count);
            // After applying, each item is active (status 1), but none is approved yet.
            Assert.All(items, i => { Assert.NotEqual((short?)1, i.APPROVE_STATUS); Assert.Equal((short)1, i.RTGOODSAUTOTYPE_STATUS); });

            string msg = "";
            // State 1000 does not match the route's 2000, so the approval is refused with the
            // expected message.
            Assert.False(RTGOODSAUTOTYPEHelper.ApproveRTGoodsAutoTypeProinst(_transaction, approval.BUSINESSAPPROVAL_ID.Value, 1000, "ok", 1, "boss", null, ref msg));
            Assert.Equal("流程环节已发生变化，请重新打开流程！", msg);
            // Approving at the matching state 2000 succeeds, marks every item approved and moves
            // the process to NEXT_STATE 9000.
            Assert.True(RTGOODSAUTOTYPEHelper.ApproveRTGoodsAutoTypeProinst(_transaction, approval.BUSINESSAPPROVAL_ID.Value, 2000, "ok", 1, "boss", null, ref msg));
            Assert.All(RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetailBy(_transaction, approval.BUSINESSAPPROVAL_ID.Value), i => Assert.Equal((short)1, i.APPROVE_STATUS));
            Assert.Equal(9000, BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, approval.BUSINESSAPPROVAL_ID.Value).BUSINESSAPPROVAL_STATE);
            // The process is already at 9000, so a reject is refused with the expected message.
            Assert.False(RTGOODSAUTOTYPEHelper.RejectRTGoodsAutoTypeProinst(_transaction, approval.BUSINESSAPPROVAL_ID.Value, 1, "boss", "no", 1000, ref msg));
            Assert.Equal("流程已办结，无法进行此操作！", msg);

            // Commodity 72 is linked to goodsType and 73 is not.
            Assert.True(RTGOODSAUTOTYPEHelper.CheckIsExistGoods(_transaction, goodsType, 72));
            Assert.False(RTGOODSAUTOTYPEHelper.CheckIsExistGoods(_transaction, goodsType, 73));
            int total = 0;
            var found = RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEList(_transaction, ref total, new SearchModel<RTGOODSAUTOTYPEModel>
            {
                SearchParameter = new RTGOODSAUTOTYPEModel { GOODSAUTOTYPE_ID = goodsType, SELLERCOMMODITY_ID = 71 }, keyWord = new KeyWord { Key = "STAFF_NAME,NO_COLUMN", Value = "zha" }, PageIndex = 1, PageSize = 10
            });
            RTGOODSAUTOTYPEModel first = Assert.Single(found);
            // Delete takes a comma-separated id list; the non-numeric "x" must not stop the real
            // id from being removed.
            Assert.True(RTGOODSAUTOTYPEHelper.DeleteRTGOODSAUTOTYPE(_transaction, "x, " + first.RTGOODSAUTOTYPE_ID));
            // The deleted link still exists, with status 0.
            Assert.Equal((short)0, RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetail(_transaction, first.RTGOODSAUTOTYPE_ID.Value).RTGOODSAUTOTYPE_STATUS);
            // Expected true for goodsType, which still holds commodity 72's link.
            Assert.True(RTGOODSAUTOTYPEHelper.CheckRtGoodsAutoType(_transaction, goodsType));

            // A new batch under the same route starts again at state 2000.
            BUSINESSAPPROVALModel second = Apply(op, goodsType + 1, 74);
            // Rejecting at state 2000 succeeds, moves the process to 3000 and sets the item's
            // status to 0.
            Assert.True(RTGOODSAUTOTYPEHelper.RejectRTGoodsAutoTypeProinst(_transaction, second.BUSINESSAPPROVAL_ID.Value, 1, "boss", "no", 1000, ref msg));
            Assert.Equal(3000, BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, second.BUSINESSAPPROVAL_ID.Value).BUSINESSAPPROVAL_STATE);
            Assert.Equal((short)0, Assert.Single(RTGOODSAUTOTYPEHelper.GetRTGOODSAUTOTYPEDetailBy(_transaction, second.BUSINESSAPPROVAL_ID.Value)).RTGOODSAUTOTYPE_STATUS);
        }
    }
}
