// BusinessProcessHelper: the approval list of a service area (live, below the push-message types),
// a process's detail by its accept code, and deleting a workflow process, which also ends its
// workflow instance.
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BusinessProcessHelperTests
    {
        private readonly Transaction _transaction;

        public BusinessProcessHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void ProcessIsListedReadAndDeletedWithItsWorkflow()
        {
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (9078001, 'area 78')");
            _transaction.ExecuteNonQuery("INSERT INTO WORKFLOW_INSTANCE.T_PROINST (PROINST_ID, PROINST_STATE) VALUES (9078001, 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL (BUSINESSAPPROVAL_ID, BUSINESSPROCESS_ID, OPERATION_TYPE, PROINST_ID, BUSINESSAPPROVAL_STATE,
                    SERVERPART_IDS, BUSINESSAPPROVAL_DESC, ACCEPT_CODE, BUSINESS_STARTDATE) VALUES
                (9078001, 9078001, 6, 9078001, 1000, '9078000,9078001', 'tea change', '100200', 20240305100000),
                (9078002, 9078002, 12, NULL, 1000, '9078001', 'message', NULL, 20240305100000),
                (9078003, 9078003, 6, NULL, 0, '9078001', 'deleted', NULL, 20240305100000)");

            int total = 0;
            var search = new SearchModel<BusinessProcessModel> { SearchParameter = new BusinessProcessModel { Serverpart_IDS = "9078001" }, PageIndex = 1, PageSize = 10 };
            var process = Assert.Single(BusinessProcessHelper.GetBusinessProcessList(_transaction, ref total, search, null));
            Assert.Equal(9078001, process.BusinessApproval_ID);
            Assert.Equal("9078001-6", process.Accept_Code);

            BusinessProcessModel detail = BusinessProcessHelper.GetBusinessProcessDetail(_transaction, 9078001, "100200");
            Assert.Equal("tea change", detail.BusinessProcess_Desc);
            Assert.Equal(1000, detail.BusinessProcess_State);

            Assert.True(BusinessProcessHelper.DeleteBusinessProcess(_transaction, 9078001, process.Accept_Code));
            Assert.Equal(0, _transaction.ExecuteDataTable("SELECT PROINST_STATE FROM WORKFLOW_INSTANCE.T_PROINST WHERE PROINST_ID = 9078001").Rows[0][0].TryParseToInt(-1));
            Assert.Empty(BusinessProcessHelper.GetBusinessProcessList(_transaction, ref total, search, null));
        }
    }
}
