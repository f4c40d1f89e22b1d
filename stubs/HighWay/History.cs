// Stand-in for the framework's generated table classes (and their models, schemas and helpers) of SuperMap.RealEstate.HighWay.History.*.
using System;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.HighWay.History.Business
{
    public partial class COMMODITY_BUSINESS : TableObject<COMMODITY_BUSINESS>
    {
        public COMMODITY_BUSINESS() { }
        public COMMODITY_BUSINESS(Transaction transaction) : base(transaction) { }
        public COMMODITY_BUSINESS(TableObject other) : base(other) { }
        public int? COMMODITY_BUSINESS_ID { get; set; }
        public int? BUSINESSMAN_ID { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_DESC { get; set; }
        public string COMMODITY_GRADE { get; set; }
        public double? COMMODITY_MEMBERPRICE { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITY_ORI { get; set; }
        public double? COMMODITY_PURCHASEPRICE { get; set; }
        public int? COMMODITY_QTYPE { get; set; }
        public double? COMMODITY_RETAILPRICE { get; set; }
        public string COMMODITY_RULE { get; set; }
        public int? COMMODITY_STATE { get; set; }
        public string COMMODITY_TYPE { get; set; }
        public string COMMODITY_UNIT { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public int? METERINGMETHOD { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? QUALIFICATION_ENDDATE { get; set; }
        public string QUALIFICATION_ID { get; set; }
        public double? RETAIL_DUTY { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public int? UPPER_STATE { get; set; }
        public string CUSTOMTYPE_NAME { get; set; }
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
        public double? DUTY_PARAGRAPH { get; set; }
        public int? ISBULK { get; set; }
        public int? METERINGMETHOD { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public double? RETAIL_DUTY { get; set; }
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
}
