/*
 * Holds four nullable values, a record id, a CUSTOMTYPE id, a COMMODITY_BUSINESS id and an operate
 * date, each behind a setter that stores only when the value differs and raises nothing.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized; all four
    /// properties carry the mark, so all four are included.
    /// </summary>
    [DataContract]
    public class RTCUSTOMTYPEModel
    {
        private int? _RTCUSTOMTYPE_ID;
        [DataMember]
        public int? RTCUSTOMTYPE_ID
        {
            get { return _RTCUSTOMTYPE_ID; }
            set
            {
                if (_RTCUSTOMTYPE_ID != value)
                {
                    _RTCUSTOMTYPE_ID = value;
                }
            }
        }

        private int? _CUSTOMTYPE_ID;
        [DataMember]
        public int? CUSTOMTYPE_ID
        {
            get { return _CUSTOMTYPE_ID; }
            set
            {
                if (_CUSTOMTYPE_ID != value)
                {
                    _CUSTOMTYPE_ID = value;
                }
            }
        }

        private int? _COMMODITY_BUSINESS_ID;
        [DataMember]
        public int? COMMODITY_BUSINESS_ID
        {
            get { return _COMMODITY_BUSINESS_ID; }
            set
            {
                if (_COMMODITY_BUSINESS_ID != value)
                {
                    _COMMODITY_BUSINESS_ID = value;
                }
            }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so setting a UTC value with
                // the same ticks as a stored local one is skipped and the old Kind stays.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }
}
