/*
 * Holds one record of shop data for serialization. The class is marked DataContract, and each
 * public property carries a DataMember whose Name matches the property name.
 * DataContractSerializer or DataContractJsonSerializer therefore read and write it through the
 * properties, and the private fields never appear in the output. Every property is a string or a
 * nullable value type, so a new instance has every member null. A member missing from incoming
 * data also stays null. Each setter writes its field only when the new value compares unequal to
 * the stored one, and there is no validation, no change notification and no required call order.
 */
using System;
using System.Runtime.Serialization;
using SuperMap.RealEstate.HighWay.Storage.Model;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类SERVERPARTSHOPModel 。
    /// </summary>
    [DataContract]
    public class SERVERPARTSHOPModel
    {
        // 服务规划门店ID
        // 
        private int? _SERVERPARTSHOP_ID;
        // 门店简称
        // 
        private string _SHOPTRADE;
        // 门店名称
        // 
        private string _SHOPNAME;
        // 门店简称
        // 
        private string _SHOPSHORTNAME;
        // 是否有效位
        // 0：无效
        // 1：有效
        private int? _ISVALID;
        // 服务规划门店序号
        // 
        private decimal? _SERVERPARTSHOP_INDEX;
        // 法人姓名
        // 
        private string _TOPPERSON;
        // 法人电话
        // 
        private string _TOPPERSON_MOBILE;
        // 联系人姓名
        // 
        private string _LINKMAN;
        // 联系人电话
        // 
        private string _LINKMAN_MOBILE;
        /// <summary>
        /// Backing store for SERVERPART_ID. It is an int? like the other ids, so an unset value
        /// serializes as nil or null rather than 0, and a reader can tell "not given" from id 0.
        /// </summary>
        private int? _SERVERPART_ID;
        /// <summary>
        /// Kept as int?, while BUSINESS_REGION is a short?. The two regions are separate members,
        /// and nothing in this class links or converts between them.
        /// </summary>
        private int? _SHOPREGION;
        // 仓库类型
        // 
        private short? _STOREHOUSE_TYPE;
        // 统一管理类型
        // 
        private short? _UNIFORMMANAGE_TYPE;
        // 审计上传状态
        // 
        private short? _AUDIT_UPLOADSTATE;
        // 税务上传状态
        // 
        private short? _REVENUE_UPLOADSTATE;
        // 销售数量限度值
        // 
        private int? _SALECOUNT_LIMIT;
        // 销售金额限度值
        // 
        private int? _SALEAMOUNT_LIMIT;
        // 门店代码（编号）
        // 
        private string _SHOPCODE;
        // 提成比例
        // 
        private double? _ROYALTYRATE;
        // 营业单位
        // 
        private string _BUSINESS_UNIT;
        // 统统开业日期
        // 
        private DateTime? _BUSINESS_DATE;
        // 营业执照开始日期
        // 
        private string _BUS_STARTDATE;
        // 营业面积（单位平方米）
        // 
        private double? _BUSINESSAREA;
        // 数据结算账套
        // 
        private short? _SETTLINGACCOUNTS;
        /// <summary>
        /// Paired with _SELLER_NAME only by name. No code here keeps the id and the name consistent
        /// with each other.
        /// </summary>
        private int? _SELLER_ID;
        // 统计的统统的统统类型
        // 
        private short? _BUSINESS_TYPE;
        // 统统状态
        // 
        private short? _BUSINESS_STATE;
        // 统统区域
        // 
        private short? _BUSINESS_REGION;
        // 统统性质
        // 
        private short? _BUSINESS_NATURE;
        // 统统统统统型
        // 
        private short? _STATISTIC_TYPE;
        // 营业执照结束日期
        // 
        private DateTime? _BUSINESS_ENDDATE;
        // 固定价规划单ID
        // 
        private int? _REGISTERCOMPACT_ID;
        // 服务规划名称
        // 
        private string _SERVERPART_NAME;
        // 统统统统
        // 
        private short? _BUSINESS_BRAND;
        // 统统简称
        // 
        private string _BUSINESS_TRADE;
        // 统统统统统型 来源于数据统统统统 待确认是否使用
        // 
        private string _STATISTICS_TYPE;
        // 门店负责人id
        // 
        private double? _STAFF_ID;
        // 门店负责人姓名
        // 
        private string _STAFF_NAME;
        // 操作日期
        // 
        private DateTime? _OPERATE_DATE;
        // 备注
        // 
        private string _SERVERPARTSHOP_DESC;
        /// <summary>
        /// Backing store for SELLER_NAME. It is set independently of _SELLER_ID.
        /// </summary>
        private string _SELLER_NAME;
        // 纳税人识别号
        // 
        private string _TAXPAYER_IDENTIFYCODE;
        // 开户行
        // 
        private string _BANK_NAME;
        // 账号
        // 
        private string _BANK_ACCOUNT;
        // 填报单
        // 
        private string _REGISTERCOMPACT_NAME;
        // 简称
        // 
        private string _BUSINESS_TRADENAME;
        // 品牌
        // 
        private string _BRAND_NAME;
        // 服务规划代码
        // 
        private string _SERVERPART_CODE;
        // 批发账套
        // 0：不参加
        // 1：参加
        //  
        private short? _RECORD_DISCOUNT;
        /// <summary>
        /// Owner unit id. Like the seller pair, it sits beside a name field with no link enforced.
        /// </summary>
        private int? _OWNERUNIT_ID;
        /// <summary>
        /// Backing store for OWNERUNIT_NAME. It changes only through its own setter.
        /// </summary>
        private string _OWNERUNIT_NAME;
        // 进销存账套
        // 1：参套
        // 0：不参套
        // 
        private short? _REVENUE_INCLUDE;
        // 统统转账套
        // 0：连锁
        // 1：单体
        // 
        private short? _TRANSFER_TYPE;
        // 采购审批状态
        // 0：审批
        // 1：不审批
        // 
        private short? _APPROVAL_TYPE;
        // 统销账套
        // 0：不参套
        // 1：老统统统套
        // 2：新统统统套
        // 
        private short? _INSALES_TYPE;
        // 省
        // 370000
        private int? _PROVINCE_CODE;
        /// <summary>
        /// Holds several shop ids as one string. This class never splits or parses it, and it is
        /// unrelated to _SERVERPARTSHOP_ID.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        /// <summary>
        /// Same as _SERVERPARTSHOP_IDS, but for the SERVERPART_IDS member. It is one opaque string
        /// with no parsing here.
        /// </summary>
        private string _SERVERPART_IDS;

        /// <summary>
        /// 服务规划门店ID
        /// 
        /// </summary>
        [DataMember(Name = "SERVERPARTSHOP_ID")]
        public int? SERVERPARTSHOP_ID
        {
            // Returns the field as stored. It is null for a new instance and after deserializing
            // data that lacks this member, because DataContract deserialization does not run
            // constructors.
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                // Nullable != is lifted. Null compared with null is equal, so writing null over
                // null is skipped, while null against 5 counts as a change. With no event or flag
                // after the write, the guard gives the same result as a plain assignment.
                if (_SERVERPARTSHOP_ID != value)
                {
                    // Deserialization also goes through this setter, because the DataMember sits
                    // on the property and not on the field.
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        /// <summary>
        /// 门店简称
        /// 
        /// </summary>
        [DataMember(Name = "SHOPTRADE")]
        public string SHOPTRADE
        {
            get { return _SHOPTRADE; }
            set
            {
                // String != compares characters ordinally. So "Shop" and "shop" differ and the new
                // one is stored, and an empty string is not equal to null, so it is written over a
                // null field.
                if (_SHOPTRADE != value)
                {
                    _SHOPTRADE = value;

                }
            }
        }

        /// <summary>
        /// 门店名称
        /// 
        /// </summary>
        [DataMember(Name = "SHOPNAME")]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                // No trimming or length check is applied. A value with extra spaces compares
                // unequal to the stored one and is kept exactly as given.
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;

                }
            }
        }

        /// <summary>
        /// 门店简称
        /// 
        /// </summary>
        [DataMember(Name = "SHOPSHORTNAME")]
        public string SHOPSHORTNAME
        {
            get { return _SHOPSHORTNAME; }
            set
            {
                // Separate from SHOPTRADE even though both carry the same summary. Setting one
                // never changes the other.
                if (_SHOPSHORTNAME != value)
                {
                    _SHOPSHORTNAME = value;

                }
            }
        }

        /// <summary>
        /// 是否有效位
        /// 0：无效
        /// 1：有效
        /// </summary>
        [DataMember(Name = "ISVALID")]
        public int? ISVALID
        {
            get { return _ISVALID; }
            set
            {
                // Any int is accepted, not only the documented 0 and 1. Null is a third state, so
                // a test of ISVALID == 1 is false for both null and 0.
                if (_ISVALID != value)
                {
                    _ISVALID = value;
                }
            }
        }

        /// <summary>
        /// 服务规划门店序号
        /// 
        /// </summary>
        [DataMember(Name = "SERVERPARTSHOP_INDEX")]
        public decimal? SERVERPARTSHOP_INDEX
        {
            get { return _SERVERPARTSHOP_INDEX; }
            set
            {
                // Decimal equality ignores trailing zeros. With 1.0m stored, setting 1.00m
                // compares equal, so the field keeps 1.0m and ToString still yields "1.0", not
                // "1.00".
                if (_SERVERPARTSHOP_INDEX != value)
                {
                    _SERVERPARTSHOP_INDEX = value;
                }
            }
        }

        /// <summary>
        /// 法人姓名
        /// 
        /// </summary>
        [DataMember(Name = "TOPPERSON")]
        public string TOPPERSON
        {
            get { return _TOPPERSON; }
            set
            {
                if (_TOPPERSON != value)
                {
                    _TOPPERSON = value;

                }
            }
        }

        /// <summary>
        /// 法人电话
        /// 
        /// </summary>
        [DataMember(Name = "TOPPERSON_MOBILE")]
        public string TOPPERSON_MOBILE
        {
            get { return _TOPPERSON_MOBILE; }
            set
            {
                // Phone numbers are kept as text, so a leading zero or plus sign survives. No
                // format is checked.
                if (_TOPPERSON_MOBILE != value)
                {
                    _TOPPERSON_MOBILE = value;

                }
            }
        }

        /// <summary>
        /// 联系人姓名
        /// 
        /// </summary>
        [DataMember(Name = "LINKMAN")]
        public string LINKMAN
        {
            get { return _LINKMAN; }
            set
            {
                if (_LINKMAN != value)
                {
                    _LINKMAN = value;

                }
            }
        }

        /// <summary>
        /// 联系人电话
        /// 
        /// </summary>
        [DataMember(Name = "LINKMAN_MOBILE")]
        public string LINKMAN_MOBILE
        {
            get { return _LINKMAN_MOBILE; }
            set
            {
                if (_LINKMAN_MOBILE != value)
                {
                    // Stored as given. Nothing ties it to LINKMAN or to the legal-person phone
                    // above.
                    _LINKMAN_MOBILE = value;

                }
            }
        }

        /// <summary>
        /// This property has no summary. The explicit Name fixes the serialized key, so renaming
        /// the C# property would not change the data format. The same holds for every DataMember in
        /// this class.
        /// </summary>
        [DataMember(Name = "SERVERPART_ID")]
        public int? SERVERPART_ID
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

        [DataMember(Name = "SHOPREGION")]
        public int? SHOPREGION
        {
            get { return _SHOPREGION; }
            set
            {
                // The same lifted-null guard as SERVERPARTSHOP_ID. A new value of 0 over null is
                // treated as a change.
                if (_SHOPREGION != value)
                {
                    _SHOPREGION = value;
                }
            }
        }

        /// <summary>
        /// 仓库类型
        /// 
        /// </summary>
        [DataMember(Name = "STOREHOUSE_TYPE")]
        public short? STOREHOUSE_TYPE
        {
            get { return _STOREHOUSE_TYPE; }
            set
            {
                // The range of short? is −32768 to 32767. C# callers must cast wider ints
                // explicitly, and an unchecked cast of 40000 wraps to −25536 before reaching this
                // setter.
                if (_STOREHOUSE_TYPE != value)
                {
                    _STOREHOUSE_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 统一管理类型
        /// 
        /// </summary>
        [DataMember(Name = "UNIFORMMANAGE_TYPE")]
        public short? UNIFORMMANAGE_TYPE
        {
            get { return _UNIFORMMANAGE_TYPE; }
            set
            {
                if (_UNIFORMMANAGE_TYPE != value)
                {
                    _UNIFORMMANAGE_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 审计上传状态
        /// 
        /// </summary>
        [DataMember(Name = "AUDIT_UPLOADSTATE")]
        public short? AUDIT_UPLOADSTATE
        {
            get { return _AUDIT_UPLOADSTATE; }
            set
            {
                // Audit and revenue upload states are independent short? values. Setting one never
                // touches the other.
                if (_AUDIT_UPLOADSTATE != value)
                {
                    _AUDIT_UPLOADSTATE = value;
                }
            }
        }

        /// <summary>
        /// 税务上传状态
        /// 
        /// </summary>
        [DataMember(Name = "REVENUE_UPLOADSTATE")]
        public short? REVENUE_UPLOADSTATE
        {
            get { return _REVENUE_UPLOADSTATE; }
            set
            {
                if (_REVENUE_UPLOADSTATE != value)
                {
                    _REVENUE_UPLOADSTATE = value;
                }
            }
        }

        /// <summary>
        /// 销售数量限度值
        /// 
        /// </summary>
        [DataMember(Name = "SALECOUNT_LIMIT")]
        public int? SALECOUNT_LIMIT
        {
            get { return _SALECOUNT_LIMIT; }
            set
            {
                // A null limit and a limit of 0 are distinct stored values. This class attaches no
                // meaning to either.
                if (_SALECOUNT_LIMIT != value)
                {
                    _SALECOUNT_LIMIT = value;
                }
            }
        }

        /// <summary>
        /// 销售金额限度值
        /// 
        /// </summary>
        [DataMember(Name = "SALEAMOUNT_LIMIT")]
        public int? SALEAMOUNT_LIMIT
        {
            get { return _SALEAMOUNT_LIMIT; }
            set
            {
                // No sign or range check is applied, so a negative amount limit is stored as
                // given.
                if (_SALEAMOUNT_LIMIT != value)
                {
                    _SALEAMOUNT_LIMIT = value;
                }
            }
        }

        /// <summary>
        /// 门店代码（编号）
        /// 
        /// </summary>
        [DataMember(Name = "SHOPCODE")]
        public string SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                // The code is held as text, so a value like "007" keeps its leading zeros.
                // Comparisons here are ordinal.
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;

                }
            }
        }

        /// <summary>
        /// 提成比例
        /// 
        /// </summary>
        [DataMember(Name = "ROYALTYRATE")]
        public double? ROYALTYRATE
        {
            get { return _ROYALTYRATE; }
            set
            {
                // Double? != treats NaN as unequal to itself, so assigning double.NaN over a
                // stored NaN still writes. The result is the same value. No range is enforced, so
                // negative or infinite rates are kept.
                if (_ROYALTYRATE != value)
                {
                    _ROYALTYRATE = value;
                }
            }
        }

        /// <summary>
        /// 营业单位
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_UNIT")]
        public string BUSINESS_UNIT
        {
            get { return _BUSINESS_UNIT; }
            set
            {
                if (_BUSINESS_UNIT != value)
                {
                    // Free text stored unchanged. Nothing here checks it against OWNERUNIT_NAME or
                    // SELLER_NAME.
                    _BUSINESS_UNIT = value;

                }
            }
        }

        /// <summary>
        /// 统统开业日期
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_DATE")]
        public DateTime? BUSINESS_DATE
        {
            get { return _BUSINESS_DATE; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Setting a Utc value over
                // a Local value with the same ticks is skipped, so the old Kind stays in place.
                if (_BUSINESS_DATE != value)
                {
                    _BUSINESS_DATE = value;
                }
            }
        }

        /// <summary>
        /// 营业执照开始日期
        /// 
        /// </summary>
        [DataMember(Name = "BUS_STARTDATE")]
        public string BUS_STARTDATE
        {
            get { return _BUS_STARTDATE; }
            set
            {
                // Unlike BUSINESS_ENDDATE, which is a DateTime?, this start date is text and is
                // never parsed here. Comparing the two needs a parse by the caller, and two
                // spellings of the same day count as a change.
                if (_BUS_STARTDATE != value)
                {
                    _BUS_STARTDATE = value;

                }
            }
        }

        /// <summary>
        /// 营业面积（单位平方米）
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESSAREA")]
        public double? BUSINESSAREA
        {
            get { return _BUSINESSAREA; }
            set
            {
                // Area is a double, so 0.1 + 0.2 does not exactly equal a stored 0.3. The guard
                // treats that as a change and writes the new value.
                if (_BUSINESSAREA != value)
                {
                    _BUSINESSAREA = value;
                }
            }
        }

        /// <summary>
        /// 数据结算账套
        /// 
        /// </summary>
        [DataMember(Name = "SETTLINGACCOUNTS")]
        public short? SETTLINGACCOUNTS
        {
            get { return _SETTLINGACCOUNTS; }
            set
            {
                if (_SETTLINGACCOUNTS != value)
                {
                    // Raw short? with no mapping in this class. Any value in the short range is
                    // stored.
                    _SETTLINGACCOUNTS = value;
                }
            }
        }

        [DataMember(Name = "SELLER_ID")]
        public int? SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                // SELLER_ID and SELLER_NAME are set separately. Changing the id leaves the name
                // untouched, so callers update both.
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }

        /// <summary>
        /// 统计的统统的统统类型
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_TYPE")]
        public short? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                // The business codes that follow are raw short? numbers with no enum or range
                // check. They are the type, state, region, nature, statistic type and brand, and
                // this class gives the numbers no meaning.
                if (_BUSINESS_TYPE != value)
                {
                    _BUSINESS_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 统统状态
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_STATE")]
        public short? BUSINESS_STATE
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
        /// 统统区域
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_REGION")]
        public short? BUSINESS_REGION
        {
            get { return _BUSINESS_REGION; }
            set
            {
                if (_BUSINESS_REGION != value)
                {
                    // Stored apart from SHOPREGION, which is an int?. A value here never updates
                    // that member.
                    _BUSINESS_REGION = value;
                }
            }
        }

        /// <summary>
        /// 统统性质
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_NATURE")]
        public short? BUSINESS_NATURE
        {
            get { return _BUSINESS_NATURE; }
            set
            {
                if (_BUSINESS_NATURE != value)
                {
                    _BUSINESS_NATURE = value;
                }
            }
        }

        /// <summary>
        /// 统统统统统型
        /// 
        /// </summary>
        [DataMember(Name = "STATISTIC_TYPE")]
        public short? STATISTIC_TYPE
        {
            get { return _STATISTIC_TYPE; }
            set
            {
                if (_STATISTIC_TYPE != value)
                {
                    // Differs from STATISTICS_TYPE below, which is a string. The two are separate
                    // members with separate keys on the wire.
                    _STATISTIC_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 营业执照结束日期
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_ENDDATE")]
        public DateTime? BUSINESS_ENDDATE
        {
            get { return _BUSINESS_ENDDATE; }
            set
            {
                // This is a full DateTime, so any time of day is kept. Two values on the same day
                // with different times compare unequal and the new one is written.
                if (_BUSINESS_ENDDATE != value)
                {
                    _BUSINESS_ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// 固定价规划单ID
        /// 
        /// </summary>
        [DataMember(Name = "REGISTERCOMPACT_ID")]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                // Paired with REGISTERCOMPACT_NAME by name only. Nothing keeps the id and the name
                // in step.
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }

        /// <summary>
        /// 服务规划名称
        /// 
        /// </summary>
        [DataMember(Name = "SERVERPART_NAME")]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;

                }
            }
        }

        /// <summary>
        /// 统统统统
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_BRAND")]
        public short? BUSINESS_BRAND
        {
            get { return _BUSINESS_BRAND; }
            set
            {
                if (_BUSINESS_BRAND != value)
                {
                    // A numeric short? code. BRAND_NAME holds a text name separately and is not
                    // derived from it.
                    _BUSINESS_BRAND = value;
                }
            }
        }

        /// <summary>
        /// 统统简称
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_TRADE")]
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

        /// <summary>
        /// 统统统统统型 来源于数据统统统统 待确认是否使用
        /// 
        /// </summary>
        [DataMember(Name = "STATISTICS_TYPE")]
        public string STATISTICS_TYPE
        {
            get { return _STATISTICS_TYPE; }
            set
            {
                if (_STATISTICS_TYPE != value)
                {
                    // A string that shares a near name with the short? STATISTIC_TYPE. Their
                    // DataMember names keep them apart on the wire.
                    _STATISTICS_TYPE = value;

                }
            }
        }

        /// <summary>
        /// 门店负责人id
        /// 
        /// </summary>
        [DataMember(Name = "STAFF_ID")]
        public double? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                // The id is a double?, so whole numbers are exact only up to 2^53
                // (9007199254740992). An int compared with it widens to double without a cast.
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }

        /// <summary>
        /// 门店负责人姓名
        /// 
        /// </summary>
        [DataMember(Name = "STAFF_NAME")]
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
        /// 操作日期
        /// 
        /// </summary>
        [DataMember(Name = "OPERATE_DATE")]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    // Not stamped by this class. It stays null unless a caller or the incoming
                    // data supplies a time.
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        /// 备注
        /// 
        /// </summary>
        [DataMember(Name = "SERVERPARTSHOP_DESC")]
        public string SERVERPARTSHOP_DESC
        {
            get { return _SERVERPARTSHOP_DESC; }
            set
            {
                if (_SERVERPARTSHOP_DESC != value)
                {
                    // Free text with no length limit here. Line breaks and any characters are kept
                    // as given.
                    _SERVERPARTSHOP_DESC = value;

                }
            }
        }

        /// <summary>
        /// This property has no summary. It is serialized as SELLER_NAME and is independent of
        /// SELLER_ID.
        /// </summary>
        [DataMember(Name = "SELLER_NAME")]
        public string SELLER_NAME
        {
            get { return _SELLER_NAME; }
            set
            {
                if (_SELLER_NAME != value)
                {
                    _SELLER_NAME = value;

                }
            }
        }

        /// <summary>
        /// 纳税人识别号
        /// 
        /// </summary>
        [DataMember(Name = "TAXPAYER_IDENTIFYCODE")]
        public string TAXPAYER_IDENTIFYCODE
        {
            get { return _TAXPAYER_IDENTIFYCODE; }
            set
            {
                if (_TAXPAYER_IDENTIFYCODE != value)
                {
                    // Stored as text with no format or check-digit validation.
                    _TAXPAYER_IDENTIFYCODE = value;

                }
            }
        }

        /// <summary>
        /// 开户行
        /// 
        /// </summary>
        [DataMember(Name = "BANK_NAME")]
        public string BANK_NAME
        {
            get { return _BANK_NAME; }
            set
            {
                if (_BANK_NAME != value)
                {
                    _BANK_NAME = value;

                }
            }
        }

        /// <summary>
        /// 账号
        /// 
        /// </summary>
        [DataMember(Name = "BANK_ACCOUNT")]
        public string BANK_ACCOUNT
        {
            get { return _BANK_ACCOUNT; }
            set
            {
                if (_BANK_ACCOUNT != value)
                {
                    // Kept as text, so leading zeros and digit runs longer than a long can hold
                    // are preserved intact.
                    _BANK_ACCOUNT = value;

                }
            }
        }

        /// <summary>
        /// 填报单
        /// 
        /// </summary>
        [DataMember(Name = "REGISTERCOMPACT_NAME")]
        public string REGISTERCOMPACT_NAME
        {
            get { return _REGISTERCOMPACT_NAME; }
            set
            {
                if (_REGISTERCOMPACT_NAME != value)
                {
                    // Not derived from REGISTERCOMPACT_ID. Each must be set by the caller or by
                    // incoming data.
                    _REGISTERCOMPACT_NAME = value;

                }
            }
        }

        /// <summary>
        /// 简称
        /// 
        /// </summary>
        [DataMember(Name = "BUSINESS_TRADENAME")]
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
        /// 品牌
        /// 
        /// </summary>
        [DataMember(Name = "BRAND_NAME")]
        public string BRAND_NAME
        {
            get { return _BRAND_NAME; }
            set
            {
                if (_BRAND_NAME != value)
                {
                    // Independent of the numeric BUSINESS_BRAND. Setting one never changes the
                    // other.
                    _BRAND_NAME = value;

                }
            }
        }

        /// <summary>
        /// 服务规划代码
        /// 
        /// </summary>
        [DataMember(Name = "SERVERPART_CODE")]
        public string SERVERPART_CODE
        {
            get { return _SERVERPART_CODE; }
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;

                }
            }
        }

        /// <summary>
        /// 批发账套
        /// 0：不参加
        /// 1：参加
        ///  
        /// </summary>
        [DataMember(Name = "RECORD_DISCOUNT")]
        public short? RECORD_DISCOUNT
        {
            get { return _RECORD_DISCOUNT; }
            set
            {
                if (_RECORD_DISCOUNT != value)
                {
                    // Any short is accepted, not only the documented 0 and 1. Null is a third
                    // state distinct from 0.
                    _RECORD_DISCOUNT = value;
                }
            }
        }

        /// <summary>
        /// This property has no summary. OWNERUNIT_ID and OWNERUNIT_NAME are independent members
        /// with no link enforced.
        /// </summary>
        [DataMember(Name = "OWNERUNIT_ID")]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        [DataMember(Name = "OWNERUNIT_NAME")]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;

                }
            }
        }

        /// <summary>
        /// 进销存账套
        /// 1：参套
        /// 0：不参套
        /// 
        /// </summary>
        [DataMember(Name = "REVENUE_INCLUDE")]
        public short? REVENUE_INCLUDE
        {
            get { return _REVENUE_INCLUDE; }
            set
            {
                if (_REVENUE_INCLUDE != value)
                {
                    // Any short value is stored. The documented 1 and 0 are not checked.
                    _REVENUE_INCLUDE = value;
                }
            }
        }

        /// <summary>
        /// 统统转账套
        /// 0：连锁
        /// 1：单体
        /// 
        /// </summary>
        [DataMember(Name = "TRANSFER_TYPE")]
        public short? TRANSFER_TYPE
        {
            get { return _TRANSFER_TYPE; }
            set
            {
                if (_TRANSFER_TYPE != value)
                {
                    // Only 0 and 1 are documented, but other short values pass through unchanged.
                    _TRANSFER_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 采购审批状态
        /// 0：审批
        /// 1：不审批
        /// 
        /// </summary>
        [DataMember(Name = "APPROVAL_TYPE")]
        public short? APPROVAL_TYPE
        {
            get { return _APPROVAL_TYPE; }
            set
            {
                if (_APPROVAL_TYPE != value)
                {
                    // The documented values are 0 = 审批 and 1 = 不审批. A test for 1 therefore selects
                    // the no-approval case, the reverse of ISVALID, where 1 is the "on" value.
                    _APPROVAL_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 统销账套
        /// 0：不参套
        /// 1：老统统统套
        /// 2：新统统统套
        /// 
        /// </summary>
        [DataMember(Name = "INSALES_TYPE")]
        public short? INSALES_TYPE
        {
            get { return _INSALES_TYPE; }
            set
            {
                if (_INSALES_TYPE != value)
                {
                    // Three codes are documented (0, 1 and 2), but any short value is stored, and
                    // null differs from 0.
                    _INSALES_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 省
        /// 370000
        /// </summary>
        [DataMember(Name = "PROVINCE_CODE")]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    // Any int is stored. No check limits the code to the value shown in the
                    // summary.
                    _PROVINCE_CODE = value;
                }
            }
        }

        /// <summary>
        /// This property has no summary. It carries a multi-id string that this class never splits
        /// or validates.
        /// </summary>
        [DataMember(Name = "SERVERPARTSHOP_IDS")]
        public string SERVERPARTSHOP_IDS
        {
            get { return _SERVERPARTSHOP_IDS; }
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;

                }
            }
        }

        [DataMember(Name = "SERVERPART_IDS")]
        public string SERVERPART_IDS
        {
            get { return _SERVERPART_IDS; }
            set
            {
                // The same guard as every other setter. With no constructor or field initializers,
                // each instance starts with this and every other member null.
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;

                }
            }
        }

    }
}
