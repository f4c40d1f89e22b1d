/*
 * Carries one record of thirteen nullable values through DataContractSerializer, each exposed by a
 * [DataMember] property whose setter writes the backing field only when the new value differs
 * under !=. BUSINESSTRADE_PID has the same type as BUSINESSTRADE_ID, but no code here relates one
 * record to another or checks that the two values differ. The class holds data only, with no
 * validation, defaults or change notification.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The contract name and namespace come from the class name and CLR namespace, so renaming
    /// either changes what serialized peers must match.
    /// </summary>
    [DataContract]
    public class BUSINESSTRADEModel
    {
        #region Model
        private int? _BUSINESSTRADE_ID;
        private int? _BUSINESSTRADE_PID;
        private string _BUSINESSTRADE_NAME;
        private int? _BUSINESSTRADE_INDEX;
        private string _BUSINESSTRADE_ICO;
        private int? _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private int? _PROVINCE_CODE;
        /// <summary>
        /// Int16? limits the state to -32768..32767, and an int forced in with an unchecked cast
        /// wraps, so (short)40000 is stored as -25536.
        /// </summary>
        private Int16? _BUSINESSTRADE_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _BUSINESSTRADE_DESC;
        [DataMember]
        public int? BUSINESSTRADE_ID
        {
            set
            {
                // Both sides are int?, so the comparison is false for null against null and true
                // for null against any number, which lets a caller clear the ID by assigning null.
                if (_BUSINESSTRADE_ID != value)
                {
                    _BUSINESSTRADE_ID = value;

                }
            }
            get { return _BUSINESSTRADE_ID; }
        }
        [DataMember]
        public int? BUSINESSTRADE_PID
        {
            set
            {
                if (_BUSINESSTRADE_PID != value)
                {
                    _BUSINESSTRADE_PID = value;

                }
            }
            get { return _BUSINESSTRADE_PID; }
        }
        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            set
            {
                if (_BUSINESSTRADE_NAME != value)
                {
                    _BUSINESSTRADE_NAME = value;

                }
            }
            get { return _BUSINESSTRADE_NAME; }
        }
        /// <summary>
        /// The index is nullable with no default, so any ordering built on it has to decide where
        /// null entries go.
        /// </summary>
        [DataMember]
        public int? BUSINESSTRADE_INDEX
        {
            set
            {
                if (_BUSINESSTRADE_INDEX != value)
                {
                    _BUSINESSTRADE_INDEX = value;

                }
            }
            get { return _BUSINESSTRADE_INDEX; }
        }
        [DataMember]
        public string BUSINESSTRADE_ICO
        {
            set
            {
                if (_BUSINESSTRADE_ICO != value)
                {
                    _BUSINESSTRADE_ICO = value;

                }
            }
            get { return _BUSINESSTRADE_ICO; }
        }
        /// <summary>
        /// OWNERUNIT_ID and OWNERUNIT_NAME are set independently, and assigning one never updates
        /// the other.
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID
        {
            set
            {
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
            get { return _OWNERUNIT_ID; }
        }
        [DataMember]
        public string OWNERUNIT_NAME
        {
            set
            {
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
            get { return _OWNERUNIT_NAME; }
        }
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;

                }
            }
            get { return _PROVINCE_CODE; }
        }
        [DataMember]
        public Int16? BUSINESSTRADE_STATE
        {
            set
            {
                if (_BUSINESSTRADE_STATE != value)
                {
                    _BUSINESSTRADE_STATE = value;

                }
            }
            get { return _BUSINESSTRADE_STATE; }
        }
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;

                }
            }
            get { return _STAFF_ID; }
        }
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;

                }
            }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// DateTime equality ignores Kind, so a value equal in ticks but of another Kind is not
        /// stored and the old Kind remains.
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;

                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string BUSINESSTRADE_DESC
        {
            set
            {
                if (_BUSINESSTRADE_DESC != value)
                {
                    _BUSINESSTRADE_DESC = value;

                }
            }
            get { return _BUSINESSTRADE_DESC; }
        }
        #endregion Model
    }
}
