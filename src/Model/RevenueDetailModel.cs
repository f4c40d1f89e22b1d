/*
 * Holds one revenue breakdown as a flat set of nullable figures: a ticket count, quantity and
 * amount totals, an amount per payment channel, rounding and price-difference figures, and a
 * supplement state with its amount. Each property wraps a private field, and its setter writes
 * only when the new value differs. No member reads another, so nothing here sums the channels or
 * checks them against the revenue total. Every figure is whatever the caller assigned, and null
 * (not set) stays distinct from zero throughout. The properties carry DataMember marks; the class
 * itself has no DataContract attribute.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 营收明细类
    /// </summary>
    public class RevenueDetailModel
    {
        /// <summary>
        /// The ticket count is an int?, while every other figure except Supplement_State is a
        /// decimal?, so a count can never hold a fractional part; null means no count was supplied,
        /// which is not the same as 0.
        /// </summary>
        private int? _Ticket_Count;
        /// <summary>
        /// 小票张数
        /// </summary>
        [DataMember]
        public int? Ticket_Count
        {
            get
            {
                return this._Ticket_Count;
            }
            set
            {
                // For nullable types, != is lifted: null compared with null is equal, and null
                // compared with 5 is unequal. Assigning null over 5 therefore clears the field,
                // and assigning 5 over 5 skips the write with the same end result.
                if ((this._Ticket_Count != value))
                {
                    this._Ticket_Count = value;
                }
            }
        }

        /// <summary>
        /// The sales quantity is a decimal? rather than an int?, so a weighed or split quantity
        /// such as 2.5 can sit beside the whole-number ticket count.
        /// </summary>
        private decimal? _Total_Count;
        /// <summary>
        /// 销售数量
        /// </summary>
        [DataMember]
        public decimal? Total_Count
        {
            get
            {
                return this._Total_Count;
            }
            set
            {
                if ((this._Total_Count != value))
                {
                    this._Total_Count = value;
                }
            }
        }

        private decimal? _Total_OffAmount;
        /// <summary>
        /// 优惠金额
        /// </summary>
        [DataMember]
        public decimal? Total_OffAmount
        {
            get
            {
                return this._Total_OffAmount;
            }
            set
            {
                // decimal equality ignores scale, so 1.0 and 1.00 compare equal. Assigning 1.0
                // over a stored 1.00 skips the write, and the field keeps 1.00, which still prints
                // as "1.00".
                if ((this._Total_OffAmount != value))
                {
                    this._Total_OffAmount = value;
                }
            }
        }

        private decimal? _Revenue_Amount;
        /// <summary>
        /// 销售金额
        /// </summary>
        [DataMember]
        public decimal? Revenue_Amount
        {
            get
            {
                return this._Revenue_Amount;
            }
            set
            {
                if ((this._Revenue_Amount != value))
                {
                    this._Revenue_Amount = value;
                }
            }
        }

        /// <summary>
        /// The two difference fields are set independently. No code here splits a signed difference
        /// by its sign into one of them, so a caller may fill either one, both or neither.
        /// </summary>
        private decimal? _Different_Price_Less;
        /// <summary>
        /// 差价款少（实收-应收）
        /// </summary>
        [DataMember]
        public decimal? Different_Price_Less
        {
            get
            {
                return this._Different_Price_Less;
            }
            set
            {
                if ((this._Different_Price_Less != value))
                {
                    this._Different_Price_Less = value;
                }
            }
        }

        private decimal? _Different_Price_More;
        /// <summary>
        /// 差异款多（实收-应收）
        /// </summary>
        [DataMember]
        public decimal? Different_Price_More
        {
            get
            {
                return this._Different_Price_More;
            }
            set
            {
                if ((this._Different_Price_More != value))
                {
                    this._Different_Price_More = value;
                }
            }
        }

        /// <summary>
        /// The per-channel amounts, from CashPay_Amount through Cigarette_Amount, are independent
        /// of Revenue_Amount and of each other. For example, cash 60 and online 30 may sit beside a
        /// revenue of 100, because the class never adds the channels up.
        /// </summary>
        private decimal? _CashPay_Amount;
        /// <summary>
        /// 现金
        /// </summary>
        [DataMember]
        public decimal? CashPay_Amount
        {
            get
            {
                return this._CashPay_Amount;
            }
            set
            {
                if ((this._CashPay_Amount != value))
                {
                    this._CashPay_Amount = value;
                }
            }
        }

        private decimal? _MobilePay_Amount;
        /// <summary>
        /// 线上支付
        /// </summary>
        [DataMember]
        public decimal? MobilePay_Amount
        {
            get
            {
                return this._MobilePay_Amount;
            }
            set
            {
                if ((this._MobilePay_Amount != value))
                {
                    this._MobilePay_Amount = value;
                }
            }
        }

        private decimal? _CostBill_Amount;
        /// <summary>
        /// 酒水单
        /// </summary>
        [DataMember]
        public decimal? CostBill_Amount
        {
            get
            {
                return this._CostBill_Amount;
            }
            set
            {
                if ((this._CostBill_Amount != value))
                {
                    this._CostBill_Amount = value;
                }
            }
        }
        /// <summary>
        /// Stored as its own decimal?; this amount is kept apart from the other channels, and no
        /// value moves between them.
        /// </summary>
        private decimal? _InternalPay_Amount;
        /// <summary>
        /// 积分兑换
        /// </summary>
        [DataMember]
        public decimal? InternalPay_Amount
        {
            get
            {
                return this._InternalPay_Amount;
            }
            set
            {
                if ((this._InternalPay_Amount != value))
                {
                    this._InternalPay_Amount = value;
                }
            }
        }

        private decimal? _YFHD_Amount;
        /// <summary>
        /// 储值卡
        /// </summary>
        [DataMember]
        public decimal? YFHD_Amount
        {
            get
            {
                return this._YFHD_Amount;
            }
            set
            {
                if ((this._YFHD_Amount != value))
                {
                    this._YFHD_Amount = value;
                }
            }
        }
        private decimal? _BankAccount_Amount;
        /// <summary>
        /// 银行卡
        /// </summary>
        [DataMember]
        public decimal? BankAccount_Amount
        {
            get
            {
                return this._BankAccount_Amount;
            }
            set
            {
                if ((this._BankAccount_Amount != value))
                {
                    this._BankAccount_Amount = value;
                }
            }
        }
        /// <summary>
        /// Correct_Amount is not kept equal to Mobile_Correct plus Cash_Correct. For example, 0.30
        /// and 0.20 may be stored beside any Correct_Amount, including null.
        /// </summary>
        private decimal? _Correct_Amount;
        /// <summary>
        /// 零头挂账
        /// </summary>
        [DataMember]
        public decimal? Correct_Amount
        {
            get
            {
                return this._Correct_Amount;
            }
            set
            {
                if ((this._Correct_Amount != value))
                {
                    this._Correct_Amount = value;
                }
            }
        }
        private decimal? _Mobile_Correct;
        /// <summary>
        /// 线上零头挂账
        /// </summary>
        [DataMember]
        public decimal? Mobile_Correct
        {
            get
            {
                return this._Mobile_Correct;
            }
            set
            {
                if ((this._Mobile_Correct != value))
                {
                    this._Mobile_Correct = value;
                }
            }
        }
        private decimal? _Cash_Correct;
        /// <summary>
        /// 线下零头挂账
        /// </summary>
        [DataMember]
        public decimal? Cash_Correct
        {
            get
            {
                return this._Cash_Correct;
            }
            set
            {
                if ((this._Cash_Correct != value))
                {
                    this._Cash_Correct = value;
                }
            }
        }
        /// <summary>
        /// Supplement_State is an int? code that the class gives no meaning to. It is not tied to
        /// Supplement_Amount, so a state can be set while the amount stays null, and the reverse.
        /// </summary>
        private int? _Supplement_State;
        /// <summary>
        /// 商户补款差异类型
        /// </summary>
        [DataMember]
        public int? Supplement_State
        {
            get
            {
                return this._Supplement_State;
            }
            set
            {
                if ((this._Supplement_State != value))
                {
                    this._Supplement_State = value;
                }
            }
        }
        private decimal? _Supplement_Amount;
        /// <summary>
        /// 商户补款金额
        /// </summary>
        [DataMember]
        public decimal? Supplement_Amount
        {
            get
            {
                return this._Supplement_Amount;
            }
            set
            {
                if ((this._Supplement_Amount != value))
                {
                    this._Supplement_Amount = value;
                }
            }
        }

        /// <summary>
        /// Another standalone channel amount; like the others, it is not included in any total
        /// computed by this class.
        /// </summary>
        private decimal? _Cigarette_Amount;
        /// <summary>
        /// 线下烟支付
        /// </summary>
        [DataMember]
        public decimal? Cigarette_Amount
        {
            get
            {
                return this._Cigarette_Amount;
            }
            set
            {
                if ((this._Cigarette_Amount != value))
                {
                    this._Cigarette_Amount = value;
                }
            }
        }
    }
}
