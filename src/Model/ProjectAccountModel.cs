/*
 * Carries one flat record as public properties holding nullable integers, shorts, doubles,
 * decimals and booleans, plain strings, and one list of LabelValueModel items. Each property is
 * marked [DataMember] so a data contract serializer can read and write it. Every property except
 * the list reads a private backing field and writes it through a guarded assignment. Nothing in
 * the class computes, validates or links one value to another, so callers fill it by object
 * initializer or deserialization and read it back unchanged.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The class has no constructor and no field initializers, so a new instance starts with every
    /// value null. No rule ties fields together: for example, an ENDDATE earlier than STARTDATE, or
    /// a SETTLEMENT_STATE with no SETTLEMENT_TYPE, is stored as given.
    /// </summary>
    public class ProjectAccountModel
    {
        /// <summary>
        /// Each property below keeps its value in a private field with the same name plus a leading
        /// underscore. Within the class, only that property's accessors touch the field.
        /// </summary>
        private Nullable<int> _BUSINESSPROJECT_ID;
        /// <summary>
        /// With no Name given, the data member is named after the property. Renaming a property
        /// therefore changes the member name that serialized payloads use.
        /// </summary>
        [DataMember]
        public Nullable<int> BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                // The lifted != on Nullable<int> treats null as a value: null vs null gives false,
                // null vs 5 gives true, and 5 vs 5 gives false. The guard therefore skips only
                // writes that would store an equal value. No event or flag follows the write, so
                // callers see the same result as a plain assignment.
                if (_BUSINESSPROJECT_ID != value)
                    _BUSINESSPROJECT_ID = value;
            }
        }
        /// <summary>
        /// Strings are stored without trimming or checks, so null, empty and whitespace-only names
        /// are all accepted.
        /// </summary>
        private string _BUSINESSPROJECT_NAME;
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                // String != compares ordinally and is case-sensitive. "Shop" over "shop" is
                // stored, and so is "" over null, because the two differ.
                if (_BUSINESSPROJECT_NAME != value)
                    _BUSINESSPROJECT_NAME = value;
            }
        }
        private Nullable<int> _REGISTERCOMPACT_ID;

        [DataMember]
        public Nullable<int> REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                    _REGISTERCOMPACT_ID = value;
            }
        }
        private string _COMPACT_NAME;

        [DataMember]
        public string COMPACT_NAME
        {
            get { return _COMPACT_NAME; }
            set
            {
                if (_COMPACT_NAME != value)
                    _COMPACT_NAME = value;
            }
        }
        /// <summary>
        /// This identifier is kept as text rather than as an int like BUSINESSPROJECT_ID. Any
        /// characters pass, and the class never parses it.
        /// </summary>
        private string _SPREGIONTYPE_ID;

        [DataMember]
        public string SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            set
            {
                if (_SPREGIONTYPE_ID != value)
                    _SPREGIONTYPE_ID = value;
            }
        }
        private string _SPREGIONTYPE_NAME;

        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                    _SPREGIONTYPE_NAME = value;
            }
        }
        private string _SERVERPART_ID;

        [DataMember]
        public string SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                    _SERVERPART_ID = value;
            }
        }
        private string _SERVERPART_NAME;

        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                    _SERVERPART_NAME = value;
            }
        }
        private string _SERVERPARTSHOP_ID;

        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                    _SERVERPARTSHOP_ID = value;
            }
        }
        private string _SERVERPARTSHOP_NAME;

        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                    _SERVERPARTSHOP_NAME = value;
            }
        }
        /// <summary>
        /// Null is distinct from 0 here. A caller that needs "not set" must test HasValue rather
        /// than compare with zero.
        /// </summary>
        private Nullable<int> _MERCHANTS_ID;

        [DataMember]
        public Nullable<int> MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set
            {
                if (_MERCHANTS_ID != value)
                    _MERCHANTS_ID = value;
            }
        }
        private string _MERCHANTS_NAME;

        [DataMember]
        public string MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            set
            {
                if (_MERCHANTS_NAME != value)
                    _MERCHANTS_NAME = value;
            }
        }
        /// <summary>
        /// The period is held as free text, with no format enforced.
        /// </summary>
        private string _CURRENT_PERIOD;

        [DataMember]
        public string CURRENT_PERIOD
        {
            get { return _CURRENT_PERIOD; }
            set
            {
                if (_CURRENT_PERIOD != value)
                    _CURRENT_PERIOD = value;
            }
        }
        private Nullable<int> _SHOPROYALTY_ID;

        [DataMember]
        public Nullable<int> SHOPROYALTY_ID
        {
            get { return _SHOPROYALTY_ID; }
            set
            {
                if (_SHOPROYALTY_ID != value)
                    _SHOPROYALTY_ID = value;
            }
        }
        /// <summary>
        /// The date properties are strings, so nothing parses them or checks their format or order.
        /// Sorting or comparing them as strings orders by characters: "2/1" sorts after "10/1".
        /// </summary>
        private string _STARTDATE;

        [DataMember]
        public string STARTDATE
        {
            get { return _STARTDATE; }
            set
            {
                if (_STARTDATE != value)
                    _STARTDATE = value;
            }
        }
        private string _ENDDATE;

        [DataMember]
        public string ENDDATE
        {
            get { return _ENDDATE; }
            set
            {
                if (_ENDDATE != value)
                    _ENDDATE = value;
            }
        }
        private string _PROJECT_STARTDATE;

        [DataMember]
        public string PROJECT_STARTDATE
        {
            get { return _PROJECT_STARTDATE; }
            set
            {
                if (_PROJECT_STARTDATE != value)
                    _PROJECT_STARTDATE = value;
            }
        }
        private string _PROJECT_ENDDATE;

        [DataMember]
        public string PROJECT_ENDDATE
        {
            get { return _PROJECT_ENDDATE; }
            set
            {
                if (_PROJECT_ENDDATE != value)
                    _PROJECT_ENDDATE = value;
            }
        }
        /// <summary>
        /// A double keeps fractional values such as 30.5 with no rounding. Because NaN != NaN is
        /// true, assigning NaN always rewrites the field, with no visible difference.
        /// </summary>
        private Nullable<double> _NATUREDAY;

        [DataMember]
        public Nullable<double> NATUREDAY
        {
            get { return _NATUREDAY; }
            set
            {
                if (_NATUREDAY != value)
                    _NATUREDAY = value;
            }
        }
        /// <summary>
        /// A short holds -32768 to 32767, so an int needs a cast. In an unchecked context,
        /// (short)40000 wraps to 40000 - 65536 = -25536 before it reaches this setter.
        /// </summary>
        private Nullable<short> _BUSINESS_TYPE;

        [DataMember]
        public Nullable<short> BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (_BUSINESS_TYPE != value)
                    _BUSINESS_TYPE = value;
            }
        }
        private Nullable<int> _SETTLEMENT_MODES;

        [DataMember]
        public Nullable<int> SETTLEMENT_MODES
        {
            get { return _SETTLEMENT_MODES; }
            set
            {
                if (_SETTLEMENT_MODES != value)
                    _SETTLEMENT_MODES = value;
            }
        }
        private string _CLOSED_DATE;

        [DataMember]
        public string CLOSED_DATE
        {
            get { return _CLOSED_DATE; }
            set
            {
                if (_CLOSED_DATE != value)
                    _CLOSED_DATE = value;
            }
        }
        private string _SWITCH_DATE;

        [DataMember]
        public string SWITCH_DATE
        {
            get { return _SWITCH_DATE; }
            set
            {
                if (_SWITCH_DATE != value)
                    _SWITCH_DATE = value;
            }
        }
        private Nullable<int> _SWITCH_MODES;

        [DataMember]
        public Nullable<int> SWITCH_MODES
        {
            get { return _SWITCH_MODES; }
            set
            {
                if (_SWITCH_MODES != value)
                    _SWITCH_MODES = value;
            }
        }
        /// <summary>
        /// Decimal equality ignores trailing zeros, so 1.0m and 1.00m compare equal. If the field
        /// holds 1.0m and 1.00m is assigned, the guard skips the write and the field keeps scale
        /// one, formatting as "1.0".
        /// </summary>
        private Nullable<decimal> _REVENUE_AMOUNT;

        [DataMember]
        public Nullable<decimal> REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                if (_REVENUE_AMOUNT != value)
                    _REVENUE_AMOUNT = value;
            }
        }
        private Nullable<decimal> _CURREVENUE_AMOUNT;

        [DataMember]
        public Nullable<decimal> CURREVENUE_AMOUNT
        {
            get { return _CURREVENUE_AMOUNT; }
            set
            {
                if (_CURREVENUE_AMOUNT != value)
                    _CURREVENUE_AMOUNT = value;
            }
        }
        /// <summary>
        /// The same scale behaviour applies to this amount and the two above. Negative values are
        /// accepted, because nothing checks sign.
        /// </summary>
        private Nullable<decimal> _SHOPEXPENSE_AMOUNT;

        [DataMember]
        public Nullable<decimal> SHOPEXPENSE_AMOUNT
        {
            get { return _SHOPEXPENSE_AMOUNT; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT != value)
                    _SHOPEXPENSE_AMOUNT = value;
            }
        }
        private string _SETTLEMENT_DATE;

        [DataMember]
        public string SETTLEMENT_DATE
        {
            get { return _SETTLEMENT_DATE; }
            set
            {
                if (_SETTLEMENT_DATE != value)
                    _SETTLEMENT_DATE = value;
            }
        }
        /// <summary>
        /// Types and states are plain ints with no enum or range check, so any value, negatives
        /// included, is stored.
        /// </summary>
        private Nullable<int> _SETTLEMENT_TYPE;

        [DataMember]
        public Nullable<int> SETTLEMENT_TYPE
        {
            get { return _SETTLEMENT_TYPE; }
            set
            {
                if (_SETTLEMENT_TYPE != value)
                    _SETTLEMENT_TYPE = value;
            }
        }
        private Nullable<int> _SETTLEMENT_STATE;

        [DataMember]
        public Nullable<int> SETTLEMENT_STATE
        {
            get { return _SETTLEMENT_STATE; }
            set
            {
                if (_SETTLEMENT_STATE != value)
                    _SETTLEMENT_STATE = value;
            }
        }
        private Nullable<int> _PERIOD_STATE;

        [DataMember]
        public Nullable<int> PERIOD_STATE
        {
            get { return _PERIOD_STATE; }
            set
            {
                if (_PERIOD_STATE != value)
                    _PERIOD_STATE = value;
            }
        }
        private Nullable<int> _BUSINESSAPPROVAL_ID;

        [DataMember]
        public Nullable<int> BUSINESSAPPROVAL_ID
        {
            get { return _BUSINESSAPPROVAL_ID; }
            set
            {
                if (_BUSINESSAPPROVAL_ID != value)
                    _BUSINESSAPPROVAL_ID = value;
            }
        }
        /// <summary>
        /// This holds several values as one string. The class neither splits nor checks it, so its
        /// separator is whatever the writer used.
        /// </summary>
        private string _APPOVED_IDS;

        [DataMember]
        public string APPOVED_IDS
        {
            get { return _APPOVED_IDS; }
            set
            {
                if (_APPOVED_IDS != value)
                    _APPOVED_IDS = value;
            }
        }
        private string _APPOVED_NAME;

        [DataMember]
        public string APPOVED_NAME
        {
            get { return _APPOVED_NAME; }
            set
            {
                if (_APPOVED_NAME != value)
                    _APPOVED_NAME = value;
            }
        }
        /// <summary>
        /// Like BUSINESS_TYPE, this is a nullable short, so the same range and cast rules apply.
        /// </summary>
        private Nullable<short> _PEND_STATE;

        [DataMember]
        public Nullable<short> PEND_STATE
        {
            get { return _PEND_STATE; }
            set
            {
                if (_PEND_STATE != value)
                    _PEND_STATE = value;
            }
        }
        private Nullable<bool> _APPLY_PROCESS;

        /// <summary>
        /// The property is spelled APPLY_PROCCESS while its field is _APPLY_PROCESS. The serialized
        /// member name comes from the property spelling. As a nullable bool it has three states:
        /// null, true and false.
        /// </summary>
        [DataMember]
        public Nullable<bool> APPLY_PROCCESS
        {
            get { return _APPLY_PROCESS; }
            set
            {
                if (_APPLY_PROCESS != value)
                    _APPLY_PROCESS = value;
            }
        }
        /// <summary>
        /// The six counters that follow are independent nullable ints. No relation among them is
        /// kept, so PERIOD_ENDCOUNT may exceed PERIOD_COUNT, or a month count may be set while its
        /// period count is null.
        /// </summary>
        private Nullable<int> _PERIOD_COUNT;

        [DataMember]
        public Nullable<int> PERIOD_COUNT
        {
            get { return _PERIOD_COUNT; }
            set
            {
                if (_PERIOD_COUNT != value)
                    _PERIOD_COUNT = value;
            }
        }
        private Nullable<int> _MONTH_COUNT;

        [DataMember]
        public Nullable<int> MONTH_COUNT
        {
            get { return _MONTH_COUNT; }
            set
            {
                if (_MONTH_COUNT != value)
                    _MONTH_COUNT = value;
            }
        }
        private Nullable<int> _PERIOD_PROCESSCOUNT;

        [DataMember]
        public Nullable<int> PERIOD_PROCESSCOUNT
        {
            get { return _PERIOD_PROCESSCOUNT; }
            set
            {
                if (_PERIOD_PROCESSCOUNT != value)
                    _PERIOD_PROCESSCOUNT = value;
            }
        }

        /// <summary>
        /// This counter and the two after it follow the same pattern: null means unset, and zero is
        /// a real value.
        /// </summary>
        private Nullable<int> _MONTH_PROCESSCOUNT;

        [DataMember]
        public Nullable<int> MONTH_PROCESSCOUNT
        {
            get { return _MONTH_PROCESSCOUNT; }
            set
            {
                if (_MONTH_PROCESSCOUNT != value)
                    _MONTH_PROCESSCOUNT = value;
            }
        }
        private Nullable<int> _PERIOD_ENDCOUNT;

        [DataMember]
        public Nullable<int> PERIOD_ENDCOUNT
        {
            get { return _PERIOD_ENDCOUNT; }
            set
            {
                if (_PERIOD_ENDCOUNT != value)
                    _PERIOD_ENDCOUNT = value;
            }
        }
        private Nullable<int> _MONTH_ENDCOUNT;

        [DataMember]
        public Nullable<int> MONTH_ENDCOUNT
        {
            get { return _MONTH_ENDCOUNT; }
            set
            {
                if (_MONTH_ENDCOUNT != value)
                    _MONTH_ENDCOUNT = value;
            }
        }

        /// <summary>
        /// Unlike the other members, this is an auto-property with no comparison guard and no
        /// initializer, so it is null until assigned. Callers must check for null before iterating,
        /// and a setter replaces the whole list reference rather than merging items.
        /// </summary>
        [DataMember]
        public List<LabelValueModel> approveSummaryList { get; set; }

    }
}
