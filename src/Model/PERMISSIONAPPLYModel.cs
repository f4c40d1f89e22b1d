/*
 * Holds one permission application as a data contract. It carries applicant phone, name, id card
 * and password; LEGAL_PERSON details; businessman, taxpayer and bank details; owner unit,
 * serverpart and the applied shop name; staff; APPOVED id, name, info and date; TIME_EFFICIENCY;
 * source platform; state; and a list of APPLYAPPROVEModel items. Thirty-three private fields are
 * exposed through [DataMember] properties with compare-then-assign setters. Two more members,
 * PendState and approveList, are plain auto-properties and are also serialized. Every date here is
 * held as a string, and the class neither validates input nor keeps related ids and names in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContract makes serialization opt-in, so the two auto-properties at the end are included
    /// only because they also carry [DataMember].
    /// </summary>
    [DataContract]
    public class PERMISSIONAPPLYModel
    {
        private Nullable<int> _PERMISSIONAPPLY_ID;
        /// <summary>
        /// PERMISSIONAPPLY_TYPE, SOURCE_PLATFORM and PERMISSIONAPPLY_STATE are Int16, limited to
        /// -32768..32767. This class assigns no meaning to their values.
        /// </summary>
        private Nullable<Int16> _PERMISSIONAPPLY_TYPE;
        /// <summary>
        /// Phone numbers and id card text are strings, so leading zeros and plus signs survive
        /// serialization unchanged. No length or pattern is checked.
        /// </summary>
        private string _USER_MOBILEPHONE;
        private string _USER_NAME;
        private string _PERMISSIONAPPLY_DATE;
        private string _PERMISSIONAPPLY_REASON;
        private string _LEGAL_PERSON;
        private string _LEGAL_MOBILEPHONE;
        private string _USER_IDCARD;
        /// <summary>
        /// USER_PASSWORD is a [DataMember] like the rest, so it is written into every serialized
        /// copy of the object. This class does not hash or mask it.
        /// </summary>
        private string _USER_PASSWORD;
        private Nullable<int> _BUSINESSMAN_ID;
        private string _BUSINESSMAN_NAME;
        /// <summary>
        /// TAXPAYER_IDENTIFYCODE, BANK_NAME and BANK_ACCOUNT are free strings. Leading zeros and
        /// separators are kept because nothing converts them to numbers.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        private string _BANK_NAME;
        private string _BANK_ACCOUNT;
        private Nullable<int> _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private Nullable<int> _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _APPLYSHOP_NAME;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        private string _OPERATE_DATE;
        /// <summary>
        /// APPOVED_ID, APPOVED_NAME, APPOVED_INFO and APPOVED_DATE are separate fields. Setting the
        /// id fills neither the name nor the date, so callers have to set them together.
        /// </summary>
        private Nullable<int> _APPOVED_ID;
        private string _APPOVED_NAME;
        private string _APPOVED_INFO;
        private string _APPOVED_DATE;
        /// <summary>
        /// TIME_EFFICIENCY is the only double in the class; its setter shows how NaN and signed
        /// zero behave.
        /// </summary>
        private Nullable<double> _TIME_EFFICIENCY;
        private Nullable<Int16> _SOURCE_PLATFORM;
        private Nullable<Int16> _PERMISSIONAPPLY_STATE;
        private string _PERMISSIONAPPLY_DESC;
        private string _IDENTITY_CODE;
        /// <summary>
        /// SERVERPART_IDS holds ids as one string next to the single SERVERPART_ID. This class does
        /// not keep the two in agreement.
        /// </summary>
        private string _SERVERPART_IDS;
        /// <summary>
        /// With no Name or Order set, each property serializes under its own upper-case name, in
        /// alphabetical order. Renaming a property therefore renames its element.
        /// </summary>
        [DataMember()]
        public Nullable<int> PERMISSIONAPPLY_ID
        {
            get
            {
                return _PERMISSIONAPPLY_ID;
            }
            set
            {
                // The write happens only when the value or HasValue changes. Stored null and new 0
                // give equal defaults but different HasValue, so 0 is stored.
                if (((_PERMISSIONAPPLY_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLY_ID.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLY_ID = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> PERMISSIONAPPLY_TYPE
        {
            get
            {
                return _PERMISSIONAPPLY_TYPE;
            }
            set
            {
                if (((_PERMISSIONAPPLY_TYPE.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLY_TYPE.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLY_TYPE = value;
                }
            }
        }

        [DataMember()]
        public string USER_MOBILEPHONE
        {
            get
            {
                return _USER_MOBILEPHONE;
            }
            set
            {
                // String != compares content, so an existing instance with equal text is kept.
                // Null and "" differ and replace each other.
                if ((_USER_MOBILEPHONE != value))
                {
                    _USER_MOBILEPHONE = value;
                }
            }
        }

        [DataMember()]
        public string USER_NAME
        {
            get
            {
                return _USER_NAME;
            }
            set
            {
                if ((_USER_NAME != value))
                {
                    _USER_NAME = value;
                }
            }
        }

        /// <summary>
        /// The date strings compare and sort only as text, so two equal times written in different
        /// formats count as different and are stored.
        /// </summary>
        [DataMember()]
        public string PERMISSIONAPPLY_DATE
        {
            get
            {
                return _PERMISSIONAPPLY_DATE;
            }
            set
            {
                if ((_PERMISSIONAPPLY_DATE != value))
                {
                    _PERMISSIONAPPLY_DATE = value;
                }
            }
        }

        [DataMember()]
        public string PERMISSIONAPPLY_REASON
        {
            get
            {
                return _PERMISSIONAPPLY_REASON;
            }
            set
            {
                if ((_PERMISSIONAPPLY_REASON != value))
                {
                    _PERMISSIONAPPLY_REASON = value;
                }
            }
        }

        [DataMember()]
        public string LEGAL_PERSON
        {
            get
            {
                return _LEGAL_PERSON;
            }
            set
            {
                if ((_LEGAL_PERSON != value))
                {
                    _LEGAL_PERSON = value;
                }
            }
        }

        [DataMember()]
        public string LEGAL_MOBILEPHONE
        {
            get
            {
                return _LEGAL_MOBILEPHONE;
            }
            set
            {
                if ((_LEGAL_MOBILEPHONE != value))
                {
                    _LEGAL_MOBILEPHONE = value;
                }
            }
        }

        [DataMember()]
        public string USER_IDCARD
        {
            get
            {
                return _USER_IDCARD;
            }
            set
            {
                if ((_USER_IDCARD != value))
                {
                    _USER_IDCARD = value;
                }
            }
        }

        [DataMember()]
        public string USER_PASSWORD
        {
            get
            {
                return _USER_PASSWORD;
            }
            set
            {
                if ((_USER_PASSWORD != value))
                {
                    _USER_PASSWORD = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> BUSINESSMAN_ID
        {
            get
            {
                return _BUSINESSMAN_ID;
            }
            set
            {
                if (((_BUSINESSMAN_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_BUSINESSMAN_ID.HasValue == value.HasValue)) == false)
                {
                    _BUSINESSMAN_ID = value;
                }
            }
        }

        [DataMember()]
        public string BUSINESSMAN_NAME
        {
            get
            {
                return _BUSINESSMAN_NAME;
            }
            set
            {
                if ((_BUSINESSMAN_NAME != value))
                {
                    _BUSINESSMAN_NAME = value;
                }
            }
        }

        [DataMember()]
        public string TAXPAYER_IDENTIFYCODE
        {
            get
            {
                return _TAXPAYER_IDENTIFYCODE;
            }
            set
            {
                if ((_TAXPAYER_IDENTIFYCODE != value))
                {
                    _TAXPAYER_IDENTIFYCODE = value;
                }
            }
        }

        [DataMember()]
        public string BANK_NAME
        {
            get
            {
                return _BANK_NAME;
            }
            set
            {
                if ((_BANK_NAME != value))
                {
                    _BANK_NAME = value;
                }
            }
        }

        [DataMember()]
        public string BANK_ACCOUNT
        {
            get
            {
                return _BANK_ACCOUNT;
            }
            set
            {
                if ((_BANK_ACCOUNT != value))
                {
                    _BANK_ACCOUNT = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return _OWNERUNIT_ID;
            }
            set
            {
                if (((_OWNERUNIT_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_OWNERUNIT_ID.HasValue == value.HasValue)) == false)
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        [DataMember()]
        public string OWNERUNIT_NAME
        {
            get
            {
                return _OWNERUNIT_NAME;
            }
            set
            {
                if ((_OWNERUNIT_NAME != value))
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SERVERPART_ID
        {
            get
            {
                return _SERVERPART_ID;
            }
            set
            {
                if (((_SERVERPART_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_SERVERPART_ID.HasValue == value.HasValue)) == false)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPART_NAME
        {
            get
            {
                return _SERVERPART_NAME;
            }
            set
            {
                if ((_SERVERPART_NAME != value))
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

        [DataMember()]
        public string APPLYSHOP_NAME
        {
            get
            {
                return _APPLYSHOP_NAME;
            }
            set
            {
                if ((_APPLYSHOP_NAME != value))
                {
                    _APPLYSHOP_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return _STAFF_ID;
            }
            set
            {
                if (((_STAFF_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_STAFF_ID.HasValue == value.HasValue)) == false)
                {
                    _STAFF_ID = value;
                }
            }
        }

        [DataMember()]
        public string STAFF_NAME
        {
            get
            {
                return _STAFF_NAME;
            }
            set
            {
                if ((_STAFF_NAME != value))
                {
                    _STAFF_NAME = value;
                }
            }
        }

        /// <summary>
        /// OPERATE_DATE is a string here but a nullable DateTime in PERMISSIONAPPLYDETAILModel, so
        /// copying between the two needs an explicit format and parse.
        /// </summary>
        [DataMember()]
        public string OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                if ((_OPERATE_DATE != value))
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> APPOVED_ID
        {
            get
            {
                return _APPOVED_ID;
            }
            set
            {
                if (((_APPOVED_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_APPOVED_ID.HasValue == value.HasValue)) == false)
                {
                    _APPOVED_ID = value;
                }
            }
        }

        [DataMember()]
        public string APPOVED_NAME
        {
            get
            {
                return _APPOVED_NAME;
            }
            set
            {
                if ((_APPOVED_NAME != value))
                {
                    _APPOVED_NAME = value;
                }
            }
        }

        [DataMember()]
        public string APPOVED_INFO
        {
            get
            {
                return _APPOVED_INFO;
            }
            set
            {
                if ((_APPOVED_INFO != value))
                {
                    _APPOVED_INFO = value;
                }
            }
        }

        [DataMember()]
        public string APPOVED_DATE
        {
            get
            {
                return _APPOVED_DATE;
            }
            set
            {
                if ((_APPOVED_DATE != value))
                {
                    _APPOVED_DATE = value;
                }
            }
        }

        [DataMember()]
        public Nullable<double> TIME_EFFICIENCY
        {
            get
            {
                return _TIME_EFFICIENCY;
            }
            set
            {
                // For a double, NaN == NaN is false, so assigning NaN is always stored. -0.0 ==
                // 0.0 is true, so assigning -0.0 over a stored 0.0 keeps the 0.0.
                if (((_TIME_EFFICIENCY.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_TIME_EFFICIENCY.HasValue == value.HasValue)) == false)
                {
                    _TIME_EFFICIENCY = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> SOURCE_PLATFORM
        {
            get
            {
                return _SOURCE_PLATFORM;
            }
            set
            {
                if (((_SOURCE_PLATFORM.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_SOURCE_PLATFORM.HasValue == value.HasValue)) == false)
                {
                    _SOURCE_PLATFORM = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> PERMISSIONAPPLY_STATE
        {
            get
            {
                return _PERMISSIONAPPLY_STATE;
            }
            set
            {
                // State changes use the same paired check. Stored 2 and new null compare 2 against
                // 0 and differ, so the state becomes null.
                if (((_PERMISSIONAPPLY_STATE.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLY_STATE.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLY_STATE = value;
                }
            }
        }

        [DataMember()]
        public string PERMISSIONAPPLY_DESC
        {
            get
            {
                return _PERMISSIONAPPLY_DESC;
            }
            set
            {
                if ((_PERMISSIONAPPLY_DESC != value))
                {
                    _PERMISSIONAPPLY_DESC = value;
                }
            }
        }

        [DataMember()]
        public string IDENTITY_CODE
        {
            get
            {
                return _IDENTITY_CODE;
            }
            set
            {
                if ((_IDENTITY_CODE != value))
                {
                    _IDENTITY_CODE = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPART_IDS
        {
            get
            {
                return _SERVERPART_IDS;
            }
            set
            {
                if ((_SERVERPART_IDS != value))
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

        /// <summary>
        /// PendState is a plain int with no guard in its setter. It is 0 until set and cannot be
        /// null, and a serialized form that lacks it deserializes to 0. It is independent of
        /// PERMISSIONAPPLY_STATE, so setting one leaves the other unchanged.
        /// </summary>
        [DataMember()]
        public int PendState { get; set; }

        /// <summary>
        /// approveList stays null unless it is assigned or deserialized, so readers must check for
        /// null before iterating. The list is held by reference, so changes made through the getter
        /// affect this object.
        /// </summary>
        [DataMember()]
        public List<APPLYAPPROVEModel> approveList { get; set; }
    }
}
