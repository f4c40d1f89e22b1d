/*
 * Carries one business project record, together with a set of search criteria, as a serialization
 * data contract. The class is marked DataContract and every property is a DataMember, so each
 * value is serialized under its property name. Each property wraps a private backing field, and
 * its setter writes only when the new value differs from the stored one. With no events or side
 * effects, that comes to the same result as a plain assignment. Nothing here validates, parses or
 * cross-checks values, so date ranges, day counts, rates and amounts stay consistent only if the
 * code that fills the object keeps them so. The class is partial, so more members may be declared
 * in another part of it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public partial class BUSINESSPROJECTModel
    {
        /// <summary>
        /// The backing field holds the state, but the DataMember attribute sits on the property, so
        /// serialization reads and writes through the getter and setter rather than the field.
        /// </summary>
        private int? _BUSINESSPROJECT_ID;
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                // Nullable values use lifted equality: null against null counts as equal and skips
                // the write, while null against 5 counts as different. Either way the field ends
                // up equal to value.
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }

        private string _BUSINESSPROJECT_NAME;
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }
            set
            {
                // For strings, != compares contents ordinally, not references, so an equal string
                // built elsewhere is skipped; the stored value is the same either way.
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }

        /// <summary>
        /// Several ids are held as one string rather than a collection. The class neither splits
        /// nor checks it, so its list format is whatever the code that fills and reads it agrees
        /// on.
        /// </summary>
        private string _SPREGIONTYPE_IDS;
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            get { return _SPREGIONTYPE_IDS; }
            set
            {
                if (_SPREGIONTYPE_IDS != value)
                {
                    _SPREGIONTYPE_IDS = value;
                }
            }
        }
        /// <summary>
        /// Each name is set separately from its matching id, and nothing ties them together.
        /// Updating one without the other leaves the pair out of step, and the same holds for the
        /// other id and name pairs.
        /// </summary>
        private string _SPREGIONTYPE_NAME;
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }

        private string _SERVERPART_IDS;
        [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
        }
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

        /// <summary>
        /// This shop id is a string, unlike the int? ids, so comparing it with a numeric id needs a
        /// conversion by the caller.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }

        /// <summary>
        /// Start and end dates are stored as given. Their DateTime Kind is not normalized, and
        /// nothing checks that the start comes before the end.
        /// </summary>
        private DateTime? _PROJECT_STARTDATE;
        [DataMember]
        public DateTime? PROJECT_STARTDATE
        {
            get { return _PROJECT_STARTDATE; }
            set
            {
                if (_PROJECT_STARTDATE != value)
                {
                    _PROJECT_STARTDATE = value;
                }
            }
        }

        private DateTime? _PROJECT_ENDDATE;
        [DataMember]
        public DateTime? PROJECT_ENDDATE
        {
            get { return _PROJECT_ENDDATE; }
            set
            {
                if (_PROJECT_ENDDATE != value)
                {
                    _PROJECT_ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// The day count is stored, not computed from the two dates. For example, moving the end
        /// date a week later leaves this value unchanged until the caller resets it.
        /// </summary>
        private long? _PROJECT_DAYS;
        [DataMember]
        public long? PROJECT_DAYS
        {
            get { return _PROJECT_DAYS; }
            set
            {
                if (_PROJECT_DAYS != value)
                {
                    _PROJECT_DAYS = value;
                }
            }
        }

        // 整合数据库保障金比例
        private double? _GUARANTEE_RATE;
        /// <summary>
        /// The setter's != on double? is exact: 0.1 + 0.2 and 0.3 count as different, so the second
        /// is written. NaN always differs from itself, so assigning NaN always writes.
        /// </summary>
        [DataMember]
        public double? GUARANTEE_RATE
        {
            get { return _GUARANTEE_RATE; }
            set
            {
                if (_GUARANTEE_RATE != value)
                {
                    _GUARANTEE_RATE = value;
                }
            }
        }

        /// <summary>
        /// Guarantee and royalty amounts are double, while the period fields below are decimal. C#
        /// has no implicit conversion between the two, so any arithmetic mixing them needs an
        /// explicit cast.
        /// </summary>
        private double? _GUARANTEE_PRICE;
        [DataMember]
        public double? GUARANTEE_PRICE
        {
            get { return _GUARANTEE_PRICE; }
            set
            {
                if (_GUARANTEE_PRICE != value)
                {
                    _GUARANTEE_PRICE = value;
                }
            }
        }

        private double? _OVERGUARANTEE_RATE;
        [DataMember]
        public double? OVERGUARANTEE_RATE
        {
            get { return _OVERGUARANTEE_RATE; }
            set
            {
                if (_OVERGUARANTEE_RATE != value)
                {
                    _OVERGUARANTEE_RATE = value;
                }
            }
        }

        private int? _REGISTERCOMPACT_ID;
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }
        private string _COMPACT_NAME;
        [DataMember]
        public string COMPACT_NAME
        {
            get { return _COMPACT_NAME; }
            set
            {
                if (_COMPACT_NAME != value)
                {
                    _COMPACT_NAME = value;
                }
            }
        }

        /// <summary>
        /// State and type codes are plain short? values, and this class defines no meaning for any
        /// code. A null value is distinct from 0 and serializes as null.
        /// </summary>
        private short? _MULTIPROJECT_STATE;
        [DataMember]
        public short? MULTIPROJECT_STATE
        {
            get { return _MULTIPROJECT_STATE; }
            set
            {
                if (_MULTIPROJECT_STATE != value)
                {
                    _MULTIPROJECT_STATE = value;
                }
            }
        }

        private int? _MERCHANTS_ID;
        [DataMember]
        public int? MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set
            {
                if (_MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
        }
        private string _MERCHANTS_NAME;
        [DataMember]
        public string MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            set
            {
                if (_MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
        }

        private short? _BUSINESS_TYPE;
        [DataMember]
        public short? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
        }

        // 整合数据结算模式和变更模式为数字（原来为文本，例如“独家”，且没有保存）
        private int? _SETTLEMENT_MODES;
        /// <summary>
        /// Because this is int?, null stays distinct from 0. A caller that reads it as a number
        /// must handle the null case.
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            get { return _SETTLEMENT_MODES; }
            set
            {
                if (_SETTLEMENT_MODES != value)
                {
                    _SETTLEMENT_MODES = value;
                }
            }
        }

        // 存储整合数据库结算周期（原：固定）
        private int? _SETTLEMENT_CYCLE;
        [DataMember]
        public int? SETTLEMENT_CYCLE
        {
            get { return _SETTLEMENT_CYCLE; }
            set
            {
                if (_SETTLEMENT_CYCLE != value)
                {
                    _SETTLEMENT_CYCLE = value;
                }
            }
        }

        // 存储合同类型
        private int? _COMPACT_TYPE;
        [DataMember]
        public int? COMPACT_TYPE
        {
            get { return _COMPACT_TYPE; }
            set
            {
                if (_COMPACT_TYPE != value)
                {
                    _COMPACT_TYPE = value;
                }
            }
        }

        /// <summary>
        /// Closed, switch and due dates are strings with no parsing here, so any text passes
        /// through serialization unchanged. Ordering them as strings follows date order only with a
        /// fixed-width year-first format; day-first text sorts by day.
        /// </summary>
        private string _CLOSED_DATE;
        [DataMember]
        public string CLOSED_DATE
        {
            get { return _CLOSED_DATE; }
            set
            {
                if (_CLOSED_DATE != value)
                {
                    _CLOSED_DATE = value;
                }
            }
        }
        /// <summary>
        /// The Start/End strings form a range pair. The class does not check that both are set or
        /// that the start precedes the end.
        /// </summary>
        private string _CLOSED_DATE_Start;
        [DataMember]
        public string CLOSED_DATE_Start
        {
            get { return _CLOSED_DATE_Start; }
            set
            {
                if (_CLOSED_DATE_Start != value)
                {
                    _CLOSED_DATE_Start = value;
                }
            }
        }
        private string _CLOSED_DATE_End;
        [DataMember]
        public string CLOSED_DATE_End
        {
            get { return _CLOSED_DATE_End; }
            set
            {
                if (_CLOSED_DATE_End != value)
                {
                    _CLOSED_DATE_End = value;
                }
            }
        }
        private string _SWITCH_DATE;
        [DataMember]
        public string SWITCH_DATE
        {
            get { return _SWITCH_DATE; }
            set
            {
                if (_SWITCH_DATE != value)
                {
                    _SWITCH_DATE = value;
                }
            }
        }

        private int? _SWITCH_MODES;
        [DataMember]
        public int? SWITCH_MODES
        {
            get { return _SWITCH_MODES; }
            set
            {
                if (_SWITCH_MODES != value)
                {
                    _SWITCH_MODES = value;
                }
            }
        }

        /// <summary>
        /// Staff id, staff name and operate date are independent values that are set by whoever
        /// fills the object; no setter stamps them automatically.
        /// </summary>
        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }
        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// Validity is a short? rather than a bool, so it can hold values other than 0 and 1, as
        /// well as null.
        /// </summary>
        private short? _PROJECT_VALID;
        [DataMember]
        public short? PROJECT_VALID
        {
            get { return _PROJECT_VALID; }
            set
            {
                if (_PROJECT_VALID != value)
                {
                    _PROJECT_VALID = value;
                }
            }
        }

        private string _BUSINESSPROJECT_DESC;
        [DataMember]
        public string BUSINESSPROJECT_DESC
        {
            get { return _BUSINESSPROJECT_DESC; }
            set
            {
                if (_BUSINESSPROJECT_DESC != value)
                {
                    _BUSINESSPROJECT_DESC = value;
                }
            }
        }
        /// <summary>
        /// This string is set on its own, apart from MERCHANTS_ID. The class does not derive either
        /// value from the other, so both must be filled by the caller.
        /// </summary>
        private string _MerchantsIdEncrypted;
        [DataMember]
        public string MerchantsIdEncrypted
        {
            get { return _MerchantsIdEncrypted; }
            set
            {
                if (_MerchantsIdEncrypted != value)
                {
                    _MerchantsIdEncrypted = value;
                }
            }
        }

        /// <summary>
        /// As a bool?, this has three states. A consumer that treats null as false must test
        /// ShowShare == true rather than rely on a default.
        /// </summary>
        private bool? _ShowShare;
        [DataMember]
        public bool? ShowShare
        {
            get { return _ShowShare; }
            set
            {
                if (_ShowShare != value)
                {
                    _ShowShare = value;
                }
            }
        }

        private double? _ROYALTY_PRICE;
        [DataMember]
        public double? ROYALTY_PRICE
        {
            get { return _ROYALTY_PRICE; }
            set
            {
                if (_ROYALTY_PRICE != value)
                {
                    _ROYALTY_PRICE = value;
                }
            }
        }
        //老带新过期天数
        private String _EXPIREDAYS;
        /// <summary>
        /// Stored as text, so any numeric use needs parsing by the caller. Empty or non-numeric
        /// text is not rejected here.
        /// </summary>
        [DataMember]
        public String EXPIREDAYS
        {
            get { return _EXPIREDAYS; }
            set
            {
                if (_EXPIREDAYS != value)
                {
                    _EXPIREDAYS = value;
                }
            }
        }

        /// <summary>
        /// 查找条件  项目状态
        /// </summary>
        private string _ProjectStateSearch;
        /// <summary>
        /// Search criteria share this object with the record data, so one instance can serve both
        /// as a query filter and as a result row. When it is a result, these fields may simply be
        /// null.
        /// </summary>
        [DataMember]
        public string ProjectStateSearch
        {
            get { return _ProjectStateSearch; }
            set
            {
                
                // The this. qualifier is only style; this setter behaves like the others.
                if (_ProjectStateSearch != value)
                {
                    this._ProjectStateSearch = value;
                }

            }
        }


        /// <summary>
        /// 查找条件  到期范围开始
        /// </summary>
        private string _DueDate_Start;
        [DataMember]
        public string DueDate_Start
        {
            get { return _DueDate_Start; }
            set
            {

                if (_DueDate_Start != value)
                {
                    this._DueDate_Start = value;
                }

            }
        }

        /// <summary>
        /// 查找条件  到期范围结束
        /// </summary>
        private string _DueDate_End;
        [DataMember]
        public string DueDate_End
        {
            get { return _DueDate_End; }
            set
            {

                if (_DueDate_End != value)
                {
                    this._DueDate_End = value;
                }

            }
        }

        /// <summary>
        /// 查找条件  项目类型
        /// </summary>
        private string _ProjectTypeSearch;
        [DataMember]
        public string ProjectTypeSearch
        {
            get { return _ProjectTypeSearch; }
            set
            {

                if (_ProjectTypeSearch != value)
                {
                    this._ProjectTypeSearch = value;
                }

            }
        }

        /// <summary>
        /// 保障费支付期数
        /// </summary>
        private Nullable<decimal> _Period_Count;
        /// <summary>
        /// The count is decimal, so a fractional value such as 2.5 can be stored. Nothing here
        /// rounds it or checks that it is positive.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Period_Count
        {
            get { return _Period_Count; }
            set
            {
                if (_Period_Count != value)
                {
                    this._Period_Count = value;
                }

            }
        }

        /// <summary>
        /// 保障费每期均价
        /// </summary>
        private Nullable<decimal> _Period_AvgAmount;
        /// <summary>
        /// Multiplying the two period fields uses lifted decimal arithmetic: 4 times 250.00 gives
        /// 1000.00, while a null count or a null amount makes the product null. Nothing compares
        /// that product with GUARANTEE_PRICE.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Period_AvgAmount
        {
            get { return _Period_AvgAmount; }
            set
            {
                if (_Period_AvgAmount != value)
                {
                    this._Period_AvgAmount = value;
                }

            }
        }
        /// <summary>
        /// 项目ico
        /// </summary>
        private string _Project_ICO;
        [DataMember]
        public string Project_ICO
        {
            get { return _Project_ICO; }
            set
            {
                if (_Project_ICO != value)
                {
                    _Project_ICO = value;
                }
            }
        }

        /// <summary>
        /// 项目日志
        /// </summary>
        private List<BUSINESSLOGModel> _LogList;
        /// <summary>
        /// The getter returns the stored list itself, not a copy, so Add or Remove on the result
        /// changes this model. The value may also be null when it has never been set.
        /// </summary>
        [DataMember]
        public List<BUSINESSLOGModel> LogList
        {
            get
            {
                return this._LogList;
            }
            set
            {

                // For List, != compares references. Assigning a different list with identical
                // entries replaces the stored one, and assigning the same instance does nothing.
                if (this._LogList != value)
                {
                    this._LogList = value;
                }

            }
        }

        /// <summary>
        /// This list is separate from LogList. The class does not split log entries between the
        /// two, so whoever fills the object decides which entries go in each.
        /// </summary>
        private List<BUSINESSLOGModel> _SwitchLogList;
        [DataMember]
        public List<BUSINESSLOGModel> SwitchLogList
        {
            get
            {
                return this._SwitchLogList;
            }
            set
            {

                if (this._SwitchLogList != value)
                {
                    this._SwitchLogList = value;
                }
            }
        }

    }
}
