using System;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RevenueHelperTests
    {
        private readonly Transaction _transaction;

        public RevenueHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private void Shops(int area)
        {
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, SHOPCODE, SHOPNAME, SHOPTRADE)
                SELECT @a * 100 + 1, @a, 'SP' || @a, 'area190', 'S1', 'tea', 'T1' FROM DUAL UNION ALL SELECT @a * 100 + 2, @a, 'SP' || @a, 'area190', 'S2', 'cake', 'T2' FROM DUAL",
                new System.Collections.Generic.Dictionary<string, object> { { "a", area } });
        }

        [Fact]
        public void BusinessPeriodSpansTheClosedDaysOfTheChosenShops()
        {
            Shops(9190001);
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILY (REVENUEDAILY_ID, SERVERPART_ID, SERVERPARTSHOP_ID, SHOPTRADE, STATISTICS_DATE, REVENUEDAILY_STATE)
                SELECT 9190001, 9190001, 919000101, 'T1', 20240301, 1 FROM DUAL UNION ALL SELECT 9190002, 9190001, 919000101, 'T1', 20240310, 1 FROM DUAL UNION ALL
                SELECT 9190003, 9190001, 919000101, 'T1', 20240201, 0 FROM DUAL UNION ALL SELECT 9190004, 9190001, 919000102, 'T2', 20240101, 1 FROM DUAL");

            var shop = RevenueHelper.GetBusinessStartDate(_transaction, "9190001", "919000101");
            Assert.Equal("2024/03/01", shop.label);
            Assert.Equal("2024/03/10", shop.value);
            Assert.Equal("2024/01/01", RevenueHelper.GetBusinessStartDate(_transaction, "9190001", null).label);
            Assert.Null(RevenueHelper.GetBusinessStartDate(_transaction, "9190001", "919000109").label);
        }

        [Fact]
        public void TodaysTillFeedbackIsSummedPerShop()
        {
            Shops(9190002);
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_STORAGE.T_STATEFEEDBACK (SERVERPARTCODE, SHOPCODE, MACHINECODE, CURRENT_SELLAMOUNT, CURRENT_TICKETCOUNT, CONNECT_DATE)
                SELECT 'SP9190002', 'S1', 'M1', 100.5, 3, SYSDATE FROM DUAL UNION ALL SELECT 'SP9190002', 'S1', 'M2', 50, 2, SYSDATE FROM DUAL UNION ALL
                SELECT 'SP9190002', 'S1', 'M3', 999, 9, SYSDATE - 1 FROM DUAL");
            DataRow row = Assert.Single(RevenueHelper.GetCurShopRevenueData(_transaction, "9190002", "919000201").Rows.Cast<DataRow>());
            Assert.Equal(150.5m, row["TOTALPRICE"].TryParseToDecimal());
            Assert.Equal(5, row["TICKETCOUNT"].TryParseToInt());
            Assert.Equal("SP9190002S1", row["SERVERPARTSHOPCODE"].ToString());
        }
    }
}
