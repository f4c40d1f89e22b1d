/*
 * Defines a serializable record of twelve nullable fields behind data-contract properties, whose
 * setters store a value only when it differs from the current one. It matches
 * BAYONETOWNERMONTH_AHModel except for the name of its id field and an int? STATISTICS_DATE in
 * place of STATISTICS_MONTH. It also has no AVGVEHICLE_COUNT or RANK_NUM. The two classes share no
 * base type, so values move between them only by copying each property.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Contract member names come from property names, so the id here serializes as
    /// BAYONETOWNER_ID, and a value written under BAYONETOWNERMONTH_ID does not fill it.
    /// </summary>
    [DataContract]
    public class BAYONETOWNER_AHModel
    {

        #region -- fields ------------------------------------------------------
        private int? _BAYONETOWNER_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPART_REGION;
        private string _VEHICLE_TYPE;
        private string _LICENSE_PLATE;
        private int? _VEHICLE_COUNT;
        private double? _STAY_TIMES;
        /// <summary>
        /// STATISTICS_DATE is int? here but a string in BAYONETModel, so moving a value between
        /// them needs parsing or formatting by the caller. int.Parse throws on text that is not a
        /// whole number.
        /// </summary>
        private int? _STATISTICS_DATE;
        private long? _OPERATE_DATE;
        /// <summary>
        /// AVGSTAY_TIMES is declared after OPERATE_DATE, but with no Order on the members the
        /// serialized element order is alphabetical, not declaration order.
        /// </summary>
        private double? _AVGSTAY_TIMES;
        private int? _STAY_TIMESCOUNT;
        #endregion
        #region -- 属性 ------------------------------------------------------

        /// <summary>
        /// BAYONETOWNER_ID
        /// </summary>		
        [DataMember]
        public int? BAYONETOWNER_ID
        {
            get { return _BAYONETOWNER_ID; }
            set
            {
                if (_BAYONETOWNER_ID != value) { _BAYONETOWNER_ID = value; }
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
                // A plain double converts implicitly to double?, so callers need no cast here,
                // unlike the int? fields when the source value is a double.
                if (_STAY_TIMES != value) { _STAY_TIMES = value; }
            }
        }

        /// <summary>
        /// STATISTICS_DATE
        /// </summary>		
        [DataMember]
        public int? STATISTICS_DATE
        {
            get { return _STATISTICS_DATE; }
            set
            {
                if (_STATISTICS_DATE != value) { _STATISTICS_DATE = value; }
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
        /// STAY_TIMESCOUNT
        /// </summary>		
        [DataMember]
        public int? STAY_TIMESCOUNT
        {
            get { return _STAY_TIMESCOUNT; }
            set
            {
                // Setting this to null after a number stores null, because the lifted comparison
                // reports null and 3 as different.
                if (_STAY_TIMESCOUNT != value) { _STAY_TIMESCOUNT = value; }
            }
        }



        #endregion



    }
}
