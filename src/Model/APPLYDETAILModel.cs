/*
 * Holds one detail row as a flat set of nullable values: numeric IDs, material name, code and
 * barcode, a unit and quantity figures, tax-inclusive and tax-exclusive prices, a price range, a
 * supplier and a description. No member computes or validates anything. Each property stores what
 * it is given and starts as null until a caller or a deserializer fills it. The class is a data
 * contract, so each public property is serialized under its own name and the backing fields are
 * not serialized directly. Properties can be set in any order.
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
    /// Because the class carries DataContract, DataContractSerializer and Json.NET both switch to
    /// opt-in mode: only members marked DataMember are read or written, so a new property added
    /// without that attribute is left out of every payload.
    /// </summary>
    [DataContract]
    public class APPLYDETAILModel
    {
        		/// <summary>
		///主表id
		///</summary>
        private System.Nullable<System.Int32> _APPLYDETAIL_ID = null;
        /// <summary>
        /// DataMember has no Name or Order, so the serialized key is the property name itself;
        /// renaming APPLYDETAIL_ID changes the payload, and peers still using the old key would no
        /// longer bind to it.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> APPLYDETAIL_ID
        {
            get{return this._APPLYDETAIL_ID;}
            set{
                // The guard uses the lifted != for int?: null against null counts as equal and
                // skips the write, while null against 5 differs and stores 5. Skipping only avoids
                // a redundant assignment and raises nothing, so the result matches a plain setter.
                if(this._APPLYDETAIL_ID!=value)
                {
                    this._APPLYDETAIL_ID=value;
                }
            }
        }
        
        		/// <summary>
		///采购计划单ID
		///</summary>
        private System.Nullable<System.Int32> _SENDRECPROINST_ID = null;
        /// <summary>
        /// The explicit null initializer equals the default for int?. DataContractSerializer builds
        /// objects without running field initializers, so a member missing from the payload is null
        /// either way.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> SENDRECPROINST_ID
        {
            get{return this._SENDRECPROINST_ID;}
            set{
                if(this._SENDRECPROINST_ID!=value)
                {
                    this._SENDRECPROINST_ID=value;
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
		///原材料名称
		///</summary>
        private System.String _RAWMATERIAL_NAME;
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_NAME
        {
            get{return this._RAWMATERIAL_NAME;}
            set{
                // String != compares content, not reference. Assigning a new "ABC" over an
                // existing "ABC" is skipped, but assigning "" over null is stored, so empty and
                // missing stay distinct.
                if(this._RAWMATERIAL_NAME!=value)
                {
                    this._RAWMATERIAL_NAME=value;
                }
            }
        }
        
        		/// <summary>
		///原材料代码
		///</summary>
        private System.String _RAWMATERIAL_CODE;
        [DataMemberAttribute()]
        public System.String RAWMATERIAL_CODE
        {
            get{return this._RAWMATERIAL_CODE;}
            set{
                if(this._RAWMATERIAL_CODE!=value)
                {
                    this._RAWMATERIAL_CODE=value;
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
		///拆分单位
		///</summary>
        private System.Nullable<System.Int16> _OPERATE_UNIT = null;
        /// <summary>
        /// Stored as short?, so it only holds -32768 to 32767; an incoming value such as 40000
        /// cannot be represented and makes deserialization fail.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int16> OPERATE_UNIT
        {
            get{return this._OPERATE_UNIT;}
            set{
                if(this._OPERATE_UNIT!=value)
                {
                    this._OPERATE_UNIT=value;
                }
            }
        }
        
        		/// <summary>
		///单位包含数量
		///</summary>
        private System.Nullable<System.Int32> _UNIT_COUNT = null;
        /// <summary>
        /// UNIT_COUNT is an int while OPERATE_COUNT and TOTAL_COUNT are doubles, and the class
        /// never relates them. A product such as 3 units of 12 giving 36 has to be computed and
        /// stored by the caller.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> UNIT_COUNT
        {
            get{return this._UNIT_COUNT;}
            set{
                if(this._UNIT_COUNT!=value)
                {
                    this._UNIT_COUNT=value;
                }
            }
        }
        
        		/// <summary>
		///合计总数
		///</summary>
        private System.Nullable<System.Double> _OPERATE_COUNT = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> OPERATE_COUNT
        {
            get{return this._OPERATE_COUNT;}
            set{
                // For double?, the guard follows IEEE rules. 0.0 and -0.0 compare equal, so
                // writing -0.0 over 0.0 keeps 0.0. NaN never equals itself, so writing NaN always
                // stores it again.
                if(this._OPERATE_COUNT!=value)
                {
                    this._OPERATE_COUNT=value;
                }
            }
        }
        
        		/// <summary>
		///剩余量
		///</summary>
        private System.Nullable<System.Double> _TOTAL_COUNT = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> TOTAL_COUNT
        {
            get{return this._TOTAL_COUNT;}
            set{
                if(this._TOTAL_COUNT!=value)
                {
                    this._TOTAL_COUNT=value;
                }
            }
        }
        
        		/// <summary>
		///采购含税价格
		///</summary>
        private System.Nullable<System.Double> _PURCHASE_TAXPRICE = null;
        /// <summary>
        /// Prices are binary doubles, not decimals, so 0.1 + 0.2 yields 0.30000000000000004. Exact
        /// equality checks or long sums over these values can be off by tiny amounts.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Double> PURCHASE_TAXPRICE
        {
            get{return this._PURCHASE_TAXPRICE;}
            set{
                if(this._PURCHASE_TAXPRICE!=value)
                {
                    this._PURCHASE_TAXPRICE=value;
                }
            }
        }
        
        		/// <summary>
		///采购不含税价格
		///</summary>
        private System.Nullable<System.Double> _PURCHASE_PRICE = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> PURCHASE_PRICE
        {
            get{return this._PURCHASE_PRICE;}
            set{
                if(this._PURCHASE_PRICE!=value)
                {
                    this._PURCHASE_PRICE=value;
                }
            }
        }
        
        		/// <summary>
		///含税总价
		///</summary>
        private System.Nullable<System.Double> _TOTAL_TAXPRICE = null;
        /// <summary>
        /// Both totals are stored independently, and nothing checks them against the unit prices or
        /// the count. A caller that changes PURCHASE_TAXPRICE or OPERATE_COUNT has to update the
        /// totals itself.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Double> TOTAL_TAXPRICE
        {
            get{return this._TOTAL_TAXPRICE;}
            set{
                if(this._TOTAL_TAXPRICE!=value)
                {
                    this._TOTAL_TAXPRICE=value;
                }
            }
        }
        
        		/// <summary>
		///不含税总价
		///</summary>
        private System.Nullable<System.Double> _TOTAL_PRICE = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> TOTAL_PRICE
        {
            get{return this._TOTAL_PRICE;}
            set{
                if(this._TOTAL_PRICE!=value)
                {
                    this._TOTAL_PRICE=value;
                }
            }
        }
        
        		/// <summary>
		///限价最高价
		///</summary>
        private System.Nullable<System.Double> _RAWMATERIAL_MAXPRICE = null;
        /// <summary>
        /// The maximum and minimum are not checked against each other or against the purchase
        /// prices. A maximum below the minimum, or a price outside the range, is accepted as given.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Double> RAWMATERIAL_MAXPRICE
        {
            get{return this._RAWMATERIAL_MAXPRICE;}
            set{
                if(this._RAWMATERIAL_MAXPRICE!=value)
                {
                    this._RAWMATERIAL_MAXPRICE=value;
                }
            }
        }
        
        		/// <summary>
		///限价最低价
		///</summary>
        private System.Nullable<System.Double> _RAWMATERIAL_MINPRICE = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> RAWMATERIAL_MINPRICE
        {
            get{return this._RAWMATERIAL_MINPRICE;}
            set{
                if(this._RAWMATERIAL_MINPRICE!=value)
                {
                    this._RAWMATERIAL_MINPRICE=value;
                }
            }
        }
        
        		/// <summary>
		///计税价格
		///</summary>
        private System.Nullable<System.Double> _DUTY_PARAGRAPH = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Double> DUTY_PARAGRAPH
        {
            get{return this._DUTY_PARAGRAPH;}
            set{
                if(this._DUTY_PARAGRAPH!=value)
                {
                    this._DUTY_PARAGRAPH=value;
                }
            }
        }
        
        		/// <summary>
		///物料流类型
		///</summary>
        private System.Nullable<System.Int32> _MATERIALFLOW = null;
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> MATERIALFLOW
        {
            get{return this._MATERIALFLOW;}
            set{
                if(this._MATERIALFLOW!=value)
                {
                    this._MATERIALFLOW=value;
                }
            }
        }
        
        		/// <summary>
		///供应商
		///</summary>
        private System.Nullable<System.Int32> _SUPPLIER_ID = null;
        /// <summary>
        /// SUPPLIER_ID and SUPPLIER_NAME are separate stores with no link between them. Setting one
        /// leaves the other unchanged, so they can disagree.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<System.Int32> SUPPLIER_ID
        {
            get{return this._SUPPLIER_ID;}
            set{
                if(this._SUPPLIER_ID!=value)
                {
                    this._SUPPLIER_ID=value;
                }
            }
        }

        		/// <summary>
		///供应商
		///</summary>
        private System.String _SUPPLIER_NAME = null;
        [DataMemberAttribute()]
        public System.String SUPPLIER_NAME
        {
            get { return this._SUPPLIER_NAME; }
            set
            {
                if (this._SUPPLIER_NAME != value)
                {
                    this._SUPPLIER_NAME = value;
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
            get { return this._RAWMATERIAL_TYPEID; }
            set
            {
                if (this._RAWMATERIAL_TYPEID != value)
                {
                    this._RAWMATERIAL_TYPEID = value;
                }
            }
        }

        /// <summary>
        ///描述
        ///</summary>
        private System.String _APPLYDETAIL_DESC;
        /// <summary>
        /// Although this member is declared last, no Order is set. DataContractSerializer therefore
        /// writes members in ordinal name order, so APPLYDETAIL_DESC comes before APPLYDETAIL_ID,
        /// and both come before DUTY_PARAGRAPH.
        /// </summary>
        [DataMemberAttribute()]
        public System.String APPLYDETAIL_DESC
        {
            get{return this._APPLYDETAIL_DESC;}
            set{
                if(this._APPLYDETAIL_DESC!=value)
                {
                    this._APPLYDETAIL_DESC=value;
                }
            }
        }

    }
}
