using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// table OWNERUNITModel
    /// OWNERUNIT_ID                            numeric(9,0) not null,                     
    /// OWNERUNIT_PID                           numeric(9,0) null,                         
    /// PROVINCE_CODE                           numeric(9,0) null,                         
    /// PROVINCE_BUSINESSCODE                   numeric(9,0) null,                         
    /// OWNERUNIT_NAME                          varchar(100) not null,                     
    /// OWNERUNIT_EN                            varchar(50) null,                          
    /// OWNERUNIT_NATURE                        numeric(9,0) not null,                     
    /// OWNERUNIT_GUID                          varchar(100) not null,                     
    /// OWNERUNIT_INDEX                         numeric(9,0) not null,                     
    /// OWNERUNIT_ICO                           varchar(50) null,                          
    /// OWNERUNIT_STATE                         numeric(1,0) not null,                     
    /// STAFF_ID                                numeric(9,0) not null,                     
    /// STAFF_NAME                              varchar(20) not null,                      
    /// OPERATE_DATE                            date not null,              
    /// OWNERUNIT_DESC                          varchar(500) null,                         
    /// ISSUPPORTPOINT                          numeric(1,0) null,                         
    /// DOWNLOAD_DATE                           date null,                                 
    /// WECHATPUBLICSIGN_ID                     numeric(9,0) null,
    /// </summary>
    [DataContract]
    public class OWNERUNITModel
    {
        #region field
        /// <summary>
        /// Nothing here enforces the not null columns (NAME, NATURE, GUID, INDEX, STATE, STAFF_ID,
        /// STAFF_NAME, OPERATE_DATE). A new instance holds null in all of them until they are set.
        /// Data read without those members also leaves them null, because no member is marked
        /// IsRequired.
        /// </summary>
        private int? _OWNERUNIT_ID;
        /// <summary>
        /// The parent link has the same type as OWNERUNIT_ID. This class checks it against no other
        /// record, so a null parent and any other number are accepted alike.
        /// </summary>
        private int? _OWNERUNIT_PID;
        private int? _PROVINCE_CODE;
        private int? _PROVINCE_BUSINESSCODE;
        private string _OWNERUNIT_NAME;
        private string _OWNERUNIT_EN;
        private int? _OWNERUNIT_NATURE;
        private string _OWNERUNIT_GUID;
        private int? _OWNERUNIT_INDEX;
        private string _OWNERUNIT_ICO;
        private short? _OWNERUNIT_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _OWNERUNIT_DESC;
        private short? _ISSUPPORTPOINT;
        private DateTime? _DOWNLOAD_DATE;
        private int? _WECHATPUBLICSIGN_ID;
        #endregion

        #region property

        /// <summary>
        /// OWNERUNIT_ID
        /// 字段状态：not null
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                // When no Order is given, members are serialized in alphabetical order of their
                // names, not in the field order shown here. Adding a member can therefore shift
                // where the others appear in the output.
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_PID
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_PID
        {
            get { return _OWNERUNIT_PID; }
            set
            {
                if (_OWNERUNIT_PID != value)
                {
                    _OWNERUNIT_PID = value;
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
        /// PROVINCE_BUSINESSCODE
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? PROVINCE_BUSINESSCODE
        {
            get { return _PROVINCE_BUSINESSCODE; }
            set
            {
                if (_PROVINCE_BUSINESSCODE != value)
                {
                    _PROVINCE_BUSINESSCODE = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_NAME
        /// 字段状态：not null
        /// 字段数据类型：varchar(100)
        /// 字段精度范围：100
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                // Length is not checked here. A name longer than the 100 characters of its column
                // is stored in full, and the same holds for every string member.
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_EN
        /// 字段状态：
        /// 字段数据类型：varchar(50)
        /// 字段精度范围：50
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string OWNERUNIT_EN
        {
            get { return _OWNERUNIT_EN; }
            set
            {
                if (_OWNERUNIT_EN != value)
                {
                    _OWNERUNIT_EN = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_NATURE
        /// 字段状态：not null
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_NATURE
        {
            get { return _OWNERUNIT_NATURE; }
            set
            {
                if (_OWNERUNIT_NATURE != value)
                {
                    _OWNERUNIT_NATURE = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_GUID
        /// 字段状态：not null
        /// 字段数据类型：varchar(100)
        /// 字段精度范围：100
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string OWNERUNIT_GUID
        {
            get { return _OWNERUNIT_GUID; }
            set
            {
                // The identifier is held as text, so the setter compares it ordinally. The same
                // identifier written once in upper case and once in lower case counts as a change
                // and replaces the stored one.
                if (_OWNERUNIT_GUID != value)
                {
                    _OWNERUNIT_GUID = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_INDEX
        /// 字段状态：not null
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_INDEX
        {
            get { return _OWNERUNIT_INDEX; }
            set
            {
                if (_OWNERUNIT_INDEX != value)
                {
                    _OWNERUNIT_INDEX = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_ICO
        /// 字段状态：
        /// 字段数据类型：varchar(50)
        /// 字段精度范围：50
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string OWNERUNIT_ICO
        {
            get { return _OWNERUNIT_ICO; }
            set
            {
                if (_OWNERUNIT_ICO != value)
                {
                    _OWNERUNIT_ICO = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_STATE
        /// 字段状态：not null
        /// 字段数据类型：numeric(1,0)
        /// 字段精度范围：(1,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public short? OWNERUNIT_STATE
        {
            get { return _OWNERUNIT_STATE; }
            set
            {
                // numeric(1,0) keeps -9 to 9, all within short. The setter accepts any short, such
                // as 10 or -100, without a range check.
                if (_OWNERUNIT_STATE != value)
                {
                    _OWNERUNIT_STATE = value;
                }
            }
        }

        /// <summary>
        /// STAFF_ID
        /// 字段状态：not null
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
        /// 字段状态：not null
        /// 字段数据类型：varchar(20)
        /// 字段精度范围：20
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
                // This column allows 20 characters, while STAFF_NAME in COMMODITYTYPEModel allows
                // 50. A name copied from that model can exceed this limit, and nothing here
                // shortens it.
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        /// <summary>
        /// OPERATE_DATE
        /// 字段状态：not null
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
                // The column type is date, but the property holds a full DateTime. The setter
                // keeps whatever time of day it is given, so 10:30 and 00:00 on the same day
                // compare unequal and count as a change.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// OWNERUNIT_DESC
        /// 字段状态：
        /// 字段数据类型：varchar(500)
        /// 字段精度范围：500
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public string OWNERUNIT_DESC
        {
            get { return _OWNERUNIT_DESC; }
            set
            {
                if (_OWNERUNIT_DESC != value)
                {
                    _OWNERUNIT_DESC = value;
                }
            }
        }

        /// <summary>
        /// ISSUPPORTPOINT
        /// 字段状态：
        /// 字段数据类型：numeric(1,0)
        /// 字段精度范围：(1,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public short? ISSUPPORTPOINT
        {
            get { return _ISSUPPORTPOINT; }
            set
            {
                if (_ISSUPPORTPOINT != value)
                {
                    _ISSUPPORTPOINT = value;
                }
            }
        }

        /// <summary>
        /// DOWNLOAD_DATE
        /// 字段状态：
        /// 字段数据类型：date
        /// 字段精度范围：
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            get { return _DOWNLOAD_DATE; }
            set
            {
                // Unlike OPERATE_DATE, this column allows null, so null here is an expected state
                // and not a missing value.
                if (_DOWNLOAD_DATE != value)
                {
                    _DOWNLOAD_DATE = value;
                }
            }
        }

        /// <summary>
        /// WECHATPUBLICSIGN_ID
        /// 字段状态：
        /// 字段数据类型：numeric(9,0)
        /// 字段精度范围：(9,0)
        /// 最小值：
        /// 最大值：
        /// 字段描述：
        /// </summary>
        [DataMember]
        public int? WECHATPUBLICSIGN_ID
        {
            get { return _WECHATPUBLICSIGN_ID; }
            set
            {
                if (_WECHATPUBLICSIGN_ID != value)
                {
                    _WECHATPUBLICSIGN_ID = value;
                }
            }
        }

        #endregion
    }
}
