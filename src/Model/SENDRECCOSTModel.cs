/*
 * Carries one monthly meal-cost record as a WCF data contract, with each [DataMember] property
 * wrapping a private nullable field. The staff-meal and reception-meal standards, counts and
 * amounts are independent doubles. Nothing here multiplies a standard by a count or checks an
 * amount against them, so any amount is whatever the caller sets. Setters assign only on change,
 * which leaves the same result as direct assignment.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	/// <summary>
	/// SENDRECCOST
	/// </summary>
	[DataContract]
	public class SENDRECCOSTModel
	{
		/// <summary>
		/// All fields start null. DataContractSerializer bypasses this constructor, and members
		/// missing from the input also stay null.
		/// </summary>
		public SENDRECCOSTModel()
		{}
		#region Model
		private int? _SENDRECCOST_ID;
		private int? _SERVERPART_ID;
		private int? _SERVERPARTSHOP_ID;
		private int? _CHECKRAWMATERIAL_ID;
		/// <summary>
		/// STATISTICS_MONTH is a free string with no format check, unlike OPERATE_DATE, which is
		/// typed as DateTime?.
		/// </summary>
		private string _STATISTICS_MONTH;
		private double? _TAX_DEDUCTION;
		private double? _STAFFMEAL_STANDARD;
		/// <summary>
		/// Counts such as ATTENDANCE_NUM and RECEPTION_NUM are double?, so fractional values are
		/// accepted as they are.
		/// </summary>
		private double? _ATTENDANCE_NUM;
		private double? _STAFFMEAL_AMOUNT;
		private double? _RECEPTIONMEAL_STANDARD;
		private double? _RECEPTION_NUM;
		private double? _RECEPTIONMEAL_AMOUNT;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
		private string _SENDRECCOST_DESC;
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int? SENDRECCOST_ID
		{
			set
			{
				if (_SENDRECCOST_ID != value)
				{
					_SENDRECCOST_ID = value;

				}
			}
			get { return _SENDRECCOST_ID; }
		}
		/// <summary>
		/// 商家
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
			get { return _SERVERPART_ID; }
		}
		/// <summary>
		/// 门店
		/// </summary>
		[DataMember]
		public int? SERVERPARTSHOP_ID
		{
			set
			{
				if (_SERVERPARTSHOP_ID != value)
				{
					_SERVERPARTSHOP_ID = value;

				}
			}
			get { return _SERVERPARTSHOP_ID; }
		}
		/// <summary>
		/// 原料
		/// </summary>
		[DataMember]
		public int? CHECKRAWMATERIAL_ID
		{
			set
			{
				if (_CHECKRAWMATERIAL_ID != value)
				{
					_CHECKRAWMATERIAL_ID = value;

				}
			}
			get { return _CHECKRAWMATERIAL_ID; }
		}
		/// <summary>
		/// 统计月份
		/// </summary>
		[DataMember]
		public string STATISTICS_MONTH
		{
			set
			{
				if (_STATISTICS_MONTH != value)
				{
					_STATISTICS_MONTH = value;

				}
			}
			get { return _STATISTICS_MONTH; }
		}
		/// <summary>
		/// 已提交税抵扣费用
		/// </summary>
		[DataMember]
		public double? TAX_DEDUCTION
		{
			set
			{
				if (_TAX_DEDUCTION != value)
				{
					_TAX_DEDUCTION = value;

				}
			}
			get { return _TAX_DEDUCTION; }
		}
		/// <summary>
		/// 员工餐执行标准
		/// </summary>
		[DataMember]
		public double? STAFFMEAL_STANDARD
		{
			set
			{
				if (_STAFFMEAL_STANDARD != value)
				{
					_STAFFMEAL_STANDARD = value;

				}
			}
			get { return _STAFFMEAL_STANDARD; }
		}
		/// <summary>
		/// 出勤天数
		/// </summary>
		[DataMember]
		public double? ATTENDANCE_NUM
		{
			set
			{
				if (_ATTENDANCE_NUM != value)
				{
					_ATTENDANCE_NUM = value;

				}
			}
			get { return _ATTENDANCE_NUM; }
		}
		/// <summary>
		/// 员工餐发生金额
		/// </summary>
		[DataMember]
		public double? STAFFMEAL_AMOUNT
		{
			set
			{
				if (_STAFFMEAL_AMOUNT != value)
				{
					_STAFFMEAL_AMOUNT = value;

				}
			}
			get { return _STAFFMEAL_AMOUNT; }
		}
		/// <summary>
		///  应酬餐执行标准
		/// </summary>
		[DataMember]
		public double? RECEPTIONMEAL_STANDARD
		{
			set
			{
				if (_RECEPTIONMEAL_STANDARD != value)
				{
					_RECEPTIONMEAL_STANDARD = value;

				}
			}
			get { return _RECEPTIONMEAL_STANDARD; }
		}
		/// <summary>
		/// 应酬总人数
		/// </summary>
		[DataMember]
		public double? RECEPTION_NUM
		{
			set
			{
				if (_RECEPTION_NUM != value)
				{
					_RECEPTION_NUM = value;

				}
			}
			get { return _RECEPTION_NUM; }
		}
		/// <summary>
		/// 应酬餐发生金额
		/// </summary>
		[DataMember]
		public double? RECEPTIONMEAL_AMOUNT
		{
			set
			{
				if (_RECEPTIONMEAL_AMOUNT != value)
				{
					_RECEPTIONMEAL_AMOUNT = value;

				}
			}
			get { return _RECEPTIONMEAL_AMOUNT; }
		}
		/// <summary>
		/// 申请人
		/// </summary>
		[DataMember]
		public int? STAFF_ID
		{
			set
			{
				// STAFF_ID and STAFF_NAME are set separately, and the class does not keep them in
				// step.
				if (_STAFF_ID != value)
				{
					_STAFF_ID = value;

				}
			}
			get { return _STAFF_ID; }
		}
		/// <summary>
		/// 申请人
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
			get { return _STAFF_NAME; }
		}
		/// <summary>
		/// 申请日期
		/// </summary>
		[DataMember]
		public DateTime? OPERATE_DATE
		{
			set
			{
				// DateTime equality compares ticks only and ignores Kind. A new value with the
				// same tick count but a different Kind (Utc against Local) therefore counts as no
				// change, and the old Kind is kept.
				if (_OPERATE_DATE != value)
				{
					_OPERATE_DATE = value;

				}
			}
			get { return _OPERATE_DATE; }
		}
		/// <summary>
		/// 说明
		/// </summary>
		[DataMember]
		public string SENDRECCOST_DESC
		{
			set
			{
				if (_SENDRECCOST_DESC != value)
				{
					_SENDRECCOST_DESC = value;

				}
			}
			get { return _SENDRECCOST_DESC; }
		}
		#endregion Model

	}
}
