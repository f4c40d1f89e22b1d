/*
 * Holds one receivable row as a flat set of nullable values, with a list of per-account detail
 * rows nested beneath it. Each wrapped property has the same shape: a private backing field, a
 * getter that returns it, and a setter that writes only when the new value differs. Nothing else
 * happens on a set, so a set has the same outcome as a direct assignment. Dates, the ratio and the
 * period are kept as strings and amounts as nullable decimals. The class parses, validates and
 * computes nothing, so keeping fields consistent with each other is left to whoever fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 应收账款
    /// </summary>
    public class AccountReceivablesModel
    {
        //服务商ID
        private string _COOPMERCHANTS_ID;
        /// <summary>
        /// Every read and write of _COOPMERCHANTS_ID goes through this accessor; no other member of
        /// the class touches the field.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_ID
        {
            // Returns null until something assigns a value, since an unset string field defaults
            // to null.
            get { return _COOPMERCHANTS_ID; }

            set
            {
                // String != compares text, not references, so assigning an equal but separate
                // string instance skips the write; the stored text is the same either way.
                if (this._COOPMERCHANTS_ID != value)
                {
                    this._COOPMERCHANTS_ID = value;
                }
            }
        }

        //加密服务商ID
        private string _COOPMERCHANTS_ID_Encrypted;
        /// <summary>
        /// Kept apart from COOPMERCHANTS_ID: setting one never updates the other, so a caller who
        /// changes the ID must also set this value if the two are to stay matched.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_ID_Encrypted
        {
            get { return _COOPMERCHANTS_ID_Encrypted; }

            set
            {
                if (this._COOPMERCHANTS_ID_Encrypted != value)
                {
                    this._COOPMERCHANTS_ID_Encrypted = value;
                }
            }
        }

        //服务商名称
        private string _COOPMERCHANTS_NAME;
        /// <summary>
        /// A plain string with no link to COOPMERCHANTS_ID; changing the ID leaves this name as it
        /// was.
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_NAME
        {
            get { return _COOPMERCHANTS_NAME; }

            set
            {
                if (this._COOPMERCHANTS_NAME != value)
                {
                    this._COOPMERCHANTS_NAME = value;
                }
            }
        }

        //实体替换离职员工名称
        private string _THREEPART_NAME;
        /// <summary>
        /// Stored as given, with no tie to the other name fields in this class.
        /// </summary>
        [DataMember]
        public string THREEPART_NAME
        {
            get { return _THREEPART_NAME; }

            set
            {
                if (this._THREEPART_NAME != value)
                {
                    this._THREEPART_NAME = value;
                }
            }
        }

        //服务商ID
        private string _SERVERPART_IDS;
        /// <summary>
        /// A single string; the class does not split or parse its content, so any internal format
        /// is defined by the code that fills it.
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }

            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }

        //服务商类型
        private string _SERVERPART_TYPE;
        [DataMember]
        public string SERVERPART_TYPE
        {
            get { return _SERVERPART_TYPE; }

            set
            {
                if (this._SERVERPART_TYPE != value)
                {
                    this._SERVERPART_TYPE = value;
                }
            }
        }

        //服务商名称
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }

            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        //SectionFlow_Num
        private int? _SectionFlow_Num;
        /// <summary>
        /// The public name is all upper case while its backing field is _SectionFlow_Num; renaming
        /// either one must keep this getter and setter pointing at the same field.
        /// </summary>
        [DataMember]
        public int? SECTIONFLOW_NUM
        {
            get { return _SectionFlow_Num; }
            set
            {
                // For int? the comparison is lifted: null over null counts as equal and skips the
                // write, while 3 over null counts as different and stores 3.
                if (this._SectionFlow_Num != value)
                {
                    this._SectionFlow_Num = value;
                }
            }
        }

        //合同ID
        private string _REGISTERCOMPACT_ID;
        /// <summary>
        /// Held as a string, unlike BUSINESSPROJECT_ID, which is int?, so the two IDs cannot be
        /// compared or joined without a conversion.
        /// </summary>
        [DataMember]
        public string REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }

            set
            {
                if (this._REGISTERCOMPACT_ID != value)
                {
                    this._REGISTERCOMPACT_ID = value;
                }
            }
        }

        //项目ID
        private int? _BUSINESSPROJECT_ID;
        /// <summary>
        /// Null means no project ID was given, which differs from 0; code reading this should test
        /// HasValue rather than treat null as zero.
        /// </summary>
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                if (this._BUSINESSPROJECT_ID != value)
                {
                    this._BUSINESSPROJECT_ID = value;
                }
            }
        }

        //项目名称
        private string _BUSINESSPROJECT_NAME;
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            get { return _BUSINESSPROJECT_NAME; }

            set
            {
                if (this._BUSINESSPROJECT_NAME != value)
                {
                    this._BUSINESSPROJECT_NAME = value;
                }
            }
        }
        //项目ICO
        private string _BUSINESSPROJECT_ICO;
        /// <summary>
        /// Accepts any string, including null or empty; nothing checks its format.
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_ICO
        {
            get { return _BUSINESSPROJECT_ICO; }

            set
            {
                if (this._BUSINESSPROJECT_ICO != value)
                {
                    this._BUSINESSPROJECT_ICO = value;
                }
            }
        }
        //品牌
        private string _BRAND_NAME;
        [DataMember]
        public string BRAND_NAME
        {
            get { return _BRAND_NAME; }

            set
            {
                if (this._BRAND_NAME != value)
                {
                    this._BRAND_NAME = value;
                }
            }
        }

        //二级行业
        private string _BUSINESSTRADE_NAME;
        /// <summary>
        /// Stored separately from BUSINESS_TRADE; nothing here keeps a name and a code in step.
        /// </summary>
        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            get { return _BUSINESSTRADE_NAME; }

            set
            {
                if (this._BUSINESSTRADE_NAME != value)
                {
                    this._BUSINESSTRADE_NAME = value;
                }
            }
        }

        //品牌类型
        private string _BRAND_TYPENAME;
        [DataMember]
        public string BRAND_TYPENAME
        {
            get { return _BRAND_TYPENAME; }

            set
            {
                if (this._BRAND_TYPENAME != value)
                {
                    this._BRAND_TYPENAME = value;
                }
            }
        }

        //BUSINESS_TRADE
        private int? _BUSINESS_TRADE;
        /// <summary>
        /// A nullable code kept beside BUSINESSTRADE_NAME; setting one does not change the other.
        /// </summary>
        [DataMember]
        public int? BUSINESS_TRADE
        {
            get { return _BUSINESS_TRADE; }
            set
            {
                if (this._BUSINESS_TRADE != value)
                {
                    this._BUSINESS_TRADE = value;
                }
            }
        }

        //BUSINESS_TYPE
        private short? _BUSINESS_TYPE;
        /// <summary>
        /// A short? holds -32768 to 32767, so a caller with an int must cast it; in an unchecked
        /// context a value such as 40000 wraps to -25536.
        /// </summary>
        [DataMember]
        public short? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (this._BUSINESS_TYPE != value)
                {
                    this._BUSINESS_TYPE = value;
                }
            }
        }

        //SETTLEMENT_MODES
        private int? _SETTLEMENT_MODES;
        /// <summary>
        /// Nullable int stored as given; the class attaches no meaning to particular values.
        /// </summary>
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            get { return _SETTLEMENT_MODES; }
            set
            {
                if (this._SETTLEMENT_MODES != value)
                {
                    this._SETTLEMENT_MODES = value;
                }
            }
        }

        //项目开始日期
        private string _PROJECT_STARTDATE;
        /// <summary>
        /// Kept as text: no parsing happens, so null, an empty string or a malformed date is stored
        /// exactly as given.
        /// </summary>
        [DataMember]
        public string PROJECT_STARTDATE
        {
            get { return _PROJECT_STARTDATE; }

            set
            {
                if (this._PROJECT_STARTDATE != value)
                {
                    this._PROJECT_STARTDATE = value;
                }
            }
        }

        //项目结束日期
        private string _PROJECT_ENDDATE;
        /// <summary>
        /// Not checked against PROJECT_STARTDATE, so an end earlier than the start is accepted.
        /// </summary>
        [DataMember]
        public string PROJECT_ENDDATE
        {
            get { return _PROJECT_ENDDATE; }

            set
            {
                if (this._PROJECT_ENDDATE != value)
                {
                    this._PROJECT_ENDDATE = value;
                }
            }
        }

        //PROJECT_AMOUNT
        private decimal? _PROJECT_AMOUNT;
        /// <summary>
        /// Null marks a missing amount, separate from 0; lifted arithmetic with null, such as
        /// PROJECT_AMOUNT + 10, yields null, not 10.
        /// </summary>
        [DataMember]
        public decimal? PROJECT_AMOUNT
        {
            get { return _PROJECT_AMOUNT; }
            set
            {
                if (this._PROJECT_AMOUNT != value)
                {
                    this._PROJECT_AMOUNT = value;
                }
            }
        }

        //COMPACT_DURATION
        private int? _COMPACT_DURATION;
        /// <summary>
        /// Nullable count stored as given; it is not derived from the project dates.
        /// </summary>
        [DataMember]
        public int? COMPACT_DURATION
        {
            get { return _COMPACT_DURATION; }
            set
            {
                if (this._COMPACT_DURATION != value)
                {
                    this._COMPACT_DURATION = value;
                }
            }
        }

        //PROJECT_DAYS
        private long? _PROJECT_DAYS;
        /// <summary>
        /// long? while BUSINESSDAYS is int?, so copying this value into BUSINESSDAYS needs an
        /// explicit cast.
        /// </summary>
        [DataMember]
        public long? PROJECT_DAYS
        {
            get { return _PROJECT_DAYS; }
            set
            {
                if (this._PROJECT_DAYS != value)
                {
                    this._PROJECT_DAYS = value;
                }
            }
        }

        //BUSINESSDAYS
        private int? _BUSINESSDAYS;
        [DataMember]
        public int? BUSINESSDAYS
        {
            get { return _BUSINESSDAYS; }
            set
            {
                if (this._BUSINESSDAYS != value)
                {
                    this._BUSINESSDAYS = value;
                }
            }
        }

        //DAILY_AMOUNT
        private decimal? _DAILY_AMOUNT;
        /// <summary>
        /// Stored as given; it is not computed from PROJECT_AMOUNT and a day count, so it can
        /// disagree with them.
        /// </summary>
        [DataMember]
        public decimal? DAILY_AMOUNT
        {
            get { return _DAILY_AMOUNT; }
            set
            {
                if (this._DAILY_AMOUNT != value)
                {
                    this._DAILY_AMOUNT = value;
                }
            }
        }

        //SERVERPARTSHOP_ID
        private string _SERVERPARTSHOP_ID;
        /// <summary>
        /// Held as a string, so it cannot be compared with numeric IDs without a conversion.
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }

            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }

        //SERVERPARTSHOP_NAME
        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }

            set
            {
                if (this._SERVERPARTSHOP_NAME != value)
                {
                    this._SERVERPARTSHOP_NAME = value;
                }
            }
        }

        //BUSINESS_STATE
        private short? _BUSINESS_STATE;
        /// <summary>
        /// short? like BUSINESS_TYPE; assigning an int requires a cast.
        /// </summary>
        [DataMember]
        public short? BUSINESS_STATE
        {
            get { return _BUSINESS_STATE; }
            set
            {
                if (this._BUSINESS_STATE != value)
                {
                    this._BUSINESS_STATE = value;
                }
            }
        }
        //收款比例
        private string _COMMISSION_RATIO;
        /// <summary>
        /// Kept as text rather than a number, so any arithmetic with it needs the caller to parse
        /// it first; any string is accepted.
        /// </summary>
        [DataMember]
        public string COMMISSION_RATIO
        {
            get { return _COMMISSION_RATIO; }
            set
            {
                if (this._COMMISSION_RATIO != value)
                {
                    this._COMMISSION_RATIO = value;
                }
            }
        }

        //账期
        private string _ACCOUNT_DATE;
        /// <summary>
        /// A string with no date parsing; its format is whatever the code that fills it supplies.
        /// </summary>
        [DataMember]
        public string ACCOUNT_DATE
        {
            get { return _ACCOUNT_DATE; }

            set
            {
                if (this._ACCOUNT_DATE != value)
                {
                    this._ACCOUNT_DATE = value;
                }
            }
        }

        //应收金额
        private decimal? _PAYABLE_AMOUNT;
        /// <summary>
        /// Null differs from 0; adding amounts with + across rows gives null as soon as one row is
        /// null, so a total must decide how to treat missing values.
        /// </summary>
        [DataMember]
        public decimal? PAYABLE_AMOUNT
        {
            get { return _PAYABLE_AMOUNT; }
            set
            {
                if (this._PAYABLE_AMOUNT != value)
                {
                    this._PAYABLE_AMOUNT = value;
                }
            }
        }

        //服务合同名
        private string _COMPACT_NAME;
        /// <summary>
        /// Plain string; not linked to REGISTERCOMPACT_ID.
        /// </summary>
        [DataMember]
        public string COMPACT_NAME
        {
            get { return _COMPACT_NAME; }
            set
            {
                if (this._COMPACT_NAME != value)
                {
                    this._COMPACT_NAME = value;
                }
            }
        }

        //商品数量
        private int? _COMMODITY_COUNT;
        /// <summary>
        /// Nullable count, accepting any int, including negatives; no range check is made.
        /// </summary>
        [DataMember]
        public int? COMMODITY_COUNT
        {
            get { return _COMMODITY_COUNT; }
            set
            {
                if (this._COMMODITY_COUNT != value)
                {
                    this._COMMODITY_COUNT = value;
                }
            }
        }

        //品牌营业额
        private decimal? _REVENUE_AMOUNT;
        /// <summary>
        /// Stored as given; the class does not relate it to PAYABLE_AMOUNT or ROYALTY_PRICE.
        /// </summary>
        [DataMember]
        public decimal? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                if (this._REVENUE_AMOUNT != value)
                {
                    this._REVENUE_AMOUNT = value;
                }
            }
        }

        //权益金标准
        private decimal? _ROYALTY_PRICE;
        /// <summary>
        /// Set separately from SUBROYALTY_PRICE; neither one is derived from the other.
        /// </summary>
        [DataMember]
        public decimal? ROYALTY_PRICE
        {
            get { return _ROYALTY_PRICE; }
            set
            {
                if (this._ROYALTY_PRICE != value)
                {
                    this._ROYALTY_PRICE = value;
                }
            }
        }

        //分销权益金标准
        private decimal? _SUBROYALTY_PRICE;
        /// <summary>
        /// Independent nullable decimal; null means no value was supplied, not 0.
        /// </summary>
        [DataMember]
        public decimal? SUBROYALTY_PRICE
        {
            get { return _SUBROYALTY_PRICE; }
            set
            {
                if (this._SUBROYALTY_PRICE != value)
                {
                    this._SUBROYALTY_PRICE = value;
                }
            }
        }

        /// <summary>
        /// 合同应收账款是否报警
        /// </summary>
        public bool CompactWarning { get; set; }

        /// <summary>
        /// 项目应收账款是否报警
        /// </summary>
        public bool ProjectWarning { get; set; }

        /// <summary>
        /// 项目应收账款
        /// </summary>
        public List<ProjectAccountDetailModel> ProjectAccountDetailList { get; set; }
    }
}
