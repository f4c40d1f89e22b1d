/*
 * Saves a coupon analysis given only area and shop codes. The listed row must carry the ids,
 * province and names looked up from those codes. The analysis is then updated and deleted
 * outright.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class YSCOUPONANALYSISHelperTests
    {
        private readonly Transaction _transaction;

        public YSCOUPONANALYSISHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void AnalysisTakesShopFromCodesAndIsListedUpdatedAndDeleted()
        {
            // The area and shop rows let the save turn SP9248 and SH9248 into ids 9248001 and
            // 9248002 and province 340000.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPART (SERVERPART_ID, PROVINCE_CODE, SERVERPART_CODE, SERVERPART_NAME) VALUES (9248001, 340000, 'SP9248', 'area248')");
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, PROVINCE_CODE, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (9248002, 340000, 9248001, 'SH9248', 'shop248')");

            // The model carries codes but no ids, and the save fills in the rest.
            var analysis = new YSCOUPONANALYSISModel
            {
                COUPONANALYSIS_CODE = "CA9248", SERVERPART_CODE = "SP9248", SHOPCODE = "SH9248", COUPONANALYSIS_DATE = 20240305101500,
                COUPONCOUNT = 3, COUPONAMOUNT = 15.5
            };
            Assert.True(YSCOUPONANALYSISHelper.SynchroYSCOUPONANALYSIS(_transaction, analysis));

            int total = 0;
            var row = Assert.Single(YSCOUPONANALYSISHelper.GetYSCOUPONANALYSISList(_transaction, ref total, new SearchModel<YSCOUPONANALYSISModel>
            {
                SearchParameter = new YSCOUPONANALYSISModel { COUPONANALYSIS_CODE = "CA9248" }, PageIndex = 1, PageSize = 10
            }));
            // SERVERPARTSHOP_ID, PROVINCE_CODE and both names come from the seeded rows, not from
            // the saved model.
            Assert.Equal(9248002, row.SERVERPARTSHOP_ID);
            Assert.Equal(340000, row.PROVINCE_CODE);
            Assert.Equal("area248", row.SERVERPART_NAME);
            Assert.Equal("shop248", row.SHOPNAME);
            // The yyyyMMddHHmmss number is kept as it was stored.
            Assert.Equal(20240305101500, row.COUPONANALYSIS_DATE);
            // DOWNLOAD_DATE was never set on the model, yet the saved row has one.
            Assert.NotNull(row.DOWNLOAD_DATE);

            row.COUPONAMOUNT = 20;
            // row now carries its id, so this save updates the amount.
            Assert.True(YSCOUPONANALYSISHelper.SynchroYSCOUPONANALYSIS(_transaction, row));
            Assert.Equal(20, YSCOUPONANALYSISHelper.GetYSCOUPONANALYSISDetail(_transaction, row.YSCOUPONANALYSIS_ID.Value).COUPONAMOUNT);
            // An id that has no row makes the save return false, even with province and ids filled
            // in.
            Assert.False(YSCOUPONANALYSISHelper.SynchroYSCOUPONANALYSIS(_transaction, new YSCOUPONANALYSISModel { YSCOUPONANALYSIS_ID = 999999948, PROVINCE_CODE = 1, SERVERPART_ID = 1, SERVERPARTSHOP_ID = 1 }));

            Assert.True(YSCOUPONANALYSISHelper.DeleteYSCOUPONANALYSIS(_transaction, row.YSCOUPONANALYSIS_ID));
            // Unlike the warehouse and weather deletes, this one removes the row: the detail comes
            // back as an empty model with a null id.
            Assert.Null(YSCOUPONANALYSISHelper.GetYSCOUPONANALYSISDetail(_transaction, row.YSCOUPONANALYSIS_ID.Value).YSCOUPONANALYSIS_ID);
        }
    }
}
