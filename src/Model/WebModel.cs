/*
 * Holds four serializable data classes for stock-log entries, network video configurations,
 * per-device video details and shop cameras. Each class only stores values: every property reads
 * and writes a private backing field, and no method computes, validates or links anything. The
 * classes are marked [DataContract], so only the [DataMember] properties travel through a
 * data-contract serializer, under their own property names. Some key names recur across classes
 * (EXTRANET_ID, EXTRANETDETAIL_ID), which lets callers match objects by value. No code here
 * enforces those links, so keeping the objects consistent is up to the caller.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    //StockLog Model
    /// <summary>
    /// StockLog Model
    /// </summary>
    [DataContract]
    public class STOCKLOGModel
    {
        /// <summary>
        /// Backing field for the stock-log key. The explicit null equals the default for int?, so
        /// the object starts out the same whether it is built with new or by a data-contract
        /// serializer. That serializer does not run field initializers when it deserializes.
        /// </summary>
        private int? _STOCKLOG_ID = null;
        /// <summary>
        /// [DataMember] with no Name, Order or IsRequired means the property's own name is the
        /// element name, members are written in the serializer's default order, and a missing
        /// element is accepted and leaves the property null. With EmitDefaultValue at its default
        /// of true, a null value is still written out, as a nil element.
        /// </summary>
        [DataMember]
        public int? STOCKLOG_ID
        {
            get
            {
                return _STOCKLOG_ID;
            }
            // Every setter in this file uses the same pattern: compare, then assign only on a
            // difference. No event, flag or other side effect is attached, so the stored result is
            // the same whether the guard passes or not.
            set
            {
                // On int? the != operator is lifted. With the field null, setting null gives null
                // != null, which is false, so nothing is stored. Setting 5 gives null != 5, which
                // is true, so 5 is stored. Setting 5 again gives 5 != 5, which is false, so the
                // assignment is skipped.
                if (_STOCKLOG_ID != value)
                {
                    _STOCKLOG_ID = value;
                }
            }
        }
        /// <summary>
        /// Single business key, kept apart from BUSINESS_IDS below. Setting one leaves the other as
        /// it was.
        /// </summary>
        private int? _BUSINESS_ID = null;
        /// <summary>
        /// 连锁公司
        /// </summary>
        [DataMember]
        public int? BUSINESS_ID
        {
            get
            {
                return _BUSINESS_ID;
            }
            set
            {
                if (_BUSINESS_ID != value)
                {
                    _BUSINESS_ID = value;
                }
            }
        }
        /// <summary>
        /// String companion to BUSINESS_ID. The class stores the text exactly as given; nothing
        /// here splits it, parses it or checks that it agrees with BUSINESS_ID.
        /// </summary>
        private string _BUSINESS_IDS;
        /// <summary>
        /// 连锁公司
        /// </summary>
        [DataMember]
        public string BUSINESS_IDS
        {
            get
            {
                return _BUSINESS_IDS;
            }
            set
            {
                // For string the != operator compares contents ordinally and case-sensitively. Two
                // separate instances holding the same characters count as equal, while null and an
                // empty string count as different, so switching between them is stored.
                if (_BUSINESS_IDS != value)
                {
                    _BUSINESS_IDS = value;
                }
            }
        }
        /// <summary>
        /// Single shop key; like the business pair, it is independent of SERVERPARTSHOP_IDS.
        /// </summary>
        private int? _SERVERPARTSHOP_ID = null;
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// Free-text shop key list. Its format is neither checked nor parsed by this class.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get
            {
                return _SERVERPARTSHOP_IDS;
            }
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
        }
        /// <summary>
        /// Nullable SKU key. It is separate from COMMODITY_ID, and the class does not require
        /// exactly one of the two to be set.
        /// </summary>
        private int? _RAWMATERIAL_ID = null;
        /// <summary>
        /// 商品sku
        /// </summary>
        [DataMember]
        public int? RAWMATERIAL_ID
        {
            get
            {
                return _RAWMATERIAL_ID;
            }
            set
            {
                if (_RAWMATERIAL_ID != value)
                {
                    _RAWMATERIAL_ID = value;
                }
            }
        }
        /// <summary>
        /// String form of the SKU keys, stored unparsed alongside RAWMATERIAL_ID.
        /// </summary>
        private string _RAWMATERIAL_IDS;
        /// <summary>
        /// 商品sku
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_IDS
        {
            get
            {
                return _RAWMATERIAL_IDS;
            }
            set
            {
                if (_RAWMATERIAL_IDS != value)
                {
                    _RAWMATERIAL_IDS = value;
                }
            }
        }
        /// <summary>
        /// Name text is stored as assigned: no trimming, no length limit, and null is allowed.
        /// </summary>
        private string _RAWMATERIAL_NAME;
        /// <summary>
        /// 底层商品名称
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_NAME
        {
            get
            {
                return _RAWMATERIAL_NAME;
            }
            set
            {
                if (_RAWMATERIAL_NAME != value)
                {
                    _RAWMATERIAL_NAME = value;
                }
            }
        }
        /// <summary>
        /// SKU code kept as text, so leading zeros survive. Codes that differ only in case or
        /// spacing count as different values to the setter.
        /// </summary>
        private string _RAWMATERIAL_BARCODE;
        /// <summary>
        /// 商品sku码
        /// </summary>
        [DataMember]
        public string RAWMATERIAL_BARCODE
        {
            get
            {
                return _RAWMATERIAL_BARCODE;
            }
            set
            {
                if (_RAWMATERIAL_BARCODE != value)
                {
                    _RAWMATERIAL_BARCODE = value;
                }
            }
        }
        /// <summary>
        /// Retail-item key. Nothing ties it to RAWMATERIAL_TYPEID, so the type value and the key
        /// that is filled can disagree.
        /// </summary>
        private int? _COMMODITY_ID = null;
        /// <summary>
        /// 零售商品
        /// </summary>
        [DataMember]
        public int? COMMODITY_ID
        {
            get
            {
                return _COMMODITY_ID;
            }
            set
            {
                if (_COMMODITY_ID != value)
                {
                    _COMMODITY_ID = value;
                }
            }
        }
        /// <summary>
        /// Retail code as text, independent of RAWMATERIAL_BARCODE; the two can both be set at
        /// once.
        /// </summary>
        private string _COMMODITY_BARCODE;
        /// <summary>
        /// 零售商品编码
        /// </summary>
        [DataMember]
        public string COMMODITY_BARCODE
        {
            get
            {
                return _COMMODITY_BARCODE;
            }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }
        /// <summary>
        /// Any int or null is accepted. The documented 1 and 2 are a convention only, with no enum
        /// or range check behind them.
        /// </summary>
        private int? _OPERATE_TYPE = null;
        /// <summary>
        /// 操作类型：1表示入库；2表示出库
        /// </summary>
        [DataMember]
        public int? OPERATE_TYPE
        {
            get
            {
                return _OPERATE_TYPE;
            }
            set
            {
                if (_OPERATE_TYPE != value)
                {
                    _OPERATE_TYPE = value;
                }
            }
        }
        /// <summary>
        /// Stored as the raw string, for example "1,2". Splitting it on commas and turning the
        /// pieces into numbers is left to whoever reads it.
        /// </summary>
        private string _OPERATE_TYPES;
        /// <summary>
        /// 操作类型：1表示入库；2表示出库，多个以“,”隔开
        /// </summary>
        [DataMember]
        public string OPERATE_TYPES
        {
            get
            {
                return _OPERATE_TYPES;
            }
            set
            {
                if (_OPERATE_TYPES != value)
                {
                    _OPERATE_TYPES = value;
                }
            }
        }
        /// <summary>
        /// A double allows fractional and negative quantities, and nothing here rejects them. The
        /// direction of the movement is not carried by the sign but lives in OPERATE_TYPE.
        /// </summary>
        private double? _OPERATE_COUNT = null;
        /// <summary>
        /// 入库或者出库的数量
        /// </summary>
        [DataMember]
        public double? OPERATE_COUNT
        {
            get
            {
                return _OPERATE_COUNT;
            }
            set
            {
                if (_OPERATE_COUNT != value)
                {
                    _OPERATE_COUNT = value;
                }
            }
        }
        /// <summary>
        /// Tax-inclusive total, stored independently. Setting it does not recompute OPERATE_AMOUNT,
        /// and the reverse holds too.
        /// </summary>
        private double? _OPERATE_TAXAMOUNT = null;
        /// <summary>
        /// 入库或者出库的总价(含税)
        /// </summary>
        [DataMember]
        public double? OPERATE_TAXAMOUNT
        {
            get
            {
                return _OPERATE_TAXAMOUNT;
            }
            set
            {
                if (_OPERATE_TAXAMOUNT != value)
                {
                    _OPERATE_TAXAMOUNT = value;
                }
            }
        }
        /// <summary>
        /// Tax-exclusive total. Being a double, a decimal amount such as 0.1 is held as the nearest
        /// binary value, so totals added up from these fields can differ slightly in the last
        /// digits.
        /// </summary>
        private double? _OPERATE_AMOUNT = null;
        /// <summary>
        /// 总价(去税)
        /// </summary>
        [DataMember]
        public double? OPERATE_AMOUNT
        {
            get
            {
                return _OPERATE_AMOUNT;
            }
            set
            {
                if (_OPERATE_AMOUNT != value)
                {
                    _OPERATE_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// Unit price with tax. Count 2 at price 10 does not fill OPERATE_TAXAMOUNT with 20; every
        /// amount field is set on its own.
        /// </summary>
        private double? _PURCHASE_TAXPRICE = null;
        /// <summary>
        /// 采购价(含税)
        /// </summary>
        [DataMember]
        public double? PURCHASE_TAXPRICE
        {
            get
            {
                return _PURCHASE_TAXPRICE;
            }
            set
            {
                if (_PURCHASE_TAXPRICE != value)
                {
                    _PURCHASE_TAXPRICE = value;
                }
            }
        }
        /// <summary>
        /// Unit price without tax. It has no stored relation to PURCHASE_TAXPRICE or to any tax
        /// rate.
        /// </summary>
        private double? _PURCHASE_PRICE = null;
        /// <summary>
        /// 采购价(去税)
        /// </summary>
        [DataMember]
        public double? PURCHASE_PRICE
        {
            get
            {
                return _PURCHASE_PRICE;
            }
            set
            {
                if (_PURCHASE_PRICE != value)
                {
                    _PURCHASE_PRICE = value;
                }
            }
        }
        /// <summary>
        /// Any int or null is accepted. The category numbers in the summary are not enforced here,
        /// and the gap at 2 is simply absent from that list.
        /// </summary>
        private int? _RAWMATERIAL_TYPEID = null;
        /// <summary>
        /// 商品类别 1“SKU商品”、3“零售商品” 4“优惠券”
        /// </summary>
        [DataMember]
        public int? RAWMATERIAL_TYPEID
        {
            get
            {
                return _RAWMATERIAL_TYPEID;
            }
            set
            {
                if (_RAWMATERIAL_TYPEID != value)
                {
                    _RAWMATERIAL_TYPEID = value;
                }
            }
        }
        /// <summary>
        /// The date is kept as text, so its format is not fixed by this class. The setter compares
        /// characters, so two spellings of the same moment count as a change.
        /// </summary>
        private string _OPERATE_DATE;
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public string OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        /// <summary>
        /// Lower bound of a date range, stored as text. It may be null on its own while
        /// OPERATE_DATE_End is set.
        /// </summary>
        private string _OPERATE_DATE_Start;
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public string OPERATE_DATE_Start
        {
            get
            {
                return _OPERATE_DATE_Start;
            }
            set
            {
                if (_OPERATE_DATE_Start != value)
                {
                    _OPERATE_DATE_Start = value;
                }
            }
        }

        /// <summary>
        /// Upper bound, kept apart from OPERATE_DATE_Start. Nothing here checks that the start
        /// falls before the end, or compares either bound with OPERATE_DATE.
        /// </summary>
        private string _OPERATE_DATE_End;
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public string OPERATE_DATE_End
        {
            get
            {
                return _OPERATE_DATE_End;
            }
            set
            {
                if (_OPERATE_DATE_End != value)
                {
                    _OPERATE_DATE_End = value;
                }
            }
        }
        /// <summary>
        /// Changes only when it is assigned directly. Setting OPERATE_COUNT or any other property
        /// leaves this text untouched.
        /// </summary>
        private string _RECORD_DATE;
        /// <summary>
        /// 记录时间。更改数量的时候记录
        /// </summary>
        [DataMember]
        public string RECORD_DATE
        {
            get
            {
                return _RECORD_DATE;
            }
            set
            {
                if (_RECORD_DATE != value)
                {
                    _RECORD_DATE = value;
                }
            }
        }
    }


    //ExtranetDetail Model
    /// <summary>
    /// ExtranetDetail Model
    /// </summary>
    [DataContract]
    public class EXTRANETDETAILModel
    {
        /// <summary>
        /// Key of a video detail entry. SHOPVIDEOModel carries a property with the same name and
        /// type, which is how the two can be matched by value.
        /// </summary>
        private int? _EXTRANETDETAIL_ID = null;
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int? EXTRANETDETAIL_ID
        {
            get
            {
                return _EXTRANETDETAIL_ID;
            }
            set
            {
                if (_EXTRANETDETAIL_ID != value)
                {
                    _EXTRANETDETAIL_ID = value;
                }
            }
        }
        /// <summary>
        /// Same name and type as the key in EXTRANETModel, so a detail entry can be grouped under
        /// its configuration. No object reference or check backs this link.
        /// </summary>
        private int? _EXTRANET_ID = null;
        /// <summary>
        /// 配置ID
        /// </summary>
        [DataMember]
        public int? EXTRANET_ID
        {
            get
            {
                return _EXTRANET_ID;
            }
            set
            {
                if (_EXTRANET_ID != value)
                {
                    _EXTRANET_ID = value;
                }
            }
        }
        /// <summary>
        /// Property name used as it stands. Any int or null is accepted, and no list of server
        /// types is defined here.
        /// </summary>
        private int? _VEDIO_TYPE = null;
        /// <summary>
        /// 视频服务器类型
        /// </summary>
        [DataMember]
        public int? VEDIO_TYPE
        {
            get
            {
                return _VEDIO_TYPE;
            }
            set
            {
                if (_VEDIO_TYPE != value)
                {
                    _VEDIO_TYPE = value;
                }
            }
        }
        /// <summary>
        /// An IP address held as plain text, with no parsing or format check.
        /// </summary>
        private string _VIDEOIP;
        /// <summary>
        /// 外网IP
        /// </summary>
        [DataMember]
        public string VIDEOIP
        {
            get
            {
                return _VIDEOIP;
            }
            set
            {
                if (_VIDEOIP != value)
                {
                    _VIDEOIP = value;
                }
            }
        }
        /// <summary>
        /// Public address, stored apart from VIDEOIP and VIDEO_INTRANETIP. Setting one does not
        /// derive or change the others.
        /// </summary>
        private string _VIDEO_PUBLICIP;
        /// <summary>
        /// IP(公网)
        /// </summary>
        [DataMember]
        public string VIDEO_PUBLICIP
        {
            get
            {
                return _VIDEO_PUBLICIP;
            }
            set
            {
                if (_VIDEO_PUBLICIP != value)
                {
                    _VIDEO_PUBLICIP = value;
                }
            }
        }
        /// <summary>
        /// Internal address. Whether this one or the public one gets used is not decided anywhere
        /// in this class.
        /// </summary>
        private string _VIDEO_INTRANETIP;
        /// <summary>
        /// IP(内网)
        /// </summary>
        [DataMember]
        public string VIDEO_INTRANETIP
        {
            get
            {
                return _VIDEO_INTRANETIP;
            }
            set
            {
                if (_VIDEO_INTRANETIP != value)
                {
                    _VIDEO_INTRANETIP = value;
                }
            }
        }
        /// <summary>
        /// Port kept as a string, so no 0–65535 range check applies. The setter sees "8080" and
        /// "08080" as different values.
        /// </summary>
        private string _VIDEOPORT;
        /// <summary>
        /// 视频端口
        /// </summary>
        [DataMember]
        public string VIDEOPORT
        {
            get
            {
                return _VIDEOPORT;
            }
            set
            {
                if (_VIDEOPORT != value)
                {
                    _VIDEOPORT = value;
                }
            }
        }
        /// <summary>
        /// Login name, stored exactly as assigned, including empty or null.
        /// </summary>
        private string _LOGUSERNAME;
        /// <summary>
        /// 登录用户名
        /// </summary>
        [DataMember]
        public string LOGUSERNAME
        {
            get
            {
                return _LOGUSERNAME;
            }
            set
            {
                if (_LOGUSERNAME != value)
                {
                    _LOGUSERNAME = value;
                }
            }
        }
        /// <summary>
        /// Held as plain text in memory, and as a [DataMember] it is written out together with
        /// every other member whenever the object is serialized.
        /// </summary>
        private string _LOGPASSWORD;
        /// <summary>
        /// 登录密码
        /// </summary>
        [DataMember]
        public string LOGPASSWORD
        {
            get
            {
                return _LOGPASSWORD;
            }
            set
            {
                if (_LOGPASSWORD != value)
                {
                    _LOGPASSWORD = value;
                }
            }
        }
        /// <summary>
        /// Login port as text, separate from VIDEOPORT. The two may hold different values.
        /// </summary>
        private string _LOGINPORT;
        /// <summary>
        /// 登录端口
        /// </summary>
        [DataMember]
        public string LOGINPORT
        {
            get
            {
                return _LOGINPORT;
            }
            set
            {
                if (_LOGINPORT != value)
                {
                    _LOGINPORT = value;
                }
            }
        }
        /// <summary>
        /// Free-form description with no length or content rule.
        /// </summary>
        private string _EXTRANETDETAIL_DESC;
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string EXTRANETDETAIL_DESC
        {
            get
            {
                return _EXTRANETDETAIL_DESC;
            }
            set
            {
                if (_EXTRANETDETAIL_DESC != value)
                {
                    _EXTRANETDETAIL_DESC = value;
                }
            }
        }
    }
    //Extranet Model
    /// <summary>
    /// Extranet Model
    /// </summary>
    [DataContract]
    public class EXTRANETModel
    {
        /// <summary>
        /// Configuration key that EXTRANETDETAILModel.EXTRANET_ID points back to, by value only.
        /// </summary>
        private int? _EXTRANET_ID = null;
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int? EXTRANET_ID
        {
            get
            {
                return _EXTRANET_ID;
            }
            set
            {
                if (_EXTRANET_ID != value)
                {
                    _EXTRANET_ID = value;
                }
            }
        }
        /// <summary>
        /// Numeric service-area key. SHOPVIDEOModel instead identifies the area by the string
        /// SERVERPARTCODE, so matching the two takes an outside lookup.
        /// </summary>
        private int? _SERVERPART_ID = null;
        /// <summary>
        /// 服务区ID
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            get
            {
                return _SERVERPART_ID;
            }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// External address as text. It is independent of VIDEOIP, which is held in the next field.
        /// </summary>
        private string _EXTRANET_IP;
        /// <summary>
        /// 外网IP
        /// </summary>
        [DataMember]
        public string EXTRANET_IP
        {
            get
            {
                return _EXTRANET_IP;
            }
            set
            {
                if (_EXTRANET_IP != value)
                {
                    _EXTRANET_IP = value;
                }
            }
        }
        /// <summary>
        /// Same name as the property in EXTRANETDETAILModel, but in a separate object. Changing one
        /// does not change the other.
        /// </summary>
        private string _VIDEOIP;
        /// <summary>
        /// 视频IP
        /// </summary>
        [DataMember]
        public string VIDEOIP
        {
            get
            {
                return _VIDEOIP;
            }
            set
            {
                if (_VIDEOIP != value)
                {
                    _VIDEOIP = value;
                }
            }
        }
        /// <summary>
        /// Port string with no numeric check, just as in the detail class.
        /// </summary>
        private string _VIDEOPORT;
        /// <summary>
        /// 视频端口
        /// </summary>
        [DataMember]
        public string VIDEOPORT
        {
            get
            {
                return _VIDEOPORT;
            }
            set
            {
                if (_VIDEOPORT != value)
                {
                    _VIDEOPORT = value;
                }
            }
        }
        /// <summary>
        /// Login name at the configuration level. Each EXTRANETDETAILModel keeps its own copy of
        /// this value, which may differ.
        /// </summary>
        private string _LOGUSERNAME;
        /// <summary>
        /// 登录用户名
        /// </summary>
        [DataMember]
        public string LOGUSERNAME
        {
            get
            {
                return _LOGUSERNAME;
            }
            set
            {
                if (_LOGUSERNAME != value)
                {
                    _LOGUSERNAME = value;
                }
            }
        }
        /// <summary>
        /// Password text, stored unchanged and included in serialization like every other member.
        /// </summary>
        private string _LOGPASSWORD;
        /// <summary>
        /// 登录密码
        /// </summary>
        [DataMember]
        public string LOGPASSWORD
        {
            get
            {
                return _LOGPASSWORD;
            }
            set
            {
                if (_LOGPASSWORD != value)
                {
                    _LOGPASSWORD = value;
                }
            }
        }
        /// <summary>
        /// Login port as text, with no range check.
        /// </summary>
        private string _LOGINPORT;
        /// <summary>
        /// 登录端口
        /// </summary>
        [DataMember]
        public string LOGINPORT
        {
            get
            {
                return _LOGINPORT;
            }
            set
            {
                if (_LOGINPORT != value)
                {
                    _LOGINPORT = value;
                }
            }
        }
        /// <summary>
        /// Short-name text, stored as given; no casing or length rule is applied.
        /// </summary>
        private string _ABBREVIATION;
        /// <summary>
        /// 公司名简拼
        /// </summary>
        [DataMember]
        public string ABBREVIATION
        {
            get
            {
                return _ABBREVIATION;
            }
            set
            {
                if (_ABBREVIATION != value)
                {
                    _ABBREVIATION = value;
                }
            }
        }
        /// <summary>
        /// A free string. The values named in the summary are not enforced, and comparison is
        /// case-sensitive.
        /// </summary>
        private string _INITIALS;
        /// <summary>
        /// HIK/DH
        /// </summary>
        [DataMember]
        public string INITIALS
        {
            get
            {
                return _INITIALS;
            }
            set
            {
                if (_INITIALS != value)
                {
                    _INITIALS = value;
                }
            }
        }
    }
    //ShopVideo Model
    /// <summary>
    /// ShopVideo Model
    /// </summary>
    [DataContract]
    public class SHOPVIDEOModel
    {
        /// <summary>
        /// Camera record key, nullable so a new record can exist before it has an id.
        /// </summary>
        private int? _SHOPVIDEO_ID = null;
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int? SHOPVIDEO_ID
        {
            get
            {
                return _SHOPVIDEO_ID;
            }
            set
            {
                if (_SHOPVIDEO_ID != value)
                {
                    _SHOPVIDEO_ID = value;
                }
            }
        }
        /// <summary>
        /// Links this camera to an EXTRANETDETAILModel only by an equal value. A dangling or null
        /// key is accepted.
        /// </summary>
        private int? _EXTRANETDETAIL_ID = null;
        /// <summary>
        /// 视频配置ID
        /// </summary>
        [DataMember]
        public int? EXTRANETDETAIL_ID
        {
            get
            {
                return _EXTRANETDETAIL_ID;
            }
            set
            {
                if (_EXTRANETDETAIL_ID != value)
                {
                    _EXTRANETDETAIL_ID = value;
                }
            }
        }
        /// <summary>
        /// Service-area code as text, not the numeric SERVERPART_ID that EXTRANETModel uses.
        /// </summary>
        private string _SERVERPARTCODE;
        /// <summary>
        /// 服务区code
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE
        {
            get
            {
                return _SERVERPARTCODE;
            }
            set
            {
                if (_SERVERPARTCODE != value)
                {
                    _SERVERPARTCODE = value;
                }
            }
        }
        /// <summary>
        /// Shop code as text. It is not tied to the numeric SERVERPARTSHOP_ID of the stock-log
        /// class.
        /// </summary>
        private string _SHOPCODE;
        /// <summary>
        /// 门店code
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            get
            {
                return _SHOPCODE;
            }
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
        }
        /// <summary>
        /// Machine name, stored as given.
        /// </summary>
        private string _MACHINENAME;
        /// <summary>
        /// 机器叫
        /// </summary>
        [DataMember]
        public string MACHINENAME
        {
            get
            {
                return _MACHINENAME;
            }
            set
            {
                if (_MACHINENAME != value)
                {
                    _MACHINENAME = value;
                }
            }
        }
        /// <summary>
        /// Machine address as unparsed text, separate from VIDEO_IP.
        /// </summary>
        private string _MACHINE_IP;
        /// <summary>
        /// Ip
        /// </summary>
        [DataMember]
        public string MACHINE_IP
        {
            get
            {
                return _MACHINE_IP;
            }
            set
            {
                if (_MACHINE_IP != value)
                {
                    _MACHINE_IP = value;
                }
            }
        }
        /// <summary>
        /// Video server address for this camera, held independently of the addresses in the linked
        /// detail entry.
        /// </summary>
        private string _VIDEO_IP;
        /// <summary>
        /// 视频服务器ip
        /// </summary>
        [DataMember]
        public string VIDEO_IP
        {
            get
            {
                return _VIDEO_IP;
            }
            set
            {
                if (_VIDEO_IP != value)
                {
                    _VIDEO_IP = value;
                }
            }
        }
        /// <summary>
        /// Port as a string. Nothing keeps it in step with the linked detail's VIDEOPORT.
        /// </summary>
        private string _VIDEOPORT;
        /// <summary>
        /// 视频服务器端口
        /// </summary>
        [DataMember]
        public string VIDEOPORT
        {
            get
            {
                return _VIDEOPORT;
            }
            set
            {
                if (_VIDEOPORT != value)
                {
                    _VIDEOPORT = value;
                }
            }
        }
        /// <summary>
        /// Channel identifier kept as text under its given name. Numeric-looking values are not
        /// converted.
        /// </summary>
        private string _CHANEL_NAME;
        /// <summary>
        /// 通道
        /// </summary>
        [DataMember]
        public string CHANEL_NAME
        {
            get
            {
                return _CHANEL_NAME;
            }
            set
            {
                if (_CHANEL_NAME != value)
                {
                    _CHANEL_NAME = value;
                }
            }
        }
        /// <summary>
        /// Free-form remark with no constraints.
        /// </summary>
        private string _SHOPVIDEO_DESC;
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string SHOPVIDEO_DESC
        {
            get
            {
                return _SHOPVIDEO_DESC;
            }
            set
            {
                if (_SHOPVIDEO_DESC != value)
                {
                    _SHOPVIDEO_DESC = value;
                }
            }
        }
        /// <summary>
        /// A short? holds -32768 to 32767. An int value needs an explicit cast to be assigned, and
        /// any value in that range is accepted.
        /// </summary>
        private short? _SERVICE_TYPE = null;
        /// <summary>
        /// 摄像机类型
        /// </summary>
        [DataMember]
        public short? SERVICE_TYPE
        {
            get
            {
                return _SERVICE_TYPE;
            }
            set
            {
                if (_SERVICE_TYPE != value)
                {
                    _SERVICE_TYPE = value;
                }
            }
        }
        /// <summary>
        /// Coordinates are stored as strings, so callers parse them to numbers themselves. Text
        /// that cannot be parsed is still accepted here.
        /// </summary>
        private string _CAMERA_X;
        /// <summary>
        /// 摄像头X轴坐标
        /// </summary>
        [DataMember]
        public string CAMERA_X
        {
            get
            {
                return _CAMERA_X;
            }
            set
            {
                if (_CAMERA_X != value)
                {
                    _CAMERA_X = value;
                }
            }
        }
        /// <summary>
        /// Pairs with CAMERA_X, yet either one can be set or null without the other.
        /// </summary>
        private string _CAMERA_Y;
        /// <summary>
        /// 摄像机Y轴坐标
        /// </summary>
        [DataMember]
        public string CAMERA_Y
        {
            get
            {
                return _CAMERA_Y;
            }
            set
            {
                if (_CAMERA_Y != value)
                {
                    _CAMERA_Y = value;
                }
            }
        }
        /// <summary>
        /// Heat-map position, a second coordinate pair kept separately from CAMERA_X and CAMERA_Y.
        /// </summary>
        private string _HEAT_X;
        /// <summary>
        /// 热量图X轴坐标
        /// </summary>
        [DataMember]
        public string HEAT_X
        {
            get
            {
                return _HEAT_X;
            }
            set
            {
                if (_HEAT_X != value)
                {
                    _HEAT_X = value;
                }
            }
        }
        /// <summary>
        /// Pairs with HEAT_X. Its text is neither validated nor converted.
        /// </summary>
        private string _HEAT_Y;
        /// <summary>
        /// 热量图Y轴坐标
        /// </summary>
        [DataMember]
        public string HEAT_Y
        {
            get
            {
                return _HEAT_Y;
            }
            set
            {
                if (_HEAT_Y != value)
                {
                    _HEAT_Y = value;
                }
            }
        }
        /// <summary>
        /// Longitude as text, with no range or format check.
        /// </summary>
        private string _LONGITUDE;
        /// <summary>
        /// 没用（有热量图的时侯使用）--经度
        /// </summary>
        [DataMember]
        public string LONGITUDE
        {
            get
            {
                return _LONGITUDE;
            }
            set
            {
                if (_LONGITUDE != value)
                {
                    _LONGITUDE = value;
                }
            }
        }
        /// <summary>
        /// Latitude as text. Nothing checks the -90 to 90 range or requires it to be set together
        /// with LONGITUDE.
        /// </summary>
        private string _LATITUDE;
        /// <summary>
        /// 没用（有热量图的时侯使用）--纬度
        /// </summary>
        [DataMember]
        public string LATITUDE
        {
            get
            {
                return _LATITUDE;
            }
            set
            {
                if (_LATITUDE != value)
                {
                    _LATITUDE = value;
                }
            }
        }
        /// <summary>
        /// Ordering key only. This class sorts nothing, and duplicate or null orders are accepted,
        /// so how ties and nulls are ranked depends on the code that sorts.
        /// </summary>
        private int? _CAMERA_ORDER = null;
        /// <summary>
        /// 先后顺序
        /// </summary>
        [DataMember]
        public int? CAMERA_ORDER
        {
            get
            {
                return _CAMERA_ORDER;
            }
            set
            {
                if (_CAMERA_ORDER != value)
                {
                    _CAMERA_ORDER = value;
                }
            }
        }
        /// <summary>
        /// A short rather than a bool, so any value from -32768 to 32767 or null is accepted.
        /// Callers decide which values count as true.
        /// </summary>
        private short? _ISMONITOR = null;
        /// <summary>
        /// 是否监控摄像机
        /// </summary>
        [DataMember]
        public short? ISMONITOR
        {
            get
            {
                return _ISMONITOR;
            }
            set
            {
                if (_ISMONITOR != value)
                {
                    _ISMONITOR = value;
                }
            }
        }
    }
}
