/*
 * Groups shop names under one ServerpartName; each CouponServerpartShop entry carries only a shop
 * name.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 优惠劵门店查看规则
    /// </summary>
    public class CouponShopRule
    {
        /// <summary>
        /// 服务方名称
        /// </summary>
        public string ServerpartName { get; set; }

        /// <summary>
        /// Null until assigned; duplicate shop names are kept.
        /// </summary>
        public List<CouponServerpartShop> ServerpartShopList { get; set; }

    }

    public class CouponServerpartShop
    {
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ServerpartShopName { get; set; }
    }
}
