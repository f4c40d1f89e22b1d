/*
 * Holds one line of a purchase record as a serializable data carrier. Each value sits in a private
 * nullable field and is exposed through a property marked for the data contract serializer, so
 * only the properties travel on the wire. The class does no calculation, validation or cross-field
 * checking: totals, remaining counts and state are stored exactly as a caller or the serializer
 * sets them. Every explicitly backed setter writes only when the new value differs from the stored
 * one, and runs no other code.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No member sets a Name or an Order, so each property is serialized under its own C# name and
    /// the serializer emits them in alphabetical order rather than declaration order; renaming a
    /// property changes the contract that other endpoints must match.
    /// </summary>
    [DataContract()]
    public class PURCHASEDETAILModel
    {
        #region Model

        /// <summary>
        /// The backing fields carry no DataMember attribute, so they are not serialized themselves.
        /// Every field is nullable and starts as null, which is what an unset member reads as after
        /// construction or after deserializing a payload that omits it.
        /// </summary>
        private int? _PURCHASEDETAIL_ID;
        private int? _PURCHASE_ID;
        private int? _SELLERCOMMODITY_ID;
        private string _COMMODITY_NAME;
        private string _COMMODITY_CODE;
        private string _COMMODITY_BARCODE;
        private string _COMMODITY_BOXCODE;
        private string _COMMODITY_RULE;
        private string _COMMODITY_WEIGHT;
        private string _PURCHASE_UNIT;
        /// <summary>
        /// Counts and prices here are double rather than decimal, unlike the decimal-based order
        /// detail model above, so a value such as 0.1 is held only approximately and sums built
        /// from these fields can show rounding error.
        /// </summary>
        private double? _UNIT_COUNT;
        private double? _PURCHASE_COUNT;
        private double? _TOTAL_COUNT;
        private double? _PURCHASE_BOXPRICE;
        private double? _PURCHASE_TAXPRICE;
        private double? _PURCHASE_PRICE;
        /// <summary>
        /// DUTY_PARAGRAPH is an int?, so only whole numbers fit; a value containing letters or
        /// leading zeros cannot be held in it as written.
        /// </summary>
        private int? _DUTY_PARAGRAPH;
        private double? _TOTAL_TAXPRICE;
        private double? _TOTAL_PRICE;
        private int? _SELLER_ID;
        /// <summary>
        /// The state is a short?, which holds -32768 to 32767; the class attaches no meaning to any
        /// particular value.
        /// </summary>
        private short? _PURCHASEDETAIL_STATE;
        private double? _LAST_COUNT;
        private int? _SUPPLIER_ID;
        private string _SUPPLIER_NAME;
        private int? _WAREHOUSE_ID;
        private string _WAREHOUSE_NAME;
        private string _PURCHASEDETAIL_DESC;
        /// <summary>
        /// 采购单详细编码
        /// </summary>
        [DataMember()]
        public int? PURCHASEDETAIL_ID
        {
            // The setter uses lifted nullable comparison. Setting null while the field is null
            // counts as equal and skips the write, while setting 5 over null counts as different
            // and stores 5; the result matches a plain assignment because nothing else happens in
            // the branch.
            set
            {
                if (_PURCHASEDETAIL_ID != value)
                {
                    _PURCHASEDETAIL_ID = value;
                }
            }
            get { return _PURCHASEDETAIL_ID; }
        }
        /// <summary>
        /// 采购单编码
        /// </summary>
        [DataMember()]
        public int? PURCHASE_ID
        {
            set
            {
                if (_PURCHASE_ID != value)
                {
                    _PURCHASE_ID = value;
                }
            }
            get { return _PURCHASE_ID; }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember()]
        public int? SELLERCOMMODITY_ID
        {
            set
            {
                if (_SELLERCOMMODITY_ID != value)
                {
                    _SELLERCOMMODITY_ID = value;
                }
            }
            get { return _SELLERCOMMODITY_ID; }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember()]
        public string COMMODITY_NAME
        {
            // For strings, != compares content, not identity, so setting a new string equal to the
            // stored one, such as a second "Cola", leaves the original instance in place; null and
            // the empty string count as different, so switching between them does write.
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
            get { return _COMMODITY_NAME; }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember()]
        public string COMMODITY_CODE
        {
            set
            {
                if (_COMMODITY_CODE != value)
                {
                    _COMMODITY_CODE = value;
                }
            }
            get { return _COMMODITY_CODE; }
        }
        /// <summary>
        /// 商品条码
        /// </summary>
        [DataMember()]
        public string COMMODITY_BARCODE
        {
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
            get { return _COMMODITY_BARCODE; }
        }
        /// <summary>
        /// 箱码
        /// </summary>
        [DataMember()]
        public string COMMODITY_BOXCODE
        {
            set
            {
                if (_COMMODITY_BOXCODE != value)
                {
                    _COMMODITY_BOXCODE = value;
                }
            }
            get { return _COMMODITY_BOXCODE; }
        }
        /// <summary>
        /// 商品规格
        /// </summary>
        [DataMember()]
        public string COMMODITY_RULE
        {
            set
            {
                if (_COMMODITY_RULE != value)
                {
                    _COMMODITY_RULE = value;
                }
            }
            get { return _COMMODITY_RULE; }
        }
        /// <summary>
        /// 商品重量
        /// </summary>
        [DataMember()]
        public string COMMODITY_WEIGHT
        {
            set
            {
                if (_COMMODITY_WEIGHT != value)
                {
                    _COMMODITY_WEIGHT = value;
                }
            }
            get { return _COMMODITY_WEIGHT; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        [DataMember()]
        public string PURCHASE_UNIT
        {
            set
            {
                if (_PURCHASE_UNIT != value)
                {
                    _PURCHASE_UNIT = value;
                }
            }
            get { return _PURCHASE_UNIT; }
        }
        /// <summary>
        /// 单品数量
        /// </summary>
        [DataMember()]
        public double? UNIT_COUNT
        {
            // For double? the comparison follows IEEE rules: after 0.0 is stored, setting -0.0
            // counts as equal and is skipped, so the getter keeps returning 0.0, while NaN never
            // equals itself and is written on every set.
            set
            {
                if (_UNIT_COUNT != value)
                {
                    _UNIT_COUNT = value;
                }
            }
            get { return _UNIT_COUNT; }
        }
        /// <summary>
        /// 采购数量
        /// </summary>
        [DataMember()]
        public double? PURCHASE_COUNT
        {
            set
            {
                if (_PURCHASE_COUNT != value)
                {
                    _PURCHASE_COUNT = value;
                }
            }
            get { return _PURCHASE_COUNT; }
        }
        /// <summary>
        /// 单品总数量
        /// </summary>
        [DataMember()]
        public double? TOTAL_COUNT
        {
            // Nothing here derives TOTAL_COUNT from UNIT_COUNT and PURCHASE_COUNT; each is set
            // independently, so whoever fills the object must keep the three consistent.
            set
            {
                if (_TOTAL_COUNT != value)
                {
                    _TOTAL_COUNT = value;
                }
            }
            get { return _TOTAL_COUNT; }
        }
        /// <summary>
        /// 箱价格
        /// </summary>
        [DataMember()]
        public double? PURCHASE_BOXPRICE
        {
            set
            {
                if (_PURCHASE_BOXPRICE != value)
                {
                    _PURCHASE_BOXPRICE = value;
                }
            }
            get { return _PURCHASE_BOXPRICE; }
        }
        /// <summary>
        /// 含税价格
        /// </summary>
        [DataMember()]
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
        /// <summary>
        /// 不含税价格
        /// </summary>
        [DataMember()]
        public double? PURCHASE_PRICE
        {
            set
            {
                if (_PURCHASE_PRICE != value)
                {
                    _PURCHASE_PRICE = value;
                }
            }
            get { return _PURCHASE_PRICE; }
        }
        /// <summary>
        /// 税号
        /// </summary>
        [DataMember()]
        public int? DUTY_PARAGRAPH
        {
            set
            {
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
            get { return _DUTY_PARAGRAPH; }
        }
        /// <summary>
        /// 含税总价
        /// </summary>
        [DataMember()]
        public double? TOTAL_TAXPRICE
        {
            // Like the other totals, this value is stored as given; changing PURCHASE_TAXPRICE or
            // a count does not update it.
            set
            {
                if (_TOTAL_TAXPRICE != value)
                {
                    _TOTAL_TAXPRICE = value;
                }
            }
            get { return _TOTAL_TAXPRICE; }
        }
        /// <summary>
        /// 总价
        /// </summary>
        [DataMember()]
        public double? TOTAL_PRICE
        {
            set
            {
                if (_TOTAL_PRICE != value)
                {
                    _TOTAL_PRICE = value;
                }
            }
            get { return _TOTAL_PRICE; }
        }
        /// <summary>
        /// 商家编码
        /// </summary>
        [DataMember()]
        public int? SELLER_ID
        {
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
            get { return _SELLER_ID; }
        }
        /// <summary>
        /// 采购单详细状态
        /// </summary>
        [DataMember()]
        public short? PURCHASEDETAIL_STATE
        {
            set
            {
                if (_PURCHASEDETAIL_STATE != value)
                {
                    _PURCHASEDETAIL_STATE = value;
                }
            }
            get { return _PURCHASEDETAIL_STATE; }
        }
        /// <summary>
        /// 剩余数量
        /// </summary>
        [DataMember()]
        public double? LAST_COUNT
        {
            // LAST_COUNT is likewise independent of the other counts; no code here lowers it or
            // keeps it between zero and PURCHASE_COUNT.
            set
            {
                if (_LAST_COUNT != value)
                {
                    _LAST_COUNT = value;
                }
            }
            get { return _LAST_COUNT; }
        }
        /// <summary>
        /// From here on the properties have no summary comment, but they behave the same way: a
        /// nullable field, a change-guarded setter and a plain getter, serialized under the
        /// property name.
        /// </summary>
        [DataMember()]
        public int? SUPPLIER_ID
        {
            set
            {
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
                }
            }
            get { return _SUPPLIER_ID; }
        }
        [DataMember()]
        public string SUPPLIER_NAME
        {
            set
            {
                if (_SUPPLIER_NAME != value)
                {
                    _SUPPLIER_NAME = value;
                }
            }
            get { return _SUPPLIER_NAME; }
        }
        [DataMember()]
        public int? WAREHOUSE_ID
        {
            set
            {
                if (_WAREHOUSE_ID != value)
                {
                    _WAREHOUSE_ID = value;
                }
            }
            get { return _WAREHOUSE_ID; }
        }
        [DataMember()]
        public string WAREHOUSE_NAME
        {
            set
            {
                if (_WAREHOUSE_NAME != value)
                {
                    _WAREHOUSE_NAME = value;
                }
            }
            get { return _WAREHOUSE_NAME; }
        }
        [DataMember()]
        public string PURCHASEDETAIL_DESC
        {
            set
            {
                if (_PURCHASEDETAIL_DESC != value)
                {
                    _PURCHASEDETAIL_DESC = value;
                }
            }
            get { return _PURCHASEDETAIL_DESC; }
        }
        /// <summary>
        /// IMAGE_PATH is an auto-property with a hidden backing field and no change guard; it
        /// serializes like the others and reads null until it is set.
        /// </summary>
        [DataMember()]
        public string IMAGE_PATH { get; set; }
        #endregion Model
    }
}
