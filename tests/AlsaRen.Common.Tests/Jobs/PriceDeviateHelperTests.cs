/*
 * Checks the purchase price jobs against fixed rows: CalculateDeviate turns a window of price
 * records into a median price row for the base material and prices each purchase detail against
 * it, CalculateSupplierDeviate rolls those figures into supplier month and goods month rows, and
 * CalculateCurStock nets a shop's stock log into current stock per shop and per area. Each test
 * inserts its rows through the shared fixture transaction, runs a job, and reads the result tables
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod.SendRec;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PriceDeviateHelperTests
    {
        private readonly Transaction _transaction;

        public PriceDeviateHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private void Sql(string sql) { _transaction.ExecuteNonQuery(sql); }

        /// <summary>
        /// Returns the only row of the query and fails the test on zero or several rows, which also
        /// shows that a job run again leaves a single row.
        /// </summary>
        private DataRow Row(string sql)
        {
            DataTable table = _transaction.ExecuteDataTable(sql);
            Assert.Equal(1, table.Rows.Count);
            return table.Rows[0];
        }

        [Fact]
        public void DailyMediansPricePurchasesAndFeedTheSupplierMonth()
        {
            Sql("INSERT INTO SENDREC_STORAGE.T_RAWMATERIALBASE (RAWMATERIALBASE_ID, RAWMATERIAL_TYPEID, RAWMATERIAL_NAME, RAWMATERIAL_UNIT, RAWMATERIAL_STATE) VALUES (9260001, 9260002, 'flour', 'kg', 1)");
            Sql("INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL (RAWMATERIAL_ID, RAWMATERIALBASE_ID) VALUES (9260011, 9260001)");
            // Unit prices are total over count: 20 / 10 = 2, 12 / 4 = 3 and 10 / 1 = 10 inside the
            // window; the 99 record is dated a week later, outside it.
            Sql(@"INSERT INTO SENDREC_STORAGE.T_PRICEFLUCTUATION (PRICEFLUCTUATION_ID, RAWMATERIAL_ID, TOTAL_COUNT, TOTAL_TAXPRICE, SERVERPART_ID, SUPPLIER_ID, SENDRECPROINST_ID, OPERATE_DATE)
                SELECT 9260021, 9260011, 10, 20, 1, 9260031, 1, 20310501080000 FROM DUAL UNION ALL SELECT 9260022, 9260011, 4, 12, 1, 9260031, 2, 20310502080000 FROM DUAL
                UNION ALL SELECT 9260023, 9260011, 1, 10, 2, 9260031, 3, 20310503080000 FROM DUAL UNION ALL SELECT 9260024, 9260011, 1, 99, 2, 9260031, 4, 20310510080000 FROM DUAL");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9260041, 'west area')");
            // The purchase process links to area 9260041 for its name and to supplier 9260031; its
            // detail buys 4 units at 5 for a total of 20.
            Sql(@"INSERT INTO SENDREC_STORAGE.T_SENDRECPROINST (SENDRECPROINST_ID, SENDRECPROINST_CODE, SENDRECPROINST_TYPE, SENDRECPROINST_STATE, SENDRECPROINST_FINISHDATE, SERVERPART_ID, SUPPLIER_ID, SUPPLIER_NAME, PASSPORT_NAME)
                VALUES (9260051, 'P1', 1000, 9000, TO_DATE('2031/04/20','YYYY/MM/DD'), 9260041, 9260031, 'mill', 'buyer')");
            Sql("INSERT INTO SENDREC_STORAGE.T_APPLYDETAIL (APPLYDETAIL_ID, SENDRECPROINST_ID, RAWMATERIAL_ID, TOTAL_COUNT, PURCHASE_TAXPRICE, TOTAL_TAXPRICE) VALUES (9260061, 9260051, 9260011, 4, 5, 20)");

            Assert.True(PriceDeviateHelper.CalculateDeviate(_transaction, "2031/05/01", "2031/05/03", "2031/05/02"));
            // The second identical run checks that the job does not add a second median or deviate
            // row.
            Assert.True(PriceDeviateHelper.CalculateDeviate(_transaction, "2031/05/01", "2031/05/03", "2031/05/02"));
            DataRow medium = Row("SELECT * FROM SENDREC_STORAGE.T_PRICEMEDIUM WHERE RAWMATERIALBASE_ID = 9260001");
            // The median of 2, 3 and 10 is 3; the average is the mean of unit prices, 15 / 3 = 5,
            // not total over count (42 / 15); min 2 and max 10 show the 99 record was left out.
            Assert.Equal(3m, Convert.ToDecimal(medium["RAWMATERIAL_MEDIUMPRICE"]));
            Assert.Equal(5m, Convert.ToDecimal(medium["RAWMATERIAL_AVGPRICE"]));
            Assert.Equal(2m, Convert.ToDecimal(medium["RAWMATERIAL_MINPRICE"]));
            Assert.Equal(10m, Convert.ToDecimal(medium["RAWMATERIAL_MAXPRICE"]));
            Assert.Equal(4m, Convert.ToDecimal(medium["STORAGE_OPERATECOUNT"]));
            DataRow deviate = Row("SELECT * FROM SENDREC_STORAGE.T_PRICEDEVIATE WHERE SENDRECPROINST_ID = 9260051");
            // Each deviate column is the detail's 4 units times a reference price: 4 × 5 average =
            // 20, 4 × 3 median = 12, 4 × 2 min = 8, beside the actual total of 20.
            Assert.Equal(new[] { 20m, 12m, 8m, 20m }, new[] { "AVGPRICE_DEVIATE", "MEDIUMPRICE_DEVIATE", "MINPRICE_DEVIATE", "TOTAL_TAXPRICE" }.Select(c => Convert.ToDecimal(deviate[c])));
            Assert.Equal("west area", deviate["SERVERPART_NAME"]);

            Sql("INSERT INTO HIGHWAY_STORAGE.T_MERCHANTS (MERCHANTS_ID, MERCHANTS_NAME, MERCHANTS_NATURE) VALUES (9260031, 'mill', 1)");
            // The merchant row for the supplier is inserted before this run, and the statistics
            // month is the year and month of the date passed, 203105.
            Assert.True(PriceDeviateHelper.CalculateSupplierDeviate(_transaction, "2031/05/02"));
            DataRow month = Row("SELECT * FROM SENDREC_STORAGE.T_SUPPLIERMONTH WHERE SUPPLIER_ID = 9260031");
            Assert.Equal(203105m, Convert.ToDecimal(month["STATISTICS_MONTH"]));
            Assert.Equal("buyer", month["PURCHASE_STAFF"]);
            // STORAGE_AMOUNT is the purchase total 20 and STORAGE_MEDIUMAMOUNT the median-priced
            // 12 from the deviate row.
            Assert.Equal(20m, Convert.ToDecimal(month["STORAGE_AMOUNT"]));
            Assert.Equal(12m, Convert.ToDecimal(month["STORAGE_MEDIUMAMOUNT"]));
            DataRow goods = Row("SELECT * FROM SENDREC_STORAGE.T_SUPPLIERGOODSMONTH WHERE SUPPLIERMONTH_ID = " + month["SUPPLIERMONTH_ID"]);
            // The goods month's max price is the 5 actually paid, not the market max of 10; the
            // only material ranks 1.
            Assert.Equal(5m, Convert.ToDecimal(goods["RAWMATERIAL_MAXPRICE"]));
            Assert.Equal(1m, Convert.ToDecimal(goods["RANK_NUM"]));
        }

        [Fact]
        public void CurrentStockNetsPurchasesIssuesAndCarryOver()
        {
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SPREGIONTYPE_ID) VALUES (9270001, 3544, 1)");
            Sql("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, BUSINESS_TYPE, INSALES_TYPE, SHOPTRADE) VALUES (9270011, 9270001, 1000, 1, '2000')");
            // Stock log for one material: a type 1000 purchase of 40 for 120 at 3, a type 3000
            // issue of -12 with no price, and a type 6000 carry-over of 5 dated the day before.
            Sql(@"INSERT INTO SENDREC_STORAGE.T_STOCKLOG (STOCKLOG_ID, SERVERPARTSHOP_ID, RAWMATERIAL_ID, OPERATE_TYPE, OPERATE_COUNT, OPERATE_TAXAMOUNT, PURCHASE_TAXPRICE, OPERATE_DATE)
                SELECT 9270021, 9270011, 9270031, 1000, 40, 120, 3, 20310501080000 FROM DUAL UNION ALL SELECT 9270022, 9270011, 9270031, 3000, -12, NULL, NULL, 20310502080000 FROM DUAL
                UNION ALL SELECT 9270023, 9270011, 9270031, 6000, 5, 15, 3, 20310430080000 FROM DUAL");

            PriceDeviateHelper.CalculateCurStock(_transaction, null, "9270001");
            DataRow stock = Row("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALSTOCK WHERE SERVERPARTSHOP_ID = 9270011");
            // The issue counts as a positive 12 priced at the purchase price, 12 × 3 = 36; stock
            // left is 5 + 40 - 12 = 33, worth 33 × 3 = 99, which is also the area total.
            Assert.Equal(new[] { 40m, 12m, 36m, 5m, 33m, 99m }, new[] { "PURCHASE_COUNT", "RECEIVE_COUNT", "RECEIVE_AMOUNT", "LAST_OVERPLUSCOUNT", "OVERPLUSCOUNT", "OVERPLUS_AMOUNT" }.Select(c => Convert.ToDecimal(stock[c])));
            DataRow area = Row("SELECT * FROM SENDREC_STORAGE.T_CURSERVERPARTSTOCK WHERE SERVERPART_ID = 9270001");
            Assert.Equal(99m, Convert.ToDecimal(area["OVERPLUS_AMOUNT"]));

            // An issue of 45 leaves 5 + 40 - 45 = 0, so the amount left must be 0 while the issued
            // amount grows to 45 × 3 = 135.
            Sql("UPDATE SENDREC_STORAGE.T_STOCKLOG SET OPERATE_COUNT = -45 WHERE STOCKLOG_ID = 9270022");
            PriceDeviateHelper.CalculateCurStock(_transaction, null, "9270001");
            stock = Row("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALSTOCK WHERE SERVERPARTSHOP_ID = 9270011");
            Assert.Equal(0m, Convert.ToDecimal(stock["OVERPLUS_AMOUNT"]));
            Assert.Equal(135m, Convert.ToDecimal(stock["RECEIVE_AMOUNT"]));
        }
    }
}
