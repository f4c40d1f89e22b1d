/*
 * Tests APPLYDETAILHelper by saving two details for one instance, finding one by a name keyword,
 * editing its count, and checking that an update of an unknown id fails.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class APPLYDETAILHelperTests
    {
        private readonly Transaction _transaction;

        public APPLYDETAILHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void DetailIsSavedFoundAndEdited()
        {
            int inst = new Random().Next(9000000, 9900000);
            // The insert fills APPLYDETAIL_ID on this model, and the later detail read uses it.
            var detail = new APPLYDETAILModel { SENDRECPROINST_ID = inst, RAWMATERIAL_NAME = "大米", OPERATE_COUNT = 2.5, TOTAL_PRICE = 12.75 };
            Assert.True(APPLYDETAILHelper.SynchroAPPLYDETAIL(_transaction, detail));
            Assert.True(APPLYDETAILHelper.SynchroAPPLYDETAIL(_transaction, new APPLYDETAILModel { SENDRECPROINST_ID = inst, RAWMATERIAL_NAME = "面粉" }));

            int total = 0;
            // The keyword "米" matches 大米 but not 面粉, so the instance's two rows narrow to one.
            var found = APPLYDETAILHelper.GetAPPLYDETAILList(_transaction, ref total, new SearchModel<APPLYDETAILModel>
            {
                SearchParameter = new APPLYDETAILModel { SENDRECPROINST_ID = inst }, keyWord = new KeyWord { Key = "RAWMATERIAL_NAME", Value = "米" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(12.75, Assert.Single(found).TOTAL_PRICE);

            detail.OPERATE_COUNT = 4;
            Assert.True(APPLYDETAILHelper.SynchroAPPLYDETAIL(_transaction, detail));
            // OPERATE_COUNT is a double, so 4 compares equal to 4.0.
            Assert.Equal(4, APPLYDETAILHelper.GetAPPLYDETAILDetail(_transaction, detail.APPLYDETAIL_ID.Value).OPERATE_COUNT);
            Assert.False(APPLYDETAILHelper.SynchroAPPLYDETAIL(_transaction, new APPLYDETAILModel { APPLYDETAIL_ID = -1 }));
        }
    }
}
