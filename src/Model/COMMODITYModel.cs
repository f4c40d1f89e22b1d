/*
 * Defines four serializable data-transfer classes for commodity records: a wide record with many
 * nullable attributes, and three narrower projections for basic lookup, standard listing and label
 * printing. Each class is marked as a data contract, and each public property is marked as a data
 * member, so a data contract serializer reads and writes the properties while the private backing
 * fields stay off the wire. Every setter compares the incoming value with the stored one and
 * assigns only when they differ. No event or other side effect follows an assignment. The classes
 * share no state and call no methods on each other, and nothing here copies values between them.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Data contract serialization is opt-in, so only members carrying DataMemberAttribute are
    /// written. With no Name or Namespace given, the contract name is the class name and the
    /// namespace comes from the CLR namespace, so renaming or moving this class changes what
    /// callers must send.
    /// </summary>
    [DataContractAttribute]
    public class COMMODITYModel
    {
        /// <summary>
        /// A nullable identifier lets an unset value (null) be told apart from an explicit zero.
        /// Nothing here assigns it, so it stays null until a caller or the serializer sets it.
        /// </summary>
        private int? _COMMODITY_ID;
        private string _COMMODITY_TYPE;
        private string _COMMODITY_CODE;
        private string _COMMODITY_NAME;
        private string _COMMODITY_BARCODE;
        private string _COMMODITY_ALLNAME;
        private string _COMMODITY_EN;
        private string _COMMODITY_UNIT;
        private string _COMMODITY_RULE;
        private string _COMMODITY_ORI;
        private string _COMMODITY_GRADE;
        /// <summary>
        /// Prices in this class are double?, while the other three classes use decimal?. Moving a
        /// value between them needs an explicit cast, and binary floating point cannot hold most
        /// decimal fractions exactly; for example 0.1 is stored as the nearest double.
        /// </summary>
        private double? _COMMODITY_RETAILPRICE;
        private double? _COMMODITY_MEMBERPRICE;
        private double? _COMMODITY_PURCHASEPRICE;
        /// <summary>
        /// These two values are short?, so they hold -32768 to 32767. Assigning an int expression
        /// needs a cast, which wraps silently in an unchecked context and throws OverflowException
        /// in a checked one.
        /// </summary>
        private short? _DUTY_PARAGRAPH;
        private short? _RETAIL_DUTY;
        private int? _CANSALE;
        private int? _SERVERPART_ID;
        /// <summary>
        /// The single int? and this string form are stored independently. Setting one leaves the
        /// other unchanged, and the class neither parses nor checks the string.
        /// </summary>
        private string _SERVERPART_IDS;
        private int? _PROVINCE_CODE;
        private int? _BUSINESSTYPE;
        private string _BUSINESSTYPES;
        private int? _ISBULK;
        private int? _METERINGMETHOD;
        private string _COMMODITY_HOTKEY;
        private int? _USERDEFINEDTYPE_ID;
        private int? _COMMODITY_STATE;
        private string _COMMODITY_STATESS;
        /// <summary>
        /// ADDTIME is a real DateTime?, while the OPERATE_DATE fields below are plain strings. No
        /// conversion or format check happens here, so any text, including an empty string, is
        /// accepted.
        /// </summary>
        private DateTime? _ADDTIME;
        private string _OPERATE_DATE;
        /// <summary>
        /// Start and End are separate strings with no check that Start comes before End, or that
        /// either can be parsed as a date.
        /// </summary>
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        private string _COMMODITY_DESC;
        private string _COMMODITY_SERVERCODE;
        private double? _COMMODITY_CURRPRICE;
        private double? _COMMODITY_ORIPRICE;
        private double? _COMMODITY_MAXPRICE;
        private double? _COMMODITY_MINPRICE;
        private double? _COMMODITY_PROMOTIONPRICE;
        private double? _COMMODITY_UNIFORMPRICE;
        private double? _COMMODITY_GROUPPRICE;
        private int? _SUPPLIER_ID;
        private string _COMMODITY_BRAND;
        /// <summary>
        /// Both counts are long? and are set independently; nothing relates the frozen count to the
        /// total count.
        /// </summary>
        private long? _COMMODITY_COUNT;
        private long? _COMMODITY_FROZENCOUNT;
        private string _COMMODITY_SYMBOL;

        /// <summary>
        /// No Name or Order is given, so the element name is the property name and members are
        /// written in ordinal alphabetical order. Renaming a property changes both its wire name
        /// and its position in the output.
        /// </summary>
        [DataMemberAttribute]
        public int? COMMODITY_ID
        {
            get { return _COMMODITY_ID; }
            // The guard only decides whether the field is reassigned. With no notification or flag
            // involved, the stored result is the same as an unconditional assignment in every case
            // except the equality quirks noted further down.
            set
            {
                // Lifted != on int? treats two nulls as equal, so setting null over null is
                // skipped. Null against 5, or 5 against 6, counts as different and assigns.
                if (_COMMODITY_ID != value)
                {
                    _COMMODITY_ID = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_TYPE
        {
            get { return _COMMODITY_TYPE; }
            set
            {
                // String != compares contents ordinally, not references. "abc" against "ABC"
                // differs and assigns, while two separate strings that both hold "abc" are equal
                // and skip the write.
                if (_COMMODITY_TYPE != value)
                {
                    _COMMODITY_TYPE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_CODE
        {
            get { return _COMMODITY_CODE; }
            set
            {
                if (_COMMODITY_CODE != value)
                {
                    _COMMODITY_CODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_BARCODE
        {
            get { return _COMMODITY_BARCODE; }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_ALLNAME
        {
            get { return _COMMODITY_ALLNAME; }
            set
            {
                if (_COMMODITY_ALLNAME != value)
                {
                    _COMMODITY_ALLNAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_EN
        {
            get { return _COMMODITY_EN; }
            set
            {
                if (_COMMODITY_EN != value)
                {
                    _COMMODITY_EN = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_UNIT
        {
            get { return _COMMODITY_UNIT; }
            set
            {
                if (_COMMODITY_UNIT != value)
                {
                    _COMMODITY_UNIT = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_RULE
        {
            get { return _COMMODITY_RULE; }
            set
            {
                if (_COMMODITY_RULE != value)
                {
                    _COMMODITY_RULE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_ORI
        {
            get { return _COMMODITY_ORI; }
            set
            {
                if (_COMMODITY_ORI != value)
                {
                    _COMMODITY_ORI = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_GRADE
        {
            get { return _COMMODITY_GRADE; }
            set
            {
                if (_COMMODITY_GRADE != value)
                {
                    _COMMODITY_GRADE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_RETAILPRICE
        {
            get { return _COMMODITY_RETAILPRICE; }
            set
            {
                // Lifted double comparison treats NaN as unequal to everything, itself included.
                // Setting NaN over a stored NaN therefore reassigns the field, which leaves the
                // same value in place.
                if (_COMMODITY_RETAILPRICE != value)
                {
                    _COMMODITY_RETAILPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_MEMBERPRICE
        {
            get { return _COMMODITY_MEMBERPRICE; }
            set
            {
                if (_COMMODITY_MEMBERPRICE != value)
                {
                    _COMMODITY_MEMBERPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_PURCHASEPRICE
        {
            get { return _COMMODITY_PURCHASEPRICE; }
            set
            {
                if (_COMMODITY_PURCHASEPRICE != value)
                {
                    _COMMODITY_PURCHASEPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public short? DUTY_PARAGRAPH
        {
            get { return _DUTY_PARAGRAPH; }
            set
            {
                // The short? guard follows the same lifted rules as the int? properties, so null
                // against null skips and any numeric difference assigns.
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
        }

        [DataMemberAttribute]
        public short? RETAIL_DUTY
        {
            get { return _RETAIL_DUTY; }
            set
            {
                if (_RETAIL_DUTY != value)
                {
                    _RETAIL_DUTY = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? CANSALE
        {
            get { return _CANSALE; }
            set
            {
                if (_CANSALE != value)
                {
                    _CANSALE = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                // SERVERPART_ID and SERVERPART_IDS are separate members; a caller filling one
                // should not expect the other to follow.
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        [DataMemberAttribute]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                // The text is stored as given, so an empty string and null stay distinct values
                // and both pass through serialization.
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? BUSINESSTYPE
        {
            get { return _BUSINESSTYPE; }
            set
            {
                if (_BUSINESSTYPE != value)
                {
                    _BUSINESSTYPE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string BUSINESSTYPES
        {
            get { return _BUSINESSTYPES; }
            set
            {
                if (_BUSINESSTYPES != value)
                {
                    _BUSINESSTYPES = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? ISBULK
        {
            get { return _ISBULK; }
            set
            {
                if (_ISBULK != value)
                {
                    _ISBULK = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? METERINGMETHOD
        {
            get { return _METERINGMETHOD; }
            set
            {
                if (_METERINGMETHOD != value)
                {
                    _METERINGMETHOD = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_HOTKEY
        {
            get { return _COMMODITY_HOTKEY; }
            set
            {
                if (_COMMODITY_HOTKEY != value)
                {
                    _COMMODITY_HOTKEY = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? USERDEFINEDTYPE_ID
        {
            get { return _USERDEFINEDTYPE_ID; }
            set
            {
                if (_USERDEFINEDTYPE_ID != value)
                {
                    _USERDEFINEDTYPE_ID = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? COMMODITY_STATE
        {
            get { return _COMMODITY_STATE; }
            set
            {
                if (_COMMODITY_STATE != value)
                {
                    _COMMODITY_STATE = value;
                }
            }
        }

        /// <summary>
        /// The public name COMMODITY_STATES is what gets serialized, even though the backing field
        /// is spelled _COMMODITY_STATESS; the field name never reaches the wire.
        /// </summary>
        [DataMemberAttribute]
        public string COMMODITY_STATES
        {
            // The getter and setter both use _COMMODITY_STATESS, the only field in this class that
            // backs this property.
            get { return _COMMODITY_STATESS; }
            set
            {
                if (_COMMODITY_STATESS != value)
                {
                    _COMMODITY_STATESS = value;
                }
            }
        }

        /// <summary>
        /// DateTime equality compares Ticks and ignores Kind. A Utc value set over a Local value
        /// with the same ticks is treated as equal and skipped, so the stored Kind stays Local.
        /// </summary>
        [DataMemberAttribute]
        public DateTime? ADDTIME
        {
            get { return _ADDTIME; }
            set
            {
                if (_ADDTIME != value)
                {
                    _ADDTIME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // OPERATE_DATE is compared as text, so the same moment written in two formats
                // counts as a change, and no normalisation is applied.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string OPERATE_DATE_Start
        {
            get { return _OPERATE_DATE_Start; }
            set
            {
                // The Start and End strings are guarded separately, so a caller can update one
                // bound without touching the other.
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
        }

        [DataMemberAttribute]
        public string OPERATE_DATE_End
        {
            get { return _OPERATE_DATE_End; }
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_DESC
        {
            get { return _COMMODITY_DESC; }
            set
            {
                if (_COMMODITY_DESC != value)
                {
                    _COMMODITY_DESC = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_SERVERCODE
        {
            get { return _COMMODITY_SERVERCODE; }
            set
            {
                if (_COMMODITY_SERVERCODE != value)
                {
                    _COMMODITY_SERVERCODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_CURRPRICE
        {
            get { return _COMMODITY_CURRPRICE; }
            set
            {
                // Each of these price properties is independent. Nothing enforces an order among
                // the current, original, maximum, minimum, promotion, uniform and group prices, or
                // that any of them is non-negative.
                if (_COMMODITY_CURRPRICE != value)
                {
                    _COMMODITY_CURRPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_ORIPRICE
        {
            get { return _COMMODITY_ORIPRICE; }
            set
            {
                if (_COMMODITY_ORIPRICE != value)
                {
                    _COMMODITY_ORIPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_MAXPRICE
        {
            get { return _COMMODITY_MAXPRICE; }
            set
            {
                if (_COMMODITY_MAXPRICE != value)
                {
                    _COMMODITY_MAXPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_MINPRICE
        {
            get { return _COMMODITY_MINPRICE; }
            set
            {
                if (_COMMODITY_MINPRICE != value)
                {
                    _COMMODITY_MINPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_PROMOTIONPRICE
        {
            get { return _COMMODITY_PROMOTIONPRICE; }
            set
            {
                if (_COMMODITY_PROMOTIONPRICE != value)
                {
                    _COMMODITY_PROMOTIONPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_UNIFORMPRICE
        {
            get { return _COMMODITY_UNIFORMPRICE; }
            set
            {
                if (_COMMODITY_UNIFORMPRICE != value)
                {
                    _COMMODITY_UNIFORMPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public double? COMMODITY_GROUPPRICE
        {
            get { return _COMMODITY_GROUPPRICE; }
            set
            {
                if (_COMMODITY_GROUPPRICE != value)
                {
                    _COMMODITY_GROUPPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? SUPPLIER_ID
        {
            get { return _SUPPLIER_ID; }
            set
            {
                // SUPPLIER_ID is a bare nullable key with no lookup in this class, so an id that
                // matches no supplier is stored unchanged.
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_BRAND
        {
            get { return _COMMODITY_BRAND; }
            set
            {
                if (_COMMODITY_BRAND != value)
                {
                    _COMMODITY_BRAND = value;
                }
            }
        }

        [DataMemberAttribute]
        public long? COMMODITY_COUNT
        {
            get { return _COMMODITY_COUNT; }
            set
            {
                // Lifted comparison on long? follows the same rules as int?: null against null
                // skips, null against 0 assigns.
                if (_COMMODITY_COUNT != value)
                {
                    _COMMODITY_COUNT = value;
                }
            }
        }

        [DataMemberAttribute]
        public long? COMMODITY_FROZENCOUNT
        {
            get { return _COMMODITY_FROZENCOUNT; }
            set
            {
                if (_COMMODITY_FROZENCOUNT != value)
                {
                    _COMMODITY_FROZENCOUNT = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_SYMBOL
        {
            get { return _COMMODITY_SYMBOL; }
            set
            {
                // The final member of the wide class follows the same ordinal string comparison as
                // the other text properties.
                if (_COMMODITY_SYMBOL != value)
                {
                    _COMMODITY_SYMBOL = value;
                }
            }
        }
    }

    #region CommodityBasicModel

    /// <summary>
    /// A three-member projection of the wide record that uses decimal? for its price. It has no
    /// constructor or conversion method, so callers fill each property themselves.
    /// </summary>
    [DataContractAttribute]
    public class CommodityBasicModel
    {
        private string _COMMODITY_NAME;

        private string _COMMODITY_BARCODE;

        /// <summary>
        /// Copying from COMMODITYModel's double? needs an explicit (decimal?) cast, which throws
        /// OverflowException when the double is NaN, infinity or larger than decimal can hold. Null
        /// converts to null.
        /// </summary>
        private decimal? _COMMODITY_RETAILPRICE;

        [DataMemberAttribute]
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_BARCODE
        {
            get { return _COMMODITY_BARCODE; }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public decimal? COMMODITY_RETAILPRICE
        {
            get { return _COMMODITY_RETAILPRICE; }
            set
            {
                // Decimal equality ignores scale, so 1.00m equals 1.0m. Setting 1.00m over a
                // stored 1.0m is skipped, the field keeps scale one, and ToString gives "1.0"
                // rather than "1.00".
                if (_COMMODITY_RETAILPRICE != value)
                {
                    _COMMODITY_RETAILPRICE = value;
                }
            }
        }
    }

    #endregion

    #region CommodityStdModel 商品基础资料 返回类型

    /// <summary>
    /// A listing projection that carries SERVERPART_NAME and BUSINESSTYPE_NAME as text in place of
    /// the numeric ids held by the wide record. The class does not resolve ids to names, so whoever
    /// fills it supplies the text.
    /// </summary>
    [DataContractAttribute]
    public class CommodityStdModel
    {
        private int? _COMMODITY_ID;
        private string _COMMODITY_TYPE;
        private string _COMMODITY_NAME;
        private string _COMMODITY_BARCODE;
        private decimal? _COMMODITY_RETAILPRICE;
        private string _SERVERPART_NAME;
        private string _BUSINESSTYPE_NAME;
        private int? _COMMODITY_STATE;
        /// <summary>
        /// OPERATE_DATE is a string here too, so it matches the wide record's field and can be
        /// copied across without conversion.
        /// </summary>
        private string _OPERATE_DATE;

        [DataMemberAttribute]
        public int? COMMODITY_ID
        {
            get { return _COMMODITY_ID; }
            set
            {
                if (_COMMODITY_ID != value)
                {
                    _COMMODITY_ID = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_TYPE
        {
            get { return _COMMODITY_TYPE; }
            set
            {
                if (_COMMODITY_TYPE != value)
                {
                    _COMMODITY_TYPE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_BARCODE
        {
            get { return _COMMODITY_BARCODE; }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public decimal? COMMODITY_RETAILPRICE
        {
            get { return _COMMODITY_RETAILPRICE; }
            set
            {
                // The same decimal scale rule applies here: a value that differs from the stored
                // one only in trailing zeros leaves the old scale in place.
                if (_COMMODITY_RETAILPRICE != value)
                {
                    _COMMODITY_RETAILPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    // The name is stored verbatim, so null, empty and whitespace-only strings are
                    // kept as given.
                    _SERVERPART_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string BUSINESSTYPE_NAME
        {
            get { return _BUSINESSTYPE_NAME; }
            set
            {
                if (_BUSINESSTYPE_NAME != value)
                {
                    _BUSINESSTYPE_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public int? COMMODITY_STATE
        {
            get { return _COMMODITY_STATE; }
            set
            {
                // The state is kept as int? without range checks, so any integer or null is
                // accepted.
                if (_COMMODITY_STATE != value)
                {
                    _COMMODITY_STATE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }

    #endregion

    #region CommodityLabelModel 商品 标签打印

    /// <summary>
    /// A label-printing projection holding the text fields and decimal price a label needs. Its
    /// accessors qualify fields with this, which behaves the same as the unqualified form in the
    /// other classes.
    /// </summary>
    [DataContractAttribute]
    public class CommodityLabelModel
    {

        private string _COMMODITY_CODE;

        private string _COMMODITY_NAME;

        private string _COMMODITY_BARCODE;

        private string _COMMODITY_EN;

        private string _COMMODITY_UNIT;

        private string _COMMODITY_RULE;

        /// <summary>
        /// 产地
        /// </summary>
        private string _COMMODITY_ORI;

        /// <summary>
        /// Another decimal? retail price; filling it from the wide record's double? has the same
        /// cast and overflow behavior described for CommodityBasicModel.
        /// </summary>
        private decimal? _COMMODITY_RETAILPRICE;

        private string _SERVERPART_NAME;

        private string _OPERATE_DATE;

        [DataMemberAttribute]
        public string COMMODITY_CODE
        {
            get
            {
                return this._COMMODITY_CODE;
            }
            set
            {
                // The doubled parentheses and this qualifier change nothing; it is the same
                // ordinal string comparison used elsewhere.
                if ((this._COMMODITY_CODE != value))
                {
                    this._COMMODITY_CODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_NAME
        {
            get
            {
                return this._COMMODITY_NAME;
            }
            set
            {
                if ((this._COMMODITY_NAME != value))
                {
                    this._COMMODITY_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_BARCODE
        {
            get
            {
                return this._COMMODITY_BARCODE;
            }
            set
            {
                if ((this._COMMODITY_BARCODE != value))
                {
                    this._COMMODITY_BARCODE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_EN
        {
            get
            {
                return this._COMMODITY_EN;
            }
            set
            {
                if ((this._COMMODITY_EN != value))
                {
                    this._COMMODITY_EN = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_UNIT
        {
            get
            {
                return this._COMMODITY_UNIT;
            }
            set
            {
                if ((this._COMMODITY_UNIT != value))
                {
                    this._COMMODITY_UNIT = value;
                }
            }
        }

        [DataMemberAttribute]
        public string COMMODITY_RULE
        {
            get
            {
                return this._COMMODITY_RULE;
            }
            set
            {
                if ((this._COMMODITY_RULE != value))
                {
                    this._COMMODITY_RULE = value;
                }
            }
        }

        /// <summary>
        /// 产地
        /// </summary>
        [DataMemberAttribute]
        public string COMMODITY_ORI
        {
            get
            {
                return this._COMMODITY_ORI;
            }
            set
            {
                // The existing summary applies to the property as well as the field; the guard is
                // the same ordinal text comparison.
                if ((this._COMMODITY_ORI != value))
                {
                    this._COMMODITY_ORI = value;
                }
            }
        }

        [DataMemberAttribute]
        public decimal? COMMODITY_RETAILPRICE
        {
            get
            {
                return this._COMMODITY_RETAILPRICE;
            }
            set
            {
                // With decimal equality ignoring scale, a label price set to 5.50m over a stored
                // 5.5m is skipped, and the printed text stays "5.5".
                if ((this._COMMODITY_RETAILPRICE != value))
                {
                    this._COMMODITY_RETAILPRICE = value;
                }
            }
        }

        [DataMemberAttribute]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                // The name is copied verbatim, so callers format or trim it before assignment if a
                // label needs that.
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        [DataMemberAttribute]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // This accessor drops the this qualifier used by the other properties in the
                // class. The behavior is identical, so the last member is serialized like the
                // rest.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }

    #endregion

}
