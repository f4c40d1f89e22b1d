/*
 * Checks PERMISSIONAPPLYDETAILHelper on one application id. Details are batch-saved, listed with a
 * filter and a sort, and one detail is edited and then deleted. The List method runs the same
 * query before and after the delete so the results can be compared. A final batch save of the
 * deleted row must fail.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PERMISSIONAPPLYDETAILHelperTests
    {
        private const int Apply = 9000145;
        private readonly Transaction _transaction;

        public PERMISSIONAPPLYDETAILHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Lists details of Apply whose SERVERPART_NAME contains "north", sorted by SERVERPART_ID.
        /// The unknown NOPE key in the comma-separated key list is expected to be skipped without
        /// breaking the query.
        /// </summary>
        private List<PERMISSIONAPPLYDETAILModel> List()
        {
            int total = 0;
            return PERMISSIONAPPLYDETAILHelper.GetPERMISSIONAPPLYDETAILList(_transaction, ref total, new SearchModel<PERMISSIONAPPLYDETAILModel>
            {
                SearchParameter = new PERMISSIONAPPLYDETAILModel { PERMISSIONAPPLY_ID = Apply }, keyWord = new KeyWord { Key = "NOPE,SERVERPART_NAME", Value = "north" },
                SortStr = "SERVERPART_ID", PageIndex = 1, PageSize = 10
            });
        }

        [Fact]
        public void DetailListIsSavedFoundAndDeleted()
        {
            Assert.True(PERMISSIONAPPLYDETAILHelper.SynchroDetailList(_transaction, new List<PERMISSIONAPPLYDETAILModel>
            {
                new PERMISSIONAPPLYDETAILModel { PERMISSIONAPPLY_ID = Apply, SERVERPART_ID = 2, SERVERPART_NAME = "north B", PERMISSIONAPPLYDETAIL_TYPE = 1 },
                new PERMISSIONAPPLYDETAILModel { PERMISSIONAPPLY_ID = Apply, SERVERPART_ID = 1, SERVERPART_NAME = "north A", PERMISSIONAPPLYDETAIL_TYPE = 1 },
                new PERMISSIONAPPLYDETAILModel { PERMISSIONAPPLY_ID = Apply, SERVERPART_ID = 3, SERVERPART_NAME = "south" }
            }));
            var list = List();
            // The south row fails the keyword. The two north rows come back as 1, 2 although they
            // were saved as 2, 1, so the sort is applied.
            Assert.Equal(new int?[] { 1, 2 }, list.Select(d => d.SERVERPART_ID));

            list[0].USER_PASSPORT = "user1";
            Assert.True(PERMISSIONAPPLYDETAILHelper.SynchroPERMISSIONAPPLYDETAIL(_transaction, list[0]));
            Assert.Equal("user1", PERMISSIONAPPLYDETAILHelper.GetPERMISSIONAPPLYDETAILDetail(_transaction, list[0].PERMISSIONAPPLYDETAIL_ID.Value).USER_PASSPORT);
            Assert.True(PERMISSIONAPPLYDETAILHelper.DeletePERMISSIONAPPLYDETAIL(_transaction, list[0].PERMISSIONAPPLYDETAIL_ID));
            // After the delete only area 2 remains, so the row is gone from the list.
            Assert.Equal(new int?[] { 2 }, List().Select(d => d.SERVERPART_ID));
            // Batch-saving the deleted detail again, with its old id, returns false.
            Assert.False(PERMISSIONAPPLYDETAILHelper.SynchroDetailList(_transaction, new List<PERMISSIONAPPLYDETAILModel> { list[0] }));
        }
    }
}
