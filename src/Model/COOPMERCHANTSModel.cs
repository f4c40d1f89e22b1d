/*
 * Holds one cooperating-merchant record as a plain data-contract object. Each private field backs
 * one public property, and every setter writes the field only when the incoming value differs;
 * with no notification or other side effect, a read always returns the last value set. The class
 * has no methods and no validation, so paired ID and name members such as OWNERUNIT_ID and
 * OWNERUNIT_NAME are set independently. The DataContract and DataMember attributes put every
 * public property, including the auto-implemented BrandList, into the serialized contract, while
 * the private fields are reached only through those properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// COOP_MERCHANTS:合作商户信息表
    /// </summary>
    [DataContract]
    public class COOPMERCHANTSModel
    {
        /// <summary>
        /// Primary key, nullable so an unassigned key reads as null rather than 0, which lets
        /// callers tell an unset key from a real value of 0.
        /// </summary>
        private int? _COOPMERCHANTS_ID;
        /// <summary>
        /// Holds another record's COOPMERCHANTS_ID according to its summary, so merchant records
        /// can be chained into a parent and child hierarchy.
        /// </summary>
        private int? _COOPMERCHANTS_PID;
        private int? _OWNERUNIT_ID;
        /// <summary>
        /// Copy of the unit name that goes with OWNERUNIT_ID; the two are assigned separately and
        /// nothing in this class keeps them in step.
        /// </summary>
        private string _OWNERUNIT_NAME;
        private int? _PROVINCE_CODE;
        /// <summary>
        /// Nature code kept as a nullable int; the meaning of each number is not defined in this
        /// class.
        /// </summary>
        private int? _COOPMERCHANTS_NATURE;
        /// <summary>
        /// Category value for a multi-select field held in one string, so a single value may carry
        /// several selections; its format is left to the code that fills it.
        /// </summary>
        private string _COOPMERCHANTS_TYPE;
        private string _COOPMERCHANTS_CODE;
        private string _COOPMERCHANTS_NAME;
        private string _COOPMERCHANTS_EN;
        /// <summary>
        /// Unified credit code stored as a string, so letters and leading zeros are kept as
        /// entered.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        /// <summary>
        /// Account holder name, bank name and account number; the account is a string, so long
        /// digit runs are not turned into numbers or lose leading zeros.
        /// </summary>
        private string _COOPMERCHANTS_DRAWER;
        private string _BANK_NAME;
        private string _BANK_ACCOUNT;
        /// <summary>
        /// Merchant-level contact and phone numbers, separate from the store contact held in
        /// LINKER_NAME and LINKER_MOBILEPHONE below.
        /// </summary>
        private string _COOPMERCHANTS_LINKMAN;
        private string _COOPMERCHANTS_TELEPHONE;
        private string _COOPMERCHANTS_MOBILEPHONE;
        private string _LINKER_NAME;
        private string _LINKER_MOBILEPHONE;
        private string _COOPMERCHANTS_ADDRESS;
        /// <summary>
        /// Agency brand type ID, with its display name in MERCHANTTYPE_NAME; like the other ID and
        /// name pairs, the two are set independently.
        /// </summary>
        private int? _MERCHANTTYPE_ID;
        private string _MERCHANTTYPE_NAME;
        /// <summary>
        /// Brand held as a single string, separate from the structured BrandList at the end of the
        /// class, which is null until a caller assigns a list.
        /// </summary>
        private string _COOPMERCHANTS_BRAND;
        /// <summary>
        /// State as a nullable int, whereas the linker and customer type models use short for their
        /// states.
        /// </summary>
        private int? _COOPMERCHANTS_STATE;
        /// <summary>
        /// Operator ID, operator name and time of the last change; the class never sets them
        /// itself, so OPERATE_DATE stays null unless a caller assigns it.
        /// </summary>
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// Free-text remark; like every string member here it may be null.
        /// </summary>
        private string _COOPMERCHANTS_DESC;
        /// <summary>
        /// 主键
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_ID { get => _COOPMERCHANTS_ID; set { if (_COOPMERCHANTS_ID != value) _COOPMERCHANTS_ID = value; } }
        /// <summary>
        /// 上级合作商户ID
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_PID { get => _COOPMERCHANTS_PID; set { if (_COOPMERCHANTS_PID != value) _COOPMERCHANTS_PID = value; } }
        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID { get => _OWNERUNIT_ID; set { if (_OWNERUNIT_ID != value) _OWNERUNIT_ID = value; } }
        /// <summary>
        /// 机构名称
        /// </summary>
        [DataMember]
        public string OWNERUNIT_NAME { get => _OWNERUNIT_NAME; set { if (_OWNERUNIT_NAME != value) _OWNERUNIT_NAME = value; } }
        /// <summary>
        /// 省代码
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE { get => _PROVINCE_CODE; set { if (_PROVINCE_CODE != value) _PROVINCE_CODE = value; } }
        /// <summary>
        /// 商户性质
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_NATURE { get => _COOPMERCHANTS_NATURE; set { if (_COOPMERCHANTS_NATURE != value) _COOPMERCHANTS_NATURE = value; } }
        /// <summary>
        /// 商户类别（多选框）
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_TYPE { get => _COOPMERCHANTS_TYPE; set { if (_COOPMERCHANTS_TYPE != value) _COOPMERCHANTS_TYPE = value; } }
        /// <summary>
        /// 商户代码
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_CODE { get => _COOPMERCHANTS_CODE; set { if (_COOPMERCHANTS_CODE != value) _COOPMERCHANTS_CODE = value; } }
        /// <summary>
        /// 商户名称
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_NAME { get => _COOPMERCHANTS_NAME; set { if (_COOPMERCHANTS_NAME != value) _COOPMERCHANTS_NAME = value; } }
        /// <summary>
        /// 商户英文名称
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_EN { get => _COOPMERCHANTS_EN; set { if (_COOPMERCHANTS_EN != value) _COOPMERCHANTS_EN = value; } }
        /// <summary>
        /// 统一信用代码
        /// </summary>
        [DataMember]
        public string TAXPAYER_IDENTIFYCODE { get => _TAXPAYER_IDENTIFYCODE; set { if (_TAXPAYER_IDENTIFYCODE != value) _TAXPAYER_IDENTIFYCODE = value; } }
        /// <summary>
        /// 开户户名
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_DRAWER { get => _COOPMERCHANTS_DRAWER; set { if (_COOPMERCHANTS_DRAWER != value) _COOPMERCHANTS_DRAWER = value; } }
        /// <summary>
        /// 开户银行
        /// </summary>
        [DataMember]
        public string BANK_NAME { get => _BANK_NAME; set { if (_BANK_NAME != value) _BANK_NAME = value; } }
        /// <summary>
        /// 银行账号
        /// </summary>
        [DataMember]
        public string BANK_ACCOUNT { get => _BANK_ACCOUNT; set { if (_BANK_ACCOUNT != value) _BANK_ACCOUNT = value; } }
        /// <summary>
        /// 商户联系人
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_LINKMAN { get => _COOPMERCHANTS_LINKMAN; set { if (_COOPMERCHANTS_LINKMAN != value) _COOPMERCHANTS_LINKMAN = value; } }
        /// <summary>
        /// 固定电话
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_TELEPHONE { get => _COOPMERCHANTS_TELEPHONE; set { if (_COOPMERCHANTS_TELEPHONE != value) _COOPMERCHANTS_TELEPHONE = value; } }
        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_MOBILEPHONE { get => _COOPMERCHANTS_MOBILEPHONE; set { if (_COOPMERCHANTS_MOBILEPHONE != value) _COOPMERCHANTS_MOBILEPHONE = value; } }
        /// <summary>
        /// 门店联系人
        /// </summary>
        [DataMember]
        public string LINKER_NAME { get => _LINKER_NAME; set { if (_LINKER_NAME != value) _LINKER_NAME = value; } }
        /// <summary>
        /// 门店联系人手机号
        /// </summary>
        [DataMember]
        public string LINKER_MOBILEPHONE { get => _LINKER_MOBILEPHONE; set { if (_LINKER_MOBILEPHONE != value) _LINKER_MOBILEPHONE = value; } }
        /// <summary>
        /// 注册地址
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_ADDRESS { get => _COOPMERCHANTS_ADDRESS; set { if (_COOPMERCHANTS_ADDRESS != value) _COOPMERCHANTS_ADDRESS = value; } }
        /// <summary>
        /// 代理品牌类型
        /// </summary>
        [DataMember]
        public int? MERCHANTTYPE_ID { get => _MERCHANTTYPE_ID; set { if (_MERCHANTTYPE_ID != value) _MERCHANTTYPE_ID = value; } }
        /// <summary>
        /// 代理品牌类型名称
        /// </summary>
        [DataMember]
        public string MERCHANTTYPE_NAME { get => _MERCHANTTYPE_NAME; set { if (_MERCHANTTYPE_NAME != value) _MERCHANTTYPE_NAME = value; } }
        /// <summary>
        /// 代理品牌
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_BRAND { get => _COOPMERCHANTS_BRAND; set { if (_COOPMERCHANTS_BRAND != value) _COOPMERCHANTS_BRAND = value; } }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_STATE { get => _COOPMERCHANTS_STATE; set { if (_COOPMERCHANTS_STATE != value) _COOPMERCHANTS_STATE = value; } }
        /// <summary>
        /// 操作员ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID { get => _STAFF_ID; set { if (_STAFF_ID != value) _STAFF_ID = value; } }
        /// <summary>
        /// 操作人名称
        /// </summary>
        [DataMember]
        public string STAFF_NAME { get => _STAFF_NAME; set { if (_STAFF_NAME != value) _STAFF_NAME = value; } }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE { get => _OPERATE_DATE; set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; } }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_DESC { get => _COOPMERCHANTS_DESC; set { if (_COOPMERCHANTS_DESC != value) _COOPMERCHANTS_DESC = value; } }

        /// <summary>
        /// 品牌
        /// </summary>
        [DataMember]
        public List<CommonTypeModel> BrandList { get; set; }
    }
}
