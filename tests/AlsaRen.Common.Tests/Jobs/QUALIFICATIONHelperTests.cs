// QUALIFICATIONHelper: supplier qualifications saved with a history copy, listed by state, soft-deleted; a term past a year is refused.
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class QUALIFICATIONHelperTests
    {
        /// <summary>
        /// The same supplier id goes on every model and on the list filter, so the search returns
        /// only rows made here.
        /// </summary>
        private const int Supplier = 9163001;
        private readonly Transaction _transaction;

        public QUALIFICATIONHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void QualificationsKeepHistoryAndAreListedByState()
        {
            string failure = "";
            // An end date six months ahead, as yyyy/MM/dd text, stays inside the one-year limit.
            string end = DateTime.Today.AddMonths(6).ToString("yyyy/MM/dd");
            var licence = new QUALIFICATIONModel { SUPPLIER_ID = Supplier, QUALIFICATION_NAME = "licence", QUALIFICATION_ENDDATE = end, QUALIFICATION_STATE = 1 };
            // The licence model is kept because later lines read licence.QUALIFICATION_ID, so the
            // save has to write the new id back into it.
            Assert.True(QUALIFICATIONHelper.SynchroQUALIFICATION(_transaction, ref failure, licence));
            // A qualification with no end date at all is accepted.
            Assert.True(QUALIFICATIONHelper.SynchroQUALIFICATION(_transaction, ref failure, new QUALIFICATIONModel { SUPPLIER_ID = Supplier, QUALIFICATION_NAME = "permit", QUALIFICATION_STATE = 2 }));
            // An end date two years ahead makes the save return false and put a message in
            // failure.
            Assert.False(QUALIFICATIONHelper.SynchroQUALIFICATION(_transaction, ref failure, new QUALIFICATIONModel { SUPPLIER_ID = Supplier, QUALIFICATION_ENDDATE = DateTime.Today.AddYears(2).ToString("yyyy/MM/dd") }));
            Assert.NotEqual("", failure);

            // Setting a code and saving the same model again updates its row. Together with the
            // first save, that gives two history copies for its id.
            licence.QUALIFICATION_CODE = "C163";
            Assert.True(QUALIFICATIONHelper.SynchroQUALIFICATION(_transaction, ref failure, licence));
            // COUNT(1) comes back as a decimal, hence 2m: one history row per successful save of
            // the licence.
            Assert.Equal(2m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM COOP_MERCHANT.T_QUALIFICATION_HIS WHERE QUALIFICATION_ID = " + licence.QUALIFICATION_ID));

            int total = 0;
            // With state filter "1,x", only the state-1 licence is expected back. The state-2
            // permit is left out, and the non-numeric "x" does not make the search fail.
            var found = QUALIFICATIONHelper.GetQUALIFICATIONList(_transaction, ref total, new SearchModel<QUALIFICATIONModel>
            {
                SearchParameter = new QUALIFICATIONModel { SUPPLIER_ID = Supplier, QUALIFICATION_STATESEARCH = "1,x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal("C163", Assert.Single(found).QUALIFICATION_CODE);

            // Delete is soft: the detail call still returns the row, now with state 0.
            Assert.True(QUALIFICATIONHelper.DeleteQUALIFICATION(_transaction, licence.QUALIFICATION_ID));
            Assert.Equal((short)0, QUALIFICATIONHelper.GetQUALIFICATIONDetail(_transaction, licence.QUALIFICATION_ID.Value).QUALIFICATION_STATE);
            // An id that matches no row makes the save return false rather than insert a new row.
            Assert.False(QUALIFICATIONHelper.SynchroQUALIFICATION(_transaction, ref failure, new QUALIFICATIONModel { QUALIFICATION_ID = -9163001 }));
        }
    }
}
