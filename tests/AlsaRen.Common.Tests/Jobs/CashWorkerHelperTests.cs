/*
 * Checks two cash-worker paths. CASHWORKERModel rows are saved, listed by area ids, codes and
 * operate day with the area name joined in, and edited. CashWorkerModel lists are saved in bulk,
 * where incomplete workers and repeated logins are skipped and known workers are updated.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod.BaseInfo;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CashWorkerHelperTests
    {
        private readonly Transaction _transaction;

        public CashWorkerHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void WorkerIsListedByAreaCodeAndDayWithTheAreaName()
        {
            // This area row supplies the name that the list joins in as ServerPart_Name.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9250001, 'east area')");
            var worker = new CASHWORKERModel { SERVERPART_ID = 9250001, SERVERPART_CODE = "925001", CASHWORKER_NAME = "li", CASHWORKER_LOGINNAME = "li01", OPERATE_DATE = "2024/03/05 09:00:00" };
            var other = new CASHWORKERModel { SERVERPART_ID = 9250001, SERVERPART_CODE = "925001", CASHWORKER_NAME = "wang", CASHWORKER_LOGINNAME = "wang01", OPERATE_DATE = "2024/03/07 09:00:00" };
            Assert.True(CashWorkerHelper.SynchroCASHWORKER(_transaction, worker));
            Assert.True(CashWorkerHelper.SynchroCASHWORKER(_transaction, other));

            int total = 0;
            // The id list carries a non-numeric "x", and the code list includes a code with no
            // rows. A range of 5 to 5 March takes the worker at 09:00 that day and drops the one
            // on 7 March, so the end day counts in full.
            CASHWORKERModel row = Assert.Single(CashWorkerHelper.GetCASHWORKERList(_transaction, ref total, new SearchModel<CASHWORKERModel>
            {
                SearchParameter = new CASHWORKERModel { SERVERPART_IDS = "9250001,x", SERVERPART_CODES = "925001,925002", OPERATE_DATE_Start = "2024/03/05", OPERATE_DATE_End = "2024/03/05" },
                PageIndex = 1, PageSize = 10
            }));
            Assert.Equal("li", row.CASHWORKER_NAME);
            Assert.Equal("east area", row.ServerPart_Name);

            worker.POST = "cashier";
            // Saving a worker whose id was written back by the first save updates that worker. An
            // unknown id makes the save return false.
            Assert.True(CashWorkerHelper.SynchroCASHWORKER(_transaction, worker));
            Assert.Equal("cashier", CashWorkerHelper.GetCASHWORKERDetail(_transaction, worker.CASHWORKER_ID.Value).POST);
            Assert.False(CashWorkerHelper.SynchroCASHWORKER(_transaction, new CASHWORKERModel { CASHWORKER_ID = 999999991 }));
        }

        [Fact]
        public void SaveSkipsIncompleteAndDuplicateLoginsAndUpdatesKnownWorkers()
        {
            CashWorkerModel Worker(string name, string login, short? type = 1) => new CashWorkerModel
            {
                Serverpart_Id = 9250002, CashWorker_Name = name, CashWorker_LoginName = login, CashWorker_LoginPWD = "pw", CashWorker_Type = type
            };
            // Of the three workers, only zhao is stored. The one with no CashWorker_Type and the
            // one reusing login z01 are skipped, and the stored worker has Worker_ValId 1.
            CashWorkerHelper.SaveCashWorker(_transaction, new List<CashWorkerModel> { Worker("zhao", "z01"), Worker("no type", "t01", null), Worker("same login", "z01") });
            CashWorkerModel saved = Assert.Single(CashWorkerHelper.GetCashWorkerList(_transaction, 9250002));
            Assert.Equal("zhao", saved.CashWorker_Name);
            Assert.Equal((short)1, saved.Worker_ValId);

            saved.CashWorker_Name = "zhao jr";
            // A rename keeps the worker's own login, which VerifyCashWorker accepts. Saving the
            // worker again updates it rather than adding one, so the list still holds one worker.
            Assert.True(CashWorkerHelper.VerifyCashWorker(_transaction, saved));
            CashWorkerHelper.SaveCashWorker(_transaction, new List<CashWorkerModel> { saved });
            Assert.Equal(new[] { "zhao jr" }, CashWorkerHelper.GetCashWorkerList(_transaction, 9250002).Select(w => w.CashWorker_Name));
        }
    }
}
