/*
 * Holds one price record as a data contract, tying a seller, supplier, commodity and warehouse to
 * box-level and unit-level sell and cost prices, duty and a shelf state. Each value is a nullable
 * private field behind a DataMember property whose setter stores the value only when it differs.
 * No setter validates or derives anything, so no price here is computed from another, even where
 * the names suggest a relation. Single ids sit beside string collections of ids for the same
 * entity, and the class keeps no link between them.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类
    /// </summary>
    [DataContract]
    public class ROLEPRICEModel
    {
        #region Model
        private int? _ROLEPRICE_ID;
        private int? _SELLER_ID;
        private int? _SUPPLIER_ID;
        /// <summary>
        /// A plain string alongside SUPPLIER_ID; setting one leaves the other as it was, and no
        /// separator or format is enforced.
        /// </summary>
        private string _SUPPLIER_IDS;
        private int? _SELLERCOMMODITY_ID;
        /// <summary>
        /// Like SUPPLIER_IDS, this is independent of the single SELLERCOMMODITY_ID and is never
        /// split or checked here.
        /// </summary>
        private string _SELLERCOMMODITY_IDS;
        /// <summary>
        /// The code and the barcode are separate strings, and nothing ensures they describe the
        /// commodity named by SELLERCOMMODITY_ID.
        /// </summary>
        private string _COMMODITY_CODE;
        private string _BARCODE;
        private string _ROLEPRICE_NAME;
        /// <summary>
        /// The box prices and unit prices are separate inputs. A box price of 120 with
        /// BOXENTRY_COUNT of 12 does not set a unit price of 10 anywhere in this class.
        /// </summary>
        private double? _COMMODITY_BOXSELLPRICE;
        /// <summary>
        /// The tax-inclusive and tax-exclusive prices are stored side by side with no consistency
        /// rule, so either can be set without the other, or be null.
        /// </summary>
        private double? _SELLTAXPRICE;
        private double? _SELLPRICE;
        /// <summary>
        /// Duty is held as double? like the prices, with no range check, so negative values and
        /// null pass through untouched.
        /// </summary>
        private double? _SELLDUTY_PARAGRAPH;
        private double? _COMMODITY_BOXCOSTPRICE;
        private double? _COSTTAXPRICE;
        private double? _COSTPRICE;
        private double? _DUTY_PARAGRAPH;
        private string _ROLEPRICE_DESC;
        /// <summary>
        /// The warehouse id and name are stored independently and can disagree, because neither
        /// setter looks up or updates the other.
        /// </summary>
        private int? _WAREHOUSE_ID;
        private string _WAREHOUSE_NAME;
        /// <summary>
        /// An int?, so null and 0 are distinct; any code that divides a box price by this count
        /// must guard against both.
        /// </summary>
        private int? _BOXENTRY_COUNT;
        /// <summary>
        /// A short? with no named codes; the setter accepts null or any short value.
        /// </summary>
        private short? _UPPER_STATE;
        /// <summary>
        /// Id
        /// </summary>
		[DataMember]
        public int? ROLEPRICE_ID
        {
            get { return _ROLEPRICE_ID; }
            set
            {
                if (_ROLEPRICE_ID != value)
                {
                    _ROLEPRICE_ID = value;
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
        /// <summary>
        /// 供应商ID
        /// </summary>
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
        /// <summary>
        /// 供应商ID集
        /// </summary>
		[DataMember]
        public string SUPPLIER_IDS
        {
            get { return _SUPPLIER_IDS; }
            set
            {
                if (_SUPPLIER_IDS != value)
                {
                    _SUPPLIER_IDS = value;
                }
            }
        }
        /// <summary>
        /// 商品ID
        /// </summary>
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
        /// 商品ID集
        /// </summary>
		[DataMember]
        public string SELLERCOMMODITY_IDS
        {
            get { return _SELLERCOMMODITY_IDS; }
            set
            {
                if (_SELLERCOMMODITY_IDS != value)
                {
                    _SELLERCOMMODITY_IDS = value;
                }
            }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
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
        /// <summary>
        /// 条形码
        /// </summary>
		[DataMember]
        public string BARCODE
        {
            get { return _BARCODE; }
            set
            {
                if (_BARCODE != value)
                {
                    _BARCODE = value;
                }
            }
        }
        /// <summary>
        /// 报价名称
        /// </summary>
		[DataMember]
        public string ROLEPRICE_NAME
        {
            get { return _ROLEPRICE_NAME; }
            set
            {
                if (_ROLEPRICE_NAME != value)
                {
                    _ROLEPRICE_NAME = value;
                }
            }
        }
        /// <summary>
        /// 商品箱含税齐头价
        /// </summary>
		[DataMember]
        public double? COMMODITY_BOXSELLPRICE
        {
            get { return _COMMODITY_BOXSELLPRICE; }
            set
            {
                // double? comparison is exact. Assigning 0.30000000000000004 over 0.3 counts as a
                // change and is stored, while null over null is skipped.
                if (_COMMODITY_BOXSELLPRICE != value)
                {
                    _COMMODITY_BOXSELLPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品含税价(外)
        /// </summary>
		[DataMember]
        public double? SELLTAXPRICE
        {
            get { return _SELLTAXPRICE; }
            set
            {
                if (_SELLTAXPRICE != value)
                {
                    _SELLTAXPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品不含税价(内)
        /// </summary>
		[DataMember]
        public double? SELLPRICE
        {
            get { return _SELLPRICE; }
            set
            {
                if (_SELLPRICE != value)
                {
                    _SELLPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品关税(外)
        /// </summary>
		[DataMember]
        public double? SELLDUTY_PARAGRAPH
        {
            get { return _SELLDUTY_PARAGRAPH; }
            set
            {
                if (_SELLDUTY_PARAGRAPH != value)
                {
                    _SELLDUTY_PARAGRAPH = value;
                }
            }
        }
        /// <summary>
        /// 商品箱含税成本价
        /// </summary>
		[DataMember]
        public double? COMMODITY_BOXCOSTPRICE
        {
            get { return _COMMODITY_BOXCOSTPRICE; }
            set
            {
                if (_COMMODITY_BOXCOSTPRICE != value)
                {
                    _COMMODITY_BOXCOSTPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品含税价(内)
        /// </summary>
		[DataMember]
        public double? COSTTAXPRICE
        {
            get { return _COSTTAXPRICE; }
            set
            {
                if (_COSTTAXPRICE != value)
                {
                    _COSTTAXPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品不含税价(外)
        /// </summary>
		[DataMember]
        public double? COSTPRICE
        {
            get { return _COSTPRICE; }
            set
            {
                if (_COSTPRICE != value)
                {
                    _COSTPRICE = value;
                }
            }
        }
        /// <summary>
        /// 商品关税(内)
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
        /// <summary>
        /// 报价说明
        /// </summary>
		[DataMember]
        public string ROLEPRICE_DESC
        {
            get { return _ROLEPRICE_DESC; }
            set
            {
                if (_ROLEPRICE_DESC != value)
                {
                    _ROLEPRICE_DESC = value;
                }
            }
        }
        /// <summary>
        /// 仓库
        /// </summary>
		[DataMember]
        public int? WAREHOUSE_ID
        {
            get { return _WAREHOUSE_ID; }
            set
            {
                if (_WAREHOUSE_ID != value)
                {
                    _WAREHOUSE_ID = value;
                }
            }
        }
        /// <summary>
        /// 仓库
        /// </summary>
		[DataMember]
        public string WAREHOUSE_NAME
        {
            get { return _WAREHOUSE_NAME; }
            set
            {
                if (_WAREHOUSE_NAME != value)
                {
                    _WAREHOUSE_NAME = value;
                }
            }
        }
        /// <summary>
        /// 每箱件数
        /// </summary>
		[DataMember]
        public int? BOXENTRY_COUNT
        {
            get { return _BOXENTRY_COUNT; }
            set
            {
                // Same change-only write as every other setter: 12 over 12 is skipped, and 12 over
                // null is stored.
                if (_BOXENTRY_COUNT != value)
                {
                    _BOXENTRY_COUNT = value;
                }
            }
        }
        /// <summary>
        /// 上架状态
        /// </summary>
		[DataMember]
        public short? UPPER_STATE
        {
            get { return _UPPER_STATE; }
            set
            {
                // The last member of the record; no setter in this class triggers any follow-up,
                // so changing the shelf state alters nothing else here.
                if (_UPPER_STATE != value)
                {
                    _UPPER_STATE = value;
                }
            }
        }
        #endregion Model

    }
}
