/*
 * Holds one period or contract warning row as nullable fields, used both as a data record and,
 * through the derived search class, as a set of filter values. Every property of the two contract
 * classes is a guarded get/set pair over a private backing field, and no property reads or changes
 * any other, so values can be assigned in any order. Because both classes carry DataContract, only
 * members marked DataMember are serialized, and the derived class adds one extra member to the
 * base contract. The summary class at the end groups four calculation results and has no contract
 * attributes.
 */
using System;
namespace AlsaRen.Common.Model
{
    using System.Runtime.Serialization;

    using Newtonsoft.Json.Linq;
    /// <summary>
    /// 账期合同预警
    /// </summary>
    [DataContract]
    public class PERIODWARNINGModel
    {
        #region Model
        /// <summary>
        /// Backing fields for the properties below; none has an initializer, so a new instance
        /// starts with every value null, and a caller must treat null as "not supplied" rather than
        /// as zero or empty.
        /// </summary>
        private int? _PERIODWARNING_ID;
        /// <summary>
        /// Typed short? while most other codes here are int?; anything written to it must fit in a
        /// short (-32768 to 32767), and the setter does no range check, so a value outside the
        /// documented 1–6 list, such as 9, is stored as given.
        /// </summary>
        private short? _WARNING_TYPE;
        private string _WARNING_TYPES;
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_IDS;
        private string _BUSINESSPROJECT_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SERVERPARTSHOP_NAME;
        private int? _BUSINESS_STATE;
        private string _BUSINESS_STATES;
        private int? _BUSINESS_TRADE;
        private string _BUSINESS_TRADES;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_IDS;
        private string _MERCHANTS_NAME;
        private string _PROJECT_STARTDATE;
        private string _PROJECT_ENDDATE;
        private string _PROJECT_ENDDATE_Start;
        private string _PROJECT_ENDDATE_End;
        private double? _GUARANTEE_PRICE;
        private int? _SETTLEMENT_MODES;
        private int? _SHOPROYALTY_ID;
        private string _SHOPROYALTY_IDS;
        private string _BUSINESS_PERIOD;
        private short? _PERIOD_INDEX;
        private string _STARTDATE;
        private string _ENDDATE;
        private string _ENDDATE_Start;
        private string _ENDDATE_End;
        private double? _RENTFEE;
        private double? _MINTURNOVER;
        private double? _GUARANTEERATIO;
        private double? _ACTUAL_RATIO;
        private double? _COMMISSION_RATIO;
        private double? _REVENUE_AMOUNT;
        private double? _ROYALTY_PRICE;
        private double? _ROYALTY_THEORY;
        private double? _SUBROYALTY_THEORY;
        private double? _PROFIT_AMOUNT;
        private int? _BUSINESS_TYPE;
        private double? _COST_AMOUNT;
        private double? _COST_RATE;
        private double? _LABOURS_COUNT;
        private double? _LABOURS_WAGE;
        private double? _DEPRECIATION_EXPENSE;
        private double? _OTHER_EXPENSE;
        private short? _DEPRECIATION_YEAR;
        private double? _MONTH_COUNT;
        private string _WARNING_CONTENT;
        private int? _TICKET_COUNT;
        private double? _CA_COST;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _RECORD_DATE;
        private double? _PERIOD_PROGRESS;
        private double? _GUARANTEED_PROGRESS;
        /// <summary>
        /// 账期预警ID
        /// </summary>
        [DataMember]
        public int? PERIODWARNING_ID
        {
            // Every setter in these classes follows this pattern: it compares the incoming value
            // with the stored one and writes only when they differ. Nothing else happens on a
            // write, so the result is the same as a plain assignment.
            set
            {
                // For a nullable int the comparison is lifted: null != 5 is true, so 5 is stored;
                // null != null is false, so nothing is written; 5 != 5 is false as well.
                if (_PERIODWARNING_ID != value)
                {
                    _PERIODWARNING_ID = value;
                }
            }
            get
            {
                return _PERIODWARNING_ID;
            }
        }
        /// <summary>
        /// 预警类型：1.合同到期 2.账期到期 3.所有账期到期 4.金额保底 5.客流保底 6.所有预警
        /// </summary>
        [DataMember]
        public short? WARNING_TYPE
        {
            set
            {
                if (_WARNING_TYPE != value)
                {
                    _WARNING_TYPE = value;
                }
            }
            get
            {
                return _WARNING_TYPE;
            }
        }
        /// <summary>
        /// No summary is given. It is a separate string with its own field, and setting
        /// WARNING_TYPE never fills or changes it, or the reverse.
        /// </summary>
        [DataMember]
        public string WARNING_TYPES
        {
            set
            {
                if (_WARNING_TYPES != value)
                {
                    _WARNING_TYPES = value;
                }
            }
            get
            {
                return _WARNING_TYPES;
            }
        }
        /// <summary>
        /// 选择的业态ID
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
            get
            {
                return _BUSINESSPROJECT_ID;
            }
        }
        /// <summary>
        /// Kept apart from the single BUSINESSPROJECT_ID; the class neither parses this string nor
        /// checks it against the int, so the two can disagree.
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_IDS
        {
            set
            {
                if (_BUSINESSPROJECT_IDS != value)
                {
                    _BUSINESSPROJECT_IDS = value;
                }
            }
            get
            {
                return _BUSINESSPROJECT_IDS;
            }
        }
        /// <summary>
        /// 选择的业态名称
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            set
            {
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
            get
            {
                return _BUSINESSPROJECT_NAME;
            }
        }
        /// <summary>
        /// 选择的店铺区域ID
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
            get
            {
                return _SERVERPART_ID;
            }
        }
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
            get
            {
                return _SERVERPART_IDS;
            }
        }
        /// <summary>
        /// 选择的店铺区域名称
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
            get
            {
                return _SERVERPART_NAME;
            }
        }
        /// <summary>
        /// 店铺ID
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            // Unlike the other IDs this one is a string, so comparison and storage are by text:
            // "12" and "012" count as different values.
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                return _SERVERPARTSHOP_ID;
            }
        }
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            // As with the other plural-named strings, no splitting or validation happens here; the
            // whole text is stored as received.
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get
            {
                return _SERVERPARTSHOP_IDS;
            }
        }
        /// <summary>
        /// 店铺名（商铺编号——名称）
        /// </summary>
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
            get
            {
                return _SERVERPARTSHOP_NAME;
            }
        }
        /// <summary>
        /// 商铺状态1可招商2未入住3营业中4已停业5已解约
        /// </summary>
        [DataMember]
        public int? BUSINESS_STATE
        {
            // The summary lists states 1–5, but the int? setter accepts any integer or null;
            // nothing here maps or rejects other codes.
            set
            {
                if (_BUSINESS_STATE != value)
                {
                    _BUSINESS_STATE = value;
                }
            }
            get
            {
                return _BUSINESS_STATE;
            }
        }
        [DataMember]
        public string BUSINESS_STATES
        {
            set
            {
                if (_BUSINESS_STATES != value)
                {
                    _BUSINESS_STATES = value;
                }
            }
            get
            {
                return _BUSINESS_STATES;
            }
        }
        /// <summary>
        /// 商铺经营行业
        /// </summary>
        [DataMember]
        public int? BUSINESS_TRADE
        {
            set
            {
                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
            get
            {
                return _BUSINESS_TRADE;
            }
        }
        [DataMember]
        public string BUSINESS_TRADES
        {
            set
            {
                if (_BUSINESS_TRADES != value)
                {
                    _BUSINESS_TRADES = value;
                }
            }
            get
            {
                return _BUSINESS_TRADES;
            }
        }
        /// <summary>
        /// 商户基本信息ID
        /// </summary>
        [DataMember]
        public int? MERCHANTS_ID
        {
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
            get
            {
                return _MERCHANTS_ID;
            }
        }
        [DataMember]
        public string MERCHANTS_IDS
        {
            set
            {
                if (_MERCHANTS_IDS != value)
                {
                    _MERCHANTS_IDS = value;
                }
            }
            get
            {
                return _MERCHANTS_IDS;
            }
        }
        /// <summary>
        /// 商户信息（人员编码+姓名）
        /// </summary>
        [DataMember]
        public string MERCHANTS_NAME
        {
            set
            {
                if (_MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
            get
            {
                return _MERCHANTS_NAME;
            }
        }
        /// <summary>
        /// 租赁开始日期yyyy-MM-dd
        /// </summary>
        [DataMember]
        public string PROJECT_STARTDATE
        {
            // Dates in this class are plain strings; the setter does not parse them, so the
            // yyyy-MM-dd format in the summary is not checked, and a value like "2024/1/5" or ""
            // is stored unchanged.
            set
            {
                if (_PROJECT_STARTDATE != value)
                {
                    _PROJECT_STARTDATE = value;
                }
            }
            get
            {
                return _PROJECT_STARTDATE;
            }
        }
        /// <summary>
        /// 租赁结束日期yyyy-MM-dd
        /// </summary>
        [DataMember]
        public string PROJECT_ENDDATE
        {
            set
            {
                if (_PROJECT_ENDDATE != value)
                {
                    _PROJECT_ENDDATE = value;
                }
            }
            get
            {
                return _PROJECT_ENDDATE;
            }
        }
        /// <summary>
        /// With PROJECT_ENDDATE_End below, this forms a start and end pair of strings; nothing
        /// requires Start to come before End, and either can be null on its own.
        /// </summary>
        [DataMember]
        public string PROJECT_ENDDATE_Start
        {
            set
            {
                if (_PROJECT_ENDDATE_Start != value)
                {
                    _PROJECT_ENDDATE_Start = value;
                }
            }
            get
            {
                return _PROJECT_ENDDATE_Start;
            }
        }
        [DataMember]
        public string PROJECT_ENDDATE_End
        {
            set
            {
                if (_PROJECT_ENDDATE_End != value)
                {
                    _PROJECT_ENDDATE_End = value;
                }
            }
            get
            {
                return _PROJECT_ENDDATE_End;
            }
        }
        /// <summary>
        /// 合同金额保底
        /// </summary>
        [DataMember]
        public double? GUARANTEE_PRICE
        {
            // A double? amount; the comparison in the setter is exact, so values that differ only
            // by floating-point rounding, such as 0.1 + 0.2 and 0.3, count as different and are
            // written.
            set
            {
                if (_GUARANTEE_PRICE != value)
                {
                    _GUARANTEE_PRICE = value;
                }
            }
            get
            {
                return _GUARANTEE_PRICE;
            }
        }
        /// <summary>
        /// 结算方式[1 固定租金; 2,客流分成;3,保底加固定; 4, 保底加客流; 5,保底加固定加客流]
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            // The summary lists modes 1–5; the setter does not link this value to GUARANTEERATIO,
            // RENTFEE or ACTUAL_RATIO, so changing the mode leaves those fields as they were.
            set
            {
                if (_SETTLEMENT_MODES != value)
                {
                    _SETTLEMENT_MODES = value;
                }
            }
            get
            {
                return _SETTLEMENT_MODES;
            }
        }
        /// <summary>
        /// 店铺客流
        /// </summary>
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            set
            {
                if (_SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
            get
            {
                return _SHOPROYALTY_ID;
            }
        }
        [DataMember]
        public string SHOPROYALTY_IDS
        {
            set
            {
                if (_SHOPROYALTY_IDS != value)
                {
                    _SHOPROYALTY_IDS = value;
                }
            }
            get
            {
                return _SHOPROYALTY_IDS;
            }
        }
        /// <summary>
        /// 账期计算是yyyy-mm
        /// </summary>
        [DataMember]
        public string BUSINESS_PERIOD
        {
            // The summary gives a yyyy-mm month; like the other date strings it is stored without
            // parsing.
            set
            {
                if (_BUSINESS_PERIOD != value)
                {
                    _BUSINESS_PERIOD = value;
                }
            }
            get
            {
                return _BUSINESS_PERIOD;
            }
        }
        /// <summary>
        /// 第几账期--当月目标销售额/客流保底用的
        /// </summary>
        [DataMember]
        public short? PERIOD_INDEX
        {
            // short? like WARNING_TYPE; the value is not derived from STARTDATE or BUSINESS_PERIOD
            // here and has to be set by the caller.
            set
            {
                if (_PERIOD_INDEX != value)
                {
                    _PERIOD_INDEX = value;
                }
            }
            get
            {
                return _PERIOD_INDEX;
            }
        }
        /// <summary>
        /// 当前账期的开始日期 yyyy-MM-dd
        /// </summary>
        [DataMember]
        public string STARTDATE
        {
            set
            {
                if (_STARTDATE != value)
                {
                    _STARTDATE = value;
                }
            }
            get
            {
                return _STARTDATE;
            }
        }
        /// <summary>
        /// 当前账期的结束日期 yyyy-MM-dd
        /// </summary>
        [DataMember]
        public string ENDDATE
        {
            set
            {
                if (_ENDDATE != value)
                {
                    _ENDDATE = value;
                }
            }
            get
            {
                return _ENDDATE;
            }
        }
        /// <summary>
        /// With ENDDATE_End, a second start and end pair of strings, separate from ENDDATE itself;
        /// setting ENDDATE changes neither of them.
        /// </summary>
        [DataMember]
        public string ENDDATE_Start
        {
            set
            {
                if (_ENDDATE_Start != value)
                {
                    _ENDDATE_Start = value;
                }
            }
            get
            {
                return _ENDDATE_Start;
            }
        }
        [DataMember]
        public string ENDDATE_End
        {
            set
            {
                if (_ENDDATE_End != value)
                {
                    _ENDDATE_End = value;
                }
            }
            get
            {
                return _ENDDATE_End;
            }
        }
        /// <summary>
        /// 月租金
        /// </summary>
        [DataMember]
        public double? RENTFEE
        {
            set
            {
                // For double? the guard uses IEEE comparison: NaN != NaN is true, so assigning NaN
                // again still writes; null != 0.0 is true, so 0.0 replaces null.
                if (_RENTFEE != value)
                {
                    _RENTFEE = value;
                }
            }
            get
            {
                return _RENTFEE;
            }
        }
        /// <summary>
        /// 当月保底销售额（月保底）
        /// </summary>
        [DataMember]
        public double? MINTURNOVER
        {
            set
            {
                if (_MINTURNOVER != value)
                {
                    _MINTURNOVER = value;
                }
            }
            get
            {
                return _MINTURNOVER;
            }
        }
        /// <summary>
        /// 保底比列SETTLEMENT_MODE=3，4时存在
        /// </summary>
        [DataMember]
        public double? GUARANTEERATIO
        {
            // The summary ties this ratio to settlement modes 3 and 4, but the class keeps it
            // whatever SETTLEMENT_MODES holds; it is not cleared when the mode changes.
            set
            {
                if (_GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
            get
            {
                return _GUARANTEERATIO;
            }
        }
        /// <summary>
        /// 分成比列
        /// </summary>
        [DataMember]
        public double? ACTUAL_RATIO
        {
            set
            {
                if (_ACTUAL_RATIO != value)
                {
                    _ACTUAL_RATIO = value;
                }
            }
            get
            {
                return _ACTUAL_RATIO;
            }
        }
        /// <summary>
        /// 佣金比例
        /// </summary>
        [DataMember]
        public double? COMMISSION_RATIO
        {
            set
            {
                if (_COMMISSION_RATIO != value)
                {
                    _COMMISSION_RATIO = value;
                }
            }
            get
            {
                return _COMMISSION_RATIO;
            }
        }
        /// <summary>
        /// 收入额
        /// </summary>
        [DataMember]
        public double? REVENUE_AMOUNT
        {
            set
            {
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
            get
            {
                return _REVENUE_AMOUNT;
            }
        }
        /// <summary>
        /// 月提成
        /// </summary>
        [DataMember]
        public double? ROYALTY_PRICE
        {
            set
            {
                if (_ROYALTY_PRICE != value)
                {
                    _ROYALTY_PRICE = value;
                }
            }
            get
            {
                return _ROYALTY_PRICE;
            }
        }
        /// <summary>
        /// 理论租金
        /// </summary>
        [DataMember]
        public double? ROYALTY_THEORY
        {
            set
            {
                if (_ROYALTY_THEORY != value)
                {
                    _ROYALTY_THEORY = value;
                }
            }
            get
            {
                return _ROYALTY_THEORY;
            }
        }
        /// <summary>
        /// 理论帐期租金
        /// </summary>
        [DataMember]
        public double? SUBROYALTY_THEORY
        {
            set
            {
                if (_SUBROYALTY_THEORY != value)
                {
                    _SUBROYALTY_THEORY = value;
                }
            }
            get
            {
                return _SUBROYALTY_THEORY;
            }
        }
        /// <summary>
        /// 损益额=收入额-理论租金
        /// </summary>
        [DataMember]
        public double? PROFIT_AMOUNT
        {
            // The summary states PROFIT_AMOUNT = REVENUE_AMOUNT − ROYALTY_THEORY, but this class
            // never computes it. For example, with revenue 500 and theory rent 300, the property
            // still holds whatever was last set, such as null, until a caller assigns 200.
            set
            {
                if (_PROFIT_AMOUNT != value)
                {
                    _PROFIT_AMOUNT = value;
                }
            }
            get
            {
                return _PROFIT_AMOUNT;
            }
        }
        /// <summary>
        /// 1专柜；2联营
        /// </summary>
        [DataMember]
        public int? BUSINESS_TYPE
        {
            set
            {
                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
            get
            {
                return _BUSINESS_TYPE;
            }
        }
        /// <summary>
        /// 成本额
        /// </summary>
        [DataMember]
        public double? COST_AMOUNT
        {
            set
            {
                if (_COST_AMOUNT != value)
                {
                    _COST_AMOUNT = value;
                }
            }
            get
            {
                return _COST_AMOUNT;
            }
        }
        /// <summary>
        /// 成本率
        /// </summary>
        [DataMember]
        public double? COST_RATE
        {
            // Stored as given; it is not derived from COST_AMOUNT and REVENUE_AMOUNT, and nothing
            // fixes whether it is a fraction or a percentage.
            set
            {
                if (_COST_RATE != value)
                {
                    _COST_RATE = value;
                }
            }
            get
            {
                return _COST_RATE;
            }
        }
        /// <summary>
        /// 人员数量
        /// </summary>
        [DataMember]
        public double? LABOURS_COUNT
        {
            // A head count held as double?, so fractional values such as 1.5 are accepted.
            set
            {
                if (_LABOURS_COUNT != value)
                {
                    _LABOURS_COUNT = value;
                }
            }
            get
            {
                return _LABOURS_COUNT;
            }
        }
        /// <summary>
        /// 人员工资
        /// </summary>
        [DataMember]
        public double? LABOURS_WAGE
        {
            set
            {
                if (_LABOURS_WAGE != value)
                {
                    _LABOURS_WAGE = value;
                }
            }
            get
            {
                return _LABOURS_WAGE;
            }
        }
        /// <summary>
        /// 折旧费用
        /// </summary>
        [DataMember]
        public double? DEPRECIATION_EXPENSE
        {
            set
            {
                if (_DEPRECIATION_EXPENSE != value)
                {
                    _DEPRECIATION_EXPENSE = value;
                }
            }
            get
            {
                return _DEPRECIATION_EXPENSE;
            }
        }
        /// <summary>
        /// 其它费用
        /// </summary>
        [DataMember]
        public double? OTHER_EXPENSE
        {
            set
            {
                if (_OTHER_EXPENSE != value)
                {
                    _OTHER_EXPENSE = value;
                }
            }
            get
            {
                return _OTHER_EXPENSE;
            }
        }
        /// <summary>
        /// 折旧年限
        /// </summary>
        [DataMember]
        public short? DEPRECIATION_YEAR
        {
            set
            {
                if (_DEPRECIATION_YEAR != value)
                {
                    _DEPRECIATION_YEAR = value;
                }
            }
            get
            {
                return _DEPRECIATION_YEAR;
            }
        }
        /// <summary>
        /// 月数
        /// </summary>
        [DataMember]
        public double? MONTH_COUNT
        {
            // Also double?, so partial months such as 2.5 can be stored; no link to STARTDATE or
            // ENDDATE is kept.
            set
            {
                if (_MONTH_COUNT != value)
                {
                    _MONTH_COUNT = value;
                }
            }
            get
            {
                return _MONTH_COUNT;
            }
        }
        /// <summary>
        /// 预警内容
        /// </summary>
        [DataMember]
        public string WARNING_CONTENT
        {
            set
            {
                // For strings, != compares content ordinally and case-sensitively, so "Abc"
                // replaces "abc", while a different string object with the same characters counts
                // as equal and is not written.
                if (_WARNING_CONTENT != value)
                {
                    _WARNING_CONTENT = value;
                }
            }
            get
            {
                return _WARNING_CONTENT;
            }
        }
        /// <summary>
        /// 当月客流人数
        /// </summary>
        [DataMember]
        public int? TICKET_COUNT
        {
            // int? count; negative numbers are not rejected by the setter.
            set
            {
                if (_TICKET_COUNT != value)
                {
                    _TICKET_COUNT = value;
                }
            }
            get
            {
                return _TICKET_COUNT;
            }
        }
        /// <summary>
        /// 加盟金（固定部分，租金+物管）
        /// </summary>
        [DataMember]
        public double? CA_COST
        {
            set
            {
                if (_CA_COST != value)
                {
                    _CA_COST = value;
                }
            }
            get
            {
                return _CA_COST;
            }
        }
        /// <summary>
        /// 经办人ID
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
            get
            {
                return _STAFF_ID;
            }
        }
        /// <summary>
        /// 员工信息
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
            get
            {
                return _STAFF_NAME;
            }
        }
        /// <summary>
        /// 记录日期
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE
        {
            // DateTime equality compares only ticks and ignores Kind. Assigning a value with the
            // same ticks but a different Kind, for example Utc instead of Local, counts as equal,
            // so the write is skipped and the old Kind stays.
            set
            {
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;
                }
            }
            get
            {
                return _RECORD_DATE;
            }
        }
        /// <summary>
        /// No summary is given. This ratio and GUARANTEED_PROGRESS below are plain stored values;
        /// neither is calculated from the dates or amounts in this class.
        /// </summary>
        [DataMember]
        public double? PERIOD_PROGRESS
        {
            set
            {
                if (_PERIOD_PROGRESS != value)
                {
                    _PERIOD_PROGRESS = value;
                }
            }
            get
            {
                return _PERIOD_PROGRESS;
            }
        }
        [DataMember]
        public double? GUARANTEED_PROGRESS
        {
            set
            {
                if (_GUARANTEED_PROGRESS != value)
                {
                    _GUARANTEED_PROGRESS = value;
                }
            }
            get
            {
                return _GUARANTEED_PROGRESS;
            }
        }
        #endregion Model
    }

    /// <summary>
    /// 账期合同预警
    /// </summary>
    [DataContract]
    public class PERIODWARNINGSearchModel : PERIODWARNINGModel
    {
        /// <summary>
        /// Backing field for the one member the search class adds; it starts null like the
        /// inherited ones.
        /// </summary>
        private string _SERVERPART_TYPES;

        /// <summary>
        /// The derived class is also a DataContract, so its serialized form holds every inherited
        /// DataMember plus this one. DataContractSerializer writes base members before derived
        /// ones, and orders members alphabetically within each class unless Order is set.
        /// </summary>
        [DataMember]
        public string SERVERPART_TYPES
        {
            set
            {
                if (_SERVERPART_TYPES != value)
                {
                    _SERVERPART_TYPES = value;
                }
            }
            get
            {
                return _SERVERPART_TYPES;
            }
        }
    }


    /// <summary>
    /// Has no DataContract or DataMember attributes, so DataContractSerializer treats it as a plain
    /// type and includes all four public read/write properties.
    /// </summary>
    public class PeriodWarningSummaryModel
    {
        /// <summary>
        /// Auto-properties with no initializers, so all four are null until assigned; code that
        /// reads them must handle null.
        /// </summary>
        public CommonCalcModel ProfitAmount { get; set; }
        public CommonCalcModel ProfitRate { get; set; }
        public CommonCalcModel GuaranteePrice { get; set; }
        public CommonCalcModel GuaranteeRatio { get; set; }
    }


}
