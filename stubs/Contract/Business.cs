// Stand-in for the framework's generated table classes of SuperMap.RealEstate.Contract.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.Contract.Storage.Business
{
    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public string ATTACHMENT_PATH { get; set; }
        public string ATTACHMENT_URL { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public partial class BUSINESSPAYMENT : TableObject<BUSINESSPAYMENT>
    {
        public BUSINESSPAYMENT() { }
        public BUSINESSPAYMENT(Transaction transaction) : base(transaction) { }
        public BUSINESSPAYMENT(TableObject other) : base(other) { }
        public int? BUSINESSPAYMENT_ID { get; set; }
        public double? ACTUAL_REVENUE { get; set; }
        public int? BUSINESSDAYS { get; set; }
        public string BUSINESSPAYMENT_DESC { get; set; }
        public short? BUSINESSPAYMENT_STATUS { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }
        public int? BUSINESS_BRAND { get; set; }
        public string BUSINESS_BRANDNAME { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public int? ENDACCOUNT_ENDDATE { get; set; }
        public int? ENDACCOUNT_STARTDATE { get; set; }
        public int? ENDDATE { get; set; }
        public double? GUARANTEERATIO { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public int? NATUREDAY { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string REGISTERCOMPACT_NAME { get; set; }
        public double? REVENUE_ACCOUNT { get; set; }
        public string SERVERPARTSHOP_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SHOPROYALTY_ID { get; set; }
        public int? STARTDATE { get; set; }
        public int? TICKET_COUNT { get; set; }
        public double? TOTAL_COUNT { get; set; }
    }

    public partial class BUSINESSPROJECT : TableObject<BUSINESSPROJECT>
    {
        public BUSINESSPROJECT() { }
        public BUSINESSPROJECT(Transaction transaction) : base(transaction) { }
        public BUSINESSPROJECT(TableObject other) : base(other) { }
        public int? BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_DESC { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public string COMPACT_NAME { get; set; }
        public double? GUARANTEE_PRICE { get; set; }
        public double? GUARANTEE_RATE { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public short? MULTIPROJECT_STATE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public double? OVERGUARANTEE_RATE { get; set; }
        public long? PROJECT_DAYS { get; set; }
        public DateTime? PROJECT_ENDDATE { get; set; }
        public DateTime? PROJECT_STARTDATE { get; set; }
        public int? PROJECT_VALID { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string SERVERPARTSHOP_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public int? SETTLEMENT_CYCLE { get; set; }
        public int? SETTLEMENT_MODES { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class PAYMENTCONFIRM : TableObject<PAYMENTCONFIRM>
    {
        public PAYMENTCONFIRM() { }
        public PAYMENTCONFIRM(Transaction transaction) : base(transaction) { }
        public PAYMENTCONFIRM(TableObject other) : base(other) { }
        public int? PAYMENTCONFIRM_ID { get; set; }
        public double? ACCOUNT_AMOUNT { get; set; }
        public int? ACCOUNT_DATE { get; set; }
        public string ACCOUNT_NAME { get; set; }
        public int? ACCOUNT_TYPE { get; set; }
        public double? ACTUAL_PAYMENT { get; set; }
        public string ATTACHMENT_FILES { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public long? CONFIRMDATE { get; set; }
        public double? CURRENTBALANCE { get; set; }
        public int? MANAGEMONTH { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        public string PAYMENTCONFIRM_DESC { get; set; }
        public short? PAYMENTCONFIRM_VALID { get; set; }
        public int? PAYMENTDATE { get; set; }
        public string PAYMENT_ACCOUNTINFO { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class REGISTERCOMPACT : TableObject<REGISTERCOMPACT>
    {
        public REGISTERCOMPACT() { }
        public REGISTERCOMPACT(Transaction transaction) : base(transaction) { }
        public REGISTERCOMPACT(TableObject other) : base(other) { }
        public int? REGISTERCOMPACT_ID { get; set; }
        public string COMPACT_NAME { get; set; }
        public int? COMPACT_STATE { get; set; }
        public int? SECONDPART_ID { get; set; }
        public string SECONDPART_LINKMAN { get; set; }
    }

    public partial class REGISTERCOMPACTSUB : TableObject<REGISTERCOMPACTSUB>
    {
        public REGISTERCOMPACTSUB() { }
        public REGISTERCOMPACTSUB(Transaction transaction) : base(transaction) { }
        public REGISTERCOMPACTSUB(TableObject other) : base(other) { }
        public int? REGISTERCOMPACTSUB_ID { get; set; }
        public int? BUSINESS_BRAND { get; set; }
        public int? BUSINESS_TRADE { get; set; }
        public short? BUSINESS_TYPE { get; set; }
        public string COMPACT_BASIS { get; set; }
        public int? COMPACT_CHILDTYPE { get; set; }
        public string COMPACT_DPDESC { get; set; }
        public DateTime? DECORATE_ENDDATE { get; set; }
        public DateTime? DECORATE_STARTDATE { get; set; }
        public double? ELECTRICITY_FEES { get; set; }
        public double? EQUIPMENT_DEPOSIT { get; set; }
        public double? OPERATING_AREA { get; set; }
        public string OPERATING_SCOPE { get; set; }
        public string OPERATING_SITE { get; set; }
        public string OTHER_SCHARGE { get; set; }
        public double? PROPERTY_FEE { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public DateTime? RENTFREE_ENDDATE { get; set; }
        public DateTime? RENTFREE_STARTDATE { get; set; }
        public int? REPAIR_TIME { get; set; }
        public string SERVERPARTREGION { get; set; }
        public int? SERVERPART_TYPE { get; set; }
        public int? SETTLEMENT_CYCLE { get; set; }
        public int? SETTLEMENT_MODES { get; set; }
        public double? WATER_CHARGE { get; set; }
    }

    public partial class REMARKS : TableObject<REMARKS>
    {
        public REMARKS() { }
        public REMARKS(Transaction transaction) : base(transaction) { }
        public REMARKS(TableObject other) : base(other) { }
        public int? REMARKS_ID { get; set; }
        public long? OPERATE_DATE { get; set; }
        public string REMARKS_CONTENT { get; set; }
        public short? REMARKS_STATUS { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public partial class REVENUECONFIRM : TableObject<REVENUECONFIRM>
    {
        public REVENUECONFIRM() { }
        public REVENUECONFIRM(Transaction transaction) : base(transaction) { }
        public REVENUECONFIRM(TableObject other) : base(other) { }
        public int? REVENUECONFIRM_ID { get; set; }
    }

    public partial class RTBUSINESSPROJECT : TableObject<RTBUSINESSPROJECT>
    {
        public RTBUSINESSPROJECT() { }
        public RTBUSINESSPROJECT(Transaction transaction) : base(transaction) { }
        public RTBUSINESSPROJECT(TableObject other) : base(other) { }
        public int? RTBUSINESSPROJECT_ID { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
    }

    public partial class RTPAYMENTRECORD : TableObject<RTPAYMENTRECORD>
    {
        public RTPAYMENTRECORD() { }
        public RTPAYMENTRECORD(Transaction transaction) : base(transaction) { }
        public RTPAYMENTRECORD(TableObject other) : base(other) { }
        public int? RTPAYMENTRECORD_ID { get; set; }
        public int? OPERATE_DATE { get; set; }
        public int? PAYMENTCONFIRM_ID { get; set; }
        public string RTPAYMENTRECORD_DESC { get; set; }
        public short? RTPAYMENTRECORD_VALID { get; set; }
        public double? SEPARATE_AMOUNT { get; set; }
        public int? SEPARATE_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class RTREGISTERCOMPACT : TableObject<RTREGISTERCOMPACT>
    {
        public RTREGISTERCOMPACT() { }
        public RTREGISTERCOMPACT(Transaction transaction) : base(transaction) { }
        public RTREGISTERCOMPACT(TableObject other) : base(other) { }
        public int? RTREGISTERCOMPACT_ID { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
    }

    public partial class SHOPROYALTY : TableObject<SHOPROYALTY>
    {
        public SHOPROYALTY() { }
        public SHOPROYALTY(Transaction transaction) : base(transaction) { }
        public SHOPROYALTY(TableObject other) : base(other) { }
        public int? SHOPROYALTY_ID { get; set; }
        public int? BUSINESSPROJECT_ID { get; set; }
        public int? BUSINESS_TYPE { get; set; }
        public int? MERCHANTS_ID { get; set; }
        public double? MINTURNOVER { get; set; }
        public int? REGISTERCOMPACT_ID { get; set; }
        public double? RENTFEE { get; set; }
        public int? SHOPROYALTY_STATE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public static class METADATA
        {
            public const string FULL_NAME = "CONTRACT_STORAGE.T_SHOPROYALTY";
            public const string SEQUENCE_NAME = "CONTRACT_STORAGE.SEQ_SHOPROYALTY";
        }

        public static class FIELDS
        {
            public const string SHOPROYALTY_ID = "SHOPROYALTY_ID";
        }
    }

    public partial class SHOPROYALTYDETAIL : TableObject<SHOPROYALTYDETAIL>
    {
        public SHOPROYALTYDETAIL() { }
        public SHOPROYALTYDETAIL(Transaction transaction) : base(transaction) { }
        public SHOPROYALTYDETAIL(TableObject other) : base(other) { }
        public int? SHOPROYALTYDETAIL_ID { get; set; }
        public short? SHOPROYALTYDETAIL_STATE { get; set; }
        public int? SHOPROYALTY_ID { get; set; }
        public static class METADATA
        {
            public const string FULL_NAME = "CONTRACT_STORAGE.T_SHOPROYALTYDETAIL";
        }

        public static class FIELDS
        {
            public const string SHOPROYALTYDETAIL_STATE = "SHOPROYALTYDETAIL_STATE";
        }
    }
}
