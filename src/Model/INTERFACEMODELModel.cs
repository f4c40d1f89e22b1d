/*
 * Carries one model entry as a serializable data contract, with integer ids, short flags, text
 * fields and an operate timestamp. Each private field backs a DataMember property whose setter
 * writes only when the new value differs from the stored one. The class holds no other state and
 * has no logic beyond these guarded assignments.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    [DataContract]
    public class INTERFACEMODELModel
    {
        /// <summary>
        /// Both ids are int?, which matches INTERFACEModel's id type. They differ from the decimal?
        /// ids in the sub and combined models.
        /// </summary>
        private Nullable<int> _INTERFACEMODEL_ID;
        private Nullable<int> _INTERFACEMODEL_PID;
        /// <summary>
        /// Format and required are short?, so each holds -32768 to 32767 or null. Casting a larger
        /// int into one of them wraps in an unchecked context: 40000 becomes -25536.
        /// </summary>
        private Nullable<short> _INTERFACEMODEL_FORMAT;
        private string _INTERFACEMODEL_NAME;
        private string _INTERFACEMODEL_COMMENT;
        private Nullable<short> _INTERFACEMODEL_REQUIRED;
        /// <summary>
        /// A data contract deserializer does not run the constructor, so any member missing from
        /// the incoming data keeps its default of null.
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        private string _INTERFACEMODEL_DESC;
    
        [DataMember()]
        public Nullable<int> INTERFACEMODEL_ID
        {
          get
          {
            return this._INTERFACEMODEL_ID;
          }
          set
          {
            if (this._INTERFACEMODEL_ID != value)
            {
              this._INTERFACEMODEL_ID = value;
            }
          }
        }
        [DataMember()]
        public Nullable<int> INTERFACEMODEL_PID
        {
          get
          {
            return this._INTERFACEMODEL_PID;
          }
          set
          {
            if (this._INTERFACEMODEL_PID != value)
            {
              this._INTERFACEMODEL_PID = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> INTERFACEMODEL_FORMAT
        {
          get
          {
            return this._INTERFACEMODEL_FORMAT;
          }
          set
          {
            if (this._INTERFACEMODEL_FORMAT != value)
            {
              this._INTERFACEMODEL_FORMAT = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACEMODEL_NAME
        {
          get
          {
            return this._INTERFACEMODEL_NAME;
          }
          set
          {
            if (this._INTERFACEMODEL_NAME != value)
            {
              this._INTERFACEMODEL_NAME = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACEMODEL_COMMENT
        {
          get
          {
            return this._INTERFACEMODEL_COMMENT;
          }
          set
          {
            if (this._INTERFACEMODEL_COMMENT != value)
            {
              this._INTERFACEMODEL_COMMENT = value;
            }
          }
        }
        [DataMember()]
        public Nullable<short> INTERFACEMODEL_REQUIRED
        {
          get
          {
            return this._INTERFACEMODEL_REQUIRED;
          }
          set
          {
            if (this._INTERFACEMODEL_REQUIRED != value)
            {
              this._INTERFACEMODEL_REQUIRED = value;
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
            // DateTime equality compares ticks only and ignores Kind. A Utc value with the same
            // ticks as a stored Local value counts as equal, so the stored Local value and its
            // Kind stay in place.
            if (this._OPERATE_DATE != value)
            {
              this._OPERATE_DATE = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACEMODEL_DESC
        {
          get
          {
            return this._INTERFACEMODEL_DESC;
          }
          set
          {
            // The comparison is case-sensitive: "Abc" over "abc" counts as a change and is stored.
            if (this._INTERFACEMODEL_DESC != value)
            {
              this._INTERFACEMODEL_DESC = value;
            }
          }
        }
    }
}
