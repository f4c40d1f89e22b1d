/*
 * Declares property-only record classes for account settlement data: shop and machine identifiers,
 * sales and payment totals, correction amounts, staff sign-off text, and revenue statistics. None
 * of them has a constructor or any logic beyond storing values. The classes do not call each
 * other. EndaccountDetailModel holds lists of AuditInfoModel and OPERATELOGModel,
 * ShopEndaccountSumModel holds LabelValueModel lists, and RevenueStatisticsModel holds three
 * RevenueDetailModel objects. Every reference-typed member starts as null and every non-nullable
 * number starts at 0, so an unfilled object reads as zero amounts rather than missing ones. All
 * date-like values are kept as strings and are never parsed here.
 */
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类EndaccountModel 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public partial class EndaccountModel
    {
        /// <summary>
        /// Endaccount_Id 
        /// </summary>
        public int Endaccount_Id { get; set; }
        /// <summary>
        /// Serverpart_Id 
        /// </summary>
        public int Serverpart_Id { get; set; }
        /// <summary>
        /// Serverpart_Name 
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// ServerpartShop_Code 
        /// </summary>
        public string ServerpartShop_Code { get; set; }
        /// <summary>
        /// ServerpartShop_Name 
        /// </summary>
        public string ServerpartShop_Name { get; set; }
        /// <summary>
        /// MachineCode 
        /// </summary>
        public string MachineCode { get; set; }
        /// <summary>
        /// Statistics_Date 
        /// </summary>
        public string Statistics_Date { get; set; }
        /// <summary>
        /// Endaccount_StartDate 
        /// </summary>
        public string Endaccount_StartDate { get; set; }
        /// <summary>
        /// Endaccount_EndDate 
        /// </summary>
        public string Endaccount_EndDate { get; set; }
        /// <summary>
        /// Ticket_Count 
        /// </summary>
        public decimal Ticket_Count { get; set; }
        /// <summary>
        /// TotalSell_Amount 
        /// </summary>
        public decimal TotalSell_Amount { get; set; }
        /// <summary>
        /// TotalOff_Amount 
        /// </summary>
        public decimal TotalOff_Amount { get; set; }
        /// <summary>
        /// Revenue_Amount 
        /// </summary>
        public decimal Revenue_Amount { get; set; }
        /// <summary>
        /// Payment_Amount 
        /// </summary>
        public decimal Payment_Amount { get; set; }
        /// <summary>
        /// Difference_Amount 
        /// </summary>
        public decimal Difference_Amount { get; set; }
        /// <summary>
        /// Description_Staff 
        /// </summary>
        public string Description_Staff { get; set; }
        /// <summary>
        /// Description_Date 
        /// </summary>
        public string Description_Date { get; set; }
        /// <summary>
        /// Description_Info 
        /// </summary>
        public string Description_Info { get; set; }
        /// <summary>
        /// Approved_Staff 
        /// </summary>
        public string Approved_Staff { get; set; }
        /// <summary>
        /// Approved_Date 
        /// </summary>
        public string Approved_Date { get; set; }
        /// <summary>
        /// Approved_Info 
        /// </summary>
        public string Approved_Info { get; set; }
        /// <summary>
        /// Review_Staff 
        /// </summary>
        public string Review_Staff { get; set; }
        /// <summary>
        /// Review_Date 
        /// </summary>
        public string Review_Date { get; set; }
        /// <summary>
        /// Review_Info 
        /// </summary>
        public string Review_Info { get; set; }
        /// <summary>
        /// Treatment_MarkState 
        /// </summary>
        public int Treatment_MarkState { get; set; }
        //营业状态 0开启 1暂停
        public int Endaccount_State { get; set; }
        /// <summary>
        /// Upload_State and Transfer_Type are non-nullable ints. A freshly created EndaccountModel
        /// therefore reports 0 for both, and code reading them cannot tell an unset value from an
        /// explicit 0.
        /// </summary>
        public int Upload_State { get; set; }
        /// <summary>
        /// Transfer_Type is an int here but a short? in RevenueDataModel and
        /// RevenueStatisticsModel. Copying between them needs an explicit cast going one way and a
        /// decision about null going the other way.
        /// </summary>
        public int Transfer_Type { get; set; }
    }

    /// <summary>
    /// Repeats most EndaccountModel columns and adds per-channel payment amounts, correction
    /// amounts and audit lists. Its ids are int? while EndaccountModel's are int, so assigning
    /// Endaccount_Id across does not compile without .Value or a null fallback. The decimal? block
    /// further down (SaleCorrect_Count through FactAmount_Mobilepayment) starts as null, so those
    /// values can be absent rather than zero, unlike the plain decimal amounts, which start at 0.
    /// </summary>
    public class EndaccountDetailModel
    {
        public int? Endaccount_Id { get; set; }

        public int? Serverpart_Id { get; set; }

        public string Serverpart_Code { get; set; }

        public string Serverpart_Name { get; set; }

        public int? ServerpartShop_Id { get; set; }

        public string ServerpartShop_Code { get; set; }

        public string ServerpartShop_Name { get; set; }

        public string MachineCode { get; set; }

        /// <summary>
        /// The start, end and statistics dates are plain strings with no parsing or format check.
        /// Sorting or comparing them is textual, so "9" orders after "10" unless the stored text is
        /// zero-padded to a fixed width.
        /// </summary>
        public string Endaccount_StartDate { get; set; }

        public string Endaccount_EndDate { get; set; }

        public string Statistics_Date { get; set; }

        public string Cashier_Name { get; set; }

        public string Checkout_Name { get; set; }

        public string Auditor_Name { get; set; }

        /// <summary>
        /// Ticket_Count and TotalSell_Count are decimal, so fractional counts can be stored.
        /// RevenueDataModel keeps Ticket_Count as int?, where an explicit cast truncates toward
        /// zero: 3.7m becomes 3.
        /// </summary>
        public decimal Ticket_Count { get; set; }

        public decimal TotalSell_Count { get; set; }

        public decimal TotalSell_Amount { get; set; }

        public decimal TotalOff_Amount { get; set; }

        public decimal Revenue_Amount { get; set; }

        public decimal Payment_Amount { get; set; }

        /// <summary>
        /// Difference_Amount is stored as given; nothing in this class derives it from
        /// Revenue_Amount and Payment_Amount. A value of 0 may mean balanced or never filled.
        /// </summary>
        public decimal Difference_Amount { get; set; }

        /// <summary>
        /// The channel amounts from Cash_Amount to CostBill_Amount are independent fields. No code
        /// here sums them or checks them against Payment_Amount or TotalSell_Amount, so any
        /// agreement between them depends entirely on whoever fills the object.
        /// </summary>
        public decimal Cash_Amount { get; set; }

        public decimal MobilePay_Amount { get; set; }

        public decimal OtherPay_Amount { get; set; }

        public decimal WeChat_Amount { get; set; }

        public decimal Alipay_Amount { get; set; }

        public decimal VIPCard_Amount { get; set; }

        public decimal CreditCard_Amount { get; set; }

        public decimal CostBill_Amount { get; set; }

        /// <summary>
        /// Audit_Count is a separate int and is not tied to AuditInfoList. Setting or changing the
        /// list does not update the count.
        /// </summary>
        public int Audit_Count { get; set; }

        /// <summary>
        /// The Correct_ fields and Check_Replenish are plain decimals starting at 0, with no link
        /// to the uncorrected amounts above them. Nothing applies a correction automatically.
        /// </summary>
        public decimal Correct_TotalAmount { get; set; }

        public decimal Correct_CashAmount { get; set; }

        public decimal Correct_MobilePayAmount { get; set; }

        public decimal Correct_Account { get; set; }

        public decimal Check_Replenish { get; set; }

        public int Treatment_MarkState { get; set; }

        public string Description_Staff { get; set; }

        public string Description_Date { get; set; }

        public string Description_Info { get; set; }

        public string Approved_Staff { get; set; }

        public string Approved_Date { get; set; }

        public string Approved_Info { get; set; }

        public string Review_Staff { get; set; }

        public string Review_Date { get; set; }

        public string Review_Info { get; set; }
        /// <summary>
        /// 修正-商品销售类
        /// </summary>
        public decimal? SaleCorrect_Count { get; set; }
        /// <summary>
        /// 修正-商品销售类
        /// </summary>
        public decimal? SaleCorrect_Amount { get; set; }
        /// <summary>
        /// 实际销售-商品销售类
        /// </summary>
        public decimal? SellCount_Sale { get; set; }
        /// <summary>
        /// 实际销售-商品销售类
        /// </summary>
        public decimal? FactAmount_Sale { get; set; }
        /// <summary>
        /// 实际销售-香烟类
        /// </summary>
        public bool ShowCigarette { get; set; }
        /// <summary>
        /// 实际销售-香烟类
        /// </summary>
        public string CigaretteType { get; set; }
        /// <summary>
        /// 实际销售-香烟类
        /// </summary>
        public string CigaretteTypeIds { get; set; }
        /// <summary>
        /// 实际销售-香烟类
        /// </summary>
        public decimal? SellCount_Cigarette { get; set; }
        /// <summary>
        /// 实际销售-香烟类
        /// </summary>
        public decimal? FactAmount_Cigarette { get; set; }
        /// <summary>
        /// 实际销售-手机支付
        /// </summary>
        public decimal? TicketCount_Mobilepayment { get; set; }
        /// <summary>
        /// 实际销售-手机支付
        /// </summary>
        public decimal? FactAmount_Mobilepayment { get; set; }

        /// <summary>
        /// This Endaccount_State is an int, like the field of the same name in EndaccountModel.
        /// Nothing copies it between the two classes, and an unset object reads 0.
        /// </summary>
        public int Endaccount_State { get; set; }

        public int Transfer_Type { get; set; }
        /// <summary>
        /// An object never assigned reads 0 here, the same as an explicit 0, so the two cases
        /// cannot be told apart.
        /// </summary>
        public int InSalesType { get; set; } // 1 手机支付 0 现金
        public int BusinessLogType { get; set; }//业务日志类型
        /// <summary>
        /// Both lists stay null until assigned because no constructor creates them. Enumerating
        /// either one with foreach or LINQ when it was never set throws NullReferenceException.
        /// </summary>
        public List<AuditInfoModel> AuditInfoList { get; set; }
        public List<OPERATELOGModel> OPERATELOGList { get; set; }
    }

    /// <summary>
    /// Both totals are non-nullable decimals that start at 0, so an object that was never filled
    /// reports zero count and zero amount rather than absence.
    /// </summary>
    public class EndaccountSaleModel
    {
        public decimal FactSaleCount { get; set; }
        public decimal FactSaleAmount { get; set; }
    }

    /// <summary>
    /// Its property names are upper-case (SERVERPART_NAME, SHOPNAME), unlike Serverpart_Name in the
    /// other models. Nothing matches them to those models by exact name, and TOTALSELLAMOUNT and
    /// AMOUNT are stored side by side with no difference computed.
    /// </summary>
    public class EndaccountErrorModel
    {
        public int ENDACCOUNT_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public string SHOPNAME { get; set; }
        public string ENDACCOUNT_DATE { get; set; }
        public decimal TOTALSELLAMOUNT { get; set; }
        public decimal AMOUNT { get; set; }
        /// <summary>
        /// ENDDATE_Start and ENDDATE_End are free strings. No check enforces that the start
        /// precedes the end, or that either one is non-empty.
        /// </summary>
        public string ENDDATE_Start { get; set; }
        public string ENDDATE_End { get; set; }
    }

    /// <summary>
    /// Every property here uses a private backing field and a setter that writes only when the
    /// incoming value differs. No event, flag or counter is raised in either branch, so after any
    /// set the field holds the new value exactly as an auto-property would.
    /// </summary>
    public class UnUpLoadShopModel
    {
        private string _Statistics_Date;
        [DataMember()]
        public string Statistics_Date
        {
            get { return _Statistics_Date; }
            set
            {
                // For strings, != compares contents, not references. Setting "A" when the field
                // already holds "A" skips the write, and setting null over "A" writes null.
                if (_Statistics_Date != value)
                {
                    _Statistics_Date = value;
                }
            }
        }

        private int? _Serverpart_ID;
        [DataMember()]
        public int? Serverpart_ID
        {
            get { return _Serverpart_ID; }
            set
            {
                // For int? the lifted != treats two nulls as equal. null to null skips the write,
                // null to 5 writes 5, and 5 to null writes null, clearing the value.
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember()]
        public string Serverpart_Name
        {
            get { return _Serverpart_Name; }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }

        private int? _ServerpartShop_ID;
        [DataMember()]
        public int? ServerpartShop_ID
        {
            get { return _ServerpartShop_ID; }
            set
            {
                if (_ServerpartShop_ID != value)
                {
                    _ServerpartShop_ID = value;
                }
            }
        }

        private string _ServerpartShop_Name;
        [DataMember()]
        public string ServerpartShop_Name
        {
            get { return _ServerpartShop_Name; }
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
        }


    }

    /// <summary>
    /// Mixes backing-field properties with auto-properties. Reading and writing behave the same for
    /// both kinds, since the compare-before-assign setters raise nothing.
    /// </summary>
    public class ShopEndaccountSumModel
    {

        private int? _Serverpart_ID;
        [DataMember()]
        public int? Serverpart_ID
        {
            get { return _Serverpart_ID; }
            set
            {
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember()]
        public string Serverpart_Name
        {
            get { return _Serverpart_Name; }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }
        [DataMember()]
        public string ServerpartShop_Code { get; set; }
        [DataMember()]
        public string ServerpartShop_Name { get; set; }
        [DataMember()]
        public string ServerpartShop_ICO { get; set; }
        /// <summary>
        /// ShopRegion_Name_A and ShopRegion_Name_B pair with Revenue_Amount_A and Revenue_Amount_B
        /// only by suffix. Nothing in the class links a name to its amount.
        /// </summary>
        [DataMember()]
        public string ShopRegion_Name_A { get; set; }
        [DataMember()]
        public string ShopRegion_Name_B { get; set; }
        /// <summary>
        /// Revenue_Amount, Revenue_Amount_A and Revenue_Amount_B are independent. No code enforces
        /// that A plus B equals the total, so for example 100, 60 and 30 can be stored together.
        /// </summary>
        [DataMember()]
        public decimal Revenue_Amount { get; set; }
        [DataMember()]
        public decimal Revenue_Amount_A { get; set; }
        [DataMember()]
        public decimal Revenue_Amount_B { get; set; }

        /// <summary>
        /// Deal_Count and Total_Count are ints starting at 0, and nothing keeps Deal_Count at or
        /// below Total_Count. A ratio built from them throws DivideByZeroException when Total_Count
        /// is 0 in integer or decimal division.
        /// </summary>
        [DataMember()]
        public int Deal_Count { get; set; }
        [DataMember()]
        public int Total_Count { get; set; }


        [DataMember()]
        public int Treatment_MarkState { get; set; }
        /// <summary>
        /// VerifyList and VerifiedList start as null. Nothing moves an entry from one list to the
        /// other or prevents the same entry from appearing in both.
        /// </summary>
        [DataMember()]
        public List<LabelValueModel> VerifyList { get; set; }
        [DataMember()]
        public List<LabelValueModel> VerifiedList { get; set; }
    }

    /// <summary>
    /// Every value here is nullable, so a missing amount is distinct from 0. Arithmetic across
    /// fields follows lifted operators: CashPay_Amount 100 plus MobilePay_Amount null gives null,
    /// not 100.
    /// </summary>
    public class RevenueDataModel
    {
        private int? _Serverpart_ID;
        [DataMember()]
        public int? Serverpart_ID
        {
            get { return _Serverpart_ID; }
            set
            {
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember()]
        public string Serverpart_Name
        {
            get { return _Serverpart_Name; }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }

        private int? _ServerpartShop_ID;
        [DataMember()]
        public int? ServerpartShop_ID
        {
            get { return _ServerpartShop_ID; }
            set
            {
                if (_ServerpartShop_ID != value)
                {
                    _ServerpartShop_ID = value;
                }
            }
        }

        private string _ServerpartShop_Name;
        [DataMember()]
        public string ServerpartShop_Name
        {
            get { return _ServerpartShop_Name; }
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
        }

        private int? _ServerpartShop_Region;
        [DataMember()]
        public int? ServerpartShop_Region
        {
            get { return _ServerpartShop_Region; }
            set
            {
                if (_ServerpartShop_Region != value)
                {
                    _ServerpartShop_Region = value;
                }
            }
        }

        private string _ServerpartShop_ShortName;
        [DataMember()]
        public string ServerpartShop_ShortName
        {
            get { return _ServerpartShop_ShortName; }
            set
            {
                if (_ServerpartShop_ShortName != value)
                {
                    _ServerpartShop_ShortName = value;
                }
            }
        }

        private int? _ServerpartShop_Trade;
        [DataMember()]
        public int? ServerpartShop_Trade
        {
            get { return _ServerpartShop_Trade; }
            set
            {
                if (_ServerpartShop_Trade != value)
                {
                    _ServerpartShop_Trade = value;
                }
            }
        }

        /// <summary>
        /// Ticket_Count is int? here but decimal in the Endaccount models. Taking it from there
        /// needs an explicit cast that drops any fraction, while going the other way converts
        /// implicitly.
        /// </summary>
        private int? _Ticket_Count;
        [DataMember()]
        public int? Ticket_Count
        {
            get { return _Ticket_Count; }
            set
            {
                if (_Ticket_Count != value)
                {
                    _Ticket_Count = value;
                }
            }
        }

        private decimal? _Total_Count;
        [DataMember()]
        public decimal? Total_Count
        {
            get { return _Total_Count; }
            set
            {
                if (_Total_Count != value)
                {
                    _Total_Count = value;
                }
            }
        }

        private decimal? _Total_OffAmount;
        [DataMember()]
        public decimal? Total_OffAmount
        {
            get { return _Total_OffAmount; }
            set
            {
                if (_Total_OffAmount != value)
                {
                    _Total_OffAmount = value;
                }
            }
        }

        private decimal? _Revenue_Amount;
        [DataMember()]
        public decimal? Revenue_Amount
        {
            get { return _Revenue_Amount; }
            set
            {
                if (_Revenue_Amount != value)
                {
                    _Revenue_Amount = value;
                }
            }
        }

        /// <summary>
        /// Different_Price_Less and Different_Price_More are stored separately. Nothing nets one
        /// against the other or checks their sign.
        /// </summary>
        private decimal? _Different_Price_Less;
        [DataMember()]
        public decimal? Different_Price_Less
        {
            get { return _Different_Price_Less; }
            set
            {
                if (_Different_Price_Less != value)
                {
                    _Different_Price_Less = value;
                }
            }
        }

        private decimal? _Different_Price_More;
        [DataMember()]
        public decimal? Different_Price_More
        {
            get { return _Different_Price_More; }
            set
            {
                if (_Different_Price_More != value)
                {
                    _Different_Price_More = value;
                }
            }
        }

        private decimal? _CashPay_Amount;
        [DataMember()]
        public decimal? CashPay_Amount
        {
            get { return _CashPay_Amount; }
            set
            {
                if (_CashPay_Amount != value)
                {
                    _CashPay_Amount = value;
                }
            }
        }

        private decimal? _MobilePay_Amount;
        [DataMember()]
        public decimal? MobilePay_Amount
        {
            get { return _MobilePay_Amount; }
            set
            {
                if (_MobilePay_Amount != value)
                {
                    _MobilePay_Amount = value;
                }
            }
        }

        private decimal? _CostBill_Amount;
        [DataMember()]
        public decimal? CostBill_Amount
        {
            get { return _CostBill_Amount; }
            set
            {
                if (_CostBill_Amount != value)
                {
                    _CostBill_Amount = value;
                }
            }
        }

        private decimal? _InternalPay_Amount;
        [DataMember()]
        public decimal? InternalPay_Amount
        {
            get { return _InternalPay_Amount; }
            set
            {
                if (_InternalPay_Amount != value)
                {
                    _InternalPay_Amount = value;
                }
            }
        }

        private decimal? _YFHD_Amount;
        [DataMember()]
        public decimal? YFHD_Amount
        {
            get { return _YFHD_Amount; }
            set
            {
                if (_YFHD_Amount != value)
                {
                    _YFHD_Amount = value;
                }
            }
        }

        /// <summary>
        /// Business_Type holds the numeric code as short?. Setting it does not change
        /// Business_Type_Text, which is assigned on its own.
        /// </summary>
        private short? _Business_Type;
        [DataMember()]
        public short? Business_Type
        {
            get { return _Business_Type; }
            set
            {
                if (_Business_Type != value)
                {
                    _Business_Type = value;
                }
            }
        }

        /// <summary>
        /// The text is never derived from Business_Type in this class. The code and the label can
        /// disagree if only one of them is updated.
        /// </summary>
        private string _Business_Type_Text;
        /// <summary>
        /// 业务类型 1销售 10销售冲红 20手工冲红 21手工支付 3调拨 4报废 5盘点修正 6返利金 7充值卡 8折扣 50赠送 30退货 
        /// </summary>
        [DataMember()]
        public string Business_Type_Text
        {
            get { return _Business_Type_Text; }
            set
            {
                if (_Business_Type_Text != value)
                {
                    _Business_Type_Text = value;
                }
            }
        }

        /// <summary>
        /// Transfer_Type is short? here, so an int value from EndaccountModel needs an explicit
        /// cast, and a value outside the short range would not fit.
        /// </summary>
        private short? _Transfer_Type;
        [DataMember()]
        public short? Transfer_Type
        {
            get { return _Transfer_Type; }
            set
            {
                if (_Transfer_Type != value)
                {
                    _Transfer_Type = value;
                }
            }
        }
    }

    /// <summary>
    /// Carries one statistics row per shop or group, with optional business-type and merchant
    /// fields, plus three nested revenue breakdowns. Its properties use the same
    /// compare-before-assign pattern as the classes above.
    /// </summary>
    public class RevenueStatisticsModel
    {
        /// <summary>
        /// LineIndex is a string, so ordering rows by it is textual: "10" sorts before "9".
        /// </summary>
        private string _LineIndex;
        [DataMember()]
        public string LineIndex
        {
            get { return _LineIndex; }
            set
            {
                if (_LineIndex != value)
                {
                    _LineIndex = value;
                }
            }
        }

        private int? _Serverpart_ID;
        [DataMember()]
        public int? Serverpart_ID
        {
            get { return _Serverpart_ID; }
            set
            {
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember()]
        public string Serverpart_Name
        {
            get { return _Serverpart_Name; }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }

        /// <summary>
        /// ServerpartShop_Id is a plain string auto-property here, while RevenueDataModel has
        /// ServerpartShop_ID as int?. The names differ in case, and moving a value across needs
        /// parsing one way or formatting the other.
        /// </summary>
        public string ServerpartShop_Id { get; set; }
        private string _ServerpartShop_Name;
        [DataMember()]
        public string ServerpartShop_Name
        {
            get { return _ServerpartShop_Name; }
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
        }

        /// <summary>
        /// Shop_Count is nullable, so a row with no count reads null rather than 0.
        /// </summary>
        private int? _Shop_Count;
        [DataMember()]
        public int? Shop_Count
        {
            get { return _Shop_Count; }
            set
            {
                if (_Shop_Count != value)
                {
                    _Shop_Count = value;
                }
            }
        }

        private short? _Business_Type;
        [DataMember()]
        public short? Business_Type
        {
            get { return _Business_Type; }
            set
            {
                if (_Business_Type != value)
                {
                    _Business_Type = value;
                }
            }
        }

        private string _Business_Type_Text;
        /// <summary>
        /// 业务类型 1销售 10销售冲红 20手工冲红 21手工支付 3调拨 4报废 5盘点修正 6返利金 7充值卡 8折扣 50赠送 30退货 
        /// </summary>
        [DataMember()]
        public string Business_Type_Text
        {
            get { return _Business_Type_Text; }
            set
            {
                if (_Business_Type_Text != value)
                {
                    _Business_Type_Text = value;
                }
            }
        }

        private short? _Transfer_Type;
        [DataMember()]
        public short? Transfer_Type
        {
            get { return _Transfer_Type; }
            set
            {
                if (_Transfer_Type != value)
                {
                    _Transfer_Type = value;
                }
            }
        }
        private string _Statistics_Date;
        [DataMember()]
        public string Statistics_Date
        {
            get { return _Statistics_Date; }
            set
            {
                if (_Statistics_Date != value)
                {
                    _Statistics_Date = value;
                }
            }
        }

        /// <summary>
        /// ShopTrade and MERCHANTS_ID are decimal?, whereas ServerpartShop_Trade in
        /// RevenueDataModel is int?. An int? converts to decimal? implicitly, but the reverse needs
        /// a cast.
        /// </summary>
        public decimal? ShopTrade { get; set; }
        public decimal? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// TotalRevenue, RegionARevenue and RegionBRevenue start as null and are separate objects.
        /// Nothing here fills them or keeps the total consistent with the two regional parts.
        /// </summary>
        public RevenueDetailModel TotalRevenue { get; set; }
        public RevenueDetailModel RegionARevenue { get; set; }
        public RevenueDetailModel RegionBRevenue { get; set; }
    }


}
