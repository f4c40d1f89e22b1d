/*
 * Holds one sentence-analysis record as a data contract in which every property is a [DataMember]
 * over a private nullable field. Type, content, result and state sit beside the operator, the
 * operation date with its _Start and _End companions, the dialog code, the store and the rule ID.
 * No property depends on another and none needs a call order. As in the profit-contribution model,
 * each setter stores its value only when it differs from the current one.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// SENTENCEModel
	/// </summary>
	[DataContract]
	public class SENTENCEModel
	{
		#region Model
		private int? _SENTENCE_ID;
		private short? _SENTENCE_TYPE;
		private string _SENTENCE_CONTENT;
		private string _SENTENCE_RESULT;
		private short? _SENTENCE_STATE;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		/// <summary>
		/// OPERATE_DATE and its range companions are strings; the class neither parses them nor
		/// checks their order.
		/// </summary>
		private string _OPERATE_DATE;
		private string _OPERATE_DATE_Start;
		private string _OPERATE_DATE_End;
		private string _DIALOG_CODE;
		/// <summary>
		/// SERVERPART_ID and ANALYSISRULE_ID are strings here, while the profit-contribution model
		/// types SERVERPART_ID as int?, so values passed between the two models need conversion.
		/// </summary>
		private string _SERVERPART_ID;
        private string _ANALYSISRULE_ID;
		[DataMember]
		public int? SENTENCE_ID
		{
			set{ if(_SENTENCE_ID != value){ _SENTENCE_ID = value; }}
			get{return _SENTENCE_ID;}
		}
     
		/// <summary>
		/// 类型
		/// </summary>
		[DataMember]
		public short? SENTENCE_TYPE
		{
			set{ if(_SENTENCE_TYPE != value){ _SENTENCE_TYPE = value; }}
			get{return _SENTENCE_TYPE;}
		}
     
		/// <summary>
		/// 分析内容
		/// </summary>
		[DataMember]
		public string SENTENCE_CONTENT
		{
			// Equal content in a different string object leaves the stored instance in place,
			// since string != compares characters.
			set{ if(_SENTENCE_CONTENT != value){ _SENTENCE_CONTENT = value; }}
			get{return _SENTENCE_CONTENT;}
		}
     
		/// <summary>
		/// 分析结论
		/// </summary>
		[DataMember]
		public string SENTENCE_RESULT
		{
			set{ if(_SENTENCE_RESULT != value){ _SENTENCE_RESULT = value; }}
			get{return _SENTENCE_RESULT;}
		}
     
		/// <summary>
		/// 状态
		/// </summary>
		[DataMember]
		public short? SENTENCE_STATE
		{
			set{ if(_SENTENCE_STATE != value){ _SENTENCE_STATE = value; }}
			get{return _SENTENCE_STATE;}
		}
     
		/// <summary>
		/// 操作
		/// </summary>
		[DataMember]
		public int? STAFF_ID
		{
			set{ if(_STAFF_ID != value){ _STAFF_ID = value; }}
			get{return _STAFF_ID;}
		}
     
		[DataMember]
		public string STAFF_NAME
		{
			set{ if(_STAFF_NAME != value){ _STAFF_NAME = value; }}
			get{return _STAFF_NAME;}
		}
     
		/// <summary>
		/// 操作时间
		/// </summary>
		[DataMember]
		public string OPERATE_DATE
		{
			set{ if(_OPERATE_DATE != value){ _OPERATE_DATE = value; }}
			get{return _OPERATE_DATE;}
		}
		[DataMember]
		public string OPERATE_DATE_Start
		{
			set{ if(_OPERATE_DATE_Start != value){_OPERATE_DATE_Start = value;}}
			get{return _OPERATE_DATE_Start;}
		}
		[DataMember]
		public string OPERATE_DATE_End
		{
			set{ if(_OPERATE_DATE_End != value){_OPERATE_DATE_End = value;}}
			get{return _OPERATE_DATE_End;}
		}
		/// <summary>
		/// 绑定对话
		/// </summary>
		[DataMember]
		public string DIALOG_CODE
		{
			set{ if(_DIALOG_CODE != value){ _DIALOG_CODE = value; }}
			get{return _DIALOG_CODE;}
		}
     
		/// <summary>
		/// 分析门店
		/// </summary>
		[DataMember]
		public string SERVERPART_ID
		{
			set{ if(_SERVERPART_ID != value){ _SERVERPART_ID = value; }}
			get{return _SERVERPART_ID;}
		}
     
		/// <summary>
		/// 规则ID
		/// </summary>
		[DataMember]
		public string ANALYSISRULE_ID
		{
			set{ if(_ANALYSISRULE_ID != value){ _ANALYSISRULE_ID = value; }}
			get{return _ANALYSISRULE_ID;}
		}

		#endregion Model

	}
}
