/*
 * Holds one preferred-rating configuration record as a serializable data contract. Every value
 * sits in a nullable private field exposed through a [DataMember] property, so a serializer reads
 * and writes the properties rather than the fields, and any member missing from the input stays
 * null. Each setter compares the incoming value with the stored one and assigns only when they
 * differ. Nothing else runs in a setter, so the net effect matches a plain assignment.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 配置表：AlsaRen.Common.Model.PREFERRED_RATING_T
    /// </summary>
    [DataContract]
    public class PREFERRED_RATINGModel
    {
        #region Model
		/// <summary>
		/// Nullable backing fields let every column stay unset, and only the properties carry
		/// [DataMember], so these fields are serialized through them.
		/// </summary>
		private int? _PREFERRED_RATING_ID;
		private int? _PREFERRED_RATING_TYPE;
		private int? _SERVERPART_TYPE;
		private int? _BUSINESS_TRADE;
		private string _BUSINESS_TRADES;
		private int? _INDICATOR_TYPE;
		private double? _WEIGHT_RATIO;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
        private short? _PREFERRED_RATING_STATE;
		private string _PREFERRED_RATING_DESC;
		/// <summary>
		/// 优先户评分主键
		/// </summary>
         [DataMember]
        public int? PREFERRED_RATING_ID
		{
			set
			{
				// In a nullable comparison, null against null counts as equal and skips the
				// assignment, while null against a number counts as different, so clearing a set
				// value still writes null.
				if(_PREFERRED_RATING_ID != value)
				{
					_PREFERRED_RATING_ID = value;
				}
			}
			get{return _PREFERRED_RATING_ID;}
		}
		/// <summary>
		/// 优先户类型 1开发商 2开发商项目 3代理公司  4发售方
		/// </summary>
         [DataMember]
        public int? PREFERRED_RATING_TYPE
		{
			set
			{
				if(_PREFERRED_RATING_TYPE != value)
				{
					_PREFERRED_RATING_TYPE = value;
				}
			}
			get{return _PREFERRED_RATING_TYPE;}
		}
		/// <summary>
		/// 评分类型: 1内部服务部件2外部服务部件3企业3.0服务部件等
		/// </summary>
         [DataMember]
        public int? SERVERPART_TYPE
		{
			set
			{
				if(_SERVERPART_TYPE != value)
				{
					_SERVERPART_TYPE = value;
				}
			}
			get{return _SERVERPART_TYPE;}
		}
		/// <summary>
		/// 业态类型 3开发商:2住宅;3商办;4车位存储
                 /// 4开发商项目:6住宅 7商办、8车位存储 
		/// </summary>
         [DataMember]
        public int? BUSINESS_TRADE
		{
			set
			{
				if(_BUSINESS_TRADE != value)
				{
					_BUSINESS_TRADE = value;
				}
			}
			get{return _BUSINESS_TRADE;}
		}
		/// <summary>
		/// 业态类型集合,当优先户为开发商时，传数据字典的Key
		/// </summary>
         [DataMember]
        public string BUSINESS_TRADES
		{
			set
			{
				// String != compares content, so an equal string held in a different object is not
				// stored in place of the existing one.
				if(_BUSINESS_TRADES != value)
				{
					_BUSINESS_TRADES = value;
				}
			}
			get{return _BUSINESS_TRADES;}
		}
		/// <summary>
		/// 指标类型0无1服务部件下拉选自定义2自然文本输入3服务部件按分数计算
		/// </summary>
         [DataMember]
        public int? INDICATOR_TYPE
		{
			set
			{
				if(_INDICATOR_TYPE != value)
				{
					_INDICATOR_TYPE = value;
				}
			}
			get{return _INDICATOR_TYPE;}
		}
		/// <summary>
		/// 不同评分类型配置的比例，如评分种类为信控服务时，信控服务比例为50%
		/// </summary>
         [DataMember]
        public double? WEIGHT_RATIO
		{
			set
			{
				// NaN never equals itself, so assigning NaN always writes the field.
				if(_WEIGHT_RATIO != value)
				{
					_WEIGHT_RATIO = value;
				}
			}
			get{return _WEIGHT_RATIO;}
		}
		/// <summary>
		/// 操作人ID
		/// </summary>
         [DataMember]
        public int? STAFF_ID
		{
			set
			{
				if(_STAFF_ID != value)
				{
					_STAFF_ID = value;
				}
			}
			get{return _STAFF_ID;}
		}
		/// <summary>
		/// 操作人名称
		/// </summary>
         [DataMember]
        public string STAFF_NAME
		{
			set
			{
				if(_STAFF_NAME != value)
				{
					_STAFF_NAME = value;
				}
			}
			get{return _STAFF_NAME;}
		}
		/// <summary>
		/// 操作日期
		/// </summary>
         [DataMember]
        public DateTime? OPERATE_DATE
		{
			set
			{
				// DateTime equality compares ticks only, not Kind, so a value with the same ticks
				// but a different Kind leaves the old value and its Kind in place.
				if(_OPERATE_DATE != value)
				{
					_OPERATE_DATE = value;
				}
			}
			get{return _OPERATE_DATE;}
		}
		/// <summary>
		/// 状态0无效；1生效；2失效；3作废
		/// </summary>
         [DataMember]
        public short? PREFERRED_RATING_STATE
		{
			set
			{
				if(_PREFERRED_RATING_STATE != value)
				{
					_PREFERRED_RATING_STATE = value;
				}
			}
			get{return _PREFERRED_RATING_STATE;}
		}
		/// <summary>
		/// 失效,作废原因
		/// </summary>
         [DataMember]
        public string PREFERRED_RATING_DESC
		{
			set
			{
				if(_PREFERRED_RATING_DESC != value)
				{
					_PREFERRED_RATING_DESC = value;
				}
			}
			get{return _PREFERRED_RATING_DESC;}
		}
		#endregion Model
	}
}
