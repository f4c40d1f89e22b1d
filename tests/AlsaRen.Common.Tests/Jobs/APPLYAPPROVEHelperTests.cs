/*
 * Tests APPLYAPPROVEHelper using a user type and a user inserted with raw SQL. Two approvals are
 * saved for the tables id and id + 1 on consecutive days. The list found by table id list and date
 * range shows each staff name followed by the user type. The test then edits one approval and
 * reads it back.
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
    public class APPLYAPPROVEHelperTests
    {
        private readonly Transaction _transaction;

        public APPLYAPPROVEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ApprovalsAreFoundByTableAndDayAndNamedWithTheUserType()
        {
            int id = new Random().Next(9000000, 9900000);
            var p = new Dictionary<string, object> { { "id", id } };
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USERTYPE (USERTYPE_ID, USERTYPE_NAME) VALUES (@id, '财务部')", p);
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_USER (USER_ID, USER_NAME, USERTYPE_ID) VALUES (@id, '张三', @id)", p);

            // named gives no STAFF_NAME, while the second approval gives 李四. In the list, the
            // first shows the user row's name 张三 and the second keeps 李四, and both add the user
            // type in 【】.
            var named = new APPLYAPPROVEModel { TABLE_ID = id, TABLE_NAME = "T_X", STAFF_ID = id, APPLYAPPROVE_DATE = "1987/03/05 10:00:00", APPLYAPPROVE_INFO = "同意" };
            Assert.True(APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(_transaction, named));
            Assert.True(APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(_transaction, new APPLYAPPROVEModel { TABLE_ID = id + 1, TABLE_NAME = "T_X", STAFF_ID = id, STAFF_NAME = "李四", APPLYAPPROVE_DATE = "1987/03/06 10:00:00" }));

            int total = 0;
            // The End date 1987/03/06 still finds the row stamped 10:00 that day, so End covers
            // the whole day.
            var found = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(_transaction, ref total, new SearchModel<APPLYAPPROVEModel>
            {
                SearchParameter = new APPLYAPPROVEModel { TABLE_IDS = id + "," + (id + 1), APPLYAPPROVE_DATE_Start = "1987/03/05", APPLYAPPROVE_DATE_End = "1987/03/06" },
                SortStr = "TABLE_ID", PageIndex = 1, PageSize = 10
            });
            Assert.Equal(new[] { "张三【财务部】", "李四【财务部】" }, found.Select(a => a.STAFF_NAME));
            // The overload without a total, with only End set to 03/05, keeps the one approval
            // from that day.
            Assert.Single(APPLYAPPROVEHelper.GetAPPLYAPPROVEList(_transaction, new SearchModel<APPLYAPPROVEModel>
            {
                SearchParameter = new APPLYAPPROVEModel { TABLE_IDS = id + "," + (id + 1), APPLYAPPROVE_DATE_End = "1987/03/05" }, PageIndex = 1, PageSize = 10
            }));

            named.APPLYAPPROVE_INFO = "驳回";
            Assert.True(APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(_transaction, named));
            // The insert filled named.APPLYAPPROVE_ID, and this read uses it.
            APPLYAPPROVEModel detail = APPLYAPPROVEHelper.GetAPPLYAPPROVEDetail(_transaction, named.APPLYAPPROVE_ID.Value);
            Assert.Equal("驳回", detail.APPLYAPPROVE_INFO);
            // The date is parsed before comparing because the string read back need not match the
            // written format.
            Assert.Equal(new DateTime(1987, 3, 5, 10, 0, 0), DateTime.Parse(detail.APPLYAPPROVE_DATE));
            Assert.False(APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(_transaction, new APPLYAPPROVEModel { APPLYAPPROVE_ID = -1 }));
        }
    }
}
