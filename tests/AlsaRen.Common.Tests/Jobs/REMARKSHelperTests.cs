// REMARKSHelper: remarks on a contract table row, their number dates read back as text, and the
// soft delete.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class REMARKSHelperTests
    {
        private readonly Transaction _transaction;

        public REMARKSHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void RemarkIsSavedListedAndSoftDeleted()
        {
            // OPERATE_DATE is given as text, and the header says it is stored as a number.
            Assert.True(REMARKSHelper.SynchroREMARKS(_transaction, new REMARKSModel { TABLE_ID = 9171001, TABLE_NAME = "T_COMPACT", REMARKS_CONTENT = "r171", OPERATE_DATE = "2024/03/05 18:30:00", REMARKS_STATUS = 1 }));

            int total = 0;
            // The list filters on both the table id and the table name.
            var found = REMARKSHelper.GetREMARKSList(_transaction, ref total, new SearchModel<REMARKSModel>
            {
                SearchParameter = new REMARKSModel { TABLE_ID = 9171001, TABLE_NAME = "T_COMPACT" }, PageIndex = 1, PageSize = 10
            });
            REMARKSModel row = Assert.Single(found);
            // The number date is read back as the same yyyy/MM/dd HH:mm:ss text, seconds included.
            Assert.Equal("2024/03/05 18:30:00", row.OPERATE_DATE);

            row.REMARKS_CONTENT = "r171 changed";
            Assert.True(REMARKSHelper.SynchroREMARKS(_transaction, row));
            // Delete is soft: the detail keeps the edited content and shows status 0.
            Assert.True(REMARKSHelper.DeleteREMARKS(_transaction, row.REMARKS_ID));
            REMARKSModel detail = REMARKSHelper.GetREMARKSDetail(_transaction, row.REMARKS_ID.Value);
            Assert.Equal("r171 changed", detail.REMARKS_CONTENT);
            Assert.Equal((short)0, detail.REMARKS_STATUS);
            // An id that matches no row makes the save return false.
            Assert.False(REMARKSHelper.SynchroREMARKS(_transaction, new REMARKSModel { REMARKS_ID = -9171001 }));
        }
    }
}
