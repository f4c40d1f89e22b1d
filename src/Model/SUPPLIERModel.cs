/*
 * Holds one supplier record as thirty nullable or string values plus a picture list, all marked
 * for data-contract serialization. Each value sits in a private field behind a property. The
 * setter compares with != and writes only on a difference, and the getter returns the field as
 * stored. No property validates, computes or links to another, so every value starts null and
 * stays exactly as the caller sets it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    #region Model

    /// <summary>
    /// DataContract makes serialization opt-in: only members marked DataMember are written, so the
    /// private backing fields are left out and the properties carry the data. No Name or Order is
    /// set, so each element takes its property's name and DataContractSerializer writes them in
    /// alphabetical order. Renaming a property therefore changes the wire format.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SUPPLIERModel
    {
        //SUPPLIER_ID
        private Nullable<int> _SUPPLIER_ID;
        //SUPPLIER_PID
        private Nullable<int> _SUPPLIER_PID;
        //BUSINESSMAN_ID
        private Nullable<int> _BUSINESSMAN_ID;
        //OWNERUNIT_ID
        private Nullable<int> _OWNERUNIT_ID;
        //OWNERUNIT_NAME
        private string _OWNERUNIT_NAME;
        //PROVINCE_CODE
        private Nullable<int> _PROVINCE_CODE;
        //SUPPLIER_NATURE
        private Nullable<int> _SUPPLIER_NATURE;
        //SUPPLIER_CODE
        private string _SUPPLIER_CODE;
        //SUPPLIER_NAME
        private string _SUPPLIER_NAME;
        //SUPPLIER_TYPE
        private string _SUPPLIER_TYPE;
        //SUPPLIER_EN
        private string _SUPPLIER_EN;
        //TAXPAYER_IDENTIFYCODE
        private string _TAXPAYER_IDENTIFYCODE;
        //SUPPLIER_DRAWER
        private string _SUPPLIER_DRAWER;
        //BANK_NAME
        private string _BANK_NAME;
        //BANK_ACCOUNT
        private string _BANK_ACCOUNT;
        //SUPPLIER_LINKMAN
        private string _SUPPLIER_LINKMAN;
        //SUPPLIER_TELEPHONE
        private string _SUPPLIER_TELEPHONE;
        //SUPPLIER_MOBILEPHONE
        private string _SUPPLIER_MOBILEPHONE;
        //SUPPLIER_FAX
        private string _SUPPLIER_FAX;
        //SUPPLIER_EMAIL
        private string _SUPPLIER_EMAIL;
        //SUPPLIER_ADDRESS
        private string _SUPPLIER_ADDRESS;
        //SUPPLIER_STATE
        private Nullable<short> _SUPPLIER_STATE;
        //STAFF_ID
        private Nullable<int> _STAFF_ID;
        //STAFF_NAME
        private string _STAFF_NAME;
        //OPERATE_DATE
        private Nullable<DateTime> _OPERATE_DATE;
        //SUPPLIER_DESC
        private string _SUPPLIER_DESC;
        //MERCHANTTYPE_ID
        private Nullable<int> _MERCHANTTYPE_ID;
        //MERCHANTTYPE_NAME
        private string _MERCHANTTYPE_NAME;
        //UPLOAD_QUALIFICATION
        private Nullable<int> _UPLOAD_QUALIFICATION;
        //EXPIRED_QUALIFICATION
        private Nullable<int> _EXPIRED_QUALIFICATION;
        /// <summary>
        /// 商家ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> SUPPLIER_ID
        {
            // For int? values the guard gives the same result as a plain assignment, because two
            // equal ints cannot be told apart; it only skips a redundant store.
            set
            {
                // Under lifted comparison, null against null is equal and skips the write. Null
                // against 7 differs, so setting null clears a previously stored ID.
                if (this._SUPPLIER_ID != value)
                {
                    this._SUPPLIER_ID = value;
                }
            }
            // Getters apply no default, so a new instance returns null here until a value is
            // assigned.
            get { return this._SUPPLIER_ID; }
        }
        /// <summary>
        /// 上级公司ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> SUPPLIER_PID
        {
            // The parent value is kept only as a number and no reference between SUPPLIERModel
            // objects exists. Nothing here checks that it differs from SUPPLIER_ID.
            set
            {
                if (this._SUPPLIER_PID != value)
                {
                    this._SUPPLIER_PID = value;
                }
            }
            get { return this._SUPPLIER_PID; }
        }
        /// <summary>
        /// 所属公司
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> BUSINESSMAN_ID
        {
            set
            {
                if (this._BUSINESSMAN_ID != value)
                {
                    this._BUSINESSMAN_ID = value;
                }
            }
            get { return this._BUSINESSMAN_ID; }
        }
        /// <summary>
        /// 所属企业
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            // OWNERUNIT_ID and BUSINESSMAN_ID are separate nullable ints and nothing requires
            // either to be set, so a record with both null is accepted.
            set
            {
                if (this._OWNERUNIT_ID != value)
                {
                    this._OWNERUNIT_ID = value;
                }
            }
            get { return this._OWNERUNIT_ID; }
        }
        /// <summary>
        /// OWNERUNIT_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string OWNERUNIT_NAME
        {
            // The name is stored independently of OWNERUNIT_ID. Changing the ID neither updates
            // nor clears it, so both have to be set together to stay consistent.
            set
            {
                if (this._OWNERUNIT_NAME != value)
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
            get { return this._OWNERUNIT_NAME; }
        }
        /// <summary>
        /// 所属部门（省份）
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            // Held as int?, so a code written with leading zeros such as 0370 is stored as 370;
            // any zero padding has to be added when formatting output.
            set
            {
                if (this._PROVINCE_CODE != value)
                {
                    this._PROVINCE_CODE = value;
                }
            }
            get { return this._PROVINCE_CODE; }
        }
        /// <summary>
        /// 商户性质
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> SUPPLIER_NATURE
        {
            // SUPPLIER_NATURE is an int? while SUPPLIER_TYPE is a string, and setting one does not
            // affect the other.
            set
            {
                if (this._SUPPLIER_NATURE != value)
                {
                    this._SUPPLIER_NATURE = value;
                }
            }
            get { return this._SUPPLIER_NATURE; }
        }
        /// <summary>
        /// 商家编码
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_CODE
        {
            set
            {
                // String != compares contents ordinally and case-sensitively. "A01" over "a01" is
                // written, "A01" over an equal "A01" is skipped, and an empty string over null is
                // written because the two differ.
                if (this._SUPPLIER_CODE != value)
                {
                    this._SUPPLIER_CODE = value;
                }
            }
            get { return this._SUPPLIER_CODE; }
        }
        /// <summary>
        /// 商户中文名称
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_NAME
        {
            set
            {
                if (this._SUPPLIER_NAME != value)
                {
                    this._SUPPLIER_NAME = value;
                }
            }
            get { return this._SUPPLIER_NAME; }
        }
        /// <summary>
        /// 商户类型
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_TYPE
        {
            set
            {
                if (this._SUPPLIER_TYPE != value)
                {
                    this._SUPPLIER_TYPE = value;
                }
            }
            get { return this._SUPPLIER_TYPE; }
        }
        /// <summary>
        /// 商户英文名称
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_EN
        {
            set
            {
                if (this._SUPPLIER_EN != value)
                {
                    this._SUPPLIER_EN = value;
                }
            }
            get { return this._SUPPLIER_EN; }
        }
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TAXPAYER_IDENTIFYCODE
        {
            set
            {
                // Stored exactly as given, with no trimming, format or length check, so " 123 "
                // keeps its spaces.
                if (this._TAXPAYER_IDENTIFYCODE != value)
                {
                    this._TAXPAYER_IDENTIFYCODE = value;
                }
            }
            get { return this._TAXPAYER_IDENTIFYCODE; }
        }
        /// <summary>
        /// SUPPLIER_DRAWER
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_DRAWER
        {
            set
            {
                if (this._SUPPLIER_DRAWER != value)
                {
                    this._SUPPLIER_DRAWER = value;
                }
            }
            get { return this._SUPPLIER_DRAWER; }
        }
        /// <summary>
        /// 开户银行
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string BANK_NAME
        {
            // Bank name and account are plain strings, so an account number keeps its leading
            // zeros because it is never converted to a number.
            set
            {
                if (this._BANK_NAME != value)
                {
                    this._BANK_NAME = value;
                }
            }
            get { return this._BANK_NAME; }
        }
        /// <summary>
        /// 开户账号
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string BANK_ACCOUNT
        {
            set
            {
                if (this._BANK_ACCOUNT != value)
                {
                    this._BANK_ACCOUNT = value;
                }
            }
            get { return this._BANK_ACCOUNT; }
        }
        /// <summary>
        /// 对接人
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_LINKMAN
        {
            set
            {
                if (this._SUPPLIER_LINKMAN != value)
                {
                    this._SUPPLIER_LINKMAN = value;
                }
            }
            get { return this._SUPPLIER_LINKMAN; }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_TELEPHONE
        {
            set
            {
                if (this._SUPPLIER_TELEPHONE != value)
                {
                    this._SUPPLIER_TELEPHONE = value;
                }
            }
            get { return this._SUPPLIER_TELEPHONE; }
        }
        /// <summary>
        /// 手机号码
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_MOBILEPHONE
        {
            set
            {
                if (this._SUPPLIER_MOBILEPHONE != value)
                {
                    this._SUPPLIER_MOBILEPHONE = value;
                }
            }
            get { return this._SUPPLIER_MOBILEPHONE; }
        }
        /// <summary>
        /// 传真
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_FAX
        {
            set
            {
                if (this._SUPPLIER_FAX != value)
                {
                    this._SUPPLIER_FAX = value;
                }
            }
            get { return this._SUPPLIER_FAX; }
        }
        /// <summary>
        /// 邮箱
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_EMAIL
        {
            set
            {
                if (this._SUPPLIER_EMAIL != value)
                {
                    this._SUPPLIER_EMAIL = value;
                }
            }
            // No format check happens here; a value such as "abc" is stored as is.
            get { return this._SUPPLIER_EMAIL; }
        }
        /// <summary>
        /// 公司地址
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_ADDRESS
        {
            set
            {
                if (this._SUPPLIER_ADDRESS != value)
                {
                    this._SUPPLIER_ADDRESS = value;
                }
            }
            get { return this._SUPPLIER_ADDRESS; }
        }
        /// <summary>
        /// 状态 0停用 2启用
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<short> SUPPLIER_STATE
        {
            set
            {
                // As a short?, this accepts any value from -32768 to 32767, and nothing restricts
                // it to the two states listed in the summary.
                if (this._SUPPLIER_STATE != value)
                {
                    this._SUPPLIER_STATE = value;
                }
            }
            get { return this._SUPPLIER_STATE; }
        }
        /// <summary>
        /// 对接人ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> STAFF_ID
        {
            set
            {
                // STAFF_ID and STAFF_NAME are separate fields with no link, so updating one leaves
                // the other as it was.
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
            get { return this._STAFF_ID; }
        }
        /// <summary>
        /// 对接人
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get { return this._STAFF_NAME; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            set
            {
                // Nullable DateTime equality compares only Ticks and ignores Kind. Assigning a Utc
                // time with the same ticks as a stored Local time is therefore skipped, and the
                // stored value keeps its Local kind.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            // Returned as stored, with no conversion to local or universal time.
            get { return this._OPERATE_DATE; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SUPPLIER_DESC
        {
            set
            {
                if (this._SUPPLIER_DESC != value)
                {
                    this._SUPPLIER_DESC = value;
                }
            }
            // Returned as stored, so null and an empty string stay distinct.
            get { return this._SUPPLIER_DESC; }
        }
        /// <summary>
        /// MERCHANTTYPE_ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> MERCHANTTYPE_ID
        {
            set
            {
                if (this._MERCHANTTYPE_ID != value)
                {
                    this._MERCHANTTYPE_ID = value;
                }
            }
            get { return this._MERCHANTTYPE_ID; }
        }
        /// <summary>
        /// MERCHANTTYPE_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string MERCHANTTYPE_NAME
        {
            set
            {
                // Like OWNERUNIT_NAME, this name is not derived from MERCHANTTYPE_ID and is not
                // refreshed when the ID changes.
                if (this._MERCHANTTYPE_NAME != value)
                {
                    this._MERCHANTTYPE_NAME = value;
                }
            }
            get { return this._MERCHANTTYPE_NAME; }
        }
        /// <summary>
        /// UPLOAD_QUALIFICATION
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> UPLOAD_QUALIFICATION
        {
            set
            {
                if (this._UPLOAD_QUALIFICATION != value)
                {
                    this._UPLOAD_QUALIFICATION = value;
                }
            }
            get { return this._UPLOAD_QUALIFICATION; }
        }
        /// <summary>
        /// EXPIRED_QUALIFICATION
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> EXPIRED_QUALIFICATION
        {
            set
            {
                // Both qualification counts take any int, including negatives. The class does not
                // compare them or derive one from the other.
                if (this._EXPIRED_QUALIFICATION != value)
                {
                    this._EXPIRED_QUALIFICATION = value;
                }
            }
            get { return this._EXPIRED_QUALIFICATION; }
        }

        /// <summary>
        /// Unlike the other members, ImgList is an auto-property with no initializer and no change
        /// guard, so it is null on a new instance and must be checked before iterating. The getter
        /// returns the same List instance it holds, so adding to the returned list changes this
        /// model's data directly.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<PictureModel> ImgList { set; get; }
        #endregion Model
    }
}
