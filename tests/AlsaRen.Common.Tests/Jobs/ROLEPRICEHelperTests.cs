// ROLEPRICEHelper: role prices saved and listed by supplier and goods; an update first copies the
// old price to the history table.
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ROLEPRICEHelperTests
    {
        private readonly Transaction _transaction;

        public ROLEPRICEHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PriceUpdateKeepsHistoryAndListFiltersByIds()
        {
            // The first save inserts the row and fills price.ROLEPRICE_ID, which is used for every
            // later lookup.
            var price = new ROLEPRICEModel { SUPPLIER_ID = 9174001, SELLERCOMMODITY_ID = 9174001, ROLEPRICE_NAME = "rp174", SELLPRICE = 10, UPPER_STATE = 1 };
            Assert.True(ROLEPRICEHelper.SynchroROLEPRICE(_transaction, price));
            // A second price from the same supplier on another commodity, 9174002, which the
            // SELLERCOMMODITY_IDS filter must leave out.
            Assert.True(ROLEPRICEHelper.SynchroROLEPRICE(_transaction, new ROLEPRICEModel { SUPPLIER_ID = 9174001, SELLERCOMMODITY_ID = 9174002, SELLPRICE = 1 }));
            price.SELLPRICE = 12.5;
            // Saving again with an id set is an update; it should copy the old price of 10 into
            // SELLER_HISTORY before writing 12.5.
            Assert.True(ROLEPRICEHelper.SynchroROLEPRICE(_transaction, price));

            DataTable history = _transaction.ExecuteDataTable("SELECT SELLPRICE FROM SELLER_HISTORY.T_ROLEPRICE WHERE ROLEPRICE_ID = " + price.ROLEPRICE_ID);
            // Exactly one history row is expected, holding 10: the insert wrote no history, and
            // the update stored the previous price rather than the new one.
            Assert.Equal(10m, (decimal)Assert.Single(history.Rows.Cast<DataRow>())["SELLPRICE"]);

            int total = 0;
            // SUPPLIER_IDS contains the non-numeric entry "x"; the list must still run and return
            // only the updated price.
            var found = ROLEPRICEHelper.GetROLEPRICEList(_transaction, ref total, new SearchModel<ROLEPRICEModel>
            {
                SearchParameter = new ROLEPRICEModel { SUPPLIER_IDS = "9174001,x", SELLERCOMMODITY_IDS = "9174001" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(12.5, Assert.Single(found).SELLPRICE);

            Assert.True(ROLEPRICEHelper.DeleteROLEPRICE(_transaction, price.ROLEPRICE_ID));
            // ExecuteScalar yields a decimal, hence 0m; the row still exists with ROLEPRICE_STATE
            // 0 after the delete.
            Assert.Equal(0m, _transaction.ExecuteScalar("SELECT ROLEPRICE_STATE FROM SELLER_STORAGE.T_ROLEPRICE WHERE ROLEPRICE_ID = " + price.ROLEPRICE_ID));
            // Updating an id that does not exist returns false.
            Assert.False(ROLEPRICEHelper.SynchroROLEPRICE(_transaction, new ROLEPRICEModel { ROLEPRICE_ID = -9174001 }));
        }
    }
}
