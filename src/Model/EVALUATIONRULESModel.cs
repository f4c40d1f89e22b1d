/*
 * Holds one EVALUATIONRULES record as nullable properties exposed to data-contract serialization.
 * Each property reads and writes its own private field through the same compare-then-store setter.
 * The setter has no side effects, raises no notification and validates nothing, so any combination
 * of values, including all null, is accepted. The view model in the same namespace extends this
 * type with one more member.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
        /// <summary>
    /// EVALUATIONRULES数据实体对象
    /// </summary>
    [DataContract]
    public class EVALUATIONRULESModel
    {  
        /// <summary>
        /// DataContractSerializer does not run this class's field initialisers on deserialization.
        /// Every member missing from the input therefore stays null, because none is marked
        /// IsRequired.
        /// </summary>
        private Int32? _EVALUATIONRULES_ID;
		[DataMember]
		public Int32? EVALUATIONRULES_ID 
		{
			get{ return _EVALUATIONRULES_ID; }
			set{ 
                if(_EVALUATIONRULES_ID != value) { 
                    _EVALUATIONRULES_ID = value; 
                } 
            }
		}
		
        /// <summary>
        /// Stored independently of EVALUATIONRULES_ID. Nothing here checks the two against each
        /// other, so they may be equal, and either may be null.
        /// </summary>
        private Int32? _EVALUATIONRULES_PID;
		[DataMember]
		public Int32? EVALUATIONRULES_PID 
		{
			get{ return _EVALUATIONRULES_PID; }
			set{ 
                if(_EVALUATIONRULES_PID != value) { 
                    _EVALUATIONRULES_PID = value; 
                } 
            }
		}
		
        private Int32? _OWNERUNIT_ID;
		[DataMember]
		public Int32? OWNERUNIT_ID 
		{
			get{ return _OWNERUNIT_ID; }
			set{ 
                if(_OWNERUNIT_ID != value) { 
                    _OWNERUNIT_ID = value; 
                } 
            }
		}
		
        private String _OWNERUNIT_NAME;
		[DataMember]
		public String OWNERUNIT_NAME 
		{
			get{ return _OWNERUNIT_NAME; }
			set{ 
                if(_OWNERUNIT_NAME != value) { 
                    _OWNERUNIT_NAME = value; 
                } 
            }
		}
		
        private Int32? _PROVINCE_CODE;
		[DataMember]
		public Int32? PROVINCE_CODE 
		{
			get{ return _PROVINCE_CODE; }
			set{ 
                if(_PROVINCE_CODE != value) { 
                    _PROVINCE_CODE = value; 
                } 
            }
		}
		
        private Int32? _EVALUATIONRULES_TYPE;
		[DataMember]
		public Int32? EVALUATIONRULES_TYPE 
		{
			get{ return _EVALUATIONRULES_TYPE; }
			set{ 
                if(_EVALUATIONRULES_TYPE != value) { 
                    _EVALUATIONRULES_TYPE = value; 
                } 
            }
		}
		
        /// <summary>
        /// Sits beside the string EVALUATION_DEPARTMENT_IDS and the name EVALUATION_DEPARTMENT. All
        /// three are set separately, with no code here keeping them consistent.
        /// </summary>
        private Int32? _EVALUATION_DEPARTMENT_ID;
		[DataMember]
		public Int32? EVALUATION_DEPARTMENT_ID 
		{
			get{ return _EVALUATION_DEPARTMENT_ID; }
			set{ 
                if(_EVALUATION_DEPARTMENT_ID != value) { 
                    _EVALUATION_DEPARTMENT_ID = value; 
                } 
            }
		}
		
        private String _EVALUATION_DEPARTMENT_IDS;
		[DataMember]
		public String EVALUATION_DEPARTMENT_IDS 
		{
			get{ return _EVALUATION_DEPARTMENT_IDS; }
			set{ 
                if(_EVALUATION_DEPARTMENT_IDS != value) { 
                    _EVALUATION_DEPARTMENT_IDS = value; 
                } 
            }
		}
		
        private String _EVALUATION_DEPARTMENT;
		[DataMember]
		public String EVALUATION_DEPARTMENT 
		{
			get{ return _EVALUATION_DEPARTMENT; }
			set{ 
                if(_EVALUATION_DEPARTMENT != value) { 
                    _EVALUATION_DEPARTMENT = value; 
                } 
            }
		}
		
        /// <summary>
        /// An Int32? count-like value with no lower bound enforced, so negative numbers and null
        /// are both stored as given.
        /// </summary>
        private Int32? _EVALUATION_ITEMS;
		[DataMember]
		public Int32? EVALUATION_ITEMS 
		{
			get{ return _EVALUATION_ITEMS; }
			set{ 
                if(_EVALUATION_ITEMS != value) { 
                    _EVALUATION_ITEMS = value; 
                } 
            }
		}
		
        /// <summary>
        /// The string is kept exactly as assigned; null, empty and any length all pass through. An
        /// equal string from another source leaves the earlier instance in place.
        /// </summary>
        private String _EVALUATIONRULES_CONTENT;
		[DataMember]
		public String EVALUATIONRULES_CONTENT 
		{
			get{ return _EVALUATIONRULES_CONTENT; }
			set{ 
                if(_EVALUATIONRULES_CONTENT != value) { 
                    _EVALUATIONRULES_CONTENT = value; 
                } 
            }
		}
		
        /// <summary>
        /// STANDARD_SCORE and EVALUATION_RATIO are separate Double? values that no code here
        /// combines or limits. NaN always passes the inequality test, so assigning it is always
        /// stored.
        /// </summary>
        private Double? _STANDARD_SCORE;
		[DataMember]
		public Double? STANDARD_SCORE 
		{
			get{ return _STANDARD_SCORE; }
			set{ 
                if(_STANDARD_SCORE != value) { 
                    _STANDARD_SCORE = value; 
                } 
            }
		}
		
        private Double? _EVALUATION_RATIO;
		[DataMember]
		public Double? EVALUATION_RATIO 
		{
			get{ return _EVALUATION_RATIO; }
			set{ 
                if(_EVALUATION_RATIO != value) { 
                    _EVALUATION_RATIO = value; 
                } 
            }
		}
		
        private Int32? _EVALUATIONRULES_INDEX;
		[DataMember]
		public Int32? EVALUATIONRULES_INDEX 
		{
			get{ return _EVALUATIONRULES_INDEX; }
			set{ 
                if(_EVALUATIONRULES_INDEX != value) { 
                    _EVALUATIONRULES_INDEX = value; 
                } 
            }
		}
		
        /// <summary>
        /// Int16? holds -32768 through 32767, so wider integer values must be cast before
        /// assignment.
        /// </summary>
        private Int16? _EVALUATIONRULES_STATE;
		[DataMember]
		public Int16? EVALUATIONRULES_STATE 
		{
			get{ return _EVALUATIONRULES_STATE; }
			set{ 
                if(_EVALUATIONRULES_STATE != value) { 
                    _EVALUATIONRULES_STATE = value; 
                } 
            }
		}
		
        private Int32? _STAFF_ID;
		[DataMember]
		public Int32? STAFF_ID 
		{
			get{ return _STAFF_ID; }
			set{ 
                if(_STAFF_ID != value) { 
                    _STAFF_ID = value; 
                } 
            }
		}
		
        private String _STAFF_NAME;
		[DataMember]
		public String STAFF_NAME 
		{
			get{ return _STAFF_NAME; }
			set{ 
                if(_STAFF_NAME != value) { 
                    _STAFF_NAME = value; 
                } 
            }
		}
		
        /// <summary>
        /// Because DateTime equality ignores Kind, replacing a value with one of equal ticks but a
        /// different Kind keeps the old Kind.
        /// </summary>
        private DateTime? _OPERATE_DATE;
		[DataMember]
		public DateTime? OPERATE_DATE 
		{
			get{ return _OPERATE_DATE; }
			set{ 
                if(_OPERATE_DATE != value) { 
                    _OPERATE_DATE = value; 
                } 
            }
		}
		
        private String _EVALUATIONRULES_DESC;
		[DataMember]
		public String EVALUATIONRULES_DESC 
		{
			get{ return _EVALUATIONRULES_DESC; }
			set{ 
                if(_EVALUATIONRULES_DESC != value) { 
                    _EVALUATIONRULES_DESC = value; 
                } 
            }
		}
		
    }
}
