/*
 * Carries one OWNERSERVERPART record across a DataContractSerializer boundary, with the same shape
 * as AUTOTYPEModel: each DataMember property is a get/set pair over one private nullable or string
 * field, with no validation or cross-field logic. Several keys also present on AUTOTYPEModel
 * (AUTOTYPE_ID, AUTOTYPE_NAME, PROVINCE_CODE, OWNERUNIT_ID, STAFF_ID) are held here as independent
 * copies, and any agreement between them comes only from whatever assigns them. ShopList nests a
 * list of OWNERSERVERPARTSHOPModel records one level further down.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The contract name is the class name and members serialize alphabetically unless an Order is
    /// given, so property renames alter the wire format.
    /// </summary>
    [DataContract]
    public class OWNERSERVERPARTModel
    {
        /// <summary>
        /// Null until assigned; a record with no OWNERSERVERPART_ID present in its data
        /// deserializes with null here.
        /// </summary>
        private int? _OWNERSERVERPART_ID;
        [DataMember]
        public Nullable<int> OWNERSERVERPART_ID
        {
            get
            {
                return this._OWNERSERVERPART_ID;
            }
            // Assignment happens only when the new value differs, and since nothing else runs, the
            // getter always returns the last value set.
            set
            {
                if ((this._OWNERSERVERPART_ID != value))
                {
                    this._OWNERSERVERPART_ID = value;
                }
            }
        }

        /// <summary>
        /// A plain copy of an AUTOTYPE key; changing an AUTOTYPEModel's AUTOTYPE_ID does not update
        /// this value on items in its ServerpartList.
        /// </summary>
        private int? _AUTOTYPE_ID;
        [DataMember]
        public Nullable<int> AUTOTYPE_ID
        {
            get
            {
                return this._AUTOTYPE_ID;
            }
            set
            {
                if ((this._AUTOTYPE_ID != value))
                {
                    this._AUTOTYPE_ID = value;
                }
            }
        }

        private string _AUTOTYPE_NAME;
        [DataMember]
        public string AUTOTYPE_NAME
        {
            get
            {
                return this._AUTOTYPE_NAME;
            }
            set
            {
                // Ordinal content comparison: an equal string skips the assignment, and a change
                // only in letter case assigns.
                if ((this._AUTOTYPE_NAME != value))
                {
                    this._AUTOTYPE_NAME = value;
                }
            }
        }

        private int? _PROVINCE_CODE;
        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return this._PROVINCE_CODE;
            }
            set
            {
                if ((this._PROVINCE_CODE != value))
                {
                    this._PROVINCE_CODE = value;
                }
            }
        }

        private int? _OWNERUNIT_ID;
        [DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return this._OWNERUNIT_ID;
            }
            set
            {
                if ((this._OWNERUNIT_ID != value))
                {
                    this._OWNERUNIT_ID = value;
                }
            }
        }

        private string _OWNERUNIT_NAME;
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get
            {
                return this._OWNERUNIT_NAME;
            }
            set
            {
                if ((this._OWNERUNIT_NAME != value))
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
        }

        /// <summary>
        /// Each of these integer keys accepts any int value or null with no range check.
        /// </summary>
        private int? _SERVERPART_HOSTID;
        [DataMember]
        public Nullable<int> SERVERPART_HOSTID
        {
            get
            {
                return this._SERVERPART_HOSTID;
            }
            set
            {
                if ((this._SERVERPART_HOSTID != value))
                {
                    this._SERVERPART_HOSTID = value;
                }
            }
        }

        /// <summary>
        /// PROVINCE_BUSINESSCODE is stored separately from PROVINCE_CODE; neither is derived from
        /// the other.
        /// </summary>
        private int? _PROVINCE_BUSINESSCODE;
        [DataMember]
        public Nullable<int> PROVINCE_BUSINESSCODE
        {
            get
            {
                return this._PROVINCE_BUSINESSCODE;
            }
            set
            {
                if ((this._PROVINCE_BUSINESSCODE != value))
                {
                    this._PROVINCE_BUSINESSCODE = value;
                }
            }
        }

        /// <summary>
        /// SERVERPART_ID and SERVERPART_CODE are independent fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if ((this._SERVERPART_ID != value))
                {
                    this._SERVERPART_ID = value;
                }
            }
        }

        private string _SERVERPART_CODE;
        [DataMember]
        public string SERVERPART_CODE
        {
            get
            {
                return this._SERVERPART_CODE;
            }
            set
            {
                if ((this._SERVERPART_CODE != value))
                {
                    this._SERVERPART_CODE = value;
                }
            }
        }

        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        private int? _STAFF_ID;
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return this._STAFF_ID;
            }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }

        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get
            {
                return this._STAFF_NAME;
            }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }

        /// <summary>
        /// DateTime equality ignores Kind, so a value with the same ticks but a different Kind is
        /// skipped and the earlier Kind remains.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return this._OPERATE_DATE;
            }
            set
            {
                // Lifted comparison: null to a date assigns, the same date skips, and null to null
                // skips.
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        private string _OWNERSERVERPART_DESC;
        [DataMember]
        public string OWNERSERVERPART_DESC
        {
            get
            {
                return this._OWNERSERVERPART_DESC;
            }
            set
            {
                if ((this._OWNERSERVERPART_DESC != value))
                {
                    this._OWNERSERVERPART_DESC = value;
                }
            }
        }

        /// <summary>
        /// Kept as one string; this class does no splitting or parsing of AUTOTYPE_IDS and does not
        /// reconcile it with AUTOTYPE_ID.
        /// </summary>
        private string _AUTOTYPE_IDS;
        [DataMember]
        public string AUTOTYPE_IDS
        {
            get
            {
                return this._AUTOTYPE_IDS;
            }
            set
            {
                if ((this._AUTOTYPE_IDS != value))
                {
                    this._AUTOTYPE_IDS = value;
                }
            }
        }

        /// <summary>
        /// Auto-property with no initializer, so it is null on a new object and stays null after
        /// deserialization when the data omits it.
        /// </summary>
        [DataMember]
        public List<OWNERSERVERPARTSHOPModel> ShopList { get; set; }
    }

}
