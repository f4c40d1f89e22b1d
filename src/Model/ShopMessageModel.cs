using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 门店信息实体类
    /// </summary>
    public class ShopMessageModel
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public int ShopMessage_ID { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopMessage_Name { get; set; }
        /// <summary>
        /// 经营类型
        /// </summary>
        public string BusinessType { get; set; }

        /// <summary>
        /// 门店简称
        /// </summary>
        public string ShopShortName { get; set; }

        /// <summary>
        /// 门店状态
        /// </summary>
        public int ShopMessage_State { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? Operate_Date { get; set; }
        /// <summary>
        /// 服务方编号
        /// </summary>
        public string Serverpart_ID { get; set; }
        /// <summary>
        /// 服务方名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 所属单位编号
        /// </summary>
        public int? OwnerUnit_ID { get; set; }
        /// <summary>
        /// 所属单位名称
        /// </summary>
        public string OwnerUnit_Name { get; set; }

        /// <summary>
        /// 所属单位Guid
        /// </summary>
        public string OwnerUnit_Guid { get; set; }
        /// <summary>
        /// 库存共享标识 1.共享 2.不共享
        /// </summary>
        public int InSales_Type { get; set; }
        /// <summary>
        /// 库存定时上报标识 1.上报 2.不上报
        /// </summary>
        public int StoreHouse_Type { get; set; }

        /// <summary>
        /// 统一管理
        /// </summary>
        public int UniformManage_Type { get; set; }

        /// <summary>
        /// 上传审核标识 1.上传 2.不上传
        /// </summary>
        public int Audit_UploadState { get; set; }
        /// <summary>
        /// 上传营收标识 1.上传 2.不上传
        /// </summary>
        public int Revenue_UploadState { get; set; }

        /// <summary>
        /// 在线订单商品件数限制
        /// </summary>
        public int SaleCount_Limit { get; set; }
        /// <summary>
        /// 在线订单商品金额限制
        /// </summary>
        public int SaleAmount_Limit { get; set; }
        /// <summary>
        /// 不提供折扣金额记录标识  1.不记录 2.记录
        /// </summary>
        public int Record_Discount { get; set; }
        /// <summary>
        /// 数字货币
        /// </summary> 
        public string Payment_Channel { get; set; }
        /// <summary> 
        /// 特约商户号 
        /// </summary> 
        public string SoftWare_Name { get; set; }

        /// <summary>
        /// 小区日结设置
        /// </summary> 
        public string Endaccount_Url { get; set; }

        /// <summary>
        /// 商品查询设置
        /// </summary>
        public string CommoditySale_Url { get; set; }
    }
}
