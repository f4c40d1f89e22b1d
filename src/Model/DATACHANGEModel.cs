/*
 * DATACHANGEModel carries one record of table, owner and staff values plus an operation date and
 * description as data contract properties for serialization. Each property wraps a private field,
 * and its setter writes only when the new value differs under that type's != operator. No
 * constructor sets defaults, so a new instance has every member null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DATACHANGEModel数据实体
    /// </summary>
    [DataContract]
    public class DATACHANGEModel
    {
        /// <summary>
        /// All eight backing fields start as null, and none has DataMember, so serialization reads
        /// and writes them only through the properties.
        /// </summary>
        private int? _DATACHANGE_ID;
        private int? _TABLE_ID;
        private string _TABLE_NAME;
        private string _OWNER_NAME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _OPERATE_DESC;


        #region IObjectModel 成员
        [DataMember]
        public int? DATACHANGE_ID
        {
            set
            {
                if (_DATACHANGE_ID != value)
                {
                    _DATACHANGE_ID = value;
                

                }
            }
            get { return _DATACHANGE_ID; }
        }
        [DataMember]
        public int? TABLE_ID
        {
            set
            {
                // TABLE_ID and TABLE_NAME are separate fields, and nothing in this class checks
                // that they agree.
                if (_TABLE_ID != value)
                {
                    _TABLE_ID = value;
                

                }
            }
            get { return _TABLE_ID; }
        }
        [DataMember]
        public string TABLE_NAME
        {
            set
            {
                if (_TABLE_NAME != value)
                {
                    _TABLE_NAME = value;
                

                }
            }
            get { return _TABLE_NAME; }
        }
        [DataMember]
        public string OWNER_NAME
        {
            set
            {
                if (_OWNER_NAME != value)
                {
                    _OWNER_NAME = value;
                

                }
            }
            get { return _OWNER_NAME; }
        }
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
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // Because DateTime equality ignores Kind, a Utc value with the same ticks as a
                // held Local value is not stored, and the held Kind stays.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                

                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string OPERATE_DESC
        {
            set
            {
                // String != is ordinal here, so a description that differs only in letter case
                // still replaces the held one.
                if (_OPERATE_DESC != value)
                {
                    _OPERATE_DESC = value;
                

                }
            }
            get { return _OPERATE_DESC; }
        }



        #endregion


    }
}
