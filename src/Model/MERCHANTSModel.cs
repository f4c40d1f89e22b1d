/*
 * Represents one merchant record for data-contract serialization: [DataContract] on the class and
 * [DataMember] on each of the 23 properties mean those properties, not the private fields, make up
 * the serialized form. Every property wraps its own backing field with a setter that writes only
 * when the value differs. Nothing here validates, formats or relates one field to another.
 */
using System;
using System.Data.OracleClient;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
		/// <summary>
		/// MERCHANTSModel object for table MERCHANTS.
		/// 
		/// </summary>
		[DataContract]
		public class MERCHANTSModel
		{
			#region

			/// <summary>
			/// Numeric codes and keys are nullable, so an unset one serializes as a null member
			/// rather than 0.
			/// </summary>
			private int? _MERCHANTS_ID;
			private int? _PROVINCE_CODE;
			private int? _MERCHANTS_CATEGORY;
			private string _MERCHANTS_TYPE;
			private int? _MERCHANTS_NATURE;
			private string _MERCHANTS_CODE;
			private string _MERCHANTS_NAME;
			private string _MERCHANTS_EN;
			private string _TAXPAYER_IDENTIFYCODE;
			/// <summary>
			/// Contact, bank and address fields are free text with no length or format check in
			/// this class.
			/// </summary>
			private string _MERCHANTS_DRAWER;
			private string _MERCHANTS_FAX;
			private string _MERCHANTS_EMAIL;
			private string _MERCHANTS_ADDRESS;
			/// <summary>
			/// MERCHANTS_STATE is short?, so a small literal such as 1 converts implicitly, but
			/// assigning an int variable needs an explicit cast.
			/// </summary>
			private short? _MERCHANTS_STATE;
			private int? _STAFF_ID;
			private string _STAFF_NAME;
			/// <summary>
			/// OPERATE_DATE is a real DateTime?, unlike the text dates in the report model, so it
			/// keeps a time of day and compares by value rather than as text.
			/// </summary>
			private DateTime? _OPERATE_DATE;
			private string _MERCHANTS_DESC;
			private string _BANK_ACCOUNT;
			private string _MERCHANTS_LINKMAN;
			private string _MERCHANTS_TELEPHONE;
			private string _BANK_NAME;
			private string _MERCHANTS_MOBILEPHONE;

			/// <summary>
			/// Members carry no explicit Name, so the property name is the serialized member name;
			/// renaming a property changes the contract that callers read.
			/// </summary>
			[DataMember]
			public int? MERCHANTS_ID
			{
				get{ return this._MERCHANTS_ID;}
				// Lifted int? comparison: setting null over 42 counts as a change and is stored,
				// while 42 over 42 is skipped. The setter has no other effect, so the skip only
				// avoids a redundant write.
				set
				{
					if( this._MERCHANTS_ID != value )
					{
						this._MERCHANTS_ID = value;
					}
				}
			}
			[DataMember]
			public int? PROVINCE_CODE
			{
				get{ return this._PROVINCE_CODE;}
				set
				{
					if( this._PROVINCE_CODE != value )
					{
						this._PROVINCE_CODE = value;
					}
				}
			}
			[DataMember]
			public int? MERCHANTS_CATEGORY
			{
				get{ return this._MERCHANTS_CATEGORY;}
				set
				{
					if( this._MERCHANTS_CATEGORY != value )
					{
						this._MERCHANTS_CATEGORY = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_TYPE
			{
				get{ return this._MERCHANTS_TYPE;}
				set
				{
					if( this._MERCHANTS_TYPE != value )
					{
						this._MERCHANTS_TYPE = value;
					}
				}
			}
			[DataMember]
			public int? MERCHANTS_NATURE
			{
				get{ return this._MERCHANTS_NATURE;}
				set
				{
					if( this._MERCHANTS_NATURE != value )
					{
						this._MERCHANTS_NATURE = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_CODE
			{
				get{ return this._MERCHANTS_CODE;}
				set
				{
					if( this._MERCHANTS_CODE != value )
					{
						this._MERCHANTS_CODE = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_NAME
			{
				get{ return this._MERCHANTS_NAME;}
				set
				{
					if( this._MERCHANTS_NAME != value )
					{
						this._MERCHANTS_NAME = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_EN
			{
				get{ return this._MERCHANTS_EN;}
				set
				{
					if( this._MERCHANTS_EN != value )
					{
						this._MERCHANTS_EN = value;
					}
				}
			}
			[DataMember]
			public string TAXPAYER_IDENTIFYCODE
			{
				get{ return this._TAXPAYER_IDENTIFYCODE;}
				set
				{
					if( this._TAXPAYER_IDENTIFYCODE != value )
					{
						this._TAXPAYER_IDENTIFYCODE = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_DRAWER
			{
				get{ return this._MERCHANTS_DRAWER;}
				set
				{
					if( this._MERCHANTS_DRAWER != value )
					{
						this._MERCHANTS_DRAWER = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_FAX
			{
				get{ return this._MERCHANTS_FAX;}
				set
				{
					if( this._MERCHANTS_FAX != value )
					{
						this._MERCHANTS_FAX = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_EMAIL
			{
				get{ return this._MERCHANTS_EMAIL;}
				set
				{
					if( this._MERCHANTS_EMAIL != value )
					{
						this._MERCHANTS_EMAIL = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_ADDRESS
			{
				get{ return this._MERCHANTS_ADDRESS;}
				set
				{
					if( this._MERCHANTS_ADDRESS != value )
					{
						this._MERCHANTS_ADDRESS = value;
					}
				}
			}
			[DataMember]
			public short? MERCHANTS_STATE
			{
				get{ return this._MERCHANTS_STATE;}
				set
				{
					if( this._MERCHANTS_STATE != value )
					{
						this._MERCHANTS_STATE = value;
					}
				}
			}
			[DataMember]
			public int? STAFF_ID
			{
				get{ return this._STAFF_ID;}
				set
				{
					if( this._STAFF_ID != value )
					{
						// STAFF_ID and STAFF_NAME are set independently, so a name can disagree
						// with the ID beside it.
						this._STAFF_ID = value;
					}
				}
			}
			[DataMember]
			public string STAFF_NAME
			{
				get{ return this._STAFF_NAME;}
				set
				{
					if( this._STAFF_NAME != value )
					{
						this._STAFF_NAME = value;
					}
				}
			}
			[DataMember]
			public DateTime? OPERATE_DATE
			{
				get{ return this._OPERATE_DATE;}
				set
				{
					// DateTime equality compares ticks and ignores Kind, so a UTC value with the
					// same ticks as a stored local one is skipped and the old Kind remains.
					if( this._OPERATE_DATE != value )
					{
						this._OPERATE_DATE = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_DESC
			{
				get{ return this._MERCHANTS_DESC;}
				set
				{
					if( this._MERCHANTS_DESC != value )
					{
						this._MERCHANTS_DESC = value;
					}
				}
			}
			[DataMember]
			public string BANK_ACCOUNT
			{
				get{ return this._BANK_ACCOUNT;}
				set
				{
					if( this._BANK_ACCOUNT != value )
					{
						this._BANK_ACCOUNT = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_LINKMAN
			{
				get{ return this._MERCHANTS_LINKMAN;}
				set
				{
					if( this._MERCHANTS_LINKMAN != value )
					{
						this._MERCHANTS_LINKMAN = value;
					}
				}
			}
			/// <summary>
			/// MERCHANTS_TELEPHONE and MERCHANTS_MOBILEPHONE are separate strings, and neither
			/// setter fills or checks the other.
			/// </summary>
			[DataMember]
			public string MERCHANTS_TELEPHONE
			{
				get{ return this._MERCHANTS_TELEPHONE;}
				set
				{
					if( this._MERCHANTS_TELEPHONE != value )
					{
						this._MERCHANTS_TELEPHONE = value;
					}
				}
			}
			[DataMember]
			public string BANK_NAME
			{
				get{ return this._BANK_NAME;}
				set
				{
					if( this._BANK_NAME != value )
					{
						this._BANK_NAME = value;
					}
				}
			}
			[DataMember]
			public string MERCHANTS_MOBILEPHONE
			{
				get{ return this._MERCHANTS_MOBILEPHONE;}
				set
				{
					if( this._MERCHANTS_MOBILEPHONE != value )
					{
						this._MERCHANTS_MOBILEPHONE = value;
					}
				}
			}
			
			#endregion
		}
}
