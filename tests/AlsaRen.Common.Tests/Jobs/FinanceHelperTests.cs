// FinanceHelper: the contract-execution analysis (YL01) of a region for a month, from the stored
// revenue-recognition snapshot of its projects, the split-month royalty received, the natural
// revenue and the mobile-pay shares of the year so far.
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class FinanceHelperTests
    {
        private readonly Transaction _transaction;

        public FinanceHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        [Fact]
        public void ContractExecutionSumsARegionsMonthAndYear()
        {
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9112001, 'area 112', 9112, 'east')");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9112001, 9112001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE) VALUES (9112001, 340001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9112001, 9112001, 9112001)");
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, MERCHANTS_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9112001, 'project 112', 'merchant 112', 9112001, '9112001', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'))");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH (PROJECTSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SERVERPART_ID, PROJECTSPLITMONTH_STATE, BUSINESS_TYPE,
                    REVENUE_TOTALAMOUNT, CONFIRM_INCOME, CMONTH_COMINCOME) VALUES
                (9112001, 202403, 9112001, 9112001, 1, 1000, 1000, 100, 80), (9112002, 202402, 9112001, 9112001, 1, 1000, 700, 70, 70)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SHOPROYALTY_ID, BUSINESS_TYPE,
                    ACCROYALTY_PRICE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE) VALUES (9112001, 202403, 9112001, 9112001, 9112001, 1000, 120, 1, 1000)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY (NATURALREVENUEMONTHLY_ID, STATISTICS_MONTH, SERVERPART_ID, SERVERPARTSHOP_ID, REVENUE_AMOUNT, NATURALREVENUEMONTHLY_STATE)
                VALUES (9112001, 202403, 9112001, 9112001, 900, 1), (9112002, 202401, 9112001, 9112001, 500, 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPARTSHOP_ID, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9112001, 20240310, 9112001, 9112001, 60, 1), (9112002, 20240210, 9112001, 9112001, 40, 1)");

            var region = Assert.Single(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "202403", "", true, false)).node;
            Assert.Equal("east", region.SPREGIONTYPE_NAME);
            Assert.Equal(1000m, region.REVENUE_AMOUNT);
            Assert.Equal(100m, region.CONFIRM_INCOME);
            Assert.Equal(120m, region.BANKACCOUNT_AMOUNT);
            Assert.Equal(20m, region.REFUND_SUPPLEMENT);
            Assert.Equal(20m, region.REFUND_SUPPLEMENT_NOSC);
            Assert.Equal(900m, region.CURNATURAL_REVENUE);
            Assert.Equal(1400m, region.ANNUALNATURAL_REVENUE);
            Assert.Equal(60m, region.CURBANKACCOUNT_AMOUNT);
            Assert.Equal(150m, region.ANNUALMONTH_COMINCOME);
            Assert.Equal(-50m, region.ANNUALREFUND_SUPPLEMENT);
            Assert.Empty(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "2024-3", "", true, false));
        }
    }
}
