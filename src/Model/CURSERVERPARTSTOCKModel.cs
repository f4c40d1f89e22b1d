/*
 * Carries one record of quantities and money figures, keyed by two nullable ids, for exchange
 * through DataContractSerializer. Each figure is a double? that is set and read on its own through
 * the same compare-then-store setter pattern. The class derives nothing, so counts, unit prices,
 * totals, and the previous versus current remaining figures are consistent only if the code that
 * fills them makes them so.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No [DataMember] sets an Order, so members are written alphabetically under their property
    /// names. Renaming a property breaks any peer expecting the old name.
    /// </summary>
    [DataContract]
    public class CURSERVERPARTSTOCKModel
    {       
        #region Model
        private int? _CURSERVERPARTSTOCK_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// No relation is enforced between count, unit price and total. With PURCHASE_COUNT 3 and
        /// PURCHASE_TAXPRICE 2.5, PURCHASE_TOTALTAXPRICE stays null until set, and setting it to 8
        /// is accepted even though 3 × 2.5 is 7.5. Values are binary doubles, so an amount such as
        /// 0.1 is held only approximately.
        /// </summary>
        private double? _PURCHASE_COUNT;
        private double? _PURCHASE_TAXPRICE;
        private double? _PURCHASE_TOTALTAXPRICE;
        private double? _RECEIVE_COUNT;
        private double? _RECEIVE_AMOUNT;
        private double? _BACK_COUNT;
        private double? _BACK_AMOUNT;
        /// <summary>
        /// The LAST_ figures and the current OVERPLUS figures below are separate fields. Setting
        /// one never updates the other, and nothing here carries a current value into the previous
        /// one.
        /// </summary>
        private double? _LAST_OVERPLUSCOUNT;
        private double? _LAST_OVERPLUSAMOUNT;
        private double? _OVERPLUSCOUNT;
        private double? _OVERPLUS_AMOUNT;
        [DataMember]
        public int? CURSERVERPARTSTOCK_ID
        {
            set
            {
                if (_CURSERVERPARTSTOCK_ID != value)
                {
                    _CURSERVERPARTSTOCK_ID = value;
                }
            }
            get { return _CURSERVERPARTSTOCK_ID; }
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
        public double? PURCHASE_COUNT
        {
            set
            {
                // The lifted != on double? treats null and 0 as different, so setting 0 on a null
                // field stores 0. NaN compares unequal even to itself, so assigning NaN always
                // assigns. In every case the outcome equals a plain assignment.
                if (_PURCHASE_COUNT != value)
                {
                    _PURCHASE_COUNT = value;
                }
            }
            get { return _PURCHASE_COUNT; }
        }
        [DataMember]
        public double? PURCHASE_TAXPRICE
        {
            set
            {
                if (_PURCHASE_TAXPRICE != value)
                {
                    _PURCHASE_TAXPRICE = value;
                }
            }
            get { return _PURCHASE_TAXPRICE; }
        }
        [DataMember]
        public double? PURCHASE_TOTALTAXPRICE
        {
            set
            {
                if (_PURCHASE_TOTALTAXPRICE != value)
                {
                    _PURCHASE_TOTALTAXPRICE = value;
                }
            }
            get { return _PURCHASE_TOTALTAXPRICE; }
        }
        [DataMember]
        public double? RECEIVE_COUNT
        {
            set
            {
                if (_RECEIVE_COUNT != value)
                {
                    _RECEIVE_COUNT = value;
                }
            }
            get { return _RECEIVE_COUNT; }
        }
        [DataMember]
        public double? RECEIVE_AMOUNT
        {
            set
            {
                if (_RECEIVE_AMOUNT != value)
                {
                    _RECEIVE_AMOUNT = value;
                }
            }
            get { return _RECEIVE_AMOUNT; }
        }
        [DataMember]
        public double? BACK_COUNT
        {
            set
            {
                if (_BACK_COUNT != value)
                {
                    _BACK_COUNT = value;
                }
            }
            get { return _BACK_COUNT; }
        }
        [DataMember]
        public double? BACK_AMOUNT
        {
            set
            {
                if (_BACK_AMOUNT != value)
                {
                    _BACK_AMOUNT = value;
                }
            }
            get { return _BACK_AMOUNT; }
        }
        [DataMember]
        public double? LAST_OVERPLUSCOUNT
        {
            set
            {
                if (_LAST_OVERPLUSCOUNT != value)
                {
                    _LAST_OVERPLUSCOUNT = value;
                }
            }
            get { return _LAST_OVERPLUSCOUNT; }
        }
        [DataMember]
        public double? LAST_OVERPLUSAMOUNT
        {
            set
            {
                if (_LAST_OVERPLUSAMOUNT != value)
                {
                    _LAST_OVERPLUSAMOUNT = value;
                }
            }
            get { return _LAST_OVERPLUSAMOUNT; }
        }
        [DataMember]
        public double? OVERPLUSCOUNT
        {
            set
            {
                if (_OVERPLUSCOUNT != value)
                {
                    _OVERPLUSCOUNT = value;
                }
            }
            get { return _OVERPLUSCOUNT; }
        }
        [DataMember]
        public double? OVERPLUS_AMOUNT
        {
            set
            {
                if (_OVERPLUS_AMOUNT != value)
                {
                    _OVERPLUS_AMOUNT = value;
                }
            }
            get { return _OVERPLUS_AMOUNT; }
        }                   
        #endregion
    }
}
