/*
 * Holds one record of monthly profit, revenue, cost and warning figures as a plain data object.
 * Each member is a nullable value or a string, kept in a private field and exposed through a
 * property marked for data-contract serialization. No property reads or computes another, so
 * totals, rates and ratios must be filled in by whatever code builds the object. A missing figure
 * stays null rather than zero. Each setter writes its field only when the value differs, which
 * looks the same to callers as a plain assignment because no setter raises an event.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Because the type opts in with this attribute, the data-contract serializer handles only
    /// members marked DataMember, so the private fields are never written directly. Each property
    /// name, given with no Name override, becomes the element name in the serialized form, so
    /// renaming a property changes the contract other parties read.
    /// </summary>
    [DataContractAttribute]
    public class PERIODMONTHPROFITModel
    {
        #region 构造函数

        /// <summary>
        /// The empty constructor leaves every field null. The data-contract serializer does not run
        /// constructors when it deserializes, so a default set here would not reach deserialized
        /// objects, and members absent from the input stay null.
        /// </summary>
        public PERIODMONTHPROFITModel()
        {
        }
        #endregion

        #region Model

        /// <summary>
        /// Every backing field is nullable or a reference type, so null marks a value never
        /// supplied and is distinct from a real zero. Code that sums or divides these properties
        /// must decide how to treat null itself.
        /// </summary>
        private int? _PERIODMONTHPROFIT_ID;
        /// <summary>
        /// Month and date values are plain strings rather than DateTime, so no format or range is
        /// checked. Comparing or sorting them as text gives the right order only if every producer
        /// writes the same zero-padded format.
        /// </summary>
        private string _STATISTICS_MONTH;
        /// <summary>
        /// Together with the start and end members, the type can carry a month range as well as a
        /// single month. Nothing ties the three together, so setting one leaves the others
        /// unchanged.
        /// </summary>
        private string _STATISTICS_MONTH_Start;
        private string _STATISTICS_MONTH_End;
        private int? _BUSINESSPROJECT_ID;
        /// <summary>
        /// Plural string members that sit beside a single id, like this one, are stored as given
        /// and never split or validated. The single and plural members are independent, so either,
        /// both or neither may be set.
        /// </summary>
        private string _BUSINESSPROJECT_IDS;
        private string _BUSINESSPROJECT_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        private int? _BUSINESS_STATE;
        private string _BUSINESS_STATES;
        private int? _BUSINESS_TRADE;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        private string _PROJECT_STARTDATE;
        private string _PROJECT_ENDDATE;
        /// <summary>
        /// Money amounts use double, so sums of many amounts can carry binary rounding error. Round
        /// them before comparing totals for equality.
        /// </summary>
        private double? _GUARANTEE_PRICE;
        private int? _SHOPROYALTY_ID;
        private string _SHOPROYALTY_IDS;
        private string _BUSINESS_PERIOD;
        /// <summary>
        /// short? limits the value to -32768 through 32767. A wider source value must be narrowed
        /// by the caller before it is assigned.
        /// </summary>
        private short? _PERIOD_INDEX;
        private string _STARTDATE;
        private string _ENDDATE;
        private int? _SETTLEMENT_MODES;
        /// <summary>
        /// The numeric code in SETTLEMENT_MODES and the text in this member are set separately.
        /// Nothing here keeps them consistent, so a caller that changes one must update the other.
        /// </summary>
        private string _SETTLEMENT_MODESS;
        private int? _BUSINESS_TYPE;
        private string _BUSINESS_TYPES;
        private double? _RENTFEE;
        private double? _MINTURNOVER;
        private double? _ACTUAL_RATIO;
        private double? _COMMISSION_RATIO;
        private double? _REVENUE_AMOUNT;
        private int? _TICKET_COUNT;
        private double? _ROYALTY_PRICE;
        private double? _ROYALTY_THEORY;
        private double? _SUBROYALTY_THEORY;
        /// <summary>
        /// The sum in the summary is not computed here. For example, revenue 10,000 plus
        /// compensation 500 plus converted amount 1,500 gives 12,000 only if the caller stores that
        /// result.
        /// </summary>
        private double? _PROFIT_AMOUNT;
        private double? _PROFIT_SD;
        /// <summary>
        /// PROFIT_SD and PROFIT_AVG are stored independently of PROFIT_AMOUNT and MONTH_COUNT. No
        /// relation between them is checked.
        /// </summary>
        private double? _PROFIT_AVG;
        private double? _COST_AMOUNT;
        /// <summary>
        /// Rates are expected on a ×100 scale. Cost 2,000 against revenue 10,000 should be stored
        /// as 20, not 0.2, so that readers interpret it the same way as the other rates.
        /// </summary>
        private double? _COST_RATE;
        private double? _CA_COST;
        private double? _LABOURS_COUNT;
        private double? _LABOURS_WAGE;
        private double? _DEPRECIATION_EXPENSE;
        private double? _OTHER_EXPENSE;
        /// <summary>
        /// Like PERIOD_INDEX, this uses short?, so it is limited to -32768 through 32767.
        /// </summary>
        private short? _DEPRECIATION_YEAR;
        /// <summary>
        /// A double allows a fractional month count such as 7.5, so code that reads it must not
        /// assume a whole number.
        /// </summary>
        private double? _MONTH_COUNT;
        private double? _GUARANTEERATIO;
        /// <summary>
        /// Int16? is the same type as short?. The String members below are the same type as string,
        /// so they behave the same as the other members.
        /// </summary>
        private Int16? _WARNING_TYPE;
        private String _WARNING_TYPES;
        private String _WARNING_CONTENT;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// This is the only member typed as DateTime. Every other date in the type is a string.
        /// </summary>
        private DateTime? _RECORD_DATE;
        /// <summary>
        /// 主键
        /// </summary>
        [DataMemberAttribute]
        public int? PERIODMONTHPROFIT_ID
        {
            // The lifted != on int? treats two nulls as equal and null against 5 as different. So
            // assigning null over null skips the write, while 5 over null stores 5.
            set { if (_PERIODMONTHPROFIT_ID != value) { _PERIODMONTHPROFIT_ID = value; } }
            get { return _PERIODMONTHPROFIT_ID; }
        }
        /// <summary>
        /// 统计月份
        /// </summary>
        [DataMemberAttribute]
        public string STATISTICS_MONTH
        {
            // For strings, != compares content, not references. Assigning new text equal to the
            // current value keeps the existing instance.
            set { if (_STATISTICS_MONTH != value) { _STATISTICS_MONTH = value; } }
            get { return _STATISTICS_MONTH; }
        }
        /// <summary>
        /// 统计月份起始时间
        /// </summary>
        [DataMemberAttribute]
        public string STATISTICS_MONTH_Start
        {
            set { if (_STATISTICS_MONTH_Start != value) { _STATISTICS_MONTH_Start = value; } }
            get { return _STATISTICS_MONTH_Start; }
        }
        /// <summary>
        /// 统计月份终止时间
        /// </summary>
        [DataMemberAttribute]
        public string STATISTICS_MONTH_End
        {
            set { if (_STATISTICS_MONTH_End != value) { _STATISTICS_MONTH_End = value; } }
            get { return _STATISTICS_MONTH_End; }
        }
        /// <summary>
        /// 经营项目ID
        /// </summary>
        [DataMemberAttribute]
        public int? BUSINESSPROJECT_ID
        {
            // A single id and its plural partner are never synchronized. Setting 3 here does not
            // add 3 to BUSINESSPROJECT_IDS.
            set { if (_BUSINESSPROJECT_ID != value) { _BUSINESSPROJECT_ID = value; } }
            get { return _BUSINESSPROJECT_ID; }
        }
        /// <summary>
        /// 经营项目IDS
        /// </summary>
        [DataMemberAttribute]
        public string BUSINESSPROJECT_IDS
        {
            set { if (_BUSINESSPROJECT_IDS != value) { _BUSINESSPROJECT_IDS = value; } }
            get { return _BUSINESSPROJECT_IDS; }
        }
        /// <summary>
        /// 经营项目名称
        /// </summary>
        [DataMemberAttribute]
        public string BUSINESSPROJECT_NAME
        {
            set { if (_BUSINESSPROJECT_NAME != value) { _BUSINESSPROJECT_NAME = value; } }
            get { return _BUSINESSPROJECT_NAME; }
        }
        /// <summary>
        /// 服务区ID
        /// </summary>          
        [DataMemberAttribute]
        public int? SERVERPART_ID
        {
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
            get { return _SERVERPART_ID; }
        }
        /// <summary>
        /// 服务区IDS
        /// </summary>          
        [DataMemberAttribute]
        public string SERVERPART_IDS
        {
            set { if (_SERVERPART_IDS != value) { _SERVERPART_IDS = value; } }
            get { return _SERVERPART_IDS; }
        }
        /// <summary>
        /// 服务区名称
        /// </summary>
        [DataMemberAttribute]
        public string SERVERPART_NAME
        {
            set { if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; } }
            get { return _SERVERPART_NAME; }
        }
        /// <summary>
        /// 门店ID
        /// </summary>          
        [DataMemberAttribute]
        public string SERVERPARTSHOP_ID
        {
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
            get { return _SERVERPARTSHOP_ID; }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMemberAttribute]
        public string SERVERPARTSHOP_NAME
        {
            set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } }
            get { return _SERVERPARTSHOP_NAME; }
        }
        /// <summary>
        /// 经营进度
        /// </summary>   
        [DataMemberAttribute]
        public int? BUSINESS_STATE
        {
            // BUSINESS_STATE and BUSINESS_STATES follow the same one-versus-many pairing. Neither
            // setter touches the other.
            set { if (_BUSINESS_STATE != value) { _BUSINESS_STATE = value; } }
            get { return _BUSINESS_STATE; }
        }
        /// <summary>
        /// 经营进度ID集合
        /// </summary>   
        [DataMemberAttribute]
        public string BUSINESS_STATES
        {
            set { if (_BUSINESS_STATES != value) { _BUSINESS_STATES = value; } }
            get { return _BUSINESS_STATES; }
        }
        /// <summary>
        /// 经营行业
        /// </summary> 
        [DataMemberAttribute]
        public int? BUSINESS_TRADE
        {
            set { if (_BUSINESS_TRADE != value) { _BUSINESS_TRADE = value; } }
            get { return _BUSINESS_TRADE; }
        }
        /// <summary>
        /// 商家ID
        /// </summary>  
        [DataMemberAttribute]
        public int? MERCHANTS_ID
        {
            set { if (_MERCHANTS_ID != value) { _MERCHANTS_ID = value; } }
            get { return _MERCHANTS_ID; }
        }
        /// <summary>
        /// 商家名称
        /// </summary>
        [DataMemberAttribute]
        public string MERCHANTS_NAME
        {
            set { if (_MERCHANTS_NAME != value) { _MERCHANTS_NAME = value; } }
            get { return _MERCHANTS_NAME; }
        }
        /// <summary>
        /// 分析开始时间
        /// </summary>          
        [DataMemberAttribute]
        public string PROJECT_STARTDATE
        {
            set { if (_PROJECT_STARTDATE != value) { _PROJECT_STARTDATE = value; } }
            get { return _PROJECT_STARTDATE; }
        }
        /// <summary>
        /// 合同经营结束（合同结束）
        /// </summary>          
        [DataMemberAttribute]
        public string PROJECT_ENDDATE
        {
            set { if (_PROJECT_ENDDATE != value) { _PROJECT_ENDDATE = value; } }
            get { return _PROJECT_ENDDATE; }
        }
        /// <summary>
        /// 保底价（总）
        /// </summary>   
        [DataMemberAttribute]
        public double? GUARANTEE_PRICE
        {
            // For double?, NaN != NaN is true, so assigning NaN always writes the field. The
            // stored result is the same as a plain assignment.
            set { if (_GUARANTEE_PRICE != value) { _GUARANTEE_PRICE = value; } }
            get { return _GUARANTEE_PRICE; }
        }
        /// <summary>
        /// 门店分成协议ID
        /// </summary>   
        [DataMemberAttribute]
        public int? SHOPROYALTY_ID
        {
            set { if (_SHOPROYALTY_ID != value) { _SHOPROYALTY_ID = value; } }
            get { return _SHOPROYALTY_ID; }
        }
        /// <summary>
        /// 门店分成协议ID集合
        /// </summary>   
        [DataMemberAttribute]
        public string SHOPROYALTY_IDS
        {
            set { if (_SHOPROYALTY_IDS != value) { _SHOPROYALTY_IDS = value; } }
            get { return _SHOPROYALTY_IDS; }
        }
        /// <summary>
        /// 经营期限（例：1年：8个月）
        /// </summary>
        [DataMemberAttribute]
        public string BUSINESS_PERIOD
        {
            set { if (_BUSINESS_PERIOD != value) { _BUSINESS_PERIOD = value; } }
            get { return _BUSINESS_PERIOD; }
        }
        /// <summary>
        /// 合同年期
        /// </summary>   
        [DataMemberAttribute]
        public short? PERIOD_INDEX
        {
            // The equality guard on short? works like the one on int?. Null over null is skipped,
            // and any change in the number is stored.
            set { if (_PERIOD_INDEX != value) { _PERIOD_INDEX = value; } }
            get { return _PERIOD_INDEX; }
        }
        /// <summary>
        /// 合同年期开始
        /// </summary>
        [DataMemberAttribute]
        public string STARTDATE
        {
            set { if (_STARTDATE != value) { _STARTDATE = value; } }
            get { return _STARTDATE; }
        }
        /// <summary>
        /// 合同年期结束
        /// </summary>
        [DataMemberAttribute]
        public string ENDDATE
        {
            set { if (_ENDDATE != value) { _ENDDATE = value; } }
            get { return _ENDDATE; }
        }
        /// <summary>
        /// 进账结算方式
        /// </summary>  
        [DataMemberAttribute]
        public int? SETTLEMENT_MODES
        {
            // Holds a code whose meanings are not defined in this type. Any int, including zero or
            // a negative value, is accepted.
            set { if (_SETTLEMENT_MODES != value) { _SETTLEMENT_MODES = value; } }
            get { return _SETTLEMENT_MODES; }
        }
        /// <summary>
        /// 结算方式名称
        /// </summary>
        [DataMemberAttribute]
        public string SETTLEMENT_MODESS
        {
            set { if (_SETTLEMENT_MODESS != value) { _SETTLEMENT_MODESS = value; } }
            get { return _SETTLEMENT_MODESS; }
        }
        /// <summary>
        /// 合作模式
        /// </summary>   
        [DataMemberAttribute]
        public int? BUSINESS_TYPE
        {
            set { if (_BUSINESS_TYPE != value) { _BUSINESS_TYPE = value; } }
            get { return _BUSINESS_TYPE; }
        }
        /// <summary>
        /// 合作模式
        /// </summary>
        [DataMemberAttribute]
        public string BUSINESS_TYPES
        {
            set { if (_BUSINESS_TYPES != value) { _BUSINESS_TYPES = value; } }
            get { return _BUSINESS_TYPES; }
        }
        /// <summary>
        /// 固定租金（租金金额）
        /// </summary>   
        [DataMemberAttribute]
        public double? RENTFEE
        {
            // Rent and minimum turnover are stored as given. No check ensures either is
            // non-negative or related to GUARANTEE_PRICE.
            set { if (_RENTFEE != value) { _RENTFEE = value; } }
            get { return _RENTFEE; }
        }
        /// <summary>
        /// 最低营业额（保底金额）
        /// </summary>   
        [DataMemberAttribute]
        public double? MINTURNOVER
        {
            set { if (_MINTURNOVER != value) { _MINTURNOVER = value; } }
            get { return _MINTURNOVER; }
        }
        /// <summary>
        /// 实际分成比例
        /// </summary>   
        [DataMemberAttribute]
        public double? ACTUAL_RATIO
        {
            set { if (_ACTUAL_RATIO != value) { _ACTUAL_RATIO = value; } }
            get { return _ACTUAL_RATIO; }
        }
        /// <summary>
        /// 佣金比例
        /// </summary>   
        [DataMemberAttribute]
        public double? COMMISSION_RATIO
        {
            set { if (_COMMISSION_RATIO != value) { _COMMISSION_RATIO = value; } }
            get { return _COMMISSION_RATIO; }
        }
        /// <summary>
        /// 营业额（入账流水）
        /// </summary>   
        [DataMemberAttribute]
        public double? REVENUE_AMOUNT
        {
            // The rates documented on COST_RATE and CA_COST divide by this value, but nothing here
            // guards a zero or null revenue. The caller must choose what to store when revenue is
            // 0.
            set { if (_REVENUE_AMOUNT != value) { _REVENUE_AMOUNT = value; } }
            get { return _REVENUE_AMOUNT; }
        }
        /// <summary>
        /// 票数
        /// </summary>   
        [DataMemberAttribute]
        public int? TICKET_COUNT
        {
            // TICKET_COUNT is an int?, unlike the double? counts, so it holds whole numbers up to
            // int.MaxValue.
            set { if (_TICKET_COUNT != value) { _TICKET_COUNT = value; } }
            get { return _TICKET_COUNT; }
        }
        /// <summary>
        /// 道口通行助推费（三速度亏损补偿）
        /// </summary>   
        [DataMemberAttribute]
        public double? ROYALTY_PRICE
        {
            set { if (_ROYALTY_PRICE != value) { _ROYALTY_PRICE = value; } }
            get { return _ROYALTY_PRICE; }
        }
        /// <summary>
        /// 理论固定租金折算分成（折算金额）
        /// </summary>   
        [DataMemberAttribute]
        public double? ROYALTY_THEORY
        {
            set { if (_ROYALTY_THEORY != value) { _ROYALTY_THEORY = value; } }
            get { return _ROYALTY_THEORY; }
        }
        /// <summary>
        /// 门店特权租金（特权金额）
        /// </summary> 
        [DataMemberAttribute]
        public double? SUBROYALTY_THEORY
        {
            set { if (_SUBROYALTY_THEORY != value) { _SUBROYALTY_THEORY = value; } }
            get { return _SUBROYALTY_THEORY; }
        }
        /// <summary>
        /// 毛利（入账流水+补偿金额+折算金额）
        /// </summary>   
        [DataMemberAttribute]
        public double? PROFIT_AMOUNT
        {
            // Because the stored profit is independent of its parts, later changing REVENUE_AMOUNT
            // leaves this value stale until the caller recomputes it.
            set { if (_PROFIT_AMOUNT != value) { _PROFIT_AMOUNT = value; } }
            get { return _PROFIT_AMOUNT; }
        }
        /// <summary>
        /// 月毛利（-）
        /// </summary>   
        [DataMemberAttribute]
        public double? PROFIT_SD
        {
            set { if (_PROFIT_SD != value) { _PROFIT_SD = value; } }
            get { return _PROFIT_SD; }
        }
        /// <summary>
        /// 月毛利（+）
        /// </summary>   
        [DataMemberAttribute]
        public double? PROFIT_AVG
        {
            set { if (_PROFIT_AVG != value) { _PROFIT_AVG = value; } }
            get { return _PROFIT_AVG; }
        }
        /// <summary>
        /// 成本小计 (成本合计=租金+税的和)
        /// </summary>   
        [DataMemberAttribute]
        public double? COST_AMOUNT
        {
            // Whatever the summary says it includes, the total is supplied from outside. Changing
            // a single expense property does not update it.
            set { if (_COST_AMOUNT != value) { _COST_AMOUNT = value; } }
            get { return _COST_AMOUNT; }
        }
        /// <summary>
        /// 成本率（成本/营业额*100）
        /// </summary>   
        [DataMemberAttribute]
        public double? COST_RATE
        {
            // Example on the ×100 scale: cost 1,500 and revenue 6,000 give 25.
            set { if (_COST_RATE != value) { _COST_RATE = value; } }
            get { return _COST_RATE; }
        }
        /// <summary>
        /// 毛利率（毛利/营业额*100）
        /// </summary>
        [DataMemberAttribute]
        public double? CA_COST
        {
            // Per its summary, this holds a margin on the same ×100 scale. For example, profit
            // 3,000 on revenue 10,000 gives 30.
            set { if (_CA_COST != value) { _CA_COST = value; } }
            get { return _CA_COST; }
        }
        /// <summary>
        /// 服务人数
        /// </summary>   
        [DataMemberAttribute]
        public double? LABOURS_COUNT
        {
            // Stored as double, so a fractional headcount is possible. It is not linked to
            // LABOURS_WAGE.
            set { if (_LABOURS_COUNT != value) { _LABOURS_COUNT = value; } }
            get { return _LABOURS_COUNT; }
        }
        /// <summary>
        /// 服务人员工资(0)
        /// </summary>   
        [DataMemberAttribute]
        public double? LABOURS_WAGE
        {
            // The zero noted in the summary is not a default here. The field starts null and
            // becomes 0 only if a caller sets it.
            set { if (_LABOURS_WAGE != value) { _LABOURS_WAGE = value; } }
            get { return _LABOURS_WAGE; }
        }
        /// <summary>
        /// 折旧支出（0）
        /// </summary>   
        [DataMemberAttribute]
        public double? DEPRECIATION_EXPENSE
        {
            // Like LABOURS_WAGE, this starts null, not 0. Sums that include it need a null check.
            set { if (_DEPRECIATION_EXPENSE != value) { _DEPRECIATION_EXPENSE = value; } }
            get { return _DEPRECIATION_EXPENSE; }
        }
        /// <summary>
        /// 其他支出（0）
        /// </summary>   
        [DataMemberAttribute]
        public double? OTHER_EXPENSE
        {
            // Also starts null. Add it into COST_AMOUNT only after replacing null with zero.
            set { if (_OTHER_EXPENSE != value) { _OTHER_EXPENSE = value; } }
            get { return _OTHER_EXPENSE; }
        }
        /// <summary>
        /// 折旧年数（0）
        /// </summary>   
        [DataMemberAttribute]
        public short? DEPRECIATION_YEAR
        {
            // A zero or null year leaves any per-year split undefined. This type performs no such
            // split.
            set { if (_DEPRECIATION_YEAR != value) { _DEPRECIATION_YEAR = value; } }
            get { return _DEPRECIATION_YEAR; }
        }
        /// <summary>
        /// 月份数
        /// </summary>   
        [DataMemberAttribute]
        public double? MONTH_COUNT
        {
            // Dividing a total by this count to get a monthly figure fails for null or zero. The
            // caller must guard that.
            set { if (_MONTH_COUNT != value) { _MONTH_COUNT = value; } }
            get { return _MONTH_COUNT; }
        }
        /// <summary>
        /// 保底占比
        /// </summary>
        [DataMemberAttribute]
        public double? GUARANTEERATIO
        {
            // Stored without range checks, so no scale is enforced. The value may be 0–1 or ×100,
            // depending on the producer.
            set { if (_GUARANTEERATIO != value) { _GUARANTEERATIO = value; } }
            get { return _GUARANTEERATIO; }
        }
        /// <summary>
        /// 预警类型(场站/单业态)
        /// </summary>
        [DataMemberAttribute]
        public Int16? WARNING_TYPE
        {
            // The warning code, code set and content are independent fields. Setting a warning
            // type does not fill WARNING_CONTENT.
            set { if (_WARNING_TYPE != value) { _WARNING_TYPE = value; } }
            get { return _WARNING_TYPE; }
        }
        /// <summary>
        /// 预警类型集合
        /// </summary>
        [DataMemberAttribute]
        public String WARNING_TYPES
        {
            // A string of several warning types, kept as supplied and never parsed here.
            set { if (_WARNING_TYPES != value) { _WARNING_TYPES = value; } }
            get { return _WARNING_TYPES; }
        }
        /// <summary>
        /// 预警内容
        /// </summary>
        [DataMemberAttribute]
        public String WARNING_CONTENT
        {
            // Free text with no length limit in this type.
            set { if (_WARNING_CONTENT != value) { _WARNING_CONTENT = value; } }
            get { return _WARNING_CONTENT; }
        }
        /// <summary>
        /// 员工ID
        /// </summary>      
        [DataMemberAttribute]
        public int? STAFF_ID
        {
            // The staff id and name are set separately. A changed id does not refresh the name.
            set { if (_STAFF_ID != value) { _STAFF_ID = value; } }
            get { return _STAFF_ID; }
        }
        /// <summary>
        /// 员工姓名
        /// </summary>
        [DataMemberAttribute()]
        public string STAFF_NAME
        {
            // This setter has no braces, but its behaviour is the same as every other guarded
            // setter in the type.
            set { if (_STAFF_NAME != value) _STAFF_NAME = value; }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// 记录日期
        /// </summary>      
        [DataMemberAttribute]
        public DateTime? RECORD_DATE
        {
            // DateTime equality compares only ticks and ignores Kind. Assigning the same instant
            // with a different Kind is skipped, so the stored value keeps its old Kind.
            set { if (_RECORD_DATE != value) { _RECORD_DATE = value; } }
            get { return _RECORD_DATE; }
        }
        #endregion

    }
}
