/*
 * Declares two data contract shapes for role and approval configuration. APPROVALROUTEModel
 * describes one approval route with its current and next state, operation type, approvers and
 * linked system role ids. SynchroDetailListModel pairs one system role id with the user-role
 * records to sync for it. Neither type computes or validates anything.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 模板中心-审批流程
	/// </summary>
	[DataContract]
	public class APPROVALROUTEModel
	{
		/// <summary>
		/// This empty public constructor is not run when DataContractSerializer deserializes an
		/// instance. As a result, the SYSTEMROLEIDS initializer below does not run in that case
		/// either.
		/// </summary>
		public APPROVALROUTEModel()
		{ }
		#region Model
		private int? _APPROVALROUTE_ID;
		private int? _USER_PATTERN;
		private string _APPROVALROUTE_NAME;
		private int? _APPROVALROUTE_STATE;
		/// <summary>
		/// APPROVALROUTE_STATE and OPERATION_TYPE each have an independent string twin for sets of
		/// values, and nothing keeps a single code and its set consistent.
		/// </summary>
		private string _APPROVALROUTE_STATES;
		private int? _OPERATION_TYPE;
		private string _OPERATION_TYPES;
		private string _APPROVALSTAFF_ID;
		private int? _NEXT_STATE;
		private int? _APPROVALROUTE_VALID;
		private DateTime? _RECORD_DATE;
		/// <summary>
		/// 主键
		/// </summary>
		[DataMember]
		public int? APPROVALROUTE_ID
		{
			set
			{
				if (this._APPROVALROUTE_ID != value)
				{
					this._APPROVALROUTE_ID = value;
				}
			}
			get { return this._APPROVALROUTE_ID; }
		}
		/// <summary>
		/// 用户模式
		/// </summary>
		[DataMember]
		public int? USER_PATTERN
		{
			set
			{
				if (this._USER_PATTERN != value)
				{
					this._USER_PATTERN = value;
				}
			}
			get { return this._USER_PATTERN; }
		}
		/// <summary>
		/// 审批流程名称
		/// </summary>
		[DataMember]
		public string APPROVALROUTE_NAME
		{
			set
			{
				if (this._APPROVALROUTE_NAME != value)
				{
					this._APPROVALROUTE_NAME = value;
				}
			}
			get { return this._APPROVALROUTE_NAME; }
		}
		/// <summary>
		/// 当前状态
		/// </summary>
		[DataMember]
		public int? APPROVALROUTE_STATE
		{
			set
			{
				if (this._APPROVALROUTE_STATE != value)
				{
					this._APPROVALROUTE_STATE = value;
				}
			}
			get { return this._APPROVALROUTE_STATE; }
		}
		/// <summary>
		/// 流程状态集合
		/// </summary>
		[DataMember]
		public string APPROVALROUTE_STATES
		{
			set
			{
				if (this._APPROVALROUTE_STATES != value)
				{
					this._APPROVALROUTE_STATES = value;
				}
			}
			get { return this._APPROVALROUTE_STATES; }
		}
		/// <summary>
		/// 操作类型
		/// </summary>
		[DataMember]
		public int? OPERATION_TYPE
		{
			set
			{
				if (this._OPERATION_TYPE != value)
				{
					this._OPERATION_TYPE = value;
				}
			}
			get { return this._OPERATION_TYPE; }
		}
		/// <summary>
		/// 操作类型集合
		/// </summary>
		[DataMember]
		public string OPERATION_TYPES
		{
			set
			{
				if (this._OPERATION_TYPES != value)
				{
					this._OPERATION_TYPES = value;
				}
			}
			get { return this._OPERATION_TYPES; }
		}
		/// <summary>
		/// 审批人ID
		/// </summary>
		[DataMember]
		public string APPROVALSTAFF_ID
		{
			set
			{
				if (this._APPROVALSTAFF_ID != value)
				{
					this._APPROVALSTAFF_ID = value;
				}
			}
			get { return this._APPROVALSTAFF_ID; }
		}
		/// <summary>
		/// 审批人姓名
		/// </summary>
		[DataMember]
		public string APPROVALSTAFF_NAME
		{
			// Unlike its neighbours, this is an auto-property with no equality guard and no
			// private backing field. The name is set independently of APPROVALSTAFF_ID, so the two
			// can disagree.
			set;
			get;
		}
		/// <summary>
		/// 下一流程状态
		/// </summary>
		[DataMember]
		public int? NEXT_STATE
		{
			set
			{
				if (this._NEXT_STATE != value)
				{
					this._NEXT_STATE = value;
				}
			}
			get { return this._NEXT_STATE; }
		}
		/// <summary>
		/// 状态[0 无效 1 有效]
		/// </summary>
		[DataMember]
		public int? APPROVALROUTE_VALID
		{
			set
			{
				if (this._APPROVALROUTE_VALID != value)
				{
					this._APPROVALROUTE_VALID = value;
				}
			}
			get { return this._APPROVALROUTE_VALID; }
		}
		/// <summary>
		/// 录入时间
		/// </summary>
		[DataMember]
		public DateTime? RECORD_DATE
		{
			set
			{
				if (this._RECORD_DATE != value)
				{
					this._RECORD_DATE = value;
				}
			}
			get { return this._RECORD_DATE; }
		}
		#endregion Model
		[DataMember]
		public List<USERModel> UserList { get; set; }
		/// <summary>
		/// The list starts empty on a new instance, so callers can Add without a null check. A
		/// deserialized instance that lacks this element keeps null, because the constructor and
		/// initializer are skipped. UserList above has no initializer at all.
		/// </summary>
		[DataMember]
		public List<int> SYSTEMROLEIDS { get; set; } = new List<int>();
	}
	/// <summary>
	/// 权限中心-系统角色用户同步模型
	/// </summary>
	[DataContract]
	public class SynchroDetailListModel
	{
		/// <summary>
		/// DetailList likewise starts empty only when this constructor runs. SYSTEMROLE_ID is a
		/// non-nullable int, so a role id that was never set reads as 0.
		/// </summary>
		public SynchroDetailListModel()
		{ }
		#region Model
		/// <summary>
		/// 系统角色ID
		/// </summary>
		[DataMember]
		public int SYSTEMROLE_ID { get; set; }
		/// <summary>
		/// 同步数据详情
		/// </summary>
		[DataMember]
		public List<USERSYSTEMROLEModel> DetailList { get; set; } = new List<USERSYSTEMROLEModel>();

		#endregion Model
	}
}
