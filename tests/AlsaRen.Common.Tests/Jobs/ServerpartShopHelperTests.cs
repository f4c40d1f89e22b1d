/*
 * Tests ServerpartShopHelper's shop records, lookups and receivable warnings inside the fixture's
 * shared transaction. The first test seeds an area and saves shops with SynchroSERVERPARTSHOP,
 * which is expected to copy the area's code onto the shop. It then finds a shop by area and shop
 * code and by paged search, edits it and retires it. Deletion leaves the row in place with ISVALID
 * 0. The second test checks distinct short names and the combined shop list with filters and
 * sorting. The third builds a contract with two business projects and royalty splits, then checks
 * which projects raise a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ServerpartShopHelperTests
    {
        private readonly Transaction _transaction;

        public ServerpartShopHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ShopTakesItsAreaIsFoundEditedAndRetired()
        {
            // Random.Next excludes its upper bound, so the area id falls in 9000000 to 9899999,
            // and the code J plus that id varies between runs.
            int sp = new Random().Next(9000000, 9900000);
            string code = "J" + sp;
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, OWNERUNIT_ID, OWNERUNIT_NAME) VALUES (@sp, @code, 'area J', 229, 'owner J')",
                new Dictionary<string, object> { { "sp", sp }, { "code", code } });
            var shop = new SERVERPARTSHOPModel { SERVERPART_ID = sp, SHOPCODE = "01", SHOPNAME = "noodle house", ISVALID = 1, BUSINESS_STATE = 1000, STAFF_ID = 7, STAFF_NAME = "zhou" };
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, shop));
            // The save copied the area's SERVERPART_CODE onto the shop model.
            Assert.Equal(code, shop.SERVERPART_CODE);
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, new SERVERPARTSHOPModel { SERVERPART_ID = sp, SHOPCODE = "02", SHOPNAME = "coffee", ISVALID = 1 }));

            var info = ServerpartShopHelper.GetShopInfoByCode(_transaction, code, "01");
            Assert.Equal(shop.SERVERPARTSHOP_ID, info.ServerpartShopId);
            // The owner name comes from the area row's OWNERUNIT_NAME, not from the shop.
            Assert.Equal("owner J", info.OwnerUnit_Name);
            // An unknown shop code still returns an object, with ServerpartShopId null.
            Assert.Null(ServerpartShopHelper.GetShopInfoByCode(_transaction, code, "09").ServerpartShopId);
            int total = 0;
            // SERVERPART_IDS carries a non-numeric x, and the keyword matches noodle against
            // SHOPNAME, so coffee is excluded and only the noodle shop is found.
            var found = ServerpartShopHelper.GetSERVERPARTSHOPList(_transaction, ref total, new SearchModel<SERVERPARTSHOPModel>
            {
                SearchParameter = new SERVERPARTSHOPModel { SERVERPART_IDS = sp + ",x" }, keyWord = new KeyWord { Key = "SHOPNAME", Value = "noodle" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(shop.SERVERPARTSHOP_ID, Assert.Single(found).SERVERPARTSHOP_ID);

            shop.SHOPNAME = "rice house";
            Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, shop));
            Assert.Equal("rice house", ServerpartShopHelper.GetSERVERPARTSHOPDetail(_transaction, shop.SERVERPARTSHOP_ID.Value).SHOPNAME);
            // Id -1 has no row, so the update returns false.
            Assert.False(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, new SERVERPARTSHOPModel { SERVERPARTSHOP_ID = -1 }));

            Assert.True(ServerpartShopHelper.DeleteSERVERPARTSHOP(_transaction, new BaseOperateModel { Id = shop.SERVERPARTSHOP_ID.Value, OperateId = 7, OperateName = "zhou" }));
            // The row is still readable after the delete, now with ISVALID 0.
            Assert.Equal(0, ServerpartShopHelper.GetSERVERPARTSHOPDetail(_transaction, shop.SERVERPARTSHOP_ID.Value).ISVALID);
            // An Id of 0 is refused.
            Assert.False(ServerpartShopHelper.DeleteSERVERPARTSHOP(_transaction, new BaseOperateModel { Id = 0 }));
        }

        [Fact]
        public void ShortNamesAreListedOnceAndTheShopListReadsTheCombinedView()
        {
            int sp = new Random().Next(9000000, 9900000);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, STATISTICS_TYPE) VALUES (@sp, @code, 'area J2', 1000)",
                new Dictionary<string, object> { { "sp", sp }, { "code", "K" + sp } });
            // Two shops share the short name noodle, with business states 1000 and 2000; the third
            // is tea.
            foreach (var shop in new[] { ("01", "noodle A", "noodle", 1000), ("02", "noodle B", "noodle", 2000), ("03", "tea", "tea", 1000) })
                Assert.True(ServerpartShopHelper.SynchroSERVERPARTSHOP(_transaction, new SERVERPARTSHOPModel { SERVERPART_ID = sp, SHOPCODE = shop.Item1, SHOPNAME = shop.Item2, SHOPSHORTNAME = shop.Item3, BUSINESS_STATE = (short)shop.Item4, BUSINESS_TYPE = 1000, ISVALID = 1, SHOPTRADE = "5" }));

            // noodle is listed once although two shops carry it; the names are sorted here because
            // only their set is asserted.
            Assert.Equal(new[] { "noodle", "tea" }, ServerpartShopHelper.GetShopShortNames(_transaction, sp.ToString(), "", "", "", 1, false, false).OrderBy(n => n));
            var listed = ServerpartShopHelper.GetServerPartShopNewList(_transaction, sp.ToString(), "K" + sp, "1000", "1000", "SHOPNAME", "noodle");
            // With the two 1000 filters and the keyword noodle on SHOPNAME, only noodle A is left;
            // noodle B has business state 2000 and tea does not match the keyword.
            Assert.Equal("noodle A", Assert.Single(listed).SHOPNAME);
            // Sorted by BUSINESS_STATE descending, noodle B (2000) comes first; noodle A and tea
            // tie at 1000, and the assertion fixes noodle A before tea.
            Assert.Equal(new[] { "noodle B", "noodle A", "tea" }, ServerpartShopHelper.GetServerPartShopNewList(_transaction, sp.ToString(), "K" + sp, "", "", "", "", "BUSINESS_STATE", "desc").Select(m => m.SHOPNAME));
        }

        [Fact]
        public void ReceivablesWarnOfProjectsWhoseSplitsMissOrDoNotAddUpToTheGuarantee()
        {
            const string u = "9229301";
            // Run puts u in place of every @u in the SQL, so related rows share one id and @u + 1
            // gives the second row's id; inside quotes it becomes a text literal.
            void Run(string sql) => _transaction.ExecuteNonQuery(sql.Replace("@u", u));
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, STATISTICS_TYPE, STATISTIC_TYPE) VALUES (@u, 'areaR', 1000, 1000)");
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME, ISVALID, BUSINESS_STATE, BUSINESS_TYPE, SHOPTRADE) VALUES (@u, @u, 'tea', 1, 1000, 1000, '5'), (@u + 1, @u, 'cake', 1, 1000, 1000, '6')");
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_NAME, COMPACT_STATE, COMPACT_DETAILS, SECONDPART_NAME) VALUES (@u, 'lease', 1000, 1000, 'merchant R')");
            Run("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (@u, @u, @u)");
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACTSUB (REGISTERCOMPACTSUB_ID, REGISTERCOMPACT_ID, BUSINESS_TYPE) VALUES (@u, @u, 1000)");
            // SERVERPARTSHOP_ID is given as text here: the quoted id for tea and TO_CHAR of the
            // next id for cake. The guarantees are 1000 and 500.
            Run(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, SERVERPARTSHOP_ID, GUARANTEE_PRICE, BUSINESS_TYPE, PROJECT_VALID)
                VALUES (@u, 'tea project', '@u', 1000, 1000, 1), (@u + 1, 'cake project', TO_CHAR(@u + 1), 500, 1000, 1)");
            Run("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID) VALUES (@u, @u, @u), (@u + 1, @u + 1, @u)");
            // Both royalty splits belong to the tea project and sum to its guarantee: 600 + 400 =
            // 1000. The cake project has no split.
            Run("INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, MINTURNOVER) VALUES (@u, @u, @u, '@u', 600), (@u + 1, @u, @u, '@u', 400)");

            var history = new List<AccountReceivablesModel>();
            var list = ServerpartShopHelper.GetShopReceivables(_transaction, u, "1000", "1000", ref history);
            // Both projects of the contract come back in the order tea, then cake.
            Assert.Equal(new[] { "tea project", "cake project" }, list.Select(r => r.BUSINESSPROJECT_NAME));
            Assert.All(list, r => Assert.Equal("merchant R", r.COOPMERCHANTS_NAME));
            // Every listed row carries CompactWarning.
            Assert.All(list, r => Assert.True(r.CompactWarning));
            // ProjectWarning is false for tea, whose splits add up to its 1000 guarantee, and true
            // for cake, which has no split.
            Assert.Equal(new bool?[] { false, true }, list.Select(r => (bool?)r.ProjectWarning));
        }
    }
}
