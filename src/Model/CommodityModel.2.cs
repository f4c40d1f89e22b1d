/*
 * Carries one commodity record as a set of read-write properties, most backed by their own private
 * field and one auto-implemented. No accessor validates, converts or links values, so every rule
 * the XML comments state, such as the metering-method codes, is kept only by whoever sets them.
 * Most value types are nullable, so an unset number, price or time reads as null rather than zero.
 * No method here uses the data; callers fill and read it in any order.
 */
using System;

namespace AlsaRen.Common.Model
{
   public class CommodityModel
    {

        #region Model
        /// <summary>
        /// Each private field below is written only by its own property's setter and read only by
        /// its getter; nothing else in the class touches it.
        /// </summary>
        private int? _commodity_id;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int? COMMODITY_ID
        {
            set { _commodity_id = value; }
            get { return _commodity_id; }
        }
        private int? _serverpart_id;
        /// <summary>
        /// 服务方ID
        /// </summary>
        public int? SERVERPART_ID
        {
            set { _serverpart_id = value; }
            get { return _serverpart_id; }
        }
        /// <summary>
        /// Auto-implemented, unlike its neighbours; it holds a code separately from SERVERPART_ID,
        /// and nothing here keeps the two consistent.
        /// </summary>
        public string SERVERPARTCODE
        {
            set; get;
        }
        /// <summary>
        /// Type code and type name are stored separately, so changing one leaves the other as it
        /// was.
        /// </summary>
        private string _commodity_typecode;
        /// <summary>
        /// 商品类别代码
        /// </summary>
        public string COMMODITY_TYPECODE
        {
            set { _commodity_typecode = value; }
            get { return _commodity_typecode; }
        }
        private string _commodity_typename;
        /// <summary>
        /// 商品类别名称
        /// </summary>
        public string COMMODITY_TYPENAME
        {
            set { _commodity_typename = value; }
            get { return _commodity_typename; }
        }
        private string _commodity_code;
        /// <summary>
        /// 商品编码
        /// </summary>
        public string COMMODITY_CODE
        {
            set { _commodity_code = value; }
            get { return _commodity_code; }
        }
        private string _commodity_name;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string COMMODITY_NAME
        {
            set { _commodity_name = value; }
            get { return _commodity_name; }
        }
        private string _commodity_barcode;
        /// <summary>
        /// 商品条码
        /// </summary>
        public string COMMODITY_BARCODE
        {
            set { _commodity_barcode = value; }
            get { return _commodity_barcode; }
        }
        private string _commodity_unit;
        /// <summary>
        /// 商品单位
        /// </summary>
        public string COMMODITY_UNIT
        {
            set { _commodity_unit = value; }
            get { return _commodity_unit; }
        }
        private string _commodity_rule;
        /// <summary>
        /// 商品规格
        /// </summary>
        public string COMMODITY_RULE
        {
            set { _commodity_rule = value; }
            get { return _commodity_rule; }
        }
        private string _commodity_en;
        /// <summary>
        /// 商品原料
        /// </summary>
        public string COMMODITY_EN
        {
            set { _commodity_en = value; }
            get { return _commodity_en; }
        }
        private string _commodity_ori;
        /// <summary>
        /// 产地
        /// </summary>
        public string COMMODITY_ORI
        {
            set { _commodity_ori = value; }
            get { return _commodity_ori; }
        }
        private int? _commodity_grade;
        /// <summary>
        /// 商品等级
        /// </summary>
        public int? COMMODITY_GRADE
        {
            set { _commodity_grade = value; }
            get { return _commodity_grade; }
        }
        /// <summary>
        /// Prices are nullable doubles, so a missing price reads as null, not 0; as binary floating
        /// point, a sum such as 0.1 + 0.2 gives 0.30000000000000004 rather than 0.3.
        /// </summary>
        private double? _commodity_retailprice;
        /// <summary>
        /// 商品零售价
        /// </summary>
        public double? COMMODITY_RETAILPRICE
        {
            set { _commodity_retailprice = value; }
            get { return _commodity_retailprice; }
        }
        private double? _commodity_purchaseprice;
        /// <summary>
        /// 商品进价
        /// </summary>
        public double? COMMODITY_PURCHASEPRICE
        {
            set { _commodity_purchaseprice = value; }
            get { return _commodity_purchaseprice; }
        }
        /// <summary>
        /// Nothing compares the member price with the retail or purchase price; any ordering among
        /// the three is left to callers.
        /// </summary>
        private double? _commodity_memberprice;
        /// <summary>
        ///商品会员价 
        /// </summary>
        public double? COMMODITY_MEMBERPRICE
        {
            set { _commodity_memberprice = value; }
            get { return _commodity_memberprice; }
        }
        private int? _businesstype;
        /// <summary>
        /// 经营类型
        /// </summary>
        public int? BUSINESSTYPE
        {
            set { _businesstype = value; }
            get { return _businesstype; }
        }
        private string _commodity_brand;
        /// <summary>
        /// 品牌
        /// </summary>
        public string COMMODITY_BRAND
        {
            set { _commodity_brand = value; }
            get { return _commodity_brand; }
        }
        /// <summary>
        /// Guarantee and reminder days are independent nullable ints; no check keeps either
        /// non-negative or one below the other.
        /// </summary>
        private int? _guarantee_day;
        /// <summary>
        /// 保质天数
        /// </summary>
        public int? GUARANTEE_DAY
        {
            set { _guarantee_day = value; }
            get { return _guarantee_day; }
        }
        private int? _reminder_day;
        /// <summary>
        /// 提醒天数
        /// </summary>
        public int? REMINDER_DAY
        {
            set { _reminder_day = value; }
            get { return _reminder_day; }
        }
        /// <summary>
        /// ISBULK is an int flag, not a bool, so any integer and null are accepted.
        /// </summary>
        private int? _isbulk;
        /// <summary>
        /// 是否散装
        /// </summary>
        public int? ISBULK
        {
            set { _isbulk = value; }
            get { return _isbulk; }
        }
        /// <summary>
        /// The setter accepts any int or null, so a value outside the codes 1 to 5 listed above is
        /// stored as given.
        /// </summary>
        private int? _meteringmethod;
        /// <summary>
        /// 商品计量方式 1.标准称重 2.计价器称重 3.计件 4.非称重 5.计价器计件
        /// </summary>
        public int? METERINGMETHOD
        {
            set { _meteringmethod = value; }
            get { return _meteringmethod; }
        }
        /// <summary>
        /// Stored as a nullable int; no code here interprets its values.
        /// </summary>
        private int? _canchangeprice;
        /// <summary>
        /// 挂牌价
        /// </summary>
        public int? CANCHANGEPRICE
        {
            set { _canchangeprice = value; }
            get { return _canchangeprice; }
        }
        private int? _userdefinedtype_id;
        /// <summary>
        /// 自定义组ID
        /// </summary>
        public int? USERDEFINEDTYPE_ID
        {
            set { _userdefinedtype_id = value; }
            get { return _userdefinedtype_id; }
        }
        /// <summary>
        /// Hotkey and symbol are free strings; no length or character rule is applied.
        /// </summary>
        private string _commodity_hotkey;
        /// <summary>
        /// Pos小键盘代码
        /// </summary>
        public string COMMODITY_HOTKEY
        {
            set { _commodity_hotkey = value; }
            get { return _commodity_hotkey; }
        }
        private string _commodity_symbol;
        /// <summary>
        /// 商品拼音简写
        /// </summary>
        public string COMMODITY_SYMBOL
        {
            set { _commodity_symbol = value; }
            get { return _commodity_symbol; }
        }
        /// <summary>
        /// No state codes are defined or checked here; whatever integer is set is returned
        /// unchanged.
        /// </summary>
        private int? _commodity_state;
        /// <summary>
        /// 商品状态
        /// </summary>
        public int? COMMODITY_STATE
        {
            set { _commodity_state = value; }
            get { return _commodity_state; }
        }
        /// <summary>
        /// Neither timestamp is set automatically; a new instance has both null until a caller
        /// assigns them, and nothing keeps OPERATE_DATE at or after COMMODITY_ADDTIME.
        /// </summary>
        private DateTime? _commodity_addtime;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime? COMMODITY_ADDTIME
        {
            set { _commodity_addtime = value; }
            get { return _commodity_addtime; }
        }
        private DateTime? _operate_date;
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? OPERATE_DATE
        {
            set { _operate_date = value; }
            get { return _operate_date; }
        }
        /// <summary>
        /// The description is the last member of the Model region; like the rest it passes values
        /// through with no trimming.
        /// </summary>
        private string _commodity_desc;
        /// <summary>
        /// 商品描述
        /// </summary>
        public string COMMODITY_DESC
        {
            set { _commodity_desc = value; }
            get { return _commodity_desc; }
        }
        #endregion Model
    }
}
