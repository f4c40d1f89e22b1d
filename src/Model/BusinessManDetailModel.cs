/*
 * Holds one record of contact, tax, bank and staff details as a flat DataContract for
 * serialization. Each value sits in a private nullable or string field behind a public property
 * marked DataMember, so the serializer works through the properties and never sees the fields
 * directly. Every setter compares the incoming value with the stored one and assigns only when
 * they differ, and no other action follows. Nothing checks formats or cross-field rules, and no
 * constructor sets defaults, so every member starts as null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    //主体负责人
    [DataContract]
    public class BusinessManDetailModel
    {
        /// <summary>
        /// Backing field for the record key. As an int? it is null until assigned, and it carries
        /// no DataMember mark, so only the property below appears in serialized data.
        /// </summary>
        private int? _OWNERUNITDETAIL_ID;
        [DataMember]
        public int? OWNERUNITDETAIL_ID
        {
            get { return _OWNERUNITDETAIL_ID; }
            set
            {
                // Lifted comparison on int?: null against null counts as equal and skips the
                // assignment, null against 5 differs and assigns, and 5 against 5 skips. Every
                // setter in this class repeats this pattern.
                if (_OWNERUNITDETAIL_ID != value)
                {
                    _OWNERUNITDETAIL_ID = value;
                }
            }
        }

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

        private int? _OWNERUNIT_TYPE;
        [DataMember]
        public int? OWNERUNIT_TYPE
        {
            get { return _OWNERUNIT_TYPE; }
            set
            {
                if (_OWNERUNIT_TYPE != value)
                {
                    _OWNERUNIT_TYPE = value;
                }
            }
        }

        private int? _OWNERUNIT_NATURE;
        [DataMember]
        public int? OWNERUNIT_NATURE
        {
            get { return _OWNERUNIT_NATURE; }
            set
            {
                if (_OWNERUNIT_NATURE != value)
                {
                    _OWNERUNIT_NATURE = value;
                }
            }
        }

        private string _OWNERUNIT_NAME;
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                // String != compares content ordinally and case-sensitively. Replacing "Abc" with
                // another "Abc" instance skips the assignment, while "abc" replaces it, and null
                // and the empty string count as different values.
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros and letters pass through serialization unchanged. No
        /// length or format check is applied here.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        [DataMember]
        public string TAXPAYER_IDENTIFYCODE
        {
            get { return _TAXPAYER_IDENTIFYCODE; }
            set
            {
                if (_TAXPAYER_IDENTIFYCODE != value)
                {
                    _TAXPAYER_IDENTIFYCODE = value;
                }
            }
        }

        private string _OWNERUNIT_DRAWER;
        [DataMember]
        public string OWNERUNIT_DRAWER
        {
            get { return _OWNERUNIT_DRAWER; }
            set
            {
                if (_OWNERUNIT_DRAWER != value)
                {
                    _OWNERUNIT_DRAWER = value;
                }
            }
        }

        private string _BANK_NAME;
        [DataMember]
        public string BANK_NAME
        {
            get { return _BANK_NAME; }
            set
            {
                if (_BANK_NAME != value)
                {
                    _BANK_NAME = value;
                }
            }
        }

        /// <summary>
        /// Stored as a string rather than a number, so whatever text the caller supplies, including
        /// spaces or an empty string, is accepted as it is.
        /// </summary>
        private string _BANK_ACCOUNT;
        [DataMember]
        public string BANK_ACCOUNT
        {
            get { return _BANK_ACCOUNT; }
            set
            {
                if (_BANK_ACCOUNT != value)
                {
                    _BANK_ACCOUNT = value;
                }
            }
        }

        private string _OWNERUNIT_LINKMAN;
        [DataMember]
        public string OWNERUNIT_LINKMAN
        {
            get { return _OWNERUNIT_LINKMAN; }
            set
            {
                if (_OWNERUNIT_LINKMAN != value)
                {
                    _OWNERUNIT_LINKMAN = value;
                }
            }
        }

        private string _OWNERUNIT_LINKMANIDCARD;
        [DataMember]
        public string OWNERUNIT_LINKMANIDCARD
        {
            get { return _OWNERUNIT_LINKMANIDCARD; }
            set
            {
                if (_OWNERUNIT_LINKMANIDCARD != value)
                {
                    _OWNERUNIT_LINKMANIDCARD = value;
                }
            }
        }

        private string _OWNERUNIT_TELEPHONE;
        [DataMember]
        public string OWNERUNIT_TELEPHONE
        {
            get { return _OWNERUNIT_TELEPHONE; }
            set
            {
                if (_OWNERUNIT_TELEPHONE != value)
                {
                    _OWNERUNIT_TELEPHONE = value;
                }
            }
        }

        private string _OWNERUNIT_MOBILEPHONE;
        [DataMember]
        public string OWNERUNIT_MOBILEPHONE
        {
            get { return _OWNERUNIT_MOBILEPHONE; }
            set
            {
                if (_OWNERUNIT_MOBILEPHONE != value)
                {
                    _OWNERUNIT_MOBILEPHONE = value;
                }
            }
        }

        private string _OWNERUNIT_ADDRESS;
        [DataMember]
        public string OWNERUNIT_ADDRESS
        {
            get { return _OWNERUNIT_ADDRESS; }
            set
            {
                if (_OWNERUNIT_ADDRESS != value)
                {
                    _OWNERUNIT_ADDRESS = value;
                }
            }
        }

        /// <summary>
        /// STAFF_ID and STAFF_NAME are set independently and nothing keeps them consistent. A
        /// caller that updates one must update the other itself.
        /// </summary>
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
                // DateTime? equality compares ticks only and ignores Kind. Setting a value with
                // the same ticks but a different Kind therefore skips the assignment and keeps the
                // earlier Kind.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// Free text with no length limit enforced in this class.
        /// </summary>
        private string _OWNERUNITDETAIL_DESC;
        [DataMember]
        public string OWNERUNITDETAIL_DESC
        {
            get { return _OWNERUNITDETAIL_DESC; }
            set
            {
                if (_OWNERUNITDETAIL_DESC != value)
                {
                    _OWNERUNITDETAIL_DESC = value;
                }
            }
        }

    }
}
