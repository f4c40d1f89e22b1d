// REGISTERCOMPACTHelper: contracts saved with their service areas, archived and logged on change, voided with their projects.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class REGISTERCOMPACTHelperTests
    {
        private readonly Transaction _transaction;

        public REGISTERCOMPACTHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private decimal Count(string sql)
        {
            return (decimal)_transaction.ExecuteScalar(sql);
        }

        [Fact]
        public void ContractsAreArchivedOnChangeAndVoidedWithTheirProjects()
        {
            var compact = new REGISTERCOMPACTModel { COMPACT_NAME = "c169", COMPACT_STARTDATE = new DateTime(2023, 1, 1), COMPACT_ENDDATE = new DateTime(2025, 12, 31), COMPACT_STATE = 1000, SERVERPART_IDS = "9169001,9169002" };
            Assert.True(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, compact, 1, "op"));
            int id = compact.REGISTERCOMPACT_ID.Value;
            Assert.Equal(2m, Count("SELECT COUNT(1) FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT WHERE REGISTERCOMPACT_ID = " + id));

            compact.COMPACT_NAME = "c169 renamed";
            compact.SERVERPART_IDS = "9169001";
            Assert.True(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, compact, 1, "op"));
            Assert.Equal("c169 renamed", REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_NAME);
            Assert.Equal(new DateTime(2025, 12, 31), REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_ENDDATE);
            Assert.Equal(1m, Count("SELECT COUNT(1) FROM CONTRACT_HISTORY.T_REGISTERCOMPACT WHERE COMPACT_NAME = 'c169' AND REGISTERCOMPACT_ID = " + id));
            Assert.Equal(1m, Count("SELECT COUNT(1) FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT WHERE REGISTERCOMPACT_ID = " + id));

            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, PROJECT_VALID) VALUES (9169010, 'p169', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9169011, @id, 9169010)", new Dictionary<string, object> { { "id", id } });
            string failure = "";
            Assert.False(REGISTERCOMPACTHelper.DeleteREGISTERCOMPACT(_transaction, id, 1, "op", ref failure, false));
            Assert.NotEqual("", failure);
            Assert.True(REGISTERCOMPACTHelper.DeleteREGISTERCOMPACT(_transaction, id, 1, "op", ref failure, true));
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT PROJECT_VALID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT WHERE BUSINESSPROJECT_ID = 9169010"));
            Assert.Equal((short)0, REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_STATE);
            Assert.False(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, new REGISTERCOMPACTModel { REGISTERCOMPACT_ID = -9169001 }, 1, "op"));
        }
    }
}
