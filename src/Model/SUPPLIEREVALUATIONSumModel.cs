/*
 * Holds one row of supplier evaluation statistics: the supplier's identity and classification, its
 * owning unit, and aggregate figures (total, evaluation, maximum, minimum and average scores, plus
 * an evaluation count). Nothing is computed here; each figure is stored as supplied, so the class
 * does not keep AVG_SCORE, MIN_SCORE or MAX_SCORE consistent with the count or with each other. It
 * shares SUPPLIER_NAME, OWNERUNIT_ID, PROVINCE_CODE and STATISTICS_TYPE, by name and type, with
 * SUPPLIEREVALUATIONSearchModel. Setters write only on change, and all fields start as null.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The fields are declared with identity first and aggregates after, but serialization orders
    /// members alphabetically by property name, not in declaration order.
    /// </summary>
    [DataContractAttribute()]
    public class SUPPLIEREVALUATIONSumModel
    {
        #region 私有成员属性
        private Nullable<int> _SUPPLIER_ID;
        
        private string _SUPPLIER_NAME;
        
        private Nullable<int> _OWNERUNIT_ID;
        
        private string _OWNERUNIT_NAME;
        
        private Nullable<int> _PROVINCE_CODE;
        
        private Nullable<int> _SUPPLIER_NATURE;
        
        /// <summary>
        /// The code is stored as a string, so leading zeros and letters are kept as entered; no
        /// format check is made.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        
        private Nullable<int> _MERCHANTTYPE_ID;
        
        private string _MERCHANTTYPE_NAME;
        
        private Nullable<int> _SUPPLIEREVALUATION_ID;
        
        private Nullable<double> _TOTAL_SCORE;
        
        private Nullable<double> _EVALUATION_SCORE;
        
        /// <summary>
        /// A null count means no count was supplied, which is different from a count of zero.
        /// </summary>
        private Nullable<int> _EVALUATION_COUNT;
        
        private Nullable<double> _MAX_SCORE;
        
        private Nullable<double> _MIN_SCORE;
        
        /// <summary>
        /// This class never divides anything by EVALUATION_COUNT, so a null or zero count cannot
        /// raise an error here. Whatever average is assigned is stored unchanged.
        /// </summary>
        private Nullable<double> _AVG_SCORE;
        
        private string _STATISTICS_TYPE;
        #endregion

        #region 公共属性
        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SUPPLIER_ID
        {
            get
            {
                return _SUPPLIER_ID;
            }
            set
            {
                if ((_SUPPLIER_ID != value))
                {
                    _SUPPLIER_ID = value;
                }
            }
        }
        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMemberAttribute()]
        public string SUPPLIER_NAME
        {
            get
            {
                return _SUPPLIER_NAME;
            }
            set
            {
                if ((_SUPPLIER_NAME != value))
                {
                    _SUPPLIER_NAME = value;
                }
            }
        }
        /// <summary>
        /// 隶属机构ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return _OWNERUNIT_ID;
            }
            set
            {
                if ((_OWNERUNIT_ID != value))
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }
        /// <summary>
        /// 隶属机构名称
        /// </summary>
        [DataMemberAttribute()]
        public string OWNERUNIT_NAME
        {
            get
            {
                return _OWNERUNIT_NAME;
            }
            set
            {
                if ((_OWNERUNIT_NAME != value))
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }
        /// <summary>
        /// 供应商所属省份ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return _PROVINCE_CODE;
            }
            set
            {
                if ((_PROVINCE_CODE != value))
                {
                    _PROVINCE_CODE = value;
                }
            }
        }
        /// <summary>
        /// 供应商性质
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> SUPPLIER_NATURE
        {
            get
            {
                return _SUPPLIER_NATURE;
            }
            set
            {
                if ((_SUPPLIER_NATURE != value))
                {
                    _SUPPLIER_NATURE = value;
                }
            }
        }
        /// <summary>
        /// 企业信用代码
        /// </summary>
        [DataMemberAttribute()]
        public string TAXPAYER_IDENTIFYCODE
        {
            get
            {
                return _TAXPAYER_IDENTIFYCODE;
            }
            set
            {
                if ((_TAXPAYER_IDENTIFYCODE != value))
                {
                    _TAXPAYER_IDENTIFYCODE = value;
                }
            }
        }
        /// <summary>
        /// 商家类别ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> MERCHANTTYPE_ID
        {
            get
            {
                return _MERCHANTTYPE_ID;
            }
            set
            {
                if ((_MERCHANTTYPE_ID != value))
                {
                    _MERCHANTTYPE_ID = value;
                }
            }
        }
        /// <summary>
        /// 商家类别名称
        /// </summary>
        [DataMemberAttribute()]
        public string MERCHANTTYPE_NAME
        {
            get
            {
                return _MERCHANTTYPE_NAME;
            }
            set
            {
                if ((_MERCHANTTYPE_NAME != value))
                {
                    _MERCHANTTYPE_NAME = value;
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
        /// 总分
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> TOTAL_SCORE
        {
            get
            {
                return _TOTAL_SCORE;
            }
            set
            {
                // A nullable total lets a supplier with no scores report null rather than 0. The
                // lifted comparison skips the write only when both sides are null or both hold
                // equal numbers.
                if ((_TOTAL_SCORE != value))
                {
                    _TOTAL_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 总评价分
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
        /// 总评价次数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> EVALUATION_COUNT
        {
            get
            {
                return _EVALUATION_COUNT;
            }
            set
            {
                // Null to null skips the write; null to 0 counts as different and stores 0.
                if ((_EVALUATION_COUNT != value))
                {
                    _EVALUATION_COUNT = value;
                }
            }
        }
        /// <summary>
        /// 最高分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> MAX_SCORE
        {
            get
            {
                return _MAX_SCORE;
            }
            set
            {
                // Nothing checks that MAX_SCORE is at least MIN_SCORE. The two setters are
                // independent and can be called in either order.
                if ((_MAX_SCORE != value))
                {
                    _MAX_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 最低分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> MIN_SCORE
        {
            get
            {
                return _MIN_SCORE;
            }
            set
            {
                // A MIN_SCORE above MAX_SCORE is accepted; for example, a minimum of 90 with a
                // maximum of 60 is stored as given.
                if ((_MIN_SCORE != value))
                {
                    _MIN_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 平均分数
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<double> AVG_SCORE
        {
            get
            {
                return _AVG_SCORE;
            }
            set
            {
                if ((_AVG_SCORE != value))
                {
                    _AVG_SCORE = value;
                }
            }
        }
        /// <summary>
        /// 统计类型
        /// </summary>
        [DataMemberAttribute()]
        public string STATISTICS_TYPE
        {
            get
            {
                return _STATISTICS_TYPE;
            }
            set
            {
                // This is a plain string with no allowed-value check, stored exactly as given,
                // including case and any surrounding whitespace.
                if ((_STATISTICS_TYPE != value))
                {
                    _STATISTICS_TYPE = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// DataContractSerializer does not run this constructor when it builds instances, so
        /// defaults placed here would not appear on deserialized rows. Either way, all fields start
        /// as null.
        /// </summary>
        public SUPPLIEREVALUATIONSumModel()
        {
        }
    }




}
