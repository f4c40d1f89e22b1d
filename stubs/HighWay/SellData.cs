// Stand-in for the framework's generated table classes (and their models, schemas and helpers) of SuperMap.RealEstate.HighWay.SellData.*.
using System;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.HighWay.SellData.Business
{
    public partial class ENDACCOUNT : TableObject<ENDACCOUNT>
    {
        /// <summary>
        /// Declares row classes for tables of the sales-data schema. Each is a partial class
        /// deriving from TableObject&lt;T&gt; with three constructors: one takes no argument, one
        /// takes a Transaction and one takes another TableObject, and the last two only pass their
        /// argument to the base. Each column is a nullable auto-property that stores what it is
        /// given, with no check or conversion. Only CHECKACCOUNT and SUPPLEMENT carry a Table
        /// attribute, and SUPPLEMENT names SELLDATA_ID as its key rather than a column named after
        /// the class.
        /// </summary>
        public ENDACCOUNT() { }
        public ENDACCOUNT(Transaction transaction) : base(transaction) { }
        public ENDACCOUNT(TableObject other) : base(other) { }
        public int? ENDACCOUNT_ID { get; set; }
        public string APPROVED_INFO { get; set; }
        public DateTime? APPROVE_DATE { get; set; }
        public string APPROVE_STAFF { get; set; }
        public int? AUDIT_STATE { get; set; }
        public string CASHIER_NAME { get; set; }
        public double? CASHPAY { get; set; }
        public double? CASH_CORRECT { get; set; }
        public int? CHECK_COUNT { get; set; }
        public string CHECK_INFO { get; set; }
        public int? CIGARETTE_STATE { get; set; }
        public double? CORRECT_AMOUNT { get; set; }
        public DateTime? DESCRIPTION_DATE { get; set; }
        public string DESCRIPTION_STAFF { get; set; }
        public string DIFFERENCE_REASON { get; set; }
        public double? DIFFERENT_PRICE { get; set; }
        public DateTime? ENDACCOUNT_DATE { get; set; }
        public string ENDACCOUNT_DESC { get; set; }
        public DateTime? ENDACCOUNT_STARTDATE { get; set; }
        public double? FACTAMOUNT { get; set; }
        public double? FACTAMOUNT_CIGARETTE { get; set; }
        public double? FACTAMOUNT_SALE { get; set; }
        public double? FACT_AMOUNT { get; set; }
        public string MACHINECODE { get; set; }
        public double? MOBILE_CORRECT { get; set; }
        public short? REVIEW_STATE { get; set; }
        public double? SALE_CORRECT { get; set; }
        public double? SELLCOUNT { get; set; }
        public double? SELLCOUNT_CIGARETTE { get; set; }
        public double? SELLCOUNT_SALE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public DateTime? STATISTICS_DATE { get; set; }
        public double? TICKET_COUNT { get; set; }
        public double? TOTALOFFAMOUNT { get; set; }
        public double? TOTALSELLAMOUNT { get; set; }
        public short? TREATMENT_MARK { get; set; }
        public int? VALID { get; set; }
        public string WORKER_NAME { get; set; }
        public double? CASH { get; set; }
        public double? CASHPAY_DOWNLORD { get; set; }
        public double? COSTBILL { get; set; }
        public double? CREDITCARD { get; set; }
        public double? OTHERPAY { get; set; }
        public double? TICKETBILL { get; set; }
        public double? VIPPERSON { get; set; }
        public double? TICKETCOUNT { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? PROMOTION_STATE { get; set; }
        public double? TOTALCOUNT { get; set; }
        public int? ONLINEBILL_STATE { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public string ENDPERSONCODE { get; set; }
        public double? REVENUE_AMOUNT { get; set; }
        public string SERVERPART_CODE { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public string SERVERPARTSHOP_CODE { get; set; }
    }

    // The upload SQL keys T_CHECKACCOUNT rows from SEQ_ENDACCOUNT too: one sequence for both.
    [Table("HIGHWAY_SELLDATA.T_CHECKACCOUNT", SequenceName = "HIGHWAY_SELLDATA.SEQ_ENDACCOUNT")]
    public partial class CHECKACCOUNT : TableObject<CHECKACCOUNT>
    {
        public CHECKACCOUNT() { }
        public CHECKACCOUNT(Transaction transaction) : base(transaction) { }
        public CHECKACCOUNT(TableObject other) : base(other) { }
        public int? CHECKACCOUNT_ID { get; set; }
        public DateTime? CALIBRATOR_DATE { get; set; }
        public int? CALIBRATOR_ID { get; set; }
        public string CALIBRATOR_NAME { get; set; }
        public double? CASH { get; set; }
        public string CASHIER_NAME { get; set; }
        public double? CASHPAY { get; set; }
        public string CHECKACCOUNT_CODE { get; set; }
        public string CHECKACCOUNT_DESC { get; set; }
        public string CHECKPERSON_CODE { get; set; }
        public DateTime? CHECK_ENDDATE { get; set; }
        public DateTime? CHECK_STARTDATE { get; set; }
        public short? CHECK_STATE { get; set; }
        public string CHECK_TYPE { get; set; }
        public double? COSTBILL { get; set; }
        public double? CREDITCARD { get; set; }
        public double? DIFFERENT_PRICE { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public string MACHINECODE { get; set; }
        public double? OTHERPAY { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public double? REPLENISH_AMOUNT { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public double? TICKETBILL { get; set; }
        public double? TICKETCOUNT { get; set; }
        public double? TOTALCOUNT { get; set; }
        public double? TOTALOFFAMOUNT { get; set; }
        public double? TOTALSELLAMOUNT { get; set; }
        public short? VALID { get; set; }
        public double? VIPPERSON { get; set; }
        public string WORKER_NAME { get; set; }
        public string ERRORRATE { get; set; }
        public string HASIMAGE { get; set; }
    }

    public partial class AUDITTASKS : TableObject<AUDITTASKS>
    {
        public AUDITTASKS() { }
        public AUDITTASKS(Transaction transaction) : base(transaction) { }
        public AUDITTASKS(TableObject other) : base(other) { }
        public int? AUDITTASKS_ID { get; set; }
        public int? AUDITTASKS_COUNT { get; set; }
        public string AUDITTASKS_DESC { get; set; }
        public double? AUDITTASKS_DURATION { get; set; }
        public DateTime? AUDITTASKS_ENDDATE { get; set; }
        public short? AUDITTASKS_FIRSTTIME { get; set; }
        public double? AUDITTASKS_INTERVAL { get; set; }
        public short? AUDITTASKS_ISVALID { get; set; }
        public short? AUDITTASKS_SECONDTIME { get; set; }
        public DateTime? AUDITTASKS_STARTDATE { get; set; }
        public short? AUDITTASKS_THIRDTIME { get; set; }
        public short? AUDITTASKS_TYPE { get; set; }
        public string BUSINESSTYPE { get; set; }
        public string BUSINESSTYPE_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public partial class AUDITTASKSDETILS : TableObject<AUDITTASKSDETILS>
    {
        public AUDITTASKSDETILS() { }
        public AUDITTASKSDETILS(Transaction transaction) : base(transaction) { }
        public AUDITTASKSDETILS(TableObject other) : base(other) { }
        public int? AUDITTASKSDETILS_ID { get; set; }
        public string AUDITTASKS_DESC { get; set; }
        public int? AUDITTASKS_ID { get; set; }
        public string CHECKACCOUNT_CODE { get; set; }
        public int? ENDTIME { get; set; }
        public short? ISVALID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? STRATTIME { get; set; }
    }

    public partial class BAYONET : TableObject<BAYONET>
    {
        public BAYONET() { }
        public BAYONET(Transaction transaction) : base(transaction) { }
        public BAYONET(TableObject other) : base(other) { }
        public int? BAYONET_ID { get; set; }
        public string BAYONET_DESC { get; set; }
        public short? BAYONET_STATUS { get; set; }
        public long? INOUT_TIME { get; set; }
        public short? INOUT_TYPE { get; set; }
        public string LICENSE_PLATE { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SERVERPART_REGION { get; set; }
        public long? STATISTICS_DATE { get; set; }
        public int? STAY_TIMES { get; set; }
        public double? VEHICLE_SPEED { get; set; }
        public string VEHICLE_TYPE { get; set; }
        public int? DATA_TYPE { get; set; }
        public int? STATISTICS_HOUR { get; set; }
        public double? VEHICLE_COUNT { get; set; }
    }

    public partial class ABNORMALAUDIT : TableObject<ABNORMALAUDIT>
    {
        public ABNORMALAUDIT() { }
        public ABNORMALAUDIT(Transaction transaction) : base(transaction) { }
        public ABNORMALAUDIT(TableObject other) : base(other) { }
        public int? ABNORMALAUDIT_ID { get; set; }
        public string ABNORMALAUDIT_DESC { get; set; }
        public decimal? ABNORMALAUDIT_TYPE { get; set; }
        public short? ABNORMALAUDIT_VALID { get; set; }
        public string CASHIER_NAME { get; set; }
        public double? CASH_PAYMENT { get; set; }
        public double? CHECK_CASHPAY { get; set; }
        public long? CHECK_ENDDATE { get; set; }
        public long? CHECK_STARTDATE { get; set; }
        public string CHECK_TYPE { get; set; }
        public double? DIFFERENT_PRICE { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public long? ENDACCOUNT_DATE { get; set; }
        public int? ENDACCOUNT_ID { get; set; }
        public double? ENDACCOUNT_REVENUE { get; set; }
        public decimal? ERASE_TYPE { get; set; }
        public string MACHINECODE { get; set; }
        public decimal? PRINTBILL_STATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public decimal? PUSH_STATE { get; set; }
        public double? REPLENISH_AMOUNT { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public double? TIME_INTERVAL { get; set; }
        public double? TOTALSELLAMOUNT { get; set; }
        public string WORKER_NAME { get; set; }
    }

    public partial class PERSONSELL : TableObject<PERSONSELL>
    {
        public PERSONSELL() { }
        public PERSONSELL(Transaction transaction) : base(transaction) { }
        public PERSONSELL(TableObject other) : base(other) { }
        public int? PERSONSELL_ID { get; set; }
        public string CASHWORKER_CODE { get; set; }
        public double? OTHERPAY { get; set; }
        public double? DIFFERENT_PRICE { get; set; }
        public string CASHIER_NAME { get; set; }
        public double? TICKETCOUNT { get; set; }
        public DateTime? SELL_STARTDATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public double? TOTALCOUNT { get; set; }
        public double? VIPPERSON { get; set; }
        public double? CASHPAY { get; set; }
        public double? TOTALSELLAMOUNT { get; set; }
        public string SHOPNAME { get; set; }
        public DateTime? SELL_ENDDATE { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public string SHOPCODE { get; set; }
        public int? VALID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public double? CREDITCARD { get; set; }
        public double? TICKETBILL { get; set; }
        public double? TOTALOFFAMOUNT { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string MACHINECODE { get; set; }
        public double? COSTBILL { get; set; }
        public double? CASH { get; set; }
        public string PERSONSELL_DESC { get; set; }
        public int? OPERATE_TYPE { get; set; }
        public double? ACTUAL_CASHPAY { get; set; }
        public double? CORRECT_PRICE { get; set; }
    }

    [Table("HIGHWAY_SELLDATA.T_SUPPLEMENT", KeyName = "SELLDATA_ID")]
    public partial class SUPPLEMENT : TableObject<SUPPLEMENT>
    {
        public SUPPLEMENT() { }
        public SUPPLEMENT(Transaction transaction) : base(transaction) { }
        public SUPPLEMENT(TableObject other) : base(other) { }
        public string COMMODITY_CODE { get; set; }
        public string COMMODITY_DESC { get; set; }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public double? FACTAMOUNT { get; set; }
        public string MACHINECODE { get; set; }
        public double? OFFPRICE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public double? SELLCOUNT { get; set; }
        public DateTime? SELLDATA_DATE { get; set; }
        public int? SELLDATA_ID { get; set; }
        public string SELLDESC { get; set; }
        public double? SELLPRICE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public string TICKETCODE { get; set; }
        public int? VALID { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public int? COMMODITY_STATE { get; set; }
        public int? BUSINESSTYPE { get; set; }
        public string WORKER_NAME { get; set; }
        public string WORKERCODE { get; set; }
        public string LINENUM { get; set; }
        public int? OPERATE_TYPE { get; set; }
    }

    public partial class ENDACCOUNT_TEMP : TableObject<ENDACCOUNT_TEMP>
    {
        public ENDACCOUNT_TEMP() { }
        public ENDACCOUNT_TEMP(Transaction transaction) : base(transaction) { }
        public ENDACCOUNT_TEMP(TableObject other) : base(other) { }
        public int? ENDACCOUNT_TEMP_ID { get; set; }
        public int? ENDACCOUNT_ID { get; set; }
        public int? VALID { get; set; }
        public double? CASHPAY { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SHOPCODE { get; set; }
        public double? TOTALCOUNT { get; set; }
        public double? DIFFERENT_PRICE { get; set; }
        public double? TICKETCOUNT { get; set; }
        public string SERVERPART_NAME { get; set; }
        public double? CASH { get; set; }
        public DateTime? ENDACCOUNT_DATE { get; set; }
        public string SHOPNAME { get; set; }
        public double? TOTALOFFAMOUNT { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public double? OTHERPAY { get; set; }
        public string ENDPERSONCODE { get; set; }
        public double? VIPPERSON { get; set; }
        public double? COSTBILL { get; set; }
        public double? TOTALSELLAMOUNT { get; set; }
        public double? CREDITCARD { get; set; }
        public double? TICKETBILL { get; set; }
        public string DESCRIPTION_STAFF { get; set; }
        public double? FACTAMOUNT_SALE { get; set; }
        public string CHECK_INFO { get; set; }
        public string MACHINECODE { get; set; }
        public DateTime? ENDACCOUNT_STARTDATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public DateTime? STATISTICS_DATE { get; set; }
        public int? TREATMENT_MARK { get; set; }
    }

    public partial class GASDAILYSALES : TableObject<GASDAILYSALES>
    {
        public GASDAILYSALES() { }
        public GASDAILYSALES(Transaction transaction) : base(transaction) { }
        public GASDAILYSALES(TableObject other) : base(other) { }
        public int? GASDAILYSALES_ID { get; set; }
        public double? ACTUALLYINCOMEAMOUNT { get; set; }
        public string TYPENAME { get; set; }
        public DateTime? DAILYSETTLEDATE { get; set; }
        public string OLDYEAR { get; set; }
        public string TYPES { get; set; }
    }

    public partial class CCBCDAILYCOLLECT : TableObject<CCBCDAILYCOLLECT>
    {
        public CCBCDAILYCOLLECT() { }
        public CCBCDAILYCOLLECT(Transaction transaction) : base(transaction) { }
        public CCBCDAILYCOLLECT(TableObject other) : base(other) { }
        public int? CCBCDAILYCOLLECT_ID { get; set; }
        public DateTime? STATISTICS_DATE { get; set; }
        public string SHOPCODE { get; set; }
        public string SERVERPARTCODE { get; set; }
    }
}
