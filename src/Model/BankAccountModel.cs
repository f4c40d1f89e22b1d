/*
 * Holds one row of per-day bank account figures as a flat set of nullable values: service area and
 * shop identifiers and names, several decimal amounts, a numeric payment channel with its text,
 * bank and account details, and a project id. Every property wraps a private field, and each
 * setter stores only when the new value differs and raises no event. An instance is therefore
 * plain data that callers fill and read in any order. No member computes, validates or links one
 * value to another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No constructor is declared and no field has an initializer, so a new instance reports null
    /// for every string, amount and id until a caller sets it, and readers must test HasValue on
    /// the nullable numbers.
    /// </summary>
    public class BankAccountModel
    {
        /// <summary>
        /// Kept as a string rather than a DateTime, so the class applies no date format or range
        /// check, and whatever text the caller gives is returned unchanged.
        /// </summary>
        private string _Statistics_Date;
        [DataMember]
        public string Statistics_Date
        {
            get
            {
                return _Statistics_Date;
            }
            set
            {
                // String inequality is ordinal here, so a value differing only in letter case is
                // stored. Equal text skips the assignment, which changes nothing because no
                // notification follows either way.
                if (_Statistics_Date != value)
                {
                    _Statistics_Date = value;
                }
            }
        }

        /// <summary>
        /// A single string; the class does not split or check it, so any separator convention
        /// belongs to the code that fills it and the code that reads it.
        /// </summary>
        private string _Serverpart_IDS;
        [DataMember]
        public string Serverpart_IDS
        {
            get
            {
                return _Serverpart_IDS;
            }
            set
            {
                if (_Serverpart_IDS != value)
                {
                    _Serverpart_IDS = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember]
        public string Serverpart_Name
        {
            get
            {
                return _Serverpart_Name;
            }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }

        private string _ServerpartShop_IDS;
        [DataMember]
        public string ServerpartShop_IDS
        {
            get
            {
                return _ServerpartShop_IDS;
            }
            set
            {
                if (_ServerpartShop_IDS != value)
                {
                    _ServerpartShop_IDS = value;
                }
            }
        }

        private string _ServerpartShop_Name;
        [DataMember]
        public string ServerpartShop_Name
        {
            get
            {
                return _ServerpartShop_Name;
            }
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
        }

        private string _ShopShort_Name;
        [DataMember]
        public string ShopShort_Name
        {
            get
            {
                return _ShopShort_Name;
            }
            set
            {
                if (_ShopShort_Name != value)
                {
                    _ShopShort_Name = value;
                }
            }
        }

        /// <summary>
        /// Nothing in the class derives Daily_Amount, Channel_Amount, Variance_Amount,
        /// Service_Charge or Account_Amount from one another; each is stored as given, so any sum
        /// or difference between them must be kept by the caller.
        /// </summary>
        private decimal? _Daily_Amount;
        [DataMember]
        public decimal? Daily_Amount
        {
            get
            {
                return _Daily_Amount;
            }
            set
            {
                // Decimal equality ignores scale, so this check can keep the old representation:
                // with 10.0m stored, setting 10.00m compares equal and the field still holds
                // 10.0m, which is what later serializes. Null against a value compares unequal, so
                // clearing to null always stores.
                if (_Daily_Amount != value)
                {
                    _Daily_Amount = value;
                }
            }
        }

        private decimal? _Channel_Amount;
        [DataMember]
        public decimal? Channel_Amount
        {
            get
            {
                return _Channel_Amount;
            }
            set
            {
                if (_Channel_Amount != value)
                {
                    _Channel_Amount = value;
                }
            }
        }

        private decimal? _Variance_Amount;
        [DataMember]
        public decimal? Variance_Amount
        {
            get
            {
                return _Variance_Amount;
            }
            set
            {
                if (_Variance_Amount != value)
                {
                    _Variance_Amount = value;
                }
            }
        }

        private decimal? _Service_Charge;
        [DataMember]
        public decimal? Service_Charge
        {
            get
            {
                return _Service_Charge;
            }
            set
            {
                if (_Service_Charge != value)
                {
                    _Service_Charge = value;
                }
            }
        }

        private decimal? _Account_Amount;
        [DataMember]
        public decimal? Account_Amount
        {
            get
            {
                return _Account_Amount;
            }
            set
            {
                if (_Account_Amount != value)
                {
                    _Account_Amount = value;
                }
            }
        }

        /// <summary>
        /// The class does not keep Payment_Channel and Payment_Channel_Text in step; changing one
        /// leaves the other as it was.
        /// </summary>
        private Int16? _Payment_Channel;
        [DataMember]
        public Int16? Payment_Channel
        {
            get
            {
                return _Payment_Channel;
            }
            set
            {
                if (_Payment_Channel != value)
                {
                    _Payment_Channel = value;
                }
            }
        }

        private string _Payment_Channel_Text;
        [DataMember]
        public string Payment_Channel_Text
        {
            get
            {
                return _Payment_Channel_Text;
            }
            set
            {
                if (_Payment_Channel_Text != value)
                {
                    _Payment_Channel_Text = value;
                }
            }
        }

        private string _Bank_Name;
        [DataMember]
        public string Bank_Name
        {
            get
            {
                return _Bank_Name;
            }
            set
            {
                if (_Bank_Name != value)
                {
                    _Bank_Name = value;
                }
            }
        }

        private string _Bank_Account;
        [DataMember]
        public string Bank_Account
        {
            get
            {
                return _Bank_Account;
            }
            set
            {
                if (_Bank_Account != value)
                {
                    _Bank_Account = value;
                }
            }
        }

        private string _Reckoner_Name;
        [DataMember]
        public string Reckoner_Name
        {
            get
            {
                return _Reckoner_Name;
            }
            set
            {
                if (_Reckoner_Name != value)
                {
                    _Reckoner_Name = value;
                }
            }
        }

        private string _Bank_ICO;
        [DataMember]
        public string Bank_ICO
        {
            get
            {
                return _Bank_ICO;
            }
            set
            {
                if (_Bank_ICO != value)
                {
                    _Bank_ICO = value;
                }
            }
        }

        /// <summary>
        /// Like the other amounts, Royalty_Amount is neither included in nor computed from any
        /// other property here.
        /// </summary>
        private decimal? _Royalty_Amount;
        [DataMember]
        public decimal? Royalty_Amount
        {
            get
            {
                return _Royalty_Amount;
            }
            set
            {
                if (_Royalty_Amount != value)
                {
                    _Royalty_Amount = value;
                }
            }
        }

        /// <summary>
        /// Lifted int? comparison treats null and 0 as different, so setting 0 over null stores 0
        /// and the getter then reports HasValue true.
        /// </summary>
        private int? _BusinessProject_Id;
        [DataMember]
        public int? BusinessProject_Id
        {
            get
            {
                return _BusinessProject_Id;
            }
            set
            {
                if (_BusinessProject_Id != value)
                {
                    _BusinessProject_Id = value;
                }
            }
        }
    }
}
