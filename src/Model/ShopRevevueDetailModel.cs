/*
 * Holds one shop's revenue for a statistics date as three nullable amounts and a holiday name,
 * serialised as a data contract and carrying no logic.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class ShopRevevueDetailModel
    {
        /// <summary>
        /// The date is kept as a nullable integer rather than a DateTime, so no date checks or
        /// DateTime arithmetic apply to it here, and null stands for an unset date.
        /// </summary>
        private Int32? _STATISTICS_DATE;
        private String _SERVERPARTSHOP_ID;
        private Double? _REVENUE_AMOUNT;
        private Double? _REVENUE_AMOUNT_A;
        private Double? _REVENUE_AMOUNT_B;
        private String _HOLIDAY_NAME;
        
        /// <summary>
        ///STATISTICS_DATE
        /// </summary>
        [DataMember()]
        public Int32? STATISTICS_DATE
        {
            get { return _STATISTICS_DATE; }
            set
            {
                if (this._STATISTICS_DATE != value)
                {
                    _STATISTICS_DATE = value; 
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
        ///REVENUE_AMOUNT
        /// </summary>
        [DataMember()]
        public Double? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            set
            {
                // The double comparison is lifted: null to null skips the write, and because NaN
                // never equals itself, assigning NaN is always stored.
                if (this._REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value; 
                }
            }
        }
        /// <summary>
        ///REVENUE_AMOUNT_A
        /// </summary>
        [DataMember()]
        public Double? REVENUE_AMOUNT_A
        {
            get { return _REVENUE_AMOUNT_A; }
            set
            {
                // REVENUE_AMOUNT_A and REVENUE_AMOUNT_B are not summed into REVENUE_AMOUNT
                // anywhere in this class; each of the three is stored as given.
                if (this._REVENUE_AMOUNT_A != value)
                {
                    _REVENUE_AMOUNT_A = value; 
                }
            }
        }
        /// <summary>
        ///REVENUE_AMOUNT_B
        /// </summary>
        [DataMember()]
        public Double? REVENUE_AMOUNT_B
        {
            get { return _REVENUE_AMOUNT_B; }
            set
            {
                if (this._REVENUE_AMOUNT_B != value)
                {
                    _REVENUE_AMOUNT_B = value; 
                }
            }
        }
        /// <summary>
        ///HOLIDAY_NAME
        /// </summary>
        [DataMember()]
        public String HOLIDAY_NAME
        {
            get { return _HOLIDAY_NAME; }
            set
            {
                // HOLIDAY_NAME is independent of STATISTICS_DATE, and an empty string and null
                // compare unequal, so switching between them is stored.
                if (this._HOLIDAY_NAME != value)
                {
                    _HOLIDAY_NAME = value; 
                }
            }
        }
    }
}
