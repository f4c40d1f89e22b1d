/*
 * Describes one qualification record for data-contract serialization: seventeen properties over
 * private fields plus an image list, all marked [DataMember]. Each field-backed setter writes only
 * when the value differs. Issuing, start and end dates are held as text, while OPERATE_DATE is a
 * DateTime?. ImgList nests PictureModel items, which have no contract attributes, so the
 * serializer takes their public read/write properties.
 */
using System;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
		/// <summary>
		/// QUALIFICATIONModel object for table QUALIFICATION.
		/// 
		/// </summary>
		[DataContract]
		public class QUALIFICATIONModel
		{
			#region

			private int? _QUALIFICATION_ID;
			/// <summary>
			/// QUALIFICATION_TYPE is short?, so a small literal assigns directly but an int
			/// variable needs a cast.
			/// </summary>
			private short? _QUALIFICATION_TYPE;
			private string _QUALIFICATION_NAME;
			private string _QUALIFICATION_CODE;
			private string _ISSUING_AUTHORITY;
			/// <summary>
			/// Issuing, start and end dates are strings, so nothing prevents an end date before its
			/// start. Comparing them as text orders them correctly only when both use one
			/// fixed-width layout such as yyyy-MM-dd.
			/// </summary>
			private string _ISSUING_DATE;
			private string _QUALIFICATION_STARTDATE;
			private string _QUALIFICATION_ENDDATE;
			/// <summary>
			/// BUSINESSMAN_ID and SUPPLIER_ID are independent nullable keys, and nothing here
			/// requires exactly one of them to be set.
			/// </summary>
			private int? _BUSINESSMAN_ID;
			private int? _SUPPLIER_ID;
			private string _SUPPLIER_NAME;
			private int? _STAFF_ID;
			private string _STAFF_NAME;
			private DateTime? _OPERATE_DATE;
			/// <summary>
			/// QUALIFICATION_STATE holds a number while QUALIFICATION_STATESEARCH is a separate
			/// string; neither setter touches the other, so the two can disagree.
			/// </summary>
			private short? _QUALIFICATION_STATE;
            private string _QUALIFICATION_STATESEARCH;
			private string _QUALIFICATION_DESC;

			[DataMember]
			public int? QUALIFICATION_ID
			{
				get{ return this._QUALIFICATION_ID;}
				set
				{
					if( this._QUALIFICATION_ID != value )
					{
						this._QUALIFICATION_ID = value;
					}
				}
			}
			[DataMember]
			public short? QUALIFICATION_TYPE
			{
				get{ return this._QUALIFICATION_TYPE;}
				set
				{
					if( this._QUALIFICATION_TYPE != value )
					{
						this._QUALIFICATION_TYPE = value;
					}
				}
			}
			[DataMember]
			public string QUALIFICATION_NAME
			{
				get{ return this._QUALIFICATION_NAME;}
				set
				{
					if( this._QUALIFICATION_NAME != value )
					{
						this._QUALIFICATION_NAME = value;
					}
				}
			}
			[DataMember]
			public string QUALIFICATION_CODE
			{
				get{ return this._QUALIFICATION_CODE;}
				set
				{
					if( this._QUALIFICATION_CODE != value )
					{
						this._QUALIFICATION_CODE = value;
					}
				}
			}
			[DataMember]
			public string ISSUING_AUTHORITY
			{
				get{ return this._ISSUING_AUTHORITY;}
				set
				{
					if( this._ISSUING_AUTHORITY != value )
					{
						this._ISSUING_AUTHORITY = value;
					}
				}
			}
			[DataMember]
			public string ISSUING_DATE
			{
				get{ return this._ISSUING_DATE;}
				set
				{
					if( this._ISSUING_DATE != value )
					{
						this._ISSUING_DATE = value;
					}
				}
			}
			[DataMember]
            public string QUALIFICATION_STARTDATE
			{
				get{ return this._QUALIFICATION_STARTDATE;}
				set
				{
					if( this._QUALIFICATION_STARTDATE != value )
					{
						this._QUALIFICATION_STARTDATE = value;
					}
				}
			}
			[DataMember]
            public string QUALIFICATION_ENDDATE
			{
				get{ return this._QUALIFICATION_ENDDATE;}
				set
				{
					if( this._QUALIFICATION_ENDDATE != value )
					{
						this._QUALIFICATION_ENDDATE = value;
					}
				}
			}
			[DataMember]
			public int? BUSINESSMAN_ID
			{
				get{ return this._BUSINESSMAN_ID;}
				set
				{
					if( this._BUSINESSMAN_ID != value )
					{
						this._BUSINESSMAN_ID = value;
					}
				}
			}
			[DataMember]
			public int? SUPPLIER_ID
			{
				get{ return this._SUPPLIER_ID;}
				set
				{
					if( this._SUPPLIER_ID != value )
					{
						this._SUPPLIER_ID = value;
					}
				}
			}
			[DataMember]
			public string SUPPLIER_NAME
			{
				get{ return this._SUPPLIER_NAME;}
				set
				{
					if( this._SUPPLIER_NAME != value )
					{
						this._SUPPLIER_NAME = value;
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
				// OPERATE_DATE is a DateTime?, unlike the text dates above, so it can be compared
				// directly; the guard compares ticks only and ignores Kind.
				get{ return this._OPERATE_DATE;}
				set
				{
					if( this._OPERATE_DATE != value )
					{
						this._OPERATE_DATE = value;
					}
				}
			}
			[DataMember]
			public short? QUALIFICATION_STATE
			{
				get{ return this._QUALIFICATION_STATE;}
				set
				{
					if( this._QUALIFICATION_STATE != value )
					{
						this._QUALIFICATION_STATE = value;
					}
				}
			}
			[DataMember]
            public string QUALIFICATION_STATESEARCH
            {
                get { return this._QUALIFICATION_STATESEARCH; }
                set
                {
                    if (this._QUALIFICATION_STATESEARCH != value)
                    {
                        this._QUALIFICATION_STATESEARCH = value;
                    }
                }
            }
			[DataMember]
			public string QUALIFICATION_DESC
			{
				get{ return this._QUALIFICATION_DESC;}
				set
				{
					if( this._QUALIFICATION_DESC != value )
					{
						this._QUALIFICATION_DESC = value;
					}
				}
			}
			/// <summary>
			/// ImgList is null until assigned, so check it before iterating or adding. The setter
			/// stores the given list reference, so changes made through another reference show here
			/// too.
			/// </summary>
			[DataMember]
			public List<PictureModel> ImgList { get; set; }
			
			#endregion
		}
}
