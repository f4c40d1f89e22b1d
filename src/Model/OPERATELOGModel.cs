/*
 * A serializable operation-log record: who acted (user, login IP and place, browser, operating
 * system), in which module, under which SERVERPART and shop identifiers, on what operate and
 * business dates, with amounts and a state. As in the approval model, each value lives in a
 * private backing field behind a DataMember property whose setter compares before storing; that
 * check only skips a redundant assignment and raises nothing. Identifiers and amounts are
 * nullable, so null marks an unset value. Two of the dates also come with a Start/End pair of
 * strings, all held as text with no parsing here.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// AlsaRen.Common.Model.OPERATELOG
    /// </summary>
    [DataContract]
    public class OPERATELOGModel
    {
        #region Model
        /// <summary>
        /// Backing fields carry no attribute; only the properties are part of the data contract.
        /// </summary>
        private int? _OPERATELOG_ID;
        [DataMember]
        public int? OPERATELOG_ID
        {
            set { if (_OPERATELOG_ID != value) { _OPERATELOG_ID = value; } }
            get { return _OPERATELOG_ID; }
        }
        private int? _OPERATELOG_TYPE;
        [DataMember]
        public int? OPERATELOG_TYPE
        {
            set { if (_OPERATELOG_TYPE != value) { _OPERATELOG_TYPE = value; } }
            get { return _OPERATELOG_TYPE; }
        }
        /// <summary>
        /// String member kept beside the int? OPERATELOG_TYPE; the two are stored independently.
        /// </summary>
        private string _OPERATELOG_TYPES;
        [DataMember]
        public string OPERATELOG_TYPES
        {
            set { if (_OPERATELOG_TYPES != value) { _OPERATELOG_TYPES = value; } }
            get { return _OPERATELOG_TYPES; }
        }
        private int? _USER_ID;
        [DataMember]
        public int? USER_ID
        {
            set { if (_USER_ID != value) { _USER_ID = value; } }
            get { return _USER_ID; }
        }
        private string _USER_NAME;
        [DataMember]
        public string USER_NAME
        {
            set { if (_USER_NAME != value) { _USER_NAME = value; } }
            get { return _USER_NAME; }
        }
        private string _USER_PASSPORT;
        [DataMember]
        public string USER_PASSPORT
        {
            set { if (_USER_PASSPORT != value) { _USER_PASSPORT = value; } }
            get { return _USER_PASSPORT; }
        }
        private int? _MODULE_ID;
        [DataMember]
        public int? MODULE_ID
        {
            set { if (_MODULE_ID != value) { _MODULE_ID = value; } }
            get { return _MODULE_ID; }
        }
        private string _MODULE_NAME;
        [DataMember]
        public string MODULE_NAME
        {
            set { if (_MODULE_NAME != value) { _MODULE_NAME = value; } }
            get { return _MODULE_NAME; }
        }
        /// <summary>
        /// Held as a string, not System.Guid, so any text is accepted without a format check.
        /// </summary>
        private string _MODULE_GUID;
        [DataMember]
        public string MODULE_GUID
        {
            set { if (_MODULE_GUID != value) { _MODULE_GUID = value; } }
            get { return _MODULE_GUID; }
        }
        /// <summary>
        /// OPERATE_DATE and its Start/End pair are three independent strings; setting the single
        /// date fills neither bound, and setting a bound leaves the single date alone.
        /// </summary>
        private string _OPERATE_DATE;
        [DataMember]
        public string OPERATE_DATE
        {
            set { if (_OPERATE_DATE != value) { _OPERATE_DATE = value; } }
            get { return _OPERATE_DATE; }
        }
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        [DataMember]
        public string OPERATE_DATE_Start
        {
            // An unbraced if, unlike most setters here, with the same effect: store only when the
            // value differs.
            set { if (_OPERATE_DATE_Start != value) _OPERATE_DATE_Start = value; }
            get { return _OPERATE_DATE_Start; }
        }
        [DataMember]
        public string OPERATE_DATE_End
        {
            set { if (_OPERATE_DATE_End != value) _OPERATE_DATE_End = value; }
            get { return _OPERATE_DATE_End; }
        }
        private string _OPERATELOG_DESC;
        [DataMember]
        public string OPERATELOG_DESC
        {
            set { if (_OPERATELOG_DESC != value) { _OPERATELOG_DESC = value; } }
            get { return _OPERATELOG_DESC; }
        }
        /// <summary>
        /// SERVERPART_ID and SERVERPART_CODE are independent members; setting one leaves the other
        /// untouched.
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
            get { return _SERVERPART_ID; }
        }
        private string _SERVERPART_CODE;
        [DataMember]
        public string SERVERPART_CODE
        {
            set { if (_SERVERPART_CODE != value) { _SERVERPART_CODE = value; } }
            get { return _SERVERPART_CODE; }
        }
        /// <summary>
        /// SERVERPARTSHOP_ID is an int? while SHOPCODE is a string; neither is derived from the
        /// other.
        /// </summary>
        private int? _SERVERPARTSHOP_ID;
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
            get { return _SERVERPARTSHOP_ID; }
        }
        private string _SHOPCODE;
        [DataMember]
        public string SHOPCODE
        {
            set { if (_SHOPCODE != value) { _SHOPCODE = value; } }
            get { return _SHOPCODE; }
        }
        private string _BUSINESS_DATE;
        [DataMember]
        public string BUSINESS_DATE
        {
            set { if (_BUSINESS_DATE != value) { _BUSINESS_DATE = value; } }
            get { return _BUSINESS_DATE; }
        }
        /// <summary>
        /// Same layout as the operate-date pair: both fields declared first, then one property for
        /// each.
        /// </summary>
        private string _BUSINESS_DATE_Start;
        private string _BUSINESS_DATE_End;
        [DataMember]
        public string BUSINESS_DATE_Start
        {
            set { if (_BUSINESS_DATE_Start != value) _BUSINESS_DATE_Start = value; }
            get { return _BUSINESS_DATE_Start; }
        }
        [DataMember]
        public string BUSINESS_DATE_End
        {
            set { if (_BUSINESS_DATE_End != value) _BUSINESS_DATE_End = value; }
            get { return _BUSINESS_DATE_End; }
        }
        private int? _BUSINESSTYPE;
        [DataMember]
        public int? BUSINESSTYPE
        {
            set { if (_BUSINESSTYPE != value) { _BUSINESSTYPE = value; } }
            get { return _BUSINESSTYPE; }
        }
        /// <summary>
        /// Nullable doubles, so fractional amounts are kept in binary floating point and null stays
        /// distinct from 0.0.
        /// </summary>
        private double? _DIFFERENT_AMOUNT;
        [DataMember]
        public double? DIFFERENT_AMOUNT
        {
            // Comparison of double? values: NaN never equals itself, so assigning NaN over NaN
            // still stores it, while other equal values skip the store.
            set { if (_DIFFERENT_AMOUNT != value) { _DIFFERENT_AMOUNT = value; } }
            get { return _DIFFERENT_AMOUNT; }
        }
        private double? _MOBILEPAY_DIFFERENT;
        [DataMember]
        public double? MOBILEPAY_DIFFERENT
        {
            set { if (_MOBILEPAY_DIFFERENT != value) { _MOBILEPAY_DIFFERENT = value; } }
            get { return _MOBILEPAY_DIFFERENT; }
        }
        /// <summary>
        /// The short? range is -32768 to 32767; a caller holding an int must cast it explicitly to
        /// assign it here.
        /// </summary>
        private short? _OPERATE_STATE;
        [DataMember]
        public short? OPERATE_STATE
        {
            set { if (_OPERATE_STATE != value) { _OPERATE_STATE = value; } }
            get { return _OPERATE_STATE; }
        }
        /// <summary>
        /// Login IP, login place, browser version and operating system are free text; no format is
        /// enforced here.
        /// </summary>
        private string _USER_LOGINIP;
        [DataMember]
        public string USER_LOGINIP
        {
            set { if (_USER_LOGINIP != value) { _USER_LOGINIP = value; } }
            get { return _USER_LOGINIP; }
        }
        private string _USER_LOGINPLACE;
        [DataMember]
        public string USER_LOGINPLACE
        {
            set { if (_USER_LOGINPLACE != value) { _USER_LOGINPLACE = value; } }
            get { return _USER_LOGINPLACE; }
        }
        private string _BROWSER_VERSION;
        [DataMember]
        public string BROWSER_VERSION
        {
            set { if (_BROWSER_VERSION != value) { _BROWSER_VERSION = value; } }
            get { return _BROWSER_VERSION; }
        }
        private string _OPERATING_SYSTEM;
        [DataMember]
        public string OPERATING_SYSTEM
        {
            set { if (_OPERATING_SYSTEM != value) { _OPERATING_SYSTEM = value; } }
            get { return _OPERATING_SYSTEM; }
        }
        #endregion Model
    }
}
