/*
 * Holds one shop's fee terms: integer and string keys, a period, settlement settings, and nullable
 * rent, turnover, ratio and fee figures. Each private field is exposed through a [DataMember]
 * property whose setter writes only when the value differs. The object is a passive carrier for
 * DataContractSerializer and performs no calculation or validation. Every value-type field is
 * nullable, so an unset value reads as null rather than 0, false or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///店铺提成信息
    ///</summary>
    [DataContract]
    public class SHOPROYALTYModel
    {
        ///<summary>
        /// 构造函数
        ///</summary>	
        public SHOPROYALTYModel()
        {
        }
        #region 输出定义
        /// <summary>
        /// All 25 backing fields are grouped here rather than beside their properties. A new
        /// property needs its field added here and [DataMember] placed on the property, because the
        /// serializer ignores these unmarked private fields.
        /// </summary>
        private int? _SHOPROYALTY_ID;
        private int? _REGISTERCOMPACT_ID;
        private int? _BUSINESSPROJECT_ID;
        private int? _MERCHANTS_ID;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// FEWTHYEAR is held as a string, not a number, so any arithmetic on it must parse it
        /// first.
        /// </summary>
        private string _FEWTHYEAR;
        /// <summary>
        /// These short? fields hold only -32768 to 32767. Converting a wider int needs an explicit
        /// cast, which in an unchecked context wraps silently; for example, (short)40000 becomes
        /// -25536.
        /// </summary>
        private short? _BUSINESS_TYPE;
        private int? _SETTLEMENT_MODES;
        private int? _SETTLEMENT_CYCLE;
        /// <summary>
        /// The two dates are stored independently; nothing checks that ENDDATE falls after
        /// STARTDATE.
        /// </summary>
        private DateTime? _STARTDATE;
        private DateTime? _ENDDATE;
        private int? _EXPENSE_TYPE;
        private string _EXPENSE_NAME;
        private double? _EXPENSE_AMOUNT;
        private short? _SHOPROYALTY_STATE;
        private double? _RENTFEE;
        private double? _MINTURNOVER;
        private double? _GUARANTEERATIO;
        private double? _EXCESSRATIO;
        private double? _SMOKERATIO;
        private double? _NATUREDAY;
        private double? _PROPERTY_FEE;
        private double? _DAILY_AMOUNT;
        /// <summary>
        /// SEPARATE_STATE has three states: true, false, and null meaning not set.
        /// </summary>
        private bool? _SEPARATE_STATE;
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            set
            {
                // int? != is lifted: when both sides are null it is false and nothing is written.
                // When only one side is null it is true, so assigning null clears a previously
                // stored value.
                if (_SHOPROYALTY_ID != value)
                    _SHOPROYALTY_ID = value;
            }
            get
            {
                return _SHOPROYALTY_ID;
            }
        }
        /// <summary>
        /// 功能：合同ID
        /// 最大长度：46
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            // The length, key and nullability notes in the doc comment are not enforced: any int,
            // or null, is accepted.
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                    _REGISTERCOMPACT_ID = value;
            }
            get
            {
                return _REGISTERCOMPACT_ID;
            }
        }
        /// <summary>
        /// 功能：商业项目
        /// 最大长度：46
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                    _BUSINESSPROJECT_ID = value;
            }
            get
            {
                return _BUSINESSPROJECT_ID;
            }
        }
        /// <summary>
        /// 功能：商户ID
        /// 最大长度：46
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? MERCHANTS_ID
        {
            set
            {
                if (_MERCHANTS_ID != value)
                    _MERCHANTS_ID = value;
            }
            get
            {
                return _MERCHANTS_ID;
            }
        }
        /// <summary>
        /// 功能：服务商铺ID
        /// 最大长度：40
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            // Unlike the other keys, SERVERPARTSHOP_ID is a string, so leading zeros are kept. Its
            // length is not checked against the limit in the doc comment.
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                    _SERVERPARTSHOP_ID = value;
            }
            get
            {
                return _SERVERPARTSHOP_ID;
            }
        }
        /// <summary>
        /// 功能：服务商铺名称
        /// 最大长度：100
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                    _SERVERPARTSHOP_NAME = value;
            }
            get
            {
                return _SERVERPARTSHOP_NAME;
            }
        }
        /// <summary>
        /// 功能：年数
        /// 最大长度：12
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public string FEWTHYEAR
        {
            set
            {
                if (_FEWTHYEAR != value)
                    _FEWTHYEAR = value;
            }
            get
            {
                return _FEWTHYEAR;
            }
        }
        /// <summary>
        /// 功能：业态
        /// 最大长度：8
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public short? BUSINESS_TYPE
        {
            // An out-of-range number cannot reach this setter as a short? value; any wrapping
            // happens in the caller's cast.
            set
            {
                if (_BUSINESS_TYPE != value)
                    _BUSINESS_TYPE = value;
            }
            get
            {
                return _BUSINESS_TYPE;
            }
        }
        /// <summary>
        /// 功能：结算方式
        /// 最大长度：22
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            set
            {
                if (_SETTLEMENT_MODES != value)
                    _SETTLEMENT_MODES = value;
            }
            get
            {
                return _SETTLEMENT_MODES;
            }
        }
        /// <summary>
        /// 功能：结算周期
        /// 最大长度：22
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_CYCLE
        {
            set
            {
                if (_SETTLEMENT_CYCLE != value)
                    _SETTLEMENT_CYCLE = value;
            }
            get
            {
                return _SETTLEMENT_CYCLE;
            }
        }
        /// <summary>
        /// 功能：起支日期
        /// 最大长度：7
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public DateTime? STARTDATE
        {
            // DateTime equality compares Ticks only and ignores Kind. So a value with the same
            // ticks but a different Kind is skipped, and the stored Kind stays.
            set
            {
                if (_STARTDATE != value)
                    _STARTDATE = value;
            }
            get
            {
                return _STARTDATE;
            }
        }
        /// <summary>
        /// 功能：截止日期
        /// 最大长度：7
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public DateTime? ENDDATE
        {
            set
            {
                if (_ENDDATE != value)
                    _ENDDATE = value;
            }
            get
            {
                return _ENDDATE;
            }
        }
        /// <summary>
        /// 功能：附加费用类型ID
        /// 最大长度：46
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public int? EXPENSE_TYPE
        {
            set
            {
                if (_EXPENSE_TYPE != value)
                    _EXPENSE_TYPE = value;
            }
            get
            {
                return _EXPENSE_TYPE;
            }
        }
        /// <summary>
        /// 功能：附加费用类型
        /// 最大长度：200
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public string EXPENSE_NAME
        {
            // Nothing ties EXPENSE_NAME to EXPENSE_TYPE; the two can be set to values that
            // disagree.
            set
            {
                if (_EXPENSE_NAME != value)
                    _EXPENSE_NAME = value;
            }
            get
            {
                return _EXPENSE_NAME;
            }
        }
        /// <summary>
        /// 功能：附加费用金额
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? EXPENSE_AMOUNT
        {
            // A null expense amount is distinct from 0, and double rounding applies to fractional
            // amounts.
            set
            {
                if (_EXPENSE_AMOUNT != value)
                    _EXPENSE_AMOUNT = value;
            }
            get
            {
                return _EXPENSE_AMOUNT;
            }
        }
        /// <summary>
        /// 功能：店铺在场状态
        /// 最大长度：7
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 
        /// </summary>
        [DataMember]
        public short? SHOPROYALTY_STATE
        {
            set
            {
                if (_SHOPROYALTY_STATE != value)
                    _SHOPROYALTY_STATE = value;
            }
            get
            {
                return _SHOPROYALTY_STATE;
            }
        }
        /// <summary>
        /// 功能：保底租金
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? RENTFEE
        {
            // The class computes nothing from RENTFEE, MINTURNOVER or the ratios; each is stored
            // independently of the others.
            set
            {
                if (_RENTFEE != value)
                    _RENTFEE = value;
            }
            get
            {
                return _RENTFEE;
            }
        }
        /// <summary>
        /// 功能：保底营业额
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? MINTURNOVER
        {
            set
            {
                if (_MINTURNOVER != value)
                    _MINTURNOVER = value;
            }
            get
            {
                return _MINTURNOVER;
            }
        }
        /// <summary>
        /// 功能：保障比例
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? GUARANTEERATIO
        {
            // The class does not fix whether a ratio is a fraction or a percentage. Both 5 and
            // 0.05 are accepted, so readers and writers must agree on the scale.
            set
            {
                if (_GUARANTEERATIO != value)
                    _GUARANTEERATIO = value;
            }
            get
            {
                return _GUARANTEERATIO;
            }
        }
        /// <summary>
        /// 功能：超额比例
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? EXCESSRATIO
        {
            set
            {
                if (_EXCESSRATIO != value)
                    _EXCESSRATIO = value;
            }
            get
            {
                return _EXCESSRATIO;
            }
        }
        /// <summary>
        /// 功能：烟酒比例
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? SMOKERATIO
        {
            set
            {
                if (_SMOKERATIO != value)
                    _SMOKERATIO = value;
            }
            get
            {
                return _SMOKERATIO;
            }
        }
        /// <summary>
        /// 功能：保底期
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? NATUREDAY
        {
            // NATUREDAY is a double, so fractional values are allowed. No unit or range is
            // checked.
            set
            {
                if (_NATUREDAY != value)
                    _NATUREDAY = value;
            }
            get
            {
                return _NATUREDAY;
            }
        }
        /// <summary>
        /// 功能：物业管理费
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? PROPERTY_FEE
        {
            set
            {
                if (_PROPERTY_FEE != value)
                    _PROPERTY_FEE = value;
            }
            get
            {
                return _PROPERTY_FEE;
            }
        }
        /// <summary>
        /// 功能：日均金额
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public double? DAILY_AMOUNT
        {
            // DAILY_AMOUNT is stored as given and is never derived here from the other amounts or
            // the dates.
            set
            {
                if (_DAILY_AMOUNT != value)
                    _DAILY_AMOUNT = value;
            }
            get
            {
                return _DAILY_AMOUNT;
            }
        }
        /// <summary>
        /// 功能：分开结算
        /// 最大长度：
        /// 是否主键: 0
        /// 是否允许为空: 1
        /// 默认值: 空
        /// </summary>
        [DataMember]
        public bool? SEPARATE_STATE
        {
            set
            {
                // bool? != is lifted: assigning null over a stored false stores null, so null and
                // false stay distinguishable.
                if (_SEPARATE_STATE != value)
                    _SEPARATE_STATE = value;
            }
            get
            {
                return _SEPARATE_STATE;
            }
        }
        #endregion
    }
}
