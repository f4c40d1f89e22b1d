/*
 * Describes one GOODSAUTOTYPE category for data-contract serialization: code, name, status,
 * supplier and seller ids, PID, level, add time, staff details, operate date, description, and a
 * list of TypeAndGoodModel entries. Each scalar property wraps a private backing field. Its setter
 * compares the incoming value with the stored one and assigns only when they differ. Nothing else
 * happens on a change, so the check only skips a redundant write. CommodityList is a plain
 * auto-property and starts null.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// GOODSAUTOTYPEModel:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class GOODSAUTOTYPEModel
    {
        /// <summary>
        /// Every backing field is a nullable value or a string, so a freshly built object reports
        /// null for all of them instead of 0 or MinValue.
        /// </summary>
        private Nullable<int> _GOODSAUTOTYPE_ID;
        private string _GOODSAUTOTYPE_CODE;
        private string _GOODSAUTOTYPE_NAME;
        private Nullable<short> _GOODSAUTOTYPE_STATUS;
        private Nullable<int> _SUPPLIER_ID;
        /// <summary>
        /// SUPPLIER_IDS is a string alongside the single integer SUPPLIER_ID. Nothing here parses
        /// or splits it, so its format is whatever the code that fills it writes.
        /// </summary>
        private string _SUPPLIER_IDS;
        private Nullable<int> _SELLER_ID;
        private Nullable<int> _GOODSAUTOTYPE_PID;
        private Nullable<short> _GOODSAUTOTYPE_LEVEL;
        private Nullable<DateTime> _GOODSAUTOTYPE_ADDTIME;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        private Nullable<DateTime> _OPERATE_DATE;
        private string _GOODSAUTOTYPE_DESC;
         
  
        /// <summary>
        /// Under DataContract only members marked DataMember are serialized, so the private fields
        /// travel only through these properties and their guarded setters.
        /// </summary>
        [DataMember]
        public Nullable<int> GOODSAUTOTYPE_ID
        {
            set
            {
                // Nullable != compares HasValue first and then the values: null against 5 differs
                // and is written, 5 against 5 is equal and skipped, and null against null is equal
                // and skipped.
                if (_GOODSAUTOTYPE_ID != value)
                {
                    _GOODSAUTOTYPE_ID = value;
                }
            }
            get { return _GOODSAUTOTYPE_ID; }
        }
        [DataMember]
        public string GOODSAUTOTYPE_CODE
        {
            set
            {
                // String != compares contents ordinally, not references, so assigning an equal
                // string over the stored one is skipped. A null against any non-null string counts
                // as different and is written.
                if (_GOODSAUTOTYPE_CODE != value)
                {
                    _GOODSAUTOTYPE_CODE = value;
                }
            }
            get { return _GOODSAUTOTYPE_CODE; }
        }
        [DataMember]
        public string GOODSAUTOTYPE_NAME
        {
            set
            {
                if (_GOODSAUTOTYPE_NAME != value)
                {
                    _GOODSAUTOTYPE_NAME = value;
                }
            }
            get { return _GOODSAUTOTYPE_NAME; }
        }
        [DataMember]
        public Nullable<short> GOODSAUTOTYPE_STATUS
        {
            set
            {
                // The short? comparison is lifted the same way, so replacing a stored 1 with 1 is
                // skipped and replacing it with null is written.
                if (_GOODSAUTOTYPE_STATUS != value)
                {
                    _GOODSAUTOTYPE_STATUS = value;
                }
            }
            get { return _GOODSAUTOTYPE_STATUS; }
        }
        [DataMember]
        public Nullable<int> SUPPLIER_ID
        {
            set
            {
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
                }
            }
            get { return _SUPPLIER_ID; }
        }
        [DataMember]
        public string SUPPLIER_IDS
        {
            set
            {
                if (_SUPPLIER_IDS != value)
                {
                    _SUPPLIER_IDS = value;
                }
            }
            get { return _SUPPLIER_IDS; }
        }
        [DataMember]
        public Nullable<int> SELLER_ID
        {
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
            get { return _SELLER_ID; }
        }
        [DataMember]
        public Nullable<int> GOODSAUTOTYPE_PID
        {
            set
            {
                if (_GOODSAUTOTYPE_PID != value)
                {
                    _GOODSAUTOTYPE_PID = value;
                }
            }
            get { return _GOODSAUTOTYPE_PID; }
        }
        [DataMember]
        public Nullable<short> GOODSAUTOTYPE_LEVEL
        {
            set
            {
                // Same guarded write for the level: equal values, or null over null, leave the
                // field untouched.
                if (_GOODSAUTOTYPE_LEVEL != value)
                {
                    _GOODSAUTOTYPE_LEVEL = value;
                }
            }
            get { return _GOODSAUTOTYPE_LEVEL; }
        }
        [DataMember]
        public Nullable<DateTime> GOODSAUTOTYPE_ADDTIME
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a Utc value with the same
                // ticks as a stored Local value counts as equal and is skipped. The stored Kind
                // survives.
                if (_GOODSAUTOTYPE_ADDTIME != value)
                {
                    _GOODSAUTOTYPE_ADDTIME = value;
                }
            }
            get { return _GOODSAUTOTYPE_ADDTIME; }
        }
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
            get { return _STAFF_ID; }
        }
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
            get { return _STAFF_NAME; }
        }
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            set
            {
                // Same tick-only comparison as GOODSAUTOTYPE_ADDTIME, so a date differing only in
                // Kind does not replace the stored one.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string GOODSAUTOTYPE_DESC
        {
            set
            {
                if (_GOODSAUTOTYPE_DESC != value)
                {
                    _GOODSAUTOTYPE_DESC = value;
                }
            }
            get { return _GOODSAUTOTYPE_DESC; }
        }
        /// <summary>
        /// 分类商品
        /// </summary>
        [DataMember]
        public List<TypeAndGoodModel> CommodityList { get; set; }

    }
}
