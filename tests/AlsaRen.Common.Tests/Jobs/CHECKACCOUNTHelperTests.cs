/*
 * Saves three check-account rows under a random area code and links an image record to one of
 * them. It then lists them through day, image and error-rate filters and checks the error rate and
 * image flag derived for each row. Results are sorted by CASH, so the expected arrays follow cash
 * 0, 50, 200 rather than the insertion order. The test ends by showing that a delete keeps the row
 * and sets VALID to 0.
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
    public class CHECKACCOUNTHelperTests
    {
        private readonly Transaction _transaction;

        public CHECKACCOUNTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Runs a single-page list sorted by CASH with the given filter model and returns the rows;
        /// the total is discarded.
        /// </summary>
        private List<CHECKACCOUNTModel> Find(CHECKACCOUNTModel p)
        {
            int total = 0;
            return CHECKACCOUNTHelper.GetCHECKACCOUNTList(_transaction, ref total, new SearchModel<CHECKACCOUNTModel> { SearchParameter = p, SortStr = "CASH", PageIndex = 1, PageSize = 10 });
        }

        [Fact]
        public void ChecksGetTheirErrorRateImagesAndDayFilter()
        {
            // The random code, "C" plus six digits, keeps rows from other runs in the shared
            // database out of the filters below, since each filter includes this code.
            string code = "C" + new Random().Next(100000, 999999);
            // Each pair is (CASH, DIFFERENT_PRICE). Cash 0 with a difference, and a difference of
            // 0 with cash, are the two edge cases for the error rate.
            var rows = new[] { (200.0, 10.0), (0.0, 5.0), (50.0, 0.0) };
            var ids = new List<int>();
            foreach (var (cash, diff) in rows)
            {
                var check = new CHECKACCOUNTModel { SERVERPARTCODE = code, CASH = cash, DIFFERENT_PRICE = diff, CHECK_STARTDATE = "1987/03/05 08:00:00", CHECK_ENDDATE = "1987/03/05 20:00:00", VALID = 1 };
                Assert.True(CHECKACCOUNTHelper.SynchroCHECKACCOUNT(_transaction, check));
                // The save must write the new id back into the model; .Value throws if it did not.
                ids.Add(check.CHECKACCOUNT_ID.Value);
            }
            // The image row points at the first check (cash 200) through TABLE_ID and the check
            // table's name. Its key is offset from that id.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_IMAGE (IMAGE_ID, TABLE_ID, TABLE_NAME) VALUES (@key, @id, 'HIGHWAY_SELLDATA.T_CHECKACCOUNT')",
                new Dictionary<string, object> { { "key", 9000000 + ids[0] }, { "id", ids[0] } });

            // A start and end of the same bare day still find checks running from 08:00 to 20:00
            // on that day.
            var all = Find(new CHECKACCOUNTModel { SERVERPARTCODE = code, CHECK_STARTDATE = "1987/03/05", CHECK_ENDDATE = "1987/03/05" });
            // In cash order: cash 0 with difference 5 gives 100, difference 0 gives 0, and 10 of
            // 200 gives 5.
            Assert.Equal(new decimal?[] { 100, 0, 5 }, all.Select(c => c.ERROR_RATE));
            // Only the cash-200 check has an image, and it sorts last.
            Assert.Equal(new bool?[] { false, false, true }, all.Select(c => c.HasImage));
            Assert.Empty(Find(new CHECKACCOUNTModel { SERVERPARTCODE = code, CHECK_STARTDATE = "1987/03/06" }));
            Assert.Equal(ids[0], Assert.Single(Find(new CHECKACCOUNTModel { SERVERPARTCODE = code, HasImage = true })).CHECKACCOUNT_ID);
            // above 4%: 10 of 200 is 5%, and a difference without cash always counts
            Assert.Equal(2, Find(new CHECKACCOUNTModel { SERVERPARTCODE = code, ERROR_RATE = 4 }).Count);

            // Deleting the cash-50 check keeps it readable by id, with VALID set to 0.
            Assert.True(CHECKACCOUNTHelper.DeleteCHECKACCOUNT(_transaction, ids[2]));
            Assert.Equal((short)0, CHECKACCOUNTHelper.GetCHECKACCOUNTDetail(_transaction, ids[2]).VALID);
        }
    }
}
