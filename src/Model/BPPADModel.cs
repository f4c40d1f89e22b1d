/*
 * Bundles five lists that travel together: two NestingModel lists of CommonPidModel, shop
 * modifications, a NestingModel tree of CommonTypeTreeModel, and pictures.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class BPPADModel
    {
        public List<NestingModel<CommonPidModel>> OriginList { get; set; }
        public List<NestingModel<CommonPidModel>> NewList { get; set; }
        public List<ShopModifyModel> ShopModifyList { get; set; }
        public List<NestingModel<CommonTypeTreeModel>> ServerpartShopTree { get; set; }
        public List<PictureModel> PictureList { get; set; }
    }
}
