/*
 * Holds one bank-account split record as a plain serializable bag of values, with no behaviour
 * beyond storing what callers assign. The class is a [DataContract] and each public property is a
 * [DataMember], so DataContractSerializer reads and writes the record through these properties,
 * which in turn read and write the private backing fields. Every field is nullable or a reference
 * type and starts as null, so a new or partly deserialized instance reports null for any value
 * never supplied. No property validates, converts or derives another, so consistency between
 * related ids, codes and amounts must be kept by whatever code fills the object.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 界面模型层类
    /// </summary>
    [DataContract]	
    public class BANKACCOUNTSPLITModel
    {
        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public BANKACCOUNTSPLITModel()
        {
        }

        #endregion

        #region 私有变量

        /// <summary>
        /// Backing fields are the only state, and each is touched only by its matching property.
        /// None is initialised, so all begin as null. DataContractSerializer creates instances
        /// without running constructors, so any default added to the empty constructor would not
        /// apply to deserialized objects. [DataMember] sits on the properties, not on these fields,
        /// so the serializer goes through the getters and setters.
        /// </summary>
        private int? _BANKACCOUNTSPLIT_ID;
        private string _STATISTICS_MONTH;
        private int? _PROVINCE_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_IDS;
        private string _MERCHANTS_CODE;
        private string _BUSINESS_UNIT;
        private string _RESPONSIBLEDEP_CODE;
        private string _STAYTAX_CODE;
        private string _PROPERTYTAX_CODE;
        private double? _RECEIVABLE_AMOUNT;
        private double? _BANKACCOUNT_AMOUNT;
        private double? _TAX_RATE;
        private double? _WATER_FEE;
        private double? _ELECTRIC_FEE;
        private double? _STAY_FEE;
        private double? _STAY_TAXRATE;
        private double? _STAY_NOTAXFEE;
        private double? _STAY_TAXAMOUNT;
        private double? _PROPERTY_FEE;
        private double? _PROPERTY_TAXRATE;
        private double? _PROPERTY_NOTAXFEE;
        private double? _PROPERTY_TAXAMOUNT;
        private double? _BANKACCOUNT_REMAIN;
        private double? _BANKACCOUNT_NOTAXREMAIN;
        private double? _BANKACCOUNT_REMAINTAX;
        private string _EXPENSE_DETAIL;
        private short? _BANKACCOUNTSPLIT_STATE;
        private DateTime? _RECORD_DATE;
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;

        #endregion

        #region 公共属性

        /// <summary>
        /// BANKACCOUNTSPLIT_ID
        /// </summary>	
        [DataMember]		
        public int? BANKACCOUNTSPLIT_ID
        {
            // Returns the stored value as is, including null when nothing was ever assigned.
            get { return _BANKACCOUNTSPLIT_ID; }
            set
            {
                // The comparison is lifted for int?. Null against null yields false and skips the
                // write, while null against 5 yields true and stores 5. Either branch leaves the
                // field equal to value, so the guard only avoids a redundant store. No event, flag
                // or dirty marker is raised here or in any other setter of this class.
                if (_BANKACCOUNTSPLIT_ID != value)
                {
                    _BANKACCOUNTSPLIT_ID = value;	
                }
            }	
        }
        /// <summary>
        /// STATISTICS_MONTH
        /// </summary>	
        [DataMember]		
        public string STATISTICS_MONTH
        {
            // The month is held as free text, not as a DateTime, so no format or range is
            // enforced. Any parsing into a real date is the caller's job.
            get { return _STATISTICS_MONTH; }
            set
            {
                // For strings, != compares contents, not references, so assigning an equal string
                // built elsewhere is skipped. Assigning null over text, or text over null, is
                // stored.
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;	
                }
            }	
        }
        /// <summary>
        /// PROVINCE_ID
        /// </summary>	
        [DataMember]		
        public int? PROVINCE_ID
        {
            // [DataMember] is given no Name or Order, so the serialized member name is the
            // property name and members are written in alphabetical order. Renaming a property
            // changes the serialized form that other parties read.
            get { return _PROVINCE_ID; }
            set
            {
                if (_PROVINCE_ID != value)
                {
                    _PROVINCE_ID = value;	
                }
            }	
        }
        /// <summary>
        /// SERVERPART_ID
        /// </summary>	
        [DataMember]		
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                // Setting this does not touch SERVERPART_IDS or SERVERPART_NAME. The three are
                // independent values, and one can be null while another is filled.
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;	
                }
            }	
        }
        /// <summary>
        /// SERVERPART_IDS
        /// </summary>	
        [DataMember]		
        public string SERVERPART_IDS
        {
            // This is a string while SERVERPART_ID is int?. This class neither splits nor
            // validates the text, so its separator and contents are whatever the caller supplies.
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;	
                }
            }	
        }
        /// <summary>
        /// SERVERPART_NAME
        /// </summary>	
        [DataMember]		
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;	
                }
            }	
        }
        /// <summary>
        /// SERVERPARTSHOP_ID
        /// </summary>	
        [DataMember]		
        public string SERVERPARTSHOP_ID
        {
            // Unlike the other ids, this shop id is typed as string, so it can hold non-numeric
            // text. Code reading it must not assume it parses to an integer.
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;	
                }
            }	
        }
        /// <summary>
        /// SERVERPARTSHOP_NAME
        /// </summary>	
        [DataMember]		
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;	
                }
            }	
        }
        /// <summary>
        /// MERCHANTS_ID
        /// </summary>	
        [DataMember]		
        public int? MERCHANTS_ID
        {
            // An int? id. Null here means no value was supplied, which is distinct from 0.
            get { return _MERCHANTS_ID; }
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;	
                }
            }	
        }
        /// <summary>
        /// MERCHANTS_IDS
        /// </summary>	
        [DataMember]		
        public string MERCHANTS_IDS
        {
            // Like SERVERPART_IDS, this is raw text kept beside the single int? MERCHANTS_ID, and
            // no link between the two is enforced here.
            get { return _MERCHANTS_IDS; }
            set
            {
                if (_MERCHANTS_IDS != value)
                {
                    _MERCHANTS_IDS = value;	
                }
            }	
        }
        /// <summary>
        /// MERCHANTS_CODE
        /// </summary>	
        [DataMember]		
        public string MERCHANTS_CODE
        {
            get { return _MERCHANTS_CODE; }
            set
            {
                if (_MERCHANTS_CODE != value)
                {
                    _MERCHANTS_CODE = value;	
                }
            }	
        }
        /// <summary>
        /// BUSINESS_UNIT
        /// </summary>	
        [DataMember]		
        public string BUSINESS_UNIT
        {
            // The code and unit properties from here to PROPERTYTAX_CODE are plain strings passed
            // through as given. An empty string and null are distinct values, and both are stored.
            get { return _BUSINESS_UNIT; }
            set
            {
                if (_BUSINESS_UNIT != value)
                {
                    _BUSINESS_UNIT = value;	
                }
            }	
        }
        /// <summary>
        /// RESPONSIBLEDEP_CODE
        /// </summary>	
        [DataMember]		
        public string RESPONSIBLEDEP_CODE
        {
            get { return _RESPONSIBLEDEP_CODE; }
            set
            {
                if (_RESPONSIBLEDEP_CODE != value)
                {
                    _RESPONSIBLEDEP_CODE = value;	
                }
            }	
        }
        /// <summary>
        /// STAYTAX_CODE
        /// </summary>	
        [DataMember]		
        public string STAYTAX_CODE
        {
            get { return _STAYTAX_CODE; }
            set
            {
                if (_STAYTAX_CODE != value)
                {
                    _STAYTAX_CODE = value;	
                }
            }	
        }
        /// <summary>
        /// PROPERTYTAX_CODE
        /// </summary>	
        [DataMember]		
        public string PROPERTYTAX_CODE
        {
            get { return _PROPERTYTAX_CODE; }
            set
            {
                if (_PROPERTYTAX_CODE != value)
                {
                    _PROPERTYTAX_CODE = value;	
                }
            }	
        }
        /// <summary>
        /// RECEIVABLE_AMOUNT
        /// </summary>	
        [DataMember]		
        public double? RECEIVABLE_AMOUNT
        {
            // Amounts are double?, so null means "not supplied" and differs from 0. C# lifted
            // arithmetic returns null if any operand is null, so a sum over several of these
            // properties becomes null when one is missing, unless the caller substitutes a
            // default.
            get { return _RECEIVABLE_AMOUNT; }
            set
            {
                if (_RECEIVABLE_AMOUNT != value)
                {
                    _RECEIVABLE_AMOUNT = value;	
                }
            }	
        }
        /// <summary>
        /// BANKACCOUNT_AMOUNT
        /// </summary>	
        [DataMember]		
        public double? BANKACCOUNT_AMOUNT
        {
            get { return _BANKACCOUNT_AMOUNT; }
            set
            {
                if (_BANKACCOUNT_AMOUNT != value)
                {
                    _BANKACCOUNT_AMOUNT = value;	
                }
            }	
        }
        /// <summary>
        /// TAX_RATE
        /// </summary>	
        [DataMember]		
        public double? TAX_RATE
        {
            // The rate is stored exactly as given. Nothing here fixes whether it is a fraction
            // such as 0.09 or a percentage such as 9, and nothing limits its range.
            get { return _TAX_RATE; }
            set
            {
                // With double?, NaN never compares equal, so NaN is always written, even over NaN.
                // Other equal values, such as 12.5 over 12.5, skip the write. The outcome is the
                // same in both cases.
                if (_TAX_RATE != value)
                {
                    _TAX_RATE = value;	
                }
            }	
        }
        /// <summary>
        /// WATER_FEE
        /// </summary>	
        [DataMember]		
        public double? WATER_FEE
        {
            get { return _WATER_FEE; }
            set
            {
                if (_WATER_FEE != value)
                {
                    _WATER_FEE = value;	
                }
            }	
        }
        /// <summary>
        /// ELECTRIC_FEE
        /// </summary>	
        [DataMember]		
        public double? ELECTRIC_FEE
        {
            get { return _ELECTRIC_FEE; }
            set
            {
                if (_ELECTRIC_FEE != value)
                {
                    _ELECTRIC_FEE = value;	
                }
            }	
        }
        /// <summary>
        /// STAY_FEE
        /// </summary>	
        [DataMember]		
        public double? STAY_FEE
        {
            // STAY_FEE, STAY_TAXRATE, STAY_NOTAXFEE and STAY_TAXAMOUNT are four separate fields.
            // None is recalculated when another is set, so changing the fee leaves the tax-free
            // part and the tax amount as they were.
            get { return _STAY_FEE; }
            set
            {
                if (_STAY_FEE != value)
                {
                    _STAY_FEE = value;	
                }
            }	
        }
        /// <summary>
        /// STAY_TAXRATE
        /// </summary>	
        [DataMember]		
        public double? STAY_TAXRATE
        {
            get { return _STAY_TAXRATE; }
            set
            {
                if (_STAY_TAXRATE != value)
                {
                    _STAY_TAXRATE = value;	
                }
            }	
        }
        /// <summary>
        /// STAY_NOTAXFEE
        /// </summary>	
        [DataMember]		
        public double? STAY_NOTAXFEE
        {
            get { return _STAY_NOTAXFEE; }
            set
            {
                if (_STAY_NOTAXFEE != value)
                {
                    _STAY_NOTAXFEE = value;	
                }
            }	
        }
        /// <summary>
        /// STAY_TAXAMOUNT
        /// </summary>	
        [DataMember]		
        public double? STAY_TAXAMOUNT
        {
            get { return _STAY_TAXAMOUNT; }
            set
            {
                if (_STAY_TAXAMOUNT != value)
                {
                    _STAY_TAXAMOUNT = value;	
                }
            }	
        }
        /// <summary>
        /// PROPERTY_FEE
        /// </summary>	
        [DataMember]		
        public double? PROPERTY_FEE
        {
            // The PROPERTY_ group mirrors the STAY_ group. Its four values are stored
            // independently, and none is recalculated when another changes.
            get { return _PROPERTY_FEE; }
            set
            {
                if (_PROPERTY_FEE != value)
                {
                    _PROPERTY_FEE = value;	
                }
            }	
        }
        /// <summary>
        /// PROPERTY_TAXRATE
        /// </summary>	
        [DataMember]		
        public double? PROPERTY_TAXRATE
        {
            get { return _PROPERTY_TAXRATE; }
            set
            {
                if (_PROPERTY_TAXRATE != value)
                {
                    _PROPERTY_TAXRATE = value;	
                }
            }	
        }
        /// <summary>
        /// PROPERTY_NOTAXFEE
        /// </summary>	
        [DataMember]		
        public double? PROPERTY_NOTAXFEE
        {
            get { return _PROPERTY_NOTAXFEE; }
            set
            {
                if (_PROPERTY_NOTAXFEE != value)
                {
                    _PROPERTY_NOTAXFEE = value;	
                }
            }	
        }
        /// <summary>
        /// PROPERTY_TAXAMOUNT
        /// </summary>	
        [DataMember]		
        public double? PROPERTY_TAXAMOUNT
        {
            get { return _PROPERTY_TAXAMOUNT; }
            set
            {
                if (_PROPERTY_TAXAMOUNT != value)
                {
                    _PROPERTY_TAXAMOUNT = value;	
                }
            }	
        }
        /// <summary>
        /// BANKACCOUNT_REMAIN
        /// </summary>	
        [DataMember]		
        public double? BANKACCOUNT_REMAIN
        {
            // The three BANKACCOUNT_REMAIN values are likewise plain stored numbers. This class
            // does not derive them from BANKACCOUNT_AMOUNT, RECEIVABLE_AMOUNT or the fees.
            get { return _BANKACCOUNT_REMAIN; }
            set
            {
                if (_BANKACCOUNT_REMAIN != value)
                {
                    _BANKACCOUNT_REMAIN = value;	
                }
            }	
        }
        /// <summary>
        /// BANKACCOUNT_NOTAXREMAIN
        /// </summary>	
        [DataMember]		
        public double? BANKACCOUNT_NOTAXREMAIN
        {
            get { return _BANKACCOUNT_NOTAXREMAIN; }
            set
            {
                if (_BANKACCOUNT_NOTAXREMAIN != value)
                {
                    _BANKACCOUNT_NOTAXREMAIN = value;	
                }
            }	
        }
        /// <summary>
        /// BANKACCOUNT_REMAINTAX
        /// </summary>	
        [DataMember]		
        public double? BANKACCOUNT_REMAINTAX
        {
            get { return _BANKACCOUNT_REMAINTAX; }
            set
            {
                if (_BANKACCOUNT_REMAINTAX != value)
                {
                    _BANKACCOUNT_REMAINTAX = value;	
                }
            }	
        }
        /// <summary>
        /// EXPENSE_DETAIL
        /// </summary>	
        [DataMember]		
        public string EXPENSE_DETAIL
        {
            get { return _EXPENSE_DETAIL; }
            set
            {
                // EXPENSE_DETAIL is held as one string, and any structure inside it is neither
                // parsed nor checked here.
                if (_EXPENSE_DETAIL != value)
                {
                    _EXPENSE_DETAIL = value;	
                }
            }	
        }
        /// <summary>
        /// BANKACCOUNTSPLIT_STATE
        /// </summary>	
        [DataMember]		
        public short? BANKACCOUNTSPLIT_STATE
        {
            // The state is held as a nullable short with no enum or range check, so null or any
            // value from -32768 to 32767 is accepted.
            get { return _BANKACCOUNTSPLIT_STATE; }
            set
            {
                if (_BANKACCOUNTSPLIT_STATE != value)
                {
                    _BANKACCOUNTSPLIT_STATE = value;	
                }
            }	
        }
        /// <summary>
        /// RECORD_DATE
        /// </summary>	
        [DataMember]		
        public DateTime? RECORD_DATE
        {
            // The DateTime? is returned with whatever Kind it was given. No conversion to local or
            // UTC time happens on get or set.
            get { return _RECORD_DATE; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value with the same
                // ticks but a different Kind therefore counts as equal and is not stored, so the
                // earlier value's Kind is kept.
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;	
                }
            }	
        }
        /// <summary>
        /// BUSINESSPROJECT_ID
        /// </summary>	
        [DataMember]		
        public int? BUSINESSPROJECT_ID
        {
            // This id and BUSINESSPROJECT_NAME below are set separately. Changing one never clears
            // or updates the other.
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;	
                }
            }	
        }
        /// <summary>
        /// BUSINESSPROJECT_NAME
        /// </summary>	
        [DataMember]		
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                // As with every setter here, repeating the current value is a no-op. Replacing the
                // guard with a plain assignment would leave the stored state the same.
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;	
                }
            }	
        }
    
        #endregion
    }
}
