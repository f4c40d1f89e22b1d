/*
 * Holds one goods entry of a bid as a data contract: nullable ids for the entry, bid, product,
 * seller, category and supplier, product text fields, an offer and a rate, a result code, a
 * winning price and a nested children list. Each scalar lives in a private field behind a
 * [DataMember] property, so the serializer reads and writes the properties and the fields stay out
 * of the contract. No member is computed from another, so every value is whatever the caller last
 * assigned. No member sets Order or Name, so members serialize under their property names in
 * alphabetical order rather than declaration order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Because the class opts in with [DataContract], only members marked [DataMember] are
    /// serialized, and the private backing fields are left out.
    /// </summary>
    [DataContract]
    public class BIDGOODSModel
    {
        /// <summary>
        /// ID
        /// </summary>
        private Nullable<int> _BID_GOODS_ID;
        [DataMember]
        public Nullable<int> BID_GOODS_ID
        {
            get { return _BID_GOODS_ID; }
            // The setter assigns only when the value differs and raises no event or flag, so the
            // net effect is the same as a plain assignment; setting null over null leaves the
            // field null.
            set
            {
                if (_BID_GOODS_ID != value)
                {
                    _BID_GOODS_ID = value;
                }
            }
        }

        /// <summary>
        /// 报价ID
        /// </summary>
        private Nullable<int> _BID_ID;
        [DataMember]
        public Nullable<int> BID_ID
        {
            get { return _BID_ID; }
            set
            {
                if (_BID_ID != value)
                {
                    _BID_ID = value;
                }
            }
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        private Nullable<int> _SELLERCOMMODITY_ID;
        /// <summary>
        /// Null is a distinct state from 0 here, so callers must check HasValue before reading
        /// .Value or they get an exception on an unset id.
        /// </summary>
        [DataMember]
        public Nullable<int> SELLERCOMMODITY_ID
        {
            get { return _SELLERCOMMODITY_ID; }
            set
            {
                if (_SELLERCOMMODITY_ID != value)
                {
                    _SELLERCOMMODITY_ID = value;
                }
            }
        }

        /// <summary>
        /// 品名
        /// </summary>
        private string _COMMODITY_NAME;
        [DataMember]
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                if (_COMMODITY_NAME != value)
                {
                    _COMMODITY_NAME = value;
                }
            }
        }

        /// <summary>
        /// 商品单位
        /// </summary>
        private string _COMMODITY_UNIT;
        [DataMember]
        public string COMMODITY_UNIT
        {
            get { return _COMMODITY_UNIT; }
            set
            {
                if (_COMMODITY_UNIT != value)
                {
                    _COMMODITY_UNIT = value;
                }
            }
        }

        /// <summary>
        /// 规格
        /// </summary>
        private string _COMMODITY_RULE;
        [DataMember]
        public string COMMODITY_RULE
        {
            get { return _COMMODITY_RULE; }
            set
            {
                if (_COMMODITY_RULE != value)
                {
                    _COMMODITY_RULE = value;
                }
            }
        }

        /// <summary>
        /// 图片URL
        /// </summary>
        private string _IMAGE_URLL;
        [DataMember]
        public string IMAGE_URL
        {
            // The serialized member is named IMAGE_URL after the property, but the value is stored
            // in _IMAGE_URLL, and code inside the class has to use that field name to reach it.
            get { return _IMAGE_URLL; }
            set
            {
                if (_IMAGE_URLL != value)
                {
                    _IMAGE_URLL = value;
                }
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        private string _COMMODITY_DESC;
        [DataMember]
        public string COMMODITY_DESC
        {
            get { return _COMMODITY_DESC; }
            set
            {
                if (_COMMODITY_DESC != value)
                {
                    _COMMODITY_DESC = value;
                }
            }
        }

        /// <summary>
        /// 条码
        /// </summary>
        private string _COMMODITY_BARCODE;
        [DataMember]
        public string COMMODITY_BARCODE
        {
            get { return _COMMODITY_BARCODE; }
            set
            {
                if (_COMMODITY_BARCODE != value)
                {
                    _COMMODITY_BARCODE = value;
                }
            }
        }

        /// <summary>
        /// 商户ID
        /// </summary>
        private Nullable<int> _SELLER_ID;
        [DataMember]
        public Nullable<int> SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                if (_SELLER_ID != value)
                {
                    _SELLER_ID = value;
                }
            }
        }

        /// <summary>
        /// 商品类型ID
        /// </summary>
        private Nullable<int> _SELLERCOMMODITYTYPE_ID;
        [DataMember]
        public Nullable<int> SELLERCOMMODITYTYPE_ID
        {
            get { return _SELLERCOMMODITYTYPE_ID; }
            set
            {
                if (_SELLERCOMMODITYTYPE_ID != value)
                {
                    _SELLERCOMMODITYTYPE_ID = value;
                }
            }
        }

        /// <summary>
        /// 商品类型IDS
        /// </summary>
        private string _SELLERCOMMODITYTYPE_IDS;
        /// <summary>
        /// Holds a plain string that nothing here splits or validates, and it is independent of
        /// SELLERCOMMODITYTYPE_ID, so the two can hold values that do not match.
        /// </summary>
        [DataMember]
        public string SELLERCOMMODITYTYPE_IDS
        {
            get { return _SELLERCOMMODITYTYPE_IDS; }
            set
            {
                if (_SELLERCOMMODITYTYPE_IDS != value)
                {
                    _SELLERCOMMODITYTYPE_IDS = value;
                }
            }
        }

        /// <summary>
        /// 商品类型名称
        /// </summary>
        private string _SELLERCOMMODITYTYPE_NAME;
        [DataMember]
        public string SELLERCOMMODITYTYPE_NAME
        {
            get { return _SELLERCOMMODITYTYPE_NAME; }
            set
            {
                if (_SELLERCOMMODITYTYPE_NAME != value)
                {
                    _SELLERCOMMODITYTYPE_NAME = value;
                }
            }
        }

        /// <summary>
        /// 报价供应商ID
        /// </summary>
        private Nullable<int> _BID_SUPPLIER_ID;
        [DataMember]
        public Nullable<int> BID_SUPPLIER_ID
        {
            get { return _BID_SUPPLIER_ID; }
            set
            {
                if (_BID_SUPPLIER_ID != value)
                {
                    _BID_SUPPLIER_ID = value;
                }
            }
        }

        /// <summary>
        /// 报价
        /// </summary>
        private Nullable<double> _COMMODITY_OFFER;
        [DataMember]
        public Nullable<double> COMMODITY_OFFER
        {
            get { return _COMMODITY_OFFER; }
            set
            {
                // For Nullable<double>, != is true when exactly one side is null or the values
                // differ; NaN never equals itself, so a NaN offer is stored again on every set.
                if (_COMMODITY_OFFER != value)
                {
                    _COMMODITY_OFFER = value;
                }
            }
        }

        /// <summary>
        /// 税率
        /// </summary>
        private Nullable<double> _DUTY_PARAGRAPH;
        [DataMember]
        public Nullable<double> DUTY_PARAGRAPH
        {
            get { return _DUTY_PARAGRAPH; }
            set
            {
                if (_DUTY_PARAGRAPH != value)
                {
                    _DUTY_PARAGRAPH = value;
                }
            }
        }

        /// <summary>
        /// 备用字段
        /// </summary>
        private string _IMAGE_URL_1;
        /// <summary>
        /// Stored separately from IMAGE_URL; setting one never changes the other.
        /// </summary>
        [DataMember]
        public string IMAGE_URL_1
        {
            get { return _IMAGE_URL_1; }
            set
            {
                if (_IMAGE_URL_1 != value)
                {
                    _IMAGE_URL_1 = value;
                }
            }
        }

        /// <summary>
        /// 报价结果 0.未胜标 1.已胜标
        /// </summary>
        private Nullable<int> _BID_RESULT;
        /// <summary>
        /// Not range-checked: any int or null is accepted, so values outside the two documented
        /// codes pass through unchanged.
        /// </summary>
        [DataMember]
        public Nullable<int> BID_RESULT
        {
            get { return _BID_RESULT; }
            set
            {
                if (_BID_RESULT != value)
                {
                    _BID_RESULT = value;
                }
            }
        }

        /// <summary>
        /// 中标价
        /// </summary>
        private Nullable<double> _COMMODITY_OFFER_WIN;
        /// <summary>
        /// Kept apart from COMMODITY_OFFER, and nothing here copies the offer when BID_RESULT
        /// becomes 1, so the caller has to set both.
        /// </summary>
        [DataMember]
        public Nullable<double> COMMODITY_OFFER_WIN
        {
            get { return _COMMODITY_OFFER_WIN; }
            set
            {
                if (_COMMODITY_OFFER_WIN != value)
                {
                    _COMMODITY_OFFER_WIN = value;
                }
            }
        }

        /// <summary>
        /// This auto-property has no initializer, so it is null until assigned, and callers that
        /// iterate it should check for null first. It serializes under the lowercase name children,
        /// and the class shown here sets nothing about BIDSUPPLIERModel.
        /// </summary>
        [DataMember]
        public List<BIDSUPPLIERModel> children { get; set; }

    }
}
