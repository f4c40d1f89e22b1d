/*
 * Describes one machine record as a DataContract of a nullable id, text identifiers, a status code
 * and staff and date audit fields. Each property wraps a private field, and its setter assigns
 * only when the new value differs. Nothing validates values or sets defaults.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    //机具台账
    [DataContract]
    public class MACHINEBASEINFOModel
    {
        private int? _MACHINEBASEINFO_ID;
        [DataMember]
        public int? MACHINEBASEINFO_ID
        {
            get { return _MACHINEBASEINFO_ID; }
            set
            {
                if (_MACHINEBASEINFO_ID != value)
                {
                    _MACHINEBASEINFO_ID = value;
                }
            }
        }

        /// <summary>
        /// Free text. Because the setter compares ordinally, upper- and lower-case spellings of the
        /// same address count as different values.
        /// </summary>
        private string _MACHINE_MACADDRESS;
        [DataMember]
        public string MACHINE_MACADDRESS
        {
            get { return _MACHINE_MACADDRESS; }
            set
            {
                if (_MACHINE_MACADDRESS != value)
                {
                    _MACHINE_MACADDRESS = value;
                }
            }
        }

        private string _MACHINE_SERNO;
        [DataMember]
        public string MACHINE_SERNO
        {
            get { return _MACHINE_SERNO; }
            set
            {
                if (_MACHINE_SERNO != value)
                {
                    _MACHINE_SERNO = value;
                }
            }
        }

        /// <summary>
        /// STAFF_ID and STAFF_NAME are stored independently, and nothing here keeps them in step.
        /// </summary>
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

        /// <summary>
        /// DateTime? equality compares ticks and ignores Kind, so an equal-tick value of another
        /// Kind is not stored.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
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

        /// <summary>
        /// short? status. Null and 0 are distinct, and no range beyond the type's -32768 to 32767
        /// is checked.
        /// </summary>
        private short? _MACHINEBASEINFO_STATUS;
        [DataMember]
        public short? MACHINEBASEINFO_STATUS
        {
            get { return _MACHINEBASEINFO_STATUS; }
            set
            {
                if (_MACHINEBASEINFO_STATUS != value)
                {
                    _MACHINEBASEINFO_STATUS = value;
                }
            }
        }

        private string _MACHINEBASEINFO_DESC;
        [DataMember]
        public string MACHINEBASEINFO_DESC
        {
            get { return _MACHINEBASEINFO_DESC; }
            set
            {
                if (_MACHINEBASEINFO_DESC != value)
                {
                    _MACHINEBASEINFO_DESC = value;
                }
            }
        }

    }

}
