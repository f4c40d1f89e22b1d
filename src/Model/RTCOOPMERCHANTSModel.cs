/*
 * Holds one row of merchant and brand data as a data contract, with each private field backing one
 * [DataMember] property that the data contract serializer reads and writes. The ID, trade, brand
 * and date members are nullable, so a missing value stays null instead of becoming zero. The type
 * keeps no other state and needs no order of calls.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model

{    /// <summary>
    /// 表名：RTCOOPMERCHANTS
    /// 存储合作商户与品牌的对应关系
    /// </summary>
    [DataContract]
    public class RTCOOPMERCHANTSModel
    {
        #region 变量
        /// <summary>
        /// Each field is read and written only through its matching property below, and starts as
        /// null until a setter or the serializer assigns it.
        /// </summary>
        private Nullable<int> _RTCOOPMERCHANTS_ID;
        private Nullable<int> _COOPMERCHANTS_ID;
        private string _COOPMERCHANTS_NAME;
        private Nullable<int> _BUSINESS_TRADE;
        private string _BUSINESSTRADE_NAME;
        private Nullable<int> _BUSINESS_BRAND;
        private string _BRAND_NAME;
        private string _SERVERPART_NAME;
        private string _BRAND_ICO;
        private Nullable<DateTime> _OPERATE_DATE;
        #endregion

        #region 属性

        /// <summary>
        /// A [DataMember] with no Name uses the property name as the serialized member name, so
        /// renaming a property changes the serialized form.
        /// </summary>
        [DataMember]
        public Nullable<int> RTCOOPMERCHANTS_ID
        {
            set
            {
                // The nullable != is lifted: null against null counts as equal and skips the
                // store, while null against 5 counts as unequal and stores 5. The end value is the
                // same either way.
                if (_RTCOOPMERCHANTS_ID != value)
                {
                    _RTCOOPMERCHANTS_ID = value;
                }
            }
            get { return _RTCOOPMERCHANTS_ID; }
        }

        /// <summary>
        /// 商户编号
        /// </summary>
        [DataMember]
        public Nullable<int> COOPMERCHANTS_ID
        {
            set
            {
                if (_COOPMERCHANTS_ID != value)
                {
                    _COOPMERCHANTS_ID = value;
                }
            }
            get { return _COOPMERCHANTS_ID; }
        }

        /// <summary>
        /// 合作商名称
        /// </summary>
        [DataMember]
        public string COOPMERCHANTS_NAME
        {
            set
            {
                // String != compares content, not reference, so an equal string held in a
                // different instance leaves the current instance in place.
                if (_COOPMERCHANTS_NAME != value)
                {
                    _COOPMERCHANTS_NAME = value;
                }
            }
            get { return _COOPMERCHANTS_NAME; }
        }

        /// <summary>
        /// 经营行业
        /// </summary>
        [DataMember]
        public Nullable<int> BUSINESS_TRADE
        {
            set
            {
                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
            get { return _BUSINESS_TRADE; }
        }

        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            set
            {
                if (_BUSINESSTRADE_NAME != value)
                {
                    _BUSINESSTRADE_NAME = value;
                }
            }
            get { return _BUSINESSTRADE_NAME; }
        }

        [DataMember]
        public Nullable<int> BUSINESS_BRAND
        {
            set
            {
                if (_BUSINESS_BRAND != value)
                {
                    _BUSINESS_BRAND = value;
                }
            }
            get { return _BUSINESS_BRAND; }
        }

        [DataMember]
        public string BRAND_NAME
        {
            set
            {
                if (_BRAND_NAME != value)
                {
                    _BRAND_NAME = value;
                }
            }
            get { return _BRAND_NAME; }
        }

        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }

        [DataMember]
        public string BRAND_ICO
        {
            set
            {
                if (_BRAND_ICO != value)
                {
                    _BRAND_ICO = value;
                }
            }
            get { return _BRAND_ICO; }
        }

        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks only, so a new value that differs just in Kind
                // counts as equal and the stored Kind is kept.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }

        #endregion
    }
}
