/*
 * Holds one EVALUATIONLEVEL record as a set of nullable values marked for data-contract
 * serialization, so an absent member comes back as null rather than a default number. Each
 * property wraps its own private field. Its setter stores the incoming value only when it compares
 * unequal to the stored one, and does nothing else. No member reads another, so properties can be
 * set in any order and none depends on another being filled first.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
        /// <summary>
    /// EVALUATIONLEVEL数据实体对象
    /// </summary>
    [DataContract]
    public class EVALUATIONLEVELModel
    {  
        /// <summary>
        /// Int32? keeps null apart from 0. On a fresh object, setting 0 compares null != 0, which
        /// is true, so 0 is stored. Setting null afterwards compares 0 != null, also true, so the
        /// field returns to null.
        /// </summary>
        private Int32? _EVALUATIONLEVEL_ID;
		/// <summary>
		/// [DataMember] with no Name or Order uses the property name as the element name. Within
		/// this class, DataContractSerializer writes members in alphabetical order, not in the
		/// order they are declared here.
		/// </summary>
		[DataMember]
		public Int32? EVALUATIONLEVEL_ID 
		{
			get{ return _EVALUATIONLEVEL_ID; }
			set{ 
                if(_EVALUATIONLEVEL_ID != value) { 
                    _EVALUATIONLEVEL_ID = value; 
                } 
            }
		}
		
        /// <summary>
        /// String != compares characters, not references. Assigning an equal string built elsewhere
        /// therefore fails the test and leaves the earlier instance in the field.
        /// </summary>
        private String _EVALUATIONLEVEL_IDS;
		[DataMember]
		public String EVALUATIONLEVEL_IDS 
		{
			get{ return _EVALUATIONLEVEL_IDS; }
			set{ 
                if(_EVALUATIONLEVEL_IDS != value) { 
                    _EVALUATIONLEVEL_IDS = value; 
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
		
        private Int32? _EVALUATIONLEVEL_TYPE;
		[DataMember]
		public Int32? EVALUATIONLEVEL_TYPE 
		{
			get{ return _EVALUATIONLEVEL_TYPE; }
			set{ 
                if(_EVALUATIONLEVEL_TYPE != value) { 
                    _EVALUATIONLEVEL_TYPE = value; 
                } 
            }
		}
		
        /// <summary>
        /// SCORE_START and SCORE_END are set independently and nothing here relates them, so either
        /// may be null or START may exceed END. Double? inequality treats NaN as unequal to itself,
        /// so assigning NaN always rewrites the field.
        /// </summary>
        private Double? _SCORE_START;
		[DataMember]
		public Double? SCORE_START 
		{
			get{ return _SCORE_START; }
			set{ 
                if(_SCORE_START != value) { 
                    _SCORE_START = value; 
                } 
            }
		}
		
        private Double? _SCORE_END;
		[DataMember]
		public Double? SCORE_END 
		{
			get{ return _SCORE_END; }
			set{ 
                if(_SCORE_END != value) { 
                    _SCORE_END = value; 
                } 
            }
		}
		
        private Int32? _EVALUATIONLEVEL_VALUE;
		[DataMember]
		public Int32? EVALUATIONLEVEL_VALUE 
		{
			get{ return _EVALUATIONLEVEL_VALUE; }
			set{ 
                if(_EVALUATIONLEVEL_VALUE != value) { 
                    _EVALUATIONLEVEL_VALUE = value; 
                } 
            }
		}
		
        private String _EVALUATIONLEVEL_NAME;
		[DataMember]
		public String EVALUATIONLEVEL_NAME 
		{
			get{ return _EVALUATIONLEVEL_NAME; }
			set{ 
                if(_EVALUATIONLEVEL_NAME != value) { 
                    _EVALUATIONLEVEL_NAME = value; 
                } 
            }
		}
		
        private Int32? _EVALUATIONLEVEL_INDEX;
		[DataMember]
		public Int32? EVALUATIONLEVEL_INDEX 
		{
			get{ return _EVALUATIONLEVEL_INDEX; }
			set{ 
                if(_EVALUATIONLEVEL_INDEX != value) { 
                    _EVALUATIONLEVEL_INDEX = value; 
                } 
            }
		}
		
        /// <summary>
        /// Int16? limits the stored value to -32768 through 32767. A wider integer has to be cast
        /// before it can be assigned.
        /// </summary>
        private Int16? _EVALUATIONLEVEL_STATE;
		[DataMember]
		public Int16? EVALUATIONLEVEL_STATE 
		{
			get{ return _EVALUATIONLEVEL_STATE; }
			set{ 
                if(_EVALUATIONLEVEL_STATE != value) { 
                    _EVALUATIONLEVEL_STATE = value; 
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
        /// DateTime equality compares ticks and ignores Kind. Setting a value with the same ticks
        /// but a different Kind fails the test, so the stored value keeps its old Kind.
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
		
        private String _EVALUATIONLEVEL_DESC;
		[DataMember]
		public String EVALUATIONLEVEL_DESC 
		{
			get{ return _EVALUATIONLEVEL_DESC; }
			set{ 
                if(_EVALUATIONLEVEL_DESC != value) { 
                    _EVALUATIONLEVEL_DESC = value; 
                } 
            }
		}
		
    }
}
