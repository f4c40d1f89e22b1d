/*
 * Carries four nullable values through data-contract serialization; each property stores into its
 * own private field only when the new value differs, and returns that field unchanged.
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
    /// ControlModel   
    /// </summary>
    [DataContract]
    public class ControlModel {

        #region Model
        /// <summary>
        /// Null means never set; deserializing a message that lacks an element leaves the field
        /// null, since IsRequired is not set.
        /// </summary>
        private int? _CONTROL_ID;
        private int? _DATATYPE_VALUE;
        private string _DATATYPE_NAME;
        private short? _UPLOAD_STATE;
        /// <summary>
        /// CONTROL_ID
        /// </summary>
        [DataMember]
        public int? CONTROL_ID {
            // For int?, null != null is false, so setting null over null skips the store, while
            // setting 5 over null stores 5.
            set {
                if (_CONTROL_ID != value) {
                    _CONTROL_ID = value;
                }
            }
            get {
                return _CONTROL_ID;
            }
        }
        /// <summary>
        /// DATATYPE_VALUE
        /// </summary>
        [DataMember]
        public int? DATATYPE_VALUE {
            set {
                if (_DATATYPE_VALUE != value) {
                    _DATATYPE_VALUE = value;
                }
            }
            get {
                return _DATATYPE_VALUE;
            }
        }
        /// <summary>
        /// DATATYPE_NAME
        /// </summary>
        [DataMember]
        public string DATATYPE_NAME {
            // String != compares contents case-sensitively, so "" set over null is stored and an
            // empty name stays distinct from null.
            set {
                if (_DATATYPE_NAME != value) {
                    _DATATYPE_NAME = value;
                }
            }
            get {
                return _DATATYPE_NAME;
            }
        }
        /// <summary>
        /// UPLOAD_STATE
        /// </summary>
        [DataMember]
        public short? UPLOAD_STATE {
            // Accepts only short values; an int needs a cast from the caller, and an unchecked
            // (short)40000 wraps to -25536.
            set {
                if (_UPLOAD_STATE != value) {
                    _UPLOAD_STATE = value;
                }
            }
            get {
                return _UPLOAD_STATE;
            }
        }
        #endregion Model
    }
}
