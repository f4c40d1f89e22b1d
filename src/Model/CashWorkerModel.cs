/*
 * Defines two worker records for the DataContractSerializer: CashWorkerModel with auto-properties,
 * and CASHWORKERModel with private backing fields behind explicit accessors. Every public property
 * in both carries [DataMember], so each is written and read under its exact property name, and the
 * backing fields stay out of the contract. Many members differ only by letter case, such as
 * CashWorker_Id and CASHWORKER_ID, but contract names are case-sensitive, so XML written from one
 * class does not fill the other. Operate_Date also changes type between them, DateTime? against a
 * string. Neither class validates or converts anything; values come back exactly as assigned.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 员工类
    /// </summary>
    [DataContract()]
    public class CashWorkerModel
    {
        #region Model
        /// <summary>
        /// 员工标识
        /// </summary>
        [DataMember()]
        public int? CashWorker_Id
        {
            // Nullable: an unset id stays null and is written as an explicit nil element rather
            // than as 0.
            set;
            get;
        }

        /// <summary>
        /// 门店标识
        /// </summary>
        [DataMember()]
        public int? Serverpart_Id
        {
            set;
            get;
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember()]
        public string ServerPart_Name
        {
            // ServerPart_Name is spelled identically in CASHWORKERModel, the one member name the
            // two classes share exactly.
            get;
            set;
        }
        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember()]
        public string CashWorker_Name
        {
            set;
            get;
        }

        /// <summary>
        /// POS登入名
        /// </summary>
        [DataMember()]
        public string CashWorker_LoginName
        {
            set;
            get;
        }

        /// <summary>
        /// POS登入密码
        /// </summary>
        [DataMember()]
        public string CashWorker_LoginPWD
        {
            set;
            get;

        }
        /// <summary>
        /// 备用
        /// </summary>
        [DataMember()]
        public string Worker_Other
        {
            set;
            get;
        }
        /// <summary>
        /// 有效标识
        /// </summary>
        [DataMember()]
        public Int16? Worker_ValId
        {
            // Int16?, so only -32768 to 32767 fit, and an int value needs an explicit cast before
            // assignment.
            set;
            get;
        }

        /// <summary>
        /// 职务
        /// </summary>
        [DataMember()]
        public string Post
        {
            get;
            set;
        }
        /// <summary>
        /// 员工类型
        /// </summary>
        [DataMember()]
        public Int16? CashWorker_Type
        {
            // Same Int16? range as Worker_ValId; a null type serializes as nil, not as 0.
            set;
            get;
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        [DataMember()]
        public double? Discount_Rate
        {
            // Any double is accepted, including negative values and NaN; no range is enforced
            // here.
            set;
            get;
        }
        /// <summary>
        /// 录入日期
        /// </summary>
        [DataMember()]
        public DateTime? Operate_Date
        {
            // DateTime? here, whereas CASHWORKERModel.OPERATE_DATE is a string, so copying between
            // the two requires formatting or parsing.
            set;
            get;

        }
        /// <summary>
        /// 录入人标识
        /// </summary>
        [DataMember()]
        public int? Operate_Id
        {
            set;
            get;

        }
        /// <summary>
        /// 录入人姓名
        /// </summary>
        [DataMember()]
        public string Operate_Name
        {
            set;
            get;

        }
        /// <summary>
        /// 门店编码
        /// </summary>
        [DataMember()]
        public string Serverpart_Code
        {
            get;
            set;
        }


        #endregion Model

    }
    #region
    /// <summary>
    /// 员工类
    /// </summary>
    [DataContract()]
    public class CASHWORKERModel
    {
        #region Model
        /// <summary>
        /// All fields start out null; because the class is a DataContract and none of them carries
        /// [DataMember], they are serialized only through the matching properties below.
        /// </summary>
        private int? _CASHWORKER_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// A string, unlike the nullable int _SERVERPART_ID beside it; no format for its contents
        /// is imposed by this class.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _CASHWORKER_NAME;
        private string _CASHWORKER_LOGINNAME;
        private string _CASHWORKER_LOGINPWD;
        private Int16? _CASHWORKER_TYPE;
        private string _WORKER_OTHER;
        private string _POST;
        private string _SERVERPART_CODE;
        private string _SERVERPART_CODES;
        private Int16? _WORKER_VALID;
        private string _OPERATE_NAME;
        /// <summary>
        /// The operate date and the _Start and _End values are kept as raw strings, with no parsing
        /// and no check that start precedes end.
        /// </summary>
        private string _OPERATE_DATE;
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        private string _WORK_OLD;
        private string _LINKTEL;
        private string _WORKER_ADDRESS;
        private string _WORKER_CODE;
        private DateTime? _BIRTH;
        private Int16? _HEALTHCERT;
        private string _PERSONCERT;
        private Int16? _EDUCATIONAL;
        private double? _DISCOUNT_RATE;
        private int? _OPERATE_ID;
        /// <summary>
        /// [DataMember] with no Name, so the element name is the property name CASHWORKER_ID in
        /// upper case; renaming the property changes the serialized contract.
        /// </summary>
        [DataMember()]
        public int? CASHWORKER_ID
        {
            set
            {
                // Assigns only when the value differs; the lifted != on int? treats null and 5 as
                // different and two nulls as equal, so after any call the field equals value
                // either way.
                if (_CASHWORKER_ID != value)
                {
                    _CASHWORKER_ID = value;

                }

            }
            get { return _CASHWORKER_ID; }
        }
        [DataMember()]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;

                }

            }
            get { return _SERVERPART_ID; }
        }
        [DataMember()]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;

                }

            }
            get { return _SERVERPART_IDS; }
        }
        [DataMember()]
        public string CASHWORKER_NAME
        {
            set
            {
                // String != compares contents ordinally, not references, so setting "abc" over an
                // equal "abc" skips the write with the same end state.
                if (_CASHWORKER_NAME != value)
                {
                    _CASHWORKER_NAME = value;

                }

            }
            get { return _CASHWORKER_NAME; }
        }
        [DataMember()]
        public string CASHWORKER_LOGINNAME
        {
            set
            {
                if (_CASHWORKER_LOGINNAME != value)
                {
                    _CASHWORKER_LOGINNAME = value;

                }

            }
            get { return _CASHWORKER_LOGINNAME; }
        }
        [DataMember()]
        public string CASHWORKER_LOGINPWD
        {
            set
            {
                if (_CASHWORKER_LOGINPWD != value)
                {
                    _CASHWORKER_LOGINPWD = value;

                }

            }
            get { return _CASHWORKER_LOGINPWD; }
        }
        [DataMember()]
        public Int16? CASHWORKER_TYPE
        {
            set
            {
                // Int16? comparison is lifted like the int? case: null versus 0 counts as
                // different, so 0 replaces null.
                if (_CASHWORKER_TYPE != value)
                {
                    _CASHWORKER_TYPE = value;

                }

            }
            get { return _CASHWORKER_TYPE; }
        }
        [DataMember()]
        public string WORKER_OTHER
        {
            set
            {
                if (_WORKER_OTHER != value)
                {
                    _WORKER_OTHER = value;

                }

            }
            get { return _WORKER_OTHER; }
        }
        [DataMember()]
        public string POST
        {
            set
            {
                if (_POST != value)
                {
                    _POST = value;

                }

            }
            get { return _POST; }
        }
        [DataMember()]
        public string SERVERPART_CODE
        {
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;

                }

            }
            get { return _SERVERPART_CODE; }
        }
        [DataMember()]
        public string SERVERPART_CODES
        {
            set
            {
                if (_SERVERPART_CODES != value)
                {
                    _SERVERPART_CODES = value;

                }

            }
            get { return _SERVERPART_CODES; }
        }
        [DataMember()]
        public Int16? WORKER_VALID
        {
            set
            {
                if (_WORKER_VALID != value)
                {
                    // Same name as CashWorkerModel.Worker_ValId up to case, but contract matching
                    // is case-sensitive, so the two do not bind to each other's data.
                    _WORKER_VALID = value;

                }

            }
            get { return _WORKER_VALID; }
        }
        [DataMember()]
        public string OPERATE_NAME
        {
            set
            {
                if (_OPERATE_NAME != value)
                {
                    _OPERATE_NAME = value;

                }

            }
            get { return _OPERATE_NAME; }
        }
        [DataMember()]
        public string OPERATE_DATE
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

        [DataMember()]
        public string OPERATE_DATE_Start
        {
            set
            {
                // No relation to OPERATE_DATE_End is checked; an end string earlier than the start
                // string is stored as given.
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;

                }

            }
            get { return _OPERATE_DATE_Start; }
        }

        [DataMember()]
        public string OPERATE_DATE_End
        {
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;

                }

            }
            get { return _OPERATE_DATE_End; }
        }
        [DataMember()]
        public string WORK_OLD
        {
            set
            {
                if (_WORK_OLD != value)
                {
                    _WORK_OLD = value;

                }

            }
            get { return _WORK_OLD; }
        }
        [DataMember()]
        public string LINKTEL
        {
            set
            {
                if (_LINKTEL != value)
                {
                    _LINKTEL = value;

                }

            }
            get { return _LINKTEL; }
        }
        [DataMember()]
        public string WORKER_ADDRESS
        {
            set
            {
                if (_WORKER_ADDRESS != value)
                {
                    _WORKER_ADDRESS = value;

                }

            }
            get { return _WORKER_ADDRESS; }
        }
        [DataMember()]
        public string WORKER_CODE
        {
            set
            {
                if (_WORKER_CODE != value)
                {
                    _WORKER_CODE = value;

                }

            }
            get { return _WORKER_CODE; }
        }
        [DataMember()]
        public DateTime? BIRTH
        {
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so assigning a value
                // with the same ticks but a different Kind keeps the earlier Kind in _BIRTH.
                if (_BIRTH != value)
                {
                    _BIRTH = value;

                }

            }
            get { return _BIRTH; }
        }
        [DataMember()]
        public Int16? HEALTHCERT
        {
            set
            {
                // A number held as Int16?, while PERSONCERT just below is a string.
                if (_HEALTHCERT != value)
                {
                    _HEALTHCERT = value;

                }

            }
            get { return _HEALTHCERT; }
        }
        [DataMember()]
        public string PERSONCERT
        {
            set
            {
                if (_PERSONCERT != value)
                {
                    _PERSONCERT = value;

                }

            }
            get { return _PERSONCERT; }
        }
        [DataMember()]
        public Int16? EDUCATIONAL
        {
            set
            {
                if (_EDUCATIONAL != value)
                {
                    _EDUCATIONAL = value;

                }

            }
            get { return _EDUCATIONAL; }
        }
        [DataMember()]
        public double? DISCOUNT_RATE
        {
            set
            {
                // Double comparison decides the write: NaN != NaN is true, so NaN is always
                // stored, while 0.0 and -0.0 compare equal, so -0.0 over 0.0 leaves 0.0.
                if (_DISCOUNT_RATE != value)
                {
                    _DISCOUNT_RATE = value;

                }

            }
            get { return _DISCOUNT_RATE; }
        }
        [DataMember()]
        public int? OPERATE_ID
        {
            set
            {
                // Same lifted int? check as CASHWORKER_ID; the last property with a backing field.
                if (_OPERATE_ID != value)
                {
                    _OPERATE_ID = value;

                }
            }
            get { return _OPERATE_ID; }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember()]
        public string ServerPart_Name
        {
            // The only auto-property in this class, with no backing field and no change check, and
            // the same name and type as CashWorkerModel.ServerPart_Name.
            get;
            set;
        }       
        #endregion Model

    }
    #endregion
}
