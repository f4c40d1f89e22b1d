/*
 * Describes one node of a configuration catalogue tree as a serializable data contract made only
 * of properties. Each property reads and writes a private nullable or string field, and each
 * setter assigns only when the new value differs from the stored one. A node points to its parent
 * through CATALOGUE_PID, but nothing here checks that the parent exists or that the links form no
 * cycle.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 运行配置目录树
    /// </summary>
    [DataContract]
    public class CATALOGUEModel
    {
        #region Model
        /// <summary>
        /// All fields are null on a new instance, as there is no constructor or initializer.
        /// </summary>
        private int? _CATALOGUE_ID;
        /// <summary>
        /// Holds the parent node's CATALOGUE_ID; a null here is accepted, and the class itself
        /// gives it no special meaning.
        /// </summary>
        private int? _CATALOGUE_PID;
        private int? _CATALOGUE_TYPE;
        private string _CATALOGUE_NAME;
        private string _CATALOGUE_PATH;
        private string _CATALOGUE_URL;
        private short? _CONTAIN_TABLEID;
        private string _PARAMS_TABLENAME;
        private string _DATABASE_TABLENAME;
        private string _STORAGE_TABLENAME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// Unlike the string dates in the approval model, this is a DateTime?, so the value is read
        /// as a date when deserialized rather than stored as free text.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        private string _CATALOGUE_DESC;
        /// <summary>
        /// 自增主键
        /// </summary>
        [DataMember]
        public int? CATALOGUE_ID
        {
            // This uses the lifted != of int?: null to 0 is a change and stores 0, while 0 to 0 is
            // skipped.
            set
            {
                if (_CATALOGUE_ID != value)
                {
                    _CATALOGUE_ID = value;
                }
            }
            get { return _CATALOGUE_ID; }
        }
        /// <summary>
        /// 父自增ID
        /// </summary>
        [DataMember]
        public int? CATALOGUE_PID
        {
            set
            {
                if (_CATALOGUE_PID != value)
                {
                    _CATALOGUE_PID = value;
                }
            }
            get { return _CATALOGUE_PID; }
        }
        /// <summary>
        /// 0-系统目录；1-模块目录；2-接口目录；3-表目录
        /// </summary>
        [DataMember]
        public int? CATALOGUE_TYPE
        {
            // Any int is stored, such as 4 or -1, beyond the 0 to 3 listed in the summary.
            set
            {
                if (_CATALOGUE_TYPE != value)
                {
                    _CATALOGUE_TYPE = value;
                }
            }
            get { return _CATALOGUE_TYPE; }
        }
        /// <summary>
        /// 目录名称
        /// </summary>
        [DataMember]
        public string CATALOGUE_NAME
        {
            set
            {
                if (_CATALOGUE_NAME != value)
                {
                    _CATALOGUE_NAME = value;
                }
            }
            get { return _CATALOGUE_NAME; }
        }
        /// <summary>
        /// 目录路径--中文路径：如根目录/第一级目录
        /// </summary>
        [DataMember]
        public string CATALOGUE_PATH
        {
            set
            {
                if (_CATALOGUE_PATH != value)
                {
                    _CATALOGUE_PATH = value;
                }
            }
            get { return _CATALOGUE_PATH; }
        }
        /// <summary>
        /// No summary is given; as a plain string it is stored without any URL format check.
        /// </summary>
        [DataMember]
        public string CATALOGUE_URL
        {
            set
            {
                if (_CATALOGUE_URL != value)
                {
                    _CATALOGUE_URL = value;
                }
            }
            get { return _CATALOGUE_URL; }
        }
        /// <summary>
        /// 是否包含表ID（0-不包含；1-包含）
        /// </summary>
        [DataMember]
        public short? CONTAIN_TABLEID
        {
            // Kept as short? rather than bool, so values other than 0 and 1, such as 2, are stored
            // unchanged.
            set
            {
                if (_CONTAIN_TABLEID != value)
                {
                    _CONTAIN_TABLEID = value;
                }
            }
            get { return _CONTAIN_TABLEID; }
        }
        [DataMember]
        public string PARAMS_TABLENAME
        {
            set
            {
                if (_PARAMS_TABLENAME != value)
                {
                    _PARAMS_TABLENAME = value;
                }
            }
            get { return _PARAMS_TABLENAME; }
        }
        [DataMember]
        public string DATABASE_TABLENAME
        {
            set
            {
                if (_DATABASE_TABLENAME != value)
                {
                    _DATABASE_TABLENAME = value;
                }
            }
            get { return _DATABASE_TABLENAME; }
        }
        [DataMember]
        public string STORAGE_TABLENAME
        {
            set
            {
                if (_STORAGE_TABLENAME != value)
                {
                    _STORAGE_TABLENAME = value;
                }
            }
            get { return _STORAGE_TABLENAME; }
        }
        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
            get { return _STAFF_ID; }
        }
        /// <summary>
        /// 操作人姓名
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            // DateTime != compares ticks only and ignores Kind. Assigning a UTC value with the
            // same ticks as a stored local value therefore skips the assignment, and the stored
            // Kind remains.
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
        /// 描述
        /// </summary>
        [DataMember]
        public string CATALOGUE_DESC
        {
            set
            {
                if (_CATALOGUE_DESC != value)
                {
                    _CATALOGUE_DESC = value;
                }
            }
            get { return _CATALOGUE_DESC; }
        }
        #endregion Model
    }

}
