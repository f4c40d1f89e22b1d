/*
 * Holds one account-warning row as a flat data contract. Each value sits in a private nullable
 * field and is exposed through a [DataMember] property, so DataContractSerializer reads and writes
 * the properties, not the fields. Nothing is computed, checked or converted here: amounts, ratios,
 * codes, dates and the warning text pass through exactly as they are assigned. Every setter
 * compares the incoming value with the stored one and writes only when they differ, which leaves
 * the field holding the same value that a plain assignment would.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 经营账户预警数据实体类(ACCOUNTWARNING)
	/// </summary>
	[DataContract]
    public class ACCOUNTWARNINGModel
	{
		/// <summary>
		/// The backing fields carry no [DataMember] attribute, so they are never serialized
		/// directly. Each one starts as null, and a member missing from incoming data stays null
		/// after deserialization. With no Order set on any DataMember, the serializer writes the
		/// properties in alphabetical order rather than in declaration order.
		/// </summary>
		private int? _ACCOUNTWARNING_ID;
        private short? _WARNING_TYPE;
		private int? _BUSINESSPROJECT_ID;
		private string _BUSINESSPROJECT_NAME;
		private int? _SERVERPART_ID;
		private string _SERVERPART_NAME;
		/// <summary>
		/// Unlike the other ids, the shop id is held as a string, so no numeric parsing or range
		/// check happens on it.
		/// </summary>
		private string _SERVERPARTSHOP_ID;
		private string _SERVERPARTSHOP_NAME;
		private int? _BUSINESS_STATE;
		private int? _MERCHANTS_ID;
		private string _MERCHANTS_NAME;
		/// <summary>
		/// Project and period dates are stored as strings, so no date format is enforced. Nothing
		/// here checks that a start date comes before its end date.
		/// </summary>
		private string _PROJECT_STARTDATE;
		private string _PROJECT_ENDDATE;
		/// <summary>
		/// Money, ratio and count values use double?, so null ("not supplied") stays distinct from
		/// 0. As binary floating point, an amount such as 0.1 is not held exactly.
		/// </summary>
		private double? _GUARANTEE_PRICE;
		private int? _SETTLEMENT_MODES;
		private string _BUSINESS_PERIOD;
		/// <summary>
		/// PERIOD_INDEX, WARNING_TYPE and DEPRECIATION_YEAR are short?, so an int value must be
		/// cast by the caller and must fit in -32768..32767.
		/// </summary>
		private short? _PERIOD_INDEX;
		private string _STARTDATE;
		private string _ENDDATE;
		private double? _RENTFEE;
		private double? _MINTURNOVER;
		private double? _ACTUAL_RATIO;
		private double? _COMMISSION_RATIO;
		private double? _REVENUE_AMOUNT;
		private double? _ROYALTY_THEORY;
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
        /// <summary>
        /// 预警编号
        /// </summary>
		[DataMember]
		public int? ACCOUNTWARNING_ID {
			// Returns the field as stored, including null; no default value is substituted.
			get { return _ACCOUNTWARNING_ID; }
			// The lifted != on int? works like this: assigning 5 over null gives true and writes;
			// null over null gives false and skips; 5 over 5 skips. In every case the field ends
			// equal to value.
			set { if (_ACCOUNTWARNING_ID!=value) {_ACCOUNTWARNING_ID=value;}}
		}
        /// <summary>
        /// 预警类型(-1全部-1,99111100预警-1,99111100提醒)
        /// </summary>
        [DataMember]
        public short? WARNING_TYPE
        {
            get { return _WARNING_TYPE; }
            set { if (_WARNING_TYPE != value) { _WARNING_TYPE = value; } }
        }
        /// <summary>
        /// 生意项目编号
        /// </summary>
        [DataMember]
		public int? BUSINESSPROJECT_ID {
			get { return _BUSINESSPROJECT_ID; }
			set { if (_BUSINESSPROJECT_ID!=value) {_BUSINESSPROJECT_ID=value;}}
		}
        /// <summary>
        /// 生意项目名称
        /// </summary>
        [DataMember]
		public string BUSINESSPROJECT_NAME {
			get { return _BUSINESSPROJECT_NAME; }
			// For strings, != compares contents ordinally and case-sensitively, so "Shop" over
			// "shop" writes. An equal string from a different instance is skipped, and the old
			// instance is kept.
			set { if (_BUSINESSPROJECT_NAME!=value) {_BUSINESSPROJECT_NAME=value;}}
		}
        /// <summary>
        /// 商业体编号
        /// </summary>
        [DataMember]
		public int? SERVERPART_ID {
			get { return _SERVERPART_ID; }
			set { if (_SERVERPART_ID!=value) {_SERVERPART_ID=value;}}
		}
        /// <summary>
        /// 商业体名称
        /// </summary>
        [DataMember]
		public string SERVERPART_NAME {
			get { return _SERVERPART_NAME; }
			set { if (_SERVERPART_NAME!=value) {_SERVERPART_NAME=value;}}
		}
        /// <summary>
        /// 场铺编号
        /// </summary>
        [DataMember]
		public string SERVERPARTSHOP_ID {
			get { return _SERVERPARTSHOP_ID; }
			set { if (_SERVERPARTSHOP_ID!=value) {_SERVERPARTSHOP_ID=value;}}
		}
        /// <summary>
        /// 场铺号码
        /// </summary>
        [DataMember]
		public string SERVERPARTSHOP_NAME {
			get { return _SERVERPARTSHOP_NAME; }
			set { if (_SERVERPARTSHOP_NAME!=value) {_SERVERPARTSHOP_NAME=value;}}
		}
        /// <summary>
        /// 项目状态(-1全部-1,0筹备期1,8合同到期,9临时闭店,10正常营业,19预备开业,20合同终止,21暂停招商,30招商中,40合同续签,99关闭)
        /// </summary>
        [DataMember]
		public int? BUSINESS_STATE {
			// Any int is accepted here; the state codes listed in the summary are not enforced by
			// the setter.
			get { return _BUSINESS_STATE; }
			set { if (_BUSINESS_STATE!=value) {_BUSINESS_STATE=value;}}
		}
        /// <summary>
        /// 品牌商户编号
        /// </summary>
        [DataMember]
		public int? MERCHANTS_ID {
			get { return _MERCHANTS_ID; }
			set { if (_MERCHANTS_ID!=value) {_MERCHANTS_ID=value;}}
		}
        /// <summary>
        /// 品牌商户名称
        /// </summary>
        [DataMember]
		public string MERCHANTS_NAME {
			get { return _MERCHANTS_NAME; }
			set { if (_MERCHANTS_NAME!=value) {_MERCHANTS_NAME=value;}}
		}
        /// <summary>
        /// 保底租金有效范围开始时间
        /// </summary>
        [DataMember]
		public string PROJECT_STARTDATE {
			get { return _PROJECT_STARTDATE; }
			set { if (_PROJECT_STARTDATE!=value) {_PROJECT_STARTDATE=value;}}
		}
        /// <summary>
        /// 保底租金有效范围截止时间
        /// </summary>
        [DataMember]
		public string PROJECT_ENDDATE {
			get { return _PROJECT_ENDDATE; }
			set { if (_PROJECT_ENDDATE!=value) {_PROJECT_ENDDATE=value;}}
		}
        /// <summary>
        /// 保底租金金额
        /// </summary>
        [DataMember]
		public double? GUARANTEE_PRICE {
			get { return _GUARANTEE_PRICE; }
			// For double?, NaN != NaN is true, so NaN is always written. 0.0 and -0.0 compare
			// equal, so assigning -0.0 over 0.0 is skipped and the stored zero keeps its sign.
			set { if (_GUARANTEE_PRICE!=value) {_GUARANTEE_PRICE=value;}}
		}
        /// <summary>
        /// 结算模式(-1全部-1,1万元级,2米级)
        /// </summary>
        [DataMember]
		public int? SETTLEMENT_MODES {
			// Any int is stored here, not only the listed modes.
			get { return _SETTLEMENT_MODES; }
			set { if (_SETTLEMENT_MODES!=value) {_SETTLEMENT_MODES=value;}}
		}
        /// <summary>
        /// 计费周期：按拼音年、月、日
        /// </summary>
        [DataMember]
		public string BUSINESS_PERIOD {
			// Free text with no check against the year, month or day spellings named in the
			// summary.
			get { return _BUSINESS_PERIOD; }
			set { if (_BUSINESS_PERIOD!=value) {_BUSINESS_PERIOD=value;}}
		}
        /// <summary>
        /// 序数
        /// </summary>
        [DataMember]
		public short? PERIOD_INDEX {
			get { return _PERIOD_INDEX; }
			set { if (_PERIOD_INDEX!=value) {_PERIOD_INDEX=value;}}
		}
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
		public string STARTDATE {
			get { return _STARTDATE; }
			set { if (_STARTDATE!=value) {_STARTDATE=value;}}
		}
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
		public string ENDDATE {
			get { return _ENDDATE; }
			set { if (_ENDDATE!=value) {_ENDDATE=value;}}
		}
        /// <summary>
        /// 租金金额，根据结算模式区分店铺面积或营业金额
        /// </summary>
        [DataMember]
		public double? RENTFEE {
			// The summary ties this amount's meaning to SETTLEMENT_MODES, but this class does not
			// link the two. A consumer must read both values from the same instance to interpret
			// it.
			get { return _RENTFEE; }
			set { if (_RENTFEE!=value) {_RENTFEE=value;}}
		}
        /// <summary>
        /// 保底营业额
        /// </summary>
        [DataMember]
		public double? MINTURNOVER {
			get { return _MINTURNOVER; }
			set { if (_MINTURNOVER!=value) {_MINTURNOVER=value;}}
		}
        /// <summary>
        /// 实际比例
        /// </summary>
        [DataMember]
		public double? ACTUAL_RATIO {
			// ACTUAL_RATIO and COMMISSION_RATIO are stored independently, and no scale (fraction
			// or percentage) is fixed by this class.
			get { return _ACTUAL_RATIO; }
			set { if (_ACTUAL_RATIO!=value) {_ACTUAL_RATIO=value;}}
		}
        /// <summary>
        /// 抽成比例
        /// </summary>
        [DataMember]
		public double? COMMISSION_RATIO {
			get { return _COMMISSION_RATIO; }
			set { if (_COMMISSION_RATIO!=value) {_COMMISSION_RATIO=value;}}
		}
        /// <summary>
        /// 收益金额
        /// </summary>
        [DataMember]
		public double? REVENUE_AMOUNT {
			get { return _REVENUE_AMOUNT; }
			set { if (_REVENUE_AMOUNT!=value) {_REVENUE_AMOUNT=value;}}
		}
        /// <summary>
        /// 理论抽成
        /// </summary>
        [DataMember]
		public double? ROYALTY_THEORY {
			// ROYALTY_THEORY is not derived from REVENUE_AMOUNT or COMMISSION_RATIO here. It is
			// set on its own, so the three values can disagree.
			get { return _ROYALTY_THEORY; }
			set { if (_ROYALTY_THEORY!=value) {_ROYALTY_THEORY=value;}}
		}
        /// <summary>
        /// 毛利金额
        /// </summary>
        [DataMember]
		public double? PROFIT_AMOUNT {
			get { return _PROFIT_AMOUNT; }
			set { if (_PROFIT_AMOUNT!=value) {_PROFIT_AMOUNT=value;}}
		}
        /// <summary>
        /// 经营类型(-1:全部-1;1:自营;2:联营)
        /// </summary>
        [DataMember]
        public int? BUSINESS_TYPE
        {
            // Any int is accepted, not only the listed types.
            get { return _BUSINESS_TYPE; }
            set { if (_BUSINESS_TYPE != value) { _BUSINESS_TYPE = value; } }
        }
        /// <summary>
        /// 成本金额
        /// </summary>
        [DataMember]
        public double? COST_AMOUNT
        {
            get { return _COST_AMOUNT; }
            set { if (_COST_AMOUNT != value) { _COST_AMOUNT = value; } }
        }
        /// <summary>
        /// 成本率
        /// </summary>
        [DataMember]
        public double? COST_RATE
        {
            get { return _COST_RATE; }
            set { if (_COST_RATE != value) { _COST_RATE = value; } }
        }
        /// <summary>
        /// 劳动力数量
        /// </summary>
        [DataMember]
        public double? LABOURS_COUNT
        {
            // Because LABOURS_COUNT is a double?, fractional counts such as 2.5 are accepted.
            get { return _LABOURS_COUNT; }
            set { if (_LABOURS_COUNT != value) { _LABOURS_COUNT = value; } }
        }
        /// <summary>
        /// 劳动力工资
        /// </summary>
        [DataMember]
        public double? LABOURS_WAGE
        {
            get { return _LABOURS_WAGE; }
            set { if (_LABOURS_WAGE != value) { _LABOURS_WAGE = value; } }
        }
        /// <summary>
        /// 折旧费用
        /// </summary>
        [DataMember]
        public double? DEPRECIATION_EXPENSE
        {
            get { return _DEPRECIATION_EXPENSE; }
            set { if (_DEPRECIATION_EXPENSE != value) { _DEPRECIATION_EXPENSE = value; } }
        }
        /// <summary>
        /// 其他费用
        /// </summary>
        [DataMember]
        public double? OTHER_EXPENSE
        {
            get { return _OTHER_EXPENSE; }
            set { if (_OTHER_EXPENSE != value) { _OTHER_EXPENSE = value; } }
        }
        /// <summary>
        /// 折旧期限(1:1年;2:2年;3:3年;4:4年;6:6年;9:9年;10:10年;12:12年;20:20年)
        /// </summary>
        [DataMember]
        public short? DEPRECIATION_YEAR
        {
            // The summary lists a fixed set of year values, yet the setter accepts any short. For
            // example, 5 is stored unchanged.
            get { return _DEPRECIATION_YEAR; }
            set { if (_DEPRECIATION_YEAR != value) { _DEPRECIATION_YEAR = value; } }
        }
        /// <summary>
        /// 月份数量
        /// </summary>
        [DataMember]
        public double? MONTH_COUNT
        {
            // MONTH_COUNT is a double?, so fractional month counts are kept as given.
            get { return _MONTH_COUNT; }
            set { if (_MONTH_COUNT != value) { _MONTH_COUNT = value; } }
        }
        /// <summary>
        /// 提醒预警内容(JSON格式)
        /// </summary>
        [DataMember]
		public string WARNING_CONTENT {
			// The JSON text is neither parsed nor validated here. Malformed content is kept
			// unchanged and is serialized as a plain string element.
			get { return _WARNING_CONTENT; }
			set { if (_WARNING_CONTENT!=value) {_WARNING_CONTENT=value;}}
		}
    }
}
