/*
 * Records one machine usage entry as a serializable data contract, with integer ids, store and
 * machine codes, setup, expiry and rent dates, short day counts and states, staff fields and a
 * description. Each of the nineteen private fields backs a DataMember property whose setter writes
 * only when the value differs. Related members are stored independently: nothing here derives a
 * day count from a date or a name from an id, so a caller that changes one must keep the other
 * consistent itself.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    /// <summary>
    /// Serialized member names come from the property names, so renaming a property here changes
    /// the data format that other parties read.
    /// </summary>
    [DataContract]
    public class MACHINEUSEAGModel
    {
        /// <summary>
        /// All three ids are int?, so null, not zero, marks a missing id after deserialization.
        /// </summary>
        private Nullable<int> _MACHINEUSEAG_ID;
        private Nullable<int> _MACHINEBASEINFO_ID;
        private Nullable<int> _OWNERUNIT_ID;
        /// <summary>
        /// The codes are free strings with no length or format check, and they are compared
        /// case-sensitively on set.
        /// </summary>
        private string _SERVERPARTCODE;
        private string _SHOPCODE;
        private string _MACHINECODE;
        private string _MACHINENAME;
        /// <summary>
        /// The three dates are DateTime? compared by ticks only, so a value differing from the
        /// stored one only in Kind is not stored.
        /// </summary>
        private Nullable<DateTime> _SETUP_DATE;
        /// <summary>
        /// Type, day counts and states are short?, so each is limited to -32768 to 32767. A wider
        /// int cast in unchecked code wraps rather than failing.
        /// </summary>
        private Nullable<short> _USING_TYPE;
        private Nullable<DateTime> _EXPIRY_DATE;
        /// <summary>
        /// EXPIRY_DAY is not computed from EXPIRY_DATE or from any other date, so both must be set
        /// by the caller.
        /// </summary>
        private Nullable<short> _EXPIRY_DAY;
        private Nullable<DateTime> _RENT_DATE;
        /// <summary>
        /// RENT_REMIND_DAY is likewise kept apart from RENT_DATE, with no check that the two agree.
        /// </summary>
        private Nullable<short> _RENT_REMIND_DAY;
        private Nullable<short> _RENTPAY_STATE;
        /// <summary>
        /// STAFF_ID and STAFF_NAME are set separately, so changing one leaves the other as it was.
        /// </summary>
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        private Nullable<DateTime> _OPERATE_DATE;
        /// <summary>
        /// The status is a bare short? with no set of allowed values enforced here; any value in
        /// range is stored.
        /// </summary>
        private Nullable<short> _MACHINEUSEAG_STATUS;
        private string _MACHINEUSEAG_DESC;
    
        [DataMember()]
        public Nullable<int> MACHINEUSEAG_ID
        {
          get
          {
            return this._MACHINEUSEAG_ID;
          }
          set
          {
            // Null to a value, a value to null, and one value to another each count as a change.
            // Only equal values, or two nulls, skip the write.
            if (this._MACHINEUSEAG_ID != value)
            {
              this._MACHINEUSEAG_ID = value;
            }
          }
        }
        [DataMember()]
        public Nullable<int> MACHINEBASEINFO_ID
        {
          get
          {
            return this._MACHINEBASEINFO_ID;
          }
          set
          {
            if (this._MACHINEBASEINFO_ID != value)
            {
              this._MACHINEBASEINFO_ID = value;
            }
          }
        }
        [DataMember()]
        public Nullable<int> OWNERUNIT_ID
        {
          get
          {
            return this._OWNERUNIT_ID;
          }
          set
          {
            if (this._OWNERUNIT_ID != value)
            {
              this._OWNERUNIT_ID = value;
            }
          }
        }        
        [DataMember()]
        public string SERVERPARTCODE
        {
          get
          {
            return this._SERVERPARTCODE;
          }
          set
          {
            if (this._SERVERPARTCODE != value)
            {
              this._SERVERPARTCODE = value;
            }
          }
        }
        [DataMember()]
        public string SHOPCODE
        {
          get
          {
            return this._SHOPCODE;
          }
          set
          {
            if (this._SHOPCODE != value)
            {
              this._SHOPCODE = value;
            }
          }
        }
        [DataMember()]
        public string MACHINECODE
        {
          get
          {
            return this._MACHINECODE;
          }
          set
          {
            if (this._MACHINECODE != value)
            {
              this._MACHINECODE = value;
            }
          }
        }
        [DataMember()]
        public string MACHINENAME
        {
          get
          {
            return this._MACHINENAME;
          }
          set
          {
            if (this._MACHINENAME != value)
            {
              this._MACHINENAME = value;
            }
          }
        }
        [DataMember()]
        public Nullable<DateTime> SETUP_DATE
        {
          get
          {
            return this._SETUP_DATE;
          }
          set
          {
            if (this._SETUP_DATE != value)
            {
              this._SETUP_DATE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> USING_TYPE
        {
          get
          {
            return this._USING_TYPE;
          }
          set
          {
            if (this._USING_TYPE != value)
            {
              this._USING_TYPE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<DateTime> EXPIRY_DATE
        {
          get
          {
            return this._EXPIRY_DATE;
          }
          set
          {
            if (this._EXPIRY_DATE != value)
            {
              this._EXPIRY_DATE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> EXPIRY_DAY
        {
          get
          {
            return this._EXPIRY_DAY;
          }
          set
          {
            // Assigning 30 when 30 is stored does nothing; assigning null clears the stored count.
            if (this._EXPIRY_DAY != value)
            {
              this._EXPIRY_DAY = value;
            }
          }
        }
        [DataMember()]
        public Nullable<DateTime> RENT_DATE
        {
          get
          {
            return this._RENT_DATE;
          }
          set
          {
            if (this._RENT_DATE != value)
            {
              this._RENT_DATE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> RENT_REMIND_DAY
        {
          get
          {
            return this._RENT_REMIND_DAY;
          }
          set
          {
            if (this._RENT_REMIND_DAY != value)
            {
              this._RENT_REMIND_DAY = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> RENTPAY_STATE
        {
          get
          {
            return this._RENTPAY_STATE;
          }
          set
          {
            if (this._RENTPAY_STATE != value)
            {
              this._RENTPAY_STATE = value;
            }
          }
        }        
        [DataMember()]
        public Nullable<int> STAFF_ID
        {
          get
          {
            return this._STAFF_ID;
          }
          set
          {
            if (this._STAFF_ID != value)
            {
              this._STAFF_ID = value;
            }
          }
        }
        [DataMember()]
        public string STAFF_NAME
        {
          get
          {
            return this._STAFF_NAME;
          }
          set
          {
            if (this._STAFF_NAME != value)
            {
              this._STAFF_NAME = value;
            }
          }
        }
        [DataMember()]
        public Nullable<DateTime> OPERATE_DATE
        {
          get
          {
            return this._OPERATE_DATE;
          }
          set
          {
            if (this._OPERATE_DATE != value)
            {
              this._OPERATE_DATE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> MACHINEUSEAG_STATUS
        {
          get
          {
            return this._MACHINEUSEAG_STATUS;
          }
          set
          {
            if (this._MACHINEUSEAG_STATUS != value)
            {
              this._MACHINEUSEAG_STATUS = value;
            }
          }
        }
        [DataMember()]
        public string MACHINEUSEAG_DESC
        {
          get
          {
            return this._MACHINEUSEAG_DESC;
          }
          set
          {
            if (this._MACHINEUSEAG_DESC != value)
            {
              // Whitespace and case differences count as changes, so " x" replaces "x".
              this._MACHINEUSEAG_DESC = value;
            }
          }
        }
    }
}
