/*
 * Carries a type record's scalar columns plus a list of SPSTATICTYPEModel entries for transfer
 * through DataContractSerializer. The scalar properties follow one pattern: a private nullable
 * backing field, a setter that writes only when the incoming value differs, and a getter that
 * returns the field. RTServerpartList is an auto-property outside the region with no initializer.
 * It stays null until a caller or the serializer assigns a list, so readers must handle null as
 * well as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// SERVERPARTTYPE数据实体对象
    /// </summary>
    [DataContract]
    public class SERVERPARTTYPEModel
    {
        #region Model
        /// <summary>
        /// All backing fields start as null because each is a nullable value type or a string.
        /// Unset numbers and dates read back as null, not zero.
        /// </summary>
        private int? _SERVERPARTTYPE_ID;
        private int? _SERVERPARTSTATICTYPE_ID;
        private string _TYPE_NAME;
        private short? _TYPE_STATE;
        private string _TYPE_DESC;
        private DateTime? _ADDTIME;
        /// <summary>
        /// TYPE_PID and TYPE_INDEX accept any int or null. Nothing checks that a parent id refers
        /// to an existing record or that indexes are unique.
        /// </summary>
        private int? _TYPE_PID;
        private int? _TYPE_INDEX;
        private int? _PASSPORT_ID;
        private int? _STATIC_TYPE;
        private short? _CANSELF;
        /// <summary>
        /// CANSELF, ISMAP and SHOWSERVERPART are short? rather than bool, so any value from -32768
        /// to 32767 is stored as given.
        /// </summary>
        private short? _ISMAP;
        private string _MAP_ICON;
        private short? _SHOWSERVERPART;
        private string _SETUPPOINT;
        private string _PROVINCE_CODE;
        /// <summary>
        /// STAFF_ID is int? here but double? in SERVERPARTSHOP_LOGModel. Copying between the two
        /// needs an explicit cast, and double to int truncates 12.9 to 12.
        /// </summary>
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// OPERATE_DATE is a DateTime? here, while SERVERPARTSHOP_LOGModel keeps its OPERATE_DATE
        /// as a string. Moving values between the models requires parsing or formatting by the
        /// caller.
        /// </summary>
        private DateTime? _OPERATE_DATE;

        /// <summary>
        /// SERVERPARTTYPE_ID
        /// </summary>
        [DataMember]
        public int? SERVERPARTTYPE_ID
        {
            // The lifted comparison makes null and 0 distinct. Storing 0 over null writes, while
            // null over null skips. The field always ends equal to value.
            set
            {

                if (_SERVERPARTTYPE_ID != value)
                {
                    _SERVERPARTTYPE_ID = value;
                }
            }
            get { return _SERVERPARTTYPE_ID; }
        }

        /// <summary>
        /// SERVERPARTSTATICTYPE_ID
        /// </summary>
        [DataMember]
        public int? SERVERPARTSTATICTYPE_ID
        {
            set
            {

                if (_SERVERPARTSTATICTYPE_ID != value)
                {
                    _SERVERPARTSTATICTYPE_ID = value;
                }
            }
            get { return _SERVERPARTSTATICTYPE_ID; }
        }

        /// <summary>
        /// TYPE_NAME
        /// </summary>
        [DataMember]
        public string TYPE_NAME
        {
            // String != compares contents ordinally and case-sensitively. "Shop" and "shop" are
            // different, and an empty string replaces a stored null.
            set
            {

                if (_TYPE_NAME != value)
                {
                    _TYPE_NAME = value;
                }
            }
            get { return _TYPE_NAME; }
        }

        /// <summary>
        /// TYPE_STATE
        /// </summary>
        [DataMember]
        public short? TYPE_STATE
        {
            set
            {

                if (_TYPE_STATE != value)
                {
                    _TYPE_STATE = value;
                }
            }
            get { return _TYPE_STATE; }
        }

        /// <summary>
        /// TYPE_DESC
        /// </summary>
        [DataMember]
        public string TYPE_DESC
        {
            set
            {

                if (_TYPE_DESC != value)
                {
                    _TYPE_DESC = value;
                }
            }
            get { return _TYPE_DESC; }
        }

        /// <summary>
        /// ADDTIME
        /// </summary>
        [DataMember]
        public DateTime? ADDTIME
        {
            // DateTime equality ignores Kind. A Utc value with the same ticks as a stored Local
            // value is treated as equal, so the Local Kind remains.
            set
            {

                if (_ADDTIME != value)
                {
                    _ADDTIME = value;
                }
            }
            get { return _ADDTIME; }
        }

        /// <summary>
        /// TYPE_PID
        /// </summary>
        [DataMember]
        public int? TYPE_PID
        {
            set
            {

                if (_TYPE_PID != value)
                {
                    _TYPE_PID = value;
                }
            }
            get { return _TYPE_PID; }
        }

        /// <summary>
        /// TYPE_INDEX
        /// </summary>
        [DataMember]
        public int? TYPE_INDEX
        {
            set
            {

                if (_TYPE_INDEX != value)
                {
                    _TYPE_INDEX = value;
                }
            }
            get { return _TYPE_INDEX; }
        }

        /// <summary>
        /// PASSPORT_ID
        /// </summary>
        [DataMember]
        public int? PASSPORT_ID
        {
            set
            {

                if (_PASSPORT_ID != value)
                {
                    _PASSPORT_ID = value;
                }
            }
            get { return _PASSPORT_ID; }
        }

        /// <summary>
        /// STATIC_TYPE
        /// </summary>
        [DataMember]
        public int? STATIC_TYPE
        {
            set
            {

                if (_STATIC_TYPE != value)
                {
                    _STATIC_TYPE = value;
                }
            }
            get { return _STATIC_TYPE; }
        }

        /// <summary>
        /// CANSELF
        /// </summary>
        [DataMember]
        public short? CANSELF
        {
            set
            {

                if (_CANSELF != value)
                {
                    _CANSELF = value;
                }
            }
            get { return _CANSELF; }
        }

        /// <summary>
        /// ISMAP
        /// </summary>
        [DataMember]
        public short? ISMAP
        {
            set
            {

                if (_ISMAP != value)
                {
                    _ISMAP = value;
                }
            }
            get { return _ISMAP; }
        }

        /// <summary>
        /// MAP_ICON
        /// </summary>
        [DataMember]
        public string MAP_ICON
        {
            set
            {

                if (_MAP_ICON != value)
                {
                    _MAP_ICON = value;
                }
            }
            get { return _MAP_ICON; }
        }

        /// <summary>
        /// SHOWSERVERPART
        /// </summary>
        [DataMember]
        public short? SHOWSERVERPART
        {
            set
            {

                if (_SHOWSERVERPART != value)
                {
                    _SHOWSERVERPART = value;
                }
            }
            get { return _SHOWSERVERPART; }
        }

        /// <summary>
        /// SETUPPOINT
        /// </summary>
        [DataMember]
        public string SETUPPOINT
        {
            // SETUPPOINT is kept as opaque text and never split or parsed into parts.
            set
            {

                if (_SETUPPOINT != value)
                {
                    _SETUPPOINT = value;
                }
            }
            get { return _SETUPPOINT; }
        }

        /// <summary>
        /// PROVINCE_CODE
        /// </summary>
        [DataMember]
        public string PROVINCE_CODE
        {
            // PROVINCE_CODE is stored verbatim. Leading zeros or spaces are preserved because it
            // is a string, not a number.
            set
            {

                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }

        /// <summary>
        /// STAFF_ID
        /// </summary>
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

        /// <summary>
        /// STAFF_NAME
        /// </summary>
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
        /// OPERATE_DATE
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            // The same Kind rule applies. The stored value is the first one with those ticks.
            set
            {

                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            // Returns the stored value directly. Null means it was never set or was absent from
            // the serialized payload.
            get { return _OPERATE_DATE; }
        }
        #endregion Model

        /// <summary>
        /// 版块明细
        /// </summary>
        [DataMember]
        public List<SPSTATICTYPEModel> RTServerpartList { get; set; }
    }
}
