using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Business_Trade holds the type id as a string, while BrandShopModel.BUSINESS_TYPE holds it as
    /// an int.
    /// </summary>
    public class BusinessModel
    {
        /// <summary>
        /// 业态Id
        /// </summary>
        public string Business_Trade { get; set; }
        /// <summary>
        /// 业态名称
        /// </summary>
        public string Bussiness_Name { get; set; }
        /// <summary>
        /// 业态营业额
        /// </summary>
        public Nullable<double> Revenue_Amount { get; set; }

        /// <summary>
        /// 品牌集合
        /// </summary>
        public List<BrandModel> listBrandModel { get; set; }
    }
}
