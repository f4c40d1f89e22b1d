/*
 * Describes one input parameter of an interface as a serializable data contract made only of
 * properties. Each property wraps a private nullable or string field whose setter assigns only
 * when the value differs. The parameter links to its interface through INTERFACE_ID and to a data
 * model through INTERFACEMODEL_ID, and neither link is checked here.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 接口入参表
    /// </summary>
    [DataContract]
    public class INTERFACEPARAMSModel
    {
        #region Model
        private int? _INTERFACEPARAMS_ID;
        private int? _INTERFACE_ID;
        private int? _INTERFACEMODEL_ID;
        /// <summary>
        /// Held as short?; the summary lists 1 to 4, but any short, such as 0 or 9, is stored as
        /// given.
        /// </summary>
        private short? _INTERFACEPARAMS_FORMAT;
        /// <summary>
        /// The name is a plain string with no uniqueness or format check, so nothing here stops two
        /// parameters of one interface from sharing it.
        /// </summary>
        private string _INTERFACEPARAMS_NAME;
        private string _INTERFACEPARAMS_COMMENT;
        /// <summary>
        /// The flag is a short? rather than bool, so null, 0, 1 and any other short all stay
        /// distinct values.
        /// </summary>
        private short? _INTERFACEPARAMS_REQUIRED;// 必填
        private DateTime? _OPERATE_DATE;
        private string _INTERFACEPARAMS_DESC;
        /// <summary>
        /// 入参主键
        /// </summary>
        [DataMember]
        public int? INTERFACEPARAMS_ID
        {
            // This uses the lifted != of int?: null to 3 stores 3, 3 to 3 skips, and 3 to null
            // stores null.
            set
            {
                if (_INTERFACEPARAMS_ID != value)
                {
                    _INTERFACEPARAMS_ID = value;
                }
            }
            get { return _INTERFACEPARAMS_ID; }
        }
        /// <summary>
        /// 接口ID
        /// </summary>
        [DataMember]
        public int? INTERFACE_ID
        {
            set
            {
                if (_INTERFACE_ID != value)
                {
                    _INTERFACE_ID = value;
                }
            }
            get { return _INTERFACE_ID; }
        }
        /// <summary>
        /// 数据模型ID
        /// </summary>
        [DataMember]
        public int? INTERFACEMODEL_ID
        {
            set
            {
                if (_INTERFACEMODEL_ID != value)
                {
                    _INTERFACEMODEL_ID = value;
                }
            }
            get { return _INTERFACEMODEL_ID; }
        }
        /// <summary>
        /// 入参格式：1-字符串类型；2-数字类型；3-浮点类型；4-日期类型
        /// </summary>
        [DataMember]
        public short? INTERFACEPARAMS_FORMAT
        {
            set
            {
                if (_INTERFACEPARAMS_FORMAT != value)
                {
                    _INTERFACEPARAMS_FORMAT = value;
                }
            }
            get { return _INTERFACEPARAMS_FORMAT; }
        }

        /// <summary>
        /// 入参名称
        /// </summary>
        [DataMember]
        public string INTERFACEPARAMS_NAME
        {
            set
            {
                if (_INTERFACEPARAMS_NAME != value)
                {
                    _INTERFACEPARAMS_NAME = value;
                }
            }
            get { return _INTERFACEPARAMS_NAME; }
        }
        /// <summary>
        /// 入参备注
        /// </summary>
        [DataMember]
        public string INTERFACEPARAMS_COMMENT
        {
            set
            {
                if (_INTERFACEPARAMS_COMMENT != value)
                {
                    _INTERFACEPARAMS_COMMENT = value;
                }
            }
            get { return _INTERFACEPARAMS_COMMENT; }
        }
        /// <summary>
        /// 是否是必填(1：是；0：否)
        /// </summary>
        [DataMember]
        public short? INTERFACEPARAMS_REQUIRED
        {
            set
            {
                if (_INTERFACEPARAMS_REQUIRED != value)
                {
                    _INTERFACEPARAMS_REQUIRED = value;
                }
            }
            // The getter returns the stored value as is; a null is not turned into 0.
            get
            {
                return _INTERFACEPARAMS_REQUIRED;
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            // DateTime equality ignores Kind, so a new value with the same ticks but a different
            // Kind does not replace the stored one.
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }
        /// <summary>
        /// 入参描述
        /// </summary>
        [DataMember]
        public string INTERFACEPARAMS_DESC
        {
            set
            {
                if (_INTERFACEPARAMS_DESC != value)
                {
                    _INTERFACEPARAMS_DESC = value;
                }
            }
            get { return _INTERFACEPARAMS_DESC; }
        }
        #endregion Model
    }

}
