/*
 * Static helpers and data holders for the mobile platform. The MBWA class loads records and turns
 * process-mode codes into display text. It also queries dealers for a service point and stores
 * images as IMAGE rows, passing the caller's Transaction into every business object it creates.
 * Its image methods read HttpContext.Current, so they only work while a web request is being
 * handled. Result, CommodityInfo, CommodityMulti and ShopCommodity are plain property bags:
 * ShopCommodity holds CommodityInfo items and each CommodityInfo can hold CommodityMulti items.
 * Redis wraps a new RedisHelper for each call, keyed by database number.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using SuperMap.RealEstate.Utility;
using HZQR.Common;

namespace AlsaRen.Common
{
    public class MBWA
    {
        /// <summary>
        /// Read once when the type is first used; if the CoopMerchantUrls key is absent,
        /// AppSettings yields null and ToString throws, so the type fails to initialise.
        /// AddImageToMSPB prepends this value to image paths on port 443.
        /// </summary>
        protected static string _CoopMerchantUrl = ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();

        public static SuperMap.RealEstate.MobileServicePlatform.Business.MBWA GetMBWAByID(SuperMap.RealEstate.ServiceModel.Transaction _Transaction, int? _MBWA_ID)
        {
            // The ID is assigned before Select so the lookup uses it. The same instance is
            // returned to the caller, who can go on to Update it in the same transaction.
            SuperMap.RealEstate.MobileServicePlatform.Business.MBWA _MBWA = new SuperMap.RealEstate.MobileServicePlatform.Business.MBWA(_Transaction);
            _MBWA.MBWA_ID = _MBWA_ID;
            _MBWA.Select();
            return _MBWA;
        }

        public static string TranslateProcessMode(int ProcessMode)
        {
            // Codes 0 to 4 map to fixed status texts; every other value, negatives included, falls
            // to the default text. Code 3 is the same state that AddMbwaImage checks when choosing
            // an image type.
            switch (ProcessMode)
            {
                case 0:
                    return "情况正常";
                case 1:
                    return "紧急处理，待指派";
                case 2:
                    return "问题已指派，待反馈";
                case 3:
                    return "问题已反馈，待确认";
                case 4:
                    return "已确认";
                default:
                    return "情况异常";
            }
        }

        /// <summary>
        /// 根据服务点获取该服务点所属商家
        /// </summary>
        /// <param name="_Transaction">数据库操作对象，可以保证数据库操作在同一个事物下进行</param>
        /// <returns>DataTable 当前服务点下的商家列表</returns>
        public static DataTable GetDealerListBySP(SuperMap.RealEstate.ServiceModel.Transaction _Transaction,string moduleGuid, string PROVINCE_CODE, string SERVERPART_ID)
        {
            // Joins members to their passport, module-authority and module rows, with a fixed
            // OWNERUNIT_ID filter. EXISTS keeps only members tied to the given province and
            // service point. Single quotes in moduleGuid are doubled so the value stays inside its
            // SQL literal, and the two numeric arguments pass through ToSqlNumber.
            string sqlText = string.Format(@"
                        SELECT 
                            B.USER_ID AS STAFF_ID,B.USER_NAME AS STAFF_NAME,A.MEMBERSHIP_ID,A.MEMBERSHIP_NAME
                        FROM 
	                        MOBILESERVICE_PLATFORM.T_MEMBERSHIP A,
	                        MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO B,
	                        MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY C,
	                        MOBILESERVICE_PLATFORM.T_MODULE D 
                        WHERE 
	                        A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND A.PROVINCE_CODE = B.PROVINCE_CODE AND 
	                        A.MEMBERSHIP_ID = C.MEMBERSHIP_ID AND C.MODULE_ID = D.MODULE_ID AND 
	                        A.OWNERUNIT_ID = 27 AND D.MODULE_GUID = '{0}' AND B.PROVINCE_CODE = {1} AND 
	                        EXISTS (SELECT 1 FROM MOBILESERVICE_PLATFORM.T_RTMEMBERSHIP D 
	                            WHERE A.MEMBERSHIP_ID = D.MEMBERSHIP_ID AND 
	                            D.PROVINCE_CODE = {1} AND D.SERVERPART_ID = {2})",
                        moduleGuid?.Replace("'", "''"), ToSqlNumber(PROVINCE_CODE), ToSqlNumber(SERVERPART_ID));
            // The MBWA object serves only to run raw SQL on the caller's transaction; no MBWA row
            // is read or written.
            SuperMap.RealEstate.MobileServicePlatform.Business.MBWA _MBWA = new SuperMap.RealEstate.MobileServicePlatform.Business.MBWA(_Transaction);
            return _MBWA.ExecuteDataTable(sqlText, null, 0, 0);
        }

        private static string ToSqlNumber(string value)
        {
            long number;
            // Only text that parses as a long reaches the SQL, rewritten in canonical form: "0371"
            // becomes 371. Null, empty or non-numeric input becomes NULL, and under SQL rules "=
            // NULL" matches no row, so the query then returns an empty table.
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        /// <summary>
        /// 移动平台图片存储并且获取可存储字段
        /// </summary>
        /// <param name="imgArr">所有图片路径的字符串，逗号分隔</param>
        /// <param name="TABLE_ID">表记录ID</param>
        /// <param name="TABLE_NAME">表名</param>
        /// <param name="IMAGE_TYPE">图片类型</param>
        public static string AddImageToMSPB(SuperMap.RealEstate.ServiceModel.Transaction _Transaction, string imgArr, int TABLE_ID, string TABLE_NAME, int IMAGE_TYPE)
        {
            string _IMAGE_ID = string.Empty;
            try
            {
                // Split keeps empty entries, so a trailing comma in "a.png," yields a second,
                // empty path that is inserted too. A null imgArr throws here and the catch returns
                // an empty string.
                string[] arr = imgArr.Split(",");
                foreach (string str in arr)
                {
                    using (IMAGE _IMAGE = new IMAGE(_Transaction))
                    {
                        _IMAGE.IMAGE_PATH = str;
                        if (System.Web.HttpContext.Current.Request.Url.Port == 443)
                        {
                            _IMAGE.IMAGE_URL = _CoopMerchantUrl + str;
                        }
                        else
                        {
                            _IMAGE.IMAGE_URL = System.Web.HttpContext.Current.Request.Url.AbsoluteUri.Split(':')[0] + "://" + System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + str;
                        }
                        _IMAGE.IMAGE_DATE = DateTime.Now;
                        _IMAGE.TABLE_ID = TABLE_ID;
                        _IMAGE.TABLE_NAME = TABLE_NAME;
                        _IMAGE.IMAGE_TYPE = (short)IMAGE_TYPE;
                        _IMAGE.ISVALID = 1;
                        _IMAGE.Insert();

                        // The new IDs are joined with commas in insert order, e.g. 5 then 6 gives
                        // "5,6". If an insert throws, the loop stops and only the IDs gathered so
                        // far are returned.
                        _IMAGE_ID += (string.IsNullOrEmpty(_IMAGE_ID) ? "" : ",") + _IMAGE.IMAGE_ID;
                    }
                }
            }
            catch { }
            // Returns an empty string when nothing was inserted.
            return _IMAGE_ID;
        }

        /// <summary>
        /// 移动巴巴新增图片
        /// </summary>
        public static void AddMbwaImage(SuperMap.RealEstate.ServiceModel.Transaction _Transaction, SuperMap.RealEstate.MobileServicePlatform.Business.MBWA _MBWA, string fileName)
        {
            try
            {
                string _IMAGE_ID = string.Empty;
                // The posted form field is tried first and Params is the fallback. Params also
                // covers query string, cookies and server variables.
                string strbas64 = System.Web.HttpContext.Current.Request.Form["FileData"];
                if (string.IsNullOrEmpty(strbas64))
                {
                    strbas64 = System.Web.HttpContext.Current.Request.Params["FileData"];
                }
                if (!string.IsNullOrEmpty(strbas64))
                {
                    try
                    {
                        // Each comma-separated part is decoded as a separate base64 image, with
                        // its index i used in the file name.
                        var arr = strbas64.Split(",");
                        for (int i = 0; i < arr.Length; i++)
                        {
                            try
                            {
                                // This per-image catch logs and moves on, so one bad image does
                                // not stop the images after it.
                                var z = arr[i];
                                var bitmap = ImageHelper.GetImageFromBase64(z);
                                //设定文件存储路劲和名字
                                string uploadFolder = System.Web.HttpContext.Current.Server.MapPath("~/UploadImageDir/MBWA/") + "\\";
                                // The stamp has one-second resolution. Appending index i to the
                                // name keeps images from the same call distinct, e.g. fileName "a"
                                // gives "a0", then the stamp, then ".png".
                                string newFileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                                string fileExtension = System.IO.Path.GetExtension(fileName + i + ".png").ToLower();
                                // GetFileName drops any directory part of fileName, and Replace
                                // removes every ".png" in it, not only the final one.
                                string fileNameOld = System.IO.Path.GetFileName(fileName + i + ".png").Replace(fileExtension, "");
                                if (bitmap != null)
                                {
                                    //判断文件夹是否存在如果不存在则创建否则同名文件会出错
                                    if (!System.IO.Directory.Exists(uploadFolder))
                                    {
                                        System.IO.Directory.CreateDirectory(uploadFolder);
                                    }

                                    bitmap.Save(uploadFolder + fileNameOld + newFileName + fileExtension);
                                }
                                // This record is created whether or not a bitmap was saved above.
                                using (IMAGE _IMAGE = new IMAGE(_Transaction))
                                {
                                    // On port 443 the URL uses https and leaves out the port.
                                    // Otherwise it uses http with the explicit port, and both
                                    // forms point at the same UploadImageDir/MBWA folder the file
                                    // was saved to.
                                    if (System.Web.HttpContext.Current.Request.Url.Port == 443)
                                    {
                                        _IMAGE.IMAGE_URL = "https://" + System.Web.HttpContext.Current.Request.Url.Host + "/UploadImageDir/MBWA/" + fileNameOld + newFileName + fileExtension;
                                    }
                                    else
                                    {
                                        _IMAGE.IMAGE_URL = "http://" + System.Web.HttpContext.Current.Request.Url.Host + ":"+ System.Web.HttpContext.Current.Request.Url.Port + "/UploadImageDir/MBWA/" + fileNameOld + newFileName + fileExtension;
                                    }
                                    _IMAGE.IMAGE_DATE = DateTime.Now;
                                    _IMAGE.TABLE_ID = _MBWA.MBWA_ID;
                                    _IMAGE.TABLE_NAME = "MOBILESERVICE_PLATFORM.T_MBWA";
                                    // Mode 3 records get image type 2000; every other mode gets
                                    // 1000.
                                    if (_MBWA.PROCESSMODE == 3)
                                    {
                                        _IMAGE.IMAGE_TYPE = (short)2000;
                                    }
                                    else
                                    {
                                        _IMAGE.IMAGE_TYPE = (short)1000;

                                    }
                                    _IMAGE.Insert();

                                    _IMAGE_ID += (string.IsNullOrEmpty(_IMAGE_ID) ? "" : ",") + _IMAGE.IMAGE_ID;

                                }

                            }
                            catch (Exception ex)
                            {
                                ErrorLogHelper.Write(ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLogHelper.Write(ex);
                    }
                }


                // The MBWA row is updated only when at least one image was inserted and the record
                // has an ID. Its IMAGE_ID is overwritten with this call's IDs, not appended to the
                // old value.
                if (!string.IsNullOrEmpty(_IMAGE_ID))
                {
                    if (_MBWA.MBWA_ID != null)//修改所做外业的图片ID
                    {
                        _MBWA.IMAGE_ID = _IMAGE_ID;
                        _MBWA.Update();
                    }
                }

            }
            catch
            {
               
            }
        }

    }

    public class Result
    {
        /// <summary>
        /// Each new instance starts with code 100 unless the caller sets another value.
        /// </summary>
        public int Result_Code { get; set; } = 100;

        public bool PayResult { get; set; }

        public string Result_Desc { get; set; }

        public double? ConponPrice { get; set; }

        public int? CouponSend_ID { get; set; }

        public int? CouponMember_ID { get; set; }

        public int? Coupon_ID { get; set; }

        public string Coupon_Name { get; set; }

        public int? CouponType { get; set; }

        public double? UsedAmount { get; set; }

        public int? UserId { get; set; }

        public string PlatformCode { get; set; }

        public double Fact_Amount { get; set; }

        public double Current_Point { get; set; }

        public DateTime OrderDate { get; set; }

        public string ServerpartName { get; set; }

        public string ServerpartShopName { get; set; }

        public string MachineCode { get; set; }

        public int RecodeType { get; set; }

        public double RecodeAmount { get; set; }

        public double ConsumePoint { get; set; }

        public string MemberName { get; set; }

        public double MemberPoint { get; set; }

        public string PayState { get; set; }

        public string OrigTicketCode { get; set; }

        public string Company_Name { get; set; }

        public double Account_Balance { get; set; }

        public int OwnerUnitId { get; set; }

        public string SendMethodText { get; set; }

        public string RedeemCode { get; set; }

        public string CreateStaffName { get; set; }

        public int BonusPoint { get; set; }

        public int BusinessTableID { get; set; }
    }

    public class CommodityInfo
    {
        public int? CommodityId { get; set; }

        public string CommodityName { get; set; }

        public string CommodityRule { get; set; }

        public string CommodityUnit { get; set; }

        public double? RetailPrice { get; set; }

        public string ImagePath { get; set; }

        public int? IsMulti { get; set; }

        public int? CommodityMultiId { get; set; }

        /// <summary>
        /// Holds CommodityMulti items, which repeat the name, rule, unit, price and image fields of
        /// their parent without nested lists.
        /// </summary>
        public List<CommodityMulti> CommodityMultiList { get; set; }

    }
    public class CommodityMulti
    {
        public int? CommodityId { get; set; }

        public string CommodityName { get; set; }

        public string CommodityRule { get; set; }

        public string CommodityUnit { get; set; }

        public double? RetailPrice { get; set; }

        public string ImagePath { get; set; }
    }
    public class ShopCommodity
    {
        public int? UserDefinedTypeId { get; set; }

        public string UserDefinedTypeName { get; set; }

        public string UserDefinedTypeICO { get; set; }

        /// <summary>
        /// Groups CommodityInfo items under one user-defined type with its name and icon.
        /// </summary>
        public List<CommodityInfo> CommodityInfoList { get; set; }
    }

    public class Redis
    {
        public static void StringSet(int dbNum, string key, object model, int? validDay = null)
        {
            var redisHelp = new RedisHelp.RedisHelper(dbNum);
            // When validDay is null, timeSpan stays null and that null is what gets passed to the
            // helper.
            TimeSpan? timeSpan = null;
            if (validDay != null)
            {
                DateTime start = DateTime.Now;
                // DateTime subtraction ignores daylight-saving shifts, so the span is exactly
                // validDay days: 7 gives 7.00:00:00.
                DateTime end = start.AddDays(HZQR.Common.TypeParseExtenions.TryParseToInt((object)validDay, 0));
                timeSpan = end - start;
            }
            redisHelp.StringSet<object>(key, model, timeSpan);
        }
        public static T StringGet<T>(int dbNum, string key)
        {
            var redisHelp = new RedisHelp.RedisHelper(dbNum);
            // The key is checked before reading. A missing key returns default(T), which is null
            // for reference types and 0 for int, so a stored default cannot be told apart from an
            // absent key.
            if (redisHelp.KeyExists(key))
            {
                return redisHelp.StringGet<T>(key);
            }
            return default(T);
        }

        public static bool HashSet(int dbNum, string key, string dataKey, object model)
        {
            var redisHelp = new RedisHelp.RedisHelper(dbNum);
            // Passes the helper's result straight through to the caller.
            return redisHelp.HashSet<object>(key, dataKey, model);
        }

        public static T HashGet<T>(int dbNum, string key, string dataKey)
        {
            var redisHelp = new RedisHelp.RedisHelper(dbNum);
            // Follows the same pattern as StringGet: a missing hash field yields default(T) rather
            // than an exception.
            if (redisHelp.HashExists(key, dataKey))
            {
                return redisHelp.HashGet<T>(key, dataKey);
            }
            return default(T);
        }
    }
}
