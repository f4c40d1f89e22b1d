/*
 * Describes a supplier's commodity as a data contract. Each editable attribute (name, unit, spec,
 * prices, duty rate, type name and tax name) is paired with a matching _ORI property holding an
 * earlier value, so both can travel side by side in one message. Nullable ids link the goods to an
 * approval record, a base commodity, a supplier, a warehouse and a service site. Every property is
 * an independent [DataMember] over its own private field. No setter derives, checks or copies a
 * value, so keeping the current and _ORI values consistent is up to the code that fills the
 * object.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///商家商品表
    /// </summary>
    [DataContract]
    public class SUPPLIERGOODSModel
    {
        #region 属性
        /// <summary>
        ///供应商商品编号
        /// </summary>
        private int? _SUPPLIERGOODS_ID;
        /// <summary>
        /// The id is int?, so a new object leaves it null until set, which is distinct from an id
        /// of 0.
        /// </summary>
        [DataMember]
        public int? SUPPLIERGOODS_ID
        {
            get { return _SUPPLIERGOODS_ID; }
            set
            {
                if (_SUPPLIERGOODS_ID != value)
                {
                    _SUPPLIERGOODS_ID = value;
                }
            }
        }

        /// <summary>
		/// 审批单编号
		/// </summary>
        private int? _BUSINESSAPPROVAL_ID;
        /// <summary>
        /// BUSINESSAPPROVAL_ID ties this goods row to an approval record by id only; no approval
        /// object is held here.
        /// </summary>
        [DataMember]
        public int? BUSINESSAPPROVAL_ID
        {
            get { return _BUSINESSAPPROVAL_ID; }
            set
            {
                if (_BUSINESSAPPROVAL_ID != value)
                {
                    _BUSINESSAPPROVAL_ID = value;
                }
            }
        }

        /// <summary>
        /// 所属仓库类型：0总仓库1服务站
        /// WAREHOUSE_TYPE:[0，总仓库][1，服务站][2，服务商][3，网点]
        /// </summary>
		private short? _WAREHOUSE_TYPE;
        /// <summary>
        /// WAREHOUSE_TYPE is short?, so any short value is accepted, including codes beyond those
        /// listed. It is not checked against WAREHOUSE_ID or SERVERPART_ID.
        /// </summary>
        [DataMember]
        public short? WAREHOUSE_TYPE
        {
            get { return _WAREHOUSE_TYPE; }
            set
            {
                if (_WAREHOUSE_TYPE != value)
                {
                    _WAREHOUSE_TYPE = value;
                }
            }
        }

        /// <summary>
		/// 基础商品编号
		/// </summary>
        private int? _COMMODITY_ID;
        /// <summary>
        /// COMMODITY_ID, COMMODITY_CODE and COMMODITY_BARCODE are three separate keys with no link
        /// kept between them, so setting one leaves the others unchanged.
        /// </summary>
        [DataMember]
        public int? COMMODITY_ID
        {
            get { return _COMMODITY_ID; }
            set
            {
                if (_COMMODITY_ID != value)
                {
                    _COMMODITY_ID = value;
                }
            }
        }

        /// <summary>
		/// 商品编号
		/// </summary>
        private string _COMMODITY_CODE;
        /// <summary>
        /// COMMODITY_CODE is a string, so leading zeros and letters are kept as given. The setter's
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        [DataMember]
        public string COMMODITY_CODE
        {
            get { return _COMMODITY_CODE; }
            set
            {
                if (_COMMODITY_CODE != value)
                {
                    _COMMODITY_CODE = value;
                }
            }
        }

        /// <summary>
		/// 商品名称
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
		/// 商品条码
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
		/// 商品单位
		/// </summary>
        private string _COMMODITY_UNIT;
        /// <summary>
        /// COMMODITY_UNIT and COMMODITY_RULE are free text with no trimming, so "box" and "box "
        /// are different values and the second would be stored.
        /// </summary>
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
		/// 商品规格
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
		/// 网点零售价格
		/// </summary>
        private double? _COMMODITY_SELLPRICE;
        /// <summary>
        /// Prices are double?, so the setter compares by exact binary equality. For example, 0.1 +
        /// 0.2 does not equal 0.3 and would be stored as a change. NaN never equals itself, so
        /// assigning NaN always writes the field.
        /// </summary>
        [DataMember]
        public double? COMMODITY_SELLPRICE
        {
            get { return _COMMODITY_SELLPRICE; }
            set
            {
                if (_COMMODITY_SELLPRICE != value)
                {
                    _COMMODITY_SELLPRICE = value;
                }
            }
        }

        /// <summary>
		/// 公司采购价格
		/// </summary>
        private double? _COMMODITY_PURCHASEPRICE;
        /// <summary>
        /// COMMODITY_PURCHASEPRICE is kept apart from the sell price, and no margin or relation
        /// between the two is checked here.
        /// </summary>
        [DataMember]
        public double? COMMODITY_PURCHASEPRICE
        {
            get { return _COMMODITY_PURCHASEPRICE; }
            set
            {
                if (_COMMODITY_PURCHASEPRICE != value)
                {
                    _COMMODITY_PURCHASEPRICE = value;
                }
            }
        }

        /// <summary>
		/// 关税税率
		/// </summary>
        private double? _DUTY_PARAGRAPH;
        /// <summary>
        /// No scaling or range check is applied to DUTY_PARAGRAPH, so 13 and 0.13 are both stored
        /// exactly as given.
        /// </summary>
        [DataMember]
        public double? DUTY_PARAGRAPH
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
		/// 商品类型
		/// </summary>
        private int? _COMMODITYTYPE_ID;
        /// <summary>
        /// COMMODITYTYPE_ID and COMMODITYTYPE_NAME are set separately; the name is not looked up
        /// from the id.
        /// </summary>
        [DataMember]
        public int? COMMODITYTYPE_ID
        {
            get { return _COMMODITYTYPE_ID; }
            set
            {
                if (_COMMODITYTYPE_ID != value)
                {
                    _COMMODITYTYPE_ID = value;
                }
            }
        }

        /// <summary>
		/// 商品类型名称
		/// </summary>
        private string _COMMODITYTYPE_NAME;
        [DataMember]
        public string COMMODITYTYPE_NAME
        {
            get { return _COMMODITYTYPE_NAME; }
            set
            {
                if (_COMMODITYTYPE_NAME != value)
                {
                    _COMMODITYTYPE_NAME = value;
                }
            }
        }

        /// <summary>
		/// 税目类型ID
		/// </summary>
        private int? _TAXTYPE_ID;
        /// <summary>
        /// Tax data comes as three fields, TAXTYPE_ID, TAXTYPE_CODE and TAX_CODENAME, each assigned
        /// on its own.
        /// </summary>
        [DataMember]
        public int? TAXTYPE_ID
        {
            get { return _TAXTYPE_ID; }
            set
            {
                if (_TAXTYPE_ID != value)
                {
                    _TAXTYPE_ID = value;
                }
            }
        }

        /// <summary>
		/// 税目编号
		/// </summary>
        private string _TAXTYPE_CODE;
        [DataMember]
        public string TAXTYPE_CODE
        {
            get { return _TAXTYPE_CODE; }
            set
            {
                if (_TAXTYPE_CODE != value)
                {
                    _TAXTYPE_CODE = value;
                }
            }
        }

        /// <summary>
		/// 税目名称
		/// </summary>
        private string _TAX_CODENAME;
        [DataMember]
        public string TAX_CODENAME
        {
            get { return _TAX_CODENAME; }
            set
            {
                if (_TAX_CODENAME != value)
                {
                    _TAX_CODENAME = value;
                }
            }
        }

        /// <summary>
		/// 商品名称（原）
		/// </summary>
        private string _COMMODITY_NAME_ORI;
        /// <summary>
        /// The _ORI properties begin here. Each one has the same type as its current counterpart,
        /// for example COMMODITY_NAME_ORI and COMMODITY_NAME. Nothing copies one into the other, so
        /// both must be filled explicitly.
        /// </summary>
        [DataMember]
        public string COMMODITY_NAME_ORI
        {
            get { return _COMMODITY_NAME_ORI; }
            set
            {
                if (_COMMODITY_NAME_ORI != value)
                {
                    _COMMODITY_NAME_ORI = value;
                }
            }
        }

        /// <summary>
		/// 商品单位（原）
		/// </summary>
        private string _COMMODITY_UNIT_ORI;
        [DataMember]
        public string COMMODITY_UNIT_ORI
        {
            get { return _COMMODITY_UNIT_ORI; }
            set
            {
                if (_COMMODITY_UNIT_ORI != value)
                {
                    _COMMODITY_UNIT_ORI = value;
                }
            }
        }

        /// <summary>
		/// 商品规格（原）
		/// </summary>
        private string _COMMODITY_RULE_ORI;
        [DataMember]
        public string COMMODITY_RULE_ORI
        {
            get { return _COMMODITY_RULE_ORI; }
            set
            {
                if (_COMMODITY_RULE_ORI != value)
                {
                    _COMMODITY_RULE_ORI = value;
                }
            }
        }

        /// <summary>
		/// 网点零售价格（原）
		/// </summary>
        private double? _COMMODITY_SELLPRICE_ORI;
        /// <summary>
        /// Comparing COMMODITY_SELLPRICE with COMMODITY_SELLPRICE_ORI using == is exact binary
        /// equality, so the same price reached by different arithmetic can compare unequal.
        /// </summary>
        [DataMember]
        public double? COMMODITY_SELLPRICE_ORI
        {
            get { return _COMMODITY_SELLPRICE_ORI; }
            set
            {
                if (_COMMODITY_SELLPRICE_ORI != value)
                {
                    _COMMODITY_SELLPRICE_ORI = value;
                }
            }
        }

        /// <summary>
		/// 公司采购价格（原）
		/// </summary>
        private double? _COMMODITY_PURCHASEPRICE_ORI;
        [DataMember]
        public double? COMMODITY_PURCHASEPRICE_ORI
        {
            get { return _COMMODITY_PURCHASEPRICE_ORI; }
            set
            {
                if (_COMMODITY_PURCHASEPRICE_ORI != value)
                {
                    _COMMODITY_PURCHASEPRICE_ORI = value;
                }
            }
        }

        /// <summary>
		/// 关税税率（原）
		/// </summary>
        private double? _DUTY_PARAGRAPH_ORI;
        [DataMember]
        public double? DUTY_PARAGRAPH_ORI
        {
            get { return _DUTY_PARAGRAPH_ORI; }
            set
            {
                if (_DUTY_PARAGRAPH_ORI != value)
                {
                    _DUTY_PARAGRAPH_ORI = value;
                }
            }
        }

        /// <summary>
		/// 商品类型名称（原）
		/// </summary>
        private string _COMMODITYTYPE_NAME_ORI;
        /// <summary>
        /// Only the name, unit, spec, the two prices, the duty rate, the type name and the tax name
        /// have an _ORI partner. COMMODITY_CODE, COMMODITY_BARCODE, COMMODITYTYPE_ID, TAXTYPE_ID
        /// and TAXTYPE_CODE have none.
        /// </summary>
        [DataMember]
        public string COMMODITYTYPE_NAME_ORI
        {
            get { return _COMMODITYTYPE_NAME_ORI; }
            set
            {
                if (_COMMODITYTYPE_NAME_ORI != value)
                {
                    _COMMODITYTYPE_NAME_ORI = value;
                }
            }
        }

        /// <summary>
		/// 税目名称（原）
		/// </summary>
        private string _TAX_CODENAME_ORI;
        [DataMember]
        public string TAX_CODENAME_ORI
        {
            get { return _TAX_CODENAME_ORI; }
            set
            {
                if (_TAX_CODENAME_ORI != value)
                {
                    _TAX_CODENAME_ORI = value;
                }
            }
        }

        /// <summary>
        /// 供应商编号
        /// </summary>
        private int? _SUPPLIER_ID;
        /// <summary>
        /// SUPPLIER_ID, WAREHOUSE_ID and SERVERPART_ID are independent ids. The class does not
        /// require any one of them, or exactly one, to be set.
        /// </summary>
        [DataMember]
        public int? SUPPLIER_ID
        {
            get { return _SUPPLIER_ID; }
            set
            {
                if (_SUPPLIER_ID != value)
                {
                    _SUPPLIER_ID = value;
                }
            }
        }

        /// <summary>
		/// 仓库编号
		/// </summary>
        private int? _WAREHOUSE_ID;
        [DataMember]
        public int? WAREHOUSE_ID
        {
            get { return _WAREHOUSE_ID; }
            set
            {
                if (_WAREHOUSE_ID != value)
                {
                    _WAREHOUSE_ID = value;
                }
            }
        }

        /// <summary>
        /// 服务商网点编号
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        /// <summary>
        /// 商品状态：0逻辑删除1在售2停售
        /// COMMODITY_STATE:[-1，删除][0，逻辑删除][1，正常][2，停用]
        /// </summary>
		private short? _COMMODITY_STATE;
        /// <summary>
        /// COMMODITY_STATE is short? and not validated. Null is distinct from 0, so a row whose
        /// state was never set differs from one marked with state 0.
        /// </summary>
        [DataMember]
        public short? COMMODITY_STATE
        {
            get { return _COMMODITY_STATE; }
            set
            {
                if (_COMMODITY_STATE != value)
                {
                    _COMMODITY_STATE = value;
                }
            }
        }

        /// <summary>
		/// 操作日期
		/// </summary>
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Assigning a UTC value with the
        /// same ticks as a stored local value is therefore skipped, and the stored Kind stays.
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
		/// 备注
		/// </summary>
        private string _SUPPLIERGOODS_DESC;
        /// <summary>
        /// SUPPLIERGOODS_DESC is free text with no length limit applied here.
        /// </summary>
        [DataMember]
        public string SUPPLIERGOODS_DESC
        {
            get { return _SUPPLIERGOODS_DESC; }
            set
            {
                if (_SUPPLIERGOODS_DESC != value)
                {
                    _SUPPLIERGOODS_DESC = value;
                }
            }
        }
        #endregion
    }
}
