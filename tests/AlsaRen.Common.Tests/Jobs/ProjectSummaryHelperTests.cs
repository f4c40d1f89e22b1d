// ProjectSummaryHelper: receivables due and not yet due this year, and contracts ending within half a year, for a shop.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ProjectSummaryHelperTests
    {
        private const int Shop = 9161001, Project = 9161002, Compact = 9161003;
        private readonly Transaction _transaction;

        public ProjectSummaryHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        private void Run(string sql, Dictionary<string, object> values = null)
        {
            _transaction.ExecuteNonQuery(sql, values);
        }

        [Fact]
        public void ContractExpiryCountsDueAndPaidAmountsOfTheShop()
        {
            Run("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9161001, 9161)");
            Run("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_VALID) VALUES (9161002, '1,9161001', 1)");
            Run("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_STATE, COMPACT_ENDDATE) VALUES (9161003, 1000, @d)", new Dictionary<string, object> { { "d", DateTime.Today.AddMonths(2) } });
            Run("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9161004, 9161003, 9161002)");
            int id = 9161010;
            foreach (var (date, amount, paid, type) in new[] { ("20000101", 40000, 30000, 1000), (DateTime.Today.Year + "1231", 10000, 0, 1000), ("20000101", 99999, 0, 9000) })
                Run("INSERT INTO CONTRACT_STORAGE.T_PAYMENTCONFIRM (PAYMENTCONFIRM_ID, BUSINESSPROJECT_ID, MERCHANTS_ID, ACCOUNT_TYPE, ACCOUNT_DATE, ACCOUNT_AMOUNT, ACTUAL_PAYMENT, PAYMENTCONFIRM_VALID) VALUES (@id, 9161002, 1, @t, @d, @a, @p, 1)",
                    new Dictionary<string, object> { { "id", id++ }, { "t", type }, { "d", long.Parse(date) }, { "a", amount }, { "p", paid } });

            var info = ProjectSummaryHelper.GetContractExpiredInfo(_transaction, Shop + ",x");
            Assert.Equal(4m, info.Expired_Amount);
            Assert.Equal(3m, info.Paid_Amount);
            Assert.Equal(1m, info.UnPaid_Amount);
            Assert.Equal(5m, info.Total_Amount);
            Assert.Equal(75, info.Complete_Degree);
            Assert.Equal(1, info.Expired_HalfYearCount);
            Assert.Equal("1-3个月内到期", Assert.Single(info.ContractHalfYearListExpired).Expired_Situation);
        }
    }
}
