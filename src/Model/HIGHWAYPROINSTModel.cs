/*
 * Describes one HIGHWAYPROINST record: its own id, the PROINST_ID and ACCEPT_CODE values,
 * department and staff ids and names, creation and end times, a next id and a note. As in
 * ACTINSTOPINIONModel, each property is a [DataMember] over a private field, and its setter writes
 * only when the value changes. [DataContract] limits serialization to these eleven properties.
 * ACTINSTOPINIONModel also has a HIGHWAYPROINST_ID of the same type, but no code here joins the
 * two records.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class HIGHWAYPROINSTModel
    {
        #region Model
        private Nullable<int> _HIGHWAYPROINST_ID;
        private Nullable<int> _PROINST_ID;
        private String _ACCEPT_CODE;
        private Nullable<int> _DEPT_ID;
        private String _DEPT_NAME;
        private Nullable<int> _STAFF_ID;
        private String _STAFF_NAME;
        /// <summary>
        /// Creation and end times are independent: nothing requires the end to follow the creation
        /// or to be set at all, so a record with no end time simply reads null.
        /// </summary>
        private Nullable<DateTime> _HIGHWAYPROINST_CREATEDATE;
        private Nullable<DateTime> _HIGHWAYPROINST_ENDDATE;
        /// <summary>
        /// HIGHWAYPROINST_NEXTID is a plain number. The class neither follows it nor checks that it
        /// names an existing record, and it may even equal HIGHWAYPROINST_ID.
        /// </summary>
        private Nullable<int> _HIGHWAYPROINST_NEXTID;
        private String _HIGHWAYPROINST_DESC;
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
        /// 项目进展序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> PROINST_ID
        {
            set
            {
                // This is a lifted comparison: replacing 3 with null counts as a change and clears
                // the field, while null over null is skipped.
                if (_PROINST_ID != value)
                {
                    _PROINST_ID = value;
                }
            }
            get
            {
                return _PROINST_ID;
            }
            
        }


        /// <summary>
        /// 受理单号
        /// </summary>
        
        [DataMember]
        public String ACCEPT_CODE
        {
            set
            {
                if (_ACCEPT_CODE != value)
                {
                    _ACCEPT_CODE = value;
                }
            }
            get
            {
                return _ACCEPT_CODE;
            }
            
        }


        /// <summary>
        /// 部门序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> DEPT_ID
        {
            set
            {
                if (_DEPT_ID != value)
                {
                    _DEPT_ID = value;
                }
            }
            get
            {
                return _DEPT_ID;
            }
            
        }


        /// <summary>
        /// 部门名称
        /// </summary>
        
        [DataMember]
        public String DEPT_NAME
        {
            set
            {
                // DEPT_NAME is stored separately from DEPT_ID, so a changed department id does not
                // refresh the name.
                if (_DEPT_NAME != value)
                {
                    _DEPT_NAME = value;
                }
            }
            get
            {
                return _DEPT_NAME;
            }
            
        }


        /// <summary>
        /// 人员ID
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


        /// <summary>
        /// 人员名称
        /// </summary>
        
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
        /// 创建时间
        /// </summary>
        
        [DataMember]
        public Nullable<DateTime> HIGHWAYPROINST_CREATEDATE
        {
            set
            {
                // DateTime equality looks only at ticks, not Kind. A Local value with the same
                // ticks as a stored Utc value is treated as equal, so the field keeps the Utc
                // value.
                if (_HIGHWAYPROINST_CREATEDATE != value)
                {
                    _HIGHWAYPROINST_CREATEDATE = value;
                }
            }
            get
            {
                return _HIGHWAYPROINST_CREATEDATE;
            }
            
        }


        /// <summary>
        /// 结束时间
        /// </summary>
        
        [DataMember]
        public Nullable<DateTime> HIGHWAYPROINST_ENDDATE
        {
            set
            {
                if (_HIGHWAYPROINST_ENDDATE != value)
                {
                    _HIGHWAYPROINST_ENDDATE = value;
                }
            }
            get
            {
                return _HIGHWAYPROINST_ENDDATE;
            }
            
        }


        /// <summary>
        /// 下一步序号
        /// </summary>
        
        [DataMember]
        public Nullable<int> HIGHWAYPROINST_NEXTID
        {
            set
            {
                if (_HIGHWAYPROINST_NEXTID != value)
                {
                    _HIGHWAYPROINST_NEXTID = value;
                }
            }
            get
            {
                return _HIGHWAYPROINST_NEXTID;
            }
            
        }


        /// <summary>
        /// 备注
        /// </summary>
        
        [DataMember]
        public String HIGHWAYPROINST_DESC
        {
            set
            {
                if (_HIGHWAYPROINST_DESC != value)
                {
                    _HIGHWAYPROINST_DESC = value;
                }
            }
            get
            {
                return _HIGHWAYPROINST_DESC;
            }
            
        }

        #endregion Model
    }
}
