/*
 * Links one user to system roles for transport over a DataContract boundary. Each singular value
 * (USER_ID, SYSTEMROLE_ID, SYSTEMROLE_TYPE) sits beside a plural string (USER_IDS, SYSTEMROLE_IDS,
 * SYSTEMROLE_TYPES) that is stored separately and never derived from it. All values are nullable
 * and default to null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Contract and member names come from the class and property names, so renaming any of them
    /// changes the serialized form.
    /// </summary>
    [DataContract()]
    public class USERSYSTEMROLEModel
    {
        private int? _USERSYSTEMROLE_ID;
        [DataMember()]
        public int? USERSYSTEMROLE_ID
        {
            get { return _USERSYSTEMROLE_ID; }
            set { if (this._USERSYSTEMROLE_ID != value) { this._USERSYSTEMROLE_ID = value; } }
        }
        private int? _USER_ID;
        [DataMember()]
        public int? USER_ID
        {
            get { return _USER_ID; }
            set { if (this._USER_ID != value) { this._USER_ID = value; } }
        }
        /// <summary>
        /// A plain string that this class never splits or checks against USER_ID. Its format is
        /// whatever the caller puts in.
        /// </summary>
        private string _USER_IDS;
        [DataMember()]
        public string USER_IDS
        {
            get { return _USER_IDS; }
            set { if (this._USER_IDS != value) { this._USER_IDS = value; } }
        }
        private int? _SYSTEMROLE_ID;
        /// <summary>
        ///  角色
        /// <summary>
        [DataMember()]
        public int? SYSTEMROLE_ID
        {
            get { return _SYSTEMROLE_ID; }
            set { if (this._SYSTEMROLE_ID != value) { this._SYSTEMROLE_ID = value; } }
        }

        private string _SYSTEMROLE_IDS;
        /// <summary>
        /// 用户角色ids
        /// <summary>
        [DataMember()]
        public string SYSTEMROLE_IDS
        {
            get { return _SYSTEMROLE_IDS; }
            set { if (this._SYSTEMROLE_IDS != value) { this._SYSTEMROLE_IDS = value; } }
        }
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// 生成时间
        /// <summary>
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set { if (this._OPERATE_DATE != value) { this._OPERATE_DATE = value; } }
        }

        /// <summary>
        /// Nullable int with no range check, so values other than the two listed are stored
        /// unchanged. The plural SYSTEMROLE_TYPES string is not kept in sync with it.
        /// </summary>
        private int? _SYSTEMROLE_TYPE;
        /// <summary>
        /// 1:平台 2:业务商
        /// <summary>
        [DataMember()]
        public int? SYSTEMROLE_TYPE
        {
            get { return _SYSTEMROLE_TYPE; }
            set { if (this._SYSTEMROLE_TYPE != value) { this._SYSTEMROLE_TYPE = value; } }
        }

        private string _SYSTEMROLE_TYPES;
        /// <summary>
        /// 1:平台 2:业务商
        /// <summary>
        [DataMember()]
        public string SYSTEMROLE_TYPES
        {
            get { return _SYSTEMROLE_TYPES; }
            set { if (this._SYSTEMROLE_TYPES != value) { this._SYSTEMROLE_TYPES = value; } }
        }
    }
}
