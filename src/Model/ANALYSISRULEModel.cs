/*
 * Holds a flat set of values as a data contract: each value sits in a private nullable field
 * exposed through a [DataMember] property. A DataContractSerializer reads and writes the
 * properties rather than the fields. The type has no methods or validation, and no call order or
 * shared state is involved. Each setter stores whatever it is given, including null.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No member sets an explicit Order, so DataContractSerializer writes members in alphabetical
    /// order of name, not declaration order. Moving a property here leaves the wire layout
    /// unchanged, but renaming one changes it.
    /// </summary>
    [DataContract]
    public class ANALYSISRULEModel
    {
        #region property
        /// <summary>
        /// The field starts as null. DataMember leaves EmitDefaultValue at its default of true, so
        /// a null value is still written out as an element marked nil.
        /// </summary>
        private int? _ANALYSISRULE_ID;
	    [DataMember]
        public int? ANALYSISRULE_ID
	    {
	        get {return _ANALYSISRULE_ID;}
	        // The inequality check only skips storing a value equal to the current one. No event
	        // or side effect follows either branch, so a set behaves like a plain assignment. For
	        // int? the lifted != treats null and null as equal, and null and 5 as unequal.
	        set { if (_ANALYSISRULE_ID != value) _ANALYSISRULE_ID = value; }
	    }
        /// <summary>
        /// This string is independent of the int? identifier above; nothing here parses it or ties
        /// its content to ANALYSISRULE_ID.
        /// </summary>
        private string _ANALYSISRULE_IDS;
	    [DataMember]
        public string ANALYSISRULE_IDS
	    {
	        get {return _ANALYSISRULE_IDS;}
	        // For strings, != compares content ordinally rather than references, so assigning an
	        // equal but distinct string instance is skipped.
	        set { if (_ANALYSISRULE_IDS != value) _ANALYSISRULE_IDS = value; }
	    }
        private string _TRIGGER_WORDS;
	    [DataMember]
        public string TRIGGER_WORDS
	    {
	        get {return _TRIGGER_WORDS;}
	        set { if (_TRIGGER_WORDS != value) _TRIGGER_WORDS = value; }
	    }
        private string _USER_INTENT;
	    [DataMember]
        public string USER_INTENT
	    {
	        get {return _USER_INTENT;}
	        set { if (_USER_INTENT != value) _USER_INTENT = value; }
	    }
        private string _API_ENDPOINT;
	    [DataMember]
        public string API_ENDPOINT
	    {
	        get {return _API_ENDPOINT;}
	        set { if (_API_ENDPOINT != value) _API_ENDPOINT = value; }
	    }
        private string _PARAM_TEMPLATE;
	    [DataMember]
        public string PARAM_TEMPLATE
	    {
	        get {return _PARAM_TEMPLATE;}
	        set { if (_PARAM_TEMPLATE != value) _PARAM_TEMPLATE = value; }
	    }
        private string _PARSING_RULES;
	    [DataMember]
        public string PARSING_RULES
	    {
	        get {return _PARSING_RULES;}
	        set { if (_PARSING_RULES != value) _PARSING_RULES = value; }
	    }
        private string _RESPONSE_CONFIG;
	    [DataMember]
        public string RESPONSE_CONFIG
	    {
	        get {return _RESPONSE_CONFIG;}
	        set { if (_RESPONSE_CONFIG != value) _RESPONSE_CONFIG = value; }
	    }
        private string _OUTPUT_FORMAT;
	    [DataMember]
        public string OUTPUT_FORMAT
	    {
	        get {return _OUTPUT_FORMAT;}
	        set { if (_OUTPUT_FORMAT != value) _OUTPUT_FORMAT = value; }
	    }
        /// <summary>
        /// These values are short? rather than bool, so any number from -32768 to 32767, or null,
        /// is stored as given. This class gives no meaning to particular values.
        /// </summary>
        private short? _SPRESPONSE_TYPE;
	    [DataMember]
        public short? SPRESPONSE_TYPE
	    {
	        get {return _SPRESPONSE_TYPE;}
	        set { if (_SPRESPONSE_TYPE != value) _SPRESPONSE_TYPE = value; }
	    }
        private short? _ENABLE_TABLE;
	    [DataMember]
        public short? ENABLE_TABLE
	    {
	        get {return _ENABLE_TABLE;}
	        set { if (_ENABLE_TABLE != value) _ENABLE_TABLE = value; }
	    }
        private short? _ENABLE_CHART;
	    [DataMember]
        public short? ENABLE_CHART
	    {
	        get {return _ENABLE_CHART;}
	        set { if (_ENABLE_CHART != value) _ENABLE_CHART = value; }
	    }
        private short? _ENABLE_PDF_EXPORT;
	    [DataMember]
        public short? ENABLE_PDF_EXPORT
	    {
	        get {return _ENABLE_PDF_EXPORT;}
	        set { if (_ENABLE_PDF_EXPORT != value) _ENABLE_PDF_EXPORT = value; }
	    }
        private short? _ENABLE_VIEW_MORE;
	    [DataMember]
        public short? ENABLE_VIEW_MORE
	    {
	        get {return _ENABLE_VIEW_MORE;}
	        set { if (_ENABLE_VIEW_MORE != value) _ENABLE_VIEW_MORE = value; }
	    }
        /// <summary>
        /// No ordering or range is imposed here; comparing by this value, and deciding how null
        /// ranks, is left to the code that reads it.
        /// </summary>
        private short? _RULE_PRIORITY;
	    [DataMember]
        public short? RULE_PRIORITY
	    {
	        get {return _RULE_PRIORITY;}
	        set { if (_RULE_PRIORITY != value) _RULE_PRIORITY = value; }
	    }
        private short? _RULE_SOURCE;
	    [DataMember]
        public short? RULE_SOURCE
	    {
	        get {return _RULE_SOURCE;}
	        set { if (_RULE_SOURCE != value) _RULE_SOURCE = value; }
	    }
        private string _PARAM_FIELD;
	    [DataMember]
        public string PARAM_FIELD
	    {
	        get {return _PARAM_FIELD;}
	        set { if (_PARAM_FIELD != value) _PARAM_FIELD = value; }
	    }
        private string _RESPONSE_FIELD;
	    [DataMember]
        public string RESPONSE_FIELD
	    {
	        get {return _RESPONSE_FIELD;}
	        set { if (_RESPONSE_FIELD != value) _RESPONSE_FIELD = value; }
	    }
        private short? _SHOW_CHILDNODE;
	    [DataMember]
        public short? SHOW_CHILDNODE
	    {
	        get {return _SHOW_CHILDNODE;}
	        set { if (_SHOW_CHILDNODE != value) _SHOW_CHILDNODE = value; }
	    }
        private string _CHILD_NODENAME;
	    [DataMember]
        public string CHILD_NODENAME
	    {
	        get {return _CHILD_NODENAME;}
	        set { if (_CHILD_NODENAME != value) _CHILD_NODENAME = value; }
	    }
        private string _OUTPUT_STANDARD;
	    [DataMember]
        public string OUTPUT_STANDARD
	    {
	        get {return _OUTPUT_STANDARD;}
	        set { if (_OUTPUT_STANDARD != value) _OUTPUT_STANDARD = value; }
	    }
        /// <summary>
        /// Dates are plain strings, so setting one parses nothing and checks no format. Any text,
        /// including an empty string, is kept unchanged.
        /// </summary>
        private string _CREATE_DATE;
	    [DataMember]
        public string CREATE_DATE
	    {
	        get {return _CREATE_DATE;}
	        set { if (_CREATE_DATE != value) _CREATE_DATE = value; }
	    }
		
        /// <summary>
        /// The _Start and _End members are separate fields. Nothing checks that Start precedes End,
        /// or that either matches the format of CREATE_DATE.
        /// </summary>
        private string _CREATE_DATE_Start;
	    [DataMember]
        public string CREATE_DATE_Start
	    {
	        get {return _CREATE_DATE_Start;}
	        set { if (_CREATE_DATE_Start != value) _CREATE_DATE_Start = value; }
	    }
        private string _CREATE_DATE_End;
	    [DataMember]
        public string CREATE_DATE_End
	    {
	        get {return _CREATE_DATE_End;}
	        set { if (_CREATE_DATE_End != value) _CREATE_DATE_End = value; }
	    }
        private string _UPDATE_DATE;
	    [DataMember]
        public string UPDATE_DATE
	    {
	        get {return _UPDATE_DATE;}
	        set { if (_UPDATE_DATE != value) _UPDATE_DATE = value; }
	    }
		
        /// <summary>
        /// The same holds for this pair: UPDATE_DATE, its _Start and its _End are unrelated strings
        /// as far as this class is concerned.
        /// </summary>
        private string _UPDATE_DATE_Start;
	    [DataMember]
        public string UPDATE_DATE_Start
	    {
	        get {return _UPDATE_DATE_Start;}
	        set { if (_UPDATE_DATE_Start != value) _UPDATE_DATE_Start = value; }
	    }
        private string _UPDATE_DATE_End;
	    [DataMember]
        public string UPDATE_DATE_End
	    {
	        get {return _UPDATE_DATE_End;}
	        set { if (_UPDATE_DATE_End != value) _UPDATE_DATE_End = value; }
	    }
        /// <summary>
        /// Like the other short? members, this accepts null or any short without a check.
        /// </summary>
        private short? _ANALYSISRULE_STATE;
	    [DataMember]
        public short? ANALYSISRULE_STATE
	    {
	        get {return _ANALYSISRULE_STATE;}
	        set { if (_ANALYSISRULE_STATE != value) _ANALYSISRULE_STATE = value; }
	    }
        /// <summary>
        /// A new member needs both a field and a [DataMember] property, because in a [DataContract]
        /// type an unmarked property is skipped by the serializer.
        /// </summary>
        private string _ANALYSISRULE_DESC;
	    [DataMember]
        public string ANALYSISRULE_DESC
	    {
	        get {return _ANALYSISRULE_DESC;}
	        set { if (_ANALYSISRULE_DESC != value) _ANALYSISRULE_DESC = value; }
	    }
        #endregion
    }
}
