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

        /// <summary>
        /// COUNT(1) comes back as a decimal here. A result of any other type would make the cast
        /// throw InvalidCastException.
        /// </summary>
        private decimal Count(string sql)
        {
            return (decimal)_transaction.ExecuteScalar(sql);
        }

        [Fact]
        public void ContractsAreArchivedOnChangeAndVoidedWithTheirProjects()
        {
            // Two service areas, given as comma-separated ids. The save is expected to write one
            // T_RTREGISTERCOMPACT row per id.
            var compact = new REGISTERCOMPACTModel { COMPACT_NAME = "c169", COMPACT_STARTDATE = new DateTime(2023, 1, 1), COMPACT_ENDDATE = new DateTime(2025, 12, 31), COMPACT_STATE = 1000, SERVERPART_IDS = "9169001,9169002" };
            Assert.True(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, compact, 1, "op"));
            // The save writes the new id back into the model, which later lines rely on.
            int id = compact.REGISTERCOMPACT_ID.Value;
            Assert.Equal(2m, Count("SELECT COUNT(1) FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT WHERE REGISTERCOMPACT_ID = " + id));

            // Renaming and dropping area 9169002 on the same model is an update. The old name is
            // archived once to history, the link rows drop to one, and the end date stays as it
            // was.
            compact.COMPACT_NAME = "c169 renamed";
            compact.SERVERPART_IDS = "9169001";
            Assert.True(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, compact, 1, "op"));
            Assert.Equal("c169 renamed", REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_NAME);
            Assert.Equal(new DateTime(2025, 12, 31), REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_ENDDATE);
            Assert.Equal(1m, Count("SELECT COUNT(1) FROM CONTRACT_HISTORY.T_REGISTERCOMPACT WHERE COMPACT_NAME = 'c169' AND REGISTERCOMPACT_ID = " + id));
            Assert.Equal(1m, Count("SELECT COUNT(1) FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT WHERE REGISTERCOMPACT_ID = " + id));

            // A valid project tied to the contract through T_RTBUSINESSPROJECT.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, PROJECT_VALID) VALUES (9169010, 'p169', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9169011, @id, 9169010)", new Dictionary<string, object> { { "id", id } });
            string failure = "";
            // With the last argument false, deleting a contract that still has a project is
            // refused with a message. With true, the delete goes ahead and sets the project's
            // PROJECT_VALID to 0.
            Assert.False(REGISTERCOMPACTHelper.DeleteREGISTERCOMPACT(_transaction, id, 1, "op", ref failure, false));
            Assert.NotEqual("", failure);
            Assert.True(REGISTERCOMPACTHelper.DeleteREGISTERCOMPACT(_transaction, id, 1, "op", ref failure, true));
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT PROJECT_VALID FROM CONTRACT_STORAGE.T_BUSINESSPROJECT WHERE BUSINESSPROJECT_ID = 9169010"));
            // The contract itself is soft-deleted to state 0.
            Assert.Equal((short)0, REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(_transaction, id).COMPACT_STATE);
            // An id that matches no contract makes the save return false.
            Assert.False(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, new REGISTERCOMPACTModel { REGISTERCOMPACT_ID = -9169001 }, 1, "op"));
        }
        [Fact]
        public void SupplementsCopyTheContractAndUpdateItsProjectsEachTime()
        {
            // Gives the service area a name that the list must show.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9169101, 'area169')");
            // The host contract has COMPACT_DETAILS 1000. The supplements below use 2002 and 3000.
            var compact = new REGISTERCOMPACTModel { COMPACT_NAME = "c169s", COMPACT_DETAILS = 1000, COMPACT_STATE = 1000, SERVERPART_IDS = "9169101" };
            Assert.True(REGISTERCOMPACTHelper.SynchroREGISTERCOMPACT(_transaction, compact, 1, "op"));
            var id = new Dictionary<string, object> { { "id", compact.REGISTERCOMPACT_ID } };
            // A sub-record with BUSINESS_TYPE 1 and a project with a shop name give the list
            // filter and the shown shop name something to match.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID, BUSINESS_TYPE) VALUES (9169102, @id, 1)", id);
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SERVERPARTSHOP_NAME, PROJECT_VALID) VALUES (9169110, @id, 'shop169', 1)", id);
            // label holds the project id and value holds the switch mode to write to it.
            var projects = new List<CommonModel> { new CommonModel { label = "9169110", value = "4" } };

            // The supplement is a new contract whose host id is the original one. Kind 2002
            // carries the ClosedDate.
            var added = REGISTERCOMPACTHelper.AddContractSupplement(_transaction, new ContractSAModel { CompactDetails = 2002, ContractId = compact.REGISTERCOMPACT_ID.Value, ClosedDate = "2024-06-30", ProjectList = projects });
            Assert.Equal(compact.REGISTERCOMPACT_ID, added.REGISTERCOMPACT_HOSTID);
            Assert.NotEqual(compact.REGISTERCOMPACT_ID, added.REGISTERCOMPACT_ID);
            // Kind 3000 carries the SwitchDate. After both supplements, the project holds the
            // first one's close date and switch mode 4 from the list.
            Assert.NotNull(REGISTERCOMPACTHelper.AddContractSupplement(_transaction, new ContractSAModel { CompactDetails = 3000, ContractId = compact.REGISTERCOMPACT_ID.Value, SwitchDate = "2024-07-01", ProjectList = projects }));
            Assert.Equal(new DateTime(2024, 6, 30), _transaction.ExecuteScalar("SELECT CLOSED_DATE FROM CONTRACT_STORAGE.T_BUSINESSPROJECT WHERE BUSINESSPROJECT_ID = 9169110"));
            Assert.Equal(4m, _transaction.ExecuteScalar("SELECT SWITCH_MODES FROM CONTRACT_STORAGE.T_BUSINESSPROJECT WHERE BUSINESSPROJECT_ID = 9169110"));
            // If the host contract does not exist, no supplement is made and null comes back.
            Assert.Null(REGISTERCOMPACTHelper.AddContractSupplement(_transaction, new ContractSAModel { CompactDetails = 2002, ContractId = -9169101 }));

            int total = 0;
            var found = REGISTERCOMPACTHelper.GetREGISTERCOMPACTList(_transaction, ref total, new SearchModel<REGISTERCOMPACTModel> { SearchParameter = new REGISTERCOMPACTModel { SERVERPART_IDS = "9169101", BUSINESS_TYPE = 1 }, PageIndex = 1, PageSize = 10 });
            // The result can hold the supplements as well, so the predicate picks out the host.
            var host = Assert.Single(found, c => c.REGISTERCOMPACT_ID == compact.REGISTERCOMPACT_ID);
            // The host shows the area name, the project's shop name, and RELATE_COMPACT 2, one for
            // each supplement.
            Assert.Equal(("area169", "shop169", 2), (host.SERVERPART_NAME, host.SERVERPARTSHOP_NAME, host.RELATE_COMPACT));
        }

        [Fact]
        public void CompactTypesFollowTheProvincesValues()
        {
            // Finds the COMPACT_CHARACTER dictionary field. If it is missing, a minimal explain
            // row with id 9169200 is inserted and used as the parent of the enum values.
            var explain = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldExplain("COMPACT_CHARACTER", _transaction);
            if (explain == null)
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDEXPLAIN (FIELDEXPLAIN_ID, FIELDEXPLAIN_FIELD) VALUES (9169200, 'COMPACT_CHARACTER')");
            // Four values: 9801 at index 2, 9802 at index 1, 9803 disabled (status 0), and 7.
            foreach (var (id, value, status, index) in new[] { (9169201, "9801", 1, 2), (9169202, "9802", 1, 1), (9169203, "9803", 0, 1), (9169204, "7", 1, 1) })
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DICTIONARY.T_FIELDENUM (FIELDENUM_ID, FIELDEXPLAIN_ID, FIELDENUM_VALUE, FIELDENUM_STATUS, FIELDENUM_INDEX) VALUES (@id, @e, @v, @s, @i)",
                    new Dictionary<string, object> { { "id", id }, { "e", explain?.FieldExplain_ID ?? 9169200 }, { "v", value }, { "s", status }, { "i", index } });

            // For 980000, only the enabled 98xx values come back, ordered by index: 9802 then
            // 9801. Disabled 9803 and the value 7 are left out.
            Assert.Equal("9802,9801", REGISTERCOMPACTHelper.GetCompactType(_transaction, 980000));
            // For 420000, the list includes 7, and a null province gives null.
            Assert.Contains("7", REGISTERCOMPACTHelper.GetCompactType(_transaction, 420000).Split(','));
            Assert.Null(REGISTERCOMPACTHelper.GetCompactType(_transaction, null));
        }
    }
}
