/*
 * Holds one row of monthly revenue and rent figures for a shop under a contract. It carries
 * contract, merchant, rent, expense, payment and approval values but does no calculation of its
 * own. Every member is a plain get/set property. Twenty-one of them (the statistics month,
 * guarantee price, payment, expense, paid and correction amounts) keep their value in a private
 * backing field behind a setter that writes only when the new value differs; the rest are
 * auto-properties. Totals, sub-amounts and display strings are all set by callers, so nothing in
 * the class keeps related members consistent with each other.
 */
using System;
using Newtonsoft.Json;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// Members above the divider comment hold the queried display columns; those below it hold rent
	/// settlement, monthly income, expense, payment and approval figures.
	/// </summary>
	public class RevenueRecognitionModel
	{
		/// <summary>
		/// Each backing field is read and written only by the property of the same name without the
		/// leading underscore.
		/// </summary>
		private string _STATISTICS_MONTH;
		private decimal? _GUARANTEE_PRICE;
		private decimal? _MOBILEPAY_AMOUNT;
		private decimal? _CASHPAY_AMOUNT;
		private decimal? _SHOPEXPENSE_AMOUNT;
		private decimal? _SHOPEXPENSE_AMOUNT_1000;
		private decimal? _SHOPEXPENSE_AMOUNT_2000;
		private decimal? _SHOPEXPENSE_AMOUNT_3000;
		private decimal? _SHOPEXPENSE_AMOUNT_4000;
		private decimal? _SHOPEXPENSE_AMOUNT_5000;
		private decimal? _SHOPEXPENSE_AMOUNT_6000;
		private decimal? _SHOPEXPENSE_AMOUNT_9999;
		private decimal? _PAID_AMOUNT;
		private decimal? _PAID_AMOUNT_9010;
		private decimal? _PAID_AMOUNT_9020;
		private decimal? _PAID_AMOUNT_9030;
		private decimal? _PAID_AMOUNT_9050;
		private decimal? _PAID_AMOUNT_9090;
		private decimal? _PAID_AMOUNT_9099;
		private decimal? _MOBILEPAY_CORRECT;
		private decimal? _CASHPAY_CORRECT;

		// 日期
		public string STATISTICS_MONTH
		{
			get {return _STATISTICS_MONTH; }
			set
			{
				// String inequality here compares by value, so assigning an equal string skips the
				// write and the stored text reads the same either way.
				if (_STATISTICS_MONTH != value)
					_STATISTICS_MONTH = value;
			}
		}
		
		// 商业区域类型Id
		public int? SPREGIONTYPE_ID
		{
			// Nullable, so a row can hold null here instead of being forced to a numeric id.
			get;
			set;
		}
		
		// 商业区域类型名称
		public string SPREGIONTYPE_NAME
		{
			get;
			set;
		}
		
		// 现属商业区Id
		public int? SERVERPART_ID
		{
			get;
			set;
		}
		
		// 属于商业区（服务区）Name
		public string SERVERPART_NAME
		{
			get;
			set;
		}
		
		// 所属店家Id
		public string SERVERPARTSHOP_ID
		{
			get;
			set;
		}
		
		// 所属店家name
		public string SERVERPARTSHOP_NAME
		{
			get;
			set;
		}
		
		// 业态Id
		public int? BUSINESSPROJECT_ID
		{
			get;
			set;
		}
		
		// 业态名称
		public string BUSINESSPROJECT_NAME
		{
			get;
			set;
		}
		
		// 合同Id
		public int? REGISTERCOMPACT_ID
		{
			get;
			set;
		}
		
		// 商户Id
		public int? MERCHANTS_ID
		{
			get;
			set;
		}
		
		// 商户名称
		public string MERCHANTS_NAME
		{
			get;
			set;
		}
		
		// 保证金
		public decimal? GUARANTEE_PRICE
		{
			get {return _GUARANTEE_PRICE; }
			set
			{
				// Decimal equality ignores scale, so if 1.0 is held and 1.00 is assigned, the
				// write is skipped and the value still prints as 1.0. The lifted operator treats
				// null as equal only to null, so changing null to 5 or 5 to null both assign.
				if (_GUARANTEE_PRICE != value)
					_GUARANTEE_PRICE = value;
			}
		}
		
		// 合同起始日期
		public string COMPACT_STARTDATE
		{
			// Contract dates are kept as strings, so their format is whatever the caller supplies;
			// nothing here parses or checks them.
			get;
			set;
		}
		
		// 合同截止日期
		public string COMPACT_ENDDATE
		{
			get;
			set;
		}
		
		//合同备注
		public string COMPACT_DESC
		{
			get;
			set;
		}

		//--------------以上为查询显示数据列

		// Id
		public string Id
		{
			// Id is a string while the other identifiers are nullable ints, and nothing here links
			// it to SERVERPARTSHOP_ID or any other key.
			get;
			set;
		}
		
		// Name
		public string Name
		{
			get;
			set;
		}
		
		// 租金Id
		public int? ShopRoyaltyId
		{
			get;
			set;
		}
		
		// 计租方式(数据字典对应Id)
		public int? SettlementModes
		{
			get;
			set;
		}
		
		// 转正日期
		public string SwitchDate
		{
			get;
			set;
		}
		
		// 经营类型Id
		public decimal? BusinessType
		{
			get;
			set;
		}
		
		// 经营类型
		public string BusinessTypeDesc
		{
			get;
			set;
		}
		
		// 业态顺位
		public int? Index
		{
			get;
			set;
		}
		
		// 业态顺位
		public string IndexStr
		{
			// Set independently of Index; assigning one does not update the other.
			get;
			set;
		}
		
		// 非经营类型
		public string IndexDesc
		{
			get;
			set;
		}
		
		// 保证金
		public decimal? SECURITYDEPOSIT
		{
			// Independent of GUARANTEE_PRICE; the two deposit values are not kept in step by this
			// class.
			get;
			set;
		}

		// 装修开始日期
		public string DecorateStartDate
		{
			get;
			set;
		}

		// 装修截止日期
		public string DecorateEndDate
		{
			get;
			set;
		}

		// 装修备注
		public string DecorateDesc
		{
			get;
			set;
		}

		// 经营保底比例
		public decimal? GUARANTEERATIO
		{
			get;
			set;
		}
		
		// 税率
		public decimal? TaxRate
		{
			get;
			set;
		}
		
		// 营业额免租保底（月）
		public decimal? MINTURNOVER
		{
			get;
			set;
		}
		
		// 月租金
		public decimal? RENTFEE
		{
			get;
			set;
		}
		
		// 月收入
		public decimal? MonthlyIncome
		{
			get;
			set;
		}
		
		// 月录入数量
		public decimal? MonthlyCount
		{
			get;
			set;
		}
		
		// 月总收入
		public decimal? MonthlyTotalIncome
		{
			get;
			set;
		}

		// 本月收入
		public decimal CurMonthRevenue
		{
			// Unlike most amounts here, this and the accumulated and rent figures that follow are
			// non-nullable. An unset value therefore reads as 0 and cannot be told apart from a
			// real zero.
			get;
			set;
		}

		// 当月总录入
		public decimal REVENUEDAILY_AMOUNTTotal
		{
			get;
			set;
		}
		
		// 移动支付交易金额
		public decimal? MOBILEPAY_AMOUNT
		{
			get {return _MOBILEPAY_AMOUNT; }
			set
			{
				if (_MOBILEPAY_AMOUNT != value)
					_MOBILEPAY_AMOUNT = value;
			}
		}
		
		// 现金支付交易金额
		public decimal? CASHPAY_AMOUNT
		{
			get {return _CASHPAY_AMOUNT; }
			set
			{
				if (_CASHPAY_AMOUNT != value)
					_CASHPAY_AMOUNT = value;
			}
		}
		
		// 累计营业额比例收入
		public decimal GUARANTEERATIOAMOUNT
		{
			get;
			set;
		}
		
		// 累计营业额保底收入
		public decimal GUARANTEERATIOINCOME
		{
			get;
			set;
		}
		
		// 月计营业额分成租金
		public decimal RECEIVABLEAMOUNT
		{
			get;
			set;
		}
		
		// 预交保底租金：账户余额
		public decimal ROYALTYTHEORYMUST
		{
			get;
			set;
		}
		
		// 预交保底租金：累计保底租金
		public decimal ROYALTYTHEORYOK
		{
			get;
			set;
		}
		
		// 月保底租金
		public decimal ROYALTYTHEORYMONTHLYMUST
		{
			get;
			set;
		}
		
		//商铺账户余额＝所有账户余额相加
		public decimal? BANKACCOUNT_AMOUNT
		{
			// The summed balance is stored exactly as given; this class does not add up any
			// accounts.
			get;
			set;
		}
		
		// 经营支出
		public decimal? SHOPEXPENSE_AMOUNT
		{
			// This total is not computed from the numbered expense categories below it. A caller
			// that changes one category must update the total itself if the two are meant to
			// agree.
			get {return _SHOPEXPENSE_AMOUNT; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT != value)
					_SHOPEXPENSE_AMOUNT = value;
			}
		}
		
		// 水电费
		public decimal? SHOPEXPENSE_AMOUNT_1000
		{
			get {return _SHOPEXPENSE_AMOUNT_1000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_1000 != value)
					_SHOPEXPENSE_AMOUNT_1000 = value;
			}
		}
		
		// 人工费
		public decimal? SHOPEXPENSE_AMOUNT_2000
		{
			get {return _SHOPEXPENSE_AMOUNT_2000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_2000 != value)
					_SHOPEXPENSE_AMOUNT_2000 = value;
			}
		}
		
		// 货款(成本)
		public decimal? SHOPEXPENSE_AMOUNT_3000
		{
			get {return _SHOPEXPENSE_AMOUNT_3000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_3000 != value)
					_SHOPEXPENSE_AMOUNT_3000 = value;
			}
		}
		
		// 手续费
		public decimal? SHOPEXPENSE_AMOUNT_4000
		{
			get {return _SHOPEXPENSE_AMOUNT_4000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_4000 != value)
					_SHOPEXPENSE_AMOUNT_4000 = value;
			}
		}
		
		// 其他
		public decimal? SHOPEXPENSE_AMOUNT_5000
		{
			get {return _SHOPEXPENSE_AMOUNT_5000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_5000 != value)
					_SHOPEXPENSE_AMOUNT_5000 = value;
			}
		}
		
		// 租金
		public decimal? SHOPEXPENSE_AMOUNT_6000
		{
			get {return _SHOPEXPENSE_AMOUNT_6000; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_6000 != value)
					_SHOPEXPENSE_AMOUNT_6000 = value;
			}
		}
		
		// 其他支出
		public decimal? SHOPEXPENSE_AMOUNT_9999
		{
			get {return _SHOPEXPENSE_AMOUNT_9999; }
			set
			{
				if (_SHOPEXPENSE_AMOUNT_9999 != value)
					_SHOPEXPENSE_AMOUNT_9999 = value;
			}
		}

		// 缴纳租金
		public decimal? PAID_AMOUNT
		{
			// Likewise, this total is independent of the numbered fee categories that follow, and
			// nothing here sums them into it.
			get {return _PAID_AMOUNT; }
			set
			{
				if (_PAID_AMOUNT != value)
					_PAID_AMOUNT = value;
			}
		}
		
		// 车辆临停费
		public decimal? PAID_AMOUNT_9010
		{
			get {return _PAID_AMOUNT_9010; }
			set
			{
				if (_PAID_AMOUNT_9010 != value)
					_PAID_AMOUNT_9010 = value;
			}
		}
		
		// 公共服务费 - 广告位租赁费
		public decimal? PAID_AMOUNT_9020
		{
			get {return _PAID_AMOUNT_9020; }
			set
			{
				if (_PAID_AMOUNT_9020 != value)
					_PAID_AMOUNT_9020 = value;
			}
		}
		
		// 公共服务费 -物业管理费
		public decimal? PAID_AMOUNT_9030
		{
			get {return _PAID_AMOUNT_9030; }
			set
			{
				if (_PAID_AMOUNT_9030 != value)
					_PAID_AMOUNT_9030 = value;
			}
		}
		
		// 违约金
		public decimal? PAID_AMOUNT_9050
		{
			get {return _PAID_AMOUNT_9050; }
			set
			{
				if (_PAID_AMOUNT_9050 != value)
					_PAID_AMOUNT_9050 = value;
			}
		}
		
		// 其他服务费
		public decimal? PAID_AMOUNT_9090
		{
			get {return _PAID_AMOUNT_9090; }
			set
			{
				if (_PAID_AMOUNT_9090 != value)
					_PAID_AMOUNT_9090 = value;
			}
		}
		
		// 其他费用
		public decimal? PAID_AMOUNT_9099
		{
			get {return _PAID_AMOUNT_9099; }
			set
			{
				if (_PAID_AMOUNT_9099 != value)
					_PAID_AMOUNT_9099 = value;
			}
		}

		//退补偿费
		public decimal? REFUND_SUPPLEMENT
		{
			get;
			set;
		}

		// 移动支付交易金额（录入修正项）
		public decimal? MOBILEPAY_CORRECT
		{
			// Corrections are stored beside MOBILEPAY_AMOUNT and CASHPAY_AMOUNT rather than
			// applied to them, so a reader needing a corrected figure must combine the two values
			// itself.
			get {return _MOBILEPAY_CORRECT; }
			set
			{
				if (_MOBILEPAY_CORRECT != value)
					_MOBILEPAY_CORRECT = value;
			}
		}
		
		// 现金支付交易金额（录入修正项）
		public decimal? CASHPAY_CORRECT
		{
			get {return _CASHPAY_CORRECT; }
			set
			{
				if (_CASHPAY_CORRECT != value)
					_CASHPAY_CORRECT = value;
			}
		}
		
		// 备注信息
		public string Remark
		{
			get;
			set;
		}
		
		// 显示装修按钮
		public bool ShowDecorate
		{
			// Defaults to false when never set.
			get;
			set;
		}
		
		// 是否已提交
		public int? Approvalstate
		{
			// Nullable int, so besides any numeric state it can hold null when never assigned.
			get;
			set;
		}
		
		// 交易日报月审核Id
		public int? BusinessApprovalId
		{
			get;
			set;
		}
		
		// 审核Id
		public int? bizpsplitMonthId
		{
			get;
			set;
		}
		
		// 审批状态
		public int? AllowSettlement
		{
			get;
			set;
		}
		
		// 上次审批状态
		public int? LastSettlementState
		{
			get;
			set;
		}
		
		// 上次审批月份
		public string LastSettlementMonth
		{
			get;
			set;
		}
		
		// 日报表对应当月营业额
		public decimal? DailyRevenueAmount
		{
			// Neither this value nor DiffRevenueAmount is derived here; both are supplied by the
			// caller.
			get;
			set;
		}
		
		// 计租对应需缴纳租金差额
		public decimal? DiffRevenueAmount
		{
			get;
			set;
		}
		
		// 是否有非法录入
		public bool? NeedCorrect
		{
			// Nullable, so besides true and false it can hold null when never assigned.
			get;
			set;
		}
	}
}
