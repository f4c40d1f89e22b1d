/*
 * Holds one bid as a data contract. Each value sits in a private nullable backing field behind a
 * property marked DataMember, so a data-contract serializer reads and writes through the getters
 * and setters, not the fields. No setter validates or converts anything, and no member is computed
 * from another; dates, states and id lists are kept as raw strings exactly as given. The
 * auto-properties after SELLER_ID have no backing field. The two counts are plain int and read 0
 * when never set, and the goods list stays null until a caller assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  从表实体类
    /// </summary>
    [DataContract]
    public class BIDModel
    {
        #region Model
        /// <summary>
        /// Nullable, so an id that was never set stays null and can be told apart from an id of 0.
        /// </summary>
        private int? _BID_ID;
        private string _BID_NAME;
        /// <summary>
        /// Several ids packed into one string. This class never splits or checks it, so the
        /// separator and format are decided wherever it is filled and read.
        /// </summary>
        private string _SUPPLIER_IDS;
        private string _SUPPLIER_NAME;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        /// <summary>
        /// Dates are kept as strings, not DateTime, so nothing is parsed or format-checked here,
        /// and a malformed value is stored unchanged.
        /// </summary>
        private string _EFFECT_STARTDATE;
        /// <summary>
        /// Each date has sibling members ending in _Start and _End. Nothing in this class compares
        /// them or ties them to the base date, so any range meaning, including that start precedes
        /// end, is left to callers.
        /// </summary>
        private string _EFFECT_STARTDATE_Start;
        private string _EFFECT_STARTDATE_End;
        private string _EFFECT_ENDDATE;
        private string _EFFECT_ENDDATE_Start;
        private string _EFFECT_ENDDATE_End;
        private string _START_DATE;
        private string _START_DATE_Start;
        private string _START_DATE_End;
        private string _END_DATE;
        private string _END_DATE_Start;
        private string _END_DATE_End;
        private string _BID_DESC;
        /// <summary>
        /// A short? rather than an enum, so the setter accepts null or any short value, not only
        /// the codes named in the property summary.
        /// </summary>
        private short? _BID_STATE;
        /// <summary>
        /// Sits beside the single numeric state and is not kept in step with it. Setting either one
        /// leaves the other untouched.
        /// </summary>
        private string _BID_STATES;
        private int? _STAFF_ID;
        private string _OPERATE_DATE;
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
        private int? _SELLER_ID;
        /// <summary>
        /// Id
        /// </summary>
		[DataMember]
        public int? BID_ID
        {
            get { return _BID_ID; }
            // Every setter in this class has this shape: compare old and new, and write only on a
            // difference. Since the setter does nothing else, the stored value after any call is
            // just the value passed in.
            set
            {
                // The lifted != on int? treats null against null as equal, which skips the write.
                // It treats 5 against null as different, which stores 5.
                if (_BID_ID != value)
                {
                    _BID_ID = value;
                }
            }
        }
		/// <summary>
		/// This property has no summary. The DataMember attribute is what puts it in the serialized
		/// contract, and without it the value would be left out of output and stay null after
		/// reading.
		/// </summary>
		[DataMember]
        public string BID_NAME
        {
            get { return _BID_NAME; }
            set
            {
                // For strings, != compares contents ordinally, so assigning an equal string from
                // another instance skips the write. An empty string and null count as different,
                // so either one replaces the other.
                if (_BID_NAME != value)
                {
                    _BID_NAME = value;
                }
            }
        }
        /// <summary>
        /// 参与供应商
        /// </summary>
		[DataMember]
        public string SUPPLIER_IDS
        {
            get { return _SUPPLIER_IDS; }
            set
            {
                if (_SUPPLIER_IDS != value)
                {
                    _SUPPLIER_IDS = value;
                }
            }
        }
		[DataMember]
        public string SUPPLIER_NAME
        {
            get { return _SUPPLIER_NAME; }
            set
            {
                if (_SUPPLIER_NAME != value)
                {
                    _SUPPLIER_NAME = value;
                }
            }
        }
        /// <summary>
        /// 服务网点
        /// </summary>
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
		[DataMember]
        public string EFFECT_STARTDATE
        {
            get { return _EFFECT_STARTDATE; }
            set
            {
                if (_EFFECT_STARTDATE != value)
                {
                    _EFFECT_STARTDATE = value;
                }
            }
        }
		/// <summary>
		/// This bound is an independent string, so filling it leaves EFFECT_STARTDATE as it was,
		/// and no check stops it from being later than EFFECT_STARTDATE_End.
		/// </summary>
		[DataMember]
        public string EFFECT_STARTDATE_Start
        {
            get { return _EFFECT_STARTDATE_Start; }
            set
            {
                if (_EFFECT_STARTDATE_Start != value)
                {
                    _EFFECT_STARTDATE_Start = value;
                }
            }
        }
		[DataMember]
        public string EFFECT_STARTDATE_End
        {
            get { return _EFFECT_STARTDATE_End; }
            set
            {
                if (_EFFECT_STARTDATE_End != value)
                {
                    _EFFECT_STARTDATE_End = value;
                }
            }
        }
		[DataMember]
        public string EFFECT_ENDDATE
        {
            get { return _EFFECT_ENDDATE; }
            set
            {
                if (_EFFECT_ENDDATE != value)
                {
                    _EFFECT_ENDDATE = value;
                }
            }
        }
		[DataMember]
        public string EFFECT_ENDDATE_Start
        {
            get { return _EFFECT_ENDDATE_Start; }
            set
            {
                if (_EFFECT_ENDDATE_Start != value)
                {
                    _EFFECT_ENDDATE_Start = value;
                }
            }
        }
		[DataMember]
        public string EFFECT_ENDDATE_End
        {
            get { return _EFFECT_ENDDATE_End; }
            set
            {
                if (_EFFECT_ENDDATE_End != value)
                {
                    _EFFECT_ENDDATE_End = value;
                }
            }
        }
		[DataMember]
        public string START_DATE
        {
            get { return _START_DATE; }
            set
            {
                if (_START_DATE != value)
                {
                    _START_DATE = value;
                }
            }
        }
		[DataMember]
        public string START_DATE_Start
        {
            get { return _START_DATE_Start; }
            set
            {
                if (_START_DATE_Start != value)
                {
                    _START_DATE_Start = value;
                }
            }
        }
		[DataMember]
        public string START_DATE_End
        {
            get { return _START_DATE_End; }
            set
            {
                if (_START_DATE_End != value)
                {
                    _START_DATE_End = value;
                }
            }
        }
		[DataMember]
        public string END_DATE
        {
            get { return _END_DATE; }
            set
            {
                if (_END_DATE != value)
                {
                    _END_DATE = value;
                }
            }
        }
		[DataMember]
        public string END_DATE_Start
        {
            get { return _END_DATE_Start; }
            set
            {
                if (_END_DATE_Start != value)
                {
                    _END_DATE_Start = value;
                }
            }
        }
		[DataMember]
        public string END_DATE_End
        {
            get { return _END_DATE_End; }
            set
            {
                if (_END_DATE_End != value)
                {
                    _END_DATE_End = value;
                }
            }
        }
		[DataMember]
        public string BID_DESC
        {
            get { return _BID_DESC; }
            set
            {
                if (_BID_DESC != value)
                {
                    _BID_DESC = value;
                }
            }
        }
        /// <summary>
        /// 招标状态（1：招标中   2：已终止    3：已截止)
        /// </summary>
		[DataMember]
        public short? BID_STATE
        {
            // Returns null when no state was ever set, so callers must check HasValue before
            // comparing the state against a code.
            get { return _BID_STATE; }
            set
            {
                // Comparing short? values is null-aware: 1 against null counts as different and is
                // stored, while null against null is skipped.
                if (_BID_STATE != value)
                {
                    _BID_STATE = value;
                }
            }
        }
		[DataMember]
        public string BID_STATES
        {
            get { return _BID_STATES; }
            set
            {
                if (_BID_STATES != value)
                {
                    _BID_STATES = value;
                }
            }
        }
		/// <summary>
		/// Nullable like the other ids, with no lookup or check against any staff record in this
		/// class.
		/// </summary>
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
		/// <summary>
		/// A string here, while BIDSUPPLIERModel keeps its OPERATE_DATE as DateTime?, so copying
		/// between the two needs explicit formatting or parsing.
		/// </summary>
		[DataMember]
        public string OPERATE_DATE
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
		[DataMember]
        public string OPERATE_DATE_Start
        {
            get { return _OPERATE_DATE_Start; }
            set
            {
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
        }
		[DataMember]
        public string OPERATE_DATE_End
        {
            get { return _OPERATE_DATE_End; }
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
        }
        /// <summary>
        /// 商家ID
        /// </summary>
		[DataMember]
        public int? SELLER_ID
        {
            // The last member with a backing field and change-checked setter; everything declared
            // after it is an auto-property that is assigned directly.
            get { return _SELLER_ID; }
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
		[DataMember]
        public string Remian { get; set; }

        /// <summary>
        /// 投标供应商
        /// </summary>
		[DataMember]
        public int BidSupplier { get; set; }

        /// <summary>
        /// 供应商数量
        /// </summary>
		[DataMember]
        public int TotalSupplier { get; set; }

        /// <summary>
        /// 中标供应商名称
        /// </summary>
		[DataMember]
        public string WinSupplier { get; set; }


        /// <summary>
        /// 中标商品集合
        /// </summary>
        [DataMember]
        public List<BIDGOODSModel> BIDGOODSList { get; set; }

        #endregion Model

    }
}
