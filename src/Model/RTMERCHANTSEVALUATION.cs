/*
 * Carries one evaluation record as a WCF data contract: private nullable backing fields are each
 * exposed through a public property marked as a data member, so the serializer reads and writes
 * the properties and never the fields directly. Every setter compares the incoming value with the
 * stored one and writes only when they differ; because these types compare by value, the stored
 * result is the same either way. The constructor does nothing, so every field starts as null until
 * a caller or the serializer sets it. Instances travel alone or inside
 * RTMERCHANTSEVALUATIONListModel.DetailList.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data members give no explicit Name or Order, so each one is serialized under its
    /// property name and the members are ordered alphabetically. Renaming a property therefore
    /// changes the wire format that existing clients read.
    /// </summary>
    [DataContractAttribute()]
    public class RTMERCHANTSEVALUATION
    {
        #region 私有成员属性
        /// <summary>
        /// Nullable backing fields let every numeric member be absent. With the default
        /// EmitDefaultValue, a null is still written out as a nil element rather than left out.
        /// </summary>
        private Nullable<int> _RTMERCHANTSEVALUATION_ID;
        
        private Nullable<int> _RTMERCHANTSEVALUATION_TYPE;
        
        private Nullable<int> _SERVERPART_ID;
        
        private string _SERVERPART_NAME;
        
        private Nullable<int> _SERVERPARTSHOP_ID;
        
        private string _SHOPNAME;
        
        private Nullable<int> _USER_ID;
        
        private string _USER_NAME;
        
        private string _USER_PASSPORT;
        
        private Nullable<int> _PROVINCE_CODE;
        
        private Nullable<int> _COOPMERCHANTS_ID;
        
        private string _COOPMERCHANTS_NAME;
        
        private Nullable<int> _RTMERCHANTSEVALUATION_VALUE;
        
        private string _RTMERCHANTSEVALUATION_DESC;
        #endregion

        #region 公共属性
        /// <summary>
        /// 测试人员评价信息主键
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> RTMERCHANTSEVALUATION_ID
        {
            get
            {
                return _RTMERCHANTSEVALUATION_ID;
            }
            set
            {
                // Lifted != on int? treats null against null as equal and skips the write. Null
                // against 5 counts as different, so 5 is stored.
                if ((_RTMERCHANTSEVALUATION_ID != value))
                {
                    _RTMERCHANTSEVALUATION_ID = value;
                }
            }
        }
        /// <summary>
        /// 评价类别
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> RTMERCHANTSEVALUATION_TYPE
        {
            get
            {
                return _RTMERCHANTSEVALUATION_TYPE;
            }
            set
            {
                if ((_RTMERCHANTSEVALUATION_TYPE != value))
                {
                    // Any int is accepted as the category; nothing here limits it to a fixed set.
                    _RTMERCHANTSEVALUATION_TYPE = value;
                }
            }
        }
        /// <summary>
        /// 服务机构ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SERVERPART_ID
        {
            get
            {
                return _SERVERPART_ID;
            }
            set
            {
                if ((_SERVERPART_ID != value))
                {
                    _SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务机构名称
        /// </summary>
        [DataMemberAttribute()]
        public string SERVERPART_NAME
        {
            get
            {
                return _SERVERPART_NAME;
            }
            set
            {
                // String != compares contents ordinally, so an equal but separate string instance
                // leaves the existing reference in place. Null and the empty string count as
                // different, so "" replaces null.
                if ((_SERVERPART_NAME != value))
                {
                    _SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// 服务预约门店ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if ((_SERVERPARTSHOP_ID != value))
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务预约门店名称
        /// </summary>
        [DataMemberAttribute()]
        public string SHOPNAME
        {
            get
            {
                return _SHOPNAME;
            }
            set
            {
                if ((_SHOPNAME != value))
                {
                    _SHOPNAME = value;
                }
            }
        }
        /// <summary>
        /// 测试人员
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> USER_ID
        {
            get
            {
                return _USER_ID;
            }
            set
            {
                if ((_USER_ID != value))
                {
                    _USER_ID = value;
                }
            }
        }
        /// <summary>
        /// 测试人员姓名
        /// </summary>
        [DataMemberAttribute()]
        public string USER_NAME
        {
            get
            {
                return _USER_NAME;
            }
            set
            {
                if ((_USER_NAME != value))
                {
                    _USER_NAME = value;
                }
            }
        }
        /// <summary>
        /// 测试人员登陆名
        /// </summary>
        [DataMemberAttribute()]
        public string USER_PASSPORT
        {
            get
            {
                return _USER_PASSPORT;
            }
            set
            {
                if ((_USER_PASSPORT != value))
                {
                    _USER_PASSPORT = value;
                }
            }
        }
        /// <summary>
        /// 合作门店所在省份编码
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return _PROVINCE_CODE;
            }
            set
            {
                // No range or lookup check is made here; any int, including zero or a negative
                // value, is stored as given.
                if ((_PROVINCE_CODE != value))
                {
                    _PROVINCE_CODE = value;
                }
            }
        }
        /// <summary>
        /// 合作机构ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> COOPMERCHANTS_ID
        {
            get
            {
                return _COOPMERCHANTS_ID;
            }
            set
            {
                if ((_COOPMERCHANTS_ID != value))
                {
                    _COOPMERCHANTS_ID = value;
                }
            }
        }
        /// <summary>
        /// 合作机构名称
        /// </summary>
        [DataMemberAttribute()]
        public string COOPMERCHANTS_NAME
        {
            get
            {
                return _COOPMERCHANTS_NAME;
            }
            set
            {
                if ((_COOPMERCHANTS_NAME != value))
                {
                    _COOPMERCHANTS_NAME = value;
                }
            }
        }
        /// <summary>
        /// 价值评价分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> RTMERCHANTSEVALUATION_VALUE
        {
            get
            {
                return _RTMERCHANTSEVALUATION_VALUE;
            }
            set
            {
                // The score is not clamped or checked against any scale, so any int value,
                // including zero or a negative, is kept.
                if ((_RTMERCHANTSEVALUATION_VALUE != value))
                {
                    _RTMERCHANTSEVALUATION_VALUE = value;
                }
            }
        }
        /// <summary>
        /// 价值评价说明
        /// </summary>
        [DataMemberAttribute()]
        public string RTMERCHANTSEVALUATION_DESC
        {
            get
            {
                return _RTMERCHANTSEVALUATION_DESC;
            }
            set
            {
                // The text is stored as given, with no trimming and no length limit.
                if ((_RTMERCHANTSEVALUATION_DESC != value))
                {
                    _RTMERCHANTSEVALUATION_DESC = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Leaves every field at its default of null. DataContractSerializer does not run this
        /// constructor when it deserializes, so any initialization added here would not reach
        /// deserialized instances.
        /// </summary>
        public RTMERCHANTSEVALUATION()
        {
        }
    }




}
