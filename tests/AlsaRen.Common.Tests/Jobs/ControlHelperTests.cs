/*
 * A control row is read back with its value and name, and a NULL UPLOAD_STATE comes back as 0.
 */
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ControlHelperTests
    {
        private readonly Transaction _transaction;

        public ControlHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ControlRowsAreListedWithAnEmptyStateAsZero()
        {
            // The id is passed as a named parameter, and UPLOAD_STATE is stored as NULL.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_CONTROL (CONTROL_ID, DATATYPE_VALUE, DATATYPE_NAME, UPLOAD_STATE) VALUES (@id, 12, 'sales', NULL)",
                new Dictionary<string, object> { { "id", 9000094 } });
            int total = 0;
            List<ControlModel> list = ControlHelper.GetControlList(_transaction, ref total);
            // total equals the number of rows returned, so this call does not cut the list to a
            // page.
            Assert.Equal(list.Count, total);
            // Other control rows may already be in the table, so the predicate picks out the one
            // inserted here.
            ControlModel row = Assert.Single(list, c => c.CONTROL_ID == 9000094);
            Assert.Equal(12, row.DATATYPE_VALUE);
            Assert.Equal("sales", row.DATATYPE_NAME);
            Assert.Equal((short)0, row.UPLOAD_STATE);
        }
    }
}
