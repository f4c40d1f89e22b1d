/*
 * Defines two serializable data holders for split-account and monthly carry-over figures. Neither
 * class computes anything: they only carry values between the code that fills them and the code
 * that reads or serializes them. AnnualSplitModel is a DataContract whose every property is a
 * DataMember backed by a private field. Each of its setters writes the field only when the
 * incoming value differs from the stored one. MonthAccountProinstModel extends
 * BusinessProcessModel, repeats a subset of those properties with the same names, types and setter
 * pattern, and adds two auto-properties. No shown property reads another, so properties may be set
 * in any order.
 */
using System.Web;
using System.Runtime.Serialization;
using SuperMap.RealEstate.HighWay.SellData.Model;

namespace AlsaRen.Common.Model
{
    #region 分账数据模型
    /// <summary>
    /// 分账数据模型
    /// </summary>
    [DataContract]
    public class AnnualSplitModel
    {
        #region Model

        /// <summary>
        /// Backing fields, one per public property below. Each starts as null, or as a nullable
        /// with no value, and changes only through its property's setter. A freshly constructed or
        /// partly deserialized object therefore reports null for anything not supplied.
        /// </summary>
        private string _STATISTICS_MONTH;
        private string _BUSINESS_PERIOD;
        /// <summary>
        /// Held as short?, so the stored index is limited to -32768..32767. Nothing here checks
        /// that it is positive or that it matches BUSINESS_PERIOD.
        /// </summary>
        private short? _PERIOD_INDEX;
        private int? _SHOPROYALTY_ID;
        private int? _REGISTERCOMPACT_ID;
        /// <summary>
        /// Each ID field sits beside its name field with no link between them. Setting
        /// BUSINESSPROJECT_ID does not touch BUSINESSPROJECT_NAME, so the two can disagree if only
        /// one is changed.
        /// </summary>
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        /// <summary>
        /// SERVERPART_ID and SERVERPARTSHOP_ID are strings while the other IDs are int?. Callers
        /// matching on them compare text, not numbers, and no format is checked.
        /// </summary>
        private string _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// All date-like values in this class are kept as raw strings. Nothing parses them, and
        /// nothing checks that a start precedes its end or that CLOSED_DATE falls within
        /// STARTDATE..ENDDATE.
        /// </summary>
        private string _BUSINESS_STARTDATE;
        private string _BUSINESS_ENDDATE;
        private int? _BUSINESS_TYPE;
        private short? _BUSINESS_STATE;
        private string _STARTDATE;
        private string _ENDDATE;
        private string _CLOSED_DATE;
        /// <summary>
        /// Money fields are decimal?, so null (never supplied) stays distinct from 0. Lifted
        /// arithmetic propagates null: 100m + OTHER_EXPENSE yields null when OTHER_EXPENSE was
        /// never set, so callers summing amounts must coalesce first.
        /// </summary>
        private decimal? _MINTURNOVER;
        private decimal? _GUARANTEERATIO;
        private decimal? _DAILY_AMOUNT;
        private decimal? _REVENUE_AMOUNT;
        private decimal? _REVENUEDAILY_AMOUNT;
        private decimal? _DIFDAILY_REVENUE;
        private decimal? _CIGARETTE_AMOUNT;
        private decimal? _ROYALTY_PRICE;
        private decimal? _SUBROYALTY_PRICE;
        private decimal? _TICKET_FEE;
        private decimal? _ROYALTY_THEORY;
        private decimal? _SUBROYALTY_THEORY;
        /// <summary>
        /// Day count as int?. Nothing here rejects zero or negatives, so any per-day figure a
        /// caller derives from it must guard against dividing by 0 or by null.
        /// </summary>
        private int? _BUSINESSDAYS;
        private decimal? _MERCHANT_PAYMENT;
        private decimal? _WATERELECTRIC_EXPENSE;
        private decimal? _PROPERTY_FEE;
        private decimal? _OTHER_EXPENSE;
        private string _BIZPSPLITMONTH_DESC;
        /// <summary>
        /// A DataMember with no Name uses the property name as the serialized key, so renaming a
        /// property changes the wire format. The private fields themselves are not data members.
        /// </summary>
        [DataMember()]
        public string STATISTICS_MONTH
        {
            // Every setter in this class uses the same guard. The serializer also assigns through
            // these setters when deserializing, so incoming values pass the same comparison.
            set
            {
                // String != compares contents, not references. If the field holds "A1" and another
                // string with the same characters is assigned, the old instance is kept. Any
                // different value, including null or "", replaces it.
                if (this._STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
            // Returns the stored field as is, with no trimming or default substitution, so a
            // never-set value reads as null.
            get { return _STATISTICS_MONTH; }
        }
        [DataMember()]
        public string BUSINESS_PERIOD
        {
            set
            {
                if (this._BUSINESS_PERIOD != value)
                {
                    _BUSINESS_PERIOD = value;
                }
            }
            get { return _BUSINESS_PERIOD; }
        }
        [DataMember()]
        public short? PERIOD_INDEX
        {
            set
            {
                // Lifted comparison on short?: stored 3 and incoming 3 skips the write. Stored 3
                // and incoming null compare as unequal, so the field becomes null. Null against
                // null compares equal and nothing is written.
                if (this._PERIOD_INDEX != value)
                {
                    _PERIOD_INDEX = value;
                }
            }
            get { return _PERIOD_INDEX; }
        }
        /// <summary>
        /// 铺位租金主键ID
        /// </summary>
        [DataMember()]
        public int? SHOPROYALTY_ID
        {
            set
            {
                // The same lifted rule applies to int?: assigning null clears a previously stored
                // ID. Callers cannot pass null to mean "leave unchanged".
                if (this._SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
            get { return _SHOPROYALTY_ID; }
        }
        /// <summary>
        /// 合同ID
        /// </summary>
        [DataMember()]
        public int? REGISTERCOMPACT_ID
        {
            set
            {
                if (this._REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
            get { return _REGISTERCOMPACT_ID; }
        }
        [DataMember()]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (this._BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
            get { return _BUSINESSPROJECT_ID; }
        }
        [DataMember()]
        public string BUSINESSPROJECT_NAME
        {
            set
            {
                if (this._BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
            get { return _BUSINESSPROJECT_NAME; }
        }
        /// <summary>
        /// 商家ID
        /// </summary>
        [DataMember()]
        public int? MERCHANTS_ID
        {
            set
            {
                if (this._MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
            get { return _MERCHANTS_ID; }
        }
        [DataMember()]
        public string MERCHANTS_NAME
        {
            set
            {
                if (this._MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
            get { return _MERCHANTS_NAME; }
        }
        /// <summary>
        /// 片区ID
        /// </summary>
        [DataMember()]
        public string SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    // Stored exactly as given: "07" is not normalized to "7". IDs that differ only
                    // in padding therefore count as different, both in this guard and for callers.
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        [DataMember()]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        /// <summary>
        /// 门店ID
        /// </summary>
        [DataMember()]
        public string SERVERPARTSHOP_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember()]
        public string SERVERPARTSHOP_NAME
        {
            set
            {
                if (this._SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
            get { return _SERVERPARTSHOP_NAME; }
        }
        [DataMember()]
        public string BUSINESS_STARTDATE
        {
            set
            {
                if (this._BUSINESS_STARTDATE != value)
                {
                    _BUSINESS_STARTDATE = value;
                }
            }
            get { return _BUSINESS_STARTDATE; }
        }
        [DataMember()]
        public string BUSINESS_ENDDATE
        {
            set
            {
                if (this._BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
            get { return _BUSINESS_ENDDATE; }
        }
        /// <summary>
        /// 经营类型
        /// </summary>
        [DataMember()]
        public int? BUSINESS_TYPE
        {
            set
            {
                // BUSINESS_TYPE and BUSINESS_STATE take codes with no enum or range check here, so
                // any int or short value is stored as given.
                if (this._BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
            get { return _BUSINESS_TYPE; }
        }
        /// <summary>
        /// 经营状态
        /// </summary>
        [DataMember()]
        public short? BUSINESS_STATE
        {
            set
            {
                if (this._BUSINESS_STATE != value)
                {
                    _BUSINESS_STATE = value;
                }
            }
            get { return _BUSINESS_STATE; }
        }
        /// <summary>
        /// 合同起始日期
        /// </summary>
        [DataMember()]
        public string STARTDATE
        {
            set
            {
                if (this._STARTDATE != value)
                {
                    _STARTDATE = value;
                }
            }
            get { return _STARTDATE; }
        }
        /// <summary>
        /// 合同结束日期
        /// </summary>
        [DataMember()]
        public string ENDDATE
        {
            set
            {
                if (this._ENDDATE != value)
                {
                    _ENDDATE = value;
                }
            }
            get { return _ENDDATE; }
        }
        /// <summary>
        /// 停业日期
        /// </summary>
        [DataMember()]
        public string CLOSED_DATE
        {
            set
            {
                if (this._CLOSED_DATE != value)
                {
                    _CLOSED_DATE = value;
                }
            }
            get { return _CLOSED_DATE; }
        }
        /// <summary>
        /// 保底额
        /// </summary>
        [DataMember()]
        public decimal? MINTURNOVER
        {
            set
            {
                // MINTURNOVER and GUARANTEERATIO are stored independently. No setter compares one
                // against the other or against REVENUE_AMOUNT.
                if (this._MINTURNOVER != value)
                {
                    _MINTURNOVER = value;
                }
            }
            get { return _MINTURNOVER; }
        }
        /// <summary>
        /// 保本点
        /// </summary>
        [DataMember()]
        public decimal? GUARANTEERATIO
        {
            set
            {
                if (this._GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
            get { return _GUARANTEERATIO; }
        }

        /// <summary>
        /// 日合作金额
        /// </summary>
        [DataMember()]
        public decimal? DAILY_AMOUNT
        {
            set
            {
                // For decimal? the guard compares numeric value only, so 1.0m and 1.00m count as
                // equal. After setting 1.0m and then 1.00m, the getter still returns 1.0m with its
                // original scale.
                if (this._DAILY_AMOUNT != value)
                {
                    _DAILY_AMOUNT = value;
                }
            }
            get { return _DAILY_AMOUNT; }
        }
        /// <summary>
        /// 本月额
        /// </summary>
        [DataMember()]
        public decimal? REVENUE_AMOUNT
        {
            set
            {
                // REVENUE_AMOUNT, REVENUEDAILY_AMOUNT and DIFDAILY_REVENUE are separate stored
                // values. None is recomputed from BUSINESSDAYS or DAILY_AMOUNT here, so a caller
                // that changes one must update the others itself to keep them consistent.
                if (this._REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
            get { return _REVENUE_AMOUNT; }
        }
        /// <summary>
        /// 日均额
        /// </summary>
        [DataMember()]
        public decimal? REVENUEDAILY_AMOUNT
        {
            set
            {
                if (this._REVENUEDAILY_AMOUNT != value)
                {
                    _REVENUEDAILY_AMOUNT = value;
                }
            }
            get { return _REVENUEDAILY_AMOUNT; }
        }
        /// <summary>
        /// 日差额
        /// </summary>
        [DataMember()]
        public decimal? DIFDAILY_REVENUE
        {
            set
            {
                if (this._DIFDAILY_REVENUE != value)
                {
                    _DIFDAILY_REVENUE = value;
                }
            }
            get { return _DIFDAILY_REVENUE; }
        }
        /// <summary>
        /// 香烟销售额
        /// </summary>
        [DataMember()]
        public decimal? CIGARETTE_AMOUNT
        {
            set
            {
                // No sign check on any amount: negative values are stored like any other.
                if (this._CIGARETTE_AMOUNT != value)
                {
                    _CIGARETTE_AMOUNT = value;
                }
            }
            get { return _CIGARETTE_AMOUNT; }
        }
        /// <summary>
        /// 特许权金额
        /// </summary>
        [DataMember()]
        public decimal? ROYALTY_PRICE
        {
            set
            {
                // ROYALTY_PRICE and ROYALTY_THEORY, like the SUBROYALTY pair, are independent
                // fields. Nothing derives the actual amount from the theoretical one or limits
                // their difference.
                if (this._ROYALTY_PRICE != value)
                {
                    _ROYALTY_PRICE = value;
                }
            }
            get { return _ROYALTY_PRICE; }
        }
        /// <summary>
        /// 统一经营金
        /// </summary>
        [DataMember()]
        public decimal? SUBROYALTY_PRICE
        {
            set
            {
                if (this._SUBROYALTY_PRICE != value)
                {
                    _SUBROYALTY_PRICE = value;
                }
            }
            get { return _SUBROYALTY_PRICE; }
        }
        /// <summary>
        /// 出票费
        /// </summary>
        [DataMember()]
        public decimal? TICKET_FEE
        {
            set
            {
                if (this._TICKET_FEE != value)
                {
                    _TICKET_FEE = value;
                }
            }
            get { return _TICKET_FEE; }
        }
        /// <summary>
        /// 特许权金理论金额
        /// </summary>
        [DataMember()]
        public decimal? ROYALTY_THEORY
        {
            set
            {
                if (this._ROYALTY_THEORY != value)
                {
                    _ROYALTY_THEORY = value;
                }
            }
            get { return _ROYALTY_THEORY; }
        }
        /// <summary>
        /// 统一经营金理论金额
        /// </summary>
        [DataMember()]
        public decimal? SUBROYALTY_THEORY
        {
            set
            {
                if (this._SUBROYALTY_THEORY != value)
                {
                    _SUBROYALTY_THEORY = value;
                }
            }
            get { return _SUBROYALTY_THEORY; }
        }
        /// <summary>
        /// 营业天数
        /// </summary>
        [DataMember()]
        public int? BUSINESSDAYS
        {
            set
            {
                // A day count of 0 is a value, not an absence. Setting 0 over null stores 0, and a
                // later null clears it again.
                if (this._BUSINESSDAYS != value)
                {
                    _BUSINESSDAYS = value;
                }
            }
            get { return _BUSINESSDAYS; }
        }
        /// <summary>
        /// 商家缴款
        /// </summary>
        [DataMember()]
        public decimal? MERCHANT_PAYMENT
        {
            set
            {
                // Stored alongside the expense fields below but never netted against them here, so
                // any balance must be computed by the caller.
                if (this._MERCHANT_PAYMENT != value)
                {
                    _MERCHANT_PAYMENT = value;
                }
            }
            get { return _MERCHANT_PAYMENT; }
        }

        /// <summary>
        /// 水电费
        /// </summary>
        [DataMember()]
        public decimal? WATERELECTRIC_EXPENSE
        {
            set
            {
                if (this._WATERELECTRIC_EXPENSE != value)
                {
                    _WATERELECTRIC_EXPENSE = value;
                }
            }
            get { return _WATERELECTRIC_EXPENSE; }
        }
        /// <summary>
        /// 物业管理费
        /// </summary>
        [DataMember()]
        public decimal? PROPERTY_FEE
        {
            set
            {
                if (this._PROPERTY_FEE != value)
                {
                    _PROPERTY_FEE = value;
                }
            }
            get { return _PROPERTY_FEE; }
        }

        /// <summary>
        /// 其他费用
        /// </summary>
        [DataMember()]
        public decimal? OTHER_EXPENSE
        {
            set
            {
                if (this._OTHER_EXPENSE != value)
                {
                    _OTHER_EXPENSE = value;
                }
            }
            get { return _OTHER_EXPENSE; }
        }

        /// <summary>
        /// Last data member of this class. Like the other strings, it accepts any length, including
        /// empty, and carries no summary of its own.
        /// </summary>
        [DataMember()]
        public string BIZPSPLITMONTH_DESC
        {
            set
            {
                if (this._BIZPSPLITMONTH_DESC != value)
                {
                    _BIZPSPLITMONTH_DESC = value;
                }
            }
            // Returns the field unchanged, or null if it was never set.
            get { return _BIZPSPLITMONTH_DESC; }
        }
        #endregion Model

    }
    #endregion

    #region 月度经营情况结转
    /// <summary>
    /// 月度经营情况结转
    /// </summary>
    public class MonthAccountProinstModel : BusinessProcessModel
    {
        /// <summary>
        /// 支付期数
        /// </summary>
        [DataMember()]
        public int? PaymentTerms { get; set; }

        /// <summary>
        /// 结算金额
        /// </summary>
        [DataMember()]
        public decimal? Liquidation_Amount { get; set; }

        #region Model
        /// <summary>
        /// These fields mirror AnnualSplitModel members of the same names and types, but neither
        /// class inherits from the other, so data must be copied property by property. PaymentTerms
        /// and Liquidation_Amount above are auto-properties with no change guard and store every
        /// assignment.
        /// </summary>
        private int? _SHOPROYALTY_ID;
        private int? _REGISTERCOMPACT_ID;
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        private string _STARTDATE;
        private string _ENDDATE;
        /// <summary>
        /// REVENUE_AMOUNT is the only money field this class declares itself. It has no fee,
        /// royalty or day-count fields of its own.
        /// </summary>
        private decimal? _REVENUE_AMOUNT;
        /// <summary>
        /// 铺位租金主键ID
        /// </summary>
        [DataMember()]
        public int? SHOPROYALTY_ID
        {
            set
            {
                // Same guard as in AnnualSplitModel: equal values, including null over null, are
                // not written.
                if (this._SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
            get { return _SHOPROYALTY_ID; }
        }
        /// <summary>
        /// 合同ID
        /// </summary>
        [DataMember()]
        public int? REGISTERCOMPACT_ID
        {
            set
            {
                if (this._REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
            get { return _REGISTERCOMPACT_ID; }
        }
        /// <summary>
        /// Uses the same serialized key name, BUSINESSPROJECT_ID, as the AnnualSplitModel property,
        /// since neither sets a DataMember Name.
        /// </summary>
        [DataMember()]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (this._BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
            get { return _BUSINESSPROJECT_ID; }
        }
        [DataMember()]
        public string BUSINESSPROJECT_NAME
        {
            set
            {
                if (this._BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
            get { return _BUSINESSPROJECT_NAME; }
        }
        /// <summary>
        /// 商家ID
        /// </summary>
        [DataMember()]
        public int? MERCHANTS_ID
        {
            set
            {
                if (this._MERCHANTS_ID != value)
                {
                    _MERCHANTS_ID = value;
                }
            }
            get { return _MERCHANTS_ID; }
        }
        [DataMember()]
        public string MERCHANTS_NAME
        {
            set
            {
                if (this._MERCHANTS_NAME != value)
                {
                    _MERCHANTS_NAME = value;
                }
            }
            get { return _MERCHANTS_NAME; }
        }
        /// <summary>
        /// 合同起始日期
        /// </summary>
        [DataMember()]
        public string STARTDATE
        {
            // Contract dates are again plain text. Copying STARTDATE from AnnualSplitModel carries
            // the string over unchanged, with no parsing.
            set
            {
                if (this._STARTDATE != value)
                {
                    _STARTDATE = value;
                }
            }
            get { return _STARTDATE; }
        }
        /// <summary>
        /// 合同结束日期
        /// </summary>
        [DataMember()]
        public string ENDDATE
        {
            set
            {
                if (this._ENDDATE != value)
                {
                    _ENDDATE = value;
                }
            }
            get { return _ENDDATE; }
        }
        /// <summary>
        /// 本月额
        /// </summary>
        [DataMember()]
        public decimal? REVENUE_AMOUNT
        {
            set
            {
                if (this._REVENUE_AMOUNT != value)
                {
                    // Assigning null clears a stored amount, while 0m is kept as a real zero,
                    // matching the money-field rule in AnnualSplitModel.
                    _REVENUE_AMOUNT = value;
                }
            }
            get { return _REVENUE_AMOUNT; }
        }
        #endregion Model

    }
    #endregion
}
