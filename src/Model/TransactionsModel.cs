using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 交易管理
    /// </summary>
    public class TransactionsModel
    {
        /// <summary>
        /// 交易日期
        /// </summary>
        public string PayDate { set; get; }

        /// <summary>
        /// 交易单号
        /// </summary>
        public string TradeNo { set; get; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal Amount { set; get; }

        /// <summary>
        /// 网点编号
        /// </summary>
        public string ServerpartCode { set; get; } = string.Empty;

        /// <summary>
        /// 网点编号ID
        /// </summary>
        public Nullable<int> ServerpartID { set; get; }

        /// <summary>
        /// 网点名称
        /// </summary>
        public string ServerpartName { set; get; } = string.Empty;

        /// <summary>
        /// 网店编号
        /// </summary>
        public string ServerpartShopCode { set; get; } = string.Empty;
        /// <summary>
        /// Unlike its neighbours this has no initializer, so it defaults to null, not empty, as
        /// PayDate and TradeNo do. Initializers run in the constructor. DataContractSerializer
        /// skips constructors, so fields absent from a payload arrive null there as well.
        /// </summary>
        public string ServerpartShopID { set; get; }

        /// <summary>
        /// 网店名称
        /// </summary>
        public string ServerpartShopName { set; get; } = string.Empty;

        /// <summary>
        /// 工位
        /// </summary>
        public string MachineCode { set; get; } = string.Empty;

        /// <summary>
        /// 数据来源
        /// </summary>
        public string PaymentType { set; get; } = string.Empty;

        /// <summary>
        /// 云平台比对状态
        /// </summary>
        public string LorsaliaRecordState { set; get; } = string.Empty;

        /// <summary>
        /// 手机支付服务商比对状态
        /// </summary>
        public string MobileRecordState { set; get; } = string.Empty;
    }
}
