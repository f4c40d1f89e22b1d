/*
 * Carries one fixed asset of a service station. It holds the asset's codes, name, region, type,
 * index, area, location text, state, description, amount and fee type, plus an extension JSON
 * string and fields for who created and last changed it and when. It is a data contract whose
 * [DataMember] properties are serialized; with no Order given, DataContractSerializer writes them
 * alphabetically, not in declaration order. Each property wraps a private nullable field of type
 * int?, short?, double?, string or DateTime? that starts as null. Setters write only when the
 * value differs, giving the same end state as a plain assignment, and no property reads another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类 PROPERTYASSETS 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class PROPERTYASSETSModel
    {
        /// <summary>
        /// PROPERTYASSETS_ID is one int?, while PROPERTYASSETS_IDS is a string group. Setting
        /// either leaves the other unchanged, and the string is never parsed here.
        /// </summary>
        private int? _PROPERTYASSETS_ID;
        private string _PROPERTYASSETS_IDS;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        /// <summary>
        /// Region, type, index and fee type use short?, so callers holding an int must cast. An int
        /// variable holding 40000 cast to short in an unchecked context wraps to -25536 (40000 -
        /// 65536), and the setter stores that without complaint.
        /// </summary>
        private short? _PROPERTYASSETS_REGION;
        private short? _PROPERTYASSETS_TYPE;
        private string _PROPERTYASSETS_TYPES;
        private string _PROPERTYASSETS_CODE;
        private string _PROPERTYASSETS_NAME;
        private short? _PROPERTYASSETS_INDEX;
        /// <summary>
        /// Area and amount use double?, so decimal fractions are approximate. For example, 0.1 +
        /// 0.2 yields 0.30000000000000004, which the setter sees as different from a stored 0.3 and
        /// writes.
        /// </summary>
        private double? _PROPERTYASSETS_AREA;
        private string _PROPERTYASSETS_INFO;
        private int? _PROPERTYASSETS_STATE;
        private string _PROPERTYASSETS_DESC;
        private double? _PROPERTYASSETS_AMOUNT;
        private short? _PROPERTYASSETS_FEETYPE;
        /// <summary>
        /// EXTENDJSON is kept as raw text. Nothing here parses or validates it, so malformed JSON
        /// is stored and serialized as an ordinary string.
        /// </summary>
        private string _EXTENDJSON;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// Staff, creation time, operator and operation time are separate fields. None is filled in
        /// automatically, so each stays null until a caller sets it.
        /// </summary>
        private DateTime? _CREATE_DATE;
        private int? _OPERATOR_ID;
        private string _OPERATOR_NAME;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// 服务站固定资产
        /// </summary>
        [DataMember]
        public int? PROPERTYASSETS_ID
        {
            set
            {
                if (this._PROPERTYASSETS_ID != value)
                {
                    this._PROPERTYASSETS_ID = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_ID;
            }
        }
        /// <summary>
        /// 关联企业固定资产代码组
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_IDS
        {
            set
            {
                // String != is ordinal and case-sensitive, so "A1" over an equal "A1" keeps the
                // current instance, while "a1" over "A1" writes.
                if (this._PROPERTYASSETS_IDS != value)
                {
                    this._PROPERTYASSETS_IDS = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_IDS;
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
        /// 固定资产区域
        /// </summary>
        [DataMember]
        public short? PROPERTYASSETS_REGION
        {
            set
            {
                // The lifted != on short? treats null and a number as different: 3 over null
                // writes, null over 3 clears, and 3 over 3 skips.
                if (this._PROPERTYASSETS_REGION != value)
                {
                    this._PROPERTYASSETS_REGION = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_REGION;
            }
        }
        /// <summary>
        /// 固定资产类型
        /// </summary>
        [DataMember]
        public short? PROPERTYASSETS_TYPE
        {
            set
            {
                if (this._PROPERTYASSETS_TYPE != value)
                {
                    this._PROPERTYASSETS_TYPE = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_TYPE;
            }
        }
        /// <summary>
        /// 固定资产类型组
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_TYPES
        {
            set
            {
                if (this._PROPERTYASSETS_TYPES != value)
                {
                    this._PROPERTYASSETS_TYPES = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_TYPES;
            }
        }
        /// <summary>
        /// 资产编码
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_CODE
        {
            set
            {
                if (this._PROPERTYASSETS_CODE != value)
                {
                    this._PROPERTYASSETS_CODE = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_CODE;
            }
        }
        /// <summary>
        /// 资产名称
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_NAME
        {
            set
            {
                if (this._PROPERTYASSETS_NAME != value)
                {
                    this._PROPERTYASSETS_NAME = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_NAME;
            }
        }
        /// <summary>
        /// 固定资产编号
        /// </summary>
        [DataMember]
        public short? PROPERTYASSETS_INDEX
        {
            set
            {
                // PROPERTYASSETS_INDEX is limited to the short range of -32768 to 32767, and
                // nothing here keeps it unique across assets.
                if (this._PROPERTYASSETS_INDEX != value)
                {
                    this._PROPERTYASSETS_INDEX = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_INDEX;
            }
        }
        /// <summary>
        /// 固定资产面积
        /// </summary>
        [DataMember]
        public double? PROPERTYASSETS_AREA
        {
            set
            {
                // Double comparison makes -0.0 equal to 0.0, so -0.0 over a stored 0.0 keeps 0.0.
                // NaN never equals itself, so NaN over NaN still writes.
                if (this._PROPERTYASSETS_AREA != value)
                {
                    this._PROPERTYASSETS_AREA = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_AREA;
            }
        }
        /// <summary>
        /// 位置信息
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_INFO
        {
            set
            {
                if (this._PROPERTYASSETS_INFO != value)
                {
                    this._PROPERTYASSETS_INFO = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_INFO;
            }
        }
        /// <summary>
        /// 固定资产状态
        /// </summary>
        [DataMember]
        public int? PROPERTYASSETS_STATE
        {
            set
            {
                // PROPERTYASSETS_STATE is an int? with no range check, so any int, including
                // negatives, is stored as given.
                if (this._PROPERTYASSETS_STATE != value)
                {
                    this._PROPERTYASSETS_STATE = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_STATE;
            }
        }
        /// <summary>
        /// 固定资产描述
        /// </summary>
        [DataMember]
        public string PROPERTYASSETS_DESC
        {
            set
            {
                if (this._PROPERTYASSETS_DESC != value)
                {
                    this._PROPERTYASSETS_DESC = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_DESC;
            }
        }
        /// <summary>
        /// 固定资产价格/租赁费
        /// </summary>
        [DataMember]
        public double? PROPERTYASSETS_AMOUNT
        {
            set
            {
                // The same double rules as PROPERTYASSETS_AREA apply here. A value that only
                // prints the same, such as 0.30000000000000004 against 0.3, still counts as a
                // change.
                if (this._PROPERTYASSETS_AMOUNT != value)
                {
                    this._PROPERTYASSETS_AMOUNT = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_AMOUNT;
            }
        }
        /// <summary>
        /// 费用类型
        /// </summary>
        [DataMember]
        public short? PROPERTYASSETS_FEETYPE
        {
            set
            {
                if (this._PROPERTYASSETS_FEETYPE != value)
                {
                    this._PROPERTYASSETS_FEETYPE = value;
                }
            }
            get
            {
                return this._PROPERTYASSETS_FEETYPE;
            }
        }
        /// <summary>
        /// 扩展属性Json
        /// </summary>
        [DataMember]
        public string EXTENDJSON
        {
            set
            {
                if (this._EXTENDJSON != value)
                {
                    this._EXTENDJSON = value;
                }
            }
            get
            {
                return this._EXTENDJSON;
            }
        }
        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    // STAFF_ID and OPERATOR_ID are distinct fields, and setting one never fills
                    // the other.
                    this._STAFF_ID = value;
                }
            }
            get
            {
                return this._STAFF_ID;
            }
        }
        /// <summary>
        /// 员工姓名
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
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime? CREATE_DATE
        {
            set
            {
                // CREATE_DATE and OPERATE_DATE are both set only by callers. Nothing keeps
                // CREATE_DATE earlier than OPERATE_DATE or stops a later set from overwriting
                // CREATE_DATE.
                if (this._CREATE_DATE != value)
                {
                    this._CREATE_DATE = value;
                }
            }
            get
            {
                return this._CREATE_DATE;
            }
        }
        /// <summary>
        /// 操作人ID
        /// </summary>
        [DataMember]
        public int? OPERATOR_ID
        {
            set
            {
                if (this._OPERATOR_ID != value)
                {
                    this._OPERATOR_ID = value;
                }
            }
            get
            {
                return this._OPERATOR_ID;
            }
        }
        /// <summary>
        /// 操作人姓名
        /// </summary>
        [DataMember]
        public string OPERATOR_NAME
        {
            set
            {
                if (this._OPERATOR_NAME != value)
                {
                    this._OPERATOR_NAME = value;
                }
            }
            get
            {
                // OPERATOR_NAME is not derived from OPERATOR_ID, so the two match only if callers
                // set both together.
                return this._OPERATOR_NAME;
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind. The same tick count marked
                // Utc over a stored Unspecified value therefore fails this test, and the stored
                // Kind stays.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get
            {
                // Returns null until set; the getter never substitutes the creation time or the
                // current time.
                return this._OPERATE_DATE;
            }
        }
    }
}
