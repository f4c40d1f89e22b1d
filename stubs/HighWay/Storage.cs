// Stand-in for the framework's generated table classes (and their models, schemas and helpers) of SuperMap.RealEstate.HighWay.Storage.*.
using System;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.HighWay.Storage.Business
{
    public partial class SERVERPART : TableObject<SERVERPART>
    {
        /// <summary>
        /// Declares row classes for tables of the storage schema in the same shape as the
        /// sales-data ones: nullable auto-properties for the columns and three constructors that
        /// pass a Transaction or another TableObject to the base. Most classes derive from
        /// TableObject&lt;T&gt; directly. Business.CASHWORKER, Business.COMMODITY and
        /// Business.COMMODITYTYPE hold only constructors and get their columns from the abstract
        /// References class of the same name, whose TableObject type argument is the Business class
        /// itself. COMMODITY, APPROVED and MODIFYFROMSTORAGE also list BusinessModelLogging, whose
        /// Model, ServiceClient and TableSchema type arguments are empty classes here. The
        /// OperationTypes enum has no members.
        /// </summary>
        public SERVERPART() { }
        public SERVERPART(Transaction transaction) : base(transaction) { }
        public SERVERPART(TableObject other) : base(other) { }
        public int? SERVERPART_ID { get; set; }
        public double? BUSINESSAREA { get; set; }
        public int? CITY_CODE { get; set; }
        public int? COUNTY_CODE { get; set; }
        public double? DAYINCAR { get; set; }
        public string EXPRESSWAY_NAME { get; set; }
        public int? FIELDENUM_ID { get; set; }
        public double? FLOORAREA { get; set; }
        public string HKBL { get; set; }
        public string MANAGERCOMPANY { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string OWNEDCOMPANY { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string PROVINCE_NAME { get; set; }
        public int? REGIONTYPE_ID { get; set; }
        public string REGIONTYPE_NAME { get; set; }
        public long? SELLERCOUNT { get; set; }
        public string SERVERPART_ADDRESS { get; set; }
        public double? SERVERPART_AREA { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPART_DESC { get; set; }
        public int? SERVERPART_INDEX { get; set; }
        public string SERVERPART_INFO { get; set; }
        public string SERVERPART_IPADDRESS { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SERVERPART_TEL { get; set; }
        public int? SERVERPART_TYPE { get; set; }
        public decimal? SERVERPART_X { get; set; }
        public decimal? SERVERPART_Y { get; set; }
        public double? SHAREAREA { get; set; }
        public string SHORTNAME { get; set; }
        public int? SPREGIONTYPE_ID { get; set; }
        public int? SPREGIONTYPE_INDEX { get; set; }
        public string SPREGIONTYPE_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public DateTime? STARTDATE { get; set; }
        public string STATISTICS_TYPE { get; set; }
        public short? STATISTIC_TYPE { get; set; }
        public int? TOTALPARKING { get; set; }
        public int? ISVALID { get; set; }
        public string SHOPTRADE { get; set; }
    }

    public partial class SERVERPARTSHOP : TableObject<SERVERPARTSHOP>
    {
        public SERVERPARTSHOP() { }
        public SERVERPARTSHOP(Transaction transaction) : base(transaction) { }
        public SERVERPARTSHOP(TableObject other) : base(other) { }
        public int? SERVERPARTSHOP_ID { get; set; }
        public short? APPROVAL_TYPE { get; set; }
        public short? AUDIT_UPLOADSTATE { get; set; }
        public string BRAND_NAME { get; set; }
        public double? BUSINESSAREA { get; set; }
        public short? BUSINESS_BRAND { get; set; }
        public DateTime? BUSINESS_DATE { get; set; }
        public DateTime? BUSINESS_ENDDATE { get; set; }
        public short? BUSINESS_NATURE { get; set; }
        public short? BUSINESS_REGION { get; set; }
        public short? BUSINESS_STATE { get; set; }
        public string BUSINESS_TRADE { get; set; }
        public string BUSINESS_TRADENAME { get; set; }
        public short? BUSINESS_TYPE { get; set; }
        public string BUSINESS_UNIT { get; set; }
        public string BUS_STARTDATE { get; set; }
        public short? INSALES_TYPE { get; set; }
        public int? ISVALID { get; set; }
        public string LINKMAN { get; set; }
        public string LINKMAN_MOBILE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public short? RECORD_DISCOUNT { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string REGISTERCOMPACT_NAME { get; set; }
        public short? REVENUE_INCLUDE { get; set; }
        public short? REVENUE_UPLOADSTATE { get; set; }
        public double? ROYALTYRATE { get; set; }
        public int? SALEAMOUNT_LIMIT { get; set; }
        public int? SALECOUNT_LIMIT { get; set; }
        public int? SELLER_ID { get; set; }
        public string SELLER_NAME { get; set; }
        public string SERVERPARTSHOP_DESC { get; set; }
        public decimal? SERVERPARTSHOP_INDEX { get; set; }
        public string SERVERPART_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public short? SETTLINGACCOUNTS { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public int? SHOPREGION { get; set; }
        public string SHOPSHORTNAME { get; set; }
        public string SHOPTRADE { get; set; }
        public double? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string STATISTICS_TYPE { get; set; }
        public short? STATISTIC_TYPE { get; set; }
        public short? STOREHOUSE_TYPE { get; set; }
        public string TOPPERSON { get; set; }
        public string TOPPERSON_MOBILE { get; set; }
        public short? TRANSFER_TYPE { get; set; }
        public short? UNIFORMMANAGE_TYPE { get; set; }
        public int? COMMISSION_TYPE { get; set; }
        public int? PERMISSIONAPPLY_ID { get; set; }
        public int? SPREGIONTYPE_ID { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? BUSINESS_ORISTATE { get; set; }
    }

    public partial class SHOPCOUNT : TableObject<SHOPCOUNT>
    {
        public SHOPCOUNT() { }
        public SHOPCOUNT(Transaction transaction) : base(transaction) { }
        public SHOPCOUNT(TableObject other) : base(other) { }
        public int? SHOPCOUNT_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public double? SHOP_REVENUECOUNT { get; set; }
        public double? SHOP_TOTALCOUNT { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public double? SHOP_BUSINESSCOUNT { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public string SPREGIONTYPE_NAME { get; set; }
    }

    public partial class CASHWORKER : SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER
    {
        public CASHWORKER() { }
        public CASHWORKER(Transaction transaction) : base(transaction) { }
        public CASHWORKER(TableObject other) : base(other) { }
    }

    public partial class COMMODITY : SuperMap.RealEstate.HighWay.Storage.References.COMMODITY, BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, SuperMap.RealEstate.HighWay.Storage.References.ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>
    {
        public COMMODITY() { }
        public COMMODITY(Transaction transaction) : base(transaction) { }
        public COMMODITY(TableObject other) : base(other) { }
    }

    public partial class COMMODITYTYPE : SuperMap.RealEstate.HighWay.Storage.References.COMMODITYTYPE
    {
        public COMMODITYTYPE() { }
        public COMMODITYTYPE(Transaction transaction) : base(transaction) { }
        public COMMODITYTYPE(TableObject other) : base(other) { }
    }

    public partial class COMMODITY_BUSINESS : TableObject<COMMODITY_BUSINESS>
    {
        public COMMODITY_BUSINESS() { }
        public COMMODITY_BUSINESS(Transaction transaction) : base(transaction) { }
        public COMMODITY_BUSINESS(TableObject other) : base(other) { }
        public int? COMMODITY_BUSINESS_ID { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_DESC { get; set; }
        public short? COMMODITY_GRADE { get; set; }
        public double? COMMODITY_MEMBERPRICE { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_ORI { get; set; }
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        public int? COMMODITY_QTYPE { get; set; }
        public double? COMMODITY_RETAILPRICE { get; set; }
        public string COMMODITY_RULE { get; set; }
        public short? COMMODITY_STATE { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public short? METERINGMETHOD { get; set; }
        public long? OPERATE_DATE { get; set; }
        public long? QUALIFICATION_ENDDATE { get; set; }
        public string QUALIFICATION_ID { get; set; }
        public double? RETAIL_DUTY { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public int? UPPER_STATE { get; set; }
        public string CUSTOMTYPE_NAME { get; set; }
    }

    public partial class CUSTOMTYPE : TableObject<CUSTOMTYPE>
    {
        public CUSTOMTYPE() { }
        public CUSTOMTYPE(Transaction transaction) : base(transaction) { }
        public CUSTOMTYPE(TableObject other) : base(other) { }
        public int? CUSTOMTYPE_ID { get; set; }
        public int? BELONGUSER_ID { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string CUSTOMTYPE_CODE { get; set; }
        public string CUSTOMTYPE_DESC { get; set; }
        public int? CUSTOMTYPE_INDEX { get; set; }
        public string CUSTOMTYPE_NAME { get; set; }
        public int? CUSTOMTYPE_PID { get; set; }
        public short? CUSTOMTYPE_STATE { get; set; }
        public int? CUSTOMTYPE_TYPE { get; set; }
        public string CUSTOMTYPE_TYPENAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class RTCUSTOMTYPE : TableObject<RTCUSTOMTYPE>
    {
        public RTCUSTOMTYPE() { }
        public RTCUSTOMTYPE(Transaction transaction) : base(transaction) { }
        public RTCUSTOMTYPE(TableObject other) : base(other) { }
        public int? RTCUSTOMTYPE_ID { get; set; }
        public int? COMMODITY_BUSINESS_ID { get; set; }
        public int? CUSTOMTYPE_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public partial class RTMERCHANTS : TableObject<RTMERCHANTS>
    {
        public RTMERCHANTS() { }
        public RTMERCHANTS(Transaction transaction) : base(transaction) { }
        public RTMERCHANTS(TableObject other) : base(other) { }
        public int? RTMERCHANTS_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public string MERCHANTS_DRAWER { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PRODEF_ID { get; set; }
        public string RTMERCHANTS_ADDRESS { get; set; }
        public string RTMERCHANTS_DESC { get; set; }
        public string RTMERCHANTS_EMAIL { get; set; }
        public string RTMERCHANTS_LINKMAN { get; set; }
        public string RTMERCHANTS_MOBILEPHONE { get; set; }
        public short? RTMERCHANTS_STATE { get; set; }
        public string RTMERCHANTS_TELEPHONE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public OperationTypes? Operation_Type { get; set; }
        /// <summary>The kind of change a merchant record carries; stored as its number.</summary>
        public enum OperationTypes { }
    }

    public partial class MERCHANTS : TableObject<MERCHANTS>
    {
        public MERCHANTS() { }
        public MERCHANTS(Transaction transaction) : base(transaction) { }
        public MERCHANTS(TableObject other) : base(other) { }
        public int? MERCHANTS_ID { get; set; }
        public string BANK_ACCOUNT { get; set; }
        public string BANK_NAME { get; set; }
        public string MERCHANTS_ADDRESS { get; set; }
        public int? MERCHANTS_CATEGORY { get; set; }
        public string MERCHANTS_CODE { get; set; }
        public string MERCHANTS_DESC { get; set; }
        public string MERCHANTS_DRAWER { get; set; }
        public string MERCHANTS_EMAIL { get; set; }
        public string MERCHANTS_EN { get; set; }
        public string MERCHANTS_FAX { get; set; }
        public string MERCHANTS_LINKMAN { get; set; }
        public string MERCHANTS_MOBILEPHONE { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public int? MERCHANTS_NATURE { get; set; }
        public short? MERCHANTS_STATE { get; set; }
        public string MERCHANTS_TELEPHONE { get; set; }
        public string MERCHANTS_TYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string TAXPAYER_IDENTIFYCODE { get; set; }
    }

    public partial class HIGHWAYPROINST : TableObject<HIGHWAYPROINST>
    {
        public HIGHWAYPROINST() { }
        public HIGHWAYPROINST(Transaction transaction) : base(transaction) { }
        public HIGHWAYPROINST(TableObject other) : base(other) { }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? Dept_ID { get; set; }
        public DateTime? HIGHWAYPROINST_ENDDATE { get; set; }
        public int? HIGHWAYPROINST_NEXTID { get; set; }
        public int? PROINST_ID { get; set; }
        public string ACCEPT_CODE { get; set; }
        public DateTime? HIGHWAYPROINST_CREATEDATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string DEPT_NAME { get; set; }
        public string HIGHWAYPROINST_DESC { get; set; }
    }

    public partial class APPROVED : TableObject<APPROVED>, BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.APPROVED, SuperMap.RealEstate.HighWay.Storage.References.ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_APPROVED>
    {
        public APPROVED() { }
        public APPROVED(Transaction transaction) : base(transaction) { }
        public APPROVED(TableObject other) : base(other) { }
        public int? APPROVED_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? ACTDEF_ID { get; set; }
        public int? ACTINST_ID { get; set; }
        public DateTime? APPROVED_DATE { get; set; }
        public string APPROVED_INFO { get; set; }
        public int? APPROVED_MARK { get; set; }
        public string APPROVED_NAME { get; set; }
        public string APPROVED_STAFF { get; set; }
        public int? APPROVED_TYPE { get; set; }
        public int? APPROVED_STAFFID { get; set; }
        public double? TIME_EFFICIENCY { get; set; }
    }

    public partial class ACTINSTOPINION : TableObject<ACTINSTOPINION>
    {
        public ACTINSTOPINION() { }
        public ACTINSTOPINION(Transaction transaction) : base(transaction) { }
        public ACTINSTOPINION(TableObject other) : base(other) { }
        public int? ACTINSTOPINION_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? ACTINST_ID { get; set; }
        public string APPROVED_DESC { get; set; }
        public string APPROVED_NAME { get; set; }
        public string APPROVED_INFO { get; set; }
        public DateTime? APPROVED_DATE { get; set; }
        public int? APPROVED_MARK { get; set; }
        public int? APPROVED_TYPE { get; set; }
        public string APPROVED_STAFF { get; set; }
        public string DEPARTMENT_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_DESC { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public DateTime? CREATEDATE { get; set; }
        public string PRESONNAME { get; set; }
        public int? PROINST_ID { get; set; }
        public int? RELATION_ID { get; set; }
        public string RELATION_TABLE { get; set; }
        public string ATTACHMENT_PATH { get; set; }
    }

    public partial class ARCHIVES : TableObject<ARCHIVES>
    {
        public ARCHIVES() { }
        public ARCHIVES(Transaction transaction) : base(transaction) { }
        public ARCHIVES(TableObject other) : base(other) { }
        public int? ARCHIVES_ID { get; set; }
        public DateTime? ARCHIVES_CREATEDATE { get; set; }
        public string ARCHIVES_NAME { get; set; }
        public string ARCHIVES_STAFF { get; set; }
        public int? ARCHIVES_TYPE { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class COMPACTFILE : TableObject<COMPACTFILE>
    {
        public COMPACTFILE() { }
        public COMPACTFILE(Transaction transaction) : base(transaction) { }
        public COMPACTFILE(TableObject other) : base(other) { }
        public int? COMPACTFILE_ID { get; set; }
        public DateTime? COMPACTFILE_CREATEDATE { get; set; }
        public string COMPACTFILE_DESC { get; set; }
        public string COMPACTFILE_NAME { get; set; }
        public string COMPACTFILE_PATH { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
    }

    public partial class EXPENSEBILL : TableObject<EXPENSEBILL>
    {
        public EXPENSEBILL() { }
        public EXPENSEBILL(Transaction transaction) : base(transaction) { }
        public EXPENSEBILL(TableObject other) : base(other) { }
        public int? EXPENSEBILL_ID { get; set; }
        public double? EXPENSEBILL_TOTALAMOUNT { get; set; }
        public int? EXPENSEBILL_TYPE { get; set; }
        public double? PAYMENT_LOWER { get; set; }
        public string APPLY_STAFF { get; set; }
        public string DEPARTMENT_HEAD { get; set; }
        public string FINANCE_STAFF { get; set; }
        public string SERVERPART_MANAGER { get; set; }
        public string STAGNATE_MANAGER { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class EXPENSEDETAIL : TableObject<EXPENSEDETAIL>
    {
        public EXPENSEDETAIL() { }
        public EXPENSEDETAIL(Transaction transaction) : base(transaction) { }
        public EXPENSEDETAIL(TableObject other) : base(other) { }
        public int? EXPENSEDETAIL_ID { get; set; }
        public int? EXPENSEBILL_ID { get; set; }
        public double? SUBSIDY_AMOUNT { get; set; }
        public double? BILL_AMOUNT { get; set; }
        public double? OTHERBILL_AMOUNT { get; set; }
        public double? EXPENSEDETAIL_AMOUNT { get; set; }
    }

    public partial class IMAGE : TableObject<IMAGE>
    {
        public IMAGE() { }
        public IMAGE(Transaction transaction) : base(transaction) { }
        public IMAGE(TableObject other) : base(other) { }
        public int? Image_ID { get; set; }
        public string IMAGE_CONTENT { get; set; }
        public DateTime? IMAGE_DATE { get; set; }
        public int? IMAGE_INDEX { get; set; }
        public string IMAGE_PATH { get; set; }
        public string IMAGE_TITLE { get; set; }
        public short? IMAGE_TYPE { get; set; }
        public string IMAGE_URL { get; set; }
        public int? ISVALID { get; set; }
        public int? Table_ID { get; set; }
        public string Table_Name { get; set; }
        public string IMAGE_DESC { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? STATISTICS_MONTH { get; set; }
        public int? SHOPEXPENSE_TYPE { get; set; }
        public int? SELLERCOMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
    }

    public partial class JOINTLYSIGN : TableObject<JOINTLYSIGN>
    {
        public JOINTLYSIGN() { }
        public JOINTLYSIGN(Transaction transaction) : base(transaction) { }
        public JOINTLYSIGN(TableObject other) : base(other) { }
        public int? JOINTLYSIGN_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? ACTDEF_ID { get; set; }
        public int? TENDER_ID { get; set; }
    }

    public partial class MNANGEMENT : TableObject<MNANGEMENT>
    {
        public MNANGEMENT() { }
        public MNANGEMENT(Transaction transaction) : base(transaction) { }
        public MNANGEMENT(TableObject other) : base(other) { }
        public int? MNANGEMENT_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class MODIFYFROMSTORAGE : TableObject<MODIFYFROMSTORAGE>, BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.MODIFYFROMSTORAGE, SuperMap.RealEstate.HighWay.Storage.References.ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_MODIFYFROMSTORAGE>
    {
        public MODIFYFROMSTORAGE() { }
        public MODIFYFROMSTORAGE(Transaction transaction) : base(transaction) { }
        public MODIFYFROMSTORAGE(TableObject other) : base(other) { }
        public int? MODIFYFROMSTORAGE_ID { get; set; }
        public string FIELD_NAME { get; set; }
        public string FIELD_VALUE { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public string TABLE_NAME { get; set; }
        public int? COMMODITY_ID { get; set; }
    }

    public partial class PROINSTCOMPACT : TableObject<PROINSTCOMPACT>
    {
        public PROINSTCOMPACT() { }
        public PROINSTCOMPACT(Transaction transaction) : base(transaction) { }
        public PROINSTCOMPACT(TableObject other) : base(other) { }
        public int? PROINSTCOMPACT_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class RTCOMMODITYBUSINESS : TableObject<RTCOMMODITYBUSINESS>
    {
        public RTCOMMODITYBUSINESS() { }
        public RTCOMMODITYBUSINESS(Transaction transaction) : base(transaction) { }
        public RTCOMMODITYBUSINESS(TableObject other) : base(other) { }
        public int? RTCOMMODITYBUSINESS_ID { get; set; }
        public string BARCODE_BUSINESS { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public int? COMMODITY_BUSINESS_ID { get; set; }
        public int? COMMODITY_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? VALID_STATUS { get; set; }
    }

    public partial class SHOPEXPENSE : TableObject<SHOPEXPENSE>
    {
        public SHOPEXPENSE() { }
        public SHOPEXPENSE(Transaction transaction) : base(transaction) { }
        public SHOPEXPENSE(TableObject other) : base(other) { }
        public int? SHOPEXPENSE_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? STATISTICS_MONTH { get; set; }
        public double? SHOPEXPENSE_AMOUNT { get; set; }
        public int? SHOPEXPENSE_STATE { get; set; }
        public int? SHOPEXPENSE_TYPE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? PAY_STATUS { get; set; }
        public string SHOPEXPENSE_DESC { get; set; }
        public string STAFF_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public DateTime? ENDDATE { get; set; }
        public int? SHOPROYALTY_ID { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string BUSINESS_UNIT { get; set; }
    }

    public partial class SPSTATICTYPE : TableObject<SPSTATICTYPE>
    {
        public SPSTATICTYPE() { }
        public SPSTATICTYPE(Transaction transaction) : base(transaction) { }
        public SPSTATICTYPE(TableObject other) : base(other) { }
        public int? SPSTATICTYPE_ID { get; set; }
        public int? SERVERPARTTYPE_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
    }

    public partial class TENDER : TableObject<TENDER>
    {
        public TENDER() { }
        public TENDER(Transaction transaction) : base(transaction) { }
        public TENDER(TableObject other) : base(other) { }
        public int? TENDER_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class USERDEFINEDTYPE : TableObject<USERDEFINEDTYPE>
    {
        public USERDEFINEDTYPE() { }
        public USERDEFINEDTYPE(Transaction transaction) : base(transaction) { }
        public USERDEFINEDTYPE(TableObject other) : base(other) { }
        public int? USERDEFINEDTYPE_ID { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? SCANCODE_ORDER { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public DateTime? USERDEFINEDTYPE_DATE { get; set; }
        public string USERDEFINEDTYPE_DESC { get; set; }
        public int? USERDEFINEDTYPE_INDEX { get; set; }
        public string USERDEFINEDTYPE_NAME { get; set; }
        public int? USERDEFINEDTYPE_PID { get; set; }
        public short? USERDEFINEDTYPE_STATE { get; set; }
        public double? COMMODITY_RETAILPRICE { get; set; }
    }

    public partial class RTSERVERPARTSHOP : TableObject<RTSERVERPARTSHOP>
    {
        public RTSERVERPARTSHOP() { }
        public RTSERVERPARTSHOP(Transaction transaction) : base(transaction) { }
        public RTSERVERPARTSHOP(TableObject other) : base(other) { }
        public int? RTSERVERPARTSHOP_ID { get; set; }
        public DateTime? BUSINESS_DATE { get; set; }
        public DateTime? BUSINESS_ENDDATE { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public DateTime? OPENACCOUNTTIME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string SERVERPARTSHOP_CODE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPNAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public short? BUSINESS_REGION { get; set; }
        public short? BUSINESS_NATURE { get; set; }
        public int? SELLER_ID { get; set; }
        public string BUSINESS_UNIT { get; set; }
        public double? ROYALTYRATE { get; set; }
        public string BUS_STARTDATE { get; set; }
        public double? BUSINESSAREA { get; set; }
        public string TOPPERSON { get; set; }
        public string TOPPERSON_MOBILE { get; set; }
        public string LINKMAN { get; set; }
        public string LINKMAN_MOBILE { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string REGISTERCOMPACT_NAME { get; set; }
        public string RTSERVERPARTSHOP_DESC { get; set; }
    }

    public partial class SERVERPARTTYPE : TableObject<SERVERPARTTYPE>
    {
        public SERVERPARTTYPE() { }
        public SERVERPARTTYPE(Transaction transaction) : base(transaction) { }
        public SERVERPARTTYPE(TableObject other) : base(other) { }
        public int? SERVERPARTTYPE_ID { get; set; }
        public int? SERVERPARTSTATICTYPE_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? TYPE_STATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string TYPE_NAME { get; set; }
        public string TYPE_DESC { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? TYPE_PID { get; set; }
        public int? TYPE_INDEX { get; set; }
        public int? PASSPORT_ID { get; set; }
        public int? STATIC_TYPE { get; set; }
        public string CANSELF { get; set; }
        public string ISMAP { get; set; }
        public string MAP_ICON { get; set; }
        public string SHOWSERVERPART { get; set; }
        public string SETUPPOINT { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
    }

    public partial class RTBUSINESSLIMIT : TableObject<RTBUSINESSLIMIT>
    {
        public RTBUSINESSLIMIT() { }
        public RTBUSINESSLIMIT(Transaction transaction) : base(transaction) { }
        public RTBUSINESSLIMIT(TableObject other) : base(other) { }
        public int? RTBUSINESSLIMIT_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SHOPCODE { get; set; }
        public int? DATA_TYPE { get; set; }
        public int? DATA_VALUE { get; set; }
    }
}

namespace SuperMap.RealEstate.HighWay.Storage.References
{
    public abstract partial class CASHWORKER : TableObject<SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER>
    {
        protected CASHWORKER() { }
        protected CASHWORKER(Transaction transaction) : base(transaction) { }
        protected CASHWORKER(TableObject other) : base(other) { }
        public int? CASHWORKER_ID { get; set; }
        public string CASHWORKER_LOGINNAME { get; set; }
        public string CASHWORKER_LOGINPWD { get; set; }
        public string CASHWORKER_NAME { get; set; }
        public short? CASHWORKER_TYPE { get; set; }
        public double? DISCOUNT_RATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OPERATE_ID { get; set; }
        public string OPERATE_NAME { get; set; }
        public string POST { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string WORKER_OTHER { get; set; }
        public short? WORKER_VALID { get; set; }
        public string SERVERPART_CODE { get; set; }
    }

    public abstract partial class COMMODITY : TableObject<SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY>
    {
        protected COMMODITY() { }
        protected COMMODITY(Transaction transaction) : base(transaction) { }
        protected COMMODITY(TableObject other) : base(other) { }
        public int? COMMODITY_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public int? CANSALE { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_BRAND { get; set; }
        public string COMMODITY_CODE { get; set; }
        public string COMMODITY_DESC { get; set; }
        public string COMMODITY_EN { get; set; }
        public string COMMODITY_GRADE { get; set; }
        public string COMMODITY_HOTKEY { get; set; }
        public double? COMMODITY_MEMBERPRICE { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_ORI { get; set; }
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        public double? COMMODITY_RETAILPRICE { get; set; }
        public string COMMODITY_RULE { get; set; }
        public int? COMMODITY_STATE { get; set; }
        public string COMMODITY_SYMBOL { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public short? DUTY_PARAGRAPH { get; set; }
        public int? ISBULK { get; set; }
        public int? METERINGMETHOD { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public short? RETAIL_DUTY { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? USERDEFINEDTYPE_ID { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public double? COMMODITY_FROZENCOUNT { get; set; }
        public double? COMMODITY_UNIFORMPRICE { get; set; }
        public string COMMODITY_ALLNAME { get; set; }
        public double? COMMODITY_ORIPRICE { get; set; }
        public double? COMMODITY_GROUPPRICE { get; set; }
        public double? COMMODITY_MAXPRICE { get; set; }
        public double? COMMODITY_MINPRICE { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public double? COMMODITY_CURRPRICE { get; set; }
        public double? COMMODITY_PROMOTIONPRICE { get; set; }
        public string COMMODITY_SERVERCODE { get; set; }
        public double? COMMODITY_COUNT { get; set; }
        public string SERVERPART_NAME { get; set; }
    }

    public abstract partial class COMMODITYTYPE : TableObject<SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE>
    {
        protected COMMODITYTYPE() { }
        protected COMMODITYTYPE(Transaction transaction) : base(transaction) { }
        protected COMMODITYTYPE(TableObject other) : base(other) { }
        public int? COMMODITYTYPE_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? CIGARETTE_TYPE { get; set; }
        public decimal? COMMODITYTYPE_CODE { get; set; }
        public string COMMODITYTYPE_DESC { get; set; }
        public string COMMODITYTYPE_EN { get; set; }
        public decimal? COMMODITYTYPE_INDEX { get; set; }
        public string COMMODITYTYPE_NAME { get; set; }
        public int? COMMODITYTYPE_PID { get; set; }
        public short? COMMODITYTYPE_VALID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? PROVINCE_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class ServiceClient
    {
    }
}

namespace SuperMap.RealEstate.HighWay.Storage.Model
{
    public class COMMODITY
    {
    }

    public class APPROVED
    {
    }

    public class MODIFYFROMSTORAGE
    {
    }
}

namespace SuperMap.RealEstate.HighWay.Storage.Interface
{
    public sealed class TableSchema_COMMODITY
    {
    }

    public sealed class TableSchema_APPROVED
    {
    }

    public sealed class TableSchema_MODIFYFROMSTORAGE
    {
    }
}
