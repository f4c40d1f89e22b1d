/*
 * Describes one return value of an interface as a serializable data contract made only of
 * properties. It mirrors the input-parameter model but has no required flag. Each property wraps a
 * private nullable or string field whose setter assigns only when the new value differs from the
 * stored one. INTERFACE_ID and INTERFACEMODEL_ID link it to an interface and a data model without
 * any check here.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 接口返回值表
    /// </summary>
    [DataContract]
    public class INTERFACERESPONSEModel
    {
        #region Model
        /// <summary>
        /// With no constructor or initializer, every field is null on a new or deserialized
        /// instance.
        /// </summary>
        private int? _INTERFACERESPONSE_ID;
        private int? _INTERFACE_ID;
        private int? _INTERFACEMODEL_ID;
        /// <summary>
        /// The format is a short?; values outside the 1 to 4 in the summary, such as 5, are stored
        /// unchanged.
        /// </summary>
        private short? _INTERFACERESPONSE_FORMAT;
        private string _INTERFACERESPONSE_NAME;
        private string _INTERFACERESPONSE_COMMENT;
        private DateTime? _OPERATE_DATE;
        private string _INTERFACERESPONSE_DESC;
        /// <summary>
        /// 返回值主键
        /// </summary>
        [DataMember]
        public int? INTERFACERESPONSE_ID
        {
            set
            {
                // This uses the lifted != of int?: assigning null over 8 stores null, while
                // assigning 8 over 8 skips.
                if (_INTERFACERESPONSE_ID != value)
                {
                    _INTERFACERESPONSE_ID = value;
                }
            }
            get { return _INTERFACERESPONSE_ID; }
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
        /// 返回值格式：1-字符串类型；2-数字类型；3-浮点类型；4-日期类型
        /// </summary>
        [DataMember]
        public short? INTERFACERESPONSE_FORMAT
        {
            set
            {
                if (_INTERFACERESPONSE_FORMAT != value)
                {
                    _INTERFACERESPONSE_FORMAT = value;
                }
            }
            get { return _INTERFACERESPONSE_FORMAT; }
        }

        /// <summary>
        /// 返回值名称
        /// </summary>
        [DataMember]
        public string INTERFACERESPONSE_NAME
        {
            // Name, comment and description are separate strings. None of their setters trims or
            // checks them, so empty text is stored as given.
            set
            {
                if (_INTERFACERESPONSE_NAME != value)
                {
                    _INTERFACERESPONSE_NAME = value;
                }
            }
            get { return _INTERFACERESPONSE_NAME; }
        }
        /// <summary>
        /// 返回值备注
        /// </summary>
        [DataMember]
        public string INTERFACERESPONSE_COMMENT
        {
            set
            {
                if (_INTERFACERESPONSE_COMMENT != value)
                {
                    _INTERFACERESPONSE_COMMENT = value;
                }
            }
            get { return _INTERFACERESPONSE_COMMENT; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            // DateTime != compares ticks and ignores Kind, so a value with equal ticks but another
            // Kind leaves the stored value and its Kind in place.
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
        /// 返回值描述
        /// </summary>
        [DataMember]
        public string INTERFACERESPONSE_DESC
        {
            set
            {
                if (_INTERFACERESPONSE_DESC != value)
                {
                    _INTERFACERESPONSE_DESC = value;
                }
            }
            get { return _INTERFACERESPONSE_DESC; }
        }
        #endregion Model
    }

}
