// FinanceHelper: the contract-execution analysis (YL01) of a region for a month, from the stored
// revenue-recognition snapshot of its projects, the split-month royalty received, the natural
// revenue and the mobile-pay shares of the year so far; with project nodes, each project's month
// row and, below its service area, the older projects that only the year's settled rows know.
// Then the month settlements of a project (made once, rejected with a log) and the period account's
// approval flow (apply, final approval, bill lodged once, return to the applicant); a period's reconciliation.
// The bank flows of a month: mobile-pay shares less the shops' fees, per shop, folded by shop name,
// as a region tree, solidified and read back with the fees that changed since.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Every test in this class writes through the fixture's one Transaction, so rows one test
    /// leaves are visible to the next.
    /// </summary>
    [Collection("Database")]
    public class FinanceHelperTests
    {
        private readonly Transaction _transaction;

        public FinanceHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        // Both tests share the fixture's transaction, so the rows are made once.
        private void Seed()
        {
            // The presence of area 9112001 stands for the whole seed set: once it exists, every
            // insert below is skipped, so each id is inserted only once per transaction.
            if (_transaction.ExecuteDataTable("SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID = 9112001").Rows.Count > 0) return;
            // Area 112 has region type 9112 named 'east', which is the name the region node
            // reports. Shop 9112001 belongs to it.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SPREGIONTYPE_ID, SPREGIONTYPE_NAME) VALUES (9112001, 'area 112', 9112, 'east')");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9112001, 9112001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE) VALUES (9112001, 340001)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9112001, 9112001, 9112001)");
            // Two projects on contract 9112001. The current one is valid for all of 2024. The old
            // one has PROJECT_VALID 0, ended in January, and has its own shop id 9112002, which is
            // not seeded as a shop.
            Sql(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, MERCHANTS_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9112001, 'project 112', 'merchant 112', 9112001, '9112001', 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD')),
                (9112002, 'old project', 'merchant 112', 9112001, '9112002', 0, TO_DATE('2023/01/01','YYYY/MM/DD'), TO_DATE('2024/01/31','YYYY/MM/DD'))");
            // By column order each row holds BUSINESS_TYPE 1000, then REVENUE_TOTALAMOUNT,
            // CONFIRM_INCOME and CMONTH_COMINCOME. The current project has 1000/100/80 in March
            // and 700/70/70 in February; the old project has 300/30/30 in January.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH (PROJECTSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SERVERPART_ID, SERVERPARTSHOP_ID, SHOPROYALTY_ID,
                    PROJECTSPLITMONTH_STATE, BUSINESS_TYPE, REVENUE_TOTALAMOUNT, CONFIRM_INCOME, CMONTH_COMINCOME) VALUES
                (9112001, 202403, 9112001, 9112001, 9112001, 9112001, 1, 1000, 1000, 100, 80), (9112002, 202402, 9112001, 9112001, 9112001, 9112001, 1, 1000, 700, 70, 70),
                (9112003, 202401, 9112002, 9112001, 9112002, 9112002, 1, 1000, 300, 30, 30)");
            // One settled March row for the current project. Its ACCROYALTY_PRICE 120 is the
            // BANKACCOUNT_AMOUNT asserted for both the region and the project.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID, SHOPROYALTY_ID, BUSINESS_TYPE,
                    ACCROYALTY_PRICE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE) VALUES (9112001, 202403, 9112001, 9112001, 9112001, 1000, 120, 1, 1000)");
            // Natural revenue of 900 in March and 500 in January, so the month figure is 900 and
            // the year's is 900 + 500 = 1400.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY (NATURALREVENUEMONTHLY_ID, STATISTICS_MONTH, SERVERPART_ID, SERVERPARTSHOP_ID, REVENUE_AMOUNT, NATURALREVENUEMONTHLY_STATE)
                VALUES (9112001, 202403, 9112001, 9112001, 900, 1), (9112002, 202401, 9112001, 9112001, 500, 1)");
            // Mobile-pay shares are keyed by a yyyyMMdd day: 60 in March and 40 in February. The
            // month therefore has 60 and the year so far 100.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, STATISTICS_DATE, SERVERPART_ID, SERVERPARTSHOP_ID, ROYALTY_PRICE, MOBILEPAYSHARE_STATE)
                VALUES (9112001, 20240310, 9112001, 9112001, 60, 1), (9112002, 20240210, 9112001, 9112001, 40, 1)");
        }

        [Fact]
        public void ContractExecutionSumsARegionsMonthAndYear()
        {
            Seed();

            // Assert.Single checks that exactly one region node comes back for area "9112001" and
            // month "202403". The next test passes true as the last flag and reads the nodes
            // below.
            var region = Assert.Single(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "202403", "", true, false)).node;
            Assert.Equal("east", region.SPREGIONTYPE_NAME);
            // REVENUE_AMOUNT and CONFIRM_INCOME are March's 1000 and 100 alone. February's 700/70
            // and the old project's January row stay out of the month figures.
            Assert.Equal(1000m, region.REVENUE_AMOUNT);
            Assert.Equal(100m, region.CONFIRM_INCOME);
            Assert.Equal(120m, region.BANKACCOUNT_AMOUNT);
            // 20 = bank amount 120 less confirmed income 100, the same for both refund-supplement
            // fields.
            Assert.Equal(20m, region.REFUND_SUPPLEMENT);
            Assert.Equal(20m, region.REFUND_SUPPLEMENT_NOSC);
            Assert.Equal(900m, region.CURNATURAL_REVENUE);
            Assert.Equal(1400m, region.ANNUALNATURAL_REVENUE);
            Assert.Equal(60m, region.CURBANKACCOUNT_AMOUNT);
            // 180 = 80 + 70 + 30, the year's CMONTH_COMINCOME over both projects.
            Assert.Equal(180m, region.ANNUALMONTH_COMINCOME);
            // -80 fits the year's mobile-pay shares (60 + 40 = 100) less that 180.
            Assert.Equal(-80m, region.ANNUALREFUND_SUPPLEMENT);
            // A month written as "2024-3" instead of yyyyMM yields an empty list, not an
            // exception.
            Assert.Empty(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "2024-3", "", true, false));
        }

        [Fact]
        public void ProjectNodesHoldTheMonthsProjectAndTheAreasOlderOnes()
        {
            Seed();
            var region = Assert.Single(FinanceHelper.GetContractExcuteAnalysis(_transaction, "9112001", "", "202403", "", true, true));
            var area = Assert.Single(region.children);
            Assert.Equal("area 112", area.node.SERVERPART_NAME);
            // The current project comes first, then old project 9112002, even though it is invalid
            // and its shop is not seeded.
            Assert.Equal(new int?[] { 9112001, 9112002 }, area.children.Select(o => o.node.BUSINESSPROJECT_ID));
            var current = area.children[0].node;
            Assert.Equal(120m, current.BANKACCOUNT_AMOUNT);
            Assert.Equal(20m, current.REFUND_SUPPLEMENT_NOSC);
            Assert.Equal(900m, current.CURNATURAL_REVENUE);
            // -50 fits the year's mobile-pay 100 less this project's own 80 + 70 = 150. The
            // region's -80 also counts the old project's 30.
            Assert.Equal(-50m, current.ANNUALREFUND_SUPPLEMENT);
            Assert.Equal("old project", area.children[1].node.BUSINESSPROJECT_NAME);
            Assert.Equal(30m, area.children[1].node.ANNUALMONTH_COMINCOME);
            // The area and the region both carry 150 + 30 = 180 over their two projects.
            Assert.Equal(180m, area.node.ANNUALMONTH_COMINCOME);
            Assert.Equal(180m, region.node.ANNUALMONTH_COMINCOME);
        }
            /// <summary>
            /// Adds a valid 2024 project and one shop-royalty row, reusing the given id as project,
            /// contract, shop and royalty id. The royalty carries GUARANTEERATIO 10 and MINTURNOVER
            /// 12.
            /// </summary>
            private void SeedProject(int id)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, PROJECT_STARTDATE, PROJECT_ENDDATE, BUSINESS_TYPE)
                VALUES (@id, 'project', @id, @id, 1, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'), 1000)", new Dictionary<string, object> { { "id", id } });
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID, STARTDATE, ENDDATE, GUARANTEERATIO, MINTURNOVER)
                VALUES (@id, @id, TO_DATE('2024/01/01','YYYY/MM/DD'), TO_DATE('2024/12/31','YYYY/MM/DD'), 10, 12)", new Dictionary<string, object> { { "id", id } });
        }

        /// <summary>
        /// Reads the first column of the first row as an int, whether from a COUNT(*) or a single
        /// stored value such as BUSINESS_DAYS. A query that returns no rows throws at Rows[0].
        /// </summary>
        private int Count(string sql) { return System.Convert.ToInt32(_transaction.ExecuteDataTable(sql).Rows[0][0]); }

        [Fact]
        public void MonthSettlementsAreMadeOnceAndRejectedWithALog()
        {
            SeedProject(9112101);
            // January has revenue 10000 with a running total of 10000; February has 20000 with a
            // running total of 30000. Neither row carries a ROYALTY_PRICE yet.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SHOPROYALTY_ID, STARTDATE, ENDDATE, REVENUE_AMOUNT, ACCREVENUE_AMOUNT, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE)
                VALUES (9112101, 202401, 9112101, 9112101, 20240101, 20240131, 10000, 10000, 1, 1000), (9112102, 202402, 9112101, 9112101, 20240201, 20240229, 20000, 30000, 1, 1000)");
            // A shared FROM/WHERE tail that keeps this project's month rows that have an approval
            // record, joined on BUSINESSPROCESS_ID. The SELECT and COUNT clauses below are
            // prefixed to it.
            const string settled = "FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A, PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B WHERE A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND A.BUSINESSPROJECT_ID = 9112101";

            Assert.True(FinanceHelper.ApprovePeriodAccount(_transaction, 9112101, "9112101", "202401", "202402", null, "finance"));
            // The identical second call still returns true but, as the two-row count shows, adds
            // no further settlements.
            Assert.True(FinanceHelper.ApprovePeriodAccount(_transaction, 9112101, "9112101", "202401", "202402", null, "finance"));
            var rows = _transaction.ExecuteDataTable("SELECT A.STATISTICS_MONTH, A.ROYALTY_PRICE, A.STARTDATE, A.ENDDATE, B.BUSINESSAPPROVAL_STATE " + settled + " ORDER BY A.STATISTICS_MONTH").Rows;
            Assert.Equal(2, rows.Count);
            // 1000 and 3000 equal 10% (the royalty's GUARANTEERATIO) of each row's running total,
            // 10000 and 30000, not of February's own 20000.
            Assert.Equal(new[] { 1000m, 3000m }, rows.Cast<System.Data.DataRow>().Select(r => System.Convert.ToDecimal(r["ROYALTY_PRICE"])));
            // Settled with the 202401–202402 period, the January row's ENDDATE is stretched to the
            // period's last day, 20240229.
            Assert.Equal(20240229m, System.Convert.ToDecimal(rows[0]["ENDDATE"]));
            // 9000 is the state after final approval. GetProjectPeriodIncome then reports
            // Approvalstate 9 for every row it returns.
            Assert.Equal(9000m, System.Convert.ToDecimal(rows[1]["BUSINESSAPPROVAL_STATE"]));
            Assert.All(FinanceHelper.GetProjectPeriodIncome(_transaction, 9112101, "9112101", "202402", "202401"), o => Assert.Equal(9, o.Approvalstate));

            Assert.True(FinanceHelper.RejectPeriodAccount(_transaction, 9112101, "9112101", "202401", "202402", null, "finance"));
            // Both settlements move to state 3000 and record the rejecting staff name that was
            // passed in.
            Assert.Equal(2, Count("SELECT COUNT(*) " + settled + " AND B.BUSINESSAPPROVAL_STATE = 3000 AND B.REJECTSTAFF_NAME = 'finance'"));
            // Each rejection also leaves one T_APPLYAPPROVE row of type 3000 whose TABLE_ID points
            // at the approval record.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM PLATFORM_FRAMEWORK.T_APPLYAPPROVE WHERE APPLYAPPROVE_TYPE = 3000 AND TABLE_ID IN (SELECT B.BUSINESSAPPROVAL_ID " + settled + ")"));
        }

        [Fact]
        public void PeriodAccountIsAppliedApprovedAndReturned()
        {
            SeedProject(9112201);
            // The split row starts with SETTLEMENT_STATE 0. Final approval sets it to 1, and the
            // return to the applicant sets it back to 0.
            Sql("INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, BUSINESSPROJECTSPLIT_STATE, SETTLEMENT_STATE) VALUES (9112201, 9112201, 9112201, 1, 0)");
            // Route for operation type 9112: state 1000 ('submit') leads to 2000, and 2000
            // ('check') leads to 9000. Both name staff '9112201', which becomes APPOVED_IDS after
            // applying.
            Sql(@"INSERT INTO PLATFORM_FRAMEWORK.T_APPROVALROUTE (APPROVALROUTE_ID, OPERATION_TYPE, APPROVALROUTE_STATE, NEXT_STATE, APPROVALROUTE_VALID, APPROVALROUTE_NAME, APPROVALSTAFF_ID)
                VALUES (9112201, 9112, 1000, 2000, 1, 'submit', '9112201'), (9112202, 9112, 2000, 9000, 1, 'check', '9112201')");
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USER_PASSPORT) VALUES (9112201, 'checker', 'chk')");
            // OPERATION_TYPE 9112 selects the route above. ApplyAccountProinst fills the model's
            // state, approver ids and BUSINESSAPPROVAL_ID.
            var approval = new BUSINESSAPPROVALModel { OPERATION_TYPE = 9112, BUSINESSPROCESS_ID = 9112201, BUSINESSPROCESS_NAME = "settle", STAFF_ID = 9112202, STAFF_NAME = "applicant" };
            // The months are given February first, yet GetProjectPeriodAccount returns them in
            // date order.
            var month = new List<REVENUECONFIRMModel> { new REVENUECONFIRMModel { BUSINESSPROJECT_ID = 9112201, SHOPROYALTY_ID = 9112201, BUSINESS_STARTDATE = "2024/02/01", BUSINESS_ENDDATE = "2024/02/29" },
                new REVENUECONFIRMModel { BUSINESSPROJECT_ID = 9112201, SHOPROYALTY_ID = 9112201, BUSINESS_STARTDATE = "2024/01/01", BUSINESS_ENDDATE = "2024/01/31" } };
            // The period spans both months with ACTUAL_REVENUE 30000. With its two months it is
            // stored as three T_REVENUECONFIRM rows.
            var period = new SelfListModel<REVENUECONFIRMModel> { node = new REVENUECONFIRMModel { SHOPROYALTY_ID = 9112201, PERIOD_INDEX = 1, BUSINESS_STARTDATE = "2024/01/01", BUSINESS_ENDDATE = "2024/02/29", ACTUAL_REVENUE = 30000 }, children = month };
            string error = "";
            const string stored = "SELECT COUNT(*) FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = 9112201";

            // With no period to settle the application is refused. The next call, with one period,
            // succeeds on the same approval model.
            Assert.False(FinanceHelper.ApplyAccountProinst(_transaction, approval, new List<SelfListModel<REVENUECONFIRMModel>>(), null, "", ref error));
            Assert.True(FinanceHelper.ApplyAccountProinst(_transaction, approval, new List<SelfListModel<REVENUECONFIRMModel>> { period }, null, "", ref error));
            // Applying moves the approval from 1000 to 2000 along the route.
            Assert.Equal(2000, approval.BUSINESSAPPROVAL_STATE);
            Assert.Equal("9112201", approval.APPOVED_IDS);
            // The period row is the one without BUSINESS_MONTH. Its 60 days are January's 31 plus
            // leap-year February's 29.
            Assert.Equal(60, Count("SELECT BUSINESS_DAYS FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = 9112201 AND BUSINESS_MONTH IS NULL"));
            // All three rows stay at REVENUE_VALID 0 until final approval.
            Assert.Equal(3, Count(stored + " AND REVENUE_VALID = 0"));

            // The id exists only after the application has stored the approval.
            int id = approval.BUSINESSAPPROVAL_ID.Value;
            Assert.True(FinanceHelper.ApproveAccountProinst(_transaction, ref error, id, 2000, 9112201, "checker", "ok", null, null, ""));
            // Once the record has been approved on from 2000, the same call returns false.
            Assert.False(FinanceHelper.ApproveAccountProinst(_transaction, ref error, id, 2000, 9112201, "checker", "ok", null, null, ""));
            // Final approval validates all three rows and marks the split as settled.
            Assert.Equal(3, Count(stored + " AND REVENUE_VALID = 1"));
            Assert.Equal(1, Count("SELECT SETTLEMENT_STATE FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_ID = 9112201"));
            // ProjectPeriodList holds exactly one period for this project, and IsApplySuccess is
            // set after final approval.
            var account = Assert.Single(FinanceHelper.GetProjectPeriodAccount(_transaction, 9112201, "9112201", "").ProjectPeriodList);
            Assert.True(account.node.IsApplySuccess);
            // End dates come back without zero padding and in ascending order.
            Assert.Equal(new[] { "2024/1/31", "2024/2/29" }, account.children.Select(o => o.node.EndDate));
            Assert.True(FinanceHelper.LadingBill(_transaction, ref error, id, 9112201, "checker", "bill", ""));
            // A bill is lodged once per approval, so the second call returns false.
            Assert.False(FinanceHelper.LadingBill(_transaction, ref error, id, 9112201, "checker", "bill", ""));

            // Returning the account works even after the bill was lodged. It puts the approval at
            // 3000, moves the three rows from CONTRACT_STORAGE to CONTRACT_HISTORY and resets
            // SETTLEMENT_STATE to 0.
            Assert.True(FinanceHelper.RejectAccountProinst(_transaction, ref error, 1, id, 9112201, "checker", "back", 0, false, ""));
            Assert.Equal(3000, BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(_transaction, id).BUSINESSAPPROVAL_STATE);
            Assert.Equal(0, Count(stored));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM CONTRACT_HISTORY.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = 9112201"));
            Assert.Equal(0, Count("SELECT SETTLEMENT_STATE FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_ID = 9112201"));
            // A second return of the same record is refused.
            Assert.False(FinanceHelper.RejectAccountProinst(_transaction, ref error, 1, id, 9112201, "checker", "back", 0, false, ""));
        }
            [Fact]
        public void ReconciliationChargesTheMinimumAndCountsPaidFees()
        {
            SeedProject(9112301);
            // Two settled months with ROYALTY_PRICE 1000 and 2000, on revenues of 10000 and 20000.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, STATISTICS_MONTH, BUSINESSPROJECT_ID, SHOPROYALTY_ID, STARTDATE, ENDDATE, REVENUE_AMOUNT, ACCREVENUE_AMOUNT, ROYALTY_PRICE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE)
                VALUES (9112301, 202401, 9112301, 9112301, 20240101, 20240131, 10000, 10000, 1000, 1, 1000), (9112302, 202402, 9112301, 9112301, 20240201, 20240229, 20000, 30000, 2000, 1, 1000)");
            // A type-9010 expense for 202401, which the split row below links to by
            // SHOPEXPENSE_ID.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SHOPEXPENSE (SHOPEXPENSE_ID, SHOPEXPENSE_TYPE, STATISTICS_MONTH) VALUES (9112301, 9010, 202401)");
            Sql("INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, SHOPEXPENSE_ID, ROYALTY_PRICE, BUSINESSPROJECTSPLIT_STATE) VALUES (9112301, 9112301, 9112301, 9112301, 500, 1)");

            BUSINESSPROJECTModel project = null;
            // The project comes back through the ref parameter. From the period list, only the
            // node for royalty 9112301 is taken.
            var period = FinanceHelper.GetReconciliation(_transaction, 9112301, "9112301", "", "", null, ref project).ProjectPeriodList.children.Single(o => o.node.ShopRoyalty_Id == 9112301);
            Assert.Equal(9112301, project.BUSINESSPROJECT_ID);
            // There is one child per month of the 2024 royalty term, 12 in all, though only two
            // have revenue.
            Assert.Equal(12, period.children.Count);
            // 30000 = 10000 + 20000, and the royalty 3000 = 1000 + 2000, both summed over the
            // months.
            Assert.Equal(30000m, period.node.RevenueAmount);
            Assert.Equal(3000m, period.node.RoyaltyAmount);
            Assert.Equal(120000m, period.node.GuaranteeFee);
            // January's paid 9010 fee is the split row's ROYALTY_PRICE of 500.
            Assert.Equal(500m, period.children[0].node.PaidFee_9010);
            // -116500 = royalty 3000 plus paid fee 500, less the guarantee fee of 120000.
            Assert.Equal(-116500m, period.node.RefundSupplement);
        }

        // The settings' SMS account sends the reminder; a refusal comes back as the service's message.
        [Fact]
        public void ReminderSmsIsSentOrRefusedWithTheServicesMessage()
        {
            string error = "";
            Assert.True(FinanceHelper.SendSMSMessage("张三", "13800009247", 2, ref error));
            Assert.False(FinanceHelper.SendSMSMessage("张三", "12345", 2, ref error));
            Assert.Equal("错误信息: 非法手机号", error);
        }

        [Fact]
        public void BankFlowsAreSplitPerShopSolidifiedAndCheckedAgainstLaterFees()
        {
            // Area 9112501 is in province 340000 with region type 9125 'east'. These inserts are
            // not guarded, unlike Seed above.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, SERVERPART_CODE, SPREGIONTYPE_ID, SPREGIONTYPE_NAME, PROVINCE_CODE) VALUES (9112501, 'bank area', '911251', 9125, 'east', 340000)");
            // Two shops share the short name 'tea'. The annex (BUSINESS_STATE 4000) and the closed
            // shop (3000) get only zero shares below.
            Sql(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPNAME, SHOPSHORTNAME, SELLER_NAME, BUSINESS_STATE, ISVALID) VALUES
                (9112501, 9112501, 'tea A', 'tea', 'tea co', 1000, 1), (9112502, 9112501, 'tea B', 'tea', 'tea co', 1000, 1), (9112503, 9112501, 'noodle', 'noodle', 'noodle co', 1000, 1),
                (9112504, 9112501, 'annex', 'annex', 'annex co', 4000, 1), (9112505, 9112501, 'closed', 'closed', 'closed co', 3000, 1)");
            // STAYTAX and ACCOUNTTAX are 6, so the no-tax figures below divide by 1.06.
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTCRT (SERVERPARTCRT_ID, SERVERPART_ID, COSTCENTER_CODE, STAYTAX, ACCOUNTTAX) VALUES (9112501, 9112501, 'CC1', 6, 6)");
            // Shares: tea A 1060 early in March, tea B 212 on March's last day, noodle 106 on
            // February's last day, and 0 for annex and closed. Received a day later, tea A and
            // noodle reach the bank in March and tea B in April.
            Sql(@"INSERT INTO PLATFORM_DASHBOARD.T_MOBILEPAYSHARE (MOBILEPAYSHARE_ID, PROVINCE_CODE, SERVERPART_ID, SERVERPART_CODE, SERVERPARTSHOP_ID, SERVERPARTSHOP_CODE, STATISTICS_DATE, ROYALTY_PRICE, MOBILEPAYSHARE_STATE) VALUES
                (9112501, 340000, 9112501, '911251', 9112501, '01', 20240305, 1060, 1), (9112502, 340000, 9112501, '911251', 9112502, '02', 20240331, 212, 1), (9112503, 340000, 9112501, '911251', 9112503, '03', 20240229, 106, 1),
                (9112504, 340000, 9112501, '911251', 9112504, '04', 20240331, 0, 1), (9112505, 340000, 9112501, '911251', 9112505, '05', 20240331, 0, 1)");
            // The history row holds fee 9112502's first amount, 100. The current row below says
            // 106, and that difference gets it flagged.
            Sql("INSERT INTO HIGHWAY_HISTORY.T_SHOPEXPENSE (SHOPEXPENSE_ID, SHOPEXPENSE_TYPE, SHOPEXPENSE_AMOUNT, STAFF_ID, OPERATE_DATE) VALUES (9112502, 3000, 100, 1, SYSDATE)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9112501, 9112501, 9112501)");
            Sql("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, REGISTERCOMPACT_ID, BUSINESSPROJECT_ID) VALUES (9112501, 9112501, 9112501)");
            // The contract, project and merchant rows tie shop 9112503 to merchant 9112501, which
            // gives noodle its BUSINESS_UNIT.
            Sql("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, MERCHANTS_ID, PROJECT_VALID) VALUES (9112501, '9112503', 9112501, 1)");
            Sql("INSERT INTO COOP_MERCHANT.T_COOPMERCHANTS (COOPMERCHANTS_ID, COOPMERCHANTS_NAME, COOPMERCHANTS_STATE, PROVINCE_CODE) VALUES (9112501, 'Noodle Ltd', 1, 340000)");
            // Tea A's fees for 202403: type 1000 of 50 (paid), type 3000 of 106 (unpaid) and type
            // 9000 of 999 (paid).
            Sql(@"INSERT INTO HIGHWAY_STORAGE.T_SHOPEXPENSE (SHOPEXPENSE_ID, SERVERPART_ID, SERVERPARTSHOP_ID, STATISTICS_MONTH, SHOPEXPENSE_TYPE, SHOPEXPENSE_AMOUNT, SHOPEXPENSE_STATE, PAY_STATUS) VALUES
                (9112501, 9112501, 9112501, 202403, 1000, 50, 1, 1), (9112502, 9112501, 9112501, 202403, 3000, 106, 1, 0), (9112503, 9112501, 9112501, 202403, 9000, 999, 1, 1)");
            System.DateTime start = new System.DateTime(2024, 3, 1), end = new System.DateTime(2024, 3, 31);

            // The bank takes the shares a day late; the month's shares are what is receivable. An annex
            // or closed shop with nothing is left out; a fee edited since it was first entered is flagged.
            var detail = FinanceHelper.GetBankAccountAnalyseDetailList(_transaction, start, end, "9112501");
            // Only three shops come back, noodle first; annex and closed are left out.
            Assert.Equal(new[] { "9112503", "9112501", "9112502" }, detail.Select(o => o.SERVERPARTSHOP_ID));
            // Bank amounts: noodle 106 from its February share, tea A 1060, and tea B 0, since its
            // share reaches the bank in April.
            Assert.Equal(new decimal?[] { 106, 1060, 0 }, detail.Select(o => o.BankAccount_Amount));
            // Receivable is March's shares. Noodle has none in March, so its value is null, not 0.
            Assert.Equal(new decimal?[] { null, 1060, 212 }, detail.Select(o => o.Receivable_Amount));
            // 904 = 1060 − 50 (type 1000) − 106 (type 3000). The 999 type-9000 fee is not
            // deducted.
            Assert.Equal(904m, detail[1].BankAccount_Income);
            // 852.83 = 904 / 1.06, rounded to two places.
            Assert.Equal(852.83m, detail[1].BankAccount_NoTaxIncome);
            // 100 = the type-3000 fee of 106 / 1.06.
            Assert.Equal(100m, detail[1].Stay_NoTaxFee);
            // The single entry with value 0 and type 1 fits the type-3000 fee: unpaid, and changed
            // from its first amount of 100.
            Assert.Equal(new decimal?[] { 1, 1, 0, 1 }, detail[1].FeeStatusList.Select(o => o.value));
            Assert.Equal(new int?[] { 0, 0, 1, 0 }, detail[1].FeeStatusList.Select(o => o.type));
            Assert.Equal("Noodle Ltd", detail[0].BUSINESS_UNIT);

            var shops = FinanceHelper.GetBankAccountAnalyseByShopNameSumList(_transaction, start, end, "9112501", "", "", false);
            var tea = shops.Single(o => o.SERVERPARTSHOP_NAME == "tea");
            // Folding by short name joins the ids of tea A and tea B with a comma.
            Assert.Equal("9112501,9112502", tea.SERVERPARTSHOP_ID);
            // 1272 = 1060 + 212.
            Assert.Equal(1272m, tea.Receivable_Amount);
            string solidDate = "";
            var area = Assert.Single(Assert.Single(FinanceHelper.GetBankAccountAnalyseDetailTreeList(_transaction, start, end, "9112501", "", "", true, ref solidDate)).children);
            // 1166 = 106 + 1060 + 0, the bank amounts of the three listed shops.
            Assert.Equal(1166m, area.node.BankAccount_Amount);
            // The area's children are the folded shop-name rows, noodle before tea.
            Assert.Equal(new[] { "noodle", "tea" }, area.children.Select(o => o.node.SERVERPARTSHOP_NAME));
            // Nothing has been solidified yet, so solidDate stays empty.
            Assert.Equal("", solidDate);

            FinanceHelper.SolidBankAccountSplit(_transaction, null, shops);
            FinanceHelper.SolidBankAccountSplit(_transaction, null, shops);
            // Solidifying the same folded rows twice leaves two active rows, one per shop name,
            // not four.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT WHERE SERVERPART_ID = 9112501 AND BANKACCOUNTSPLIT_STATE = 1"));
            // Tea A's type-1000 fee changes from 50 to 60 after solidifying.
            Sql("UPDATE HIGHWAY_STORAGE.T_SHOPEXPENSE SET SHOPEXPENSE_AMOUNT = 60 WHERE SHOPEXPENSE_ID = 9112501");
            // Here the month is given as "2024-03", and the solidified rows are read back.
            var stored = Assert.Single(FinanceHelper.GetBankAccountAnalysis(_transaction, "2024-03", "9112501", "9112501", "", ref solidDate));
            Assert.Equal(1116m, stored.BankAccount_Income);
            // Now only the first entry is flagged, the fee edited after solidifying. The type-3000
            // fee no longer is.
            Assert.Equal(new int?[] { 1, 0, 0, 0 }, stored.FeeStatusList.Select(o => o.type));
            // solidDate is filled once a solidified split exists.
            Assert.NotEqual("", solidDate);
            // This call, with month "202403", no shop and "nobody" as the last argument, returns
            // null rather than an empty list.
            Assert.Null(FinanceHelper.GetBankAccountAnalysis(_transaction, "202403", "9112501", "", "nobody", ref solidDate));
        }
    }
}
