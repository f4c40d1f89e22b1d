/*
 * Shapes a check request: an effect date range and comma-separated id text, both held as strings,
 * plus a list of goods entries that each pair an int id with a name. Only the [DataMember]
 * properties of BidCheckReqModel are in its contract. Nothing here parses the dates or splits the
 * id list, so format checks fall to whatever reads the object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class BidCheckReqModel
    {
        /// <summary>
        /// 生效开始日期
        /// </summary>
        private string _EFFECT_STARTDATE;
        [DataMember]
        public string EFFECT_STARTDATE
        {
            get { return _EFFECT_STARTDATE; }
            set
            {
                if (_EFFECT_STARTDATE != value)
                {
                    _EFFECT_STARTDATE = value;
                }
            }
        }

        /// <summary>
        /// 生效结束日期
        /// </summary>
        private string _EFFECT_ENDDATE;
        [DataMember]
        public string EFFECT_ENDDATE
        {
            get { return _EFFECT_ENDDATE; }
            set
            {
                if (_EFFECT_ENDDATE != value)
                {
                    _EFFECT_ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// 多个类型以逗号隔开
        /// </summary>
        private string _SERVERPART_IDS;
        [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }
        /// <summary>
        /// 商品集合
        /// </summary>
        [DataMember]
        public List<BIDGOODSVMModel> GoodsList { get; set; }
    }

    /// <summary>
    /// Unlike BIDGOODSModel, SELLERCOMMODITY_ID here is a plain int, so an unset id reads as 0, not
    /// null.
    /// </summary>
    public class BIDGOODSVMModel
    {
        public int SELLERCOMMODITY_ID { set; get; }
        public string COMMODITY_NAME { set; get; }
    }


}
