// SHOPROYALTYHelper: contract periods get their natural days and daily amount, are listed by project, and deleted with their splits voided.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SHOPROYALTYHelperTests
    {
        /// <summary>
        /// Every period in this test is saved and searched under this one project id.
        /// </summary>
        private const int Project = 9212001;
        private readonly Transaction _transaction;

        public SHOPROYALTYHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PeriodsGetDailyAmountsAndAreDeletedWithTheirSplits()
        {
            // STARTDATE to ENDDATE counts both ends, which gives 365 days in 2023. A RENTFEE of
            // 36.5 then gives 1000 a day: 36.5 × 10000 / 365 = 1000.
            var rent = new SHOPROYALTYModel { BUSINESSPROJECT_ID = Project, STARTDATE = new DateTime(2023, 1, 1), ENDDATE = new DateTime(2023, 12, 31), RENTFEE = 36.5, SHOPROYALTY_STATE = 1 };
            // Synchro fills NATUREDAY and DAILY_AMOUNT on the model passed in, and the next
            // asserts read them from it.
            Assert.True(SHOPROYALTYHelper.SynchroSHOPROYALTY(_transaction, rent));
            Assert.Equal(365, rent.NATUREDAY);
            Assert.Equal(1000, rent.DAILY_AMOUNT);
            // This period has no RENTFEE. Its expected 10000 a day comes from MINTURNOVER and
            // GUARANTEERATIO over the 2024 dates.
            var guarantee = new SHOPROYALTYModel { BUSINESSPROJECT_ID = Project, STARTDATE = new DateTime(2024, 1, 1), ENDDATE = new DateTime(2024, 12, 30), MINTURNOVER = 73, GUARANTEERATIO = 20, SHOPROYALTY_STATE = 1 };
            Assert.True(SHOPROYALTYHelper.SynchroSHOPROYALTY(_transaction, guarantee));
            Assert.Equal(10000, guarantee.DAILY_AMOUNT);

            int total = 0;
            // The trailing "x" is ignored. Total counts both periods of the project, and with no
            // SortStr the 2023 period comes first.
            var found = SHOPROYALTYHelper.GetSHOPROYALTYList(_transaction, ref total, new SearchModel<SHOPROYALTYSearchModel>
            {
                SearchParameter = new SHOPROYALTYSearchModel { BUSINESSPROJECT_IDS = Project + ",x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(2, total);
            Assert.Equal(new DateTime(2023, 1, 1), found[0].STARTDATE);

            // A valid revenue confirmation is tied to the rent period, so the delete below can be
            // seen voiding it. The placeholders @p and @s take the dictionary values.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REVENUECONFIRM (REVENUECONFIRM_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, REVENUE_VALID) VALUES (9212002, @p, @s, 1)",
                new Dictionary<string, object> { { "p", Project }, { "s", rent.SHOPROYALTY_ID } });
            // Delete removes the period row, sets REVENUE_VALID of its confirmations to 0, and
            // leaves one copy in CONTRACT_HISTORY.T_SHOPROYALTY. After that, the detail call
            // returns a model with a null id rather than null.
            Assert.True(SHOPROYALTYHelper.DeleteSHOPROYALTY(_transaction, rent.SHOPROYALTY_ID));
            Assert.Null(SHOPROYALTYHelper.GetSHOPROYALTYDetail(_transaction, rent.SHOPROYALTY_ID.Value).SHOPROYALTY_ID);
            // ExecuteScalar returns these columns as decimals, which is why the expected values
            // are 0m and 1m.
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT REVENUE_VALID FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE REVENUECONFIRM_ID = 9212002"));
            Assert.Equal(1m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM CONTRACT_HISTORY.T_SHOPROYALTY WHERE SHOPROYALTY_ID = " + rent.SHOPROYALTY_ID));
            // A second delete finds no row and returns false. Synchro does the same for an id that
            // was never saved.
            Assert.False(SHOPROYALTYHelper.DeleteSHOPROYALTY(_transaction, rent.SHOPROYALTY_ID));
            Assert.False(SHOPROYALTYHelper.SynchroSHOPROYALTY(_transaction, new SHOPROYALTYModel { SHOPROYALTY_ID = -9212001 }));
        }
    }
}
