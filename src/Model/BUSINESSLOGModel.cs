/*
 * Holds one business log record as a data contract: because the class is marked [DataContract],
 * only the properties tagged [DataMember] are serialized, not the private fields behind them. Each
 * property wraps a field, and its setter writes only when the new value differs, which has the
 * same effect as a direct assignment. Dates are kept as strings and amounts as nullable doubles,
 * so this type does no parsing, rounding or range checking.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
		[DataContract]
    public class BUSINESSLOGModel
    {	
	#region field
				/// <summary>
				/// Nullable backing fields let null mean that no value was supplied; with default
				/// DataMember settings a null is still written out as an explicit nil element
				/// rather than left out.
				/// </summary>
				private int? _BUSINESSLOG_ID;      
				private int? _BUSINESSLOG_TYPE;      
				/// <summary>
				/// The plural-named string members sit beside their singular numeric ones and have
				/// no format of their own; whatever text is set is stored and serialized unchanged.
				/// </summary>
				private string _BUSINESSLOG_TYPES;      
				private int? _BUSINESS_ID;      
				private string _BUSINESS_IDS;      
				private string _TABLE_NAME;      
				/// <summary>
				/// Backs the TABLE_NAMES property; the serialized member name comes from the
				/// property, so renaming this field does not change the output.
				/// </summary>
				private string _TABLE_NAMESS;      
				private string _OWNER_NAME;      
				private string _BUSINESSLOG_CONTENT;      
				private string _OPERATE_DATE;     
				/// <summary>
				/// Start and End are independent strings; nothing here checks that either parses as
				/// a date or that Start comes before End.
				/// </summary>
				private string  _OPERATE_DATE_Start;
				private string  _OPERATE_DATE_End;
				private short? _DATA_CONSISTENCY;      
				private short? _CHECK_STATE;      
				private string _UNIQUECODE;      
				private short? _CHECK_COUNT;      
				private string _SERVERPARTCODE;      
				private string _SHOPCODE;      
				private string _MACHINECODE;      
				private string  _STATISTICS_DATE;     
				private string  _STATISTICS_DATE_Start;
				private string  _STATISTICS_DATE_End;
				private int? _BUSINESSTYPE;      
				private double? _SALE_AMOUNT;      
				private double? _CASHPAY_AMOUNT;      
				private double? _DAILY_AMOUNT;      
				private double? _CHANNEL_AMOUNT;      
				private int? _ENDACCOUNT_ID;      
				private string _ENDACCOUNT_IDS;      
		#endregion
		
		#region Model		
				[DataMember]        
				public int? BUSINESSLOG_ID
				{
					// The guard uses the lifted nullable comparison, so a change from null to 5 or
					// from 5 to null counts as a change and is written; setting the same value
					// again is skipped.
					set{ if( _BUSINESSLOG_ID != value) {_BUSINESSLOG_ID = value;} }
					get{return _BUSINESSLOG_ID;}
				}		
				[DataMember]        
				public int? BUSINESSLOG_TYPE
				{
					set{ if( _BUSINESSLOG_TYPE != value) {_BUSINESSLOG_TYPE = value;} }
					get{return _BUSINESSLOG_TYPE;}
				}		
				[DataMember]        
				public string BUSINESSLOG_TYPES
				{
					set{ if( _BUSINESSLOG_TYPES != value) {_BUSINESSLOG_TYPES = value;} }
					get{return _BUSINESSLOG_TYPES;}
				}		
				[DataMember]        
				public int? BUSINESS_ID
				{
					set{ if( _BUSINESS_ID != value) {_BUSINESS_ID = value;} }
					get{return _BUSINESS_ID;}
				}		
				[DataMember]        
				public string BUSINESS_IDS
				{
					set{ if( _BUSINESS_IDS != value) {_BUSINESS_IDS = value;} }
					get{return _BUSINESS_IDS;}
				}		
				[DataMember]        
				public string TABLE_NAME
				{
					set{ if( _TABLE_NAME != value) {_TABLE_NAME = value;} }
					get{return _TABLE_NAME;}
				}		
				[DataMember]        
				public string TABLE_NAMES
				{
					// Reads and writes _TABLE_NAMESS, the one field whose name does not mirror its
					// property.
					set{ if( _TABLE_NAMESS != value) {_TABLE_NAMESS = value;} }
					get{return _TABLE_NAMESS;}
				}		
				[DataMember]        
				public string OWNER_NAME
				{
					set{ if( _OWNER_NAME != value) {_OWNER_NAME = value;} }
					get{return _OWNER_NAME;}
				}		
				[DataMember]        
				public string BUSINESSLOG_CONTENT
				{
					set{ if( _BUSINESSLOG_CONTENT != value) {_BUSINESSLOG_CONTENT = value;} }
					get{return _BUSINESSLOG_CONTENT;}
				}		
				[DataMember]        
				public string OPERATE_DATE
				{
					set{ if( _OPERATE_DATE != value) {_OPERATE_DATE = value;} }
					get{return _OPERATE_DATE;}
				}	
				[DataMember]        
				public string OPERATE_DATE_Start
				{
					set{ if( _OPERATE_DATE_Start != value) {_OPERATE_DATE_Start = value;} }
					get{return _OPERATE_DATE_Start;}
				}	
				[DataMember]        
                public string OPERATE_DATE_End
				{
					set{ if( _OPERATE_DATE_End != value) {_OPERATE_DATE_End = value;} }
					get{return _OPERATE_DATE_End;}
				}	
				[DataMember]        
				public short? DATA_CONSISTENCY
				{
					set{ if( _DATA_CONSISTENCY != value) {_DATA_CONSISTENCY = value;} }
					get{return _DATA_CONSISTENCY;}
				}		
				[DataMember]        
				public short? CHECK_STATE
				{
					set{ if( _CHECK_STATE != value) {_CHECK_STATE = value;} }
					get{return _CHECK_STATE;}
				}		
				[DataMember]        
				public string UNIQUECODE
				{
					set{ if( _UNIQUECODE != value) {_UNIQUECODE = value;} }
					get{return _UNIQUECODE;}
				}		
				[DataMember]        
				public short? CHECK_COUNT
				{
					set{ if( _CHECK_COUNT != value) {_CHECK_COUNT = value;} }
					get{return _CHECK_COUNT;}
				}		
				[DataMember]        
				public string SERVERPARTCODE
				{
					set{ if( _SERVERPARTCODE != value) {_SERVERPARTCODE = value;} }
					get{return _SERVERPARTCODE;}
				}		
				[DataMember]        
				public string SHOPCODE
				{
					set{ if( _SHOPCODE != value) {_SHOPCODE = value;} }
					get{return _SHOPCODE;}
				}		
				[DataMember]        
				public string MACHINECODE
				{
					set{ if( _MACHINECODE != value) {_MACHINECODE = value;} }
					get{return _MACHINECODE;}
				}		
				[DataMember]        
				public string STATISTICS_DATE
				{
					set{ if( _STATISTICS_DATE != value) {_STATISTICS_DATE = value;} }
					get{return _STATISTICS_DATE;}
				}	
				[DataMember]        
				public string STATISTICS_DATE_Start
				{
					set{ if( _STATISTICS_DATE_Start != value) {_STATISTICS_DATE_Start = value;} }
					get{return _STATISTICS_DATE_Start;}
				}	
				[DataMember]        
                public string STATISTICS_DATE_End
				{
					set{ if( _STATISTICS_DATE_End != value) {_STATISTICS_DATE_End = value;} }
					get{return _STATISTICS_DATE_End;}
				}	
				[DataMember]        
				public int? BUSINESSTYPE
				{
					set{ if( _BUSINESSTYPE != value) {_BUSINESSTYPE = value;} }
					get{return _BUSINESSTYPE;}
				}		
				[DataMember]        
				public double? SALE_AMOUNT
				{
					// For double? values the guard compares exactly, so 0.1 + 0.2 is stored even
					// when 0.3 is already held; NaN never equals itself, so setting NaN always
					// writes.
					set{ if( _SALE_AMOUNT != value) {_SALE_AMOUNT = value;} }
					get{return _SALE_AMOUNT;}
				}		
				[DataMember]        
				public double? CASHPAY_AMOUNT
				{
					set{ if( _CASHPAY_AMOUNT != value) {_CASHPAY_AMOUNT = value;} }
					get{return _CASHPAY_AMOUNT;}
				}		
				[DataMember]        
				public double? DAILY_AMOUNT
				{
					set{ if( _DAILY_AMOUNT != value) {_DAILY_AMOUNT = value;} }
					get{return _DAILY_AMOUNT;}
				}		
				[DataMember]        
				public double? CHANNEL_AMOUNT
				{
					set{ if( _CHANNEL_AMOUNT != value) {_CHANNEL_AMOUNT = value;} }
					get{return _CHANNEL_AMOUNT;}
				}		
				[DataMember]        
				public int? ENDACCOUNT_ID
				{
					set{ if( _ENDACCOUNT_ID != value) {_ENDACCOUNT_ID = value;} }
					get{return _ENDACCOUNT_ID;}
				}		
				[DataMember]        
				public string ENDACCOUNT_IDS
				{
					// This is the last contract member; any new member needs its own [DataMember]
					// tag, or the contract serializer will leave it out.
					set{ if( _ENDACCOUNT_IDS != value) {_ENDACCOUNT_IDS = value;} }
					get{return _ENDACCOUNT_IDS;}
				}		
		#endregion
	}
}
