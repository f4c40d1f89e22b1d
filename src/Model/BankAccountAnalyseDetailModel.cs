/*
 * Carries one detail record of flat data: text identifiers, codes and names, nullable integer
 * keys, nullable decimal amounts, and a list of LabelValueModel items. The class has no logic
 * beyond storing values. Callers fill it by setting properties and read it back through the
 * getters. Each getter and setter goes straight to a matching private field. Because no amount is
 * computed from another, any arithmetic relation between the fee, tax and income figures holds
 * only if whoever fills the record keeps it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No constructor is declared, so a new instance starts with every field null, FeeStatusList
    /// included. Code that reads an amount from a freshly created or partly filled record must
    /// expect null, not 0.
    /// </summary>
    public class BankAccountAnalyseDetailModel
    {
        #region 成员
        /// <summary>
        /// These backing fields are touched only by the matching properties below. A new value
        /// added here also needs its own property if it should travel with the DataMember-marked
        /// members.
        /// </summary>
        private string _INDEX;
        private string _STATISTICS_MONTH;
        /// <summary>
        /// Nullable&lt;int&gt; keeps "unset" apart from zero. A record whose key was never assigned
        /// holds null, which is not the same as a key of 0.
        /// </summary>
        private Nullable<int> _SPREGIONTYPE_INDEX;
        private Nullable<int> _SERVERPART_INDEX;
        private Nullable<int> _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_NAME;
        private Nullable<int> _SERVERPART_ID;
        private string _SERVERPART_CODE;
        private string _SERVERPART_NAME;
        /// <summary>
        /// This ID and the shop code and name are strings, unlike the Nullable&lt;int&gt; ID fields
        /// above. Comparisons use string equality, and anything numeric must be parsed by the
        /// caller.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_CODE;
        private string _SERVERPARTSHOP_NAME;
        private Nullable<int> _MERCHANTS_ID;
        private string _MERCHANTS_CODE;
        private string _BUSINESS_UNIT;
        private string _RESPONSIBLEDEP_CODE;
        private Nullable<int> _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;
        private string _STAYTAX_CODE;
        private string _PROPERTYTAX_CODE;
        /// <summary>
        /// The amounts are Nullable&lt;decimal&gt;, so C# lifted arithmetic applies when callers
        /// combine them. For example, Stay_NoTaxFee of 100m plus a null Stay_TaxAmount yields null,
        /// not 100m. A total built this way is null unless every part is set.
        /// </summary>
        private Nullable<decimal> _Receivable_Amount;
        private Nullable<decimal> _BankAccount_Amount;
        /// <summary>
        /// No range or scale is enforced on the rate. Whatever the caller stores is returned
        /// unchanged, and nothing here applies the rate to any fee.
        /// </summary>
        private Nullable<decimal> _Tax_Rate;
        private Nullable<decimal> _Water_Fee;
        private Nullable<decimal> _Electric_Fee;
        private Nullable<decimal> _Stay_Fee;
        private Nullable<decimal> _Stay_Tax;
        private Nullable<decimal> _Stay_NoTaxFee;
        private Nullable<decimal> _Stay_TaxAmount;
        private Nullable<decimal> _Property_Fee;
        private Nullable<decimal> _Property_Tax;
        private Nullable<decimal> _Property_NoTaxFee;
        private Nullable<decimal> _Property_TaxAmount;
        private Nullable<decimal> _Property_TaxFee;
        private Nullable<decimal> _BankAccount_Income;
        private Nullable<decimal> _BankAccount_NoTaxIncome;
        private Nullable<decimal> _BankAccount_IncomeTaxAmount;
        private Nullable<decimal> _RoyaltyProject_Price;
        private string _Remarks;
        private string _LevelType;
        #endregion 成员
        #region 属性成员

        /// <summary>
        /// The DataMember attribute from System.Runtime.Serialization sits on each property rather
        /// than on the private fields. A serializer that honours it therefore goes through these
        /// getters and setters, including the equality guard in each setter.
        /// </summary>
        [DataMember()]
        public string INDEX
        {
            get { return this._INDEX; }
            // The setter writes only when the new value differs. No event or other side effect
            // hangs off the write, so the guard is visible only where equality is looser than
            // identity, as with decimal scale.
            set
            {
                if ((this._INDEX != value))
                {
                    this._INDEX = value;
                }
            }
        }

        [DataMember()]
        public string STATISTICS_MONTH
        {
            get { return this._STATISTICS_MONTH; }
            set
            {
                if ((this._STATISTICS_MONTH != value))
                {
                    this._STATISTICS_MONTH = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SPREGIONTYPE_INDEX
        {
            get { return this._SPREGIONTYPE_INDEX; }
            set
            {
                // The != here is the lifted Nullable comparison, which looks at both HasValue and
                // the value. Setting 0 over null writes, because null != 0 is true. Setting null
                // over null skips the write, and the field stays null.
                if ((this._SPREGIONTYPE_INDEX != value))
                {
                    this._SPREGIONTYPE_INDEX = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SERVERPART_INDEX
        {
            get { return this._SERVERPART_INDEX; }
            set
            {
                if ((this._SERVERPART_INDEX != value))
                {
                    this._SERVERPART_INDEX = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SPREGIONTYPE_ID
        {
            get { return this._SPREGIONTYPE_ID; }
            set
            {
                if ((this._SPREGIONTYPE_ID != value))
                {
                    this._SPREGIONTYPE_ID = value;
                }
            }
        }

        [DataMember()]
        public string SPREGIONTYPE_NAME
        {
            get { return this._SPREGIONTYPE_NAME; }
            set
            {
                if ((this._SPREGIONTYPE_NAME != value))
                {
                    this._SPREGIONTYPE_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set
            {
                if ((this._SERVERPART_ID != value))
                {
                    this._SERVERPART_ID = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPART_CODE
        {
            get { return this._SERVERPART_CODE; }
            set
            {
                if ((this._SERVERPART_CODE != value))
                {
                    this._SERVERPART_CODE = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPART_NAME
        {
            get { return this._SERVERPART_NAME; }
            set
            {
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        /// <summary>
        /// String != compares content, not reference. Assigning a different string object holding
        /// the same text skips the write, and the earlier instance is kept.
        /// </summary>
        [DataMember()]
        public string SERVERPARTSHOP_ID
        {
            get { return this._SERVERPARTSHOP_ID; }
            set
            {
                if ((this._SERVERPARTSHOP_ID != value))
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPARTSHOP_CODE
        {
            get { return this._SERVERPARTSHOP_CODE; }
            set
            {
                if ((this._SERVERPARTSHOP_CODE != value))
                {
                    this._SERVERPARTSHOP_CODE = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPARTSHOP_NAME
        {
            get { return this._SERVERPARTSHOP_NAME; }
            set
            {
                if ((this._SERVERPARTSHOP_NAME != value))
                {
                    this._SERVERPARTSHOP_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> MERCHANTS_ID
        {
            get { return this._MERCHANTS_ID; }
            set
            {
                if ((this._MERCHANTS_ID != value))
                {
                    this._MERCHANTS_ID = value;
                }
            }
        }

        [DataMember()]
        public string MERCHANTS_CODE
        {
            get { return this._MERCHANTS_CODE; }
            set
            {
                if ((this._MERCHANTS_CODE != value))
                {
                    this._MERCHANTS_CODE = value;
                }
            }
        }

        [DataMember()]
        public string BUSINESS_UNIT
        {
            get { return this._BUSINESS_UNIT; }
            set
            {
                if ((this._BUSINESS_UNIT != value))
                {
                    this._BUSINESS_UNIT = value;
                }
            }
        }

        [DataMember()]
        public string RESPONSIBLEDEP_CODE
        {
            get { return this._RESPONSIBLEDEP_CODE; }
            set
            {
                if ((this._RESPONSIBLEDEP_CODE != value))
                {
                    this._RESPONSIBLEDEP_CODE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> BUSINESSPROJECT_ID
        {
            get { return this._BUSINESSPROJECT_ID; }
            set
            {
                if ((this._BUSINESSPROJECT_ID != value))
                {
                    this._BUSINESSPROJECT_ID = value;
                }
            }
        }

        [DataMember()]
        public string BUSINESSPROJECT_NAME
        {
            get { return this._BUSINESSPROJECT_NAME; }
            set
            {
                if ((this._BUSINESSPROJECT_NAME != value))
                {
                    this._BUSINESSPROJECT_NAME = value;
                }
            }
        }

        [DataMember()]
        public string STAYTAX_CODE
        {
            get { return this._STAYTAX_CODE; }
            set
            {
                if ((this._STAYTAX_CODE != value))
                {
                    this._STAYTAX_CODE = value;
                }
            }
        }

        [DataMember()]
        public string PROPERTYTAX_CODE
        {
            get { return this._PROPERTYTAX_CODE; }
            set
            {
                if ((this._PROPERTYTAX_CODE != value))
                {
                    this._PROPERTYTAX_CODE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Receivable_Amount
        {
            get { return this._Receivable_Amount; }
            set
            {
                // Decimal equality ignores trailing zeros, and this guard turns that into visible
                // behaviour. If the field holds 1.0m and 1.00m is assigned, 1.0m != 1.00m is
                // false, so 1.0m stays. A later ToString then yields "1.0" rather than "1.00".
                if ((this._Receivable_Amount != value))
                {
                    this._Receivable_Amount = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> BankAccount_Amount
        {
            get { return this._BankAccount_Amount; }
            set
            {
                if ((this._BankAccount_Amount != value))
                {
                    this._BankAccount_Amount = value;
                }
            }
        }

        /// <summary>
        /// The rate is stored on its own. Setting it does not update Stay_Tax, Property_Tax or any
        /// other amount on the record.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> Tax_Rate
        {
            get { return this._Tax_Rate; }
            set
            {
                if ((this._Tax_Rate != value))
                {
                    this._Tax_Rate = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Water_Fee
        {
            get { return this._Water_Fee; }
            set
            {
                if ((this._Water_Fee != value))
                {
                    this._Water_Fee = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Electric_Fee
        {
            get { return this._Electric_Fee; }
            set
            {
                if ((this._Electric_Fee != value))
                {
                    this._Electric_Fee = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Stay_Fee
        {
            get { return this._Stay_Fee; }
            set
            {
                if ((this._Stay_Fee != value))
                {
                    this._Stay_Fee = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Stay_Tax
        {
            get { return this._Stay_Tax; }
            set
            {
                if ((this._Stay_Tax != value))
                {
                    this._Stay_Tax = value;
                }
            }
        }

        /// <summary>
        /// Stay_NoTaxFee and Stay_TaxAmount are independent of Stay_Fee. Changing one leaves the
        /// others as they were, so a caller editing the fee must update the split parts itself.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> Stay_NoTaxFee
        {
            get { return this._Stay_NoTaxFee; }
            set
            {
                if ((this._Stay_NoTaxFee != value))
                {
                    this._Stay_NoTaxFee = value;
                }
            }
        }

        /// <summary>
        /// Stay_TaxAmount follows the same setter guard. A value equal in decimal terms to the
        /// stored one, such as 0m over 0.00m, leaves the stored scale in place.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> Stay_TaxAmount
        {
            get { return this._Stay_TaxAmount; }
            set
            {
                if ((this._Stay_TaxAmount != value))
                {
                    this._Stay_TaxAmount = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Property_Fee
        {
            get { return this._Property_Fee; }
            set
            {
                if ((this._Property_Fee != value))
                {
                    this._Property_Fee = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Property_Tax
        {
            get { return this._Property_Tax; }
            set
            {
                if ((this._Property_Tax != value))
                {
                    this._Property_Tax = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Property_NoTaxFee
        {
            get { return this._Property_NoTaxFee; }
            set
            {
                if ((this._Property_NoTaxFee != value))
                {
                    this._Property_NoTaxFee = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> Property_TaxAmount
        {
            get { return this._Property_TaxAmount; }
            set
            {
                if ((this._Property_TaxAmount != value))
                {
                    this._Property_TaxAmount = value;
                }
            }
        }

        /// <summary>
        /// Property_TaxFee is stored separately from Property_Tax, Property_NoTaxFee and
        /// Property_TaxAmount. None of the property-fee figures is derived from another inside this
        /// class.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> Property_TaxFee
        {
            get { return this._Property_TaxFee; }
            set
            {
                if ((this._Property_TaxFee != value))
                {
                    this._Property_TaxFee = value;
                }
            }
        }

        /// <summary>
        /// BankAccount_Income is not recomputed from BankAccount_Amount or Receivable_Amount. Each
        /// is whatever the caller last assigned, or null if never set.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> BankAccount_Income
        {
            get { return this._BankAccount_Income; }
            set
            {
                if ((this._BankAccount_Income != value))
                {
                    this._BankAccount_Income = value;
                }
            }
        }

        /// <summary>
        /// BankAccount_NoTaxIncome and BankAccount_IncomeTaxAmount are also stored as given. Their
        /// sum need not match BankAccount_Income unless the caller makes it so.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> BankAccount_NoTaxIncome
        {
            get { return this._BankAccount_NoTaxIncome; }
            set
            {
                if ((this._BankAccount_NoTaxIncome != value))
                {
                    this._BankAccount_NoTaxIncome = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> BankAccount_IncomeTaxAmount
        {
            get { return this._BankAccount_IncomeTaxAmount; }
            set
            {
                if ((this._BankAccount_IncomeTaxAmount != value))
                {
                    this._BankAccount_IncomeTaxAmount = value;
                }
            }
        }

        [DataMember()]
        public Nullable<decimal> RoyaltyProject_Price
        {
            get { return this._RoyaltyProject_Price; }
            set
            {
                if ((this._RoyaltyProject_Price != value))
                {
                    this._RoyaltyProject_Price = value;
                }
            }
        }

        /// <summary>
        /// Null and the empty string are different values to this guard. Assigning "" over null
        /// writes, because null != "" is true, while assigning null over null does nothing.
        /// </summary>
        [DataMember()]
        public string Remarks
        {
            get { return this._Remarks; }
            set
            {
                if ((this._Remarks != value))
                {
                    this._Remarks = value;
                }
            }
        }

        /// <summary>
        /// Any string is accepted. No set of allowed values is checked here, so a misspelled value
        /// is stored and returned as is.
        /// </summary>
        [DataMember()]
        public string LevelType
        {
            get { return this._LevelType; }
            // Like every other guarded setter, this one skips the write when the content is equal.
            // The content comparison is ordinal and case-sensitive, so "A" replaces "a".
            set
            {
                if ((this._LevelType != value))
                {
                    this._LevelType = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other properties, FeeStatusList is an auto-property with no equality guard
        /// and no initializer, so it reads null until assigned. Assigning stores the caller's list
        /// reference. Items the caller later adds to or removes from that list show up through this
        /// property as well.
        /// </summary>
        [DataMember()]
        public List<LabelValueModel> FeeStatusList { get; set; }

        #endregion 属性成员

    }
}
