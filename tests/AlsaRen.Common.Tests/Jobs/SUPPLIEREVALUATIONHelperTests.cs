using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SUPPLIEREVALUATIONHelperTests
    {
        private readonly Transaction _transaction;

        public SUPPLIEREVALUATIONHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void EvaluationIsSavedListedBySupplierAndDayAndSoftDeleted()
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME) VALUES (9217001, 'farm217')");
            var march = new SUPPLIEREVALUATIONModel { SUPPLIER_ID = 9217001, EVALUATION_DATE = new DateTime(2024, 3, 5, 16, 0, 0), EVALUATION_SCORE = 88.5, SUPPLIEREVALUATION_STATE = 1 };
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, march));
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, new SUPPLIEREVALUATIONModel { SUPPLIER_ID = 9217001, EVALUATION_DATE = new DateTime(2024, 3, 6), SUPPLIEREVALUATION_STATE = 1 }));

            int total = 0;
            var row = Assert.Single(SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONModel { SUPPLIER_IDS = "9217001", EVALUATION_DATE_Start = "2024/03/05", EVALUATION_DATE_End = "2024/03/05 08:00:00" },
                PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(march.SUPPLIEREVALUATION_ID, row.SUPPLIEREVALUATION_ID);
            Assert.Equal("farm217", row.SUPPLIER_NAME);
            Assert.Equal(88.5, row.EVALUATION_SCORE);

            march.EVALUATION_SCORE = 90;
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, march));
            Assert.Equal(90, SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONDetail(_transaction, march.SUPPLIEREVALUATION_ID.Value).EVALUATION_SCORE);
            Assert.False(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, new SUPPLIEREVALUATIONModel { SUPPLIEREVALUATION_ID = 999999917 }));
            Assert.True(SUPPLIEREVALUATIONHelper.DeleteSUPPLIEREVALUATION(_transaction, march.SUPPLIEREVALUATION_ID));
            Assert.Equal(0, SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONDetail(_transaction, march.SUPPLIEREVALUATION_ID.Value).SUPPLIEREVALUATION_STATE);
        }
    }
}
