/*
 * Shapes a check response: the same effect date range as the request, one product's int id and
 * name, and a list of outlet entries. The date properties use the compare-then-assign setter
 * pattern and the rest are auto-properties; both behave as plain storage. ServerpartList is null
 * until it is assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class BidCheckRspModel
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
        /// 商品ID
        /// </summary>
        [DataMember]
        public int SELLERCOMMODITY_ID { get; set; }

        /// <summary>
        /// 品名
        /// </summary>
        [DataMember]
        public string COMMODITY_NAME { get; set; }

        /// <summary>
        /// 店铺集合
        /// </summary>
        [DataMember]
        public List<ServerpartVMModel> ServerpartList { set; get; }
    }

    /// <summary>
    /// Has no [DataContract] attribute, and ServerpartId is a non-nullable int, so an unset entry
    /// reads as 0.
    /// </summary>
    public class ServerpartVMModel
    {
        /// <summary>
        /// 销售网点ID
        /// </summary>
        public int ServerpartId { set; get; }
        /// <summary>
        /// 网点名称
        /// </summary>
        public string ServerpartName { set; get; }
    }



}
