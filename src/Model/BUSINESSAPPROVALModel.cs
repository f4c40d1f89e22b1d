/*
 * Carries one approval record and its query filters as a serializable data contract made only of
 * property accessors. Each scalar property reads and writes a private nullable or string field,
 * and its setter stores the new value only when it differs from the current one.
 * BUSINESSAPPROVAL_NAME and the three lists are auto-properties with no such check. Callers fill
 * the instance, and DataContractSerializer reads each DataMember through its getter and, when
 * deserializing, writes it back through its setter. Every property starts as null until assigned,
 * and the lists of users, approval entries and route records stay null unless a caller sets them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 运行审批
    /// </summary>
    [DataContract]
    public class BUSINESSAPPROVALModel
    {
        #region Model
        /// <summary>
        /// No constructor or initializer sets these fields, so each one is null on a new instance.
        /// The same holds for an instance created by deserialization, which does not run
        /// constructors.
        /// </summary>
        private int? _BUSINESSAPPROVAL_ID;
        private int? _OPERATION_TYPE;
        /// <summary>
        /// Kept apart from _OPERATION_TYPE: setting the single int? type does not change this
        /// string, nor the reverse, so a caller that fills one must read that same one back.
        /// </summary>
        private string _OPERATION_TYPES;
        private int? _BUSINESSPROCESS_ID;
        private string _BUSINESSPROCESS_NAME;
        private int? _PROINST_ID;
        private string _ACCEPT_CODE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private string _REJECTSTAFF_NAME;
        private string _REJECT_INFO;
        /// <summary>
        /// Dates are stored as plain strings and nothing here parses them, so any text, including
        /// an empty string, is accepted and passed through unchanged.
        /// </summary>
        private string _BUSINESS_STARTDATE;
        /// <summary>
        /// The _Start and _End companions are independent fields with no check between them, so an
        /// end earlier than the start is kept as given.
        /// </summary>
        private string _BUSINESS_STARTDATE_Start;
        private string _BUSINESS_STARTDATE_End;
        private string _BUSINESS_ENDDATE;
        private string _BUSINESS_ENDDATE_Start;
        private string _BUSINESS_ENDDATE_End;
        /// <summary>
        /// The state is an int? and _BUSINESSAPPROVAL_STATES is a separate string; neither setter
        /// updates the other.
        /// </summary>
        private int? _BUSINESSAPPROVAL_STATE;
        private string _BUSINESSAPPROVAL_STATES;
        private string _BUSINESSAPPROVAL_DESC;
        /// <summary>
        /// This is a string, unlike the int? _SERVERPART_ID; the two are stored separately and
        /// nothing here converts between them.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _APPOVED_NAME;
        private string _EFFECTIVE_DATE;
        private string _EFFECTIVE_DATE_Start;
        private string _EFFECTIVE_DATE_End;
        /// <summary>
        /// Unlike most IDs in this class, the shop ID is a string rather than an int?, so it is
        /// compared and serialized as text.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        private string _APPOVED_IDS;
        /// <summary>
        /// Both are short? rather than int?, so assigning a non-constant int to them from calling
        /// code needs an explicit cast.
        /// </summary>
        private short? _REJECT_TYPE;
        private short? _BILL_STATE;
        /// <summary>
        /// 运行审批ID
        /// </summary>
        [DataMember]
        public int? BUSINESSAPPROVAL_ID
        {
            // The setter uses the lifted != of int?. For example, null to 5 stores 5, 5 to 5 skips
            // the assignment, and 5 to null stores null, so clearing a value to null takes effect.
            set
            {
                if (_BUSINESSAPPROVAL_ID != value)
                {
                    _BUSINESSAPPROVAL_ID = value;
                }
            }
            get { return _BUSINESSAPPROVAL_ID; }
        }
        /// <summary>
        /// 运行审批类型
        /// </summary>
        [DataMember]
        public int? OPERATION_TYPE
        {
            set
            {
                if (_OPERATION_TYPE != value)
                {
                    _OPERATION_TYPE = value;
                }
            }
            get { return _OPERATION_TYPE; }
        }
        /// <summary>
        /// 运行审批类型串-接收前台查询参数
        /// </summary>
        [DataMember]
        public string OPERATION_TYPES
        {
            // String != compares contents ordinally, so "A" replacing "a" is stored. An equal
            // string leaves the current reference in place, and either way the getter returns the
            // same text.
            set
            {
                if (_OPERATION_TYPES != value)
                {
                    _OPERATION_TYPES = value;
                }
            }
            get { return _OPERATION_TYPES; }
        }
        /// <summary>
        /// 业务环节主键--向上关联业务环节表
        /// </summary>
        [DataMember]
        public int? BUSINESSPROCESS_ID
        {
            set
            {
                if (_BUSINESSPROCESS_ID != value)
                {
                    _BUSINESSPROCESS_ID = value;
                }
            }
            get { return _BUSINESSPROCESS_ID; }
        }
        /// <summary>
        /// 业务环节名称
        /// </summary>
        [DataMember]
        public string BUSINESSPROCESS_NAME
        {
            set
            {
                if (_BUSINESSPROCESS_NAME != value)
                {
                    _BUSINESSPROCESS_NAME = value;
                }
            }
            get { return _BUSINESSPROCESS_NAME; }
        }
        /// <summary>
        /// 工作流ID
        /// </summary>
        [DataMember]
        public int? PROINST_ID
        {
            set
            {
                if (_PROINST_ID != value)
                {
                    _PROINST_ID = value;
                }
            }
            get { return _PROINST_ID; }
        }
        /// <summary>
        /// 受理单号
        /// </summary>
        [DataMember]
        public string ACCEPT_CODE
        {
            set
            {
                if (_ACCEPT_CODE != value)
                {
                    _ACCEPT_CODE = value;
                }
            }
            get { return _ACCEPT_CODE; }
        }
        /// <summary>
        /// 区域ID--登录员工所属的区域
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        /// <summary>
        /// 区域名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        /// <summary>
        /// 操作人ID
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
        /// 操作人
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
        /// 驳回人
        /// </summary>
        [DataMember]
        public string REJECTSTAFF_NAME
        {
            set
            {
                if (_REJECTSTAFF_NAME != value)
                {
                    _REJECTSTAFF_NAME = value;
                }
            }
            get { return _REJECTSTAFF_NAME; }
        }
        /// <summary>
        /// 驳回原因
        /// </summary>
        [DataMember]
        public string REJECT_INFO
        {
            set
            {
                if (_REJECT_INFO != value)
                {
                    _REJECT_INFO = value;
                }
            }
            get { return _REJECT_INFO; }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        [DataMember]
        public string BUSINESS_STARTDATE
        {
            set
            {
                if (_BUSINESS_STARTDATE != value)
                {
                    _BUSINESS_STARTDATE = value;
                }
            }
            get { return _BUSINESS_STARTDATE; }
        }
        /// <summary>
        /// With no Name or Order on the attribute, DataContractSerializer uses the property name as
        /// the element name and writes members in alphabetical order. Renaming this property
        /// therefore changes its serialized name, while moving it within the class does not change
        /// the output order.
        /// </summary>
        [DataMember]
        public string BUSINESS_STARTDATE_Start
        {
            set
            {
                if (_BUSINESS_STARTDATE_Start != value)
                {
                    _BUSINESS_STARTDATE_Start = value;
                }
            }
            get { return _BUSINESS_STARTDATE_Start; }
        }

        [DataMember]
        public string BUSINESS_STARTDATE_End
        {
            set
            {
                if (_BUSINESS_STARTDATE_End != value)
                {
                    _BUSINESS_STARTDATE_End = value;
                }
            }
            get { return _BUSINESS_STARTDATE_End; }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        [DataMember]
        public string BUSINESS_ENDDATE
        {
            set
            {
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
            get { return _BUSINESS_ENDDATE; }
        }
        [DataMember]
        public string BUSINESS_ENDDATE_Start
        {
            set
            {
                if (_BUSINESS_ENDDATE_Start != value)
                {
                    _BUSINESS_ENDDATE_Start = value;
                }
            }
            get { return _BUSINESS_ENDDATE_Start; }
        }

        [DataMember]
        public string BUSINESS_ENDDATE_End
        {
            set
            {
                if (_BUSINESS_ENDDATE_End != value)
                {
                    _BUSINESS_ENDDATE_End = value;
                }
            }
            get { return _BUSINESS_ENDDATE_End; }
        }
        /// <summary>
        /// 状态：0-审批中；1-审批通过；2-已驳回
        /// </summary>
        [DataMember]
        public int? BUSINESSAPPROVAL_STATE
        {
            // The setter accepts any int or null. A value such as 7 is stored as readily as the 0,
            // 1 or 2 listed in the summary, so keeping to that range is up to callers.
            set
            {
                if (_BUSINESSAPPROVAL_STATE != value)
                {
                    _BUSINESSAPPROVAL_STATE = value;
                }
            }
            get { return _BUSINESSAPPROVAL_STATE; }
        }
        /// <summary>
        /// 状态：0-审批中；1-审批通过；2-已驳回
        /// </summary>
        [DataMember]
        public string BUSINESSAPPROVAL_STATES
        {
            // This string form is not derived from BUSINESSAPPROVAL_STATE; a caller must fill it
            // itself when it is needed.
            set
            {
                if (_BUSINESSAPPROVAL_STATES != value)
                {
                    _BUSINESSAPPROVAL_STATES = value;
                }
            }
            get { return _BUSINESSAPPROVAL_STATES; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string BUSINESSAPPROVAL_DESC
        {
            set
            {
                if (_BUSINESSAPPROVAL_DESC != value)
                {
                    _BUSINESSAPPROVAL_DESC = value;
                }
            }
            get { return _BUSINESSAPPROVAL_DESC; }
        }

        /// <summary>
        /// 区域ID---用户查询数据权限
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }

        /// <summary>
        /// The serialized name is APPOVED_NAME exactly as spelled, so a peer that matches members
        /// by name must use this spelling.
        /// </summary>
        [DataMember]
        public string APPOVED_NAME
        {
            set
            {
                if (_APPOVED_NAME != value)
                {
                    _APPOVED_NAME = value;
                }
            }
            get { return _APPOVED_NAME; }
        }




        /// <summary>
        /// EFFECTIVE_DATE and its _Start and _End companions are strings like the business dates,
        /// so no format is enforced and the range bounds are not compared.
        /// </summary>
        [DataMember]
        public string EFFECTIVE_DATE
        {
            set
            {
                if (_EFFECTIVE_DATE != value)
                {
                    _EFFECTIVE_DATE = value;
                }
            }
            get { return _EFFECTIVE_DATE; }
        }
        [DataMember]
        public string EFFECTIVE_DATE_Start
        {
            set
            {
                if (_EFFECTIVE_DATE_Start != value)
                {
                    _EFFECTIVE_DATE_Start = value;
                }
            }
            get { return _EFFECTIVE_DATE_Start; }
        }

        [DataMember]
        public string EFFECTIVE_DATE_End
        {
            set
            {
                if (_EFFECTIVE_DATE_End != value)
                {
                    _EFFECTIVE_DATE_End = value;
                }
            }
            get { return _EFFECTIVE_DATE_End; }
        }

        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }

        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
            get { return _SERVERPARTSHOP_NAME; }
        }
        /// <summary>
        /// APPOVED_IDS is a string stored independently of APPOVED_NAME; neither setter touches the
        /// other.
        /// </summary>
        [DataMember]
        public string APPOVED_IDS
        {
            set
            {
                if (_APPOVED_IDS != value)
                {
                    _APPOVED_IDS = value;
                }
            }
            get { return _APPOVED_IDS; }
        }
        /// <summary>
        /// 驳回类型（1:逐级驳回；2:直接驳回）
        /// </summary>
        [DataMember]
        public short? REJECT_TYPE
        {
            // Any short is stored, such as 3 or a negative value, as well as the 1 and 2 named in
            // the summary.
            set
            {
                if (_REJECT_TYPE != value)
                {
                    _REJECT_TYPE = value;
                }
            }
            get { return _REJECT_TYPE; }
        }

        /// <summary>
        /// 归档状态
        /// </summary>
        [DataMember]
        public short? BILL_STATE
        {
            // This uses the same guarded assignment as the other short? setters: null to 0 counts
            // as a change and stores 0.
            set
            {
                if (_BILL_STATE != value)
                {
                    _BILL_STATE = value;
                }
            }
            get { return _BILL_STATE; }
        }
        /// <summary>
        /// 审批类型工作流描述--连接BUSINESSPROCESS表
        /// </summary>
        [DataMember]
        public string BUSINESSAPPROVAL_NAME
        {
            // As an auto-property it has no backing field among those declared above, and
            // assignment is unconditional.
            set;
            get;
        }

        /// <summary>
        /// 操作员--未审核审批记录中的操作员
        /// </summary>
        [DataMember]
        public List<USERModel> UserList { set; get; }

        /// <summary>
        /// 应审核审批--已审核的审批记录
        /// </summary>
        [DataMember]
        public List<APPLYAPPROVEModel> approveList { set; get; }

        /// <summary>
        /// 审批驳回记录
        /// </summary>
        [DataMember]
        public List<APPROVALROUTEModel> rejectList { set; get; }
        #endregion Model
    }

}
