/*
 * Holds twenty-six nullable values of mixed types (int?, short?, double?, DateTime? and string)
 * for data-contract serialization. Every property follows one pattern: the setter compares the
 * incoming value with its private field using != and assigns only on a difference, and the getter
 * returns the field as is. No member reads or changes another, so there is no shared state and no
 * required call order. Setters may run in any sequence, including the alphabetical one the
 * serializer uses when rebuilding an instance. Nothing checks ranges or relations between values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model {
    /// <summary>
    /// REGISTERCOMPACTSUBModel   
    /// </summary>
    [DataContract]
    public class REGISTERCOMPACTSUBModel {

        #region Model
        /// <summary>
        /// Null is a separate state from 0, and in C# two null int? values compare equal with ==,
        /// so code matching records on these identifiers must decide whether null should match
        /// null.
        /// </summary>
        private int? _REGISTERCOMPACTSUB_ID;
        /// <summary>
        /// Shares its name and int? type with the property of the same name on
        /// RTREGISTERCOMPACTModel; nothing in either class links or checks the two.
        /// </summary>
        private int? _REGISTERCOMPACT_ID;
        private int? _COMPACT_CHILDTYPE;
        /// <summary>
        /// Each DataMember here takes its element name from the property because no Name is given,
        /// so renaming a property such as this one changes what is written and read.
        /// </summary>
        private int? _SERVERPART_TYPE;
        private int? _BUSINESS_TRADE;
        private int? _BUSINESS_BRAND;
        private string _BRAND_NAME;
        /// <summary>
        /// Unlike the int? codes beside it this is short?, so it can hold only values from -32768
        /// to 32767, and a caller passing an int must cast.
        /// </summary>
        private short? _BUSINESS_TYPE;
        /// <summary>
        /// double? stores binary floating point, so decimal inputs are approximate: a sum 0.1 + 0.2
        /// stored here reads back as 0.30000000000000004, not 0.3.
        /// </summary>
        private double? _OPERATING_AREA;
        private string _OPERATING_SITE;
        private string _OPERATING_SCOPE;
        private DateTime? _RENTFREE_STARTDATE;
        /// <summary>
        /// No rule ties an end date to its start date; an end earlier than the start is stored as
        /// given.
        /// </summary>
        private DateTime? _RENTFREE_ENDDATE;
        private DateTime? _DECORATE_STARTDATE;
        private DateTime? _DECORATE_ENDDATE;
        /// <summary>
        /// A plain int? with no unit or bounds enforced; negative values and zero are accepted like
        /// any other.
        /// </summary>
        private int? _REPAIR_TIME;
        /// <summary>
        /// SETTLEMENT_MODES and SETTLEMENT_CYCLE are independent fields; setting one neither clears
        /// nor adjusts the other.
        /// </summary>
        private int? _SETTLEMENT_MODES;
        private int? _SETTLEMENT_CYCLE;
        private double? _PROPERTY_FEE;
        private double? _EQUIPMENT_DEPOSIT;
        /// <summary>
        /// None of the charge or deposit values is derived from OPERATING_AREA or any other member,
        /// so any total must be worked out by the caller.
        /// </summary>
        private double? _WATER_CHARGE;
        private double? _ELECTRICITY_FEES;
        /// <summary>
        /// String fields take any length and content; null and "" both pass through, and the setter
        /// keeps them distinct because null != "" is true.
        /// </summary>
        private string _OTHER_SCHARGE;
        private string _SERVERPARTREGION;
        private string _COMPACT_BASIS;
        private string _COMPACT_DPDESC;
        /// <summary>
        /// REGISTERCOMPACTSUB_ID
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACTSUB_ID {
            // Skipping the store on equal values leaves the same state a plain assignment would,
            // because two equal int? values cannot be told apart; the check only avoids a
            // redundant write.
            set {
                if (_REGISTERCOMPACTSUB_ID != value) {
                    _REGISTERCOMPACTSUB_ID = value;
                }
            }
            // Returns null when never set, so callers needing a number must handle that case; for
            // example, GetValueOrDefault() turns null into 0.
            get {
                return _REGISTERCOMPACTSUB_ID;
            }
        }
        /// <summary>
        /// REGISTERCOMPACT_ID
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID {
            set {
                if (_REGISTERCOMPACT_ID != value) {
                    _REGISTERCOMPACT_ID = value;
                }
            }
            get {
                return _REGISTERCOMPACT_ID;
            }
        }
        /// <summary>
        /// COMPACT_CHILDTYPE
        /// </summary>
        [DataMember]
        public int? COMPACT_CHILDTYPE {
            set {
                if (_COMPACT_CHILDTYPE != value) {
                    _COMPACT_CHILDTYPE = value;
                }
            }
            get {
                return _COMPACT_CHILDTYPE;
            }
        }
        /// <summary>
        /// SERVERPART_TYPE
        /// </summary>
        [DataMember]
        public int? SERVERPART_TYPE {
            set {
                if (_SERVERPART_TYPE != value) {
                    _SERVERPART_TYPE = value;
                }
            }
            get {
                return _SERVERPART_TYPE;
            }
        }
        /// <summary>
        /// BUSINESS_TRADE
        /// </summary>
        [DataMember]
        public int? BUSINESS_TRADE {
            set {
                if (_BUSINESS_TRADE != value) {
                    _BUSINESS_TRADE = value;
                }
            }
            get {
                return _BUSINESS_TRADE;
            }
        }
        /// <summary>
        /// BUSINESS_BRAND
        /// </summary>
        [DataMember]
        public int? BUSINESS_BRAND {
            set {
                if (_BUSINESS_BRAND != value) {
                    _BUSINESS_BRAND = value;
                }
            }
            get {
                return _BUSINESS_BRAND;
            }
        }
        /// <summary>
        /// BRAND_NAME
        /// </summary>
        [DataMember]
        public string BRAND_NAME {
            // String != compares contents ordinally, so a change only in letter case, such as
            // "abc" over "ABC", counts as different and is stored.
            set {
                if (_BRAND_NAME != value) {
                    _BRAND_NAME = value;
                }
            }
            get {
                return _BRAND_NAME;
            }
        }
        /// <summary>
        /// BUSINESS_TYPE
        /// </summary>
        [DataMember]
        public short? BUSINESS_TYPE {
            set {
                if (_BUSINESS_TYPE != value) {
                    _BUSINESS_TYPE = value;
                }
            }
            get {
                return _BUSINESS_TYPE;
            }
        }
        /// <summary>
        /// OPERATING_AREA
        /// </summary>
        [DataMember]
        public double? OPERATING_AREA {
            // For double?, 0.0 != -0.0 is false, so setting -0.0 over a stored 0.0 keeps 0.0; NaN
            // != NaN is true, so NaN is stored even when NaN is already held.
            set {
                if (_OPERATING_AREA != value) {
                    _OPERATING_AREA = value;
                }
            }
            get {
                return _OPERATING_AREA;
            }
        }
        /// <summary>
        /// OPERATING_SITE
        /// </summary>
        [DataMember]
        public string OPERATING_SITE {
            set {
                if (_OPERATING_SITE != value) {
                    _OPERATING_SITE = value;
                }
            }
            get {
                return _OPERATING_SITE;
            }
        }
        /// <summary>
        /// OPERATING_SCOPE
        /// </summary>
        [DataMember]
        public string OPERATING_SCOPE {
            set {
                if (_OPERATING_SCOPE != value) {
                    _OPERATING_SCOPE = value;
                }
            }
            get {
                return _OPERATING_SCOPE;
            }
        }
        /// <summary>
        /// RENTFREE_STARTDATE
        /// </summary>
        [DataMember]
        public DateTime? RENTFREE_STARTDATE {
            // DateTime equality compares ticks and ignores Kind, so setting a Utc value over a
            // Local value with the same ticks is skipped and the field keeps the Local Kind.
            set {
                if (_RENTFREE_STARTDATE != value) {
                    _RENTFREE_STARTDATE = value;
                }
            }
            get {
                return _RENTFREE_STARTDATE;
            }
        }
        /// <summary>
        /// RENTFREE_ENDDATE
        /// </summary>
        [DataMember]
        public DateTime? RENTFREE_ENDDATE {
            set {
                if (_RENTFREE_ENDDATE != value) {
                    _RENTFREE_ENDDATE = value;
                }
            }
            get {
                return _RENTFREE_ENDDATE;
            }
        }
        /// <summary>
        /// DECORATE_STARTDATE
        /// </summary>
        [DataMember]
        public DateTime? DECORATE_STARTDATE {
            set {
                if (_DECORATE_STARTDATE != value) {
                    _DECORATE_STARTDATE = value;
                }
            }
            get {
                return _DECORATE_STARTDATE;
            }
        }
        /// <summary>
        /// DECORATE_ENDDATE
        /// </summary>
        [DataMember]
        public DateTime? DECORATE_ENDDATE {
            set {
                if (_DECORATE_ENDDATE != value) {
                    _DECORATE_ENDDATE = value;
                }
            }
            // Returns the stored value with the Kind it was given by the caller or the serializer;
            // no conversion to local or universal time happens here.
            get {
                return _DECORATE_ENDDATE;
            }
        }
        /// <summary>
        /// REPAIR_TIME
        /// </summary>
        [DataMember]
        public int? REPAIR_TIME {
            set {
                if (_REPAIR_TIME != value) {
                    _REPAIR_TIME = value;
                }
            }
            get {
                return _REPAIR_TIME;
            }
        }
        /// <summary>
        /// SETTLEMENT_MODES
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES {
            set {
                if (_SETTLEMENT_MODES != value) {
                    _SETTLEMENT_MODES = value;
                }
            }
            get {
                return _SETTLEMENT_MODES;
            }
        }
        /// <summary>
        /// SETTLEMENT_CYCLE
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_CYCLE {
            set {
                if (_SETTLEMENT_CYCLE != value) {
                    _SETTLEMENT_CYCLE = value;
                }
            }
            get {
                return _SETTLEMENT_CYCLE;
            }
        }
        /// <summary>
        /// PROPERTY_FEE
        /// </summary>
        [DataMember]
        public double? PROPERTY_FEE {
            set {
                if (_PROPERTY_FEE != value) {
                    _PROPERTY_FEE = value;
                }
            }
            get {
                return _PROPERTY_FEE;
            }
        }
        /// <summary>
        /// EQUIPMENT_DEPOSIT
        /// </summary>
        [DataMember]
        public double? EQUIPMENT_DEPOSIT {
            set {
                if (_EQUIPMENT_DEPOSIT != value) {
                    _EQUIPMENT_DEPOSIT = value;
                }
            }
            get {
                return _EQUIPMENT_DEPOSIT;
            }
        }
        /// <summary>
        /// WATER_CHARGE
        /// </summary>
        [DataMember]
        public double? WATER_CHARGE {
            set {
                if (_WATER_CHARGE != value) {
                    _WATER_CHARGE = value;
                }
            }
            get {
                return _WATER_CHARGE;
            }
        }
        /// <summary>
        /// ELECTRICITY_FEES
        /// </summary>
        [DataMember]
        public double? ELECTRICITY_FEES {
            set {
                if (_ELECTRICITY_FEES != value) {
                    _ELECTRICITY_FEES = value;
                }
            }
            get {
                return _ELECTRICITY_FEES;
            }
        }
        /// <summary>
        /// OTHER_SCHARGE
        /// </summary>
        [DataMember]
        public string OTHER_SCHARGE {
            set {
                if (_OTHER_SCHARGE != value) {
                    _OTHER_SCHARGE = value;
                }
            }
            get {
                return _OTHER_SCHARGE;
            }
        }
        /// <summary>
        /// SERVERPARTREGION
        /// </summary>
        [DataMember]
        public string SERVERPARTREGION {
            set {
                if (_SERVERPARTREGION != value) {
                    _SERVERPARTREGION = value;
                }
            }
            get {
                return _SERVERPARTREGION;
            }
        }
        /// <summary>
        /// COMPACT_BASIS
        /// </summary>
        [DataMember]
        public string COMPACT_BASIS {
            set {
                if (_COMPACT_BASIS != value) {
                    _COMPACT_BASIS = value;
                }
            }
            get {
                return _COMPACT_BASIS;
            }
        }
        /// <summary>
        /// COMPACT_DPDESC
        /// </summary>
        [DataMember]
        public string COMPACT_DPDESC {
            // Declared last, but the serializer writes members without an Order alphabetically, so
            // this element comes after COMPACT_CHILDTYPE and before DECORATE_ENDDATE.
            set {
                if (_COMPACT_DPDESC != value) {
                    _COMPACT_DPDESC = value;
                }
            }
            get {
                return _COMPACT_DPDESC;
            }
        }
        #endregion Model
    }
}
