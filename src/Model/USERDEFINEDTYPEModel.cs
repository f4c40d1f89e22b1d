/*
 * Defines a serializable record whose public properties all carry [DataMember], each backed by a
 * private field except ShopNames, which is an auto-property. It mixes nullable numeric ids and
 * order values with string-held dates (USERDEFINEDTYPE_DATE, OPERATE_DATE) and a string
 * SERVERPARTCODES next to the single SERVERPARTCODE. Setters store whatever they are given, so no
 * id, state or date is checked here. UserdefindTypeModel covers most of the same data with typed
 * dates and without the contract attributes.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract()]
    public class USERDEFINEDTYPEModel
    {
        #region Model
        /// <summary>
        /// All fields start null; none is a data member itself, so the contract is formed only from
        /// the properties.
        /// </summary>
        private int? _USERDEFINEDTYPE_ID;
        /// <summary>
        /// _USERDEFINEDTYPE_PID is an independent nullable int; no link to _USERDEFINEDTYPE_ID, or
        /// to any existing record, is enforced here.
        /// </summary>
        private int? _USERDEFINEDTYPE_PID;
        private string _USERDEFINEDTYPE_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPARTCODE;
        private string _SERVERPARTCODES;
        private int? _SERVERPARTSHOP_ID;
        private int? _BUSINESSTYPE;
        private int? _SCANCODE_ORDER;
        /// <summary>
        /// Both date fields are strings, so any text is stored without parsing.
        /// </summary>
        private string _USERDEFINEDTYPE_DATE;
        private int? _USERDEFINEDTYPE_INDEX;
        /// <summary>
        /// The state is Int16?, while the index and business type fields are int?; int values need
        /// an explicit cast to fit it.
        /// </summary>
        private Int16? _USERDEFINEDTYPE_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private string _OPERATE_DATE;
        private string _USERDEFINEDTYPE_DESC;
        [DataMember()]
        public int? USERDEFINEDTYPE_ID
        {
            set
            {
                // Writes only on change; with lifted != on int?, null versus 0 differs and null
                // versus null does not, so the field always ends equal to value.
                if (_USERDEFINEDTYPE_ID != value)
                {
                    _USERDEFINEDTYPE_ID = value;

                }

            }
            get { return _USERDEFINEDTYPE_ID; }
        }
        [DataMember()]
        public int? USERDEFINEDTYPE_PID
        {
            set
            {
                if (_USERDEFINEDTYPE_PID != value)
                {
                    _USERDEFINEDTYPE_PID = value;

                }

            }
            get { return _USERDEFINEDTYPE_PID; }
        }
        [DataMember()]
        public string USERDEFINEDTYPE_NAME
        {
            set
            {
                // Strings compare by content, so an equal but distinct string instance is not
                // written, which leaves the same visible value.
                if (_USERDEFINEDTYPE_NAME != value)
                {
                    _USERDEFINEDTYPE_NAME = value;

                }

            }
            get { return _USERDEFINEDTYPE_NAME; }
        }
        [DataMember()]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;

                }

            }
            get { return _SERVERPART_ID; }
        }
        [DataMember()]
        public string SERVERPARTCODE
        {
            set
            {
                if (_SERVERPARTCODE != value)
                {
                    _SERVERPARTCODE = value;

                }

            }
            get { return _SERVERPARTCODE; }
        }
        [DataMember()]
        public string SERVERPARTCODES
        {
            set
            {
                if (_SERVERPARTCODES != value)
                {
                    _SERVERPARTCODES = value;

                }

            }
            get { return _SERVERPARTCODES; }
        }
        [DataMember()]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;

                }

            }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember()]
        public int? BUSINESSTYPE
        {
            set
            {
                if (_BUSINESSTYPE != value)
                {
                    _BUSINESSTYPE = value;

                }

            }
            get { return _BUSINESSTYPE; }
        }
        [DataMember()]
        public int? SCANCODE_ORDER
        {
            set
            {
                if (_SCANCODE_ORDER != value)
                {
                    _SCANCODE_ORDER = value;

                }

            }
            get { return _SCANCODE_ORDER; }
        }
        [DataMember()]
        public string USERDEFINEDTYPE_DATE
        {
            set
            {
                if (_USERDEFINEDTYPE_DATE != value)
                {
                    _USERDEFINEDTYPE_DATE = value;

                }

            }
            get { return _USERDEFINEDTYPE_DATE; }
        }
        [DataMember()]
        public int? USERDEFINEDTYPE_INDEX
        {
            set
            {
                if (_USERDEFINEDTYPE_INDEX != value)
                {
                    _USERDEFINEDTYPE_INDEX = value;

                }

            }
            get { return _USERDEFINEDTYPE_INDEX; }
        }
        [DataMember()]
        public Int16? USERDEFINEDTYPE_STATE
        {
            set
            {
                // Int16? comparison follows the same lifted rules, so setting 0 over null stores
                // 0.
                if (_USERDEFINEDTYPE_STATE != value)
                {
                    _USERDEFINEDTYPE_STATE = value;

                }

            }
            get { return _USERDEFINEDTYPE_STATE; }
        }
        [DataMember()]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;

                }

            }
            get { return _STAFF_ID; }
        }
        [DataMember()]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;

                }

            }
            get { return _STAFF_NAME; }
        }
        [DataMember()]
        public string OPERATE_DATE
        {
            set
            {
                // Held as a string here; UserdefindTypeModel.Operate_Date is DateTime?, so mapping
                // one to the other needs a parse.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;

                }

            }
            get { return _OPERATE_DATE; }
        }
        [DataMember()]
        public string USERDEFINEDTYPE_DESC
        {
            set
            {
                if (_USERDEFINEDTYPE_DESC != value)
                {
                    _USERDEFINEDTYPE_DESC = value;

                }

            }
            get { return _USERDEFINEDTYPE_DESC; }
        }
        /// <summary>
        /// Auto-property with no backing field or change check, yet still part of the contract
        /// because of its [DataMember].
        /// </summary>
        [DataMember()]
        public string ShopNames
        {
            get;
            set;
        }

        #endregion Model

    }
}
