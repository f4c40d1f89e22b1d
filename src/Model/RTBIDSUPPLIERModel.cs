/*
 * Holds one record carrying a bid ID, a supplier ID, a state and an operate date as a data
 * contract. Its setters store a value only when it differs from the current one. RTBID_SUPPLIER_ID
 * is int? while RTBID_SUPPLIER_IDS is a string, and nothing here keeps them in step.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// RTBIDSUPPLIER:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[DataContract]
	public class RTBIDSUPPLIERModel
	{
		#region Model

		private int? _RTBID_SUPPLIER_ID;
		private string _RTBID_SUPPLIER_IDS;
		private int? _BID_ID;
		private int? _SUPPLIER_ID;
		private int? _RTBID_SUPPLIER_STATE;
		/// <summary>
		/// The operate date is a string, not DateTime?, so it is neither parsed nor serialized as
		/// xs:dateTime.
		/// </summary>
		private string _RTBID_SUPPLIER_OPERATEDATE;

		[DataMember]
		public int? RTBID_SUPPLIER_ID
		{
			set
			{
				if (this._RTBID_SUPPLIER_ID != value)
				{
					this._RTBID_SUPPLIER_ID = value;
				}
			}
			get { return _RTBID_SUPPLIER_ID; }
		} 

		[DataMember]
		public string RTBID_SUPPLIER_IDS
		{
			set
			{
				if (this._RTBID_SUPPLIER_IDS != value)
				{
					this._RTBID_SUPPLIER_IDS = value;
				}
			}
			get { return _RTBID_SUPPLIER_IDS; }
		} 

		[DataMember]
		public int? BID_ID
		{
			set
			{
				if (this._BID_ID != value)
				{
					this._BID_ID = value;
				}
			}
			get { return _BID_ID; }
		} 

		[DataMember]
		public int? SUPPLIER_ID
		{
			set
			{
				if (this._SUPPLIER_ID != value)
				{
					this._SUPPLIER_ID = value;
				}
			}
			get { return _SUPPLIER_ID; }
		} 

		[DataMember]
		public int? RTBID_SUPPLIER_STATE
		{
			set
			{
				if (this._RTBID_SUPPLIER_STATE != value)
				{
					this._RTBID_SUPPLIER_STATE = value;
				}
			}
			get { return _RTBID_SUPPLIER_STATE; }
		} 

		[DataMember]
		public string RTBID_SUPPLIER_OPERATEDATE
		{
			set
			{
				if (this._RTBID_SUPPLIER_OPERATEDATE != value)
				{
					this._RTBID_SUPPLIER_OPERATEDATE = value;
				}
			}
			get { return _RTBID_SUPPLIER_OPERATEDATE; }
		} 
		#endregion Model
	}
}
