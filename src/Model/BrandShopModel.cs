using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Dates are strings, so any sort or range check compares text and depends on the format the
    /// source writes. SHOWMORE_SIGN carries four codes while the other flags carry two, and as
    /// plain ints none of them is range-checked. SERVERPART_ID and SERVERPARTSHOP_ID are plain
    /// ints, so a missing id reads as 0. ShopEndAccountList is null until assigned.
    /// </summary>
    public class BrandShopModel
    {
        /// <summary>
        /// 营业日期
        /// </summary>
        public string ENDACCOUNT_DATE { get; set; }
        /// <summary>
        /// 服务区ID
        /// </summary>
        public int SERVERPART_ID { get; set; }
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// 商户档口ID
        /// </summary>
        public int SERVERPARTSHOP_ID { get; set; }
        /// <summary>
        /// 档口名
        /// </summary>
        public string SHOPNAME { get; set; }
        /// <summary>
        /// 业态Id
        /// </summary>
        public int BUSINESS_TYPE { get; set; }
        /// <summary>
        /// 业态名称
        /// </summary>
        public string BUSINESS_TYPENAME { get; set; }
        /// <summary>
        /// 营业尚可标签，0为尚可，1为多，2为少，3为异常
        /// </summary>
        public int SHOWMORE_SIGN { get; set; }
        /// <summary>
        /// 营业少标签，0为否，1为是
        /// </summary>
        public int SHOWLESS_SIGN { get; set; }
        /// <summary>
        /// 异常标签，0为否，1为是
        /// </summary>
        public int SHOWABNORMAL_SIGN { get; set; }
        /// <summary>
        /// 	未扫描标签，0为否，1为是
        /// </summary>
        public int SHOWSCAN_SIGN { get; set; }
        /// <summary>
        /// 提供物品标签，0为否，1为是
        /// </summary>
        public int SHOWSSUPPLY_SIGN { get; set; }
        /// <summary>
        /// 核查标签，0为否，1为是
        /// </summary>
        public int SHOWCHECK_SIGN { get; set; }
        /// <summary>
        /// 有驳回标签，0为否，1为是
        /// </summary>
        public int SHOWDEAL_SIGN { get; set; }
        /// <summary>
        /// 是否为未结账标签，0为否，1为是
        /// </summary>
        public int UNACCOUNT_SIGN { get; set; }
        /// <summary>
        /// 是否为扫描标签，0为非扫描，1为是
        /// </summary>
        public int INTERFACE_SIGN { get; set; }
        /// <summary>
        /// 现金交接款
        /// </summary>
        public decimal CASHPAY_TOTAL { get; set; }
        /// <summary>
        /// 日结数据
        /// </summary>
        public List<WPDShopEndAccountList> ShopEndAccountList { get; set; }
    }
    /// <summary>
    /// One end-of-day settlement record. The two cigarette amounts are nullable, so a missing
    /// figure stays distinct from zero, while the other amounts read as 0 when absent.
    /// TRANSFER_TYPE is a decimal here but an int in ServerpartShopModel.Transfer_Type, so compare
    /// them by value after conversion.
    /// </summary>
    public class WPDShopEndAccountList
    {
        /// <summary>
        /// 核算方式
        /// </summary>
        public decimal TRANSFER_TYPE { get; set; }
        /// <summary>
        /// 营业开始时间
        /// </summary>
        public string ENDACCOUNT_STARTDATE { get; set; }
        /// <summary>
        /// 营业结束时间
        /// </summary>
        public string ENDACCOUNT_DATE { get; set; }
        /// <summary>
        /// 核查人
        /// </summary>
        public string DESCRIPTION_STAFF { get; set; }
        /// <summary>
        /// 差异原因
        /// </summary>
        public string DIFFERENCE_REASON { get; set; }
        /// <summary>
        /// 核查时间
        /// </summary>
        public string DESCRIPTION_DATE { get; set; }
        /// <summary>
        /// 审批人
        /// </summary>
        public string APPROVE_STAFF { get; set; }
        /// <summary>
        /// 审批人说明
        /// </summary>
        public string APPROVED_INFO { get; set; }
        /// <summary>
        /// 审批时间
        /// </summary>
        public string APPROVE_DATE { get; set; }
        /// <summary>
        /// 香烟营业额
        /// </summary>
        public decimal? FACTAMOUNT_SALE { get; set; }
        /// <summary>
        /// 香烟销量
        /// </summary>
        public decimal? FACTAMOUNT_CIGARETTE { get; set; }
        /// <summary>
        /// 单据数
        /// </summary>
        public decimal CHECK_COUNT { get; set; }
        /// <summary>
        /// 短溢大于50的金额
        /// </summary>
        public decimal DIFFERENT_PRICE { get; set; }
        /// <summary>
        /// 下载现金
        /// </summary>
        public decimal CASHPAY_DOWNLORD { get; set; }
        /// <summary>
        /// 收入合计
        /// </summary>
        public decimal MOBILEPAYMENT { get; set; }
        /// <summary>
        /// 上传售货款
        /// </summary>
        public decimal CASHPAY { get; set; }
    }
}
