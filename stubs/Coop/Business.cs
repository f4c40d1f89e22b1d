// Stand-in for the framework's generated table classes of SuperMap.RealEstate.Coop.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.Coop.Merchant.Business
{
    public partial class AUTOSTATISTICS : TableObject<AUTOSTATISTICS>
    {
        public AUTOSTATISTICS() { }
        public AUTOSTATISTICS(Transaction transaction) : base(transaction) { }
        public AUTOSTATISTICS(TableObject other) : base(other) { }
        public int? AUTOSTATISTICS_ID { get; set; }
        public string AUTOSTATISTICS_DESC { get; set; }
        public string AUTOSTATISTICS_ICO { get; set; }
        public int? AUTOSTATISTICS_INDEX { get; set; }
        public string AUTOSTATISTICS_NAME { get; set; }
        public int? AUTOSTATISTICS_PID { get; set; }
        public int? AUTOSTATISTICS_STATE { get; set; }
        public int? AUTOSTATISTICS_TYPE { get; set; }
        public string AUTOSTATISTICS_VALUE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAF_NAME { get; set; }
        public int? STATISTICS_TYPE { get; set; }

        /// <summary>Sets subIds to the statistics ids of the list with all their sub-ids (by AUTOSTATISTICS_PID), from source,
        /// else from the rows of the given type (AUTOSTATISTICS_TYPE), province and owner unit; validOnly keeps valid rows.</summary>
        public void GetSubType(ref string subIds, string ids, string whereClause = "", bool validOnly = false, string statisticsType = "",
            string provinceCode = "", string ownerUnitId = "", DataTable source = null)
        {
            var conditions = new List<string>();
            var values = new Dictionary<string, object>();
            if (!string.IsNullOrWhiteSpace(whereClause)) conditions.Add("(" + whereClause + ")");
            if (!string.IsNullOrWhiteSpace(statisticsType)) { conditions.Add("AUTOSTATISTICS_TYPE = @type"); values["type"] = statisticsType; }
            if (!string.IsNullOrWhiteSpace(provinceCode)) { conditions.Add("PROVINCE_CODE = @province"); values["province"] = provinceCode; }
            if (!string.IsNullOrWhiteSpace(ownerUnitId)) { conditions.Add("OWNERUNIT_ID = @owner"); values["owner"] = ownerUnitId; }
            subIds = SubTypeIds(ids, source, conditions.Count == 0 ? "" : "WHERE " + string.Join(" AND ", conditions), values, validOnly);
        }
    }

    public partial class AUTOTYPE : TableObject<AUTOTYPE>
    {
        public AUTOTYPE() { }
        public AUTOTYPE(Transaction transaction) : base(transaction) { }
        public AUTOTYPE(TableObject other) : base(other) { }
        public int? AUTOTYPE_ID { get; set; }
    }

    public partial class BANK : TableObject<BANK>
    {
        public BANK() { }
        public BANK(Transaction transaction) : base(transaction) { }
        public BANK(TableObject other) : base(other) { }
        public int? BANK_ID { get; set; }
    }

    public partial class BRAND : TableObject<BRAND>
    {
        public BRAND() { }
        public BRAND(Transaction transaction) : base(transaction) { }
        public BRAND(TableObject other) : base(other) { }
        public int? BRAND_ID { get; set; }
        public int? BRAND_CATEGORY { get; set; }
        public string BRAND_DESC { get; set; }
        public int? BRAND_INDEX { get; set; }
        public string BRAND_INDUSTRY { get; set; }
        public string BRAND_INTRO { get; set; }
        public string BRAND_NAME { get; set; }
        public int? BRAND_PID { get; set; }
        public short? BRAND_STATE { get; set; }
        public int? BRAND_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public string BRAND_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class BUSINESSMAN : TableObject<BUSINESSMAN>
    {
        public BUSINESSMAN() { }
        public BUSINESSMAN(Transaction transaction) : base(transaction) { }
        public BUSINESSMAN(TableObject other) : base(other) { }
        public int? BUSINESSMAN_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public string BUSINESSMAN_MOBILEPHONE { get; set; }
        public string BUSINESSMAN_NAME { get; set; }
        public short? BUSINESSMAN_STATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? RTWECHATAPP_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? USER_ID { get; set; }
        public string USER_NAME { get; set; }
    }

    public partial class BUSINESSSHOPCODE : TableObject<BUSINESSSHOPCODE>
    {
        public BUSINESSSHOPCODE() { }
        public BUSINESSSHOPCODE(Transaction transaction) : base(transaction) { }
        public BUSINESSSHOPCODE(TableObject other) : base(other) { }
        public int? BUSINESSSHOPCODE_ID { get; set; }
    }

    public partial class BUSINESSTRADE : TableObject<BUSINESSTRADE>
    {
        public BUSINESSTRADE() { }
        public BUSINESSTRADE(Transaction transaction) : base(transaction) { }
        public BUSINESSTRADE(TableObject other) : base(other) { }
        public int? BUSINESSTRADE_ID { get; set; }
        public string BUSINESSTRADE_DESC { get; set; }
        public string BUSINESSTRADE_ICO { get; set; }
        public int? BUSINESSTRADE_INDEX { get; set; }
        public string BUSINESSTRADE_NAME { get; set; }
        public int? BUSINESSTRADE_PID { get; set; }
        public short? BUSINESSTRADE_STATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string BUSINESSTRADE_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class CASHWORKER : TableObject<CASHWORKER>
    {
        public CASHWORKER() { }
        public CASHWORKER(Transaction transaction) : base(transaction) { }
        public CASHWORKER(TableObject other) : base(other) { }
        public int? CASHWORKER_ID { get; set; }
    }

    public partial class COMMENT : TableObject<COMMENT>
    {
        public COMMENT() { }
        public COMMENT(Transaction transaction) : base(transaction) { }
        public COMMENT(TableObject other) : base(other) { }
        public int? COMMENT_ID { get; set; }
        public string COMMENT_CONTENT { get; set; }
        public int? COMMENT_ISVALID { get; set; }
        public double? COMMENT_SCORE { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public int? ISANONYMOUS { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public int? SALEBILL_ID { get; set; }
        public string USER_UNIONID { get; set; }
        public string WECHAT_OPENID { get; set; }
    }

    public partial class COMMODITY : TableObject<COMMODITY>
    {
        public COMMODITY() { }
        public COMMODITY(Transaction transaction) : base(transaction) { }
        public COMMODITY(TableObject other) : base(other) { }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_CODE { get; set; }
        public decimal? COMMODITY_MEMBERPRICE { get; set; }
        public string COMMODITY_NAME { get; set; }
        public double? COMMODITY_POINT { get; set; }
        public int? COMMODITY_PURCHASEPRICE { get; set; }
        public decimal? COMMODITY_RETAILPRICE { get; set; }
        public string COMMODITY_RULE { get; set; }
        public int? COMMODITY_STOCK { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public int? PAY_METHOD { get; set; }
        public static class FieldName
        {
            public const string COMMODITY_ID = "COMMODITY_ID";
            public const string PROVINCE_CODE = "PROVINCE_CODE";
            public const string SERVERPARTSHOP_ID = "SERVERPARTSHOP_ID";
            public const string OWNERUNIT_ID = "OWNERUNIT_ID";
        }
    }

    public partial class COMMODITY_TEMP : TableObject<COMMODITY_TEMP>
    {
        public COMMODITY_TEMP() { }
        public COMMODITY_TEMP(Transaction transaction) : base(transaction) { }
        public COMMODITY_TEMP(TableObject other) : base(other) { }
        public int? COMMODITY_TEMP_ID { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_TEMP_DESC { get; set; }
        public short? COMMODITY_TEMP_STATE { get; set; }
        public int? COMMODITY_TYPE { get; set; }
        public string COMMODITY_TYPENAME { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public short? DATA_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? QUALIFICATION_DATE { get; set; }
        public int? QUALIFICATION_DELAYDATE { get; set; }
        public int? QUALIFICATION_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? STATISTICS_DATE { get; set; }
    }

    public partial class COOPMERCHANTS : TableObject<COOPMERCHANTS>
    {
        public COOPMERCHANTS() { }
        public COOPMERCHANTS(Transaction transaction) : base(transaction) { }
        public COOPMERCHANTS(TableObject other) : base(other) { }
        public int? COOPMERCHANTS_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public string COOPMERCHANTS_ADDRESS { get; set; }
        public string COOPMERCHANTS_BRAND { get; set; }
        public string COOPMERCHANTS_CODE { get; set; }
        public string COOPMERCHANTS_DESC { get; set; }
        public string COOPMERCHANTS_DRAWER { get; set; }
        public string COOPMERCHANTS_EN { get; set; }
        public string COOPMERCHANTS_LINKMAN { get; set; }
        public string COOPMERCHANTS_MOBILEPHONE { get; set; }
        public string COOPMERCHANTS_NAME { get; set; }
        public int? COOPMERCHANTS_NATURE { get; set; }
        public int? COOPMERCHANTS_PID { get; set; }
        public int? COOPMERCHANTS_STATE { get; set; }
        public string COOPMERCHANTS_TELEPHONE { get; set; }
        public string COOPMERCHANTS_TYPE { get; set; }
        public int? MERCHANTTYPE_ID { get; set; }
        public string MERCHANTTYPE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string TAXPAYER_IDENTIFYCODE { get; set; }
        public string COOPMERCHANTS_ID_Encrypt
        {
            get { return EncryptKey(COOPMERCHANTS_ID); }
            set { SetEncryptedKey(value); }
        }
    }

    public partial class COOPMERCHANTS_LINKER : TableObject<COOPMERCHANTS_LINKER>
    {
        public COOPMERCHANTS_LINKER() { }
        public COOPMERCHANTS_LINKER(Transaction transaction) : base(transaction) { }
        public COOPMERCHANTS_LINKER(TableObject other) : base(other) { }
        public int? COOPMERCHANTS_LINKER_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public string COOPMERCHANTS_DRAWER { get; set; }
        public int? COOPMERCHANTS_ID { get; set; }
        public string COOPMERCHANTS_LINKER_DESC { get; set; }
        public string LINKER_ADDRESS { get; set; }
        public string LINKER_MOBILEPHONE { get; set; }
        public string LINKER_NAME { get; set; }
        public short? LINKER_STATE { get; set; }
        public string LINKER_TELEPHONE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class COOPSHOP_RULE_ITEM : TableObject<COOPSHOP_RULE_ITEM>
    {
        public COOPSHOP_RULE_ITEM() { }
        public COOPSHOP_RULE_ITEM(Transaction transaction) : base(transaction) { }
        public COOPSHOP_RULE_ITEM(TableObject other) : base(other) { }
        public int? COOPSHOP_RULE_ITEM_ID { get; set; }
    }

    public partial class COUPON : TableObject<COUPON>
    {
        public COUPON() { }
        public COUPON(Transaction transaction) : base(transaction) { }
        public COUPON(TableObject other) : base(other) { }
        public int? COUPON_ID { get; set; }
        public string COOPSHOP_DESC { get; set; }
        public int? COOPSHOP_RULE_ID { get; set; }
        public double? COST_AMOUNT { get; set; }
        public string COUPON_DESC { get; set; }
        public int? COUPON_ISVALID { get; set; }
        public string COUPON_NAME { get; set; }
        public double? COUPON_POINT { get; set; }
        public int? COUPON_QUOTA { get; set; }
        public int? COUPON_TYPE { get; set; }
        public DateTime? END_TIME { get; set; }
        public int? LIMIT_COUNT { get; set; }
        public int? LIMIT_COUNT_PERDAY { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public int? PAY_METHOD { get; set; }
        public DateTime? START_TIME { get; set; }
        public int? TAKE_COUNT { get; set; }
        public double? USED_AMOUNT { get; set; }
        public int? USED_COUNT { get; set; }
        public string VALID_DAYS { get; set; }
        public DateTime? VALID_END_TIME { get; set; }
        public DateTime? VALID_START_TIME { get; set; }
        public int? VALID_TYPE { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public double? WITH_AMOUNT { get; set; }
    }

    public partial class COUPONRECORD : TableObject<COUPONRECORD>
    {
        public COUPONRECORD() { }
        public COUPONRECORD(Transaction transaction) : base(transaction) { }
        public COUPONRECORD(TableObject other) : base(other) { }
        public int? COUPONRECORD_ID { get; set; }
        public double? COUPON_PRICE { get; set; }
        public int? COUPON_SEND_ID { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SHOPCODE { get; set; }
        public int? UPDATEMEMBER_ID { get; set; }
        public string UPDATEMEMBER_NAME { get; set; }
    }

    public partial class COUPON_SEND : TableObject<COUPON_SEND>
    {
        public COUPON_SEND() { }
        public COUPON_SEND(Transaction transaction) : base(transaction) { }
        public COUPON_SEND(TableObject other) : base(other) { }
        public int? COUPON_SEND_ID { get; set; }
        public string COOPSHOP_DESC { get; set; }
        public int? COOPSHOP_RULE_ID { get; set; }
        public double? COST_AMOUNT { get; set; }
        public string COUPON_DESC { get; set; }
        public int? COUPON_ID { get; set; }
        public string COUPON_NAME { get; set; }
        public double? COUPON_POINT { get; set; }
        public int? COUPON_STATE { get; set; }
        public int? COUPON_TYPE { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public string CREATE_STAFF_NAME { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PAY_METHOD { get; set; }
        public string REDEEM_CODE { get; set; }
        public int? SEND_METHOD { get; set; }
        public string SEND_METHOD_TEXT { get; set; }
        public int? SEND_SALEBILL_ID { get; set; }
        public DateTime? UPDATE_DATE { get; set; }
        public int? UPDATE_STAFF_ID { get; set; }
        public string UPDATE_STAFF_NAME { get; set; }
        public double? USED_AMOUNT { get; set; }
        public DateTime? USED_DATE { get; set; }
        public DateTime? VALID_END_TIME { get; set; }
        public DateTime? VALID_START_TIME { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public double? WITH_AMOUNT { get; set; }
        public static class FieldName
        {
            public const string COUPON_SEND_ID = "COUPON_SEND_ID";
        }
    }

    public partial class DELIVERYBILL : TableObject<DELIVERYBILL>
    {
        public DELIVERYBILL() { }
        public DELIVERYBILL(Transaction transaction) : base(transaction) { }
        public DELIVERYBILL(TableObject other) : base(other) { }
        public int? DELIVERYBILL_ID { get; set; }
        public string MALLORDER_CODE { get; set; }
        public int? MALLORDER_ID { get; set; }
        public DateTime? ORDER_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public string RECEIVER_ADDRESS { get; set; }
        public string RECEIVER_DOORPLATE { get; set; }
        public string RECEIVER_NAME { get; set; }
        public short? RECEIVER_SEX { get; set; }
        public string RECEIVER_TEL { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
    }

    public partial class DELIVERYBILLDETAIL : TableObject<DELIVERYBILLDETAIL>
    {
        public DELIVERYBILLDETAIL() { }
        public DELIVERYBILLDETAIL(Transaction transaction) : base(transaction) { }
        public DELIVERYBILLDETAIL(TableObject other) : base(other) { }
        public int? DELIVERYBILLDETAIL_ID { get; set; }
        public int? DELIVERTYBILL_ID { get; set; }
        public string GOODS_CODE { get; set; }
        public int? GOODS_ID { get; set; }
        public string GOODS_NAME { get; set; }
        public string GOODS_RULE { get; set; }
        public string GOODS_UNIT { get; set; }
        public int? MALLORDERDETAIL_ID { get; set; }
        public string MALLORDER_CODE { get; set; }
        public int? MALLORDER_ID { get; set; }
        public double? ORDER_COUNT { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
    }

    public partial class IMAGE : TableObject<IMAGE>
    {
        public IMAGE() { }
        public IMAGE(Transaction transaction) : base(transaction) { }
        public IMAGE(TableObject other) : base(other) { }
        public int? IMAGE_ID { get; set; }
        public DateTime? IMAGE_DATE { get; set; }
        public int? IMAGE_INDEX { get; set; }
        public string IMAGE_PATH { get; set; }
        public string IMAGE_TITLE { get; set; }
        public short? IMAGE_TYPE { get; set; }
        public string IMAGE_URL { get; set; }
        public int? ISVALID { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public partial class MALLCOMMENT : TableObject<MALLCOMMENT>
    {
        public MALLCOMMENT() { }
        public MALLCOMMENT(Transaction transaction) : base(transaction) { }
        public MALLCOMMENT(TableObject other) : base(other) { }
        public int? MALLCOMMENT_ID { get; set; }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public int? ISANONYMOUS { get; set; }
        public int? ISVALID { get; set; }
        public string MALLCOMMENT_CONTENT { get; set; }
        public int? MALLCOMMENT_PID { get; set; }
        public double? MALLCOMMENT_SCORE { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public int? MEMBERSHIP_TYPE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public string SALEBILL_CODE { get; set; }
        public int? SALEBILL_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public string USER_UNIONID { get; set; }
        public string WECHAT_OPENID { get; set; }
    }

    public partial class MALLGOODS : TableObject<MALLGOODS>
    {
        public MALLGOODS() { }
        public MALLGOODS(Transaction transaction) : base(transaction) { }
        public MALLGOODS(TableObject other) : base(other) { }
        public int? MALLGOODS_ID { get; set; }
        public string MALLGOODS_CODE { get; set; }
        public string MALLGOODS_NAME { get; set; }
        public double? MALLGOODS_POINT { get; set; }
        public double? MALLGOODS_PURCHASEPRICE { get; set; }
        public double? MALLGOODS_RETAILPRICE { get; set; }
        public string MALLGOODS_RULE { get; set; }
        public int? MALLGOODS_SALE { get; set; }
        public int? MALLGOODS_STOCK { get; set; }
        public string MALLGOODS_UNIT { get; set; }
        public int? PAY_METHOD { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
    }

    public partial class OWNERUNIT : TableObject<OWNERUNIT>
    {
        public OWNERUNIT() { }
        public OWNERUNIT(Transaction transaction) : base(transaction) { }
        public OWNERUNIT(TableObject other) : base(other) { }
        public int? OWNERUNIT_ID { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public short? ISSUPPORTPOINT { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string OWNERUNIT_DESC { get; set; }
        public string OWNERUNIT_EN { get; set; }
        public string OWNERUNIT_GUID { get; set; }
        public string OWNERUNIT_ICO { get; set; }
        public int? OWNERUNIT_INDEX { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? OWNERUNIT_NATURE { get; set; }
        public int? OWNERUNIT_PID { get; set; }
        public short? OWNERUNIT_STATE { get; set; }
        public int? PROVINCE_BUSINESSCODE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
        public string OWNERUNIT_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>Sets subIds to the units of the list with all their sub-units (by OWNERUNIT_PID), from source, else from the
        /// rows that the clause (a condition) picks; validOnly keeps valid units.</summary>
        public void GetSubType(ref string subIds, string ids, string whereClause = "", bool validOnly = false, DataTable source = null)
        {
            subIds = SubTypeIds(ids, source, string.IsNullOrWhiteSpace(whereClause) ? "" : "WHERE " + whereClause, null, validOnly);
        }

        /// <summary>The owner unit of a province: the top unit (PID -1) of nature 1000 with that province business code; without one
        /// the object holds no row.</summary>
        public static OWNERUNIT GetOwnerUnitByProvinceCode(Transaction transaction, string provinceCode)
        {
            var ownerUnit = new OWNERUNIT(transaction);
            var rows = ownerUnit.FillDataTable("WHERE OWNERUNIT_PID = -1 AND OWNERUNIT_NATURE = 1000 AND PROVINCE_BUSINESSCODE = @code ORDER BY OWNERUNIT_ID",
                new Dictionary<string, object> { { "code", provinceCode } });
            if (rows.Rows.Count > 0) ownerUnit.Load(rows.Rows[0]);
            return ownerUnit;
        }
    }

    public partial class OWNERUNITDETAIL : TableObject<OWNERUNITDETAIL>
    {
        public OWNERUNITDETAIL() { }
        public OWNERUNITDETAIL(Transaction transaction) : base(transaction) { }
        public OWNERUNITDETAIL(TableObject other) : base(other) { }
        public int? OWNERUNITDETAIL_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string OWNERUNITDETAIL_DESC { get; set; }
        public string OWNERUNIT_ADDRESS { get; set; }
        public string OWNERUNIT_DRAWER { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_LINKMAN { get; set; }
        public string OWNERUNIT_LINKMANIDCARD { get; set; }
        public string OWNERUNIT_MOBILEPHONE { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? OWNERUNIT_NATURE { get; set; }
        public string OWNERUNIT_TELEPHONE { get; set; }
        public int? OWNERUNIT_TYPE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string TAXPAYER_IDENTIFYCODE { get; set; }
    }

    public partial class QUALIFICATION : TableObject<QUALIFICATION>
    {
        public QUALIFICATION() { }
        public QUALIFICATION(Transaction transaction) : base(transaction) { }
        public QUALIFICATION(TableObject other) : base(other) { }
        public int? QUALIFICATION_ID { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string ISSUING_AUTHORITY { get; set; }
        public int? ISSUING_DATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string QUALIFICATION_CODE { get; set; }
        public string QUALIFICATION_DESC { get; set; }
        public long? QUALIFICATION_ENDDATE { get; set; }
        public string QUALIFICATION_NAME { get; set; }
        public long? QUALIFICATION_STARTDATE { get; set; }
        public short? QUALIFICATION_STATE { get; set; }
        public short? QUALIFICATION_TYPE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
    }

    public partial class QUALIFICATION_HIS : TableObject<QUALIFICATION_HIS>
    {
        public QUALIFICATION_HIS() { }
        public QUALIFICATION_HIS(Transaction transaction) : base(transaction) { }
        public QUALIFICATION_HIS(TableObject other) : base(other) { }
        public int? QUALIFICATION_HIS_ID { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string ISSUING_AUTHORITY { get; set; }
        public int? ISSUING_DATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string QUALIFICATION_CODE { get; set; }
        public long? QUALIFICATION_DELAYDATE { get; set; }
        public string QUALIFICATION_DESC { get; set; }
        public long? QUALIFICATION_ENDDATE { get; set; }
        public int? QUALIFICATION_ID { get; set; }
        public string QUALIFICATION_NAME { get; set; }
        public long? QUALIFICATION_STARTDATE { get; set; }
        public short? QUALIFICATION_STATE { get; set; }
        public short? QUALIFICATION_TYPE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
    }

    public partial class RTAUTOTYPE : TableObject<RTAUTOTYPE>
    {
        public RTAUTOTYPE() { }
        public RTAUTOTYPE(Transaction transaction) : base(transaction) { }
        public RTAUTOTYPE(TableObject other) : base(other) { }
        public int? RTAUTOTYPE_ID { get; set; }
    }

    public partial class RTCOOPMERCHANTS : TableObject<RTCOOPMERCHANTS>
    {
        public RTCOOPMERCHANTS() { }
        public RTCOOPMERCHANTS(Transaction transaction) : base(transaction) { }
        public RTCOOPMERCHANTS(TableObject other) : base(other) { }
        public int? RTCOOPMERCHANTS_ID { get; set; }
        public int? BUSINESS_BRAND { get; set; }
        public int? BUSINESS_TRADE { get; set; }
        public int? COOPMERCHANTS_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public partial class RTOWNERUNIT : TableObject<RTOWNERUNIT>
    {
        public RTOWNERUNIT() { }
        public RTOWNERUNIT(Transaction transaction) : base(transaction) { }
        public RTOWNERUNIT(TableObject other) : base(other) { }
        public int? RTOWNERUNIT_ID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
    }

    public partial class RTQUALIFICATION : TableObject<RTQUALIFICATION>
    {
        public RTQUALIFICATION() { }
        public RTQUALIFICATION(Transaction transaction) : base(transaction) { }
        public RTQUALIFICATION(TableObject other) : base(other) { }
        public int? RTQUALIFICATION_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? QUALIFICATION_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public partial class SUPPLIER : TableObject<SUPPLIER>
    {
        public SUPPLIER() { }
        public SUPPLIER(Transaction transaction) : base(transaction) { }
        public SUPPLIER(TableObject other) : base(other) { }
        public int? SUPPLIER_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public int? MERCHANTTYPE_ID { get; set; }
        public string MERCHANTTYPE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string SUPPLIER_ADDRESS { get; set; }
        public string SUPPLIER_CODE { get; set; }
        public string SUPPLIER_DESC { get; set; }
        public string SUPPLIER_DRAWER { get; set; }
        public string SUPPLIER_EMAIL { get; set; }
        public string SUPPLIER_EN { get; set; }
        public string SUPPLIER_FAX { get; set; }
        public string SUPPLIER_LINKMAN { get; set; }
        public string SUPPLIER_MOBILE { get; set; }
        public string SUPPLIER_MOBILEPHONE { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public int? SUPPLIER_NATURE { get; set; }
        public int? SUPPLIER_PID { get; set; }
        public int? SUPPLIER_STATE { get; set; }
        public string SUPPLIER_TELEPHONE { get; set; }
        public string SUPPLIER_TYPE { get; set; }
        public string TAXPAYER_IDENTIFYCODE { get; set; }
    }

    public partial class USERDEFINEDTYPE : TableObject<USERDEFINEDTYPE>
    {
        public USERDEFINEDTYPE() { }
        public USERDEFINEDTYPE(Transaction transaction) : base(transaction) { }
        public USERDEFINEDTYPE(TableObject other) : base(other) { }
        public int? USERDEFINEDTYPE_ID { get; set; }

        /// <summary>Sets subIds to the types of the list with all their sub-types (by USERDEFINEDTYPE_PID).</summary>
        public void GetSubType(ref string subIds, string ids)
        {
            subIds = SubTypeIds(ids, null);
        }
    }
}
