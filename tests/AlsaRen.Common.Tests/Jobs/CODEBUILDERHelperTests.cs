// CODEBUILDERHelper: code-builder entries saved, shown as a nested list under a parent with the
// state filter and control order, and disabled on delete.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CODEBUILDERHelperTests
    {
        private readonly Transaction _transaction;

        public CODEBUILDERHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void EntriesNestUnderTheirParentAndAreDisabled()
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_CODEBUILDER (CODEBUILDER_ID, CODEBUILDER_PID, CODEBUILDER_STATE, CONTROL_INDEX, CONTROL_ID) VALUES
                (9541001, -1, 1, 1, 'page'), (9541002, 9541001, 1, 2, 'name box'), (9541003, 9541001, 1, 1, 'code box'), (9541004, 9541001, 0, 3, 'old box')");
            var page = Assert.Single(CODEBUILDERHelper.GetNestingCODEBUILDERList(_transaction, "9541001", null, "1", ""));
            Assert.Equal("page", page.node.CONTROL_ID);
            Assert.Equal(new[] { "code box", "name box" }, page.children.Select(c => c.node.CONTROL_ID));

            var edited = CODEBUILDERHelper.GetCODEBUILDERDetail(_transaction, 9541002);
            edited.CONTROL_VALUE = "Name";
            Assert.True(CODEBUILDERHelper.SynchroCODEBUILDER(_transaction, edited));
            Assert.Equal("Name", CODEBUILDERHelper.GetCODEBUILDERDetail(_transaction, 9541002).CONTROL_VALUE);
            Assert.False(CODEBUILDERHelper.SynchroCODEBUILDER(_transaction, new CODEBUILDERModel { CODEBUILDER_ID = -9541001 }));

            Assert.True(CODEBUILDERHelper.DeleteCODEBUILDER(_transaction, 9541002));
            page = Assert.Single(CODEBUILDERHelper.GetNestingCODEBUILDERList(_transaction, "9541001", null, "1", ""));
            Assert.Equal("code box", Assert.Single(page.children).node.CONTROL_ID);
        }
    }
}
