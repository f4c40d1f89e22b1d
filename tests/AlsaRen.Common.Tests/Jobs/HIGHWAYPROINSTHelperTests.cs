// HIGHWAYPROINSTHelper: the to-do list joins running processes with finished ones; ending a
// commodity-change process moves its commodity into storage, files the process as done and
// clears the running tables; a new commodity takes the area's next symbol, revalidates its
// business links and stamps the area's data version; a stored commodity is replaced, a shipped
// farm product joins the shipment report, the opinions are filed and the payment to-do cleared; a
// change of business type takes that type's next symbol. The ending cases open a Transaction of their
// own whose inserts would wait on the shared one's locks, so the class stays out of the "Database"
// collection; the job commits nothing, and releasing each transaction leaves no rows.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// As an IClassFixture, xUnit creates a DatabaseFixture instance for this class alone instead
    /// of taking the collection's instance.
    /// </summary>
    public class HIGHWAYPROINSTHelperTests : IClassFixture<DatabaseFixture>
    {
        private readonly Transaction _transaction;

        public HIGHWAYPROINSTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ToDoListHoldsRunningAndFinishedProcesses()
        {
            // Processes 9116001 and 9116003 are in state 1 and 9116002 is in state 4; only 9116001
            // gets a current-activity row below.
            _transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_INSTANCE.T_PROINST (PROINST_ID, PROINST_STATE) VALUES (9116001, 1), (9116002, 4), (9116003, 1)");
            _transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_INSTANCE.T_NOWACTINST (NOWACTINST_ID, PROINST_ID) VALUES (9116001, 9116001)");
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, ACCEPT_CODE, STAFF_ID, HIGHWAYPROINST_NEXTID, HIGHWAYPROINST_DESC)
                VALUES (9116001, 9116001, '100100', 9116, 2, 'new tea'), (9116003, 9116003, '100100', 9116, 1, 'no step')");
            // The finished process lives only in the storage table, with next id 9000, the same
            // value an ended process is given in the next test.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, ACCEPT_CODE, STAFF_ID, HIGHWAYPROINST_NEXTID, HIGHWAYPROINST_DESC) VALUES (9116002, 9116002, '100200', 9116, 9000, 'tea price')");

            int total = 0;
            var search = new SearchModel<HIGHWAYPROINSTModel> { SearchParameter = new HIGHWAYPROINSTModel { STAFF_ID = 9116 }, PageIndex = 1, PageSize = 10 };
            var list = HIGHWAYPROINSTHelper.GetHIGHWAYPROINSTList(_transaction, ref total, search);
            // 9116003 is left out: unlike 9116001 it has no T_NOWACTINST row and a next id of 1;
            // the finished 9116002 is listed after the running 9116001.
            Assert.Equal(new int?[] { 9116001, 9116002 }, list.Select(p => p.HIGHWAYPROINST_ID));
            // The keyword filters on the description, and "price" matches only the finished 'tea
            // price' process, so the filter reaches the storage rows too.
            search.keyWord = new KeyWord { Key = "HIGHWAYPROINST_DESC", Value = "price" };
            Assert.Equal(9116002, Assert.Single(HIGHWAYPROINSTHelper.GetHIGHWAYPROINSTList(_transaction, ref total, search)).HIGHWAYPROINST_ID);
        }

        [Fact]
        public void EndingAChangeMovesTheCommodityIntoStorage()
        {
            var transaction = new Transaction();
            try
            {
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, ACCEPT_CODE, DEPT_ID) VALUES (9116011, 9116011, '100200', 9116011)");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME) VALUES (9116011, 9116011, 1000, 'green tea')");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE (MODIFYFROMSTORAGE_ID, HIGHWAYPROINST_ID, TABLE_NAME, FIELD_VALUE) VALUES (9116011, 9116011, 'T_COMMODITY', '9116011')");

                // Ends the process under accept code "100200", passing an empty string as the last
                // argument.
                Assert.True(HIGHWAYPROINSTHelper.EndProinst(transaction, 9116011, "100200", ""));
                Assert.Equal("green tea", transaction.ExecuteDataTable("SELECT COMMODITY_NAME FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = 9116011").Rows[0][0]);
                Assert.Equal(9000, transaction.ExecuteDataTable("SELECT HIGHWAYPROINST_NEXTID FROM HIGHWAY_STORAGE.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = 9116011").Rows[0][0].TryParseToInt());
                Assert.Equal(1, transaction.ExecuteDataTable("SELECT COUNT(*) FROM HIGHWAY_STORAGE.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = 9116011").Rows[0][0].TryParseToInt());
                // The three running rows, process, commodity and change record, must all be gone,
                // so the sum of their counts is 0.
                Assert.Equal(0, transaction.ExecuteDataTable(@"SELECT (SELECT COUNT(*) FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = 9116011)
                    + (SELECT COUNT(*) FROM HIGHWAY_RUNNING.T_COMMODITY WHERE COMMODITY_ID = 9116011) + (SELECT COUNT(*) FROM HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = 9116011) FROM DUAL").Rows[0][0].TryParseToInt());
                // Ending the same process again, now missing from the running table, returns
                // false.
                Assert.False(HIGHWAYPROINSTHelper.EndProinst(transaction, 9116011, "100200", ""));
            }
            finally { transaction.Release(); }
        }

        [Fact]
        public void NewCommodityTakesTheNextSymbolAndRevalidatesItsBusinessLink()
        {
            var transaction = new Transaction();
            try
            {
                // The area's code '911621' is what the data-version row is keyed by at the end.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME) VALUES (9116021, '911621', 'area 116')");
                // Stored symbols in this area: 'A7' for business type 1000 and '30' for business
                // type 2000.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_SYMBOL) VALUES (9116021, 9116021, 1000, 'A7'), (9116022, 9116021, 2000, '30')");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY_BUSINESS (COMMODITY_BUSINESS_ID) VALUES (9116021)");
                // A link for commodity 9116023 that starts invalid (VALID_STATUS 0) and points at
                // the business row above.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS (RTCOMMODITYBUSINESS_ID, COMMODITY_ID, COMMODITY_BUSINESS_ID, VALID_STATUS) VALUES (9116021, 9116023, 9116021, 0)");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, ACCEPT_CODE, DEPT_ID) VALUES (9116021, 9116021, '100100', 9116021)");
                // The new commodity enters with business type 1000 and the symbol 'X', which the
                // ending replaces.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME, COMMODITY_SYMBOL) VALUES (9116023, 9116021, 1000, 'milk', 'X')");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE (MODIFYFROMSTORAGE_ID, HIGHWAYPROINST_ID, TABLE_NAME, FIELD_VALUE) VALUES (9116021, 9116021, 'T_COMMODITY', '9116023')");

                Assert.True(HIGHWAYPROINSTHelper.EndProinst(transaction, 9116021, "100100", ""));
                // The expected "8" is one past the 7 in 'A7', the only stored type-1000 symbol in
                // the area; the type-2000 '30' is not counted.
                Assert.Equal("8", transaction.ExecuteDataTable("SELECT COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = 9116023").Rows[0][0]);
                Assert.Equal(1, transaction.ExecuteDataTable("SELECT VALID_STATUS FROM HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS WHERE RTCOMMODITYBUSINESS_ID = 9116021").Rows[0][0].TryParseToInt());
                // The business row takes its SERVERPART_NAME from the area row.
                Assert.Equal("area 116", transaction.ExecuteDataTable("SELECT SERVERPART_NAME FROM HIGHWAY_STORAGE.T_COMMODITY_BUSINESS WHERE COMMODITY_BUSINESS_ID = 9116021").Rows[0][0]);
                // Exactly one data-version row is expected for the area code and table
                // T_COMMODITYEX_UNIT.
                Assert.Equal(1, transaction.ExecuteDataTable("SELECT COUNT(*) FROM HIGHWAY_EXCHANGE.T_DATAVERSION WHERE SERVERPARTCODE = '911621' AND TABLENAME = 'T_COMMODITYEX_UNIT'").Rows[0][0].TryParseToInt());
            }
            finally { transaction.Release(); }
        }

        [Fact]
        public void EndingReplacesStoredGoodsReportsShipmentsAndRenumbersATypeChange()
        {
            var transaction = new Transaction();
            try
            {
                // Stored goods of area 9116031: 'old tea' (symbol 5) and 'cake' (symbol 7) under
                // business type 1000, and 'bun' (symbol 'B12') under 2000.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME, COMMODITY_SYMBOL) VALUES (9116031, 9116031, 1000, 'old tea', '5'), (9116033, 9116031, 1000, 'cake', '7'), (9116034, 9116031, 2000, 'bun', 'B12')");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_COMMODITYTYPE (COMMODITYTYPE_ID, COMMODITYTYPE_CODE, COMMODITYTYPE_NAME) VALUES (9116031, 5101, 'fruit')");
                // Two processes in one department: 9116031 with accept code '100100' and 9116032
                // with '100201'.
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_HIGHWAYPROINST (HIGHWAYPROINST_ID, PROINST_ID, ACCEPT_CODE, DEPT_ID) VALUES (9116031, 9116031, '100100', 9116031), (9116032, 9116032, '100201', 9116031)");
                // 'new tea' has the same id as the stored 'old tea'; 'apple' has business type
                // 9032, the fruit commodity type and code 'C1'; 'cake' now carries business type
                // 2000.
                transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_RUNNING.T_COMMODITY (COMMODITY_ID, SERVERPART_ID, BUSINESSTYPE, COMMODITY_NAME, COMMODITY_SYMBOL, COMMODITY_TYPE, COMMODITY_CODE) VALUES
                    (9116031, 9116031, 1000, 'new tea', '5', NULL, NULL), (9116032, 9116031, 9032, 'apple', 'APP1', 9116031, 'C1'), (9116033, 9116031, 2000, 'cake', '7', NULL, NULL)");
                // The first process covers the tea and the apple; the second covers only the cake.
                transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE (MODIFYFROMSTORAGE_ID, HIGHWAYPROINST_ID, TABLE_NAME, FIELD_VALUE) VALUES
                    (9116031, 9116031, 'T_COMMODITY', '9116031'), (9116032, 9116031, 'T_COMMODITY', '9116032'), (9116033, 9116032, 'T_COMMODITY', '9116033')");
                transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_RUNNING.T_ACTINSTOPINION (ACTINSTOPINION_ID, HIGHWAYPROINST_ID, APPROVED_INFO) VALUES (9116031, 9116031, 'ok')");
                // The approval row points at process 9116031 through BUSINESSPROCESS_ID, with
                // operation type 6 and state 2000.
                transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL (BUSINESSAPPROVAL_ID, OPERATION_TYPE, BUSINESSPROCESS_ID, BUSINESSAPPROVAL_STATE) VALUES (9116031, 6, 9116031, 2000)");

                Assert.True(HIGHWAYPROINSTHelper.EndProinst(transaction, 9116031, "100100", ""));
                // The stored row now has the new name but keeps symbol '5' as sent.
                Assert.Equal(new object[] { "new tea", "5" }, transaction.ExecuteDataTable("SELECT COMMODITY_NAME, COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = 9116031").Rows[0].ItemArray);
                // Unlike 'X' in the previous test, 'APP1' is stored unchanged.
                Assert.Equal("APP1", transaction.ExecuteDataTable("SELECT COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = 9116032").Rows[0][0]);
                // The shipment row's COMMODITYTYPE_ID column holds the type name 'fruit', not the
                // id 9116031.
                Assert.Equal(new object[] { "apple", "fruit", "C1" }, transaction.ExecuteDataTable("SELECT COMMODITY_NAME, COMMODITYTYPE_ID, COMMODITY_CODE FROM SENDREC_STORAGE.T_OUTCOMMODITY WHERE COMMODITY_ID = 9116032").Rows[0].ItemArray);
                Assert.Equal(1, transaction.ExecuteDataTable("SELECT COUNT(*) FROM HIGHWAY_STORAGE.T_ACTINSTOPINION WHERE HIGHWAYPROINST_ID = 9116031").Rows[0][0].TryParseToInt());
                Assert.Equal(0, transaction.ExecuteDataTable(@"SELECT (SELECT COUNT(*) FROM HIGHWAY_RUNNING.T_ACTINSTOPINION WHERE HIGHWAYPROINST_ID = 9116031)
                    + (SELECT COUNT(*) FROM PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL WHERE BUSINESSAPPROVAL_ID = 9116031) FROM DUAL").Rows[0][0].TryParseToInt());

                Assert.True(HIGHWAYPROINSTHelper.EndProinst(transaction, 9116032, "100201", ""));
                // The cake moves to business type 2000 (read as a decimal) and gets "13", one past
                // the 12 of 'B12', the area's stored type-2000 symbol; its old '7' belonged to
                // type 1000.
                Assert.Equal(new object[] { 2000m, "13" }, transaction.ExecuteDataTable("SELECT BUSINESSTYPE, COMMODITY_SYMBOL FROM HIGHWAY_STORAGE.T_COMMODITY WHERE COMMODITY_ID = 9116033").Rows[0].ItemArray);
            }
            finally { transaction.Release(); }
        }
    }
}
