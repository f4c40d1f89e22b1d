/*
 * Holds one link between a qualification and commodities: a nullable qualification key, the
 * commodity identifiers as a single string, and the staff ID and name. All four are [DataMember]
 * properties whose setters skip equal values.
 */
using System.Data.OracleClient;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
		/// <summary>
		/// RTQCBModel object for table RELATIONTABLEQUALIFICATIONCOMMODITYBUSINESS.
		/// 
		/// </summary>
		[DataContract]
		public class RTQCBModel
		{
			#region

			private int? _QualificationId;
			/// <summary>
			/// CommodityIds is one string, not a collection, so splitting or validating its
			/// contents falls to the caller.
			/// </summary>
			private string _CommodityIds;
			private int? _StaffId;
			private string _StaffName;

			[DataMember]
			public int? QualificationId
			{
				get{ return this._QualificationId;}
				set
				{
					if( this._QualificationId != value )
					{
						this._QualificationId = value;
					}
				}
			}
			[DataMember]
			public string CommodityIds
			{
				get{ return this._CommodityIds;}
				set
				{
					if( this._CommodityIds != value )
					{
						this._CommodityIds = value;
					}
				}
			}
			[DataMember]
			public int? StaffId
			{
				get{ return this._StaffId;}
				set
				{
					if( this._StaffId != value )
					{
						this._StaffId = value;
					}
				}
			}
			[DataMember]
			public string StaffName
			{
				get{ return this._StaffName;}
				set
				{
					if( this._StaffName != value )
					{
						this._StaffName = value;
					}
				}
			}
			
			#endregion
		}
}
