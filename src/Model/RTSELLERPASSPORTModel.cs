/*
 * Holds one record tying a seller, a user and a warehouse to an owner unit as a data contract. Its
 * setters store a value only when it differs from the current one. Nothing is validated or
 * cross-checked: names and IDs are set independently, so SELLER_NAME can disagree with SELLER_ID.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// RTSELLERPASSPORT:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[DataContract]
	public class RTSELLERPASSPORTModel
	{
		#region Model

		private int? _RTSELLERPASSPORT_ID;
		private int? _SELLER_ID;
		private string _SELLER_NAME;
		/// <summary>
		/// USER_ID is int? and USER_IDS is a string; the class keeps them apart and never derives
		/// one from the other.
		/// </summary>
		private int? _USER_ID;
		private string _USER_IDS;
		private string _USER_NAME;
		/// <summary>
		/// WAREHOUSE_ID is a string here, while GOODSDELIVERModel types its WAREHOUSE_ID as int?,
		/// so copying between the two needs an explicit conversion. An empty or non-numeric string
		/// has no int form.
		/// </summary>
		private string _WAREHOUSE_ID;
		private string _WAREHOUSE_IDS;
		private string _WAREHOUSE_NAME;
		/// <summary>
		/// STATE is short?, so incoming values outside -32768..32767 fail to deserialize.
		/// </summary>
		private short? _STATE;
		private int? _OWNERUNIT_ID;
		private string _OWNERUNIT_NAME;
		/// <summary>
		/// PROVINCE_UNIT is an int? held beside OWNERUNIT_ID; no rule in this class links the two.
		/// </summary>
		private int? _PROVINCE_UNIT;
		private string _RTSELLERPASSPORT_DESC;

		[DataMember]
		public int? RTSELLERPASSPORT_ID
		{
			set
			{
				if (this._RTSELLERPASSPORT_ID != value)
				{
					this._RTSELLERPASSPORT_ID = value;
				}
			}
			get { return _RTSELLERPASSPORT_ID; }
		} 

		[DataMember]
		public int? SELLER_ID
		{
			set
			{
				if (this._SELLER_ID != value)
				{
					this._SELLER_ID = value;
				}
			}
			get { return _SELLER_ID; }
		} 

		[DataMember]
		public string SELLER_NAME
		{
			set
			{
				if (this._SELLER_NAME != value)
				{
					this._SELLER_NAME = value;
				}
			}
			get { return _SELLER_NAME; }
		} 

		[DataMember]
		public int? USER_ID
		{
			set
			{
				if (this._USER_ID != value)
				{
					this._USER_ID = value;
				}
			}
			get { return _USER_ID; }
		} 

		[DataMember]
		public string USER_IDS
		{
			set
			{
				if (this._USER_IDS != value)
				{
					this._USER_IDS = value;
				}
			}
			get { return _USER_IDS; }
		} 

		[DataMember]
		public string USER_NAME
		{
			set
			{
				if (this._USER_NAME != value)
				{
					this._USER_NAME = value;
				}
			}
			get { return _USER_NAME; }
		} 

		[DataMember]
		public string WAREHOUSE_ID
		{
			set
			{
				if (this._WAREHOUSE_ID != value)
				{
					this._WAREHOUSE_ID = value;
				}
			}
			get { return _WAREHOUSE_ID; }
		} 

		[DataMember]
		public string WAREHOUSE_IDS
		{
			set
			{
				if (this._WAREHOUSE_IDS != value)
				{
					this._WAREHOUSE_IDS = value;
				}
			}
			get { return _WAREHOUSE_IDS; }
		} 

		[DataMember]
		public string WAREHOUSE_NAME
		{
			set
			{
				if (this._WAREHOUSE_NAME != value)
				{
					this._WAREHOUSE_NAME = value;
				}
			}
			get { return _WAREHOUSE_NAME; }
		} 

		[DataMember]
		public short? STATE
		{
			set
			{
				// As in every setter here, null set over null is skipped, and null set over 7
				// clears the field.
				if (this._STATE != value)
				{
					this._STATE = value;
				}
			}
			get { return _STATE; }
		} 

		[DataMember]
		public int? OWNERUNIT_ID
		{
			set
			{
				if (this._OWNERUNIT_ID != value)
				{
					this._OWNERUNIT_ID = value;
				}
			}
			get { return _OWNERUNIT_ID; }
		} 

		[DataMember]
		public string OWNERUNIT_NAME
		{
			set
			{
				if (this._OWNERUNIT_NAME != value)
				{
					this._OWNERUNIT_NAME = value;
				}
			}
			get { return _OWNERUNIT_NAME; }
		} 

		[DataMember]
		public int? PROVINCE_UNIT
		{
			set
			{
				if (this._PROVINCE_UNIT != value)
				{
					this._PROVINCE_UNIT = value;
				}
			}
			get { return _PROVINCE_UNIT; }
		} 

		[DataMember]
		public string RTSELLERPASSPORT_DESC
		{
			set
			{
				if (this._RTSELLERPASSPORT_DESC != value)
				{
					this._RTSELLERPASSPORT_DESC = value;
				}
			}
			get { return _RTSELLERPASSPORT_DESC; }
		} 

		#endregion Model
	}
}
