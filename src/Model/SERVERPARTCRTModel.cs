/*
 * Carries one record of account, department, cost-center, serverpart and tax values as nullable
 * fields behind get/set properties that only store what is assigned. Every public property is a
 * [DataMember], so the serializer reads and writes through these properties and their names form
 * the contract. Nothing is computed, validated or cross-checked between members; SERVERPART_ID and
 * SERVERPART_IDS, for instance, can disagree without notice. Members start null and stay null when
 * missing from incoming data.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The same contract rules apply as for RTSERVERPARTSHOPModel. The wire namespace comes from
    /// the CLR namespace AlsaRen.Common.Model, not the WorkFlow folder, so moving the class to
    /// another namespace changes it.
    /// </summary>
    [DataContract]
    public class SERVERPARTCRTModel
    {
        //基础信息
        private Nullable<int> _SERVERPARTCRT_ID;
        /// <summary>
        /// Codes and names travel as separate strings with nothing linking them, so updating
        /// ACCOUNTBODY_CODE without ACCOUNTBODY_NAME, or COSTCENTER_CODE without COSTCENTER_NAME,
        /// leaves the pair inconsistent.
        /// </summary>
        private string _ACCOUNTBODY_CODE;
        private string _ACCOUNTBODY_NAME;
        private string _DEPARTMENT_CODE;
        private string _COSTCENTER_CODE;
        private string _COSTCENTER_NAME;
        private string _SERVERPART_CODE;
        /// <summary>
        /// Kept as one string beside the single SERVERPART_CODE, and likewise SERVERPART_IDS beside
        /// SERVERPART_ID; no parsing or splitting happens here.
        /// </summary>
        private string _SERVERPART_CODES;
        private Nullable<int> _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _RESPONSIBLEDEP_CODE;
        /// <summary>
        /// decimal stores base-10 values, so amounts such as 0.1 are exact. Decimal equality
        /// ignores scale: 1.0m and 1.00m compare equal, so setting 1.00m over a stored 1.0m skips
        /// the store and the earlier value with its scale stays.
        /// </summary>
        private Nullable<decimal> _STAYTAX;
        private Nullable<decimal> _PROPERTYTAX;
        private Nullable<decimal> _ACCOUNTTAX;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// DateTime equality compares only ticks and ignores Kind. Assigning the same ticks with a
        /// different Kind therefore skips the store and keeps the earlier Kind, which changes how
        /// the serializer writes the zone.
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        /// <summary>
        /// Int32? is the same type as int?. These index values are stored as given; this class
        /// applies no ordering or range check to them.
        /// </summary>
        private Nullable<Int32> _SPREGIONTYPE_INDEX;
        private Nullable<Int32> _SERVERPART_INDEX;
        private Nullable<int> _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_NAME;
        private string _SERVERPART_NAME;


        /// <summary>
        /// Every setter here follows the same compare-then-store rule, so assigning an equal value
        /// leaves state untouched and no other code runs on a change.
        /// </summary>
        [DataMember]
        public Nullable<int> SERVERPARTCRT_ID
        {
            get { return _SERVERPARTCRT_ID; }
            set
            {
                if (_SERVERPARTCRT_ID != value)
                {
                    _SERVERPARTCRT_ID = value;
                }
            }
        }

        [DataMember]
        public string ACCOUNTBODY_CODE
        {
            get { return _ACCOUNTBODY_CODE; }
            set
            {
                if (_ACCOUNTBODY_CODE != value)
                {
                    _ACCOUNTBODY_CODE = value;
                }
            }
        }

        [DataMember]
        public string ACCOUNTBODY_NAME
        {
            get { return _ACCOUNTBODY_NAME; }
            set
            {
                if (_ACCOUNTBODY_NAME != value)
                {
                    _ACCOUNTBODY_NAME = value;
                }
            }
        }

        [DataMember]
        public string DEPARTMENT_CODE
        {
            get { return _DEPARTMENT_CODE; }
            set
            {
                if (_DEPARTMENT_CODE != value)
                {
                    _DEPARTMENT_CODE = value;
                }
            }
        }

         [DataMember]
        public string COSTCENTER_CODE
        {
            get { return _COSTCENTER_CODE; }
            set
            {
                if (_COSTCENTER_CODE != value)
                {
                    _COSTCENTER_CODE = value;
                }
            }
        }

        [DataMember]
        public string COSTCENTER_NAME
        {
            get { return _COSTCENTER_NAME; }
            set
            {
                if (_COSTCENTER_NAME != value)
                {
                    _COSTCENTER_NAME = value;
                }
            }
        }


         [DataMember]
        public string SERVERPART_CODE
        {
            get { return _SERVERPART_CODE; }
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;
                }
            }
        }
         [DataMember]
         public string SERVERPART_CODES
         {
             get { return _SERVERPART_CODES; }
             set
             {
                 if (_SERVERPART_CODES != value)
                 {
                     _SERVERPART_CODES = value;
                 }
             }
         }

        [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

         [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

         [DataMember]
        public string RESPONSIBLEDEP_CODE
        {
            get { return _RESPONSIBLEDEP_CODE; }
            set
            {
                if (_RESPONSIBLEDEP_CODE != value)
                {
                    _RESPONSIBLEDEP_CODE = value;
                }
            }
        }

         [DataMember]
        public Nullable<decimal> STAYTAX
        {
            get { return _STAYTAX; }
            set
            {
                if (_STAYTAX != value)
                {
                    _STAYTAX = value;
                }
            }
        }

        [DataMember]
        public Nullable<decimal> PROPERTYTAX
        {
            get { return _PROPERTYTAX; }
            set
            {
                if (_PROPERTYTAX != value)
                {
                    _PROPERTYTAX = value;
                }
            }
        }

        [DataMember]
        public Nullable<decimal> ACCOUNTTAX
        {
            get { return _ACCOUNTTAX; }
            set
            {
                if (_ACCOUNTTAX != value)
                {
                    _ACCOUNTTAX = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> STAFF_ID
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

        /// <summary>
        /// When null, this member is written as an explicit nil element rather than omitted. On
        /// input, a missing element also leaves it null.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        [DataMember]
        public Nullable<Int32> SPREGIONTYPE_INDEX
        {
            get { return _SPREGIONTYPE_INDEX; }
            set
            {
                if (_SPREGIONTYPE_INDEX != value)
                {
                    _SPREGIONTYPE_INDEX = value;
                }
            }
        }

        [DataMember]
        public Nullable<Int32> SERVERPART_INDEX
        {
            get { return _SERVERPART_INDEX; }
            set
            {
                if (_SERVERPART_INDEX != value)
                {
                    _SERVERPART_INDEX = value;
                }
            }
        }


        [DataMember]
        public Nullable<int> SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
        }

         [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }

         /// <summary>
         /// Like every member here, this one is optional on input, so older payloads without it
         /// deserialize with SERVERPART_NAME left null.
         /// </summary>
         [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

    }
}
