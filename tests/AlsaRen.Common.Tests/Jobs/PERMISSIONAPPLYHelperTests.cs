// PERMISSIONAPPLYHelper: an application saved, found pending and deleted; a registration approved into a
// new user, and one rejected with its approver.
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PERMISSIONAPPLYHelperTests
    {
        private readonly Transaction _transaction;

        public PERMISSIONAPPLYHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ApplicationIsSavedFoundPendingAndDeleted()
        {
            // A random area id also makes the phone number unique per run, so the keyword search
            // and registration checks see only this run's rows.
            int sp = new Random().Next(9000000, 9900000);
            string phone = "139" + sp;
            var apply = new PERMISSIONAPPLYModel { PERMISSIONAPPLY_TYPE = 7000, PERMISSIONAPPLY_STATE = 2000, USER_MOBILEPHONE = phone, USER_NAME = "wu", SERVERPART_ID = sp, APPLYSHOP_NAME = "tea shop" };
            Assert.True(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, apply));
            // After saving, the helper has filled SERVERPART_IDS from the single SERVERPART_ID.
            Assert.Equal(sp.ToString(), apply.SERVERPART_IDS);
            // A second, state-0 application on the same phone is saved too. The keyword search
            // below is still expected to return only the first one.
            Assert.True(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, new PERMISSIONAPPLYModel { PERMISSIONAPPLY_STATE = 0, USER_MOBILEPHONE = phone, APPLYSHOP_NAME = "tea shop" }));

            int total = 0;
            var found = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYList(_transaction, ref total, new SearchModel<PERMISSIONAPPLYModel>
            {
                keyWord = new KeyWord { Key = "USER_MOBILEPHONE", Value = phone }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(apply.PERMISSIONAPPLY_ID, Assert.Single(found).PERMISSIONAPPLY_ID);

            int id = apply.PERMISSIONAPPLY_ID.Value;
            // PendState depends on the id list passed in: this list gives 0, and the single id on
            // the next call gives 1.
            Assert.Equal(0, PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, "x,60ee4604-0830-4056-931d-d1f7e111810c").PendState);
            PERMISSIONAPPLYModel detail = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, "27109d64-63f9-4bb9-ab90-4c2c92296c73");
            Assert.Equal(1, detail.PendState);
            Assert.Equal("wu", detail.USER_NAME);
            Assert.False(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, new PERMISSIONAPPLYModel { PERMISSIONAPPLY_ID = -1 }));

            string failure = "";
            // No SMS code is stored for this phone yet, so validation fails and sets the exact
            // wrong-code message.
            Assert.False(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            Assert.Equal("验证码不正确！", failure);
            // Stores code 1234 for the phone with the current database time, after which the same
            // code validates.
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_SMSIDENTITY (CELLPHONE_NUMBER, IDENTITY_CODE, IDENTITY_DATE) VALUES (@p, '1234', SYSDATE)", new Dictionary<string, object> { { "p", phone } });
            Assert.True(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            // Once a user exists with this phone as its passport, validation fails again with the
            // already-registered message, even though the code is right.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_PASSPORT) VALUES (@id, @p)", new Dictionary<string, object> { { "id", sp }, { "p", phone } });
            Assert.False(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            Assert.Equal("当前手机号码已注册账号，请重试登录系统！", failure);

            // After deletion the detail read returns a model with no id rather than null; deleting
            // with a null id returns false.
            Assert.True(PERMISSIONAPPLYHelper.DeletePERMISSIONAPPLY(_transaction, id));
            Assert.Null(PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, null).PERMISSIONAPPLY_ID);
            Assert.False(PERMISSIONAPPLYHelper.DeletePERMISSIONAPPLY(_transaction, null));
        }
            [Fact]
        public void RegistrationIsApprovedIntoAUserOrRejected()
        {
            // The approver, set below as both STAFF_ID and APPOVED_ID; its USER_NAME is what the
            // approval writes into APPOVED_NAME.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USER_PASSPORT) VALUES (9146101, 'boss', 'boss146')");
            // Saves a type-1000, state-1000 application for the given name and phone, dated two
            // hours back, and returns it with its new id.
            PERMISSIONAPPLYModel Apply(string name, string phone)
            {
                var apply = new PERMISSIONAPPLYModel { PERMISSIONAPPLY_TYPE = 1000, PERMISSIONAPPLY_STATE = 1000, USER_NAME = name, USER_MOBILEPHONE = phone, PERMISSIONAPPLY_DATE = DateTime.Now.AddHours(-2).ToString(), STAFF_ID = 9146101 };
                Assert.True(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, apply));
                return apply;
            }
            var approved = Apply("newbie", "13900146001");
            var rejected = Apply("other", "13900146002");
            string failure = "";

            // After approval with 2000, the application is expected to reach state 9000 with the
            // approver's name. A new user appears with the phone as passport, and its name,
            // USER_PATTERN and USER_STATUS read newbie/2000/1.
            PERMISSIONAPPLYHelper.ApprovedApply(_transaction, ref failure, 2000, new PermissionProinstModel { PermissionApplyModel = new PERMISSIONAPPLYModel { PERMISSIONAPPLY_ID = approved.PERMISSIONAPPLY_ID, APPOVED_ID = 9146101, APPOVED_INFO = "ok" } });
            var saved = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, approved.PERMISSIONAPPLY_ID.Value, null);
            Assert.Equal((short?)9000, saved.PERMISSIONAPPLY_STATE);
            Assert.Equal("boss", saved.APPOVED_NAME);
            var user = _transaction.ExecuteDataTable("SELECT USER_NAME, USER_PATTERN, USER_STATUS FROM PLATFORM_FRAMEWORK.T_USER WHERE USER_PASSPORT = '13900146001'").Rows;
            Assert.Equal("newbie/2000/1", string.Join("/", user[0].ItemArray));

            // Rejection sets state 3000 and keeps the approver's note, and no user is created for
            // the rejected phone.
            Assert.True(PERMISSIONAPPLYHelper.RejectPermissionApply(_transaction, ref failure, new PermissionProinstModel { PermissionApplyModel = new PERMISSIONAPPLYModel { PERMISSIONAPPLY_ID = rejected.PERMISSIONAPPLY_ID, APPOVED_ID = 9146101, APPOVED_INFO = "no" } }));
            saved = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, rejected.PERMISSIONAPPLY_ID.Value, null);
            Assert.Equal((short?)3000, saved.PERMISSIONAPPLY_STATE);
            Assert.Equal("no", saved.APPOVED_INFO);
            Assert.Equal(0, _transaction.ExecuteDataTable("SELECT USER_ID FROM PLATFORM_FRAMEWORK.T_USER WHERE USER_PASSPORT = '13900146002'").Rows.Count);
        }
    }
}
