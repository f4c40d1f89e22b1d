/*
 * Defines a serializable record of eighteen nullable fields behind properties marked for
 * data-contract serialization, with no logic beyond storing and returning each value. Several
 * values that other models in this namespace keep as numbers are plain strings here, including
 * INOUT_TIME and the three STATISTICS_DATE fields. As a result no parsing or validation happens in
 * this class, and any format rules live with the code that fills it. The properties are
 * independent: setting one never touches another.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Data contract members without an Order are written after any base type members and in
    /// alphabetical order, so adding a property can change the element order in the output
    /// regardless of where it sits in the source.
    /// </summary>
    [DataContract]
    public class BAYONETModel
    {

        #region -- fields ------------------------------------------------------
        private int? _BAYONET_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private short? _INOUT_TYPE;
        /// <summary>
        /// INOUT_TYPES is a string stored alongside the short? INOUT_TYPE, and nothing here keeps
        /// the two consistent, since each setter writes only its own field.
        /// </summary>
        private string _INOUT_TYPES;
        private string _INOUT_TIME;
        private string _VEHICLE_TYPE;
        /// <summary>
        /// The same independence holds between VEHICLE_TYPE and VEHICLE_TYPES.
        /// </summary>
        private string _VEHICLE_TYPES;
        private string _LICENSE_PLATE;
        private double? _VEHICLE_SPEED;
        /// <summary>
        /// STAY_TIMES is int? here but double? in the other models in this namespace. Copying from
        /// them needs an explicit cast that truncates toward zero, so 12.7 becomes 12.
        /// </summary>
        private int? _STAY_TIMES;
        private string _STATISTICS_DATE;
        /// <summary>
        /// Start and End are separate strings with no check that one precedes the other. The
        /// serialized member names keep their exact mixed-case spelling.
        /// </summary>
        private string _STATISTICS_DATE_Start;
        private string _STATISTICS_DATE_End;
        private long? _OPERATE_DATE;
        private short? _BAYONET_STATUS;
        private string _BAYONET_DESC;
        #endregion
        #region -- 属性 ------------------------------------------------------

        /// <summary>
        /// BAYONET_ID
        /// </summary>		
        [DataMember]
        public int? BAYONET_ID
        {
            get { return _BAYONET_ID; }
            set
            {
                if (_BAYONET_ID != value) { _BAYONET_ID = value; }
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
        /// INOUT_TYPE
        /// </summary>		
        [DataMember]
        public short? INOUT_TYPE
        {
            get { return _INOUT_TYPE; }
            set
            {
                if (_INOUT_TYPE != value) { _INOUT_TYPE = value; }
            }
        }
        /// <summary>
        /// INOUT_TYPES
        /// </summary>		
        [DataMember]
        public string INOUT_TYPES
        {
            get { return _INOUT_TYPES; }
            set
            {
                if (_INOUT_TYPES != value) { _INOUT_TYPES = value; }
            }
        }
        /// <summary>
        /// INOUT_TIME
        /// </summary>		
        [DataMember]
        public string INOUT_TIME
        {
            get { return _INOUT_TIME; }
            set
            {
                // String != compares contents, not references, so assigning an equal but separate
                // string instance skips the assignment. Assigning null over a non-null value
                // stores null.
                if (_INOUT_TIME != value) { _INOUT_TIME = value; }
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
        /// VEHICLE_TYPES
        /// </summary>		
        [DataMember]
        public string VEHICLE_TYPES
        {
            get { return _VEHICLE_TYPES; }
            set
            {
                if (_VEHICLE_TYPES != value) { _VEHICLE_TYPES = value; }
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
        /// VEHICLE_SPEED
        /// </summary>		
        [DataMember]
        public double? VEHICLE_SPEED
        {
            get { return _VEHICLE_SPEED; }
            set
            {
                // VEHICLE_SPEED accepts any double, including negative values and NaN. Because NaN
                // compares unequal to itself, the assignment still runs.
                if (_VEHICLE_SPEED != value) { _VEHICLE_SPEED = value; }
            }
        }

        /// <summary>
        /// STAY_TIMES
        /// </summary>		
        [DataMember]
        public int? STAY_TIMES
        {
            get { return _STAY_TIMES; }
            set
            {
                if (_STAY_TIMES != value) { _STAY_TIMES = value; }
            }
        }

        /// <summary>
        /// STATISTICS_DATE
        /// </summary>		
        [DataMember]
        public string STATISTICS_DATE
        {
            get { return _STATISTICS_DATE; }
            set
            {
                if (_STATISTICS_DATE != value) { _STATISTICS_DATE = value; }
            }
        }

        /// <summary>
        /// STATISTICS_DATE_Start
        /// </summary>		
        [DataMember]
        public string STATISTICS_DATE_Start
        {
            get { return _STATISTICS_DATE_Start; }
            set
            {
                if (_STATISTICS_DATE_Start != value) { _STATISTICS_DATE_Start = value; }
            }
        }
        /// <summary>
        /// STATISTICS_DATE_End
        /// </summary>		
        [DataMember]
        public string STATISTICS_DATE_End
        {
            get { return _STATISTICS_DATE_End; }
            set
            {
                if (_STATISTICS_DATE_End != value) { _STATISTICS_DATE_End = value; }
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
        /// BAYONET_STATUS
        /// </summary>		
        [DataMember]
        public short? BAYONET_STATUS
        {
            get { return _BAYONET_STATUS; }
            set
            {
                // BAYONET_STATUS is short?, so a status computed as an int must be cast before
                // assignment. That cast wraps silently outside -32768 to 32767 when unchecked.
                if (_BAYONET_STATUS != value) { _BAYONET_STATUS = value; }
            }
        }

        /// <summary>
        /// BAYONET_DESC
        /// </summary>		
        [DataMember]
        public string BAYONET_DESC
        {
            get { return _BAYONET_DESC; }
            set
            {
                // When a serialized payload omits this or any other member, the deserializer
                // leaves the field at null rather than failing, because no member is marked
                // IsRequired.
                if (_BAYONET_DESC != value) { _BAYONET_DESC = value; }
            }
        }



        #endregion



    }
}
