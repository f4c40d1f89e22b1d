/*
 * Pairs one BUSINESSPROJECTModel with a list of NestingModel<ReconciliationItemModel> entries;
 * both properties start null until assigned.
 */
using System.Collections.Generic;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.Model
{
    // 资金对账，查询列表的资金对账
    public class ProjectPeriodModel
    {
        public BUSINESSPROJECTModel ProjectModel { get; set; }

        public List<NestingModel<ReconciliationItemModel>> ProjectPeriodList { get; set; }
      
    }
}
