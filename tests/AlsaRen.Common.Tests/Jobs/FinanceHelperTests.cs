// FinanceHelper: the contract-execution analysis (YL01) of a region for a month, from the stored
// revenue-recognition snapshot of its projects, the split-month royalty received, the natural
// revenue and the mobile-pay shares of the year so far; with project nodes, each project's month
// row and, below its service area, the older projects that only the year's settled rows know.
using System.Linq;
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

        // Both tests share the fixture's transaction, so the rows are made once.
        private void Seed()
        {
            if (_transaction.ExecuteDataTable("SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID = 9112001").Rows.Count > 0) return;
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9112001, 'area 112', 9112, 'east')");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9112001, 9112001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE) VALUES (9112001, 340001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9112001, 9112001, 9112001)");
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, MERCHANTS_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9112001, 'project 112', 'merchant 112', 9112001, '9112001', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD')),
                (9112002, 'old project', 'merchant 112', 9112001, '9112002', 0, TO_DATE('2023/01/01','YYYY/MM/DD'), TO_DATE('2024/01/31','YYYY/MM/DD'))");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH (PROJECTSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SERVERPART_ID, SERVERPARTSHOP_ID, SHOPROYALTY_ID,
                    PROJECTSPLITMONTH_STATE, BUSINESS_TYPE, REVENUE_TOTALAMOUNT, CONFIRM_INCOME, CMONTH_COMINCOME) VALUES
                (9112001, 202403, 9112001, 9112001, 9112001, 9112001, 1, 1000, 1000, 100, 80), (9112002, 202402, 9112001, 9112001, 9112001, 9112001, 1, 1000, 700, 70, 70),
                (9112003, 202401, 9112002, 9112001, 9112002, 9112002, 1, 1000, 300, 30, 30)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SHOPROYALTY_ID, BUSINESS_TYPE,
                    ACCROYALTY_PRICE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE) VALUES (9112001, 202403, 9112001, 9112001, 9112001, 1000, 120, 1, 1000)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY (NATURALREVENUEMONTHLY_ID, STATISTICS_MONTH, SERVERPART_ID, SERVERPARTSHOP_ID, REVENUE_AMOUNT, NATURALREVENUEMONTHLY_STATE)
                VALUES (9112001, 202403, 9112001, 9112001, 900, 1), (9112002, 202401, 9112001, 9112001, 500, 1)");
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPARTSHOP_ID, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9112001, 20240310, 9112001, 9112001, 60, 1), (9112002, 20240210, 9112001, 9112001, 40, 1)");
        }

        [Fact]
        public void ContractExecutionSumsARegionsMonthAndYear()
        {
            Seed();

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
            Assert.Equal(180m, region.ANNUALMONTH_COMINCOME);
            Assert.Equal(-80m, region.ANNUALREFUND_SUPPLEMENT);
            Assert.Empty(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "2024-3", "", true, false));
        }

        [Fact]
        public void ProjectNodesHoldTheMonthsProjectAndTheAreasOlderOnes()
        {
            Seed();
            var region = Assert.Single(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "202403", "", true, true));
            var area = Assert.Single(region.children);
            Assert.Equal("area 112", area.node.SERVERPART_NAME);
            Assert.Equal(new int?[] { 9112001, 9112002 }, area.children.Select(o => o.node.BUSINESSPROJECT_ID));
            var current = area.children[0].node;
            Assert.Equal(120m, current.BANKACCOUNT_AMOUNT);
            Assert.Equal(20m, current.REFUND_SUPPLEMENT_NOSC);
            Assert.Equal(900m, current.CURNATURAL_REVENUE);
            Assert.Equal(-50m, current.ANNUALREFUND_SUPPLEMENT);
            Assert.Equal("old project", area.children[1].node.BUSINESSPROJECT_NAME);
            Assert.Equal(30m, area.children[1].node.ANNUALMONTH_COMINCOME);
            Assert.Equal(180m, area.node.ANNUALMONTH_COMINCOME);
            Assert.Equal(180m, region.node.ANNUALMONTH_COMINCOME);
        }
    }
}