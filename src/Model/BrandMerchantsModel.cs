/*
 * Holds one brand-merchant record as a flat set of nullable integer ids and string names and
 * contact details. Each value sits in a private field behind a public property marked with
 * DataMember from System.Runtime.Serialization. The properties share no state and need no call
 * order, and none validates its input. Every setter writes its field only when the incoming value
 * differs from the stored one, and every getter returns the field unchanged.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// A new instance has every field null, since no constructor or initializer sets them, so
    /// callers fill only the properties they need.
    /// </summary>
    public class BrandMerchantsModel
    {
        #region Model

        /// <summary>
        /// Each backing field is read and written only through its matching property below, which
        /// makes that property the single place to add checks or side effects.
        /// </summary>
        private int? _RTCOOPMERCHANTS_ID;
        private int? _COOPMERCHANTS_ID;
        private string _COOPMERCHANTS_NAME;
        private string _COOPMERCHANTS_LINKMAN;
        private string _COOPMERCHANTS_MOBILEPHONE;
        private int? _BUSINESSTRADE_ID;
        private string _BUSINESSTRADE_NAME;
        private int? _BRAND_ID;
        private string _BRAND_NAME;
        private int? _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private int? _PROVINCE_CODE;
        [DataMember]
        public int? RTCOOPMERCHANTS_ID
        {
            set
            {
                // For int? the != operator is lifted. null != null is false, so assigning null
                // over null skips the write, while null != 5 is true and stores 5.
                if (_RTCOOPMERCHANTS_ID != value)
                {
                    _RTCOOPMERCHANTS_ID = value;
                }
            }
            // A read before any write returns null, since nothing assigns a default.
            get { return _RTCOOPMERCHANTS_ID; }
        }
        [DataMember]
        public int? COOPMERCHANTS_ID
        {
            set
            {
                if (_COOPMERCHANTS_ID != value)
                {
                    _COOPMERCHANTS_ID = value;
                }
            }
            get { return _COOPMERCHANTS_ID; }
        }
        [DataMember]
        public string COOPMERCHANTS_NAME
        {
            set
            {
                // String != compares contents, not references. Assigning an equal string held in a
                // different instance keeps the old instance, and assigning null over "x" stores
                // null.
                if (_COOPMERCHANTS_NAME != value)
                {
                    _COOPMERCHANTS_NAME = value;
                }
            }
            get { return _COOPMERCHANTS_NAME; }
        }
        [DataMember]
        public string COOPMERCHANTS_LINKMAN
        {
            set
            {
                if (_COOPMERCHANTS_LINKMAN != value)
                {
                    _COOPMERCHANTS_LINKMAN = value;
                }
            }
            get { return _COOPMERCHANTS_LINKMAN; }
        }
        [DataMember]
        public string COOPMERCHANTS_MOBILEPHONE
        {
            set
            {
                if (_COOPMERCHANTS_MOBILEPHONE != value)
                {
                    _COOPMERCHANTS_MOBILEPHONE = value;
                }
            }
            get { return _COOPMERCHANTS_MOBILEPHONE; }
        }
        [DataMember]
        public int? BUSINESSTRADE_ID
        {
            set
            {
                if (_BUSINESSTRADE_ID != value)
                {
                    _BUSINESSTRADE_ID = value;
                }
            }
            get { return _BUSINESSTRADE_ID; }
        }
        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            set
            {
                if (_BUSINESSTRADE_NAME != value)
                {
                    _BUSINESSTRADE_NAME = value;
                }
            }
            get { return _BUSINESSTRADE_NAME; }
        }
        [DataMember]
        public int? BRAND_ID
        {
            set
            {
                if (_BRAND_ID != value)
                {
                    _BRAND_ID = value;
                }
            }
            get { return _BRAND_ID; }
        }
        [DataMember]
        public string BRAND_NAME
        {
            set
            {
                if (_BRAND_NAME != value)
                {
                    _BRAND_NAME = value;
                }
            }
            get { return _BRAND_NAME; }
        }
        [DataMember]
        public int? OWNERUNIT_ID
        {
            set
            {
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
            get { return _OWNERUNIT_ID; }
        }
        [DataMember]
        public string OWNERUNIT_NAME
        {
            set
            {
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
            get { return _OWNERUNIT_NAME; }
        }
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                // Same compare-then-assign rule as the other int? setters: 0 is stored as 0 and
                // stays distinct from null.
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }
        #endregion Model
    }
}
