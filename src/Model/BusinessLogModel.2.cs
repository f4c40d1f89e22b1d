/*
 * Holds a business log record in a second shape, with the same kind of fields as BUSINESSLOGModel
 * but mixed-case names. Both dates are long? values instead of strings, and it adds a Reload_Data
 * flag but has no Start/End or plural string members. C# names are case-sensitive, so this is a
 * separate type from BUSINESSLOGModel even though the two names differ only in case. Its setters
 * write only when the value changes and add no other behavior.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Unlike BUSINESSLOGModel, this class has no [DataContract] attribute, so its [DataMember]
    /// tags do not by themselves define a data contract; which members get serialized depends on
    /// the serializer the caller uses.
    /// </summary>
    public class BusinessLogModel
    {	
	#region field
				private int? _BusinessLog_ID;        
				private int? _BusinessLog_Type;        
				private int? _Business_ID;        
				private string _Table_Name;        
				private string _Owner_Name;        
				private string _BusinessLog_Content;        
				/// <summary>
				/// Dates are stored as 64-bit integers and this class never converts them to or
				/// from DateTime, so the code that reads and the code that writes them must use the
				/// same encoding.
				/// </summary>
				private long? _Operate_Date;        
				private short? _Data_Consistency;        
				private short? _Check_State;        
				/// <summary>
				/// A three-state flag: null, true and false are all distinct, and the setter's
				/// nullable comparison treats a change from null to false as a real change.
				/// </summary>
				private bool? _Reload_Data;        
				private string _UniqueCode;        
				private string _ServerpartCode;        
				private string _ShopCode;        
				private string _MachineCode;        
				private int? _BusinessType;        
				/// <summary>
				/// Amounts are double?, so decimal fractions such as 0.1 are held only
				/// approximately, and any sums built from these values carry binary rounding.
				/// </summary>
				private double? _Sale_Amount;        
				private double? _Cashpay_Amount;        
				private double? _Daily_Amount;        
				private double? _Channel_Amount;        
				private int? _Endaccount_ID;        
				private long? _Statistics_Date;        
		#endregion
		
		#region Model		
				[DataMember]        
				public int? BusinessLog_ID
				{
					set{ if( _BusinessLog_ID != value) {_BusinessLog_ID = value;} }
					get{return _BusinessLog_ID;}
				}			
				[DataMember]        
				public int? BusinessLog_Type
				{
					set{ if( _BusinessLog_Type != value) {_BusinessLog_Type = value;} }
					get{return _BusinessLog_Type;}
				}			
				[DataMember]        
				public int? Business_ID
				{
					set{ if( _Business_ID != value) {_Business_ID = value;} }
					get{return _Business_ID;}
				}			
				[DataMember]        
				public string Table_Name
				{
					set{ if( _Table_Name != value) {_Table_Name = value;} }
					get{return _Table_Name;}
				}			
				[DataMember]        
				public string Owner_Name
				{
					set{ if( _Owner_Name != value) {_Owner_Name = value;} }
					get{return _Owner_Name;}
				}			
				[DataMember]        
				public string BusinessLog_Content
				{
					set{ if( _BusinessLog_Content != value) {_BusinessLog_Content = value;} }
					get{return _BusinessLog_Content;}
				}			
				[DataMember]        
				public long? Operate_Date
				{
					set{ if( _Operate_Date != value) {_Operate_Date = value;} }
					get{return _Operate_Date;}
				}			
				[DataMember]        
				public short? Data_Consistency
				{
					set{ if( _Data_Consistency != value) {_Data_Consistency = value;} }
					get{return _Data_Consistency;}
				}			
				[DataMember]        
				public short? Check_State
				{
					set{ if( _Check_State != value) {_Check_State = value;} }
					get{return _Check_State;}
				}			
				[DataMember]        
				public bool? Reload_Data
				{
					set{ if( _Reload_Data != value) {_Reload_Data = value;} }
					get{return _Reload_Data;}
				}			
				[DataMember]        
				public string UniqueCode
				{
					set{ if( _UniqueCode != value) {_UniqueCode = value;} }
					get{return _UniqueCode;}
				}			
				[DataMember]        
				public string ServerpartCode
				{
					set{ if( _ServerpartCode != value) {_ServerpartCode = value;} }
					get{return _ServerpartCode;}
				}			
				[DataMember]        
				public string ShopCode
				{
					set{ if( _ShopCode != value) {_ShopCode = value;} }
					get{return _ShopCode;}
				}			
				[DataMember]        
				public string MachineCode
				{
					set{ if( _MachineCode != value) {_MachineCode = value;} }
					get{return _MachineCode;}
				}			
				[DataMember]        
				public int? BusinessType
				{
					set{ if( _BusinessType != value) {_BusinessType = value;} }
					get{return _BusinessType;}
				}			
				[DataMember]        
				public double? Sale_Amount
				{
					set{ if( _Sale_Amount != value) {_Sale_Amount = value;} }
					get{return _Sale_Amount;}
				}			
				[DataMember]        
				public double? Cashpay_Amount
				{
					set{ if( _Cashpay_Amount != value) {_Cashpay_Amount = value;} }
					get{return _Cashpay_Amount;}
				}			
				[DataMember]        
				public double? Daily_Amount
				{
					set{ if( _Daily_Amount != value) {_Daily_Amount = value;} }
					get{return _Daily_Amount;}
				}			
				[DataMember]        
				public double? Channel_Amount
				{
					set{ if( _Channel_Amount != value) {_Channel_Amount = value;} }
					get{return _Channel_Amount;}
				}			
				[DataMember]        
				public int? Endaccount_ID
				{
					set{ if( _Endaccount_ID != value) {_Endaccount_ID = value;} }
					get{return _Endaccount_ID;}
				}			
				[DataMember]        
				public long? Statistics_Date
				{
					// Statistics_Date uses the same long? form as Operate_Date, unlike the string
					// form in BUSINESSLOGModel, so copying values between the two types needs an
					// explicit conversion.
					set{ if( _Statistics_Date != value) {_Statistics_Date = value;} }
					get{return _Statistics_Date;}
				}			
		#endregion
	}
}
