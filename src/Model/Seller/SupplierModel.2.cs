using HZQR.Common;
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// 供应商对象实体
    /// </summary>
    [DataContract(Name = "T_SUPPLIER")]
    [DBTable("T_SUPPLIER")]
    public class SUPPLIERModel : IDataTableAdapter
    {
        /// <summary>
        /// 供应商标识【主键自增ID】
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_ID", true, "供应商标识", NullForUpdate.NotToUpdate, null, true)]
        public int? SUPPLIER_ID { get; set; }

        /// <summary>
        /// 供应商标识数组
        /// </summary>
        [DataMember]
        [DBIgnore]
        public string SUPPLIER_IDS { get; set; }

        /// <summary>
        /// 商户信息标识
        /// </summary>
        [DataMember]
        [DBColumn("SELLER_ID", false, "商户信息标识", NullForUpdate.NotToUpdate, null, true)]
        public int? SELLER_ID { get; set; }

        /// <summary>
        /// 供应商名（显示名称，启用后不允许修改）
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_NAME", false, "供应商名（显示名称）")]
        public string SUPPLIER_NAME { get; set; }

        /// <summary>
        /// 供应商编码【供应商编码，启用后不允许修改】
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_CODE", false, "供应商编码")]
        public string SUPPLIER_CODE { get; set; }

        /// <summary>
        /// 供应商性质
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_NATURE", false, "供应商性质")]
        public int? SUPPLIER_NATURE { get; set; }

        /// <summary>
        /// 英文名称
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_EN", false, "英文名称")]
        public string SUPPLIER_EN { get; set; }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        [DataMember]
        [DBColumn("TAXPAYER_IDENTIFYCODE", false, "纳税人识别号")]
        public string TAXPAYER_IDENTIFYCODE { get; set; }

        /// <summary>
        /// 开票人
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_DRAWER", false, "开票人")]
        public string SUPPLIER_DRAWER { get; set; }

        /// <summary>
        /// 开户行
        /// </summary>
        [DataMember]
        [DBColumn("BANK_NAME", false, "开户行")]
        public string BANK_NAME { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        [DataMember]
        [DBColumn("BANK_ACCOUNT", false, "账号")]
        public string BANK_ACCOUNT { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_TEL", false, "联系电话")]
        public string SUPPLIER_TEL { get; set; }

        /// <summary>
        /// 移动电话
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_MOBILE", false, "移动电话")]
        public string SUPPLIER_MOBILE { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_PERSON", false, "联系人")]
        public string SUPPLIER_PERSON { get; set; }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_MAIL", false, "电子邮箱")]
        public string SUPPLIER_MAIL { get; set; }

        /// <summary>
        /// 上级主管
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_TOPPERSON", false, "上级主管")]
        public string SUPPLIER_TOPPERSON { get; set; }

        /// <summary>
        /// 上级电话
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_TOPMOBILE", false, "上级电话")]
        public string SUPPLIER_TOPMOBILE { get; set; }

        /// <summary>
        /// 公司地址
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_ADDRESS", false, "公司地址")]
        public string SUPPLIER_ADDRESS { get; set; }

        /// <summary>
        /// 供应商类型
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_TYPE", false, "供应商类型")]
        public int? SUPPLIER_TYPE { get; set; }

        /// <summary>
        /// 配送方式
        /// </summary>
        [DataMember]
        [DBColumn("DELIVER_TYPE", false, "配送方式")]
        public int? DELIVER_TYPE { get; set; }

        /// <summary>
        /// 上架天数
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_DAY", false, "上架天数")]
        public int? SUPPLIER_DAY { get; set; }

        /// <summary>
        /// 供应商是否启用（1启用，0禁用）
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_VALID", false, "供应商是否启用（1启用，0禁用）")]
        public short? SUPPLIER_VALID { get; set; }

        /// <summary>
        /// 员工id
        /// </summary>
        [DataMember]
        [DBColumn("STAFF_ID", false, "员工id")]
        public int? STAFF_ID { get; set; }

        /// <summary>
        /// 员工姓名
        /// </summary>
        [DataMember]
        [DBColumn("STAFF_NAME", false, "员工姓名")]
        public string STAFF_NAME { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        [DataMember]
        [DBColumn("OPERATE_DATE", false, "创建日期", NullForUpdate.NotToUpdate)]
        public DateTime? OPERATE_DATE { get; set; }

        /// <summary>
        /// 供应商备注
        /// </summary>
        [DataMember]
        [DBColumn("SUPPLIER_DESC", false, "供应商备注")]
        public string SUPPLIER_DESC { get; set; }
    }
}
