/*
 * Carries a brand record joined with trading figures. The BRAND region repeats most brand fields
 * as nullable or string properties backed by private fields with change-guarded setters, and adds
 * a business-trade code, a settlement-mode code and three decimal amounts. Outside the region sit
 * a non-nullable state value, a merchant name and a list of related records. Nothing computes,
 * validates or links values; each property is set and read on its own, and only [DataMember]
 * properties are serialized under the class's [DataContract].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With no Name or Namespace, the contract uses the class name and the CLR namespace. Members
    /// without an Order are written alphabetically, so reordering properties in source leaves the
    /// wire format unchanged, while renaming one changes it.
    /// </summary>
    [DataContract]
    public class BrandCombineModel
    {
        #region BRAND

        private Nullable<int> _BRAND_ID;
        private Nullable<int> _BRAND_PID;
        private Nullable<int> _BRAND_INDEX;
        private string _BRAND_NAME;
        private Nullable<int> _BRAND_CATEGORY;
        /// <summary>
        /// In BRANDModel, BRAND_INDUSTRY and BRAND_TYPE are Nullable&lt;int&gt;; here both are
        /// strings, so copying between the models needs a conversion. Note that
        /// ((int?)null).ToString() returns "", so a plain ToString copy turns an absent value into
        /// an empty string instead of null.
        /// </summary>
        private string _BRAND_INDUSTRY;
        private string _BUSINESSTRADE_NAME;
        private string _BRAND_TYPE;
        /// <summary>
        /// BRAND_TYPENAME sits beside BRAND_TYPE with no link between them; assigning one leaves
        /// the other unchanged.
        /// </summary>
        private string _BRAND_TYPENAME;
        private string _BRAND_INTRO;
        private Nullable<short> _BRAND_STATE;
        private Nullable<int> _WECHATAPPSIGN_ID;
        private string _WECHATAPPSIGN_NAME;
        private string _WECHATAPP_APPID;
        private Nullable<int> _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private Nullable<int> _PROVINCE_CODE;
        private Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        private Nullable<DateTime> _OPERATE_DATE;
        private string _BRAND_DESC;
        /// <summary>
        /// COMMISSION_RATIO stays text, while the revenue and royalty fields below are decimal; no
        /// arithmetic between them happens in this class.
        /// </summary>
        private string _COMMISSION_RATIO;
        /// <summary>
        /// Both codes are nullable ints that this class stores without decoding, so null means "not
        /// supplied" rather than any particular code.
        /// </summary>
        private Nullable<int> _BUSINESS_TRADE;
        private Nullable<int> _SETTLEMENT_MODES;
        private Nullable<decimal> _REVENUE_AMOUNT;
        private Nullable<decimal> _REVENUE_DAILYAMOUNT;
        private Nullable<decimal> _ROYALTY_PRICE;        

        [DataMember]
        public Nullable<int> BRAND_ID
        {
            get
            {
                return this._BRAND_ID;
            }
            // Lifted Nullable comparison treats null against null, or 7 against 7, as equal and
            // skips the write. With no other effect in the setter, the result matches an
            // unconditional assignment, and each guarded setter in this class works the same way.
            set
            {
                if ((this._BRAND_ID != value))
                {
                    this._BRAND_ID = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_PID
        {
            get
            {
                return this._BRAND_PID;
            }
            set
            {
                if ((this._BRAND_PID != value))
                {
                    this._BRAND_PID = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_INDEX
        {
            get
            {
                return this._BRAND_INDEX;
            }
            set
            {
                if ((this._BRAND_INDEX != value))
                {
                    this._BRAND_INDEX = value;
                }
            }
        }
        [DataMember]
        public string BRAND_NAME
        {
            get
            {
                return this._BRAND_NAME;
            }
            // String != compares text: assigning a new instance with the same characters keeps the
            // old instance. Only different text, or null against non-null, causes a write.
            set
            {
                if ((this._BRAND_NAME != value))
                {
                    this._BRAND_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BRAND_CATEGORY
        {
            get
            {
                return this._BRAND_CATEGORY;
            }
            set
            {
                if ((this._BRAND_CATEGORY != value))
                {
                    this._BRAND_CATEGORY = value;
                }
            }
        }
        [DataMember]
        public string BRAND_INDUSTRY
        {
            get
            {
                return this._BRAND_INDUSTRY;
            }
            set
            {
                if ((this._BRAND_INDUSTRY != value))
                {
                    this._BRAND_INDUSTRY = value;
                }
            }
        }
        [DataMember]
        public string BUSINESSTRADE_NAME
        {
            get
            {
                return this._BUSINESSTRADE_NAME;
            }
            set
            {
                if ((this._BUSINESSTRADE_NAME != value))
                {
                    this._BUSINESSTRADE_NAME = value;
                }
            }
        }
        [DataMember]
        public string BRAND_TYPE
        {
            get
            {
                return this._BRAND_TYPE;
            }
            set
            {
                if ((this._BRAND_TYPE != value))
                {
                    this._BRAND_TYPE = value;
                }
            }
        }
        [DataMember]
        public string BRAND_TYPENAME
        {
            get
            {
                return this._BRAND_TYPENAME;
            }
            set
            {
                if ((this._BRAND_TYPENAME != value))
                {
                    this._BRAND_TYPENAME = value;
                }
            }
        }
        [DataMember]
        public string BRAND_INTRO
        {
            get
            {
                return this._BRAND_INTRO;
            }
            set
            {
                if ((this._BRAND_INTRO != value))
                {
                    this._BRAND_INTRO = value;
                }
            }
        }
        [DataMember]
        public Nullable<short> BRAND_STATE
        {
            get
            {
                return this._BRAND_STATE;
            }
            set
            {
                if ((this._BRAND_STATE != value))
                {
                    this._BRAND_STATE = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> WECHATAPPSIGN_ID
        {
            get
            {
                return this._WECHATAPPSIGN_ID;
            }
            set
            {
                if ((this._WECHATAPPSIGN_ID != value))
                {
                    this._WECHATAPPSIGN_ID = value;
                }
            }
        }
        [DataMember]
        public string WECHATAPPSIGN_NAME
        {
            get
            {
                return this._WECHATAPPSIGN_NAME;
            }
            set
            {
                if ((this._WECHATAPPSIGN_NAME != value))
                {
                    this._WECHATAPPSIGN_NAME = value;
                }
            }
        }
        [DataMember]
        public string WECHATAPP_APPID
        {
            get
            {
                return this._WECHATAPP_APPID;
            }
            set
            {
                if ((this._WECHATAPP_APPID != value))
                {
                    this._WECHATAPP_APPID = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return this._OWNERUNIT_ID;
            }
            set
            {
                if ((this._OWNERUNIT_ID != value))
                {
                    this._OWNERUNIT_ID = value;
                }
            }
        }
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get
            {
                return this._OWNERUNIT_NAME;
            }
            set
            {
                if ((this._OWNERUNIT_NAME != value))
                {
                    this._OWNERUNIT_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return this._PROVINCE_CODE;
            }
            set
            {
                if ((this._PROVINCE_CODE != value))
                {
                    this._PROVINCE_CODE = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return this._STAFF_ID;
            }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }
        [DataMember]
        public string STAFF_NAME
        {
            get
            {
                return this._STAFF_NAME;
            }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }
        [DataMember]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return this._OPERATE_DATE;
            }
            // DateTime equality ignores Kind and compares ticks only. Assigning the same instant
            // with another Kind compares equal, and the stored value keeps its original Kind.
            set
            {
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }
        [DataMember]
        public string BRAND_DESC
        {
            get
            {
                return this._BRAND_DESC;
            }
            set
            {
                if ((this._BRAND_DESC != value))
                {
                    this._BRAND_DESC = value;
                }
            }
        }
        [DataMember]
        public string COMMISSION_RATIO
        {
            get
            {
                return this._COMMISSION_RATIO;
            }
            set
            {
                if ((this._COMMISSION_RATIO != value))
                {
                    this._COMMISSION_RATIO = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> BUSINESS_TRADE
        {
            get
            {
                return this._BUSINESS_TRADE;
            }
            set
            {
                if ((this._BUSINESS_TRADE != value))
                {
                    this._BUSINESS_TRADE = value;
                }
            }
        }
        [DataMember]
        public Nullable<int> SETTLEMENT_MODES
        {
            get
            {
                return this._SETTLEMENT_MODES;
            }
            set
            {
                if ((this._SETTLEMENT_MODES != value))
                {
                    this._SETTLEMENT_MODES = value;
                }
            }
        }

        [DataMember]
        public Nullable<decimal> REVENUE_AMOUNT
        {
            get
            {
                return this._REVENUE_AMOUNT;
            }
            // Decimal equality ignores scale. With 1.0m stored, assigning 1.00m compares equal, so
            // 1.0m is kept and later formats as "1.0", not "1.00". The same applies to
            // REVENUE_DAILYAMOUNT and ROYALTY_PRICE.
            set
            {
                if ((this._REVENUE_AMOUNT != value))
                {
                    this._REVENUE_AMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<decimal> REVENUE_DAILYAMOUNT
        {
            get
            {
                return this._REVENUE_DAILYAMOUNT;
            }
            set
            {
                if ((this._REVENUE_DAILYAMOUNT != value))
                {
                    this._REVENUE_DAILYAMOUNT = value;
                }
            }
        }

        [DataMember]
        public Nullable<decimal> ROYALTY_PRICE
        {
            get
            {
                return this._ROYALTY_PRICE;
            }
            set
            {
                if ((this._ROYALTY_PRICE != value))
                {
                    this._ROYALTY_PRICE = value;
                }
            }
        }         
    
        #endregion

       /// <summary>
       /// Unlike the region's nullable fields, this is a plain int. A new instance holds 0 and the
       /// serializer always writes a number, so "not set" and 0 cannot be told apart. If the member
       /// is missing on input, it stays 0.
       /// </summary>
       [DataMember]
        public int BusinessState { set; get; }

        /// <summary>
        /// An auto-property with no change guard; unlike BRANDModel, this class has no MerchantID
        /// alongside the name.
        /// </summary>
        [DataMember]
        public string MerchantName { set; get; }

         /// <summary>
         /// The list is null until assigned; null serializes as a nil element and an empty list as
         /// an empty element, so iterate only after a null check.
         /// </summary>
         [DataMember]
        public List<CommonModel> ServerpartList { get; set; }

    }
}
