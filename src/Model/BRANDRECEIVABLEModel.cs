/*
 * Holds one brand-fee receivable record as a flat data contract. Each private nullable field is
 * reached only through a public property marked for serialization, so data enters and leaves
 * either through property assignments in code or through a DataContractSerializer that sets and
 * reads those same properties. The type has no methods, constructor or computed members. It
 * neither checks codes nor derives amounts, counts or dates from one another, so every relation
 * between fields is left to whoever fills the object. Each setter writes its field only when the
 * incoming value differs from the stored one, and nothing else happens on assignment.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model    {
		/// <summary>
		/// No Name or Namespace is given here. The contract name is therefore the class name, and
		/// its namespace derives from the CLR namespace, so renaming or moving the class changes
		/// what serialized data it matches. Members without an Order are written in ordinal
		/// alphabetical order of their names, not in declaration order.
		/// </summary>
		[DataContract]
		public  class BRANDRECEIVABLEModel
		{	
		
				   
				    #region Model 
				    /// <summary>
				    /// No constructor or initializer sets any field, so a new instance starts with
				    /// every value null. The nullable types let an absent value stay distinct from
				    /// zero, and during deserialization a missing element leaves its property null.
				    /// </summary>
				    private int?   _BRANDRECEIVABLE_ID;      //品牌费记录id
				    private int?   _COOPMERCHANTS_ID;      //商家Id
				    private string   _COOPMERCHANTS_NAME;      //商家名称
				    private int?   _REGISTERCOMPACT_ID;      //合同id
				    private string   _COMPACT_NAME;      //合同名称
				    private int?   _COMPACT_TRADE;      //合同档次
				    private int?   _BUSINESSPROJECT_ID;      //业务项目Id
				    private string   _BUSINESSPROJECT_NAME;      //业务名称
				    private string   _BUSINESSPROJECT_ICO;      //业务项目ico
				    private int?   _SERVERPART_ID;      //所属大区id
				    /// <summary>
				    /// Kept as a single string beside the integer SERVERPART_ID. Nothing here
				    /// parses it, splits it or keeps it consistent with that id, so the list format
				    /// is whatever the producer writes.
				    /// </summary>
				    private string   _SERVERPART_IDS;      //区域Ids
				    private string   _SERVERPART_TYPE;      //数据区域类型
				    private string   _SERVERPART_NAME;      //所属大区名称
				    private int?   _SECTIONFLOW_NUM;      //客流指数
				    /// <summary>
				    /// Unlike the other ids, this one is a string, so it is compared and serialized
				    /// as text, not as a number.
				    /// </summary>
				    private string   _SERVERPARTSHOP_ID;      //楼铺ID
				    private string   _SERVERPARTSHOP_NAME;      //楼铺名称
				    private int?   _BRAND_ID;      //品牌ID
				    /// <summary>
				    /// As with the other Ids strings, it is stored unparsed and independent of
				    /// BRAND_ID; setting one never updates the other.
				    /// </summary>
				    private string   _BRAND_IDS;      //品牌Ids
				    private string   _BRAND_NAME;      //品牌名称
				    private string   _BRAND_TYPENAME;      //品牌类型名称
				    private int?   _BUSINESS_TRADEID;      //经营业态ID
				    private string   _BUSINESS_TRADEIDS;      //经营业态Ids
				    private string   _BUSINESS_TRADENAME;      //经营业态名称
				    /// <summary>
				    /// The 0 and 1 meanings in the trailing comment are not enforced. Any short
				    /// value, including one outside those listed, and null are stored as given.
				    /// </summary>
				    private short?   _BUSINESS_STATE;      //录入类型。0为正常，1为开业中
				    private short?   _BUSINESS_TYPE;      //业态:1为实体业态、2为住宿业态
				    /// <summary>
				    /// Like the other short codes, nothing restricts this to the two listed values.
				    /// </summary>
				    private short?   _SETTLEMENT_MODES;      //结算方式。0为按业务项目，1为按品牌
				    /// <summary>
				    /// Project start and end are strings, not DateTime, so no parsing, ordering or
				    /// range check between start and end happens here. Comparing them needs the
				    /// caller to parse them in whatever format they carry.
				    /// </summary>
				    private string   _PROJECT_STARTDATE;      //项目起始时间
				    private string   _PROJECT_ENDDATE;      //项目截止时间
				    /// <summary>
				    /// Amounts and prices use double, so decimal amounts are stored as binary
				    /// approximations. A value such as 0.1 is not exact, and sums built from these
				    /// fields can differ in the last digits from decimal arithmetic.
				    /// </summary>
				    private double?   _PROJECT_AMOUNT;      //项目总金额合计
				    /// <summary>
				    /// Contract days and project days are separate counts, with no check that one
				    /// fits within the other or within the date strings.
				    /// </summary>
				    private int?   _COMPACT_DURATION;      //合同天数
				    private int?   _PROJECT_DAYS;      //项目合计天数
				    /// <summary>
				    /// The ratio is text, so it can hold any notation and must be converted before
				    /// any arithmetic.
				    /// </summary>
				    private string   _COMMISSION_RATIO;      //提成比例
				    /// <summary>
				    /// Open days, daily average and revenue total are stored independently. The
				    /// class never derives one from the others, so a caller that changes one must
				    /// keep the rest in step itself.
				    /// </summary>
				    private int?   _BUSINESSDAYS;      //项目期内开业天数
				    private double?   _DAILY_AMOUNT;      //项目期内日均营业额
				    private double?   _REVENUE_AMOUNT;      //项目期内开业天营业额合计
				    /// <summary>
				    /// The two prices are independent values; nothing here links SUBROYALTY_PRICE
				    /// to ROYALTY_PRICE or to COMMISSION_RATIO.
				    /// </summary>
				    private double?   _ROYALTY_PRICE;      //品牌提成价格
				    private double?   _SUBROYALTY_PRICE;      //品牌费用价格
				    private short?   _HISTORY_DATA;      //是否购买了历史数据。0为不包含历史数据，1为包含历史数据
				    private short?   _DATA_TYPE;      //费用类型。0为不包含借位数据，1为包含借位数据
				    private short?   _BRANDRECEIVABLE_STATE;      //启用状态
				    /// <summary>
				    /// DateTime equality compares ticks only and ignores Kind, which matters for
				    /// the RECORD_DATE setter below.
				    /// </summary>
				    private DateTime?   _RECORD_DATE;      //统计时间
				    #endregion

				    #region 公共属性 
			
  
		      /// <summary>
		      /// 品牌费记录id
		      /// </summary>
		      [DataMember]
		      public int?   BRANDRECEIVABLE_ID {
		          // Getters return the stored field as is, so an unset member reads as null.
		          get{ return _BRANDRECEIVABLE_ID; }
		          // Every setter in this class follows this pattern. The lifted != on nullable
		          // types treats null and a value as different and two nulls as equal. Assigning
		          // null over a value therefore clears it, while assigning null over null does
		          // nothing.
		          set {
		              if (_BRANDRECEIVABLE_ID != value) { 
		                  // Assignment is the only effect of a set, and no other member is
		                  // touched, so reading back returns the value just given.
		                  _BRANDRECEIVABLE_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 商家Id
		      /// </summary>
		      [DataMember]
		      public int?   COOPMERCHANTS_ID {
		          get{ return _COOPMERCHANTS_ID; }
		          set {
		              if (_COOPMERCHANTS_ID != value) { 
		                  _COOPMERCHANTS_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 商家名称
		      /// </summary>
		      [DataMember]
		      public string   COOPMERCHANTS_NAME {
		          get{ return _COOPMERCHANTS_NAME; }
		          set {
		              // For strings, != compares content, not references. Assigning a different
		              // string instance with the same characters therefore keeps the old instance
		              // in the field.
		              if (_COOPMERCHANTS_NAME != value) { 
		                  _COOPMERCHANTS_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 合同id
		      /// </summary>
		      [DataMember]
		      public int?   REGISTERCOMPACT_ID {
		          get{ return _REGISTERCOMPACT_ID; }
		          set {
		              if (_REGISTERCOMPACT_ID != value) { 
		                  _REGISTERCOMPACT_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 合同名称
		      /// </summary>
		      [DataMember]
		      public string   COMPACT_NAME {
		          get{ return _COMPACT_NAME; }
		          set {
		              if (_COMPACT_NAME != value) { 
		                  _COMPACT_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 合同档次
		      /// </summary>
		      [DataMember]
		      public int?   COMPACT_TRADE {
		          get{ return _COMPACT_TRADE; }
		          set {
		              if (_COMPACT_TRADE != value) { 
		                  _COMPACT_TRADE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 业务项目Id
		      /// </summary>
		      [DataMember]
		      public int?   BUSINESSPROJECT_ID {
		          get{ return _BUSINESSPROJECT_ID; }
		          set {
		              if (_BUSINESSPROJECT_ID != value) { 
		                  _BUSINESSPROJECT_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 业务名称
		      /// </summary>
		      [DataMember]
		      public string   BUSINESSPROJECT_NAME {
		          get{ return _BUSINESSPROJECT_NAME; }
		          set {
		              if (_BUSINESSPROJECT_NAME != value) { 
		                  _BUSINESSPROJECT_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 业务项目ico
		      /// </summary>
		      [DataMember]
		      public string   BUSINESSPROJECT_ICO {
		          get{ return _BUSINESSPROJECT_ICO; }
		          set {
		              if (_BUSINESSPROJECT_ICO != value) { 
		                  _BUSINESSPROJECT_ICO = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 所属大区id
		      /// </summary>
		      [DataMember]
		      public int?   SERVERPART_ID {
		          get{ return _SERVERPART_ID; }
		          set {
		              if (_SERVERPART_ID != value) { 
		                  _SERVERPART_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 区域Ids
		      /// </summary>
		      [DataMember]
		      public string   SERVERPART_IDS {
		          get{ return _SERVERPART_IDS; }
		          set {
		              if (_SERVERPART_IDS != value) { 
		                  _SERVERPART_IDS = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 数据区域类型
		      /// </summary>
		      [DataMember]
		      public string   SERVERPART_TYPE {
		          get{ return _SERVERPART_TYPE; }
		          set {
		              if (_SERVERPART_TYPE != value) { 
		                  _SERVERPART_TYPE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 所属大区名称
		      /// </summary>
		      [DataMember]
		      public string   SERVERPART_NAME {
		          get{ return _SERVERPART_NAME; }
		          set {
		              if (_SERVERPART_NAME != value) { 
		                  _SERVERPART_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 客流指数
		      /// </summary>
		      [DataMember]
		      public int?   SECTIONFLOW_NUM {
		          get{ return _SECTIONFLOW_NUM; }
		          set {
		              if (_SECTIONFLOW_NUM != value) { 
		                  _SECTIONFLOW_NUM = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 楼铺ID
		      /// </summary>
		      [DataMember]
		      public string   SERVERPARTSHOP_ID {
		          get{ return _SERVERPARTSHOP_ID; }
		          set {
		              if (_SERVERPARTSHOP_ID != value) { 
		                  _SERVERPARTSHOP_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 楼铺名称
		      /// </summary>
		      [DataMember]
		      public string   SERVERPARTSHOP_NAME {
		          get{ return _SERVERPARTSHOP_NAME; }
		          set {
		              if (_SERVERPARTSHOP_NAME != value) { 
		                  _SERVERPARTSHOP_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌ID
		      /// </summary>
		      [DataMember]
		      public int?   BRAND_ID {
		          get{ return _BRAND_ID; }
		          set {
		              if (_BRAND_ID != value) { 
		                  _BRAND_ID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌Ids
		      /// </summary>
		      [DataMember]
		      public string   BRAND_IDS {
		          get{ return _BRAND_IDS; }
		          set {
		              if (_BRAND_IDS != value) { 
		                  _BRAND_IDS = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌名称
		      /// </summary>
		      [DataMember]
		      public string   BRAND_NAME {
		          get{ return _BRAND_NAME; }
		          set {
		              if (_BRAND_NAME != value) { 
		                  _BRAND_NAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌类型名称
		      /// </summary>
		      [DataMember]
		      public string   BRAND_TYPENAME {
		          get{ return _BRAND_TYPENAME; }
		          set {
		              if (_BRAND_TYPENAME != value) { 
		                  _BRAND_TYPENAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 经营业态ID
		      /// </summary>
		      [DataMember]
		      public int?   BUSINESS_TRADEID {
		          get{ return _BUSINESS_TRADEID; }
		          set {
		              if (_BUSINESS_TRADEID != value) { 
		                  _BUSINESS_TRADEID = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 经营业态Ids
		      /// </summary>
		      [DataMember]
		      public string   BUSINESS_TRADEIDS {
		          get{ return _BUSINESS_TRADEIDS; }
		          set {
		              if (_BUSINESS_TRADEIDS != value) { 
		                  _BUSINESS_TRADEIDS = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 经营业态名称
		      /// </summary>
		      [DataMember]
		      public string   BUSINESS_TRADENAME {
		          get{ return _BUSINESS_TRADENAME; }
		          set {
		              if (_BUSINESS_TRADENAME != value) { 
		                  _BUSINESS_TRADENAME = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 录入类型。0为正常，1为开业中
		      /// </summary>
		      [DataMember]
		      public short?   BUSINESS_STATE {
		          get{ return _BUSINESS_STATE; }
		          set {
		              if (_BUSINESS_STATE != value) { 
		                  _BUSINESS_STATE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 业态:1为实体业态、2为住宿业态
		      /// </summary>
		      [DataMember]
		      public short?   BUSINESS_TYPE {
		          get{ return _BUSINESS_TYPE; }
		          set {
		              if (_BUSINESS_TYPE != value) { 
		                  _BUSINESS_TYPE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 结算方式。0为按业务项目，1为按品牌
		      /// </summary>
		      [DataMember]
		      public short?   SETTLEMENT_MODES {
		          get{ return _SETTLEMENT_MODES; }
		          set {
		              if (_SETTLEMENT_MODES != value) { 
		                  _SETTLEMENT_MODES = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目起始时间
		      /// </summary>
		      [DataMember]
		      public string   PROJECT_STARTDATE {
		          get{ return _PROJECT_STARTDATE; }
		          set {
		              if (_PROJECT_STARTDATE != value) { 
		                  _PROJECT_STARTDATE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目截止时间
		      /// </summary>
		      [DataMember]
		      public string   PROJECT_ENDDATE {
		          get{ return _PROJECT_ENDDATE; }
		          set {
		              if (_PROJECT_ENDDATE != value) { 
		                  _PROJECT_ENDDATE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目总金额合计
		      /// </summary>
		      [DataMember]
		      public double?   PROJECT_AMOUNT {
		          get{ return _PROJECT_AMOUNT; }
		          set {
		              // With double?, NaN never equals itself, so assigning NaN always reaches the
		              // assignment even when NaN is already stored. For any other number the
		              // outcome matches the integer members.
		              if (_PROJECT_AMOUNT != value) { 
		                  _PROJECT_AMOUNT = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 合同天数
		      /// </summary>
		      [DataMember]
		      public int?   COMPACT_DURATION {
		          get{ return _COMPACT_DURATION; }
		          set {
		              if (_COMPACT_DURATION != value) { 
		                  _COMPACT_DURATION = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目合计天数
		      /// </summary>
		      [DataMember]
		      public int?   PROJECT_DAYS {
		          get{ return _PROJECT_DAYS; }
		          set {
		              if (_PROJECT_DAYS != value) { 
		                  _PROJECT_DAYS = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 提成比例
		      /// </summary>
		      [DataMember]
		      public string   COMMISSION_RATIO {
		          get{ return _COMMISSION_RATIO; }
		          set {
		              if (_COMMISSION_RATIO != value) { 
		                  _COMMISSION_RATIO = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目期内开业天数
		      /// </summary>
		      [DataMember]
		      public int?   BUSINESSDAYS {
		          get{ return _BUSINESSDAYS; }
		          set {
		              if (_BUSINESSDAYS != value) { 
		                  _BUSINESSDAYS = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目期内日均营业额
		      /// </summary>
		      [DataMember]
		      public double?   DAILY_AMOUNT {
		          get{ return _DAILY_AMOUNT; }
		          set {
		              if (_DAILY_AMOUNT != value) { 
		                  _DAILY_AMOUNT = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 项目期内开业天营业额合计
		      /// </summary>
		      [DataMember]
		      public double?   REVENUE_AMOUNT {
		          get{ return _REVENUE_AMOUNT; }
		          set {
		              if (_REVENUE_AMOUNT != value) { 
		                  _REVENUE_AMOUNT = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌提成价格
		      /// </summary>
		      [DataMember]
		      public double?   ROYALTY_PRICE {
		          get{ return _ROYALTY_PRICE; }
		          set {
		              if (_ROYALTY_PRICE != value) { 
		                  _ROYALTY_PRICE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 品牌费用价格
		      /// </summary>
		      [DataMember]
		      public double?   SUBROYALTY_PRICE {
		          get{ return _SUBROYALTY_PRICE; }
		          set {
		              if (_SUBROYALTY_PRICE != value) { 
		                  _SUBROYALTY_PRICE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 是否购买了历史数据。0为不包含历史数据，1为包含历史数据
		      /// </summary>
		      [DataMember]
		      public short?   HISTORY_DATA {
		          get{ return _HISTORY_DATA; }
		          set {
		              if (_HISTORY_DATA != value) { 
		                  _HISTORY_DATA = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 费用类型。0为不包含借位数据，1为包含借位数据
		      /// </summary>
		      [DataMember]
		      public short?   DATA_TYPE {
		          get{ return _DATA_TYPE; }
		          set {
		              if (_DATA_TYPE != value) { 
		                  _DATA_TYPE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 启用状态
		      /// </summary>
		      [DataMember]
		      public short?   BRANDRECEIVABLE_STATE {
		          get{ return _BRANDRECEIVABLE_STATE; }
		          set {
		              if (_BRANDRECEIVABLE_STATE != value) { 
		                  _BRANDRECEIVABLE_STATE = value;
		                  
		              }
		          }
		      }
  
		      /// <summary>
		      /// 统计时间
		      /// </summary>
		      [DataMember]
		      public DateTime?   RECORD_DATE {
		          get{ return _RECORD_DATE; }
		          set {
		              // Because DateTime equality ignores Kind, a value with the same ticks but a
		              // different Kind fails this check and leaves the old Kind in place. For
		              // example, a UTC time assigned over an equal-tick local time is not stored,
		              // so later reads and serialization still see the stored Kind.
		              if (_RECORD_DATE != value) { 
		                  _RECORD_DATE = value;
		                  
		              }
		          }
		      }
		   
		   #endregion
		}
	}
