using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Middle level of the revenue breakdown: a business type holds brands, and each brand holds
    /// its shops. A null Revenue_Amount stays distinct from zero.
    /// </summary>
    public class BrandModel
    {
        /// <summary>
        /// 品牌Id
        /// </summary>
        public Nullable<int> Brand_Id { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string Brand_Name { get; set; }
        /// <summary>
        /// 品牌图片
        /// </summary>
        public string Brand_ICO { get; set; }
        /// <summary>
        /// 品牌营业额
        /// </summary>
        public Nullable<double> Revenue_Amount { get; set; }
        /// <summary>
        /// 业态Id
        /// </summary>
        public string Business_Trade { get; set; }
        /// <summary>
        /// 业态名称
        /// </summary>
        public string Bussiness_Name { get; set; }
        /// <summary>
        /// 档口集合
        /// </summary>
        public List<BrandShopModel> listBrandShopModel { get; set; }
    }
}
