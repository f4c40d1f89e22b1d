// BusinessProcessHelper: the approval list of a service area (live, below the push-message types),
// a process's detail by its accept code, and deleting a workflow process, which also ends its
// workflow instance; a goods application is filed with its approval case, approved only forward
// from the step seen and rejected back.
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Classes in the "Database" collection run one after another rather than in parallel, and each
    /// one takes the shared DatabaseFixture through its constructor.
    /// </summary>
    [Collection("Database")]
    public class BusinessProcessHelperTests
    {
        /// <summary>
        /// Every seeding statement and every helper call goes through this one fixture transaction,
        /// so the helpers see rows this test inserted but never committed.
        /// </summary>
        private readonly Transaction _transaction;

        public BusinessProcessHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ProcessIsListedReadAndDeletedWithItsWorkflow()
        {
            // Area 9078001 gives the approval rows an area to refer to, and workflow instance
            // 9078001 starts in state 1 so that the delete below visibly drops it to 0.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9078001, 'area 78')");
            _transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_INSTANCE.T_PROINST (PROINST_ID, PROINST_STATE) VALUES (9078001, 1)");
            // Only the first row should be listed for area 9078001. The second shares the area and
            // state 1000 but has operation type 12, and the third has state 0; the first matches
            // even though its SERVERPART_IDS holds two ids.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL (BUSINESSAPPROVAL_ID, BUSINESSPROCESS_ID, OPERATION_TYPE, PROINST_ID, BUSINESSAPPROVAL_STATE,
                    SERVERPART_IDS, BUSINESSAPPROVAL_DESC, ACCEPT_CODE, BUSINESS_STARTDATE) VALUES
                (9078001, 9078001, 6, 9078001, 1000, '9078000,9078001', 'tea change', '100200', 20240305100000),
                (9078002, 9078002, 12, NULL, 1000, '9078001', 'message', NULL, 20240305100000),
                (9078003, 9078003, 6, NULL, 0, '9078001', 'deleted', NULL, 20240305100000)");

            int total = 0;
            // Serverpart_IDS is a single id that must match inside a stored comma list. The same
            // search object is reused after the delete.
            var search = new SearchModel<BusinessProcessModel> { SearchParameter = new BusinessProcessModel { Serverpart_IDS = "9078001" }, PageIndex = 1, PageSize = 10 };
            var process = Assert.Single(BusinessProcessHelper.GetBusinessProcessList(_transaction, ref total, search, null));
            Assert.Equal(9078001, process.BusinessApproval_ID);
            // The listed accept code is not the stored '100200'. It is the business process id
            // joined to the operation type with a dash: 9078001 and 6 give "9078001-6".
            Assert.Equal("9078001-6", process.Accept_Code);

            // The detail lookup takes the stored accept code "100200", not the composed one from
            // the list.
            BusinessProcessModel detail = BusinessProcessHelper.GetBusinessProcessDetail(_transaction, 9078001, "100200");
            Assert.Equal("tea change", detail.BusinessProcess_Desc);
            Assert.Equal(1000, detail.BusinessProcess_State);

            // Delete receives the composed "9078001-6". The workflow row still exists afterwards
            // with state 0, and the -1 fallback of TryParseToInt keeps an unparseable value apart
            // from a real 0.
            Assert.True(BusinessProcessHelper.DeleteBusinessProcess(_transaction, 9078001, process.Accept_Code));
            Assert.Equal(0, _transaction.ExecuteDataTable("SELECT PROINST_STATE FROM WORKFLOW_INSTANCE.T_PROINST WHERE PROINST_ID = 9078001").Rows[0][0].TryParseToInt(-1));
            // The same search that found the process now returns nothing, so the deleted approval
            // leaves the list.
            Assert.Empty(BusinessProcessHelper.GetBusinessProcessList(_transaction, ref total, search, null));
        }

        [Fact]
        public void CommodityApplicationIsFiledApprovedForwardAndRejectedBack()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9078101, 'area 78b')");
            // The shop belongs to area 9078101, and its short name reappears in the filed process
            // description.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME, SHOPTRADE) VALUES (9078101, 9078101, 'shop 78', '9078')");
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, BUSINESSMAN_ID) VALUES (9078101, 'clerk', 9078101)");
            // failure starts empty and is passed by ref, so it holds the message from the last
            // call that failed.
            string failure = "";
            // The lookup below expects this filing to produce a process with DEPT_ID 9078101, and
            // an approval for area 9078101 with accept code '6-100100'.
            Assert.True(BusinessProcessHelper.CreateCommodityProInst(_transaction, ref failure, "new goods", 9078101, 100100, 9078101, "9078101",
                new List<SaleCommodityModel> { new SaleCommodityModel { COMMODITY_NAME = "tea", COMMODITY_BARCODE = "9078101", COMMODITY_BUSINESS_ID = 9078101 } }, null));
            // The query joins the process to its approval through BUSINESSPROCESS_ID =
            // HIGHWAYPROINST_ID. Rows[0] throws if nothing was filed.
            DataRow process = _transaction.ExecuteDataTable(@"SELECT P.HIGHWAYPROINST_ID, P.HIGHWAYPROINST_DESC, A.BUSINESSAPPROVAL_STATE FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST P, PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL A
                WHERE P.DEPT_ID = 9078101 AND A.BUSINESSPROCESS_ID = P.HIGHWAYPROINST_ID AND A.ACCEPT_CODE = '6-100100' AND A.SERVERPART_ID = 9078101").Rows[0];
            // The description is the shop short name followed by a fixed bracketed suffix, not the
            // "new goods" text passed in.
            Assert.Equal("shop 78【新增商品】", process[1]);
            // A newly filed application's approval sits in state 2000.
            Assert.Equal(2000, process[2].TryParseToInt());
            int id = process[0].TryParseToInt();

            // With the approval at 2000, a call whose last argument is also 2000 is refused and
            // failure receives the fixed message. The next call passes with 3000.
            Assert.False(BusinessProcessHelper.ApproveCommodityProInst(_transaction, ref failure, id, 9078101, "ok", 1, 2000));
            Assert.Equal("当前环节已变更，请刷新后再操作！", failure);
            Assert.True(BusinessProcessHelper.ApproveCommodityProInst(_transaction, ref failure, id, 9078101, "ok", 1, 3000));
            // The "back" call with 0 and 1000 returns the process to step 1000.
            Assert.True(BusinessProcessHelper.ApproveCommodityProInst(_transaction, ref failure, id, 9078101, "back", 0, 1000));
            // The Oracle || operator builds "next id/state" in a single value. Both must read 1000
            // after the rejection, and the process id is bound as @id.
            Assert.Equal("1000/1000", _transaction.ExecuteDataTable("SELECT P.HIGHWAYPROINST_NEXTID || '/' || A.BUSINESSAPPROVAL_STATE FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST P, PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL A WHERE P.HIGHWAYPROINST_ID = @id AND A.BUSINESSPROCESS_ID = P.HIGHWAYPROINST_ID AND A.SERVERPART_ID = 9078101",
                new Dictionary<string, object> { { "id", id } }).Rows[0][0]);
        }
    }
}
