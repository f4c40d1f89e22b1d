/*
 * Holds a header record with numeric and text identifiers, dates, type and state codes, and
 * department and supplier fields. Several values appear twice, once as a nullable number and once
 * as a string, for example APPLYPROINST_ID and APPLYPROINST_IDS, or APPLYPROINST_STATE and
 * APPLYPROINST_STATES. The class never keeps such pairs in step. Dates appear both as strings and
 * as a DateTime?, and no member parses, orders or compares them. Each property is a plain store
 * behind a change-check setter and is serialized under its own name. Nothing depends on the order
 * in which properties are set.
 */
using System;
using System.Web;
using System.Dynamic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Runtime.Serialization;         
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With DataContract on the class, serializers that honour it read and write only DataMember
    /// members. Every property here has one, while the private fields are not serialized directly.
    /// </summary>
    [DataContract]
    public class APPLYPROINSTModel
    {
        		/// <summary>
		///主表id
		///</summary>
        private System.Nullable<System.Int32> _APPLYPROINST_ID = null;
        /// <summary>
        /// No Name is given, so the key is exactly APPLYPROINST_ID. DataContractSerializer matches
        /// names case-sensitively, so an element named applyproinst_id would not bind to this
        /// property.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> APPLYPROINST_ID
        {
            get{return this._APPLYPROINST_ID;}
            set{
                // The lifted != on int? treats null and null as equal and skips the write; any
                // change between null and a number, or between two different numbers, is stored.
                if(this._APPLYPROINST_ID!=value)
                {
                    this._APPLYPROINST_ID=value;
                }
            }
        }

        /// <summary>
        ///主表ids
        ///</summary>
        private System.String _APPLYPROINST_IDS;
        /// <summary>
        /// This is a free string kept apart from APPLYPROINST_ID. The class neither parses it nor
        /// fills it from the ID, so setting APPLYPROINST_ID to 7 leaves APPLYPROINST_IDS null.
        /// </summary>
        [DataMemberAttribute()]
        public System.String APPLYPROINST_IDS
        {
            get { return this._APPLYPROINST_IDS; }
            set
            {
                if (this._APPLYPROINST_IDS != value)
                {
                    this._APPLYPROINST_IDS = value;
                }
            }
        }

        /// <summary>
        ///采购内型流水号
        ///</summary>
        private System.String _APPLYPROINST_CODE;
        [DataMemberAttribute()]
        public System.String APPLYPROINST_CODE
        {
            get { return this._APPLYPROINST_CODE; }
            set
            {
                if (this._APPLYPROINST_CODE != value)
                {
                    this._APPLYPROINST_CODE = value;
                }
            }
        }

        /// <summary>
        ///计划单日期
        ///</summary>
        private System.String _APPLYPROINST_DATE;
        /// <summary>
        /// The date is a plain string, so no format is enforced. Any text is accepted, including an
        /// empty string or something that is not a date at all, and any comparison made on it would
        /// be textual.
        /// </summary>
        [DataMemberAttribute()]
        public System.String APPLYPROINST_DATE
        {
            get { return this._APPLYPROINST_DATE; }
            set
            {
                if (this._APPLYPROINST_DATE != value)
                {
                    this._APPLYPROINST_DATE = value;
                }
            }
        }

        /// <summary>
        ///计划单日期开始
        ///</summary>
        private System.String _APPLYPROINST_DATE_Start;
        /// <summary>
        /// Start and End are independent strings. Nothing checks that both are present or that
        /// Start comes before End, so a reversed or half-open range is stored as given.
        /// </summary>
        [DataMemberAttribute()]
        public System.String APPLYPROINST_DATE_Start
        {
            get { return this._APPLYPROINST_DATE_Start; }
            set
            {
                if (this._APPLYPROINST_DATE_Start != value)
                {
                    this._APPLYPROINST_DATE_Start = value;
                }
            }
        }

        /// <summary>
        ///计划单日期结束
        ///</summary>
        private System.String _APPLYPROINST_DATE_End;
        /// <summary>
        /// With no Order set, DataContractSerializer sorts members ordinally by name, so the output
        /// runs APPLYPROINST_DATE, APPLYPROINST_DATE_End, APPLYPROINST_DATE_Start. A shorter prefix
        /// sorts first, and E sorts before S.
        /// </summary>
        [DataMemberAttribute()]
        public System.String APPLYPROINST_DATE_End
        {
            get { return this._APPLYPROINST_DATE_End; }
            set
            {
                if (this._APPLYPROINST_DATE_End != value)
                {
                    this._APPLYPROINST_DATE_End = value;
                }
            }
        }

        /// <summary>
        ///护照名称
        ///</summary>
        private System.String _PASSPORT_NAME;
        [DataMemberAttribute()]
        public System.String PASSPORT_NAME
        {
            get { return this._PASSPORT_NAME; }
            set
            {
                if (this._PASSPORT_NAME != value)
                {
                    this._PASSPORT_NAME = value;
                }
            }
        }

        /// <summary>
        ///采购计划名称
        ///</summary>
        private System.String _APPLYPROINST_NAME;
        [DataMemberAttribute()]
        public System.String APPLYPROINST_NAME
        {
            get { return this._APPLYPROINST_NAME; }
            set
            {
                if (this._APPLYPROINST_NAME != value)
                {
                    this._APPLYPROINST_NAME = value;
                }
            }
        }

        /// <summary>
        ///物资名称
        ///</summary>
        private System.String _APPLYCOMMODITY_NAME;
        [DataMemberAttribute()]
        public System.String APPLYCOMMODITY_NAME
        {
            get { return this._APPLYCOMMODITY_NAME; }
            set
            {
                if (this._APPLYCOMMODITY_NAME != value)
                {
                    this._APPLYCOMMODITY_NAME = value;
                }
            }
        }

        /// <summary>
        ///拆分单位
        ///</summary>
        private System.Nullable<System.Int16> _APPLYPROINST_TYPE = null;
        /// <summary>
        /// As a short?, this value is limited to -32768 to 32767. It and the string
        /// APPLYPROINST_TYPES are unrelated stores, so setting this to 2 does not touch
        /// APPLYPROINST_TYPES.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int16> APPLYPROINST_TYPE
        {
            get { return this._APPLYPROINST_TYPE; }
            set
            {
                if (this._APPLYPROINST_TYPE != value)
                {
                    this._APPLYPROINST_TYPE = value;
                }
            }
        }

        /// <summary>
        ///采购计划单类型
        ///</summary>
        private System.String _APPLYPROINST_TYPES = null;
        [DataMemberAttribute()]
        public System.String APPLYPROINST_TYPES
        {
            get { return this._APPLYPROINST_TYPES; }
            set
            {
                if (this._APPLYPROINST_TYPES != value)
                {
                    this._APPLYPROINST_TYPES = value;
                }
            }
        }

        /// <summary>
        ///计划单状态
        ///</summary>
        private System.Nullable<System.Int16> _APPLYPROINST_STATE = null;
        /// <summary>
        /// The numeric state and APPLYPROINST_STATES share a summary comment but are distinct
        /// members with distinct serialized names. Writing one never updates the other.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int16> APPLYPROINST_STATE
        {
            get { return this._APPLYPROINST_STATE; }
            set
            {
                if (this._APPLYPROINST_STATE != value)
                {
                    this._APPLYPROINST_STATE = value;
                }
            }
        }

        /// <summary>
        ///计划单状态
        ///</summary>
        private System.String _APPLYPROINST_STATES = null;
        [DataMemberAttribute()]
        public System.String APPLYPROINST_STATES
        {
            get { return this._APPLYPROINST_STATES; }
            set
            {
                if (this._APPLYPROINST_STATES != value)
                {
                    this._APPLYPROINST_STATES = value;
                }
            }
        }

        /// <summary>
        ///是否线上订单
        ///</summary>
        private System.Nullable<short> _APPLYPROISNT_FLAG = null;
        /// <summary>
        /// The property name is the serialized key, so payloads must use the spelling
        /// APPLYPROISNT_FLAG exactly. Because it is a short? and not a bool, values other than 0
        /// and 1 are accepted too.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<short> APPLYPROISNT_FLAG
        {
            get { return this._APPLYPROISNT_FLAG; }
            set
            {
                if (this._APPLYPROISNT_FLAG != value)
                {
                    this._APPLYPROISNT_FLAG = value;
                }
            }
        }

        /// <summary>
        ///截止日期
        ///</summary>
        private System.DateTime? _FINISHDATE;
        /// <summary>
        /// Unlike the string dates above, this is a DateTime?. The setter's != compares ticks only
        /// and ignores DateTimeKind, so assigning a Utc value with the same ticks over a Local one
        /// is skipped and the old Kind is kept.
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime? FINISHDATE
        {
            get { return this._FINISHDATE; }
            set
            {
                if (this._FINISHDATE != value)
                {
                    this._FINISHDATE = value;
                }
            }
        }


        /// <summary>
        ///物资ID
        ///</summary>
        private System.Nullable<System.Int32> _SERVERPART_ID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> SERVERPART_ID
        {
            get{return this._SERVERPART_ID;}
            set{
                if(this._SERVERPART_ID!=value)
                {
                    this._SERVERPART_ID=value;
                }
            }
        }

        /// <summary>
        ///物资ids
        ///</summary>
        private System.String _SERVERPART_IDS;
        /// <summary>
        /// Same pattern as APPLYPROINST_IDS: a string kept beside the numeric SERVERPART_ID with no
        /// code linking the two.
        /// </summary>
        [DataMemberAttribute()]
        public System.String SERVERPART_IDS
        {
            get { return this._SERVERPART_IDS; }
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }

        /// <summary>
        ///护照名称
        ///</summary>
        private System.Nullable<System.Int32> _PASSPORT_ID = null;
        /// <summary>
        /// PASSPORT_ID and PASSPORT_NAME are stored separately. Setting the ID does not look up,
        /// fill or clear the name.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> PASSPORT_ID
        {
            get{return this._PASSPORT_ID;}
            set{
                if(this._PASSPORT_ID!=value)
                {
                    this._PASSPORT_ID=value;
                }
            }
        }
        
        		/// <summary>
		///供应商
		///</summary>
        private System.Nullable<System.Int32> _SUPPLIER_ID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> SUPPLIER_ID
        {
            get{return this._SUPPLIER_ID;}
            set{
                if(this._SUPPLIER_ID!=value)
                {
                    this._SUPPLIER_ID=value;
                }
            }
        }

        /// <summary>
        ///供应商
        ///</summary>
        private System.String _SUPPLIER_IDS;
        /// <summary>
        /// SUPPLIER_IDS is a string with no tie to SUPPLIER_ID. Setting either one leaves the other
        /// as it was, null included.
        /// </summary>
        [DataMemberAttribute()]
        public System.String SUPPLIER_IDS
        {
            get { return this._SUPPLIER_IDS; }
            set
            {
                if (this._SUPPLIER_IDS != value)
                {
                    this._SUPPLIER_IDS = value;
                }
            }
        }

        /// <summary>
        ///部门ID
        ///</summary>
        private System.Nullable<System.Int32> _DEPARTMENT_ID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> DEPARTMENT_ID
        {
            get { return this._DEPARTMENT_ID; }
            set
            {
                if (this._DEPARTMENT_ID != value)
                {
                    this._DEPARTMENT_ID = value;
                }
            }
        }

        /// <summary>
        ///部门
        ///</summary>
        private System.String _DEPARTMENT_NAME;
        /// <summary>
        /// DEPARTMENT_NAME is not derived from DEPARTMENT_ID. Changing the ID leaves the old name
        /// in place until a caller overwrites it.
        /// </summary>
        [DataMemberAttribute()]
        public System.String DEPARTMENT_NAME
        {
            get { return this._DEPARTMENT_NAME; }
            set
            {
                if (this._DEPARTMENT_NAME != value)
                {
                    this._DEPARTMENT_NAME = value;
                }
            }
        }

        /// <summary>
        ///描述
        ///</summary>
        private System.String _APPLYPROINST_DESC;
        [DataMemberAttribute()]
        public System.String APPLYPROINST_DESC
        {
            get{return this._APPLYPROINST_DESC;}
            set{
                if(this._APPLYPROINST_DESC!=value)
                {
                    this._APPLYPROINST_DESC=value;
                }
            }
        }

    }
}
