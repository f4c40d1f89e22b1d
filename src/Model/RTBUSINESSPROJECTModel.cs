/*
 * Holds one link record that pairs a REGISTERCOMPACT_ID with a BUSINESSPROJECT_ID under its own
 * RTBUSINESSPROJECT_ID, exposed through three [DataMember] properties.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 注册协议，经营项目，商铺关系表
	///</summary>
	[DataContract]
	public partial class RTBUSINESSPROJECTModel 
	{
		#region Model
		/// <summary>
		/// All three ids are nullable and unchecked, so a record may lack either side of the link
		/// or repeat another record's pair.
		/// </summary>
		private int? _RTBUSINESSPROJECT_ID;
		private int? _REGISTERCOMPACT_ID;
		private int? _BUSINESSPROJECT_ID;
		[DataMember]
		public int? RTBUSINESSPROJECT_ID
		{
			set
			{
				if (_RTBUSINESSPROJECT_ID != value)
				{
					_RTBUSINESSPROJECT_ID = value;
				}
			}
			get{return _RTBUSINESSPROJECT_ID;}
		}
		[DataMember]
		public int? REGISTERCOMPACT_ID
		{
			set
			{
				if (_REGISTERCOMPACT_ID != value)
				{
					_REGISTERCOMPACT_ID = value;
				}
			}
			get{return _REGISTERCOMPACT_ID;}
		}
		[DataMember]
		public int? BUSINESSPROJECT_ID
		{
			set
			{
				if (_BUSINESSPROJECT_ID != value)
				{
					_BUSINESSPROJECT_ID = value;
				}
			}
			get{return _BUSINESSPROJECT_ID;}
		}
		#endregion Model

	}
}
