/*
 * Carries one contact record tied to a cooperating merchant through COOPMERCHANTS_ID, with the
 * contact's own bank details, phones, address and an open or closed state. It follows the merchant
 * model's pattern: nullable backing fields, setters that assign only when the value changes and do
 * nothing else, and a DataMember on every public property, so all of them are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// COOP_MERCHANTS_LINKER:合作商户联系人
    /// </summary>
    [DataContract]
    public class COOPMERCHANTS_LINKERModel
    {
        /// <summary>
        /// Backing fields; COOPMERCHANTS_ID holds the owning merchant's key, so several contact
        /// records can point at the same merchant.
        /// </summary>
        private int? _COOPMERCHANTS_LINKER_ID;
        private int? _COOPMERCHANTS_ID;
        /// <summary>
        /// Bank name, account and holder name are kept per contact, apart from the same-named
        /// fields on the merchant model; nothing here copies values between the two.
        /// </summary>
        private string _BANK_NAME;
        private string _BANK_ACCOUNT;
        private string _COOPMERCHANTS_DRAWER;
        private string _LINKER_NAME;
        private string _LINKER_TELEPHONE;
        private string _LINKER_MOBILEPHONE;
        private string _LINKER_ADDRESS;
        /// <summary>
        /// Flag where 1 means open and 0 closed according to its summary; null means neither was
        /// set, and the setter accepts any other short as well.
        /// </summary>
        private short? _LINKER_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _COOPMERCHANTS_LINKER_DESC;
        /// <summary>
        /// 主键
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_LINKER_ID { get => _COOPMERCHANTS_LINKER_ID; set { if (_COOPMERCHANTS_LINKER_ID != value) _COOPMERCHANTS_LINKER_ID = value; } }
        /// <summary>
        /// 合作商户ID
        /// </summary>
        [DataMember]
        public int? COOPMERCHANTS_ID { get => _COOPMERCHANTS_ID; set { if (_COOPMERCHANTS_ID != value) _COOPMERCHANTS_ID = value; } }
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
        /// 开户户名
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_DRAWER { get => _COOPMERCHANTS_DRAWER; set { if (_COOPMERCHANTS_DRAWER != value) _COOPMERCHANTS_DRAWER = value; } }
        /// <summary>
        /// Contact name; this and the next three contact properties carry no summary, only the
        /// DataMember that puts them in the contract.
        /// </summary>
        [DataMember]
        public string LINKER_NAME { get => _LINKER_NAME; set { if (_LINKER_NAME != value) _LINKER_NAME = value; } }
        /// <summary>
        /// Fixed-line phone kept as a string, so separators and leading zeros survive.
        /// </summary>
        [DataMember]
        public string LINKER_TELEPHONE { get => _LINKER_TELEPHONE; set { if (_LINKER_TELEPHONE != value) _LINKER_TELEPHONE = value; } }
        /// <summary>
        /// Mobile phone, stored apart from the fixed line above.
        /// </summary>
        [DataMember]
        public string LINKER_MOBILEPHONE { get => _LINKER_MOBILEPHONE; set { if (_LINKER_MOBILEPHONE != value) _LINKER_MOBILEPHONE = value; } }
        /// <summary>
        /// Contact address as free text.
        /// </summary>
        [DataMember]
        public string LINKER_ADDRESS { get => _LINKER_ADDRESS; set { if (_LINKER_ADDRESS != value) _LINKER_ADDRESS = value; } }
        /// <summary>
        /// 状态
        ///  1开启 0关闭
        /// </summary>
        [DataMember]
        public short? LINKER_STATE { get => _LINKER_STATE; set { if (_LINKER_STATE != value) _LINKER_STATE = value; } }
        /// <summary>
        /// 操作员ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID { get => _STAFF_ID; set { if (_STAFF_ID != value) _STAFF_ID = value; } }
        /// <summary>
        /// 操作员
        /// </summary>
        [DataMember]
        public string STAFF_NAME { get => _STAFF_NAME; set { if (_STAFF_NAME != value) _STAFF_NAME = value; } }
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE { get => _OPERATE_DATE; set { if (_OPERATE_DATE != value) _OPERATE_DATE = value; } }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_LINKER_DESC { get => _COOPMERCHANTS_LINKER_DESC; set { if (_COOPMERCHANTS_LINKER_DESC != value) _COOPMERCHANTS_LINKER_DESC = value; } }
    }
}
