/*
 * Holds one user authority record for transfer, pairing single int ids with string fields named
 * with IDS, plus an operation date and a UserName string, all marked DataMember. The field-backed
 * properties write only when the value changes. UserName is an auto-property with no such check.
 * Neither kind of property parses its string.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region [[ 实体 - USERAUTHORITY ]]
    [DataContract]
    public class USERAUTHORITYModel
    {
        #region [[ 属性声明 ]]

        private int? _USERAUTHORITY_ID;
        private int? _USER_ID;
        /// <summary>
        /// USER_IDS, SERVERPART_IDS and SERVERPARTSHOP_IDS are stored as raw strings. The class
        /// neither splits them nor checks that they agree with USER_ID, SERVERPART_ID or
        /// SERVERPARTSHOP_ID.
        /// </summary>
        private string _USER_IDS;
        /// <summary>
        /// OWNERUNIT_ID has no string counterpart and holds a single nullable value only.
        /// </summary>
        private int? _OWNERUNIT_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private DateTime? _OPERATE_DATE;

        #endregion

        #region [[ 属性 ]]

        [DataMember]
        public int? USERAUTHORITY_ID
        {
            get { return _USERAUTHORITY_ID; }
            set { if (_USERAUTHORITY_ID != value) _USERAUTHORITY_ID = value; }
        }

        [DataMember]
        public int? USER_ID
        {
            get { return _USER_ID; }
            set { if (_USER_ID != value) _USER_ID = value; }
        }

        [DataMember]
        public string USER_IDS
        {
            get { return _USER_IDS; }
            set { if (_USER_IDS != value) _USER_IDS = value; }
        }

        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set { if (_OWNERUNIT_ID != value) _OWNERUNIT_ID = value; }
        }

        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set { if (_SERVERPART_ID != value) _SERVERPART_ID = value; }
        }

        [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set { if (_SERVERPART_IDS != value) _SERVERPART_IDS = value; }
        }

        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set { if (_SERVERPARTSHOP_ID != value) _SERVERPARTSHOP_ID = value; }
        }

        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get { return _SERVERPARTSHOP_IDS; }
            // Two null strings compare equal, so setting null over null skips the write, while an
            // empty string over null is stored.
            set { if (_SERVERPARTSHOP_IDS != value) _SERVERPARTSHOP_IDS = value; }
        }

        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; }
        }
        /// <summary>
        /// 业主姓名 id1+name1,id2+name2
        /// </summary>
        [DataMember]
        public string UserName { get; set; }
        #endregion


    }
    #endregion
}
