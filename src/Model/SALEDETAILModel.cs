/*
 * Defines the data contract for one sale line: IDs that tie it to a bill, sub-bill, province,
 * coupon, supplier, commodity, merchant and recommender, plus quantities, prices, costs, amounts,
 * state and text fields. Because the class is marked [DataContract], DataContractSerializer
 * carries only the properties marked [DataMember] and leaves out the private fields behind them.
 * Each property reads its own backing field and writes to it only when the new value differs. The
 * write has no other side effect, so nothing outside the object learns of a change.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 主数据同步用的model类型
    /// </summary>
    [DataContract]
    public class SALEDETAILModel
    {
        /// <summary>
        /// There is one backing field per property. Every field is a nullable value type or a
        /// string, so each starts as null, and a new object serializes every member as null until
        /// it is set.
        /// </summary>
        private int? _SALEDETAIL_ID;
        private int? _SALEBILL_ID;
        private int? _SALEBILL_CHILD_ID;
        private int? _PROVINCE_CODE;
        private int? _COUPON_ID;
        private int? _COUPON_SEND_ID;
        private int? _SUPPLIER_ID;
        private string _SUPPLIER_NAME;
        private int? _COMMODITY_ID;
        private string _COMMODITY_CODE;
        private string _COMMODITY_NAME;
        private string _COMMODITY_BARCODE;
        private string _COMMODITY_UNIT;
        private string _COMMODITY_RULE;
        /// <summary>
        /// Quantities, prices, costs and amounts are double?, so a value such as 0.1 is stored in
        /// binary and may not be exact; a sum across many lines can differ from the decimal total
        /// in its last digits.
        /// </summary>
        private double? _ORDER_COUNT;
        private double? _AVERAGE_PRICE;
        private double? _AVERAGE_COST;
        private double? _COST_AMOUNT;
        private double? _DISCOUNT_AMOUNT;
        private double? _ORDER_AMOUNT;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        /// <summary>
        /// The state is a short?, so it can only hold -32768 to 32767; any wider number must be
        /// converted before it is assigned.
        /// </summary>
        private short? _SALEDETAIL_STATE;
        private string _SALEDETAIL_DESC;
        private int? _COMMENT_STATE;
        private double? _CONSUME_POINT;
        private string _VIDEOCARD_CDK;
        private int? _RECOMMEND_ID;
        private string _RECOMMEND_NAME;


        /// <summary>
        /// No Name is given, so the serialized member name is the property name, SALEDETAIL_ID, and
        /// renaming the property changes the wire format. No Order is given either, so
        /// DataContractSerializer writes the members in alphabetical order.
        /// </summary>
        [DataMember]
        public int? SALEDETAIL_ID
        {
            get { return _SALEDETAIL_ID; }
            set
            {
                // The lifted != on int? treats null against null as equal and null against any
                // number as unequal. Assigning null to a null field, or 5 to a field that holds 5,
                // skips the write; in every case the field ends up holding value.
                if (_SALEDETAIL_ID != value)
                {
                    _SALEDETAIL_ID = value;
                }
            }
        }



        [DataMember]
        public int? SALEBILL_ID
        {
            get { return _SALEBILL_ID; }
            set
            {
                if (_SALEBILL_ID != value)
                {
                    _SALEBILL_ID = value;
                }
            }
        }



        [DataMember]
        public int? SALEBILL_CHILD_ID
        {
            get { return _SALEBILL_CHILD_ID; }
            set
            {
                if (_SALEBILL_CHILD_ID != value)
                {
                    _SALEBILL_CHILD_ID = value;
                }
            }
        }



        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }



        [DataMember]
        public int? COUPON_ID
        {
            get { return _COUPON_ID; }
            set
            {
                if (_COUPON_ID != value)
                {
                    _COUPON_ID = value;
                }
            }
        }



        [DataMember]
        public int? COUPON_SEND_ID
        {
            get { return _COUPON_SEND_ID; }
            set
            {
                if (_COUPON_SEND_ID != value)
                {
                    _COUPON_SEND_ID = value;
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
                // On strings, != compares characters rather than references, so an equal string
                // built elsewhere skips the write. The comparison is case-sensitive, so "abc"
                // still replaces "ABC".
                if (_SUPPLIER_NAME != value)
                {
                    _SUPPLIER_NAME = value;
                }
            }
        }



        [DataMember]
        public int? COMMODITY_ID
        {
            get { return _COMMODITY_ID; }
            set
            {
                if (_COMMODITY_ID != value)
                {
                    _COMMODITY_ID = value;
                }
            }
        }



        [DataMember]
        public string COMMODITY_CODE
        {
            get { return _COMMODITY_CODE; }
            set
            {
                if (_COMMODITY_CODE != value)
                {
                    _COMMODITY_CODE = value;
                }
            }
        }



        [DataMember]
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
        }



        [DataMember]
        public string COMMODITY_BARCODE
        {
            get { return _COMMODITY_BARCODE; }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }



        [DataMember]
        public string COMMODITY_UNIT
        {
            get { return _COMMODITY_UNIT; }
            set
            {
                if (_COMMODITY_UNIT != value)
                {
                    _COMMODITY_UNIT = value;
                }
            }
        }



        [DataMember]
        public string COMMODITY_RULE
        {
            get { return _COMMODITY_RULE; }
            set
            {
                if (_COMMODITY_RULE != value)
                {
                    _COMMODITY_RULE = value;
                }
            }
        }



        [DataMember]
        public double? ORDER_COUNT
        {
            get { return _ORDER_COUNT; }
            set
            {
                // On double? the comparison follows IEEE rules. NaN never equals NaN, so assigning
                // NaN always writes. 0.0 and -0.0 compare equal, so assigning -0.0 over 0.0 leaves
                // 0.0 in place.
                if (_ORDER_COUNT != value)
                {
                    _ORDER_COUNT = value;
                }
            }
        }



        [DataMember]
        public double? AVERAGE_PRICE
        {
            get { return _AVERAGE_PRICE; }
            set
            {
                if (_AVERAGE_PRICE != value)
                {
                    _AVERAGE_PRICE = value;
                }
            }
        }



        [DataMember]
        public double? AVERAGE_COST
        {
            get { return _AVERAGE_COST; }
            set
            {
                if (_AVERAGE_COST != value)
                {
                    _AVERAGE_COST = value;
                }
            }
        }



        [DataMember]
        public double? COST_AMOUNT
        {
            get { return _COST_AMOUNT; }
            set
            {
                if (_COST_AMOUNT != value)
                {
                    _COST_AMOUNT = value;
                }
            }
        }



        [DataMember]
        public double? DISCOUNT_AMOUNT
        {
            get { return _DISCOUNT_AMOUNT; }
            set
            {
                if (_DISCOUNT_AMOUNT != value)
                {
                    _DISCOUNT_AMOUNT = value;
                }
            }
        }



        /// <summary>
        /// Nothing here ties ORDER_AMOUNT to ORDER_COUNT, AVERAGE_PRICE or DISCOUNT_AMOUNT; each is
        /// stored as set, and none is recomputed when another changes.
        /// </summary>
        [DataMember]
        public double? ORDER_AMOUNT
        {
            get { return _ORDER_AMOUNT; }
            set
            {
                if (_ORDER_AMOUNT != value)
                {
                    _ORDER_AMOUNT = value;
                }
            }
        }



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



        [DataMember]
        public short? SALEDETAIL_STATE
        {
            get { return _SALEDETAIL_STATE; }
            set
            {
                // The short? guard works like the int? ones: null over null, or an equal number,
                // skips the write.
                if (_SALEDETAIL_STATE != value)
                {
                    _SALEDETAIL_STATE = value;
                }
            }
        }



        [DataMember]
        public string SALEDETAIL_DESC
        {
            get { return _SALEDETAIL_DESC; }
            set
            {
                if (_SALEDETAIL_DESC != value)
                {
                    _SALEDETAIL_DESC = value;
                }
            }
        }



        [DataMember]
        public int? COMMENT_STATE
        {
            get { return _COMMENT_STATE; }
            set
            {
                if (_COMMENT_STATE != value)
                {
                    _COMMENT_STATE = value;
                }
            }
        }



        /// <summary>
        /// Points are double? while the IDs are int?, so a fractional value such as 2.5 is kept as
        /// it is rather than truncated.
        /// </summary>
        [DataMember]
        public double? CONSUME_POINT
        {
            get { return _CONSUME_POINT; }
            set
            {
                if (_CONSUME_POINT != value)
                {
                    _CONSUME_POINT = value;
                }
            }
        }



        [DataMember]
        public string VIDEOCARD_CDK
        {
            get { return _VIDEOCARD_CDK; }
            set
            {
                if (_VIDEOCARD_CDK != value)
                {
                    _VIDEOCARD_CDK = value;
                }
            }
        }



        [DataMember]
        public int? RECOMMEND_ID
        {
            get { return _RECOMMEND_ID; }
            set
            {
                if (_RECOMMEND_ID != value)
                {
                    _RECOMMEND_ID = value;
                }
            }
        }



        /// <summary>
        /// This is the last member. As with the others, an unset value stays null, and
        /// DataContractSerializer writes it as a nil element rather than leaving it out.
        /// </summary>
        [DataMember]
        public string RECOMMEND_NAME
        {
            get { return _RECOMMEND_NAME; }
            set
            {
                if (_RECOMMEND_NAME != value)
                {
                    _RECOMMEND_NAME = value;
                }
            }
        }

    }
}
