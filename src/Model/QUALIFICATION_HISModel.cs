/*
 * Holds one row of the QUALIFICATION_HIS table as a data contract with seventeen private fields,
 * each exposed by a [DataMember] property so DataContractSerializer reads and writes them through
 * the accessors. Every setter uses the same compare-then-assign pattern with no validation, and
 * every field starts null. Date-like values use three representations: Int32 for the issuing date,
 * Int64 for the start, end and delay dates, and DateTime for the operation time. The class
 * converts none of them. QUALIFICATION_ID ties a history row to a qualification by value only.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  实体类，表名:QUALIFICATION_HISModel 数据表:QUALIFICATION_HIS 用户资质历史表 
    ///</summary>
    [DataContract]
    public class QUALIFICATION_HISModel
    {
        #region - Variable Declaration - 
		private System.Nullable<Int32> _QUALIFICATION_HIS_ID;
        private System.Nullable<Int32> _QUALIFICATION_ID;
        /// <summary>
        /// The type is a nullable Int16 that accepts any short value. Null and 0 are stored as
        /// different values, and no number is mapped to a meaning here.
        /// </summary>
        private System.Nullable<Int16> _QUALIFICATION_TYPE;
        private string _QUALIFICATION_NAME;
        private string _QUALIFICATION_CODE;
        private string _ISSUING_AUTHORITY;
        /// <summary>
        /// This date is an Int32 while the other qualification dates are Int64. Copying it into
        /// them widens implicitly, but moving an Int64 date into it needs an explicit cast. In an
        /// unchecked context that cast keeps only the low 32 bits of any value above 2147483647.
        /// </summary>
        private System.Nullable<Int32> _ISSUING_DATE;
        /// <summary>
        /// Start, end and delay are kept in no enforced order, so a start larger than the end is
        /// stored as it is.
        /// </summary>
        private System.Nullable<Int64> _QUALIFICATION_STARTDATE;
        private System.Nullable<Int64> _QUALIFICATION_ENDDATE;
        private System.Nullable<Int64> _QUALIFICATION_DELAYDATE;
        /// <summary>
        /// The merchant id and supplier id are both nullable and independent. The class allows
        /// both, one or neither to be set.
        /// </summary>
        private System.Nullable<Int32> _BUSINESSMAN_ID;
        private System.Nullable<Int32> _SUPPLIER_ID;
        /// <summary>
        /// The operator id and name are separate values that the class never keeps consistent.
        /// </summary>
        private System.Nullable<Int32> _STAFF_ID;
        private string _STAFF_NAME;
        private System.Nullable<DateTime> _OPERATE_DATE;
        private System.Nullable<Int16> _QUALIFICATION_STATE;
        private string _QUALIFICATION_DESC;
        #endregion	
        #region - Public Properties - 
		///<summary>
        /// QUALIFICATION_HIS_ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> QUALIFICATION_HIS_ID
        {
            get { return _QUALIFICATION_HIS_ID; }
            set
            {
                if (_QUALIFICATION_HIS_ID != value)
                {
                    _QUALIFICATION_HIS_ID = value;
                }
            }
        }

        ///<summary>
        /// 资质ID
        ///</summary>
        [DataMember]
        public System.Nullable<Int32> QUALIFICATION_ID
        {
            get { return _QUALIFICATION_ID; }
            set
            {
                if (_QUALIFICATION_ID != value)
                {
                    _QUALIFICATION_ID = value;
                }
            }
        }

        ///<summary>
        /// 资质类型
        ///</summary>
        [DataMember]
        public System.Nullable<Int16> QUALIFICATION_TYPE
        {
            get { return _QUALIFICATION_TYPE; }
            set
            {
                if (_QUALIFICATION_TYPE != value)
                {
                    _QUALIFICATION_TYPE = value;
                }
            }
        }

        ///<summary>
        /// 资质名称
        ///</summary>
        [DataMember]
        public string QUALIFICATION_NAME
        {
            get { return _QUALIFICATION_NAME; }
            set
            {
                if (_QUALIFICATION_NAME != value)
                {
                    _QUALIFICATION_NAME = value;
                }
            }
        }

        ///<summary>
        /// 资质编码
        ///</summary>
        [DataMember]
        public string QUALIFICATION_CODE
        {
            get { return _QUALIFICATION_CODE; }
            set
            {
                if (_QUALIFICATION_CODE != value)
                {
                    _QUALIFICATION_CODE = value;
                }
            }
        }

        ///<summary>
        /// 发证机关
        ///</summary>
        [DataMember]
        public string ISSUING_AUTHORITY
        {
            get { return _ISSUING_AUTHORITY; }
            set
            {
                if (_ISSUING_AUTHORITY != value)
                {
                    _ISSUING_AUTHORITY = value;
                }
            }
        }

        ///<summary>
        /// 发证日期
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> ISSUING_DATE
	    {
			get { return _ISSUING_DATE; }
			set 
            { 
                if (_ISSUING_DATE != value) 
                { 
                    _ISSUING_DATE = value;
                }
            }
        }
        
        ///<summary>
        /// 资质起始日期
	    ///</summary>
        [DataMember]
        public System.Nullable<Int64> QUALIFICATION_STARTDATE
	    {
			get { return _QUALIFICATION_STARTDATE; }
			set 
            { 
                // The lifted != on Nullable<Int64> treats null as unequal to any number. Setting 0
                // over null stores 0, and setting null over 0 clears the field.
                if (_QUALIFICATION_STARTDATE != value) 
                { 
                    _QUALIFICATION_STARTDATE = value;
                }
            }
        }
        
        ///<summary>
        /// 资质到期日期
	    ///</summary>
        [DataMember]
        public System.Nullable<Int64> QUALIFICATION_ENDDATE
	    {
			get { return _QUALIFICATION_ENDDATE; }
			set 
            { 
                if (_QUALIFICATION_ENDDATE != value) 
                { 
                    _QUALIFICATION_ENDDATE = value;
                }
            }
        }
        
        ///<summary>
        /// 延期日期
	    ///</summary>
        [DataMember]
        public System.Nullable<Int64> QUALIFICATION_DELAYDATE
	    {
			get { return _QUALIFICATION_DELAYDATE; }
			set 
            { 
                if (_QUALIFICATION_DELAYDATE != value) 
                { 
                    _QUALIFICATION_DELAYDATE = value;
                }
            }
        }
        
        ///<summary>
        /// 资质所属的商户ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> BUSINESSMAN_ID
	    {
			get { return _BUSINESSMAN_ID; }
			set 
            { 
                if (_BUSINESSMAN_ID != value) 
                { 
                    _BUSINESSMAN_ID = value;
                }
            }
        }
        
        ///<summary>
        /// 资质所属的供应商ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> SUPPLIER_ID
	    {
			get { return _SUPPLIER_ID; }
			set 
            { 
                if (_SUPPLIER_ID != value) 
                { 
                    _SUPPLIER_ID = value;
                }
            }
        }
        
        ///<summary>
        /// 操作员ID
	    ///</summary>
        [DataMember]
        public System.Nullable<Int32> STAFF_ID
	    {
			get { return _STAFF_ID; }
			set 
            { 
                if (_STAFF_ID != value) 
                { 
                    _STAFF_ID = value;
                }
            }
        }

        ///<summary>
        /// 操作员姓名
        ///</summary>
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        ///<summary>
        /// 操作时间
	    ///</summary>
        [DataMember]
        public System.Nullable<DateTime> OPERATE_DATE
	    {
			get { return _OPERATE_DATE; }
			set 
            { 
                // OPERATE_DATE is never set automatically. DateTime equality ignores Kind, so a
                // value with equal ticks but a different Kind is not written.
                if (_OPERATE_DATE != value) 
                { 
                    _OPERATE_DATE = value;
                }
            }
        }
        
        ///<summary>
        /// 状态
	    ///</summary>
        [DataMember]
        public System.Nullable<Int16> QUALIFICATION_STATE
	    {
			get { return _QUALIFICATION_STATE; }
			set 
            { 
                // Any Int16 state is stored. No transition between states is checked here.
                if (_QUALIFICATION_STATE != value) 
                { 
                    _QUALIFICATION_STATE = value;
                }
            }
        }

        ///<summary>
        /// 备注
        ///</summary>
        [DataMember]
        public string QUALIFICATION_DESC
        {
            get { return _QUALIFICATION_DESC; }
            set
            {
                // Null and "" compare unequal, so switching between them is stored.
                // Whitespace-only text is kept unchanged.
                if (_QUALIFICATION_DESC != value)
                {
                    _QUALIFICATION_DESC = value;
                }
            }
        }
        #endregion		
    }
}
