/*
 * Holds one deduction line of a manager performance examination as a plain data-contract object.
 * Each of the eleven private fields backs one public property marked DataMember, so
 * DataContractSerializer writes and reads every value under the property's name. EXAMINE_ID
 * matches EXAMINEModel.EXAMINE_ID in name and int? type. No method has to be called before
 * another.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;



namespace AlsaRen.Common.Model
{
	#region Model
	/// <summary>
	/// 经理人业绩考核结果明细表
	/// </summary>
    [DataContract]
	public class EXAMINEDETAILModel
	{
        /// <summary>
        /// Value-type fields are nullable, so a freshly built instance serializes every member as
        /// null until a caller sets it; no constructor supplies defaults.
        /// </summary>
        private int? _EXAMINEDETAIL_ID;
        private int? _EXAMINE_ID;
        private string _EXAMINE_POSITION;
        private string _EXAMINE_CONTENT;
        private double? _DEDUCTION_SCORE;
        private string _DEDUCTION_REASON;
        private string _EXAMINEDETAIL_URL;
        private string _EXAMINEDEAL_URL;
        private short? _EXAMINEDETAIL_STATE;
        private DateTime? _EXAMINEDETAIL_OPERATEDATE;
        private string _EXAMINEDETAIL_DESC;

		/// <summary>
		/// 主键
		/// </summary>
        [DataMember]
        public int? EXAMINEDETAIL_ID
		{
			get{ return _EXAMINEDETAIL_ID; }
			set
			{	
				// The guard compares before assigning, but it raises no event or flag, so its only
				// effect is the stored value. For int? the lifted != treats null and null as
				// equal, so assigning null to a null key is skipped.
				if(_EXAMINEDETAIL_ID != value)
				{
					_EXAMINEDETAIL_ID = value;
				}
			}
		}
		/// <summary>
		/// 考核外键
		/// </summary>
        [DataMember]
        public int? EXAMINE_ID
		{
			get{ return _EXAMINE_ID; }
			set
			{	
				if(_EXAMINE_ID != value)
				{
					_EXAMINE_ID = value;
				}
			}
		}
		/// <summary>
		/// 考核位置描述
		/// </summary>
        [DataMember]
        public string EXAMINE_POSITION
		{
			get{ return _EXAMINE_POSITION; }
			set
			{	
				if(_EXAMINE_POSITION != value)
				{
					_EXAMINE_POSITION = value;
				}
			}
		}
		/// <summary>
		/// 考核内容描述
		/// </summary>
        [DataMember]
        public string EXAMINE_CONTENT
		{
			get{ return _EXAMINE_CONTENT; }
			set
			{	
				if(_EXAMINE_CONTENT != value)
				{
					_EXAMINE_CONTENT = value;
				}
			}
		}
		/// <summary>
		/// 考核扣分
		/// </summary>
        [DataMember]
        public double? DEDUCTION_SCORE
		{
			get{ return _DEDUCTION_SCORE; }
			set
			{	
				// double.NaN compares unequal to itself, so storing NaN again still writes the
				// field; the stored result is NaN either way.
				if(_DEDUCTION_SCORE != value)
				{
					_DEDUCTION_SCORE = value;
				}
			}
		}
		/// <summary>
		/// 考核扣分原因
		/// </summary>
        [DataMember]
        public string DEDUCTION_REASON
		{
			get{ return _DEDUCTION_REASON; }
			set
			{	
				if(_DEDUCTION_REASON != value)
				{
					_DEDUCTION_REASON = value;
				}
			}
		}
		/// <summary>
		/// 考核证据
		/// </summary>
        [DataMember]
        public string EXAMINEDETAIL_URL
		{
			get{ return _EXAMINEDETAIL_URL; }
			set
			{	
				if(_EXAMINEDETAIL_URL != value)
				{
					_EXAMINEDETAIL_URL = value;
				}
			}
		}
		/// <summary>
		/// 考核处理证据
		/// </summary>
        [DataMember]
        public string EXAMINEDEAL_URL
		{
			get{ return _EXAMINEDEAL_URL; }
			set
			{	
				if(_EXAMINEDEAL_URL != value)
				{
					_EXAMINEDEAL_URL = value;
				}
			}
		}
		/// <summary>
		/// 考核明细状态-0正常显示/1禁用
		/// </summary>
        [DataMember]
        public short? EXAMINEDETAIL_STATE
		{
			get{ return _EXAMINEDETAIL_STATE; }
			set
			{	
				// Any short is accepted: assigning 2 stores 2, because the setter checks only for
				// inequality and not the 0/1 range given above.
				if(_EXAMINEDETAIL_STATE != value)
				{
					_EXAMINEDETAIL_STATE = value;
				}
			}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
        [DataMember]
        public DateTime? EXAMINEDETAIL_OPERATEDATE
		{
			get{ return _EXAMINEDETAIL_OPERATEDATE; }
			set
			{	
				// Unlike EXAMINEModel, which keeps EXAMINE_OPERATEDATE as a string, this date is a
				// nullable DateTime and is serialized in the serializer's date format.
				if(_EXAMINEDETAIL_OPERATEDATE != value)
				{
					_EXAMINEDETAIL_OPERATEDATE = value;
				}
			}
		}
		/// <summary>
		/// 备注
		/// </summary>
        [DataMember]
        public string EXAMINEDETAIL_DESC
		{
			get{ return _EXAMINEDETAIL_DESC; }
			set
			{	
				if(_EXAMINEDETAIL_DESC != value)
				{
					_EXAMINEDETAIL_DESC = value;
				}
			}
		}
		#endregion Model

	}
}
