// BUSINESSPROJECTHelper: a project saved with its shops sets their commission type; its detail
// shows the contract's service area and the change log of an edit; voiding is refused while
// royalties point at it unless forced.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BUSINESSPROJECTHelperTests
    {
        private readonly Transaction _transaction;

        public BUSINESSPROJECTHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private object Value(string sql) { return _transaction.ExecuteDataTable(sql).Rows[0][0]; }

        [Fact]
        public void ProjectIsSavedEditedAndVoided()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9071001, 'area 71')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP (SERVERPARTSHOP_ID, SERVERPART_ID) VALUES (9071001, 9071001), (9071002, 9071001)");
            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_RTREGISTERCOMPACT (RTREGISTERCOMPACT_ID, REGISTERCOMPACT_ID, SERVERPART_ID) VALUES (9071001, 9071001, 9071001)");
            var project = new BUSINESSPROJECTModel
            {
                BUSINESSPROJECT_NAME = "project 71", REGISTERCOMPACT_ID = 9071001, SERVERPARTSHOP_ID = "9071001,9071002", BUSINESS_TYPE = 1000,
                SETTLEMENT_MODES = 9998, MERCHANTS_ID = 9071, PROJECT_VALID = 1
            };
            Assert.True(BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(_transaction, project, 9071, "clerk"));
            Assert.Equal(2000, Value("SELECT COMMISSION_TYPE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = 9071002").TryParseToInt());

            project.BUSINESSPROJECT_NAME = "project 71b";
            Assert.True(BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(_transaction, project, 9071, "clerk"));
            BUSINESSPROJECTModel detail = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(_transaction, project.BUSINESSPROJECT_ID.Value);
            Assert.Equal("project 71b", detail.BUSINESSPROJECT_NAME);
            Assert.Equal("area 71", detail.SERVERPART_NAME);
            Assert.Contains("项目名称原【project 71】变更为【project 71b】", Assert.Single(detail.LogList).BUSINESSLOG_CONTENT);

            _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_SHOPROYALTY (SHOPROYALTY_ID, BUSINESSPROJECT_ID) VALUES (9071001, @p)", new Dictionary<string, object> { { "p", project.BUSINESSPROJECT_ID } });
            string failure = "";
            Assert.False(BUSINESSPROJECTHelper.DeleteBUSINESSPROJECT(_transaction, project.BUSINESSPROJECT_ID, ref failure, 9071, "clerk", false));
            Assert.Contains("请删除拆分", failure);
            Assert.True(BUSINESSPROJECTHelper.DeleteBUSINESSPROJECT(_transaction, project.BUSINESSPROJECT_ID, ref failure, 9071, "clerk", true));
            Assert.Equal((short)0, BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(_transaction, project.BUSINESSPROJECT_ID.Value).PROJECT_VALID);
        }
    }
}
