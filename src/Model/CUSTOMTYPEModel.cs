/*
 * Describes one customer type entry that can sit under a parent entry through CUSTOMTYPE_PID, with
 * a code, sort index, numeric type and its name, owner and organization IDs, audit fields and a
 * state. All members are nullable backing fields exposed through DataMember properties whose
 * setters assign only on change and do nothing else, so the class is pure data with no ordering or
 * validation of its own.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// CUSTOM_TYPE:客户类型
    /// </summary>
    [DataContract]
    public class CUSTOMTYPEModel
    {
        /// <summary>
        /// Key of this entry; CUSTOMTYPE_PID below holds the key of its parent entry.
        /// </summary>
        private int? _CUSTOMTYPE_ID;
        private int? _CUSTOMTYPE_PID;
        private string _CUSTOMTYPE_NAME;
        private string _CUSTOMTYPE_CODE;
        /// <summary>
        /// Sort position among entries; it is nullable, so code that orders by it has to decide
        /// where unset entries go.
        /// </summary>
        private int? _CUSTOMTYPE_INDEX;
        /// <summary>
        /// Numeric type, with its name kept alongside in CUSTOMTYPE_TYPENAME; the two are set
        /// independently.
        /// </summary>
        private int? _CUSTOMTYPE_TYPE;
        private string _CUSTOMTYPE_TYPENAME;
        /// <summary>
        /// BUSINESSMAN_ID, BELONGUSER_ID and SERVERPART_ID are separate nullable IDs, which their
        /// summaries call the organization, the owning party and the business party.
        /// </summary>
        private int? _BUSINESSMAN_ID;
        private int? _BELONGUSER_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// Owning organization used for data permissions according to its summary; the class itself
        /// applies no filtering.
        /// </summary>
        private int? _OWNERUNIT_ID;
        /// <summary>
        /// Audit fields recording who last changed the entry and when; this class never fills them.
        /// </summary>
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// State as a nullable short; the meaning of its values is not defined here.
        /// </summary>
        private short? _CUSTOMTYPE_STATE;
        private string _CUSTOMTYPE_DESC;
        /// <summary>
        /// 主键
        /// </summary>
        [DataMember]
        public int? CUSTOMTYPE_ID { get => _CUSTOMTYPE_ID; set { if (_CUSTOMTYPE_ID != value) _CUSTOMTYPE_ID = value; } }
        /// <summary>
        /// 上级客户类型ID
        /// </summary>
        [DataMember]
        public int? CUSTOMTYPE_PID { get => _CUSTOMTYPE_PID; set { if (_CUSTOMTYPE_PID != value) _CUSTOMTYPE_PID = value; } }
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string CUSTOMTYPE_NAME { get => _CUSTOMTYPE_NAME; set { if (_CUSTOMTYPE_NAME != value) _CUSTOMTYPE_NAME = value; } }
        /// <summary>
        /// 代码
        /// </summary>
        [DataMember]
        public string CUSTOMTYPE_CODE { get => _CUSTOMTYPE_CODE; set { if (_CUSTOMTYPE_CODE != value) _CUSTOMTYPE_CODE = value; } }
        /// <summary>
        /// 排序
        /// </summary>
        [DataMember]
        public int? CUSTOMTYPE_INDEX { get => _CUSTOMTYPE_INDEX; set { if (_CUSTOMTYPE_INDEX != value) _CUSTOMTYPE_INDEX = value; } }
        /// <summary>
        /// 类型
        /// </summary>
        [DataMember]
        public int? CUSTOMTYPE_TYPE { get => _CUSTOMTYPE_TYPE; set { if (_CUSTOMTYPE_TYPE != value) _CUSTOMTYPE_TYPE = value; } }
        /// <summary>
        /// 类型名称
        /// </summary>
        [DataMember]
        public string CUSTOMTYPE_TYPENAME { get => _CUSTOMTYPE_TYPENAME; set { if (_CUSTOMTYPE_TYPENAME != value) _CUSTOMTYPE_TYPENAME = value; } }
        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public int? BUSINESSMAN_ID { get => _BUSINESSMAN_ID; set { if (_BUSINESSMAN_ID != value) _BUSINESSMAN_ID = value; } }
        /// <summary>
        /// 归属方ID
        /// </summary>
        [DataMember]
        public int? BELONGUSER_ID { get => _BELONGUSER_ID; set { if (_BELONGUSER_ID != value) _BELONGUSER_ID = value; } }
        /// <summary>
        /// 业务方ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID { get => _SERVERPART_ID; set { if (_SERVERPART_ID != value) _SERVERPART_ID = value; } }
        /// <summary>
        /// 所属机构（数据权限）
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID { get => _OWNERUNIT_ID; set { if (_OWNERUNIT_ID != value) _OWNERUNIT_ID = value; } }
        /// <summary>
        /// 操作员ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID { get => _STAFF_ID; set { if (_STAFF_ID != value) _STAFF_ID = value; } }
        /// <summary>
        /// 操作员名称
        /// </summary>
        [DataMember]
        public string STAFF_NAME { get => _STAFF_NAME; set { if (_STAFF_NAME != value) _STAFF_NAME = value; } }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE { get => _OPERATE_DATE; set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; } }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public short? CUSTOMTYPE_STATE { get => _CUSTOMTYPE_STATE; set { if (_CUSTOMTYPE_STATE != value) _CUSTOMTYPE_STATE = value; } }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string CUSTOMTYPE_DESC { get => _CUSTOMTYPE_DESC; set { if (_CUSTOMTYPE_DESC != value) _CUSTOMTYPE_DESC = value; } }
    }
}
