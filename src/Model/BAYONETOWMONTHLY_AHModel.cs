/*
 * Holds one record of eighteen nullable numbers, strings and a date, with no logic linking them.
 * Each public property reads and writes its own private field. [DataContract] together with
 * [DataMember] on every property makes all eighteen values part of the serialized form. Nothing
 * checks ranges or consistency between members.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// BAYONETOWMONTHLY_AHModel
    /// </summary>

    [DataContract]
    public class BAYONETOWMONTHLY_AHModel
    {
        /// <summary>
        /// The constructor is empty, so every field starts as null. DataContractSerializer does not
        /// run constructors when it rebuilds an instance, so defaults placed here would not apply
        /// to deserialized objects.
        /// </summary>
        public BAYONETOWMONTHLY_AHModel()
        { }
        #region Model
        private string _BAYONETOWMONTHLY_DESC;
        /// <summary>
        /// This month value is an int?, while CUSTOMERGROUP_AMOUNTModel.STATISTICS_MONTH is a
        /// string, so moving values between the two needs a conversion.
        /// </summary>
        private int? _STATISTICS_MONTH;
        private int? _AVGSTAY_TIMES;
        private int? _STAY_TIMESCOUNT;
        private int? _STAY_TIMES;
        private int? _AVGVEHICLE_COUNT;
        private int? _VEHICLE_COUNT;
        private string _LICENSE_PLATE;
        private string _VEHICLE_TYPE;
        private string _SERVERPART_REGION;
        private string _SERVERPART_NAME;
        private int? _SERVERPART_ID;
        private int? _BAYONETOWMONTHLY_ID;
        private int? _BAYONETOWMONTHLY_AH_ID;
        /// <summary>
        /// This is free text, and nothing parses it or compares it with BAYONETOWMONTHLY_AH_ID.
        /// </summary>
        private string _BAYONETOWMONTHLY_AH_IDS;
        private int? _BAYONETOWMONTHLY_AH_STATE;
        private string _BAYONETOWMONTHLY_AH_OPERATEDATE;
        /// <summary>
        /// With no Name given, the serialized element name is the property name itself, so renaming
        /// a property changes the wire format. With no Order given, DataContractSerializer writes
        /// members alphabetically rather than in declaration order.
        /// </summary>
        [DataMember]
        public string BAYONETOWMONTHLY_DESC
        {
            // The inequality test only skips assigning an equal value. No event is raised, so the
            // outcome matches a plain assignment. For strings, != compares contents, and null
            // always differs from any non-null string.
            set { if (_BAYONETOWMONTHLY_DESC != value) _BAYONETOWMONTHLY_DESC = value; }
            get { return _BAYONETOWMONTHLY_DESC; }
        }
        [DataMember]
        public int? STATISTICS_MONTH
        {
            // The comparison on int? is lifted: null != 5 is true and null != null is false.
            // Assigning null therefore clears a stored value, and assigning the same number leaves
            // the field untouched.
            set { if (_STATISTICS_MONTH != value) _STATISTICS_MONTH = value; }
            get { return _STATISTICS_MONTH; }
        }
        [DataMember]
        public int? AVGSTAY_TIMES
        {
            set { if (_AVGSTAY_TIMES != value) _AVGSTAY_TIMES = value; }
            get { return _AVGSTAY_TIMES; }
        }
        [DataMember]
        public int? STAY_TIMESCOUNT
        {
            set { if (_STAY_TIMESCOUNT != value) _STAY_TIMESCOUNT = value; }
            get { return _STAY_TIMESCOUNT; }
        }
        [DataMember]
        public int? STAY_TIMES
        {
            set { if (_STAY_TIMES != value) _STAY_TIMES = value; }
            get { return _STAY_TIMES; }
        }
        [DataMember]
        public int? AVGVEHICLE_COUNT
        {
            set { if (_AVGVEHICLE_COUNT != value) _AVGVEHICLE_COUNT = value; }
            get { return _AVGVEHICLE_COUNT; }
        }
        [DataMember]
        public int? VEHICLE_COUNT
        {
            set { if (_VEHICLE_COUNT != value) _VEHICLE_COUNT = value; }
            get { return _VEHICLE_COUNT; }
        }
        [DataMember]
        public string LICENSE_PLATE
        {
            set { if (_LICENSE_PLATE != value) _LICENSE_PLATE = value; }
            get { return _LICENSE_PLATE; }
        }
        [DataMember]
        public string VEHICLE_TYPE
        {
            set { if (_VEHICLE_TYPE != value) _VEHICLE_TYPE = value; }
            get { return _VEHICLE_TYPE; }
        }
        [DataMember]
        public string SERVERPART_REGION
        {
            set { if (_SERVERPART_REGION != value) _SERVERPART_REGION = value; }
            get { return _SERVERPART_REGION; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            set { if (_SERVERPART_NAME != value) _SERVERPART_NAME = value; }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            set { if (_SERVERPART_ID != value) _SERVERPART_ID = value; }
            get { return _SERVERPART_ID; }
        }
        [DataMember]
        public int? BAYONETOWMONTHLY_ID
        {
            set { if (_BAYONETOWMONTHLY_ID != value) _BAYONETOWMONTHLY_ID = value; }
            get { return _BAYONETOWMONTHLY_ID; }
        }
        [DataMember]
        public int? BAYONETOWMONTHLY_AH_ID
        {
            set { if (_BAYONETOWMONTHLY_AH_ID != value) _BAYONETOWMONTHLY_AH_ID = value; }
            get { return _BAYONETOWMONTHLY_AH_ID; }
        }
        [DataMember]
        public string BAYONETOWMONTHLY_AH_IDS
        {
            set { if (_BAYONETOWMONTHLY_AH_IDS != value) _BAYONETOWMONTHLY_AH_IDS = value; }
            get { return _BAYONETOWMONTHLY_AH_IDS; }
        }
        [DataMember]
        public int? BAYONETOWMONTHLY_AH_STATE
        {
            set { if (_BAYONETOWMONTHLY_AH_STATE != value) _BAYONETOWMONTHLY_AH_STATE = value; }
            get { return _BAYONETOWMONTHLY_AH_STATE; }
        }
        [DataMember]
        public string BAYONETOWMONTHLY_AH_OPERATEDATE
        {
            // This date is kept as a string beside the DateTime? OPERATION_DATE. Setting either
            // one never updates the other.
            set { if (_BAYONETOWMONTHLY_AH_OPERATEDATE != value) _BAYONETOWMONTHLY_AH_OPERATEDATE = value; }
            get { return _BAYONETOWMONTHLY_AH_OPERATEDATE; }
        }
        [DataMember]
        public DateTime? OPERATION_DATE
        {
            // The getter and setter use _OPERATION_DATE, which is declared below. Member order
            // inside a class has no effect in C#.
            get { return _OPERATION_DATE; }
            set { if (this._OPERATION_DATE != value) _OPERATION_DATE = value; }
        }
        /// <summary>
        /// The field has no [DataMember], so it is serialized only through the OPERATION_DATE
        /// property.
        /// </summary>
        private DateTime? _OPERATION_DATE;
        #endregion Model
    }
}
