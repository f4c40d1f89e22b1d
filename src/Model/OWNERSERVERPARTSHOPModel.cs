/*
 * Carries one record that ties a shop and its service station to an owning unit, a parts category,
 * a province and a staff member. It is a data contract, so only the [DataMember] properties are
 * serialized. Every property wraps a private field of type int?, string or DateTime?. A fresh
 * instance therefore has every value null, and null is accepted everywhere. Setters store the
 * incoming value only when it differs from the current one, and nothing else hangs off that test,
 * so a set always leaves the field equal to the value given. No member reads another, so
 * properties can be set in any order.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类 OWNERSERVERPARTSHOP 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class OWNERSERVERPARTSHOPModel
    {
        /// <summary>
        /// Backing fields carry no [DataMember] attribute, so serializers see only the public
        /// properties, and this class reaches each field only through its own property.
        /// </summary>
        private int? _OWNERSERVERPARTSHOP_ID;
        private int? _AUTOTYPE_ID;
        /// <summary>
        /// The ..._IDS strings sit beside single int? ids of the same stem. This class keeps no
        /// link between the two, so setting AUTOTYPE_ID leaves AUTOTYPE_IDS untouched and the
        /// reverse. The string's format is never parsed or checked here.
        /// </summary>
        private string _AUTOTYPE_IDS;
        private string _AUTOTYPE_NAME;
        /// <summary>
        /// Any leading zeros in source text are lost once a code is parsed into this int?:
        /// int.Parse("0101") gives 101.
        /// </summary>
        private int? _PROVINCE_CODE;
        private string _PROVINCE_CODES;
        private int? _OWNERUNIT_ID;
        private string _OWNERUNIT_IDS;
        private string _OWNERUNIT_NAME;
        /// <summary>
        /// SERVERPART_HOSTID and SERVERPART_ID are independent int? fields, and nothing here keeps
        /// them consistent with each other or with SERVERPART_CODE.
        /// </summary>
        private int? _SERVERPART_HOSTID;
        private int? _PROVINCE_BUSINESSCODE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_CODE;
        private string _SERVERPART_NAME;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPCODE;
        private string _SHOPNAME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _OWNERSERVERPARTSHOP_DESC;
        /// <summary>
        /// 拥有门店服务站
        /// </summary>
        [DataMember]
        public int? OWNERSERVERPARTSHOP_ID
        {
            set
            {
                // The lifted != on int? counts null against a number as a difference and two nulls
                // as equal. So 5 over null writes 5, null over 5 writes null, and 5 over 5 skips
                // the write; the field ends equal to value in every case.
                if (this._OWNERSERVERPARTSHOP_ID != value)
                {
                    this._OWNERSERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                // Getters return the field as stored with no default substitution, so an unset id
                // reads back as null rather than 0.
                return this._OWNERSERVERPARTSHOP_ID;
            }
        }
        /// <summary>
        /// 汽配类别ID
        /// </summary>
        [DataMember]
        public int? AUTOTYPE_ID
        {
            set
            {
                if (this._AUTOTYPE_ID != value)
                {
                    this._AUTOTYPE_ID = value;
                }
            }
            get
            {
                return this._AUTOTYPE_ID;
            }
        }
        /// <summary>
        /// 汽配类别ID组
        /// </summary>
        [DataMember]
        public string AUTOTYPE_IDS
        {
            set
            {
                // String != compares contents ordinally and case-sensitively. A different instance
                // holding "A1" over "A1" keeps the existing instance, while "a1" over "A1"
                // replaces it.
                if (this._AUTOTYPE_IDS != value)
                {
                    this._AUTOTYPE_IDS = value;
                }
            }
            get
            {
                return this._AUTOTYPE_IDS;
            }
        }
        /// <summary>
        /// 汽配类别名称
        /// </summary>
        [DataMember]
        public string AUTOTYPE_NAME
        {
            set
            {
                if (this._AUTOTYPE_NAME != value)
                {
                    this._AUTOTYPE_NAME = value;
                }
            }
            get
            {
                return this._AUTOTYPE_NAME;
            }
        }
        /// <summary>
        /// 企业省编码
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                if (this._PROVINCE_CODE != value)
                {
                    this._PROVINCE_CODE = value;
                }
            }
            get
            {
                return this._PROVINCE_CODE;
            }
        }
        /// <summary>
        /// 业务归属省
        /// </summary>
        [DataMember]
        public string PROVINCE_CODES
        {
            set
            {
                if (this._PROVINCE_CODES != value)
                {
                    this._PROVINCE_CODES = value;
                }
            }
            get
            {
                return this._PROVINCE_CODES;
            }
        }
        /// <summary>
        /// 拥有单位ID
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID
        {
            set
            {
                if (this._OWNERUNIT_ID != value)
                {
                    this._OWNERUNIT_ID = value;
                }
            }
            get
            {
                return this._OWNERUNIT_ID;
            }
        }
        /// <summary>
        /// 拥有单位ID组
        /// </summary>
        [DataMember]
        public string OWNERUNIT_IDS
        {
            set
            {
                if (this._OWNERUNIT_IDS != value)
                {
                    this._OWNERUNIT_IDS = value;
                }
            }
            get
            {
                return this._OWNERUNIT_IDS;
            }
        }
        /// <summary>
        /// 拥有单位名称
        /// </summary>
        [DataMember]
        public string OWNERUNIT_NAME
        {
            set
            {
                if (this._OWNERUNIT_NAME != value)
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
            get
            {
                return this._OWNERUNIT_NAME;
            }
        }
        /// <summary>
        /// 服务站主ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_HOSTID
        {
            set
            {
                if (this._SERVERPART_HOSTID != value)
                {
                    this._SERVERPART_HOSTID = value;
                }
            }
            get
            {
                return this._SERVERPART_HOSTID;
            }
        }
        /// <summary>
        /// 业务归属省
        /// </summary>
        [DataMember]
        public int? PROVINCE_BUSINESSCODE
        {
            set
            {
                if (this._PROVINCE_BUSINESSCODE != value)
                {
                    // PROVINCE_BUSINESSCODE is a separate int? from PROVINCE_CODE and
                    // PROVINCE_CODES, and each setter touches only its own field.
                    this._PROVINCE_BUSINESSCODE = value;
                }
            }
            get
            {
                return this._PROVINCE_BUSINESSCODE;
            }
        }
        /// <summary>
        /// 服务站ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get
            {
                return this._SERVERPART_ID;
            }
        }
        /// <summary>
        /// 服务站ID组
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
            get
            {
                return this._SERVERPART_IDS;
            }
        }
        /// <summary>
        /// 服务站代码
        /// </summary>
        [DataMember]
        public string SERVERPART_CODE
        {
            set
            {
                if (this._SERVERPART_CODE != value)
                {
                    this._SERVERPART_CODE = value;
                }
            }
            get
            {
                return this._SERVERPART_CODE;
            }
        }
        /// <summary>
        /// 服务站名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get
            {
                return this._SERVERPART_NAME;
            }
        }
        /// <summary>
        /// 门店服务站ID
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    // SERVERPARTSHOP_ID is kept apart from OWNERSERVERPARTSHOP_ID, so setting one
                    // never changes the other.
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
        }
        /// <summary>
        /// 门店服务站ID组
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (this._SERVERPARTSHOP_IDS != value)
                {
                    this._SERVERPARTSHOP_IDS = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_IDS;
            }
        }
        /// <summary>
        /// 门店代码
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (this._SHOPCODE != value)
                {
                    // SHOPCODE and SHOPNAME are stored as given, without trimming or length
                    // checks, so surrounding spaces from input survive into serialized output.
                    this._SHOPCODE = value;
                }
            }
            get
            {
                return this._SHOPCODE;
            }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get
            {
                return this._SHOPNAME;
            }
        }
        /// <summary>
        /// 员工id
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    // STAFF_ID and STAFF_NAME are separate fields. Changing the id does not clear
                    // or refresh the name, so the two stay matched only if a caller sets both.
                    this._STAFF_ID = value;
                }
            }
            get
            {
                return this._STAFF_ID;
            }
        }
        /// <summary>
        /// 员工名称
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get
            {
                return this._STAFF_NAME;
            }
            
        }
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks only. A value with the same tick count but a
                // different Kind, such as Utc over Unspecified, fails this test and the stored
                // Kind is kept, while a value one tick apart does write.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get
            {
                // Returns null until set. No current time is filled in, so a record built without
                // OPERATE_DATE serializes it as null.
                return this._OPERATE_DATE;
            }
        }
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string OWNERSERVERPARTSHOP_DESC
        {
            set
            {
                if (this._OWNERSERVERPARTSHOP_DESC != value)
                {
                    // The description is free text kept exactly as given; no length limit or
                    // trimming is applied in this class.
                    this._OWNERSERVERPARTSHOP_DESC = value;
                }
            }
            get
            {
                return this._OWNERSERVERPARTSHOP_DESC;
            }
        }
    }
}
