/*
 * Holds fifteen nullable values for data-contract serialization: eleven strings, two DateTime?
 * stamps and two int? values. Each property writes its private field only when the incoming value
 * differs and reads it back unchanged. No member touches another, so values can be set in any
 * order and nothing is filled in automatically.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model {
    /// <summary>
    /// WINSYSTEMLOGModel   
    /// </summary>
    [DataContract]
    public class WINSYSTEMLOGModel {

        #region Model
        private int? _WINSYSTEMLOG_ID;
        /// <summary>
        /// LOG_EVENTID and LOG_INDEX are strings, so they compare and sort as text: ordinally "10"
        /// comes before "9", and "007" differs from "7".
        /// </summary>
        private string _LOG_EVENTID;
        private string _LOG_CATEGORY;
        private string _LOG_INDEX;
        private string _LOG_ENTRYTYPE;
        /// <summary>
        /// Neither timestamp is taken from the clock or from the other; CREATE_DATE stays null
        /// until a caller or the serializer sets it.
        /// </summary>
        private DateTime? _LOG_TIMEGENERATED;
        /// <summary>
        /// No length limit applies to LOG_MESSAGE or the other strings; whatever is assigned is
        /// held and serialized in full.
        /// </summary>
        private string _LOG_MESSAGE;
        /// <summary>
        /// SERVERPARTCODE, SHOPCODE and COMPUTERNAME are independent strings; nothing here checks
        /// that they agree with each other or with any other record.
        /// </summary>
        private string _SERVERPARTCODE;
        private string _SHOPCODE;
        private string _COMPUTERNAME;
        private string _ADMINNAME;
        private string _SERVERSEQUENCE;
        private DateTime? _CREATE_DATE;
        private string _WINSYSTEMLOG_DESC;
        /// <summary>
        /// DATASTATE is an int? whose values are not restricted here; any int, or null, is
        /// accepted.
        /// </summary>
        private int? _DATASTATE;
        /// <summary>
        /// WINSYSTEMLOG_ID
        /// </summary>
        [DataMember]
        public int? WINSYSTEMLOG_ID {
            // Lifted != on int? treats null as a value: 3 over null stores 3, null over 3 stores
            // null, and null over null skips the write with the same result.
            set {
                if (_WINSYSTEMLOG_ID != value) {
                    _WINSYSTEMLOG_ID = value;
                }
            }
            get {
                return _WINSYSTEMLOG_ID;
            }
        }
        /// <summary>
        /// LOG_EVENTID
        /// </summary>
        [DataMember]
        public string LOG_EVENTID {
            // Ordinal, case-sensitive string comparison decides the write, so "1000" over "1000"
            // is skipped while " 1000" with a leading space is stored.
            set {
                if (_LOG_EVENTID != value) {
                    _LOG_EVENTID = value;
                }
            }
            get {
                return _LOG_EVENTID;
            }
        }
        /// <summary>
        /// LOG_CATEGORY
        /// </summary>
        [DataMember]
        public string LOG_CATEGORY {
            set {
                if (_LOG_CATEGORY != value) {
                    _LOG_CATEGORY = value;
                }
            }
            get {
                return _LOG_CATEGORY;
            }
        }
        /// <summary>
        /// LOG_INDEX
        /// </summary>
        [DataMember]
        public string LOG_INDEX {
            set {
                if (_LOG_INDEX != value) {
                    _LOG_INDEX = value;
                }
            }
            get {
                return _LOG_INDEX;
            }
        }
        /// <summary>
        /// LOG_ENTRYTYPE
        /// </summary>
        [DataMember]
        public string LOG_ENTRYTYPE {
            set {
                if (_LOG_ENTRYTYPE != value) {
                    _LOG_ENTRYTYPE = value;
                }
            }
            get {
                return _LOG_ENTRYTYPE;
            }
        }
        /// <summary>
        /// LOG_TIMEGENERATED
        /// </summary>
        [DataMember]
        public DateTime? LOG_TIMEGENERATED {
            // DateTime equality ignores Kind, so assigning a Utc time with the same ticks as a
            // stored Unspecified one is skipped, leaving the Unspecified Kind in place.
            set {
                if (_LOG_TIMEGENERATED != value) {
                    _LOG_TIMEGENERATED = value;
                }
            }
            get {
                return _LOG_TIMEGENERATED;
            }
        }
        /// <summary>
        /// LOG_MESSAGE
        /// </summary>
        [DataMember]
        public string LOG_MESSAGE {
            set {
                if (_LOG_MESSAGE != value) {
                    _LOG_MESSAGE = value;
                }
            }
            get {
                return _LOG_MESSAGE;
            }
        }
        /// <summary>
        /// SERVERPARTCODE
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE {
            set {
                if (_SERVERPARTCODE != value) {
                    _SERVERPARTCODE = value;
                }
            }
            get {
                return _SERVERPARTCODE;
            }
        }
        /// <summary>
        /// SHOPCODE
        /// </summary>
        [DataMember]
        public string SHOPCODE {
            set {
                if (_SHOPCODE != value) {
                    _SHOPCODE = value;
                }
            }
            get {
                return _SHOPCODE;
            }
        }
        /// <summary>
        /// COMPUTERNAME
        /// </summary>
        [DataMember]
        public string COMPUTERNAME {
            set {
                if (_COMPUTERNAME != value) {
                    _COMPUTERNAME = value;
                }
            }
            get {
                return _COMPUTERNAME;
            }
        }
        /// <summary>
        /// ADMINNAME
        /// </summary>
        [DataMember]
        public string ADMINNAME {
            set {
                if (_ADMINNAME != value) {
                    _ADMINNAME = value;
                }
            }
            get {
                return _ADMINNAME;
            }
        }
        /// <summary>
        /// SERVERSEQUENCE
        /// </summary>
        [DataMember]
        public string SERVERSEQUENCE {
            set {
                if (_SERVERSEQUENCE != value) {
                    _SERVERSEQUENCE = value;
                }
            }
            get {
                return _SERVERSEQUENCE;
            }
        }
        /// <summary>
        /// CREATE_DATE
        /// </summary>
        [DataMember]
        public DateTime? CREATE_DATE {
            set {
                if (_CREATE_DATE != value) {
                    _CREATE_DATE = value;
                }
            }
            get {
                // Returns null when unset; HasValue separates that case from DateTime.MinValue,
                // which a non-nullable field would have held.
                return _CREATE_DATE;
            }
        }
        /// <summary>
        /// WINSYSTEMLOG_DESC
        /// </summary>
        [DataMember]
        public string WINSYSTEMLOG_DESC {
            set {
                if (_WINSYSTEMLOG_DESC != value) {
                    _WINSYSTEMLOG_DESC = value;
                }
            }
            get {
                return _WINSYSTEMLOG_DESC;
            }
        }
        /// <summary>
        /// DATASTATE
        /// </summary>
        [DataMember]
        public int? DATASTATE {
            set {
                if (_DATASTATE != value) {
                    _DATASTATE = value;
                }
            }
            // Null is serialized as an element marked nil, since EmitDefaultValue is left at true,
            // so the receiver sees the member present but empty.
            get {
                return _DATASTATE;
            }
        }
        #endregion Model
    }
}
