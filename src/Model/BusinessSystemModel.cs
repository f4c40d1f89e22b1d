/*
 * Describes one business system: a nullable ID, display and link fields, and a ModuleList of
 * ModuleModel entries, which carry a matching BusinessSystem_Id. ModuleList is null until it is
 * assigned.
 */
using System;
using System.Collections.Generic;
namespace AlsaRen.Common.Model
{
    public class BusinessSystemModel
    {
        public int? BusinessSystem_Id { get; set; }
        public string BusinessSystem_Name { get; set; }
        public int? BusinessSystem_Index { get; set; }
        public int? BusinessSystem_Status { get; set; }
        public string BusinessSystem_Desc { get; set; }
        public string BusinessSystem_Url { get; set; }
        public string BusinessSystem_Host { get; set; }
        public int? BusinessSystem_PId { get; set; }
        public string BusinessSystem_Icon { get; set; }
        public DateTime? Operate_Date { get; set; }

        /// <summary>
        /// 系统模块
        /// </summary>
        public List<ModuleModel> ModuleList { get; set; }
    }
}
