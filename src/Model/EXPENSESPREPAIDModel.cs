/*
 * Holds one expense accrual record as a plain data carrier with no behaviour beyond storage. Each
 * public property wraps a private backing field and is marked [DataMember]; because the class has
 * [DataContract], DataContractSerializer writes exactly these properties under their own names.
 * Every setter compares first and assigns only on a difference, and since no event is raised, a
 * caller sees the same result as a plain assignment. Identifiers and amounts are nullable, so null
 * reads as not filled in rather than zero. The start and end date strings sit beside PREPAID_DATE
 * with no parsing or ordering check here.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 费用预提模型
    /// </summary>
    [DataContract]
    public class EXPENSESPREPAIDModel
    {
        /// <summary>
        /// 费用预提ID
        /// </summary>
        private Nullable<int> _EXPENSESPREPAID_ID;
        /// <summary>
        /// The attribute is on the property, not the field, so the serialized member is named
        /// EXPENSESPREPAID_ID and deserialization assigns through this setter.
        /// </summary>
        [DataMember]
        public Nullable<int> EXPENSESPREPAID_ID
        {
            get { return _EXPENSESPREPAID_ID; }
            // Lifted != on int? treats null and null as equal and skips the write, while null
            // against 5 differs and stores 5.
            set { if (_EXPENSESPREPAID_ID != value) { _EXPENSESPREPAID_ID = value; } }
        }

        /// <summary>
        /// 费用预提类型 
        /// </summary>
        private Nullable<int> _EXPENSES_TYPE;
        [DataMember]
        public Nullable<int> EXPENSES_TYPE
        {
            get { return _EXPENSES_TYPE; }
            set { if (_EXPENSES_TYPE != value) { _EXPENSES_TYPE = value; } }
        }

        /// <summary>
        /// 商家Id
        /// </summary>
        private Nullable<int> _MERCHANTS_ID;
        [DataMember]
        public Nullable<int> MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set { if (_MERCHANTS_ID != value) { _MERCHANTS_ID = value; } }
        }

        /// <summary>
        /// 商家名称
        /// </summary>
        private string _MERCHANTS_NAME;
        [DataMember]
        public string MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            // String != compares contents ordinally, so replacing "a" with "A" writes, and null
            // and an empty string count as different values.
            set { if (_MERCHANTS_NAME != value) { _MERCHANTS_NAME = value; } }
        }

        /// <summary>
        /// 服务中心Id
        /// </summary>
        private Nullable<int> _SERVERPART_ID;
        [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
        }

        /// <summary>
        /// 服务中心名称
        /// </summary>
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set { if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; } }
        }

        /// <summary>
        /// 门点Id
        /// </summary>
        private Nullable<int> _SERVERPARTSHOP_ID;
        [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
        }

        /// <summary>
        /// 门点名称
        /// </summary>
        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } }
        }

        /// <summary>
        /// 预提日期
        /// </summary>
        private string _PREPAID_DATE;
        [DataMember]
        public string PREPAID_DATE
        {
            get { return _PREPAID_DATE; }
            set { if (_PREPAID_DATE != value) { _PREPAID_DATE = value; } }
        }

        /// <summary>
        /// 预提日期-起始值
        /// </summary>
        private string _PREPAID_DATE_Start;
        [DataMember]
        public string PREPAID_DATE_Start
        {
            get { return _PREPAID_DATE_Start; }
            // No check ties this to PREPAID_DATE_End or to PREPAID_DATE, so a start text that
            // sorts after the end is stored as given.
            set { if (_PREPAID_DATE_Start != value) { _PREPAID_DATE_Start = value; } }
        }

        /// <summary>
        /// 预提日期-结束值
        /// </summary>
        private string _PREPAID_DATE_End;
        [DataMember]
        public string PREPAID_DATE_End
        {
            get { return _PREPAID_DATE_End; }
            set { if (_PREPAID_DATE_End != value) { _PREPAID_DATE_End = value; } }
        }

        /// <summary>
        /// 预提金额（元）
        /// </summary>
        private Nullable<double> _PREPAID_AMOUNT;
        [DataMember]
        public Nullable<double> PREPAID_AMOUNT
        {
            get { return _PREPAID_AMOUNT; }
            // double comparison treats 0.0 and -0.0 as equal, so assigning -0.0 over 0.0 keeps
            // 0.0; NaN never equals itself, so assigning NaN rewrites the field every time.
            set { if (_PREPAID_AMOUNT != value) { _PREPAID_AMOUNT = value; } }
        }

        /// <summary>
        /// 附件（多附件以_连接）
        /// </summary>
        private string _ATTACHMENT_FILES;
        [DataMember]
        public string ATTACHMENT_FILES
        {
            get { return _ATTACHMENT_FILES; }
            // The joined text is stored as one value, and this class neither splits it nor checks
            // its parts.
            set { if (_ATTACHMENT_FILES != value) { _ATTACHMENT_FILES = value; } }
        }

        /// <summary>
        /// 员工Id
        /// </summary>
        private Nullable<int> _STAFF_ID;
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get { return _STAFF_ID; }
            set { if (_STAFF_ID != value) { _STAFF_ID = value; } }
        }

        /// <summary>
        /// 员工姓名
        /// </summary>
        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set { if (_STAFF_NAME != value) { _STAFF_NAME = value; } }
        }

        /// <summary>
        /// 操作日期
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            // DateTime equality compares ticks only, not Kind, so assigning a Utc value with the
            // same ticks as a stored Local one leaves the Local value in place.
            set { if (_OPERATE_DATE != value) { _OPERATE_DATE = value; } }
        }

        /// <summary>
        /// 预提状态
        /// </summary>
        private Nullable<short> _EXPENSESPREPAID_STATE;
        [DataMember]
        public Nullable<short> EXPENSESPREPAID_STATE
        {
            get { return _EXPENSESPREPAID_STATE; }
            // Any short value or null is accepted, because the class does not restrict the state
            // code to a set of values.
            set { if (_EXPENSESPREPAID_STATE != value) { _EXPENSESPREPAID_STATE = value; } }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string _EXPENSESPREPAID_DESC;
        [DataMember]
        public string EXPENSESPREPAID_DESC
        {
            get { return _EXPENSESPREPAID_DESC; }
            set { if (_EXPENSESPREPAID_DESC != value) { _EXPENSESPREPAID_DESC = value; } }
        }
    }
}
