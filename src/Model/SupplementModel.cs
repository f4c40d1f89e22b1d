/*
 * Describes a summary of amounts and adjustments together with its per-sale difference rows.
 * SupplementModel is a flat set of decimal totals, adjustment reason texts and a list of
 * SUPPLEMENTDetailModel rows. SUPPLEMENTDetailModel is a data contract whose nullable fields hold
 * one line's outlet, shop, ticket, product, quantity, price and handling codes. Neither class
 * computes anything: totals are not summed from CorrectList and no row field is derived from
 * another, so whoever fills them has to keep them consistent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Carries no [DataContract] attribute, unlike the detail class below. Every amount is a
    /// decimal that starts at 0 rather than null, so an unset amount cannot be told apart from a
    /// real zero.
    /// </summary>
    public class SupplementModel
    {
        /// <summary>
        /// Holds the id as text, whereas SaleSupplementModel holds EndaccountId as an int; nothing
        /// here converts between the two.
        /// </summary>
        public string EndaccountId_Encrypt { get; set; }

        /// <summary>
        /// 经营款
        /// </summary>
        public decimal Revenue_Amount { get; set; }

        /// <summary>
        /// 实际销售额
        /// </summary>
        public decimal TotalSell_Amount { set; get; }

        /// <summary>
        /// 收银端手机支付金额
        /// </summary>
        public decimal Cashier_Mobilepayment { get; set; }

        /// <summary>
        /// 手机支付差异金额
        /// </summary>
        public decimal Correct_MobilePayAmount { get; set; }

        /// <summary>
        /// 微信支付宝已到账额度
        /// </summary>
        public decimal FactAmount_Mobilepayment { get; set; }

        /// <summary>
        /// 两个账差异
        /// </summary>
        public decimal Account_Correct { set; get; }

        /// <summary>
        /// 手机支付调整原因
        /// </summary>
        public string MobileCorrect_Desc { get; set; }

        /// <summary>
        /// 总差异额度
        /// </summary>
        public decimal Correct_TotalAmount { get; set; }

        /// <summary>
        /// 现金调整额度
        /// </summary>
        public decimal Correct_CashAmount { set; get; }

        /// <summary>
        /// 现金调整日志
        /// </summary>
        public string CashCorrect_Desc { set; get; }

        /// <summary>
        /// 加款总额
        /// </summary>
        public decimal Supplement_TotalAmount { get; set; }

        /// <summary>
        /// 可调整额度
        /// </summary>
        public decimal Check_Replenish { get; set; }

        /// <summary>
        /// 销售差异总额
        /// </summary>
        public decimal SaleCorrect_Amount { get; set; }

        /// <summary>
        /// 销售差异列表
        /// </summary>
        public List<SUPPLEMENTDetailModel> CorrectList { get; set; }
    }


    /// <summary>
    /// Every scalar sits in a private field behind a [DataMember] property whose setter stores only
    /// values that differ. No change notification follows, so each property acts as plain storage
    /// and nulls pass through.
    /// </summary>
    [DataContract]
    public class SUPPLEMENTDetailModel
    {
        /// <summary>
        /// 网点ID
        /// </summary>
        private Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// Null is a valid state for every id in this class; read .Value only after checking
        /// HasValue.
        /// </summary>
        [DataMember]
        public Nullable<int> SERVERPART_ID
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
        /// 网点编号
        /// </summary>
        private string _SERVERPARTCODE;
        /// <summary>
        /// Kept as free text next to the numeric SERVERPART_ID; nothing links the two, so they can
        /// refer to different outlets if set inconsistently.
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE
        {
            get { return _SERVERPARTCODE; }
            set
            {
                if (_SERVERPARTCODE != value)
                {
                    _SERVERPARTCODE = value;
                }
            }
        }

        /// <summary>
        /// 网点名称
        /// </summary>
        private string _SERVERPART_NAME;
        /// <summary>
        /// Display text only: it is not looked up from SERVERPART_ID, so a name change elsewhere
        /// does not reach rows that are already built.
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }

        /// <summary>
        /// 网店编号
        /// </summary>
        private string _SHOPCODE;
        [DataMember]
        public string SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
        }

        /// <summary>
        /// 店铺名称
        /// </summary>
        private string _SHOPNAME;
        [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
        }

        /// <summary>
        /// 工位编码
        /// </summary>
        private string _MACHINECODE;
        /// <summary>
        /// Free text; no format or length is enforced.
        /// </summary>
        [DataMember]
        public string MACHINECODE
        {
            get { return _MACHINECODE; }
            set
            {
                if (_MACHINECODE != value)
                {
                    _MACHINECODE = value;
                }
            }
        }

        /// <summary>
        /// 小票号码
        /// </summary>
        private string _TICKETCODE;
        /// <summary>
        /// Stored as text, so codes with leading zeros keep them, unlike the int ids in this class.
        /// </summary>
        [DataMember]
        public string TICKETCODE
        {
            get { return _TICKETCODE; }
            set
            {
                if (_TICKETCODE != value)
                {
                    _TICKETCODE = value;
                }
            }
        }

        /// <summary>
        /// 销售日期
        /// </summary>
        private string _SELLDATA_DATE;
        /// <summary>
        /// Held as text, so no date format is checked. Ordinal comparison of such strings goes
        /// character by character, which can misorder values whose parts are not zero-padded.
        /// </summary>
        [DataMember]
        public string SELLDATA_DATE
        {
            get { return _SELLDATA_DATE; }
            set
            {
                if (_SELLDATA_DATE != value)
                {
                    _SELLDATA_DATE = value;
                }
            }
        }


        /// <summary>
        /// 销售数量
        /// </summary>
        private Nullable<double> _SELLCOUNT;
        /// <summary>
        /// A nullable double, so fractional quantities are accepted and a negative count is not
        /// rejected.
        /// </summary>
        [DataMember]
        public Nullable<double> SELLCOUNT
        {
            get { return _SELLCOUNT; }
            set
            {
                if (_SELLCOUNT != value)
                {
                    _SELLCOUNT = value;
                }
            }
        }

        /// <summary>
        /// 销售单价
        /// </summary>
        private Nullable<double> _SELLPRICE;
        /// <summary>
        /// Accepts any double, including zero and negatives; null stays distinct from 0.
        /// </summary>
        [DataMember]
        public Nullable<double> SELLPRICE
        {
            get { return _SELLPRICE; }
            set
            {
                if (_SELLPRICE != value)
                {
                    _SELLPRICE = value;
                }
            }
        }

        /// <summary>
        /// 结算金额(实际销售额)
        /// </summary>
        private Nullable<double> _FACTAMOUNT;
        /// <summary>
        /// Not derived from SELLCOUNT and SELLPRICE: with a count of 2 and a price of 3.5,
        /// FACTAMOUNT stays null until it is assigned, and whatever value is then assigned, such as
        /// 6, is kept as is.
        /// </summary>
        [DataMember]
        public Nullable<double> FACTAMOUNT
        {
            get { return _FACTAMOUNT; }
            set
            {
                if (_FACTAMOUNT != value)
                {
                    _FACTAMOUNT = value;
                }
            }
        }

        /// <summary>
        /// 销售数据标识
        /// </summary>
        private Nullable<int> _SELLDATA_ID;
        /// <summary>
        /// Nullable int that is null until set, and not tied to TICKETCODE or LINENUM.
        /// </summary>
        [DataMember]
        public Nullable<int> SELLDATA_ID
        {
            get { return _SELLDATA_ID; }
            set
            {
                if (_SELLDATA_ID != value)
                {
                    _SELLDATA_ID = value;
                }
            }
        }

        /// <summary>
        /// 商品编号
        /// </summary>
        private Nullable<int> _COMMODITY_ID;
        /// <summary>
        /// Numeric id held separately from COMMODITY_CODE and COMMODITY_BARCODE; none of the three
        /// is looked up from another.
        /// </summary>
        [DataMember]
        public Nullable<int> COMMODITY_ID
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
        /// 省份
        /// </summary>
        private Nullable<int> _PROVINCE_CODE;
        /// <summary>
        /// Because this is an int it cannot keep leading zeros: a code written as 05 is held as 5.
        /// </summary>
        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        /// <summary>
        /// 品类
        /// </summary>
        private string _COMMODITY_TYPE;
        /// <summary>
        /// Free-text category, separate from any numeric id and not validated.
        /// </summary>
        [DataMember]
        public string COMMODITY_TYPE
        {
            get { return _COMMODITY_TYPE; }
            set
            {
                if (_COMMODITY_TYPE != value)
                {
                    _COMMODITY_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        private string _COMMODITY_CODE;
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
        /// 商品状态 0:普通，1：充值商品，2：阻止状态
        /// </summary>
        private Nullable<int> _COMMODITY_STATE;
        /// <summary>
        /// Any int or null is accepted; values outside the three documented codes are stored
        /// unchanged.
        /// </summary>
        [DataMember]
        public Nullable<int> COMMODITY_STATE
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
        /// 商品描述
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
        /// 数据类型 1销售 2退货
        /// </summary>
        private Nullable<int> _BUSINESSTYPE;
        /// <summary>
        /// Only two codes are documented, yet any int is stored, and the quantity and amount fields
        /// are not adjusted by this value.
        /// </summary>
        [DataMember]
        public Nullable<int> BUSINESSTYPE
        {
            get { return _BUSINESSTYPE; }
            set
            {
                if (_BUSINESSTYPE != value)
                {
                    _BUSINESSTYPE = value;
                }
            }
        }

        /// <summary>
        /// 营业员
        /// </summary>
        private string _WORKER_NAME;
        [DataMember]
        public string WORKER_NAME
        {
            get { return _WORKER_NAME; }
            set
            {
                if (_WORKER_NAME != value)
                {
                    _WORKER_NAME = value;
                }
            }
        }

        /// <summary>
        /// 营业员编码
        /// </summary>
        private string _WORKERCODE;
        /// <summary>
        /// Name and code are stored independently; neither is looked up from the other.
        /// </summary>
        [DataMember]
        public string WORKERCODE
        {
            get { return _WORKERCODE; }
            set
            {
                if (_WORKERCODE != value)
                {
                    _WORKERCODE = value;
                }
            }
        }

        /// <summary>
        /// 折让价
        /// </summary>
        private Nullable<double> _OFFPRICE;
        /// <summary>
        /// Independent of SELLPRICE; setting it applies no change to SELLPRICE or FACTAMOUNT.
        /// </summary>
        [DataMember]
        public Nullable<double> OFFPRICE
        {
            get { return _OFFPRICE; }
            set
            {
                if (_OFFPRICE != value)
                {
                    _OFFPRICE = value;
                }
            }
        }

        /// <summary>
        /// A Nullable&lt;short&gt; backing field, so the value must fit in -32768 to 32767. A
        /// caller casting a larger int wraps around in unchecked context: 40000 becomes 40000 -
        /// 65536 = -25536.
        /// </summary>
        private Nullable<short> _LINENUM;
        [DataMember]
        public Nullable<short> LINENUM
        {
            get { return _LINENUM; }
            set
            {
                if (_LINENUM != value)
                {
                    _LINENUM = value;
                }
            }
        }

        /// <summary>
        /// 日期
        /// </summary>
        private string _OPERATE_DATE;
        /// <summary>
        /// Separate from SELLDATA_DATE; both are free text and neither is filled from the other.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE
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
        /// A Nullable&lt;short&gt; with no documented codes; any short or null is stored.
        /// </summary>
        private Nullable<short> _VALID;
        [DataMember]
        public Nullable<short> VALID
        {
            get { return _VALID; }
            set
            {
                if (_VALID != value)
                {
                    _VALID = value;
                }
            }
        }

        /// <summary>
        /// Free text with no length limit applied here; null and empty are both kept as given.
        /// </summary>
        private string _SELLDESC;
        [DataMember]
        public string SELLDESC
        {
            get { return _SELLDESC; }
            set
            {
                if (_SELLDESC != value)
                {
                    _SELLDESC = value;
                }
            }
        }

        /// <summary>
        /// 处理类型(1.纠差 2.补差 3.手机支付平账 4.新增小票数据
        /// </summary>
        private Nullable<short> _OPERATE_TYPE;
        /// <summary>
        /// A short is wide enough for the four documented codes, but nothing restricts the value to
        /// 1 through 4, so 0 or a negative number is stored as is.
        /// </summary>
        [DataMember]
        public Nullable<short> OPERATE_TYPE
        {
            get { return _OPERATE_TYPE; }
            set
            {
                if (_OPERATE_TYPE != value)
                {
                    _OPERATE_TYPE = value;
                }
            }
        }


    }
}
