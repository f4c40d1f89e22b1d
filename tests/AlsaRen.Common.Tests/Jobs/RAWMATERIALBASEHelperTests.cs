// RAWMATERIALBASEHelper: base raw materials saved with a barcode made from their code, names unique, soft-deleted.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RAWMATERIALBASEHelperTests
    {
        /// <summary>
        /// The province code is set on the material and used again in the list filter.
        /// </summary>
        private const int Province = 9166;
        private readonly Transaction _transaction;

        public RAWMATERIALBASEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void NamesAreUniqueAndMaterialsAreSoftDeleted()
        {
            // A random eight-character suffix keeps the name unique across runs, because a second
            // material with the same name is refused.
            string name = "flour" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var flour = new RAWMATERIALBASEModel { RAWMATERIAL_NAME = name, RAWMATERIAL_CODE = "91660001", PROVINCE_CODE = Province, DELIVER_TYPE = 1000, RAWMATERIAL_STATE = 1, RAWMATERIAL_PURCHASEPRICE = 4.2 };
            // The save fills RAWMATERIAL_BARCODE from the code. It must equal what
            // SELLERCOMMODITYHelper.CreateBarCode gives for "91660001".
            Assert.True(RAWMATERIALBASEHelper.SynchroRAWMATERIALBASE(_transaction, flour));
            Assert.Equal(SELLERCOMMODITYHelper.CreateBarCode("91660001"), flour.RAWMATERIAL_BARCODE);
            // Reusing the name makes the save throw an Exception rather than return false.
            // Assert.Throws requires exactly that type, not a subclass.
            Assert.Throws<Exception>(() => RAWMATERIALBASEHelper.SynchroRAWMATERIALBASE(_transaction, new RAWMATERIALBASEModel { RAWMATERIAL_NAME = name, RAWMATERIAL_CODE = "91660002", DELIVER_TYPE = 1000 }));

            int total = 0;
            // Filtering on province and the unique name gives exactly one row.
            var row = Assert.Single(RAWMATERIALBASEHelper.GetRAWMATERIALBASEList(_transaction, ref total, new SearchModel<RAWMATERIALBASEModel>
            {
                SearchParameter = new RAWMATERIALBASEModel { PROVINCE_CODE = Province, RAWMATERIAL_NAME = name }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(4.2, row.RAWMATERIAL_PURCHASEPRICE);

            // The listed row carries RAWMATERIALBASE_ID, so this save updates it.
            row.RAWMATERIAL_PURCHASEPRICE = 5;
            Assert.True(RAWMATERIALBASEHelper.SynchroRAWMATERIALBASE(_transaction, row));
            // Delete is soft: the detail still comes back with state 0 and keeps the updated price
            // of 5.
            Assert.True(RAWMATERIALBASEHelper.DeleteRAWMATERIALBASE(_transaction, row.RAWMATERIALBASE_ID));
            var deleted = RAWMATERIALBASEHelper.GetRAWMATERIALBASEDetail(_transaction, row.RAWMATERIALBASE_ID.Value);
            Assert.Equal((short)0, deleted.RAWMATERIAL_STATE);
            Assert.Equal(5, deleted.RAWMATERIAL_PURCHASEPRICE);
            // An id that matches no row makes the save return false rather than throw, even with a
            // fresh name.
            Assert.False(RAWMATERIALBASEHelper.SynchroRAWMATERIALBASE(_transaction, new RAWMATERIALBASEModel { RAWMATERIALBASE_ID = -9166001, RAWMATERIAL_NAME = "none9166" }));
        }
    }
}
