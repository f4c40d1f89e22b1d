/*
 * Holds a set of nullable values: a record id, a QUALIFICATION id, a table id and name, an operate
 * date, and a staff id and name. Each property has a setter that stores only when the value
 * differs and raises nothing, and nothing links one property to another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContract on the class means only DataMember properties are serialized; every property
    /// here is marked, so none is left out.
    /// </summary>
    [DataContract]
    public class RTQUALIFICATIONModel
    {
        private int? _RTQUALIFICATION_ID;
         [DataMember]
        public int? RTQUALIFICATION_ID
        {
            get { return _RTQUALIFICATION_ID; }
            set
            {
                if (_RTQUALIFICATION_ID != value)
                {
                    _RTQUALIFICATION_ID = value;
                }
            }
        }

        private int? _QUALIFICATION_ID;
         [DataMember]
        public int? QUALIFICATION_ID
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

        /// <summary>
        /// TABLE_ID and TABLE_NAME are set separately and never checked against each other, and the
        /// same holds for STAFF_ID and STAFF_NAME, so a caller changing one of a pair leaves its
        /// partner as it was.
        /// </summary>
        private int? _TABLE_ID;
         [DataMember]
        public int? TABLE_ID
        {
            get { return _TABLE_ID; }
            set
            {
                if (_TABLE_ID != value)
                {
                    _TABLE_ID = value;
                }
            }
        }

        private string _TABLE_NAME;
         [DataMember]
        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set
            {
                if (_TABLE_NAME != value)
                {
                    _TABLE_NAME = value;
                }
            }
        }

        private DateTime? _OPERATE_DATE;
         [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // DateTime comparison uses ticks only, so a new value with equal ticks but a
                // different Kind is not stored and the earlier Kind remains.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        private int? _STAFF_ID;
         [DataMember]
        public int? STAFF_ID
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

        private string _STAFF_NAME;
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
    }
}
