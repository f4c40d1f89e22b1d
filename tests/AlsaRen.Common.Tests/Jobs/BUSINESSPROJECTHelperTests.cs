// BUSINESSPROJECTHelper: a project saved with its shops sets their commission type; its detail
// shows the contract's service area and the change log of an edit; voiding is refused while
// royalties point at it unless forced; the list counts a project's royalty periods, and the
// account list shows a split month both as a period and as a monthly settlement; leased projects'
// warnings (idle, or none with the year's cost) are stored and listed.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Tests in the xUnit "Database" collection share one DatabaseFixture and run one at a time;
    /// every helper call here goes through the fixture's transaction.
    /// </summary>
    [Collection("Database")]
    public class BUSINESSPROJECTHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSPROJECTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Reads the first cell of the first row of a query, and throws if the query returns no
        /// rows.
        /// </summary>
        private object Value(string sql) { return _transaction.ExecuteDataTable(sql).Rows[0][0]; }

        [Fact]
        public void ProjectIsSavedEditedAndVoided()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9071001, 'area 71')");
            // Two shops in the area, both named in the project's comma-separated shop list below.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9071001, 9071001), (9071002, 9071001)");
            // Links the contract to the area; the detail's SERVERPART_NAME is reached through this
            // row.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9071001, 9071001, 9071001)");
            var project = new BUSINESSPROJECTModel
            {
                BUSINESSPROJECT_NAME = "project 71", REGISTERCOMPACT_ID = 9071001, SERVERPARTSHOP_ID = "9071001,9071002", BUSINESS_TYPE = 1000,
                SETTLEMENT_MODES = 9998, MERCHANTS_ID = 9071, PROJECT_VALID = 1
            };
            Assert.True(BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(_transaction, project, 9071, "clerk"));
            // Saving also writes COMMISSION_TYPE onto the listed shops, and checking the second id
            // shows the write reaches past the first entry of the list.
            Assert.Equal(2000, Value("SELECT COMMISSION_TYPE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = 9071002").TryParseToInt());

            project.BUSINESSPROJECT_NAME = "project 71b";
            // The first save filled project.BUSINESSPROJECT_ID, so this second call updates that
            // row instead of inserting another.
            Assert.True(BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(_transaction, project, 9071, "clerk"));
            BUSINESSPROJECTModel detail = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(_transaction, project.BUSINESSPROJECT_ID.Value);
            Assert.Equal("project 71b", detail.BUSINESSPROJECT_NAME);
            Assert.Equal("area 71", detail.SERVERPART_NAME);
            // The detail lists exactly one log entry, and it records the rename with both the old
            // and the new name.
            Assert.Contains("项目名称原【project 71】变更为【project 71b】", Assert.Single(detail.LogList).BUSINESSLOG_CONTENT);

            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID) VALUES (9071001, @p)", new Dictionary<string, object> { { "p", project.BUSINESSPROJECT_ID } });
            string failure = "";
            // While a royalty row points at the project, an unforced void returns false and puts
            // the refusal text into failure.
            Assert.False(BUSINESSPROJECTHelper.DeleteBUSINESSPROJECT(_transaction, project.BUSINESSPROJECT_ID, ref failure, 9071, "clerk", false));
            Assert.Contains("请删除拆分", failure);
            Assert.True(BUSINESSPROJECTHelper.DeleteBUSINESSPROJECT(_transaction, project.BUSINESSPROJECT_ID, ref failure, 9071, "clerk", true));
            // Voiding is soft: the detail still loads, with PROJECT_VALID at 0.
            Assert.Equal((short)0, BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(_transaction, project.BUSINESSPROJECT_ID.Value).PROJECT_VALID);
        }

        [Fact]
        public void ProjectsAreListedWithPeriodsAndSettledMonths()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9071101, 'area 71b')");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE) VALUES (9071101, 340001)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9071101, 9071101, 9071101)");
            // Both projects share the contract; the second has no shop list, and the area search
            // below returns only the first.
            _transaction.ExecuteNonQuery(@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, GUARANTEE_PRICE, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9071101, 'project 71c', 9071101, '9071101', 1, 1000, DATE '2024-01-01', DATE '2024-12-31'), (9071102, 'project 71d', 9071101, NULL, 1, 1000, DATE '2024-01-01', DATE '2024-12-31')");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTBUSINESSPROJECT (RTBUSINESSPROJECT_ID, BUSINESSPROJECT_ID, REGISTERCOMPACT_ID) VALUES (9071101, 9071101, 9071101), (9071102, 9071102, 9071101)");
            // Three royalty periods for the first project, which the listing reports as
            // Period_Count.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID) VALUES (9071101, 9071101), (9071102, 9071101), (9071103, 9071101)");
            // One split-month row carrying both an accumulated amount (900) and a month amount
            // (300), which are read back below as two separate account entries.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, STATISTICS_MONTH, STARTDATE, ENDDATE, BIZPSPLITMONTH_STATE, ACCOUNT_TYPE, ACCREVENUE_AMOUNT, REVENUE_AMOUNT)
                VALUES (9071101, 9071101, 9071101, 202403, 20240301, 20240331, 1, 1000, 900, 300)");

            var search = new SearchModel<BUSINESSPROJECTModel> { SearchParameter = new BUSINESSPROJECTModel { SERVERPART_IDS = "9071101", ProjectTypeSearch = "1" }, PageIndex = 1, PageSize = 10 };
            BUSINESSPROJECTModel listed = Assert.Single(BUSINESSPROJECTHelper.GetBUSINESSPROJECTList(_transaction, search));
            Assert.Equal(9071101, listed.BUSINESSPROJECT_ID);
            Assert.Equal("area 71b", listed.SERVERPART_NAME);
            Assert.Equal(3m, listed.Period_Count);
            // 333.33 is the 1000 guarantee price spread over the 3 periods and rounded to two
            // places.
            Assert.Equal(333.33m, listed.Period_AvgAmount);

            int total = 0;
            // Filters on the area, with the tested month given as both the start month and the end
            // month.
            var accounts = BUSINESSPROJECTHelper.GetProjectAccountList(_transaction, ref total, "9071101", "", "202403", "202403", "", null, "", 1, 10, "", "", "", 9071, 2000, false);
            // The single split month yields one SETTLEMENT_TYPE 1 period entry and one
            // SETTLEMENT_TYPE 2 monthly entry.
            ProjectAccountModel period = Assert.Single(accounts, a => a.SETTLEMENT_TYPE == 1);
            // The period entry takes the accumulated 900, not the month's 300.
            Assert.Equal(900m, period.REVENUE_AMOUNT);
            Assert.Equal(0, period.SETTLEMENT_STATE);
            // The monthly entry's CURREVENUE_AMOUNT is the row's REVENUE_AMOUNT of 300.
            Assert.Equal(300m, Assert.Single(accounts, a => a.SETTLEMENT_TYPE == 2).CURREVENUE_AMOUNT);
        }

        [Fact]
        public void LeasedProjectsGetWarningsStoredForTheWarningList()
        {
            // Contract dates run from two months before to ten months after the run time, so both
            // projects are current whenever this runs.
            string start = System.DateTime.Now.AddMonths(-2).ToString("yyyy-MM-dd"), end = System.DateTime.Now.AddMonths(10).ToString("yyyy-MM-dd");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME, PROVINCE_CODE, SERVERPART_CODE) VALUES (9071201, 'area 71w', 3544, '349071')");
            // One shop per project: shop a for the busy project and shop b for the idle one.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SHOPSHORTNAME, BUSINESS_STATE) VALUES (9071201, 9071201, '349071', 'shop a', 2000), (9071202, 9071201, '349071', 'shop b', 2000)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID, COMPACT_TYPE) VALUES (9071201, 340001)");
            _transaction.ExecuteNonQuery($@"INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME, REGISTERCOMPACT_ID, SERVERPARTSHOP_ID, PROJECT_VALID, BUSINESS_TYPE, PROJECT_STARTDATE, PROJECT_ENDDATE)
                VALUES (9071201, 'busy', 9071201, '9071201', 1, 1000, DATE '{start}', DATE '{end}'), (9071202, 'idle', 9071201, '9071202', 1, 1000, DATE '{start}', DATE '{end}')");
            _transaction.ExecuteNonQuery($@"INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID, MINTURNOVER, STARTDATE, ENDDATE, NATUREDAY)
                VALUES (9071201, 9071201, 100000, DATE '{start}', DATE '{end}', 365), (9071202, 9071202, 100000, DATE '{start}', DATE '{end}', 365)");
            // Both projects get identical split months, so only the daily revenue below tells them
            // apart.
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BIZPSPLITMONTH (BIZPSPLITMONTH_ID, BUSINESSPROJECT_ID, SHOPROYALTY_ID, BIZPSPLITMONTH_STATE, REVENUE_AMOUNT, ROYALTY_THEORY, SUBROYALTY_THEORY)
                VALUES (9071201, 9071201, 9071201, 1, 100000, 20000, 18000), (9071202, 9071202, 9071202, 1, 100000, 20000, 18000)");
            // only the busy project took money in the last days; the idle one has no revenue days to date its close by
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, BUSINESSPROJECTSPLIT_STATE, ACCOUNT_TYPE, STATISTICS_DATE, REVENUEDAILY_AMOUNT)
                VALUES (9071201, 9071201, 1, 1000, @d, 3000)", new Dictionary<string, object> { { "d", System.DateTime.Now.AddDays(-2).ToString("yyyyMMdd") } });
            // Analysis row for the idle project's shop; its BUSINESS_STARTDATE later appears on
            // that project's stored warning.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSANALYSIS (BUSINESSANALYSIS_ID, BUSINESSPROJECT_ID, SERVERPART_ID, SHOPSHORTNAME, HOLIDAY_TYPE, BUSINESS_STARTDATE, BUSINESS_ENDDATE) VALUES (9071201, 9071202, 9071201, 'shop b', 1, 20241001, 20241101)");

            // Computes the warnings for the area from a fixed start day up to today, stores them
            // and returns them.
            var solid = BUSINESSPROJECTHelper.SolidAccountWarningList(_transaction, "9071201", "", "2024/01/01", System.DateTime.Now.ToString("yyyy/MM/dd"), 30, 10, 1, 1, 1, 1, 1, 20, 1, 3000, 5, 5, 1);
            AccountWarningModel busy = Assert.Single(solid, w => w.BUSINESSPROJECT_ID == 9071201);
            // The busy project gets WARNING_TYPE 0 with the year's cost; its -58000 profit equals
            // its 18000 SUBROYALTY_THEORY less the 76000 cost.
            Assert.Equal(new decimal?[] { 0, 76000, -58000 }, new decimal?[] { busy.WARNING_TYPE, busy.COST_AMOUNT, busy.PROFIT_AMOUNT });
            // The idle project, which has no daily revenue, gets WARNING_TYPE 3.
            Assert.Equal(3, Assert.Single(solid, w => w.BUSINESSPROJECT_ID == 9071202).WARNING_TYPE);

            // With the seventh argument false, only the idle project's stored warning is listed.
            AccountWarningModel warned = Assert.Single(BUSINESSPROJECTHelper.GetAccountWarningList(_transaction, "9071201", "", "", "", "", "", false, false, "", "", "", ""));
            Assert.Equal(9071202, warned.BUSINESSPROJECT_ID);
            // BUSINESS_STARTDATE is slash-formatted and may carry a time part, so only the text
            // before the first space is compared; it equals the analysis row's start day.
            Assert.Equal("2024/10/01", warned.BUSINESS_STARTDATE.Split(' ')[0]);
            // With the seventh argument true, both stored warnings are listed, the busy project's
            // included.
            Assert.Equal(2, BUSINESSPROJECTHelper.GetAccountWarningList(_transaction, "9071201", "", "", "", "", "", true, false, "", "", "", "").Count);
        }
    }
}
