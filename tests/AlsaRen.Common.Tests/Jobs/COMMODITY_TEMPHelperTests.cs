// COMMODITY_TEMPHelper: collected commodities saved; extending one's qualification passes the new
// expiry to the other active records of that certificate, day and area (marked complete) and to
// the certificate itself, with its old version kept; delete voids the record.
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class COMMODITY_TEMPHelperTests
    {
        private readonly Transaction _transaction;

        public COMMODITY_TEMPHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Each call adds a new tea record for qualification 9543001 on 2024/03/05, with state 1,
        /// in the given service area. The save writes the new COMMODITY_TEMP_ID back into the
        /// model, and the queries below rely on that id.
        /// </summary>
        private COMMODITY_TEMPModel Save(int serverpartId)
        {
            var model = new COMMODITY_TEMPModel { COMMODITY_NAME = "tea", SERVERPART_ID = serverpartId, QUALIFICATION_ID = 9543001, STATISTICS_DATE = "2024/03/05", COMMODITY_TEMP_STATE = 1 };
            Assert.True(COMMODITY_TEMPHelper.SynchroCOMMODITY_TEMP(_transaction, model));
            return model;
        }

        /// <summary>
        /// Reads the first cell of the first row as a decimal, so each query must select a single
        /// value and find at least one row.
        /// </summary>
        private decimal Value(string sql) { return Convert.ToDecimal(_transaction.ExecuteDataTable(sql).Rows[0][0]); }

        [Fact]
        public void ExtendedQualificationReachesSiblingsAndCertificate()
        {
            // The certificate starts with end date 20240331. Two records share its area 9543001,
            // and a third is in area 9543002.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_QUALIFICATION (QUALIFICATION_ID, QUALIFICATION_ENDDATE) VALUES (9543001, 20240331)");
            var edited = Save(9543001);
            var sibling = Save(9543001);
            var otherArea = Save(9543002);

            // Setting a delay date and saving the edited record spreads the new date. The sibling
            // in the same area and day gets 20240731 and state 2, while the record in the other
            // area keeps state 1. The certificate's end date becomes 20240731, and its history row
            // holds the delay date 20240731.
            edited.QUALIFICATION_DELAYDATE = "2024/07/31";
            Assert.True(COMMODITY_TEMPHelper.SynchroCOMMODITY_TEMP(_transaction, edited));
            string temp = "SELECT {0} FROM COOP_MERCHANT.T_COMMODITY_TEMP WHERE COMMODITY_TEMP_ID = ";
            Assert.Equal(20240731m, Value(string.Format(temp, "QUALIFICATION_DELAYDATE") + sibling.COMMODITY_TEMP_ID));
            Assert.Equal(2m, Value(string.Format(temp, "COMMODITY_TEMP_STATE") + sibling.COMMODITY_TEMP_ID));
            Assert.Equal(1m, Value(string.Format(temp, "COMMODITY_TEMP_STATE") + otherArea.COMMODITY_TEMP_ID));
            Assert.Equal(20240731m, Value("SELECT QUALIFICATION_ENDDATE FROM COOP_MERCHANT.T_QUALIFICATION WHERE QUALIFICATION_ID = 9543001"));
            Assert.Equal(20240731m, Value("SELECT QUALIFICATION_DELAYDATE FROM COOP_MERCHANT.T_QUALIFICATION_HIS WHERE QUALIFICATION_ID = 9543001"));

            // Delete sets the state to 0 and keeps the row.
            Assert.True(COMMODITY_TEMPHelper.DeleteCOMMODITY_TEMP(_transaction, otherArea.COMMODITY_TEMP_ID));
            Assert.Equal(0m, Value(string.Format(temp, "COMMODITY_TEMP_STATE") + otherArea.COMMODITY_TEMP_ID));
            // An id with no row makes the save return false.
            Assert.False(COMMODITY_TEMPHelper.SynchroCOMMODITY_TEMP(_transaction, new COMMODITY_TEMPModel { COMMODITY_TEMP_ID = -9543001 }));
        }
        [Fact]
        public void ListFiltersByDayNumbersAndWholeEndDayAndDetailFindsByKeys()
        {
            // The two records differ only in day, 5 and 6 March, and both are stamped with the
            // current time.
            var rows = new[] { "2024/03/05", "2024/03/06" }.Select(day => new COMMODITY_TEMPModel { COMMODITY_NAME = "tea543", COMMODITY_ID = 9543101, DATA_TYPE = 1, SERVERPART_ID = 9543101, STATISTICS_DATE = day, OPERATE_DATE = DateTime.Now }).ToList();
            rows.ForEach(m => Assert.True(COMMODITY_TEMPHelper.SynchroCOMMODITY_TEMP(_transaction, m)));

            int total = 0;
            // The id list includes a non-numeric "x" and the keyword key includes an unknown
            // column, and the search still works. The day narrows the result to 5 March. An end of
            // 00:01 today still includes rows written later today, so the end date covers its
            // whole day. The keyword "tea5" matches part of "tea543".
            var found = COMMODITY_TEMPHelper.GetCOMMODITY_TEMPList(_transaction, ref total, new SearchModel<COMMODITY_TEMPModel>
            {
                SearchParameter = new COMMODITY_TEMPModel { SERVERPART_IDS = "9543101,x", STATISTICS_DATE = "2024-03-05", OPERATE_ENDDATE = DateTime.Today.ToString("yyyy-MM-dd 00:01") },
                keyWord = new KeyWord { Key = "COMMODITY_NAME,NOPE", Value = "tea5" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(rows[0].COMMODITY_TEMP_ID, Assert.Single(found).COMMODITY_TEMP_ID);
            // With no id given, the remaining keys select the record dated 20240306, which is the
            // second row.
            Assert.Equal(rows[1].COMMODITY_TEMP_ID, COMMODITY_TEMPHelper.GetCOMMODITY_TEMPDetail(_transaction, null, 1, 9543101, 20240306).COMMODITY_TEMP_ID);
        }
    }
}
