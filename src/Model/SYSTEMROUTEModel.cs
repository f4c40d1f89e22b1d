/*
 * Holds one route record for transfer: thirteen private fields, each exposed through a DataMember
 * property, so a DataContract serializer carries every value under its property name. Each getter
 * returns its field unchanged, and each setter writes only when the value differs. No member has a
 * default other than null, and no value is checked or converted on the way in or out.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region [[ 实体 - SYSTEMROUTE ]]

    [DataContract]
    public class SYSTEMROUTEModel
    {
        #region [[ 属性声明 ]]

        private int? _SYSTEMROUTE_ID;
        private int? _SYSTEMMENU_ID;
        /// <summary>
        /// The menu and module links are bare ids. Nothing here looks them up, so either may be
        /// null or name a record that does not exist.
        /// </summary>
        private int? _SYSTEMMODULE_ID;
        private string _SYSTEMROUTE_NAME;
        private int? _SYSTEMROUTE_INDEX;
        /// <summary>
        /// LEVEL and STATUS are short?, so callers holding int values must cast, and numbers
        /// outside -32768 to 32767 cannot be stored.
        /// </summary>
        private short? _SYSTEMROUTE_LEVEL;
        /// <summary>
        /// The URL is kept as an arbitrary string, and no format or emptiness check runs when it is
        /// assigned.
        /// </summary>
        private string _SYSTEMROUTE_URL;
        private string _SYSTEMROUTE_ICO;
        private short? _SYSTEMROUTE_STATUS;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _SYSTEMROUTE_DESC;

        #endregion

        #region [[ 属性 ]]

        [DataMember]
        public int? SYSTEMROUTE_ID
        {
            get { return _SYSTEMROUTE_ID; }
            set { if (_SYSTEMROUTE_ID != value) _SYSTEMROUTE_ID = value; }
        }

        [DataMember]
        public int? SYSTEMMENU_ID
        {
            get { return _SYSTEMMENU_ID; }
            set { if (_SYSTEMMENU_ID != value) _SYSTEMMENU_ID = value; }
        }

        [DataMember]
        public int? SYSTEMMODULE_ID
        {
            get { return _SYSTEMMODULE_ID; }
            set { if (_SYSTEMMODULE_ID != value) _SYSTEMMODULE_ID = value; }
        }

        [DataMember]
        public string SYSTEMROUTE_NAME
        {
            get { return _SYSTEMROUTE_NAME; }
            set { if (_SYSTEMROUTE_NAME != value) _SYSTEMROUTE_NAME = value; }
        }

        [DataMember]
        public int? SYSTEMROUTE_INDEX
        {
            get { return _SYSTEMROUTE_INDEX; }
            set { if (_SYSTEMROUTE_INDEX != value) _SYSTEMROUTE_INDEX = value; }
        }

        [DataMember]
        public short? SYSTEMROUTE_LEVEL
        {
            get { return _SYSTEMROUTE_LEVEL; }
            set { if (_SYSTEMROUTE_LEVEL != value) _SYSTEMROUTE_LEVEL = value; }
        }

        [DataMember]
        public string SYSTEMROUTE_URL
        {
            get { return _SYSTEMROUTE_URL; }
            set { if (_SYSTEMROUTE_URL != value) _SYSTEMROUTE_URL = value; }
        }

        [DataMember]
        public string SYSTEMROUTE_ICO
        {
            get { return _SYSTEMROUTE_ICO; }
            set { if (_SYSTEMROUTE_ICO != value) _SYSTEMROUTE_ICO = value; }
        }

        [DataMember]
        public short? SYSTEMROUTE_STATUS
        {
            get { return _SYSTEMROUTE_STATUS; }
            set { if (_SYSTEMROUTE_STATUS != value) _SYSTEMROUTE_STATUS = value; }
        }

        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set { if (_STAFF_ID != value) _STAFF_ID = value; }
        }

        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set { if (_STAFF_NAME != value) _STAFF_NAME = value; }
        }

        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            // DateTime equality compares ticks and ignores Kind. Assigning a UTC time with the
            // same ticks as a stored local time therefore leaves the stored value, including its
            // Kind, unchanged.
            set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; }
        }

        [DataMember]
        public string SYSTEMROUTE_DESC
        {
            get { return _SYSTEMROUTE_DESC; }
            set { if (_SYSTEMROUTE_DESC != value) _SYSTEMROUTE_DESC = value; }
        }


        #endregion
    }

    #endregion
}
