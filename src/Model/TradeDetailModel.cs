/*
 * Carries one payment transaction row: the date and outlet names as text, a ticket number, and the
 * channel, fee and credited amounts. Pay type, payment channel and processing state are each held
 * as a code with a separate text field. Each property sits on a private backing field, and its
 * setter assigns only when the new value is unequal to the stored one. The class computes nothing:
 * no text field is derived from its code, and no relation among the amounts is checked.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class TradeDetailModel
    {
        /// <summary>
        /// A string, so no date format is enforced, and ordinal text comparison puts "9" after "10"
        /// when rows are ordered by this field.
        /// </summary>
        private string _Trade_Date;
        ///<summary>
        /// 交易日期
        ///</summary>
        [DataMember]
        public string Trade_Date
        {
            get
            {
                return this._Trade_Date;
            }
            set
            {
                if (this._Trade_Date != value)
                {
                    this._Trade_Date = value;
                }
            }
        }

        private string _Serverpart_Name;
        ///<summary>
        /// 服务处
        ///</summary>
        [DataMember]
        public string Serverpart_Name
        {
            get
            {
                return this._Serverpart_Name;
            }
            set
            {
                if (this._Serverpart_Name != value)
                {
                    this._Serverpart_Name = value;
                }
            }
        }

        private string _ServerpartShop_Name;
        ///<summary>
        /// 门店（超市）
        ///</summary>
        [DataMember]
        public string ServerpartShop_Name
        {
            get
            {
                return this._ServerpartShop_Name;
            }
            set
            {
                if (this._ServerpartShop_Name != value)
                {
                    this._ServerpartShop_Name = value;
                }
            }
        }

        private string _Ticket_Code;
        ///<summary>
        /// 单号
        ///</summary>
        [DataMember]
        public string Ticket_Code
        {
            get
            {
                return this._Ticket_Code;
            }
            set
            {
                if (this._Ticket_Code != value)
                {
                    this._Ticket_Code = value;
                }
            }
        }

        /// <summary>
        /// short? accepts any value from -32768 to 32767 or null; the codes in the summary are not
        /// enforced, and Pay_Type_Text is never derived from this value.
        /// </summary>
        private Nullable<short> _Pay_Type;
        ///<summary>
        /// 支付类型 1：储值卡支付 2：支付宝支付 3：微信支付
        ///</summary>
        [DataMember]
        public Nullable<short> Pay_Type
        {
            get
            {
                return this._Pay_Type;
            }
            set
            {
                if (this._Pay_Type != value)
                {
                    this._Pay_Type = value;
                }
            }
        }

        private string _Pay_Type_Text;
        ///<summary>
        ///1:储值卡支付，2：支付宝支付，3：微信支付
        ///</summary>
        [DataMember]
        public string Pay_Type_Text
        {
            get
            {
                return this._Pay_Type_Text;
            }
            set
            {
                if (this._Pay_Type_Text != value)
                {
                    this._Pay_Type_Text = value;
                }
            }
        }


        private Nullable<decimal> _Channel_Amount;
        ///<summary>
        /// 实付金额
        ///</summary>
        [DataMember]
        public Nullable<decimal> Channel_Amount
        {
            get
            {
                return this._Channel_Amount;
            }
            set
            {
                // decimal? equality compares numeric value and ignores scale, so assigning 1.00m
                // over a stored 1.0m skips the assignment, and the stored value still prints as
                // 1.0.
                if (this._Channel_Amount != value)
                {
                    this._Channel_Amount = value;
                }
            }
        }

        private Nullable<decimal> _Service_Charge;
        ///<summary>
        /// 手续费
        ///</summary>
        [DataMember]
        public Nullable<decimal> Service_Charge
        {
            get
            {
                return this._Service_Charge;
            }
            set
            {
                if (this._Service_Charge != value)
                {
                    this._Service_Charge = value;
                }
            }
        }

        /// <summary>
        /// Set independently of Channel_Amount and Service_Charge; the class neither computes nor
        /// checks any relation among the three amounts.
        /// </summary>
        private Nullable<decimal> _Account_Amount;
        ///<summary>
        /// 入账金额
        ///</summary>
        [DataMember]
        public Nullable<decimal> Account_Amount
        {
            get
            {
                return this._Account_Amount;
            }
            set
            {
                if (this._Account_Amount != value)
                {
                    this._Account_Amount = value;
                }
            }
        }

        /// <summary>
        /// The channel code and Payment_Channel_Text are separate fields, so updating only one
        /// leaves them disagreeing.
        /// </summary>
        private Nullable<short> _Payment_Channel;
        ///<summary>
        /// 支付渠道
        ///</summary>
        [DataMember]
        public Nullable<short> Payment_Channel
        {
            get
            {
                return this._Payment_Channel;
            }
            set
            {
                if (this._Payment_Channel != value)
                {
                    this._Payment_Channel = value;
                }
            }
        }

        private string _Payment_Channel_Text;
        ///<summary>
        ///支付渠道：1、微信2、微信扫码3、支付宝
        ///</summary>
        [DataMember]
        public string Payment_Channel_Text
        {
            get
            {
                return this._Payment_Channel_Text;
            }
            set
            {
                if (this._Payment_Channel_Text != value)
                {
                    this._Payment_Channel_Text = value;
                }
            }
        }


        /// <summary>
        /// Same pattern as Pay_Type: Pay_State_Text is a separate string, so the two can disagree
        /// when only one is updated.
        /// </summary>
        private Nullable<short> _Pay_State;
        ///<summary>
        /// 处理状态
        ///</summary>
        [DataMember]
        public Nullable<short> Pay_State
        {
            get
            {
                return this._Pay_State;
            }
            set
            {
                if (this._Pay_State != value)
                {
                    this._Pay_State = value;
                }
            }
        }

        private string _Pay_State_Text;
        ///<summary>
        ///状态：0失败 1进行中 2成功
        ///</summary>
        [DataMember]
        public string Pay_State_Text
        {
            get
            {
                return this._Pay_State_Text;
            }
            set
            {
                if (this._Pay_State_Text != value)
                {
                    this._Pay_State_Text = value;
                }
            }
        }

    }
}
