// RTMERCHANTSEVALUATIONHelper: the batch save of merchants' evaluation links checks its input,
// adds only users not yet linked to the value, and a delete needs the province and user.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTMERCHANTSEVALUATIONHelperTests
    {
        private readonly Transaction _transaction;

        public RTMERCHANTSEVALUATIONHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Builds one evaluation item for a user, tied to value 9179001 and service area 9179; the
        /// province can be overridden to test the same-province check.
        /// </summary>
        private static AlsaRen.Common.Model.RTMERCHANTSEVALUATION Item(int user, int province = 9179)
        {
            return new AlsaRen.Common.Model.RTMERCHANTSEVALUATION { USER_ID = user, USER_NAME = "u" + user, USER_PASSPORT = "p" + user, PROVINCE_CODE = province, RTMERCHANTSEVALUATION_VALUE = 9179001, SERVERPART_ID = 9179 };
        }

        /// <summary>
        /// Reads the links of value 9179001, sorted by USER_ID; the area list "9179, x" has a space
        /// and a non-numeric entry, which must be tolerated.
        /// </summary>
        private List<RTMERCHANTSEVALUATIONModel> Linked()
        {
            int total = 0;
            return RTMERCHANTSEVALUATIONHelper.GetRTMERCHANTSEVALUATIONList(_transaction, ref total, new SearchModel<RTMERCHANTSEVALUATIONModel>
            {
                SearchParameter = new RTMERCHANTSEVALUATIONModel { RTMERCHANTSEVALUATION_VALUE = 9179001, SERVERPART_IDS = "9179, x" }, PageIndex = 1, PageSize = 10, SortStr = "USER_ID"
            });
        }

        [Fact]
        public void BatchAddsOnlyNewUsersAndChecksItsInput()
        {
            // The first batch links users 1 and 2.
            var batch = new RTMERCHANTSEVALUATIONListModel { STAFF_NAME = "s179", DetailList = new List<AlsaRen.Common.Model.RTMERCHANTSEVALUATION> { Item(1), Item(2) } };
            Assert.True(RTMERCHANTSEVALUATIONHelper.BatchSynchroRTMERCHANTSEVALUATION(_transaction, batch).Success);
            // User 2 is already linked, so this batch should add only user 3.
            batch.DetailList = new List<AlsaRen.Common.Model.RTMERCHANTSEVALUATION> { Item(2), Item(3) };
            Assert.True(RTMERCHANTSEVALUATIONHelper.BatchSynchroRTMERCHANTSEVALUATION(_transaction, batch).Success);

            List<RTMERCHANTSEVALUATIONModel> linked = Linked();
            // Users 1, 2 and 3 appear once each, with no duplicate for user 2.
            Assert.Equal(new int?[] { 1, 2, 3 }, linked.Select(m => m.USER_ID).ToArray());
            // Every saved link gets RTMERCHANTSEVALUATION_TYPE 3000, even though the items set
            // none.
            Assert.All(linked, m => Assert.Equal(3000, m.RTMERCHANTSEVALUATION_TYPE));

            // Items from provinces 9179 and 9180 in one batch are refused with the province
            // message.
            batch.DetailList = new List<AlsaRen.Common.Model.RTMERCHANTSEVALUATION> { Item(4), Item(5, 9180) };
            Assert.Equal("省份必须保持一致", RTMERCHANTSEVALUATIONHelper.BatchSynchroRTMERCHANTSEVALUATION(_transaction, batch).Message);
            // An item that has only USER_ID set is refused with the required-fields message.
            batch.DetailList = new List<AlsaRen.Common.Model.RTMERCHANTSEVALUATION> { new AlsaRen.Common.Model.RTMERCHANTSEVALUATION { USER_ID = 6 } };
            Assert.Equal("必填参数不能为空", RTMERCHANTSEVALUATIONHelper.BatchSynchroRTMERCHANTSEVALUATION(_transaction, batch).Message);

            // The link belongs to user 1, so a delete naming user 2 is refused.
            Assert.False(RTMERCHANTSEVALUATIONHelper.DeleteRTMERCHANTSEVALUATION(_transaction, linked[0].RTMERCHANTSEVALUATION_ID, 9179, 2));
            Assert.True(RTMERCHANTSEVALUATIONHelper.DeleteRTMERCHANTSEVALUATION(_transaction, linked[0].RTMERCHANTSEVALUATION_ID, 9179, 1));
            // Three links minus the one deleted leaves 2, which also shows that the two refused
            // batches added nothing.
            Assert.Equal(2, Linked().Count);
        }
    }
}
