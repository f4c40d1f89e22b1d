/*
 * RTMERCHANTSModel holds one record's contact, bank, state, staff and SERVERPART values as private
 * fields exposed through DataMember properties, so a data contract serializer can move it as a
 * single object. Serialized names equal the property names exactly, mixed-case Operation_Type
 * included, so renaming a property changes the contract. Each setter stores the incoming value
 * only when it differs under that type's != operator. None of the setters validates its input: any
 * string, empty ones included, and any number in the field's type range is accepted as given.
 * Every value-typed field is nullable, so unset members read back as null.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// RTMERCHANTSModel数据实体
    /// </summary>
    [DataContract]
    public class RTMERCHANTSModel
    {
        /// <summary>
        /// These twenty backing fields start as null and have no DataMember; the serializer reaches
        /// them only through the properties.
        /// </summary>
        private int? _RTMERCHANTS_ID;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_TYPE;
        /// <summary>
        /// Operation_Type is int? while MERCHANTS_TYPE is a string, so code comparing the two must
        /// convert one of them.
        /// </summary>
        private int? _Operation_Type;
        private int? _PRODEF_ID;
        private string _RTMERCHANTS_LINKMAN;
        private string _RTMERCHANTS_TELEPHONE;
        /// <summary>
        /// Phone, mobile and email are plain strings with no format check, so "abc" or an empty
        /// string is stored as given.
        /// </summary>
        private string _RTMERCHANTS_MOBILEPHONE;
        private string _RTMERCHANTS_EMAIL;
        private string _RTMERCHANTS_ADDRESS;
        /// <summary>
        /// short? bounds the state to -32768 through 32767, or null.
        /// </summary>
        private short? _RTMERCHANTS_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _RTMERCHANTS_DESC;
        /// <summary>
        /// Because BANK_ACCOUNT is a string, leading zeros such as in "0012" are kept, which a
        /// numeric type would drop.
        /// </summary>
        private string _BANK_ACCOUNT;
        private string _BANK_NAME;
        private string _MERCHANTS_DRAWER;
        /// <summary>
        /// SERVERPART_ID and SERVERPART_NAME are set independently, and nothing in this class
        /// checks that they agree.
        /// </summary>
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;


        #region IObjectModel 成员
        /// <summary>
        /// Without Name or Order on DataMember, the serializer writes each member under its
        /// property name and in alphabetical order, and during deserialization it calls the setter.
        /// </summary>
        [DataMember]
        public int? RTMERCHANTS_ID
        {
            set
            {
                // Lifted != on int? treats null and null as equal and null and 7 as unequal, so
                // only a real change reaches the store.
                if (_RTMERCHANTS_ID != value)
                {
                    _RTMERCHANTS_ID = value;
                

                }
            }
            get { return _RTMERCHANTS_ID; }
        }
        [DataMember]
        public int? MERCHANTS_ID
        {
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                

                }
            }
            get { return _MERCHANTS_ID; }
        }
        [DataMember]
        public string MERCHANTS_TYPE
        {
            set
            {
                // String != compares ordinally, so "A" set over "a" is stored, while an equal
                // string leaves the held instance unchanged.
                if (_MERCHANTS_TYPE != value)
                {
                    _MERCHANTS_TYPE = value;
                

                }
            }
            get { return _MERCHANTS_TYPE; }
        }
        [DataMember]
        public int? Operation_Type
        {
            set
            {
                if (_Operation_Type != value)
                {
                    _Operation_Type = value;
                

                }
            }
            get { return _Operation_Type; }
        }
        [DataMember]
        public int? PRODEF_ID
        {
            set
            {
                if (_PRODEF_ID != value)
                {
                    _PRODEF_ID = value;
                

                }
            }
            get { return _PRODEF_ID; }
        }
        [DataMember]
        public string RTMERCHANTS_LINKMAN
        {
            set
            {
                if (_RTMERCHANTS_LINKMAN != value)
                {
                    _RTMERCHANTS_LINKMAN = value;
                

                }
            }
            get { return _RTMERCHANTS_LINKMAN; }
        }
        [DataMember]
        public string RTMERCHANTS_TELEPHONE
        {
            set
            {
                if (_RTMERCHANTS_TELEPHONE != value)
                {
                    _RTMERCHANTS_TELEPHONE = value;
                

                }
            }
            get { return _RTMERCHANTS_TELEPHONE; }
        }
        [DataMember]
        public string RTMERCHANTS_MOBILEPHONE
        {
            set
            {
                if (_RTMERCHANTS_MOBILEPHONE != value)
                {
                    _RTMERCHANTS_MOBILEPHONE = value;
                

                }
            }
            get { return _RTMERCHANTS_MOBILEPHONE; }
        }
        [DataMember]
        public string RTMERCHANTS_EMAIL
        {
            set
            {
                if (_RTMERCHANTS_EMAIL != value)
                {
                    _RTMERCHANTS_EMAIL = value;
                

                }
            }
            get { return _RTMERCHANTS_EMAIL; }
        }
        [DataMember]
        public string RTMERCHANTS_ADDRESS
        {
            set
            {
                if (_RTMERCHANTS_ADDRESS != value)
                {
                    _RTMERCHANTS_ADDRESS = value;
                

                }
            }
            get { return _RTMERCHANTS_ADDRESS; }
        }
        [DataMember]
        public short? RTMERCHANTS_STATE
        {
            set
            {
                if (_RTMERCHANTS_STATE != value)
                {
                    _RTMERCHANTS_STATE = value;
                

                }
            }
            get { return _RTMERCHANTS_STATE; }
        }
        [DataMember]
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
        [DataMember]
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
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind, so setting Utc 08:00 over a
                // held Local 08:00 is skipped, and the field keeps Local.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                

                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string RTMERCHANTS_DESC
        {
            set
            {
                if (_RTMERCHANTS_DESC != value)
                {
                    _RTMERCHANTS_DESC = value;
                

                }
            }
            get { return _RTMERCHANTS_DESC; }
        }
        [DataMember]
        public string BANK_ACCOUNT
        {
            set
            {
                if (_BANK_ACCOUNT != value)
                {
                    _BANK_ACCOUNT = value;
                

                }
            }
            get { return _BANK_ACCOUNT; }
        }
        [DataMember]
        public string BANK_NAME
        {
            set
            {
                if (_BANK_NAME != value)
                {
                    _BANK_NAME = value;
                

                }
            }
            get { return _BANK_NAME; }
        }
        [DataMember]
        public string MERCHANTS_DRAWER
        {
            set
            {
                if (_MERCHANTS_DRAWER != value)
                {
                    _MERCHANTS_DRAWER = value;
                

                }
            }
            get { return _MERCHANTS_DRAWER; }
        }
        [DataMember]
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
        /// <summary>
        /// New properties added after this one need their own DataMember, or the serializer will
        /// leave them out.
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                

                }
            }
            get { return _SERVERPART_NAME; }
        }



        #endregion
    }
}
