/*
 * Holds one row of the CHARTCONFIG table as a data contract. It has fourteen private fields, and
 * each is exposed through a [DataMember] property, so DataContractSerializer reads and writes
 * every value through the getters and setters. No property validates or converts its value. Each
 * setter only compares the incoming value with the stored one and assigns it when they differ. A
 * new instance has every field null until something sets it, and ChartSettingModel in
 * ModelBuilder.cs collects these rows in its ChartConfigList.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  实体类，表名:CHARTCONFIGModel 数据表:CHARTCONFIG  
    ///</summary>
    [DataContract]
    public class CHARTCONFIGModel
    {
        #region - Variable Declaration - 
		/// <summary>
		/// Value-type fields are wrapped in System.Nullable, so an unset value stays null and is
		/// distinct from 0; the string fields are null by default too.
		/// </summary>
		private	System.Nullable<Int32> _CHARTCONFIG_ID;
		/// <summary>
		/// The property comment says this holds a parent id, but nothing in the class checks that
		/// it names an existing row or that it differs from this row's own CHARTCONFIG_ID.
		/// </summary>
		private	System.Nullable<Int32> _CHARTCONFIG_PID;
		private	System.Nullable<Int32> _CHART_ID;
		private	string _CHARTCONFIG_NAME;
		private	string _CHARTCONFIG_VALUE;
		private	string _CHARTCONFIG_SUBVALUE;
		/// <summary>
		/// The Int16 fields for required, state and array accept any short value, and this class
		/// maps no number to a meaning. Null, 0 and 1 are three separate stored values.
		/// </summary>
		private	System.Nullable<Int16> _CHARTCONFIG_REQUIRED;
		private	System.Nullable<Int32> _CHARTCONFIG_INDEX;
		private	System.Nullable<Int16> _CHARTCONFIG_STATE;
		private	System.Nullable<Int32> _STAFF_ID;
        /// <summary>
        /// The operator name is a separate string from STAFF_ID, and the class never keeps the two
        /// in step, so setting one leaves the other unchanged.
        /// </summary>
        private string _STAFF_NAME;
        private	System.Nullable<DateTime> _OPERATE_DATE;
		private	string _CHARTCONFIG_DESC;
		private	System.Nullable<Int16> _CHARTCONFIG_ARRAY;
        #endregion	
        #region - Public Properties - 
		///<summary>
        ///  CHARTCONFIG_ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> CHARTCONFIG_ID
        {
            get{ return this._CHARTCONFIG_ID; }
			set
            {
                // The lifted != on Nullable<Int32> works like this: null against null compares
                // equal and skips the write, and null against 5 compares unequal and stores 5. The
                // guard therefore only skips writing a value identical to the stored one.
                if (this._CHARTCONFIG_ID != value)
                {
                    this._CHARTCONFIG_ID = value;
                }
            }
        }

        ///<summary>
        /// 父级编号
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> CHARTCONFIG_PID
	    {
            get{ return this._CHARTCONFIG_PID; }
			set
            {
                if (this._CHARTCONFIG_PID != value)
                {
                    this._CHARTCONFIG_PID = value;
                }
            }
        }
        
        ///<summary>
        /// 外键：CHART_ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> CHART_ID
	    {
            get{ return this._CHART_ID; }
			set
            {
                if (this._CHART_ID != value)
                {
                    this._CHART_ID = value;
                }
            }
        }

        ///<summary>
        /// 参数名
        ///</summary>
        [DataMember]
        public string CHARTCONFIG_NAME
        {
            get{ return this._CHARTCONFIG_NAME; }
            set
            {
                // String != compares content, not reference, so an equal string from elsewhere
                // keeps the existing instance. Null and "" compare unequal, so switching between
                // them is stored.
                if (this._CHARTCONFIG_NAME != value)
                {
                    this._CHARTCONFIG_NAME = value;
                }
            }
        }

        ///<summary>
        /// 参数值
        ///</summary>
        [DataMember]
        public string CHARTCONFIG_VALUE
        {
            get{ return this._CHARTCONFIG_VALUE; }
            set
            {
                if (this._CHARTCONFIG_VALUE != value)
                {
                    // The value is kept verbatim, and its companion CHARTCONFIG_SUBVALUE is stored
                    // independently, so neither is checked against the other.
                    this._CHARTCONFIG_VALUE = value;
                }
            }
        }

        ///<summary>
        /// 参数类型
        ///</summary>
        [DataMember]
        public string CHARTCONFIG_SUBVALUE
        {
            get{ return this._CHARTCONFIG_SUBVALUE; }
            set
            {
                if (this._CHARTCONFIG_SUBVALUE != value)
                {
                    this._CHARTCONFIG_SUBVALUE = value;
                }
            }
        }

        ///<summary>
        /// 参数必填
        ///</summary>
        [DataMember]
        public System.Nullable<Int16> CHARTCONFIG_REQUIRED
        {
            get{ return this._CHARTCONFIG_REQUIRED; }
			set
            {
                if (this._CHARTCONFIG_REQUIRED != value)
                {
                    this._CHARTCONFIG_REQUIRED = value;
                }
            }
        }

        ///<summary>
        /// 排序
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> CHARTCONFIG_INDEX
	    {
            get{ return this._CHARTCONFIG_INDEX; }
			set
            {
                // Any Int32 is accepted here, including negative numbers and the same index on
                // several rows. The class does no sorting of its own.
                if (this._CHARTCONFIG_INDEX != value)
                {
                    this._CHARTCONFIG_INDEX = value;
                }
            }
        }

        ///<summary>
        /// 状态
        ///</summary>
        [DataMember]
        public System.Nullable<Int16> CHARTCONFIG_STATE
        {
            get{ return this._CHARTCONFIG_STATE; }
			set
            {
                if (this._CHARTCONFIG_STATE != value)
                {
                    this._CHARTCONFIG_STATE = value;
                }
            }
        }

        ///<summary>
        /// 操作员ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> STAFF_ID
        {
            get{ return this._STAFF_ID; }
			set
            {
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
        }

        ///<summary>
        /// 操作员姓名
        ///</summary>
        [DataMember]
        public string STAFF_NAME
        {
            get{ return this._STAFF_NAME; }
			set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
        }
        
        ///<summary>
        /// 操作时间
	    ///</summary>
        [DataMember]
        public System.Nullable<DateTime> OPERATE_DATE
	    {
            get{ return this._OPERATE_DATE; }
			set
            {
                // DateTime equality compares ticks only and ignores Kind. If the stored value and
                // the new one have equal ticks but different Kind, the guard skips the write and
                // the old Kind stays.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        ///<summary>
        /// 备注
        ///</summary>
        [DataMember]
        public string CHARTCONFIG_DESC
        {
            get{ return this._CHARTCONFIG_DESC; }
            set
            {
                if (this._CHARTCONFIG_DESC != value)
                {
                    this._CHARTCONFIG_DESC = value;
                }
            }
        }

        ///<summary>
        /// 参数是否数组
        ///</summary>
        [DataMember]
        public System.Nullable<Int16> CHARTCONFIG_ARRAY
        {
            get{ return this._CHARTCONFIG_ARRAY; }
			set
            {
                // As with the other Int16 fields, null and 0 are stored as different values, and
                // no value is converted to a bool here.
                if (this._CHARTCONFIG_ARRAY != value)
                {
                    this._CHARTCONFIG_ARRAY = value;
                }
            }
        }
        #endregion		
    }
}
