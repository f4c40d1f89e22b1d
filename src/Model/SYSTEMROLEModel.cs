/*
 * Holds one role record for transfer: fifteen members backed by private fields, plus a module id
 * array and three user lists, all marked DataMember. Every backed member has a getter that returns
 * its field and a setter that writes only when the new value differs. The three lists start as
 * empty instances when the object is built with new, while SystemModuleList starts null.
 * DataContractSerializer creates objects without running constructors or initializers, so a list
 * missing from the payload also stays null. Code reading these members can therefore meet null as
 * well as empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region [[ 实体 - SYSTEMROLE ]]

    /// <summary>
    /// Under DataContract only members marked DataMember are serialized. Here every property
    /// carries the mark, so the private fields travel only through their properties, and the names
    /// on the wire are the property names.
    /// </summary>
    [DataContract]
    public class SYSTEMROLEModel
    {
        #region [[ 属性声明 ]]

        private int? _SYSTEMROLE_ID;
        private int? _SYSTEMROLE_PID;
        private short? _SYSTEMROLE_TYPE;
        private int? _SYSTEMROLE_PROVINCE;
        private int? _SYSTEMROLE_BUSINESS;
        private short? _SYSTEMROLE_PATTERN;
        /// <summary>
        /// String fields start as null, not empty. The numeric fields are nullable and also start
        /// as null, so an unset role is distinct from one holding zeros.
        /// </summary>
        private string _SYSTEMROLE_NAME;
        private short? _SYSTEMROLE_LEVEL;
        private int? _SYSTEMROLE_INDEX;
        private string _SYSTEMROLE_ICO;
        private short? _SYSTEMROLE_STATUS;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _SYSTEMROLE_DESC;

        #endregion

        #region [[ 属性 ]]

        [DataMember]
        public int? SYSTEMROLE_ID
        {
            get { return _SYSTEMROLE_ID; }
            set { if (_SYSTEMROLE_ID != value) _SYSTEMROLE_ID = value; }
        }

        [DataMember]
        public int? SYSTEMROLE_PID
        {
            get { return _SYSTEMROLE_PID; }
            set { if (_SYSTEMROLE_PID != value) _SYSTEMROLE_PID = value; }
        }

        [DataMember]
        public short? SYSTEMROLE_TYPE
        {
            get { return _SYSTEMROLE_TYPE; }
            // A short? holds only -32768 to 32767, so an int value needs an explicit cast before
            // it can be assigned here.
            set { if (_SYSTEMROLE_TYPE != value) _SYSTEMROLE_TYPE = value; }
        }

        [DataMember]
        public int? SYSTEMROLE_PROVINCE
        {
            get { return _SYSTEMROLE_PROVINCE; }
            set { if (_SYSTEMROLE_PROVINCE != value) _SYSTEMROLE_PROVINCE = value; }
        }

        [DataMember]
        public int? SYSTEMROLE_BUSINESS
        {
            get { return _SYSTEMROLE_BUSINESS; }
            set { if (_SYSTEMROLE_BUSINESS != value) _SYSTEMROLE_BUSINESS = value; }
        }

        [DataMember]
        public short? SYSTEMROLE_PATTERN
        {
            get { return _SYSTEMROLE_PATTERN; }
            set { if (_SYSTEMROLE_PATTERN != value) _SYSTEMROLE_PATTERN = value; }
        }

        [DataMember]
        public string SYSTEMROLE_NAME
        {
            get { return _SYSTEMROLE_NAME; }
            // String != compares contents ordinally, so assigning an equal but separate string
            // instance leaves the stored instance in place.
            set { if (_SYSTEMROLE_NAME != value) _SYSTEMROLE_NAME = value; }
        }

        [DataMember]
        public short? SYSTEMROLE_LEVEL
        {
            get { return _SYSTEMROLE_LEVEL; }
            set { if (_SYSTEMROLE_LEVEL != value) _SYSTEMROLE_LEVEL = value; }
        }

        [DataMember]
        public int? SYSTEMROLE_INDEX
        {
            get { return _SYSTEMROLE_INDEX; }
            set { if (_SYSTEMROLE_INDEX != value) _SYSTEMROLE_INDEX = value; }
        }

        [DataMember]
        public string SYSTEMROLE_ICO
        {
            get { return _SYSTEMROLE_ICO; }
            set { if (_SYSTEMROLE_ICO != value) _SYSTEMROLE_ICO = value; }
        }

        [DataMember]
        public short? SYSTEMROLE_STATUS
        {
            get { return _SYSTEMROLE_STATUS; }
            set { if (_SYSTEMROLE_STATUS != value) _SYSTEMROLE_STATUS = value; }
        }

        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            // STAFF_ID and STAFF_NAME are set independently, and nothing in this class keeps them
            // matching.
            set { if (_STAFF_ID != value) _STAFF_ID = value; }
        }

        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set { if (_STAFF_NAME != value) _STAFF_NAME = value; }
        }

        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; }
        }

        [DataMember]
        public string SYSTEMROLE_DESC
        {
            get { return _SYSTEMROLE_DESC; }
            set { if (_SYSTEMROLE_DESC != value) _SYSTEMROLE_DESC = value; }
        }

        /// <summary>
        /// 系统权限模块集合
        /// </summary>
        [DataMember]
        public int[] SystemModuleList { get; set; }
        /// <summary>
        /// 岗位角色对应的人员信息
        /// </summary>
        [DataMember]
        public List<int> UserIds { get; set; } = new List<int>();
        /// <summary>
        /// 岗位角色对应的人员信息
        /// </summary>
        [DataMember]
        public List<int> UserTypeIds { get; set; } = new List<int>();

        /// <summary>
        /// 岗位角色对应的人员信息
        /// </summary>
        [DataMember]
        public List<string> UserNames { get; set; } = new List<string>();
        #endregion
    }
    #endregion
}
