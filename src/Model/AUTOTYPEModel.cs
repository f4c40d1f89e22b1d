/*
 * Carries one AUTOTYPE record across a DataContractSerializer boundary: each public property
 * marked DataMember is written and read by its name, while the private backing fields carry no
 * attribute and so never appear in the serialized form. Every property is a plain get/set pair
 * over its own field, with no validation, conversion or shared state, so properties can be set in
 * any order. ServerpartList nests a list of OWNERSERVERPARTModel records, so a serialized
 * AUTOTYPEModel forms a two-level tree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Name or Namespace given, the contract takes the class name and a namespace derived
    /// from the CLR namespace AlsaRen.Common.Model, and members without an Order are serialized
    /// alphabetically, so renaming the class, the namespace or any property changes what peers must
    /// send and expect.
    /// </summary>
    [DataContract]
    public class AUTOTYPEModel
    {
        /// <summary>
        /// Starts as null, so an AUTOTYPE_ID that is never assigned, or is absent from the incoming
        /// data, reads back as null rather than 0.
        /// </summary>
        private int? _AUTOTYPE_ID;
        [DataMember]
        public Nullable<System.Int32> AUTOTYPE_ID
        {
            get
            {
                return this._AUTOTYPE_ID;
            }
            // Every setter in this class follows the same shape: compare with the stored value and
            // assign only when it differs, with no other side effect, so after any set the
            // property always reads back exactly the value passed.
            set
            {
                // Nullable comparison is lifted: null to 5 assigns, 5 to 5 skips, 5 to null
                // assigns, and null to null skips because null != null is false.
                if ((this._AUTOTYPE_ID != value))
                {
                    this._AUTOTYPE_ID = value;
                }
            }
        }

        /// <summary>
        /// RTWECHATPUSH_ID is held as a separate nullable value; nothing in this class links it to
        /// AUTOTYPE_ID or checks it.
        /// </summary>
        private int? _RTWECHATPUSH_ID;
        [DataMember]
        public Nullable<System.Int32> RTWECHATPUSH_ID
        {
            get
            {
                return this._RTWECHATPUSH_ID;
            }
            set
            {
                if ((this._RTWECHATPUSH_ID != value))
                {
                    this._RTWECHATPUSH_ID = value;
                }
            }
        }

        /// <summary>
        /// The DataMember name is the property name, so this key is matched by exact spelling
        /// during deserialization.
        /// </summary>
        private int? _MEMBERSHIP_ID;
        [DataMember]
        public Nullable<System.Int32> MEMBERSHIP_ID
        {
            get
            {
                return this._MEMBERSHIP_ID;
            }
            set
            {
                if ((this._MEMBERSHIP_ID != value))
                {
                    this._MEMBERSHIP_ID = value;
                }
            }
        }

        /// <summary>
        /// Reference-type fields default to null, so every string property reads null until
        /// assigned.
        /// </summary>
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
                // For strings, != compares content with ordinal, case-sensitive rules rather than
                // references: replacing "abc" with a separate "abc" instance skips, while "abc" to
                // "ABC" assigns.
                if ((this._AUTOTYPE_NAME != value))
                {
                    this._AUTOTYPE_NAME = value;
                }
            }
        }

        /// <summary>
        /// Stored independently; nothing here checks AUTOTYPE_PID against AUTOTYPE_ID or any other
        /// record.
        /// </summary>
        private int? _AUTOTYPE_PID;
        [DataMember]
        public Nullable<System.Int32> AUTOTYPE_PID
        {
            get
            {
                return this._AUTOTYPE_PID;
            }
            set
            {
                if ((this._AUTOTYPE_PID != value))
                {
                    this._AUTOTYPE_PID = value;
                }
            }
        }

        private int? _AUTOTYPE_INDEX;
        [DataMember]
        public Nullable<System.Int32> AUTOTYPE_INDEX
        {
            get
            {
                return this._AUTOTYPE_INDEX;
            }
            set
            {
                if ((this._AUTOTYPE_INDEX != value))
                {
                    this._AUTOTYPE_INDEX = value;
                }
            }
        }

        private string _AUTOTYPE_STAFF;
        [DataMember]
        public string AUTOTYPE_STAFF
        {
            get
            {
                return this._AUTOTYPE_STAFF;
            }
            set
            {
                if ((this._AUTOTYPE_STAFF != value))
                {
                    this._AUTOTYPE_STAFF = value;
                }
            }
        }

        private string _AUTOTYPE_CODE;
        [DataMember]
        public string AUTOTYPE_CODE
        {
            get
            {
                return this._AUTOTYPE_CODE;
            }
            set
            {
                if ((this._AUTOTYPE_CODE != value))
                {
                    this._AUTOTYPE_CODE = value;
                }
            }
        }

        /// <summary>
        /// DateTime equality compares only ticks and ignores Kind, so setting a UTC value that has
        /// the same ticks as a stored Local value is skipped and the old Kind is kept.
        /// </summary>
        private DateTime? _AUTOTYPE_DATE;
        [DataMember]
        public Nullable<DateTime> AUTOTYPE_DATE
        {
            get
            {
                return this._AUTOTYPE_DATE;
            }
            set
            {
                if ((this._AUTOTYPE_DATE != value))
                {
                    this._AUTOTYPE_DATE = value;
                }
            }
        }

        /// <summary>
        /// An Int16 holds -32768 to 32767; no narrower range is enforced here, so any short value,
        /// or null, is stored.
        /// </summary>
        private short? _AUTOTYPE_VALID;
        [DataMember]
        public Nullable<System.Int16> AUTOTYPE_VALID
        {
            get
            {
                return this._AUTOTYPE_VALID;
            }
            set
            {
                if ((this._AUTOTYPE_VALID != value))
                {
                    this._AUTOTYPE_VALID = value;
                }
            }
        }

        /// <summary>
        /// AUTOTYPE_TYPEID and AUTOTYPE_TYPENAME are separate fields; setting one never updates the
        /// other.
        /// </summary>
        private short? _AUTOTYPE_TYPEID;
        [DataMember]
        public Nullable<System.Int16> AUTOTYPE_TYPEID
        {
            get
            {
                return this._AUTOTYPE_TYPEID;
            }
            set
            {
                if ((this._AUTOTYPE_TYPEID != value))
                {
                    this._AUTOTYPE_TYPEID = value;
                }
            }
        }

        private string _AUTOTYPE_TYPENAME;
        [DataMember]
        public string AUTOTYPE_TYPENAME
        {
            get
            {
                return this._AUTOTYPE_TYPENAME;
            }
            set
            {
                if ((this._AUTOTYPE_TYPENAME != value))
                {
                    this._AUTOTYPE_TYPENAME = value;
                }
            }
        }

        private int? _PROVINCE_CODE;
        [DataMember]
        public Nullable<System.Int32> PROVINCE_CODE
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
        /// <summary>
        /// Nullable&lt;int&gt; is the same type as int? used for the backing field; the two
        /// spellings compile identically.
        /// </summary>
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
        /// No default timestamp is supplied; ADDTIME stays null unless a caller or the serializer
        /// sets it.
        /// </summary>
        private DateTime? _ADDTIME;
        [DataMember]
        public Nullable<DateTime> ADDTIME
        {
            get
            {
                return this._ADDTIME;
            }
            set
            {
                if ((this._ADDTIME != value))
                {
                    this._ADDTIME = value;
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
        /// Like ADDTIME, this is only stored, never stamped with the current time by this class.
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
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        private string _AUTOTYPE_DESC;
        [DataMember]
        public string AUTOTYPE_DESC
        {
            get
            {
                return this._AUTOTYPE_DESC;
            }
            set
            {
                if ((this._AUTOTYPE_DESC != value))
                {
                    this._AUTOTYPE_DESC = value;
                }
            }
        }

        /// <summary>
        /// Auto-property with no initializer, so the list is null on a new object and also after
        /// deserialization when the data carries no ServerpartList; callers must check for null
        /// before adding or iterating.
        /// </summary>
        [DataMember]
        public List<OWNERSERVERPARTModel> ServerpartList { get; set; }
    }

    

}
