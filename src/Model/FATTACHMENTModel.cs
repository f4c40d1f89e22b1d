/*
 * Holds one attachment record of the FATTACHMENT table as a data contract. It has seven private
 * fields, each exposed by a [DataMember] property whose setter stores the value only when it
 * differs from the current one. No value is validated, defaulted or derived, so every field is
 * null until a caller or the serializer sets it.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  实体类，表名:FATTACHMENTModel 数据表:FATTACHMENT  
    ///</summary>
    [DataContract]
    public class FATTACHMENTModel
    {
        #region - Variable Declaration - 
        private System.Nullable<Int32> _ATTACHMENT_ID;
        private string _ATTACHMENT_NAME;
        private string _ATTACHMENT_DESC;
        /// <summary>
        /// The creation time is not filled in when an instance is constructed. It stays null until
        /// something assigns it.
        /// </summary>
        private System.Nullable<DateTime> _CREATEDATE;
        /// <summary>
        /// Per the property comment this is a process instance id, but it is matched by value only;
        /// nothing here checks that the instance exists.
        /// </summary>
        private System.Nullable<Int32> _PROINST_ID;
        /// <summary>
        /// The uploader name and the other file name are free strings. ATTACHMENT_NAME and
        /// OTHER_NAME are stored separately and never synchronized.
        /// </summary>
        private string _PRESONNAME;
        private string _OTHER_NAME;
        #endregion
        #region - Public Properties - 
		///<summary>
        /// 附件ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> ATTACHMENT_ID
        {
            get { return _ATTACHMENT_ID; }
            set
            {
                if (_ATTACHMENT_ID != value)
                {
                    _ATTACHMENT_ID = value;
                }
            }
        }

        ///<summary>
        /// 附件名称
        ///</summary>
        [DataMember]
        public string ATTACHMENT_NAME
        {
            get { return _ATTACHMENT_NAME; }
            set
            {
                if (_ATTACHMENT_NAME != value)
                {
                    _ATTACHMENT_NAME = value;
                }
            }
        }

        ///<summary>
        /// 附件描述
        ///</summary>
        [DataMember]
        public string ATTACHMENT_DESC
        {
            get { return _ATTACHMENT_DESC; }
            set
            {
                if (_ATTACHMENT_DESC != value)
                {
                    _ATTACHMENT_DESC = value;
                }
            }
        }

        ///<summary>
        /// 创建时间
	    ///</summary>
        [DataMember]
        public System.Nullable<DateTime> CREATEDATE
	    {
			get { return _CREATEDATE; }
			set 
            { 
                if (_CREATEDATE != value) 
                { 
                    // DateTime comparison ignores Kind, so a value with equal ticks but a
                    // different Kind is not written.
                    _CREATEDATE = value;
                }
            }
        }
        
        ///<summary>
        /// 业务流程实例ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> PROINST_ID
	    {
			get { return _PROINST_ID; }
			set 
            { 
                if (_PROINST_ID != value) 
                { 
                    _PROINST_ID = value;
                }
            }
        }
        
        ///<summary>
        /// 上传人员名称
	    ///</summary>
        [DataMember]
        public string PRESONNAME
	    {
			get { return _PRESONNAME; }
			set 
            { 
                if (_PRESONNAME != value) 
                { 
                    _PRESONNAME = value;
                }
            }
        }
        
        ///<summary>
        /// 文件名称
	    ///</summary>
        [DataMember]
        public string OTHER_NAME
	    {
			get { return _OTHER_NAME; }
			set 
            { 
                if (_OTHER_NAME != value) 
                { 
                    _OTHER_NAME = value;
                }
            }
        }
        #endregion
    }
}
