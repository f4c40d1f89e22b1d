// Stand-in for the framework's generated table classes (and their models, schemas and helpers) of SuperMap.RealEstate.HighWay.Running.*.
using System;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.HighWay.Running.Business
{
    public partial class HIGHWAYPROINST : TableObject<HIGHWAYPROINST>, BusinessModelLogging<SuperMap.RealEstate.HighWay.Running.Model.HIGHWAYPROINST, SuperMap.RealEstate.HighWay.Running.References.ServiceClient, SuperMap.RealEstate.HighWay.Running.Interface.TableSchema_HIGHWAYPROINST>
    {
        public HIGHWAYPROINST() { }
        public HIGHWAYPROINST(Transaction transaction) : base(transaction) { }
        public HIGHWAYPROINST(TableObject other) : base(other) { }
        public int? HIGHWAYPROINST_ID { get; set; }
        public string Accept_Code { get; set; }
        public int? Dept_ID { get; set; }
        public string Dept_Name { get; set; }
        public DateTime? HIGHWAYPROINST_CREATEDATE { get; set; }
        public string HIGHWAYPROINST_DESC { get; set; }
        public int? HIGHWAYPROINST_NEXTID { get; set; }
        public int? Proinst_ID { get; set; }
        public int? Staff_Id { get; set; }
        public string Staff_Name { get; set; }
        public DateTime? HIGHWAYPROINST_ENDDATE { get; set; }
    }

    public partial class MODIFYFROMSTORAGE : TableObject<MODIFYFROMSTORAGE>
    {
        public MODIFYFROMSTORAGE() { }
        public MODIFYFROMSTORAGE(Transaction transaction) : base(transaction) { }
        public MODIFYFROMSTORAGE(TableObject other) : base(other) { }
        public int? MODIFYFROMSTORAGE_ID { get; set; }
        public string Field_Name { get; set; }
        public string Field_Value { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public string Table_Name { get; set; }
        public int? COMMODITY_ID { get; set; }
    }

    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public int? PROINST_ID { get; set; }
        public string ATTACHMENT_DESC { get; set; }
        public DateTime? CREATEDATE { get; set; }
        public string PRESONNAME { get; set; }
        public int? RELATION_ID { get; set; }
        public string RELATION_TABLE { get; set; }
        public string ATTACHMENT_PATH { get; set; }
    }

    public partial class ACTINSTOPINION : TableObject<ACTINSTOPINION>
    {
        public ACTINSTOPINION() { }
        public ACTINSTOPINION(Transaction transaction) : base(transaction) { }
        public ACTINSTOPINION(TableObject other) : base(other) { }
        public int? ACTINSTOPINION_ID { get; set; }
        public int? ACTINST_ID { get; set; }
        public DateTime? APPROVED_DATE { get; set; }
        public string APPROVED_DESC { get; set; }
        public string APPROVED_INFO { get; set; }
        public int? APPROVED_MARK { get; set; }
        public string APPROVED_NAME { get; set; }
        public string APPROVED_STAFF { get; set; }
        public int? APPROVED_TYPE { get; set; }
        public string DEPARTMENT_NAME { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class COMMODITY : TableObject<COMMODITY>
    {
        public COMMODITY() { }
        public COMMODITY(Transaction transaction) : base(transaction) { }
        public COMMODITY(TableObject other) : base(other) { }
        public int? COMMODITY_ID { get; set; }
        public DateTime? ADDTIME { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public int? CANSALE { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_BRAND { get; set; }
        public string COMMODITY_DESC { get; set; }
        public string COMMODITY_GRADE { get; set; }
        public double? COMMODITY_MEMBERPRICE { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_ORI { get; set; }
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        public double? COMMODITY_RETAILPRICE { get; set; }
        public string COMMODITY_RULE { get; set; }
        public int? COMMODITY_STATE { get; set; }
        public string COMMODITY_SYMBOL { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public int? ISBULK { get; set; }
        public int? METERINGMETHOD { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public double? RETAIL_DUTY { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public string COMMODITY_CODE { get; set; }
        public string COMMODITY_ALLNAME { get; set; }
        public string COMMODITY_EN { get; set; }
        public string COMMODITY_HOTKEY { get; set; }
        public int? USERDEFINEDTYPE_ID { get; set; }
        public string COMMODITY_SERVERCODE { get; set; }
        public double? COMMODITY_CURRPRICE { get; set; }
        public double? COMMODITY_ORIPRICE { get; set; }
        public double? COMMODITY_MAXPRICE { get; set; }
        public double? COMMODITY_MINPRICE { get; set; }
        public double? COMMODITY_PROMOTIONPRICE { get; set; }
        public double? COMMODITY_UNIFORMPRICE { get; set; }
        public double? COMMODITY_GROUPPRICE { get; set; }
        public double? COMMODITY_COUNT { get; set; }
        public double? COMMODITY_FROZENCOUNT { get; set; }
        public string SERVERPART_NAME { get; set; }
    }

    public partial class SERVERPARTSHOP : TableObject<SERVERPARTSHOP>
    {
        public SERVERPARTSHOP() { }
        public SERVERPARTSHOP(Transaction transaction) : base(transaction) { }
        public SERVERPARTSHOP(TableObject other) : base(other) { }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string BRAND_NAME { get; set; }
        public int? BUSINESS_BRAND { get; set; }
        public DateTime? BUSINESS_DATE { get; set; }
        public DateTime? BUSINESS_ENDDATE { get; set; }
        public short? BUSINESS_ORISTATE { get; set; }
        public short? BUSINESS_STATE { get; set; }
        public string BUSINESS_TRADE { get; set; }
        public string BUSINESS_TRADENAME { get; set; }
        public int? PERMISSIONAPPLY_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SHOPNAME { get; set; }
        public string SHOPSHORTNAME { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? APPROVAL_TYPE { get; set; }
        public int? AUDIT_UPLOADSTATE { get; set; }
        public double? BUSINESSAREA { get; set; }
        public int? BUSINESS_NATURE { get; set; }
        public int? BUSINESS_REGION { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public string BUSINESS_UNIT { get; set; }
        public string BUS_STARTDATE { get; set; }
        public int? INSALES_TYPE { get; set; }
        public int? ISVALID { get; set; }
        public string LINKMAN { get; set; }
        public string LINKMAN_MOBILE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }
        public int? RECORD_DISCOUNT { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string REGISTERCOMPACT_NAME { get; set; }
        public int? REVENUE_INCLUDE { get; set; }
        public int? REVENUE_UPLOADSTATE { get; set; }
        public double? ROYALTYRATE { get; set; }
        public int? SALEAMOUNT_LIMIT { get; set; }
        public int? SALECOUNT_LIMIT { get; set; }
        public int? SELLER_ID { get; set; }
        public string SELLER_NAME { get; set; }
        public string SERVERPARTSHOP_DESC { get; set; }
        public double? SERVERPARTSHOP_INDEX { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SETTLINGACCOUNTS { get; set; }
        public string SHOPCODE { get; set; }
        public int? SHOPREGION { get; set; }
        public string SHOPTRADE { get; set; }
        public double? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public string STATISTICS_TYPE { get; set; }
        public int? STATISTIC_TYPE { get; set; }
        public int? STOREHOUSE_TYPE { get; set; }
        public string TOPPERSON { get; set; }
        public string TOPPERSON_MOBILE { get; set; }
        public int? TRANSFER_TYPE { get; set; }
        public int? UNIFORMMANAGE_TYPE { get; set; }
        public int? COMMISSION_TYPE { get; set; }
        public int? SPREGIONTYPE_ID { get; set; }
    }

    public partial class APPROVED : TableObject<APPROVED>
    {
        public APPROVED() { }
        public APPROVED(Transaction transaction) : base(transaction) { }
        public APPROVED(TableObject other) : base(other) { }
        public int? APPROVED_ID { get; set; }
        public int? ACTDEF_ID { get; set; }
        public int? ACTINST_ID { get; set; }
        public DateTime? Approved_Date { get; set; }
        public string Approved_Info { get; set; }
        public int? Approved_Mark { get; set; }
        public string Approved_Name { get; set; }
        public string Approved_Staff { get; set; }
        public short? Approved_Type { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public int? APPROVED_STAFFID { get; set; }
        public double? TIME_EFFICIENCY { get; set; }
    }

    public partial class JOINTLYSIGN : TableObject<JOINTLYSIGN>
    {
        public JOINTLYSIGN() { }
        public JOINTLYSIGN(Transaction transaction) : base(transaction) { }
        public JOINTLYSIGN(TableObject other) : base(other) { }
        public int? JOINTLYSIGN_ID { get; set; }
        public int? ACTDEF_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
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

    public partial class PROINSTCOMPACT : TableObject<PROINSTCOMPACT>
    {
        public PROINSTCOMPACT() { }
        public PROINSTCOMPACT(Transaction transaction) : base(transaction) { }
        public PROINSTCOMPACT(TableObject other) : base(other) { }
        public int? PROINSTCOMPACT_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class TENDER : TableObject<TENDER>
    {
        public TENDER() { }
        public TENDER(Transaction transaction) : base(transaction) { }
        public TENDER(TableObject other) : base(other) { }
        public int? TENDER_ID { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
    }

    public partial class EXPENSEBILL : TableObject<EXPENSEBILL>
    {
        public EXPENSEBILL() { }
        public EXPENSEBILL(Transaction transaction) : base(transaction) { }
        public EXPENSEBILL(TableObject other) : base(other) { }
        public int? EXPENSEBILL_ID { get; set; }
        public string APPLY_STAFF { get; set; }
        public string DEPARTMENT_HEAD { get; set; }
        public string FINANCE_STAFF { get; set; }
        public string SERVERPART_MANAGER { get; set; }
        public string STAGNATE_MANAGER { get; set; }
        public double? PAYMENT_LOWER { get; set; }
        public int? HIGHWAYPROINST_ID { get; set; }
        public double? EXPENSEBILL_TOTALAMOUNT { get; set; }
        public int? EXPENSEBILL_TYPE { get; set; }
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
}

namespace SuperMap.RealEstate.HighWay.Running.Model
{
    public class HIGHWAYPROINST
    {
    }
}

namespace SuperMap.RealEstate.HighWay.Running.Interface
{
    public sealed class TableSchema_HIGHWAYPROINST
    {
    }

    public sealed class TableSchema_APPROVED
    {
        public const string HIGHWAYPROINST_ID = "HIGHWAYPROINST_ID";
        public const string ACTDEF_ID = "ACTDEF_ID";
        public const string APPROVED_STAFF = "APPROVED_STAFF";
    }

    public sealed class TableSchema_TENDER
    {
        public const string HIGHWAYPROINST_ID = "HIGHWAYPROINST_ID";
    }

    public sealed class TableSchema_JOINTLYSIGN
    {
        public const string HIGHWAYPROINST_ID = "HIGHWAYPROINST_ID";
        public const string TENDER_ID = "TENDER_ID";
        public const string ACTDEF_ID = "ACTDEF_ID";
        public const string ActDef_ID = "ActDef_ID";
    }
}

namespace SuperMap.RealEstate.HighWay.Running.References
{
    public class ServiceClient
    {
    }
}
