/*
 * Carries one audit-task record between layers as a plain data contract. Each nullable field sits
 * behind a property whose setter stores the incoming value only when it differs from the current
 * one, and whose getter returns the field. No member reads or updates another, so the start and
 * end dates, the duration, the count and the interval stay independent, and the caller must keep
 * them consistent. There is no constructor logic, so a new instance starts with every member null.
 */
using System;
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContractSerializer writes only the members marked DataMember and uses each property name
    /// as the element name. No Order is given, so they are emitted alphabetically, and the private
    /// backing fields are not serialized on their own. On read, any member absent from the input
    /// stays null because none is marked required.
    /// </summary>
    [DataContract]
    public class AUDITTASKSModel
    {
        /// <summary>
        /// Nullable, so an unset identifier can be told apart from zero. Under lifted comparison
        /// the setter guard sees null != 5 as true and null != null as false, so setting 0 on a new
        /// instance does store it.
        /// </summary>
        private int? _AUDITTASKS_ID;
        [DataMember]
        public int? AUDITTASKS_ID
        {
            set
            {
                // The guard only skips an assignment that would store an equal value, so after any
                // set the getter returns the value last passed in, or one equal to it.
                if (this._AUDITTASKS_ID != value)
                {
                    this._AUDITTASKS_ID = value;
                }
            }
            get { return _AUDITTASKS_ID; }
        }
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        /// <summary>
        /// String != compares contents ordinally, so "AB" and "ab" count as different and each is
        /// stored. A new string with the same characters fails the guard, and the existing
        /// reference is kept.
        /// </summary>
        private string _SERVERPARTCODE;
        [DataMember]
        public string SERVERPARTCODE
        {
            set
            {
                if (this._SERVERPARTCODE != value)
                {
                    this._SERVERPARTCODE = value;
                }
            }
            get { return _SERVERPARTCODE; }
        }
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        private int? _SERVERPARTSHOP_ID;
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        private string _SHOPCODE;
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (this._SHOPCODE != value)
                {
                    this._SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }
        private string _SHOPNAME;
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        private string _BUSINESSTYPE;
        [DataMember]
        public string BUSINESSTYPE
        {
            set
            {
                if (this._BUSINESSTYPE != value)
                {
                    this._BUSINESSTYPE = value;
                }
            }
            get { return _BUSINESSTYPE; }
        }
        private string _BUSINESSTYPE_NAME;
        [DataMember]
        public string BUSINESSTYPE_NAME
        {
            set
            {
                if (this._BUSINESSTYPE_NAME != value)
                {
                    this._BUSINESSTYPE_NAME = value;
                }
            }
            get { return _BUSINESSTYPE_NAME; }
        }
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Setting a Utc value with the
        /// same ticks as a stored Local value therefore fails the guard, and the stored Local value
        /// is kept, Kind included.
        /// </summary>
        private DateTime? _AUDITTASKS_STARTDATE;
        [DataMember]
        public DateTime? AUDITTASKS_STARTDATE
        {
            set
            {
                if (this._AUDITTASKS_STARTDATE != value)
                {
                    this._AUDITTASKS_STARTDATE = value;
                }
            }
            get { return _AUDITTASKS_STARTDATE; }
        }
        /// <summary>
        /// Nothing here checks that this date falls on or after AUDITTASKS_STARTDATE, so an end
        /// before the start is stored as given.
        /// </summary>
        private DateTime? _AUDITTASKS_ENDDATE;
        [DataMember]
        public DateTime? AUDITTASKS_ENDDATE
        {
            set
            {
                if (this._AUDITTASKS_ENDDATE != value)
                {
                    this._AUDITTASKS_ENDDATE = value;
                }
            }
            get { return _AUDITTASKS_ENDDATE; }
        }
        /// <summary>
        /// Not computed from the start and end dates; setting either date leaves this value
        /// unchanged.
        /// </summary>
        private double? _AUDITTASKS_DURATION;
        [DataMember]
        public double? AUDITTASKS_DURATION
        {
            set
            {
                // Double != treats NaN as unequal to itself, so a NaN is always reassigned. By
                // contrast, 0.0 and -0.0 compare equal, so a -0.0 set after 0.0 leaves 0.0 stored.
                if (this._AUDITTASKS_DURATION != value)
                {
                    this._AUDITTASKS_DURATION = value;
                }
            }
            get { return _AUDITTASKS_DURATION; }
        }
        private int? _AUDITTASKS_COUNT;
        [DataMember]
        public int? AUDITTASKS_COUNT
        {
            set
            {
                if (this._AUDITTASKS_COUNT != value)
                {
                    this._AUDITTASKS_COUNT = value;
                }
            }
            get { return _AUDITTASKS_COUNT; }
        }
        private double? _AUDITTASKS_INTERVAL;
        [DataMember]
        public double? AUDITTASKS_INTERVAL
        {
            set
            {
                if (this._AUDITTASKS_INTERVAL != value)
                {
                    this._AUDITTASKS_INTERVAL = value;
                }
            }
            get { return _AUDITTASKS_INTERVAL; }
        }
        /// <summary>
        /// This class applies no range check or mapping to these short codes, so any value a short
        /// can hold, or null, is accepted and serialized as is.
        /// </summary>
        private short? _AUDITTASKS_TYPE;
        [DataMember]
        public short? AUDITTASKS_TYPE
        {
            set
            {
                if (this._AUDITTASKS_TYPE != value)
                {
                    this._AUDITTASKS_TYPE = value;
                }
            }
            get { return _AUDITTASKS_TYPE; }
        }
        private short? _AUDITTASKS_FIRSTTIME;
        [DataMember]
        public short? AUDITTASKS_FIRSTTIME
        {
            set
            {
                if (this._AUDITTASKS_FIRSTTIME != value)
                {
                    this._AUDITTASKS_FIRSTTIME = value;
                }
            }
            get { return _AUDITTASKS_FIRSTTIME; }
        }
        private short? _AUDITTASKS_SECONDTIME;
        [DataMember]
        public short? AUDITTASKS_SECONDTIME
        {
            set
            {
                if (this._AUDITTASKS_SECONDTIME != value)
                {
                    this._AUDITTASKS_SECONDTIME = value;
                }
            }
            get { return _AUDITTASKS_SECONDTIME; }
        }
        private short? _AUDITTASKS_THIRDTIME;
        [DataMember]
        public short? AUDITTASKS_THIRDTIME
        {
            set
            {
                if (this._AUDITTASKS_THIRDTIME != value)
                {
                    this._AUDITTASKS_THIRDTIME = value;
                }
            }
            get { return _AUDITTASKS_THIRDTIME; }
        }
        private short? _AUDITTASKS_ISVALID;
        [DataMember]
        public short? AUDITTASKS_ISVALID
        {
            set
            {
                if (this._AUDITTASKS_ISVALID != value)
                {
                    this._AUDITTASKS_ISVALID = value;
                }
            }
            get { return _AUDITTASKS_ISVALID; }
        }
        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }
        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
            get { return _STAFF_ID; }
        }
        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get { return _STAFF_NAME; }
        }
        private string _AUDITTASKS_DESC;
        [DataMember]
        public string AUDITTASKS_DESC
        {
            set
            {
                if (this._AUDITTASKS_DESC != value)
                {
                    this._AUDITTASKS_DESC = value;
                }
            }
            get { return _AUDITTASKS_DESC; }
        }
    }

}
