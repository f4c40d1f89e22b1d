/*
 * Extends BANKACCOUNTVERIFYModel with two int? indexes, a nullable start and end date, and three
 * strings ending in _IDS. Each value is a private field behind a property whose setter writes only
 * when the new value differs. Each of the seven properties declared here is a [DataMember] of a
 * [DataContract] class.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Under [DataContract], DataContractSerializer serializes only members marked [DataMember], so
    /// a property added here without that attribute is left out.
    /// </summary>
    [DataContract]
    public class BANKACCOUNTVERIFYExtendModel : BANKACCOUNTVERIFYModel
    {
        private System.Nullable<int> _SPREGIONTYPE_INDEX;
        private System.Nullable<int> _SERVERPART_INDEX;
        /// <summary>
        /// Nothing ties _StartDATE to _endDATE, so an end earlier than the start is stored as
        /// given, and so is either date left null.
        /// </summary>
        private System.Nullable<System.DateTime> _StartDATE;
        private System.Nullable<System.DateTime> _endDATE;

        [DataMember]
        public System.Nullable<int> SPREGIONTYPE_INDEX
        {
            get { return _SPREGIONTYPE_INDEX; }
            set
            {
                // Nullable != is lifted: null against 3 differs and assigns, while null against
                // null is equal and skips. Either way the field ends up equal to value.
                if (_SPREGIONTYPE_INDEX != value)
                {
                    _SPREGIONTYPE_INDEX = value;
                }
            }
        }
        [DataMember]
        public System.Nullable<int> SERVERPART_INDEX
        {
            get { return _SERVERPART_INDEX; }
            set
            {
                if (_SERVERPART_INDEX != value)
                {
                    _SERVERPART_INDEX = value;
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> StartDATE
        {
            get { return _StartDATE; }
            set
            {
                if (_StartDATE != value)
                {
                    _StartDATE = value;
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> EndDATE
        {
            get { return _endDATE; }
            set
            {
                if (_endDATE != value)
                {
                    _endDATE = value;
                }
            }
        }
        /// <summary>
        /// The _IDS strings are stored unparsed, and no separator or format is checked here.
        /// </summary>
        private string _SPREGIONTYPE_IDS;
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            get { return _SPREGIONTYPE_IDS; }
            set
            {
                if (_SPREGIONTYPE_IDS != value)
                {
                    _SPREGIONTYPE_IDS = value;
                }
            }
        }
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
        private string _SERVERPARTSHOP_IDS;
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get { return _SERVERPARTSHOP_IDS; }
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
        }
    }
}
