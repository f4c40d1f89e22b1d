// EXAMINEHelper: inspection records saved, listed by day range and type, and soft-deleted;
// remote inspections (a listener on 127.0.0.1:8080) fetched once with their deductions and photos.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EXAMINEHelperTests
    {
        private readonly Transaction _transaction;

        public EXAMINEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExaminesAreListedByDayRangeAndSoftDeleted()
        {
            // Dates are strings. This one falls in the May search range; the second record's 2
            // June does not.
            var examine = new EXAMINEModel { EXAMINE_GUID = "ex104", SERVERPART_ID = 9104001, SERVERPART_NAME = "sp104", EXAMINE_DATE = "2023/05/15 10:20:30", EXAMINE_TYPE = 2, EXAMINE_STATE = 1, EXAMINE_SCORE = 95.5 };
            Assert.True(EXAMINEHelper.SynchroEXAMINE(_transaction, examine));
            Assert.NotNull(examine.EXAMINE_ID);
            Assert.True(EXAMINEHelper.SynchroEXAMINE(_transaction, new EXAMINEModel { EXAMINE_GUID = "ex104b", SERVERPART_ID = 9104001, EXAMINE_DATE = "2023/06/02", EXAMINE_TYPE = 2, EXAMINE_STATE = 1 }));

            int total = 0;
            // The x in SERVERPART_IDS is ignored. Type 2 and the day range leave only ex104, and
            // total counts that one row.
            var found = EXAMINEHelper.GetEXAMINEList(_transaction, ref total, new SearchModel<EXAMINEModel>
            {
                SearchParameter = new EXAMINEModel { SERVERPART_IDS = "9104001,x", EXAMINE_TYPES = "2", EXAMINE_DATE_Start = "2023/05/01", EXAMINE_DATE_End = "2023/05/31" },
                PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal(1, total);
            Assert.Equal("ex104", row.EXAMINE_GUID);
            Assert.Equal(95.5, row.EXAMINE_SCORE);

            // Delete keeps the row and sets EXAMINE_STATE to 0; unknown ids make both save and
            // delete fail.
            Assert.True(EXAMINEHelper.DeleteEXAMINE(_transaction, examine.EXAMINE_ID));
            Assert.Equal(0, EXAMINEHelper.GetEXAMINEDetail(_transaction, examine.EXAMINE_ID.Value).EXAMINE_STATE);
            Assert.False(EXAMINEHelper.SynchroEXAMINE(_transaction, new EXAMINEModel { EXAMINE_ID = -9104001 }));
            Assert.False(EXAMINEHelper.DeleteEXAMINE(_transaction, -9104001));
        }

        [Fact]
        public void RemoteExaminesAreSavedOnceWithDeductionsAndPhotos()
        {
            // One remote record scoring 95.456, later expected stored rounded to 95.46.
            const string exam = "{\"success\":true,\"data\":{\"content\":[{\"Id\":\"ex104r\",\"sname\":\"sp104r\",\"mmonth\":\"6\",\"sumScore\":95.456,\"writeDate\":\"2023/06/03\",\"type\":2}]}}";
            // One deduction of 2, stored as −2. Images of mtype 0 are joined into
            // EXAMINEDETAIL_URL, mtype 4 goes to EXAMINEDEAL_URL, and mtype 1 is kept in neither.
            const string detail = "{\"success\":true,\"data\":[{\"name\":\"餐厅\",\"score\":2,\"images\":[{\"path\":\"/a.jpg\",\"mtype\":0},{\"path\":\"/b.jpg\",\"mtype\":4},{\"path\":\"/c.jpg\",\"mtype\":0},{\"path\":\"/d.jpg\",\"mtype\":1}]}]}";
            using (var listener = new HttpListener())
            {
                // The helper's remote calls are expected to reach this address, as the stored
                // photo URLs show.
                listener.Prefixes.Add("http://127.0.0.1:8080/");
                listener.Start();
                // Serves one body per request in this order, so the helper's requests must come in
                // the same order.
                Task.Run(() =>
                {
                    // The sequence is listing and detail for the first fetch, the listing alone
                    // for the second (the known record is skipped), then a failure for the
                    // explicit detail fetch. An extra request during the second fetch would shift
                    // every later reply.
                    foreach (string body in new[] { exam, detail, exam, "{\"success\":false}" })
                    {
                        var context = listener.GetContext();
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
                // The first fetch stores the new record and its deduction, which the queries below
                // read back.
                Assert.Null(EXAMINEHelper.GetExamine(_transaction, 1, 10, "2023/06", "2023/07").data.content);
                var row = _transaction.ExecuteDataTable("SELECT EXAMINE_ID, EXAMINE_SCORE FROM HIGHWAY_STORAGE.T_EXAMINE WHERE EXAMINE_GUID = 'ex104r'", null).Rows[0];
                Assert.Equal(95.46m, Convert.ToDecimal(row["EXAMINE_SCORE"]));
                var deduction = _transaction.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_EXAMINEDETAIL WHERE EXAMINE_ID = " + row["EXAMINE_ID"], null).Rows[0];
                Assert.Equal(-2m, Convert.ToDecimal(deduction["DEDUCTION_SCORE"]));
                // Photo paths are prefixed with the listener address plus a fixed path segment.
                Assert.Equal("http://127.0.0.1:8080/gkahydgs/a.jpg,http://127.0.0.1:8080/gkahydgs/c.jpg", deduction["EXAMINEDETAIL_URL"]);
                Assert.Equal("http://127.0.0.1:8080/gkahydgs/b.jpg", deduction["EXAMINEDEAL_URL"]);
                // fetched again: the known record is skipped
                EXAMINEHelper.GetExamine(_transaction, 1, 10, "2023/06", "2023/07");
                Assert.Single(_transaction.ExecuteDataTable("SELECT 1 FROM HIGHWAY_STORAGE.T_EXAMINE WHERE EXAMINE_GUID = 'ex104r'", null).Rows);
                // a failed detail fetch is logged against the record
                EXAMINEHelper.GetExamineDetail(_transaction, new EXAMINEModel { EXAMINE_ID = 9104777, EXAMINE_DATE = "2023/06/05" });
                // The log row carries the record's id, with its EXAMINE_DATE as the number
                // 20230605.
                Assert.Single(_transaction.ExecuteDataTable("SELECT 1 FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE BUSINESS_ID = 9104777 AND STATISTICS_DATE = 20230605", null).Rows);
            }
        }
    }
}
