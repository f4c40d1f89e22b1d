/*
 * Exercises IMAGEHelper inside the fixture's shared transaction. Rows are written through the Add
 * helper with SynchroIMAGE and read back by list, detail and bill queries. The first test expects
 * the list to keep only rows whose table id is in a comma list and whose IMAGE_INDEX, read as a
 * yyyyMMdd day, lies between the start and end dates. It then checks an update, an update of an
 * unknown id and a delete. The second test expects bill images to take the newest-dated picture
 * per goods row and to put pictured goods first, and the bill table to read rows from
 * T_ATTACHMENT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SellerIMAGEHelperTests
    {
        /// <summary>
        /// Taken from the Database collection fixture, so every write in these tests goes through
        /// the one transaction the fixture holds.
        /// </summary>
        private readonly Transaction _transaction;

        public SellerIMAGEHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        /// <summary>
        /// Builds an image with IMAGE_TYPE fixed at 2000 and the day in IMAGE_INDEX, then asserts
        /// the save succeeded; the tests rely on SynchroIMAGE filling IMAGE_ID on this same object,
        /// which is why it is returned.
        /// </summary>
        private IMAGEModel Add(int tableId, int day, string url, string tableName = "T_SELLERCOMMODITY", DateTime? date = null)
        {
            var image = new IMAGEModel { TABLE_ID = tableId, TABLE_NAME = tableName, IMAGE_INDEX = day, IMAGE_TYPE = 2000, IMAGE_URL = url, IMAGE_DATE = date };
            Assert.True(IMAGEHelper.SynchroIMAGE(_transaction, image));
            return image;
        }

        [Fact]
        public void ImagesAreFilteredByTableIdsAndDayRangeAndDeleted()
        {
            IMAGEModel kept = Add(9230001, 20240305, "/a.png");
            // Day 20240307 falls after the end date 2024/03/06, so only the day range excludes
            // this row.
            Add(9230001, 20240307, "/b.png");
            // Same day as the kept row but another table id, so only the table-id filter excludes
            // it.
            Add(9230002, 20240305, "/c.png");
            // TABLE_IDS mixes a quoted id with the non-numeric entry x; the single expected row
            // shows 9230001 still matches and the stray entry matches nothing.
            IMAGEModel row = Assert.Single(IMAGEHelper.GetIMAGEList(_transaction, new SearchModel<IMAGEModel>
            {
                SearchParameter = new IMAGEModel { TABLE_IDS = "'9230001',x", IMAGE_INDEX_Start = "2024/03/04", IMAGE_INDEX_End = "2024/03/06" },
                PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(kept.IMAGE_ID, row.IMAGE_ID);

            kept.IMAGE_URL = "/d.png";
            Assert.True(IMAGEHelper.SynchroIMAGE(_transaction, kept));
            Assert.Equal("/d.png", IMAGEHelper.GetIMAGEDetail(_transaction, kept.IMAGE_ID.Value).IMAGE_URL);
            // An id with no stored row makes the save report false rather than insert a new row.
            Assert.False(IMAGEHelper.SynchroIMAGE(_transaction, new IMAGEModel { IMAGE_ID = 999999991 }));
            Assert.True(IMAGEHelper.DeleteIMAGE(_transaction, kept.IMAGE_ID));
            // After the delete, GetIMAGEDetail still returns an object, but its IMAGE_ID is null,
            // so absence is checked on that field.
            Assert.Null(IMAGEHelper.GetIMAGEDetail(_transaction, kept.IMAGE_ID.Value).IMAGE_ID);
        }

        [Fact]
        public void BillImagesTakeTheNewestPictureAndPutPicturedGoodsFirst()
        {
            // Two pictures for the same goods id; the later IMAGE_DATE is the one expected to win.
            Add(9230011, 1, "/old.png", date: new DateTime(2024, 1, 1));
            Add(9230011, 2, "/new.png", date: new DateTime(2024, 2, 1));
            // Goods are keyed by SELLERCOMMODITY_ID: 9230010 has no image and 9230011 has two.
            var goods = new DataTable();
            goods.Columns.Add("SELLERCOMMODITY_ID", typeof(int));
            goods.Columns.Add("COMMODITY_NAME");
            goods.Rows.Add(9230010, "no picture");
            goods.Rows.Add(9230011, "tea");
            List<IMAGEModel> images = IMAGEHelper.GetBillImageList(_transaction, goods);
            // IMAGE_TITLE comes from COMMODITY_NAME, and the pictured tea row is listed before the
            // unpictured one even though it was added second.
            Assert.Equal(new[] { "tea", "no picture" }, images.Select(i => i.IMAGE_TITLE));
            Assert.Equal("/new.png", images[0].IMAGE_URL);

            // This picture lives in T_ATTACHMENT rather than the image table; GetBillImageTable
            // with 2 as its last argument is expected to read it and expose ATTACHMENT_URL as
            // IMAGE_URL.
            _transaction.ExecuteNonQuery("INSERT INTO SENDREC_STORAGE.T_ATTACHMENT (ATTACHMENT_ID, ATTACHMENT_URL, TABLE_ID, TABLE_NAME) VALUES (9230021, '/raw.png', 9230012, 'T_RAWMATERIALBASE')");
            DataTable raw = IMAGEHelper.GetBillImageTable(_transaction, new List<string> { "9230012" }, 2);
            Assert.Equal("/raw.png", Assert.Single(raw.Rows.Cast<DataRow>())["IMAGE_URL"]);
            // An empty id list yields an empty table, not an error.
            Assert.Equal(0, IMAGEHelper.GetBillImageTable(_transaction, new List<string>()).Rows.Count);
        }
    }
}
