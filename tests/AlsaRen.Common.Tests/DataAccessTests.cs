// The data-access stand-in's command path against MariaDB in Oracle mode: Oracle's date
// functions and date arithmetic (fractions of a day, a date less a date) as the SQL writes them.
using System;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class DataAccessTests
    {
        private readonly Transaction _transaction;

        public DataAccessTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void DateArithmeticAddsDays()
        {
            DataRow row = _transaction.ExecuteDataTable(@"SELECT TO_DATE('2024/01/31','YYYY/MM/DD') + 1 AS NEXT_DAY,
                TRUNC(TO_DATE('2024/03/01 13:20:00','YYYY/MM/DD HH24:MI:SS')) - 1 + 1/24 AS HOUR_BEFORE,
                TO_DATE('2024/01/05','YYYY/MM/DD') - TO_DATE('2024/01/01','YYYY/MM/DD') AS DAYS,
                TRUNC(SYSDATE) - 1 AS YESTERDAY FROM DUAL").Rows[0];
            Assert.Equal(new DateTime(2024, 2, 1), row.Field<DateTime>("NEXT_DAY"));
            Assert.Equal(new DateTime(2024, 2, 29, 1, 0, 0), row.Field<DateTime>("HOUR_BEFORE"));
            Assert.Equal(4m, row.Field<decimal>("DAYS"));
            Assert.Equal(DateTime.Today.AddDays(-1), row.Field<DateTime>("YESTERDAY"));
        }
    }
}
