/*
 * A template table is copied once per code, and each copy is named table_code. Every copy must
 * keep the template's primary and unique keys and get an index named INDEX_TMPL_code. A code
 * containing a semicolon and spaces is refused. The template and every copy are dropped in
 * finally, whatever the asserts do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class CreateTableHelperTests
    {
        private readonly Transaction _transaction;

        public CreateTableHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void EachCodeGetsACopyWithIndexAndKey()
        {
            // The tables are made through this helper rather than the fixture transaction, so the
            // finally block drops them itself.
            var oracle = new OracleHelper("");
            // A random six-digit suffix gives each run its own template name.
            string table = "T_TMPL" + new Random().Next(100000, 999999);
            var codes = new List<string> { "01", "02" };
            oracle.ExcuteSql("CREATE TABLE HIGHWAY_EXCHANGE." + table + " (ROW_ID NUMBER(18) PRIMARY KEY, SHOP_CODE VARCHAR2(20), CODE_NAME VARCHAR2(20), UNIQUE (CODE_NAME))");
            try
            {
                Assert.True(CreateTableHelper.CreateTable(oracle, "HIGHWAY_EXCHANGE", table, "TMPL", codes, new List<string> { "SHOP_CODE" }));
                foreach (string code in codes)
                {
                    // Sorted constraint types read "P" then "U", meaning the copy keeps both keys
                    // of the template.
                    var keys = oracle.ExcuteSqlGetDataSet("SELECT CONSTRAINT_TYPE FROM SYS.ALL_CONSTRAINTS WHERE OWNER = 'HIGHWAY_EXCHANGE' AND TABLE_NAME = '" + table + "_" + code + "' ORDER BY 1", "T").Tables[0];
                    Assert.Equal(new[] { "P", "U" }, keys.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
                    // The index is looked up by the lower-cased table name and counted by its
                    // name, which is built from the "TMPL" argument and the code.
                    var index = oracle.ExcuteSqlGetDataSet("SELECT COUNT(*) FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = 'HIGHWAY_EXCHANGE' AND TABLE_NAME = '" + table.ToLower() + "_" + code + "' AND INDEX_NAME = 'INDEX_TMPL_" + code + "'", "T").Tables[0];
                    Assert.Equal(1, Convert.ToInt32(index.Rows[0][0]));
                }
                // The call returns false for this code.
                Assert.False(CreateTableHelper.CreateTable(oracle, "HIGHWAY_EXCHANGE", table, "TMPL", new List<string> { "03; DROP TABLE X" }, new List<string> { "SHOP_CODE" }));
            }
            finally
            {
                // IF EXISTS lets the cleanup continue when a copy was never made.
                foreach (string code in codes) oracle.ExcuteSql("DROP TABLE IF EXISTS HIGHWAY_EXCHANGE." + table + "_" + code);
                oracle.ExcuteSql("DROP TABLE HIGHWAY_EXCHANGE." + table);
            }
        }
    }
}
