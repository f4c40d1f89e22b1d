/*
 * Exercises the abnormal-audit helper in the shared transaction. Audits are saved through
 * SynchroABNORMALAUDIT, listed by check-date range and invalidated on delete. A row inserted
 * through the library's business object is matched to its service area, shop and end account by
 * TranslateCheckaccountData. Check dates are yyyyMMddHHmmss numbers, such as 19870301080000 for
 * 1987-03-01 08:00:00, while the search takes slash-separated day strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ABNORMALAUDITHelperTests
    {
        private readonly Transaction _transaction;

        public ABNORMALAUDITHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Searches by service-area code and check-date strings, first page of ten; null dates
        /// leave the range open.
        /// </summary>
        private List<ABNORMALAUDITModel> Find(string code, string start, string end)
        {
            int total = 0;
            return ABNORMALAUDITHelper.GetABNORMALAUDITList(_transaction, ref total, new SearchModel<ABNORMALAUDITModel>
            {
                SearchParameter = new ABNORMALAUDITModel { SERVERPARTCODE = code, CHECK_STARTDATE_SEARCH = start, CHECK_ENDDATE_SEARCH = end },
                PageIndex = 1, PageSize = 10
            });
        }

        [Fact]
        public void AuditIsSavedFoundByCheckDayAndInvalidated()
        {
            // A random code keeps other rows out of the searches.
            string code = "A" + new Random().Next(100000, 999999);
            var audit = new ABNORMALAUDITModel { SERVERPARTCODE = code, SHOPCODE = "01", CHECK_STARTDATE = 19870301080000, CHECK_ENDDATE = 19870301235900, ABNORMALAUDIT_VALID = 1, CASH_PAYMENT = 12.5 };
            Assert.True(ABNORMALAUDITHelper.SynchroABNORMALAUDIT(_transaction, audit));
            Assert.True(ABNORMALAUDITHelper.SynchroABNORMALAUDIT(_transaction, new ABNORMALAUDITModel { SERVERPARTCODE = code, CHECK_ENDDATE = 19870305000000 }));

            // The one-day range takes only the 08:00 audit. Widening it to 03/05 also takes the
            // second audit, whose only date is its end at 1987-03-05 00:00:00.
            var found = Assert.Single(Find(code, "1987/03/01", "1987/03/01"));
            Assert.Equal(12.5, found.CASH_PAYMENT);
            Assert.Equal(2, Find(code, "1987/03/01", "1987/03/05").Count);
            Assert.Equal(19870305000000, Find(code, null, null)[0].CHECK_ENDDATE);

            // An id that matches no row makes the save fail instead of inserting.
            Assert.False(ABNORMALAUDITHelper.SynchroABNORMALAUDIT(_transaction, new ABNORMALAUDITModel { ABNORMALAUDIT_ID = -5 }));
            // Delete keeps the row and sets ABNORMALAUDIT_VALID to 0.
            Assert.True(ABNORMALAUDITHelper.DeleteABNORMALAUDIT(_transaction, found.ABNORMALAUDIT_ID));
            Assert.Equal((short)0, ABNORMALAUDITHelper.GetABNORMALAUDITDetail(_transaction, found.ABNORMALAUDIT_ID.Value).ABNORMALAUDIT_VALID);
        }

        [Fact]
        public void CheckDataIsMatchedToServerpartShopAndEndAccount()
        {
            int id = new Random().Next(9000000, 9900000);
            string code = "B" + id;
            var p = new Dictionary<string, object> { { "id", id }, { "c", code } };
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, SERVERPART_NAME, PROVINCE_CODE) VALUES (@id, @c, 'sp', 340000)", p);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID, SHOPCODE, SHOPNAME) VALUES (@id, @id, '01', 'shop')", p);
            // The end account's start, 1987/03/01 08:00:00, is the same instant as the audit's
            // CHECK_STARTDATE of 19870301080000. Shop code 01 and the service-area code tie the
            // three rows together.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPART_ID, SHOPCODE, ENDACCOUNT_STARTDATE) VALUES (@id, @id, '01', TO_DATE('1987/03/01 08:00:00','YYYY/MM/DD HH24:MI:SS'))", p);
            var audit = new SuperMap.RealEstate.HighWay.SellData.Business.ABNORMALAUDIT(_transaction) { SERVERPARTCODE = code, SHOPCODE = "01", CHECK_STARTDATE = 19870301080000 };
            audit.Insert();

            ABNORMALAUDITHelper.TranslateCheckaccountData(_transaction, audit.KeyID);
            ABNORMALAUDITModel detail = ABNORMALAUDITHelper.GetABNORMALAUDITDetail(_transaction, audit.ABNORMALAUDIT_ID.Value);
            Assert.Equal(id, detail.SERVERPART_ID);
            Assert.Equal(id, detail.SERVERPARTSHOP_ID);
            Assert.Equal("shop", detail.SHOPNAME);
            Assert.Equal(id, detail.ENDACCOUNT_ID);
        }
    }
}
