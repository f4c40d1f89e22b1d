/*
 * Stores one detail row: identifiers, three quantity figures, material name, barcode and type, a
 * description, an operation date and two average prices. Every value is nullable and null until
 * set. Several single numeric IDs have string companions (CHECKDETAIL_IDS, RAWMATERIAL_IDS,
 * RAWMATERIAL_TYPEIDS), which the class never fills, parses or checks. Each public property is a
 * data-contract member named after itself, and each setter writes only when the new value differs,
 * with no other effect.
 */
using System;
using System.Web;
using System.Dynamic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Runtime.Serialization;         
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// DataContract makes serialization opt-in, so only the DataMember-marked properties below are
    /// read or written, not the backing fields.
    /// </summary>
    [DataContract]
    public class CHECKDETAILModel
    {
        		/// <summary>
		///主表id
		///</summary>
        private System.Nullable<System.Int32> _CHECKDETAIL_ID = null;
        /// <summary>
        /// With no Order set, DataContractSerializer writes members ordinally by name:
        /// CHECKDETAIL_DESC, CHECKDETAIL_ID, CHECKDETAIL_IDS, then CHECKRAWMATERIAL_ID, because D
        /// sorts before R.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> CHECKDETAIL_ID
        {
            get{return this._CHECKDETAIL_ID;}
            set{
                if(this._CHECKDETAIL_ID!=value)
                {
                    this._CHECKDETAIL_ID=value;
                }
            }
        }

        /// <summary>
        ///主表ids
        ///</summary>
        private System.String _CHECKDETAIL_IDS;
        [DataMemberAttribute()]
        public System.String CHECKDETAIL_IDS
        {
            get { return this._CHECKDETAIL_IDS; }
            set
            {
                if (this._CHECKDETAIL_IDS != value)
                {
                    this._CHECKDETAIL_IDS = value;
                }
            }
        }

        /// <summary>
        ///盘点原材料ID
        ///</summary>
        private System.Nullable<System.Int32> _CHECKRAWMATERIAL_ID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> CHECKRAWMATERIAL_ID
        {
            get{return this._CHECKRAWMATERIAL_ID;}
            set{
                if(this._CHECKRAWMATERIAL_ID!=value)
                {
                    this._CHECKRAWMATERIAL_ID=value;
                }
            }
        }
        
        		/// <summary>
		///原材料ID
		///</summary>
        private System.Nullable<System.Int32> _RAWMATERIAL_ID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> RAWMATERIAL_ID
        {
            get{return this._RAWMATERIAL_ID;}
            set{
                if(this._RAWMATERIAL_ID!=value)
                {
                    this._RAWMATERIAL_ID=value;
                }
            }
        }

        /// <summary>
        ///原材料ID
        ///</summary>
        private System.String _RAWMATERIAL_IDS;
        /// <summary>
        /// RAWMATERIAL_IDS is a string kept apart from RAWMATERIAL_ID. Setting the ID to 12 leaves
        /// this string null unless a caller sets it as well.
        /// </summary>
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_IDS
        {
            get { return this._RAWMATERIAL_IDS; }
            set
            {
                if (this._RAWMATERIAL_IDS != value)
                {
                    this._RAWMATERIAL_IDS = value;
                }
            }
        }

        /// <summary>
        ///盘盈数量
        ///</summary>
        private System.Nullable<System.Double> _OVERPLUSCOUNT = null;
        /// <summary>
        /// OVERPLUSCOUNT, CUROVERPLUSCOUNT and RAWMATERIAL_TOTALCOUNT are independent stores. No
        /// sum or difference between them is kept here, so any relationship callers rely on has to
        /// be maintained by them.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Double> OVERPLUSCOUNT
        {
            get{return this._OVERPLUSCOUNT;}
            set{
                // The double? guard follows IEEE equality: -0.0 over 0.0 is skipped as equal, and
                // NaN is stored again on every write because NaN never equals itself.
                if(this._OVERPLUSCOUNT!=value)
                {
                    this._OVERPLUSCOUNT=value;
                }
            }
        }
        
        		/// <summary>
		///当前盘盈数
		///</summary>
        private System.Nullable<System.Double> _CUROVERPLUSCOUNT = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> CUROVERPLUSCOUNT
        {
            get{return this._CUROVERPLUSCOUNT;}
            set{
                if(this._CUROVERPLUSCOUNT!=value)
                {
                    this._CUROVERPLUSCOUNT=value;
                }
            }
        }
        
        		/// <summary>
		///原材料数量
		///</summary>
        private System.Nullable<System.Double> _RAWMATERIAL_TOTALCOUNT = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> RAWMATERIAL_TOTALCOUNT
        {
            get{return this._RAWMATERIAL_TOTALCOUNT;}
            set{
                if(this._RAWMATERIAL_TOTALCOUNT!=value)
                {
                    this._RAWMATERIAL_TOTALCOUNT=value;
                }
            }
        }
        
        		/// <summary>
		///原材料名称
		///</summary>
        private System.String _RAWMATERIAL_NAME;
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_NAME
        {
            get{return this._RAWMATERIAL_NAME;}
            set{
                if(this._RAWMATERIAL_NAME!=value)
                {
                    this._RAWMATERIAL_NAME=value;
                }
            }
        }
        
        		/// <summary>
		///原材料条码
		///</summary>
        private System.String _RAWMATERIAL_BARCODE;
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_BARCODE
        {
            get{return this._RAWMATERIAL_BARCODE;}
            set{
                if(this._RAWMATERIAL_BARCODE!=value)
                {
                    this._RAWMATERIAL_BARCODE=value;
                }
            }
        }
        
        		/// <summary>
		///原材料类型
		///</summary>
        private System.Nullable<System.Int32> _RAWMATERIAL_TYPEID = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> RAWMATERIAL_TYPEID
        {
            get{return this._RAWMATERIAL_TYPEID;}
            set{
                if(this._RAWMATERIAL_TYPEID!=value)
                {
                    this._RAWMATERIAL_TYPEID=value;
                }
            }
        }
        
        		/// <summary>
		///原材料类型ids
		///</summary>
        private System.String _RAWMATERIAL_TYPEIDS;
        /// <summary>
        /// A free string beside the numeric RAWMATERIAL_TYPEID. The class does not split, check or
        /// sync it, so the two can disagree.
        /// </summary>
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_TYPEIDS
        {
            get{return this._RAWMATERIAL_TYPEIDS;}
            set{
                if(this._RAWMATERIAL_TYPEIDS!=value)
                {
                    this._RAWMATERIAL_TYPEIDS=value;
                }
            }
        }

        /// <summary>
        ///描述
        ///</summary>
        private System.String _CHECKDETAIL_DESC;
        [DataMemberAttribute()]
        public System.String CHECKDETAIL_DESC
        {
            get { return this._CHECKDETAIL_DESC; }
            set
            {
                if (this._CHECKDETAIL_DESC != value)
                {
                    this._CHECKDETAIL_DESC = value;
                }
            }
        }

        /// <summary>
        ///盘点日期
        ///</summary>
        private System.DateTime? _OPERATE_DATE;
        /// <summary>
        /// DateTime equality ignores Kind, so the setter skips a new value that has the same ticks
        /// as the stored one but a different Kind, and the stored Kind stays.
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime? OPERATE_DATE
        {
            get { return this._OPERATE_DATE; }
            set
            {
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
        ///含税原均价
        ///</summary>
        private System.Nullable<System.Double> _STOCK_TAXPRICE = null;
        /// <summary>
        /// The tax-inclusive and tax-exclusive averages are two separate doubles with no rate
        /// linking them. Any pair, such as 10 and 11.3 in either order, is accepted, and binary
        /// rounding applies to both.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Double> STOCK_TAXPRICE
        {
            get { return this._STOCK_TAXPRICE; }
            set
            {
                if (this._STOCK_TAXPRICE != value)
                {
                    this._STOCK_TAXPRICE = value;
                }
            }
        }

        /// <summary>
        ///不含税均价
        ///</summary>
        private System.Nullable<System.Double> _STOCK_PRICE = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> STOCK_PRICE
        {
            get { return this._STOCK_PRICE; }
            set
            {
                if (this._STOCK_PRICE != value)
                {
                    this._STOCK_PRICE = value;
                }
            }
        }
    }
}
