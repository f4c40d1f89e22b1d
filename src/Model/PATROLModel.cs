/*
 * Defines a data-contract record for a patrol, holding ids, names, dates, a route, completion and
 * state codes, missed-location data, a type, and staff and operator details. Several concepts
 * appear twice, as a nullable int and as a string with an _IDS or plural name; the class keeps no
 * link between such pairs. Dates and date bounds are stored as strings and never parsed here, so
 * their format is whatever the caller supplies. Each property is marked as a data member over a
 * private field, and each setter writes only when the new value differs from the stored one.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContractAttribute]
    public class PATROLModel
    {

        /// <summary>
        /// All value-type fields are nullable, so a freshly constructed model reports null for
        /// every number instead of 0.
        /// </summary>
        private System.Nullable<int> _PATROL_ID;

        /// <summary>
        /// Stored independently of _PATROL_ID; setting one never updates the other, so a caller can
        /// fill either or both.
        /// </summary>
        private string _PATROL_IDS;

        private System.Nullable<int> _SPREGIONTYPE_ID;

        /// <summary>
        /// Paired with _SPREGIONTYPE_ID in the same way as the patrol ids; neither is derived from
        /// the other.
        /// </summary>
        private string _SPREGIONTYPE_IDS;

        /// <summary>
        /// Held as a string, not System.Guid, so no parsing or validation happens on assignment.
        /// </summary>
        private string _PATROL_GUID;

        /// <summary>
        /// The name is carried alongside the id rather than looked up, so the two can disagree if
        /// only one is set.
        /// </summary>
        private string _SPREGIONTYPE_NAME;

        private System.Nullable<int> _SERVERPART_ID;

        /// <summary>
        /// Another string counterpart to a nullable id, with no sync between them.
        /// </summary>
        private string _SERVERPART_IDS;

        private string _SERVERPART_NAME;

        private string _SERVERPART_REGION;

        private string _PATROL_PERSON;

        /// <summary>
        /// Stored as text; comparing or sorting patrols by this field orders them lexically, not by
        /// date.
        /// </summary>
        private string _PATROL_DATE;

        /// <summary>
        /// Start and end bounds are independent strings; nothing checks that start comes before end
        /// or that either is set.
        /// </summary>
        private string _PATROL_DATE_Start;

        private string _PATROL_DATE_End;

        private System.Nullable<int> _PATROL_ROUTE;

        /// <summary>
        /// A nullable int whose codes are not defined in this class; null and 0 are distinct
        /// states.
        /// </summary>
        private System.Nullable<int> _COMPLETE_STATE;

        /// <summary>
        /// Missed location and missed count are set separately, so the count is not computed from
        /// the location text.
        /// </summary>
        private string _MISSED_LOCATION;

        private System.Nullable<int> _MISSED_COUNT;

        private System.Nullable<int> _PATROL_TYPE;

        /// <summary>
        /// String counterpart of _PATROL_TYPE, unsynchronised like the other plural or _IDS fields.
        /// </summary>
        private string _PATROL_TYPES;

        private System.Nullable<int> _PATROL_STATE;

        /// <summary>
        /// Staff id and staff name are separate fields; setting the id does not fill in the name.
        /// </summary>
        private System.Nullable<int> _PATROL_STAFFID;

        private string _PATROL_STAFFNAME;

        /// <summary>
        /// Operation date is another string date, distinct from _PATROL_DATE, with no ordering
        /// enforced between them.
        /// </summary>
        private string _PATROL_OPERATEDATE;

        private string _PATROL_DESC;

        /// <summary>
        /// The serialized element name comes from the property name, so renaming a property changes
        /// what external callers send and receive.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_ID
        {
            get
            {
                return this._PATROL_ID;
            }
            set
            {
                // Nullable<int>.Equals treats two nulls or two equal numbers as the same, so such
                // an assignment leaves the field untouched.
                if ((this._PATROL_ID.Equals(value) != true))
                {
                    this._PATROL_ID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_IDS
        {
            get
            {
                return this._PATROL_IDS;
            }
            set
            {
                // Reference comparison for strings: an equal-text but separate instance is still
                // assigned, which does not change the visible value.
                if ((object.ReferenceEquals(this._PATROL_IDS, value) != true))
                {
                    this._PATROL_IDS = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> SPREGIONTYPE_ID
        {
            get
            {
                return this._SPREGIONTYPE_ID;
            }
            set
            {
                if ((this._SPREGIONTYPE_ID.Equals(value) != true))
                {
                    this._SPREGIONTYPE_ID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string SPREGIONTYPE_IDS
        {
            get
            {
                return this._SPREGIONTYPE_IDS;
            }
            set
            {
                if ((object.ReferenceEquals(this._SPREGIONTYPE_IDS, value) != true))
                {
                    this._SPREGIONTYPE_IDS = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_GUID
        {
            get
            {
                return this._PATROL_GUID;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_GUID, value) != true))
                {
                    this._PATROL_GUID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string SPREGIONTYPE_NAME
        {
            get
            {
                return this._SPREGIONTYPE_NAME;
            }
            set
            {
                if ((object.ReferenceEquals(this._SPREGIONTYPE_NAME, value) != true))
                {
                    this._SPREGIONTYPE_NAME = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if ((this._SERVERPART_ID.Equals(value) != true))
                {
                    this._SERVERPART_ID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }
            set
            {
                if ((object.ReferenceEquals(this._SERVERPART_IDS, value) != true))
                {
                    this._SERVERPART_IDS = value;

                }
            }
        }
        [DataMemberAttribute()]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if ((object.ReferenceEquals(this._SERVERPART_NAME, value) != true))
                {
                    this._SERVERPART_NAME = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string SERVERPART_REGION
        {
            get
            {
                return this._SERVERPART_REGION;
            }
            set
            {
                if ((object.ReferenceEquals(this._SERVERPART_REGION, value) != true))
                {
                    this._SERVERPART_REGION = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_PERSON
        {
            get
            {
                return this._PATROL_PERSON;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_PERSON, value) != true))
                {
                    this._PATROL_PERSON = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_DATE
        {
            get
            {
                return this._PATROL_DATE;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_DATE, value) != true))
                {
                    this._PATROL_DATE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_DATE_Start
        {
            get
            {
                return this._PATROL_DATE_Start;
            }
            set
            {
                // No date parsing on assignment; an empty or malformed string is stored exactly as
                // given.
                if ((object.ReferenceEquals(this._PATROL_DATE_Start, value) != true))
                {
                    this._PATROL_DATE_Start = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_DATE_End
        {
            get
            {
                return this._PATROL_DATE_End;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_DATE_End, value) != true))
                {
                    this._PATROL_DATE_End = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_ROUTE
        {
            get
            {
                return this._PATROL_ROUTE;
            }
            set
            {
                if ((this._PATROL_ROUTE.Equals(value) != true))
                {
                    this._PATROL_ROUTE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> COMPLETE_STATE
        {
            get
            {
                return this._COMPLETE_STATE;
            }
            set
            {
                // Assigning null after a numeric state clears it, since null differs from any
                // number under Nullable.Equals.
                if ((this._COMPLETE_STATE.Equals(value) != true))
                {
                    this._COMPLETE_STATE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string MISSED_LOCATION
        {
            get
            {
                return this._MISSED_LOCATION;
            }
            set
            {
                if ((object.ReferenceEquals(this._MISSED_LOCATION, value) != true))
                {
                    this._MISSED_LOCATION = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> MISSED_COUNT
        {
            get
            {
                return this._MISSED_COUNT;
            }
            set
            {
                // Any int is accepted, including negatives; the model places no range on the
                // count.
                if ((this._MISSED_COUNT.Equals(value) != true))
                {
                    this._MISSED_COUNT = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_TYPE
        {
            get
            {
                return this._PATROL_TYPE;
            }
            set
            {
                if ((this._PATROL_TYPE.Equals(value) != true))
                {
                    this._PATROL_TYPE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_TYPES
        {
            get
            {
                return this._PATROL_TYPES;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_TYPES, value) != true))
                {
                    this._PATROL_TYPES = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_STATE
        {
            get
            {
                return this._PATROL_STATE;
            }
            set
            {
                if ((this._PATROL_STATE.Equals(value) != true))
                {
                    this._PATROL_STATE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_STAFFID
        {
            get
            {
                return this._PATROL_STAFFID;
            }
            set
            {
                // Follows the same value-equality guard as the other nullable ints.
                if ((this._PATROL_STAFFID.Equals(value) != true))
                {
                    this._PATROL_STAFFID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_STAFFNAME
        {
            get
            {
                return this._PATROL_STAFFNAME;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_STAFFNAME, value) != true))
                {
                    this._PATROL_STAFFNAME = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_OPERATEDATE
        {
            get
            {
                return this._PATROL_OPERATEDATE;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_OPERATEDATE, value) != true))
                {
                    this._PATROL_OPERATEDATE = value;

                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_DESC
        {
            get
            {
                return this._PATROL_DESC;
            }
            set
            {
                // The description is the last data member; like every string here it is stored
                // without trimming or length checks.
                if ((object.ReferenceEquals(this._PATROL_DESC, value) != true))
                {
                    this._PATROL_DESC = value;

                }
            }
        }
    }
}
