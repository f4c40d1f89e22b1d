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
            int sp = new Random().Next(9000000, 9900000);
            string phone = "139" + sp;
            var apply = new PERMISSIONAPPLYModel { PERMISSIONAPPLY_TYPE = 7000, PERMISSIONAPPLY_STATE = 2000, USER_MOBILEPHONE = phone, USER_NAME = "wu", SERVERPART_ID = sp, APPLYSHOP_NAME = "tea shop" };
            Assert.True(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, apply));
            Assert.Equal(sp.ToString(), apply.SERVERPART_IDS);
            Assert.True(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, new PERMISSIONAPPLYModel { PERMISSIONAPPLY_STATE = 0, USER_MOBILEPHONE = phone, APPLYSHOP_NAME = "tea shop" }));

            int total = 0;
            var found = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYList(_transaction, ref total, new SearchModel<PERMISSIONAPPLYModel>
            {
                keyWord = new KeyWord { Key = "USER_MOBILEPHONE", Value = phone }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(apply.PERMISSIONAPPLY_ID, Assert.Single(found).PERMISSIONAPPLY_ID);

            int id = apply.PERMISSIONAPPLY_ID.Value;
            Assert.Equal(0, PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, "x,60ee4604-0830-4056-931d-d1f7e111810c").PendState);
            PERMISSIONAPPLYModel detail = PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, "27109d64-63f9-4bb9-ab90-4c2c92296c73");
            Assert.Equal(1, detail.PendState);
            Assert.Equal("wu", detail.USER_NAME);
            Assert.False(PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(_transaction, new PERMISSIONAPPLYModel { PERMISSIONAPPLY_ID = -1 }));

            string failure = "";
            Assert.False(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            Assert.Equal("验证码不正确！", failure);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_EXCHANGE.T_SMSIDENTITY (CELLPHONE_NUMBER, IDENTITY_CODE, IDENTITY_DATE) VALUES (@p, '1234', SYSDATE)", new Dictionary<string, object> { { "p", phone } });
            Assert.True(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_PASSPORT) VALUES (@id, @p)", new Dictionary<string, object> { { "id", sp }, { "p", phone } });
            Assert.False(PERMISSIONAPPLYHelper.RegisterValidate(_transaction, ref failure, phone, "1234"));
            Assert.Equal("当前手机号码已注册账号，请重试登录系统！", failure);

            Assert.True(PERMISSIONAPPLYHelper.DeletePERMISSIONAPPLY(_transaction, id));
            Assert.Null(PERMISSIONAPPLYHelper.GetPERMISSIONAPPLYDetail(_transaction, id, null).PERMISSIONAPPLY_ID);
            Assert.False(PERMISSIONAPPLYHelper.DeletePERMISSIONAPPLY(_transaction, null));
        }
    }
}
