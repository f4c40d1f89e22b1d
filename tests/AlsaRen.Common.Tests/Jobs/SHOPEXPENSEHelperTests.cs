// SHOPEXPENSEHelper: a shop's monthly expense saved as yyyyMM, archived on change, refused when an approval changes its amount, voided with a note.
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SHOPEXPENSEHelperTests
    {
        private readonly Transaction _transaction;

        public SHOPEXPENSEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void ExpenseIsArchivedOnChangeAndVoidedWithANote()
        {
            // The month given as 2023/05 is expected in the table as the number 202305, and the
            // saved row reads SHOPEXPENSE_STATE 1.
            var expense = new SHOPEXPENSEModel { SERVERPARTSHOP_ID = 9210001, STATISTICS_MONTH = "2023/05", SHOPEXPENSE_AMOUNT = 500, SHOPEXPENSE_DESC = "rent" };
            Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            int id = expense.SHOPEXPENSE_ID.Value;
            var saved = SHOPEXPENSEHelper.GetSHOPEXPENSEDetail(_transaction, id);
            Assert.Equal((short)1, saved.SHOPEXPENSE_STATE);
            Assert.Equal(202305m, _transaction.ExecuteScalar("SELECT STATISTICS_MONTH FROM HIGHWAY_STORAGE.T_SHOPEXPENSE WHERE SHOPEXPENSE_ID = " + id));

            // With ApprovalProcess set, changing the amount from 500 to 600 makes the save throw;
            // with the flag cleared the same change goes through.
            expense.ApprovalProcess = true;
            expense.SHOPEXPENSE_AMOUNT = 600;
            Assert.Throws<Exception>(() => SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            expense.ApprovalProcess = null;
            Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expense));
            // The update archives the previous row, so HIGHWAY_HISTORY holds the old amount 500
            // under the same id.
            Assert.Equal(500m, _transaction.ExecuteScalar("SELECT SHOPEXPENSE_AMOUNT FROM HIGHWAY_HISTORY.T_SHOPEXPENSE WHERE SHOPEXPENSE_ID = " + id));

            // Voiding by operator 7 named clerk sets the state to 0. The description keeps rent,
            // followed by a newline and a note holding clerk[7].
            Assert.True(SHOPEXPENSEHelper.DeleteSHOPEXPENSE(_transaction, id, 7, "clerk"));
            var voided = SHOPEXPENSEHelper.GetSHOPEXPENSEDetail(_transaction, id);
            Assert.Equal((short)0, voided.SHOPEXPENSE_STATE);
            Assert.StartsWith("rent\n", voided.SHOPEXPENSE_DESC);
            Assert.Contains("clerk[7]", voided.SHOPEXPENSE_DESC);
            // For an id with no stored expense both the save and the delete return false.
            Assert.False(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, new SHOPEXPENSEModel { SHOPEXPENSE_ID = -9210001 }));
            Assert.False(SHOPEXPENSEHelper.DeleteSHOPEXPENSE(_transaction, -9210001, 7, "clerk"));
        }

        [Fact]
        public void ApprovalPaysARejectionClosesAndTheShopListSumsEachMonthByType()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9210101, 'area210')");
            // Builds an expense for the seeded area and one shop, all in 2024/03 with PAY_STATUS
            // 2; only the type and the amount vary.
            SHOPEXPENSEModel Expense(short type, double amount) => new SHOPEXPENSEModel { SERVERPART_ID = 9210101, SERVERPART_NAME = "area210", SERVERPARTSHOP_ID = 9210101, SERVERPARTSHOP_NAME = "noodles",
                BUSINESS_UNIT = "unit210", STATISTICS_MONTH = "2024/03", SHOPEXPENSE_TYPE = type, SHOPEXPENSE_AMOUNT = amount, PAY_STATUS = 2 };
            var water = Expense(1000, 50);
            var power = Expense(2000, 70);
            var paid = Expense(9010, 30);
            foreach (var e in new[] { water, power, paid }) Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, e));

            string message = "";
            // Approving water with state 9000 from web sets its PAY_STATUS to 1.
            Assert.True(SHOPEXPENSEHelper.ApproveSHOPEXPENSE(_transaction, ref message, water.SHOPEXPENSE_ID.Value, 7, "cfo", 9000, "web"));
            Assert.Equal((short)1, SHOPEXPENSEHelper.GetSHOPEXPENSEDetail(_transaction, water.SHOPEXPENSE_ID.Value).PAY_STATUS);
            // After power is approved with 9999, a further approval returns false and sets message
            // to the exact text checked below.
            Assert.True(SHOPEXPENSEHelper.ApproveSHOPEXPENSE(_transaction, ref message, power.SHOPEXPENSE_ID.Value, 7, "cfo", 9999, "minprogram"));
            Assert.False(SHOPEXPENSEHelper.ApproveSHOPEXPENSE(_transaction, ref message, power.SHOPEXPENSE_ID.Value, 7, "cfo", 9000, "web"));
            Assert.Equal("流程已结束，请刷新后查看内容", message);

            var unpaid = new System.Collections.Generic.List<ShopTypeModel>();
            int shops = 0;
            // For area 9210101 and month 2024-03 the list yields one area with one month child.
            // That month's SHOPEXPENSE_AMOUNT is 50, the water amount alone, and its PAID_AMOUNT
            // is 30, the type-9010 amount. unpaid gets one entry labelled 9010, and shops becomes
            // 1.
            var area = Assert.Single(SHOPEXPENSEHelper.GetShopexpenseList(_transaction, "9210101", "", "", "2024-03", "2024-03", ref unpaid, ref shops));
            var month = Assert.Single(area.children).node;
            Assert.Equal(50m, month.SHOPEXPENSE_AMOUNT);
            Assert.Equal(30m, month.PAID_AMOUNT);
            Assert.Equal("9010", Assert.Single(unpaid).label);
            Assert.Equal(1, shops);
        }

        [Fact]
        public void StatementsSpanTheProjectsMonthsAndFlagAChangedSplitExpense()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9210201, 'area2102')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPSHORTNAME, ISVALID) VALUES (9210201, 9210201, 'tea', 1)");
            // The project runs from 2024-01-01 to 2024-04-30 for shop 9210201, and its months are
            // the ones GetProjectExpenseList is expected to return.
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_BUSINESSPROJECT (BUSINESSPROJECT_ID, SERVERPARTSHOP_ID, PROJECT_STARTDATE, PROJECT_ENDDATE) VALUES (9210202, '9210201', TO_DATE('20240101','YYYYMMDD'), TO_DATE('20240430','YYYYMMDD'))");
            // Three March expenses of types 1000, 9999 and 9010, all with PAY_STATUS 1.
            var expenses = new[] { (1000, 50), (9999, 10), (9010, 30) }.Select(e => new SHOPEXPENSEModel { SERVERPART_ID = 9210201, SERVERPARTSHOP_ID = 9210201, SERVERPARTSHOP_NAME = "tea",
                STATISTICS_MONTH = "2024/03", SHOPEXPENSE_TYPE = (short)e.Item1, SHOPEXPENSE_AMOUNT = e.Item2, PAY_STATUS = 1 }).ToList();
            expenses.ForEach(e => Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, e)));
            // The March statement adds the 50 and the 10 into SHOPEXPENSE_AMOUNT 60, while the 30
            // of type 9010 is reported as PAID_AMOUNT.
            var march = Assert.Single(SHOPEXPENSEHelper.GetShopExpenseDetail(_transaction, "9210201", "2024-02-01", "2024-03-01"), m => m.STATISTICS_MONTH == "2024/03");
            Assert.Equal(60m, march.SHOPEXPENSE_AMOUNT);
            Assert.Equal(30m, march.PAID_AMOUNT);

            // Split rows tie project 9210202 to two expenses: -50 on 2024-03-15 to the type-1000
            // one, and a royalty of 30 on 2024-03-10 to the type-9010 one. Each id is concatenated
            // into the SQL, so SHOPEXPENSE_ID must already be set.
            foreach (var (id, amount, royalty, day, e) in new[] { (9210291, -50, 0, 20240315, expenses[0]), (9210292, 0, 30, 20240310, expenses[2]) })
                _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT (BUSINESSPROJECTSPLIT_ID, BUSINESSPROJECT_ID, BUSINESSPROJECTSPLIT_STATE, REVENUEDAILY_AMOUNT, ROYALTY_PRICE, STATISTICS_DATE, SHOPEXPENSE_ID) VALUES (" +
                    id + ", 9210202, 1, " + amount + ", " + royalty + ", " + day + ", " + e.SHOPEXPENSE_ID + ")");
            // The type-1000 expense changes from 50 to 55 after a split row refers to it.
            expenses[0].SHOPEXPENSE_AMOUNT = 55;
            Assert.True(SHOPEXPENSEHelper.SynchroSHOPEXPENSE(_transaction, expenses[0]));
            // With empty filters, one statement row comes back per project month, January to April
            // 2024.
            var months = SHOPEXPENSEHelper.GetProjectExpenseList(_transaction, 9210202, "", "", "");
            Assert.Equal(new[] { "2024/01", "2024/02", "2024/03", "2024/04" }, months.Select(m => m.STATISTICS_MONTH));
            // March, at index 2, shows 55, PAID_AMOUNT 30 and SETTLEMENT_STATE 9. It also has one
            // change entry of type 1 keyed 1000, the changed expense's type.
            Assert.Equal(55m, months[2].SHOPEXPENSE_AMOUNT);
            Assert.Equal(30m, months[2].PAID_AMOUNT);
            Assert.Equal(9, months[2].SETTLEMENT_STATE);
            Assert.Equal("1000", Assert.Single(months[2].ExpenseChangeList, l => l.type == 1).key);
        }
    }
}
