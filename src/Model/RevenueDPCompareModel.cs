using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 收银和对账对比用模型类
    /// </summary>
    public class RevenueDPCompareModel
    {
        /// <summary>
        /// 分账的日统计数据
        /// </summary>
        public BIZPSPLITMONTHModel BIZPSPLITMONTHModel { get; set; }
        /// <summary>
        /// 收银的日统计数据
        /// </summary>
        public BUSINESSPROJECTModel BUSINESSPROJECT { get; set; }
        /// <summary>
        /// 可以比较的比较数据集
        /// </summary>
        public List<CompareModel> Compares { get; set; } = new List<CompareModel>();
        /// <summary>
        /// 日统计合计行的比较数据
        /// </summary>
        public CompareModel CompareTotal { get; set; }
        /// <summary>
        /// 日统计中未比较的数据
        /// </summary>
        public List<CompareModel> UnCompares { get; set; }
        /// <summary>
        /// 分账的合计统计数据
        /// </summary>
        public RevenueRecognitionModel RevenueRecognition { get; set; }
    }
    /// <summary>
    /// 对账和收银比较后的数据Entity
    /// </summary>
    public class CompareModel
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public string STATISTICS_DATE { get; set; }
        /// <summary>
        /// 国税分账的移动支付日统计数据
        /// </summary>
        public decimal? MobilePay_Amount { get; set; }
        /// <summary>
        /// 国税分账的现金日统计数据
        /// </summary>
        public decimal? CashPay_Amount { get; set; }
        /// <summary>
        /// 修正值
        /// </summary>
        private decimal? _Correct_Amount;
        /// <summary>
        /// Only Correct_Amount and the two correction fields use backing fields; the rest are
        /// auto-properties and behave the same to callers.
        /// </summary>
        public decimal? Correct_Amount
        {
            get { return _Correct_Amount; }
            set
            {
                if (_Correct_Amount != value)
                {
                    _Correct_Amount = value;
                }
            }
        }
        /// <summary>
        /// 收银的移动支付修正值
        /// </summary>
        private decimal? _Mobile_Correct;
        /// <summary>
        /// The mobile and cash corrections are kept separate from Correct_Amount; nothing here sums
        /// or cross-checks them.
        /// </summary>
        public decimal? Mobile_Correct
        {
            get { return _Mobile_Correct; }
            set
            {
                if (_Mobile_Correct != value)
                {
                    _Mobile_Correct = value;
                }
            }
        }
        /// <summary>
        /// 收银的现金支付修正值
        /// </summary>
        private decimal? _Cash_Correct;
        /// <summary>
        /// A null correction stays null; nothing in the model treats it as zero.
        /// </summary>
        public decimal? Cash_Correct
        {
            get { return _Cash_Correct; }
            set
            {
                if (_Cash_Correct != value)
                {
                    _Cash_Correct = value;
                }
            }
        }
        /// <summary>
        /// 收银的移动支付日统计
        /// </summary>
        public decimal? CURMOBILEPAY_AMOUNT { get; set; }
        /// <summary>
        /// 收银的现金支付日统计
        /// </summary>
        public decimal? CURCASHPAY_AMOUNT { get; set; }
        /// <summary>
        /// 收银和分账现金的日统计差额
        /// </summary>
        public decimal? DifferenceCash { get; set; }
        /// <summary>
        /// 收银和分账移动支付的日统计差额
        /// </summary>
        public decimal? DifferenceMobile { get; set; }
        /// <summary>
        /// 单行之间的TR合计用
        /// </summary>
        public decimal? DailyRowSum { get; set; }
        /// <summary>
        /// 单行之间的TR合计用
        /// </summary>
        public decimal? ProjectRowSum { get; set; }
        /// <summary>
        /// 单行之间的TR合计用
        /// </summary>
        public decimal? DifferenceRowSum { get; set; }
    }
}
