/*
 * Describes one detail row of a permission application as a data contract. It holds the parent
 * PERMISSIONAPPLY_ID, a detail type, a user passport, SYSTEMROLE, PRODEFROLE, SERVERPART and
 * SERVERPARTSHOP entries as id-and-name pairs, and an operation time. Properties wrap private
 * fields and store through compare-then-assign setters, so after a set the held value equals the
 * assigned one. OPERATE_DATE is a nullable DateTime here, unlike the string OPERATE_DATE in
 * MESSAGEModel and PERMISSIONAPPLYModel, which changes both its serialized form and its equality
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class PERMISSIONAPPLYDETAILModel
    {
        private Nullable<int> _PERMISSIONAPPLYDETAIL_ID;
        /// <summary>
        /// PERMISSIONAPPLY_ID ties the row to a PERMISSIONAPPLYModel with the same id. Nothing here
        /// checks that the parent exists; PermissionProinstModel carries such rows alongside their
        /// parent.
        /// </summary>
        private Nullable<int> _PERMISSIONAPPLY_ID;
        /// <summary>
        /// This is an Int16, limited to -32768..32767. Null and 0 are kept apart by the setter's
        /// HasValue check.
        /// </summary>
        private Nullable<Int16> _PERMISSIONAPPLYDETAIL_TYPE;
        private string _USER_PASSPORT;
        /// <summary>
        /// The SYSTEMROLE, PRODEFROLE, SERVERPART and SERVERPARTSHOP members each pair an id with a
        /// name. The setters update them independently, so changing an id neither clears nor
        /// refreshes its name.
        /// </summary>
        private Nullable<int> _SYSTEMROLE_ID;
        private string _SYSTEMROLE_NAME;
        private Nullable<int> _PRODEFROLE_ID;
        private string _PRODEFROLE_NAME;
        private Nullable<int> _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private Nullable<int> _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// As a nullable DateTime, this is written by DataContractSerializer as an xs:dateTime
        /// value or as nil, not as free text.
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        [DataMember()]
        public Nullable<int> PERMISSIONAPPLYDETAIL_ID
        {
            get
            {
                return _PERMISSIONAPPLYDETAIL_ID;
            }
            set
            {
                // The write happens only when the value or HasValue differs. Example: stored 7 and
                // new null compare 7 against 0, so null is stored. Stored null and new null skip
                // the write.
                if (((_PERMISSIONAPPLYDETAIL_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLYDETAIL_ID.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLYDETAIL_ID = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> PERMISSIONAPPLY_ID
        {
            get
            {
                return _PERMISSIONAPPLY_ID;
            }
            set
            {
                if (((_PERMISSIONAPPLY_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLY_ID.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLY_ID = value;
                }
            }
        }

        [DataMember()]
        public Nullable<Int16> PERMISSIONAPPLYDETAIL_TYPE
        {
            get
            {
                return _PERMISSIONAPPLYDETAIL_TYPE;
            }
            set
            {
                if (((_PERMISSIONAPPLYDETAIL_TYPE.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PERMISSIONAPPLYDETAIL_TYPE.HasValue == value.HasValue)) == false)
                {
                    _PERMISSIONAPPLYDETAIL_TYPE = value;
                }
            }
        }

        [DataMember()]
        public string USER_PASSPORT
        {
            get
            {
                return _USER_PASSPORT;
            }
            set
            {
                // String != compares characters ordinally and is case-sensitive, so "A" replaces
                // "a". Equal text from another instance leaves the old instance in place.
                if ((_USER_PASSPORT != value))
                {
                    _USER_PASSPORT = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> SYSTEMROLE_ID
        {
            get
            {
                return _SYSTEMROLE_ID;
            }
            set
            {
                if (((_SYSTEMROLE_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_SYSTEMROLE_ID.HasValue == value.HasValue)) == false)
                {
                    _SYSTEMROLE_ID = value;
                }
            }
        }

        [DataMember()]
        public string SYSTEMROLE_NAME
        {
            get
            {
                return _SYSTEMROLE_NAME;
            }
            set
            {
                if ((_SYSTEMROLE_NAME != value))
                {
                    _SYSTEMROLE_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<int> PRODEFROLE_ID
        {
            get
            {
                return _PRODEFROLE_ID;
            }
            set
            {
                if (((_PRODEFROLE_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_PRODEFROLE_ID.HasValue == value.HasValue)) == false)
                {
                    _PRODEFROLE_ID = value;
                }
            }
        }

        [DataMember()]
        public string PRODEFROLE_NAME
        {
            get
            {
                return _PRODEFROLE_NAME;
            }
            set
            {
                if ((_PRODEFROLE_NAME != value))
                {
                    _PRODEFROLE_NAME = value;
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
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if (((_SERVERPARTSHOP_ID.GetValueOrDefault() == value.GetValueOrDefault())
                            && (_SERVERPARTSHOP_ID.HasValue == value.HasValue)) == false)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        [DataMember()]
        public string SERVERPARTSHOP_NAME
        {
            get
            {
                return _SERVERPARTSHOP_NAME;
            }
            set
            {
                if ((_SERVERPARTSHOP_NAME != value))
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }

        [DataMember()]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // This check differs from the other setters: it writes when exactly one side has a
                // value, or when both have values that differ. DateTime equality compares ticks
                // only and ignores Kind. So assigning 08:00 Utc over a stored 08:00 Local with the
                // same ticks keeps the Local value and its Kind.
                if (((_OPERATE_DATE.HasValue != value.HasValue)
                            || ((_OPERATE_DATE.HasValue == true && value.HasValue == true)
                            && (_OPERATE_DATE.Value != value.Value))))
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }
}
