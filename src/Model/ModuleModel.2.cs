/*
 * Defines two module shapes. BaseModuleModel belongs to a module type through ModuleType_ID and is
 * listed by ModuleTypeModel. ModuleModel belongs to a business system through BusinessSystem_Id
 * and is listed by BusinessSystemModel. The ID property is spelled Module_ID in one and Module_Id
 * in the other, and C# is case-sensitive, so reflection or name-based mapping must use the right
 * spelling.
 */
using System;
namespace AlsaRen.Common.Model
{
    public class BaseModuleModel
    {
        public int? Module_ID { get; set; }
        public int? ModuleType_ID { get; set; }
        public string ModuleType_Name { get; set; }
        public string Module_Name { get; set; }
        public string Module_Guid { get; set; }
        public string Module_Url { get; set; }
        public string Module_Help { get; set; }
        public string Module_Icon { get; set; }
        public int? Module_Index { get; set; }
        public int? Module_Status { get; set; }
        public string Module_Desc { get; set; }
        public int? Module_Type { get; set; }
        public string Operation_Type { get; set; }
    }

    public class ModuleModel
    {
        public int? Module_Id { get; set; }
        public int? BusinessSystem_Id { get; set; }
        public string BusinessSystem_Name { get; set; }
        public string Module_Name { get; set; }
        public string Module_Guid { get; set; }
        public string Module_Url { get; set; }
        public string Module_Help { get; set; }
        public string Module_Icon { get; set; }
        public int? Module_Index { get; set; }
        public int? Module_Status { get; set; }
        public string Module_Desc { get; set; }
        public int? Module_Type { get; set; }
        public string Operation_Type { get; set; }
        /// <summary>
        /// Only ModuleModel carries an operate date.
        /// </summary>
        public DateTime? Operate_Date { get; set; }
    }
}
