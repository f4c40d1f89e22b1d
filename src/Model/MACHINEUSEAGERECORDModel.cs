/*
 * Describes one machine-use record as a DataContract that links ids and codes to setup, expiry and
 * rent dates, a payment state, a status and audit fields. Each value sits in a private field
 * behind a DataMember property, and its setter assigns only when the new value differs from the
 * stored one. No member computes dates, checks that related values agree, or sets defaults, so
 * every property starts null. Day counts and dates are stored side by side without any arithmetic
 * between them.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    //机具 使用情况记录
    [DataContract]
    public class MACHINEUSEAGERECORDModel
    {
        /// <summary>
        /// Record key. It stays null until set, and the setter skips assignment when null meets
        /// null or a number meets the same number.
        /// </summary>
        private int? _MACHINEUSEAGERECORD_ID;
        [DataMember]
        public int? MACHINEUSEAGERECORD_ID
        {
            get { return _MACHINEUSEAGERECORD_ID; }
            set
            {
                if (_MACHINEUSEAGERECORD_ID != value)
                {
                    _MACHINEUSEAGERECORD_ID = value;
                }
            }
        }

        /// <summary>
        /// Same name and type as the key in MACHINEBASEINFOModel, but nothing in this class ties
        /// the two. It is just a stored number.
        /// </summary>
        private int? _MACHINEBASEINFO_ID;
        [DataMember]
        public int? MACHINEBASEINFO_ID
        {
            get { return _MACHINEBASEINFO_ID; }
            set
            {
                if (_MACHINEBASEINFO_ID != value)
                {
                    _MACHINEBASEINFO_ID = value;
                }
            }
        }

        /// <summary>
        /// Plain int?, and nothing here checks it against any record.
        /// </summary>
        private int? _OWNERUNIT_ID;
        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        /// <summary>
        /// Both codes are strings compared ordinally in their setters, so case and spaces count.
        /// Nothing checks that the shop code belongs to the other code.
        /// </summary>
        private string _SERVERPARTCODE;
        [DataMember]
        public string SERVERPARTCODE
        {
            get { return _SERVERPARTCODE; }
            set
            {
                if (_SERVERPARTCODE != value)
                {
                    _SERVERPARTCODE = value;
                }
            }
        }

        private string _SHOPCODE;
        [DataMember]
        public string SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
        }

        private string _MACHINECODE;
        [DataMember]
        public string MACHINECODE
        {
            get { return _MACHINECODE; }
            set
            {
                if (_MACHINECODE != value)
                {
                    _MACHINECODE = value;
                }
            }
        }

        private string _MACHINENAME;
        [DataMember]
        public string MACHINENAME
        {
            get { return _MACHINENAME; }
            set
            {
                if (_MACHINENAME != value)
                {
                    _MACHINENAME = value;
                }
            }
        }

        /// <summary>
        /// DateTime? equality ignores Kind, so a value with the same ticks but another Kind keeps
        /// the previous Kind.
        /// </summary>
        private DateTime? _SETUP_DATE;
        [DataMember]
        public DateTime? SETUP_DATE
        {
            get { return _SETUP_DATE; }
            set
            {
                if (_SETUP_DATE != value)
                {
                    _SETUP_DATE = value;
                }
            }
        }

        private int? _USING_TYPE;
        [DataMember]
        public int? USING_TYPE
        {
            get { return _USING_TYPE; }
            set
            {
                if (_USING_TYPE != value)
                {
                    _USING_TYPE = value;
                }
            }
        }

        private DateTime? _EXPIRY_DATE;
        [DataMember]
        public DateTime? EXPIRY_DATE
        {
            get { return _EXPIRY_DATE; }
            set
            {
                if (_EXPIRY_DATE != value)
                {
                    _EXPIRY_DATE = value;
                }
            }
        }

        /// <summary>
        /// EXPIRY_DAY and EXPIRY_DATE are stored independently. Setting one never updates the
        /// other, so a caller using both must keep them in step.
        /// </summary>
        private int? _EXPIRY_DAY;
        [DataMember]
        public int? EXPIRY_DAY
        {
            get { return _EXPIRY_DAY; }
            set
            {
                if (_EXPIRY_DAY != value)
                {
                    _EXPIRY_DAY = value;
                }
            }
        }

        private DateTime? _RENT_DATE;
        [DataMember]
        public DateTime? RENT_DATE
        {
            get { return _RENT_DATE; }
            set
            {
                if (_RENT_DATE != value)
                {
                    _RENT_DATE = value;
                }
            }
        }

        /// <summary>
        /// A day count beside RENT_DATE. No date arithmetic happens here, so RENT_DATE plus this
        /// value is never computed by this class.
        /// </summary>
        private int? _RENT_REMIND_DAY;
        [DataMember]
        public int? RENT_REMIND_DAY
        {
            get { return _RENT_REMIND_DAY; }
            set
            {
                if (_RENT_REMIND_DAY != value)
                {
                    _RENT_REMIND_DAY = value;
                }
            }
        }

        /// <summary>
        /// int? here, while the status fields elsewhere use short?. Null is distinct from 0, and no
        /// range is checked.
        /// </summary>
        private int? _RENTPAY_STATE;
        [DataMember]
        public int? RENTPAY_STATE
        {
            get { return _RENTPAY_STATE; }
            set
            {
                if (_RENTPAY_STATE != value)
                {
                    _RENTPAY_STATE = value;
                }
            }
        }

        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }

        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// Serialized under this exact property name, since DataMember sets no Name.
        /// </summary>
        private int? _MACHINEUSEAG_STATUS;
        [DataMember]
        public int? MACHINEUSEAG_STATUS
        {
            get { return _MACHINEUSEAG_STATUS; }
            set
            {
                if (_MACHINEUSEAG_STATUS != value)
                {
                    _MACHINEUSEAG_STATUS = value;
                }
            }
        }

        /// <summary>
        /// Free text with no length check in this class.
        /// </summary>
        private string _MACHINEUSEAGERECORD_DESC;
        [DataMember]
        public string MACHINEUSEAGERECORD_DESC
        {
            get { return _MACHINEUSEAGERECORD_DESC; }
            set
            {
                if (_MACHINEUSEAGERECORD_DESC != value)
                {
                    _MACHINEUSEAGERECORD_DESC = value;
                }
            }
        }
    }
}
