/*
 * Puts one approval opinion in the HIGHWAY_RUNNING schema and one in HIGHWAY_STORAGE.
 * GetACTINSTOPINIONList then lists them together, filtered by staff name or by instance and
 * keyword, and sorted by approval date.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ACTINSTOPINIONHelperTests
    {
        private readonly Transaction _transaction;

        public ACTINSTOPINIONHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void OpinionsOfBothRunningAndStoredInstancesAreListedFilteredAndSorted()
        {
            // Each opinion's id and instance id are the same random number: proInst for the
            // running row and proInst + 1 for the stored one.
            int proInst = new Random().Next(9000000, 9900000);
            foreach (var row in new[] { new object[] { "HIGHWAY_RUNNING", proInst, "同意", "2026-03-02" }, new object[] { "HIGHWAY_STORAGE", proInst + 1, "退回修改", "2026-03-01" } })
                _transaction.ExecuteNonQuery("INSERT INTO " + row[0] + @".T_ACTINSTOPINION (ACTINSTOPINION_ID, HIGHWAYPROINST_ID, APPROVED_INFO, APPROVED_DATE, STAFF_NAME)
                    VALUES (@id, @id, @info, TO_DATE(@day, 'YYYY-MM-DD'), '张三')",
                    new Dictionary<string, object> { { "id", row[1] }, { "info", row[2] }, { "day", row[3] } });

            int total = 0;
            var search = new SearchModel<ACTINSTOPINIONModel> { SearchParameter = new ACTINSTOPINIONModel { STAFF_NAME = "张三" }, SortStr = "APPROVED_DATE", PageIndex = 1, PageSize = 100 };
            var all = ACTINSTOPINIONHelper.GetACTINSTOPINIONList(_transaction, ref total, search);
            // Other rows may share the staff name, which is why the page is large and this filter
            // is needed.
            var mine = all.FindAll(o => o.HIGHWAYPROINST_ID == proInst || o.HIGHWAYPROINST_ID == proInst + 1);
            // Sorted by APPROVED_DATE, the stored 2026-03-01 opinion comes before the running
            // 2026-03-02 one.
            Assert.Equal(new[] { proInst + 1, proInst }, mine.ConvertAll(o => o.HIGHWAYPROINST_ID.Value));
            Assert.Equal(new DateTime(2026, 3, 1), mine[0].APPROVED_DATE);

            search.SearchParameter = new ACTINSTOPINIONModel { HIGHWAYPROINST_ID = proInst + 1 };
            search.keyWord = new KeyWord { Key = "APPROVED_INFO", Value = "同意" };
            Assert.Empty(ACTINSTOPINIONHelper.GetACTINSTOPINIONList(_transaction, ref total, search));
            // The keyword matches part of APPROVED_INFO: 退回 is contained in 退回修改, while 同意 is not.
            search.keyWord.Value = "退回";
            Assert.Equal("退回修改", Assert.Single(ACTINSTOPINIONHelper.GetACTINSTOPINIONList(_transaction, ref total, search)).APPROVED_INFO);
            Assert.Equal(1, total);
        }
    }
}
