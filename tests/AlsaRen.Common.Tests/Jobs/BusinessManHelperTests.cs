// BusinessManHelper: owner units created (with no shops), listed by province with a keyword,
// updated only when they exist, and disabled on delete.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BusinessManHelperTests
    {
        private readonly Transaction _transaction;

        public BusinessManHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void OwnerUnitsAreCreatedListedUpdatedAndDisabled()
        {
            // Province 9538 scopes the listing to these two units; neither has shops.
            var north = new BusinessManModel { OWNERUNIT_NAME = "north unit", PROVINCE_CODE = 9538, OWNERUNIT_STATE = 1, ShopList = new List<LabelValueModel>() };
            var south = new BusinessManModel { OWNERUNIT_NAME = "south unit", PROVINCE_CODE = 9538, OWNERUNIT_STATE = 1, ShopList = new List<LabelValueModel>() };
            // Creating sets OWNERUNIT_ID on the model, and the checks below use it.
            Assert.True(BusinessManHelper.CreateBusinessMan(_transaction, north));
            Assert.True(BusinessManHelper.CreateBusinessMan(_transaction, south));

            int total = 0;
            // Keyword "north" on OWNERUNIT_NAME picks out only the north unit.
            var found = BusinessManHelper.GetBusinessManList(_transaction, ref total, new SearchModel<BusinessManModel>
            {
                SearchParameter = new BusinessManModel { PROVINCE_CODE = 9538 },
                keyWord = new KeyWord { Key = "OWNERUNIT_NAME", Value = "north" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(north.OWNERUNIT_ID, Assert.Single(found).OWNERUNIT_ID);

            south.OWNERUNIT_NAME = "south unit 2";
            // Updates the existing south unit under its new name.
            Assert.True(BusinessManHelper.SynchroBusinessMan(_transaction, south));
            Assert.Equal("south unit 2", BusinessManHelper.GetBusinessManDetail(_transaction, south.OWNERUNIT_ID.Value).OWNERUNIT_NAME);
            // An id that has no row is not saved and returns false.
            Assert.False(BusinessManHelper.SynchroBusinessMan(_transaction, new BusinessManModel { OWNERUNIT_ID = -9538001 }));

            // The delete disables the unit: its detail still loads, with OWNERUNIT_STATE 0.
            Assert.True(BusinessManHelper.DeleteBusinessMan(_transaction, north.OWNERUNIT_ID));
            Assert.Equal((short)0, BusinessManHelper.GetBusinessManDetail(_transaction, north.OWNERUNIT_ID.Value).OWNERUNIT_STATE);
        }
    }
}
