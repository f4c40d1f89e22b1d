/*
 * Describes one module entry as a data-contract object: nullable ID, a SYSTEMMENU_ID of the same
 * type as the menu model's key, type, name, order index, GUID string, URL, icon, status, staff,
 * operate date and description. SYSTEMMENUModel holds a list of these, so serializing a menu
 * writes each module through these same DataMember properties. Each setter assigns only when the
 * new value differs from the stored one. It uses lifted != for int?, string comparison for text,
 * and an explicit HasValue test for short? and DateTime?.
 */
using System;

namespace AlsaRen.Common.Model
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class SYSTEMMODULEModel
    {
        /// <summary>
        /// The constructor is empty, so all fields start null, including SYSTEMMODULE_GUID; no
        /// identifier is generated here, so any GUID value must come from the caller or the
        /// serialized data.
        /// </summary>
        public SYSTEMMODULEModel()
        {
        }

        private int? _SYSTEMMODULE_ID;
        /// <summary>
        /// SYSTEMMENU_ID is just a stored int?; nothing here checks that a menu with this ID
        /// exists, or that a module placed in a menu's SystemModuleList carries that menu's ID.
        /// </summary>
        private int? _SYSTEMMENU_ID;
        private short? _SYSTEMMODULE_TYPE;
        private string _SYSTEMMODULE_NAME;
        private int? _SYSTEMMODULE_INDEX;
        /// <summary>
        /// The GUID is held as a string with no format check, so malformed text is stored as is,
        /// and the setter's string comparison treats "ABC" and "abc" as different values.
        /// </summary>
        private string _SYSTEMMODULE_GUID;
        private string _SYSTEMMODULE_URL;
        private string _SYSTEMMODULE_ICO;
        private short? _SYSTEMMODULE_STATUS;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _SYSTEMMODULE_DESC;

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMODULE_ID
        {
            get { return this._SYSTEMMODULE_ID; }
            set
            {
                if ((this._SYSTEMMODULE_ID != value))
                {
                    this._SYSTEMMODULE_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMENU_ID
        {
            get { return this._SYSTEMMENU_ID; }
            set
            {
                if ((this._SYSTEMMENU_ID != value))
                {
                    this._SYSTEMMENU_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public Int16? SYSTEMMODULE_TYPE
        {
            get { return this._SYSTEMMODULE_TYPE; }
            set
            {
                // This is the written-out form of lifted != for short?. Stored 1 and incoming 1
                // skips the write; stored 1 and incoming 2 assigns; stored null and incoming 0
                // assigns because the HasValue flags differ, so 0 is never confused with null.
                if (((this._SYSTEMMODULE_TYPE.HasValue
                            && (value.HasValue && (this._SYSTEMMODULE_TYPE.Value != value.Value)))
                            || (this._SYSTEMMODULE_TYPE.HasValue != value.HasValue)))
                {
                    this._SYSTEMMODULE_TYPE = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMODULE_NAME
        {
            get { return this._SYSTEMMODULE_NAME; }
            set
            {
                if ((this._SYSTEMMODULE_NAME != value))
                {
                    this._SYSTEMMODULE_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMODULE_INDEX
        {
            get { return this._SYSTEMMODULE_INDEX; }
            set
            {
                if ((this._SYSTEMMODULE_INDEX != value))
                {
                    this._SYSTEMMODULE_INDEX = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMODULE_GUID
        {
            get { return this._SYSTEMMODULE_GUID; }
            set
            {
                if ((this._SYSTEMMODULE_GUID != value))
                {
                    this._SYSTEMMODULE_GUID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMODULE_URL
        {
            get { return this._SYSTEMMODULE_URL; }
            set
            {
                // The URL is stored as raw text; nothing here resolves, validates or normalizes
                // it, so relative and absolute forms pass through unchanged.
                if ((this._SYSTEMMODULE_URL != value))
                {
                    this._SYSTEMMODULE_URL = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMODULE_ICO
        {
            get { return this._SYSTEMMODULE_ICO; }
            set
            {
                if ((this._SYSTEMMODULE_ICO != value))
                {
                    this._SYSTEMMODULE_ICO = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public Int16? SYSTEMMODULE_STATUS
        {
            get { return this._SYSTEMMODULE_STATUS; }
            set
            {
                if (((this._SYSTEMMODULE_STATUS.HasValue
                            && (value.HasValue && (this._SYSTEMMODULE_STATUS.Value != value.Value)))
                            || (this._SYSTEMMODULE_STATUS.HasValue != value.HasValue)))
                {
                    this._SYSTEMMODULE_STATUS = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? STAFF_ID
        {
            get { return this._STAFF_ID; }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string STAFF_NAME
        {
            get { return this._STAFF_NAME; }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return this._OPERATE_DATE; }
            set
            {
                // The DateTime comparison uses ticks and ignores Kind, so replacing a Local value
                // with the same ticks marked Utc skips the write and leaves the old Kind in place.
                if (((this._OPERATE_DATE.HasValue
                            && (value.HasValue && (this._OPERATE_DATE.Value != value.Value)))
                            || (this._OPERATE_DATE.HasValue != value.HasValue)))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMODULE_DESC
        {
            get { return this._SYSTEMMODULE_DESC; }
            set
            {
                if ((this._SYSTEMMODULE_DESC != value))
                {
                    this._SYSTEMMODULE_DESC = value;
                }
            }
        }
    }
}
