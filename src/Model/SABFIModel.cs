/*
 * Extends the profit-contribution model with a region ID and a region name. It inherits every base
 * property and uses the same store-only-when-different setters.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class SABFIModel : PROFITCONTRIBUTEModel
    {
        private int? _SPREGIONTYPE_ID;
        /// <summary>
        /// 归属区域
        /// </summary>
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            set { if (_SPREGIONTYPE_ID != value) { _SPREGIONTYPE_ID = value; } }
            get { return _SPREGIONTYPE_ID; }
        }
        /// <summary>
        /// The region name is a separate string, and nothing keeps it in step with SPREGIONTYPE_ID.
        /// </summary>
        private string _SPREGIONTYPE_NAME;
        /// <summary>
        /// 区域名称
        /// </summary>
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            set { if (_SPREGIONTYPE_NAME != value) { _SPREGIONTYPE_NAME = value; } }
            get { return _SPREGIONTYPE_NAME; }
        }
    }
}
