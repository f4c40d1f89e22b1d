/*
 * Bundles an int id, a code string and a CommoditySaleModel list, which is null until set.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class SaleSupplementModel
    {
        public int EndaccountId { set; get; }
        public string CigaretteTypeCode { set; get; }
        public List<CommoditySaleModel> SaleCommodityList { set; get; }
    }
}
