/*
 * Carries one contract's data as a flat set of strings and nullable doubles for data contract
 * serialization. Each value sits in a private backing field and is exposed through a property
 * marked [DataMember]. DataContractSerializer writes and reads those properties, not the private
 * fields behind them. No property parses, converts or validates its value, so dates, state codes
 * and phone numbers stay exactly as the caller supplied them, and amounts stay null until set.
 * Properties can be set in any order, and no property reads another.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 合同同步数据类
    /// </summary>
    [DataContract]
    public class ContractSynModel
    {
        /// <summary>
        /// 合同类型
        /// </summary>
        private string _COMPACT_TYPE;
        /// <summary>
        /// No Name is given to [DataMember], so the property name is the serialized element name.
        /// Renaming COMPACT_TYPE therefore changes the wire name, and a peer that still uses the
        /// old name would no longer receive the value.
        /// </summary>
        [DataMember]
        public string COMPACT_TYPE
        {
            get { return _COMPACT_TYPE; }
            set
            {
                // String != compares content, not reference, so an equal string is skipped. The
                // setter raises no notification and does nothing else, and null is stored like any
                // other value.
                if (this._COMPACT_TYPE != value)
                {
                    this._COMPACT_TYPE = value;
                }
            }
        }
        /// <summary>
        /// 合同名称
        /// </summary>
        private string _COMPACT_NAME;

        /// <summary>
        /// No Order is set on any [DataMember], so DataContractSerializer emits the members in
        /// alphabetical order, not in the order they are declared here.
        /// </summary>
        [DataMember]
        public string COMPACT_NAME
        {
            get { return _COMPACT_NAME; }
            set
            {
                if (this._COMPACT_NAME != value)
                {
                    this._COMPACT_NAME = value;
                }
            }
        }
        /// <summary>
        /// 合同编号
        /// </summary>
        private string _COMPACT_CODE;
        /// <summary>
        /// Nothing here enforces uniqueness, so two instances may carry the same COMPACT_CODE.
        /// </summary>
        [DataMember]
        public string COMPACT_CODE
        {
            get { return _COMPACT_CODE; }
            set
            {
                if (this._COMPACT_CODE != value)
                {
                    this._COMPACT_CODE = value;
                }
            }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        private string _ORGANIZER_TEL;
        /// <summary>
        /// The phone number is kept as raw text with no format or length check, so leading zeros
        /// and a plus sign survive unchanged.
        /// </summary>
        [DataMember]
        public string ORGANIZER_TEL
        {
            get { return _ORGANIZER_TEL; }
            set
            {
                if (this._ORGANIZER_TEL != value)
                {
                    this._ORGANIZER_TEL = value;
                }
            }
        }
        /// <summary>
        /// 甲方
        /// </summary>
        private string _FIRSTPART_NAME;
        /// <summary>
        /// The first party's name, mobile and contact are three independent properties. The class
        /// does not require them to be set together, so any of them may be null while the others
        /// hold values.
        /// </summary>
        [DataMember]
        public string FIRSTPART_NAME
        {
            get { return _FIRSTPART_NAME; }
            set
            {
                if (this._FIRSTPART_NAME != value)
                {
                    this._FIRSTPART_NAME = value;
                }
            }
        }
        private string _FIRSTPART_MOBILE;
        [DataMember]
        public string FIRSTPART_MOBILE
        {
            get { return _FIRSTPART_MOBILE; }
            set
            {
                if (this._FIRSTPART_MOBILE != value)
                {
                    this._FIRSTPART_MOBILE = value;
                }
            }
        }
        private string _FIRSTPART_LINKMAN;
        [DataMember]
        public string FIRSTPART_LINKMAN
        {
            get { return _FIRSTPART_LINKMAN; }
            set
            {
                if (this._FIRSTPART_LINKMAN != value)
                {
                    this._FIRSTPART_LINKMAN = value;
                }
            }
        }
        /// <summary>
        /// 乙方
        /// </summary>
        private string _SECONDPART_NAME;
        /// <summary>
        /// The second party follows the same three-property pattern as the first: each of its
        /// values is set and kept separately.
        /// </summary>
        [DataMember]
        public string SECONDPART_NAME
        {
            get { return _SECONDPART_NAME; }
            set
            {
                if (this._SECONDPART_NAME != value)
                {
                    this._SECONDPART_NAME = value;
                }
            }
        }
        private string _SECONDPART_MOBILE;
        [DataMember]
        public string SECONDPART_MOBILE
        {
            get { return _SECONDPART_MOBILE; }
            set
            {
                if (this._SECONDPART_MOBILE != value)
                {
                    this._SECONDPART_MOBILE = value;
                }
            }
        }
        private string _SECONDPART_LINKMAN;
        [DataMember]
        public string SECONDPART_LINKMAN
        {
            get { return _SECONDPART_LINKMAN; }
            set
            {
                if (this._SECONDPART_LINKMAN != value)
                {
                    this._SECONDPART_LINKMAN = value;
                }
            }
        }
        /// <summary>
        /// 丙方
        /// </summary>
        private string _THREEPART_NAME;
        /// <summary>
        /// If the third party is unused, its three values stay null. Because EmitDefaultValue keeps
        /// its default of true, they are still serialized as nil elements rather than omitted.
        /// </summary>
        [DataMember]
        public string THREEPART_NAME
        {
            get { return _THREEPART_NAME; }
            set
            {
                if (this._THREEPART_NAME != value)
                {
                    this._THREEPART_NAME = value;
                }
            }
        }
        private string _THREEPART_MOBILE;
        [DataMember]
        public string THREEPART_MOBILE
        {
            get { return _THREEPART_MOBILE; }
            set
            {
                if (this._THREEPART_MOBILE != value)
                {
                    this._THREEPART_MOBILE = value;
                }
            }
        }
        private string _THREEPART_LINKMAN;
        [DataMember]
        public string THREEPART_LINKMAN
        {
            get { return _THREEPART_LINKMAN; }
            set
            {
                if (this._THREEPART_LINKMAN != value)
                {
                    this._THREEPART_LINKMAN = value;
                }
            }
        }
        /// <summary>
        /// 合同的起始日期
        /// </summary>
        private string _COMPACT_STARTDATE;
        /// <summary>
        /// Contract dates are plain strings: nothing parses them, fixes a format, or checks that
        /// the start precedes the end. Comparing them as text orders correctly only with one
        /// zero-padded, year-first layout; otherwise a month written "3" sorts after "10" because
        /// the character '3' is greater than '1'.
        /// </summary>
        [DataMember]
        public string COMPACT_STARTDATE
        {
            get { return _COMPACT_STARTDATE; }
            set
            {
                if (this._COMPACT_STARTDATE != value)
                {
                    this._COMPACT_STARTDATE = value;
                }
            }
        }
        private string _COMPACT_ENDDATE;
        [DataMember]
        public string COMPACT_ENDDATE
        {
            get { return _COMPACT_ENDDATE; }
            set
            {
                if (this._COMPACT_ENDDATE != value)
                {
                    this._COMPACT_ENDDATE = value;
                }
            }
        }
        /// <summary>
        /// Null here means the amount was not supplied, which is distinct from 0. Because double is
        /// binary floating point, values such as 0.1 are not exact, and summing many amounts can
        /// drift by small fractions.
        /// </summary>
        private double? _COMPACT_AMOUNT;
        [DataMember]
        public double? COMPACT_AMOUNT
        {
            get { return _COMPACT_AMOUNT; }
            set
            {
                // For double?, != is lifted: null != null is false, null != 0 is true, and NaN !=
                // NaN is true. So a NaN is always rewritten, while an equal finite value is
                // skipped.
                if (this._COMPACT_AMOUNT != value)
                {
                    this._COMPACT_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 合同期限
        /// </summary>
        private double? _DURATION;
        /// <summary>
        /// DURATION is stored independently of the start and end dates, so nothing keeps the three
        /// consistent. Its unit is not fixed by this class.
        /// </summary>
        [DataMember]
        public double? DURATION
        {
            get { return _DURATION; }
            set
            {
                if (this._DURATION != value)
                {
                    this._DURATION = value;
                }
            }
        }
        /// <summary>
        /// As with the amount, a null deposit is distinct from a deposit of 0.
        /// </summary>
        private double? _SECURITYDEPOSIT;
        [DataMember]
        public double? SECURITYDEPOSIT
        {
            get { return _SECURITYDEPOSIT; }
            set
            {
                if (this._SECURITYDEPOSIT != value)
                {
                    this._SECURITYDEPOSIT = value;
                }
            }
        }
        /// <summary>
        /// 附件
        /// </summary>
        private string _ATTACHMENT_URL;
        /// <summary>
        /// The attachment value is an unchecked string; it is never parsed or validated as a URI.
        /// </summary>
        [DataMember]
        public string ATTACHMENT_URL
        {
            get { return _ATTACHMENT_URL; }
            set
            {
                if (this._ATTACHMENT_URL != value)
                {
                    this._ATTACHMENT_URL = value;
                }
            }
        }
        /// <summary>
        /// 经营行业
        /// </summary>
        private string _BUSINESS_TRADE;
        /// <summary>
        /// The trade, brand and type are free text with no fixed set of allowed values.
        /// </summary>
        [DataMember]
        public string BUSINESS_TRADE
        {
            get { return _BUSINESS_TRADE; }
            set
            {
                if (this._BUSINESS_TRADE != value)
                {
                    this._BUSINESS_TRADE = value;
                }
            }
        }
        /// <summary>
        /// 经营品牌
        /// </summary>
        private string _BUSINESS_BRAND;
        [DataMember]
        public string BUSINESS_BRAND
        {
            get { return _BUSINESS_BRAND; }
            set
            {
                if (this._BUSINESS_BRAND != value)
                {
                    this._BUSINESS_BRAND = value;
                }
            }
        }
        /// <summary>
        /// 经营类型
        /// </summary>
        private string _BUSINESS_TYPE;
        [DataMember]
        public string BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set
            {
                if (this._BUSINESS_TYPE != value)
                {
                    this._BUSINESS_TYPE = value;
                }
            }
        }
        /// <summary>
        /// 经营面积
        /// </summary>
        private double? _OPERATING_AREA;
        /// <summary>
        /// A null area means the area was not supplied; 0 is a real value. No unit or sign is
        /// enforced.
        /// </summary>
        [DataMember]
        public double? OPERATING_AREA
        {
            get { return _OPERATING_AREA; }
            set
            {
                if (this._OPERATING_AREA != value)
                {
                    this._OPERATING_AREA = value;
                }
            }
        }
        /// <summary>
        /// 经营场所
        /// </summary>
        private string _OPERATING_SITE;
        [DataMember]
        public string OPERATING_SITE
        {
            get { return _OPERATING_SITE; }
            set
            {
                if (this._OPERATING_SITE != value)
                {
                    this._OPERATING_SITE = value;
                }
            }
        }
        /// <summary>
        /// 经营范围
        /// </summary>
        private string _OPERATING_SCOPE;
        [DataMember]
        public string OPERATING_SCOPE
        {
            get { return _OPERATING_SCOPE; }
            set
            {
                if (this._OPERATING_SCOPE != value)
                {
                    this._OPERATING_SCOPE = value;
                }
            }
        }
        /// <summary>
        /// The rent-free and decoration date pairs are strings like the contract dates. Nothing
        /// checks that they fall inside the contract period or that each start precedes its end.
        /// </summary>
        private string _RENTFREE_STARTDATE;
        [DataMember]
        public string RENTFREE_STARTDATE
        {
            get { return _RENTFREE_STARTDATE; }
            set
            {
                if (this._RENTFREE_STARTDATE != value)
                {
                    this._RENTFREE_STARTDATE = value;
                }
            }
        }
        private string _RENTFREE_ENDDATE;
        [DataMember]
        public string RENTFREE_ENDDATE
        {
            get { return _RENTFREE_ENDDATE; }
            set
            {
                if (this._RENTFREE_ENDDATE != value)
                {
                    this._RENTFREE_ENDDATE = value;
                }
            }
        }
        private string _DECORATE_STARTDATE;
        [DataMember]
        public string DECORATE_STARTDATE
        {
            get { return _DECORATE_STARTDATE; }
            set
            {
                if (this._DECORATE_STARTDATE != value)
                {
                    this._DECORATE_STARTDATE = value;
                }
            }
        }
        private string _DECORATE_ENDDATE;
        [DataMember]
        public string DECORATE_ENDDATE
        {
            get { return _DECORATE_ENDDATE; }
            set
            {
                if (this._DECORATE_ENDDATE != value)
                {
                    this._DECORATE_ENDDATE = value;
                }
            }
        }
        /// <summary>
        /// The basis and description properties are free text passed through unchanged.
        /// </summary>
        private string _COMPACT_BASIS;
        [DataMember]
        public string COMPACT_BASIS
        {
            get { return _COMPACT_BASIS; }
            set
            {
                if (this._COMPACT_BASIS != value)
                {
                    this._COMPACT_BASIS = value;
                }
            }
        }
        private string _COMPACT_DPDESC;
        [DataMember]
        public string COMPACT_DPDESC
        {
            get { return _COMPACT_DPDESC; }
            set
            {
                if (this._COMPACT_DPDESC != value)
                {
                    this._COMPACT_DPDESC = value;
                }
            }
        }
        /// <summary>
        /// ERVERPART_NAMES is a single string, and the class gives its content no internal
        /// structure.
        /// </summary>
        private string _ERVERPART_NAMES;
        [DataMember]
        public string ERVERPART_NAMES
        {
            get { return _ERVERPART_NAMES; }
            set
            {
                if (this._ERVERPART_NAMES != value)
                {
                    this._ERVERPART_NAMES = value;
                }
            }
        }
        /// <summary>
        /// 1:同意  2:驳回
        /// </summary>
        private string _APPROVE_STATE;
        /// <summary>
        /// These codes are strings, so callers must compare against "1" and "2", not the integers 1
        /// and 2. Any other text, or null, is stored unchanged because the setter restricts
        /// nothing.
        /// </summary>
        [DataMember]
        public string APPROVE_STATE
        {
            get { return _APPROVE_STATE; }
            set
            {
                if (this._APPROVE_STATE != value)
                {
                    this._APPROVE_STATE = value;
                }
            }
        }
        /// <summary>
        /// 1:新增 2:编辑 3:终止
        /// </summary>
        private string _COMPACT_STATE;
        /// <summary>
        /// Any string is accepted here, so a value outside 1, 2 and 3 is kept as given. Code that
        /// branches on this value should handle unexpected values too.
        /// </summary>
        [DataMember]
        public string COMPACT_STATE
        {
            get { return _COMPACT_STATE; }
            set
            {
                if (this._COMPACT_STATE != value)
                {
                    this._COMPACT_STATE = value;
                }
            }
        }
        /// <summary>
        /// The description is free text, kept separate from the basis and the description fields
        /// above.
        /// </summary>
        private string _COMPACT_DESC;
        [DataMember]
        public string COMPACT_DESC
        {
            get { return _COMPACT_DESC; }
            set
            {
                if (this._COMPACT_DESC != value)
                {
                    this._COMPACT_DESC = value;
                }
            }
        }
        /// <summary>
        /// This class never generates the ID; it stays null until a caller assigns it.
        /// </summary>
        private string _CONTRACT_SYN_ID;
        [DataMember]
        public string CONTRACT_SYN_ID
        {
            get { return _CONTRACT_SYN_ID; }
            set
            {
                if (this._CONTRACT_SYN_ID != value)
                {
                    this._CONTRACT_SYN_ID = value;
                }
            }
        }
        /// <summary>
        /// The operation date is a string, like every other date in this class, with no format
        /// imposed.
        /// </summary>
        private string _OPERATE_DATE;
        [DataMember]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
        }
    }
}
