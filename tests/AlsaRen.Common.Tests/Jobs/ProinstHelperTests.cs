using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ProinstHelperTests
    {
        private readonly Transaction _transaction;

        public ProinstHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private bool Create(int userId, int serverpartId, ref string failure)
        {
            return ProinstHelper.CreateProInst(_transaction, ref failure, "goods", userId, 100100, serverpartId, "", new List<SaleCommodityModel>(), new List<RTQCProinstModel>());
        }

        // The request needs a known user and service area, and a process set for the area's province; nothing is started otherwise.
        [Fact]
        public void RequestIsRefusedWithoutUserAreaOrProcessSetting()
        {
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME) VALUES (9160001, 'u160')");
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_CODE, PROVINCE_CODE) VALUES (9160001, 'SP9160', 9160009)");
            string failure = "";
            Assert.False(Create(9160002, 9160001, ref failure));
            Assert.Equal("用户信息不存在！", failure);
            failure = "";
            Assert.False(Create(9160001, 9160002, ref failure));
            Assert.Equal("用户信息不存在！", failure);

            Assert.False(Create(9160001, 9160001, ref failure));
            Assert.Equal("未设置商品审批流程，请联系管理员进行处理！", failure);
            Assert.Equal(0, _transaction.ExecuteScalar("SELECT COUNT(1) FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST WHERE DEPT_ID = 9160001").TryParseToInt());
        }
    }
}
