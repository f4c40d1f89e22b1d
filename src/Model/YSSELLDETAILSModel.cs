/*
 * Describes one line of a sales order: the order code it belongs to, a product code, name and
 * type, a quantity, a price, two further price figures, a line number, a numeric timestamp and a
 * note. The class has DataContract and all eleven properties have DataMember, so
 * DataContractSerializer writes exactly these properties and none of the private fields. Because
 * no Order is given, the serializer emits them alphabetically by name. A line links to its order
 * only through SELLMASTER_CODE, which matches the same-named property of YSSELLMASTERModel, and
 * nothing here enforces that link.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 零售云表YSSELLDETAILSModel
    /// </summary>
    [DataContract]
    public class YSSELLDETAILSModel
    {
        /// <summary>
        /// This is the join key back to the order header. Because it is a free string, a line whose
        /// code matches no order is still accepted.
        /// </summary>
        private string _SELLMASTER_CODE;
        /// <summary>
        /// 销售单号
        /// </summary>
        [DataMember]
        public string SELLMASTER_CODE
        {
            get
            {
                return this._SELLMASTER_CODE;
            }
            set
            {
                if ((this._SELLMASTER_CODE != value))
                {
                    this._SELLMASTER_CODE = value;
                }
            }
        }

        private string _COMMODITY_BARCODE;
        /// <summary>
        /// 产品编号
        /// </summary>
        [DataMember]
        public string COMMODITY_BARCODE
        {
            get
            {
                return this._COMMODITY_BARCODE;
            }
            set
            {
                if ((this._COMMODITY_BARCODE != value))
                {
                    this._COMMODITY_BARCODE = value;
                }
            }
        }

        private string _COMMODITY_NAME;
        /// <summary>
        /// 产品名称
        /// </summary>
        [DataMember]
        public string COMMODITY_NAME
        {
            get
            {
                return this._COMMODITY_NAME;
            }
            set
            {
                if ((this._COMMODITY_NAME != value))
                {
                    this._COMMODITY_NAME = value;
                }
            }
        }
        /// <summary>
        /// The product type is free text, and no list of allowed values is checked here.
        /// </summary>
        private string _COMMODITY_TYPE;
        /// <summary>
        /// 产品类型
        /// </summary>
        [DataMember]
        public string COMMODITY_TYPE
        {
            get
            {
                return this._COMMODITY_TYPE;
            }
            set
            {
                if ((this._COMMODITY_TYPE != value))
                {
                    this._COMMODITY_TYPE = value;
                }
            }
        }

        /// <summary>
        /// The quantity and money figures on a line are double? rather than decimal?, so 0.1 is
        /// stored as its nearest binary value. Summing many lines may therefore differ in the last
        /// digits from an exact decimal sum.
        /// </summary>
        private double? _SELLDETAILS_COUNT;
        /// <summary>
        /// 销售数量
        /// </summary>
        [DataMember]
        public double? SELLDETAILS_COUNT
        {
            get
            {
                return this._SELLDETAILS_COUNT;
            }
            set
            {
                // double equality treats NaN as unequal to itself, so assigning NaN always writes.
                // Any other value behaves like the decimal setters, where equal values skip the
                // write.
                if ((this._SELLDETAILS_COUNT != value))
                {
                    this._SELLDETAILS_COUNT = value;
                }
            }
        }

        private double? _SELLDETAILS_PRICE;
        /// <summary>
        /// 销售价格
        /// </summary>
        [DataMember]
        public double? SELLDETAILS_PRICE
        {
            get
            {
                return this._SELLDETAILS_PRICE;
            }
            set
            {
                if ((this._SELLDETAILS_PRICE != value))
                {
                    this._SELLDETAILS_PRICE = value;
                }
            }
        }

        private double? _SELLDETAILS_OFFPRICE;
        /// <summary>
        /// 零售价
        /// </summary>
        [DataMember]
        public double? SELLDETAILS_OFFPRICE
        {
            get
            {
                return this._SELLDETAILS_OFFPRICE;
            }
            set
            {
                if ((this._SELLDETAILS_OFFPRICE != value))
                {
                    this._SELLDETAILS_OFFPRICE = value;
                }
            }
        }
        /// <summary>
        /// Neither this figure nor either price is computed from count times price; each holds
        /// exactly what the producer set.
        /// </summary>
        private double? _SELLDETAILS_AMOUNT;
        /// <summary>
        /// 优惠金额
        /// </summary>
        [DataMember]
        public double? SELLDETAILS_AMOUNT
        {
            get
            {
                return this._SELLDETAILS_AMOUNT;
            }
            set
            {
                if ((this._SELLDETAILS_AMOUNT != value))
                {
                    this._SELLDETAILS_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// Nothing here keeps line numbers unique or consecutive within one order, so duplicates or
        /// gaps pass through unchanged.
        /// </summary>
        private int? _LINENUM;
        /// <summary>
        /// 明细行号
        /// </summary>
        [DataMember]
        public int? LINENUM
        {
            get
            {
                return this._LINENUM;
            }
            set
            {
                if ((this._LINENUM != value))
                {
                    this._LINENUM = value;
                }
            }
        }


        /// <summary>
        /// The timestamp is a long? number rather than a DateTime. The class never converts it, so
        /// its unit and epoch are whatever the filling code used.
        /// </summary>
        private long? _CREATE_DATE;
        /// <summary>
        /// 更新时间戳
        /// </summary>
        [DataMember]
        public long? CREATE_DATE
        {
            get
            {
                return this._CREATE_DATE;
            }
            set
            {
                if ((this._CREATE_DATE != value))
                {
                    this._CREATE_DATE = value;
                }
            }
        }


        /// <summary>
        /// The note is stored as given; an empty string and null remain distinct values.
        /// </summary>
        private string _SELLDETAILS_DESC;
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string SELLDETAILS_DESC
        {
            get
            {
                return this._SELLDETAILS_DESC;
            }
            set
            {
                if ((this._SELLDETAILS_DESC != value))
                {
                    this._SELLDETAILS_DESC = value;
                }
            }
        }
    }
}
