/*
 * Bundles one approval record with its approval steps and two goods groups, one for a warehouse
 * and one for a service site. Each group is a name plus SUPPLIERGOODSModel rows, and its lists
 * stay null until assigned.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class UniformProinstModel
    {
        public  BUSINESSAPPROVALModel businessApprovalModel { get; set; }

        public List<APPLYAPPROVEModel> APPLYAPPROVEList { get; set; }

        public UniformProinstDetailModel WarehouseDetail { get; set; }

        public UniformProinstDetailModel ServerpartDetail { get; set; }
    }

    public class UniformProinstDetailModel
    {
        private string _WAREHOUSE_NAME;
        public string WAREHOUSE_NAME
        {
            get { return _WAREHOUSE_NAME; }
            set
            {
                if (_WAREHOUSE_NAME != value)
                {
                    _WAREHOUSE_NAME = value;
                }
            }
        }

        public List<SUPPLIERGOODSModel> DetailList { get; set; }
    }
}
