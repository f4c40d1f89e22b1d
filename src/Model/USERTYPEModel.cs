/*
 * Describes a user category that can form a hierarchy through USERTYPE_PID and USERTYPE_LEVEL, and
 * can carry its members in UserList as USERModel instances. Like the other models, it is a
 * DataContract whose properties only store values: nothing computes the level from the parent
 * chain, sorts by USERTYPE_INDEX, or fills UserList. Those steps belong to whatever code builds
 * the object. UserList is an auto-property without an initializer, so it stays null unless
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract()]
    public class USERTYPEModel
    {
        /// <summary>
        /// Referenced by USERModel.USERTYPE_ID, so changing how this identifier is assigned affects
        /// how users are matched to their type.
        /// </summary>
        private int? _USERTYPE_ID;
        /// <summary>
        /// 用户类型编号
        /// <summary>
        [DataMember()]
        public int? USERTYPE_ID
        {
            get { return _USERTYPE_ID; }
            set { if (this._USERTYPE_ID != value) { this._USERTYPE_ID = value; } }
        }
        private string _USERTYPE_NAME;
        /// <summary>
        /// 用户类型名称
        /// <summary>
        [DataMember()]
        public string USERTYPE_NAME
        {
            get { return _USERTYPE_NAME; }
            set { if (this._USERTYPE_NAME != value) { this._USERTYPE_NAME = value; } }
        }
        /// <summary>
        /// Points to another USERTYPEModel.USERTYPE_ID to form a tree. Nothing here rejects a
        /// self-reference or a cycle, and null leaves the parent unset.
        /// </summary>
        private int? _USERTYPE_PID;
        /// <summary>
        /// 上级类型ID
        /// <summary>
        [DataMember()]
        public int? USERTYPE_PID
        {
            get { return _USERTYPE_PID; }
            set { if (this._USERTYPE_PID != value) { this._USERTYPE_PID = value; } }
        }
        /// <summary>
        /// Only a stored sort key. Equal or null values are allowed, and the class does not order
        /// anything by it.
        /// </summary>
        private int? _USERTYPE_INDEX;
        /// <summary>
        /// 排序
        /// <summary>
        [DataMember()]
        public int? USERTYPE_INDEX
        {
            get { return _USERTYPE_INDEX; }
            set { if (this._USERTYPE_INDEX != value) { this._USERTYPE_INDEX = value; } }
        }
        /// <summary>
        /// Stored as given and never computed from USERTYPE_PID, so a parent change needs the level
        /// updated separately by the caller.
        /// </summary>
        private short? _USERTYPE_LEVEL;
        /// <summary>
        /// 层级
        /// <summary>
        [DataMember()]
        public short? USERTYPE_LEVEL
        {
            get { return _USERTYPE_LEVEL; }
            set { if (this._USERTYPE_LEVEL != value) { this._USERTYPE_LEVEL = value; } }
        }
        private string _USERTYPE_GUID;
        /// <summary>
        /// 全局编号
        /// <summary>
        [DataMember()]
        public string USERTYPE_GUID
        {
            get { return _USERTYPE_GUID; }
            set { if (this._USERTYPE_GUID != value) { this._USERTYPE_GUID = value; } }
        }
        private string _USERTYPE_ICO;
        /// <summary>
        /// 图标
        /// <summary>
        [DataMember()]
        public string USERTYPE_ICO
        {
            get { return _USERTYPE_ICO; }
            set { if (this._USERTYPE_ICO != value) { this._USERTYPE_ICO = value; } }
        }
        private int? _USERTYPE_PROVINCE;
        /// <summary>
        /// 用户类型的省份权限
        /// <summary>
        [DataMember()]
        public int? USERTYPE_PROVINCE
        {
            get { return _USERTYPE_PROVINCE; }
            set { if (this._USERTYPE_PROVINCE != value) { this._USERTYPE_PROVINCE = value; } }
        }
        /// <summary>
        /// Uses the same value scheme as USERModel.USER_PATTERN, but nothing assigns it to member
        /// users or checks their values against it.
        /// </summary>
        private short? _USERTYPE_PATTERN;
        /// <summary>
        /// 用户类型区分(0 普通用户 ，1业务商，2 运维商 如果这样统一 情况下  多业务商 在此如果设定)
        /// <summary>
        [DataMember()]
        public short? USERTYPE_PATTERN
        {
            get { return _USERTYPE_PATTERN; }
            set { if (this._USERTYPE_PATTERN != value) { this._USERTYPE_PATTERN = value; } }
        }
        /// <summary>
        /// Short? accepts any value, not only the three listed, and null is distinct from 0, so an
        /// unset status does not read as "normal" unless a caller treats it that way.
        /// </summary>
        private short? _USERTYPE_STATUS;
        /// <summary>
        /// 状态(0正常/1禁用/-1删除)
        /// <summary>
        [DataMember()]
        public short? USERTYPE_STATUS
        {
            get { return _USERTYPE_STATUS; }
            set { if (this._USERTYPE_STATUS != value) { this._USERTYPE_STATUS = value; } }
        }
        private int? _STAFF_ID;
        /// <summary>
        /// 对应工作人员
        /// <summary>
        [DataMember()]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set { if (this._STAFF_ID != value) { this._STAFF_ID = value; } }
        }

        private string _STAFF_NAME;
        /// <summary>
        /// 对应工作人员
        /// <summary>
        [DataMember()]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set { if (this._STAFF_NAME != value) { this._STAFF_NAME = value; } }
        }
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// 生成时间
        /// <summary>
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            // The setter guard makes no difference to the stored value, since a skipped write
            // would have stored an equal DateTime anyway.
            set { if (this._OPERATE_DATE != value) { this._OPERATE_DATE = value; } }
        }
        private string _USERTYPE_DESC;
        /// <summary>
        /// 备注
        /// <summary>
        [DataMember()]
        public string USERTYPE_DESC
        {
            get { return _USERTYPE_DESC; }
            set { if (this._USERTYPE_DESC != value) { this._USERTYPE_DESC = value; } }
        }

        /// <summary>
        /// 类型用户列表
        /// <summary>
        [DataMember()]
        public List<USERModel> UserList { get; set; }
    }
}
