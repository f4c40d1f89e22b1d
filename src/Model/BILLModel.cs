/*
 * Defines the serializable data shapes for invoices raised from merchant cross-domain bills or
 * statistical reports, together with a search variant, an invoice write-back payload, a
 * split-account correction record and a generic response envelope. BILLModel holds the invoice
 * header, and detail lines and approval records hang off it through two lists. BILLSearchModel
 * inherits all of those header properties and adds string filters for sets of ids, states and date
 * ranges. None of the types compute, validate or relate their values: each property only stores
 * what it is given, so totals, tax figures and state codes must be kept consistent by whatever
 * fills them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 商户跨域和统计报表生成发票
    /// </summary>
    [DataContract]
    public class BILLModel
    {
        #region Model
        /// <summary>
        /// Backing fields for the [DataMember] properties below. They are private and carry no
        /// attribute of their own, so data contract serialization reads and writes them only
        /// through the properties. Each is a nullable value type or a reference type, so a fresh
        /// instance reports null for every header value rather than 0 or an empty string. Readers
        /// must handle null before doing arithmetic or formatting.
        /// </summary>
        private int? _BILL_ID;
        private int? _BILL_TYPE;
        /// <summary>
        /// The invoice number and serial number are free strings, and this class checks no format,
        /// length or uniqueness on them.
        /// </summary>
        private string _BILL_NO;
        private string _SERIAL_NO;
        /// <summary>
        /// These are two pairs of totals, with and without tax, one for the bill and one for the
        /// income side. They are held as decimal so cent values stay exact. The class never derives
        /// one from another or checks that they agree, so a caller that changes one must update its
        /// partner itself.
        /// </summary>
        private decimal? _BILL_TAXAMOUNT;
        private decimal? _BILL_AMOUNT;
        /// <summary>
        /// The rate is held as a whole-number int, so 6 or 13 can be stored but 6.5 cannot. If a
        /// caller turns it into a fraction, 13 / 100 in integer arithmetic gives 0, so convert to
        /// decimal first: 13 / 100m gives 0.13.
        /// </summary>
        private int? _DUTY_PARAGRAPH;
        private decimal? _INVOICE_TAXAMOUNT;
        private decimal? _INVOICE_AMOUNT;
        /// <summary>
        /// TAXTAIL_DIFFERENCE and TAIL_DIFFERENCE are stored exactly as supplied, and the class
        /// keeps no rule tying either of them to the totals above.
        /// </summary>
        private decimal? _TAXTAIL_DIFFERENCE;
        private decimal? _TAIL_DIFFERENCE;
        /// <summary>
        /// The header has no quantity field, so TAX_PRICE is not linked to any of the totals by
        /// anything in this class.
        /// </summary>
        private decimal? _TAX_PRICE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        /// <summary>
        /// SERVERPART_ID and MERCHANTS_ID are int?, but the shop id is a string, so it is never
        /// parsed or range-checked. Comparisons on it are ordinal text comparisons, so "07" and "7"
        /// count as different shops.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        private string _BILL_PERSON;
        /// <summary>
        /// BILL_DATE and ACCOUNTED_DATE are plain strings, while OPERATE_DATE is DateTime?. These
        /// two dates therefore carry no parsing, format or time zone guarantee, and any ordering on
        /// them is textual unless a caller parses them first.
        /// </summary>
        private string _BILL_DATE;
        /// <summary>
        /// The bank and taxpayer identity fields are strings with no validation, which keeps any
        /// leading zeros that a numeric type would drop.
        /// </summary>
        private string _BANK_NAME;
        private string _BANK_ACCOUNT;
        private string _TAXPAYER_IDENTIFYCODE;
        private string _INTERBANK_NO;
        private string _TAXPAYER_CODE;
        /// <summary>
        /// ACCOUNTED_TYPE and BILL_STATE are short? codes, and any short value or null is accepted.
        /// The states listed in their summaries are a convention that this class does not enforce.
        /// </summary>
        private short? _ACCOUNTED_TYPE;
        private string _ACCOUNTED_DATE;
        private string _DOWNLOAD_URL;
        private short? _BILL_STATE;
        /// <summary>
        /// The operator id and operator name are set separately, so nothing here keeps them
        /// matched.
        /// </summary>
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// OPERATE_DATE is the only DateTime on the header. It is null until set, and its Kind is
        /// whatever the caller supplies.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        private string _BILL_DESC;
        /// <summary>
        /// 发票ID
        /// </summary>
        [DataMember]
        public int? BILL_ID
        {
            // Each hand-written setter in this file has this shape: assign only when the new value
            // differs. For nullable types the comparison is lifted, so null against null is equal
            // and null against any value is not. No event, flag or other side effect depends on
            // the branch, so the result matches a plain assignment.
            set
            {
                if (this._BILL_ID != value)
                {
                    this._BILL_ID = value;
                }
            }
            get
            {
                return this._BILL_ID;
            }
        }
        /// <summary>
        /// 发票类型[1 商户跨域账单 2 统计报表生成发票]
        /// </summary>
        [DataMember]
        public int? BILL_TYPE
        {
            // The type code is stored without a range check, so any int, including values outside
            // those in the summary, is kept as given.
            set
            {
                if (this._BILL_TYPE != value)
                {
                    this._BILL_TYPE = value;
                }
            }
            get
            {
                return this._BILL_TYPE;
            }
        }
        /// <summary>
        /// 发票号码
        /// </summary>
        [DataMember]
        public string BILL_NO
        {
            set
            {
                // For string properties, != compares content with ordinal equality. An equal but
                // separate string instance is therefore not stored, and the earlier instance is
                // kept. An empty string and null are different values, so moving between them does
                // assign.
                if (this._BILL_NO != value)
                {
                    this._BILL_NO = value;
                }
            }
            get
            {
                return this._BILL_NO;
            }
        }
        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string SERIAL_NO
        {
            set
            {
                if (this._SERIAL_NO != value)
                {
                    this._SERIAL_NO = value;
                }
            }
            get
            {
                return this._SERIAL_NO;
            }
        }
        /// <summary>
        /// 含税总金额(元)
        /// </summary>
        [DataMember]
        public decimal? BILL_TAXAMOUNT
        {
            set
            {
                // decimal != compares numeric value only, so 1.0 and 1.00 count as equal. Setting
                // 1.00 over a stored 1.0 skips the assignment and keeps the earlier scale, so
                // formatting the value still prints "1.0".
                if (this._BILL_TAXAMOUNT != value)
                {
                    this._BILL_TAXAMOUNT = value;
                }
            }
            get
            {
                return this._BILL_TAXAMOUNT;
            }
        }
        /// <summary>
        /// 不含税总金额(元)
        /// </summary>
        [DataMember]
        public decimal? BILL_AMOUNT
        {
            set
            {
                if (this._BILL_AMOUNT != value)
                {
                    this._BILL_AMOUNT = value;
                }
            }
            get
            {
                return this._BILL_AMOUNT;
            }
        }
        /// <summary>
        /// 税率(%)
        /// </summary>
        [DataMember]
        public int? DUTY_PARAGRAPH
        {
            set
            {
                if (this._DUTY_PARAGRAPH != value)
                {
                    this._DUTY_PARAGRAPH = value;
                }
            }
            get
            {
                return this._DUTY_PARAGRAPH;
            }
        }
        /// <summary>
        /// 含税收入金额(元)
        /// </summary>
        [DataMember]
        public decimal? INVOICE_TAXAMOUNT
        {
            set
            {
                if (this._INVOICE_TAXAMOUNT != value)
                {
                    this._INVOICE_TAXAMOUNT = value;
                }
            }
            get
            {
                return this._INVOICE_TAXAMOUNT;
            }
        }
        /// <summary>
        /// 不含税收入金额(元)
        /// </summary>
        [DataMember]
        public decimal? INVOICE_AMOUNT
        {
            set
            {
                if (this._INVOICE_AMOUNT != value)
                {
                    this._INVOICE_AMOUNT = value;
                }
            }
            get
            {
                return this._INVOICE_AMOUNT;
            }
        }
        /// <summary>
        /// 含税尾差额(元)
        /// </summary>
        [DataMember]
        public decimal? TAXTAIL_DIFFERENCE
        {
            set
            {
                if (this._TAXTAIL_DIFFERENCE != value)
                {
                    this._TAXTAIL_DIFFERENCE = value;
                }
            }
            get
            {
                return this._TAXTAIL_DIFFERENCE;
            }
        }
        /// <summary>
        /// 尾差额(元)
        /// </summary>
        [DataMember]
        public decimal? TAIL_DIFFERENCE
        {
            set
            {
                if (this._TAIL_DIFFERENCE != value)
                {
                    this._TAIL_DIFFERENCE = value;
                }
            }
            get
            {
                return this._TAIL_DIFFERENCE;
            }
        }
        /// <summary>
        /// 含税单价(元)
        /// </summary>
        [DataMember]
        public decimal? TAX_PRICE
        {
            set
            {
                if (this._TAX_PRICE != value)
                {
                    this._TAX_PRICE = value;
                }
            }
            get
            {
                return this._TAX_PRICE;
            }
        }
        /// <summary>
        /// 服务区ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get
            {
                return this._SERVERPART_ID;
            }
        }
        /// <summary>
        /// 服务区名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get
            {
                return this._SERVERPART_NAME;
            }
        }
        /// <summary>
        /// 门店ID
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            set
            {
                if (this._SERVERPARTSHOP_NAME != value)
                {
                    this._SERVERPARTSHOP_NAME = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_NAME;
            }
        }
        /// <summary>
        /// 跨域商户ID
        /// </summary>
        [DataMember]
        public int? MERCHANTS_ID
        {
            set
            {
                if (this._MERCHANTS_ID != value)
                {
                    this._MERCHANTS_ID = value;
                }
            }
            get
            {
                return this._MERCHANTS_ID;
            }
        }
        /// <summary>
        /// 商户名称
        /// </summary>
        [DataMember]
        public string MERCHANTS_NAME
        {
            set
            {
                if (this._MERCHANTS_NAME != value)
                {
                    this._MERCHANTS_NAME = value;
                }
            }
            get
            {
                return this._MERCHANTS_NAME;
            }
        }
        /// <summary>
        /// 开票人
        /// </summary>
        [DataMember]
        public string BILL_PERSON
        {
            set
            {
                if (this._BILL_PERSON != value)
                {
                    this._BILL_PERSON = value;
                }
            }
            get
            {
                return this._BILL_PERSON;
            }
        }
        /// <summary>
        /// 开票时间
        /// </summary>
        [DataMember]
        public string BILL_DATE
        {
            set
            {
                if (this._BILL_DATE != value)
                {
                    this._BILL_DATE = value;
                }
            }
            get
            {
                return this._BILL_DATE;
            }
        }
        /// <summary>
        /// 开户银行
        /// </summary>
        [DataMember]
        public string BANK_NAME
        {
            set
            {
                if (this._BANK_NAME != value)
                {
                    this._BANK_NAME = value;
                }
            }
            get
            {
                return this._BANK_NAME;
            }
        }
        /// <summary>
        /// 银行账户
        /// </summary>
        [DataMember]
        public string BANK_ACCOUNT
        {
            set
            {
                if (this._BANK_ACCOUNT != value)
                {
                    this._BANK_ACCOUNT = value;
                }
            }
            get
            {
                return this._BANK_ACCOUNT;
            }
        }
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        [DataMember]
        public string TAXPAYER_IDENTIFYCODE
        {
            set
            {
                if (this._TAXPAYER_IDENTIFYCODE != value)
                {
                    this._TAXPAYER_IDENTIFYCODE = value;
                }
            }
            get
            {
                return this._TAXPAYER_IDENTIFYCODE;
            }
        }
        /// <summary>
        /// 行内编号
        /// </summary>
        [DataMember]
        public string INTERBANK_NO
        {
            set
            {
                if (this._INTERBANK_NO != value)
                {
                    this._INTERBANK_NO = value;
                }
            }
            get
            {
                return this._INTERBANK_NO;
            }
        }
        /// <summary>
        /// 地税纳税编码
        /// </summary>
        [DataMember]
        public string TAXPAYER_CODE
        {
            set
            {
                if (this._TAXPAYER_CODE != value)
                {
                    this._TAXPAYER_CODE = value;
                }
            }
            get
            {
                return this._TAXPAYER_CODE;
            }
        }
        /// <summary>
        /// 记账状态[0 暂存 1 已记账]
        /// </summary>
        [DataMember]
        public short? ACCOUNTED_TYPE
        {
            set
            {
                if (this._ACCOUNTED_TYPE != value)
                {
                    this._ACCOUNTED_TYPE = value;
                }
            }
            get
            {
                return this._ACCOUNTED_TYPE;
            }
        }
        /// <summary>
        /// 记账时间
        /// </summary>
        [DataMember]
        public string ACCOUNTED_DATE
        {
            set
            {
                if (this._ACCOUNTED_DATE != value)
                {
                    this._ACCOUNTED_DATE = value;
                }
            }
            get
            {
                return this._ACCOUNTED_DATE;
            }
        }
        /// <summary>
        /// 下载地址
        /// </summary>
        [DataMember]
        public string DOWNLOAD_URL
        {
            set
            {
                if (this._DOWNLOAD_URL != value)
                {
                    this._DOWNLOAD_URL = value;
                }
            }
            get
            {
                return this._DOWNLOAD_URL;
            }
        }
        /// <summary>
        /// 状态[1 正常 2 作废]
        /// </summary>
        [DataMember]
        public short? BILL_STATE
        {
            set
            {
                if (this._BILL_STATE != value)
                {
                    this._BILL_STATE = value;
                }
            }
            get
            {
                return this._BILL_STATE;
            }
        }
        /// <summary>
        /// 操作员ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
            get
            {
                return this._STAFF_ID;
            }
        }
        /// <summary>
        /// 操作员名称
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get
            {
                return this._STAFF_NAME;
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get
            {
                return this._OPERATE_DATE;
            }
        }
        /// <summary>
        /// 发票描述
        /// </summary>
        [DataMember]
        public string BILL_DESC
        {
            set
            {
                if (this._BILL_DESC != value)
                {
                    this._BILL_DESC = value;
                }
            }
            get
            {
                return this._BILL_DESC;
            }
        }
        #endregion Model
        /// <summary>
        /// Holds the invoice's detail lines, serialized together with the header. The list has no
        /// initializer, so it is null on a new instance and after deserializing input that omits
        /// it. Code that adds lines must create the list first.
        /// </summary>
        [DataMember]
        public List<BILLDETAILModel> DetailList { get; set; }

        /// <summary>
        /// Holds the approval records for the invoice. Like DetailList it starts null, and nothing
        /// here links its entries to BILL_ID.
        /// </summary>
        [DataMember]
        public List<APPLYAPPROVEModel> ApproveList { get; set; }
    }

    /// <summary>
    /// 发票查询模型
    /// </summary>
    public class BILLSearchModel : BILLModel
    {
        /// <summary>
        /// BILLSearchModel adds filter fields next to the inherited single-value ones, so one
        /// object can carry both an exact id and a set of ids. Each set is a single string, and
        /// this class neither splits nor validates it. Setting SERVERPART_IDS does not touch
        /// SERVERPART_ID, and the reverse holds too.
        /// </summary>
        private string _SERVERPART_IDS;
        /// <summary>
        /// 服务区id集合
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
            get
            {
                return this._SERVERPART_IDS;
            }
        }
        private string _SERVERPARTSHOP_IDS;
        /// <summary>
        /// 门店id集合
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (this._SERVERPARTSHOP_IDS != value)
                {
                    this._SERVERPARTSHOP_IDS = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_IDS;
            }
        }
        private string _MERCHANTS_IDS;
        /// <summary>
        /// 跨域商户id集合
        /// </summary>
        [DataMember]
        public string MERCHANTS_IDS
        {
            set
            {
                if (this._MERCHANTS_IDS != value)
                {
                    this._MERCHANTS_IDS = value;
                }
            }
            get
            {
                return this._MERCHANTS_IDS;
            }
        }
        /// <summary>
        /// The date bounds are strings, like the base BILL_DATE. Nothing checks that Start comes
        /// before End or that either one parses, so a reversed, empty or half-filled pair passes
        /// through unchanged.
        /// </summary>
        private string _BILL_DATE_Start;
        /// <summary>
        /// 开票日期（开始）
        /// </summary>
        [DataMember]
        public string BILL_DATE_Start
        {
            set
            {
                if (this._BILL_DATE_Start != value)
                {
                    this._BILL_DATE_Start = value;
                }
            }
            get
            {
                return this._BILL_DATE_Start;
            }
        }
        private string _BILL_DATE_End;
        /// <summary>
        /// 开票日期（结束）
        /// </summary>
        [DataMember]
        public string BILL_DATE_End
        {
            set
            {
                if (this._BILL_DATE_End != value)
                {
                    this._BILL_DATE_End = value;
                }
            }
            get
            {
                return this._BILL_DATE_End;
            }
        }
        /// <summary>
        /// This is the string counterpart of the inherited short? ACCOUNTED_TYPE. Because it is
        /// text, any content is accepted, and it is independent of the single-value property.
        /// </summary>
        private string _ACCOUNTED_TYPES;
        /// <summary>
        ///记账状态[0 暂存 1 已记账]
        /// </summary>
        [DataMember]
        public string ACCOUNTED_TYPES
        {
            set
            {
                if (this._ACCOUNTED_TYPES != value)
                {
                    this._ACCOUNTED_TYPES = value;
                }
            }
            get
            {
                return this._ACCOUNTED_TYPES;
            }
        }
        /// <summary>
        /// The accounting date bounds follow the same unchecked string pattern as the bill date
        /// range above.
        /// </summary>
        private string _ACCOUNTED_DATE_Start;
        /// <summary>
        /// 记账日期（开始）
        /// </summary>
        [DataMember]
        public string ACCOUNTED_DATE_Start
        {
            set
            {
                if (this._ACCOUNTED_DATE_Start != value)
                {
                    this._ACCOUNTED_DATE_Start = value;
                }
            }
            get
            {
                return this._ACCOUNTED_DATE_Start;
            }
        }
        private string _ACCOUNTED_DATE_End;
        /// <summary>
        ///记账日期（结束）
        /// </summary>
        [DataMember]
        public string ACCOUNTED_DATE_End
        {
            set
            {
                if (this._ACCOUNTED_DATE_End != value)
                {
                    this._ACCOUNTED_DATE_End = value;
                }
            }
            get
            {
                return this._ACCOUNTED_DATE_End;
            }
        }
        /// <summary>
        /// This is the string counterpart of the inherited short? BILL_STATE. The two are
        /// independent, so setting one leaves the other as it was.
        /// </summary>
        private string _BILL_STATES;
        /// <summary>
        /// 状态[1 正常 2 作废]
        /// </summary>
        [DataMember]
        public string BILL_STATES
        {
            set
            {
                if (this._BILL_STATES != value)
                {
                    this._BILL_STATES = value;
                }
            }
            get
            {
                return this._BILL_STATES;
            }
        }
    }

    /// <summary>
    /// 发票信息回写数据模型
    /// </summary>
    public class WriteBackInvoiceModel
    {
        /// <summary>
        /// WriteBackInvoiceModel stands apart from BILLModel. It shares no base type, uses
        /// different property names such as BillNo for BILL_NO, and has no [DataContract] on the
        /// class. Nothing in this file maps values between the two types.
        /// </summary>
        private string _BillNo;
        /// <summary>
        /// 发票号码
        /// </summary>
        [DataMember]
        public string BillNo
        {
            set
            {
                if (this._BillNo != value)
                {
                    this._BillNo = value;
                }
            }
            get
            {
                return this._BillNo;
            }
        }

        private string _SerialNo;
        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string SerialNo
        {
            set
            {
                if (this._SerialNo != value)
                {
                    this._SerialNo = value;
                }
            }
            get
            {
                return this._SerialNo;
            }
        }

        /// <summary>
        /// 含税总金额（元）
        /// </summary>
        [DataMember]
        public decimal BillAmount { get; set; }

        /// <summary>
        /// BillAmount, just above, is a non-nullable decimal, unlike the decimal? totals on
        /// BILLModel. A new instance, or a payload that leaves it unset, reads 0, which cannot be
        /// told apart from a real zero amount.
        /// </summary>
        private string _BillDate;
        /// <summary>
        /// 开票时间
        /// </summary>
        [DataMember]
        public string BillDate
        {
            set
            {
                if (this._BillDate != value)
                {
                    this._BillDate = value;
                }
            }
            get
            {
                return this._BillDate;
            }
        }

        /// <summary>
        /// The URL is stored as given, with no URI parsing or scheme check, the same as
        /// DOWNLOAD_URL on BILLModel.
        /// </summary>
        private string _DownloadUrl;
        /// <summary>
        /// 下载地址
        /// </summary>
        [DataMember]
        public string DownloadUrl
        {
            set
            {
                if (this._DownloadUrl != value)
                {
                    this._DownloadUrl = value;
                }
            }
            get
            {
                return this._DownloadUrl;
            }
        }
    }

    /// <summary>
    /// 分账纠偏模型
    /// </summary>
    public class PeriodCorrectModel
    {
        /// <summary>
        /// 经营项目主键id
        /// </summary>
        public int BusinessProjectId { get; set; }
        /// <summary>
        /// 门店分账ID
        /// </summary>
        public int ShopRoyaltyId { get; set; }
        /// <summary>
        /// 统计日期
        /// </summary>
        public string StatisticsDate { get; set; }
        /// <summary>
        /// 服务区id
        /// </summary>
        public int? ServerpartId { get; set; }
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string ServerpartName { get; set; }
        /// <summary>
        /// 门店id
        /// </summary>
        public int? ServerpartShopId { get; set; }
        /// <summary>
        /// 门店code
        /// </summary>
        public string ServerpartShopCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ServerpartShopName { get; set; }
        /// <summary>
        /// 纠偏金额（元）
        /// </summary>
        public decimal CorrectAmount { get; set; }
        /// <summary>
        /// 纠偏人
        /// </summary>
        public string CorrectStaff { get; set; }
        /// <summary>
        /// 纠偏备注
        /// </summary>
        public string CorrectDesc { get; set; }
    }

    /// <summary>
    /// 接口请求返回json格式
    /// </summary>
    public class JsonResult<T>
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 返回数据
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 返回错误或者提示信息
        /// </summary>
        public string Message { get; set; }
    }
}
