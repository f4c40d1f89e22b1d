/*
 * Holds one month's figures for a single project row: ids, names and sort indexes for project
 * type, merchant, region type, area and shop, a start and end date, and many nullable money
 * amounts, several of them as tax-inclusive and tax-exclusive pairs. Every member is a private
 * backing field behind a [DataMember] property whose setter writes only when the new value differs
 * from the current one. Nullable types let a figure be absent rather than zero. Nothing in the
 * class computes, validates or links values, so callers fill and read each property independently.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 分账项目月度统计
    /// </summary>
    public class ProjectMonthSummaryModel
    {
        /// <summary>
        /// [PROJECTSPLITMONTH_ID]
        /// </summary>
        private int? _PROJECTSPLITMONTH_ID;
        /// <summary>
        /// Lifted != on int? treats two nulls as equal and null against any number as different, so
        /// assigning null over null skips the write, while assigning null over 7 clears the stored
        /// id.
        /// </summary>
        [DataMember]
        public int? PROJECTSPLITMONTH_ID
        {
            get { return _PROJECTSPLITMONTH_ID; }
            set
            {
                // The comparison only decides whether to write; no notification or other side
                // effect follows, so an equal value leaves the object exactly as it was.
                if (_PROJECTSPLITMONTH_ID != value)
                {
                    _PROJECTSPLITMONTH_ID = value;
                }
            }
        }
        /// <summary>
        /// 统计月份
        /// </summary>
        private string _STATISTICS_MONTH;
        /// <summary>
        /// Kept as raw text with no parsing or format check, so whatever month form the caller
        /// supplies, including null or an empty string, is stored unchanged.
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                // String != compares content ordinally, so assigning an equal string that is a
                // different instance keeps the existing instance instead of the new one.
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
        }
        /// <summary>
        /// 分注店铺经营权费
        /// </summary>
        private int? _SHOPROYALTY_ID;
        /// <summary>
        /// Null means the id is not set; any int, including zero or a negative number, is accepted
        /// without a check.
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
        /// <summary>
        /// 拆分表
        /// </summary>
        private int? _REGISTERCOMPACT_ID;
        /// <summary>
        /// Held independently of SHOPROYALTY_ID and PROJECTSPLITMONTH_ID; nothing here ties these
        /// keys together, so keeping them consistent rests with whoever fills the object.
        /// </summary>
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }
        /// <summary>
        /// 业务项目类型
        /// </summary>
        private int? _BUSINESSPROJECT_ID;
        /// <summary>
        /// The id and BUSINESSPROJECT_NAME are separate fields; changing the id does not update the
        /// name, so both must be set together to stay matched.
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }
        /// <summary>
        /// 业务项目类型名称
        /// </summary>
        private string _BUSINESSPROJECT_NAME;
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }
        /// <summary>
        /// 商户ID
        /// </summary>
        private int? _MERCHANTS_ID;
        /// <summary>
        /// Same id-and-name pairing as the business project: MERCHANTS_NAME is never derived from
        /// this value, and a null id may sit beside a non-null name.
        /// </summary>
        [DataMember]
        public int? MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
        }
        /// <summary>
        /// 商户名
        /// </summary>
        private string _MERCHANTS_NAME;
        [DataMember]
        public string MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            set
            {
                if (_MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
        }
        /// <summary>
        /// 商圈类型
        /// </summary>
        private int? _SPREGIONTYPE_ID;
        /// <summary>
        /// Region type is spread over an id, a sort index and a name, each stored on its own with
        /// no cross-check between them.
        /// </summary>
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
        }
        /// <summary>
        /// 商圈排序
        /// </summary>
        private int? _SPREGIONTYPE_INDEX;
        /// <summary>
        /// An ordering value held as int?; a row with null here has no position, and how such rows
        /// are ordered is left to whatever sorts the list, since this class performs no sorting.
        /// </summary>
        [DataMember]
        public int? SPREGIONTYPE_INDEX
        {
            get { return _SPREGIONTYPE_INDEX; }
            set
            {
                if (_SPREGIONTYPE_INDEX != value)
                {
                    _SPREGIONTYPE_INDEX = value;
                }
            }
        }
        /// <summary>
        /// 商圈类型名称
        /// </summary>
        private string _SPREGIONTYPE_NAME;
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }
        /// <summary>
        /// 片区
        /// </summary>
        private int? _SERVERPART_ID;
        /// <summary>
        /// Area data follows the same id, index and name pattern as the region type, and none of
        /// the three is filled from the others.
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
        /// 片区排序
        /// </summary>
        private int? _SERVERPART_INDEX;
        /// <summary>
        /// Ordering key for the area; like SPREGIONTYPE_INDEX it is only stored, so duplicate or
        /// missing indexes are not detected here.
        /// </summary>
        [DataMember]
        public int? SERVERPART_INDEX
        {
            get { return _SERVERPART_INDEX; }
            set
            {
                if (_SERVERPART_INDEX != value)
                {
                    _SERVERPART_INDEX = value;
                }
            }
        }
        /// <summary>
        /// 片区名称
        /// </summary>
        private string _SERVERPART_NAME;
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
        /// <summary>
        /// 商铺ID
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        /// <summary>
        /// Unlike the other ids this one is a string, so it is not limited to a single integer and
        /// gets no numeric check on assignment.
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// 商铺名称
        /// </summary>
        private string _SERVERPARTSHOP_NAME;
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
        /// 经营类型
        /// </summary>
        private int? _BUSINESS_TYPE;
        /// <summary>
        /// Numeric code with no enum or range check, so any int or null is accepted as given.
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
        /// 生效起日
        /// </summary>
        private string _STARTDATE;
        /// <summary>
        /// Dates are plain strings; no parsing happens, so a non-date text or an end date earlier
        /// than the start date is stored as given.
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
        /// <summary>
        /// 生效止日
        /// </summary>
        private string _ENDDATE;
        /// <summary>
        /// Paired with STARTDATE only by name; the setter never compares the two values.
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
        /// 保底额
        /// </summary>
        private decimal? _MINTURNOVER;
        /// <summary>
        /// Decimal equality ignores trailing zeros: with 100.0m stored, assigning 100.00m compares
        /// equal, skips the write and keeps 100.0m, which still formats as "100.0".
        /// </summary>
        [DataMember]
        public decimal? MINTURNOVER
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
        /// <summary>
        /// 年收益值/元
        /// </summary>
        private decimal? _YEAR_INCOME;
        /// <summary>
        /// Yearly and monthly income are stored separately; MONTH_INCOME is not computed from
        /// YEAR_INCOME, for example by dividing by 12, so a caller that changes one must set the
        /// other too.
        /// </summary>
        [DataMember]
        public decimal? YEAR_INCOME
        {
            get { return _YEAR_INCOME; }
            set
            {
                if (_YEAR_INCOME != value)
                {
                    _YEAR_INCOME = value;
                }
            }
        }
        /// <summary>
        /// 月收益值/元
        /// </summary>
        private decimal? _MONTH_INCOME;
        [DataMember]
        public decimal? MONTH_INCOME
        {
            get { return _MONTH_INCOME; }
            set
            {
                if (_MONTH_INCOME != value)
                {
                    _MONTH_INCOME = value;
                }
            }
        }
        /// <summary>
        /// 累积入账收益/元
        /// </summary>
        private decimal? _ACCUMULATED_INCOME;
        /// <summary>
        /// A running total held as given; the class never adds MONTH_INCOME or any other amount
        /// into it.
        /// </summary>
        [DataMember]
        public decimal? ACCUMULATED_INCOME
        {
            get { return _ACCUMULATED_INCOME; }
            set
            {
                if (_ACCUMULATED_INCOME != value)
                {
                    _ACCUMULATED_INCOME = value;
                }
            }
        }
        /// <summary>
        /// 保障比例(%)
        /// </summary>
        private decimal? _GUARANTEERATIO;
        /// <summary>
        /// No conversion or range check is applied, so 80 and 0.8 are both accepted exactly as
        /// supplied, and a value above 100 or below zero is stored too.
        /// </summary>
        [DataMember]
        public decimal? GUARANTEERATIO
        {
            get { return _GUARANTEERATIO; }
            set
            {
                if (_GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
        }
        /// <summary>
        /// 累积迁移-当期
        /// </summary>
        private decimal? _ACCUMULATED_PERIOD;
        /// <summary>
        /// Null and 0m are different under lifted comparison, so assigning 0m over null does write
        /// and turns an absent figure into zero.
        /// </summary>
        [DataMember]
        public decimal? ACCUMULATED_PERIOD
        {
            get { return _ACCUMULATED_PERIOD; }
            set
            {
                if (_ACCUMULATED_PERIOD != value)
                {
                    _ACCUMULATED_PERIOD = value;
                }
            }
        }
        /// <summary>
        /// 商户支出/分注入账
        /// </summary>
        private decimal? _REVENUE_TOTALAMOUNT;
        /// <summary>
        /// Independent of MERCHANT_PAYMENT further down; the class keeps both without reconciling
        /// them.
        /// </summary>
        [DataMember]
        public decimal? REVENUE_TOTALAMOUNT
        {
            get { return _REVENUE_TOTALAMOUNT; }
            set
            {
                if (_REVENUE_TOTALAMOUNT != value)
                {
                    _REVENUE_TOTALAMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 使用费
        /// </summary>
        private decimal? _ROYALTY_TOTALAMOUNT;
        /// <summary>
        /// The tax-exclusive figure lives in ROYALTY_TOTALAMOUNT_NoTax; no tax rate is applied
        /// here, so each value must be supplied on its own.
        /// </summary>
        [DataMember]
        public decimal? ROYALTY_TOTALAMOUNT
        {
            get { return _ROYALTY_TOTALAMOUNT; }
            set
            {
                if (_ROYALTY_TOTALAMOUNT != value)
                {
                    _ROYALTY_TOTALAMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 使用费/分注入账(不含税)
        /// </summary>
        private decimal? _ROYALTY_TOTALAMOUNT_NoTax;
        /// <summary>
        /// Because both royalty figures are set independently, nothing ensures this value is lower
        /// than or equal to ROYALTY_TOTALAMOUNT.
        /// </summary>
        [DataMember]
        public decimal? ROYALTY_TOTALAMOUNT_NoTax
        {
            get { return _ROYALTY_TOTALAMOUNT_NoTax; }
            set
            {
                if (_ROYALTY_TOTALAMOUNT_NoTax != value)
                {
                    _ROYALTY_TOTALAMOUNT_NoTax = value;
                }
            }
        }
        /// <summary>
        /// 佣金服务费入账收益/元（含税）
        /// </summary>
        private decimal? _COMMISSION_INCOME;
        /// <summary>
        /// COMMISSION_INCOME_NoTax is the counterpart; as with the royalty pair, neither value is
        /// derived from the other.
        /// </summary>
        [DataMember]
        public decimal? COMMISSION_INCOME
        {
            get { return _COMMISSION_INCOME; }
            set
            {
                if (_COMMISSION_INCOME != value)
                {
                    _COMMISSION_INCOME = value;
                }
            }
        }
        /// <summary>
        /// 佣金服务费入账收益/元（不含税）
        /// </summary>
        private decimal? _COMMISSION_INCOME_NoTax;
        [DataMember]
        public decimal? COMMISSION_INCOME_NoTax
        {
            get { return _COMMISSION_INCOME_NoTax; }
            set
            {
                if (_COMMISSION_INCOME_NoTax != value)
                {
                    _COMMISSION_INCOME_NoTax = value;
                }
            }
        }
        /// <summary>
        /// 本月已确认（含税）
        /// </summary>
        private decimal? _CONFIRM_TAXCOMINCOME;
        /// <summary>
        /// Confirmed income comes in three groups, CONFIRM_, LMONTH_ and CMONTH_, each with a
        /// tax-inclusive and a tax-exclusive member; all six are stored without any relation
        /// between them.
        /// </summary>
        [DataMember]
        public decimal? CONFIRM_TAXCOMINCOME
        {
            get { return _CONFIRM_TAXCOMINCOME; }
            set
            {
                if (_CONFIRM_TAXCOMINCOME != value)
                {
                    _CONFIRM_TAXCOMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 本月已确认（不含税）
        /// </summary>
        private decimal? _CONFIRM_COMINCOME;
        [DataMember]
        public decimal? CONFIRM_COMINCOME
        {
            get { return _CONFIRM_COMINCOME; }
            set
            {
                if (_CONFIRM_COMINCOME != value)
                {
                    _CONFIRM_COMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 上月已确认（含税）
        /// </summary>
        private decimal? _LMONTH_TAXCOMINCOME;
        /// <summary>
        /// Previous-month values are kept on this row as given; the class does not read or copy
        /// them from another month's object.
        /// </summary>
        [DataMember]
        public decimal? LMONTH_TAXCOMINCOME
        {
            get { return _LMONTH_TAXCOMINCOME; }
            set
            {
                if (_LMONTH_TAXCOMINCOME != value)
                {
                    _LMONTH_TAXCOMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 上月已确认（不含税）
        /// </summary>
        private decimal? _LMONTH_COMINCOME;
        [DataMember]
        public decimal? LMONTH_COMINCOME
        {
            get { return _LMONTH_COMINCOME; }
            set
            {
                if (_LMONTH_COMINCOME != value)
                {
                    _LMONTH_COMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 本月确认（含税）
        /// </summary>
        private decimal? _CMONTH_TAXCOMINCOME;
        /// <summary>
        /// Current-month confirmation is stored apart from the CONFIRM_ group, so the two may hold
        /// different figures for the same row.
        /// </summary>
        [DataMember]
        public decimal? CMONTH_TAXCOMINCOME
        {
            get { return _CMONTH_TAXCOMINCOME; }
            set
            {
                if (_CMONTH_TAXCOMINCOME != value)
                {
                    _CMONTH_TAXCOMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 本月确认（不含税）
        /// </summary>
        private decimal? _CMONTH_COMINCOME;
        [DataMember]
        public decimal? CMONTH_COMINCOME
        {
            get { return _CMONTH_COMINCOME; }
            set
            {
                if (_CMONTH_COMINCOME != value)
                {
                    _CMONTH_COMINCOME = value;
                }
            }
        }
        /// <summary>
        /// 商户支出
        /// </summary>
        private decimal? _MERCHANT_PAYMENT;
        /// <summary>
        /// Stored apart from REVENUE_TOTALAMOUNT; neither property reads the other.
        /// </summary>
        [DataMember]
        public decimal? MERCHANT_PAYMENT
        {
            get { return _MERCHANT_PAYMENT; }
            set
            {
                if (_MERCHANT_PAYMENT != value)
                {
                    _MERCHANT_PAYMENT = value;
                }
            }
        }
        private decimal? _DUTY_PARAGRAPH;
        /// <summary>
        /// The backing field sits just above; the getter and setter use the same
        /// compare-then-assign pattern as every other property, only written over more lines.
        /// </summary>
        [DataMember]
        public decimal? DUTY_PARAGRAPH
        {
            get
            {
                return _DUTY_PARAGRAPH;
            }

            set
            {
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
        }
        /// <summary>
        /// 收入已确认
        /// </summary>
        private decimal? _CONFIRM_INCOME;
        /// <summary>
        /// Stored apart from CONFIRM_COMINCOME and CONFIRM_TAXCOMINCOME; no sum or check links
        /// these confirmed figures.
        /// </summary>
        [DataMember]
        public decimal? CONFIRM_INCOME
        {
            get { return _CONFIRM_INCOME; }
            set
            {
                if (_CONFIRM_INCOME != value)
                {
                    _CONFIRM_INCOME = value;
                }
            }
        }
        /// <summary>
        /// 预收差额
        /// </summary>
        private decimal? _ADVINCOME_DIFFERENCE;
        /// <summary>
        /// A difference value the class holds but never computes; it may be negative or null, and
        /// the setter accepts either.
        /// </summary>
        [DataMember]
        public decimal? ADVINCOME_DIFFERENCE
        {
            get { return _ADVINCOME_DIFFERENCE; }
            set
            {
                if (_ADVINCOME_DIFFERENCE != value)
                {
                    _ADVINCOME_DIFFERENCE = value;
                }
            }
        }
    }
}
