// PictureHelper: image records saved to each schema's image table by table name and listed back;
// files stored by storage type (staff, contract, compact), listed, and deleted with the record.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// Joins the "Database" collection, so xUnit runs it one class at a time with the others there,
    /// and every read and write goes through the fixture's single transaction.
    /// </summary>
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
            // This overload takes the record id and the table name with its T_ prefix; both
            // records share id 9159001 but go to different tables.
            Assert.True(PictureHelper.SaveDataToOracle(_transaction, 9159001, "T_SUPPLIER", new PictureModel { ImageName = "lic", ImageUrl = "http://127.0.0.1/up/lic.PNG", ImagePath = "/up/lic.PNG" }));
            Assert.True(PictureHelper.SaveDataToOracle(_transaction, 9159001, "T_EXPENSEBILL", new PictureModel { ImageName = "bill", ImageUrl = "http://127.0.0.1/up/bill.pdf", ImagePath = "/up/bill.pdf" }));

            // Listing takes the bare schema name, and each list holds only its own table's record,
            // so the shared id does not mix the two.
            PictureModel supplier = Assert.Single(PictureHelper.GetPictureList(_transaction, 9159001, "SUPPLIER"));
            Assert.Equal("lic", supplier.ImageName);
            // IsImg is expected true for the upper-case .PNG extension and false for the .pdf
            // record below.
            Assert.True(supplier.IsImg);

            PictureModel bill = Assert.Single(PictureHelper.GetPictureList(_transaction, 9159001, "EXPENSEBILL"));
            Assert.Equal("/up/bill.pdf", bill.ImagePath);
            Assert.False(bill.IsImg);
            // GetHWSImageList, given the T_ table name, must find the same record that
            // GetPictureList found by schema name.
            Assert.Equal(bill.ImageId, PictureHelper.GetHWSImageList(_transaction, 9159001, "T_EXPENSEBILL").Single().ImageId);
        }

        // The host's request is there when a record's file is deleted; its path maps to no file here.
        [Fact]
        public void FilesAreStoredByTypeListedAndDeletedWithTheirRecord()
        {
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/up", ""), new System.Web.HttpResponse(new System.IO.StringWriter()));
            // The finally puts HttpContext.Current back to null even when an assert fails, so no
            // later test sees this request.
            try
            {
                string msg = "";
                var staff = new PictureModel { ImagePath = "/up/s.jpg", ImageType = 1 };
                var paper = new PictureModel { ImagePath = "/up/s.pdf" };
                // This overload takes a storage type, a table name and the record id, and fills
                // ImageId on the model passed in, which the asserts below rely on.
                Assert.True(PictureHelper.SaveDataToOracle(_transaction, "4010", "T_STAFF", 9159201, staff));
                Assert.True(PictureHelper.SaveDataToOracle(_transaction, "4020", "T_STAFF", 9159201, paper));
                // Each type's list holds only its own record, and listing by the schema name STAFF
                // finds the 4010 record, not the 4020 one; the 4020 record comes back with
                // ImageUrl equal to the path it was saved with, since no URL was given.
                Assert.Equal(staff.ImageId, Assert.Single(PictureHelper.GetPictureList(_transaction, "4010", 9159201, "T_STAFF")).ImageId);
                Assert.Equal("/up/s.pdf", Assert.Single(PictureHelper.GetPictureList(_transaction, "4020", 9159201, "T_STAFF")).ImageUrl);
                Assert.Equal(staff.ImageId, Assert.Single(PictureHelper.GetPictureList(_transaction, 9159201, "STAFF")).ImageId);
                // Deleting by type and then by schema name both report success although no file is
                // found on disk, and each removes its record from the matching list.
                Assert.True(PictureHelper.DelFileByType(_transaction, paper.ImageId, "4020", paper.ImagePath, ref msg));
                Assert.Empty(PictureHelper.GetPictureList(_transaction, "4020", 9159201, "T_STAFF"));
                Assert.True(PictureHelper.DelFile(_transaction, staff.ImageId, "STAFF", staff.ImagePath, ref msg));
                Assert.Empty(PictureHelper.GetPictureList(_transaction, 9159201, "STAFF"));

                // The contract row must exist before the save, because saving a type 3000 file is
                // expected to set its ATTACHMENT_STATE.
                _transaction.ExecuteNonQuery("INSERT INTO CONTRACT_STORAGE.T_REGISTERCOMPACT (REGISTERCOMPACT_ID) VALUES (9159201)");
                var contract = new PictureModel { ImageName = "deal", ImagePath = "/up/deal.pdf" };
                Assert.True(PictureHelper.SaveDataToOracle(_transaction, "3000", "T_REGISTERCOMPACT", 9159201, contract));
                const string state = "SELECT ATTACHMENT_STATE FROM CONTRACT_STORAGE.T_REGISTERCOMPACT WHERE REGISTERCOMPACT_ID = 9159201";
                // Assert.Equal compares as object here, so the cell must come back as a boxed
                // decimal: 1000 after the save and 0 after the delete.
                Assert.Equal(1000m, _transaction.ExecuteDataTable(state).Rows[0][0]);
                Assert.True(PictureHelper.DelFileByType(_transaction, contract.ImageId, "3000", contract.ImagePath, ref msg));
                Assert.Equal(0m, _transaction.ExecuteDataTable(state).Rows[0][0]);

                // For type 1030 with an empty table name, ImagePath is a folder and the listed
                // path is folder plus name: "/up" and "plan" give "/up/plan".
                var compact = new PictureModel { ImageName = "plan", ImagePath = "/up" };
                Assert.True(PictureHelper.SaveDataToOracle(_transaction, "1030", "", 9159201, compact));
                Assert.Equal("/up/plan", Assert.Single(PictureHelper.GetPictureList(_transaction, "1030", 9159201, "")).ImagePath);
                // Deletion fails with one message when no path is given even though the id exists,
                // and with another when id 9159299 has no record.
                Assert.False(PictureHelper.DelFileByType(_transaction, compact.ImageId, "1030", "", ref msg));
                Assert.Equal("请传入文件路径后进行删除操作！", msg);
                Assert.False(PictureHelper.DelFileByType(_transaction, 9159299, "1030", "/up/plan", ref msg));
                Assert.Equal("文件不存在！", msg);
            }
            finally { System.Web.HttpContext.Current = null; }
        }

        [Fact]
        public void CatalogueGivesTheStorageTableAndTheRecordsFolder()
        {
            // The catalogue row maps parameter table BID of type 9159 to storage type 6000, table
            // T_BID and a folder, with CONTAIN_TABLEID set to 1.
            _transaction.ExecuteNonQuery("INSERT INTO PLATFORM_FRAMEWORK.T_CATALOGUE (CATALOGUE_ID, CATALOGUE_TYPE, PARAMS_TABLENAME, STORAGE_TABLENAME, DATABASE_TABLENAME, CATALOGUE_PATH, CONTAIN_TABLEID) VALUES (9159301, 9159, 'BID', '6000', 'T_BID', '/UploadImageDir/BID/', 1)");
            string type = "9159", table = "BID", path = "/UploadImageDir/Picture/";
            // All three ref values are replaced; with CONTAIN_TABLEID set, the record id is
            // appended to the folder, so "/UploadImageDir/BID/" and 42 give
            // "/UploadImageDir/BID/42/".
            PictureHelper.TranslateStorageTable(_transaction, 42, ref type, ref table, ref path);
            Assert.Equal(new[] { "6000", "T_BID", "/UploadImageDir/BID/42/" }, new[] { type, table, path });
            // With no catalogue row for table NONE the table name is left as passed; path is not
            // reset and is not checked here.
            type = "9159"; table = "NONE";
            PictureHelper.TranslateStorageTable(_transaction, 42, ref type, ref table, ref path);
            Assert.Equal("NONE", table);
        }
    }
}
