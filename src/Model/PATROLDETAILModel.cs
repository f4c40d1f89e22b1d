/*
 * Defines a data-contract record for one line item under a patrol: position, situation,
 * rectification period and result, two URL strings, an index, a state, a record date and a
 * description. Each public property is marked as a data member and reads and writes a private
 * backing field. Every setter first compares the incoming value with the stored one and writes
 * only on a difference, so the stored value always ends up equal to what was assigned. The class
 * holds no logic linking its fields and calls no other code.
 */
using System;
using System.Runtime.Serialization;
 

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 巡场SDETAIL接口模型
    /// </summary>
    /// 
    [DataContractAttribute]
    public class PATROLDETAILModel
    {
        /// <summary>
        /// Nullable backing fields start as null, so an item that was never populated reports null
        /// ids rather than 0.
        /// </summary>
        private System.Nullable<int> _PATROLDETAIL_ID;

        /// <summary>
        /// A plain nullable int; nothing in this class checks that it refers to an existing patrol
        /// record.
        /// </summary>
        private System.Nullable<int> _PATROL_ID;

        private string _PATROL_POSITION;

        private string _PATROL_SITUATION;

        private string _RECTIFICATION_PERIOD;

        private string _RECTIFICATION_RESULT;

        /// <summary>
        /// Nullable&lt;short&gt; limits any assigned value to the range -32768 to 32767; a wider
        /// int needs an explicit cast before it can be assigned.
        /// </summary>
        private System.Nullable<short> _PATROLDETAIL_INDEX;

        /// <summary>
        /// Both URL strings are stored as given, with no format check, trimming or encoding.
        /// </summary>
        private string _PATROLDETAIL_URL;

        private string _PATROLDEAL_URL;

        private System.Nullable<short> _PATROLDETAIL_STATE;

        /// <summary>
        /// The only field typed as a date here; the patrol's own dates in PATROLModel are strings.
        /// </summary>
        private System.Nullable<System.DateTime> _RECORD_DATE;

        private string _PATROLDETAIL_DESC;


        /// <summary>
        /// Only members carrying DataMemberAttribute are written by DataContractSerializer, and the
        /// property name becomes the element name, so renaming it changes the serialized form.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> PATROLDETAIL_ID
        {
            get
            {
                return this._PATROLDETAIL_ID;
            }
            set
            {
                // Nullable<int>.Equals returns true when both sides are null or both hold the same
                // number, so assigning null over null, or 5 over 5, skips the write.
                if ((this._PATROLDETAIL_ID.Equals(value) != true))
                {
                    this._PATROLDETAIL_ID = value;

                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<int> PATROL_ID
        {
            get
            {
                return this._PATROL_ID;
            }
            set
            {
                if ((this._PATROL_ID.Equals(value) != true))
                {
                    this._PATROL_ID = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_POSITION
        {
            get
            {
                return this._PATROL_POSITION;
            }
            set
            {
                // For strings the guard compares references, not text: a different string instance
                // with the same characters still gets assigned, which leaves the visible value
                // unchanged.
                if ((object.ReferenceEquals(this._PATROL_POSITION, value) != true))
                {
                    this._PATROL_POSITION = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string PATROL_SITUATION
        {
            get
            {
                return this._PATROL_SITUATION;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROL_SITUATION, value) != true))
                {
                    this._PATROL_SITUATION = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string RECTIFICATION_PERIOD
        {
            get
            {
                return this._RECTIFICATION_PERIOD;
            }
            set
            {
                if ((object.ReferenceEquals(this._RECTIFICATION_PERIOD, value) != true))
                {
                    this._RECTIFICATION_PERIOD = value;
                   
                }
            }
        }

        [DataMemberAttribute()]
        public string RECTIFICATION_RESULT
        {
            get
            {
                return this._RECTIFICATION_RESULT;
            }
            set
            {
                if ((object.ReferenceEquals(this._RECTIFICATION_RESULT, value) != true))
                {
                    this._RECTIFICATION_RESULT = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<short> PATROLDETAIL_INDEX
        {
            get
            {
                return this._PATROLDETAIL_INDEX;
            }
            set
            {
                // Same value-equality guard as the int ids, applied to the short index.
                if ((this._PATROLDETAIL_INDEX.Equals(value) != true))
                {
                    this._PATROLDETAIL_INDEX = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string PATROLDETAIL_URL
        {
            get
            {
                return this._PATROLDETAIL_URL;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROLDETAIL_URL, value) != true))
                {
                    this._PATROLDETAIL_URL = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string PATROLDEAL_URL
        {
            get
            {
                return this._PATROLDEAL_URL;
            }
            set
            {
                if ((object.ReferenceEquals(this._PATROLDEAL_URL, value) != true))
                {
                    this._PATROLDEAL_URL = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<short> PATROLDETAIL_STATE
        {
            get
            {
                return this._PATROLDETAIL_STATE;
            }
            set
            {
                // Assigning null clears the state; null and 0 are different values here and both
                // pass through unchanged.
                if ((this._PATROLDETAIL_STATE.Equals(value) != true))
                {
                    this._PATROLDETAIL_STATE = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public System.Nullable<System.DateTime> RECORD_DATE
        {
            get
            {
                return this._RECORD_DATE;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as equal and the stored Kind is kept.
                if ((this._RECORD_DATE.Equals(value) != true))
                {
                    this._RECORD_DATE = value;
                    
                }
            }
        }

        [DataMemberAttribute()]
        public string PATROLDETAIL_DESC
        {
            get
            {
                return this._PATROLDETAIL_DESC;
            }
            set
            {
                // Like the other strings, the description has no length or content check in this
                // model.
                if ((object.ReferenceEquals(this._PATROLDETAIL_DESC, value) != true))
                {
                    this._PATROLDETAIL_DESC = value;
                    
                }
            }
        }
        
    }
}
