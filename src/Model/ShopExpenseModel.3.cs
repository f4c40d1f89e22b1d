/*
 * Plain class, with no data-contract attributes, for one shop charge row: project, contract,
 * merchant, region, SERVERPART and shop identifiers, per-period fee amounts with SUM counterparts,
 * and a remark. Only IndexStr computes anything; every other member is a stored auto-property, so
 * the totals and SUM values are not calculated here.
 */
using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 商铺收费类
    /// </summary>
    public class ShopExpenseModel
    {
        public decimal? BUSINESSPROJECT_ID { get; set; }
        public string BUSINESSPROJECT_NAME { get; set; }
        public decimal? REGISTERCOMPACT_ID { get; set; }
        public decimal? MERCHANTS_ID { get; set; }
        public string MERCHANTS_NAME { get; set; }
        /// <summary>
        /// Non-nullable decimal, unlike the other ids, so it reads 0 when unset.
        /// </summary>
        public decimal SPREGIONTYPE_ID { get; set; }
        public string SPREGIONTYPE_NAME { get; set; }
        public decimal? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        /// <summary>
        /// A string id, though SERVERPART_ID above is a decimal?.
        /// </summary>
        public string SERVERPARTSHOP_ID { get; set; }
        public string SERVERPARTSHOP_NAME { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public decimal? BusinessType { get; set; }
        public string BusinessTypeDesc { get; set; }

        public int? Index { get; set; }
        /// <summary>
        /// Read-only text built from Index: null gives an empty string, and 3 gives "第 3 期".
        /// </summary>
        public string IndexStr
        {
            get
            {
                if (!Index.HasValue)
                    return "";
                else
                    return string.Format("第 {0} 期", Index);
            }
        }
        public string IndexDesc { get; set; }

        public decimal? PropertyFee { get; set; }
        public decimal? HouseRent { get; set; }
        public decimal? BreachPenalty { get; set; }
        public decimal? ElectricityCharge { get; set; }
        public decimal? WaterCharge { get; set; }
        public decimal? Other { get; set; }
        public decimal? Total { get; set; }
        public decimal? SUMPropertyFee { get; set; }
        public decimal? SUMHouseRent { get; set; }
        public decimal? SUMBreachPenalty { get; set; }
        public decimal? SUMElectricityCharge { get; set; }
        public decimal? SUMWaterCharge { get; set; }
        public decimal? SUMOther { get; set; }
        public decimal? SUMTotal { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// Starts as an empty list, so reading it before any assignment returns an empty list, not
        /// null.
        /// </summary>
        public List<int> unApproveType { get; set; } = new List<int>();
    }
}
