/*
 * Describes one module type, with a BaseModuleList of modules that share its ModuleType_ID; the
 * list is null until it is assigned.
 */
using System.Collections.Generic;
namespace AlsaRen.Common.Model
{
    public class ModuleTypeModel
    {
        public int? ModuleType_ID { get; set; }
        public string ModuleType_Name { get; set; }
        public int? ModuleType_Index { get; set; }
        public string ModuleType_Desc { get; set; }
        public int? ModuleType_PID { get; set; }

        /// <summary>
        /// 系统模块
        /// </summary>
        public List<BaseModuleModel> BaseModuleList { get; set; }
    }
}
