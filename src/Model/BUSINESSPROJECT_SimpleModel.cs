/*
 * Holds a reduced form of a business project, a subset of the fields in BUSINESSPROJECTModel with
 * matching names and types. It uses the same pattern of a backing field plus a setter that writes
 * only when the value changes. Neither class defines a conversion to the other, so a caller copies
 * the values property by property. No value is validated.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class BUSINESSPROJECT_SimpleModel
    {
        private int? _BUSINESSPROJECT_ID;
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                // Lifted nullable comparison: null against null counts as equal and skips the
                // write; any other difference stores the new value.
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }

        private string _BUSINESSPROJECT_NAME;
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }
        private int? _REGISTERCOMPACT_ID;
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }
        private string _COMPACT_NAME;
        [DataMember]
        public string COMPACT_NAME
        {
            get { return _COMPACT_NAME; }
            set
            {
                if (_COMPACT_NAME != value)
                {
                    _COMPACT_NAME = value;
                }
            }
        }

        private DateTime? _PROJECT_STARTDATE;
        [DataMember]
        public DateTime? PROJECT_STARTDATE
        {
            get { return _PROJECT_STARTDATE; }
            set
            {
                if (_PROJECT_STARTDATE != value)
                {
                    _PROJECT_STARTDATE = value;
                }
            }
        }

        /// <summary>
        /// Nothing checks that the end date falls on or after the start date.
        /// </summary>
        private DateTime? _PROJECT_ENDDATE;
        [DataMember]
        public DateTime? PROJECT_ENDDATE
        {
            get { return _PROJECT_ENDDATE; }
            set
            {
                if (_PROJECT_ENDDATE != value)
                {
                    _PROJECT_ENDDATE = value;
                }
            }
        }
        /// <summary>
        /// A short? rather than a bool, so values other than 0 and 1, or null, can be stored.
        /// </summary>
        private short? _PROJECT_VALID;
        [DataMember]
        public short? PROJECT_VALID
        {
            get { return _PROJECT_VALID; }
            set
            {
                if (_PROJECT_VALID != value)
                {
                    _PROJECT_VALID = value;
                }
            }
        }
    }
}
