/*
 * Holds one role-to-module link plus an operation date as a data contract. All four nullable
 * members carry DataMember, so a DataContract serializer writes and reads them under their
 * property names. A member never assigned stays null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region [[ 实体 - SYSTEMROLEMODULE ]]

    [DataContract]
    public class SYSTEMROLEMODULEModel
    {

        #region [[ 属性声明 ]]

        private int? _SYSTEMROLEMODULE_ID;
        private int? _SYSTEMROLE_ID;
        private int? _SYSTEMMODULE_ID;
        private DateTime? _OPERATE_DATE;

        #endregion

        #region [[ 属性 ]]

        [DataMember]
        public int? SYSTEMROLEMODULE_ID
        {
            get { return _SYSTEMROLEMODULE_ID; }
            // The setter stores the value only when it differs. The int? comparison is null-aware:
            // null against null counts as equal and is skipped, while null against 3 is stored.
            set { if (_SYSTEMROLEMODULE_ID != value) _SYSTEMROLEMODULE_ID = value; }
        }

        [DataMember]
        public int? SYSTEMROLE_ID
        {
            get { return _SYSTEMROLE_ID; }
            set { if (_SYSTEMROLE_ID != value) _SYSTEMROLE_ID = value; }
        }

        [DataMember]
        public int? SYSTEMMODULE_ID
        {
            get { return _SYSTEMMODULE_ID; }
            set { if (_SYSTEMMODULE_ID != value) _SYSTEMMODULE_ID = value; }
        }

        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            // DateTime equality compares ticks and ignores Kind, so a UTC value with the same
            // ticks as the stored one is not written.
            set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; }
        }


        #endregion
    }

    #endregion
}
