/*
 * Carries a shop's edit data and its contract and business-state history as plain property bags.
 * ShopModifyModel and ServerPartShopStateExtendModel are data contracts: DataContractSerializer
 * writes their [DataMember] properties, and each property is backed by a private field whose
 * setter stores a new value only when it compares unequal to the current one.
 * ServerPartShopNewModel groups one SERVERPARTSHOPModel with lists of ShopBusinessStateModel and
 * RtServerPartShopModel records, while ServerPartShopStateModel pairs a shop id with a
 * non-nullable state. No type validates, converts or links its fields, so callers must keep ids,
 * names and date ranges consistent.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 景区店铺修改数据模型
    /// </summary>
    [DataContract]
    public class ShopModifyModel
    {
        /// <summary>
        /// Backing field for the shop id. It starts as null, so an instance deserialized without
        /// SERVERPARTSHOP_ID reads back null rather than zero, which keeps a missing id distinct
        /// from id 0.
        /// </summary>
        private Nullable<int> _SERVERPARTSHOP_ID;
        /// <summary>
        /// 景区店铺编号
        /// </summary>
	    [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            // Every setter in this class uses this compare-then-assign pattern. There is no
            // notification or other side effect, so the result matches a plain assignment except
            // in the comparison cases noted on the string and DateTime setters.
            set
            {
                // For Nullable<int> the lifted != operator treats two nulls as equal and null
                // versus 0 as unequal. Setting 0 over null therefore stores 0, and setting null
                // over 5 clears the field.
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        /// <summary>
        /// Nullable like the shop id. Nothing here requires either id to be present, so an instance
        /// can carry neither, one or both.
        /// </summary>
        private Nullable<int> _PERMISSIONAPPLY_ID;
        /// <summary>
        /// 商户申请编号
        /// </summary>
	    [DataMember]
        public Nullable<int> PERMISSIONAPPLY_ID
        {
            get { return _PERMISSIONAPPLY_ID; }
            set
            {
                if (_PERMISSIONAPPLY_ID != value)
                {
                    _PERMISSIONAPPLY_ID = value;
                }
            }
        }

        /// <summary>
        /// Holds the shop name exactly as received: empty strings and whitespace are stored as
        /// given, with no trimming or length check.
        /// </summary>
        private string _SHOPNAME;
        /// <summary>
        /// 店铺名称
        /// </summary>
	    [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                // String != compares contents rather than references, so assigning another
                // instance with the same characters keeps the existing one. The comparison is
                // ordinal and case-sensitive, so "Shop" does replace "shop".
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
        }

        /// <summary>
        /// Site id for the shop. It is independent of SERVERPARTSHOP_ID, and nothing here checks
        /// that the shop belongs to this site.
        /// </summary>
        private Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// 景区编号
        /// </summary>
	    [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        /// <summary>
        /// Start of the business period. No rule orders it against BUSINESS_ENDDATE, so an end
        /// earlier than the start is kept as is.
        /// </summary>
        private Nullable<DateTime> _BUSINESS_DATE;
        /// <summary>
        /// 营业日期
        /// </summary>
	    [DataMember]
        public Nullable<DateTime> BUSINESS_DATE
        {
            get { return _BUSINESS_DATE; }
            set
            {
                // DateTime equality compares only Ticks and ignores Kind. A value with the same
                // ticks but a different Kind, for example Utc over Local, counts as equal, so the
                // stored value and its Kind are kept.
                if (_BUSINESS_DATE != value)
                {
                    _BUSINESS_DATE = value;
                }
            }
        }

        /// <summary>
        /// Null is accepted here and is distinct from every date; no default end is filled in.
        /// </summary>
        private Nullable<DateTime> _BUSINESS_ENDDATE;
        /// <summary>
        /// 营业结束日期
        /// </summary>
	    [DataMember]
        public Nullable<DateTime> BUSINESS_ENDDATE
        {
            get { return _BUSINESS_ENDDATE; }
            set
            {
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// The class does not restrict this value, so any short or null is stored.
        /// </summary>
        private Nullable<short> _BUSINESS_STATE;
        /// <summary>
        /// 营业状态
        /// </summary>
	    [DataMember]
        public Nullable<short> BUSINESS_STATE
        {
            get { return _BUSINESS_STATE; }
            set
            {
                if (_BUSINESS_STATE != value)
                {
                    _BUSINESS_STATE = value;
                }
            }
        }

        /// <summary>
        /// A separate field from BUSINESS_STATE. Setting one never changes the other, so a caller
        /// that needs both must fill each.
        /// </summary>
        private Nullable<short> _BUSINESS_ORISTATE;
        /// <summary>
        /// 营业原始状态
        /// </summary>
	    [DataMember]
        public Nullable<short> BUSINESS_ORISTATE
        {
            get { return _BUSINESS_ORISTATE; }
            set
            {
                if (_BUSINESS_ORISTATE != value)
                {
                    _BUSINESS_ORISTATE = value;
                }
            }
        }

        /// <summary>
        /// The trade code and its display name are separate strings. Nothing derives
        /// BUSINESS_TRADENAME from BUSINESS_TRADE, so updating one leaves the other unchanged
        /// unless the caller sets both.
        /// </summary>
        private string _BUSINESS_TRADE;
        /// <summary>
        /// 经营业态
        /// </summary>
	    [DataMember]
        public string BUSINESS_TRADE
        {
            get { return _BUSINESS_TRADE; }
            set
            {
                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
        }

        private string _BUSINESS_TRADENAME;
        /// <summary>
        /// 业态名称
        /// </summary>
	    [DataMember]
        public string BUSINESS_TRADENAME
        {
            get { return _BUSINESS_TRADENAME; }
            set
            {
                if (_BUSINESS_TRADENAME != value)
                {
                    _BUSINESS_TRADENAME = value;
                }
            }
        }

        /// <summary>
        /// Brand id paired with BRAND_NAME below. As with the trade fields, this class does not
        /// keep the pair consistent.
        /// </summary>
        private Nullable<int> _BUSINESS_BRAND;
        /// <summary>
        /// 品牌
        /// </summary>
	    [DataMember]
        public Nullable<int> BUSINESS_BRAND
        {
            get { return _BUSINESS_BRAND; }
            set
            {
                if (_BUSINESS_BRAND != value)
                {
                    _BUSINESS_BRAND = value;
                }
            }
        }

        private string _BRAND_NAME;
        /// <summary>
        /// 品牌名称
        /// </summary>
	    [DataMember]
        public string BRAND_NAME
        {
            get { return _BRAND_NAME; }
            set
            {
                if (_BRAND_NAME != value)
                {
                    _BRAND_NAME = value;
                }
            }
        }

        /// <summary>
        /// Operator id and STAFF_NAME are independent fields; neither is looked up from the other.
        /// </summary>
        private Nullable<int> _STAFF_ID;
        /// <summary>
        /// 操作人
        /// </summary>
	    [DataMember]
        public Nullable<int> STAFF_ID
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

        private string _STAFF_NAME;
        /// <summary>
        /// 操作人姓名
        /// </summary>
	    [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        /// <summary>
        /// Not stamped automatically: it stays null unless a caller or the serializer assigns it.
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        /// <summary>
        /// 操作时间
        /// </summary>
	    [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }

    /// <summary>
    /// 店铺签约记录表（景区扩展扩展）
    /// </summary>
    public class ServerPartShopNewModel
    {
        /// <summary>
        /// 店铺信息表
        /// </summary>
        public SERVERPARTSHOPModel ServerPartShop { get; set; }
        /// <summary>
        /// 店铺经营状态记录历史集合
        /// </summary>
        public System.Collections.Generic.List<ShopBusinessStateModel> ShopBusinessStateList { get; set; }
        /// <summary>
        /// 店铺签约信息历史记录表集合
        /// </summary>
        public System.Collections.Generic.List<RtServerPartShopModel> RtServerPartShopList { get; set; }
        /// <summary>
        /// The empty constructor leaves ServerPartShop and both lists null. Code that adds history
        /// records must create the lists first, or Add throws NullReferenceException.
        /// </summary>
        public ServerPartShopNewModel()
        { }
    }

    /// <summary>
    /// 店铺状态扩展
    /// </summary>
    public class ShopBusinessStateModel
    {
        /// <summary>
        /// 景区编码
        /// </summary>
        public Nullable<int> ServerPartId { get; set; }
        /// <summary>
        /// 景区名称
        /// </summary>
        public string ServerPartName { get; set; }
        /// <summary>
        /// 景区编号
        /// </summary>
        public string ServerPartCode { get; set; }
        /// <summary>
        /// 店铺Id
        /// </summary>
        public Nullable<int> ServerPartShopId { get; set; }
        /// <summary>
        /// 商户Id
        /// </summary>
        public Nullable<int> SellerId { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string SellerName { get; set; }
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string TaxPayerIdEntityCode { get; set; }
        /// <summary>
        /// 银行账号
        /// </summary>
        public string BankAccount { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public Nullable<int> BusinessBrand { get; set; }
        /// <summary>
        /// 银行名称
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// 负责人
        /// </summary>
        public string TopPerson { get; set; }
        /// <summary>
        /// 负责人手机号
        /// </summary>
        public string TopPersonMobile { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string LinkMan { get; set; }
        /// <summary>
        /// 联系人手机号
        /// </summary>
        public string LinkManMobile { get; set; }
        /// <summary>
        /// 店铺业态
        /// </summary>
        public string ShopTrade { get; set; }
        /// <summary>
        /// 营业业态
        /// </summary>
        public string BusinessTrade { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName { get; set; }
        /// <summary>
        /// 商户简称
        /// </summary>
        public string ShopShortName { get; set; }
        /// <summary>
        /// 店铺描述
        /// </summary>
        public string ServerPartShopDesc { get; set; }
        /// <summary>
        /// 有效状态
        /// </summary>
        public Nullable<int> IsValid { get; set; }
        /// <summary>
        /// 销售次数天限制
        /// </summary>
        public Nullable<decimal> SaleCountLimit { get; set; }
        /// <summary>
        /// 销售额度天限制
        /// </summary>
        public Nullable<decimal> SaleAmountLimit { get; set; }
        /// <summary>
        /// 录入折扣
        /// </summary>
        public Nullable<int> RecordDiscount { get; set; }
        /// <summary>
        /// 经营片区
        /// </summary>
        public Nullable<int> BusinessRegion { get; set; }
        /// <summary>
        /// 店面片区
        /// </summary>
        public Nullable<int> ShopRegion { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 店铺编码
        /// </summary>
        public string ShopCode { get; set; }

        /// <summary>
        /// 营业日期
        /// </summary>
        public Nullable<DateTime> BusinessDate { get; set; }
        /// <summary>
        /// 营业结束日期
        /// </summary>
        public Nullable<DateTime> BusinessEndDate { get; set; }
        /// <summary>
        /// 营业类型（0-正常，1-欠费关闭，2-违约关闭，3-自愿关闭，4-合同终止，5-其他），确认签约时选择
        /// </summary>
        public Nullable<short> BusinessType { get; set; }
        /// <summary>
        /// 营业状态（0-正常，1-欠费关闭，2-政策关闭，3-自愿关闭，4-合同终止，5-其他）
        /// </summary>
        public Nullable<short> BusinessState { get; set; }
    }

    /// <summary>
    /// 店铺签约信息历史记录表
    /// </summary>
    public class RtServerPartShopModel
    {
        /// <summary>
        /// 景区店铺编号
        /// </summary>
        public int ServerPartShopId { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 营业日期
        /// </summary>
        public string BusinessDate { get; set; }
        /// <summary>
        /// 营业结束日期
        /// </summary>
        public string BusinessEndDate { get; set; }
        /// <summary>
        /// 操作人姓名
        /// </summary>
        public string StaffName { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public string OperateDate { get; set; }
    }

    /// <summary>
    /// 店铺状态Model
    /// </summary>
    public class ServerPartShopStateModel
    {
        /// <summary>
        /// 景区店铺编号
        /// </summary>
        public int ServerPartShopId { get; set; }
        /// <summary>
        /// 营业状态
        /// </summary>
        public short BusinessState { get; set; }
    }

    /// <summary>
    /// 店铺状态扩展Model
    /// </summary>
    [DataContract]
    public class ServerPartShopStateExtendModel
    {
        /// <summary>
        /// This contract exposes only the id, name, state and the two dates. BUSINESS_STATE is an
        /// auto-property, while the other members use the same compare-then-assign setters as
        /// ShopModifyModel.
        /// </summary>
        private Nullable<int> _SERVERPARTSHOP_ID;
        /// <summary>
        /// 景区店铺编号
        /// </summary>
        [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        /// <summary>
        /// A separate copy of the shop name from ShopModifyModel.SHOPNAME; nothing here copies
        /// values between the two classes.
        /// </summary>
        private string _SHOPNAME;
        /// <summary>
        /// 店铺名称
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
        }

        /// <summary>
        /// 营业状态
        /// </summary>
        [DataMember]
        public Nullable<short> BUSINESS_STATE { get; set; }

        /// <summary>
        /// The dates in this class are strings, not DateTime?, so whatever text is assigned is
        /// serialized unchanged. No format is enforced, and converting ShopModifyModel's DateTime
        /// values into text is left to the caller.
        /// </summary>
        private string _BUSINESS_DATE;
        /// <summary>
        /// 营业日期
        /// </summary>
        [DataMember]
        public string BUSINESS_DATE
        {
            get { return _BUSINESS_DATE; }
            set
            {
                // The comparison is ordinal, so the same date written in two different formats
                // counts as different and the new text replaces the old.
                if (_BUSINESS_DATE != value)
                {
                    _BUSINESS_DATE = value;
                }
            }
        }

        /// <summary>
        /// As with BUSINESS_DATE, the text is not parsed. An empty string and null are both
        /// accepted and remain distinct values.
        /// </summary>
        private string _BUSINESS_ENDDATE;
        /// <summary>
        /// 营业结束日期
        /// </summary>
        [DataMember]
        public string BUSINESS_ENDDATE
        {
            get { return _BUSINESS_ENDDATE; }
            set
            {
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
        }
    }
}
