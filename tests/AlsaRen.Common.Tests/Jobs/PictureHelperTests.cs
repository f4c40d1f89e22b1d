// PictureHelper: image records saved to each schema's image table by table name and listed back.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class PictureHelperTests
    {
        private readonly Transaction _transaction;

        public PictureHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void PicturesAreStoredPerSchemaAndListedBack()
        {
            Assert.True(PictureHelper.SaveDataToOracle(_transaction, 9159001, "T_SUPPLIER", new PictureModel { ImageName = "lic", ImageUrl = "http://127.0.0.1/up/lic.PNG", ImagePath = "/up/lic.PNG" }));
            Assert.True(PictureHelper.SaveDataToOracle(_transaction, 9159001, "T_EXPENSEBILL", new PictureModel { ImageName = "bill", ImageUrl = "http://127.0.0.1/up/bill.pdf", ImagePath = "/up/bill.pdf" }));

            PictureModel supplier = Assert.Single(PictureHelper.GetPictureList(_transaction, 9159001, "SUPPLIER"));
            Assert.Equal("lic", supplier.ImageName);
            Assert.True(supplier.IsImg);

            PictureModel bill = Assert.Single(PictureHelper.GetPictureList(_transaction, 9159001, "EXPENSEBILL"));
            Assert.Equal("/up/bill.pdf", bill.ImagePath);
            Assert.False(bill.IsImg);
            Assert.Equal(bill.ImageId, PictureHelper.GetHWSImageList(_transaction, 9159001, "T_EXPENSEBILL").Single().ImageId);
        }
    }
}
