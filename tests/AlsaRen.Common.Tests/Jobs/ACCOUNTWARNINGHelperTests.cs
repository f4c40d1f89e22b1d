/*
 * Saves two account warnings under one random project id and finds one of them by a keyword on
 * SERVERPARTSHOP_ID. It then edits that warning and clears its start date, all through
 * SynchroACCOUNTWARNING in the shared transaction.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ACCOUNTWARNINGHelperTests
    {
        private readonly Transaction _transaction;

        public ACCOUNTWARNINGHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void WarningIsSavedFoundAndEdited()
        {
            int project = new Random().Next(9000000, 9900000);
            // SERVERPARTSHOP_ID holds a comma list of shop ids as a string.
            var warning = new ACCOUNTWARNINGModel { BUSINESSPROJECT_ID = project, WARNING_TYPE = 2, SERVERPARTSHOP_ID = "7,8", PROJECT_STARTDATE = "1987/03/01", RENTFEE = 1500.5 };
            Assert.True(ACCOUNTWARNINGHelper.SynchroACCOUNTWARNING(_transaction, warning));
            Assert.True(ACCOUNTWARNINGHelper.SynchroACCOUNTWARNING(_transaction, new ACCOUNTWARNINGModel { BUSINESSPROJECT_ID = project, WARNING_TYPE = 3, SERVERPARTSHOP_ID = "9" }));

            int total = 0;
            // Key lists two columns, one of which doesn't exist, and the search still runs. 8
            // matches inside "7,8" but not "9", so total is 1.
            var found = ACCOUNTWARNINGHelper.GetACCOUNTWARNINGList(_transaction, ref total, new SearchModel<ACCOUNTWARNINGModel>
            {
                SearchParameter = new ACCOUNTWARNINGModel { BUSINESSPROJECT_ID = project },
                keyWord = new KeyWord { Key = "SERVERPARTSHOP_ID,NO_SUCH_COLUMN", Value = "8" },
                PageIndex = 1, PageSize = 10
            });
            Assert.Equal(1, total);
            Assert.Equal(warning.ACCOUNTWARNING_ID, Assert.Single(found).ACCOUNTWARNING_ID);

            warning.RENTFEE = 99;
            // A null start date on update clears the stored date rather than leaving it in place.
            warning.PROJECT_STARTDATE = null;
            Assert.True(ACCOUNTWARNINGHelper.SynchroACCOUNTWARNING(_transaction, warning));
            ACCOUNTWARNINGModel detail = ACCOUNTWARNINGHelper.GetACCOUNTWARNINGDetail(_transaction, warning.ACCOUNTWARNING_ID.Value);
            Assert.Equal(99, detail.RENTFEE);
            Assert.Null(detail.PROJECT_STARTDATE);
            // An id that matches no row makes the save fail.
            Assert.False(ACCOUNTWARNINGHelper.SynchroACCOUNTWARNING(_transaction, new ACCOUNTWARNINGModel { ACCOUNTWARNING_ID = -1 }));
        }
    }
}
