/*
 * Holds one project warning record as a data contract: project, royalty-point and department
 * identifiers, shop and business names, contract and warning dates, royalty and turnover figures,
 * a state code, merchant contact details and an expense amount. Every property is a nullable value
 * or a string behind a private field, and every setter does nothing but store the incoming value,
 * so an instance only carries data. Nothing ties the properties together. SERVERPART_IDS,
 * PROJECTWARNING_STATES and WARNING_DATE_Start/End sit beside their single-value counterparts with
 * no syncing or validation between them.
 */
using System;




using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// [DataContract] makes serialization opt-in: only members marked [DataMember] are written,
    /// which here means every public property and none of the private backing fields. No Name is
    /// given, so each serialized name is the property name, and renaming a property changes the
    /// serialized contract. IsRequired is left at its default of false, so members missing from
    /// incoming data keep their default of null.
    /// </summary>
    [DataContract]
    public class PROJECTWARNINGModel
    {
        /// <summary>
        /// A new instance starts with every backing field null, because none has an initializer.
        /// </summary>
        private int? _PROJECTWARNING_ID;
        /// <summary>
        /// 租赁预警单ID
        /// </summary>
        [DataMember]
        public int? PROJECTWARNING_ID
        {
            get { return _PROJECTWARNING_ID; }
            set
            {
                // The lifted != treats null and null as equal and treats null and any number as
                // unequal, so setting null clears the value and setting the current value does
                // nothing. The setter has no other effect, and the same pattern repeats for every
                // property below.
                if (_PROJECTWARNING_ID != value)
                {
                    _PROJECTWARNING_ID = value;
                }
            }
        }

        private int? _BUSINESSPROJECTSPLIT_ID;
        /// <summary>
        /// 项目业务ID
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECTSPLIT_ID
        {
            get { return _BUSINESSPROJECTSPLIT_ID; }
            set
            {
                if (_BUSINESSPROJECTSPLIT_ID != value)
                {
                    _BUSINESSPROJECTSPLIT_ID = value;
                }
            }
        }

        private string _BUSINESSPROJECT_NAME;
        /// <summary>
        /// 项目业务名称
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                // String != compares contents, not references, so assigning an equal string built
                // elsewhere keeps the existing instance.
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }

        private int? _SHOPROYALTY_ID;
        /// <summary>
        /// 分成点位ID
        /// </summary>
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            get { return _SHOPROYALTY_ID; }
            set
            {
                if (_SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
        }

        private int? _SERVERPART_ID;
        /// <summary>
        /// 责任部门ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        /// <summary>
        /// Free text with no parsing here; it is not derived from SERVERPART_ID, and setting one
        /// leaves the other untouched.
        /// </summary>
        private string _SERVERPART_IDS;
        /// <summary>
        /// 责任部门ID(集合)
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

        private string _SERVERPART_NAME;
        /// <summary>
        /// 责任部门名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// 营运店铺名称
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }

        /// <summary>
        /// Any integer is accepted; no set of allowed codes is checked in this class.
        /// </summary>
        private int? _BUSINESS_TYPE;
        /// <summary>
        /// 业务类型
        /// </summary>
        [DataMember]
        public int? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
        }
        /// <summary>
        /// Dates in this class are plain strings, unlike RECORD_DATE, so no format or calendar
        /// check happens on assignment. Comparing two of them compares text, not time, so the same
        /// day written with and without a leading zero in the month gives two unequal values.
        /// </summary>
        private string _STARTDATE;
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public string STARTDATE
        {
            get { return _STARTDATE; }
            set
            {
                if (_STARTDATE != value)
                {
                    _STARTDATE = value;
                }
            }
        }

        private string _ENDDATE;
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public string ENDDATE
        {
            get { return _ENDDATE; }
            set
            {
                if (_ENDDATE != value)
                {
                    _ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// Amounts here are double?, which is binary floating point, unlike the decimal? amounts in
        /// ProjectMonthlyCompleteModel and ProjectShopIncomeModelContainer, so moving a value
        /// between them needs an explicit cast.
        /// </summary>
        private double? _MINTURNOVER;
        /// <summary>
        /// 保底销售额
        /// </summary>
        [DataMember]
        public double? MINTURNOVER
        {
            get { return _MINTURNOVER; }
            set
            {
                if (_MINTURNOVER != value)
                {
                    _MINTURNOVER = value;
                }
            }
        }

        private double? _ROYALTY_PRICE;
        /// <summary>
        /// 提成金额
        /// </summary>
        [DataMember]
        public double? ROYALTY_PRICE
        {
            get { return _ROYALTY_PRICE; }
            set
            {
                if (_ROYALTY_PRICE != value)
                {
                    _ROYALTY_PRICE = value;
                }
            }
        }

        /// <summary>
        /// Stored as int?, so a fractional base such as 12.5 cannot be held without scaling it
        /// first.
        /// </summary>
        private int? _ROYALTY_RATE;
        /// <summary>
        /// 提成基准
        /// </summary>
        [DataMember]
        public int? ROYALTY_RATE
        {
            get { return _ROYALTY_RATE; }
            set
            {
                if (_ROYALTY_RATE != value)
                {
                    _ROYALTY_RATE = value;
                }
            }
        }

        /// <summary>
        /// Also int?, and nothing here relates it to ROYALTY_RATE or ROYALTY_PRICE; any product of
        /// rate and coefficient has to be worked out outside this class.
        /// </summary>
        private int? _ROYALTY_CRATE;
        /// <summary>
        /// 提成系数
        /// </summary>
        [DataMember]
        public int? ROYALTY_CRATE
        {
            get { return _ROYALTY_CRATE; }
            set
            {
                if (_ROYALTY_CRATE != value)
                {
                    _ROYALTY_CRATE = value;
                }
            }
        }
        /// <summary>
        /// No sign or range check, so a negative day count is stored as given.
        /// </summary>
        private int? _EXPIREDAYS;
        /// <summary>
        /// 到期天数
        /// </summary>
        [DataMember]
        public int? EXPIREDAYS
        {
            get { return _EXPIREDAYS; }
            set
            {
                if (_EXPIREDAYS != value)
                {
                    _EXPIREDAYS = value;
                }
            }
        }
        private string _WARNING_DATE;
        /// <summary>
        /// 预警时间
        /// </summary>
        [DataMember]
        public string WARNING_DATE
        {
            get { return _WARNING_DATE; }
            set
            {
                if (_WARNING_DATE != value)
                {
                    _WARNING_DATE = value;
                }
            }
        }

        /// <summary>
        /// WARNING_DATE_Start and WARNING_DATE_End are independent strings beside WARNING_DATE;
        /// nothing checks that Start precedes End or that WARNING_DATE falls between them.
        /// </summary>
        private string _WARNING_DATE_Start;
        /// <summary>
        /// 预警时间Start
        /// </summary>
        [DataMember]
        public string WARNING_DATE_Start
        {
            get { return _WARNING_DATE_Start; }
            set
            {
                if (_WARNING_DATE_Start != value)
                {
                    _WARNING_DATE_Start = value;
                }
            }
        }

        private string _WARNING_DATE_End;
        /// <summary>
        /// 预警时间End
        /// </summary>
        [DataMember]
        public string WARNING_DATE_End
        {
            get { return _WARNING_DATE_End; }
            set
            {
                if (_WARNING_DATE_End != value)
                {
                    _WARNING_DATE_End = value;
                }
            }
        }

        /// <summary>
        /// The listed codes are not enforced: any short is stored, including values outside 1 to 6
        /// and 99, and null means no state has been set.
        /// </summary>
        private short? _PROJECTWARNING_STATE;
        /// <summary>
        /// 预警单状态（ 1新建 2审核中 3待执行 4执行中 5已完成 6已终止  99已取消）
        /// </summary>
        [DataMember]
        public short? PROJECTWARNING_STATE
        {
            get { return _PROJECTWARNING_STATE; }
            set
            {
                if (_PROJECTWARNING_STATE != value)
                {
                    _PROJECTWARNING_STATE = value;
                }
            }
        }

        /// <summary>
        /// A string kept apart from PROJECTWARNING_STATE; the class neither splits it into codes
        /// nor keeps it in step with the single state.
        /// </summary>
        private string _PROJECTWARNING_STATES;
        /// <summary>
        /// 预警单状态(多选)
        /// </summary>
        [DataMember]
        public string PROJECTWARNING_STATES
        {
            get { return _PROJECTWARNING_STATES; }
            set
            {
                if (_PROJECTWARNING_STATES != value)
                {
                    _PROJECTWARNING_STATES = value;
                }
            }
        }
        /// <summary>
        /// The only DateTime? in the class, so unlike the string dates it always holds a valid
        /// date-time or null.
        /// </summary>
        private DateTime? _RECORD_DATE;
        /// <summary>
        /// 射入时间
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE
        {
            get { return _RECORD_DATE; }
            set
            {
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;
                }
            }
        }

        private string _PROJECTWARNING_DESC;
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string PROJECTWARNING_DESC
        {
            get { return _PROJECTWARNING_DESC; }
            set
            {
                if (_PROJECTWARNING_DESC != value)
                {
                    _PROJECTWARNING_DESC = value;
                }
            }
        }

        /// <summary>
        /// Held as text, so the ratio notation is not parsed or validated here.
        /// </summary>
        private string _MerchantRatio;

        /// <summary>
        /// 商户账套比例
        /// </summary>
        [DataMember]
        public string MerchantRatio
        {
            get { return _MerchantRatio; }
            set
            {
                if (_MerchantRatio != value)
                {
                    _MerchantRatio = value;
                }
            }
        }
        /// <summary>
        /// A short? flag, so it can hold any short value as well as null; nothing here narrows it
        /// to two states.
        /// </summary>
        private short? _DealMark;

        /// <summary>
        /// 是否为处理标识
        /// </summary>
        [DataMember]
        public short? DealMark
        {
            get { return _DealMark; }
            set
            {
                if (_DealMark != value)
                {
                    _DealMark = value;
                }
            }
        }
        /// <summary>
        /// Stored as a plain string with no check of its form.
        /// </summary>
        private string _BUSINESSPROJECT_ICO;

        /// <summary>
        /// 店铺图片
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_ICO
        {
            get { return _BUSINESSPROJECT_ICO; }
            set
            {
                if (_BUSINESSPROJECT_ICO != value)
                {
                    _BUSINESSPROJECT_ICO = value;
                }
            }
        }
        private string _COOPMERCHANTS_LINKMAN;
        /// <summary>
        /// 合作商户联系人
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_LINKMAN
        {
            get { return _COOPMERCHANTS_LINKMAN; }
            set
            {
                if (_COOPMERCHANTS_LINKMAN != value)
                {
                    _COOPMERCHANTS_LINKMAN = value;
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros and separators survive unchanged and no digit check
        /// is made.
        /// </summary>
        private string _COOPMERCHANTS_MOBILEPHONE;
        /// <summary>
        /// 合作商户联系人手机
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_MOBILEPHONE
        {
            get { return _COOPMERCHANTS_MOBILEPHONE; }
            set
            {
                if (_COOPMERCHANTS_MOBILEPHONE != value)
                {
                    _COOPMERCHANTS_MOBILEPHONE = value;
                }
            }
        }

        /// <summary>
        /// Contract dates are strings like the other dates here and are not compared with
        /// STARTDATE, ENDDATE or SWITCH_DATE.
        /// </summary>
        private string _COMPACT_STARTDATE;
        /// <summary>
        /// 合同开始日期
        /// </summary>
        [DataMember]
        public string COMPACT_STARTDATE
        {
            get { return _COMPACT_STARTDATE; }
            set
            {
                if (_COMPACT_STARTDATE != value)
                {
                    _COMPACT_STARTDATE = value;
                }
            }
        }

        private string _COMPACT_ENDDATE;
        /// <summary>
        /// 合同结束日期
        /// </summary>
        [DataMember]
        public string COMPACT_ENDDATE
        {
            get { return _COMPACT_ENDDATE; }
            set
            {
                if (_COMPACT_ENDDATE != value)
                {
                    _COMPACT_ENDDATE = value;
                }
            }
        }

        private string _SWITCH_DATE;
        /// <summary>
        /// 切换日期
        /// </summary>
        [DataMember]
        public string SWITCH_DATE
        {
            get { return _SWITCH_DATE; }
            set
            {
                if (_SWITCH_DATE != value)
                {
                    _SWITCH_DATE = value;
                }
            }
        }

        /// <summary>
        /// Another double? amount; null and 0 are distinct, so a missing expense is not the same as
        /// a zero one.
        /// </summary>
        private double? _EXPENSE_AMOUNT;
        /// <summary>
        /// 费用金额
        /// </summary>
        [DataMember]
        public double? EXPENSE_AMOUNT
        {
            get { return _EXPENSE_AMOUNT; }
            set
            {
                if (_EXPENSE_AMOUNT != value)
                {
                    _EXPENSE_AMOUNT = value;
                }
            }
        }
    }
}
