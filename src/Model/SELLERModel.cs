/*
 * Carries one seller record as a serializable data contract. Each value sits in a nullable private
 * field and is exposed through a [DataMember] property, so DataContractSerializer reads and writes
 * the properties rather than the fields. Because every value type here is nullable, null means the
 * value was not supplied. The properties are independent: no setter validates, normalizes or
 * touches another field, so the order of assignment does not change the resulting object.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 厂家表
    /// </summary>
    [DataContract]
    public class SELLERModel
    {
        #region 属性
        /// <summary>
		/// 厂家编号
		/// </summary>
        private int? _SELLER_ID;
        /// <summary>
        /// [DataMember] without a Name uses the property name as the contract member name, so
        /// renaming SELLER_ID changes the serialized shape that peers see.
        /// </summary>
        [DataMember]
        public int? SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                // This is a lifted comparison on int?: null != null is false and null != 5 is
                // true. Setting 5 over null stores it, while setting null over null does nothing.
                // The guard raises no event, so the result is the same as a plain assignment.
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }

        /// <summary>
		/// 厂家类型
		/// </summary>
        private int? _SELLERTYPE_ID;
        [DataMember]
        public int? SELLERTYPE_ID
        {
            get { return _SELLERTYPE_ID; }
            set
            {
                if (_SELLERTYPE_ID != value)
                {
                    _SELLERTYPE_ID = value;
                }
            }
        }

        /// <summary>
        /// 厂家名称
        /// </summary>
        private string _SELLER_NAME;
        [DataMember]
        public string SELLER_NAME
        {
            get { return _SELLER_NAME; }
            set
            {
                // String != compares content ordinally. Assigning "abc" over "abc" is skipped, but
                // "ABC" over "abc" is stored, and null and the empty string count as different
                // values.
                if (_SELLER_NAME != value)
                {
                    _SELLER_NAME = value;
                }
            }
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        private string _SELLER_COMPANY;
        [DataMember]
        public string SELLER_COMPANY
        {
            get { return _SELLER_COMPANY; }
            set
            {
                if (_SELLER_COMPANY != value)
                {
                    _SELLER_COMPANY = value;
                }
            }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        private string _SELLER_PERSON;
        [DataMember]
        public string SELLER_PERSON
        {
            get { return _SELLER_PERSON; }
            set
            {
                if (_SELLER_PERSON != value)
                {
                    _SELLER_PERSON = value;
                }
            }
        }

        /// <summary>
		/// 城市
		/// </summary>
        private int? _PROVINCE;
        /// <summary>
        /// PROVINCE holds a numeric code while REGION holds free text, and this class does not keep
        /// the two in step.
        /// </summary>
        [DataMember]
        public int? PROVINCE
        {
            get { return _PROVINCE; }
            set
            {
                if (_PROVINCE != value)
                {
                    _PROVINCE = value;
                }
            }
        }

        /// <summary>
		/// 省份
		/// </summary>
        private string _REGION;
        [DataMember]
        public string REGION
        {
            get { return _REGION; }
            set
            {
                if (_REGION != value)
                {
                    _REGION = value;
                }
            }
        }

        /// <summary>
		/// 厂家父编号
		/// </summary>
        private int? _SELLER_PID;
        /// <summary>
        /// SELLER_PID is a separate nullable id. Nothing here checks it against SELLER_ID, so a
        /// record can carry its own id as parent or no parent at all.
        /// </summary>
        [DataMember]
        public int? SELLER_PID
        {
            get { return _SELLER_PID; }
            set
            {
                if (_SELLER_PID != value)
                {
                    _SELLER_PID = value;
                }
            }
        }

        /// <summary>
		/// 联系人电话
		/// </summary>
        private string _PERSONTEL;
        [DataMember]
        public string PERSONTEL
        {
            get { return _PERSONTEL; }
            set
            {
                if (_PERSONTEL != value)
                {
                    _PERSONTEL = value;
                }
            }
        }

        /// <summary>
        /// 联系人地址
        /// </summary>
        private string _COMPANYADDRESS;
        [DataMember]
        public string COMPANYADDRESS
        {
            get { return _COMPANYADDRESS; }
            set
            {
                if (_COMPANYADDRESS != value)
                {
                    _COMPANYADDRESS = value;
                }
            }
        }

        /// <summary>
        /// 厂家索引
        /// </summary>
        private int? _SELLER_INDEX;
        [DataMember]
        public int? SELLER_INDEX
        {
            get { return _SELLER_INDEX; }
            set
            {
                if (_SELLER_INDEX != value)
                {
                    _SELLER_INDEX = value;
                }
            }
        }

        /// <summary>
        /// 厂家状态---0锁定1启用
        /// SELLER_STATE:[-1，逻辑删除][0，禁用][1，启用]
        /// </summary>
		private short? _SELLER_STATE;
        /// <summary>
        /// SELLER_STATE is short? rather than int?, so assigning from an int variable needs an
        /// explicit cast. The setter accepts any short, including values outside the listed states.
        /// </summary>
        [DataMember]
        public short? SELLER_STATE
        {
            get { return _SELLER_STATE; }
            set
            {
                if (_SELLER_STATE != value)
                {
                    _SELLER_STATE = value;
                }
            }
        }

        /// <summary>
		/// 所属职能单位id
		/// </summary>
        private int? _OWNERUNIT_ID;
        /// <summary>
        /// OWNERUNIT_ID and OWNERUNIT_NAME are stored independently, so changing the id leaves the
        /// name as it was.
        /// </summary>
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
        /// 所属职能单位
        /// </summary>
        private string _OWNERUNIT_NAME;
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }
        #endregion
    }
}
