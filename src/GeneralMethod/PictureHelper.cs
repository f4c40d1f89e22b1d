/*
 * Stores uploaded pictures and attachments on the web server's disk, records each one in one of
 * several storage tables, and lists and deletes them again. Upload methods take files from the
 * current HTTP request or from '|'-separated base64 text. They build a folder under the site root,
 * save the bytes, and insert a row through the storage entity picked by a table name or table-type
 * code. Listing methods query the same tables, alias their differing columns to IMAGE_ID,
 * IMAGE_TITLE, IMAGE_URL, IMAGE_PATH and IMAGE_DATE, and sort by IMAGE_DATE. Deletion reads the
 * row first and removes the disk file only when its stored path equals the given path, while
 * SetFilePath, TranslateStorageTable and GetCatalogueData turn a caller's table key into folder,
 * table name and type code beforehand.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static methods and no state of its own. Each call depends on the Transaction
    /// passed in, and the upload and delete methods also read HttpContext.Current for request files
    /// and for MapPath, so they need a live request.
    /// </summary>
    public class PictureHelper
    {
        /// <summary>
        /// 基础图片上传
        /// </summary>
        /// <param name="_Transaction">外部传入事务</param>
        /// <param name="Table_Id"></param>
        /// <param name="Table_Name"></param>
        /// <param name="Base64Str">图片字符窜</param>
        /// <returns></returns>
        public static PictureModel UploadHWSImage(Transaction _Transaction, string Base64Str, int Table_Id, string Table_Name,string FilePath,string HostIP="",string ImageName="")
        {
            // Only the last stored piece's values remain in this model, because every loop pass
            // overwrites the same fields. An empty or null Base64Str returns it with default
            // values.
            PictureModel pictureModel = new PictureModel();
            if (!string.IsNullOrEmpty(Base64Str))
            {
                // Several images can arrive in one string separated by '|'. Each piece becomes its
                // own file and its own IMAGE row.
                string[] base64Str = Base64Str.Split('|');
                foreach (string item in base64Str)
                {
                    var ImgStream = item;
                    // A new entity is created per piece and bound to the caller's transaction, so
                    // each Insert below adds a separate row in that transaction. IMAGE_TYPE is
                    // fixed at 1000 for this route.
                    SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(_Transaction);
                    iMAGE.IMAGE_TYPE = 1000;
                    if (string.IsNullOrWhiteSpace(HostIP))
                    {
                        Uri uri = System.Web.HttpContext.Current.Request.Url;
                        HostIP = uri.Scheme + "://" + uri.Authority;                        
                    }
                    // Strips a data URI header: for "data:image/png;base64,AAAA" the split yields
                    // two parts and only "AAAA" is kept. Plain base64 has no ";base64," and passes
                    // through unchanged.
                    if (ImgStream.Split(new string[] { ";base64," }, StringSplitOptions.None).Length > 1)
                    {
                        ImgStream = ImgStream.Split(new string[] { ";base64," }, StringSplitOptions.None)[1];
                    }
                    // Cleans text that went through form or URL encoding: '%' and ',' are dropped,
                    // and spaces are turned back into '+', a valid base64 character that form
                    // decoding turns into a space.
                    ImgStream = ImgStream.Trim().Replace("%", "").Replace(",", "").Replace(" ", "+");
                    // The file name is a timestamp down to 1/10000 s. FileMode.Create in UploadImg
                    // overwrites any existing file that has the same name.
                    var FileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_ffff");

                    // Convert.FromBase64String throws FormatException on text that is still not
                    // valid base64, and nothing in this method catches it.
                    byte[] bytes = Convert.FromBase64String(ImgStream);
                    // FilePath is a site-relative folder starting and ending with '/', e.g.
                    // "/UploadImageDir/Picture/". It is mapped under the application root and the
                    // folder is created on first use.
                    if (!Directory.Exists(HttpContext.Current.Server.MapPath("~" + FilePath)))
                    {
                        Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~" + FilePath));
                    }
                    //使用fullpath路径保存图像
                    if (UploadImg(bytes, HttpContext.Current.Server.MapPath("~" + FilePath), FileName))
                    {
                        iMAGE.IMAGE_PATH = FilePath + FileName + ".jpg";
                        iMAGE.IMAGE_URL = HostIP + iMAGE.IMAGE_PATH;
                        // A caller-supplied ImageName becomes the title of every piece in the
                        // string; without one, the timestamp file name is used.
                        iMAGE.IMAGE_TITLE = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : FileName;
                        iMAGE.Table_ID = Table_Id;
                        iMAGE.Table_Name = Table_Name;
                        iMAGE.IMAGE_DATE = DateTime.Now;
                        iMAGE.ISVALID = 1;
                        // Insert assigns Image_ID, which is copied into the result right after.
                        iMAGE.Insert();
                        pictureModel.ImageId = iMAGE.Image_ID.Value;
                        pictureModel.ImageName = iMAGE.IMAGE_TITLE;
                        pictureModel.ImageUrl = iMAGE.IMAGE_URL;
                        pictureModel.ImagePath = iMAGE.IMAGE_PATH;

                    }
                    else
                    {
                        // A failed disk write rolls back the caller's whole transaction, including
                        // rows inserted for earlier pieces. The loop then continues with the
                        // remaining pieces.
                        _Transaction.Rollback();
                    }
                }
            }

            return pictureModel;
        }

        public static bool UploadImg(byte[] fileBytes, string FilePath, string FileName)
        {
            // Writes the bytes to FilePath + FileName + ".jpg" and reports the outcome instead of
            // throwing: any exception is logged and false is returned. FilePath here is a physical
            // folder produced by MapPath.
            bool blen = false;
            try
            {
                // The name is appended directly, so FilePath must already end with a separator for
                // the file to land inside that folder.
                var filepath = FilePath + FileName + ".jpg";

                using (MemoryStream ms = new MemoryStream(fileBytes))
                {
                    // FileMode.Create creates the file or truncates an existing one with the same
                    // name.
                    using (FileStream fs = new FileStream(filepath, FileMode.Create))
                    {
                        // WriteTo copies the whole memory buffer to the file. Success is flagged
                        // before the using block closes the FileStream.
                        ms.WriteTo(fs);
                        blen=true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors end here after logging. UploadHWSImage treats the resulting false as a
                // reason to roll back its transaction.
                ErrorLogHelper.Write(ex);
                                
            }          

            return blen;
        }

        /// <summary>
        /// 基础图片上传
        /// </summary>
        /// <param name="_Transaction">外部传入事务</param>
        /// <param name="TableType">表类型</param>
        /// <param name="TableId">TableId</param>
        /// <param name="TableName">存放表名称</param>
        /// <returns></returns>
        public static PictureModel UploadFileImage(Transaction _Transaction, string TableType, int TableId, string TableName, string FilePath, string HostIP = "", string ImageName = "", string ImageType = "", string ImageIndex = "")
        {
            // Handles every file in the request. FilePath is extended inside the loop and never
            // reset, so a second file's folder is created inside the first one's, and the returned
            // model describes only the last file.
            PictureModel pictureModel = new PictureModel();
            if (HttpContext.Current.Request.Files.Count > 0)
            {
                HttpFileCollection fileCollection = HttpContext.Current.Request.Files;
                for (int i = 0; i < fileCollection.Count; i++)
                {
                    HttpPostedFile postedFile = fileCollection[i];
                    // Type code 9000 uses the seller-side supplier lookup. Every other type names
                    // the folder after a T_QUALIFICATION or T_SUPPLIER record, but only when
                    // TableName is one of those two.
                    if (TableType == "9000")
                    {
                        //合作商存放图片
                        if (TableName == "SELLER_STORAGE.T_SUPPLIER" && ImageType == "2000")
                        {
                            Model.Seller.SUPPLIERModel model = Seller.SUPPLIERHelper.GetSUPPLIERDetail(_Transaction, TableId);
                            if (model != null)
                            {
                                // A missing detail or one without SUPPLIER_ID leaves FilePath
                                // unchanged.
                                if (model.SUPPLIER_ID != null)
                                {
                                    FilePath = FilePath + model.SUPPLIER_NAME + "【" + TableId.ToString() + "】/";
                                }
                            }
                        }

                    }
                    else
                    {
                        // Loads the owning record to put its name and id into the folder name.
                        // When Select finds nothing, the folder stays as given.
                        switch (TableName)
                        {
                            case "T_QUALIFICATION":
                                // The key is set first, then Select loads the row's fields,
                                // including the QUALIFICATION_NAME used for the folder.
                                SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION qUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION(_Transaction);
                                qUALIFICATION.QUALIFICATION_ID = TableId;
                                if (qUALIFICATION.Select())
                                {
                                    FilePath = FilePath + qUALIFICATION.QUALIFICATION_NAME + "【" + TableId.ToString() + "】/";
                                }
                                break;
                            case "T_SUPPLIER":
                                SuperMap.RealEstate.Coop.Merchant.Business.SUPPLIER sUPPLIER = new SuperMap.RealEstate.Coop.Merchant.Business.SUPPLIER(_Transaction);
                                sUPPLIER.SUPPLIER_ID = TableId;
                                if (sUPPLIER.Select())
                                {
                                    FilePath = FilePath + sUPPLIER.SUPPLIER_NAME + "【" + TableId.ToString() + "】/";
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Every file gets its own subfolder named with an 18-digit yyyyMMddHHmmssffff
                    // timestamp, an underscore and the file's base name. For example, photo.jpg
                    // goes into FilePath followed by the timestamp and "_photo/", and keeps its
                    // original name inside it.
                    FilePath = FilePath + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + Path.GetFileNameWithoutExtension(postedFile.FileName) + "/";
                    // Path.GetFileName keeps only the last segment of the client-sent name, so a
                    // full client path such as C:\a\photo.jpg is reduced to photo.jpg.
                    var FileName = Path.GetFileName(postedFile.FileName);
                    //如果没有该文件路径则自动创建
                    if (!Directory.Exists(HttpContext.Current.Server.MapPath("~" + FilePath)))
                    {
                        Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~" + FilePath));
                    }
                    postedFile.SaveAs(HttpContext.Current.Server.MapPath("~" + FilePath) + FileName);
                    // ImageType and ImageIndex are parsed only when given; otherwise the model
                    // keeps its defaults. SaveDataToOracle later writes both values into the row.
                    if (!string.IsNullOrWhiteSpace(ImageType))
                    {
                        pictureModel.ImageType = ImageType.TryParseToShort();
                    }
                    if (!string.IsNullOrWhiteSpace(ImageIndex))
                    {
                        pictureModel.ImageIndex = ImageIndex.TryParseToInt();
                    }
                    // The title falls back to the client's file name, not to the timestamped
                    // folder name.
                    pictureModel.ImageName = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                    pictureModel.ImagePath = FilePath + FileName;
                    // With an empty HostIP the URL equals the relative path, which is not blank.
                    // SaveDataToOracle therefore keeps it and does not substitute its configured
                    // base URL.
                    pictureModel.ImageUrl = HostIP + pictureModel.ImagePath;
                    //将图片名称及路径存放在storage
                    SaveDataToOracle(_Transaction, TableType, TableName, TableId, pictureModel);
                }
            }

            return pictureModel;
        }

        /// <summary>
        /// 基础图片上传
        /// </summary>
        /// <param name="_Transaction">外部传入事务</param>
        /// <param name="Table_Id"></param>
        /// <param name="Table_Name"></param>
        /// <returns></returns>
        public static PictureModel UploadHWSImage(Transaction _Transaction, int Table_Id, string Table_Name,string FilePath,string HostIP="",string ImageName="")
        {
            // Uses the same per-file folder building as UploadFileImage, but the row goes to an
            // IMAGE table picked by Table_Name and always gets IMAGE_TYPE 1000. FilePath again
            // accumulates across files, and the model reflects the last file.
            PictureModel pictureModel = new PictureModel();
            if (HttpContext.Current.Request.Files.Count > 0)
            {
                HttpFileCollection fileCollection = HttpContext.Current.Request.Files;
                for (int i = 0; i < fileCollection.Count; i++)
                {
                    HttpPostedFile postedFile = fileCollection[i];
                    switch (Table_Name)
                    {
                        // Only the two merchant tables get a record-named folder; any other
                        // Table_Name uses FilePath as given.
                        case "T_QUALIFICATION":
                            SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION qUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION(_Transaction);
                            qUALIFICATION.QUALIFICATION_ID = Table_Id;
                            if (qUALIFICATION.Select())
                            {
                                FilePath = FilePath + qUALIFICATION.QUALIFICATION_NAME + "【" + Table_Id.ToString() + "】/";
                            }
                            break;
                        case "T_SUPPLIER":
                            SuperMap.RealEstate.Coop.Merchant.Business.SUPPLIER sUPPLIER = new SuperMap.RealEstate.Coop.Merchant.Business.SUPPLIER(_Transaction);
                            sUPPLIER.SUPPLIER_ID = Table_Id;
                            if (sUPPLIER.Select())
                            {
                                FilePath = FilePath + sUPPLIER.SUPPLIER_NAME + "【" + Table_Id.ToString() + "】/";
                            }
                            break;
                        default:
                            break;
                    }
                    // FilePath grows with every file here too, as it does in UploadFileImage.
                    FilePath = FilePath + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + Path.GetFileNameWithoutExtension(postedFile.FileName) + "/";
                    var FileName = Path.GetFileName(postedFile.FileName);
                    //如果没有该文件路径则自动创建
                    if (!Directory.Exists(HttpContext.Current.Server.MapPath("~" + FilePath)))
                    {
                        Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~" + FilePath));
                    }
                    // The file is saved under its original name inside its own timestamped folder.
                    postedFile.SaveAs(HttpContext.Current.Server.MapPath("~" + FilePath) + FileName);
                    // Table_Name picks the schema: T_FINANCEPROINST, T_STAFF and the two merchant
                    // tables each have their own IMAGE entity, and anything else goes to the
                    // HighWay IMAGE table. These full names are the ones SetFilePath produces,
                    // e.g. "STAFF" becomes "T_STAFF".
                    switch (Table_Name)
                    {
                        case "T_FINANCEPROINST":
                            SuperMap.RealEstate.Finance.Storage.Business.IMAGE iMAGE1 = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(_Transaction);
                            iMAGE1.IMAGE_TYPE = 1000;
                            iMAGE1.IMAGE_PATH = FilePath + FileName;
                            iMAGE1.IMAGE_URL = HostIP + iMAGE1.IMAGE_PATH;
                            iMAGE1.IMAGE_TITLE = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                            iMAGE1.TABLE_ID = Table_Id;
                            iMAGE1.TABLE_NAME = Table_Name;
                            iMAGE1.IMAGE_DATE = DateTime.Now;
                            iMAGE1.ISVALID = 1;
                            // Insert assigns IMAGE_ID, which is copied into the result right
                            // after.
                            iMAGE1.Insert();

                            pictureModel.ImageId = iMAGE1.IMAGE_ID.Value;
                            pictureModel.ImageName = iMAGE1.IMAGE_TITLE;
                            pictureModel.ImageUrl = iMAGE1.IMAGE_URL;
                            pictureModel.ImagePath = iMAGE1.IMAGE_PATH;
                            break;
                        case "T_STAFF":
                            SuperMap.RealEstate.Personnel.Storage.Business.IMAGE iMAGE2 = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(_Transaction);
                            iMAGE2.IMAGE_TYPE = 1000;
                            iMAGE2.IMAGE_PATH = FilePath + FileName;
                            iMAGE2.IMAGE_URL = HostIP + iMAGE2.IMAGE_PATH;
                            iMAGE2.IMAGE_TITLE = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                            iMAGE2.TABLE_ID = Table_Id;
                            iMAGE2.TABLE_NAME = Table_Name;
                            iMAGE2.IMAGE_DATE = DateTime.Now;
                            iMAGE2.ISVALID = 1;
                            iMAGE2.Insert();

                            pictureModel.ImageId = iMAGE2.IMAGE_ID.Value;
                            pictureModel.ImageName = iMAGE2.IMAGE_TITLE;
                            pictureModel.ImageUrl = iMAGE2.IMAGE_URL;
                            pictureModel.ImagePath = iMAGE2.IMAGE_PATH;
                            break;
                        // Qualification and supplier images share one merchant IMAGE table and are
                        // told apart by TABLE_NAME.
                        case "T_QUALIFICATION":
                        case "T_SUPPLIER":
                            SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE3 = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(_Transaction);
                            iMAGE3.IMAGE_TYPE = 1000;
                            iMAGE3.IMAGE_PATH = FilePath + FileName;
                            iMAGE3.IMAGE_URL = HostIP + iMAGE3.IMAGE_PATH;
                            iMAGE3.IMAGE_TITLE = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                            iMAGE3.TABLE_ID = Table_Id;
                            iMAGE3.TABLE_NAME = Table_Name;
                            iMAGE3.IMAGE_DATE = DateTime.Now;
                            iMAGE3.ISVALID = 1;
                            iMAGE3.Insert();

                            pictureModel.ImageId = iMAGE3.IMAGE_ID.Value;
                            pictureModel.ImageName = iMAGE3.IMAGE_TITLE;
                            pictureModel.ImageUrl = iMAGE3.IMAGE_URL;
                            pictureModel.ImagePath = iMAGE3.IMAGE_PATH;
                            break;
                        default:
                            // The HighWay entity spells its keys Table_ID, Table_Name and
                            // Image_ID, unlike the other IMAGE entities.
                            SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(_Transaction);
                            iMAGE.IMAGE_TYPE = 1000;
                            iMAGE.IMAGE_PATH = FilePath + FileName;
                            iMAGE.IMAGE_URL = HostIP + iMAGE.IMAGE_PATH;
                            iMAGE.IMAGE_TITLE = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                            iMAGE.Table_ID = Table_Id;
                            iMAGE.Table_Name = Table_Name;
                            iMAGE.IMAGE_DATE = DateTime.Now;
                            iMAGE.ISVALID = 1;
                            iMAGE.Insert();

                            pictureModel.ImageId = iMAGE.Image_ID.Value;
                            pictureModel.ImageName = iMAGE.IMAGE_TITLE;
                            pictureModel.ImageUrl = iMAGE.IMAGE_URL;
                            pictureModel.ImagePath = iMAGE.IMAGE_PATH;
                            break;
                    }
                }
            }

            return pictureModel;
        }

        /// <summary>
        /// 获取图片列表
        /// </summary>
        /// <param name="TableId"></param>
        /// <returns></returns>
        public static List<PictureModel> GetHWSImageList(Transaction transaction, int TableId, string TableName)
        {
            // Reads HighWay IMAGE rows for one owner record. TableName is quote-escaped by
            // SqlText, and TableId is an int, so both go straight into the WHERE text.
            List<PictureModel> model = new List<PictureModel>();
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'");
            // Select with an empty filter and the sort "IMAGE_DATE" returns all rows in ascending
            // IMAGE_DATE order, oldest first.
            foreach (DataRow StatusModel in dt.Select("", "IMAGE_DATE"))
            {
                PictureModel pictureModel = new PictureModel();
                // Only the four basic fields are filled here; IsImg and ImageType are left unset,
                // unlike in GetPictureList.
                pictureModel.ImageId = StatusModel["IMAGE_ID"].TryParseToInt();
                pictureModel.ImageName = StatusModel["IMAGE_TITLE"].ToString();
                pictureModel.ImageUrl = StatusModel["IMAGE_URL"].ToString();
                pictureModel.ImagePath = StatusModel["IMAGE_PATH"].ToString();
                model.Add(pictureModel);
            }
            return model;
        }

        public static PictureModel SaveImgFile(string FilePath, string HostIP = "", string ImageName = "")
        {
            // Saves request files to disk only, without any database row. Each name gets an
            // 18-digit timestamp prefix, so a.png is stored as the timestamp followed by "_a.png"
            // and repeated uploads of one name get different files; the model holds the last file.
            PictureModel pictureModel = new PictureModel();
            if (HttpContext.Current.Request.Files.Count > 0)
            {
                HttpFileCollection fileCollection = HttpContext.Current.Request.Files;
                for (int i = 0; i < fileCollection.Count; i++)
                {
                    HttpPostedFile postedFile = fileCollection[i];

                    var FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + Path.GetFileName(postedFile.FileName);
                    //如果没有该文件路径则自动创建
                    if (!Directory.Exists(HttpContext.Current.Server.MapPath("~" + FilePath)))
                    {
                        Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~" + FilePath));
                    }
                    postedFile.SaveAs(HttpContext.Current.Server.MapPath("~" + FilePath) + FileName);
                    pictureModel.ImageName = string.IsNullOrWhiteSpace(ImageName) == false ? ImageName : Path.GetFileName(postedFile.FileName);
                    pictureModel.ImagePath = FilePath + FileName;
                    pictureModel.ImageUrl = HostIP + pictureModel.ImagePath;
                }
            }

            return pictureModel;
        }

        /// <summary>
        /// 获取图片列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TableId"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static List<PictureModel> GetPictureList(Transaction transaction, int TableId, string TableName)
        {
            // Takes the short table key without "T_", the form SetFilePath receives, and rebuilds
            // the stored TABLE_NAME from it. For example, EXPENSEBILL is matched against
            // "T_EXPENSEBILL".
            List<PictureModel> model = new List<PictureModel>();
            DataTable dt = new DataTable();
            // The key is compared against fixed literals before it goes into the SQL text, so only
            // these known names reach the query.
            switch (TableName)
            {
                case "CHECKACCOUNT":
                case "ENDACCOUNT":
                    // Both account tables are stored with the HIGHWAY_SELLDATA schema prefix,
                    // matching the names SetFilePath assigns to them.
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = 'HIGHWAY_SELLDATA.T_" + TableName + "'");
                    break;
                case "EXPENSEBILL":
                case "HIGHWAYPROINST":
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = 'T_" + TableName + "'");
                    break;
                case "FINANCEPROINST":
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = 'T_" + TableName + "'");
                    break;
                case "STAFF":
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = 'T_" + TableName + "'");
                    break;
                case "QUALIFICATION":
                case "SUPPLIER":
                    dt = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = 'T_" + TableName + "'");
                    break;
                // An unknown key leaves dt as the empty DataTable created above, so an empty list
                // is returned.
                default:
                    break;
            }

            if (dt.Rows.Count > 0)
            {
                // Rows are sorted ascending by IMAGE_DATE before conversion.
                foreach (DataRow StatusModel in dt.Select("", "IMAGE_DATE"))
                {
                    PictureModel pictureModel = new PictureModel()
                    {
                        ImageId = StatusModel["IMAGE_ID"].TryParseToInt(),
                        ImageName = StatusModel["IMAGE_TITLE"].ToString(),
                        ImageUrl = StatusModel["IMAGE_URL"].ToString(),
                        ImagePath = StatusModel["IMAGE_PATH"].ToString(),
                    };
                    // IsImg is decided by the URL's extension, compared in upper case, so "x.Png"
                    // counts while "x.gif" or "x.pdf" stays false. The same extension list appears
                    // in the other GetPictureList.
                    if (pictureModel.ImageUrl.ToUpper().EndsWith(".JPG") || pictureModel.ImageUrl.ToUpper().EndsWith(".JPE") || pictureModel.ImageUrl.ToUpper().EndsWith(".JPEG") || pictureModel.ImageUrl.ToUpper().EndsWith(".PNG") || pictureModel.ImageUrl.ToUpper().EndsWith(".JFIF"))
                    {
                        pictureModel.IsImg = true;
                    }
                    model.Add(pictureModel);
                }
            }
            return model;
        }

        /// <summary>
        /// 获取图片列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TableType"></param>
        /// <param name="TableId"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static List<PictureModel> GetPictureList(Transaction transaction,string TableType, int TableId, string TableName,string ImageType = "",string ImageIndex = "")
        {
            // Takes a table-type code instead of a short name and turns both image tables and
            // attachment tables into PictureModel rows. ImageType and ImageIndex are optional
            // comma lists that narrow the result.
            List<PictureModel> model = new List<PictureModel>();
            string sql;
            //图片查询过滤
            string WhereSql = "";
            if (!string.IsNullOrWhiteSpace(ImageType))
            {
                // SqlNumberList keeps only integer entries, so "1000, 2000,x" becomes "1000,2000"
                // and gives " AND IMAGE_TYPE IN (1000,2000)".
                WhereSql += $" AND IMAGE_TYPE IN ({SqlNumberList(ImageType)})";
            }
            if (!string.IsNullOrWhiteSpace(ImageIndex))
            {
                WhereSql += $" AND IMAGE_INDEX IN ({SqlNumberList(ImageIndex)})";
            }
            //不同的表统一格式
            DataTable dt;
            // Attachment tables have no IMAGE_* columns, so their SELECTs alias columns into that
            // shape, with IMAGE_DATE set to the attachment id so those rows sort by id. WhereSql
            // is only appended in the branches that read an IMAGE table: 2020, 4010, 5000, 6000,
            // 9000 and the default.
            switch (TableType)
            {
                // This must match the columns SaveDataToOracle writes for 1020: PRESONNAME holds
                // the path, ATTACHMENT_NAME the URL, and ATTACHMENT_DESC the title.
                case "1020":
                    sql = @"SELECT ATTACHMENT_ID AS IMAGE_ID,ATTACHMENT_ID AS IMAGE_DATE,
                            ATTACHMENT_DESC AS IMAGE_TITLE,ATTACHMENT_NAME AS IMAGE_URL,PRESONNAME AS IMAGE_PATH 
                        FROM HIGHWAY_STORAGE.T_ATTACHMENT WHERE PROINST_ID = " + TableId.ToString();
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction).ExecuteDataTable(sql);
                    break;
                // IMAGE_PATH is rebuilt as COMPACTFILE_DESC/COMPACTFILE_NAME, while the save side
                // stores the path in COMPACTFILE_DESC and the title in COMPACTFILE_NAME.
                // DelFileByType therefore accepts either form.
                case "1030":
                    sql = @"SELECT COMPACTFILE_ID AS IMAGE_ID,COMPACTFILE_ID AS IMAGE_DATE,
                            COMPACTFILE_NAME AS IMAGE_TITLE,COMPACTFILE_PATH AS IMAGE_URL,
                            COMPACTFILE_DESC || '/' || COMPACTFILE_NAME AS IMAGE_PATH 
                        FROM HIGHWAY_STORAGE.T_COMPACTFILE WHERE REGISTERCOMPACT_ID = " + TableId.ToString();
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.COMPACTFILE(transaction).ExecuteDataTable(sql);
                    break;
                // IMAGE_PATH is PRESONNAME/ATTACHMENT_NAME, while the save side puts the path in
                // PRESONNAME and the title in ATTACHMENT_NAME. DelFileByType accepts either form.
                case "2010":
                    sql = @"SELECT ATTACHMENT_ID AS IMAGE_ID,ATTACHMENT_ID AS IMAGE_DATE,
                            ATTACHMENT_NAME AS IMAGE_TITLE,OTHER_NAME AS IMAGE_URL,
                            PRESONNAME || '/' || ATTACHMENT_NAME AS IMAGE_PATH 
                        FROM FINANCE_STORAGE.T_ATTACHMENT WHERE PROINST_ID = " + TableId.ToString();
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction).ExecuteDataTable(sql);
                    break;
                case "2020":
                    // Reads Finance IMAGE rows filtered by owner and by the optional type and
                    // index lists.
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
                case "3000":
                    sql = @"SELECT ATTACHMENT_ID AS IMAGE_ID,ATTACHMENT_ID AS IMAGE_DATE,
                            ATTACHMENT_NAME AS IMAGE_TITLE,ATTACHMENT_URL AS IMAGE_URL,ATTACHMENT_PATH AS IMAGE_PATH 
                        FROM CONTRACT_STORAGE.T_ATTACHMENT WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'";
                    // The Finance ATTACHMENT instance only serves to run the SQL; the FROM clause
                    // itself names CONTRACT_STORAGE.T_ATTACHMENT.
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction).ExecuteDataTable(sql);
                    break;
                case "4010":
                    dt = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
                // Title, URL and path all come from ATTACHMENT_PATH, in line with the save side,
                // which stores only a path for 4020.
                case "4020":
                    sql = @"SELECT ATTACHMENT_ID AS IMAGE_ID,ATTACHMENT_ID AS IMAGE_DATE,
                            ATTACHMENT_PATH AS IMAGE_TITLE,ATTACHMENT_PATH AS IMAGE_URL,ATTACHMENT_PATH AS IMAGE_PATH 
                        FROM HIGHWAY_STORAGE.T_ATTACHMENT WHERE RELATION_ID = " + TableId.ToString()+ " AND RELATION_TABLE = '" + SqlText(TableName) + "'";
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction).ExecuteDataTable(sql);
                    break;
                case "5000":
                    dt = new SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
                case "6000":
                    dt = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
                // OPERATE_DATE is turned into a date with TO_DATE so these rows sort by time
                // rather than by id.
                case "8000":
                    sql = @"SELECT 
                            ATTACHMENT_ID AS IMAGE_ID,TO_DATE(OPERATE_DATE,'YYYY/MM/DD HH24:MI:SS') AS IMAGE_DATE,
                            ATTACHMENT_NAME AS IMAGE_TITLE,ATTACHMENT_URL AS IMAGE_URL,ATTACHMENT_PATH AS IMAGE_PATH 
                        FROM SENDREC_STORAGE.T_ATTACHMENT 
                        WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'";
                    dt = new SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT(transaction).ExecuteDataTable(sql);
                    break;
                // Seller images are read with a plain SELECT * from T_IMAGE through a
                // SELLERPROINST instance. Whatever columns that table has come back, which is why
                // the checks below test for IMAGE_INDEX and IMAGE_TYPE before reading them.
                case "9000":
                    dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM T_IMAGE WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
                default:
                    dt = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + TableId.ToString() + " AND TABLE_NAME = '" + SqlText(TableName) + "'" + WhereSql);
                    break;
            }
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow StatusModel in dt.Select("", "IMAGE_DATE"))
                {
                    PictureModel pictureModel = new PictureModel()
                    {
                        ImageId = StatusModel["IMAGE_ID"].TryParseToInt(),
                        ImageName = StatusModel["IMAGE_TITLE"].ToString(),
                        ImageUrl = StatusModel["IMAGE_URL"].ToString(),
                        ImagePath = StatusModel["IMAGE_PATH"].ToString(),
                    };
                    // For seller rows, ImageDate is taken from the IMAGE_INDEX column through
                    // TranslateDateTime, not from IMAGE_DATE.
                    if (TableType == "9000" && dt.Columns.Contains("IMAGE_INDEX"))
                    {
                        pictureModel.ImageDate = HZQR.Common.Common.Common.TranslateDateTime(StatusModel["IMAGE_INDEX"].ToString());
                    }
                    // IMAGE_TYPE is read only when the column exists and is not empty. The aliased
                    // attachment queries have no such column, and a DBNull value turns into an
                    // empty string.
                    if (dt.Columns.Contains("IMAGE_TYPE") && StatusModel["IMAGE_TYPE"].ToString()!="")
                    {
                        pictureModel.ImageType = StatusModel["IMAGE_TYPE"].TryParseToShort();
                    }
                    // Uses the same case-insensitive extension test as the three-argument
                    // overload.
                    if (pictureModel.ImageUrl.ToUpper().EndsWith(".JPG") || pictureModel.ImageUrl.ToUpper().EndsWith(".JPE") || pictureModel.ImageUrl.ToUpper().EndsWith(".JPEG") || pictureModel.ImageUrl.ToUpper().EndsWith(".PNG") || pictureModel.ImageUrl.ToUpper().EndsWith(".JFIF"))
                    {
                        pictureModel.IsImg = true;
                    }
                    model.Add(pictureModel);
                }
            }
            return model;
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b. Null stays null, which then adds nothing to the concatenated string.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string SqlNumberList(string value)
        {
            // Splits on commas, trims each entry and keeps only those that parse as long, so " 1,
            // 2 ,abc" gives "1,2". The parsed number itself is unused; the trimmed text is what
            // gets joined.
            return string.Join(",", value.Split(',').Select(item => item.Trim()).Where(item => long.TryParse(item, out long number)));
        }

        /// <summary>
        /// 将图片路径存放到oracle
        /// </summary>
        /// <param name="Table_Id"></param>
        /// <param name="Table_Name"></param>
        /// <param name="pictureModel"></param>
        /// <returns></returns>
        public static bool SaveDataToOracle(Transaction transaction, int Table_Id, string Table_Name, PictureModel pictureModel)
        {
            // Inserts one IMAGE row routed by full table name and returns true on every path.
            // Unlike the overload below, it does not copy the new id back into pictureModel.
            bool result = true;
            // The timestamp is used only as the title when ImageName is blank.
            var FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            switch (Table_Name)
            {
                case "T_FINANCEPROINST":
                    SuperMap.RealEstate.Finance.Storage.Business.IMAGE iMAGE1 = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction);
                    iMAGE1.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE1.IMAGE_PATH = pictureModel.ImagePath;
                    // A blank ImageUrl is replaced by the configured AlsaRenApiMainUrls base
                    // followed by ImagePath.
                    iMAGE1.IMAGE_URL = !string.IsNullOrWhiteSpace(pictureModel.ImageUrl) == true ? pictureModel.ImageUrl : AppSettings.AlsaRenApiMainUrls + pictureModel.ImagePath;
                    iMAGE1.IMAGE_TITLE = string.IsNullOrWhiteSpace(pictureModel.ImageName) == false ? pictureModel.ImageName : FileName;
                    iMAGE1.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE1.TABLE_ID = Table_Id;
                    iMAGE1.TABLE_NAME = Table_Name;
                    iMAGE1.IMAGE_DATE = DateTime.Now;
                    iMAGE1.ISVALID = 1;
                    iMAGE1.Insert();

                    break;
                case "T_STAFF":
                    SuperMap.RealEstate.Personnel.Storage.Business.IMAGE iMAGE2 = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction);
                    iMAGE2.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE2.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE2.IMAGE_URL = !string.IsNullOrWhiteSpace(pictureModel.ImageUrl) == true ? pictureModel.ImageUrl : AppSettings.AlsaRenApiMainUrls + pictureModel.ImagePath;
                    iMAGE2.IMAGE_TITLE = string.IsNullOrWhiteSpace(pictureModel.ImageName) == false ? pictureModel.ImageName : FileName;
                    iMAGE2.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE2.TABLE_ID = Table_Id;
                    iMAGE2.TABLE_NAME = Table_Name;
                    iMAGE2.IMAGE_DATE = DateTime.Now;
                    iMAGE2.ISVALID = 1;
                    iMAGE2.Insert();

                    break;
                case "T_QUALIFICATION":
                case "T_SUPPLIER":
                    SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE3 = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                    iMAGE3.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE3.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE3.IMAGE_URL = !string.IsNullOrWhiteSpace(pictureModel.ImageUrl) == true ? pictureModel.ImageUrl : AppSettings.AlsaRenApiMainUrls + pictureModel.ImagePath;
                    iMAGE3.IMAGE_TITLE = string.IsNullOrWhiteSpace(pictureModel.ImageName) == false ? pictureModel.ImageName : FileName;
                    iMAGE3.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE3.TABLE_ID = Table_Id;
                    iMAGE3.TABLE_NAME = Table_Name;
                    iMAGE3.IMAGE_DATE = DateTime.Now;
                    iMAGE3.ISVALID = 1;
                    iMAGE3.Insert();

                    break;
                default:
                    SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                    iMAGE.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE.IMAGE_URL = !string.IsNullOrWhiteSpace(pictureModel.ImageUrl) == true ? pictureModel.ImageUrl : AppSettings.AlsaRenApiMainUrls + pictureModel.ImagePath;
                    iMAGE.IMAGE_TITLE = string.IsNullOrWhiteSpace(pictureModel.ImageName) == false ? pictureModel.ImageName : FileName;
                    iMAGE.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE.Table_ID = Table_Id;
                    iMAGE.Table_Name = Table_Name;
                    iMAGE.IMAGE_DATE = DateTime.Now;
                    iMAGE.ISVALID = 1;
                    iMAGE.Insert();

                    break;
            }

            return result;
        }

        /// <summary>
        /// 将图片路径存放到oracle
        /// </summary>
        /// <param name="TableType"></param>
        /// <param name="TableName"></param>
        /// <param name="Table_Id"></param>
        /// <param name="pictureModel"></param>
        /// <returns></returns>
        public static bool SaveDataToOracle(Transaction transaction, string TableType, string TableName, int Table_Id, PictureModel pictureModel)
        {
            // Routes by TableType code to an IMAGE or ATTACHMENT entity, inserts one row, and
            // writes the new id into pictureModel.ImageId, so the caller's object changes. It
            // returns false only when the 9000 sync fails.
            bool result = true;
            // The title falls back to an 18-digit timestamp, and the URL falls back to
            // AlsaRenApiMainUrls with ImagePath appended. Both fallbacks are computed once and
            // shared by every branch.
            var FileName = string.IsNullOrWhiteSpace(pictureModel.ImageName) == false ? pictureModel.ImageName : DateTime.Now.ToString("yyyyMMddHHmmssffff");
            var FileUrl = string.IsNullOrWhiteSpace(pictureModel.ImageUrl) == true ? AppSettings.AlsaRenApiMainUrls + pictureModel.ImagePath : pictureModel.ImageUrl;
            switch (TableType)
            {
                #region 高速数据
                case "1020":
                    SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT aTTACHMENT = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction);
                    aTTACHMENT.PRESONNAME = pictureModel.ImagePath;
                    aTTACHMENT.ATTACHMENT_NAME = FileUrl;
                    aTTACHMENT.ATTACHMENT_DESC = FileName;
                    aTTACHMENT.PROINST_ID = Table_Id;
                    aTTACHMENT.CREATEDATE = DateTime.Now;
                    aTTACHMENT.Insert();
                    // Insert fills ATTACHMENT_ID, which is handed back through the caller's model.
                    pictureModel.ImageId = aTTACHMENT.ATTACHMENT_ID.Value;
                    break;
                case "1030":
                    // COMPACTFILE_DESC gets the path and COMPACTFILE_NAME the title;
                    // GetPictureList joins them with '/' when reading.
                    SuperMap.RealEstate.HighWay.Storage.Business.COMPACTFILE cOMPACTFILE = new SuperMap.RealEstate.HighWay.Storage.Business.COMPACTFILE(transaction);
                    cOMPACTFILE.COMPACTFILE_DESC = pictureModel.ImagePath;
                    cOMPACTFILE.COMPACTFILE_PATH = FileUrl;
                    cOMPACTFILE.COMPACTFILE_NAME = FileName;
                    cOMPACTFILE.REGISTERCOMPACT_ID = Table_Id;
                    cOMPACTFILE.COMPACTFILE_CREATEDATE = DateTime.Now;
                    cOMPACTFILE.Insert();
                    pictureModel.ImageId = cOMPACTFILE.COMPACTFILE_ID.Value;
                    break;
                #endregion
                #region 财务
                case "2010":
                    // PRESONNAME gets the path and ATTACHMENT_NAME the title; GetPictureList joins
                    // them with '/' when reading.
                    SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT aTTACHMENT1 = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction);
                    aTTACHMENT1.PRESONNAME = pictureModel.ImagePath;
                    aTTACHMENT1.OTHER_NAME = FileUrl;
                    aTTACHMENT1.ATTACHMENT_NAME = FileName;
                    aTTACHMENT1.PROINST_ID = Table_Id;
                    aTTACHMENT1.CREATEDATE = DateTime.Now;
                    aTTACHMENT1.Insert();
                    pictureModel.ImageId = aTTACHMENT1.ATTACHMENT_ID.Value;
                    break;
                case "2020":
                    SuperMap.RealEstate.Finance.Storage.Business.IMAGE iMAGE1 = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction);
                    iMAGE1.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE1.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE1.IMAGE_URL = FileUrl;
                    iMAGE1.IMAGE_TITLE = FileName;
                    iMAGE1.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE1.TABLE_ID = Table_Id;
                    iMAGE1.TABLE_NAME = TableName;
                    iMAGE1.IMAGE_DATE = DateTime.Now;
                    iMAGE1.ISVALID = 1;
                    iMAGE1.Insert();
                    pictureModel.ImageId = iMAGE1.IMAGE_ID.Value;
                    break;
                #endregion
                #region 合同
                case "3000":
                    SuperMap.RealEstate.Contract.Storage.Business.ATTACHMENT aTTACHMENT2 = new SuperMap.RealEstate.Contract.Storage.Business.ATTACHMENT(transaction);
                    aTTACHMENT2.ATTACHMENT_PATH = pictureModel.ImagePath;
                    aTTACHMENT2.ATTACHMENT_URL = FileUrl;
                    aTTACHMENT2.ATTACHMENT_NAME = FileName;
                    aTTACHMENT2.TABLE_ID = Table_Id;
                    aTTACHMENT2.TABLE_NAME = TableName;
                    // OPERATE_DATE is a long holding the local time as 14 digits in yyyyMMddHHmmss
                    // form.
                    aTTACHMENT2.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                    aTTACHMENT2.Insert();
                    // Attaching to T_REGISTERCOMPACT marks the contract row with ATTACHMENT_STATE
                    // 1000. DelFileByType sets it back to 0 once the last attachment of that
                    // contract is removed.
                    if (TableName == "T_REGISTERCOMPACT")
                    {
                        aTTACHMENT2.ExecuteNonQuery($"UPDATE CONTRACT_STORAGE.T_REGISTERCOMPACT SET ATTACHMENT_STATE = 1000 WHERE REGISTERCOMPACT_ID = {Table_Id.ToString()}");
                    }
                    pictureModel.ImageId = aTTACHMENT2.ATTACHMENT_ID.Value;
                    break;
                #endregion
                #region 人事
                case "4010":
                    SuperMap.RealEstate.Personnel.Storage.Business.IMAGE iMAGE2 = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction);
                    iMAGE2.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE2.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE2.IMAGE_URL = FileUrl;
                    iMAGE2.IMAGE_TITLE = FileName;
                    iMAGE2.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE2.TABLE_ID = Table_Id;
                    iMAGE2.TABLE_NAME = TableName;
                    iMAGE2.IMAGE_DATE = DateTime.Now;
                    iMAGE2.ISVALID = 1;
                    iMAGE2.Insert();
                    pictureModel.ImageId = iMAGE2.IMAGE_ID.Value;
                    break;
                // Only the path and the relation are stored for 4020, with no URL or title, so
                // GetPictureList shows the path in all three fields.
                case "4020":
                    SuperMap.RealEstate.Personnel.Storage.Business.ATTACHMENT aTTACHMENT3 = new SuperMap.RealEstate.Personnel.Storage.Business.ATTACHMENT(transaction);
                    aTTACHMENT3.ATTACHMENT_PATH = pictureModel.ImagePath;
                    aTTACHMENT3.RELATION_ID = Table_Id;
                    aTTACHMENT3.RELATION_TABLE = TableName;
                    aTTACHMENT3.ATTACHMENT_UPDATEDATE = DateTime.Now;
                    aTTACHMENT3.Insert();
                    pictureModel.ImageId = aTTACHMENT3.ATTACHMENT_ID.Value;
                    break;
                #endregion
                #region 移动端
                case "5000":
                    SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE iMAGE3 = new SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE(transaction);
                    iMAGE3.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE3.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE3.IMAGE_URL = FileUrl;
                    iMAGE3.IMAGE_TITLE = FileName;
                    iMAGE3.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE3.TABLE_ID = Table_Id;
                    iMAGE3.TABLE_NAME = TableName;
                    iMAGE3.IMAGE_DATE = DateTime.Now;
                    iMAGE3.ISVALID = 1;
                    iMAGE3.Insert();
                    pictureModel.ImageId = iMAGE3.IMAGE_ID.Value;
                    break;
                #endregion
                #region 合作商
                case "6000":
                    SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE4 = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                    iMAGE4.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE4.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE4.IMAGE_URL = FileUrl;
                    iMAGE4.IMAGE_TITLE = FileName;
                    iMAGE4.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE4.TABLE_ID = Table_Id;
                    iMAGE4.TABLE_NAME = TableName;
                    iMAGE4.IMAGE_DATE = DateTime.Now;
                    iMAGE4.ISVALID = 1;
                    iMAGE4.Insert();
                    pictureModel.ImageId = iMAGE4.IMAGE_ID.Value;
                    break;
                #endregion
                #region 发送接收
                case "8000":
                    SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT aTTACHMENT4 = new SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT(transaction);
                    aTTACHMENT4.ATTACHMENT_PATH = pictureModel.ImagePath;
                    aTTACHMENT4.ATTACHMENT_URL = FileUrl;
                    aTTACHMENT4.ATTACHMENT_NAME = FileName;
                    aTTACHMENT4.TABLE_ID = Table_Id;
                    aTTACHMENT4.TABLE_NAME = TableName;
                    // Uses the same 14-digit number format as the 3000 branch.
                    aTTACHMENT4.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                    aTTACHMENT4.Insert();
                    pictureModel.ImageId = aTTACHMENT4.ATTACHMENT_ID.Value;
                    break;
                #endregion
                #region 合作商
                case "9000":
                    // Seller images go through IMAGEHelper.SynchroIMAGE rather than an entity
                    // Insert, and IMAGE_ID is read only when it reports success.
                    IMAGEModel iMAGE5 = new IMAGEModel();
                    iMAGE5.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE5.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE5.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE5.IMAGE_URL = FileUrl;
                    iMAGE5.IMAGE_TITLE = FileName;
                    iMAGE5.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE5.TABLE_ID = Table_Id;
                    iMAGE5.TABLE_NAME = TableName;
                    iMAGE5.IMAGE_DATE = DateTime.Now;
                    if (IMAGEHelper.SynchroIMAGE(transaction, iMAGE5))
                    {
                        pictureModel.ImageId = iMAGE5.IMAGE_ID.Value;
                    }
                    else
                        return false;
                    break;
                #endregion
                default:
                    SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                    iMAGE.IMAGE_TYPE = pictureModel.ImageType;
                    iMAGE.IMAGE_PATH = pictureModel.ImagePath;
                    iMAGE.IMAGE_URL = FileUrl;
                    iMAGE.IMAGE_TITLE = FileName;
                    iMAGE.IMAGE_INDEX = pictureModel.ImageIndex;
                    iMAGE.Table_ID = Table_Id;
                    iMAGE.Table_Name = TableName;
                    iMAGE.IMAGE_DATE = DateTime.Now;
                    iMAGE.ISVALID = 1;
                    iMAGE.Insert();
                    pictureModel.ImageId = iMAGE.Image_ID.Value;
                    break;
            }

            return result;
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ImageId"></param>
        /// <param name="TableType"></param>
        /// <returns></returns>
        public static bool DelFileByType(Transaction transaction, int ImageId, string TableType, string filePath, ref string strMsg)
        {
            // A path is required because it is compared with the stored path before any disk file
            // is removed. A path that does not match leaves the disk untouched, while the record
            // is still deleted; 2020 is the exception and needs both.
            if (!string.IsNullOrEmpty(filePath))
            {
                // Each case selects the row by id through the entity for that type code. A row
                // that is not found falls through to the "file not found" message below.
                switch (TableType)
                {
                    case "1020":
                        SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT aTTACHMENT = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction);
                        aTTACHMENT.ATTACHMENT_ID = ImageId;
                        if (aTTACHMENT.Select())
                        {
                            if (aTTACHMENT.PRESONNAME == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            // The row is deleted even when the path did not match; only the disk
                            // file depends on the comparison.
                            aTTACHMENT.Delete();
                            return true;
                        }
                        break;
                    case "1030":
                        SuperMap.RealEstate.HighWay.Storage.Business.COMPACTFILE cOMPACTFILE = new SuperMap.RealEstate.HighWay.Storage.Business.COMPACTFILE(transaction);
                        cOMPACTFILE.COMPACTFILE_ID = ImageId;
                        if (cOMPACTFILE.Select())
                        {
                            // Accepts both the stored path and the combined DESC/NAME form that
                            // GetPictureList returns for 1030.
                            if (cOMPACTFILE.COMPACTFILE_DESC == filePath || cOMPACTFILE.COMPACTFILE_DESC + "/" + cOMPACTFILE.COMPACTFILE_NAME == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            cOMPACTFILE.Delete();
                            return true;
                        }
                        break;
                    case "2010":
                        SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT aTTACHMENT1 = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction);
                        aTTACHMENT1.ATTACHMENT_ID = ImageId;
                        if (aTTACHMENT1.Select())
                        {
                            // Accepts both the stored path and the PRESONNAME/ATTACHMENT_NAME form
                            // that GetPictureList returns for 2010.
                            if (aTTACHMENT1.PRESONNAME == filePath || aTTACHMENT1.PRESONNAME + "/" + aTTACHMENT1.ATTACHMENT_NAME == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            aTTACHMENT1.Delete();
                            return true;
                        }
                        break;
                    case "2020":
                        SuperMap.RealEstate.Finance.Storage.Business.IMAGE iMAGE1 = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction);
                        iMAGE1.IMAGE_ID = ImageId;
                        // 2020 deletes only when the row exists and its path matches; a mismatch
                        // is reported as not found.
                        if (iMAGE1.Select() && iMAGE1.IMAGE_PATH == filePath)
                        {
                            DeleteMappedFile(filePath);
                            iMAGE1.Delete();
                            return true;
                        }
                        break;
                    case "3000":
                        SuperMap.RealEstate.Contract.Storage.Business.ATTACHMENT aTTACHMENT2 = new SuperMap.RealEstate.Contract.Storage.Business.ATTACHMENT(transaction);
                        aTTACHMENT2.ATTACHMENT_ID = ImageId;
                        if (aTTACHMENT2.Select())
                        {
                            if (aTTACHMENT2.ATTACHMENT_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            // Contract attachments also keep the contract's ATTACHMENT_STATE flag
                            // in step.
                            if (aTTACHMENT2.TABLE_NAME == "T_REGISTERCOMPACT")
                            {
                                // Counts the other attachments of the same contract, excluding
                                // this id. When none remain, the contract's ATTACHMENT_STATE goes
                                // back to 0.
                                if (aTTACHMENT2.GetCount($"WHERE TABLE_NAME = 'T_REGISTERCOMPACT' AND TABLE_ID = {aTTACHMENT2.TABLE_ID.ToString()} AND ATTACHMENT_ID <> {ImageId}") == 0)
                                {
                                    aTTACHMENT2.ExecuteNonQuery($"UPDATE CONTRACT_STORAGE.T_REGISTERCOMPACT SET ATTACHMENT_STATE = 0 WHERE REGISTERCOMPACT_ID = {aTTACHMENT2.TABLE_ID.ToString()}");
                                }
                            }
                            aTTACHMENT2.Delete();
                            return true;
                        }
                        break;
                    case "4010":
                        SuperMap.RealEstate.Personnel.Storage.Business.IMAGE iMAGE2 = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction);
                        iMAGE2.IMAGE_ID = ImageId;
                        if (iMAGE2.Select())
                        {
                            if (iMAGE2.IMAGE_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            iMAGE2.Delete();
                            return true;
                        }
                        break;
                    case "4020":
                        SuperMap.RealEstate.Personnel.Storage.Business.ATTACHMENT aTTACHMENT3 = new SuperMap.RealEstate.Personnel.Storage.Business.ATTACHMENT(transaction);
                        aTTACHMENT3.ATTACHMENT_ID = ImageId;
                        if (aTTACHMENT3.Select())
                        {
                            if (aTTACHMENT3.ATTACHMENT_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            aTTACHMENT3.Delete();
                            return true;
                        }
                        break;
                    case "5000":
                        SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE iMAGE3 = new SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE(transaction);
                        iMAGE3.IMAGE_ID = ImageId;
                        // When Select finds no row, Delete(ImageId) is still issued through a
                        // fresh entity, and the method then reports not found.
                        if (iMAGE3.Select())
                        {
                            if (iMAGE3.IMAGE_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            iMAGE3.Delete();
                            return true;
                        }
                        else
                            new SuperMap.RealEstate.MobileServicePlatform.Business.IMAGE(transaction).Delete(ImageId);
                        break;
                    case "6000":
                        SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE4 = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                        iMAGE4.IMAGE_ID = ImageId;
                        if (iMAGE4.Select())
                        {
                            if (iMAGE4.IMAGE_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            iMAGE4.Delete();
                            return true;
                        }
                        break;
                    case "8000":
                        SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT aTTACHMENT4 = new SuperMap.RealEstate.SendRec.Storage.Business.ATTACHMENT(transaction);
                        aTTACHMENT4.ATTACHMENT_ID = ImageId;
                        if (aTTACHMENT4.Select())
                        {
                            if (aTTACHMENT4.ATTACHMENT_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            aTTACHMENT4.Delete();
                            return true;
                        }
                        break;
                    case "9000":
                        // Seller rows are read with a raw query for IMAGE_PATH. The row is deleted
                        // through IMAGEHelper.DeleteIMAGE whether or not the path matched, and
                        // that call's result is returned.
                        DataTable sellerImage = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT IMAGE_PATH FROM T_IMAGE WHERE IMAGE_ID = " + ImageId.ToString());
                        if (sellerImage.Rows.Count > 0 && sellerImage.Rows[0]["IMAGE_PATH"].ToString() == filePath)
                        {
                            DeleteMappedFile(filePath);
                        }
                        return IMAGEHelper.DeleteIMAGE(transaction, ImageId);
                    default:
                        SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                        // The HighWay entity's key property is Image_ID.
                        iMAGE.Image_ID = ImageId;
                        if (iMAGE.Select())
                        {
                            if (iMAGE.IMAGE_PATH == filePath)
                            {
                                DeleteMappedFile(filePath);
                            }
                            iMAGE.Delete();
                            return true;
                        }
                        break;
                }
                // Reached when the selected row does not exist, or for 2020 when the path differs.
                strMsg = "文件不存在！";
                return false;
            }
            else
            {
                strMsg = "请传入文件路径后进行删除操作！";
                return false;
            }
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="ImageId"></param>
        public static bool DelFile(Transaction transaction, int ImageId, string TableName, string filePath, ref string strMsg)
        {
            // Uses short table keys, like the three-argument GetPictureList, and has two routes.
            // When the mapped file exists, the record is deleted by id without a prior lookup and
            // the file only when IsImagePathOf confirms the path; otherwise the record is deleted
            // if it is found.
            if (!string.IsNullOrEmpty(filePath))
            {
                // Maps "~" + filePath to the physical file under the application root.
                if (File.Exists(HttpContext.Current.Server.MapPath("~" + filePath)))
                {
                    if (IsImagePathOf(transaction, ImageId, TableName, filePath))
                    {
                        File.Delete(HttpContext.Current.Server.MapPath("~" + filePath));
                    }
                    switch (TableName)
                    {
                        case "FINANCEPROINST":
                            // Deleted by id alone; the result of Delete is not checked.
                            new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction).Delete(ImageId);
                            break;
                        case "STAFF":
                            new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction).Delete(ImageId);
                            break;
                        case "QUALIFICATION":
                        case "SUPPLIER":
                            new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction).Delete(ImageId);
                            break;
                        default:
                            new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).Delete(ImageId);
                            break;
                    }

                    // Returns true on this route even if no row had that id.
                    return true;
                }
                else
                {
                    switch (TableName)
                    {
                        case "FINANCEPROINST":
                            SuperMap.RealEstate.Finance.Storage.Business.IMAGE imags = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction);
                            imags.IMAGE_ID = ImageId;
                            // Only FINANCEPROINST checks the path on this route; the other keys
                            // delete the found row whatever its path.
                            if (imags.Select() && imags.IMAGE_PATH == filePath)
                            {
                                imags.Delete();
                                return true;
                            }
                            break;
                        case "STAFF":
                            SuperMap.RealEstate.Personnel.Storage.Business.IMAGE image = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction);
                            image.IMAGE_ID = ImageId;
                            if (image.Select())
                            {
                                image.Delete();
                                return true;
                            }
                            break;
                        case "QUALIFICATION":
                        case "SUPPLIER":
                            SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE2 = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                            iMAGE2.IMAGE_ID = ImageId;
                            if (iMAGE2.Select())
                            {
                                iMAGE2.Delete();
                                return true;
                            }
                            break;
                        default:
                            SuperMap.RealEstate.HighWay.Storage.Business.IMAGE iMAGE = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                            iMAGE.Image_ID = ImageId;
                            if (iMAGE.Select())
                            {
                                iMAGE.Delete();
                                return true;
                            }
                            break;
                    }

                    // This message is returned for a row that is not found, or for a
                    // FINANCEPROINST path mismatch.
                    strMsg = "文件不存在！";
                    return false;
                }
            }
            else
            {
                strMsg = "请传入文件路径后进行删除操作！";
                return false;
            }

        }

        private static void DeleteMappedFile(string filePath)
        {
            // filePath is site-relative, e.g. "/UploadImageDir/a.jpg", and maps to the physical
            // file under the application root. A missing file is skipped without error.
            string fullPath = HttpContext.Current.Server.MapPath("~" + filePath);
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }

        private static bool IsImagePathOf(Transaction transaction, int ImageId, string TableName, string filePath)
        {
            // Uses the same table routing as DelFile. It reads the row by id and returns true only
            // if the row exists and its IMAGE_PATH equals filePath exactly, as an ordinal,
            // case-sensitive comparison.
            switch (TableName)
            {
                case "FINANCEPROINST":
                    SuperMap.RealEstate.Finance.Storage.Business.IMAGE financeImage = new SuperMap.RealEstate.Finance.Storage.Business.IMAGE(transaction);
                    financeImage.IMAGE_ID = ImageId;
                    return financeImage.Select() && financeImage.IMAGE_PATH == filePath;
                case "STAFF":
                    SuperMap.RealEstate.Personnel.Storage.Business.IMAGE staffImage = new SuperMap.RealEstate.Personnel.Storage.Business.IMAGE(transaction);
                    staffImage.IMAGE_ID = ImageId;
                    return staffImage.Select() && staffImage.IMAGE_PATH == filePath;
                case "QUALIFICATION":
                case "SUPPLIER":
                    SuperMap.RealEstate.Coop.Merchant.Business.IMAGE merchantImage = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                    merchantImage.IMAGE_ID = ImageId;
                    return merchantImage.Select() && merchantImage.IMAGE_PATH == filePath;
                default:
                    SuperMap.RealEstate.HighWay.Storage.Business.IMAGE highWayImage = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                    highWayImage.Image_ID = ImageId;
                    return highWayImage.Select() && highWayImage.IMAGE_PATH == filePath;
            }
        }

        /// <summary>
        /// 设置文件路径
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static string SetFilePath(int TableId, ref string TableName)
        {
            // Turns a short table key into an upload folder and, through ref, into the stored
            // table name. For example, "STAFF" with TableId 42 gives
            // "/UploadImageDir/StaffInfo/42/" and TableName "T_STAFF".
            string FilePath;
            switch (TableName)
            {
                case "CHECKACCOUNT":
                    FilePath = "/UploadImageDir/CHECKACCOUNT/";
                    // The ref TableName is replaced with the stored name, which for the account
                    // tables is schema-qualified.
                    TableName = "HIGHWAY_SELLDATA.T_CHECKACCOUNT";
                    break;
                case "ENDACCOUNT":
                    FilePath = "/UploadImageDir/ENDACCOUNT/";
                    TableName = "HIGHWAY_SELLDATA.T_ENDACCOUNT";
                    break;
                case "EXPENSEBILL":
                    FilePath = "/UploadImageDir/EXPENSEBILL/";
                    TableName = "T_EXPENSEBILL";
                    break;
                case "FINANCEPROINST":
                    FilePath = "/UploadImageDir/FINANCEPROINST/";
                    TableName = "T_FINANCEPROINST";
                    break;
                case "STAFF":
                    // Only staff get a per-record folder built from TableId.
                    FilePath = "/UploadImageDir/StaffInfo/" + TableId.ToString() + "/";
                    TableName = "T_STAFF";
                    break;
                // PAYMENTCONFIRM and BRAND keep the caller's TableName unchanged.
                case "PAYMENTCONFIRM":
                    FilePath = "/UploadImageDir/BUSINESSPROJECT/PAYMENTCONFIRM/";
                    break;
                case "QUALIFICATION":
                    FilePath = "/UploadImageDir/QUALIFICATION/";
                    TableName = "T_QUALIFICATION";
                    break;
                case "SUPPLIER":
                    FilePath = "/UploadImageDir/SUPPLIER/";
                    TableName = "T_SUPPLIER";
                    break;
                case "PERMISSIONAPPLY":
                    FilePath = "/UploadImageDir/PERMISSIONAPPLY/";
                    TableName = "T_PERMISSIONAPPLY";
                    break;
                case "BRAND":
                    FilePath = "/UploadImageDir/BRAND/";
                    break;
                // Unknown keys go to the shared Picture folder and keep TableName as passed.
                default:
                    FilePath = "/UploadImageDir/Picture/";
                    break;
            }

            return FilePath;
        }

        public static void TranslateStorageTable(Transaction transaction, int TableId,ref string TableType, ref string TableName,ref string FilePath)
        {
            // Finds the catalogue row for the given type and table name. All three ref values are
            // replaced only when a row is loaded; otherwise the caller's values stay.
            SuperMap.RealEstate.FrameWork.Platform.Business.CATALOGUE catalogue = GetCatalogueData(transaction, TableType, TableName);
            if (catalogue.PropertyObject != null)
            {
                if (catalogue.CATALOGUE_ID != null)
                {
                    // The catalogue's STORAGE_TABLENAME is written into TableType, the value that
                    // this class's type-code switches compare, and DATABASE_TABLENAME becomes the
                    // stored TABLE_NAME.
                    TableType = catalogue.STORAGE_TABLENAME;
                    TableName = catalogue.DATABASE_TABLENAME;
                    // A CONTAIN_TABLEID of 1 adds a per-record folder, so CATALOGUE_PATH
                    // "/UploadImageDir/X/" and TableId 7 give "/UploadImageDir/X/7/". Any other
                    // value keeps the bare catalogue path.
                    FilePath = catalogue.CATALOGUE_PATH + (catalogue.CONTAIN_TABLEID.TryParseToInt() == 1? TableId.ToString() + "/":"");
                }
            }
        }

        /// <summary>
        /// 获取目录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CatalogueType"></param>
        /// <param name="ParamsTableName"></param>
        /// <returns></returns>
        public static SuperMap.RealEstate.FrameWork.Platform.Business.CATALOGUE GetCatalogueData(Transaction transaction,string CatalogueType, string ParamsTableName)
        {
            // Builds a CATALOGUE search with a filter only for each non-blank argument, so with
            // both blank no filter is added. The entity is returned after Search, and callers
            // check PropertyObject and CATALOGUE_ID to tell whether a row was loaded.
            SuperMap.RealEstate.FrameWork.Platform.Business.CATALOGUE catalogue = new SuperMap.RealEstate.FrameWork.Platform.Business.CATALOGUE(transaction);
            if (!string.IsNullOrWhiteSpace(CatalogueType))
            {
                catalogue.AddSearchParameter("CATALOGUE_TYPE", CatalogueType);
            }
            if (!string.IsNullOrWhiteSpace(ParamsTableName))
            {
                catalogue.AddSearchParameter("PARAMS_TABLENAME", ParamsTableName);
            }
            catalogue.Search();
            return catalogue;
        }
    }
}
