/*
 * Holds one record of brand, shop and service-area figures as a data contract, so
 * DataContractSerializer can write and read it. Only the [DataMember] properties are serialized,
 * under their own names, and the private fields behind them are not. Most properties wrap a
 * private nullable field whose setter assigns only when the new value differs under the type's !=
 * operator. The decimal members after RECORD_DATE, other than SUBROYALTY_AMOUNT, are
 * auto-properties that assign unconditionally. Nothing is computed or validated here: every value
 * comes from the caller or the serializer, and null marks an absent value.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 品牌占比
    /// </summary>
    [DataContract]
    public class BRANDANALYSISModel
    {
        /// <summary>
        /// The constructor leaves every field at null. DataContractSerializer does not run it when
        /// deserializing, so members missing from the input also stay null. No property is marked
        /// IsRequired, so a missing member is not an error.
        /// </summary>
        public BRANDANALYSISModel()
        { }
        #region Model
        /// <summary>
        /// Backing fields for the explicit properties below. Each is nullable, so an unset or
        /// absent value reads as null rather than as 0 or an empty string. None carries
        /// [DataMember], so the serializer reaches them only through their properties.
        /// </summary>
        private int? _BRANDANALYSIS_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private int? _SERVERPART_TYPE;
        private int? _BUSINESS_TRADE;
        private string _BUSINESS_TRADES;
        private double? _VEHICLE_AMOUNT;
        /// <summary>
        /// The _TYPE values are typed double?, like the amounts and rates beside them, so their
        /// setters follow floating-point equality rather than integer equality.
        /// </summary>
        private double? _VEHICLE_MIDAMOUNT_TYPE;
        private double? _VEHICLE_MIDAMOUNT;
        private double? _REVENUE_RATE;
        private double? _REVENUE_MIDRATE_TYPE;
        private double? _REVENUE_MIDRATE;
        private double? _MINIMART_RATE;
        private double? _MINIMART_MIDRATE_TYPE;
        private double? _MINIMART_MIDRATE;
        private double? _ACCOUNT_AMOUNT;
        private double? _ACCOUNT_MIDAMOUNT_TYPE;
        private double? _ACCOUNT_MIDAMOUNT;
        /// <summary>
        /// _SERVERPARTSHOP_ID is a string, unlike the int? identifiers above, so its setter
        /// compares text: "07" and "7" count as different values.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPSHORTNAME;
        private int? _BUSINESS_BRAND;
        private string _BUSINESS_UNIT;
        private int? _BUSINESS_TRADECOUNT;
        /// <summary>
        /// Rank fields are short?, holding -32768 to 32767; an int value must be cast explicitly
        /// before it can be assigned to the matching property.
        /// </summary>
        private short? _REVENUE_RANK;
        private short? _ACCOUNT_RANK;
        private short? _TRADEREVENUE_RANK_TYPE;
        private short? _TRADEREVENUE_RANK;
        private short? _TRADEACCOUNT_RANK_TYPE;
        private short? _TRADEACCOUNT_RANK;
        private double? _ACCOUNT_RATE;
        /// <summary>
        /// Kept as DateTime?, whose equality compares ticks only; the RECORD_DATE setter shows what
        /// that means when the Kind differs.
        /// </summary>
        private DateTime? _RECORD_DATE;
        /// <summary>
        /// The only decimal backing field; the other decimal members further down are
        /// auto-properties with compiler-generated storage.
        /// </summary>
        private decimal? _SUBROYALTY_AMOUNT;
        /// <summary>
        /// Every explicit property follows this shape: the setter stores the value only when it
        /// differs from the current one, and the getter returns the field unchanged. Storing is the
        /// setter's only effect, so the net result matches a plain assignment except in the
        /// equality cases noted at the double, RECORD_DATE and SUBROYALTY_AMOUNT setters.
        /// </summary>
        [DataMember]
        public int? BRANDANALYSIS_ID
        {
            set
            {
                // Lifted != on int? is true when exactly one side is null or when both hold
                // different numbers, so 5 over null stores 5 and null over 5 clears it.
                if (_BRANDANALYSIS_ID != value)
                {
                    _BRANDANALYSIS_ID = value;
                }
            }
            get { return _BRANDANALYSIS_ID; }
        }
        [DataMember]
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
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                // String != compares content ordinally, so an equal string from another instance
                // is skipped, while "" over null, or null over "", is stored as a change.
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public int? SERVERPART_TYPE
        {
            set
            {
                if (_SERVERPART_TYPE != value)
                {
                    _SERVERPART_TYPE = value;
                }
            }
            get { return _SERVERPART_TYPE; }
        }
        [DataMember]
        public int? BUSINESS_TRADE
        {
            set
            {
                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
            get { return _BUSINESS_TRADE; }
        }
        [DataMember]
        public string BUSINESS_TRADES
        {
            set
            {
                if (_BUSINESS_TRADES != value)
                {
                    _BUSINESS_TRADES = value;
                }
            }
            get { return _BUSINESS_TRADES; }
        }
        [DataMember]
        public double? VEHICLE_AMOUNT
        {
            set
            {
                if (_VEHICLE_AMOUNT != value)
                {
                    _VEHICLE_AMOUNT = value;
                }
            }
            get { return _VEHICLE_AMOUNT; }
        }
        [DataMember]
        public double? VEHICLE_MIDAMOUNT_TYPE
        {
            set
            {
                // Double != treats 0.0 and -0.0 as equal, so -0.0 over 0.0 keeps 0.0. NaN is never
                // equal to anything, so NaN is always stored, even over NaN.
                if (_VEHICLE_MIDAMOUNT_TYPE != value)
                {
                    _VEHICLE_MIDAMOUNT_TYPE = value;
                }
            }
            get { return _VEHICLE_MIDAMOUNT_TYPE; }
        }
        [DataMember]
        public double? VEHICLE_MIDAMOUNT
        {
            set
            {
                if (_VEHICLE_MIDAMOUNT != value)
                {
                    _VEHICLE_MIDAMOUNT = value;
                }
            }
            get { return _VEHICLE_MIDAMOUNT; }
        }
        [DataMember]
        public double? REVENUE_RATE
        {
            set
            {
                if (_REVENUE_RATE != value)
                {
                    _REVENUE_RATE = value;
                }
            }
            get { return _REVENUE_RATE; }
        }
        [DataMember]
        public double? REVENUE_MIDRATE_TYPE
        {
            set
            {
                if (_REVENUE_MIDRATE_TYPE != value)
                {
                    _REVENUE_MIDRATE_TYPE = value;
                }
            }
            get { return _REVENUE_MIDRATE_TYPE; }
        }
        [DataMember]
        public double? REVENUE_MIDRATE
        {
            set
            {
                if (_REVENUE_MIDRATE != value)
                {
                    _REVENUE_MIDRATE = value;
                }
            }
            get { return _REVENUE_MIDRATE; }
        }
        [DataMember]
        public double? MINIMART_RATE
        {
            set
            {
                if (_MINIMART_RATE != value)
                {
                    _MINIMART_RATE = value;
                }
            }
            get { return _MINIMART_RATE; }
        }
        [DataMember]
        public double? MINIMART_MIDRATE_TYPE
        {
            set
            {
                if (_MINIMART_MIDRATE_TYPE != value)
                {
                    _MINIMART_MIDRATE_TYPE = value;
                }
            }
            get { return _MINIMART_MIDRATE_TYPE; }
        }
        [DataMember]
        public double? MINIMART_MIDRATE
        {
            set
            {
                if (_MINIMART_MIDRATE != value)
                {
                    _MINIMART_MIDRATE = value;
                }
            }
            get { return _MINIMART_MIDRATE; }
        }
        [DataMember]
        public double? ACCOUNT_AMOUNT
        {
            set
            {
                if (_ACCOUNT_AMOUNT != value)
                {
                    _ACCOUNT_AMOUNT = value;
                }
            }
            get { return _ACCOUNT_AMOUNT; }
        }
        [DataMember]
        public double? ACCOUNT_MIDAMOUNT_TYPE
        {
            set
            {
                if (_ACCOUNT_MIDAMOUNT_TYPE != value)
                {
                    _ACCOUNT_MIDAMOUNT_TYPE = value;
                }
            }
            get { return _ACCOUNT_MIDAMOUNT_TYPE; }
        }
        [DataMember]
        public double? ACCOUNT_MIDAMOUNT
        {
            set
            {
                if (_ACCOUNT_MIDAMOUNT != value)
                {
                    _ACCOUNT_MIDAMOUNT = value;
                }
            }
            get { return _ACCOUNT_MIDAMOUNT; }
        }
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get { return _SERVERPARTSHOP_IDS; }
        }
        [DataMember]
        public string SHOPSHORTNAME
        {
            set
            {
                if (_SHOPSHORTNAME != value)
                {
                    _SHOPSHORTNAME = value;
                }
            }
            get { return _SHOPSHORTNAME; }
        }
        [DataMember]
        public int? BUSINESS_BRAND
        {
            set
            {
                if (_BUSINESS_BRAND != value)
                {
                    _BUSINESS_BRAND = value;
                }
            }
            get { return _BUSINESS_BRAND; }
        }
        [DataMember]
        public string BUSINESS_UNIT
        {
            set
            {
                if (_BUSINESS_UNIT != value)
                {
                    _BUSINESS_UNIT = value;
                }
            }
            get { return _BUSINESS_UNIT; }
        }
        [DataMember]
        public int? BUSINESS_TRADECOUNT
        {
            set
            {
                if (_BUSINESS_TRADECOUNT != value)
                {
                    _BUSINESS_TRADECOUNT = value;
                }
            }
            get { return _BUSINESS_TRADECOUNT; }
        }
        [DataMember]
        public short? REVENUE_RANK
        {
            set
            {
                // Both sides are short?, so the comparison is numeric, and a null rank and a rank
                // of 0 count as different.
                if (_REVENUE_RANK != value)
                {
                    _REVENUE_RANK = value;
                }
            }
            get { return _REVENUE_RANK; }
        }
        [DataMember]
        public short? ACCOUNT_RANK
        {
            set
            {
                if (_ACCOUNT_RANK != value)
                {
                    _ACCOUNT_RANK = value;
                }
            }
            get { return _ACCOUNT_RANK; }
        }
        [DataMember]
        public short? TRADEREVENUE_RANK_TYPE
        {
            set
            {
                if (_TRADEREVENUE_RANK_TYPE != value)
                {
                    _TRADEREVENUE_RANK_TYPE = value;
                }
            }
            get { return _TRADEREVENUE_RANK_TYPE; }
        }
        [DataMember]
        public short? TRADEREVENUE_RANK
        {
            set
            {
                if (_TRADEREVENUE_RANK != value)
                {
                    _TRADEREVENUE_RANK = value;
                }
            }
            get { return _TRADEREVENUE_RANK; }
        }
        [DataMember]
        public short? TRADEACCOUNT_RANK_TYPE
        {
            set
            {
                if (_TRADEACCOUNT_RANK_TYPE != value)
                {
                    _TRADEACCOUNT_RANK_TYPE = value;
                }
            }
            get { return _TRADEACCOUNT_RANK_TYPE; }
        }
        [DataMember]
        public short? TRADEACCOUNT_RANK
        {
            set
            {
                if (_TRADEACCOUNT_RANK != value)
                {
                    _TRADEACCOUNT_RANK = value;
                }
            }
            get { return _TRADEACCOUNT_RANK; }
        }
        [DataMember]
        public double? ACCOUNT_RATE
        {
            set
            {
                if (_ACCOUNT_RATE != value)
                {
                    _ACCOUNT_RATE = value;
                }
            }
            get { return _ACCOUNT_RATE; }
        }
        /// <summary>
        /// Like the others, this [DataMember] sets no Name or Order, so DataContractSerializer
        /// writes it under the property name and places it alphabetically among the members, not in
        /// declaration order.
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE
        {
            set
            {
                // DateTime equality ignores Kind. If the field holds 2 p.m. with Kind Local and
                // the same ticks arrive with Kind Utc, != is false and nothing is stored, so the
                // getter and the serializer later see the Local value.
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;
                }
            }
            get { return _RECORD_DATE; }
        }
        /// <summary>
        /// 营业收入 
        /// </summary>
        [DataMember]
        public decimal? REVENUE_AMOUNT { get; set; }
        /// <summary>
        /// 品牌分成
        /// </summary>
        [DataMember]
        public decimal? SUBROYALTY_AMOUNT
        {
            set
            {
                // Decimal != compares numeric value, not scale. With 1.0m stored, assigning 1.00m
                // finds them equal and keeps 1.0m, so its text form stays "1.0" rather than
                // "1.00".
                if (_SUBROYALTY_AMOUNT != value)
                {
                    _SUBROYALTY_AMOUNT = value;
                }
            }
            // The members after this one are auto-properties with no comparison, so for them an
            // assignment such as 1.00m over 1.0m always replaces the stored value and its scale.
            get { return _SUBROYALTY_AMOUNT; }
        }
        /// <summary>
        /// 成本
        /// </summary>
        [DataMember]
        public decimal? COST_RATE { get; set; }
        /// <summary>
        /// 利润
        /// </summary>
        [DataMember]
        public decimal? PROFIT_AMOUNT { get; set; }
        /// <summary>
        /// 月均营收
        /// </summary>
        [DataMember]
        public decimal? REVENUE_MONTHLY { get; set; }
        /// <summary>
        /// 服务区总营业额
        /// </summary>
        [DataMember]
        public decimal? SERVERPART_REVENUE { get; set; }
        /// <summary>
        /// 便利店总营业额
        /// </summary>
        [DataMember]
        public decimal? MINIMART_REVENUE { get; set; }
        /// <summary>
        /// 当前车流量
        /// </summary>
        [DataMember]
        public decimal? VEHICLE_COUNT { get; set; }
        /// <summary>
        /// 总账面资金
        /// </summary>
        [DataMember]
        public decimal? ACCOUNT_TOTALAMOUNT { get; set; }
        #endregion Model

    }
}
