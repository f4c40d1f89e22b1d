/*
 * Holds one revenue-split statistics record as a plain data contract. Every public property is a
 * [DataMember] that reads and writes its own private backing field, and no value is derived,
 * validated or linked to another member. Data enters through setters or DataContractSerializer
 * deserialization and leaves through getters or serialization, so the amounts, averages, states
 * and date ranges here are computed elsewhere and only carried by this object. The serializer does
 * not run constructors and no field has an initializer, so any member missing from incoming data
 * stays null, including both lists. No property depends on another having been set first.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
namespace AlsaRen.Common.Model {
	/// <summary>
	/// 分成统计 实体类  
	/// </summary>
	[DataContract]
	public class BUSINESSPROJECTSPLITModel {
		#region  属性定义

		/// <summary>
		/// Every setter in this class compares with != and assigns only when the values differ.
		/// Nothing else happens in either branch, so no event, flag or dirty tracking results; the
		/// guard only decides whether an equal value replaces the stored one. Under
		/// DataContractSerializer, members without an explicit Order are written alphabetically by
		/// name, not in this declaration order.
		/// </summary>
		private Nullable<Int32> _BUSINESSPROJECTSPLIT_ID;
		/// <summary>
		/// 分成统计ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> BUSINESSPROJECTSPLIT_ID {
			get { return _BUSINESSPROJECTSPLIT_ID; }
			set {
				// For Nullable<Int32> the lifted != treats null against null as equal and null
				// against any number as different. Assigning null over 7 stores null, while
				// assigning null over null leaves the field untouched.
				if (_BUSINESSPROJECTSPLIT_ID != value) {
					_BUSINESSPROJECTSPLIT_ID = value;
				}
			}
		}
		/// <summary>
		/// Dates here are plain strings. No parsing, format check or ordering between
		/// STATISTICS_DATE_Start and STATISTICS_DATE_End happens in this class, so an end before
		/// the start, or text that is not a date, is stored as given.
		/// </summary>
		private string _STATISTICS_DATE;
		/// <summary>
		/// STATISTICS_DATE
		/// </summary>
		[DataMember]
		public string STATISTICS_DATE {
			get { return _STATISTICS_DATE; }
			set {
				// String != compares contents ordinally, so a new string with the same text as the
				// stored one is not assigned and the field keeps the earlier reference.
				if (_STATISTICS_DATE != value) {
					_STATISTICS_DATE = value;
				}
			}
		}
		private string _STATISTICS_DATE_Start;
		/// <summary>
		/// STATISTICS_DATE
		/// </summary>
		[DataMember]
		public string STATISTICS_DATE_Start {
			get { return _STATISTICS_DATE_Start; }
			set {
				if (_STATISTICS_DATE_Start != value) {
					_STATISTICS_DATE_Start = value;
				}
			}
		}
		private string _STATISTICS_DATE_End;
		/// <summary>
		/// STATISTICS_DATE
		/// </summary>
		[DataMember]
		public string STATISTICS_DATE_End {
			get { return _STATISTICS_DATE_End; }
			set {
				if (_STATISTICS_DATE_End != value) {
					_STATISTICS_DATE_End = value;
				}
			}
		}
		/// <summary>
		/// SHOPROYALTY_ID and ShopRoyaltyId have separate backing fields and are serialized as two
		/// distinct members. Setting one leaves the other unchanged, so a reader has to know which
		/// one the producer filled.
		/// </summary>
		private Nullable<Int32> _SHOPROYALTY_ID;
		/// <summary>
		/// 提成ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> SHOPROYALTY_ID {
			get { return _SHOPROYALTY_ID; }
			set {
				if (_SHOPROYALTY_ID != value) {
					_SHOPROYALTY_ID = value;
				}
			}
		}
		private Nullable<Int32> _REGISTERCOMPACT_ID;
		/// <summary>
		/// 合同ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> REGISTERCOMPACT_ID {
			get { return _REGISTERCOMPACT_ID; }
			set {
				if (_REGISTERCOMPACT_ID != value) {
					_REGISTERCOMPACT_ID = value;
				}
			}
		}
		private Nullable<Int32> _BUSINESSPROJECT_ID;
		/// <summary>
		/// 项目ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> BUSINESSPROJECT_ID {
			get { return _BUSINESSPROJECT_ID; }
			set {
				if (_BUSINESSPROJECT_ID != value) {
					_BUSINESSPROJECT_ID = value;
				}
			}
		}
		/// <summary>
		/// BUSINESSPROJECT_IDS is free text kept apart from BUSINESSPROJECT_ID; this class neither
		/// splits it nor checks that it contains the single ID.
		/// </summary>
		private string _BUSINESSPROJECT_IDS;
		/// <summary>
		/// 项目IDS
		/// </summary>
		[DataMember]
		public string BUSINESSPROJECT_IDS {
			get { return _BUSINESSPROJECT_IDS; }
			set {
				if (_BUSINESSPROJECT_IDS != value) {
					_BUSINESSPROJECT_IDS = value;
				}
			}
		}
		private Nullable<Int32> _MERCHANTS_ID;
		/// <summary>
		/// 商户ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> MERCHANTS_ID {
			get { return _MERCHANTS_ID; }
			set {
				if (_MERCHANTS_ID != value) {
					_MERCHANTS_ID = value;
				}
			}
		}
		private Nullable<Int32> _SERVERPART_ID;
		/// <summary>
		/// 网点ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> SERVERPART_ID {
			get { return _SERVERPART_ID; }
			set {
				if (_SERVERPART_ID != value) {
					_SERVERPART_ID = value;
				}
			}
		}
		private string _SERVERPART_NAME;
		/// <summary>
		/// SERVERPART_NAME
		/// </summary>
		[DataMember]
		public string SERVERPART_NAME {
			get { return _SERVERPART_NAME; }
			set {
				if (_SERVERPART_NAME != value) {
					_SERVERPART_NAME = value;
				}
			}
		}
		/// <summary>
		/// Unlike the integer SERVERPART_ID, this ID member is a string, so it is stored without
		/// numeric conversion and can hold any text the producer sends.
		/// </summary>
		private string _SERVERPARTSHOP_ID;
		/// <summary>
		/// 门店id串
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_ID {
			get { return _SERVERPARTSHOP_ID; }
			set {
				if (_SERVERPARTSHOP_ID != value) {
					_SERVERPARTSHOP_ID = value;
				}
			}
		}
		private string _SERVERPARTSHOP_NAME;
		/// <summary>
		/// SERVERPARTSHOP_NAME
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_NAME {
			get { return _SERVERPARTSHOP_NAME; }
			set {
				if (_SERVERPARTSHOP_NAME != value) {
					_SERVERPARTSHOP_NAME = value;
				}
			}
		}
		private Nullable<Int32> _BUSINESS_TYPE;
		/// <summary>
		/// 累统计业态ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> BUSINESS_TYPE {
			get { return _BUSINESS_TYPE; }
			set {
				if (_BUSINESS_TYPE != value) {
					_BUSINESS_TYPE = value;
				}
			}
		}
		private string _STARTDATE;
		/// <summary>
		/// 开始时间
		/// </summary>
		[DataMember]
		public string STARTDATE {
			get { return _STARTDATE; }
			set {
				if (_STARTDATE != value) {
					_STARTDATE = value;
				}
			}
		}
		private string _STARTDATE_Start;
		/// <summary>
		/// 开始时间
		/// </summary>
		[DataMember]
		public string STARTDATE_Start {
			get { return _STARTDATE_Start; }
			set {
				if (_STARTDATE_Start != value) {
					_STARTDATE_Start = value;
				}
			}
		}
		private string _STARTDATE_End;
		/// <summary>
		/// 开始时间
		/// </summary>
		[DataMember]
		public string STARTDATE_End {
			get { return _STARTDATE_End; }
			set {
				if (_STARTDATE_End != value) {
					_STARTDATE_End = value;
				}
			}
		}
		private string _ENDDATE;
		/// <summary>
		/// 结束时间
		/// </summary>
		[DataMember]
		public string ENDDATE {
			get { return _ENDDATE; }
			set {
				if (_ENDDATE != value) {
					_ENDDATE = value;
				}
			}
		}
		private string _ENDDATE_Start;
		/// <summary>
		/// 结束时间
		/// </summary>
		[DataMember]
		public string ENDDATE_Start {
			get { return _ENDDATE_Start; }
			set {
				if (_ENDDATE_Start != value) {
					_ENDDATE_Start = value;
				}
			}
		}
		private string _ENDDATE_End;
		/// <summary>
		/// 结束时间
		/// </summary>
		[DataMember]
		public string ENDDATE_End {
			get { return _ENDDATE_End; }
			set {
				if (_ENDDATE_End != value) {
					_ENDDATE_End = value;
				}
			}
		}
		/// <summary>
		/// Amounts use Nullable&lt;decimal&gt;, so null means no value and is distinct from 0.
		/// Lifted arithmetic propagates null: with REVENUE_AMOUNT 1000 and CORRECT_AMOUNT null,
		/// REVENUE_AMOUNT + CORRECT_AMOUNT is null, not 1000. Callers summing these members need
		/// GetValueOrDefault or ?? 0 to get a number.
		/// </summary>
		private Nullable<decimal> _REVENUE_AMOUNT;
		/// <summary>
		/// 营业收入金额
		/// </summary>
		[DataMember]
		public Nullable<decimal> REVENUE_AMOUNT {
			get { return _REVENUE_AMOUNT; }
			set {
				// Decimal equality ignores trailing zeros. If 12.5m is stored and 12.50m is
				// assigned, the guard sees them as equal and keeps 12.5m, so ToString gives 12.5,
				// not 12.50, and the scale of the first value wins.
				if (_REVENUE_AMOUNT != value) {
					_REVENUE_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _ROYALTY_PRICE;
		/// <summary>
		/// 提成应收-租户(累计)
		/// </summary>
		[DataMember]
		public Nullable<decimal> ROYALTY_PRICE {
			get { return _ROYALTY_PRICE; }
			set {
				if (_ROYALTY_PRICE != value) {
					_ROYALTY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _SUBROYALTY_PRICE;
		/// <summary>
		/// 提成应收-次租户(累计)
		/// </summary>
		[DataMember]
		public Nullable<decimal> SUBROYALTY_PRICE {
			get { return _SUBROYALTY_PRICE; }
			set {
				if (_SUBROYALTY_PRICE != value) {
					_SUBROYALTY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _TICKET_FEE;
		/// <summary>
		/// 管理费(累计)
		/// </summary>
		[DataMember]
		public Nullable<decimal> TICKET_FEE {
			get { return _TICKET_FEE; }
			set {
				if (_TICKET_FEE != value) {
					_TICKET_FEE = value;
				}
			}
		}
		private Nullable<Decimal> _MINTURNOVER;
		/// <summary>
		/// 最低营业额
		/// </summary>
		[DataMember]
		public Nullable<Decimal> MINTURNOVER {
			get { return _MINTURNOVER; }
			set {
				if (_MINTURNOVER != value) {
					_MINTURNOVER = value;
				}
			}
		}
		/// <summary>
		/// Nothing here fixes whether GUARANTEERATIO and SMOKERATIO hold a fraction such as 0.2 or
		/// a percentage such as 20. The value is stored and serialized exactly as set.
		/// </summary>
		private Nullable<Decimal> _GUARANTEERATIO;
		/// <summary>
		/// 保底租金比例
		/// </summary>
		[DataMember]
		public Nullable<Decimal> GUARANTEERATIO {
			get { return _GUARANTEERATIO; }
			set {
				if (_GUARANTEERATIO != value) {
					_GUARANTEERATIO = value;
				}
			}
		}
		private Nullable<Decimal> _SMOKERATIO;
		/// <summary>
		/// 烟酒分成比例
		/// </summary>
		[DataMember]
		public Nullable<Decimal> SMOKERATIO {
			get { return _SMOKERATIO; }
			set {
				if (_SMOKERATIO != value) {
					_SMOKERATIO = value;
				}
			}
		}
		/// <summary>
		/// No relation between NATUREDAY and BUSINESSDAYS is enforced. A business-day count above
		/// the natural-day count, or a negative count, is stored as given.
		/// </summary>
		private Nullable<Int32> _NATUREDAY;
		/// <summary>
		/// 自然日
		/// </summary>
		[DataMember]
		public Nullable<Int32> NATUREDAY {
			get { return _NATUREDAY; }
			set {
				if (_NATUREDAY != value) {
					_NATUREDAY = value;
				}
			}
		}
		private Nullable<Int32> _BUSINESSDAYS;
		/// <summary>
		/// 营业天数
		/// </summary>
		[DataMember]
		public Nullable<Int32> BUSINESSDAYS {
			get { return _BUSINESSDAYS; }
			set {
				if (_BUSINESSDAYS != value) {
					_BUSINESSDAYS = value;
				}
			}
		}
		/// <summary>
		/// EXPIREDAYS is a string while the neighbouring day counts are integers. Nothing in this
		/// class adds or compares it numerically, and it can carry non-numeric text.
		/// </summary>
		private string _EXPIREDAYS;
		/// <summary>
		/// 延期天数
		/// </summary>
		[DataMember]
		public string EXPIREDAYS {
			get { return _EXPIREDAYS; }
			set {
				if (_EXPIREDAYS != value) {
					_EXPIREDAYS = value;
				}
			}
		}
		/// <summary>
		/// The daily-average members are stored values, not computed from REVENUE_AMOUNT or
		/// BUSINESSDAYS. Changing a total does not refresh its average, so each has to be set on
		/// its own.
		/// </summary>
		private Nullable<decimal> _REVENUEDAILY_AMOUNT;
		/// <summary>
		/// 营业额日均值
		/// </summary>
		[DataMember]
		public Nullable<decimal> REVENUEDAILY_AMOUNT {
			get { return _REVENUEDAILY_AMOUNT; }
			set {
				if (_REVENUEDAILY_AMOUNT != value) {
					_REVENUEDAILY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CIGARETTEDAILY_AMOUNT;
		/// <summary>
		/// 烟酒营业额日均值
		/// </summary>
		[DataMember]
		public Nullable<decimal> CIGARETTEDAILY_AMOUNT {
			get { return _CIGARETTEDAILY_AMOUNT; }
			set {
				if (_CIGARETTEDAILY_AMOUNT != value) {
					_CIGARETTEDAILY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _ROYALTYDAILY_PRICE;
		/// <summary>
		/// 提成租金日均值
		/// </summary>
		[DataMember]
		public Nullable<decimal> ROYALTYDAILY_PRICE {
			get { return _ROYALTYDAILY_PRICE; }
			set {
				if (_ROYALTYDAILY_PRICE != value) {
					_ROYALTYDAILY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _SUBROYALTYDAILY_PRICE;
		/// <summary>
		/// 次提成租金日均值
		/// </summary>
		[DataMember]
		public Nullable<decimal> SUBROYALTYDAILY_PRICE {
			get { return _SUBROYALTYDAILY_PRICE; }
			set {
				if (_SUBROYALTYDAILY_PRICE != value) {
					_SUBROYALTYDAILY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _TICKETDAILY_FEE;
		/// <summary>
		/// 管理费日均值
		/// </summary>
		[DataMember]
		public Nullable<decimal> TICKETDAILY_FEE {
			get { return _TICKETDAILY_FEE; }
			set {
				if (_TICKETDAILY_FEE != value) {
					_TICKETDAILY_FEE = value;
				}
			}
		}
		/// <summary>
		/// ROYALTY_THEORY and SUBROYALTY_THEORY are plain stored values, and no code here
		/// calculates them from REVENUE_AMOUNT. A revenue of 1000 does not by itself give
		/// ROYALTY_THEORY 200; it stays null until set.
		/// </summary>
		private Nullable<decimal> _ROYALTY_THEORY;
		/// <summary>
		/// 收取提成(营业额*20%)(累计)
		/// </summary>
		[DataMember]
		public Nullable<decimal> ROYALTY_THEORY {
			get { return _ROYALTY_THEORY; }
			set {
				if (_ROYALTY_THEORY != value) {
					_ROYALTY_THEORY = value;
				}
			}
		}
		private Nullable<decimal> _SUBROYALTY_THEORY;
		/// <summary>
		/// 次租户收取提成(营业额*5%)(累计)
		/// </summary>
		[DataMember]
		public Nullable<decimal> SUBROYALTY_THEORY {
			get { return _SUBROYALTY_THEORY; }
			set {
				if (_SUBROYALTY_THEORY != value) {
					_SUBROYALTY_THEORY = value;
				}
			}
		}
		private Nullable<decimal> _ROYALTYDAILY_THEORY;
		/// <summary>
		/// 提成日均
		/// </summary>
		[DataMember]
		public Nullable<decimal> ROYALTYDAILY_THEORY {
			get { return _ROYALTYDAILY_THEORY; }
			set {
				if (_ROYALTYDAILY_THEORY != value) {
					_ROYALTYDAILY_THEORY = value;
				}
			}
		}
		private Nullable<decimal> _SUBROYALTYDAILY_THEORY;
		/// <summary>
		/// 次提成日均
		/// </summary>
		[DataMember]
		public Nullable<decimal> SUBROYALTYDAILY_THEORY {
			get { return _SUBROYALTYDAILY_THEORY; }
			set {
				if (_SUBROYALTYDAILY_THEORY != value) {
					_SUBROYALTYDAILY_THEORY = value;
				}
			}
		}
		private Nullable<decimal> _DIFDAILY_REVENUE;
		/// <summary>
		/// 营业额日均差
		/// </summary>
		[DataMember]
		public Nullable<decimal> DIFDAILY_REVENUE {
			get { return _DIFDAILY_REVENUE; }
			set {
				if (_DIFDAILY_REVENUE != value) {
					_DIFDAILY_REVENUE = value;
				}
			}
		}
		private string _BUSINESSPROJECTSPLIT_DESC;
		/// <summary>
		/// 备注
		/// </summary>
		[DataMember]
		public string BUSINESSPROJECTSPLIT_DESC {
			get { return _BUSINESSPROJECTSPLIT_DESC; }
			set {
				if (_BUSINESSPROJECTSPLIT_DESC != value) {
					_BUSINESSPROJECTSPLIT_DESC = value;
				}
			}
		}
		private Nullable<Int32> _ACCOUNT_TYPE;
		/// <summary>
		/// 确认预存款类型
		/// </summary>
		[DataMember]
		public Nullable<Int32> ACCOUNT_TYPE {
			get { return _ACCOUNT_TYPE; }
			set {
				if (_ACCOUNT_TYPE != value) {
					_ACCOUNT_TYPE = value;
				}
			}
		}
		private Nullable<Int32> _SHOPEXPENSE_ID;
		/// <summary>
		/// 货款扣费记录ID
		/// </summary>
		[DataMember]
		public Nullable<Int32> SHOPEXPENSE_ID {
			get { return _SHOPEXPENSE_ID; }
			set {
				if (_SHOPEXPENSE_ID != value) {
					_SHOPEXPENSE_ID = value;
				}
			}
		}
		private Nullable<decimal> _MOBILEPAY_AMOUNT;
		/// <summary>
		/// 手机支付
		/// </summary>
		[DataMember]
		public Nullable<decimal> MOBILEPAY_AMOUNT {
			get { return _MOBILEPAY_AMOUNT; }
			set {
				if (_MOBILEPAY_AMOUNT != value) {
					_MOBILEPAY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CASHPAY_AMOUNT;
		/// <summary>
		/// 现金支付
		/// </summary>
		[DataMember]
		public Nullable<decimal> CASHPAY_AMOUNT {
			get { return _CASHPAY_AMOUNT; }
			set {
				if (_CASHPAY_AMOUNT != value) {
					_CASHPAY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _OTHERPAY_AMOUNT;
		/// <summary>
		/// 其他支付
		/// </summary>
		[DataMember]
		public Nullable<decimal> OTHERPAY_AMOUNT {
			get { return _OTHERPAY_AMOUNT; }
			set {
				if (_OTHERPAY_AMOUNT != value) {
					_OTHERPAY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CIGARETTE_AMOUNT;
		/// <summary>
		/// 烟酒收入
		/// </summary>
		[DataMember]
		public Nullable<decimal> CIGARETTE_AMOUNT {
			get { return _CIGARETTE_AMOUNT; }
			set {
				if (_CIGARETTE_AMOUNT != value) {
					_CIGARETTE_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _DIFFERENT_AMOUNT;
		/// <summary>
		/// DIFFERENT_AMOUNT
		/// </summary>
		[DataMember]
		public Nullable<decimal> DIFFERENT_AMOUNT {
			get { return _DIFFERENT_AMOUNT; }
			set {
				if (_DIFFERENT_AMOUNT != value) {
					_DIFFERENT_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CORRECT_AMOUNT;
		/// <summary>
		/// 修正金额
		/// </summary>
		[DataMember]
		public Nullable<decimal> CORRECT_AMOUNT {
			get { return _CORRECT_AMOUNT; }
			set {
				if (_CORRECT_AMOUNT != value) {
					_CORRECT_AMOUNT = value;
				}
			}
		}
		/// <summary>
		/// Both state members are Nullable&lt;Int16&gt;. An int constant in the short range, such
		/// as 2, converts implicitly, but an int variable needs a cast such as (short)state before
		/// assignment.
		/// </summary>
		private Nullable<Int16> _BUSINESSPROJECTSPLIT_STATE;
		/// <summary>
		/// 统计状态1已统计2已结算
		/// </summary>
		[DataMember]
		public Nullable<Int16> BUSINESSPROJECTSPLIT_STATE {
			get { return _BUSINESSPROJECTSPLIT_STATE; }
			set {
				if (_BUSINESSPROJECTSPLIT_STATE != value) {
					_BUSINESSPROJECTSPLIT_STATE = value;
				}
			}
		}
		private Nullable<Int16> _SETTLEMENT_STATE;
		/// <summary>
		/// 结算状态
		/// </summary>
		[DataMember]
		public Nullable<Int16> SETTLEMENT_STATE {
			get { return _SETTLEMENT_STATE; }
			set {
				if (_SETTLEMENT_STATE != value) {
					_SETTLEMENT_STATE = value;
				}
			}
		}
		/// <summary>
		/// DateTime equality compares only ticks and ignores Kind. Assigning a UTC value with the
		/// same ticks as a stored local value keeps the stored one, together with its Kind.
		/// </summary>
		private Nullable<DateTime> _RECORD_DATE;
		/// <summary>
		/// RECORD_DATE
		/// </summary>
		[DataMember]
		public Nullable<DateTime> RECORD_DATE {
			get { return _RECORD_DATE; }
			set {
				if (_RECORD_DATE != value) {
					_RECORD_DATE = value;
				}
			}
		}
		/// <summary>
		/// The backing field _Date_Type is cased differently from its property. Only the property
		/// carries [DataMember], so the serialized member name is DATE_TYPE.
		/// </summary>
		private Nullable<Int32> _Date_Type;
		/// <summary>
		/// 统计周期类型
		/// </summary>
		[DataMember]
		public Nullable<Int32> DATE_TYPE {
			get { return _Date_Type; }
			set {
				if (_Date_Type != value) {
					_Date_Type = value;
				}
			}
		}
		/// <summary>
		/// The CUR-prefixed amounts are separate members from the cumulative ones such as
		/// ROYALTY_PRICE and TICKET_FEE. Nothing here adds the current values into the cumulative
		/// totals.
		/// </summary>
		private Nullable<decimal> _CURMOBILEPAY_AMOUNT;
		/// <summary>
		/// 当前手机支付
		/// </summary>
		[DataMember]
		public Nullable<decimal> CURMOBILEPAY_AMOUNT {
			get { return _CURMOBILEPAY_AMOUNT; }
			set {
				if (_CURMOBILEPAY_AMOUNT != value) {
					_CURMOBILEPAY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CURCASHPAY_AMOUNT;
		/// <summary>
		/// 当前现金支付
		/// </summary>
		[DataMember]
		public Nullable<decimal> CURCASHPAY_AMOUNT {
			get { return _CURCASHPAY_AMOUNT; }
			set {
				if (_CURCASHPAY_AMOUNT != value) {
					_CURCASHPAY_AMOUNT = value;
				}
			}
		}
		private Nullable<decimal> _CURROYALTY_PRICE;
		/// <summary>
		/// 当前提成应收-租户
		/// </summary>
		[DataMember]
		public Nullable<decimal> CURROYALTY_PRICE {
			get { return _CURROYALTY_PRICE; }
			set {
				if (_CURROYALTY_PRICE != value) {
					_CURROYALTY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _CURSUBROYALTY_PRICE;
		/// <summary>
		/// 当前提成应收-次租户
		/// </summary>
		[DataMember]
		public Nullable<decimal> CURSUBROYALTY_PRICE {
			get { return _CURSUBROYALTY_PRICE; }
			set {
				if (_CURSUBROYALTY_PRICE != value) {
					_CURSUBROYALTY_PRICE = value;
				}
			}
		}
		private Nullable<decimal> _CURTICKET_FEE;
		/// <summary>
		/// 当前管理费
		/// </summary>
		[DataMember]
		public Nullable<decimal> CURTICKET_FEE {
			get { return _CURTICKET_FEE; }
			set {
				if (_CURTICKET_FEE != value) {
					_CURTICKET_FEE = value;
				}
			}
		}

		private Nullable<Int32> _ShopRoyaltyId;
		/// <summary>
		/// 提成Id
		/// </summary>
		[DataMember]
		public Nullable<Int32> ShopRoyaltyId {
			get { return _ShopRoyaltyId; }
			set {
				if (_ShopRoyaltyId != value) {
					_ShopRoyaltyId = value;
				}
			}
		}

		/// <summary>
		/// The Nullable&lt;bool&gt; flags have three states. A test written as ShowAccount == true
		/// treats null as false, while ShowAccount != false treats it as true, so the chosen test
		/// decides what an unset flag means.
		/// </summary>
		private Nullable<bool> _ShowAccount;
		/// <summary>
		/// 显示预存款
		/// </summary>
		[DataMember]
		public Nullable<bool> ShowAccount {
			get { return _ShowAccount; }
			set {
				if (_ShowAccount != value) {
					_ShowAccount = value;
				}
			}
		}

		private Nullable<decimal> _ACCOUNT_AMOUNT;
		/// <summary>
		/// 预存款
		/// </summary>
		[DataMember]
		public Nullable<decimal> ACCOUNT_AMOUNT {
			get { return _ACCOUNT_AMOUNT; }
			set {
				if (_ACCOUNT_AMOUNT != value) {
					_ACCOUNT_AMOUNT = value;
				}
			}
		}

		/// <summary>
		/// ExpenseAmount and ExpenseList are independent. No code here sums the list into the
		/// amount, so the two can disagree.
		/// </summary>
		private Nullable<decimal> _ExpenseAmount;
		/// <summary>
		/// 货款扣费
		/// </summary>
		[DataMember]
		public Nullable<decimal> ExpenseAmount {
			get { return _ExpenseAmount; }
			set {
				if (_ExpenseAmount != value) {
					_ExpenseAmount = value;
				}
			}
		}

		private Nullable<bool> _CalcExpiredDays;
		/// <summary>
		/// 重算延期天数
		/// </summary>
		[DataMember]
		public Nullable<bool> CalcExpiredDays {
			get { return _CalcExpiredDays; }
			set {
				if (_CalcExpiredDays != value) {
					_CalcExpiredDays = value;
				}
			}
		}

		private Nullable<bool> _CalcAccumulate;
		/// <summary>
		/// 重算累计
		/// </summary>
		[DataMember]
		public Nullable<bool> CalcAccumulate {
			get { return _CalcAccumulate; }
			set {
				if (_CalcAccumulate != value) {
					_CalcAccumulate = value;
				}
			}
		}

		private Nullable<bool> _CompleteState;
		/// <summary>
		/// 是否完成
		/// </summary>
		[DataMember]
		public Nullable<bool> CompleteState {
			get { return _CompleteState; }
			set {
				if (_CompleteState != value) {
					_CompleteState = value;
				}
			}
		}

		/// <summary>
		/// The list setter compares references, so a different list with the same items still
		/// replaces the field, while the same list is kept. The caller's list itself is stored, not
		/// a copy, so a later Add or Remove through either reference changes what this object holds
		/// and serializes.
		/// </summary>
		private List<LabelValueModel> _ExpenseList;
		/// <summary>
		/// 货款扣费
		/// </summary>
		[DataMember]
		public List<LabelValueModel> ExpenseList {
			get { return _ExpenseList; }
			set {
				if (_ExpenseList != value) {
					_ExpenseList = value;
				}
			}
		}

		/// <summary>
		/// LogList follows the same reference rules. When it is missing from serialized input it
		/// stays null rather than empty, so it needs a null check before enumeration.
		/// </summary>
		private List<BusinessLogModel> _LogList;
		/// <summary>
		/// 变更历史
		/// </summary>
		[DataMember]
		public List<BusinessLogModel> LogList {
			get { return _LogList; }
			set {
				if (_LogList != value) {
					_LogList = value;
				}
			}
		}

		#endregion
	}
}
