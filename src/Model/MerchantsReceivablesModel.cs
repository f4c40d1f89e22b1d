/*
 * Holds one merchant-level receivable summary: identity, bank and contact text, counts and
 * amounts, plus a list of AccountReceivablesModel rows, each of which carries
 * ProjectAccountDetailModel rows, forming a three-level tree. Properties use the same
 * compare-then-assign setter as the row model, with no side effect beyond the write. The amount
 * fields are separate stored values. The class computes none of them from the others and does not
 * total the nested rows, so callers must fill every level consistently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class MerchantsReceivablesModel
    {
        //服务商ID
        private string _COOPMERCHANTS_ID;
        [DataMember]
        public string COOPMERCHANTS_ID
        {
            get { return _COOPMERCHANTS_ID; }

            set
            {
                if (this._COOPMERCHANTS_ID != value)
                {
                    this._COOPMERCHANTS_ID = value;
                }
            }
        }

        //加密服务商ID
        private string _COOPMERCHANTS_ID_Encrypted;
        /// <summary>
        /// Not kept in step with COOPMERCHANTS_ID; setting one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_ID_Encrypted
        {
            get { return _COOPMERCHANTS_ID_Encrypted; }

            set
            {
                if (this._COOPMERCHANTS_ID_Encrypted != value)
                {
                    this._COOPMERCHANTS_ID_Encrypted = value;
                }
            }
        }

        //服务商名称
        private string _COOPMERCHANTS_NAME;
        [DataMember]
        public string COOPMERCHANTS_NAME
        {
            get { return _COOPMERCHANTS_NAME; }

            set
            {
                if (this._COOPMERCHANTS_NAME != value)
                {
                    this._COOPMERCHANTS_NAME = value;
                }
            }
        }

        //服务商类型名称
        private string _COOPMERCHANTS_TYPENAME;
        /// <summary>
        /// Free text stored as given; it is not checked against COOPMERCHANTS_NATURE or any code
        /// list.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_TYPENAME
        {
            get { return _COOPMERCHANTS_TYPENAME; }

            set
            {
                if (this._COOPMERCHANTS_TYPENAME != value)
                {
                    this._COOPMERCHANTS_TYPENAME = value;
                }
            }
        }

        //服务商性质
        private string _COOPMERCHANTS_NATURE;
        [DataMember]
        public string COOPMERCHANTS_NATURE
        {
            get { return _COOPMERCHANTS_NATURE; }

            set
            {
                if (this._COOPMERCHANTS_NATURE != value)
                {
                    this._COOPMERCHANTS_NATURE = value;
                }
            }
        }

        //英文
        private string _COOPMERCHANTS_EN;
        [DataMember]
        public string COOPMERCHANTS_EN
        {
            get { return _COOPMERCHANTS_EN; }

            set
            {
                if (this._COOPMERCHANTS_EN != value)
                {
                    this._COOPMERCHANTS_EN = value;
                }
            }
        }

        //纳税人识别号
        private string _TAXPAYER_IDENTIFYCODE;
        /// <summary>
        /// Stored as a string with no length or format check, so any value, including null or
        /// empty, is accepted.
        /// </summary>
        [DataMember]
        public string TAXPAYER_IDENTIFYCODE
        {
            get { return _TAXPAYER_IDENTIFYCODE; }

            set
            {
                if (this._TAXPAYER_IDENTIFYCODE != value)
                {
                    this._TAXPAYER_IDENTIFYCODE = value;
                }
            }
        }

        //银行名称
        private string _BANK_NAME;
        [DataMember]
        public string BANK_NAME
        {
            get { return _BANK_NAME; }

            set
            {
                if (this._BANK_NAME != value)
                {
                    this._BANK_NAME = value;
                }
            }
        }

        //银行账号
        private string _BANK_ACCOUNT;
        /// <summary>
        /// Held as a string, so the digits are kept exactly as given, including any leading zeros,
        /// and no format check is made.
        /// </summary>
        [DataMember]
        public string BANK_ACCOUNT
        {
            get { return _BANK_ACCOUNT; }

            set
            {
                if (this._BANK_ACCOUNT != value)
                {
                    this._BANK_ACCOUNT = value;
                }
            }
        }

        //法人
        private string _COOPMERCHANTS_LEGALPERSON;
        [DataMember]
        public string COOPMERCHANTS_LEGALPERSON
        {
            get { return _COOPMERCHANTS_LEGALPERSON; }

            set
            {
                if (this._COOPMERCHANTS_LEGALPERSON != value)
                {
                    this._COOPMERCHANTS_LEGALPERSON = value;
                }
            }
        }

        //法人手机
        private string _COOPMERCHANTS_LEGALMOBILE;
        /// <summary>
        /// A plain string; no phone-number format is enforced.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_LEGALMOBILE
        {
            get { return _COOPMERCHANTS_LEGALMOBILE; }

            set
            {
                if (this._COOPMERCHANTS_LEGALMOBILE != value)
                {
                    this._COOPMERCHANTS_LEGALMOBILE = value;
                }
            }
        }

        //联系人
        private string _COOPMERCHANTS_LINKMAN;
        [DataMember]
        public string COOPMERCHANTS_LINKMAN
        {
            get { return _COOPMERCHANTS_LINKMAN; }

            set
            {
                if (this._COOPMERCHANTS_LINKMAN != value)
                {
                    this._COOPMERCHANTS_LINKMAN = value;
                }
            }
        }

        //联系人手机
        private string _COOPMERCHANTS_MOBILEPHONE;
        [DataMember]
        public string COOPMERCHANTS_MOBILEPHONE
        {
            get { return _COOPMERCHANTS_MOBILEPHONE; }

            set
            {
                if (this._COOPMERCHANTS_MOBILEPHONE != value)
                {
                    this._COOPMERCHANTS_MOBILEPHONE = value;
                }
            }
        }

        //项目数
        private int? _PROJECT_SIGNCOUNT;
        /// <summary>
        /// Stored, not counted: it is not tied to AccountReceivablesList.Count, so the two can
        /// differ.
        /// </summary>
        [DataMember]
        public int? PROJECT_SIGNCOUNT
        {
            get { return _PROJECT_SIGNCOUNT; }
            set
            {
                if (this._PROJECT_SIGNCOUNT != value)
                {
                    this._PROJECT_SIGNCOUNT = value;
                }
            }
        }

        //应收金额
        private decimal? _ACCOUNT_AMOUNT;
        /// <summary>
        /// With ACCOUNT_AMOUNT 100 and ACTUAL_PAYMENT 60, nothing here sets any field to 40; each
        /// amount must be assigned by the caller.
        /// </summary>
        [DataMember]
        public decimal? ACCOUNT_AMOUNT
        {
            get { return _ACCOUNT_AMOUNT; }
            set
            {
                if (this._ACCOUNT_AMOUNT != value)
                {
                    this._ACCOUNT_AMOUNT = value;
                }
            }
        }

        //实收金额
        private decimal? _ACTUAL_PAYMENT;
        /// <summary>
        /// Independent nullable decimal; null means no payment figure was supplied, which differs
        /// from 0.
        /// </summary>
        [DataMember]
        public decimal? ACTUAL_PAYMENT
        {
            get { return _ACTUAL_PAYMENT; }
            set
            {
                if (this._ACTUAL_PAYMENT != value)
                {
                    this._ACTUAL_PAYMENT = value;
                }
            }
        }

        //账户余额
        private decimal? _CURRENTBALANCE;
        /// <summary>
        /// Not derived from the other amounts; it holds whatever was last assigned.
        /// </summary>
        [DataMember]
        public decimal? CURRENTBALANCE
        {
            get { return _CURRENTBALANCE; }
            set
            {
                if (this._CURRENTBALANCE != value)
                {
                    this._CURRENTBALANCE = value;
                }
            }
        }

        //未分配余额
        private decimal? _UNDISTRIBUTED_AMOUNT;
        /// <summary>
        /// Stored separately from CURRENTBALANCE, with no rule relating the two.
        /// </summary>
        [DataMember]
        public decimal? UNDISTRIBUTED_AMOUNT
        {
            get { return _UNDISTRIBUTED_AMOUNT; }
            set
            {
                if (this._UNDISTRIBUTED_AMOUNT != value)
                {
                    this._UNDISTRIBUTED_AMOUNT = value;
                }
            }
        }

        //账期
        private string _ACCOUNT_DATE;
        /// <summary>
        /// A string with no parsing, so rows in AccountReceivablesList may carry their own
        /// ACCOUNT_DATE that does not match this one.
        /// </summary>
        [DataMember]
        public string ACCOUNT_DATE
        {
            get { return _ACCOUNT_DATE; }

            set
            {
                if (this._ACCOUNT_DATE != value)
                {
                    this._ACCOUNT_DATE = value;
                }
            }
        }
        /// <summary>
        /// Starts as null, not as an empty list, so a reader must check for null before iterating;
        /// a merchant with no rows may show either null or an empty list.
        /// </summary>
        public List<AccountReceivablesModel> AccountReceivablesList { get; set; }
    }
}
