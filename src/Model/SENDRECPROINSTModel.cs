/*
 * Represents one send/receive document header as a WCF data contract, with one [DataMember]
 * property over each private field. Besides single values it holds string companions: IDS lists
 * for keys, the TYPES and STATES groups, and the DATE_Start and DATE_End strings. These are stored
 * as opaque text, with no splitting, parsing or check against the matching single field. Source
 * and target locations are separate fields with no link between them, and the totals are plain
 * doubles that nothing here computes. Every setter assigns only when the value differs, which ends
 * in the same state as plain assignment.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	/// <summary>
	/// SENDRECPROINST
	/// </summary>
	[DataContract]
	public class SENDRECPROINSTModel
	{
		/// <summary>
		/// Fields begin null. Deserialization skips this constructor, so absent members also remain
		/// null.
		/// </summary>
		public SENDRECPROINSTModel()
		{}
		#region Model
		private int? _SENDRECPROINST_ID;
		private string _SENDRECPROINST_IDS;
		private string _SENDRECPROINST_CODE;
		private string _SENDRECPROINST_NAME;
		/// <summary>
		/// SENDRECPROINST_TYPE, SENDRECPROINST_STATE and DELIVER_TYPE are short? codes that accept
		/// null and any short value, including values not named in the summaries.
		/// </summary>
		private short? _SENDRECPROINST_TYPE;
		private string _SENDRECPROINST_TYPES;
		private int? _SERVERPART_ID;
		private string _SERVERPART_IDS;
		private int? _SERVERPARTSHOP_ID;
		private string _SERVERPARTSHOP_IDS;
		private int? _TARGETSERVERPART_ID;
		private int? _TARGETSHOP_ID;
		private int? _SUPPLIER_ID;
		private string _SUPPLIER_IDS;
		private string _SUPPLIER_NAME;
		private int? _PASSPORT_ID;
		private string _PASSPORT_NAME;
		private string _SENDRECPROINST_DATE;
		private string _SENDRECPROINST_DATE_Start;
		private string _SENDRECPROINST_DATE_End;
		/// <summary>
		/// Only the finish date is typed as DateTime?. The other dates, including EXPECTED_DATE,
		/// are strings, so sorting them sorts text rather than dates.
		/// </summary>
		private DateTime? _SENDRECPROINST_FINISHDATE;
		private short? _SENDRECPROINST_STATE;
		private string _SENDRECPROINST_STATES;
		private string _SENDRECPROINST_DESC;
		private double? _OPERATE_TOTALCOUNT;
		private double? _TOTAL_COUNT;
		private double? _TOTAL_TAXPRICE;
		private double? _TOTAL_PRICE;
		private short? _DELIVER_TYPE;
		private string _EXPECTED_DATE;
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int? SENDRECPROINST_ID
		{
			set
			{
				if (_SENDRECPROINST_ID != value)
				{
					_SENDRECPROINST_ID = value;

				}
			}
			get { return _SENDRECPROINST_ID; }
		}
		/// <summary>
		/// 主键Ids
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_IDS
		{
			set
			{
				if (_SENDRECPROINST_IDS != value)
				{
					_SENDRECPROINST_IDS = value;

				}
			}
			get { return _SENDRECPROINST_IDS; }
		}
		/// <summary>
		/// 编号
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_CODE
		{
			set
			{
				if (_SENDRECPROINST_CODE != value)
				{
					_SENDRECPROINST_CODE = value;

				}
			}
			get { return _SENDRECPROINST_CODE; }
		}
		/// <summary>
		/// 名称
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_NAME
		{
			set
			{
				if (_SENDRECPROINST_NAME != value)
				{
					_SENDRECPROINST_NAME = value;

				}
			}
			get { return _SENDRECPROINST_NAME; }
		}
		/// <summary>
		/// 类型 滑菜单产线领料 1 2出库单 3门店退货 4门店要货 5商家采购单
		/// </summary>
		[DataMember]
		public short? SENDRECPROINST_TYPE
		{
			set
			{
				// The short? test is lifted: a stored 2 and an incoming 2 skip the write, while
				// null and 2 trigger it, and the field matches value afterwards in every case.
				if (_SENDRECPROINST_TYPE != value)
				{
					_SENDRECPROINST_TYPE = value;

				}
			}
			get { return _SENDRECPROINST_TYPE; }
		}
		/// <summary>
		/// 类型组
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_TYPES
		{
			set
			{
				// SENDRECPROINST_TYPES is independent of SENDRECPROINST_TYPE, and setting one
				// leaves the other untouched.
				if (_SENDRECPROINST_TYPES != value)
				{
					_SENDRECPROINST_TYPES = value;

				}
			}
			get { return _SENDRECPROINST_TYPES; }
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
		/// 商家Ids
		/// </summary>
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
			get { return _SERVERPART_IDS; }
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
		/// 门店Ids
		/// </summary>
		[DataMember]
		public string SERVERPARTSHOP_IDS
		{
			set
			{
				if (_SERVERPARTSHOP_IDS != value)
				{
					_SERVERPARTSHOP_IDS = value;

				}
			}
			get { return _SERVERPARTSHOP_IDS; }
		}
		/// <summary>
		/// 对方商家
		/// </summary>
		[DataMember]
		public int? TARGETSERVERPART_ID
		{
			set
			{
				if (_TARGETSERVERPART_ID != value)
				{
					// TARGETSERVERPART_ID and TARGETSHOP_ID are stored apart from SERVERPART_ID
					// and SERVERPARTSHOP_ID, and nothing here requires them to differ or to be set
					// together.
					_TARGETSERVERPART_ID = value;

				}
			}
			get { return _TARGETSERVERPART_ID; }
		}
		/// <summary>
		/// 对方门店
		/// </summary>
		[DataMember]
		public int? TARGETSHOP_ID
		{
			set
			{
				if (_TARGETSHOP_ID != value)
				{
					_TARGETSHOP_ID = value;

				}
			}
			get { return _TARGETSHOP_ID; }
		}
		/// <summary>
		/// 供应商
		/// </summary>
		[DataMember]
		public int? SUPPLIER_ID
		{
			set
			{
				if (_SUPPLIER_ID != value)
				{
					_SUPPLIER_ID = value;

				}
			}
			get { return _SUPPLIER_ID; }
		}
		/// <summary>
		/// 供应商ids
		/// </summary>
		[DataMember]
		public string SUPPLIER_IDS
		{
			set
			{
				if (_SUPPLIER_IDS != value)
				{
					_SUPPLIER_IDS = value;

				}
			}
			get { return _SUPPLIER_IDS; }
		}
		/// <summary>
		/// 供应商名称
		/// </summary>
		[DataMember]
		public string SUPPLIER_NAME
		{
			set
			{
				if (_SUPPLIER_NAME != value)
				{
					_SUPPLIER_NAME = value;

				}
			}
			get { return _SUPPLIER_NAME; }
		}
		/// <summary>
		/// 经手人
		/// </summary>
		[DataMember]
		public int? PASSPORT_ID
		{
			set
			{
				if (_PASSPORT_ID != value)
				{
					_PASSPORT_ID = value;

				}
			}
			get { return _PASSPORT_ID; }
		}
		/// <summary>
		/// 经手人
		/// </summary>
		[DataMember]
		public string PASSPORT_NAME
		{
			set
			{
				if (_PASSPORT_NAME != value)
				{
					_PASSPORT_NAME = value;

				}
			}
			get { return _PASSPORT_NAME; }
		}
		/// <summary>
		/// 日单号
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_DATE
		{
			set
			{
				// SENDRECPROINST_DATE is a free string that has no tie in code to
				// SENDRECPROINST_DATE_Start or _End.
				if (_SENDRECPROINST_DATE != value)
				{
					_SENDRECPROINST_DATE = value;

				}
			}
			get { return _SENDRECPROINST_DATE; }
		}
		/// <summary>
		/// 日期开始
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_DATE_Start
		{
			set
			{
				if (_SENDRECPROINST_DATE_Start != value)
				{
					_SENDRECPROINST_DATE_Start = value;

				}
			}
			get { return _SENDRECPROINST_DATE_Start; }
		}
		/// <summary>
		/// 日期结尾
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_DATE_End
		{
			set
			{
				if (_SENDRECPROINST_DATE_End != value)
				{
					_SENDRECPROINST_DATE_End = value;

				}
			}
			get { return _SENDRECPROINST_DATE_End; }
		}
		/// <summary>
		/// 完成日期
		/// </summary>
		[DataMember]
		public DateTime? SENDRECPROINST_FINISHDATE
		{
			set
			{
				// DateTime equality compares ticks and ignores Kind. An incoming value with the
				// same ticks but another Kind is skipped, and the earlier Kind stays.
				if (_SENDRECPROINST_FINISHDATE != value)
				{
					_SENDRECPROINST_FINISHDATE = value;

				}
			}
			get { return _SENDRECPROINST_FINISHDATE; }
		}
		/// <summary>
		/// 状态
		/// </summary>
		[DataMember]
		public short? SENDRECPROINST_STATE
		{
			set
			{
				if (_SENDRECPROINST_STATE != value)
				{
					_SENDRECPROINST_STATE = value;

				}
			}
			get { return _SENDRECPROINST_STATE; }
		}
		/// <summary>
		/// 状态组
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_STATES
		{
			set
			{
				if (_SENDRECPROINST_STATES != value)
				{
					_SENDRECPROINST_STATES = value;

				}
			}
			get { return _SENDRECPROINST_STATES; }
		}
		/// <summary>
		/// 备注
		/// </summary>
		[DataMember]
		public string SENDRECPROINST_DESC
		{
			set
			{
				if (_SENDRECPROINST_DESC != value)
				{
					_SENDRECPROINST_DESC = value;

				}
			}
			get { return _SENDRECPROINST_DESC; }
		}
		/// <summary>
		/// 操作总数量
		/// </summary>
		[DataMember]
		public double? OPERATE_TOTALCOUNT
		{
			set
			{
				// OPERATE_TOTALCOUNT and TOTAL_COUNT are independent, and neither is derived from
				// the other or from any line items here.
				if (_OPERATE_TOTALCOUNT != value)
				{
					_OPERATE_TOTALCOUNT = value;

				}
			}
			get { return _OPERATE_TOTALCOUNT; }
		}
		/// <summary>
		/// 合计数量
		/// </summary>
		[DataMember]
		public double? TOTAL_COUNT
		{
			set
			{
				if (_TOTAL_COUNT != value)
				{
					_TOTAL_COUNT = value;

				}
			}
			get { return _TOTAL_COUNT; }
		}
		/// <summary>
		/// 合计税额
		/// </summary>
		[DataMember]
		public double? TOTAL_TAXPRICE
		{
			set
			{
				// The != test on double? is exact: a stored 0.3 and an incoming 0.1 + 0.2
				// (0.30000000000000004) count as different, and the new value is written.
				if (_TOTAL_TAXPRICE != value)
				{
					_TOTAL_TAXPRICE = value;

				}
			}
			get { return _TOTAL_TAXPRICE; }
		}
		/// <summary>
		/// 合计金额
		/// </summary>
		[DataMember]
		public double? TOTAL_PRICE
		{
			set
			{
				if (_TOTAL_PRICE != value)
				{
					_TOTAL_PRICE = value;

				}
			}
			get { return _TOTAL_PRICE; }
		}
		/// <summary>
		/// 配送类型
		/// </summary>
		[DataMember]
		public short? DELIVER_TYPE
		{
			set
			{
				if (_DELIVER_TYPE != value)
				{
					_DELIVER_TYPE = value;

				}
			}
			get { return _DELIVER_TYPE; }
		}
		/// <summary>
		/// 预计日期
		/// </summary>
		[DataMember]
		public string EXPECTED_DATE
		{
			set
			{
				// EXPECTED_DATE is stored as given, with no date parsing or validation.
				if (_EXPECTED_DATE != value)
				{
					_EXPECTED_DATE = value;

				}
			}
			get { return _EXPECTED_DATE; }
		}
		#endregion Model

	}
}
