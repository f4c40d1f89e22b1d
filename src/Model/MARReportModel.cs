/*
 * Carries one report row: fifteen private fields back flat report columns, and each is exposed
 * through a property whose setter writes only when the incoming value differs. Three
 * AccountAmountModel references hold further amount breakdowns, and AccountAmountModel repeats the
 * same guarded-setter pattern for eight nullable decimals. Neither class computes or validates
 * anything. Whatever fills a MARReportModel must also create and assign the detail objects, which
 * otherwise stay null.
 */
using System.Data.OracleClient;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
		/// <summary>
		/// MARReportModel object for table MAR_REPORT.
		/// 
		/// </summary>
		public class MARReportModel
		{
			#region

			/// <summary>
			/// IDs are strings, so a missing one is null and equality between them is an ordinal
			/// text comparison; for example, "07" and "7" differ.
			/// </summary>
			private string _COOPMERCHANTS_ID;
			private string _COOPMERCHANTS_NAME;
			private string _BUSINESSPROJECT_ID;
			private string _BUSINESSPROJECT_NAME;
			private string _BUSINESSPROJECT_ICO;
			private int? _BUSINESS_TYPE;
			private string _SERVERPART_NAME;
			private string _SPREGIONTYPE_NAME;
			private string _SERVERPARTSHOP_NAME;
			/// <summary>
			/// Dates are strings with no enforced format, so the caller must parse them before any
			/// ordering or date arithmetic.
			/// </summary>
			private string _ACCOUNT_DATE;
			private string _PAYMENTDATE;
			/// <summary>
			/// Amounts are nullable decimals, and null is not 0 here: a lifted sum such as 5m +
			/// null yields null, so totals need coalescing.
			/// </summary>
			private decimal? _ACCOUNT_AMOUNT;
			private decimal? _ACTUAL_PAYMENT;
			private decimal? _CURRENTBALANCE;
			private decimal? _UNDISTRIBUTED_AMOUNT;

			[DataMember]
			public string COOPMERCHANTS_ID
			{
				get{ return this._COOPMERCHANTS_ID;}
				// The inequality guard is the only logic in each setter, so an equal value, or
				// null over null, is simply not stored again; every property below follows this
				// pattern.
				set
				{
					if( this._COOPMERCHANTS_ID != value )
					{
						this._COOPMERCHANTS_ID = value;
					}
				}
			}
			[DataMember]
			public string COOPMERCHANTS_NAME
			{
				get{ return this._COOPMERCHANTS_NAME;}
				set
				{
					if( this._COOPMERCHANTS_NAME != value )
					{
						this._COOPMERCHANTS_NAME = value;
					}
				}
			}
			[DataMember]
			public string BUSINESSPROJECT_ID
			{
				get{ return this._BUSINESSPROJECT_ID;}
				set
				{
					if( this._BUSINESSPROJECT_ID != value )
					{
						this._BUSINESSPROJECT_ID = value;
					}
				}
			}
			[DataMember]
			public string BUSINESSPROJECT_NAME
			{
				get{ return this._BUSINESSPROJECT_NAME;}
				set
				{
					if( this._BUSINESSPROJECT_NAME != value )
					{
						this._BUSINESSPROJECT_NAME = value;
					}
				}
			}
			[DataMember]
			public string BUSINESSPROJECT_ICO
			{
				get{ return this._BUSINESSPROJECT_ICO;}
				set
				{
					if( this._BUSINESSPROJECT_ICO != value )
					{
						this._BUSINESSPROJECT_ICO = value;
					}
				}
			}
			[DataMember]
			public int? BUSINESS_TYPE
			{
				get{ return this._BUSINESS_TYPE;}
				set
				{
					if( this._BUSINESS_TYPE != value )
					{
						this._BUSINESS_TYPE = value;
					}
				}
			}
			[DataMember]
			public string SERVERPART_NAME
			{
				get{ return this._SERVERPART_NAME;}
				set
				{
					if( this._SERVERPART_NAME != value )
					{
						this._SERVERPART_NAME = value;
					}
				}
			}
			[DataMember]
			public string SPREGIONTYPE_NAME
			{
				get{ return this._SPREGIONTYPE_NAME;}
				set
				{
					if( this._SPREGIONTYPE_NAME != value )
					{
						this._SPREGIONTYPE_NAME = value;
					}
				}
			}
			[DataMember]
			public string SERVERPARTSHOP_NAME
			{
				get{ return this._SERVERPARTSHOP_NAME;}
				set
				{
					if( this._SERVERPARTSHOP_NAME != value )
					{
						this._SERVERPARTSHOP_NAME = value;
					}
				}
			}
			[DataMember]
			public string ACCOUNT_DATE
			{
				get{ return this._ACCOUNT_DATE;}
				set
				{
					if( this._ACCOUNT_DATE != value )
					{
						this._ACCOUNT_DATE = value;
					}
				}
			}
			[DataMember]
			public string PAYMENTDATE
			{
				get{ return this._PAYMENTDATE;}
				set
				{
					if( this._PAYMENTDATE != value )
					{
						this._PAYMENTDATE = value;
					}
				}
			}
			/// <summary>
			/// These four amounts are stored independently, and nothing here derives a balance from
			/// the others, so whoever fills the object must keep them consistent.
			/// </summary>
			[DataMember]
			public decimal? ACCOUNT_AMOUNT
			{
				get{ return this._ACCOUNT_AMOUNT;}
				set
				{
					// Decimal equality ignores scale, so assigning 1.00m over a stored 1.0m is
					// skipped and the value keeps formatting as "1.0".
					if( this._ACCOUNT_AMOUNT != value )
					{
						this._ACCOUNT_AMOUNT = value;
					}
				}
			}
			[DataMember]
			public decimal? ACTUAL_PAYMENT
			{
				get{ return this._ACTUAL_PAYMENT;}
				set
				{
					if( this._ACTUAL_PAYMENT != value )
					{
						this._ACTUAL_PAYMENT = value;
					}
				}
			}
			[DataMember]
			public decimal? CURRENTBALANCE
			{
				get{ return this._CURRENTBALANCE;}
				set
				{
					if( this._CURRENTBALANCE != value )
					{
						this._CURRENTBALANCE = value;
					}
				}
			}
			[DataMember]
			public decimal? UNDISTRIBUTED_AMOUNT
			{
				get{ return this._UNDISTRIBUTED_AMOUNT;}
				set
				{
					if( this._UNDISTRIBUTED_AMOUNT != value )
					{
						this._UNDISTRIBUTED_AMOUNT = value;
					}
				}
			}
			
			#endregion

			#region

			/// <summary>
			/// The detail references are unguarded auto-properties without [DataMember] and default
			/// to null, so check the reference before reading its amounts.
			/// </summary>
			public AccountAmountModel AccountDetail { get; set; }

			/// <summary>
			/// PaidDetail and UnpaidDetail are separate objects; nothing links them to
			/// AccountDetail or checks that paid plus unpaid matches it.
			/// </summary>
			public AccountAmountModel PaidDetail { get; set; }

			public AccountAmountModel UnpaidDetail { get; set; }

			#endregion
		}

		/// <summary>
		/// Holds eight nullable decimal amounts told apart only by the numeric suffix in each name;
		/// unset amounts read as null, and each setter uses the same compare-then-assign guard.
		/// </summary>
		public class AccountAmountModel
		{
			#region

			/// <summary>
			/// Summing the eight needs GetValueOrDefault or ??, because one unset field makes a
			/// lifted total null; for example, 10m + 20m + null is null.
			/// </summary>
			private decimal? _Account_Amount_1000;
			private decimal? _Account_Amount_1100;
			private decimal? _Account_Amount_1200;
			private decimal? _Account_Amount_1300;
			private decimal? _Account_Amount_2000;
			private decimal? _Account_Amount_3000;
			private decimal? _Account_Amount_4000;
			private decimal? _Account_Amount_5000;

			[DataMember]
			public decimal? Account_Amount_1000
			{
				get { return this._Account_Amount_1000; }
				set
				{
					if (this._Account_Amount_1000!=value)
					{
						this._Account_Amount_1000=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_1100
			{
				get { return this._Account_Amount_1100; }
				set
				{
					if (this._Account_Amount_1100!=value)
					{
						this._Account_Amount_1100=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_1200
			{
				get { return this._Account_Amount_1200; }
				set
				{
					if (this._Account_Amount_1200!=value)
					{
						this._Account_Amount_1200=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_1300
			{
				get { return this._Account_Amount_1300; }
				set
				{
					if (this._Account_Amount_1300!=value)
					{
						this._Account_Amount_1300=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_2000
			{
				get { return this._Account_Amount_2000; }
				set
				{
					if (this._Account_Amount_2000!=value)
					{
						this._Account_Amount_2000=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_3000
			{
				get { return this._Account_Amount_3000; }
				set
				{
					if (this._Account_Amount_3000!=value)
					{
						this._Account_Amount_3000=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_4000
			{
				get { return this._Account_Amount_4000; }
				set
				{
					if (this._Account_Amount_4000!=value)
					{
						this._Account_Amount_4000=value;
					}
				}
			}
			[DataMember]
			public decimal? Account_Amount_5000
			{
				get { return this._Account_Amount_5000; }
				set
				{
					if (this._Account_Amount_5000!=value)
					{
						this._Account_Amount_5000=value;
					}
				}
			}

			#endregion
		}
}
