/*
 * Holds one supplier's quote for a bid as a data contract. Nullable private fields sit behind
 * DataMember properties whose setters store the new value only when it differs and perform no
 * checks. Prices and duty are double?, and the operate date is a real DateTime?. The two
 * auto-properties at the end add a barcode and a minimum price, the latter a non-nullable int that
 * reads 0 when unset.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///  从表实体类
    /// </summary>
    [DataContract]
    public class BIDSUPPLIERModel
    {
        #region Model
        private int? _BID_SUPPLIER_ID;
        /// <summary>
        /// Links this quote to a bid, a supplier and a commodity by id value only; nothing here
        /// checks that those records exist or agree.
        /// </summary>
        private int? _BID_ID;
        private int? _SUPPLIER_ID;
        private string _SUPPLIER_NAME;
        private int? _SELLERCOMMODITY_ID;
        /// <summary>
        /// Amounts are double?, so they carry binary rounding: 0.1 plus 0.2 sums to
        /// 0.30000000000000004. Totals and comparisons of prices therefore need rounding or a
        /// tolerance.
        /// </summary>
        private double? _COMMODITY_OFFER;
        private double? _DUTY_PARAGRAPH;
        private int? _STAFF_ID;
        /// <summary>
        /// A real DateTime?, unlike the string dates in BIDModel.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        private string _IMAGE_URL;
        private int? _SELLER_ID;
        /// <summary>
        /// An int? with no named codes; null means not yet set, and any integer is accepted.
        /// </summary>
        private int? _BID_RESULT;
        /// <summary>
        /// Kept apart from COMMODITY_OFFER, so the two can differ, and setting one never updates
        /// the other.
        /// </summary>
        private double? _COMMODITY_OFFER_WIN;
        /// <summary>
        /// Id
        /// </summary>
		[DataMember]
        public int? BID_SUPPLIER_ID
        {
            get { return _BID_SUPPLIER_ID; }
            set
            {
                if (_BID_SUPPLIER_ID != value)
                {
                    _BID_SUPPLIER_ID = value;
                }
            }
        }
		[DataMember]
        public int? BID_ID
        {
            get { return _BID_ID; }
            set
            {
                if (_BID_ID != value)
                {
                    _BID_ID = value;
                }
            }
        }
		[DataMember]
        public int? SUPPLIER_ID
        {
            get { return _SUPPLIER_ID; }
            set
            {
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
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
		[DataMember]
        public int? SELLERCOMMODITY_ID
        {
            get { return _SELLERCOMMODITY_ID; }
            set
            {
                if (_SELLERCOMMODITY_ID != value)
                {
                    _SELLERCOMMODITY_ID = value;
                }
            }
        }
        /// <summary>
        /// 商品报价
        /// </summary>
		[DataMember]
        public double? COMMODITY_OFFER
        {
            get { return _COMMODITY_OFFER; }
            set
            {
                if (_COMMODITY_OFFER != value)
                {
                    _COMMODITY_OFFER = value;
                }
            }
        }
        /// <summary>
        /// 供应商关税
        /// </summary>
		[DataMember]
        public double? DUTY_PARAGRAPH
        {
            get { return _DUTY_PARAGRAPH; }
            set
            {
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
        }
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
		[DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // DateTime equality compares ticks and ignores Kind. A UTC value and a local value
                // with the same ticks therefore count as equal, and the write is skipped, keeping
                // the old Kind.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        /// <summary>
        /// URL
        /// </summary>
		[DataMember]
        public string IMAGE_URL
        {
            get { return _IMAGE_URL; }
            set
            {
                if (_IMAGE_URL != value)
                {
                    _IMAGE_URL = value;
                }
            }
        }
        /// <summary>
        /// 商家ID
        /// </summary>
		[DataMember]
        public int? SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }
		[DataMember]
        public int? BID_RESULT
        {
            get { return _BID_RESULT; }
            set
            {
                if (_BID_RESULT != value)
                {
                    _BID_RESULT = value;
                }
            }
        }
        /// <summary>
        /// 中标报价
        /// </summary>
		[DataMember]
        public double? COMMODITY_OFFER_WIN
        {
            get { return _COMMODITY_OFFER_WIN; }
            set
            {
                if (_COMMODITY_OFFER_WIN != value)
                {
                    _COMMODITY_OFFER_WIN = value;
                }
            }
        }
        /// <summary>
        /// 最低出价
        /// </summary>
        [DataMember]
        public int MinimumPrice { get; set; }
        /// <summary>
        /// 条形码
        /// </summary>
        [DataMember]
        public string COMMODITY_BARCODE { get; set; }
        #endregion Model

    }
}
