/*
 * Two tests of SUPPLIERGOODSHelper. The first hangs goods off a new approval in a seeded warehouse
 * and serverpart, pages them with a name keyword, and reads them grouped by warehouse and
 * serverpart. It then updates one and checks the messages returned when approval or rejection is
 * refused. The second runs PutInStorage on goods priced in an approval. An existing commodity is
 * renamed and repriced, and a line with a negative commodity id gets a new commodity with its own
 * barcode and price. Afterwards no negative-id goods rows remain.
 */
using System;
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SUPPLIERGOODSHelperTests
    {
        private readonly Transaction _transaction;

        public SUPPLIERGOODSHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void GoodsOfAnApprovalAreSavedGroupedAndGuarded()
        {
            // Random.Next excludes its upper bound, so id lies in 9000000 to 9899999. It keys both
            // the warehouse row and the serverpart row.
            int id = new Random().Next(9000000, 9900000);
            var ids = new Dictionary<string, object> { { "id", id } };
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME) VALUES (@id, 'store J')", ids);
            _transaction.ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPART (SERVERPART_ID, SERVERPART_NAME) VALUES (@id, 'area J')", ids);
            // The approval is saved with state 2020, while the approve call below passes 2000.
            var approval = new BUSINESSAPPROVALModel { OPERATION_TYPE = 7, BUSINESSAPPROVAL_STATE = 2020, STAFF_NAME = "li", BUSINESS_STARTDATE = "2026/05/01 08:00:00" };
            Assert.True(BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(_transaction, approval));
            int approvalId = approval.BUSINESSAPPROVAL_ID.Value;

            // WAREHOUSE_TYPE 1 ties the goods to WAREHOUSE_ID. The type-2 line below uses
            // SERVERPART_ID instead.
            var stored = new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = approvalId, WAREHOUSE_TYPE = 1, WAREHOUSE_ID = id, COMMODITY_ID = 5, COMMODITY_NAME = "rice" };
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, stored));
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = approvalId, WAREHOUSE_TYPE = 1, WAREHOUSE_ID = id, COMMODITY_ID = 5, COMMODITY_NAME = "rice again" }));
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = approvalId, WAREHOUSE_TYPE = 2, SERVERPART_ID = id, COMMODITY_ID = 6, COMMODITY_NAME = "oil" }));

            int total = 0;
            // PageSize 1 returns one row, while total counts all the rows the approval and keyword
            // filters match.
            var found = SUPPLIERGOODSHelper.GetSUPPLIERGOODSList(_transaction, ref total, new SearchModel<SUPPLIERGOODSModel>
            {
                SearchParameter = new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = approvalId }, keyWord = new KeyWord { Key = "COMMODITY_NAME", Value = "ric" }, PageIndex = 1, PageSize = 1
            });
            Assert.Equal(2, total);
            Assert.Single(found);

            // Type-1 goods are grouped under WarehouseDetail, named from T_WAREHOUSE. Type-2 goods
            // go under ServerpartDetail, whose WAREHOUSE_NAME holds the serverpart name.
            UniformProinstModel detail = SUPPLIERGOODSHelper.GetUniformProinstDetail(_transaction, approvalId);
            Assert.Equal("store J", detail.WarehouseDetail.WAREHOUSE_NAME);
            // A second rice line was saved for commodity 5, yet the warehouse group holds a single
            // line: the first one saved.
            Assert.Equal(stored.SUPPLIERGOODS_ID, Assert.Single(detail.WarehouseDetail.DetailList).SUPPLIERGOODS_ID);
            Assert.Equal("oil", Assert.Single(detail.ServerpartDetail.DetailList).COMMODITY_NAME);
            Assert.Equal("area J", detail.ServerpartDetail.WAREHOUSE_NAME);
            // An approval id with no row gives null, not an empty model.
            Assert.Null(SUPPLIERGOODSHelper.GetUniformProinstDetail(_transaction, -1));

            stored.COMMODITY_NAME = "brown rice";
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, stored));
            Assert.Equal("brown rice", SUPPLIERGOODSHelper.GetSUPPLIERGOODSDetail(_transaction, stored.SUPPLIERGOODS_ID.Value).COMMODITY_NAME);
            // An id with no row returns false.
            Assert.False(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, new SUPPLIERGOODSModel { SUPPLIERGOODS_ID = -1 }));

            string msg = "";
            // The call is refused with the message that the process step has changed. The approval
            // sits at 2020 while 2000 is passed.
            Assert.False(SUPPLIERGOODSHelper.ApproveUniformProinst(_transaction, approvalId, 2000, 1, "boss", "ok", ref msg));
            Assert.Equal("流程环节已发生变化，请重新打开流程！", msg);
            // Rejecting an approval id with no row is refused with the message that the process
            // does not exist.
            Assert.False(SUPPLIERGOODSHelper.RejectUniformProinst(_transaction, -1, 1, "boss", "no", ref msg));
            Assert.Equal("流程信息不存在，请刷新后再操作！", msg);
        }

        [Fact]
        public void ApprovedAdjustmentRepricesStoredGoodsAndCreatesNewGoodsWithTheirPrice()
        {
            // Seeds commodity c219 in warehouse 9219301, with a role price for supplier 9219 at 13
            // percent duty.
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME, WAREHOUSE_TYPE) VALUES (9219301, 'store219', 1)");
            _transaction.ExecuteNonQuery("INSERT INTO SELLER_STORAGE.T_SELLERCOMMODITY (SELLERCOMMODITY_ID, COMMODITY_NAME, COMMODITY_CODE, SELLER_ID, COMMODITY_STATE) VALUES (9219301, 'old rice', 'c219', 9, 1)");
            _transaction.ExecuteNonQuery(@"INSERT INTO SELLER_STORAGE.T_ROLEPRICE (ROLEPRICE_ID, SELLERCOMMODITY_ID, WAREHOUSE_ID, SUPPLIER_ID, UPPER_STATE, SELLTAXPRICE, SELLDUTY_PARAGRAPH, DUTY_PARAGRAPH, COSTTAXPRICE)
                VALUES (9219301, 9219301, 9219301, 9219, 1, 10, 13, 13, 8)");
            // Goods for the existing commodity, carrying a new name and new prices.
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = 9219301, WAREHOUSE_TYPE = 1, WAREHOUSE_ID = 9219301, COMMODITY_ID = 9219301,
                COMMODITY_CODE = "c219", COMMODITY_NAME = "new rice", SUPPLIER_ID = 9219, COMMODITY_PURCHASEPRICE = 11.3, COMMODITY_SELLPRICE = 9, DUTY_PARAGRAPH = 13 }));
            // This line has a negative COMMODITY_ID and no code. The storage run below is expected
            // to create a commodity for it.
            Assert.True(SUPPLIERGOODSHelper.SynchroSUPPLIERGOODS(_transaction, new SUPPLIERGOODSModel { BUSINESSAPPROVAL_ID = 9219301, WAREHOUSE_TYPE = 1, WAREHOUSE_ID = 9219301, COMMODITY_ID = -9219,
                COMMODITY_NAME = "salt219", SUPPLIER_ID = 9219, COMMODITY_PURCHASEPRICE = 2.26, COMMODITY_SELLPRICE = 2, DUTY_PARAGRAPH = 13 }));

            // Stores the goods of approval 9219301 for supplier 9219 into warehouse 9219301.
            Assert.True(SUPPLIERGOODSHelper.PutInStorage(_transaction, 9219301, 9219, "farm", "clerk"));
            var prices = _transaction.ExecuteDataTable(@"SELECT C.COMMODITY_NAME, C.COMMODITY_BARCODE, R.SELLTAXPRICE, R.SELLPRICE, R.COSTPRICE FROM SELLER_STORAGE.T_ROLEPRICE R, SELLER_STORAGE.T_SELLERCOMMODITY C
                WHERE R.SELLERCOMMODITY_ID = C.SELLERCOMMODITY_ID AND R.WAREHOUSE_ID = 9219301 ORDER BY C.COMMODITY_NAME").Rows;
            // The existing commodity takes the new name, and SELLTAXPRICE takes the 11.3 purchase
            // price. The other two prices match 11.3 / 1.13 = 10 and 9 / 1.13 ≈ 7.964602 at the 13
            // percent duty.
            Assert.Equal(new object[] { "new rice", 11.3m, 10m, 7.964602m }, new[] { prices[0][0], prices[0][2], prices[0][3], prices[0][4] });
            Assert.Equal("salt219", prices[1][0]);
            // The created commodity gets a barcode starting with "26" and a SELLPRICE of 2, which
            // matches 2.26 / 1.13.
            Assert.StartsWith("26", prices[1][1].ToString());
            Assert.Equal(2m, prices[1][3]);
            // After storage, no goods rows with a negative COMMODITY_ID remain for the approval.
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM SELLER_STORAGE.T_SUPPLIERGOODS WHERE BUSINESSAPPROVAL_ID = 9219301 AND COMMODITY_ID < 0"));
        }
    }
}
