/*
 * Holds one approval-flow record as a serializable data contract: the related table and IDs,
 * department, flow and role types, approver, approval date with a start and end bound, status,
 * name, elapsed time and description. Every property reads and writes its own private nullable or
 * string field. The class does no validation, parsing or computation, so each value leaves exactly
 * as the caller or serializer supplied it.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model.Contract
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized, so the public
    /// properties travel and the private backing fields do not.
    /// </summary>
    [DataContract]
    public class APPROVEDModel
    {
        /// <summary>
        /// Each backing field starts as null, so an unset property serializes as null rather than
        /// as a default such as 0.
        /// </summary>
        private Int32? _APPROVED_ID;
        /// <summary>
        /// 审批流ID
        /// </summary>
        [DataMember]
        public Int32? APPROVED_ID
        {
            get { return _APPROVED_ID; }
            set
            {
                // For nullable numbers the lifted != treats null and a value as different and two
                // nulls as equal. Setting 5 over null assigns, while null over null skips; either
                // way the field ends equal to value, and the setter has no other effect.
                if (_APPROVED_ID != value)
                {
                    _APPROVED_ID = value;
                }
            }
        }
        private Int32? _TABLE_ID;
        /// <summary>
        /// 表ID
        /// </summary>
        [DataMember]
        public Int32? TABLE_ID
        {
            get { return _TABLE_ID; }
            set
            {
                if (_TABLE_ID != value)
                {
                    _TABLE_ID = value;
                }
            }
        }
        /// <summary>
        /// Kept as a single string beside the numeric TABLE_ID; nothing in this class splits or
        /// checks it.
        /// </summary>
        private String _TABLE_IDS;
        /// <summary>
        /// 关联ID串
        /// </summary>
        [DataMember]
        public String TABLE_IDS
        {
            get { return _TABLE_IDS; }
            set
            {
                // String != compares content, not references, so assigning an equal string held in
                // a different instance leaves the field untouched.
                if (_TABLE_IDS != value)
                {
                    _TABLE_IDS = value;
                }
            }
        }
        private String _TABLE_NAME;
        /// <summary>
        /// 表名
        /// </summary>
        [DataMember]
        public String TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set
            {
                if (_TABLE_NAME != value)
                {
                    _TABLE_NAME = value;
                }
            }
        }
        private String _DEPARTMENT_NAME;
        /// <summary>
        /// 部门名
        /// </summary>
        [DataMember]
        public String DEPARTMENT_NAME
        {
            get { return _DEPARTMENT_NAME; }
            set
            {
                if (_DEPARTMENT_NAME != value)
                {
                    _DEPARTMENT_NAME = value;
                }
            }
        }
        /// <summary>
        /// This is a numeric flow type, while APPROVED_TYPES below is free text; this class does
        /// not link the two.
        /// </summary>
        private Int32? _APPROVED_TYPE;
        /// <summary>
        /// 流程类型
        /// </summary>
        [DataMember]
        public Int32? APPROVED_TYPE
        {
            get { return _APPROVED_TYPE; }
            set
            {
                if (_APPROVED_TYPE != value)
                {
                    _APPROVED_TYPE = value;
                }
            }
        }
        private String _APPROVED_TYPES;
        /// <summary>
        /// 角色类型
        /// </summary>
        [DataMember]
        public String APPROVED_TYPES
        {
            get { return _APPROVED_TYPES; }
            set
            {
                if (_APPROVED_TYPES != value)
                {
                    _APPROVED_TYPES = value;
                }
            }
        }
        private String _APPROVED_INFO;
        /// <summary>
        /// 审批详情
        /// </summary>
        [DataMember]
        public String APPROVED_INFO
        {
            get { return _APPROVED_INFO; }
            set
            {
                if (_APPROVED_INFO != value)
                {
                    _APPROVED_INFO = value;
                }
            }
        }
        private Int32? _APPROVED_STAFFID;
        /// <summary>
        /// 审批人ID
        /// </summary>
        [DataMember]
        public Int32? APPROVED_STAFFID
        {
            get { return _APPROVED_STAFFID; }
            set
            {
                if (_APPROVED_STAFFID != value)
                {
                    _APPROVED_STAFFID = value;
                }
            }
        }
        private String _APPROVED_STAFF;
        /// <summary>
        /// 审批人
        /// </summary>
        [DataMember]
        public String APPROVED_STAFF
        {
            get { return _APPROVED_STAFF; }
            set
            {
                if (_APPROVED_STAFF != value)
                {
                    _APPROVED_STAFF = value;
                }
            }
        }
        /// <summary>
        /// Dates are plain strings, so this class enforces no format or time zone.
        /// </summary>
        private String _APPROVED_DATE;
        /// <summary>
        /// 审批日期
        /// </summary>
        [DataMember]
        public String APPROVED_DATE
        {
            get { return _APPROVED_DATE; }
            set
            {
                if (_APPROVED_DATE != value)
                {
                    _APPROVED_DATE = value;
                }
            }
        }
        /// <summary>
        /// Nothing checks that this start is earlier than APPROVED_DATE_End, or that either value
        /// parses as a date.
        /// </summary>
        private String _APPROVED_DATE_Start;
        /// <summary>
        /// 审批日期开始日期
        /// </summary>
        [DataMember]
        public String APPROVED_DATE_Start
        {
            get { return _APPROVED_DATE_Start; }
            set
            {
                if (_APPROVED_DATE_Start != value)
                {
                    _APPROVED_DATE_Start = value;
                }
            }
        }
        private String _APPROVED_DATE_End;
        /// <summary>
        /// 审批日期结束日期
        /// </summary>
        [DataMember]
        public String APPROVED_DATE_End
        {
            get { return _APPROVED_DATE_End; }
            set
            {
                if (_APPROVED_DATE_End != value)
                {
                    _APPROVED_DATE_End = value;
                }
            }
        }
        /// <summary>
        /// Int16? limits the status to -32768 through 32767; the class gives no meaning to
        /// particular values.
        /// </summary>
        private Int16? _APPROVED_MARK;
        /// <summary>
        /// 审批状态
        /// </summary>
        [DataMember]
        public Int16? APPROVED_MARK
        {
            get { return _APPROVED_MARK; }
            set
            {
                if (_APPROVED_MARK != value)
                {
                    _APPROVED_MARK = value;
                }
            }
        }
        private String _APPROVED_NAME;
        /// <summary>
        /// 审批名称
        /// </summary>
        [DataMember]
        public String APPROVED_NAME
        {
            get { return _APPROVED_NAME; }
            set
            {
                if (_APPROVED_NAME != value)
                {
                    _APPROVED_NAME = value;
                }
            }
        }
        /// <summary>
        /// Double? allows fractional durations; this class does not fix the unit.
        /// </summary>
        private Double? _TIME_EFFICIENCY;
        /// <summary>
        /// 耗时
        /// </summary>
        [DataMember]
        public Double? TIME_EFFICIENCY
        {
            get { return _TIME_EFFICIENCY; }
            set
            {
                if (_TIME_EFFICIENCY != value)
                {
                    _TIME_EFFICIENCY = value;
                }
            }
        }
        /// <summary>
        /// Like the other string members, this keeps null and empty as distinct values.
        /// </summary>
        private String _APPROVED_DESC;
        /// <summary>
        /// 审批描叙
        /// </summary>
        [DataMember]
        public String APPROVED_DESC
        {
            get { return _APPROVED_DESC; }
            set
            {
                if (_APPROVED_DESC != value)
                {
                    _APPROVED_DESC = value;
                }
            }
        }
    }
}
