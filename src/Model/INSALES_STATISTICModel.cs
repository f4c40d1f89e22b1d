/*
 * Carries one row of raw-material stock statistics for a service point's shop across a WCF
 * boundary. The row holds identifiers, names and codes, then count, amount and price figures for
 * purchase, consumption, transfer, receipt, return, previous and current stock, stock gain or loss
 * and gross profit, plus a check date and a date range. Each value sits in a private nullable
 * field behind a [DataMember] property whose setter writes only when the new value differs. No
 * figure is derived from another here, so whatever fills one field must fill its related fields
 * itself.
 */
namespace AlsaRen.Common.Model
{
    using System.Runtime.Serialization; //添加引用

    /// <summary>
    /// With [DataContract], DataContractSerializer includes only members marked [DataMember], so
    /// the private backing fields below travel only through their properties. No Name or Namespace
    /// is given, so the contract name is the class name and its namespace comes from the CLR
    /// namespace; renaming either changes the wire contract.
    /// </summary>
    [DataContract]						//指定该类可以在WCF服务中被使用		
    public class INSALES_STATISTICModel		//类的声明
    {
        #region Model

        /// <summary>
        /// Every backing field is int?, double? or string, so a new instance starts with all values
        /// null rather than zero. Consumers must tell "not supplied" apart from 0 by checking
        /// HasValue or null.
        /// </summary>
        private int? _INSALES_STATISTIC_ID;
        /// <summary>
        /// The *_IDS strings hold several keys joined into one string, per the property summaries.
        /// Nothing in this class splits, trims or validates them, so "1,2,,3" or a trailing comma
        /// is stored exactly as given.
        /// </summary>
        private string _INSALES_STATISTIC_IDS;
        private int? _CHECKRAWMATERIAL_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _PROVINCE_CODE;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SHOPNAME;
        private int? _RAWMATERIAL_ID;
        private string _RAWMATERIAL_IDS;
        /// <summary>
        /// _RAWMATERIAL_TYPEID is a string while the other single keys are int?, so a type key
        /// keeps whatever characters it arrives with, leading zeros included.
        /// </summary>
        private string _RAWMATERIAL_TYPEID;
        private string _RAWMATERIAL_TYPEIDS;
        private string _RAWMATERIAL_TYPENAME;
        private string _RAWMATERIAL_CODE;
        private string _RAWMATERIAL_NAME;
        private string _RAWMATERIAL_BARCODE;
        private string _RAWMATERIAL_UNIT;
        private string _RAWMATERIAL_RULE;
        /// <summary>
        /// From here through _GROSS_PROFITPRICE every figure is double?, and each count, amount and
        /// price is stored on its own. This class never checks that an amount equals count times
        /// price. Exact comparison in the setters also sees 0.1 + 0.2, which is
        /// 0.30000000000000004, as different from 0.3.
        /// </summary>
        private double? _RAWMATERIAL_PURCHASEPRICE;
        private double? _PURCHASE_COUNT;
        private double? _PURCHASE_TAXPRICE;
        private double? _PURCHASE_TOTALTAXPRICE;
        private double? _PURCHASE_PRICE;
        private double? _PURCHASE_TOTALPRICE;
        private double? _SELL_COUNT;
        private double? _SELL_UNITTAXPRICE;
        private double? _SELL_TOTALTAXPRICE;
        private double? _SELL_UNITPRICE;
        private double? _SELL_TOTALPRICE;
        private double? _SELL_COST;
        private double? _SELL_COSTPRICE;
        private double? _TRANSFER_COUNT;
        private double? _TRANSFER_AMOUNT;
        private double? _TRANSFER_PRICE;
        private double? _RECEIVE_COUNT;
        private double? _RECEIVE_AMOUNT;
        private double? _RECEIVE_PRICE;
        private double? _BACK_COUNT;
        private double? _BACK_AMOUNT;
        private double? _BACK_PRICE;
        private double? _LAST_OVERPLUSCOUNT;
        private double? _LAST_OVERPLUSAMOUNT;
        private double? _LAST_OVERPLUSPRICE;
        private double? _OVERPLUSCOUNT;
        private double? _OVERPLUS_AMOUNT;
        private double? _OVERPLUS_PRICE;
        private double? _LOSSPROFIT_COUNT;
        private double? _LOSSPROFIT_AMOUNT;
        private double? _LOSSPROFIT_PRICE;
        private double? _GROSS_PROFIT;
        private double? _GROSS_PROFITPRICE;
        /// <summary>
        /// The dates are strings, not DateTime. The yyyy-MM-dd form named in the summaries is not
        /// enforced here. Ordinal string comparison orders them correctly only while every value
        /// keeps that zero-padded form.
        /// </summary>
        private string _CHECKDATE;
        /// <summary>
        /// _CHECKDATE_Start and _CHECKDATE_End form a pair, but nothing here requires either to be
        /// set or checks that Start is not later than End.
        /// </summary>
        private string _CHECKDATE_Start;
        private string _CHECKDATE_End;
        /// <summary>
        /// _INSALES_STATISTIC_DESC is free text with no length or content rule in this class.
        /// </summary>
        private string _INSALES_STATISTIC_DESC;
        /// <summary>
        /// The serialized element name of each [DataMember] property is the property name itself.
        /// Renaming INSALES_STATISTIC_ID, or any property below, stops clients that still send or
        /// expect the old name from matching it.
        /// </summary>
        [DataMember]
        public int? INSALES_STATISTIC_ID
        {
            // Every setter follows this pattern: compare with the stored value and assign only
            // when it differs. For int?, the lifted != is true when exactly one side is null or
            // the two numbers differ. With 5 stored, setting null gives true and the field becomes
            // null; setting null over null gives false and nothing is written. The end state
            // always equals a plain assignment, and no event or flag records the change.
            set
            {
                if (_INSALES_STATISTIC_ID != value)
                {
                    _INSALES_STATISTIC_ID = value;
                }
            }
            // Getters return the stored field as is, with no default applied, so a key that was
            // never set comes back as null, not 0.
            get { return _INSALES_STATISTIC_ID; }
        }
        /// <summary>
        /// 盘点数据编号拼接
        /// </summary>
        [DataMember]
        public string INSALES_STATISTIC_IDS
        {
            // For strings, != compares contents ordinally and case-sensitively. Setting "A,B" over
            // "A,B" is skipped, while "a,b" is written, and null and "" count as different values.
            set
            {
                if (_INSALES_STATISTIC_IDS != value)
                {
                    _INSALES_STATISTIC_IDS = value;
                }
            }
            get { return _INSALES_STATISTIC_IDS; }
        }
        /// <summary>
        /// 原材料盘点表主键
        /// </summary>
        [DataMember]
        public int? CHECKRAWMATERIAL_ID
        {
            // CHECKRAWMATERIAL_ID holds a single nullable key; this class does not look up or
            // verify the record it names.
            set
            {
                if (_CHECKRAWMATERIAL_ID != value)
                {
                    _CHECKRAWMATERIAL_ID = value;
                }
            }
            get { return _CHECKRAWMATERIAL_ID; }
        }
        /// <summary>
        /// 服务网点主键
        /// </summary>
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
        /// <summary>
        /// 服务网点id 用","拼接字符串
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            // SERVERPART_IDS can carry many keys while SERVERPART_ID holds one. Both may be set on
            // the same instance, and this class decides no precedence between them.
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }
        /// <summary>
        /// 服务网点
        /// </summary>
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
        /// <summary>
        /// 省份
        /// </summary>
        [DataMember]
        public string PROVINCE_CODE
        {
            // PROVINCE_CODE is stored as an unchecked string, so its format and casing are
            // whatever the caller supplies.
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }
        /// <summary>
        /// 门店Id
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_ID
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
        /// <summary>
        /// 门店id 用","拼接成字符串
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            // SERVERPARTSHOP_IDS sits beside SERVERPARTSHOP_ID like the service point pair above.
            // Keeping the joined list and the single key consistent is left to the code that fills
            // them.
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get { return _SERVERPARTSHOP_IDS; }
        }
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            // SHOPNAME and SERVERPART_NAME are display text carried next to their keys. Nothing
            // here keeps a name in step with its key when the key changes.
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        /// <summary>
        /// 原材料主键
        /// </summary>
        [DataMember]
        public int? RAWMATERIAL_ID
        {
            set
            {
                if (_RAWMATERIAL_ID != value)
                {
                    _RAWMATERIAL_ID = value;
                }
            }
            get { return _RAWMATERIAL_ID; }
        }
        /// <summary>
        /// 原材料主键 用","拼接字符串
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_IDS
        {
            // RAWMATERIAL_IDS follows the same joined-key convention as the other *_IDS strings
            // and is never parsed into RAWMATERIAL_ID.
            set
            {
                if (_RAWMATERIAL_IDS != value)
                {
                    _RAWMATERIAL_IDS = value;
                }
            }
            get { return _RAWMATERIAL_IDS; }
        }
        /// <summary>
        /// 原材料分类主键
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_TYPEID
        {
            set
            {
                if (_RAWMATERIAL_TYPEID != value)
                {
                    _RAWMATERIAL_TYPEID = value;
                }
            }
            get { return _RAWMATERIAL_TYPEID; }
        }
        /// <summary>
        /// 原材料分类主键
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_TYPEIDS
        {
            // RAWMATERIAL_TYPEIDS has the same string type as RAWMATERIAL_TYPEID and an identical
            // summary. The two are independent fields, and setting one never touches the other.
            set
            {
                if (_RAWMATERIAL_TYPEIDS != value)
                {
                    _RAWMATERIAL_TYPEIDS = value;
                }
            }
            get { return _RAWMATERIAL_TYPEIDS; }
        }
        /// <summary>
        /// 原材料分类
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_TYPENAME
        {
            set
            {
                if (_RAWMATERIAL_TYPENAME != value)
                {
                    _RAWMATERIAL_TYPENAME = value;
                }
            }
            get { return _RAWMATERIAL_TYPENAME; }
        }
        /// <summary>
        /// 原材料编码
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_CODE
        {
            set
            {
                if (_RAWMATERIAL_CODE != value)
                {
                    _RAWMATERIAL_CODE = value;
                }
            }
            get { return _RAWMATERIAL_CODE; }
        }
        /// <summary>
        /// 原材料名称
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_NAME
        {
            set
            {
                if (_RAWMATERIAL_NAME != value)
                {
                    _RAWMATERIAL_NAME = value;
                }
            }
            get { return _RAWMATERIAL_NAME; }
        }
        /// <summary>
        /// 原材料条形码
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_BARCODE
        {
            // Barcode, unit and rule (specification) are plain strings copied as given; empty
            // strings are stored, not turned into null.
            set
            {
                if (_RAWMATERIAL_BARCODE != value)
                {
                    _RAWMATERIAL_BARCODE = value;
                }
            }
            get { return _RAWMATERIAL_BARCODE; }
        }
        /// <summary>
        /// 原材料单位
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_UNIT
        {
            set
            {
                if (_RAWMATERIAL_UNIT != value)
                {
                    _RAWMATERIAL_UNIT = value;
                }
            }
            get { return _RAWMATERIAL_UNIT; }
        }
        /// <summary>
        /// 原材料规格
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_RULE
        {
            set
            {
                if (_RAWMATERIAL_RULE != value)
                {
                    _RAWMATERIAL_RULE = value;
                }
            }
            get { return _RAWMATERIAL_RULE; }
        }
        /// <summary>
        /// 原材料采购价
        /// </summary>
        [DataMember]
        public double? RAWMATERIAL_PURCHASEPRICE
        {
            // RAWMATERIAL_PURCHASEPRICE is a separate value from PURCHASE_PRICE and
            // PURCHASE_TAXPRICE; this class does not fill one from another.
            set
            {
                if (_RAWMATERIAL_PURCHASEPRICE != value)
                {
                    _RAWMATERIAL_PURCHASEPRICE = value;
                }
            }
            get { return _RAWMATERIAL_PURCHASEPRICE; }
        }
        /// <summary>
        /// 采购数量
        /// </summary>
        [DataMember]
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
        /// 采购未税单价
        /// </summary>
        [DataMember]
        public double? PURCHASE_TAXPRICE
        {
            // Per the summaries, the TAX-named purchase and sale fields hold pre-tax figures and
            // the plain-named ones hold tax-included figures. The setters treat all of them the
            // same way.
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
        /// 采购未税总价
        /// </summary>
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
        /// <summary>
        /// 采购含税单价
        /// </summary>
        [DataMember]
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
        /// 采购含税总价
        /// </summary>
        [DataMember]
        public double? PURCHASE_TOTALPRICE
        {
            // A purchase total is stored as given. With a count of 3 and a price of 2.5, this
            // property holds 7.5 only if the caller sets 7.5; nothing multiplies the two here.
            set
            {
                if (_PURCHASE_TOTALPRICE != value)
                {
                    _PURCHASE_TOTALPRICE = value;
                }
            }
            get { return _PURCHASE_TOTALPRICE; }
        }
        /// <summary>
        /// 消耗数量
        /// </summary>
        [DataMember]
        public double? SELL_COUNT
        {
            // The summary calls SELL_COUNT a consumption quantity. For double?, NaN != NaN is
            // true, so an incoming NaN is always written, and 0 and null count as different.
            set
            {
                if (_SELL_COUNT != value)
                {
                    _SELL_COUNT = value;
                }
            }
            get { return _SELL_COUNT; }
        }
        /// <summary>
        /// 销售未税单价
        /// </summary>
        [DataMember]
        public double? SELL_UNITTAXPRICE
        {
            set
            {
                if (_SELL_UNITTAXPRICE != value)
                {
                    _SELL_UNITTAXPRICE = value;
                }
            }
            get { return _SELL_UNITTAXPRICE; }
        }
        /// <summary>
        /// 销售未税总价
        /// </summary>
        [DataMember]
        public double? SELL_TOTALTAXPRICE
        {
            set
            {
                if (_SELL_TOTALTAXPRICE != value)
                {
                    _SELL_TOTALTAXPRICE = value;
                }
            }
            get { return _SELL_TOTALTAXPRICE; }
        }
        /// <summary>
        /// 销售含税单价
        /// </summary>
        [DataMember]
        public double? SELL_UNITPRICE
        {
            set
            {
                if (_SELL_UNITPRICE != value)
                {
                    _SELL_UNITPRICE = value;
                }
            }
            get { return _SELL_UNITPRICE; }
        }
        /// <summary>
        /// 销售含税总价
        /// </summary>
        [DataMember]
        public double? SELL_TOTALPRICE
        {
            set
            {
                if (_SELL_TOTALPRICE != value)
                {
                    _SELL_TOTALPRICE = value;
                }
            }
            get { return _SELL_TOTALPRICE; }
        }
        /// <summary>
        /// 原材料消耗总金额
        /// </summary>
        [DataMember]
        public double? SELL_COST
        {
            // SELL_COST, summarised as total consumption amount, and SELL_COSTPRICE, the cost unit
            // price, are independent values; neither is divided or multiplied from SELL_COUNT in
            // this class.
            set
            {
                if (_SELL_COST != value)
                {
                    _SELL_COST = value;
                }
            }
            get { return _SELL_COST; }
        }
        /// <summary>
        /// 消耗成本单价
        /// </summary>
        [DataMember]
        public double? SELL_COSTPRICE
        {
            set
            {
                if (_SELL_COSTPRICE != value)
                {
                    _SELL_COSTPRICE = value;
                }
            }
            get { return _SELL_COSTPRICE; }
        }
        /// <summary>
        /// 调拨数量
        /// </summary>
        [DataMember]
        public double? TRANSFER_COUNT
        {
            // Transfer, receipt and return each form a count, amount and price triple stored in
            // separate fields, with no sign or range rule. A negative value is kept as given.
            set
            {
                if (_TRANSFER_COUNT != value)
                {
                    _TRANSFER_COUNT = value;
                }
            }
            get { return _TRANSFER_COUNT; }
        }
        /// <summary>
        /// 调拨金额
        /// </summary>
        [DataMember]
        public double? TRANSFER_AMOUNT
        {
            set
            {
                if (_TRANSFER_AMOUNT != value)
                {
                    _TRANSFER_AMOUNT = value;
                }
            }
            get { return _TRANSFER_AMOUNT; }
        }
        /// <summary>
        /// 调拨价格
        /// </summary>
        [DataMember]
        public double? TRANSFER_PRICE
        {
            set
            {
                if (_TRANSFER_PRICE != value)
                {
                    _TRANSFER_PRICE = value;
                }
            }
            get { return _TRANSFER_PRICE; }
        }
        /// <summary>
        /// 领用数量
        /// </summary>
        [DataMember]
        public double? RECEIVE_COUNT
        {
            // The RECEIVE triple follows the same pattern as TRANSFER: each property accepts any
            // double or null on its own.
            set
            {
                if (_RECEIVE_COUNT != value)
                {
                    _RECEIVE_COUNT = value;
                }
            }
            get { return _RECEIVE_COUNT; }
        }
        /// <summary>
        /// 领用金额
        /// </summary>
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
        /// <summary>
        /// 领用价格
        /// </summary>
        [DataMember]
        public double? RECEIVE_PRICE
        {
            set
            {
                if (_RECEIVE_PRICE != value)
                {
                    _RECEIVE_PRICE = value;
                }
            }
            get { return _RECEIVE_PRICE; }
        }
        /// <summary>
        /// 退货数量
        /// </summary>
        [DataMember]
        public double? BACK_COUNT
        {
            // BACK_COUNT, summarised as return quantity, is not subtracted from anything here; any
            // stock arithmetic using it happens outside this class.
            set
            {
                if (_BACK_COUNT != value)
                {
                    _BACK_COUNT = value;
                }
            }
            get { return _BACK_COUNT; }
        }
        /// <summary>
        /// 退货金额
        /// </summary>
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
        /// <summary>
        /// 退货价格
        /// </summary>
        [DataMember]
        public double? BACK_PRICE
        {
            set
            {
                if (_BACK_PRICE != value)
                {
                    _BACK_PRICE = value;
                }
            }
            get { return _BACK_PRICE; }
        }
        /// <summary>
        /// 上次盘点原材料数量
        /// </summary>
        [DataMember]
        public double? LAST_OVERPLUSCOUNT
        {
            // The LAST_OVERPLUS fields hold the previous stock-check figures. Nothing here copies
            // them from an earlier instance's OVERPLUS values, so carrying stock forward is the
            // caller's job.
            set
            {
                if (_LAST_OVERPLUSCOUNT != value)
                {
                    _LAST_OVERPLUSCOUNT = value;
                }
            }
            get { return _LAST_OVERPLUSCOUNT; }
        }
        /// <summary>
        /// 上次盘点原材料金额
        /// </summary>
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
        /// <summary>
        /// 上次盘点原材料价格
        /// </summary>
        [DataMember]
        public double? LAST_OVERPLUSPRICE
        {
            set
            {
                if (_LAST_OVERPLUSPRICE != value)
                {
                    _LAST_OVERPLUSPRICE = value;
                }
            }
            get { return _LAST_OVERPLUSPRICE; }
        }
        /// <summary>
        /// 本次结存数量
        /// </summary>
        [DataMember]
        public double? OVERPLUSCOUNT
        {
            // OVERPLUSCOUNT, the current closing quantity, is stored as given and is not computed
            // from previous stock plus purchases minus consumption.
            set
            {
                if (_OVERPLUSCOUNT != value)
                {
                    _OVERPLUSCOUNT = value;
                }
            }
            get { return _OVERPLUSCOUNT; }
        }
        /// <summary>
        /// 本次结存金额
        /// </summary>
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
        /// <summary>
        /// 本次结存价格
        /// </summary>
        [DataMember]
        public double? OVERPLUS_PRICE
        {
            set
            {
                if (_OVERPLUS_PRICE != value)
                {
                    _OVERPLUS_PRICE = value;
                }
            }
            get { return _OVERPLUS_PRICE; }
        }
        /// <summary>
        /// 盘盈亏数量
        /// </summary>
        [DataMember]
        public double? LOSSPROFIT_COUNT
        {
            // The LOSSPROFIT triple can hold negative values, since double? has no range check.
            // The class fixes no sign convention for gain versus loss.
            set
            {
                if (_LOSSPROFIT_COUNT != value)
                {
                    _LOSSPROFIT_COUNT = value;
                }
            }
            get { return _LOSSPROFIT_COUNT; }
        }
        /// <summary>
        /// 盘盈亏金额
        /// </summary>
        [DataMember]
        public double? LOSSPROFIT_AMOUNT
        {
            set
            {
                if (_LOSSPROFIT_AMOUNT != value)
                {
                    _LOSSPROFIT_AMOUNT = value;
                }
            }
            get { return _LOSSPROFIT_AMOUNT; }
        }
        /// <summary>
        /// 盘盈亏价格
        /// </summary>
        [DataMember]
        public double? LOSSPROFIT_PRICE
        {
            set
            {
                if (_LOSSPROFIT_PRICE != value)
                {
                    _LOSSPROFIT_PRICE = value;
                }
            }
            get { return _LOSSPROFIT_PRICE; }
        }
        /// <summary>
        /// 资产毛利数量
        /// </summary>
        [DataMember]
        public double? GROSS_PROFIT
        {
            // GROSS_PROFIT and GROSS_PROFITPRICE are set independently. For example, a
            // tax-included sale total of 10 and a consumption cost of 6 do not place 4 here unless
            // a caller does so.
            set
            {
                if (_GROSS_PROFIT != value)
                {
                    _GROSS_PROFIT = value;
                }
            }
            get { return _GROSS_PROFIT; }
        }
        /// <summary>
        /// 资产毛利金额
        /// </summary>
        [DataMember]
        public double? GROSS_PROFITPRICE
        {
            set
            {
                if (_GROSS_PROFITPRICE != value)
                {
                    _GROSS_PROFITPRICE = value;
                }
            }
            get { return _GROSS_PROFITPRICE; }
        }
        /// <summary>
        /// 年月日（yyyy-MM-dd）
        /// </summary>
        [DataMember]
        public string CHECKDATE
        {
            // CHECKDATE holds a single day as text. An unparseable string, such as a date in
            // another format, is accepted and stored unchanged.
            set
            {
                if (_CHECKDATE != value)
                {
                    _CHECKDATE = value;
                }
            }
            get { return _CHECKDATE; }
        }
        /// <summary>
        /// 年月日（yyyy-MM-dd）Start
        /// </summary>
        [DataMember]
        public string CHECKDATE_Start
        {
            // CHECKDATE_Start is kept apart from CHECKDATE. Setting it leaves CHECKDATE and
            // CHECKDATE_End untouched, so a range and a single date can both be present at once.
            set
            {
                if (_CHECKDATE_Start != value)
                {
                    _CHECKDATE_Start = value;
                }
            }
            get { return _CHECKDATE_Start; }
        }
        /// <summary>
        /// 年月日（yyyy-MM-dd）End
        /// </summary>
        [DataMember]
        public string CHECKDATE_End
        {
            // CHECKDATE_End is a separate bound with no relation to CHECKDATE_Start enforced here.
            // Callers that compare the two as strings depend on both keeping the yyyy-MM-dd form.
            set
            {
                if (_CHECKDATE_End != value)
                {
                    _CHECKDATE_End = value;
                }
            }
            get { return _CHECKDATE_End; }
        }
        /// <summary>
        /// INSALES_STATISTIC_DESC is the last serialized member. Like INSALES_STATISTIC_ID it has
        /// no summary, and its element name on the wire is the property name.
        /// </summary>
        [DataMember]
        public string INSALES_STATISTIC_DESC
        {
            set
            {
                if (_INSALES_STATISTIC_DESC != value)
                {
                    _INSALES_STATISTIC_DESC = value;
                }
            }
            // The getter returns the text as stored, so null stays null rather than becoming an
            // empty string.
            get { return _INSALES_STATISTIC_DESC; }
        }
        #endregion Model

    }
}
