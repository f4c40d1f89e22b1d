/*
 * Carries one change-log entry for a fixed asset. It records the id and name of the table
 * involved, a numeric change type, the time, a description, an operation type, the before and
 * after values as text, and the operator's id and name. It is a data contract, so its [DataMember]
 * properties are what gets serialized, and each wraps a private nullable field that starts as
 * null. Setters write only when the new value differs, which leaves the same end state as a plain
 * assignment.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类 PROPERTYASSETSLOG 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class PROPERTYASSETSLOGModel
    {
        private int? _PROPERTYASSETSLOG_ID;
        /// <summary>
        /// TABLE_ID and TABLE_NAME are independent fields, with no check that either is set or that
        /// they belong together.
        /// </summary>
        private int? _TABLE_ID;
        private string _TABLE_NAME;
        /// <summary>
        /// CHANGE_TYPE is an int? while OPERATE_TYPE is a string. The two are unrelated fields
        /// here, and neither is limited to a fixed set of values.
        /// </summary>
        private int? _CHANGE_TYPE;
        private DateTime? _OPERATE_DATE;
        private string _OPERATE_DESC;
        private string _OPERATE_TYPE;
        /// <summary>
        /// Before and after values are both plain strings, so numbers or dates are kept in whatever
        /// text form the caller produced. This class does no parsing, so comparing them as values
        /// has to happen elsewhere.
        /// </summary>
        private string _OPERATE_VALUE;
        private string _OPERATE_NEWVALUE;
        private int? _OPERATE_ID;
        private string _OPERATE_NAME;
        /// <summary>
        /// 固定资产变更记录
        /// </summary>
        [DataMember]
        public int? PROPERTYASSETSLOG_ID
        {
            set
            {
                if (this._PROPERTYASSETSLOG_ID != value)
                {
                    this._PROPERTYASSETSLOG_ID = value;
                }
            }
            get
            {
                return this._PROPERTYASSETSLOG_ID;
            }
        }
        /// <summary>
        /// 相关变更实体记录
        /// </summary>
        [DataMember]
        public int? TABLE_ID
        {
            set
            {
                // As in every setter here, the lifted != treats null and a number as different:
                // null over 7 writes null, 7 over 7 skips, and the field ends equal to value.
                if (this._TABLE_ID != value)
                {
                    this._TABLE_ID = value;
                }
            }
            get
            {
                return this._TABLE_ID;
            }
        }
        /// <summary>
        /// 相关变更实体名
        /// </summary>
        [DataMember]
        public string TABLE_NAME
        {
            set
            {
                if (this._TABLE_NAME != value)
                {
                    this._TABLE_NAME = value;
                }
            }
            get
            {
                return this._TABLE_NAME;
            }
        }
        /// <summary>
        /// 变更类型
        /// </summary>
        [DataMember]
        public int? CHANGE_TYPE
        {
            set
            {
                if (this._CHANGE_TYPE != value)
                {
                    this._CHANGE_TYPE = value;
                }
            }
            get
            {
                return this._CHANGE_TYPE;
            }
        }
        /// <summary>
        /// 变更时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality ignores Kind, so the same tick count with a different Kind
                // keeps the stored value and its original Kind.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get
            {
                return this._OPERATE_DATE;
            }
        }
        /// <summary>
        /// 变更说明
        /// </summary>
        [DataMember]
        public string OPERATE_DESC
        {
            set
            {
                if (this._OPERATE_DESC != value)
                {
                    this._OPERATE_DESC = value;
                }
            }
            get
            {
                return this._OPERATE_DESC;
            }
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        [DataMember]
        public string OPERATE_TYPE
        {
            set
            {
                if (this._OPERATE_TYPE != value)
                {
                    this._OPERATE_TYPE = value;
                }
            }
            get
            {
                return this._OPERATE_TYPE;
            }
        }
        /// <summary>
        /// 变更前值
        /// </summary>
        [DataMember]
        public string OPERATE_VALUE
        {
            set
            {
                // String != is ordinal and case-sensitive, so "OFF" over "off" writes, while an
                // equal string from another instance keeps the existing reference.
                if (this._OPERATE_VALUE != value)
                {
                    this._OPERATE_VALUE = value;
                }
            }
            get
            {
                return this._OPERATE_VALUE;
            }
        }
        /// <summary>
        /// 变更后值
        /// </summary>
        [DataMember]
        public string OPERATE_NEWVALUE
        {
            set
            {
                if (this._OPERATE_NEWVALUE != value)
                {
                    this._OPERATE_NEWVALUE = value;
                }
            }
            get
            {
                return this._OPERATE_NEWVALUE;
            }
        }
        /// <summary>
        /// 操作人id
        /// </summary>
        [DataMember]
        public int? OPERATE_ID
        {
            set
            {
                if (this._OPERATE_ID != value)
                {
                    this._OPERATE_ID = value;
                }
            }
            get
            {
                return this._OPERATE_ID;
            }
        }
        /// <summary>
        /// 操作人名称
        /// </summary>
        [DataMember]
        public string OPERATE_NAME
        {
            set
            {
                if (this._OPERATE_NAME != value)
                {
                    this._OPERATE_NAME = value;
                }
            }
            get
            {
                // Returns the stored name with no lookup from OPERATE_ID, so the two can disagree
                // if only one was set.
                return this._OPERATE_NAME;
            }
        }
    }
}
