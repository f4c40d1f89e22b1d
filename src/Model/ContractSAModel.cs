/*
 * Plain auto-properties with no logic or validation; ClosedDate and SwitchDate are strings, not
 * DateTime, and only SettlementModes and StaffId are nullable among the numbers.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class ContractSAModel
    {
        public int CompactDetails { get; set; }

        public int ContractId { get; set; }
        public string ClosedDate { get; set; }
        public string SwitchDate { get; set; }
        
        public int? SettlementModes { get; set; }

        public string CompactDPDesc { get; set; }

        public List<CommonModel> ProjectList { get; set; }

        public int? StaffId { get; set; }
        public string StaffName { get; set; }
    }
}
