/*
 * Checks the warehouse helper against the shared test database. A warehouse is inserted, found by
 * keyword and id list, updated and soft-deleted. A user's warehouse tree is built from the comma
 * list of ids on that user's passport row. A member's warehouses and station are found from rows
 * linked through owner unit, seller, address and shop. Every step writes and reads through the
 * fixture's one Transaction, so later steps see the rows that earlier ones inserted.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Tests in the Database collection share one DatabaseFixture, and xUnit runs a collection's
    /// tests one at a time, so no two of them use its Transaction at once.
    /// </summary>
    [Collection("Database")]
    public class WAREHOUSEHelperTests
    {
        private readonly Transaction _transaction;

        public WAREHOUSEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void WarehouseIsSavedListedByIdsUpdatedAndSoftDeleted()
        {
            var store = new WAREHOUSEModel { WAREHOUSE_CODE = "9240", WAREHOUSE_NAME = "north 50%", WAREHOUSE_TYPE = 1, WAREHOUSE_STATE = 1, SELLER_ID = 9240 };
            // This is an insert, since the model has no WAREHOUSE_ID yet; the later steps read
            // store.WAREHOUSE_ID, so a successful insert must write the new id back into the
            // model.
            Assert.True(WAREHOUSEHelper.SynchroWAREHOUSE(_transaction, store));
            var other = new WAREHOUSEModel { WAREHOUSE_CODE = "9241", WAREHOUSE_NAME = "north 500", WAREHOUSE_TYPE = 1, SELLER_ID = 9240 };
            Assert.True(WAREHOUSEHelper.SynchroWAREHOUSE(_transaction, other));

            int total = 0;
            // The id list is ragged, with a space after the comma and a trailing ';x', and must
            // not break the query. Only store is expected back, and the keyword decides that:
            // '50%' has to match literally, because as a LIKE wildcard it would also match 'north
            // 500'.
            var found = WAREHOUSEHelper.GetWAREHOUSEList(_transaction, ref total, new SearchModel<WAREHOUSEModel>
            {
                SearchParameter = new WAREHOUSEModel { WAREHOUSE_IDS = store.WAREHOUSE_ID + ", " + other.WAREHOUSE_ID + ";x" },
                keyWord = new KeyWord { Key = "WAREHOUSE_NAME", Value = "50%" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(store.WAREHOUSE_ID, Assert.Single(found).WAREHOUSE_ID);
            // A plain comma list of both ids returns both rows, including other, which was saved
            // without a WAREHOUSE_STATE.
            Assert.Equal(2, WAREHOUSEHelper.GetWarehouseListByIds(_transaction, store.WAREHOUSE_ID + "," + other.WAREHOUSE_ID).Count);

            store.ADDRESS = "gate 2";
            // With WAREHOUSE_ID now set, the same call updates the existing row, and the detail
            // read shows the new address.
            Assert.True(WAREHOUSEHelper.SynchroWAREHOUSE(_transaction, store));
            Assert.Equal("gate 2", WAREHOUSEHelper.GetWAREHOUSEDetail(_transaction, store.WAREHOUSE_ID.Value).ADDRESS);
            // An id that has no row makes the call report false.
            Assert.False(WAREHOUSEHelper.SynchroWAREHOUSE(_transaction, new WAREHOUSEModel { WAREHOUSE_ID = 999999940 }));

            // The delete is soft: the row can still be read by id, and only WAREHOUSE_STATE drops
            // to 0.
            Assert.True(WAREHOUSEHelper.DeleteWAREHOUSE(_transaction, store.WAREHOUSE_ID));
            Assert.Equal((short)0, WAREHOUSEHelper.GetWAREHOUSEDetail(_transaction, store.WAREHOUSE_ID.Value).WAREHOUSE_STATE);
            // Deleting an id that has no row reports false.
            Assert.False(WAREHOUSEHelper.DeleteWAREHOUSE(_transaction, 999999940));
        }

        [Fact]
        public void TreeShowsTheUsersOwnWarehousesUnderTheirGroup()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9240001, 'u240')");
            // The passport's WAREHOUSE_ID column holds a comma list that leaves out 9240013, so
            // 'not mine' must stay out of the tree.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_RTSELLERPASSPORT (RTSELLERPASSPORT_ID, USER_ID, WAREHOUSE_ID) VALUES (9240001, 9240001, '9240011,9240012')");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_CODE, WAREHOUSE_NAME, WAREHOUSE_TYPE)
                SELECT 9240011, '12', 'mine', 1 FROM DUAL UNION ALL SELECT 9240012, '13', 'mine too', 1 FROM DUAL UNION ALL SELECT 9240013, '14', 'not mine', 1 FROM DUAL");

            // With 0 as the second argument, the user's warehouses come back under a single group
            // node with a fixed label. The children come back in id order, each keyed '1-'
            // followed by the warehouse id.
            var group = Assert.Single(WAREHOUSEHelper.GetWAREHOUSETree(_transaction, 0, false, 9240001));
            Assert.Equal("管理处", group.node.label);
            Assert.Equal(new[] { "1-9240011", "1-9240012" }, group.children.Select(c => c.node.key));
            // A child's index is its WAREHOUSE_CODE read as a number, so code '12' gives index 12.
            Assert.Equal(12, group.children[0].node.index);

            // With 1 in place of 0, the same user gets two top-level entries instead of one group.
            Assert.Equal(2, WAREHOUSEHelper.GetWAREHOUSETree(_transaction, 1, false, 9240001).Count);
            // A user with no passport row gets null, not an empty list.
            Assert.Null(WAREHOUSEHelper.GetWAREHOUSETree(_transaction, 0, false, 9240002));
        }

        [Fact]
        public void MemberSeesTheWarehousesOfItsAddressesAndTheShopItsDoorplateNames()
        {
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_TYPE, OWNERUNIT_ID) VALUES (9240301, 1000, 9240301)");
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_OWNERUNIT (OWNERUNIT_ID, PROVINCE_CODE) VALUES (9240301, 9240301)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLER (SELLER_ID, PROVINCE) VALUES (9240301, 9240301)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE, SELLER_ID, SERVERPART_ID) VALUES (9240301, 'east', 2, 9240301, '9240301'), (9240302, 'west', 2, 9240301, '9240301')");
            // ADDRESS holds the id of the 'west' warehouse, and DOORPLATE holds the name of the
            // shop seeded on the next line.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERADDRESS (MEMBERADDRESS_ID, MEMBERSHIP_ID, ADDRESS, DOORPLATE, ISDEFAULT) VALUES (9240301, 9240301, '9240302', 'noodles', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_NAME, SHOPNAME, ISVALID) VALUES (9240301, 9240301, 'area240', 'noodles', 1)");

            // The seller has two warehouses, but only 'west' is returned: the one whose id the
            // member's default address holds.
            Assert.Equal("west", Assert.Single(WAREHOUSEHelper.GetManagementCenter(_transaction, 9240301)).WAREHOUSE_NAME);
            var station = WAREHOUSEHelper.GetMemberStation(_transaction, 9240301, 9240302);
            // The station is the shop whose name equals the doorplate. Its address is
            // SERVERPART_NAME and SHOPNAME joined with nothing between, so 'area240' + 'noodles'
            // gives 'area240noodles'.
            Assert.Equal(9240301, station.ServerpartShop_ID);
            Assert.Equal("area240noodles", station.ServerpartShop_Address);
            // With 9240301 in place of 9240302 as the second argument, the result is a model whose
            // shop id is null, not null itself.
            Assert.Null(WAREHOUSEHelper.GetMemberStation(_transaction, 9240301, 9240301).ServerpartShop_ID);
        }
    }
}
