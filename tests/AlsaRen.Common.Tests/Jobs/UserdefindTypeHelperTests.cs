/*
 * Checks batch saving of the goods types kept per area and business type. Entries missing the area
 * code or the business type are skipped, a complete one is stored with default parent and state,
 * and saving an entry that already has its id updates it instead of adding a row.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class UserdefindTypeHelperTests
    {
        private readonly Transaction _transaction;

        public UserdefindTypeHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void SaveSkipsIncompleteTypesAndUpdatesKnownOnes()
        {
            // Of these four, only "drinks" and "other type" have both an area code and a business
            // type.
            UserdefindTypeHelper.SaveUserdefindType(_transaction, new List<UserdefindTypeModel>
            {
                new UserdefindTypeModel { UserDefinedType_Name = "drinks", Serverpart_Id = 9200101, ServerpartCode = "920101", BusinessType = 1000 },
                new UserdefindTypeModel { UserDefinedType_Name = "no code", Serverpart_Id = 9200101, BusinessType = 1000 },
                new UserdefindTypeModel { UserDefinedType_Name = "no type", Serverpart_Id = 9200101, ServerpartCode = "920101" },
                new UserdefindTypeModel { UserDefinedType_Name = "other type", Serverpart_Id = 9200101, ServerpartCode = "920101", BusinessType = 2000 },
            });
            // The filter on business type 1000 leaves only "drinks", saved with parent -1 and
            // state 1.
            UserdefindTypeModel saved = Assert.Single(UserdefindTypeHelper.GetUserdefindTypeList(_transaction, 9200101, 1000));
            Assert.Equal(-1, saved.UserDefinedType_Pid);
            Assert.Equal((short?)1, (short?)saved.UserDefinedType_State);
            // Without the business type filter, "drinks" and "other type" are found, so both
            // incomplete entries were skipped.
            Assert.Equal(2, UserdefindTypeHelper.GetUserdefindTypeList(_transaction, 9200101).Count);

            saved.UserDefinedType_Name = "cold drinks";
            // The loaded model is saved again with a new name, and the filtered list still holds
            // one row, so it was updated in place.
            UserdefindTypeHelper.SaveUserdefindType(_transaction, new List<UserdefindTypeModel> { saved });
            Assert.Equal("cold drinks", Assert.Single(UserdefindTypeHelper.GetUserdefindTypeList(_transaction, 9200101, 1000)).UserDefinedType_Name);
        }
    }
}
