/*
 * Holds one row of the CODEBUILDER table as a data contract with fourteen private fields, each
 * exposed by a [DataMember] property so DataContractSerializer moves every value through the
 * accessors. All setters share one pattern: compare the incoming value with the stored one and
 * assign only when they differ. There is no validation, conversion or change notification, and all
 * fields start null. The class keeps no link between its fields, so related pairs such as
 * INTERFACE_ID and INTERFACE_SUBID, or FILE_NAME and FILE_PATH, are set and read independently.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  实体类，表名:CODEBUILDERModel 数据表:CODEBUILDER  
    ///</summary>
    [DataContract]
    public class CODEBUILDERModel
    {
        #region - Variable Declaration - 
		private System.Nullable<Int32> _CODEBUILDER_ID;
        private System.Nullable<Int32> _CODEBUILDER_PID;
        /// <summary>
        /// The format code is a nullable Int16 that accepts any short value. The class attaches no
        /// meaning to particular numbers.
        /// </summary>
        private System.Nullable<Int16> _CODEBUILDER_FORMAT;
        /// <summary>
        /// File name and path are stored exactly as given. Nothing here joins them, normalizes
        /// separators or checks the file system.
        /// </summary>
        private string _FILE_NAME;
        private string _FILE_PATH;
        /// <summary>
        /// Both interface ids are nullable and set independently: either, both or neither may be
        /// null, and no relation between them is enforced.
        /// </summary>
        private System.Nullable<Int32> _INTERFACE_ID;
        private System.Nullable<Int32> _INTERFACE_SUBID;
        /// <summary>
        /// Control id and control value are plain strings paired only by sitting on the same row.
        /// CONTROL_INDEX holds any Int32, duplicates included.
        /// </summary>
        private string _CONTROL_ID;
        private string _CONTROL_VALUE;
        private System.Nullable<Int32> _CONTROL_INDEX;
        private System.Nullable<Int16> _CODEBUILDER_STATE;
        private System.Nullable<DateTime> _OPERATE_DATE;
        private string _CODEBUILDER_DESC;
        /// <summary>
        /// The GUID is held as a string, not System.Guid, so its format is never checked. The
        /// setter compares ordinally, so the upper-case and lower-case spellings of the same GUID
        /// text count as a change and are stored.
        /// </summary>
        private string _CODEBUILDER_GUID;
        #endregion
        #region - Public Properties - 
		///<summary>
        /// CODEBUILDER_ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> CODEBUILDER_ID
        {
            // Getters return the backing field directly with no lazy default, so reading an unset
            // property yields null.
            get { return _CODEBUILDER_ID; }
            set
            {
                if (_CODEBUILDER_ID != value)
                {
                    _CODEBUILDER_ID = value;
                }
            }
        }

        ///<summary>
        /// 父级编号
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> CODEBUILDER_PID
	    {
			get { return _CODEBUILDER_PID; }
			set 
            { 
                if (_CODEBUILDER_PID != value) 
                { 
                    _CODEBUILDER_PID = value;
                }
            }
        }
        
        ///<summary>
        /// 代码格式
	    ///</summary>
        [DataMember]
        public System.Nullable<Int16> CODEBUILDER_FORMAT
	    {
			get { return _CODEBUILDER_FORMAT; }
			set 
            { 
                if (_CODEBUILDER_FORMAT != value) 
                { 
                    _CODEBUILDER_FORMAT = value;
                }
            }
        }

        ///<summary>
        /// 生成文件名称
        ///</summary>
        [DataMember]
        public string FILE_NAME
        {
            get { return _FILE_NAME; }
            set
            {
                if (_FILE_NAME != value)
                {
                    _FILE_NAME = value;
                }
            }
        }

        ///<summary>
        /// 文件路径
        ///</summary>
        [DataMember]
        public string FILE_PATH
        {
            get { return _FILE_PATH; }
            set
            {
                if (_FILE_PATH != value)
                {
                    _FILE_PATH = value;
                }
            }
        }
        
        ///<summary>
        /// 外键：INTERFACE_ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> INTERFACE_ID
	    {
			get { return _INTERFACE_ID; }
			set 
            { 
                if (_INTERFACE_ID != value) 
                { 
                    _INTERFACE_ID = value;
                }
            }
        }
        
        ///<summary>
        /// 明细表接口编号
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> INTERFACE_SUBID
	    {
			get { return _INTERFACE_SUBID; }
			set 
            { 
                if (_INTERFACE_SUBID != value) 
                { 
                    _INTERFACE_SUBID = value;
                }
            }
        }
        
        ///<summary>
        /// 控件ID
	    ///</summary>
        [DataMember]
        public string CONTROL_ID
	    {
			get { return _CONTROL_ID; }
			set 
            { 
                if (_CONTROL_ID != value) 
                { 
                    _CONTROL_ID = value;
                }
            }
        }
        
        ///<summary>
        /// 控件内容
	    ///</summary>
        [DataMember]
        public string CONTROL_VALUE
	    {
			get { return _CONTROL_VALUE; }
			set 
            { 
                if (_CONTROL_VALUE != value) 
                { 
                    _CONTROL_VALUE = value;
                }
            }
        }
        
        ///<summary>
        /// 排序
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> CONTROL_INDEX
	    {
			get { return _CONTROL_INDEX; }
			set 
            { 
                // Negative and repeated indexes are accepted as they are. The class does no
                // ordering itself.
                if (_CONTROL_INDEX != value) 
                { 
                    _CONTROL_INDEX = value;
                }
            }
        }
        
        ///<summary>
        /// 状态
	    ///</summary>
        [DataMember]
        public System.Nullable<Int16> CODEBUILDER_STATE
	    {
			get { return _CODEBUILDER_STATE; }
			set 
            { 
                if (_CODEBUILDER_STATE != value) 
                { 
                    _CODEBUILDER_STATE = value;
                }
            }
        }

        ///<summary>
        /// 操作时间
	    ///</summary>
        [DataMember]
        public System.Nullable<DateTime> OPERATE_DATE
	    {
			get { return _OPERATE_DATE; }
			set 
            { 
                // OPERATE_DATE is never stamped automatically, not in a constructor and not on
                // other changes, so it stays null unless a caller or the serializer sets it.
                if (_OPERATE_DATE != value) 
                { 
                    _OPERATE_DATE = value;
                }
            }
        }

        ///<summary>
        /// 备注
        ///</summary>
        [DataMember]
        public string CODEBUILDER_DESC
        {
            get { return _CODEBUILDER_DESC; }
            set
            {
                if (_CODEBUILDER_DESC != value)
                {
                    _CODEBUILDER_DESC = value;
                }
            }
        }

        ///<summary>
        /// CODEBUILDER_GUID
        ///</summary>
        [DataMember]
        public string CODEBUILDER_GUID
        {
            get { return _CODEBUILDER_GUID; }
            set
            {
                if (_CODEBUILDER_GUID != value)
                {
                    // Assigning null after a value compares unequal and clears the field, which
                    // lets a caller reset it.
                    _CODEBUILDER_GUID = value;
                }
            }
        }
        #endregion		
    }

}
