/*
 * Defines two data-contract types: MESSAGEModel holds one message with its type, title, content,
 * linked table, sender, recipient, dates and state fields, and MessageStateModel holds message
 * ids, a recipient id and a new state. Each value lives in a private backing field exposed by a
 * [DataMember] property. DataContractSerializer therefore writes and reads the properties under
 * their own names and, since no Order is given, emits them in alphabetical order. Every setter
 * compares before it stores, and after any set the held value equals the assigned one. Neither
 * type checks ranges or nulls, and neither links one field to another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContract makes serialization opt-in: only members marked [DataMember] take part, so a
    /// new property added without the attribute is left out of the serialized form.
    /// </summary>
    [DataContract]
    public class MESSAGEModel
    {
        /// <summary>
        /// All backing fields start as null, so an unset member is serialized as a nil element,
        /// because EmitDefaultValue keeps its default of true.
        /// </summary>
        private Nullable<int> _MESSAGE_ID;
        private Nullable<int> _MESSAGE_TYPE;
        private string _MESSAGE_TITLE;
        private string _MESSAGE_CONTENT;
        private Nullable<int> _TABLE_ID;
        private string _TABLE_NAME;
        private Nullable<int> _SENDSTAFF_ID;
        private string _SENDSTAFF_NAME;
        /// <summary>
        /// SEND_DATE and OPERATE_DATE are plain strings, so no format is enforced and the text
        /// comes back exactly as it was sent.
        /// </summary>
        private string _SEND_DATE;
        private Nullable<int> _RECSTAFF_ID;
        private string _RECSTAFF_NAME;
        /// <summary>
        /// MESSAGE_STATE is an Int16 and accepts only -32768..32767. It has the same width as
        /// MessageStateModel.messageState, so a state copied between the two needs no conversion.
        /// </summary>
        private Nullable<Int16> _MESSAGE_STATE;
        private string _OPERATE_DATE;
        private string _ACCEPT_CODE;
        private Nullable<int> _BUSINESSPROCESS_STATE;
        [DataMember()]
        public Nullable<int> MESSAGE_ID
        {
            get
            {
                return _MESSAGE_ID;
            }
            set
            {
                // Two nullables count as equal only when both the value and HasValue match.
                // Example: stored null and new 0 both give 0 from GetValueOrDefault, but HasValue
                // is false versus true, so 0 is stored. Stored 5 and new 5 skip the write.
                if (((_MESSAGE_ID.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_MESSAGE_ID.HasValue == value.HasValue)) == false)
                {
                    _MESSAGE_ID = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> MESSAGE_TYPE
        {
            get
            {
                return _MESSAGE_TYPE;
            }
            set
            {
                if (((_MESSAGE_TYPE.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_MESSAGE_TYPE.HasValue == value.HasValue)) == false)
                {
                    _MESSAGE_TYPE = value;
                }
            }
        }

        [DataMember()]
        public string MESSAGE_TITLE
        {
            get
            {
                return _MESSAGE_TITLE;
            }
            set
            {
                // String != compares content, not reference, so an equal string from another
                // instance leaves the old instance in place. Null and "" count as different, so ""
                // replaces null.
                if ((this._MESSAGE_TITLE != value))
                {
                    this._MESSAGE_TITLE = value;
                }
            }
        }

        [DataMember()]
        public string MESSAGE_CONTENT
        {
            get
            {
                return _MESSAGE_CONTENT;
            }
            set
            {
                if ((this._MESSAGE_CONTENT != value))
                {
                    this._MESSAGE_CONTENT = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> TABLE_ID
        {
            get
            {
                return _TABLE_ID;
            }
            set
            {
                if (((_TABLE_ID.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_TABLE_ID.HasValue == value.HasValue)) == false)
                {
                    _TABLE_ID = value;
                }
            }
        }

        [DataMember()]
        public string TABLE_NAME
        {
            get
            {
                return _TABLE_NAME;
            }
            set
            {
                if ((this._TABLE_NAME != value))
                {
                    this._TABLE_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SENDSTAFF_ID
        {
            get
            {
                return _SENDSTAFF_ID;
            }
            set
            {
                if (((_SENDSTAFF_ID.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_SENDSTAFF_ID.HasValue == value.HasValue)) == false)
                {
                    _SENDSTAFF_ID = value;
                }
            }
        }

        [DataMember()]
        public string SENDSTAFF_NAME
        {
            get
            {
                return _SENDSTAFF_NAME;
            }
            set
            {
                if ((this._SENDSTAFF_NAME != value))
                {
                    this._SENDSTAFF_NAME = value;
                }
            }
        }

        [DataMember()]
        public string SEND_DATE
        {
            get
            {
                return _SEND_DATE;
            }
            set
            {
                if ((this._SEND_DATE != value))
                {
                    this._SEND_DATE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> RECSTAFF_ID
        {
            get
            {
                return _RECSTAFF_ID;
            }
            set
            {
                if (((_RECSTAFF_ID.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_RECSTAFF_ID.HasValue == value.HasValue)) == false)
                {
                    _RECSTAFF_ID = value;
                }
            }
        }

        [DataMember()]
        public string RECSTAFF_NAME
        {
            get
            {
                return _RECSTAFF_NAME;
            }
            set
            {
                if ((this._RECSTAFF_NAME != value))
                {
                    this._RECSTAFF_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> MESSAGE_STATE
        {
            get
            {
                return _MESSAGE_STATE;
            }
            set
            {
                // The Int16 state uses the same paired check. A null assigned over a stored 0
                // differs in HasValue, so the null is stored.
                if (((_MESSAGE_STATE.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_MESSAGE_STATE.HasValue == value.HasValue)) == false)
                {
                    _MESSAGE_STATE = value;
                }
            }
        }

        [DataMember()]
        public string OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        [DataMember()]
        public string ACCEPT_CODE
        {
            get
            {
                return _ACCEPT_CODE;
            }
            set
            {
                if ((this._ACCEPT_CODE != value))
                {
                    this._ACCEPT_CODE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> BUSINESSPROCESS_STATE
        {
            get
            {
                return _BUSINESSPROCESS_STATE;
            }
            set
            {
                if (((_BUSINESSPROCESS_STATE.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_BUSINESSPROCESS_STATE.HasValue == value.HasValue)) == false)
                {
                    _BUSINESSPROCESS_STATE = value;
                }
            }
        }
    }

    /// <summary>
    /// Members here use camelCase, so the serialized element names are messageIds, recStaffId and
    /// messageState, unlike the upper-case names in MESSAGEModel.
    /// </summary>
    [DataContract]
    public class MessageStateModel
    {
        /// <summary>
        /// messageIds holds the ids as a single string. Nothing in this class splits or validates
        /// it, so its layout is set entirely by whoever builds and reads it.
        /// </summary>
        private string _messageIds;
        private Nullable<int> _recStaffId;
        private Nullable<Int16> _messageState;

        [DataMember()]
        public string messageIds
        {
            get
            {
                return _messageIds;
            }
            set
            {
                if ((this._messageIds != value))
                {
                    this._messageIds = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> recStaffId
        {
            get
            {
                return _recStaffId;
            }
            set
            {
                if (((_recStaffId.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_recStaffId.HasValue == value.HasValue)) == false)
                {
                    _recStaffId = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> messageState
        {
            get
            {
                return _messageState;
            }
            set
            {
                // Example: stored 1 and new null compare 1 against 0 and differ, so null is stored
                // and the state is cleared.
                if (((_messageState.GetValueOrDefault()
                            == value.GetValueOrDefault())
                            && (_messageState.HasValue == value.HasValue)) == false)
                {
                    _messageState = value;
                }
            }
        }
    }
}
