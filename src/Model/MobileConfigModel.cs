using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 移动支付配置节点实体类
    /// </summary>
    public class MobileConfigModel
    {
        /// <summary>
        /// 配置编号
        /// </summary>
        public int MobileConfig_Id { get; set; }
        /// <summary>
        /// 交易渠道
        /// </summary>
        public int Payment_Channel { get; set; }
        /// <summary>
        /// 商户代码
        /// </summary>
        public string Business_Code { get; set; }

        /// <summary>
        /// 商户密钥
        /// </summary>
        public string Business_Key { get; set; }

        /// <summary>
        /// 银联分配的门店编号
        /// </summary>
        public string Business_BranchNo { get; set; }

        /// <summary>
        /// 银联分配的收银台编号
        /// </summary>
        public string Business_CounterNum { get; set; }

        /// <summary>
        /// 应用标识Id
        /// </summary>
        public string Business_AppId { get; set; }

        /// <summary>
        /// 备用编码
        /// </summary>
        public string Business_SpareCode { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Channel_Url { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? Operate_Date { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int MobileConfig_State { get; set; }


    }
}
