using System;

namespace  AlsaRen.Common.Model
{
    /// <summary>
    /// 档口信息
    /// </summary>
    public class ServerpartShopModel
    {
        /// <summary>
        /// 档口Id
        /// </summary>
        public Nullable<int> ServerpartShopId { get; set; }
        /// <summary>
        /// 档口编码
        /// </summary>
        public string ServerpartShop_Code { get; set; }
        /// <summary>
        /// 档口名称
        /// </summary>
        public string ServerpartShop_Name { get; set; }
        /// <summary>
        /// 服务区Id
        /// </summary>
        public Nullable<int> Serverpart_Id { get; set; }
        /// <summary>
        /// 服务区编码
        /// </summary>
        public string Serverpart_Code { get; set; }
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 档口业态
        /// </summary>
        public string ServerpartShop_Trade { get; set; }
        /// <summary>
        /// 档口区域
        /// </summary>
        public Nullable<int> ServerpartShop_Region { get; set; }
        /// <summary>
        /// 档口简称
        /// </summary>
        public string ServerpartShop_ShortName { get; set; }
        /// <summary>
        /// 所属单位Id
        /// </summary>
        public Nullable<int> OwnerUnit_Id { get; set; }
        /// <summary>
        /// 所属单位名称
        /// </summary>
        public string OwnerUnit_Name { get; set; }
        /// <summary>
        /// 业态名称
        /// </summary>
        public string Business_TradeName { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string Business_BrandName { get; set; }
        /// <summary>
        /// 品牌图标
        /// </summary>
        public string Business_BrandIcon { get; set; }
        /// <summary>
        /// 经营类型
        /// </summary>
        public Nullable<int> Business_Type { get; set; }
        /// <summary>
        /// 经营状态
        /// </summary>
        public Nullable<int> Business_State { get; set; }
        /// <summary>
        /// 核算方式
        /// </summary>
        public Nullable<int> Transfer_Type { get; set; }
        /// <summary>
        /// 销售类型
        /// </summary>
        public Nullable<int> InSalesType { get; set; }
        /// <summary>
        /// 档口状态
        /// </summary>
        public Nullable<int> ServerpartShop_State { get; set; }
    }
}
