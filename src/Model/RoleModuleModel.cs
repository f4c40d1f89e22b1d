using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 角色模块模型类
    /// </summary>
    public class RoleModuleModel
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public Int32? Role_Id { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public Int32? Moudle_Id { get; set; }

        /// <summary>
        /// 模块名称
        /// </summary>
        public string Moudle_Name { get; set; }

        /// <summary>
        /// 业务系统ID
        /// </summary>
        public Int32? BusinessSystem_Id { get; set; }

        /// <summary>
        /// 业务系统名称
        /// </summary>
        public String BusinessSystem_Name { get; set; }
        /// <summary>
        /// 业务系统父ID
        /// </summary>
        public Int32? BusinessSystem_PId { get; set; }

        /// <summary>
        /// 模块排序号
        /// </summary>
        public Int32? Module_Index { get; set; }

        /// <summary>
        /// 模块状态：1=有效、0=无效，默认为0
        /// </summary>
        public Int32? Module_Status { get; set; }

        /// <summary>
        /// 业务系统状态,1=有效状态,0=无效状态
        /// </summary>
        public Int32? BusinessSystem_Status { get; set; }
    }
}
