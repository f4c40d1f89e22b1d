/*
 * Plain data carriers for sale bills and commodity sales figures. SaleBillModel holds one bill's
 * header and keeps its lines in SaleDetailList. SaleDetailModel holds a single line, and
 * CommoditySaleModel and CommoditySaleSummaryModel hold per-commodity figures. None of the classes
 * computes, validates or links values: a header and its lines each carry a SaleBill_ID, but
 * nothing here keeps them in step. The first two classes keep a private backing field per property
 * and assign in the setter only when the new value is unequal to the stored one, while the last
 * two use auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Header of one sale bill covering identifiers, reservation details, counts, amounts and
    /// state; every member is nullable or a reference type, so an unset value reads as null rather
    /// than 0.
    /// </summary>
    public class SaleBillModel
    {
        /// <summary>
        /// Starts null, so a bill that has not yet been given an ID reads as null, not 0.
        /// </summary>
        private Nullable<int> _SaleBill_ID;
        ///<summary>
        /// 销售单ID
        ///</summary>
        [DataMember]
        public Nullable<int> SaleBill_ID
        {
            get
            {
                return this._SaleBill_ID;
            }
            set
            {
                // The lifted != on int? treats null and any value as unequal, so setting 0 over
                // null stores 0, while setting null over null skips the assignment; with nothing
                // else in the setter, the outcome matches a plain assignment.
                if (this._SaleBill_ID != value)
                {
                    this._SaleBill_ID = value;
                }
            }
        }

        private string _SaleBill_Code;
        ///<summary>
        /// 销售单编号
        ///</summary>
        [DataMember]
        public string SaleBill_Code
        {
            get
            {
                return this._SaleBill_Code;
            }
            set
            {
                // string != compares content ordinally, so assigning a different string object
                // with the same text keeps the old instance, while "A" over "a" is stored because
                // case counts.
                if (this._SaleBill_Code != value)
                {
                    this._SaleBill_Code = value;
                }
            }
        }

        private Nullable<int> _Membership_ID;
        ///<summary>
        /// 会员ID
        ///</summary>
        [DataMember]
        public Nullable<int> Membership_ID
        {
            get
            {
                return this._Membership_ID;
            }
            set
            {
                if (this._Membership_ID != value)
                {
                    this._Membership_ID = value;
                }
            }
        }

        /// <summary>
        /// A bare int? with no list of allowed codes, so any value, negatives included, is accepted
        /// and stored.
        /// </summary>
        private Nullable<int> _Pay_Method;
        ///<summary>
        /// 支付方式
        ///</summary>
        [DataMember]
        public Nullable<int> Pay_Method
        {
            get
            {
                return this._Pay_Method;
            }
            set
            {
                if (this._Pay_Method != value)
                {
                    this._Pay_Method = value;
                }
            }
        }

        private string _Table_Number;
        ///<summary>
        /// 桌号
        ///</summary>
        [DataMember]
        public string Table_Number
        {
            get
            {
                return this._Table_Number;
            }
            set
            {
                // null and "" are unequal under !=, so setting an empty string over null stores
                // "", and the two stay distinguishable afterwards.
                if (this._Table_Number != value)
                {
                    this._Table_Number = value;
                }
            }
        }

        /// <summary>
        /// Nothing restricts Take_Type to the two values its summary names; 0, 3 or null are stored
        /// just the same.
        /// </summary>
        private Nullable<int> _Take_Type;
        ///<summary>
        /// 取货方式：1:自提 2：配送
        ///</summary>
        [DataMember]
        public Nullable<int> Take_Type
        {
            get
            {
                return this._Take_Type;
            }
            set
            {
                if (this._Take_Type != value)
                {
                    this._Take_Type = value;
                }
            }
        }

        private Nullable<int> _Pack_Type;
        ///<summary>
        /// 包装类型（预留字段）
        ///</summary>
        [DataMember]
        public Nullable<int> Pack_Type
        {
            get
            {
                return this._Pack_Type;
            }
            set
            {
                if (this._Pack_Type != value)
                {
                    this._Pack_Type = value;
                }
            }
        }

        private string _MachineCode;
        ///<summary>
        /// 机器码（作废）
        ///</summary>
        [DataMember]
        public string MachineCode
        {
            get
            {
                return this._MachineCode;
            }
            set
            {
                if (this._MachineCode != value)
                {
                    this._MachineCode = value;
                }
            }
        }

        private string _Order_Person;
        ///<summary>
        /// 预约人
        ///</summary>
        [DataMember]
        public string Order_Person
        {
            get
            {
                return this._Order_Person;
            }
            set
            {
                if (this._Order_Person != value)
                {
                    this._Order_Person = value;
                }
            }
        }

        private string _Order_PersonTel;
        ///<summary>
        /// 预约人联系方式
        ///</summary>
        [DataMember]
        public string Order_PersonTel
        {
            get
            {
                return this._Order_PersonTel;
            }
            set
            {
                if (this._Order_PersonTel != value)
                {
                    this._Order_PersonTel = value;
                }
            }
        }

        private Nullable<DateTime> _Order_Date;
        ///<summary>
        /// 预定日期
        ///</summary>
        [DataMember]
        public Nullable<DateTime> Order_Date
        {
            get
            {
                return this._Order_Date;
            }
            set
            {
                // DateTime? equality compares ticks and ignores Kind, so assigning a UTC value
                // whose ticks equal a stored Local value skips the assignment, and the stored
                // value keeps its Local kind.
                if (this._Order_Date != value)
                {
                    this._Order_Date = value;
                }
            }
        }

        private Nullable<DateTime> _Reservation_Date;
        ///<summary>
        /// 预订开始时间
        ///</summary>
        [DataMember]
        public Nullable<DateTime> Reservation_Date
        {
            get
            {
                return this._Reservation_Date;
            }
            set
            {
                if (this._Reservation_Date != value)
                {
                    this._Reservation_Date = value;
                }
            }
        }

        private Nullable<DateTime> _Reservation_EndDate;
        ///<summary>
        /// 预定结束时间
        ///</summary>
        [DataMember]
        public Nullable<DateTime> Reservation_EndDate
        {
            get
            {
                return this._Reservation_EndDate;
            }
            set
            {
                // No check that the end falls after Reservation_Date; an end earlier than the
                // start, or either one null, is stored as given.
                if (this._Reservation_EndDate != value)
                {
                    this._Reservation_EndDate = value;
                }
            }
        }

        /// <summary>
        /// The line count is int? while Total_Count is double?, so a bill of 2 lines can total 2.5
        /// units; neither value is checked against SaleDetailList.
        /// </summary>
        private Nullable<int> _Record_Count;
        ///<summary>
        /// 订单商品条数
        ///</summary>
        [DataMember]
        public Nullable<int> Record_Count
        {
            get
            {
                return this._Record_Count;
            }
            set
            {
                if (this._Record_Count != value)
                {
                    this._Record_Count = value;
                }
            }
        }

        private Nullable<double> _Total_Count;
        ///<summary>
        /// 订单商品总数
        ///</summary>
        [DataMember]
        public Nullable<double> Total_Count
        {
            get
            {
                return this._Total_Count;
            }
            set
            {
                // double? equality treats 0.0 and -0.0 as equal, so -0.0 over 0.0 keeps 0.0; NaN
                // never equals itself, so a NaN is reassigned on every set.
                if (this._Total_Count != value)
                {
                    this._Total_Count = value;
                }
            }
        }

        /// <summary>
        /// Money in this class is double?, so a value like 0.1 is held as the nearest binary
        /// fraction and a sum of several amounts can differ in the last digits from the decimal
        /// total; CommoditySaleModel keeps its money in decimal instead.
        /// </summary>
        private Nullable<double> _Order_Amount;
        ///<summary>
        /// 商品金额
        ///</summary>
        [DataMember]
        public Nullable<double> Order_Amount
        {
            get
            {
                return this._Order_Amount;
            }
            set
            {
                if (this._Order_Amount != value)
                {
                    this._Order_Amount = value;
                }
            }
        }

        private Nullable<double> _Pack_Amount;
        ///<summary>
        /// 包装费
        ///</summary>
        [DataMember]
        public Nullable<double> Pack_Amount
        {
            get
            {
                return this._Pack_Amount;
            }
            set
            {
                if (this._Pack_Amount != value)
                {
                    this._Pack_Amount = value;
                }
            }
        }

        private Nullable<double> _Consume_Score;
        ///<summary>
        /// 消费积分
        ///</summary>
        [DataMember]
        public Nullable<double> Consume_Score
        {
            get
            {
                return this._Consume_Score;
            }
            set
            {
                if (this._Consume_Score != value)
                {
                    this._Consume_Score = value;
                }
            }
        }

        /// <summary>
        /// No sign check, so a negative coupon amount is stored as given.
        /// </summary>
        private Nullable<double> _Coupon_Amount;
        ///<summary>
        /// 优惠金额
        ///</summary>
        [DataMember]
        public Nullable<double> Coupon_Amount
        {
            get
            {
                return this._Coupon_Amount;
            }
            set
            {
                if (this._Coupon_Amount != value)
                {
                    this._Coupon_Amount = value;
                }
            }
        }

        /// <summary>
        /// Pay_Amount is not derived from Order_Amount, Pack_Amount and Coupon_Amount; each is set
        /// on its own, and any relation among them rests with whoever fills the bill.
        /// </summary>
        private Nullable<double> _Pay_Amount;
        ///<summary>
        /// 实付金额
        ///</summary>
        [DataMember]
        public Nullable<double> Pay_Amount
        {
            get
            {
                return this._Pay_Amount;
            }
            set
            {
                if (this._Pay_Amount != value)
                {
                    this._Pay_Amount = value;
                }
            }
        }

        /// <summary>
        /// Held as text, so a pick-up number such as "007" keeps its leading zeros.
        /// </summary>
        private string _Take_Number;
        ///<summary>
        /// 取餐号
        ///</summary>
        [DataMember]
        public string Take_Number
        {
            get
            {
                return this._Take_Number;
            }
            set
            {
                if (this._Take_Number != value)
                {
                    this._Take_Number = value;
                }
            }
        }

        /// <summary>
        /// Accepts any int; the class defines no state values and no allowed transitions between
        /// them.
        /// </summary>
        private Nullable<int> _SaleBill_State;
        ///<summary>
        /// 销售单状态
        ///</summary>
        [DataMember]
        public Nullable<int> SaleBill_State
        {
            get
            {
                return this._SaleBill_State;
            }
            set
            {
                if (this._SaleBill_State != value)
                {
                    this._SaleBill_State = value;
                }
            }
        }

        private string _SaleBill_Desc;
        ///<summary>
        /// 备注
        ///</summary>
        [DataMember]
        public string SaleBill_Desc
        {
            get
            {
                return this._SaleBill_Desc;
            }
            set
            {
                if (this._SaleBill_Desc != value)
                {
                    this._SaleBill_Desc = value;
                }
            }
        }

        /// <summary>
        /// Auto-property without a backing field or DataMember mark. It starts null rather than
        /// empty, so lines can only be added after a list is assigned, and nothing syncs it with
        /// Record_Count or with each line's SaleBill_ID.
        /// </summary>
        public List<SaleDetailModel> SaleDetailList { get; set; }



    }


    /// <summary>
    /// With DataContract on the class, DataContractSerializer writes only members marked
    /// DataMember, which here is every public property and none of the private backing fields.
    /// </summary>
    [DataContract]
    public class SaleDetailModel
    {
        private Nullable<int> _SaleDetail_ID;
        ///<summary>
        /// 销售明细ID
        ///</summary>
        [DataMember]
        public Nullable<int> SaleDetail_ID
        {
            get
            {
                return this._SaleDetail_ID;
            }
            set
            {
                if (this._SaleDetail_ID != value)
                {
                    this._SaleDetail_ID = value;
                }
            }
        }

        /// <summary>
        /// Not filled from an owning header; a line placed in SaleBillModel.SaleDetailList keeps
        /// whatever SaleBill_ID it was given, which is null by default.
        /// </summary>
        private Nullable<int> _SaleBill_ID;
        ///<summary>
        /// 销售单ID
        ///</summary>
        [DataMember]
        public Nullable<int> SaleBill_ID
        {
            get
            {
                return this._SaleBill_ID;
            }
            set
            {
                if (this._SaleBill_ID != value)
                {
                    this._SaleBill_ID = value;
                }
            }
        }

        private Nullable<int> _Commodity_ID;
        ///<summary>
        /// 商品ID
        ///</summary>
        [DataMember]
        public Nullable<int> Commodity_ID
        {
            get
            {
                return this._Commodity_ID;
            }
            set
            {
                if (this._Commodity_ID != value)
                {
                    this._Commodity_ID = value;
                }
            }
        }

        private string _Commodity_Code;
        ///<summary>
        /// 商品编码
        ///</summary>
        [DataMember]
        public string Commodity_Code
        {
            get
            {
                return this._Commodity_Code;
            }
            set
            {
                if (this._Commodity_Code != value)
                {
                    this._Commodity_Code = value;
                }
            }
        }

        private string _Commodity_Name;
        ///<summary>
        /// 商品名称
        ///</summary>
        [DataMember]
        public string Commodity_Name
        {
            get
            {
                return this._Commodity_Name;
            }
            set
            {
                if (this._Commodity_Name != value)
                {
                    this._Commodity_Name = value;
                }
            }
        }

        private string _Commodity_BarCode;
        ///<summary>
        /// 条形码
        ///</summary>
        [DataMember]
        public string Commodity_BarCode
        {
            get
            {
                return this._Commodity_BarCode;
            }
            set
            {
                if (this._Commodity_BarCode != value)
                {
                    this._Commodity_BarCode = value;
                }
            }
        }

        private string _Commodity_Unit;
        ///<summary>
        /// 销售单位
        ///</summary>
        [DataMember]
        public string Commodity_Unit
        {
            get
            {
                return this._Commodity_Unit;
            }
            set
            {
                if (this._Commodity_Unit != value)
                {
                    this._Commodity_Unit = value;
                }
            }
        }

        private string _Commodity_Rule;
        ///<summary>
        /// 规格型号
        ///</summary>
        [DataMember]
        public string Commodity_Rule
        {
            get
            {
                return this._Commodity_Rule;
            }
            set
            {
                if (this._Commodity_Rule != value)
                {
                    this._Commodity_Rule = value;
                }
            }
        }

        /// <summary>
        /// The count is double?, so fractional quantities such as 0.5 are accepted.
        /// </summary>
        private Nullable<double> _Order_Count;
        ///<summary>
        /// 订单数量
        ///</summary>
        [DataMember]
        public Nullable<double> Order_Count
        {
            get
            {
                return this._Order_Count;
            }
            set
            {
                if (this._Order_Count != value)
                {
                    this._Order_Count = value;
                }
            }
        }

        private Nullable<double> _Average_Price;
        ///<summary>
        /// 销售单价
        ///</summary>
        [DataMember]
        public Nullable<double> Average_Price
        {
            get
            {
                return this._Average_Price;
            }
            set
            {
                if (this._Average_Price != value)
                {
                    this._Average_Price = value;
                }
            }
        }

        private Nullable<double> _Discount_Amount;
        ///<summary>
        /// 优惠金额
        ///</summary>
        [DataMember]
        public Nullable<double> Discount_Amount
        {
            get
            {
                return this._Discount_Amount;
            }
            set
            {
                if (this._Discount_Amount != value)
                {
                    this._Discount_Amount = value;
                }
            }
        }

        /// <summary>
        /// Stored, not computed: with Order_Count 3 and Average_Price 2.5 it reads 7.5 only if set
        /// to 7.5, and Discount_Amount is not subtracted anywhere in the class.
        /// </summary>
        private Nullable<double> _Order_Amount;
        ///<summary>
        /// 订单金额
        ///</summary>
        [DataMember]
        public Nullable<double> Order_Amount
        {
            get
            {
                return this._Order_Amount;
            }
            set
            {
                if (this._Order_Amount != value)
                {
                    this._Order_Amount = value;
                }
            }
        }

        private string _SaleDetail_Desc;
        ///<summary>
        /// 备注
        ///</summary>
        [DataMember]
        public string SaleDetail_Desc
        {
            get
            {
                return this._SaleDetail_Desc;
            }
            set
            {
                if (this._SaleDetail_Desc != value)
                {
                    this._SaleDetail_Desc = value;
                }
            }
        }



    }

    /// <summary>
    /// Per-commodity sales row built from auto-properties with no serialization attributes.
    /// Serverpart_Id and ServerpartShop_Id are plain int and read 0 when unset, while the figures
    /// are decimal? and read null, so a missing figure stays distinguishable from a zero.
    /// </summary>
    public class CommoditySaleModel
    {
        ///<summary>
        /// 服务处ID
        ///</summary>
        public int Serverpart_Id { get; set; }

        ///<summary>
        /// 服务处名称
        ///</summary>
        public string Serverpart_Name { get; set; }

        ///<summary>
        /// 服务处超市ID
        ///</summary>
        public int ServerpartShop_Id { get; set; }

        ///<summary>
        /// 服务处超市名称
        ///</summary>
        public string ServerpartShop_Name { get; set; }

        ///<summary>
        /// 商品ID(无SKU商品)
        ///</summary>
        public Nullable<int> Commodity_Id { get; set; }

        ///<summary>
        /// 商品编号
        ///</summary>
        public string Commodity_Code { get; set; }

        ///<summary>
        /// 商品名称
        ///</summary>
        public string commodity_name { get; set; }

        ///<summary>
        /// 商品条码
        ///</summary>
        public string Commodity_Barcode { get; set; }

        ///<summary>
        /// 交易笔数
        ///</summary>
        public Nullable<decimal> Ticket_Count { get; set; }

        ///<summary>
        /// 数量
        ///</summary>
        public Nullable<decimal> Total_Count { get; set; }

        ///<summary>
        /// 销售金额
        ///</summary>
        public Nullable<decimal> Total_SellAmount { get; set; }

        ///<summary>
        /// 优惠金额
        ///</summary>
        public Nullable<decimal> Total_OffAmount { get; set; }

        ///<summary>
        /// 商品分类ID
        ///</summary>
        public Nullable<int> CommodityType_Id { get; set; }

        ///<summary>
        /// 商品分类编码
        ///</summary>
        public string CommodityType_Code { get; set; }

        ///<summary>
        /// 商品分类名称
        ///</summary>
        public string CommodityType_Name { get; set; }

        ///<summary>
        /// 规格
        ///</summary>
        public string Commodity_Rule { get; set; }

        ///<summary>
        /// SKU商品销售单位
        ///</summary>
        public string Commodity_Unit { get; set; }

        ///<summary>
        /// SKU商品进货价格
        ///</summary>
        public Nullable<decimal> Commodity_PurchasePrice { get; set; }

        ///<summary>
        /// SKU商品零售价格
        ///</summary>
        public Nullable<decimal> Commodity_RetailPrice { get; set; }

        ///<summary>
        /// SKU商品条码类型
        ///</summary>
        public string ScanSymbol { get; set; }

        ///<summary>
        /// SKU商品单价
        ///</summary>
        public Nullable<decimal> Commodity_Currprice { get; set; }

        /// <summary>
        /// 占比
        /// </summary>
        public Nullable<decimal> Total_SellAmountRate { get; set; }

        /// <summary>
        /// Neither PurchasePrice nor TotalPurchasePrice is derived from Commodity_PurchasePrice or
        /// Total_Count; both stay null until assigned.
        /// </summary>
        public Nullable<decimal> PurchasePrice { get; set; }

        public Nullable<decimal> TotalPurchasePrice { get; set; }

    }


    /// <summary>
    /// Carries a reduced set of CommoditySaleModel's figures plus Total_PurchaseAmount and
    /// curIndex. The commodity name here is Commodity_Name, whereas CommoditySaleModel uses
    /// commodity_name, so copying between the two by case-sensitive name skips that field.
    /// </summary>
    public class CommoditySaleSummaryModel
    {
        /// <summary>
        /// Plain int that reads 0 until assigned; no member of this class sets or reads it.
        /// </summary>
        public int curIndex { get; set; }


        ///<summary>
        /// 服务处ID
        ///</summary>
        public int Serverpart_Id { get; set; }

        ///<summary>
        /// 服务处名称
        ///</summary>
        public string Serverpart_Name { get; set; }

        ///<summary>
        /// 服务处超市ID
        ///</summary>
        public int ServerpartShop_Id { get; set; }

        ///<summary>
        /// 服务处超市名称
        ///</summary>
        public string ServerpartShop_Name { get; set; }

        ///<summary>
        /// 商品名称
        ///</summary>
        public string Commodity_Name { get; set; }

        ///<summary>
        /// 商品条码
        ///</summary>
        public string Commodity_Barcode { get; set; }

        ///<summary>
        /// 交易笔数
        ///</summary>
        public Nullable<decimal> Ticket_Count { get; set; }

        ///<summary>
        /// 数量
        ///</summary>
        public Nullable<decimal> Total_Count { get; set; }

        ///<summary>
        /// 销售金额
        ///</summary>
        public Nullable<decimal> Total_SellAmount { get; set; }

        ///<summary>
        /// 优惠金额
        ///</summary>
        public Nullable<decimal> Total_OffAmount { get; set; }

        ///<summary>
        /// 规格
        ///</summary>
        public string Commodity_Rule { get; set; }

        ///<summary>
        /// SKU商品销售单位
        ///</summary>
        public string Commodity_Unit { get; set; }

        ///<summary>
        /// SKU商品零售价格
        ///</summary>
        public Nullable<decimal> Commodity_RetailPrice { get; set; }

        ///<summary>
        /// SKU商品进货价格
        ///</summary>
        public Nullable<decimal> Commodity_PurchasePrice { get; set; }

        ///<summary>
        /// 进货总金额
        ///</summary>
        public Nullable<decimal> Total_PurchaseAmount { get; set; }

        /// <summary>
        /// 占比
        /// </summary>
        public Nullable<decimal> Total_SellAmountRate { get; set; }

    }
}
