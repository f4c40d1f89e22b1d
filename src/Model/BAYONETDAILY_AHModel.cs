/*
 * Holds one row with a vehicle count and its place, region, direction type, vehicle type,
 * statistics date and operate date, as nullable values under data contract serialization. Each
 * [DataMember] property reads and writes a private backing field declared at the end of the class,
 * and assigns only when the value differs. Next to the single values, the class carries string
 * companions (SERVERPART_IDS, INOUT_TYPES, VEHICLE_TYPES) and a STATISTICS_DATE_Start and
 * STATISTICS_DATE_End pair, but it ties none of them to the single values. A new instance has
 * every member null.
 */
namespace AlsaRen.Common.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Only the [DataMember] properties are serialized, each under its own name since no Name is
    /// given; the backing fields are not.
    /// </summary>
    [DataContract]
    public class BAYONETDAILY_AHModel
    {
        #region 模型
        [DataMember]
        public int? BAYONETDAILY_ID
        {
            get
            {
                return this._BAYONETDAILY_ID;
            }
            set
            {
                if (this._BAYONETDAILY_ID != value)
                {
                    this._BAYONETDAILY_ID = value;
                }
            }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
        }
        [DataMember]
        public string SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }
        [DataMember]
        public string SERVERPART_REGION
        {
            get
            {
                return this._SERVERPART_REGION;
            }
            set
            {
                if (this._SERVERPART_REGION != value)
                {
                    this._SERVERPART_REGION = value;
                }
            }
        }
        /// <summary>
        /// A 16-bit integer, while INOUT_TYPES is text; neither one fills the other.
        /// </summary>
        [DataMember]
        public short? INOUT_TYPE
        {
            get
            {
                return this._INOUT_TYPE;
            }
            set
            {
                // Lifted comparison on short?: going from null to 1 assigns, and from 1 to 1 does
                // not.
                if (this._INOUT_TYPE != value)
                {
                    this._INOUT_TYPE = value;
                }
            }
        }
        [DataMember]
        public string INOUT_TYPES
        {
            get
            {
                return this._INOUT_TYPES;
            }
            set
            {
                if (this._INOUT_TYPES != value)
                {
                    this._INOUT_TYPES = value;
                }
            }
        }
        /// <summary>
        /// Text here, paired with VEHICLE_TYPES; the class neither splits nor joins them.
        /// </summary>
        [DataMember]
        public string VEHICLE_TYPE
        {
            get
            {
                return this._VEHICLE_TYPE;
            }
            set
            {
                if (this._VEHICLE_TYPE != value)
                {
                    this._VEHICLE_TYPE = value;
                }
            }
        }
        [DataMember]
        public string VEHICLE_TYPES
        {
            get
            {
                return this._VEHICLE_TYPES;
            }
            set
            {
                if (this._VEHICLE_TYPES != value)
                {
                    this._VEHICLE_TYPES = value;
                }
            }
        }
        /// <summary>
        /// Null means no count was set, which differs from 0. Adding a null int? to 5 with + gives
        /// null, so totals over rows need a choice for missing counts.
        /// </summary>
        [DataMember]
        public int? VEHICLE_COUNT
        {
            get
            {
                return this._VEHICLE_COUNT;
            }
            set
            {
                if (this._VEHICLE_COUNT != value)
                {
                    this._VEHICLE_COUNT = value;
                }
            }
        }
        /// <summary>
        /// Dates in this class are strings, so no format is enforced. Ordering them as strings
        /// matches date order only when all use the same zero-padded, year-first layout.
        /// </summary>
        [DataMember]
        public string STATISTICS_DATE
        {
            get
            {
                return this._STATISTICS_DATE;
            }
            set
            {
                if (this._STATISTICS_DATE != value)
                {
                    this._STATISTICS_DATE = value;
                }
            }
        }
        /// <summary>
        /// Not checked against STATISTICS_DATE_End or STATISTICS_DATE; any text is stored.
        /// </summary>
        [DataMember]
        public string STATISTICS_DATE_Start
        {
            get
            {
                return this._STATISTICS_DATE_Start;
            }
            set
            {
                if (this._STATISTICS_DATE_Start != value)
                {
                    this._STATISTICS_DATE_Start = value;
                }
            }
        }
        [DataMember]
        public string STATISTICS_DATE_End
        {
            get
            {
                return this._STATISTICS_DATE_End;
            }
            set
            {
                if (this._STATISTICS_DATE_End != value)
                {
                    this._STATISTICS_DATE_End = value;
                }
            }
        }
        /// <summary>
        /// Also plain text, with no parsing or check.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE
        {
            get
            {
                return this._OPERATE_DATE;
            }
            set
            {
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Fields start null, and each is touched only by its own property.
        /// </summary>
        private int? _BAYONETDAILY_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private short? _INOUT_TYPE;
        private string _INOUT_TYPES;
        private string _VEHICLE_TYPE;
        private string _VEHICLE_TYPES;
        private int? _VEHICLE_COUNT;
        private string _STATISTICS_DATE;
        private string _STATISTICS_DATE_Start;
        private string _STATISTICS_DATE_End;
        private string _OPERATE_DATE;
    }
}
