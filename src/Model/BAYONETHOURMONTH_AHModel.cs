/*
 * Defines a serializable record of thirteen nullable fields, each exposed through a property
 * marked for data-contract serialization. No method reads or combines the values, so the class
 * only carries data between the code that fills it and a serializer or caller. Every property uses
 * a private backing field and a setter that stores the incoming value only when it differs. All
 * fields start as null, so an unset property stays distinguishable from zero.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Name or Namespace set, the contract name comes from the class name and the contract
    /// namespace from the CLR namespace, so renaming or moving the class changes what peers must
    /// send and receive.
    /// </summary>
    [DataContract]
    public class BAYONETHOURMONTH_AHModel
    {

        #region -- fields ------------------------------------------------------
        /// <summary>
        /// The fields carry no DataMember attribute, so the serializer reaches them only through
        /// the properties, and deserialization runs each setter.
        /// </summary>
        private int? _BAYONETHOURMONTH_ID;
        private short? _DATA_TYPE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private short? _INOUT_TYPE;
        private string _VEHICLE_TYPE;
        private int? _VEHICLE_COUNT;
        private double? _STAY_TIMES;
        private int? _STATISTICS_MONTH;
        private short? _STATISTICS_HOUR;
        private short? _STATISTICS_DAYS;
        private long? _OPERATE_DATE;
        #endregion
        #region -- 属性 ------------------------------------------------------

        /// <summary>
        /// BAYONETHOURMONTH_ID
        /// </summary>		
        [DataMember]
        public int? BAYONETHOURMONTH_ID
        {
            get { return _BAYONETHOURMONTH_ID; }
            set
            {
                // The lifted != on int? treats two nulls as equal and null versus any number as
                // different. Setting null over 5 stores null, while null over null skips the
                // assignment; either way the field afterwards equals value.
                if (_BAYONETHOURMONTH_ID != value) { _BAYONETHOURMONTH_ID = value; }
            }
        }

        /// <summary>
        /// DATA_TYPE
        /// </summary>		
        [DataMember]
        public short? DATA_TYPE
        {
            get { return _DATA_TYPE; }
            set
            {
                if (_DATA_TYPE != value) { _DATA_TYPE = value; }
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
                // short? holds -32768 to 32767, and an int must be cast to assign it. In the
                // default unchecked context, 40000 cast to short becomes -25536 before this setter
                // ever sees it.
                if (_INOUT_TYPE != value) { _INOUT_TYPE = value; }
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
        /// VEHICLE_COUNT
        /// </summary>		
        [DataMember]
        public int? VEHICLE_COUNT
        {
            get { return _VEHICLE_COUNT; }
            set
            {
                if (_VEHICLE_COUNT != value) { _VEHICLE_COUNT = value; }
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
                // For double? the comparison follows IEEE rules, so NaN never equals itself and
                // assigning NaN always takes the assignment branch.
                if (_STAY_TIMES != value) { _STAY_TIMES = value; }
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
                if (_STATISTICS_MONTH != value) { _STATISTICS_MONTH = value; }
            }
        }

        /// <summary>
        /// STATISTICS_HOUR
        /// </summary>		
        [DataMember]
        public short? STATISTICS_HOUR
        {
            get { return _STATISTICS_HOUR; }
            set
            {
                if (_STATISTICS_HOUR != value) { _STATISTICS_HOUR = value; }
            }
        }

        /// <summary>
        /// STATISTICS_DAYS
        /// </summary>		
        [DataMember]
        public short? STATISTICS_DAYS
        {
            get { return _STATISTICS_DAYS; }
            set
            {
                // No range check is made on this or any other value, so a caller may store any
                // short, including negatives.
                if (_STATISTICS_DAYS != value) { _STATISTICS_DAYS = value; }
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
                // long? is the widest numeric field here, and copying it into an int needs an
                // explicit cast that drops the high bits when unchecked.
                if (_OPERATE_DATE != value) { _OPERATE_DATE = value; }
            }
        }



        #endregion



    }
}
