/*
 * Defines a serializable record of fourteen nullable fields exposed through data-contract
 * properties. Nothing in the class derives AVGVEHICLE_COUNT, AVGSTAY_TIMES or RANK_NUM from
 * VEHICLE_COUNT, STAY_TIMES or STAY_TIMESCOUNT, so whoever fills an instance decides how these
 * values relate. A serializer reads and writes every value through the same compare-then-store
 * setters.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContractSerializer creates the object without running a constructor, so any default
    /// added as a field initializer would not apply to deserialized instances.
    /// </summary>
    [DataContract]
    public class BAYONETOWNERMONTH_AHModel
    {

        #region -- fields ------------------------------------------------------
        private int? _BAYONETOWNERMONTH_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private string _VEHICLE_TYPE;
        private string _LICENSE_PLATE;
        private int? _VEHICLE_COUNT;
        /// <summary>
        /// AVGVEHICLE_COUNT is int? while AVGSTAY_TIMES is double?. A fractional result assigned to
        /// the former must be cast, which truncates 2.9 to 2.
        /// </summary>
        private int? _AVGVEHICLE_COUNT;
        private double? _STAY_TIMES;
        /// <summary>
        /// STAY_TIMESCOUNT and STAY_TIMES are stored separately. Calling code that divides
        /// STAY_TIMES by STAY_TIMESCOUNT must check for null and zero: a null operand makes the
        /// lifted result null, and a zero divisor in double arithmetic gives infinity or NaN.
        /// </summary>
        private int? _STAY_TIMESCOUNT;
        private double? _AVGSTAY_TIMES;
        private int? _STATISTICS_MONTH;
        private long? _OPERATE_DATE;
        /// <summary>
        /// RANK_NUM is short?, which caps it at 32767. A larger rank cast from int wraps to a
        /// negative number in an unchecked context.
        /// </summary>
        private short? _RANK_NUM;
        #endregion
        #region -- 属性 ------------------------------------------------------

        /// <summary>
        /// BAYONETOWNERMONTH_ID
        /// </summary>		
        [DataMember]
        public int? BAYONETOWNERMONTH_ID
        {
            get { return _BAYONETOWNERMONTH_ID; }
            set
            {
                if (_BAYONETOWNERMONTH_ID != value) { _BAYONETOWNERMONTH_ID = value; }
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
                if (_SERVERPART_ID != value) { _SERVERPART_ID = value; }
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
                if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; }
            }
        }

        /// <summary>
        /// SERVERPART_REGION
        /// </summary>		
        [DataMember]
        public string SERVERPART_REGION
        {
            get { return _SERVERPART_REGION; }
            set
            {
                if (_SERVERPART_REGION != value) { _SERVERPART_REGION = value; }
            }
        }

        /// <summary>
        /// VEHICLE_TYPE
        /// </summary>		
        [DataMember]
        public string VEHICLE_TYPE
        {
            get { return _VEHICLE_TYPE; }
            set
            {
                if (_VEHICLE_TYPE != value) { _VEHICLE_TYPE = value; }
            }
        }

        /// <summary>
        /// LICENSE_PLATE
        /// </summary>		
        [DataMember]
        public string LICENSE_PLATE
        {
            get { return _LICENSE_PLATE; }
            set
            {
                if (_LICENSE_PLATE != value) { _LICENSE_PLATE = value; }
            }
        }

        /// <summary>
        /// VEHICLE_COUNT
        /// </summary>		
        [DataMember]
        public int? VEHICLE_COUNT
        {
            get { return _VEHICLE_COUNT; }
            set
            {
                // Under the lifted comparison, null versus 0 counts as a change, so the setter
                // stores 0 and later reads of VEHICLE_COUNT return 0 rather than null.
                if (_VEHICLE_COUNT != value) { _VEHICLE_COUNT = value; }
            }
        }

        /// <summary>
        /// AVGVEHICLE_COUNT
        /// </summary>		
        [DataMember]
        public int? AVGVEHICLE_COUNT
        {
            get { return _AVGVEHICLE_COUNT; }
            set
            {
                if (_AVGVEHICLE_COUNT != value) { _AVGVEHICLE_COUNT = value; }
            }
        }

        /// <summary>
        /// STAY_TIMES
        /// </summary>		
        [DataMember]
        public double? STAY_TIMES
        {
            get { return _STAY_TIMES; }
            set
            {
                if (_STAY_TIMES != value) { _STAY_TIMES = value; }
            }
        }

        /// <summary>
        /// STAY_TIMESCOUNT
        /// </summary>		
        [DataMember]
        public int? STAY_TIMESCOUNT
        {
            get { return _STAY_TIMESCOUNT; }
            set
            {
                if (_STAY_TIMESCOUNT != value) { _STAY_TIMESCOUNT = value; }
            }
        }

        /// <summary>
        /// AVGSTAY_TIMES
        /// </summary>		
        [DataMember]
        public double? AVGSTAY_TIMES
        {
            get { return _AVGSTAY_TIMES; }
            set
            {
                if (_AVGSTAY_TIMES != value) { _AVGSTAY_TIMES = value; }
            }
        }

        /// <summary>
        /// STATISTICS_MONTH
        /// </summary>		
        [DataMember]
        public int? STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                // STATISTICS_MONTH is a plain int? with no range check, so any value the caller
                // supplies is stored and serialized as given.
                if (_STATISTICS_MONTH != value) { _STATISTICS_MONTH = value; }
            }
        }

        /// <summary>
        /// OPERATE_DATE
        /// </summary>		
        [DataMember]
        public long? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value) { _OPERATE_DATE = value; }
            }
        }

        /// <summary>
        /// RANK_NUM
        /// </summary>		
        [DataMember]
        public short? RANK_NUM
        {
            get { return _RANK_NUM; }
            set
            {
                // Like every setter here, this one writes only its own backing field, so the order
                // in which properties are assigned does not matter.
                if (_RANK_NUM != value) { _RANK_NUM = value; }
            }
        }



        #endregion



    }
}
