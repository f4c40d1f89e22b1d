/*
 * Holds one pushed message: type, text, the TABLE_NAME and TABLE_ID it refers to, sender and
 * receiver ids and names, a state and two time values. Unlike the other models, every setter
 * assigns directly with no equality check. The class has no [DataContract] attribute, only
 * [DataMember] on its properties.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 消息模型
    /// </summary>  
    public  class PushMessageModel
    {

        /// <summary>
        /// 自动编号
        /// </summary>
        private Nullable<int> _MESSAGE_ID;
        [DataMember]
        public Nullable<int> MESSAGE_ID
        {
            // Plain assignment: each set overwrites the field, including with null or an equal
            // value.
            set { _MESSAGE_ID = value; }
            get { return _MESSAGE_ID; }
        }
        /// <summary>
        /// 消息类型
        /// </summary>
        private Nullable<int> _MESSAGE_TYPE;
        [DataMember]
        public Nullable<int> MESSAGE_TYPE
        {
            set { _MESSAGE_TYPE = value; }
            get { return _MESSAGE_TYPE; }
        }
        /// <summary>
        /// 短信内容
        /// </summary>
        private String _MESSAGE_CONTENT;
        [DataMember]
        public String MESSAGE_CONTENT
        {
            set { _MESSAGE_CONTENT = value; }
            get { return _MESSAGE_CONTENT; }
        }
        /// <summary>
        /// 业务主键编号
        /// </summary>
        private Nullable<int> _TABLE_ID;
        /// <summary>
        /// TABLE_ID and TABLE_NAME are stored independently; nothing here checks that the id exists
        /// in the named table.
        /// </summary>
        [DataMember]
        public Nullable<int> TABLE_ID
        {
            set { _TABLE_ID = value; }
            get { return _TABLE_ID; }
        }
        /// <summary>
        /// 表名称
        /// </summary>
        private String _TABLE_NAME;
        [DataMember]
        public String TABLE_NAME
        {
            set { _TABLE_NAME = value; }
            get { return _TABLE_NAME; }
        }
        /// <summary>
        /// 发送人ID
        /// </summary>
        private Nullable<int> _SENDSTAFF_ID;
        [DataMember]
        public Nullable<int> SENDSTAFF_ID
        {
            set { _SENDSTAFF_ID = value; }
            get { return _SENDSTAFF_ID; }
        }
        /// <summary>
        /// 发送人姓名
        /// </summary>
        private String _SENDSTAFF_NAME;
        [DataMember]
        public String SENDSTAFF_NAME
        {
            set { _SENDSTAFF_NAME = value; }
            get { return _SENDSTAFF_NAME; }
        }
        /// <summary>
        /// 发送日期
        /// </summary>
        private Nullable<long> _SEND_DATE;
        /// <summary>
        /// Times are Nullable&lt;long&gt; rather than DateTime, so the class stores the number as
        /// given with no conversion; the unit and starting point are decided by whoever writes it.
        /// OPERATE_DATE below works the same way.
        /// </summary>
        [DataMember]
        public Nullable<long> SEND_DATE
        {
            set { _SEND_DATE = value; }
            get { return _SEND_DATE; }
        }
        /// <summary>
        /// 接收人ID
        /// </summary>
        private Nullable<int> _RECSTAFF_ID;
        [DataMember]
        public Nullable<int> RECSTAFF_ID
        {
            set { _RECSTAFF_ID = value; }
            get { return _RECSTAFF_ID; }
        }
        /// <summary>
        /// 接收人姓名
        /// </summary>
        private String _RECSTAFF_NAME;
        [DataMember]
        public String RECSTAFF_NAME
        {
            set { _RECSTAFF_NAME = value; }
            get { return _RECSTAFF_NAME; }
        }
        /// <summary>
        /// 消息状态
        /// </summary>
        private Nullable<short> _MESSAGE_STATE;
        /// <summary>
        /// Nullable&lt;short&gt; holds only -32768 to 32767, so a wider state code must be cast by
        /// the caller. An unchecked cast wraps around, so 40000 becomes -25536.
        /// </summary>
        [DataMember]
        public Nullable<short> MESSAGE_STATE
        {
            set { _MESSAGE_STATE = value; }
            get { return _MESSAGE_STATE; }
        }
        /// <summary>
        /// 操作时间（手机接收时间 。 默认此时间即为推送时间）
        /// </summary>
        private Nullable<long> _OPERATE_DATE;
        [DataMember]
        public Nullable<long> OPERATE_DATE
        {
            set { _OPERATE_DATE = value; }
            get { return _OPERATE_DATE; }
        }
        /// <summary>
        /// 信息表述
        /// </summary>
        private String _MESSAGE_DESC;
        [DataMember]
        public String MESSAGE_DESC
        {
            set { _MESSAGE_DESC = value; }
            get { return _MESSAGE_DESC; }
        }
    }
}
