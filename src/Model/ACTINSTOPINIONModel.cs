/*
 * Holds one approval opinion record as a plain data carrier with no other behaviour. Each value
 * sits in a private nullable or string field that is reached only through a public property marked
 * [DataMember], so a DataContractSerializer writes and reads these thirteen properties under their
 * own names. Every setter compares the incoming value with the stored one and writes only when
 * they differ, and every getter returns the field as stored. Nothing validates content or checks
 * that related fields agree.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// [DataContract] makes serialization opt-in: only [DataMember] members are written. The
    /// private fields below are therefore not serialized directly, and a new property left without
    /// [DataMember] would drop out of the serialized form.
    /// </summary>
    [DataContract]
    public class ACTINSTOPINIONModel
    {
        #region Model
        /// <summary>
        /// All backing fields start as null, so each property reads null until it is set, and it
        /// stays null after deserialization when its element is absent.
        /// </summary>
        private Nullable<int> _ACTINSTOPINION_ID;
        private Nullable<int> _HIGHWAYPROINST_ID;
        private Nullable<int> _ACTINST_ID;
        private String _DEPARTMENT_NAME;
        private Nullable<int> _APPROVED_TYPE;
        private String _APPROVED_INFO;
        private Nullable<int> _STAFF_ID;
        private String _STAFF_NAME;
        private string _APPROVED_STAFF;
        private Nullable<DateTime> _APPROVED_DATE;
        private Nullable<int> _APPROVED_MARK;
        private String _APPROVED_NAME;
        private String _APPROVED_DESC;
        /// <summary>
        /// 序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> ACTINSTOPINION_ID
        {
            set
            {
                // The != here is the lifted Nullable<int> operator: a stored null and an incoming
                // 5 differ, so 5 is written, while a stored null and an incoming null are equal,
                // so nothing is written.
                if (_ACTINSTOPINION_ID != value)
                {
                    _ACTINSTOPINION_ID = value;
                }
            }
            get
            {
                return _ACTINSTOPINION_ID;
            }
            

        }


        /// <summary>
        /// 项目节点序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> HIGHWAYPROINST_ID
        {
            set
            {
                if (_HIGHWAYPROINST_ID != value)
                {
                    _HIGHWAYPROINST_ID = value;
                }
            }
            get
            {
                return _HIGHWAYPROINST_ID;
            }
            
        }


        /// <summary>
        /// 前台序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> ACTINST_ID
        {
            set
            {
                if (_ACTINST_ID != value)
                {
                    _ACTINST_ID = value;
                }
            }
            get
            {
                return _ACTINST_ID;
            }
            
        }


        /// <summary>
        /// 部门名称
        /// </summary>
        
        [DataMember]
        public String DEPARTMENT_NAME
        {
            set
            {
                // String != compares text, not references. A different instance holding the same
                // characters is not stored, and the old instance stays; null and the empty string
                // count as different, and each is written.
                if (_DEPARTMENT_NAME != value)
                {
                    _DEPARTMENT_NAME = value;
                }
            }
            get
            {
                return _DEPARTMENT_NAME;
            }
            
        }


        /// <summary>
        /// 审批结果
        /// </summary>
        
        [DataMember]
        public Nullable<int> APPROVED_TYPE
        {
            set
            {
                // Any integer is accepted; no set of allowed result codes is checked here.
                if (_APPROVED_TYPE != value)
                {
                    _APPROVED_TYPE = value;
                }
            }
            get
            {
                return _APPROVED_TYPE;
            }
            
        }


        /// <summary>
        /// 审批内容
        /// </summary>
        
        [DataMember]
        public String APPROVED_INFO
        {
            set
            {
                if (_APPROVED_INFO != value)
                {
                    _APPROVED_INFO = value;
                }
            }
            get
            {
                return _APPROVED_INFO;
            }
            
        }

        /// <summary>
        /// STAFF_ID and STAFF_NAME are set separately, so changing one leaves the other untouched
        /// and nothing keeps them consistent.
        /// </summary>
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
            get
            {
                return _STAFF_ID;
            }
            
        }


        [DataMember]
        public String STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
            get
            {
                return _STAFF_NAME;
            }
            
        }

        /// <summary>
        /// 审批人
        /// </summary>
        [DataMember]
        public string APPROVED_STAFF
        {
            
            set
            {
                if (_APPROVED_STAFF != value)
                {
                    _APPROVED_STAFF = value;
                }
            }
        
            get
            {
                return _APPROVED_STAFF;
            }
            
        }
        
        /// <summary>
        /// 审批日期
        /// </summary>
        
        [DataMember]
        public Nullable<DateTime> APPROVED_DATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind. If the stored value is a Utc
                // time and a Local value with the same ticks is set, they count as equal, so the
                // field keeps the Utc value and its Kind.
                if (_APPROVED_DATE != value)
                {
                    _APPROVED_DATE = value;
                }
            }
            get
            {
                return _APPROVED_DATE;
            }
            
        }


        /// <summary>
        /// 附件
        /// </summary>
        
        [DataMember]
        public Nullable<int> APPROVED_MARK
        {
            set
            {
                if (_APPROVED_MARK != value)
                {
                    _APPROVED_MARK = value;
                }
            }
            get
            {
                return _APPROVED_MARK;
            }
            
        }


        /// <summary>
        /// 附件名称
        /// </summary>
        
        [DataMember]
        public String APPROVED_NAME
        {
            set
            {
                if (_APPROVED_NAME != value)
                {
                    _APPROVED_NAME = value;
                }
            }
            get
            {
                return _APPROVED_NAME;
            }
            
        }


        /// <summary>
        /// 备注
        /// </summary>
        
        [DataMember]
        public String APPROVED_DESC
        {
            set
            {
                if (_APPROVED_DESC != value)
                {
                    _APPROVED_DESC = value;
                }
            }
            get
            {
                return _APPROVED_DESC;
            }
            
        }

        #endregion Model
    }
}
