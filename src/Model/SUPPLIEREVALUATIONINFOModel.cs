/*
 * Holds one line of a supplier evaluation: the rule being scored, its standard, awarded and
 * deducted scores, the reason, and who entered it and when. SUPPLIEREVALUATION_ID links the line
 * to a summary record and EVALUATIONRULES_ID links it to a rule; this class checks neither link.
 * Properties are data members over private nullable fields, and each setter writes only when the
 * new value differs. SUPPLIEREVALUATIONINFOViewModel derives from this class.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This attribute must stay so that SUPPLIEREVALUATIONINFOViewModel, which derives from this
    /// class, can serialize. The serializer writes these base members before the derived class's
    /// own member.
    /// </summary>
    [DataContractAttribute()]
    public class SUPPLIEREVALUATIONINFOModel
    {
        #region 私有成员属性
        private Nullable<int> _SUPPLIEREVALUATIONINFO_ID;
        
        private Nullable<int> _SUPPLIEREVALUATION_ID;
        
        private Nullable<int> _EVALUATIONRULES_ID;
        
        private string _EVALUATION_DEPARTMENT;
        
        private Nullable<int> _EVALUATION_ITEMS;
        
        private string _EVALUATIONRULES_CONTENT;
        
        /// <summary>
        /// Scores are doubles, so fractional points such as 2.5 are kept. Sums built from them can
        /// carry binary rounding error.
        /// </summary>
        private Nullable<double> _STANDARD_SCORE;
        
        private Nullable<double> _EVALUATION_SCORE;
        
        private Nullable<double> _DEDUCT_SCORE;
        
        private string _EVALUATION_STAFF;
        
        private string _DEDUCT_REASON;
        
        private Nullable<int> _STAFF_ID;
        
        private string _STAFF_NAME;
        
        private Nullable<DateTime> _OPERATE_DATE;
        
        private string _SUPPLIEREVALUATIONINFO_DESC;
        #endregion

        #region 公共属性
        /// <summary>
        /// 供应商评价信息主键
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SUPPLIEREVALUATIONINFO_ID
        {
            get
            {
                return _SUPPLIEREVALUATIONINFO_ID;
            }
            set
            {
                if ((_SUPPLIEREVALUATIONINFO_ID != value))
                {
                    _SUPPLIEREVALUATIONINFO_ID = value;
                }
            }
        }
        /// <summary>
        /// 供应商评价汇总
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SUPPLIEREVALUATION_ID
        {
            get
            {
                return _SUPPLIEREVALUATION_ID;
            }
            set
            {
                if ((_SUPPLIEREVALUATION_ID != value))
                {
                    _SUPPLIEREVALUATION_ID = value;
                }
            }
        }
        /// <summary>
        /// 评价条目ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> EVALUATIONRULES_ID
        {
            get
            {
                return _EVALUATIONRULES_ID;
            }
            set
            {
                if ((_EVALUATIONRULES_ID != value))
                {
                    _EVALUATIONRULES_ID = value;
                }
            }
        }
        /// <summary>
        /// 评价部门
        /// </summary>
        [DataMemberAttribute()]
        public string EVALUATION_DEPARTMENT
        {
            get
            {
                return _EVALUATION_DEPARTMENT;
            }
            set
            {
                if ((_EVALUATION_DEPARTMENT != value))
                {
                    _EVALUATION_DEPARTMENT = value;
                }
            }
        }
        /// <summary>
        /// 评价项类别
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> EVALUATION_ITEMS
        {
            get
            {
                return _EVALUATION_ITEMS;
            }
            set
            {
                if ((_EVALUATION_ITEMS != value))
                {
                    _EVALUATION_ITEMS = value;
                }
            }
        }
        /// <summary>
        /// 评价条目内容
        /// </summary>
        [DataMemberAttribute()]
        public string EVALUATIONRULES_CONTENT
        {
            get
            {
                return _EVALUATIONRULES_CONTENT;
            }
            set
            {
                if ((_EVALUATIONRULES_CONTENT != value))
                {
                    _EVALUATIONRULES_CONTENT = value;
                }
            }
        }
        /// <summary>
        /// 标准分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> STANDARD_SCORE
        {
            get
            {
                return _STANDARD_SCORE;
            }
            set
            {
                // Lifted != on double? treats 0.0 and -0.0 as equal, so -0.0 never replaces a
                // stored 0.0. NaN never equals itself, so a NaN is written on every set.
                if ((_STANDARD_SCORE != value))
                {
                    _STANDARD_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 评价分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> EVALUATION_SCORE
        {
            get
            {
                return _EVALUATION_SCORE;
            }
            set
            {
                if ((_EVALUATION_SCORE != value))
                {
                    _EVALUATION_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 扣分分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> DEDUCT_SCORE
        {
            get
            {
                return _DEDUCT_SCORE;
            }
            set
            {
                // Nothing here ties this value to STANDARD_SCORE or EVALUATION_SCORE. A line with
                // standard 10, evaluation 8 and deduction 5 is stored exactly as given, with no
                // arithmetic check.
                if ((_DEDUCT_SCORE != value))
                {
                    _DEDUCT_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 评价人员
        /// </summary>
        [DataMemberAttribute()]
        public string EVALUATION_STAFF
        {
            get
            {
                return _EVALUATION_STAFF;
            }
            set
            {
                // This is free text, separate from the numeric STAFF_ID, so this class does not
                // link the evaluator to the staff member who entered the line.
                if ((_EVALUATION_STAFF != value))
                {
                    _EVALUATION_STAFF = value;
                }
            }
        }
        /// <summary>
        /// 扣分理由
        /// </summary>
        [DataMemberAttribute()]
        public string DEDUCT_REASON
        {
            get
            {
                return _DEDUCT_REASON;
            }
            set
            {
                if ((_DEDUCT_REASON != value))
                {
                    _DEDUCT_REASON = value;
                }
            }
        }
        /// <summary>
        /// 录入人员ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return _STAFF_ID;
            }
            set
            {
                if ((_STAFF_ID != value))
                {
                    _STAFF_ID = value;
                }
            }
        }
        /// <summary>
        /// 录入人员姓名
        /// </summary>
        [DataMemberAttribute()]
        public string STAFF_NAME
        {
            get
            {
                return _STAFF_NAME;
            }
            set
            {
                if ((_STAFF_NAME != value))
                {
                    _STAFF_NAME = value;
                }
            }
        }
        /// <summary>
        /// 录入日期
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // Uses the same three-case check as the list model: a change between null and a
                // value, or two values with different ticks, triggers the write. Equal ticks with
                // a different DateTimeKind leave both the stored value and its Kind unchanged.
                if ((_OPERATE_DATE.HasValue == true && value.HasValue == false)
                    || (_OPERATE_DATE.HasValue == false && value.HasValue == true)
                    || (_OPERATE_DATE.HasValue == true && value.HasValue == true
                    && _OPERATE_DATE.Value != value.Value))
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        /// <summary>
        /// 评价详情说明
        /// </summary>
        [DataMemberAttribute()]
        public string SUPPLIEREVALUATIONINFO_DESC
        {
            get
            {
                return _SUPPLIEREVALUATIONINFO_DESC;
            }
            set
            {
                // The description is stored untrimmed; null and the empty string stay distinct
                // values.
                if ((_SUPPLIEREVALUATIONINFO_DESC != value))
                {
                    _SUPPLIEREVALUATIONINFO_DESC = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// DataContractSerializer does not call this constructor, so every field, on both created
        /// and deserialized instances, starts as null.
        /// </summary>
        public SUPPLIEREVALUATIONINFOModel()
        {
        }
    }




}
