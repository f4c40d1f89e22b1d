/*
 * Carries one PROPERTYSHOP row that links a PROPERTYASSETS id to a SERVERPARTSHOP id and a server
 * part, with state, creator, operator, description and an extension JSON string, all exposed as
 * DataMember properties over private fields. Besides the single-id fields, it holds string
 * counterparts ending in _IDS and string _Start/_End pairs for both dates, which can carry more
 * than one id or a date bound next to the row's own values. No member parses, splits or checks
 * these strings, so whoever produces or reads the object must agree on their format.
 */
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///表PROPERTYSHOP的数据对象
    ///</summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PROPERTYSHOPModel
    {
        /// <summary>
        /// Every field starts null; PROPERTYSHOP_STATE is therefore null, not 0, until something
        /// assigns it.
        /// </summary>
        public PROPERTYSHOPModel()
        {
        }

        /// <summary>
        /// Because the key is nullable, it can stay unset on a new object; the lifted != treats
        /// null and 0 as different, so setting 0 over null is written.
        /// </summary>
        private System.Nullable<int> _PROPERTYSHOP_ID;
        private System.Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// A single string rather than a collection, so the number of ids and the separator are up
        /// to the code that fills it; this class never splits it.
        /// </summary>
        private string _SERVERPART_IDS;
        private System.Nullable<int> _PROPERTYASSETS_ID;
        private string _PROPERTYASSETS_IDS;
        /// <summary>
        /// An int? here, while PROPERTYASSETSExtendModel keeps SERVERPARTSHOP_ID as a string, so
        /// moving the id between them needs a parse in one direction.
        /// </summary>
        private System.Nullable<int> _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        /// <summary>
        /// The dates are kept as text and never parsed, so null, an empty string and a malformed
        /// date are all stored as given.
        /// </summary>
        private string _STARTDATE;
        /// <summary>
        /// With _STARTDATE_End this forms a pair of bounds; nothing requires the start bound to
        /// come before the end bound, or either bound to be set.
        /// </summary>
        private string _STARTDATE_Start;
        private string _STARTDATE_End;
        private string _ENDDATE;
        /// <summary>
        /// Same shape as the STARTDATE pair but bounding ENDDATE; the two pairs are independent of
        /// each other and of STARTDATE and ENDDATE themselves.
        /// </summary>
        private string _ENDDATE_Start;
        private string _ENDDATE_End;
        /// <summary>
        /// Typed int?, so any int, including a negative one, is stored as assigned, beyond the
        /// codes listed on the property.
        /// </summary>
        private System.Nullable<int> _PROPERTYSHOP_STATE;
        private System.Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// A DateTime?, unlike STARTDATE and ENDDATE, so the creation time keeps a typed value
        /// while the registration dates stay strings.
        /// </summary>
        private System.Nullable<System.DateTime> _CREATE_DATE;
        private System.Nullable<int> _OPERATOR_ID;
        private string _OPERATOR_NAME;
        private System.Nullable<System.DateTime> _OPERATE_DATE;
        private string _PROPERTYSHOP_DESC;
        /// <summary>
        /// Free-form text; the class neither parses nor validates it, so malformed JSON survives a
        /// round trip unchanged.
        /// </summary>
        private string _EXTENDJSON;
        ///<summary>
        ///主键
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PROPERTYSHOP_ID
        {
            get
            {
                return _PROPERTYSHOP_ID;
            }
            set
            {
                // Lifted != on int?: both null or the same number gives false and skips the write,
                // so 5 over 5 does nothing and 5 over null stores 5.
                if ((_PROPERTYSHOP_ID != value))
                {
                    _PROPERTYSHOP_ID = value;
                }
            }
        }

        ///<summary>
        ///服务区
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SERVERPART_ID
        {
            get
            {
                return _SERVERPART_ID;
            }
            set
            {
                if ((_SERVERPART_ID != value))
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        ///<summary>
        ///多选服务区
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPART_IDS
        {
            get
            {
                return _SERVERPART_IDS;
            }
            set
            {
                // Ordinal string comparison treats "1,2" and "1, 2" as different, so the exact
                // text assigned is what is stored and serialized.
                if ((_SERVERPART_IDS != value))
                {
                    _SERVERPART_IDS = value;
                }
            }
        }

        ///<summary>
		///物业编辑表
        ///publickey PROPERTYASSETS(propertyassets_id)
		///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PROPERTYASSETS_ID
        {
            get
            {
                return _PROPERTYASSETS_ID;
            }
            set
            {
                if ((_PROPERTYASSETS_ID != value))
                {
                    _PROPERTYASSETS_ID = value;
                }
            }
        }

        ///<summary>
        ///物业编辑表(可多选)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PROPERTYASSETS_IDS
        {
            get
            {
                return _PROPERTYASSETS_IDS;
            }
            set
            {
                if ((_PROPERTYASSETS_IDS != value))
                {
                    _PROPERTYASSETS_IDS = value;
                }
            }
        }

        ///<summary>
		///服务区门店编码
        ///publickey sb_serverpart_shop(serverpartshop_id)
		///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if ((_SERVERPARTSHOP_ID != value))
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        ///<summary>
        ///服务区门店编码(可多选)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPARTSHOP_IDS
        {
            get
            {
                return _SERVERPARTSHOP_IDS;
            }
            set
            {
                if ((_SERVERPARTSHOP_IDS != value))
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
        }

        ///<summary>
        ///登记改变后开始日期
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STARTDATE
        {
            get
            {
                return _STARTDATE;
            }
            set
            {
                if ((_STARTDATE != value))
                {
                    _STARTDATE = value;
                }
            }
        }
        ///<summary>
        ///起始时间区间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STARTDATE_Start
        {
            get
            {
                return this._STARTDATE_Start;
            }
            set
            {
                // An equal string skips the write; null over a value, or a value over null, is
                // always written, because null != "x" is true.
                if ((this._STARTDATE_Start != value))
                {
                    this._STARTDATE_Start = value;
                }
            }
        }
        ///<summary>
        ///截至时间区间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STARTDATE_End
        {
            get
            {
                return this._STARTDATE_End;
            }
            set
            {
                if ((this._STARTDATE_End != value))
                {
                    this._STARTDATE_End = value;
                }
            }
        }

        ///<summary>
        ///登记改变后截至日期
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ENDDATE
        {
            get
            {
                return _ENDDATE;
            }
            set
            {
                if ((_ENDDATE != value))
                {
                    _ENDDATE = value;
                }
            }
        }
        ///<summary>
        ///起始时间区间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ENDDATE_Start
        {
            get
            {
                return this._ENDDATE_Start;
            }
            set
            {
                if ((this._ENDDATE_Start != value))
                {
                    this._ENDDATE_Start = value;
                }
            }
        }
        ///<summary>
        ///截至时间区间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ENDDATE_End
        {
            get
            {
                return this._ENDDATE_End;
            }
            set
            {
                if ((this._ENDDATE_End != value))
                {
                    this._ENDDATE_End = value;
                }
            }
        }

        ///<summary>
        ///状态  0:预备,1:正常,2:取消
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PROPERTYSHOP_STATE
        {
            get
            {
                return _PROPERTYSHOP_STATE;
            }
            set
            {
                // Assigning the same state again does nothing; there is no transition rule, so a
                // state of 2 can be set back to 0 freely.
                if ((_PROPERTYSHOP_STATE != value))
                {
                    _PROPERTYSHOP_STATE = value;
                }
            }
        }

        ///<summary>
        ///创建人
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> STAFF_ID
        {
            get
            {
                return _STAFF_ID;
            }
            set
            {
                // STAFF_ID and STAFF_NAME are separate fields; setting one never updates the
                // other, so they can disagree if only one is assigned.
                if ((_STAFF_ID != value))
                {
                    _STAFF_ID = value;
                }
            }
        }

        ///<summary>
        ///创建人姓名
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STAFF_NAME
        {
            get
            {
                return _STAFF_NAME;
            }
            set
            {
                if ((_STAFF_NAME != value))
                {
                    _STAFF_NAME = value;
                }
            }
        }

        ///<summary>
        ///创建时间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CREATE_DATE
        {
            get
            {
                return _CREATE_DATE;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind leaves the old Kind stored.
                if ((_CREATE_DATE != value))
                {
                    _CREATE_DATE = value;
                }
            }
        }

        ///<summary>
        ///操作人
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> OPERATOR_ID
        {
            get
            {
                return _OPERATOR_ID;
            }
            set
            {
                if ((_OPERATOR_ID != value))
                {
                    _OPERATOR_ID = value;
                }
            }
        }

        ///<summary>
        ///操作人（姓名）
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OPERATOR_NAME
        {
            get
            {
                return _OPERATOR_NAME;
            }
            set
            {
                if ((_OPERATOR_NAME != value))
                {
                    _OPERATOR_NAME = value;
                }
            }
        }

        ///<summary>
        ///操作时间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // Nothing stamps this automatically; a caller that changes the row must set
                // OPERATE_DATE itself, since no setter here touches any other field.
                if ((_OPERATE_DATE != value))
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        ///<summary>
        ///描述
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PROPERTYSHOP_DESC
        {
            get
            {
                return _PROPERTYSHOP_DESC;
            }
            set
            {
                if ((_PROPERTYSHOP_DESC != value))
                {
                    _PROPERTYSHOP_DESC = value;
                }
            }
        }
        ///<summary>
        ///扩展数据
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EXTENDJSON
        {
            get
            {
                return _EXTENDJSON;
            }
            set
            {
                // Strings are compared by content, so a different instance with identical text
                // skips the write and the earlier instance is kept.
                if ((_EXTENDJSON != value))
                {
                    _EXTENDJSON = value;
                }
            }
        }
    }
}
