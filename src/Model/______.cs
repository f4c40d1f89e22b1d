using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 账序查询返回模型
    /// </summary>
    public class AccountReachedModel
    {
        /// <summary>
        /// 场地项目ID
        /// </summary>
        public decimal? BUSINESSPROJECT_ID { get; set; }
        /// <summary>
        /// 场地项目名称
        /// </summary>
        public string BUSINESSPROJECT_NAME { get; set; }
        /// <summary>
        /// 合作场地关系ID
        /// </summary>
        public decimal? REGISTERCOMPACT_ID { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public decimal? MERCHANTS_ID { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// 结算模式ID
        /// </summary>
        public decimal SPREGIONTYPE_ID { get; set; }
        /// <summary>
        /// 结算模式名称
        /// </summary>
        public string SPREGIONTYPE_NAME { get; set; }
        /// <summary>
        /// 场地ID
        /// </summary>
        public decimal? SERVERPART_ID { get; set; }
        /// <summary>
        /// 场地名称
        /// </summary>
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// 场地分店ID
        /// </summary>
        public string SERVERPARTSHOP_ID { get; set; }
        /// <summary>
        /// 场地分店名称
        /// </summary>
        public string SERVERPARTSHOP_NAME { get; set; }
        /// <summary>
        /// 申请凭证Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 申请凭证名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 结算模式
        /// </summary>
        public decimal? BusinessType { get; set; }
        /// <summary>
        /// 结算模式描述
        /// </summary>
        public string BusinessTypeDesc { get; set; }
        /// <summary>
        /// 分期数,分期数是为1时， 这个返回0 输出时在处理
        /// </summary>
        public int? Index { get; set; }
        /// <summary>
        /// 期数
        /// </summary>
        public string IndexStr
        {
            // Computed on every read and has no setter, so it cannot be filled from input. A null
            // Index gives an empty string, Index 3 gives "第 3 期", and Index 0, the
            // single-installment case, gives "第 0 期" unless the caller handles it.
            get
            {
                if (Index == null)
                    return "";
                return $"第 {Index} 期";
            }
        }
        /// <summary>
        /// 期数描述
        /// </summary>
        public string IndexDesc { get; set; }
        /// <summary>
        /// 收款-现金
        /// </summary>
        public decimal REVENUEDAILY_AMOUNTCash { get; set; }
        /// <summary>
        /// 收款-手机支付
        /// </summary>
        public decimal REVENUEDAILY_AMOUNTMobilePay { get; set; }
        /// <summary>
        /// 收款-总计
        /// </summary>
        public decimal REVENUEDAILY_AMOUNTTotal { get; set; }
        /// <summary>
        /// 保底费占比
        /// </summary>
        public decimal? GUARANTEERATIO { get; set; }
        /// <summary>
        /// 权利金金额
        /// </summary>
        public decimal ROYALTYAMOUNT { get; set; }
        /// <summary>
        /// 权利金实缴金额
        /// </summary>
        public decimal ROYALTYREALAMOUNT { get; set; }
        /// <summary>
        /// 权利金差异
        /// </summary>
        public decimal ROYALTYDIFFERENCE { get; set; }
        /// <summary>
        /// 分账权利金
        /// </summary>
        public decimal SUBROYALTYFEE { get; set; }
        /// <summary>
        /// 分账权利金-手机支付
        /// </summary>
        public decimal SUBROYALTYMobilePay { get; set; }
        /// <summary>
        /// 分账权利金-现金
        /// </summary>
        public decimal SUBROYALTYCash { get; set; }
        /// <summary>
        /// 分账权利金-总计 
        /// </summary>
        public decimal SUBROYALTYTotal { get; set; }
        /// <summary>
        /// 权利金总计，默认为分账权利金与权利金的和
        /// </summary>
        public decimal TOTALROYALTY { get; set; }
        /// <summary>
        /// 所有分账权利金的总和
        /// </summary>
        public decimal TOTALSUBROYALTY { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
    /// <summary>
    /// Groups what one revenue-approval step carries: the main approval record, its detail rows,
    /// the account-sequence entity and the next state. No member is initialised, so each one,
    /// including the list, stays null until assigned.
    /// </summary>
    public class ApplyAccountProinstModel
    {
        /// <summary>
        /// 营收入账审批主表
        /// </summary>
        BUSINESSAPPROVALModel _Businessapproval;
        /// <summary>
        /// 营收入账审批主表
        /// </summary>
        public BUSINESSAPPROVALModel BusinessapprovalModel
        {
            get { return _Businessapproval; }
            set { _Businessapproval = value; }
        }

        /// <summary>
        ///  营收入账审批子表列表
        /// </summary>
        List<SelfListModel<REVENUECONFIRMModel>> _RevenueconfirmModel;
        /// <summary>
        ///  营收入账审批子表列表
        /// </summary>
        public List<SelfListModel<REVENUECONFIRMModel>> RevenueconfirmModel
        {
            // Returns the stored list itself, not a copy, so changes made through this reference
            // affect the model.
            get { return _RevenueconfirmModel; }
            set { _RevenueconfirmModel = value; }
        }
        /// <summary>
        /// 账序实体
        /// </summary>
        BIZPSPLITMONTHModel _bizpsplitMonthModel;
        /// <summary>
        /// 账序实体
        /// </summary>
        public BIZPSPLITMONTHModel bizpsplitMonthModel
        {
            get { return _bizpsplitMonthModel; }
            set { _bizpsplitMonthModel = value; }
        }

        /// <summary>
        /// 下一个流程状态
        /// </summary>
        int? _nextApproveState;
        /// <summary>
        /// 下一个流程状态
        /// </summary>
        public int? nextApproveState
        {
            // Null when no next state has been set, which keeps it apart from any real state
            // value.
            get { return _nextApproveState; }
            set { _nextApproveState = value; }
        }

        /// <summary>
        /// Declared as String while the property uses string; both name System.String.
        /// </summary>
        String _SourcePlatform;
        public string SourcePlatform
        {
            get { return _SourcePlatform; }
            set { _SourcePlatform = value; }
        }
    }
}
