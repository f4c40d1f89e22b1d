using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 合同
    /// </summary>
    public class ContractMerchantModel
    {
        public decimal SPREGIONTYPE_INDEX { get; set; }
        public decimal SERVERPART_INDEX { get; set; }
        public decimal? BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }
        /// <summary>
        /// 合同Id
        /// </summary>
        public decimal? REGISTERCOMPACT_ID { get; set; }
        /// <summary>
        /// 片区Id
        /// </summary>
        public decimal SPREGIONTYPE_ID { get; set; }
        /// <summary>
        /// 片区名字
        /// </summary>
        public string SPREGIONTYPE_NAME { get; set; }
        /// <summary>
        /// 公共事业Id
        /// </summary>
        public decimal SERVERPART_ID { get; set; }
        /// <summary>
        /// 公共事业名称
        /// </summary>
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// 公事点位Id
        /// </summary>
        public string ShopId { get; set; }
        /// <summary>
        /// 商铺名称，点位名称
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// 客户Id
        /// </summary>
        public decimal? MERCHANTS_ID { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string MERCHANTS_NAME { get; set; }

        /// <summary>
        /// 合同开始日期
        /// </summary>
        public string COMPACT_STARTDATE { get; set; }

        /// <summary>
        /// 合同结束日期
        /// </summary>
        public string COMPACT_ENDDATE { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        public decimal? COMPACT_AMOUNT { get; set; }
        /// <summary>
        /// 保证金
        /// </summary>
        public decimal? SECURITYDEPOSIT { get; set; }

        /// <summary>
        /// 租金
        /// </summary>
        public string RENTFEE { get; set; }
        /// <summary>
        /// 保底比例
        /// </summary>
        public decimal? GUARANTEERATIO { get; set; }
        /// <summary>
        /// 最低营业额
        /// </summary>
        public string MINTURNOVER { get; set; }

        /// <summary>
        /// 业态类型(2000-固定租金 3000-保底+提成)
        /// </summary>
        public decimal? BusinessType { get; set; }
        /// <summary>
        /// 业态类型描述
        /// </summary>
        public string BusinessTypeDesc
        {
            get
            {
                // BusinessType is nullable, and a null type compares unequal to the enum value.
                // Only an exact match with 固定租金 gives "固定"; null and every other code, known or
                // not, fall through to "保底+提成".
                if (BusinessType == (decimal)BusinessTypeEnum.固定租金)
                {
                    return "固定";
                }
                else
                {
                    // Default branch, reached for null and for every code other than 固定租金.
                    return "保底+提成";
                }
            }
        }
        /// <summary>
        /// 第一年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFirst { get; set; }

        /// <summary>
        /// 第二年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERSecond { get; set; }

        /// <summary>
        /// 第三年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERThird { get; set; }

        /// <summary>
        /// 第四年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFourth { get; set; }

        /// <summary>
        /// 第五年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFifth { get; set; }

    }

    /// <summary>
    /// 合同树形目录
    /// </summary>
    public class ContractMerchantNestingModel
    {
        /// <summary>
        /// Non-nullable, so a node built without a region reads 0 rather than null. SERVERPART_ID
        /// below is nullable and can stay null.
        /// </summary>
        public decimal SPREGIONTYPE_ID { get; set; }

        public string SPREGIONTYPE_NAME { get; set; }

        public decimal? SERVERPART_ID { get; set; }

        public string SERVERPART_NAME { get; set; }

        public string SERVERPARTSHOP_ID { get; set; }

        public string SERVERPARTSHOP_NAME { get; set; }
        /// <summary>
        /// 合同Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 点位名称 
        /// </summary>
        public string Name { get; set; }

        public decimal? BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }
        /// <summary>
        /// 合同Id
        /// </summary>
        public decimal? REGISTERCOMPACT_ID { get; set; }


        /// <summary>
        /// 客户Id
        /// </summary>
        public decimal? MERCHANTS_ID { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string MERCHANTS_NAME { get; set; }

        /// <summary>
        /// 合同开始日期
        /// </summary>
        public string COMPACT_STARTDATE { get; set; }

        /// <summary>
        /// 合同结束日期
        /// </summary>
        public string COMPACT_ENDDATE { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        public decimal? COMPACT_AMOUNT { get; set; }
        /// <summary>
        /// 保证金
        /// </summary>
        public decimal? SECURITYDEPOSIT { get; set; }

        /// <summary>
        /// 租金
        /// </summary>
        public string RENTFEE { get; set; }
        /// <summary>
        /// 保底比例
        /// </summary>
        public decimal? GUARANTEERATIO { get; set; }
        /// <summary>
        /// 最低营业额
        /// </summary>
        public string MINTURNOVER { get; set; }
        /// <summary>
        /// 业态类型(2000-固定租金 3000-保底+提成)
        /// </summary>
        public decimal? BusinessType { get; set; }
        /// <summary>
        /// 业态类型描述
        /// </summary>
        public string BusinessTypeDesc
        {
            get
            {
                // Same rule as ContractMerchantModel.BusinessTypeDesc and must change with it.
                // ReconciliationItemModel.BusinessTypeDesc is a plain settable string, so this
                // getter does not keep it in step.
                if (BusinessType == (decimal)BusinessTypeEnum.固定租金)
                {
                    return "固定";
                }
                else
                {
                    return "保底+提成";
                }
            }
        }
        /// <summary>
        /// 第一年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFirst { get; set; }

        /// <summary>
        /// 第二年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERSecond { get; set; }

        /// <summary>
        /// 第三年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERThird { get; set; }

        /// <summary>
        /// 第四年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFourth { get; set; }

        /// <summary>
        /// 第五年 - 最低营业额
        /// </summary>
        public decimal? MINTURNOVERFifth { get; set; }
    }

    /// <summary>
    /// 对账模型
    /// </summary>
    public partial class ReconciliationModel
    {
        /// <summary>
        /// 合同项目ID
        /// </summary>
        public decimal? BusinessProject_Id { get; set; }
        /// <summary>
        /// 业态名称
        /// </summary>
        public string BusinessProject_Name { get; set; }
        /// <summary>
        /// 合同ID
        /// </summary>
        public decimal? RegisterCompact_Id { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public decimal? Merchants_Id { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string Merchants_Name { get; set; }
        /// <summary>
        /// 片区(集合)
        /// </summary>
        public string SpregionType_Ids { get; set; }
        /// <summary>
        /// 片区名称
        /// </summary>
        public string SpregionType_Name { get; set; }
        /// <summary>
        /// 公事(集合)
        /// </summary>
        public string ServerPart_Ids { get; set; }
        /// <summary>
        /// 公事名称
        /// </summary>
        public string ServerPart_Name { get; set; }
        /// 公事点位Id
        public string ServerPartShop_Id { get; set; }
        /// <summary>
        /// 公事点位名称
        /// </summary>
        public string ServerPartShop_Name { get; set; }
        /// <summary>
        /// 供对账时间下拉用
        /// </summary>
        public string Dates { get; set; }

        /// <summary>
        /// 合同开始日期
        /// </summary>
        public DateTime? Compact_StartDate { get; set; }

        /// <summary>
        /// 合同结束日期
        /// </summary>
        public DateTime? Compact_EndDate { get; set; }

        /// <summary>
        /// 装修期开始日期
        /// </summary>
        public DateTime? Project_StartDate { get; set; }

        /// <summary>
        /// 装修期结束日期
        /// </summary>
        public DateTime? Project_EndDate { get; set; }

        /// <summary>
        /// 业态类型
        /// </summary>
        public Nullable<int> Business_Type { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        public Nullable<int> Settlement_Modes { get; set; }

        /// <summary>
        /// 结算周期
        /// </summary>
        public Nullable<int> Settlement_Cycle { get; set; }

        /// <summary>
        /// 转款模式
        /// </summary>
        public Nullable<int> Switch_Modes { get; set; }

        /// <summary>
        /// 保底价格
        /// </summary>
        public Nullable<double> Guarantee_Price { get; set; }
        /// <summary>
        /// 装修期天数
        /// </summary>
        public Nullable<long> Project_Days { get; set; }
        /// <summary>
        /// 日志列表
        /// </summary>
        public List<BUSINESSLOGModel> LogList { get; set; } = new List<BUSINESSLOGModel>();
        /// <summary>
        /// 业态转款修改日志列表
        /// </summary>
        public List<BUSINESSLOGModel> SwitchLogList { get; set; } = new List<BUSINESSLOGModel>();

        /// <summary>
        /// 项目周期（节点）列表
        /// </summary>
        public NestingModel<ReconciliationItemModel> ProjectPeriodList { get; set; } = new NestingModel<ReconciliationItemModel>()
        {
            children = new List<NestingModel<ReconciliationItemModel>>(),
            node = new ReconciliationItemModel()
        };

        /// <summary>
        /// 备注(单据描述)
        /// </summary>
        public string BusinessProject_Desc { get; set; }
    }

    /// <summary>
    /// 对账周期子项模型
    /// </summary>
    public class ReconciliationItemModel
    {
        public decimal? ShopRoyalty_Id { get; set; }

        /// <summary>
        /// 期间序号(商铺业态转款表)
        /// </summary>
        public Nullable<int> PeriodIndex { get; set; }
        /// <summary>
        /// 期间序号格式化
        /// </summary>
        public string PeriodIndexStr { get; set; }
        /// <summary>
        /// 周期描述(从商铺业态转款表取)
        /// </summary>
        public string PeriodDesc { get; set; }

        /// <summary>
        /// 周期开始日期
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// 周期结束日期
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// 业态类型(2000-固定租金 3000-保底+提成)
        /// </summary>
        public Nullable<decimal> BusinessType { get; set; }
        /// <summary>
        /// 业态类型描述
        /// </summary>
        public string BusinessTypeDesc { get; set; }

        /// <summary>
        /// 现金支付金额
        /// </summary>
        public Nullable<decimal> CashAmount { get; set; }

        /// <summary>
        /// 现金纠正
        /// </summary>
        public Nullable<decimal> CashCorrect { get; set; }

        /// <summary>
        /// 移动支付总额
        /// </summary>
        public Nullable<decimal> MobilePayAmount { get; set; }

        /// <summary>
        ///  移动纠正
        /// </summary>
        public Nullable<decimal> MobilePayCorrect { get; set; }

        /// <summary>
        /// 营业总额
        /// </summary>
        public Nullable<decimal> RevenueAmount { get; set; }

        /// <summary>
        /// 保底金额
        /// </summary>
        public Nullable<decimal> GuaranteeFee { get; set; }

        /// <summary>
        /// 保底比例
        /// </summary>
        public Nullable<decimal> GuaranteeRatio { get; set; }

        /// <summary>
        /// 最低营业额
        /// </summary>
        public Nullable<decimal> MinturnOver { get; set; }

        /// <summary>
        /// 提成金额
        /// </summary>
        public Nullable<decimal> RoyaltyAmount { get; set; }

        /// <summary>
        /// 下级提成金额
        /// </summary>
        public Nullable<decimal> SubroyaltyAmount { get; set; }

        /// <summary>
        /// 理论提成
        /// </summary>
        public Nullable<decimal> RoyaltyTheory { get; set; }

        /// <summary>
        /// 理论下级提成
        /// </summary>
        public Nullable<decimal> SubroyaltyTheory { get; set; }

        /// <summary>
        /// 物业费
        /// </summary>
        public Nullable<decimal> PropertyFee { get; set; }

        /// <summary>
        /// 房租
        /// </summary>
        public Nullable<decimal> HouseRent { get; set; }

        /// <summary>
        /// 违约金
        /// </summary>
        public Nullable<decimal> BreachPenalty { get; set; }

        /// <summary>
        /// 电费
        /// </summary>
        public Nullable<decimal> ElectricityCharge { get; set; }

        /// <summary>
        /// 水费
        /// </summary>
        public Nullable<decimal> WaterCharge { get; set; }

        /// <summary>
        /// 其他费用(单据描述)
        /// </summary>
        public Nullable<decimal> OtherFee { get; set; }

        /// <summary>
        /// 已交费用
        /// </summary>
        public Nullable<decimal> PaidFee { get; set; }

        /// <summary>
        /// 合同 - 已交费用（90.10)
        /// </summary>
        public Nullable<decimal> PaidFee_9010 { get; set; }

        /// <summary>
        /// 转款 - 已交费用(90.20)
        /// </summary>
        public Nullable<decimal> PaidFee_9020 { get; set; }

        /// <summary>
        /// 兑付 - 已交费用(90.30)
        /// </summary>
        public Nullable<decimal> PaidFee_9030 { get; set; }

        /// <summary>
        /// 保证金 - 已交费用(90.50)
        /// </summary>
        public Nullable<decimal> PaidFee_9050 { get; set; }

        /// <summary>
        /// 其他费用 - 已交费用(90.90)
        /// </summary>
        public Nullable<decimal> PaidFee_9090 { get; set; }

        /// <summary>
        /// 保底补提 - 已交费用(90.99）
        /// </summary>
        public Nullable<decimal> PaidFee_9099 { get; set; }
        /// <summary>
        /// 合计费用
        /// </summary>
        public Nullable<decimal> TotalFee { get; set; }

        /// <summary>
        /// 房租缴纳
        /// </summary>
        public Nullable<decimal> RentPayment { get; set; }

        /// <summary>
        /// 应收金额
        /// </summary>
        public Nullable<decimal> ReceivableAmount { get; set; }

        /// <summary>
        /// 退补金额
        /// </summary>
        public Nullable<decimal> RefundSupplement { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否允许申请补退
        /// </summary>
        public Nullable<bool> AllowApply { get; set; }

        /// <summary>
        /// 申请补退是否成功
        /// </summary>
        public bool IsApplySuccess { get; set; }

        /// <summary>
        /// 申请补退成功之后的退补金额
        /// </summary>
        public Nullable<decimal> ApplySuccessRefundSupplement { get; set; }

        /// <summary>
        /// 商铺业态转款应收纠正金额
        /// </summary>
        public Nullable<decimal> CorrectAmount { get; set; }

        #region 流程审核状态Id
        /// <summary>
        /// 营业额确认流程Id
        /// </summary>
        public Nullable<int> RevenueConfirmId { get; set; }

        /// <summary>
        /// 业态转款审批流程Id
        /// </summary>
        public Nullable<int> BusinessApprovalId { get; set; }
        #endregion

        /// <summary>
        /// 日结状态
        /// 0表示当前收款账户不存在待日结单据
        /// 10表示待日结单据的收款状态为：未收定
        /// 20表示待日结单据的收款状态为：抛单中
        /// 30表示待日结单据的收款状态为：已抛单
        /// 40表示待日结单据的收款状态为：未找到(暂取消该状态)
        /// 50表示待日结单据的收款状态为：抛单失败（暂取消该状态）
        /// 60表示待日结单据的收款状态为：已收款
        /// 70表示待日结单据的收款状态为：有效
        /// </summary>
        public int SettlementState { get; set; }

        /// <summary>
        /// 是否为提前结算
        /// </summary>
        public bool EarlySettlement { get; set; }
    }

    /// <summary>
    /// 月度核账明细模型
    /// </summary>
    public class MonthAccountDiffModel
    {
        #region 分组信息
        private string _STATISTICS_MONTH;
        /// <summary>
        /// 统计日期（分组，年月表示）
        /// </summary>
        public string STATISTICS_MONTH
        {
            // Returns the stored text as-is. A month that was never set reads null, not an empty
            // string.
            get { return _STATISTICS_MONTH; }
            set
            {
                // For strings the check compares values ordinally, so only identical month text is
                // skipped and anything else is stored unchanged. Nothing is raised either way.
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
        }

        public Nullable<int> SPREGIONTYPE_ID { get; set; }
        public string SPREGIONTYPE_NAME { get; set; }

        public Nullable<int> SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }

        public string SERVERPARTSHOP_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }

        /// <summary>
        /// These ids are int?, while the contract and reconciliation models use decimal?. Copying
        /// into them needs an explicit cast, which drops any fraction and throws OverflowException
        /// outside the int range, e.g. 2147483648.
        /// </summary>
        public Nullable<int> BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }

        /// <summary>
        /// Also int?. A null decimal? id cast to int? stays null, so a missing contract id does not
        /// throw, but a value above int.MaxValue does.
        /// </summary>
        public Nullable<int> REGISTERCOMPACT_ID { get; set; }

        public Nullable<int> MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }

        /// <summary>
        /// Dates are text here, unlike the DateTime? contract dates on ReconciliationModel. No
        /// format is enforced, so ordering or comparing them is string comparison and only follows
        /// the calendar when every value uses the same zero-padded form. For example, "2021-03-01"
        /// sorts before "2021-10-01", but "2021-3-1" sorts after it.
        /// </summary>
        public string COMPACT_STARTDATE { get; set; }
        public string COMPACT_ENDDATE { get; set; }
        public string COMPACT_DESC { get; set; }
        /// <summary>
        /// int? here but decimal? for ShopRoyalty_Id on ReconciliationItemModel, so the same cast
        /// rules apply when matching the two.
        /// </summary>
        public Nullable<int> ShopRoyaltyId { get; set; }
        public Nullable<int> SettlementModes { get; set; }
        /// <summary>
        /// Held as text like the contract dates, so the same string-ordering caution applies.
        /// </summary>
        public string SwitchDate { get; set; }
        #endregion

        #region 期间信息
        /// <summary>
        /// 业态类型
        /// </summary>
        public Nullable<decimal> BusinessType { get; set; }
        /// <summary>
        /// 期间序号(业态转款期间序号)
        /// </summary>
        public Nullable<int> Index { get; set; }
        /// <summary>
        /// Text form of the period index, set on its own. Nothing here keeps it in step with Index.
        /// </summary>
        public string IndexStr { get; set; }
        /// <summary>
        /// 业态转款周期描述
        /// </summary>
        public string IndexDesc { get; set; }
        /// <summary>
        /// 当前装修期开始时间
        /// </summary>
        public string DecorateStartDate { get; set; }
        /// <summary>
        /// 当前装修期结束时间
        /// </summary>
        public string DecorateEndDate { get; set; }
        /// <summary>
        /// 当前装修期描述
        /// </summary>
        public string DecorateDesc { get; set; }
        #endregion

        #region 实际收款
        /// <summary>
        /// 收缴总额-当月 Math.Round(sum(MonthAccountBill.CurMonthRevenue),/*summary accuracy*/2)
        /// </summary>
        public decimal CurMonthRevenue { get; set; }

        /// <summary>
        /// 营业总额 Math.Round(sum(MonthAccountBill.RevenueAmount),/*summary accuracy*/2)
        /// </summary>
        public decimal TotalRevenueAmount { get; set; }

        /// <summary>
        /// 收缴总额-上月 Math.Round(sum(MonthAccountBill.CurMonthRevenue),/*summary accuracy*/2)
        /// </summary>
        public decimal LastMonthRevenue { get; set; }

        /// <summary>
        /// 移动支付总额 Math.Round(Sum(MonthAccountBill.MobilePayAmount),/*summary accuracy*/2)
        /// </summary>
        private Nullable<decimal> _MOBILEPAY_AMOUNT;
        /// <summary>
        /// Unlike CurMonthRevenue, TotalRevenueAmount and LastMonthRevenue, which read 0 when never
        /// set, this amount can be null. An unset value here can therefore be told apart from a
        /// real zero.
        /// </summary>
        public Nullable<decimal> MOBILEPAY_AMOUNT
        {
            get { return _MOBILEPAY_AMOUNT; }
            set
            {
                // The guard only skips storing an equal value and raises nothing, so it acts like
                // a plain setter except for scale. Decimal equality ignores trailing zeros, so
                // with 1.0 stored, assigning 1.00 is skipped and ToString still gives "1.0". Null
                // against null counts as equal, while null against any number does not.
                if (_MOBILEPAY_AMOUNT != value)
                {
                    _MOBILEPAY_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// 现金支付金额  Math.Round(Sum(MonthAccountBill.CashAmount),/*summary accuracy*/2)
        /// </summary>
        private Nullable<decimal> _CASHPAY_AMOUNT;
        public Nullable<decimal> CASHPAY_AMOUNT
        {
            get { return _CASHPAY_AMOUNT; }
            set
            {
                // Same guard as MOBILEPAY_AMOUNT. If 5.0 is stored and 5.00 is assigned, 5.0 stays
                // in place, so the stored scale is whichever equal value was set first.
                if (_CASHPAY_AMOUNT != value)
                {
                    _CASHPAY_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// 移动总额纠正  Math.Round(Sum(MonthAccountBill.MobilePayCorrect),/*summary accuracy*/2)
        /// </summary>
        private Nullable<decimal> _MOBILEPAY_CORRECT;
        public Nullable<decimal> MOBILEPAY_CORRECT
        {
            get { return _MOBILEPAY_CORRECT; }
            set
            {
                // Same guard. Assigning 0 over a stored 0.00 keeps 0.00, but assigning null over 0
                // stores null, because the lifted comparison treats null and 0 as different.
                if (_MOBILEPAY_CORRECT != value)
                {
                    _MOBILEPAY_CORRECT = value;
                }
            }
        }

        /// <summary>
        /// CASHPAY_CORRECT
        /// </summary>
        private Nullable<decimal> _CASHPAY_CORRECT;
        public Nullable<decimal> CASHPAY_CORRECT
        {
            get { return _CASHPAY_CORRECT; }
            set
            {
                // Same guard as the other amounts, with the same first-scale-wins effect on
                // formatted output.
                if (_CASHPAY_CORRECT != value)
                {
                    _CASHPAY_CORRECT = value;
                }
            }
        }

        /// <summary>
        /// Remark
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否显示装修期
        /// </summary>
        public bool ShowDecorate { get; set; }

        #endregion

        #region 系统应收
        /// <summary>
        /// 本月收款总额-当月
        /// </summary>
        public Nullable<decimal> DailyCurMonthRevenue { get; set; }
        /// <summary>
        /// 本月收款总额-营业额 
        /// </summary>
        public Nullable<decimal> DailyRevenueAmount { get; set; }
        /// <summary>
        /// 本月收款总额-上月
        /// </summary>
        public Nullable<decimal> DailyLastMonthRevenue { get; set; }

        /// <summary>
        /// 差异-当月
        /// </summary>
        public Nullable<decimal> DiffCurMonthRevenue { get; set; }
        /// <summary>
        /// 差异-营业额
        /// </summary>
        public Nullable<decimal> DiffRevenueAmount { get; set; }
        /// <summary>
        /// 差异-上月
        /// </summary>
        public Nullable<decimal> DiffLastMonthRevenue { get; set; }
        #endregion

        /// <summary>
        /// 差异-消费调账
        /// </summary>
        public Nullable<decimal> RevenueSupplement { get; set; }

    }
}
