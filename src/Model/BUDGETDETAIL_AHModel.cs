/*
 * Holds one record's values as nullable numbers and plain strings, marked so a data contract
 * serializer can move the record as a whole. No member here computes, validates or links any
 * value. Each property reads and writes its own private backing field, and each setter skips the
 * write when the incoming value already equals the stored one. The end state is the same either
 * way, and no event or other side effect follows. A new instance has every field null, and callers
 * fill in whatever subset they need.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类。
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BUDGETDETAIL_AHModel
    {
        #region Model

        /// <summary>
        /// Backing field read and written only by the property below. It has no DataMember
        /// attribute, so the serializer ignores it and takes the wire name from the property
        /// instead, spelled and cased exactly as declared.
        /// </summary>
        private int? _BUDGETDETAIL_AH_ID;


        /// <summary>
        /// 变更记录
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? BUDGETDETAIL_AH_ID
        {
            get { return _BUDGETDETAIL_AH_ID; }
            set
            {
                // With nullable operands, != is true when exactly one side is null or when both
                // hold different numbers. For example, a stored 5 and an incoming null compare
                // unequal, so the field becomes null. A stored null and an incoming null compare
                // equal and skip the write.
                if (_BUDGETDETAIL_AH_ID != value)
                {
                    _BUDGETDETAIL_AH_ID = value;
                }
            }
        }
        /// <summary>
        /// Same name and type as the key in BUDGETPROJECTAHModel, but the two classes share no
        /// code. Any match between the values is kept by the caller, not here.
        /// </summary>
        private int? _BUDGETPROJECT_AH_ID;


        /// <summary>
        /// 预算项目变更外键
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? BUDGETPROJECT_AH_ID
        {
            get { return _BUDGETPROJECT_AH_ID; }
            set
            {
                if (_BUDGETPROJECT_AH_ID != value)
                {
                    _BUDGETPROJECT_AH_ID = value;
                }
            }
        }
        /// <summary>
        /// Stored exactly as given, with no trimming, case change or format check. Nothing keeps
        /// this in step with ACCOUNT_CODE, so the two can hold unrelated values.
        /// </summary>
        private string _ACCOUNT_PCODE;


        /// <summary>
        /// 科目父编码
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string ACCOUNT_PCODE
        {
            get { return _ACCOUNT_PCODE; }
            set
            {
                // String != compares content ordinally and case-sensitively. "A01" replacing "a01"
                // counts as a change and is written, while an equal string held in a different
                // instance is not.
                if (_ACCOUNT_PCODE != value)
                {
                    _ACCOUNT_PCODE = value;
                }
            }
        }
        private string _ACCOUNT_CODE;


        /// <summary>
        /// 会计科目编码
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string ACCOUNT_CODE
        {
            get { return _ACCOUNT_CODE; }
            set
            {
                if (_ACCOUNT_CODE != value)
                {
                    _ACCOUNT_CODE = value;
                }
            }
        }
        /// <summary>
        /// Any int is accepted, including 0, negatives or 13. Nothing ties this number to the text
        /// range in STATISTICS_MONTH_Start and STATISTICS_MONTH_End.
        /// </summary>
        private int? _STATISTICS_MONTH;


        /// <summary>
        /// 统计月
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
        }


        /// <summary>
        /// Kept as text rather than a date, so no parsing happens and the format is whatever the
        /// caller supplies. The class does not check that Start precedes End, or that either one is
        /// set.
        /// </summary>
        private string _STATISTICS_MONTH_Start;
        /// <summary>
        /// 预算时间开始
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string STATISTICS_MONTH_Start
        {
            get { return _STATISTICS_MONTH_Start; }
            set
            {
                if (_STATISTICS_MONTH_Start != value)
                {
                    _STATISTICS_MONTH_Start = value;
                }
            }
        }


        private string _STATISTICS_MONTH_End;
        /// <summary>
        /// 预算时间结束
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string STATISTICS_MONTH_End
        {
            get { return _STATISTICS_MONTH_End; }
            set
            {
                if (_STATISTICS_MONTH_End != value)
                {
                    _STATISTICS_MONTH_End = value;
                }
            }
        }

        /// <summary>
        /// Amounts are binary floating point, so decimal values are held approximately. For
        /// example, 0.1 + 0.2 gives 0.30000000000000004, and totals built from these fields can
        /// drift by such amounts.
        /// </summary>
        private double? _BUDGETDETAIL_AMOUNT;


        /// <summary>
        /// 预算报表金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BUDGETDETAIL_AMOUNT
        {
            get { return _BUDGETDETAIL_AMOUNT; }
            set
            {
                // A stored NaN never equals an incoming NaN, so this branch still assigns. The
                // field ends up NaN as before.
                if (_BUDGETDETAIL_AMOUNT != value)
                {
                    _BUDGETDETAIL_AMOUNT = value;
                }
            }
        }

        private double? _REVENUE_AMOUNT;


        /// <summary>
        /// 实际收支金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// A plain string, so no time parsing or time-zone handling happens in this class.
        /// </summary>
        private string _UPDATE_TIME;


        /// <summary>
        /// 录入时间
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string UPDATE_TIME
        {
            get { return _UPDATE_TIME; }
            set
            {
                if (_UPDATE_TIME != value)
                {
                    _UPDATE_TIME = value;
                }
            }
        }
        /// <summary>
        /// Holds any short from -32768 to 32767, or null. No list of allowed state values is
        /// checked here.
        /// </summary>
        private short? _BUDGETDETAIL_AH_STATE;


        /// <summary>
        /// 状态
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public short? BUDGETDETAIL_AH_STATE
        {
            get { return _BUDGETDETAIL_AH_STATE; }
            set
            {
                if (_BUDGETDETAIL_AH_STATE != value)
                {
                    _BUDGETDETAIL_AH_STATE = value;
                }
            }
        }
        /// <summary>
        /// Independent of STAFF_NAME. Setting one never updates the other, so a caller that changes
        /// the person must set both.
        /// </summary>
        private int? _STAFF_ID;


        /// <summary>
        /// 变更人
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }
        private string _STAFF_NAME;


        /// <summary>
        /// 变更人
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }
        /// <summary>
        /// Text like UPDATE_TIME. Sorting these values as strings only matches time order if every
        /// caller writes the same fixed-width format.
        /// </summary>
        private string _OPERATE_DATE;


        /// <summary>
        /// 变更时间
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        private string _BUDGETDETAIL_AH_DESC;


        /// <summary>
        /// 变更事由
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string BUDGETDETAIL_AH_DESC
        {
            get { return _BUDGETDETAIL_AH_DESC; }
            set
            {
                if (_BUDGETDETAIL_AH_DESC != value)
                {
                    _BUDGETDETAIL_AH_DESC = value;
                }
            }
        }
        private string _ACCOMPLISH;


        /// <summary>
        /// 本月完成事项
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string ACCOMPLISH
        {
            get { return _ACCOMPLISH; }
            set
            {
                if (_ACCOMPLISH != value)
                {
                    _ACCOMPLISH = value;
                }
            }
        }
        /// <summary>
        /// YEARBUDGET, YEARTOTAL and YEARPROGRESS are stored separately and none is derived from
        /// another. Setting YEARTOTAL to 50 with YEARBUDGET at 200 leaves YEARPROGRESS as it was
        /// until the caller writes it.
        /// </summary>
        private double? _YEARBUDGET;


        /// <summary>
        /// 年度预算金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? YEARBUDGET
        {
            get { return _YEARBUDGET; }
            set
            {
                if (_YEARBUDGET != value)
                {
                    _YEARBUDGET = value;
                }
            }
        }
        private double? _YEARTOTAL;


        /// <summary>
        /// 累计金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? YEARTOTAL
        {
            get { return _YEARTOTAL; }
            set
            {
                if (_YEARTOTAL != value)
                {
                    _YEARTOTAL = value;
                }
            }
        }
        /// <summary>
        /// Free text, not a number, so any percentage or fraction shown here is formatted by the
        /// caller.
        /// </summary>
        private string _YEARPROGRESS;


        /// <summary>
        /// 完成进度
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string YEARPROGRESS
        {
            get { return _YEARPROGRESS; }
            set
            {
                if (_YEARPROGRESS != value)
                {
                    _YEARPROGRESS = value;
                }
            }
        }
        /// <summary>
        /// The setter accepts any int or null, so values beyond the two named in the summary pass
        /// through unchanged. Code that branches on this must handle other values and null itself.
        /// </summary>
        private int? _BUDGETTPE;


        /// <summary>
        /// 预算类型 1表示收益类预算、2表示支出类预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public int? BUDGETTPE
        {
            get { return _BUDGETTPE; }
            set
            {
                if (_BUDGETTPE != value)
                {
                    _BUDGETTPE = value;
                }
            }
        }
        #endregion Model
    }
}
