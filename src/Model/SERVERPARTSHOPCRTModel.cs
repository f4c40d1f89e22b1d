/*
 * Records one entry with an identifier, node and counter codes and names, serverpart and shop
 * codes, a small numeric type code, the operating staff member and an operation time. Every member
 * is nullable or a reference type, so any of them may be absent. The setters store the given value
 * and perform no validation or lookups.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    ///<summary>
    ///商铺冲减日志
    ///</summary>
    [DataContract]
    public class SERVERPARTSHOPCRTModel
    {
        /// <summary>
        /// All value-type fields are nullable, so a newly built entry has a null identifier, type,
        /// staff id and date rather than zeros.
        /// </summary>
        private Int32? _SERVERPARTSHOPCRT_ID;
        private String _NODECODE;
        private String _NODENAME;
        private String _COUNTERCODE;
        private String _COUNTERNAME;
        private String _SERVERPART_CODE;
        private String _SHOPCODE;
        private Int16? _DATA_TYPE;
        private Int32? _STAFF_ID;
        private String _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        
        /// <summary>
        ///SERVERPARTSHOPCRT_ID
        /// </summary>
        [DataMember()]
        public Int32? SERVERPARTSHOPCRT_ID
        {
            get { return _SERVERPARTSHOPCRT_ID; }
            set
            {
                // The lifted comparison treats null and null as equal, so resetting an unset id to
                // null writes nothing; null against any number is unequal, so the number is
                // stored.
                if (this._SERVERPARTSHOPCRT_ID != value)
                {
                    _SERVERPARTSHOPCRT_ID = value; 
                }
            }
        }
        /// <summary>
        ///NODECODE
        /// </summary>
        [DataMember()]
        public String NODECODE
        {
            get { return _NODECODE; }
            set
            {
                // Codes and names are stored separately, so NODECODE and NODENAME are not kept in
                // step; changing one leaves the other as it was.
                if (this._NODECODE != value)
                {
                    _NODECODE = value; 
                }
            }
        }
        /// <summary>
        ///NODENAME
        /// </summary>
        [DataMember()]
        public String NODENAME
        {
            get { return _NODENAME; }
            set
            {
                if (this._NODENAME != value)
                {
                    _NODENAME = value; 
                }
            }
        }
        /// <summary>
        ///COUNTERCODE
        /// </summary>
        [DataMember()]
        public String COUNTERCODE
        {
            get { return _COUNTERCODE; }
            set
            {
                if (this._COUNTERCODE != value)
                {
                    _COUNTERCODE = value; 
                }
            }
        }
        /// <summary>
        ///COUNTERNAME
        /// </summary>
        [DataMember()]
        public String COUNTERNAME
        {
            get { return _COUNTERNAME; }
            set
            {
                if (this._COUNTERNAME != value)
                {
                    _COUNTERNAME = value; 
                }
            }
        }
        /// <summary>
        /// SERVERPART_CODE
        /// </summary>
        [DataMember()]
        public String SERVERPART_CODE
        {
            get { return _SERVERPART_CODE; }
            set
            {
                // String inequality compares characters ordinally, so the same text in different
                // casing counts as a new value and is stored.
                if (this._SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value; 
                }
            }
        }
        /// <summary>
        /// SHOPCODE
        /// </summary>
        [DataMember()]
        public String SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                if (this._SHOPCODE != value)
                {
                    _SHOPCODE = value; 
                }
            }
        }
        /// <summary>
        ///DATA_TYPE
        /// </summary>
        [DataMember()]
        public Int16? DATA_TYPE
        {
            get { return _DATA_TYPE; }
            set
            {
                // Int16? limits the code to -32768 through 32767, and an Int32 value needs an
                // explicit cast before it can be assigned here.
                if (this._DATA_TYPE != value)
                {
                    _DATA_TYPE = value; 
                }
            }
        }
        /// <summary>
        ///STAFF_ID
        /// </summary>
        [DataMember()]
        public Int32? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                // STAFF_ID and STAFF_NAME are independent values; nothing here resolves one from
                // the other.
                if (this._STAFF_ID != value)
                {
                    _STAFF_ID = value; 
                }
            }
        }
        /// <summary>
        ///STAFF_NAME
        /// </summary>
        [DataMember()]
        public String STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (this._STAFF_NAME != value)
                {
                    _STAFF_NAME = value; 
                }
            }
        }
        /// <summary>
        ///OPERATE_DATE
        /// </summary>
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // The DateTime comparison ignores Kind, so a time with equal ticks but a different
                // Kind keeps the earlier Kind; null against a date always counts as a change.
                if (this._OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value; 
                }
            }
        }
    }
}
