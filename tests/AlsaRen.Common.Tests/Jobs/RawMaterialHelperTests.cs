// RawMaterialHelper: service-area raw materials saved, listed by base material and area, soft-deleted.
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RawMaterialHelperTests
    {
        private const int Base = 9189001;
        private readonly Transaction _transaction;

        public RawMaterialHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void MaterialsAreListedByBaseAndAreaThenSoftDeleted()
        {
            var rice = new RAWMATERIALModel { RAWMATERIALBASE_ID = Base, SERVERPART_ID = 9189, RAWMATERIAL_NAME = "rice189", RAWMATERIAL_PURCHASEPRICE = 3.5, RAWMATERIAL_STATE = 1, OPERATE_DATE = "2023/05/31 10:00:00" };
            Assert.True(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, rice));
            Assert.True(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, new RAWMATERIALModel { RAWMATERIALBASE_ID = Base, SERVERPART_ID = 9188, RAWMATERIAL_NAME = "rice189", RAWMATERIAL_STATE = 1 }));

            int total = 0;
            var found = RawMaterialHelper.GetRAWMATERIALList(_transaction, ref total, new SearchModel<RAWMATERIALModel>
            {
                SearchParameter = new RAWMATERIALModel { RAWMATERIALBASE_IDS = Base.ToString(), SERVERPART_IDS = "9189", OPERATE_DATE_Start = "2023/05/31", OPERATE_DATE_End = "2023/05/31" }, PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(3.5, row.RAWMATERIAL_PURCHASEPRICE);

            Assert.True(RawMaterialHelper.DeleteRAWMATERIAL(_transaction, row.RAWMATERIAL_ID));
            Assert.Equal((short)0, RawMaterialHelper.GetRAWMATERIALDetail(_transaction, row.RAWMATERIAL_ID.Value).RAWMATERIAL_STATE);
            Assert.False(RawMaterialHelper.SynchroRAWMATERIAL(_transaction, new RAWMATERIALModel { RAWMATERIAL_ID = -9189001 }));
        }
    }
}
