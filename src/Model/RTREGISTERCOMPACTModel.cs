/*
 * Holds four nullable int values for data-contract serialization; each setter stores into its
 * private field when the incoming value differs, each getter returns that field, and no property
 * depends on another, so they may be set in any order.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model {
    /// <summary>
    /// RTREGISTERCOMPACTModel   
    /// </summary>
    [DataContract]
    public class RTREGISTERCOMPACTModel {

        #region Model
        /// <summary>
        /// Alphabetical member order puts PROVINCE_CODE first on the wire, then REGISTERCOMPACT_ID,
        /// RTREGISTERCOMPACT_ID and SERVERPART_ID.
        /// </summary>
        private int? _RTREGISTERCOMPACT_ID;
        private int? _REGISTERCOMPACT_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// As an int?, PROVINCE_CODE cannot keep leading zeros: a code given as 0042 in text is
        /// held as 42.
        /// </summary>
        private int? _PROVINCE_CODE;
        /// <summary>
        /// RTREGISTERCOMPACT_ID
        /// </summary>
        [DataMember]
        public int? RTREGISTERCOMPACT_ID {
            set {
                if (_RTREGISTERCOMPACT_ID != value) {
                    _RTREGISTERCOMPACT_ID = value;
                }
            }
            get {
                return _RTREGISTERCOMPACT_ID;
            }
        }
        /// <summary>
        /// REGISTERCOMPACT_ID
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID {
            set {
                if (_REGISTERCOMPACT_ID != value) {
                    _REGISTERCOMPACT_ID = value;
                }
            }
            get {
                return _REGISTERCOMPACT_ID;
            }
        }
        /// <summary>
        /// SERVERPART_ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID {
            set {
                if (_SERVERPART_ID != value) {
                    _SERVERPART_ID = value;
                }
            }
            // Returns null when never set or when a message carried a nil element; HasValue tells
            // that case apart from 0.
            get {
                return _SERVERPART_ID;
            }
        }
        /// <summary>
        /// PROVINCE_CODE
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE {
            set {
                if (_PROVINCE_CODE != value) {
                    _PROVINCE_CODE = value;
                }
            }
            get {
                return _PROVINCE_CODE;
            }
        }
        #endregion Model
    }
}
