/*
 * Tests BIDHelper across the bid life cycle. It covers creation with goods and suppliers, the
 * detail view, clash checks on service area and goods, and soft deletion. It also covers approving
 * and rejecting the linked business approval, the purchase state of a seller's goods, the seller's
 * overview counts, and opening an approval case. Most tests insert rows straight into the storage
 * tables with SQL, so the helper reads known data. All calls go through the fixture's shared
 * Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BIDHelperTests
    {
        private readonly Transaction _transaction;

        public BIDHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private void Sql(string sql, int id)
        {
            _transaction.ExecuteNonQuery(sql, new Dictionary<string, object> { { "id", id } });
        }

        [Fact]
        public void BidIsCreatedShownWithAbsentSuppliersCheckedForClashesAndMarkedDeleted()
        {
            // The random id serves as service area, commodity and first supplier id, with id+1 as
            // the second supplier.
            int id = new Random().Next(9000000, 9900000);
            // These names are what CheckBID writes into its clash message below.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (@id, '竞价服务区')", id);
            Sql("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, COMMODITY_NAME) VALUES (@id, '竞价水')", id);
            var bid = new BIDModel
            {
                BID_NAME = "bid " + id, SUPPLIER_IDS = id + "," + (id + 1), SUPPLIER_NAME = "甲,乙", SERVERPART_IDS = id.ToString(),
                EFFECT_STARTDATE = "2026-05-10", EFFECT_ENDDATE = "2026-05-20", START_DATE = "2026-05-01", END_DATE = "2026-05-05",
                BIDGOODSList = new List<BIDGOODSModel> { new BIDGOODSModel { SELLERCOMMODITY_ID = id, COMMODITY_NAME = "竞价水" } }
            };
            // CreateBID sets bid.BID_ID, which every later call uses.
            Assert.True(BIDHelper.CreateBID(_transaction, bid));
            // the first supplier takes part (state 2000), the second still waits (1000)
            Sql("UPDATE SELLER_STORAGE.T_RTBID_SUPPLIER SET RTBID_SUPPLIER_STATE = 2000 WHERE SUPPLIER_ID = @id", id);

            BIDModel detail = BIDHelper.GetBIDDetail(_transaction, bid.BID_ID.Value, null);
            // A new bid reads back in state 2000, and its effect start comes back as 2026/05/10
            // 00:00:00 from the 2026-05-10 given.
            Assert.Equal(2000, detail.BID_STATE.Value);
            Assert.Equal("2026/05/10 00:00:00", detail.EFFECT_STARTDATE);
            // Only 乙, whose supplier row stays at 1000, gets the （未参加） mark.
            Assert.Equal("甲,乙（未参加）", detail.SUPPLIER_NAME);
            Assert.Equal(id, Assert.Single(detail.BIDGOODSList).SELLERCOMMODITY_ID);

            string msg;
            var check = new BidCheckReqModel
            {
                EFFECT_STARTDATE = "2026-05-20", EFFECT_ENDDATE = "2026-05-20", SERVERPART_IDS = id.ToString(),
                GoodsList = new List<BIDGOODSVMModel> { new BIDGOODSVMModel { SELLERCOMMODITY_ID = id } }
            };
            // A check on 2026-05-20, the bid's last effect day, raises no clash with it.
            Assert.True(BIDHelper.CheckBID(_transaction, check, out msg));
            check.EFFECT_ENDDATE = check.EFFECT_STARTDATE = "2026-05-10";
            // A check on 2026-05-10, its first effect day, clashes. The message names the service
            // area and commodity and ends with |.
            Assert.False(BIDHelper.CheckBID(_transaction, check, out msg));
            Assert.Equal("服务区：竞价服务区,商品：竞价水|", msg);

            // Delete keeps the row and sets BID_STATE to 0, as the detail read shows.
            Assert.True(BIDHelper.DeleteBID(_transaction, bid.BID_ID));
            Assert.Equal(0, BIDHelper.GetBIDDetail(_transaction, bid.BID_ID.Value, null).BID_STATE.Value);
        }
        [Fact]
        public void BidApprovalMovesOnlyFromTheStateSeenEndsAtTheLastStepAndIsRejectedOnce()
        {
            int op = new Random().Next(9000000, 9900000);
            // The route moves a case of operation type op from 2000 to 9000 under the name 业主审核.
            Sql(@"INSERT INTO PLATFORM_FRAMEWORK.T_APPROVALROUTE (APPROVALROUTE_ID, OPERATION_TYPE, APPROVALROUTE_STATE, NEXT_STATE, APPROVALROUTE_VALID, APPROVALROUTE_NAME)
                VALUES (@id, @id, 2000, 9000, 1, '业主审核')", op);
            var first = new BUSINESSAPPROVALModel { OPERATION_TYPE = op, BUSINESSAPPROVAL_STATE = 2000 };
            // Both cases start at 2000. The first is approved and the second rejected.
            var second = new BUSINESSAPPROVALModel { OPERATION_TYPE = op, BUSINESSAPPROVAL_STATE = 2000 };
            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, first);
            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, second);
            int id = first.BUSINESSAPPROVAL_ID.Value;

            string err = "";
            // The state passed, 1000, differs from the stored 2000, so the approval is refused
            // with a message to reopen the case.
            Assert.False(BIDHelper.ApproveBIDProinst(_transaction, id, 1000, 1, "审核人", "同意", null, ref err));
            Assert.Equal("流程环节已发生变化，请重新打开流程！", err);
            // With the matching state, the case moves to the route's next state, 9000, and logs
            // one step under the route's name.
            Assert.True(BIDHelper.ApproveBIDProinst(_transaction, id, 2000, 1, "审核人", "同意", null, ref err));
            BUSINESSAPPROVALModel done = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, id);
            Assert.Equal(9000, done.BUSINESSAPPROVAL_STATE);
            Assert.Equal("业主审核", Assert.Single(done.approveList).APPLYAPPROVE_NAME);
            // Once at 9000 the case is finished and can no longer be rejected.
            Assert.False(BIDHelper.RejectBIDProinst(_transaction, id, 1, "审核人", "退回", 1000, ref err));
            Assert.Equal("流程已办结，无法进行此操作！", err);

            // sent back to the start, the case is closed as rejected and can't be rejected again
            Assert.True(BIDHelper.RejectBIDProinst(_transaction, second.BUSINESSAPPROVAL_ID.Value, 1, "审核人", "资料不全", 1000, ref err));
            BUSINESSAPPROVALModel rejected = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, second.BUSINESSAPPROVAL_ID.Value);
            // The rejected case ends in state 3000, with the reason stored in REJECT_INFO.
            Assert.Equal(3000, rejected.BUSINESSAPPROVAL_STATE);
            Assert.Equal("资料不全", rejected.REJECT_INFO);
            Assert.False(BIDHelper.RejectBIDProinst(_transaction, second.BUSINESSAPPROVAL_ID.Value, 1, "审核人", "退回", 1000, ref err));
            Assert.Equal("流程已驳回，请勿重复操作！", err);
        }

        [Fact]
        public void GoodsAlreadyUnderAnActiveBidCannotBePurchased()
        {
            // Fixed ids from 9058101 give one service area and one seller with two commodities.
            // That seller has two bids on the area, one effective in 2024 and one in 2025.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9058101, 'area 58')");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, SELLER_ID, COMMODITY_NAME, SELLERCOMMODITY_STATE) VALUES (9058101, 9058101, 'cola', 1), (9058102, 9058101, 'tea', 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_BID (BID_ID, BID_STATE, SELLER_ID, SERVERPART_IDS, EFFECT_STARTDATE, EFFECT_ENDDATE)
                VALUES (9058101, 1, 9058101, '9058101', 20240101000000, 20241231000000), (9058102, 1, 9058101, '9058101', 20250101000000, 20251231000000)");
            // cola is tied to the 2024 bid and tea to the 2025 bid.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_BID_GOODS (BID_GOODS_ID, BID_ID, SELLERCOMMODITY_ID) VALUES (9058101, 9058101, 9058101), (9058102, 9058102, 9058102)");
            int total = 0;
            // The requested period, March 2024, overlaps only the 2024 bid, so cola gets
            // PURCHASE_STATE 0 and tea gets 1. Sorting the strings makes the result order
            // irrelevant.
            var goods = BIDHelper.GetBIDGoodsList(_transaction, ref total, new SearchModel<SELLERCOMMODITYModel> { SearchParameter = new SELLERCOMMODITYModel { SELLER_ID = 9058101 }, PageIndex = 1, PageSize = 10 },
                new BIDModel { EFFECT_STARTDATE = "2024-03-01", EFFECT_ENDDATE = "2024-03-31", SERVERPART_IDS = "9058101", SELLER_ID = 9058101 });
            Assert.Equal(new[] { "9058101:0", "9058102:1" }, goods.Select(g => g.SELLERCOMMODITY_ID + ":" + g.PURCHASE_STATE).OrderBy(x => x));
        }

        [Fact]
        public void BidOverviewCountsRunningEndedAndDecidedBidsAndNamesTheWinner()
        {
            // Three bids of one seller: one still running, ending three days ahead at midnight;
            // one past its end but still in state 2000; and one decided at 9000.
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_BID (BID_ID, BID_NAME, BID_STATE, SELLER_ID, SUPPLIER_IDS, START_DATE, END_DATE) VALUES
                (9058201, 'running', 2000, 9058201, '1,2', 20240101000000, @end), (9058202, 'ended', 2000, 9058201, '1', 20240101000000, 20240105000000),
                (9058203, 'decided', 9000, 9058201, '1,2', 20240101000000, 20240105000000)", new Dictionary<string, object> { { "end", DateTime.Now.AddDays(3).ToString("yyyyMMdd") + "000000" } });
            // This BID_RESULT 1 row names the decided bid's winner.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_BID_SUPPLIER (BID_SUPPLIER_ID, BID_ID, BID_RESULT, SUPPLIER_ID, SUPPLIER_NAME) VALUES (9058201, 9058203, 1, 9058201, 'winner')");
            // On the running bid, supplier 1 has taken part (2000) and supplier 2 has not (1000).
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_RTBID_SUPPLIER (RTBID_SUPPLIER_ID, BID_ID, SUPPLIER_ID, RTBID_SUPPLIER_STATE) VALUES (9058201, 9058201, 1, 2000), (9058202, 9058201, 2, 1000)");

            // PageSize is 1, yet TotalCount covers all three bids and bIDInModels holds two.
            BIDSEARCHMODEL overview = BIDHelper.GetBidSearchModel(_transaction, new SearchModel<BIDModel> { SearchParameter = new BIDModel { SELLER_ID = 9058201 }, PageIndex = 1, PageSize = 1 });
            // TotalCount is 3, and each of the other three counts is 1.
            Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { overview.TotalCount, overview.InBidCount, overview.SelectBidCount, overview.CompleteBidCount });
            // The running bid shows 3天 left, with 1 of 2 suppliers taking part. The past bid shows
            // as 3000 with 0小时 left and 0 of 1 supplier, though it is stored as 2000. The decided
            // bid is not in this list.
            Assert.Equal(new[] { "9058201:2000:3天:1/2", "9058202:3000:0小时:0/1" },
                overview.bIDInModels.Select(b => $"{b.BID_ID}:{b.BID_STATE}:{b.Remian}:{b.BidSupplier}/{b.TotalSupplier}").OrderBy(x => x));
            // The winner name comes from the decided bid's BID_RESULT 1 row.
            Assert.Equal("winner", overview.bIDMyModels.Single(b => b.BID_ID == 9058203).WinSupplier);
        }

        [Fact]
        public void BidApplicationOpensItsApprovalCaseAtTheFirstStep()
        {
            // ApplyBIDProinst runs with a current HttpContext built on a local request. The
            // finally below resets it to null so later tests don't see it.
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/ApplyBIDProinst", ""), new System.Web.HttpResponse(new System.IO.StringWriter()));
            try
            {
                var material = new BIDMaterialModel { businessApprovalModel = new BUSINESSAPPROVALModel { OPERATION_TYPE = 12, BUSINESSPROCESS_ID = 9058301 }, TableType = "9000", TableName = "SELLER_STORAGE.T_BID" };
                Assert.True(BIDHelper.ApplyBIDProinst(_transaction, material));
                BUSINESSAPPROVALModel filed = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, material.businessApprovalModel.BUSINESSAPPROVAL_ID.Value);
                // The accept code joins operation type 12 and process id 9058301 with a hyphen.
                Assert.Equal("12-9058301", filed.ACCEPT_CODE);
                // The new case starts at state 2000.
                Assert.Equal(2000, filed.BUSINESSAPPROVAL_STATE);
            }
            finally { System.Web.HttpContext.Current = null; }
        }
    }
}
