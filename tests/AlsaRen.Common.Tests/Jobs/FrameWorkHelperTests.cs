/*
 * Tests two framework helpers: who may approve next for a module, and how the SMS sender logs each
 * outcome. Module() seeds a module under a fresh GUID, its authority for membership 9000113, four
 * users, and passport links for two of them. Users() keeps only those seeded ids, so users already
 * in the database cannot change the expected arrays. The SMS test decodes only what is appended to
 * the day's log, so earlier entries cannot satisfy its checks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class FrameWorkHelperTests
    {
        private readonly Transaction _transaction;

        public FrameWorkHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// User 9000113 is active with cities 340101 and 340102, 9000114 is inactive, 9000115 is
        /// active but not linked to the membership, and 9000116 has the passport 'ahyd_system' and
        /// an empty city list.
        /// </summary>
        private string Module()
        {
            string guid = Guid.NewGuid().ToString();
            _transaction.ExecuteNonQuery(@"INSERT INTO MOBILESERVICE_PLATFORM.T_MODULE (MODULE_ID, MODULE_GUID) VALUES (9000113, @guid);
                INSERT INTO MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY (MODULEAUTHORITY_ID, MEMBERSHIP_ID, MODULE_ID) VALUES (9000113, 9000113, 9000113);
                INSERT INTO MOBILESERVICE_PLATFORM.T_USER (USER_ID, PROVINCE_CODE, USER_STATUS, USER_CITYAUTHORITY, USER_PASSPORT) VALUES
                    (9000113, 340000, 1, '340101,340102', 'u1'), (9000114, 340000, 0, '340102', 'u2'), (9000115, 340000, 1, '340102', 'u3'), (9000116, 340000, 1, '', 'ahyd_system');
                INSERT INTO MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO (RTPASSPORTINFO_ID, MEMBERSHIP_ID, PROVINCE_CODE, USER_ID) VALUES
                    (9000113, 9000113, 340000, 9000113), (9000114, 9000113, 340000, 9000114);", new System.Collections.Generic.Dictionary<string, object> { { "guid", guid } });
            return guid;
        }

        private static decimal[] Users(DataTable table)
        {
            // The cast unboxes USER_ID as decimal, so the column must come back as decimal. The id
            // range drops every user not seeded here.
            return table.Rows.Cast<DataRow>().Select(r => (decimal)r["USER_ID"]).Where(id => id >= 9000113 && id <= 9000116).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void ApproversAreActiveMembersOfTheModuleInTheProvinceAndArea()
        {
            string guid = Module();
            // Only 9000113 qualifies in province 340000: 9000114 is inactive, and 9000115 and
            // 9000116 have no passport link to the membership.
            Assert.Equal(new[] { 9000113m }, Users(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, "340000")));
            // A blank province gives a table with no columns at all, not an empty result set.
            Assert.Empty(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, " ").Columns);
            Assert.Empty(Users(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, "510000")));

            // Area 340101 is in 9000113's city list, while 340109 below is in nobody's.
            Assert.Equal(new[] { 9000113m }, Users(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, "340000", "340101")));
            Assert.Empty(Users(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, "340000", "340109")));
            // Area 348888, which no seeded user lists, yields the 'ahyd_system' user, whereas
            // 340109 above yields no one.
            Assert.Equal(new[] { 9000116m }, Users(FrameWorkHelper.GetNextApproveStaff(_transaction, guid, "340000", "348888")));
            // An unknown module GUID gives a column-less table even with that area.
            Assert.Empty(FrameWorkHelper.GetNextApproveStaff(_transaction, Guid.NewGuid().ToString(), "340000", "348888").Columns);
        }

        // An accepted message is looked up after the ten seconds the code waits, for each number.
        [Fact]
        public void SmsOutcomeIsLoggedFromTheServicesAnswer()
        {
            string file = Path.Combine(LogUtil.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + "_SendTxtMessage.log");
            // The log's current length marks where this test's entries begin; a missing file
            // counts as length 0.
            long before = File.Exists(file) ? new FileInfo(file).Length : 0;
            FrameWorkHelper.SendTxtMessage("key", "secret", "12345", "sign", "SMS_1", "{\"code\":\"1\"}");
            // Two numbers joined by a comma are each reported on a line of their own.
            FrameWorkHelper.SendTxtMessage("key", "secret", "13800009245,13800009246", "sign", "SMS_1", "{\"code\":\"1\"}");
            byte[] bytes = File.ReadAllBytes(file);
            // Only the bytes appended after the recorded length are decoded.
            string added = System.Text.Encoding.UTF8.GetString(bytes, (int)before, bytes.Length - (int)before);
            Assert.Contains("非法手机号", added);
            Assert.Contains("13800009245 发送成功", added);
            Assert.Contains("13800009246 发送成功", added);
        }
    }
}
