/*
 * Holds one daily sales report record (营业日报), tied to a unit, shop, machine and cashier, as a data
 * contract. It carries string date fields and their range bounds, ticket and item counts, total
 * sales and discount, takings split by payment method, and cash-out, price-difference and
 * correction figures. Each field-backed property only skips the write when the new value equals
 * the stored one and raises no notification, so it behaves as plain field access.
 * DataContractSerializer serializes only the [DataMember] properties and builds instances without
 * running the constructor or the property initializers.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 营业日报
    /// </summary>
    [DataContract]
    public class PERSONSELLModel
    {
        /// <summary>
        /// Sets nothing, so an instance made with new has every nullable member null, MobilyPay at
        /// 0, and BusinessType and ShopNames at string.Empty from their initializers.
        /// </summary>
        public PERSONSELLModel()
        {            
        }
        /// <summary>
        /// Nullable, so a record that has not been stored yet can carry no ID instead of 0.
        /// </summary>
        private Int32? _PERSONSELL_ID;
		/// <summary>
        /// PERSONSELL_ID
        /// </summary>
		[DataMember]
        public Int32? PERSONSELL_ID
        {
            get { return this._PERSONSELL_ID; }
            set 
            { 
                // Lifted comparison on Int32?: null against null counts as equal and skips the
                // write, while null against 5 counts as different and assigns.
                if (this._PERSONSELL_ID != value)
                    this._PERSONSELL_ID = value; 
            }
        }
        /// <summary>
        /// A single unit ID, kept apart from SERVERPART_IDS below, which is free text with no
        /// splitting or checks here.
        /// </summary>
        private Int32? _SERVERPART_ID;
		/// <summary>
        /// 单位
        /// </summary>
		[DataMember]
        public Int32? SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set 
            { 
                if (this._SERVERPART_ID != value)
                    this._SERVERPART_ID = value; 
            }
        }
        /// <summary>
        /// Stored and serialized exactly as given; nothing in this class parses the group into
        /// separate IDs.
        /// </summary>
        private String _SERVERPART_IDS;
        /// <summary>
        ///单位组
        /// </summary>
        [DataMember]
        public String SERVERPART_IDS
        {
            get { return this._SERVERPART_IDS; }
            set
            {
                if (this._SERVERPART_IDS != value)
                    this._SERVERPART_IDS = value;
            }
        }
        private String _SERVERPARTCODE;
        /// <summary>
        /// 单位编码
        /// </summary>
        [DataMember]
        public String SERVERPARTCODE
        {
            get { return this._SERVERPARTCODE; }
            set
            {
                if (this._SERVERPARTCODE != value)
                    this._SERVERPARTCODE = value;
            }
        }
        private String _SERVERPART_NAME;
        /// <summary>
        /// 单位名称
        /// </summary>
        [DataMember]
        public String SERVERPART_NAME
        {
            get { return this._SERVERPART_NAME; }
            set
            {
                if (this._SERVERPART_NAME != value)
                    this._SERVERPART_NAME = value;
            }
        }
        /// <summary>
        /// Stored as a number, while the unit and shop codes are strings, so callers compare them
        /// differently.
        /// </summary>
        private Int32? _PROVINCE_CODE;
		/// <summary>
        /// 省
        /// </summary>
		[DataMember]
        public Int32? PROVINCE_CODE
        {
            get { return this._PROVINCE_CODE; }
            set 
            { 
                if (this._PROVINCE_CODE != value)
                    this._PROVINCE_CODE = value; 
            }
        }
        	
        /// <summary>
        /// Dates in this class are plain strings with no parsing or format check, so any text
        /// passes through and comparing them is ordinal rather than by date.
        /// </summary>
        private String _SELL_ENDDATE;
		/// <summary>
        /// 日结日期
        /// </summary>
		[DataMember]
        public String SELL_ENDDATE
        {
            get { return this._SELL_ENDDATE; }
            set 
            { 
                if (this._SELL_ENDDATE != value)
                    this._SELL_ENDDATE = value; 
            }
        }
        /// <summary>
        /// 日结日期-开始
        /// </summary>
        [DataMember]
        public String SELL_ENDDATE_Start
        {
            // Reads a backing field declared after this property, which C# allows anywhere in the
            // class body.
            get { return this._SELL_ENDDATE_Start; }
            set
            {
                if (this._SELL_ENDDATE_Start != value)
                    this._SELL_ENDDATE_Start = value;
            }
        }
        private String _SELL_ENDDATE_Start;
        /// <summary>
        /// 日结日期-结束
        /// </summary>

        [DataMember]
        public String SELL_ENDDATE_End
        {
            // Together with SELL_ENDDATE_Start this forms a pair of string bounds; nothing here
            // checks that the start is not after the end.
            get { return this._SELL_ENDDATE_End; }
            set
            {
                if (this._SELL_ENDDATE_End != value)
                    this._SELL_ENDDATE_End = value;
            }
        }
        private String _SELL_ENDDATE_End;
        /// <summary>
        /// The backing field comes before its summary and property here, unlike the _Start and _End
        /// fields that follow their properties.
        /// </summary>
        private String _SELL_STARTDATE;
		/// <summary>
        /// 开始日期
        /// </summary>
		[DataMember]
        public String SELL_STARTDATE
        {
            get { return this._SELL_STARTDATE; }
            set 
            { 
                if (this._SELL_STARTDATE != value)
                    this._SELL_STARTDATE = value; 
            }
        }
        /// <summary>
        /// 开始日期-开始
        /// </summary>
        [DataMember]
        public String SELL_STARTDATE_Start
        {
            // Works like the SELL_ENDDATE bounds: a free string, unvalidated, and independent of
            // SELL_STARTDATE itself.
            get { return this._SELL_STARTDATE_Start; }
            set
            {
                if (this._SELL_STARTDATE_Start != value)
                    this._SELL_STARTDATE_Start = value;
            }
        }
        private String _SELL_STARTDATE_Start;
        /// <summary>
        /// 开始日期-结束
        /// </summary>
        [DataMember]
        public String SELL_STARTDATE_End
        {
            get { return this._SELL_STARTDATE_End; }
            set
            {
                if (this._SELL_STARTDATE_End != value)
                    this._SELL_STARTDATE_End = value;
            }
        }
        private String _SELL_STARTDATE_End;
        	
        /// <summary>
        /// A single shop code, kept apart from SHOPCODES, whose contents are stored without
        /// splitting.
        /// </summary>
        private String _SHOPCODE;
		/// <summary>
        /// 门店
        /// </summary>
		[DataMember]
        public String SHOPCODE
        {
            get { return this._SHOPCODE; }
            set 
            { 
                if (this._SHOPCODE != value)
                    this._SHOPCODE = value; 
            }
        }
        private String _SHOPCODES;
        /// <summary>
        ///门店组
        /// </summary>
        [DataMember]
        public String SHOPCODES
        {
            get { return this._SHOPCODES; }
            set
            {
                if (this._SHOPCODES != value)
                    this._SHOPCODES = value;
            }
        }

        /// <summary>
        /// A single shop name; the ShopNames auto-property near the end is a separate member with
        /// the same summary and does not read or write this field.
        /// </summary>
        private String _SHOPNAME;
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public String SHOPNAME
        {
            get { return this._SHOPNAME; }
            set
            {
                if (this._SHOPNAME != value)
                    this._SHOPNAME = value;
            }
        }
        private String _MACHINECODE;
		/// <summary>
        /// 机号
        /// </summary>
		[DataMember]
        public String MACHINECODE
        {
            get { return this._MACHINECODE; }
            set 
            { 
                if (this._MACHINECODE != value)
                    this._MACHINECODE = value; 
            }
        }
        /// <summary>
        /// The code and the display name in CASHIER_NAME share the same summary but are independent
        /// fields; setting one never updates the other.
        /// </summary>
        private String _CASHWORKER_CODE;
		/// <summary>
        /// 收银员
        /// </summary>
		[DataMember]
        public String CASHWORKER_CODE
        {
            get { return this._CASHWORKER_CODE; }
            set 
            { 
                if (this._CASHWORKER_CODE != value)
                    this._CASHWORKER_CODE = value; 
            }
        }
        private String _CASHIER_NAME;
		/// <summary>
        /// 收银员
        /// </summary>
		[DataMember]
        public String CASHIER_NAME
        {
            get { return this._CASHIER_NAME; }
            set 
            { 
                if (this._CASHIER_NAME != value)
                    this._CASHIER_NAME = value; 
            }
        }
        /// <summary>
        /// Counts are Double? rather than integers, so fractional values are accepted and no
        /// rounding happens here.
        /// </summary>
        private Double? _TICKETCOUNT;
		/// <summary>
        /// 票数
        /// </summary>
		[DataMember]
        public Double? TICKETCOUNT
        {
            get { return this._TICKETCOUNT; }
            set 
            { 
                if (this._TICKETCOUNT != value)
                    this._TICKETCOUNT = value; 
            }
        }
        private Double? _TOTALCOUNT;
		/// <summary>
        /// 总数
        /// </summary>
		[DataMember]
        public Double? TOTALCOUNT
        {
            get { return this._TOTALCOUNT; }
            set 
            { 
                if (this._TOTALCOUNT != value)
                    this._TOTALCOUNT = value; 
            }
        }
        /// <summary>
        /// Money amounts are binary floating point, so a figure such as 0.1 is not stored exactly
        /// and sums of several amounts can differ slightly from a decimal total.
        /// </summary>
        private Double? _TOTALSELLAMOUNT;
		/// <summary>
        /// 总营业额
        /// </summary>
		[DataMember]
        public Double? TOTALSELLAMOUNT
        {
            get { return this._TOTALSELLAMOUNT; }
            set 
            { 
                if (this._TOTALSELLAMOUNT != value)
                    this._TOTALSELLAMOUNT = value; 
            }
        }
        private Double? _TOTALOFFAMOUNT;
		/// <summary>
        /// 总优惠
        /// </summary>
		[DataMember]
        public Double? TOTALOFFAMOUNT
        {
            get { return this._TOTALOFFAMOUNT; }
            set 
            { 
                if (this._TOTALOFFAMOUNT != value)
                    this._TOTALOFFAMOUNT = value; 
            }
        }
        /// <summary>
        /// CASH through OTHERPAY split the takings by payment method; nothing in this class checks
        /// that they add up to TOTALSELLAMOUNT.
        /// </summary>
        private Double? _CASH;
		/// <summary>
        /// 现金
        /// </summary>
		[DataMember]
        public Double? CASH
        {
            get { return this._CASH; }
            set 
            { 
                if (this._CASH != value)
                    this._CASH = value; 
            }
        }
        private Double? _CREDITCARD;
		/// <summary>
        /// 信用卡
        /// </summary>
		[DataMember]
        public Double? CREDITCARD
        {
            get { return this._CREDITCARD; }
            set 
            { 
                if (this._CREDITCARD != value)
                    this._CREDITCARD = value; 
            }
        }
        private Double? _TICKETBILL;
		/// <summary>
        /// 礼券
        /// </summary>
		[DataMember]
        public Double? TICKETBILL
        {
            get { return this._TICKETBILL; }
            set 
            { 
                if (this._TICKETBILL != value)
                    this._TICKETBILL = value; 
            }
        }
        private Double? _VIPPERSON;
		/// <summary>
        /// 会员
        /// </summary>
		[DataMember]
        public Double? VIPPERSON
        {
            get { return this._VIPPERSON; }
            set 
            { 
                if (this._VIPPERSON != value)
                    this._VIPPERSON = value; 
            }
        }
        private Double? _COSTBILL;
		/// <summary>
        /// 挂账
        /// </summary>
		[DataMember]
        public Double? COSTBILL
        {
            get { return this._COSTBILL; }
            set 
            { 
                if (this._COSTBILL != value)
                    this._COSTBILL = value; 
            }
        }
        private Double? _OTHERPAY;
		/// <summary>
        /// 其他
        /// </summary>
		[DataMember]
        public Double? OTHERPAY
        {
            get { return this._OTHERPAY; }
            set 
            { 
                if (this._OTHERPAY != value)
                    this._OTHERPAY = value; 
            }
        }
        /// <summary>
        /// Cash paid out, kept apart from ACTUAL_CASHPAY and RealActualCashpay further down; no
        /// member here derives one of these from another.
        /// </summary>
        private Double? _CASHPAY;
		/// <summary>
        /// 现金支出
        /// </summary>
		[DataMember]
        public Double? CASHPAY
        {
            get { return this._CASHPAY; }
            set 
            { 
                if (this._CASHPAY != value)
                    this._CASHPAY = value; 
            }
        }
        private Double? _DIFFERENT_PRICE;
		/// <summary>
        /// 差价
        /// </summary>
		[DataMember]
        public Double? DIFFERENT_PRICE
        {
            get { return this._DIFFERENT_PRICE; }
            set 
            { 
                if (this._DIFFERENT_PRICE != value)
                    this._DIFFERENT_PRICE = value; 
            }
        }
        /// <summary>
        /// The only field typed as DateTime?, unlike the string sell dates, so serializers write it
        /// in their own date format.
        /// </summary>
        private DateTime? _DOWNLOAD_DATE;
		/// <summary>
        /// 下载日期
        /// </summary>
		[DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            get { return this._DOWNLOAD_DATE; }
            set 
            { 
                if (this._DOWNLOAD_DATE != value)
                    this._DOWNLOAD_DATE = value; 
            }
        }
        /// <summary>
        /// A nullable flag; any Int16 value is accepted and null stays distinct from 0.
        /// </summary>
        private Int16? _VALID;
		/// <summary>
        /// 是否有效
        /// </summary>
		[DataMember]
        public Int16? VALID
        {
            get { return this._VALID; }
            set 
            { 
                // The stored Int16? is widened to int? and the incoming value is promoted the same
                // way, so the test is an ordinary lifted comparison; the cast on assignment keeps
                // the value unchanged.
                if ((int?)this._VALID != value)
                    this._VALID = (Int16?)value; 
            }
        }
        private String _PERSONSELL_DESC;
		/// <summary>
        /// 备注
        /// </summary>
		[DataMember]
        public String PERSONSELL_DESC
        {
            get { return this._PERSONSELL_DESC; }
            set 
            { 
                if (this._PERSONSELL_DESC != value)
                    this._PERSONSELL_DESC = value; 
            }
        }
        /// <summary>
        /// AA和ALPOS:1   POS:2  NEWPOS:3  NEWAA:4
        /// </summary>
        [DataMember]
        public String BusinessType { get;set; } = string.Empty;
       
        /// <summary>
        /// Sits right after BusinessType, a string holding one of the numeric codes from its
        /// summary; nothing checks it against that list.
        /// </summary>
        private Int16? _OPERATE_TYPE;
        [DataMember]
        public Int16? OPERATE_TYPE
        {
            get { return this._OPERATE_TYPE; }
            set
            {
                // Uses the same widen-and-compare pattern as VALID, so null against null skips the
                // write and 3 against null assigns.
                if ((int?)this._OPERATE_TYPE != value)
                    this._OPERATE_TYPE = (Int16?)value;
            }
        }

        /// <summary>
        /// The cast in the setter is to the field's own type, so the test is a plain Double?
        /// comparison.
        /// </summary>
        private Double? _ACTUAL_CASHPAY;
        [DataMember]
        public Double? ACTUAL_CASHPAY
        {
            get { return this._ACTUAL_CASHPAY; }
            set
            {
                if ((Double?)this._ACTUAL_CASHPAY != value)
                    this._ACTUAL_CASHPAY = value;
            }
        }


        /// <summary>
        /// Followed by ShopNames, MobilyPay (non-nullable decimal, so an absent amount reads as 0)
        /// and RealActualCashpay (decimal?); combining these with the Double? amounts needs an
        /// explicit conversion.
        /// </summary>
        private Double? _CORRECT_PRICE;
        [DataMember]
        public Double? CORRECT_PRICE
        {
            get { return this._CORRECT_PRICE; }
            set
            {
                // A serializer that builds the object without running initializers leaves
                // BusinessType and ShopNames null, not empty, when the payload omits them.
                if ((Double?)this._CORRECT_PRICE != value)
                    this._CORRECT_PRICE = value;
            }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string ShopNames { get; set; } = string.Empty;
        /// <summary>
        /// 支付宝消费金额（新POS专有）
        /// </summary>
        [DataMember]
        public decimal MobilyPay { get; set; }
        /// <summary>
        /// 实际支出（现金）=营业日报-现金支出-挂账支出  
        /// </summary>
        [DataMember]
        public decimal? RealActualCashpay { get; set; }
    }
}
