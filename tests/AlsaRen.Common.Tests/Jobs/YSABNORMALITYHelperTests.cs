/*
 * Seeds four abnormality reports and one video log. It then checks the list filter by area, type
 * and a date range that covers the whole end day, the formatting of the time, the comment built
 * from the log, and the lookup of a detail by code.
 */
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class YSABNORMALITYHelperTests
    {
        private readonly Transaction _transaction;

        public YSABNORMALITYHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ReportsAreFilteredByAreaTypeAndWholeEndDayAndCarryTheirVideoComment()
        {
            // Only A passes the filter: B falls at 00:00 on the next day, C has type 4, and D
            // belongs to another area.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_YSABNORMALITY (ABNORMALITY_CODE, SERVERPART_ID, ABNORMALITY_TYPE, ABNORMALITY_TIME, TOTALAMOUNT)
                SELECT 'AB9247A', 9247001, 3, 20240305235900, 12.5 FROM DUAL UNION ALL
                SELECT 'AB9247B', 9247001, 3, 20240306000000, 1 FROM DUAL UNION ALL
                SELECT 'AB9247C', 9247001, 4, 20240305100000, 1 FROM DUAL UNION ALL
                SELECT 'AB9247D', 9247002, 3, 20240305100000, 1 FROM DUAL");
            // A log of type 2000 on report A supplies the comment that is joined onto the listed
            // row.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_VIDEOLOG (VIDEOLOG_ID, ABNORMALITY_CODE, VIDEOLOG_TYPE, USER_NAME, VIDEOLOG_DESC, OPERATE_DATE)
                VALUES (9247001, 'AB9247A', 2000, 'auditor', 'seen', TO_DATE('2024/03/06 09:00:00','YYYY/MM/DD HH24:MI:SS'))");

            int total = 0;
            // End_Date covers its whole day: A, at 23:59:00 on 5 March, is in, and B, at 00:00:00
            // on 6 March, is out.
            var found = YSABNORMALITYHelper.GetYSABNORMALITYList(_transaction, ref total, new SearchModel<YSABNORMALITYModel>
            {
                SearchParameter = new YSABNORMALITYModel { SERVERPART_IDS = "9247001", ABNORMALITY_TYPES = "3", Start_Date = "2024-03-05", End_Date = "2024-03-05" },
                PageIndex = 1, PageSize = 10
            });
            var row = Assert.Single(found);
            Assert.Equal("AB9247A", row.ABNORMALITY_CODE);
            // The numeric time 20240305235900 comes back as '2024/03/05 23:59:00'.
            Assert.Equal("2024/03/05 23:59:00", row.ABNORMALITY_TIME);
            // The comment starts with a part in brackets and ends with the user name, a full-width
            // colon and the log's description.
            Assert.StartsWith("[", row.ApprovalComments);
            Assert.EndsWith("]auditor：seen", row.ApprovalComments);

            var detail = YSABNORMALITYHelper.GetYSABNORMALITYDetail(_transaction, "AB9247A");
            Assert.Equal(12.5m, detail.TOTALAMOUNT);
            // A code containing quotes finds no row, and the result is an empty model rather than
            // null.
            Assert.Null(YSABNORMALITYHelper.GetYSABNORMALITYDetail(_transaction, "AB9247A' OR '1'='1").ABNORMALITY_CODE);
        }
    }
}
