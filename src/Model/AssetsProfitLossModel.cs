/*
 * Carries a month's revenue and loss figures, keyed by a shop identifier and name, together with
 * business and closed day counts, a date-type label and a loss-formula text. All amounts and
 * counts are nullable, so a missing figure stays null instead of becoming zero. The class only
 * stores values and computes none of them.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///关闭天数统计实体
    /// </summary>
    public class AssetsProfitLossModel
    {
        /// <summary>
        /// The strings default to null and every Decimal? or Int32? field defaults to null, so a
        /// new instance holds no figures until each one is set.
        /// </summary>
        private String _STATISTICS_MONTH;
        private String _SERVERPARTSHOP_ID;
        private String _SERVERPARTSHOP_NAME;
        private Decimal? _REVENUE_AMOUNT;
        private Decimal? _REVENUE_AMOUNT_AVG;
        private Int32? _BUSINESS_DAYS;
        private Decimal? _LOSS_AMOUNT;
        private Decimal? _LOSS_AMOUNT_AVG;
        private Int32? _CLOSED_DAYS;
        private String _DATE_TYPE;
        private String _LOSS_FORMULA;
        
        /// <summary>
        ///STATISTICS_MONTH
        /// </summary>
        [DataMember()]
        public String STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                if (this._STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value; 
                }
            }
        }
        /// <summary>
        ///SERVERPARTSHOP_ID
        /// </summary>
        [DataMember()]
        public String SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value; 
                }
            }
        }
        /// <summary>
        ///SERVERPARTSHOP_NAME
        /// </summary>
        [DataMember()]
        public String SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (this._SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value; 
                }
            }
        }
        /// <summary>
        ///REVENUE_AMOUNT
        /// </summary>
        [DataMember()]
        public Decimal? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                // Decimal equality ignores trailing zeros. If the field holds 100.0m and 100.00m
                // is assigned, the two compare equal, the write is skipped, and the stored value
                // still formats with one decimal place.
                if (this._REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value; 
                }
            }
        }
        /// <summary>
        /// 每日平均收入
        /// </summary>
        [DataMember()]
        public Decimal? REVENUE_AMOUNT_AVG
        {
            get { return _REVENUE_AMOUNT_AVG; }
            set
            {
                // The setter neither derives this value from REVENUE_AMOUNT or BUSINESS_DAYS nor
                // checks it against them; whatever the caller assigns is returned as is.
                if (this._REVENUE_AMOUNT_AVG != value)
                {
                    _REVENUE_AMOUNT_AVG = value; 
                }
            }
        }
        /// <summary>
        /// 营业天数
        /// </summary>
        [DataMember()]
        public Int32? BUSINESS_DAYS
        {
            get { return _BUSINESS_DAYS; }
            set
            {
                // Any integer is accepted here, including negatives, with no range check against
                // the number of days in STATISTICS_MONTH.
                if (this._BUSINESS_DAYS != value)
                {
                    _BUSINESS_DAYS = value; 
                }
            }
        }
        /// <summary>
        /// 损失金额
        /// </summary>
        [DataMember()]
        public Decimal? LOSS_AMOUNT
        {
            get { return _LOSS_AMOUNT; }
            set
            {
                if (this._LOSS_AMOUNT != value)
                {
                    _LOSS_AMOUNT = value; 
                }
            }
        }
        /// <summary>
        /// 每日平均损失
        /// </summary>
        [DataMember()]
        public Decimal? LOSS_AMOUNT_AVG
        {
            get { return _LOSS_AMOUNT_AVG; }
            set
            {
                if (this._LOSS_AMOUNT_AVG != value)
                {
                    _LOSS_AMOUNT_AVG = value; 
                }
            }
        }
        /// <summary>
        /// 关闭天数
        /// </summary>
        [DataMember()]
        public Int32? CLOSED_DAYS
        {
            get { return _CLOSED_DAYS; }
            set
            {
                // This count and BUSINESS_DAYS are stored independently, so their sum is not held
                // to the length of the month.
                if (this._CLOSED_DAYS != value)
                {
                    _CLOSED_DAYS = value; 
                }
            }
        }
        /// <summary>
        /// DATE_TYPE
        /// </summary>
        [DataMember()]
        public String DATE_TYPE
        {
            get { return _DATE_TYPE; }
            set
            {
                // DATE_TYPE is free text; the setter keeps any string, including an empty one,
                // without checking it against a set of codes.
                if (this._DATE_TYPE != value)
                {
                    _DATE_TYPE = value; 
                }
            }
        }
        /// <summary>
        /// 损失公式
        /// </summary>
        [DataMember()]
        public String LOSS_FORMULA
        {
            get { return _LOSS_FORMULA; }
            set
            {
                // The formula is kept only as text and this class never evaluates it, so setting
                // it does not change LOSS_AMOUNT.
                if (this._LOSS_FORMULA != value)
                {
                    _LOSS_FORMULA = value; 
                }
            }
        }
    }
}
