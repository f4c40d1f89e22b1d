/*
 * Tests APPLYPROINSTHelper by saving three applications for one service part and counting matches
 * for type lists, an id list with no number, and a one-day range. It then checks that delete keeps
 * the row with state 0, and looks at unknown ids.
 */
using System;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPLYPROINSTHelperTests
    {
        private readonly Transaction _transaction;

        public APPLYPROINSTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ApplicationsAreFilteredByListsAndDaysAndClosed()
        {
            int sp = new Random().Next(9000000, 9900000);
            var first = new APPLYPROINSTModel { SERVERPART_ID = sp, APPLYPROINST_TYPE = 1, APPLYPROINST_STATE = 1, APPLYPROINST_NAME = "采购", APPLYPROINST_DATE = "1987/03/05 10:00:00" };
            Assert.True(APPLYPROINSTHelper.SynchroAPPLYPROINST(_transaction, first));
            Assert.True(APPLYPROINSTHelper.SynchroAPPLYPROINST(_transaction, new APPLYPROINSTModel { SERVERPART_ID = sp, APPLYPROINST_TYPE = 2, APPLYPROINST_STATE = 1, APPLYPROINST_DATE = "1987/03/05 11:00:00" }));
            // This row is on 03/07, outside the 03/05 range used by every count below.
            Assert.True(APPLYPROINSTHelper.SynchroAPPLYPROINST(_transaction, new APPLYPROINSTModel { SERVERPART_ID = sp, APPLYPROINST_TYPE = 1, APPLYPROINST_STATE = 1, APPLYPROINST_DATE = "1987/03/07 11:00:00" }));

            int total = 0;
            // Start and End are both 1987/03/05, yet rows at 10:00 and 11:00 match, so the range
            // covers the whole End day.
            Func<string, string, int> count = (types, bad) => APPLYPROINSTHelper.GetAPPLYPROINSTList(_transaction, ref total, new SearchModel<APPLYPROINSTModel>
            {
                SearchParameter = new APPLYPROINSTModel { SERVERPART_IDS = sp.ToString(), APPLYPROINST_TYPES = types, SUPPLIER_IDS = bad, APPLYPROINST_DATE_Start = "1987/03/05", APPLYPROINST_DATE_End = "1987/03/05" },
                PageIndex = 1, PageSize = 10
            }).Count;
            // Types 1 and 2 give the two 03/05 rows, while "1" alone gives only first, since the
            // type-1 row from 03/07 is outside the range.
            Assert.Equal(2, count("1,2", null));
            Assert.Equal(1, count("1", null));
            Assert.Equal(0, count(null, "x"));   // an id list with no number matches nothing

            // The delete sets the state to 0 and keeps the rest of the row, such as the name.
            Assert.True(APPLYPROINSTHelper.DeleteAPPLYPROINST(_transaction, first.APPLYPROINST_ID));
            APPLYPROINSTModel detail = APPLYPROINSTHelper.GetAPPLYPROINSTDetail(_transaction, first.APPLYPROINST_ID.Value);
            Assert.Equal((short)0, detail.APPLYPROINST_STATE);
            Assert.Equal("采购", detail.APPLYPROINST_NAME);
            // An unknown id returns a model with a null id, not null.
            Assert.Null(APPLYPROINSTHelper.GetAPPLYPROINSTDetail(_transaction, -1).APPLYPROINST_ID);
            Assert.False(APPLYPROINSTHelper.SynchroAPPLYPROINST(_transaction, new APPLYPROINSTModel { APPLYPROINST_ID = -1 }));
        }
    }
}
