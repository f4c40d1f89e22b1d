// Stand-in for the framework's generated table classes of MOBILESERVICE_PLATFORM (SuperMap.RealEstate.MobileServicePlatform.Business, .Interface).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using System.Linq;

namespace SuperMap.RealEstate.MobileServicePlatform.Business
{
    public class MEMBERSHIP : TableObject<MEMBERSHIP>
    {
        public MEMBERSHIP() { }
        public MEMBERSHIP(Transaction transaction) : base(transaction) { }
        public MEMBERSHIP(TableObject other) : base(other) { }
        public double? ACCOUNT_BALANCE { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? EXTERNALMEMBER_ID { get; set; }
        public string MEMBERSHIP_ADDRESS { get; set; }
        public string MEMBERSHIP_CARD { get; set; }
        public string MEMBERSHIP_HEADIMAGEURL { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public int? MEMBERSHIP_LEVEL { get; set; }
        public string MEMBERSHIP_MOBILEPHONE { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public double? MEMBERSHIP_POINT { get; set; }
        public short? MEMBERSHIP_SEX { get; set; }
        public short? MEMBERSHIP_STATE { get; set; }
        public int? MEMBERSHIP_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? RECOMMEND_ID { get; set; }
        public string RTWECHATPUSH_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public SuperMap.RealEstate.MobileServicePlatform.Interface.TableSchema_MEMBERSHIP TableSchema { get { return new SuperMap.RealEstate.MobileServicePlatform.Interface.TableSchema_MEMBERSHIP(); } }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public string MEMBERSHIP_ID_Encrypt { set { SetEncryptedKey(value); } }
        public static class FieldName
        {
            public const string MEMBERSHIP_ID = "MEMBERSHIP_ID";
        }
    }

    public class APPMANAGE : TableObject<APPMANAGE>
    {
        public APPMANAGE() { }
        public APPMANAGE(Transaction transaction) : base(transaction) { }
        public APPMANAGE(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public string ANDROID_APPSIGN { get; set; }
        public string ANDROID_PACKAGENAME { get; set; }
        public string APP_NAME { get; set; }
        public string APPGUID { get; set; }
        public string APPMANAGE_DESC { get; set; }
        public int? APPMANAGE_ID { get; set; }
        public string BUNDLE_ID { get; set; }
        public string BUNDLE_TESTID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string UNIVERSAL_LINK { get; set; }
    }

    public class APPLETMENU : TableObject<APPLETMENU>
    {
        public APPLETMENU() { }
        public APPLETMENU(Transaction transaction) : base(transaction) { }
        public APPLETMENU(TableObject other) : base(other) { }
        public string APPLETMENU_DESC { get; set; }
        public string APPLETMENU_HOMEURL { get; set; }
        public int? APPLETMENU_ID { get; set; }
        public string APPLETMENU_IMAGEDEFAULT { get; set; }
        public string APPLETMENU_IMAGEPATH { get; set; }
        public int? APPLETMENU_INDEX { get; set; }
        public string APPLETMENU_NAME { get; set; }
        public short? APPLETMENU_STATE { get; set; }
        public int? MODULE_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public class APPLETROUTE : TableObject<APPLETROUTE>
    {
        public APPLETROUTE() { }
        public APPLETROUTE(Transaction transaction) : base(transaction) { }
        public APPLETROUTE(TableObject other) : base(other) { }
        public int? APPLET_ID { get; set; }
        public short? APPLET_TYPE { get; set; }
        public string APPLETROUTE_DESC { get; set; }
        public int? APPLETROUTE_ID { get; set; }
        public int? APPLETROUTE_INDEX { get; set; }
        public string APPLETROUTE_NAME { get; set; }
        public int? APPLETROUTE_PID { get; set; }
        public short? APPLETROUTE_STATE { get; set; }
        public short? APPLETROUTE_TYPE { get; set; }
        public string APPLETROUTE_VALUE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public class MODULETYPE : TableObject<MODULETYPE>
    {
        public MODULETYPE() { }
        public MODULETYPE(Transaction transaction) : base(transaction) { }
        public MODULETYPE(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public string APPGUID { get; set; }
        public int? APPMANAGE_ID { get; set; }
        public string MODULETYPE_CODE { get; set; }
        public string MODULETYPE_DESC { get; set; }
        public int? MODULETYPE_ID { get; set; }
        public int? MODULETYPE_INDEX { get; set; }
        public string MODULETYPE_NAME { get; set; }
        public short? MODULETYPE_STATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
    }

    public class MBWA : TableObject<MBWA>
    {
        public MBWA() { }
        public MBWA(Transaction transaction) : base(transaction) { }
        public MBWA(TableObject other) : base(other) { }
        public string IMAGE_ID { get; set; }
        public int? MBWA_ID { get; set; }
        public int? PROCESSMODE { get; set; }
    }

    public class IMAGE : TableObject<IMAGE>
    {
        public IMAGE() { }
        public IMAGE(Transaction transaction) : base(transaction) { }
        public IMAGE(TableObject other) : base(other) { }
        public DateTime? IMAGE_DATE { get; set; }
        public int? IMAGE_ID { get; set; }
        public int? IMAGE_INDEX { get; set; }
        public string IMAGE_PATH { get; set; }
        public string IMAGE_TITLE { get; set; }
        public short? IMAGE_TYPE { get; set; }
        public string IMAGE_URL { get; set; }
        public int? ISVALID { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public class WECHATAPPSIGN : TableObject<WECHATAPPSIGN>
    {
        public WECHATAPPSIGN() { }
        public WECHATAPPSIGN(Transaction transaction) : base(transaction) { }
        public WECHATAPPSIGN(TableObject other) : base(other) { }
        public string APPGUID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public string WECHATAPP_APPSECRET { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
        public static class FieldName
        {
            public const string WECHATAPP_APPID = "WECHATAPP_APPID";
        }
    }

    public class SALEBILL : TableObject<SALEBILL>
    {
        public SALEBILL() { }
        public SALEBILL(Transaction transaction) : base(transaction) { }
        public SALEBILL(TableObject other) : base(other) { }
        public int? COMMENT_STATE { get; set; }
        public double? CONSUME_SCORE { get; set; }
        public double? COST_AMOUNT { get; set; }
        public double? COUPON_AMOUNT { get; set; }
        public int? COUPON_ID { get; set; }
        public int? COUPON_SEND_ID { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public double? ORDER_AMOUNT { get; set; }
        public DateTime? ORDER_DATE { get; set; }
        public string ORDER_PERSON { get; set; }
        public string ORDER_PERSONTEL { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PACK_TYPE { get; set; }
        public double? PAY_AMOUNT { get; set; }
        public int? PAY_METHOD { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? RECORD_COUNT { get; set; }
        public DateTime? RESERVATION_DATE { get; set; }
        public DateTime? RESERVATION_ENDDATE { get; set; }
        public string SALEBILL_CODE { get; set; }
        public string SALEBILL_DESC { get; set; }
        public int? SALEBILL_ID { get; set; }
        public int? SALEBILL_STATE { get; set; }
        public int? SALEBILL_TYPE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public string TABLE_NUMBER { get; set; }
        public string TAKE_NUMBER { get; set; }
        public int? TAKE_TYPE { get; set; }
        public double? TOTAL_COUNT { get; set; }
        public string WECHAT_OPENID { get; set; }
        public string WECHAT_UNIONID { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class SALEDETAIL : TableObject<SALEDETAIL>
    {
        public SALEDETAIL() { }
        public SALEDETAIL(Transaction transaction) : base(transaction) { }
        public SALEDETAIL(TableObject other) : base(other) { }
        public int? SALEDETAIL_ID { get; set; }
        public decimal? AVERAGE_PRICE { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_CODE { get; set; }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_RULE { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public double? CONSUME_POINT { get; set; }
        public decimal? COST_AMOUNT { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public decimal? ORDER_AMOUNT { get; set; }
        public int? ORDER_COUNT { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? SALEBILL_ID { get; set; }
        public short? SALEDETAIL_STATE { get; set; }
    }

    public class MEMBERADDRESS : TableObject<MEMBERADDRESS>
    {
        public MEMBERADDRESS() { }
        public MEMBERADDRESS(Transaction transaction) : base(transaction) { }
        public MEMBERADDRESS(TableObject other) : base(other) { }
        public string ADDRESS { get; set; }
        public string DOORPLATE { get; set; }
        public int? ISDEFAULT { get; set; }
        public int? ISVALID { get; set; }
        public int? MEMBERADDRESS_ID { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string MOBILEPHONE { get; set; }
        public string RECEIVE_CITY { get; set; }
        public string RECEIVE_COUNTY { get; set; }
        public string RECEIVE_PROVINCE { get; set; }
        public int? TAGTYPE { get; set; }
        public string USER_NAME { get; set; }
        public short? USER_SEX { get; set; }
        public string MEMBERADDRESS_ID_Encrypt { set { SetEncryptedKey(value); } }
        public static class FieldName
        {
            public const string MEMBERADDRESS_ID = "MEMBERADDRESS_ID";
        }
    }

    public class MODULE : TableObject<MODULE>
    {
        public MODULE() { }
        public MODULE(Transaction transaction) : base(transaction) { }
        public MODULE(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public string MODULE_CODE { get; set; }
        public string MODULE_DESC { get; set; }
        public string MODULE_GUID { get; set; }
        public int? MODULE_ID { get; set; }
        public int? MODULE_INDEX { get; set; }
        public string MODULE_NAME { get; set; }
        public string MODULE_PGUID { get; set; }
        public short? MODULE_STATE { get; set; }
        public string MODULE_URL { get; set; }
        public int? MODULETYPE_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class MODULEAUTHORITY : TableObject<MODULEAUTHORITY>
    {
        public MODULEAUTHORITY() { }
        public MODULEAUTHORITY(Transaction transaction) : base(transaction) { }
        public MODULEAUTHORITY(TableObject other) : base(other) { }
        public int? MODULEAUTHORITY_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public int? MODULE_ID { get; set; }
        public int? MODULEAUTHORITY_STATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public class MODULECONFIG : TableObject<MODULECONFIG>
    {
        public MODULECONFIG() { }
        public MODULECONFIG(Transaction transaction) : base(transaction) { }
        public MODULECONFIG(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public string DOMAIN { get; set; }
        public string MODULE_GUID { get; set; }
        public int? MODULE_ID { get; set; }
        public string MODULECONFIG_DESC { get; set; }
        public int? MODULECONFIG_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? Operation_Type { get; set; }
        public string OPERATION_TYPE_TEXT { get; set; }
        public string PAGEPATH { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string PROVINCE_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
    }

    public class OWNERSERVERPART : TableObject<OWNERSERVERPART>
    {
        public OWNERSERVERPART() { }
        public OWNERSERVERPART(Transaction transaction) : base(transaction) { }
        public OWNERSERVERPART(TableObject other) : base(other) { }
        public int? AUTOTYPE_ID { get; set; }
        public string AUTOTYPE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERSERVERPART_ID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_BUSINESSCODE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPART_HOSTID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class OWNERSERVERPARTSHOP : TableObject<OWNERSERVERPARTSHOP>
    {
        public OWNERSERVERPARTSHOP() { }
        public OWNERSERVERPARTSHOP(Transaction transaction) : base(transaction) { }
        public OWNERSERVERPARTSHOP(TableObject other) : base(other) { }
        public int? AUTOTYPE_ID { get; set; }
        public string AUTOTYPE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERSERVERPARTSHOP_ID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_BUSINESSCODE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPART_HOSTID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class SERVERPART : TableObject<SERVERPART>
    {
        public SERVERPART() { }
        public SERVERPART(Transaction transaction) : base(transaction) { }
        public SERVERPART(TableObject other) : base(other) { }
        public string PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPART_HOSTID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? SERVERPART_INDEX { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SPREGIONTYPE_ID { get; set; }
    }

    public class SERVERPARTSHOP : TableObject<SERVERPARTSHOP>
    {
        public SERVERPARTSHOP() { }
        public SERVERPARTSHOP(Transaction transaction) : base(transaction) { }
        public SERVERPARTSHOP(TableObject other) : base(other) { }
        public int? SERVERPART_ID { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
    }

    public class SERVERPARTSELLER : TableObject<SERVERPARTSELLER>
    {
        public SERVERPARTSELLER() { }
        public SERVERPARTSELLER(Transaction transaction) : base(transaction) { }
        public SERVERPARTSELLER(TableObject other) : base(other) { }
        public int? SERVERPARTSELLER_ID { get; set; }
        public int? SELLER_ID { get; set; }
    }

    public class USER : TableObject<USER>
    {
        public USER() { }
        public USER(Transaction transaction) : base(transaction) { }
        public USER(TableObject other) : base(other) { }
        public int? USER_ID { get; set; }
        public string USER_NAME { get; set; }
    }

    public class RTPASSPORTINFO : TableObject<RTPASSPORTINFO>
    {
        public RTPASSPORTINFO() { }
        public RTPASSPORTINFO(Transaction transaction) : base(transaction) { }
        public RTPASSPORTINFO(TableObject other) : base(other) { }
        public int? RTPASSPORTINFO_ID { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string RTPASSPORTINFO_DESC { get; set; }
        public int? USER_ID { get; set; }
        public string USER_NAME { get; set; }
        public string USER_PASSPORT { get; set; }
    }

    public class RTWECHATAPP : TableObject<RTWECHATAPP>
    {
        public RTWECHATAPP() { }
        public RTWECHATAPP(Transaction transaction) : base(transaction) { }
        public RTWECHATAPP(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string NICK_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string PHONE_NUMBER { get; set; }
        public int? RTWECHATAPP_ID { get; set; }
        public int? RTWECHATAPP_STATE { get; set; }
        public string USER_AVATARURL { get; set; }
        public string USER_CITY { get; set; }
        public string USER_COUNTRY { get; set; }
        public short? USER_GENDER { get; set; }
        public string USER_PROVINCE { get; set; }
        public string USER_UNIONID { get; set; }
        public string WECHATAPP_OPENID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
    }

    public class RTWECHATPUSH : TableObject<RTWECHATPUSH>
    {
        public RTWECHATPUSH() { }
        public RTWECHATPUSH(Transaction transaction) : base(transaction) { }
        public RTWECHATPUSH(TableObject other) : base(other) { }
        public string MOBILEPHONE_NUMBER { get; set; }
        public string NICK_NAME { get; set; }
        public int? RTWECHATPUSH_ID { get; set; }
        public string USER_NAME { get; set; }
        public string WECHAT_OPENID { get; set; }
    }

    public class RTWECAHTPUSHDTAIL : TableObject<RTWECAHTPUSHDTAIL>
    {
        public RTWECAHTPUSHDTAIL() { }
        public RTWECAHTPUSHDTAIL(Transaction transaction) : base(transaction) { }
        public RTWECAHTPUSHDTAIL(TableObject other) : base(other) { }
        public int? RTWECAHTPUSHDTAIL_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? GROUP_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string PUSH_MODULE { get; set; }
        public short? RTWECAHTPUSHDTAIL_STATE { get; set; }
        public int? RTWECHATPUSH_ID { get; set; }
        public string SERVERPART_IDS { get; set; }
        public string STAFF_NAME { get; set; }
        public string WECHAT_OPENID { get; set; }
        public string RTWECAHTPUSHDTAIL_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public class PUSHMODULE : TableObject<PUSHMODULE>
    {
        public PUSHMODULE() { }
        public PUSHMODULE(Transaction transaction) : base(transaction) { }
        public PUSHMODULE(TableObject other) : base(other) { }
        public int? PUSHMODULE_ID { get; set; }
        public string PUSHMODULE_CODE { get; set; }
        public string PUSHMODULE_NAME { get; set; }
    }

    public class WECHATPUBLICSIGN : TableObject<WECHATPUBLICSIGN>
    {
        public WECHATPUBLICSIGN() { }
        public WECHATPUBLICSIGN(Transaction transaction) : base(transaction) { }
        public WECHATPUBLICSIGN(TableObject other) : base(other) { }
        public int? OWNERUNIT_ID { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string WECHAT_APPID { get; set; }
        public string WECHAT_APPSECRET { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
        public string WECHATPUBLICSIGN_NAME { get; set; }
    }

    public class MALLORDER : TableObject<MALLORDER>
    {
        public MALLORDER() { }
        public MALLORDER(Transaction transaction) : base(transaction) { }
        public MALLORDER(TableObject other) : base(other) { }
        public double? CONSUME_SCORE { get; set; }
        public decimal? COUPON_AMOUNT { get; set; }
        public int? COUPON_ID { get; set; }
        public int? COUPON_SEND_ID { get; set; }
        public string MALLORDER_CODE { get; set; }
        public int? MALLORDER_ID { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public double? ORDER_AMOUNT { get; set; }
        public DateTime? ORDER_DATE { get; set; }
        public string ORDER_DESC { get; set; }
        public string ORDER_PERSON { get; set; }
        public int? ORDER_STATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public double? PAY_AMOUNT { get; set; }
        public int? PAY_METHOD { get; set; }
        public int? RECOMMEND_ID { get; set; }
        public string RECOMMEND_NAME { get; set; }
        public double? TOTAL_COUNT { get; set; }
        public string WECHAT_OPENID { get; set; }
        public string WECHAT_UNIONID { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class MALLORDERDETAIL : TableObject<MALLORDERDETAIL>
    {
        public MALLORDERDETAIL() { }
        public MALLORDERDETAIL(Transaction transaction) : base(transaction) { }
        public MALLORDERDETAIL(TableObject other) : base(other) { }
        public double? COST_AMOUNT { get; set; }
        public string GOODS_CODE { get; set; }
        public double? GOODS_COST { get; set; }
        public int? GOODS_ID { get; set; }
        public string GOODS_NAME { get; set; }
        public double? GOODS_PRICE { get; set; }
        public string GOODS_RULE { get; set; }
        public double? GOODS_SCORE { get; set; }
        public string GOODS_UNIT { get; set; }
        public int? MALLORDER_ID { get; set; }
        public int? MALLORDERDETAIL_ID { get; set; }
        public int? MALLORDERDETAIL_STATE { get; set; }
        public double? ORDER_AMOUNT { get; set; }
        public double? ORDER_COUNT { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public double? PAY_AMOUNT { get; set; }
        public double? PAY_SCORE { get; set; }
        public int? RECOMMEND_ID { get; set; }
        public string RECOMMEND_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
    }

    public class SALEADDRESS : TableObject<SALEADDRESS>
    {
        public SALEADDRESS() { }
        public SALEADDRESS(Transaction transaction) : base(transaction) { }
        public SALEADDRESS(TableObject other) : base(other) { }
        public int? SALEADDRESS_ID { get; set; }
        public string ADDRESS { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public string DOORPLATE { get; set; }
        public int? ISVALID { get; set; }
        public string MOBILEPHONE { get; set; }
        public int? SALEBILL_ID { get; set; }
        public string USER_NAME { get; set; }
        public short? USER_SEX { get; set; }
        public static class FieldName
        {
            public const string SALEBILL_ID = "SALEBILL_ID";
        }
    }

    public class PAYRECORD : TableObject<PAYRECORD>
    {
        public PAYRECORD() { }
        public PAYRECORD(Transaction transaction) : base(transaction) { }
        public PAYRECORD(TableObject other) : base(other) { }
        public int? PAYRECORD_ID { get; set; }
        public string CHANNEL_TYPE { get; set; }
        public DateTime? END_DATE { get; set; }
        public double? FACTAMOUNT { get; set; }
        public string MOBILEORDER_CODE { get; set; }
        public double? OFFPRICE { get; set; }
        public double? ORDER_AMOUNT { get; set; }
        public DateTime? ORDER_DATE { get; set; }
        public DateTime? PAY_DATE { get; set; }
        public string PAY_STATE { get; set; }
        public string PAYRECORD_DESC { get; set; }
        public string SALEBILL_CODE { get; set; }
        public static class FieldName
        {
            public const string SALEBILL_CODE = "SALEBILL_CODE";
        }
    }

    public class POINTCHANGELOG : TableObject<POINTCHANGELOG>
    {
        public POINTCHANGELOG() { }
        public POINTCHANGELOG(Transaction transaction) : base(transaction) { }
        public POINTCHANGELOG(TableObject other) : base(other) { }
        public int? POINTCHANGELOG_ID { get; set; }
        public string BUSINESS_DESC { get; set; }
        public int? BUSINESS_ID { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public double? CURRENT_POINT { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
    }

    public class POINTRECORD : TableObject<POINTRECORD>
    {
        public POINTRECORD() { }
        public POINTRECORD(Transaction transaction) : base(transaction) { }
        public POINTRECORD(TableObject other) : base(other) { }
        public int? POINTRECORD_ID { get; set; }
        public int? CONSUMPTIONRECORD_ID { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public double? CURRENT_POINT { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public double? MEMBERSHIP_POINT { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? POINT_SOURCE { get; set; }
        public int? POINT_TYPE { get; set; }
        public string POINTRECORD_DESC { get; set; }
        public string PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class MEMBERSHIPSIGN : TableObject<MEMBERSHIPSIGN>
    {
        public MEMBERSHIPSIGN() { }
        public MEMBERSHIPSIGN(Transaction transaction) : base(transaction) { }
        public MEMBERSHIPSIGN(TableObject other) : base(other) { }
        public double? ACCUMULATED_POINT { get; set; }
        public int? BONUS_POINT { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public DateTime? MEMBERSHIPSIGN_DATE { get; set; }
        public int? MEMBERSHIPSIGN_ID { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class BEHAVIORRECORD : TableObject<BEHAVIORRECORD>
    {
        public BEHAVIORRECORD() { }
        public BEHAVIORRECORD(Transaction transaction) : base(transaction) { }
        public BEHAVIORRECORD(TableObject other) : base(other) { }
        public DateTime? BEHAVIORRECORD_DATE { get; set; }
        public string BEHAVIORRECORD_DESC { get; set; }
        public int? BEHAVIORRECORD_ID { get; set; }
        public int? BEHAVIORRECORD_TYPE { get; set; }
        public DateTime? CLOSE_DATE { get; set; }
        public int? DURATION { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string MEMBERSHIP_MOBILEPHONE { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public string VISIT_CHANNELS { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public string WECHATAPP_MOULD { get; set; }
        public string WECHATAPP_ROUTE { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class CONSUMPTIONRECORD : TableObject<CONSUMPTIONRECORD>
    {
        public CONSUMPTIONRECORD() { }
        public CONSUMPTIONRECORD(Transaction transaction) : base(transaction) { }
        public CONSUMPTIONRECORD(TableObject other) : base(other) { }
        public double? CONSUME_AMOUNT { get; set; }
        public double? CONSUME_SCORE { get; set; }
        public DateTime? CONSUMPTIONRECORD_DATE { get; set; }
        public string CONSUMPTIONRECORD_DESC { get; set; }
        public int? CONSUMPTIONRECORD_ID { get; set; }
        public int? CONSUMPTIONRECORD_STATE { get; set; }
        public int? CONSUMPTIONRECORD_TYPE { get; set; }
        public double? COUPON_AMOUNT { get; set; }
        public int? COUPON_ID { get; set; }
        public int? COUPON_SEND_ID { get; set; }
        public double? CURRENT_SCORE { get; set; }
        public string MACHINECODE { get; set; }
        public string MEMBERSHIP_CARD { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public double? PAY_AMOUNT { get; set; }
        public string PLATFORM_CODE { get; set; }
        public string PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public string TICKET_CODE { get; set; }
        public static class FieldName
        {
            public const string TICKET_CODE = "TICKET_CODE";
        }
    }

    public class AUTOTYPE : TableObject<AUTOTYPE>
    {
        public AUTOTYPE() { }
        public AUTOTYPE(Transaction transaction) : base(transaction) { }
        public AUTOTYPE(TableObject other) : base(other) { }
        public DateTime? ADDTIME { get; set; }
        public string AUTOTYPE_CODE { get; set; }
        public DateTime? AUTOTYPE_DATE { get; set; }
        public int? AUTOTYPE_ID { get; set; }
        public int? AUTOTYPE_INDEX { get; set; }
        public string AUTOTYPE_NAME { get; set; }
        public int? AUTOTYPE_PID { get; set; }
        public string AUTOTYPE_STAFF { get; set; }
        public int? AUTOTYPE_TYPEID { get; set; }
        public string AUTOTYPE_TYPENAME { get; set; }
        public int? AUTOTYPE_VALID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class GROUPPUSHDETAIL : TableObject<GROUPPUSHDETAIL>
    {
        public GROUPPUSHDETAIL() { }
        public GROUPPUSHDETAIL(Transaction transaction) : base(transaction) { }
        public GROUPPUSHDETAIL(TableObject other) : base(other) { }
        public int? GROUPPUSHDETAIL_ID { get; set; }
        public string PUSH_TITLE { get; set; }
        public string PUSH_FIRSTCONTENT { get; set; }
        public string PUSH_SECONDCONTENT { get; set; }
        public string PUSH_THIRDCONTENT { get; set; }
        public string PUSH_FOURTHCONTENT { get; set; }
        public string PUSH_FIFTHCONTENT { get; set; }
        public string PUSH_LASTCONTENT { get; set; }
    }

    public static class CommonHelper
    {
        /// <summary>The public accounts (T_WECHATPUBLICSIGN) of a province, in the order they were added.</summary>
        public static DataTable GetWeChatPublicByProvinceCode(Transaction transaction, string provinceCode)
        {
            return new WECHATPUBLICSIGN(transaction).FillDataTable("WHERE PROVINCE_CODE = @province ORDER BY WECHATPUBLICSIGN_ID",
                new Dictionary<string, object> { { "province", provinceCode } });
        }

        /// <summary>The rows of page pageIndex (from 1, pageSize rows a page) in the table's view order; every row when either is below 1.</summary>
        public static DataTable GetDataTableWithPageSize(DataTable table, int pageSize, int pageIndex)
        {
            DataTable ordered = table.DefaultView.ToTable();
            if (pageSize < 1 || pageIndex < 1) return ordered;
            DataTable page = ordered.Clone();
            foreach (DataRow row in ordered.Rows.Cast<DataRow>().Skip((pageIndex - 1) * pageSize).Take(pageSize)) page.ImportRow(row);
            return page;
        }
    }
}

namespace SuperMap.RealEstate.MobileServicePlatform.Interface
{
    public sealed class TableSchema_RTPASSPORTINFO
    {
        public const string MEMBERSHIP_ID = "MEMBERSHIP_ID";
        public const string PROVINCE_CODE = "PROVINCE_CODE";
    }

    public sealed class TableSchema_CONSUMPTIONRECORD
    {
        public const string TICKET_CODE = "TICKET_CODE";
    }

    public sealed class TableSchema_MEMBERADDRESS
    {
        public const string MEMBERSHIP_ID = "MEMBERSHIP_ID";
    }

    public sealed class TableSchema_MEMBERSHIP
    {
        public string MEMBERSHIP_CARD { get { return "MEMBERSHIP_CARD"; } }
        public string MEMBERSHIP_MOBILEPHONE { get { return "MEMBERSHIP_MOBILEPHONE"; } }
        public string EXTERNALMEMBER_ID { get { return "EXTERNALMEMBER_ID"; } }
        public string MEMBERSHIP_STATE { get { return "MEMBERSHIP_STATE"; } }
    }
}
