using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// table COMMODITYTYPEModel
    /// COMMODITYTYPE_ID                        numeric(9,0) not null,
    /// COMMODITYTYPE_NAME                      varchar(50) null,
    /// COMMODITYTYPE_EN                        varchar(50) null,
    /// COMMODITYTYPE_DESC                      varchar(100) null,
    /// COMMODITYTYPE_VALID                     numeric(1,0) null,
    /// COMMODITYTYPE_PID                       numeric(9,0) null,
    /// COMMODITYTYPE_INDEX                     numeric(9,0) null,
    /// COMMODITYTYPE_CODE                      numeric(9,0) null,
    /// CIGARETTE_TYPE                          numeric(2,0) null,
    /// PROVINCE_ID                             numeric(12,0) null,
    /// PROVINCE_CODE                           numeric(9,0) null,
    /// ADDTIME                                 date null,
    /// STAFF_ID                                numeric(9,0) null,
    /// STAFF_NAME                              varchar(50) null,
    /// OPERATE_DATE                            date null
    /// </summary>
    [DataContract]
    public class COMMODITYTYPEModel
    {
        #region field
        /// <summary>
        /// With [DataContract], only members marked [DataMember] are serialized. The wire names are
        /// the property names, since no Name is given, so renaming a property breaks exchange with
        /// peers that use the old name.
        /// </summary>
        private int? _COMMODITYTYPE_ID;
        private string _COMMODITYTYPE_NAME;
        private string _COMMODITYTYPE_EN;
        private string _COMMODITYTYPE_DESC;
        private short? _COMMODITYTYPE_VALID;
        private int? _COMMODITYTYPE_PID;
        /// <summary>
        /// INDEX and CODE are decimal, while the other numeric(9,0) columns map to int. Comparing
        /// or joining them with int values needs a conversion.
        /// </summary>
        private decimal? _COMMODITYTYPE_INDEX;
        private decimal? _COMMODITYTYPE_CODE;
        private int? _CIGARETTE_TYPE;
        private int? _PROVINCE_ID;
        private int? _PROVINCE_CODE;
        private DateTime? _ADDTIME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        #endregion

        #region property

        /// <summary>
        /// COMMODITYTYPE_ID
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? COMMODITYTYPE_ID
        {
            // COMMODITYTYPE_ID is nullable although its column is not null. A new instance returns
            // null here until an id is set, so callers must check for null before treating it as a
            // key.
            get { return _COMMODITYTYPE_ID; }
            set
            {
                // The lifted != treats two nulls as equal and null against any number as unequal.
                // Setting null over null, or 5 over 5, leaves the field untouched. Any change hook
                // belongs inside this check so that it fires only on a real change.
                if (_COMMODITYTYPE_ID != value)
                {
                    _COMMODITYTYPE_ID = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_NAME
        /// 字段状态：
        /// 字段数据类型：varchar(50)
        /// 字段精度范围：50
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string COMMODITYTYPE_NAME
        {
            get { return _COMMODITYTYPE_NAME; }
            set
            {
                // String != compares content ordinally and case-sensitively. "Tea" over "tea"
                // counts as a change, while an equal string from another instance does not replace
                // the stored reference.
                if (_COMMODITYTYPE_NAME != value)
                {
                    _COMMODITYTYPE_NAME = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_EN
        /// 字段状态：
        /// 字段数据类型：varchar(50)
        /// 字段精度范围：50
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string COMMODITYTYPE_EN
        {
            get { return _COMMODITYTYPE_EN; }
            set
            {
                if (_COMMODITYTYPE_EN != value)
                {
                    _COMMODITYTYPE_EN = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_DESC
        /// 字段状态：
        /// 字段数据类型：varchar(100)
        /// 字段精度范围：100
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string COMMODITYTYPE_DESC
        {
            get { return _COMMODITYTYPE_DESC; }
            set
            {
                if (_COMMODITYTYPE_DESC != value)
                {
                    _COMMODITYTYPE_DESC = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_VALID
        /// 字段状态：
        /// 字段数据类型：numeric(1,0)
        /// 字段精度范围：(1,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public short? COMMODITYTYPE_VALID
        {
            get { return _COMMODITYTYPE_VALID; }
            set
            {
                // numeric(1,0) holds -9 to 9, which fits in short. The setter itself accepts any
                // short, such as 10, without a range check.
                if (_COMMODITYTYPE_VALID != value)
                {
                    _COMMODITYTYPE_VALID = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_PID
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? COMMODITYTYPE_PID
        {
            get { return _COMMODITYTYPE_PID; }
            set
            {
                if (_COMMODITYTYPE_PID != value)
                {
                    _COMMODITYTYPE_PID = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_INDEX
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public decimal? COMMODITYTYPE_INDEX
        {
            get { return _COMMODITYTYPE_INDEX; }
            set
            {
                // Decimal equality ignores scale. Assigning 2.00 over 2 counts as no change, and
                // the stored value keeps its earlier scale, which shows when it is formatted.
                if (_COMMODITYTYPE_INDEX != value)
                {
                    _COMMODITYTYPE_INDEX = value;
                }
            }
        }

        /// <summary>
        /// COMMODITYTYPE_CODE
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public decimal? COMMODITYTYPE_CODE
        {
            get { return _COMMODITYTYPE_CODE; }
            set
            {
                if (_COMMODITYTYPE_CODE != value)
                {
                    _COMMODITYTYPE_CODE = value;
                }
            }
        }

        /// <summary>
        /// CIGARETTE_TYPE
        /// 字段状态：
        /// 字段数据类型：numeric(2,0)
        /// 字段精度范围：(2,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? CIGARETTE_TYPE
        {
            get { return _CIGARETTE_TYPE; }
            set
            {
                if (_CIGARETTE_TYPE != value)
                {
                    _CIGARETTE_TYPE = value;
                }
            }
        }

        /// <summary>
        /// PROVINCE_ID
        /// 字段状态：
        /// 字段数据类型：numeric(12,0)
        /// 字段精度范围：(12,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? PROVINCE_ID
        {
            get { return _PROVINCE_ID; }
            set
            {
                if (_PROVINCE_ID != value)
                {
                    _PROVINCE_ID = value;
                }
            }
        }

        /// <summary>
        /// PROVINCE_CODE
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        /// <summary>
        /// ADDTIME
        /// 字段状态：
        /// 字段数据类型：date
        /// 字段精度范围：
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public DateTime? ADDTIME
        {
            get { return _ADDTIME; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value that differs
                // from the stored one only in Kind is not stored, and the old Kind stays.
                if (_ADDTIME != value)
                {
                    _ADDTIME = value;
                }
            }
        }

        /// <summary>
        /// STAFF_ID
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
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

        /// <summary>
        /// STAFF_NAME
        /// 字段状态：
        /// 字段数据类型：varchar(50)
        /// 字段精度范围：50
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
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

        /// <summary>
        /// OPERATE_DATE
        /// 字段状态：
        /// 字段数据类型：date
        /// 字段精度范围：
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// This member is not one of the table columns listed above. It is plain text: this class
        /// does no parsing or format check, so any string, empty or null, travels as given. The
        /// same holds for OPERATE_DATE_End.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE_Start
        {
            get { return _OPERATE_DATE_Start; }
            set
            {
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
        }

		[DataMember]
        public string OPERATE_DATE_End
        {
            get { return _OPERATE_DATE_End; }
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
        }

        #endregion
    }
}
