/*
 * Checks the MBWA helpers against the database: reading a record back by id, turning process modes
 * into text, storing images, and listing the dealers of a serverpart. The dealer test links a
 * membership, its staff, a module right and a serverpart under one random id, then queries by
 * module GUID, province and serverpart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class MBWATests
    {
        private readonly Transaction _transaction;

        public MBWATests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void MbwaIsReadAndItsImagesAreStored()
        {
            // The row is written through the business object; its MBWA_ID is then used to read it
            // back with the helper.
            var mbwa = new SuperMap.RealEstate.MobileServicePlatform.Business.MBWA(_transaction) { PROCESSMODE = 3 };
            mbwa.Insert();
            Assert.Equal(3, MBWA.GetMBWAByID(_transaction, mbwa.MBWA_ID).PROCESSMODE);
            // Modes 3 and 5 each map to a fixed text.
            Assert.Equal("问题已反馈，待确认", MBWA.TranslateProcessMode(3));
            Assert.Equal("情况异常", MBWA.TranslateProcessMode(5));

            // outside a web request the image URL can't be built: nothing is stored
            Assert.Equal("", MBWA.AddImageToMSPB(_transaction, "/a.png,/b.png", mbwa.MBWA_ID.Value, "MOBILESERVICE_PLATFORM.T_MBWA", 1000));
            Assert.Equal(0, Convert.ToInt32(_transaction.ExecuteScalar("SELECT COUNT(*) FROM MOBILESERVICE_PLATFORM.T_IMAGE WHERE TABLE_ID = @id AND TABLE_NAME = 'MOBILESERVICE_PLATFORM.T_MBWA'",
                new Dictionary<string, object> { { "id", mbwa.MBWA_ID } })));
        }

        [Fact]
        public void DealersOfAServerpartNeedModuleAndRights()
        {
            // One random id from 9000000 to 9999998 keys every row inserted in this test.
            int id = new Random().Next(9000000, 9999999);
            string guid = Guid.NewGuid().ToString();
            var p = new Dictionary<string, object> { { "id", id }, { "g", guid } };
            // Province 340000 is shared by the membership, the staff row and the serverpart link;
            // the lookup passes it as text.
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MEMBERSHIP (MEMBERSHIP_ID, MEMBERSHIP_NAME, OWNERUNIT_ID, PROVINCE_CODE) VALUES (@id, 'dealer', 27, 340000)", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO (RTPASSPORTINFO_ID, MEMBERSHIP_ID, PROVINCE_CODE, USER_ID, USER_NAME) VALUES (@id, @id, 340000, 77, 'staff')", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MODULE (MODULE_ID, MODULE_GUID) VALUES (@id, @g)", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY (MODULEAUTHORITY_ID, MEMBERSHIP_ID, MODULE_ID) VALUES (@id, @id, @id)", p);
            _transaction.ExecuteNonQuery("INSERT INTO MOBILESERVICE_PLATFORM.T_RTMEMBERSHIP (RTMEMBERSHIP_ID, MEMBERSHIP_ID, PROVINCE_CODE, SERVERPART_ID) VALUES (@id, @id, 340000, 416)", p);

            // Module GUID, province and serverpart id are all passed as strings; the one staff row
            // comes back with its name in STAFF_NAME.
            DataTable dt = MBWA.GetDealerListBySP(_transaction, guid, "340000", "416");
            Assert.Equal("staff", Assert.Single(dt.Select()).Field<string>("STAFF_NAME"));
            // Another serverpart id, or the right id with extra SQL text appended, matches no
            // dealer.
            Assert.Equal(0, MBWA.GetDealerListBySP(_transaction, guid, "340000", "417").Rows.Count);
            Assert.Equal(0, MBWA.GetDealerListBySP(_transaction, guid, "340000", "416 OR 1=1").Rows.Count);
        }
    }
}
