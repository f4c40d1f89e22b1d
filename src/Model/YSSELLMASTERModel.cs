/*
 * Describes a sales order header and a separate record of payment totals. YSSELLMASTERModel holds
 * the order code, the area and shop identity, the machine and cashier, type and state codes with
 * their display texts, the sale time, quantity and money figures, payment details, online and
 * refund order references, and a note. Two extra strings carry a date range used as query
 * parameters, so the same type serves as both a record and a filter. Detail lines in
 * YSSELLDETAILSModel point back to an order through SELLMASTER_CODE. YSSELLMASTERTotalModel is a
 * flat set of non-nullable decimal totals with no serialization marks.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 零售云表YSSELLMASTERModel
    /// </summary>
    [DataContract]
    public class YSSELLMASTERModel
    {
        /// <summary>
        /// This order code is the key that detail lines match on. It is a free string and is not
        /// checked for uniqueness here.
        /// </summary>
        private string _SELLMASTER_CODE;
        /// <summary>
        /// 销售单号
        /// </summary>
        [DataMember]
        public string SELLMASTER_CODE
        {
            get
            {
                return this._SELLMASTER_CODE;
            }
            set
            {
                if ((this._SELLMASTER_CODE != value))
                {
                    this._SELLMASTER_CODE = value;
                }
            }
        }

        /// <summary>
        /// The area has both an int? id and a string code. The class never checks that they
        /// describe the same area, so a caller must keep them consistent.
        /// </summary>
        private int? _SERVERPART_ID;
        /// <summary>
        /// 区域ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if ((this._SERVERPART_ID != value))
                {
                    this._SERVERPART_ID = value;
                }
            }
        }

        private string _SERVERPARTCODE;
        /// <summary>
        /// 区域编号
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE
        {
            get
            {
                return this._SERVERPARTCODE;
            }
            set
            {
                if ((this._SERVERPARTCODE != value))
                {
                    this._SERVERPARTCODE = value;
                }
            }
        }
        private string _SERVERPART_NAME;
        /// <summary>
        /// 区域名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        /// <summary>
        /// The shop id is a string, unlike the int? area id, so comparing it with a numeric id
        /// needs an explicit conversion by the caller.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        /// <summary>
        /// 门店ID
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
            set
            {
                if ((this._SERVERPARTSHOP_ID != value))
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }

        private string _SHOPCODE;
        /// <summary>
        /// 门店编码
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            get
            {
                return this._SHOPCODE;
            }
            set
            {
                if ((this._SHOPCODE != value))
                {
                    this._SHOPCODE = value;
                }
            }
        }

        private string _SHOPNAME;
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            get
            {
                return this._SHOPNAME;
            }
            set
            {
                if ((this._SHOPNAME != value))
                {
                    this._SHOPNAME = value;
                }
            }
        }
        /// <summary>
        /// The machine code is plain text; the summary allows either kind of machine, and nothing
        /// here records which kind it is.
        /// </summary>
        private string _MACHINECODE;
        /// <summary>
        /// 收银机编码/提货机编码
        /// </summary>
        [DataMember]
        public string MACHINECODE
        {
            get
            {
                return this._MACHINECODE;
            }
            set
            {
                if ((this._MACHINECODE != value))
                {
                    this._MACHINECODE = value;
                }
            }
        }

        private string _SELLWORKER_CODE;
        /// <summary>
        /// 收银员编码
        /// </summary>
        [DataMember]
        public string SELLWORKER_CODE
        {
            get
            {
                return this._SELLWORKER_CODE;
            }
            set
            {
                if ((this._SELLWORKER_CODE != value))
                {
                    this._SELLWORKER_CODE = value;
                }
            }
        }

        private string _SELLWORKER_NAME;
        /// <summary>
        /// 收银员姓名
        /// </summary>
        [DataMember]
        public string SELLWORKER_NAME
        {
            get
            {
                return this._SELLWORKER_NAME;
            }
            set
            {
                if ((this._SELLWORKER_NAME != value))
                {
                    this._SELLWORKER_NAME = value;
                }
            }
        }

        private short? _SELLMASTER_TYPE;
        /// <summary>
        /// 销售类型（1:销售;2:退货）
        /// </summary>
        [DataMember]
        public short? SELLMASTER_TYPE
        {
            get
            {
                return this._SELLMASTER_TYPE;
            }
            set
            {
                // Any short is accepted, including codes beyond the ones the summary lists, and
                // setting the code does not change SELLMASTER_TYPE_TEXT.
                if ((this._SELLMASTER_TYPE != value))
                {
                    this._SELLMASTER_TYPE = value;
                }
            }
        }
        /// <summary>
        /// The display text is stored separately from SELLMASTER_TYPE, so the two can disagree
        /// unless the code that fills them sets both together.
        /// </summary>
        private string _SELLMASTER_TYPE_TEXT;
        /// <summary>
        /// 销售类型
        /// </summary>
        [DataMember]
        public string SELLMASTER_TYPE_TEXT
        {
            get
            {
                return this._SELLMASTER_TYPE_TEXT;
            }
            set
            {
                if ((this._SELLMASTER_TYPE_TEXT != value))
                {
                    this._SELLMASTER_TYPE_TEXT = value;
                }
            }
        }

        /// <summary>
        /// The sale time is held as a string with no parsing, so any format or malformed text
        /// passes through unchanged.
        /// </summary>
        private string _SELLMASTER_DATE;
        /// <summary>
        /// 销售时间
        /// </summary>
        [DataMember]
        public string SELLMASTER_DATE
        {
            get
            {
                return this._SELLMASTER_DATE;
            }
            set
            {
                if ((this._SELLMASTER_DATE != value))
                {
                    this._SELLMASTER_DATE = value;
                }
            }
        }
        /// <summary>
        /// The Start and End bounds are strings, and nothing checks that Start comes before End.
        /// Because they carry DataMember, they are serialized with every order, even when the
        /// object is used only as a record.
        /// </summary>
        private string _SELLMASTER_DATE_Start;
        /// <summary>
        /// 订单日期查询参数 Start
        /// </summary>
        [DataMember]
        public string SELLMASTER_DATE_Start
        {
            get
            {
                return this._SELLMASTER_DATE_Start;
            }
            set
            {
                if ((this._SELLMASTER_DATE_Start != value))
                {
                    this._SELLMASTER_DATE_Start = value;
                }
            }
        }
        private string _SELLMASTER_DATE_End;
        /// <summary>
        /// 订单日期查询参数 End
        /// </summary>
        [DataMember]
        public string SELLMASTER_DATE_End
        {
            get
            {
                return this._SELLMASTER_DATE_End;
            }
            set
            {
                if ((this._SELLMASTER_DATE_End != value))
                {
                    this._SELLMASTER_DATE_End = value;
                }
            }
        }

        /// <summary>
        /// The ticket code is stored independently of the order code; neither is derived from the
        /// other.
        /// </summary>
        private string _TICKET_CODE;
        /// <summary>
        /// 小票编号
        /// </summary>
        [DataMember]
        public string TICKET_CODE
        {
            get
            {
                return this._TICKET_CODE;
            }
            set
            {
                if ((this._TICKET_CODE != value))
                {
                    this._TICKET_CODE = value;
                }
            }
        }
        /// <summary>
        /// 内部支付金额
        /// </summary>
        [DataMember]
        public decimal? INTERNAL_AMOUNT
        {
            // This is an auto-property of type decimal?, while the neighbouring amounts are
            // double?. C# has no implicit conversion between decimal and double, so combining it
            // with SELLMASTER_AMOUNT needs an explicit cast.
            get;
            set;
        }
        private double? _SELLMASTER_COUNT;
        /// <summary>
        /// 销售数量
        /// </summary>
        [DataMember]
        public double? SELLMASTER_COUNT
        {
            get
            {
                return this._SELLMASTER_COUNT;
            }
            set
            {
                if ((this._SELLMASTER_COUNT != value))
                {
                    this._SELLMASTER_COUNT = value;
                }
            }
        }

        /// <summary>
        /// The discount and the sale amount are separate inputs. No code here subtracts one from
        /// the other, or rebuilds either from the detail lines.
        /// </summary>
        private double? _SELLMASTER_OFFPRICE;
        /// <summary>
        /// 优惠金额
        /// </summary>
        [DataMember]
        public double? SELLMASTER_OFFPRICE
        {
            get
            {
                return this._SELLMASTER_OFFPRICE;
            }
            set
            {
                if ((this._SELLMASTER_OFFPRICE != value))
                {
                    this._SELLMASTER_OFFPRICE = value;
                }
            }
        }

        private double? _SELLMASTER_AMOUNT;
        /// <summary>
        /// 销售金额
        /// </summary>
        [DataMember]
        public double? SELLMASTER_AMOUNT
        {
            get
            {
                return this._SELLMASTER_AMOUNT;
            }
            set
            {
                if ((this._SELLMASTER_AMOUNT != value))
                {
                    this._SELLMASTER_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// Like the sale type, the payment type accepts any short. PAYMENT_TYPE_TEXT and
        /// PAYMENT_GROUP are not derived from it, so a type code and a group code can be set in any
        /// combination.
        /// </summary>
        private short? _PAYMENT_TYPE;
        /// <summary>
        /// 订单支付类型：1预订金支付，2线下支付，3在线支付,4零头券 9退货
        /// </summary>
        [DataMember]
        public short? PAYMENT_TYPE
        {
            get
            {
                return this._PAYMENT_TYPE;
            }
            set
            {
                if ((this._PAYMENT_TYPE != value))
                {
                    this._PAYMENT_TYPE = value;
                }
            }
        }
        private string _PAYMENT_TYPE_TEXT;
        /// <summary>
        /// 支付类型文字
        /// </summary>
        [DataMember]
        public string PAYMENT_TYPE_TEXT
        {
            get
            {
                return this._PAYMENT_TYPE_TEXT;
            }
            set
            {
                if ((this._PAYMENT_TYPE_TEXT != value))
                {
                    this._PAYMENT_TYPE_TEXT = value;
                }
            }
        }
        /// <summary>
        /// The group code is independent of PAYMENT_TYPE; the class has no mapping from a type to
        /// its group.
        /// </summary>
        private short? _PAYMENT_GROUP;
        /// <summary>
        /// 订单支付群组（线下，线上，预订等）
        /// </summary>
        [DataMember]
        public short? PAYMENT_GROUP
        {
            get
            {
                return this._PAYMENT_GROUP;
            }
            set
            {
                if ((this._PAYMENT_GROUP != value))
                {
                    this._PAYMENT_GROUP = value;
                }
            }
        }

        private string _MERCHANT_ORDER;
        /// <summary>
        /// 线上订单号
        /// </summary>
        [DataMember]
        public string MERCHANT_ORDER
        {
            get
            {
                return this._MERCHANT_ORDER;
            }
            set
            {
                if ((this._MERCHANT_ORDER != value))
                {
                    this._MERCHANT_ORDER = value;
                }
            }
        }

        /// <summary>
        /// The refund reference is a free string, and nothing ties it to a particular
        /// SELLMASTER_TYPE value or checks that the referenced order exists.
        /// </summary>
        private string _REFUND_ORDER;
        /// <summary>
        /// 原订单号（退货专用）
        /// </summary>
        [DataMember]
        public string REFUND_ORDER
        {
            get
            {
                return this._REFUND_ORDER;
            }
            set
            {
                if ((this._REFUND_ORDER != value))
                {
                    this._REFUND_ORDER = value;
                }
            }
        }

        /// <summary>
        /// Both of these references are plain strings, stored exactly as assigned.
        /// </summary>
        private string _HOFTORDERCODE;
        /// <summary>
        /// 云闪付订单号
        /// </summary>
        [DataMember]
        public string HOFTORDERCODE
        {
            get
            {
                return this._HOFTORDERCODE;
            }
            set
            {
                if ((this._HOFTORDERCODE != value))
                {
                    this._HOFTORDERCODE = value;
                }
            }
        }

        private string _HOFTMERCHANTCODE;
        /// <summary>
        /// 云闪付商户
        /// </summary>
        [DataMember]
        public string HOFTMERCHANTCODE
        {
            get
            {
                return this._HOFTMERCHANTCODE;
            }
            set
            {
                if ((this._HOFTMERCHANTCODE != value))
                {
                    this._HOFTMERCHANTCODE = value;
                }
            }
        }

        /// <summary>
        /// 使用优惠券类型
        /// </summary>
        [DataMember]
        public decimal? COUPON_TYPE
        {
            // COUPON_TYPE is an auto-property of type decimal?, so unlike the field-backed
            // properties there is no private field to read directly.
            get;
            set;
        }
        private string _SELLMASTER_DESC;
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string SELLMASTER_DESC
        {
            get
            {
                return this._SELLMASTER_DESC;
            }
            set
            {
                if ((this._SELLMASTER_DESC != value))
                {
                    this._SELLMASTER_DESC = value;
                }
            }
        }

        /// <summary>
        /// The state accepts any short, not only the two codes the summary lists; null means no
        /// state was given.
        /// </summary>
        private short? _SELLMASTER_STATE;
        /// <summary>
        /// 销售单状态（0:挂起;1:已完成）
        /// </summary>
        [DataMember]
        public short? SELLMASTER_STATE
        {
            get
            {
                return this._SELLMASTER_STATE;
            }
            set
            {
                if ((this._SELLMASTER_STATE != value))
                {
                    this._SELLMASTER_STATE = value;
                }
            }
        }
    }
    /// <summary>
    /// 收款统计model
    /// </summary>
    public class YSSELLMASTERTotalModel
    {
        /// <summary>
        /// Each total is a non-nullable decimal, so an unset total reads 0 and cannot be told apart
        /// from a real zero, unlike the nullable figures of the order header.
        /// </summary>
        public decimal CASH { get; set; }
        public decimal TICKETBILL { get; set; }
        public decimal OTHERPAY { get; set; }
        public decimal CREDITCARD { get; set; }
        public decimal YUNSHANFU { get; set; }
        /// <summary>
        /// The coupon and sale-type totals sit beside the payment totals. The class does not add
        /// any group up or check that the groups balance with each other.
        /// </summary>
        public decimal COUPONTYPE_2010 { get; set; }
        public decimal COUPONTYPE_2020 { get; set; }
        public decimal COUPONTYPE_2030 { get; set; }
        public decimal COUPONTYPE_2040 { get; set; }
        /// <summary>
        /// These four are plain totals as well. Each one reads 0 until assigned, and none is
        /// computed from another property.
        /// </summary>
        public decimal SELLMASTERTYPE_1010 { get; set; }
        public decimal SELLMASTERTYPE_1020 { get; set; }
        public decimal SELLMASTERTYPE_1030 { get; set; }
        public decimal SELLMASTERTYPE_1040 { get; set; }
    }
}
