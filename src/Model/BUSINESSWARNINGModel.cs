/*
 * Carries one row of business-warning figures for a service area or shop and month as a data
 * contract. The row holds revenue and vehicle values with their year-on-year and period-on-period
 * comparisons, warning-day counts and a record date. Every public property wraps a private
 * nullable field and is marked [DataMember], so the serializer reads and writes through these
 * properties. A null means no value was supplied. The class computes nothing; growth, rate and
 * difference values arrive already filled in.
 */
using AlsaRen.Common;
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// [DataContract] makes serialization opt-in: only members with [DataMember] are written. With
	/// no Name arguments the wire names equal the property names, so renaming a property changes
	/// the serialized contract.
	/// </summary>
	[DataContract]
	public class BUSINESSWARNINGModel
	{
		#region Model
		/// <summary>
		/// Every backing field is nullable or a reference type and none gets a default, so a
		/// freshly created model serializes with every member null.
		/// </summary>
		private int? _BUSINESSWARNING_ID;
		private int? _SERVERPART_ID;
		private string _SERVERPART_IDS;
		private string _SERVERPART_NAME;
		/// <summary>
		/// SERVERPARTSHOP_ID is held as a string, unlike the int? SERVERPART_ID, so it can carry
		/// text that is not a single number; nothing here parses it.
		/// </summary>
		private string _SERVERPARTSHOP_ID;
		private string _SERVERPARTSHOP_IDS;
		private string _SERVERPARTSHOP_NAME;
		private int? _STATISTICS_MONTH;
		/// <summary>
		/// Revenue and vehicle figures use double?, so sums and rates keep binary floating-point
		/// rounding, unlike the decimal? money members of BANKACCOUNTVERIFYModel.
		/// </summary>
		private double? _REVENUE_AMOUNT;
		private double? _REVENUE_AMOUNT_YOY;
		private double? _REVENUE_INCREASE_YOY;
		private double? _REVENUE_INCRATE_YOY;
		private double? _REVENUE_AMOUNT_QOQ;
		private double? _REVENUE_INCREASE_QOQ;
		private double? _REVENUE_INCRATE_QOQ;
		private double? _VEHICLE_COUNT;
		private double? _VEHICLE_COUNT_YOY;
		private double? _VEHICLE_INCREASE_YOY;
		private double? _VEHICLE_INCRATE_YOY;
		private double? _VEHICLE_COUNT_QOQ;
		private double? _VEHICLE_INCREASE_QOQ;
		private double? _VEHICLE_INCRATE_QOQ;
		private double? _INCREASE_DIFF;
		private int? _WARING_VUSPD;
		private int? _WARING_VUSHD;
		private int? _WARING_VURU;
		private int? _WARING_VDRD;
		private DateTime? _RECORD_DATE;
		private int? _DATATYPE;
		private string _DATATYPES;
		/// <summary>
		/// ID_
		/// </summary>
		[DataMember]
		public int? BUSINESSWARNING_ID
		{
			// Every property here follows this setter pattern: lifted != is true when exactly one
			// side is null or both hold different numbers. For example, with 7 stored, setting 7
			// writes nothing, while setting null stores null. No change event is raised, so the
			// skipped write has no visible effect.
			set
			{
				if (this._BUSINESSWARNING_ID != value)
				{
					this._BUSINESSWARNING_ID = value;
				}
			}
			get { return _BUSINESSWARNING_ID; }
		}
		/// <summary>
		/// 服务区ID_
		/// </summary>
		[DataMember]
		public int? SERVERPART_ID
		{
			set
			{
				if (this._SERVERPART_ID != value)
				{
					this._SERVERPART_ID = value;
				}
			}
			get { return _SERVERPART_ID; }
		}
		/// <summary>
		/// 服务区ID串
		/// </summary>
		[DataMember]
		public string SERVERPART_IDS
		{
			set
			{
				// For strings, != compares contents ordinally, so an equal string from a different
				// instance is not stored and the old reference is kept.
				if (this._SERVERPART_IDS != value)
				{
					this._SERVERPART_IDS = value;
				}
			}
			get { return _SERVERPART_IDS; }
		}
		/// <summary>
		/// 服务区名称
		/// </summary>
		[DataMember]
		public string SERVERPART_NAME
		{
			set
			{
				if (this._SERVERPART_NAME != value)
				{
					this._SERVERPART_NAME = value;
				}
			}
			get { return _SERVERPART_NAME; }
		}
		/// <summary>
		/// 服务区商铺ID_
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_ID
		{
			set
			{
				if (this._SERVERPARTSHOP_ID != value)
				{
					this._SERVERPARTSHOP_ID = value;
				}
			}
			get { return _SERVERPARTSHOP_ID; }
		}
		/// <summary>
		/// 服务区商铺ID_
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_IDS
		{
			set
			{
				if (this._SERVERPARTSHOP_IDS != value)
				{
					this._SERVERPARTSHOP_IDS = value;
				}
			}
			get { return _SERVERPARTSHOP_IDS; }
		}
		/// <summary>
		/// 服务区商铺名称
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_NAME
		{
			set
			{
				if (this._SERVERPARTSHOP_NAME != value)
				{
					this._SERVERPARTSHOP_NAME = value;
				}
			}
			get { return _SERVERPARTSHOP_NAME; }
		}
		/// <summary>
		/// 统计月份
		/// </summary>
		[DataMember]
		public int? STATISTICS_MONTH
		{
			set
			{
				if (this._STATISTICS_MONTH != value)
				{
					this._STATISTICS_MONTH = value;
				}
			}
			get { return _STATISTICS_MONTH; }
		}
		/// <summary>
		/// 金额收入
		/// </summary>
		[DataMember]
		public double? REVENUE_AMOUNT
		{
			set
			{
				// Setting 100.0 over a stored 100.0 skips the write, but NaN never equals itself,
				// so assigning NaN writes every time.
				if (this._REVENUE_AMOUNT != value)
				{
					this._REVENUE_AMOUNT = value;
				}
			}
			get { return _REVENUE_AMOUNT; }
		}
		/// <summary>
		/// 同比金额
		/// </summary>
		[DataMember]
		public double? REVENUE_AMOUNT_YOY
		{
			set
			{
				if (this._REVENUE_AMOUNT_YOY != value)
				{
					this._REVENUE_AMOUNT_YOY = value;
				}
			}
			get { return _REVENUE_AMOUNT_YOY; }
		}
		/// <summary>
		/// 同比金额增长：
		/// </summary>
		[DataMember]
		public double? REVENUE_INCREASE_YOY
		{
			set
			{
				if (this._REVENUE_INCREASE_YOY != value)
				{
					this._REVENUE_INCREASE_YOY = value;
				}
			}
			get { return _REVENUE_INCREASE_YOY; }
		}
		/// <summary>
		/// 同比增长率：
		/// </summary>
		[DataMember]
		public double? REVENUE_INCRATE_YOY
		{
			set
			{
				// No range check is made; a rate is stored as supplied, so its scale is fixed by
				// whoever fills the model.
				if (this._REVENUE_INCRATE_YOY != value)
				{
					this._REVENUE_INCRATE_YOY = value;
				}
			}
			get { return _REVENUE_INCRATE_YOY; }
		}
		/// <summary>
		/// 环比金额
		/// </summary>
		[DataMember]
		public double? REVENUE_AMOUNT_QOQ
		{
			set
			{
				if (this._REVENUE_AMOUNT_QOQ != value)
				{
					this._REVENUE_AMOUNT_QOQ = value;
				}
			}
			get { return _REVENUE_AMOUNT_QOQ; }
		}
		/// <summary>
		/// 环比金额增长：
		/// </summary>
		[DataMember]
		public double? REVENUE_INCREASE_QOQ
		{
			set
			{
				if (this._REVENUE_INCREASE_QOQ != value)
				{
					this._REVENUE_INCREASE_QOQ = value;
				}
			}
			get { return _REVENUE_INCREASE_QOQ; }
		}
		/// <summary>
		/// 环比增长率：
		/// </summary>
		[DataMember]
		public double? REVENUE_INCRATE_QOQ
		{
			set
			{
				if (this._REVENUE_INCRATE_QOQ != value)
				{
					this._REVENUE_INCRATE_QOQ = value;
				}
			}
			get { return _REVENUE_INCRATE_QOQ; }
		}
		/// <summary>
		/// 数量收入：
		/// </summary>
		[DataMember]
		public double? VEHICLE_COUNT
		{
			set
			{
				if (this._VEHICLE_COUNT != value)
				{
					this._VEHICLE_COUNT = value;
				}
			}
			get { return _VEHICLE_COUNT; }
		}
		/// <summary>
		/// 同比数量
		/// </summary>
		[DataMember]
		public double? VEHICLE_COUNT_YOY
		{
			set
			{
				if (this._VEHICLE_COUNT_YOY != value)
				{
					this._VEHICLE_COUNT_YOY = value;
				}
			}
			get { return _VEHICLE_COUNT_YOY; }
		}
		/// <summary>
		/// 同比数量增长：
		/// </summary>
		[DataMember]
		public double? VEHICLE_INCREASE_YOY
		{
			set
			{
				if (this._VEHICLE_INCREASE_YOY != value)
				{
					this._VEHICLE_INCREASE_YOY = value;
				}
			}
			get { return _VEHICLE_INCREASE_YOY; }
		}
		/// <summary>
		/// 同比增长率：
		/// </summary>
		[DataMember]
		public double? VEHICLE_INCRATE_YOY
		{
			set
			{
				if (this._VEHICLE_INCRATE_YOY != value)
				{
					this._VEHICLE_INCRATE_YOY = value;
				}
			}
			get { return _VEHICLE_INCRATE_YOY; }
		}
		/// <summary>
		/// 环比数量
		/// </summary>
		[DataMember]
		public double? VEHICLE_COUNT_QOQ
		{
			set
			{
				if (this._VEHICLE_COUNT_QOQ != value)
				{
					this._VEHICLE_COUNT_QOQ = value;
				}
			}
			get { return _VEHICLE_COUNT_QOQ; }
		}
		/// <summary>
		/// 环比数量增长
		/// </summary>
		[DataMember]
		public double? VEHICLE_INCREASE_QOQ
		{
			set
			{
				if (this._VEHICLE_INCREASE_QOQ != value)
				{
					this._VEHICLE_INCREASE_QOQ = value;
				}
			}
			get { return _VEHICLE_INCREASE_QOQ; }
		}
		/// <summary>
		/// 环比增长率：
		/// </summary>
		[DataMember]
		public double? VEHICLE_INCRATE_QOQ
		{
			set
			{
				if (this._VEHICLE_INCRATE_QOQ != value)
				{
					this._VEHICLE_INCRATE_QOQ = value;
				}
			}
			get { return _VEHICLE_INCRATE_QOQ; }
		}
		/// <summary>
		/// 业绩差异
		/// </summary>
		[DataMember]
		public double? INCREASE_DIFF
		{
			// The value is taken as given; it is not derived from the YOY or QOQ members and does
			// not follow them when they change.
			set
			{
				if (this._INCREASE_DIFF != value)
				{
					this._INCREASE_DIFF = value;
				}
			}
			get { return _INCREASE_DIFF; }
		}
		/// <summary>
		/// 预警天数车速降低
		/// </summary>
		[DataMember]
		public int? WARING_VUSPD
		{
			// The warning-day counts accept any int, negatives included, and nothing here ties
			// them to STATISTICS_MONTH.
			set
			{
				if (this._WARING_VUSPD != value)
				{
					this._WARING_VUSPD = value;
				}
			}
			get { return _WARING_VUSPD; }
		}
		/// <summary>
		/// 预警天数
		/// </summary>
		[DataMember]
		public int? WARING_VUSHD
		{
			set
			{
				if (this._WARING_VUSHD != value)
				{
					this._WARING_VUSHD = value;
				}
			}
			get { return _WARING_VUSHD; }
		}
		/// <summary>
		/// 预警天数
		/// </summary>
		[DataMember]
		public int? WARING_VURU
		{
			set
			{
				if (this._WARING_VURU != value)
				{
					this._WARING_VURU = value;
				}
			}
			get { return _WARING_VURU; }
		}
		/// <summary>
		/// 预警天数
		/// </summary>
		[DataMember]
		public int? WARING_VDRD
		{
			set
			{
				if (this._WARING_VDRD != value)
				{
					this._WARING_VDRD = value;
				}
			}
			get { return _WARING_VDRD; }
		}
		/// <summary>
		/// RECORD_DATE_
		/// </summary>
		[DataMember]
		public DateTime? RECORD_DATE
		{
			set
			{
				// DateTime equality compares ticks only, so a value with the same ticks but a
				// different Kind is skipped and the stored Kind stays.
				if (this._RECORD_DATE != value)
				{
					this._RECORD_DATE = value;
				}
			}
			get { return _RECORD_DATE; }
		}
		/// <summary>
		/// DATATYPE and DATATYPES are an int? and a string with no link kept between them; setting
		/// one leaves the other unchanged.
		/// </summary>
		[DataMember]
		public int? DATATYPE
		{
			set
			{
				if (this._DATATYPE != value)
				{
					this._DATATYPE = value;
				}
			}
			get { return _DATATYPE; }
		}
		[DataMember]
		public string DATATYPES
		{
			set
			{
				if (this._DATATYPES != value)
				{
					this._DATATYPES = value;
				}
			}
			get { return _DATATYPES; }
		}
		#endregion Model
	}
}
