/*
 * Carries thirteen scalar values and a list of nested module entries for DataContractSerializer.
 * Each scalar sits behind a [DataMember] property whose setter assigns only when the value differs
 * under !=. Serializing one instance also writes ModuleList with its NestingModel entries, so a
 * single call can emit a tree of objects rather than one flat record. APPMANAGE_ID and APPGUID
 * share names and types with members of APPMANAGEModel, but nothing here keeps the two in step.
 */
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// The contract name and namespace default to the class name and CLR namespace, so renaming
    /// either changes the serialized contract.
    /// </summary>
    [DataContract]
    public class MODULETYPEModel
    {
        #region Model
        /// <summary>
        /// Every field starts null, and a payload missing a member leaves that field null because
        /// IsRequired is left false.
        /// </summary>
        private int? _MODULETYPE_ID;
        private int? _WECHATPUBLICSIGN_ID;
        private int? _APPMANAGE_ID;
        private string _APPGUID;
        private string _MODULETYPE_NAME;
        private string _MODULETYPE_CODE;
        private int? _MODULETYPE_INDEX;
        /// <summary>
        /// Int16? caps the state at -32768..32767, and an unchecked cast from int wraps, so
        /// (short)40000 is stored as -25536.
        /// </summary>
        private Int16? _MODULETYPE_STATE;
        private DateTime? _ADDTIME;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _MODULETYPE_DESC;
        [DataMember]
        public int? MODULETYPE_ID
        {
            set
            {
                if (_MODULETYPE_ID != value)
                {
                    _MODULETYPE_ID = value;

                }
            }
            get { return _MODULETYPE_ID; }
        }
        [DataMember]
        public int? WECHATPUBLICSIGN_ID
        {
            set
            {
                // The lifted != treats null and null as equal and null against any number as
                // different, so assigning null clears a set ID.
                if (_WECHATPUBLICSIGN_ID != value)
                {
                    _WECHATPUBLICSIGN_ID = value;

                }
            }
            get { return _WECHATPUBLICSIGN_ID; }
        }
        [DataMember]
        public int? APPMANAGE_ID
        {
            set
            {
                if (_APPMANAGE_ID != value)
                {
                    _APPMANAGE_ID = value;

                }
            }
            get { return _APPMANAGE_ID; }
        }
        [DataMember]
        public string APPGUID
        {
            set
            {
                if (_APPGUID != value)
                {
                    _APPGUID = value;

                }
            }
            get { return _APPGUID; }
        }
        [DataMember]
        public string MODULETYPE_NAME
        {
            set
            {
                if (_MODULETYPE_NAME != value)
                {
                    _MODULETYPE_NAME = value;

                }
            }
            get { return _MODULETYPE_NAME; }
        }
        [DataMember]
        public string MODULETYPE_CODE
        {
            set
            {
                if (_MODULETYPE_CODE != value)
                {
                    _MODULETYPE_CODE = value;

                }
            }
            get { return _MODULETYPE_CODE; }
        }
        [DataMember]
        public int? MODULETYPE_INDEX
        {
            set
            {
                if (_MODULETYPE_INDEX != value)
                {
                    _MODULETYPE_INDEX = value;

                }
            }
            get { return _MODULETYPE_INDEX; }
        }
        [DataMember]
        public Int16? MODULETYPE_STATE
        {
            set
            {
                if (_MODULETYPE_STATE != value)
                {
                    _MODULETYPE_STATE = value;

                }
            }
            get { return _MODULETYPE_STATE; }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so a value with the same ticks but a different
        /// Kind is skipped and the stored Kind stays.
        /// </summary>
        [DataMember]
        public DateTime? ADDTIME
        {
            set
            {
                if (_ADDTIME != value)
                {
                    _ADDTIME = value;

                }
            }
            get { return _ADDTIME; }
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
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;

                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string MODULETYPE_DESC
        {
            set
            {
                if (_MODULETYPE_DESC != value)
                {
                    _MODULETYPE_DESC = value;

                }
            }
            get { return _MODULETYPE_DESC; }
        }

        /// <summary>
        /// An auto-property with no change check that starts null. A null list serializes as a nil
        /// element and an empty list as an empty one, so readers must test for null before
        /// enumerating.
        /// </summary>
        [DataMember]
        public List<NestingModel<MODULEModel>> ModuleList { get; set; }
        #endregion Model
    }
}
